using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Request sent to the analyzer service; the module settings arrive through Parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerInput
    {
        /// <summary>
        /// List of .NET Types of the modules that compose each analysis section.
        /// The image of this types must be in plugins directory of BOM Analyzer service
        /// If this list is empty, the service must uses all available modules.
        /// </summary>
        public List<String> Modules { get; set; }

        /// <summary>
        /// The application that is using the BOM Analyzer services. 
        /// Could be AnalyzeBOmTool, SBT, Anonymous Tool,
        /// </summary>
        public String ApplicationName { get; set; }

        /// <summary>
        /// Parameters that could be identified as minimum to run all modules and obtain some results.
        /// Due to each module could require different parameters, this class uses a open attribute list/dictionary to
        /// allows adding new parameters easily due to is not expected that this service could be intensively
        /// scaled and redistributed.
        /// </summary>
        public BOMAnalyzerParameters Parameters { get; set; }

        /// <summary>
        /// Legacy customer id for logging
        /// </summary>
        public Int32 CustomerId { get; set; }

        /// <summary>
        /// Legacy user id for logging
        /// </summary>
        public Int32 UserId { get; set; }

        /// <summary>
        /// Determines if the analysis are anonymous or not
        /// </summary>
        public Boolean IsAnonymous { get; set; }

        /// <summary>
        /// CCO user id passed along with the legacy customer and user ids.
        /// </summary>
        public String CCO_ID { get; set; }
    }
}
