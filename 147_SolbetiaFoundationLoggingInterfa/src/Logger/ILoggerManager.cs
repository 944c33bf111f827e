namespace Solbetia.Foundation.Logger.Interfaces
{
    /// <summary>
    /// Supplies the named loggers read from a logger configuration file (declared nowhere in the
    /// suite; written from Log4NetLoggerManagerImpl and the Log4NetLogger facade that calls it).
    /// </summary>
    public interface ILoggerManager
    {
        /// <summary>
        /// Reads the named configuration file; call it before DefaultLogger or GetLogger.
        /// </summary>
        void Init(string configFileName);

        ILogger DefaultLogger { get; }

        ILogger GetLogger(string loggerName);

        /// <summary>
        /// Writes a single message at the given level to the named log without keeping a logger.
        /// </summary>
        void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level);
    }
}
