using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Combined result of every module for one job.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMAnalyzerResult: BOMAnalyzerSummaryResult
    {
        public BOMAnalyzerResult()
        {
            DetailedResult = new Dictionary<String, Dictionary<String, List<DetailedItem>>>();
            SKUInfos = new List<ModuleDetailedResult.DetailedItem.SkuPart>();
        }

        /// <summary>
        /// Overall result, the key is the section of the analysis (Eox, Programs) and the
        /// value is a dictionary where the key is the module name and the value is a
        /// collection of tuple and string. The tuple represents the section of this module
        /// (sku, descriptionInfo) and the string represents an additional explanation of this
        /// item. 
        /// </summary>
        public Dictionary<String, Dictionary<String, List<DetailedItem>>> DetailedResult { get; set; }

        /// <summary>
        /// List of all sku of BOM Items of input. For matching, the Id of the sku must be its
        /// the matched BOM item's Id.
        /// </summary>
        public List<ModuleDetailedResult.DetailedItem.SkuPart> SKUInfos { get; set; }

        /// <summary>
        /// One flattened detail row, tied back to its BOM item through BOMItemId.
        /// </summary>
        public class DetailedItem
        {
            public DetailedItem()
            {
                // Starts with an empty description so the part is never null on a new object.
                DescriptionPart = new ModuleDetailedResult.DetailedItem.DescriptionPart();
            }

            public ModuleDetailedResult.DetailedItem.DescriptionPart DescriptionPart { get; set; }

            public String SKU { get; set; }

            public Int32 BOMItemId { get; set; }
        }
    }
}
