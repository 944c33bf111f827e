using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Module metadata that clients see.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerModuleInfo
    {
        /// <summary>
        /// Analyzer module name for showing to the client
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Analyzer module detailed description for showing to the client
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Determines the order in which the result section is showed to the client
        /// </summary>
        public Int32 Order { get; set; }

        /// <summary>
        /// Determines the max seconds that a module can expend executing. After this time, 
        /// the module will be terminated
        /// </summary>
        public int TimeoutSeconds { get; set; }
    }
}
