using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// Detailed output of one module: its status and one item per rule result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ModuleDetailedResult
    {
        /// <summary>
        /// Name of the module
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Determines the execution status of the module
        /// </summary>
        public Consts.ModuleExecutionStatus Status { get; set; }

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
        /// List of all results of all rules of the module execution
        /// </summary>
        public List<DetailedItem> Items { get; set; }

        /// <summary>
        /// One rule result, made of the SKU figures and a description.
        /// </summary>
        public class DetailedItem
        {
            /// <summary>
            /// Not set by the class itself, so it can be null.
            /// </summary>
            public SkuPart SkuInfo { get; set; }

            public DescriptionPart DescriptionInfo { get; set; }

            /// <summary>
            /// SalesConnect customer ID to try to find pricing
            /// </summary>
            public int CustomerId { get; set; }

            /// <summary>
            /// SalesConnect user ID to try to find pricing
            /// </summary>
            public int UserId { get; set; }

            public string cco_id { get; set; }

            /// <summary>
            /// Pricing figures for one SKU. The comments give ExtendedListPrice as unit price times
            /// quantity, e.g. 100 times 3 is 300.
            /// </summary>
            public class SkuPart
            {
                /// <summary>
                /// Sku represented
                /// </summary>
                public string SKU { get; set; }

                /// <summary>
                /// Product family this SKU belongs
                /// </summary>
                public string Family { get; set; }

                /// <summary>
                /// Sku description
                /// </summary>
                public string Description { get; set; }

                /// <summary>
                /// Sku list price for 1 item.
                /// </summary>
                public double UnitListPrice { get; set; }

                /// <summary>
                /// Sku list price for all items. Result of ListPrice * Quantity
                /// </summary>
                public double ExtendedListPrice { get; set; }

                /// <summary>
                /// Number of items
                /// </summary>
                public double Quantity { get; set; }

                /// <summary>
                /// Discount on the item for applicable deals
                /// </summary>
                public double Discount { get; set; }

                /// <summary>
                /// Number of items adjust to rebates
                /// </summary>
                public double Credits { get; set; }

                /// <summary>
                /// Discount (percent) on the item for applicable deals, AFTER credits been applied
                /// </summary>
                public double EffectiveDiscount { get; set; }

                /// <summary>
                /// Sku netprice for all items. Result of UnitNetPrice * Quantity
                /// </summary>
                public double ExtendedNetPrice { get; set; }

                /// <summary>
                /// Sell price of sku, after discounts applied. 
                /// </summary>
                public double UnitNetPrice { get; set; }

                /// <summary>
                /// Bom item ID of this SKU
                /// </summary>
                [IgnoreInFile]
                public int BomItemId { get; set; }

                /// <summary>
                /// Bom item parent ID of this SKU
                /// </summary>
                [IgnoreInFile]
                public int BomParentItemId { get; set; }
            }

            /// <summary>
            /// Text and key/value rows shown for one result.
            /// </summary>
            public class DescriptionPart
            {
                public DescriptionPart()
                {
                    // Starts empty so rows can be added without a null check.
                    KeyValues = new List<KeyValuePair<string, string>>();
                }

                /// <summary>
                /// Title of the description
                /// </summary>
                public string Title { get; set; }

                /// <summary>
                /// Path to the icon that represents this description
                /// </summary>
                public string Icon { get; set; }

                /// <summary>
                /// Description
                /// </summary>
                public string Description { get; set; }

                /// <summary>
                /// Listed rows associated with this description
                /// </summary>
                public List<KeyValuePair<string, string>> KeyValues { get; set; }

                /// <summary>
                /// Expiration date of the result
                /// </summary>
                public System.DateTime? ExpirationDate { get; set; }
            }

            /// <summary>
            /// Marker attribute; it carries no data.
            /// </summary>
            public class IgnoreInFile : System.Attribute
            {}
        }
    }
}
