using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Summary output of one module run.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ModuleSummaryResult
    {
        /// <summary>
        /// Leaves Item null, unlike SummaryItem, which starts with empty KeyValues.
        /// </summary>
        public ModuleSummaryResult()
        {
        }

        /// <summary>
        /// Name of the module
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Determines the execution status of the module
        /// </summary>
        public Consts.ModuleExecutionStatus Status { get; set; }

        public class SummaryItem
        {
            public SummaryItem()
            {
                KeyValues = new List<KeyValuePair<string, string>>();
            }

            public List<KeyValuePair<string, string>> KeyValues { get; set; }
        }

        public SummaryItem Item { get; set; }

        /// <summary>
        /// If the module finishes with errors, the message will be set here
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// If the module execution was successfully done of with some types of errors 
        /// obtained during the execution of all rules
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Id of the matching ModuleExecutionInfo record.
        /// </summary>
        public int ModuleExecutionId { get; set; }

        public int CustomerId { get; set; }

        public int UserId { get; set; }
    }
}
