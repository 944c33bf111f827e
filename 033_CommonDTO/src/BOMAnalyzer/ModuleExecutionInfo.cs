/*
 * Records one module run: its module type id, start and end times, status id, and the id of the
 * job it belongs to.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    [ExcludeFromCodeCoverage]
    public class ModuleExecutionInfo
    {
        public Int32 id { get; set; }
        public Int32 module_type_id { get; set; }
        public DateTime start_date { get; set; }
        public DateTime end_date { get; set; }
        public Int32 module_status_id { get; set; }
        public Guid job_id { get; set; }
    }
}
