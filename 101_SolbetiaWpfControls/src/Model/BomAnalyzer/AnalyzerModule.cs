namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    /// <summary>
    /// Object representing one line in the module data, containing the data and a description of the data.
    /// Used when generating the reports
    /// (e.g. Date: Oct 22, 2015)
    /// </summary>
    public class AnalyzerModule
    {
        /// <summary>
        /// One data/description pair, such as a date value and its label, used as a report line.
        /// </summary>
        public AnalyzerModule(string data1, string desc)
        {
            Data = data1;
            Description = desc;
        }

        public string Data
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
    }
}
