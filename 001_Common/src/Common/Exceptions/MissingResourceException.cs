/*
 * RuntimeException subtype whose only member forwards the message to its base.
 */
namespace Common.Exceptions {
    public class MissingResourceException : RuntimeException
    {
        public MissingResourceException(string message) : base(message)
        {
        }
    }
}
