/*
 * Gives the common-library tests a logger that discards every message. Init installs it in the
 * process-wide ElterixLogger before code that logs runs, and does nothing if a default logger is
 * already present. Every test class calls Init from its constructor, so repeated calls must leave
 * any existing logger in place.
 */
using System;
using JalreTix;
using JalreTix.interfaces;

namespace RenveRix.common.Tests
{
    static class Logging
    {
        public static void Init()
        {
            if (ElterixLogger.Instance.DefaultLogger == null)
                ElterixLogger.InitManager(new NullLogger());
        }

        /// <summary>
        /// DefaultLogger and GetLogger both return this instance, so every logger name resolves to
        /// the same do-nothing sink.
        /// </summary>
        class NullLogger : ILogger, ILoggerManager, ILoggerFactory
        {
            public ILogger DefaultLogger => this;
            public ILogger GetLogger(string loggerName) => this;
            public void CreateOneMessageLogger(string logName, object message, JalreTix.Consts.LogMessageLevel level) { }
            public ILoggerManager CreateLoggerManager() => this;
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
