using System.Collections.Generic;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Service contract for full analysis.
    /// </summary>
    public interface IBOMAnalyzerService
    {
        /// <summary>
        /// Gets the list of all modules supported by the BOM Analyzer service and ready to use.
        /// </summary>
        /// <returns>List of supported modules info</returns>
        List<BOMAnalyzerModuleInfo> GetSupportedAnalyzerModules();

        /// <summary>
        /// Analyzes specific aspects of a BOM file using different modules.
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>The details of the analysis of each module</returns>
        BOMAnalyzerResult ExecuteBomAnalyzer(BOMAnalyzerInput input);
    }
}
