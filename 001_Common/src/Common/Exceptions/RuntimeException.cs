/*
 * Base for the Common exception types: derives from System.Exception and takes only a message.
 */
using System;

namespace Common.Exceptions
{
    public class RuntimeException : Exception {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
