using System.Collections.Generic;
using static JalreTix.Consts;
using JalreTix.interfaces;

namespace DX.Log4Net.log4netLogger
{
    /// <summary>
    /// Base of a logging back end's manager: named loggers in a map that the back end fills, with
    /// "DefaultLogger" as the default one.
    /// </summary>
    public abstract class LogBaseLoggerManagerImpl : ILoggerManager
    {
        private const string DefaultLoggerName = "DefaultLogger";

        protected Dictionary<string, ILogger> _loggers = new Dictionary<string, ILogger>();

        /// <summary>
        /// Null when no logger named "DefaultLogger" exists.
        /// </summary>
        public ILogger DefaultLogger
        {
            get
            {
                return _loggers.ContainsKey(DefaultLoggerName) ? _loggers[DefaultLoggerName] : null;
            }
        }

        /// <summary>
        /// Unknown names fall back to DefaultLogger, so the result can still be null.
        /// </summary>
        public ILogger GetLogger(string loggerName)
        {
            return loggerName != null && _loggers.ContainsKey(loggerName) ? _loggers[loggerName] : DefaultLogger;
        }

        public abstract void CreateOneMessageLogger(string logName, object message, LogMessageLevel level);
    }
}
