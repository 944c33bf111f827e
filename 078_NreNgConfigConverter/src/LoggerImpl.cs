using Solbetia.Foundation.CCWConfigurator;

using JalreTix;


namespace NreNgConfigConverter
{
    /// <summary>
    /// Sends configurator messages to the default ElterixLogger; messages are dropped when no logger is
    /// set up.
    /// </summary>
    public class LoggerImpl : ILogger
    {
        #region Implementation of ILogger

        public void Error(string message)
        {
            ElterixLogger logger = ElterixLogger.Instance;
            if (logger?.DefaultLogger != null)
                logger.DefaultLogger.WriteError(message);
        }

        public void Info(string message)
        {
            ElterixLogger logger = ElterixLogger.Instance;
            if (logger?.DefaultLogger != null)
                logger.DefaultLogger.WriteInfo(message);
        }

        #endregion
    }
}
