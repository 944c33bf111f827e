namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of XML configuration configuration properties or objects
    /// </summary>
    public class XmlConfigurationSet : FlatFileConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlConfigurationSet"/> class.
        /// </summary>
        /// <param name="filename">The file name.</param>
        public XmlConfigurationSet(string filename = "xml.log") :

            base("log.txt",
                 "----------------------------------------------------------------------------------------",
                 "")

        {
            // Replaces the "log.txt" name passed to the base, so FileName ends up as the argument,
            // "xml.log" by default, while the base footer and header are kept.
            this.FileName = filename;
        }

    }
}
