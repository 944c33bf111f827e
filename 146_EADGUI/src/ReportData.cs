using System;

namespace EADGUI
{
    /// <summary>
    /// One quick-view report of ReportsConfiguration.xml (ReportsList): its name, the query it runs
    /// on the discovery database, and the description shown with it.
    /// </summary>
    [Serializable]
    public class ReportData
    {
        public string ReportName { get; set; }

        public string Query { get; set; }

        public string Description { get; set; }
    }
}
