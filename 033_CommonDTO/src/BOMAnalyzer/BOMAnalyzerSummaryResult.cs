using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Job-level status; Success starts true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerSummaryResult
    {
        public BOMAnalyzerSummaryResult()
        {
            SummaryResult = new List<ModuleSummaryResult>();
            // Both lists start empty so module outcomes can be added without a null check.
            ModulesSucess = new List<ModuleSucess>();
            // Starts true on every new result.
            Success = true;
        }

        /// <summary>
        /// Per-module outcome; the field names are spelled Sucess as declared.
        /// </summary>
        public class ModuleSucess
        {
            public Boolean Sucess { get; set; }

            public String ErrorMessage { get; set; }

            public String ModuleName { get; set; }
        }

        /// <summary>
        /// Unique identifier of the job in BOMAnalyzer service
        /// </summary>
        public Guid JobId { get; set; }

        /// <summary>
        /// Id of the customer that make the request
        /// </summary>
        public Int32 CustomerId { get; set; }

        /// <summary>
        /// Id of the user that make the request
        /// </summary>
        public Int32 UserId { get; set; }

        public String CCO_ID { get; set; }

        public Boolean IsAnonymous { get; set; }

        public Boolean Success { get; set; }

        public String ErrorMessage { get; set; }

        /// <summary>
        /// Listed result of all modules. The list is order by Consts.AnalyzerSectionsEnum
        /// </summary>
        public List<ModuleSummaryResult> SummaryResult { get; set; }

        /// <summary>
        /// Elapsed time
        /// </summary>
        public Double DurationInSeconds { get; set; }

        public List<ModuleSucess> ModulesSucess { get; set; }
    }

}
