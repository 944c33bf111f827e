/*
 * Adapts one log4net logger to the shared logger base: WriteLogMessage builds the text with
 * GenerateLog4NetMessage under the wrapper logger name and hands it to the log4net method for the
 * requested level.
 */
using System;
using log4net;
using JalreTix;
using static JalreTix.Consts;
using JalreTix.interfaces;

namespace DX.Log4Net.log4netLogger
{
    public class Log4NetLoggerImpl : LogerImplBase
    {
        /// <summary>
        /// Underlying log4net logger, supplied by the manager as one wrapper per logger name found
        /// when configuration was loaded.
        /// </summary>
        private readonly ILog _log4netLogger;
        public Log4NetLoggerImpl(ILog log4netlogger)
        {
            _log4netLogger = log4netlogger;
        }
        /// <summary>
        /// Each severity maps to the matching log4net call and carries the exception; any unknown
        /// level is written as Error.
        /// </summary>
        protected override void WriteLogMessage(object obj, LogMessageLevel level, string calledMethod, Exception ex = null)
        {
            // Any exception from message building or appenders is swallowed, so logging never
            // throws into the caller; the fallback branch for unknown levels passes no exception
            // to the message builder.
            try
            {
                if (level == LogMessageLevel.Debug)
                    _log4netLogger.Debug(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod, ex));
                else if (level == LogMessageLevel.Info)
                    _log4netLogger.Info(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod, ex));
                else if (level == LogMessageLevel.Warning)
                    _log4netLogger.Warn(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod, ex));
                else if (level == LogMessageLevel.Error)
                    _log4netLogger.Error(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod, ex));
                else if (level == LogMessageLevel.Fatal)
                    _log4netLogger.Fatal(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod, ex));
                else
                    _log4netLogger.Error(GenerateLog4NetMessage(GarnovexWrapperLoggerName, obj, calledMethod));
            }
            catch
            {
            }
        }
    }
}
