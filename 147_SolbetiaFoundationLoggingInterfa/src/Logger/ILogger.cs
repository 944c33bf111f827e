using System;

namespace Solbetia.Foundation.Logger.Interfaces
{
    /// <summary>
    /// A named logger of the Foundation's logger manager (declared nowhere in the suite; written from
    /// Log4NetLoggerImpl in Solbetia.Foundation.Logger.Log4Net and ConfiguratorSettings, which hold it).
    /// Each level has a plain overload, one with an exception, and one naming the caller.
    /// </summary>
    public interface ILogger
    {
        void WriteFatal(object obj);
        void WriteFatal(object obj, Exception exception);
        void WriteFatal(string message, string assemblyName, string className, string methodName);

        void WriteError(object obj);
        void WriteError(object obj, Exception exception);
        void WriteError(string message, string assemblyName, string className, string methodName);

        void WriteWarning(object obj);
        void WriteWarning(object obj, Exception exception);
        void WriteWarning(string message, string assemblyName, string className, string methodName);

        void WriteInfo(object obj);
        void WriteInfo(object obj, Exception exception);
        void WriteInfo(string message, string assemblyName, string className, string methodName);

        void WriteDebug(object obj);
        void WriteDebug(object obj, Exception exception);
        void WriteDebug(string message, string assemblyName, string className, string methodName);
    }
}
