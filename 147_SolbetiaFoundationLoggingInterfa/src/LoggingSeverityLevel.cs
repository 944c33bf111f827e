namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines which severitie should be logged or not
    /// </summary>
    public enum LoggingSeverityLevel
    {
        /// <summary>
        /// To log entries of any <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" />
        /// </summary>
        All = 0,
        /// <summary>
        /// To log entries of <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /> equals or above <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel.Information" />
        /// </summary>
        Information = 1,
        /// <summary>
        /// To log entries of <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /> equals or above <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel.Warning" />
        /// </summary>
        Warning = 2,
        /// <summary>
        /// To log entries of <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /> equals or above <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel.Error" />
        /// </summary>
        Error = 3,
        /// <summary>
        /// To do not log entries at all
        /// </summary>
        Off = 4,
    }
}
