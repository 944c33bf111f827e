using JalreTix.interfaces;

namespace JalreTix
{
    /// <summary>
    /// The suite's logging entry point. A logging back end (for instance the log4net one) registers
    /// its factory through <see cref="InitManager"/> at start; until then no logger is set up and
    /// <see cref="DefaultLogger"/> is null.
    /// </summary>
    public class ElterixLogger
    {
        private static readonly ElterixLogger _instance = new ElterixLogger();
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
            get { return _manager?.DefaultLogger; }
        }

        public ILogger GetLogger(string loggerName)
        {
            return _manager?.GetLogger(loggerName);
        }
    }
}
