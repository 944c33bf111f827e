using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Everything a module receives: BOM items, pricing settings and free-form extras.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerParameters
    {
        public BOMAnalyzerParameters()
        {
            // Both collections start empty so modules can read them without a null check.
            ExtraParameters = new Dictionary<String, String>();
            BOMItems = new List<BOMItem>();
        }

        /// <summary>
        /// Module actual information
        /// </summary>
        public BOMAnalyzerModuleInfoEx ModuleInfo { get; set; }

        /// <summary>
        /// Account ID in SFDC. It must be together with CustomerId property.
        /// </summary>
        public Int32 CustomerId { get; set; }

        /// <summary>
        /// Legacy BOM items.
        /// </summary>
        public List<BOMItem> BOMItems { get; set; }

        /// <summary>
        /// SFDC Account ID returned by Omega Services cilent
        /// </summary>
        public String SfdcAccountId { get; set; }

        /// <summary>
        /// Percent used to determine the minues and plus interval from the actual price returned by Omega
        /// </summary>
        public Double AlternatePriceRange { get; set; }

        /// <summary>
        /// Discount rate over the actual SKU price
        /// </summary>
        public Single StandardDiscount { get; set; }

        /// <summary>
        /// Discount rate over the actual Services SKU price
        /// </summary>
        public Single ServiceDiscount { get; set; }

        /// <summary>
        /// Stored as Single, like the other discount rates.
        /// </summary>
        public Single BundlePercent { get; set; }

        public String Country { get; set; }

        /// <summary>
        /// Open key/value settings for parameters a single module needs.
        /// </summary>
        public Dictionary<String, String> ExtraParameters { get; set; }

        public Boolean IsAnonymous { get; set; }

        /// <summary>
        /// CCO ID of the user that make the request from the UI (OBNAnalyzer), this
        /// will be setting from the BOMFileReader service.
        /// </summary>
        public String cco_id { get; set; }

        /// <summary>
        /// Name of the loggere for the module
        /// </summary>
        public String LoggerName { get; set; }
    }
}
