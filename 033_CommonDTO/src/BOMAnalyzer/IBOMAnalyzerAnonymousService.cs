using System.Collections.Generic;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Service contract for anonymous analysis.
    /// </summary>
    public interface IBOMAnalyzerAnonymousService
    {
        /// <summary>
        /// Gets the list of all modules supported by the BOM Analyzer service and ready to use.
        /// </summary>
        /// <returns>List of supported modules info</returns>
        List<BOMAnalyzerModuleInfo> GetSupportedAnalyzerModules();

        /// <summary>
        /// Returns only the summary, with no detailed items.
        /// </summary>
        BOMAnalyzerSummaryResult ExecuteBomAnalyzerAnonymousSummary(BOMAnalyzerInput input);

        BOMAnalyzerResult ExecuteBomAnalyzerAnonymousDetails(BOMAnalyzerInput input);
    }
}
