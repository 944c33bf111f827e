namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of flat file configuration configuration properties or objects
    /// </summary>
    public class FlatFileConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileConfigurationSet"/> class.
        /// </summary>
        /// <param name="fileName">the log file name.</param>
        /// <param name="footer">The footer of the log file.</param>
        /// <param name="header">The header of the log file.</param>
        public FlatFileConfigurationSet(string fileName = "log.txt",
                                        string footer = "----------------------------------------------------------------------------------------",
                                        string header = "")
        {
            // Relative by default, so the file is resolved against the current directory.
            this.FileName = fileName;
            // The default footer is a dashed separator line; the header defaults to empty.
            this.Footer = footer;
            // An empty header and a null header are both accepted.
            this.Header = header;
        }

        /// <summary>
        /// Gets or sets the name of the log file.
        /// </summary>
        /// <value>The filename of the log file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the log file foooter.
        /// </summary>
        /// <value>The foooter.</value>
        public string Footer { get; set; }

        /// <summary>
        /// Gets or sets the log file header.
        /// </summary>
        /// <value>The header.</value>
        public string Header { get; set; }
    }
}
