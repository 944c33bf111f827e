/*
 * Chooses the logger manager. The parameterless overload always asks for Log4Net, which returns
 * the shared Log4NetLoggerManagerImpl singleton; any other type yields null.
 */
using Solbetia.Foundation.Logger.Interfaces.Consts;
using Solbetia.Foundation.Logger.Interfaces;

namespace Solbetia.Foundation.Logger.Log4Net
{
    public class LoggerFactory : ILoggerFactory
    {
        public ILoggerManager CreateLoggerManager(LoggerType loggerType)
        {
            switch (loggerType)
            {
                case LoggerType.Log4Net:
                    return Log4NetLoggerManagerImpl.Instance;

                default:
                    return null;
            }
        }

        public ILoggerManager CreateLoggerManager()
        {
            return CreateLoggerManager(CheckLoggerTypeToCreate());
        }

        /// <summary>
        /// Fixed selection point: every call returns Log4Net.
        /// </summary>
        private LoggerType CheckLoggerTypeToCreate()
        {
            return LoggerType.Log4Net;
        }
    }

}
