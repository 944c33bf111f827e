namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines the context with actions are committedor specific severities
    /// </summary>
    public enum LogSeverityLevel
    {
        /// <summary>
        /// To be applied to entries that describes a normal action 
        /// </summary>
        Information,
        /// <summary>
        /// To be applied to log entries witch is not in line with normal context execution
        /// </summary>
        Warning,
        /// <summary>
        /// To be applied to log entries reporting unplanned executions and to be takent as Errors or Exceptions
        /// </summary>
        Error,
    }
}
