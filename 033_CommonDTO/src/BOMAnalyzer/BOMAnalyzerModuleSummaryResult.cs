/*
 * Holds one module run's name, its start and end times, and a summary result that the constructor
 * creates empty.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerModuleSummaryResult
    {
        public BOMAnalyzerModuleSummaryResult()
        {
            // Created here so SummaryResult is not null unless a caller sets it to null.
            SummaryResult = new ModuleSummaryResult();
        }

        public String ModuleName { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public ModuleSummaryResult SummaryResult { get; set; }
    }
}
