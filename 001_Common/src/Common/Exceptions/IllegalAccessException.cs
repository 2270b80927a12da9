/*
 * Named RuntimeException subtype that adds nothing beyond forwarding its message.
 */
namespace Common.Exceptions
{
    public class IllegalAccessException : RuntimeException
    {
        public IllegalAccessException(string message) : base(message)
        {
        }
    }
}
