/*
 * Extends the full analyzer result with the file content as one string.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerFileResult: BOMAnalyzerResult
    {
        public String FileContent { get; set; }
    }
}
