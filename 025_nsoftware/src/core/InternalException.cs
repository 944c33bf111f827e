/*
 * Exception type carrying a numeric error code and a description, optionally with the exception
 * that caused it. The files here use code 202 for parse errors, codes 3, 4 and 8 for file
 * problems, and 304 for close failures.
 */
namespace nsoftware.core
{
    using System;
    using System.Net.Sockets;

    internal class InternalException : Exception
    {
        internal int code;
        internal string description = "";
        internal Exception cause;

        /// <summary>
        /// Wraps a system exception. A SocketException keeps its ErrorCode and anything else gets
        /// code 700, and the description becomes "System error: " plus the original message.
        /// </summary>
        public InternalException(Exception error)
            : this(error is SocketException ? ((SocketException) error).ErrorCode : 700, "System error: " + error.Message)
        {
            this.cause = error;
        }

        public InternalException(Exception error, int code, string description)
        {
            this.code = code;
            this.description = description;
            this.cause = error;
        }

        public InternalException(int code, string description)
        {
            this.code = code;
            this.description = description;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Exception GetCause()
        {
            return cause;
        }

        public virtual int GetCode()
        {
            return code;
        }

        public virtual string GetDescription()
        {
            return description;
        }

        /// <summary>
        /// Returns the description, so the base Exception message is never shown.
        /// </summary>
        public override string Message
        {
            get
            {
                return GetDescription();
            }
        }

        public static string GetMessage(Exception error)
        {
            return error.Message;
        }
    }
}
