namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines the filter capability analyse an incoming log entry ot check if it must be logged or not
    /// </summary>
    public interface IFilter
    {
        /// <summary>
        /// Determines whether to log a message or not.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <returns>true to allow the log entry be processed</returns>
        bool Filter(ILog log);
        /// <summary>
        /// Gets the name of the log format type.
        /// </summary>
        string Name { get; }
    }
}
