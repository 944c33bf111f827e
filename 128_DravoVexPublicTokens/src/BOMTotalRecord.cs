/*
 * Holds one vendor's material and services totals as decimals, with a currency string beside them.
 */
using System;

namespace DravoVex.Public.Tokens
{
    public class BOMTotalRecord
    {
        public string VendorName { get; set; }
        public decimal Material { get; set; }
        public decimal Services { get; set; }
        public String Currency { get; set; }
    }
}
