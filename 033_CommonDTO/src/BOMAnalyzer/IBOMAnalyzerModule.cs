namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// This interface defines a service that analyzes different sections of 
    /// a Bill of materials and return advanced information about the products.
    /// </summary>
    public interface IBOMAnalyzerModule
    {
        /// <summary>
        /// Analyzes a kind of section. 
        /// This method must throw an exception in the following cases:
        /// Invalid parameters
        /// Errors in the rules
        /// Module execution timeout
        /// </summary>
        /// <param name="parameters">Module information and BOM items</param>
        /// <returns>The result of the analysis</returns>
        BOMAnalyzerModuleResult Analyze(BOMAnalyzerParameters parameters);

        /// <summary>
        /// Name used to identify the module in results.
        /// </summary>
        string GetModuleName();
    }
}
