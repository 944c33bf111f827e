using System;

namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines an kind of exception thrown by the Logging service
    /// </summary>
    public class LoggingException : Exception
    {
        /// <summary>
        /// Creates an exception with no message or inner exception.
        /// </summary>
        public LoggingException()
        { }

        /// <summary>
        /// Carries only a message and no inner exception.
        /// </summary>
        public LoggingException(string message)
            : base(message)
        { }

        /// <summary>
        /// Keeps the underlying failure as the inner exception so its stack trace is not lost.
        /// </summary>
        public LoggingException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
