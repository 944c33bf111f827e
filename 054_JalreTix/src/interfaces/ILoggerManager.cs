/*
 * Hands out the default logger or a logger by name, and creates a single-message logger at a given
 * level.
 */
namespace JalreTix.interfaces
{
    public interface ILoggerManager
    {
        ILogger DefaultLogger
        {
            get;
        }
        ILogger GetLogger(string loggerName);
        void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level);
    }
}
