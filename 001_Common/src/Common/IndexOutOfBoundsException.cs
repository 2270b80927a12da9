/*
 * Message-only RuntimeException subtype, declared in Common rather than Common.Exceptions.
 */
namespace Common {
    public class IndexOutOfBoundsException : Exceptions.RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }
}
