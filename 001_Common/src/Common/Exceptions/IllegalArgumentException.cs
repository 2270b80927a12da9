/*
 * Message-only exception type deriving from RuntimeException, with no extra state.
 */
namespace Common.Exceptions {
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message){}
    }
}
