/*
 * Data shapes for a quote list reply: one item per quote with deal figures, end customer and
 * location, status, timestamps, price list and share access key, wrapped with a token-violation
 * flag.
 */
using System;
using System.Collections.Generic;

namespace BeldeTia.Contract
{
    public class QuoteListResponseItem
    {
        public string QuoteID { get; set; }
        public string DealID { get; set; }
        public decimal DealConsumption { get; set; }
        public decimal DealTotal { get; set; }
        public string DealType { get; set; }
        public string IntendedUse { get; set; }
        public string EndCustomerName { get; set; }
        public CCWLocation EndCustomerLocation { get; set; }
        public string Status { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime LastModificationDateTime { get; set; }
        public String ShareAccessKey { get; set; }
        public String PriceList { get; set; }
        public DateTime ExpirationDateTime { get; set; }
    }

    public class GetQuoteListResponse
    {
        public bool TokenViolated { get; set; }
        /// <summary>
        /// Items is a public field rather than a property, unlike every other member here.
        /// </summary>
        public List<QuoteListResponseItem> Items;
    }
}
