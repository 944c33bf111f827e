/*
 * Checks that ElterixAPIBridge.Init hands the host its managed interface only when the host is
 * running, and that the host's log calls then reach the suite's logging through ElterixLogger.
 * RecordingLoggerFactory, installed with ElterixLogger.InitManager, keeps each named logger's
 * lines as level and message so the test can compare them.
 */
using System;
using System.Collections.Generic;
using ElterixAPI;
using Host;
using JalreTix;
using JalreTix.interfaces;
using Xunit;

namespace ElterixAPI.Tests
{
    public class ElterixAPIBridgeTests
    {
        /// <summary>
        /// Without a running host Init registers nothing and returns 0; once the host runs, Init
        /// hands it the API's interface and a logger, and the host's log lines, plain or under a
        /// named log, reach the suite's loggers (JalreTix).
        /// </summary>
        [Fact]
        public void Init_RegistersWithTheHostAndRoutesItsLogToTheSuiteLoggers()
        {
            var factory = new RecordingLoggerFactory();
            // Installed first, before any Init call.
            ElterixLogger.InitManager(factory);

            // No host is running yet: Init gives 0 and ManagedApi stays zero.
            Assert.Equal(0, ElterixAPIBridge.Init(""));
            Assert.Equal(IntPtr.Zero, NativeHost.ManagedApi);

            NativeHost.Start();
            // After Start the same call gives 1 and the host holds a non-zero interface pointer.
            Assert.Equal(1, ElterixAPIBridge.Init(""));
            Assert.NotEqual(IntPtr.Zero, NativeHost.ManagedApi);

            NativeHost.Log("project Campus opened");
            NativeHost.Logger.WriteError("library out of date");
            NativeHost.Logger.LogMessage("Validation", "3 devices checked");

            // Plain lines and WriteError land in DefaultLogger as INFO and ERROR; the first
            // argument of LogMessage picks the logger, here Validation.
            Assert.Equal(new[] { "INFO project Campus opened", "ERROR library out of date" }, factory.Lines("DefaultLogger"));
            Assert.Equal(new[] { "INFO 3 devices checked" }, factory.Lines("Validation"));
        }
    }

    class RecordingLoggerFactory : ILoggerFactory, ILoggerManager
    {
        private readonly Dictionary<string, RecordingLogger> loggers = new Dictionary<string, RecordingLogger>();
        /// <summary>
        /// The factory is its own manager, so the loggers the manager hands out are the ones Lines
        /// reads.
        /// </summary>
        public ILoggerManager CreateLoggerManager() { return this; }
        public ILogger DefaultLogger { get { return GetLogger("DefaultLogger"); } }
        public ILogger GetLogger(string name)
        {
            // Created on first use, so a name always maps to one logger, and Lines on a name never
            // logged gives an empty list instead of failing.
            if (!loggers.ContainsKey(name)) loggers[name] = new RecordingLogger();
            return loggers[name];
        }
        /// <summary>
        /// Drops the message, so nothing sent this way is recorded.
        /// </summary>
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public List<string> Lines(string name) { return ((RecordingLogger)GetLogger(name)).Lines; }
    }

    class RecordingLogger : ILogger
    {
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Level and message are joined by one space, e.g. WriteError("library out of date") gives
        /// "ERROR library out of date".
        /// </summary>
        void Add(string level, object obj) { Lines.Add(level + " " + obj); }
        public void WriteFatal(object obj) { Add("FATAL", obj); }
        /// <summary>
        /// The exception overloads keep only the message, so recorded lines never include exception
        /// text.
        /// </summary>
        public void WriteFatal(object obj, Exception exception) { Add("FATAL", obj); }
        public void WriteError(object obj) { Add("ERROR", obj); }
        public void WriteError(object obj, Exception exception) { Add("ERROR", obj); }
        public void WriteWarning(object obj) { Add("WARN", obj); }
        public void WriteWarning(object obj, Exception exception) { Add("WARN", obj); }
        public void WriteInfo(object obj) { Add("INFO", obj); }
        public void WriteInfo(object obj, Exception exception) { Add("INFO", obj); }
        public void WriteDebug(object obj) { Add("DEBUG", obj); }
        public void WriteDebug(object obj, Exception exception) { Add("DEBUG", obj); }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { Add("FATAL", message); }
        public void WriteError(string message, string assemblyName, string className, string methodName) { Add("ERROR", message); }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { Add("WARN", message); }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { Add("INFO", message); }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { Add("DEBUG", message); }
    }
}
