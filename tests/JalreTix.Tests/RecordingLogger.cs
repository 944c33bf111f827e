/*
 * Lets tests read back what was logged, by logger name. The factory serves as its own manager and
 * keeps one RecordingLogger per name, created on first request. Every write stores "LEVEL text".
 */
using System;
using System.Collections.Generic;
using JalreTix;
using JalreTix.interfaces;

namespace JalreTix.Tests
{
    /// <summary>A logging back end for the tests: its loggers keep the lines written to them.</summary>
    class RecordingLoggerFactory : ILoggerFactory, ILoggerManager
    {
        public readonly Dictionary<string, RecordingLogger> Loggers = new Dictionary<string, RecordingLogger>();
        /// <summary>
        /// The factory itself is the manager, so loggers asked for through either interface land in
        /// the same dictionary.
        /// </summary>
        public ILoggerManager CreateLoggerManager() { return this; }
        public ILogger DefaultLogger { get { return GetLogger("Default"); } }
        public ILogger GetLogger(string loggerName)
        {
            // Creates the logger on the first request for a name and returns that same instance
            // afterwards.
            if (!Loggers.ContainsKey(loggerName)) Loggers[loggerName] = new RecordingLogger();
            return Loggers[loggerName];
        }
        /// <summary>
        /// One-message logs are not recorded.
        /// </summary>
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
    }

    class RecordingLogger : ILogger
    {
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Appends under a lock on the list, so writes from several threads don't interleave inside
        /// List.Add.
        /// </summary>
        void Add(string level, object obj) { lock (Lines) Lines.Add(level + " " + obj); }
        public void WriteFatal(object obj) { Add("FATAL", obj); }
        public void WriteFatal(object obj, Exception exception) { Add("FATAL", obj); }
        public void WriteError(object obj) { Add("ERROR", obj); }
        /// <summary>
        /// This is the only overload that records the exception: for example, "save" with an
        /// exception whose message is "disk full" becomes "ERROR save disk full".
        /// </summary>
        public void WriteError(object obj, Exception exception) { Add("ERROR", obj + " " + exception.Message); }
        public void WriteWarning(object obj) { Add("WARN", obj); }
        public void WriteWarning(object obj, Exception exception) { Add("WARN", obj); }
        public void WriteInfo(object obj) { Add("INFO", obj); }
        public void WriteInfo(object obj, Exception exception) { Add("INFO", obj); }
        public void WriteDebug(object obj) { Add("DEBUG", obj); }
        public void WriteDebug(object obj, Exception exception) { Add("DEBUG", obj); }
        /// <summary>
        /// The assembly, class and method names are dropped; only the level and the message are
        /// kept.
        /// </summary>
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { Add("FATAL", message); }
        public void WriteError(string message, string assemblyName, string className, string methodName) { Add("ERROR", message); }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { Add("WARN", message); }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { Add("INFO", message); }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { Add("DEBUG", message); }
    }
}
