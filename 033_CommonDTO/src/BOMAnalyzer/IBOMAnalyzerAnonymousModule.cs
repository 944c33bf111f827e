/*
 * Contract for a module that gives separate detailed and summary analyses of the same parameters,
 * plus its name.
 */
namespace CommonDTO.BOMAnalyzer
{
    public interface IBOMAnalyzerAnonymousModule
    {
        BOMAnalyzerModuleResult AnalyzeDetails(BOMAnalyzerParameters parameters);
        BOMAnalyzerModuleSummaryResult AnalyzeSummary(BOMAnalyzerParameters parameters);
        string GetModuleName();
    }
}
