/*
 * Builds each Common.Exceptions type with one message, throws it and catches it as
 * RuntimeException, checking that the message is unchanged. Because the makers are typed as
 * returning RuntimeException, each type must derive from it.
 */
using System;
using Common.Exceptions;
using Xunit;

namespace Common.Tests
{
    public class ExceptionsTest
    {
        [Fact]
        public void AreCaughtAsRuntimeExceptionWithTheirMessage()
        {
            Func<string, RuntimeException>[] makers =
            {
                m => new IllegalArgumentException(m),
                m => new IllegalFormatException(m),
                m => new MissingResourceException(m),
                m => new NullPointerException(m),
                m => new SQLException(m),
                m => new IllegalAccessException(m),
                m => new IndexOutOfBoundsException(m),
                m => new RuntimeException(m),
            };
            foreach (Func<string, RuntimeException> make in makers)
            {
                // make runs only when the lambda is invoked, so the exception is created and
                // thrown inside ThrowsAny.
                Action throwing = () => { throw make("boom"); };
                RuntimeException caught = Assert.ThrowsAny<RuntimeException>(throwing);
                Assert.Equal("boom", caught.Message);
            }
        }
    }
}
