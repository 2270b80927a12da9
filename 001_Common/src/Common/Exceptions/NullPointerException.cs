/*
 * Message-only RuntimeException subtype, separate from the built-in NullReferenceException.
 */
namespace Common.Exceptions
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException(string message) : base(message)
        {
        }
    }
}
