using System;
using JalreTix.interfaces;

namespace JalreTix
{
    /// <summary>
    /// The suite's logging entry point. A logging back end (for instance the log4net one) registers
    /// its factory through <see cref="InitManager"/> at start; until then no logger is set up and
    /// messages written to <see cref="DefaultLogger"/> are dropped.
    /// </summary>
    public class ElterixLogger
    {
        private static readonly ElterixLogger _instance = new ElterixLogger();
        private static readonly ILogger _dropping = new DroppingLogger();
        private ILoggerManager _manager;

        public static ElterixLogger Instance
        {
            get { return _instance; }
        }

        public static void InitManager(ILoggerFactory factory)
        {
            _instance._manager = factory.CreateLoggerManager();
        }

        public ILogger DefaultLogger
        {
            get { return _manager?.DefaultLogger ?? _dropping; }
        }

        public ILogger GetLogger(string loggerName)
        {
            return _manager?.GetLogger(loggerName) ?? _dropping;
        }

        /// <summary>Public, since some callers reach the logger through dynamic binding.</summary>
        public sealed class DroppingLogger : ILogger
        {
            public void WriteFatal(object obj) { }
            public void WriteFatal(object obj, Exception exception) { }
            public void WriteError(object obj) { }
            public void WriteError(object obj, Exception exception) { }
            public void WriteWarning(object obj) { }
            public void WriteWarning(object obj, Exception exception) { }
            public void WriteInfo(object obj) { }
            public void WriteInfo(object obj, Exception exception) { }
            public void WriteDebug(object obj) { }
            public void WriteDebug(object obj, Exception exception) { }
            public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
            public void WriteError(string message, string assemblyName, string className, string methodName) { }
            public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
            public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
            public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
        }
    }
}
