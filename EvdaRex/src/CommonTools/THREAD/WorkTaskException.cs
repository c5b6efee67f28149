/*
 * Exception type that WorkTask stores when its delegate throws, carrying the original exception's
 * message and the exception itself as InnerException.
 */
using System;

namespace CommonTools.THREAD
{
    public class WorkTaskException : Exception
    {
        public WorkTaskException() : base() { }

        public WorkTaskException(string message) : base(message) { }

        public WorkTaskException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
