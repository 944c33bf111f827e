/*
 * Plain container for one analysis result. It holds summary rows, project name, device tree,
 * devices keyed by a long, a currency message and an Excel path.
 */
using System.Collections.Generic;
// ReSharper disable InconsistentNaming

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class BomAnalyzerData
    {
        public List<AnalyzerSummaryData> SummaryData { get; set; }

        public string ProjectName { get; set; }

        public List<AnalyzerTreeItem> DevicesTree { get; set; }

        public Dictionary<long, AnalyzerDevice> Devices { get; set; }

        public string CurrencyMsg { get; set; }

        public string ExcelFilePath { get; set; }
    }
}
