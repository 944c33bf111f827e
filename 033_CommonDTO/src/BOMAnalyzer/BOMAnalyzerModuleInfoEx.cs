using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Module metadata used to load and run a module.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerModuleInfoEx
    {
        public BOMAnalyzerModuleInfoEx()
        {
            // Starts empty so callers can add entries without a null check.
            ExtraCalculations = new List<ExtraCalculation>();
        }

        public int ModuleId { get; set; }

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

        /// <summary>
        /// Together with Fullname, names the assembly and type that hold the module.
        /// </summary>
        public String AssemblyName { get; set; }

        public String Fullname { get; set; }

        /// <summary>
        /// When false, the module is meant to be left out of anonymous runs.
        /// </summary>
        public bool SupportAnonymousMode { get; set; }

        public List<ExtraCalculation> ExtraCalculations { get; set; }

        public class ExtraCalculation
        {
            public ExtraCalculation()
            {
                // Starts empty so callers can add entries without a null check.
                Parameters = new Dictionary<String, String>();
            }
            public Consts.ModulesExtraCalculations CalculationName { get; set; }

            public Dictionary<String, String> Parameters { get; set; }
        }
    }
}
