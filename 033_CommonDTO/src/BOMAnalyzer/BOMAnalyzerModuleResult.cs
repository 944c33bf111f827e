/*
 * Extends one module's summary result with a list of detailed items.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerModuleResult: BOMAnalyzerModuleSummaryResult
    {
        public BOMAnalyzerModuleResult()
        {
            // Starts with an empty Items list, so a module can add items without a null check.
            DetailResult = new ModuleDetailedResult()
            {
                Items = new List<ModuleDetailedResult.DetailedItem>()
            };
        }

        public ModuleDetailedResult DetailResult { get; set; }
    }
}
