namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of event log configuration properties or objects
    /// </summary>
    public class EventLogConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogConfigurationSet"/> class.
        /// </summary>
        /// <param name="logName">Name of the log.</param>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="machine">The machine.</param>
        public EventLogConfigurationSet(string logName = "Solbetia",
                                        string sourceName = "Solbetia",
                                        string machine = ".")
        {
            // Stored as given; the defaults use the same value for both the log and the source.
            this.LogName = logName;
            this.SourceName = sourceName;
            // "." is the local machine in the event log API.
            this.Machine = machine;
        }

        /// <summary>
        /// Gets or sets the name of the log.
        /// </summary>
        /// <value>The name of the log.</value>
        public string LogName { get; set; }

        /// <summary>
        /// Gets or sets the name of the source.
        /// </summary>
        /// <value>The name of the source.</value>
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets the machine.
        /// </summary>
        /// <value>The machine.</value>
        public string Machine { get; set; }

    }
}
