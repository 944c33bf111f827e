/*
 * Supplies the log4net manager singleton as a logger factory; Init registers this factory with the
 * logger manager first and only then initializes the API bridge's logger.
 */
using ElterixAPI;
using JalreTix;
using JalreTix.interfaces;
namespace DX.Log4Net.log4netLogger
{
    public class Log4NetFactory : ILoggerFactory
    {
        public ILoggerManager CreateLoggerManager()
        {
            return Log4NetLoggerManagerImpl.Instance;
        }
        public static bool Init()
        {
            ElterixLogger.InitManager(new Log4NetFactory());
            ElterixAPIBridge.InitLogger();
            return true;
        }
    }
}
