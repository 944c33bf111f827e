/*
 * Holds one promotion row: SKU, country, track, incentive name and id, a discount, and the
 * incentive start and end dates.
 */
using System;

namespace CommonDTO.CXEntities
{
    public class CiscoPromotionDTO
    {
        public string sku_name { get; set; }
        public string sku_description { get; set; }
        public double discount { get; set; }
        public string country_name { get; set; }
        public string incentiverewardname { get; set; }
        public string track { get; set; }
        public string incentiverewardid { get; set; }
        /// <summary>
        /// An unset date reads DateTime.MinValue.
        /// </summary>
        public DateTime incentivestartdate { get; set; }
        public DateTime incentiveenddate { get; set; }
    }
}
