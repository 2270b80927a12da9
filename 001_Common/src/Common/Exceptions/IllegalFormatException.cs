/*
 * Exception type carrying just a message, passed straight to RuntimeException.
 */
namespace Common.Exceptions
{
    public class IllegalFormatException : RuntimeException
    {
        public IllegalFormatException(string message) : base(message)
        {
        }
    }
}
