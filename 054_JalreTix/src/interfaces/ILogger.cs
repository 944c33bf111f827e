/*
 * Logging contract with one method family per severity. Each family takes a message object,
 * optionally with an exception, or a message plus the assembly, class and method it came from.
 */
using System;

namespace JalreTix.interfaces
{
    public interface ILogger
    {
        void WriteFatal(object obj);
        void WriteFatal(object obj, Exception exception);

        /// <summary>
        /// UsageTracker passes caught exceptions to this single-argument form as the message object
        /// itself.
        /// </summary>
        void WriteError(object obj);
        void WriteError(object obj, Exception exception);

        void WriteWarning(object obj);
        void WriteWarning(object obj, Exception exception);

        void WriteInfo(object obj);
        void WriteInfo(object obj, Exception exception);

        void WriteDebug(object obj);
        void WriteDebug(object obj, Exception exception);

        void WriteFatal(string message, string assemblyName, string className, string methodName);
        void WriteError(string message, string assemblyName, string className, string methodName);
        void WriteWarning(string message, string assemblyName, string className, string methodName);
        void WriteInfo(string message, string assemblyName, string className, string methodName);
        void WriteDebug(string message, string assemblyName, string className, string methodName);
    }
}
