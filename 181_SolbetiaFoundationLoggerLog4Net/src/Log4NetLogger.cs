/*
 * Exposes one process-wide logging facade that forwards every call to a manager obtained from
 * LoggerFactory. The first read of Instance builds the facade under a lock. Its constructor asks
 * the factory for a manager, which is the shared Log4NetLoggerManagerImpl singleton. Init must run
 * before DefaultLogger or GetLogger, because the manager fills its logger table only when it is
 * initialized.
 */
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Util;

namespace Solbetia.Foundation.Logger.Log4Net
{
    public class Log4NetLogger : Solbetia.Foundation.Logger.Interfaces.ILoggerManager
    {
        #region singleton impl
        private static Log4NetLogger _me = null;
        private static readonly object Lock = new object();
        /// <summary>
        /// Static, but assigned in the private constructor; the null check under the lock lets that
        /// constructor run once, so this is set once.
        /// </summary>
        private static Solbetia.Foundation.Logger.Interfaces.ILoggerManager _loggerManager = null;
        public static Log4NetLogger Instance
        {
            get
            {
                InitInstance();
                return _me;
            }
        }

        private static void InitInstance()
        {
            lock (Lock)
            {
                if (_me == null)
                {
                    _me = new Log4NetLogger();
                }
            }
        }
        #endregion

        private Log4NetLogger()
        {
            var factory = new LoggerFactory();
            _loggerManager = factory.CreateLoggerManager();
        }

        public Solbetia.Foundation.Logger.Interfaces.ILogger DefaultLogger
        {
            get
            {
                return _loggerManager.DefaultLogger;
            }
        }

        public Solbetia.Foundation.Logger.Interfaces.ILogger GetLogger(string loggerName)
        {
            return _loggerManager.GetLogger(loggerName);
        }

        public void CreateOneMessageLogger(string logName, object message, Solbetia.Foundation.Logger.Interfaces.Consts.LogMessageLevel level)
        {
            _loggerManager.CreateOneMessageLogger(logName, message, level);
        }

        public void Init(string configFileName)
        {
            _loggerManager.Init(configFileName);
        }
    }
}
