/*
 * Named RuntimeException subtype that holds nothing but the message it is given.
 */
namespace Common.Exceptions
{
    public class SQLException : RuntimeException
    {
        public SQLException(string message) : base(message)
        {
        }
    }
}
