using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonDTO.BOMAnalyzer
{
    /// <summary>
    /// One line of the bill of materials.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BOMItem
    {
        /// <summary>
        /// SKU/Catalog number of the product
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// SKU/Catalog number of the product
        /// </summary>
        public String CatalogNumber { get; set; }

        /// <summary>
        /// Sku Vendor.  By default always "Cisco Systems, Inc."
        /// </summary>
        public String Vendor { get; set; }

        /// <summary>
        /// Desription of the sku, if it is available
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Quantity of items added to the bom
        /// </summary>
        public Int32 Quantity { get; set; }

        /// <summary>
        /// List price of the product without calculation
        /// </summary>
        public Double UnitListPrice { get; set; }

        /// <summary>
        /// UnitListPrice * Quantity
        /// </summary>
        public Double ExtendedListPrice { get; set; }

        /// <summary>
        /// Currency of UnitListPrice
        /// </summary>
        public String Currency { get; set; }

        /// <summary>
        /// Exchange rate of UnitListPrice
        /// </summary>
        public Double ExchangeRate { get; set; }

        /// <summary>
        /// UsdUnitPrice = UnitListPrice * ExchangeRate
        /// </summary>
        public Double UsdUnitPrice { get; set; }

        /// <summary>
        /// Contract period (in months) of the service SKU item.        /// 
        /// </summary>
        public Int32 Duration { get; set; }

        /// <summary>
        /// Unit list price adjusted for multi-year durations
        /// </summary>
        public Double UnitNetPrice { get; set; }

        /// <summary>
        /// UnitNetPrice * Quantity
        /// </summary>
        public Double ExtendedNetPrice { get; set; }

        /// <summary>
        /// Discount rate for the item (in percent) for applicable deals 
        /// </summary>
        public Double Discount { get; set; }

        /// <summary>
        /// ExtendedNetPrice - total credit amount 
        /// </summary>
        public Double TotalPrice { get; set; }

        /// <summary>
        /// UnitNetPrice - total credit amount 
        /// </summary>
        public Double Credits { get; set; }

        /// <summary>
        /// Unit discount for an applicable ItemCatalogNumber after credits for an applicable Customer ContextID has been taken into account
        /// </summary>
        public Double EffectiveDiscount { get; set; }

        /// <summary>
        /// Id of this bom item.
        /// </summary>
        public Int32 BomItemId { get; set; }

        /// <summary>
        /// Id of this bom item's parent.
        /// </summary>
        public Int32 BomParentItemId { get; set; }
    }
}
