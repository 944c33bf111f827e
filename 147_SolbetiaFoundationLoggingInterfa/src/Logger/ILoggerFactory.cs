namespace Solbetia.Foundation.Logger.Interfaces
{
    /// <summary>
    /// Creates the logger manager (declared nowhere in the suite; written from LoggerFactory in
    /// Solbetia.Foundation.Logger.Log4Net).
    /// </summary>
    public interface ILoggerFactory
    {
        ILoggerManager CreateLoggerManager();
    }
}
