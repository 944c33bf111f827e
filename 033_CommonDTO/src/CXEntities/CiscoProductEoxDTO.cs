/*
 * Holds one product's end-of-life record: announcement, end-of-sale, maintenance, support and
 * service dates, bulletin references, and migration details that include a migration product
 * price.
 */
using System;

namespace CommonDTO.CXEntities
{
    public class CiscoProductEoxDTO
    {
        public int id { get; set; }
        public string product { get; set; }
        public string productiddescription { get; set; }
        public string productbulletinnumber { get; set; }
        public string linktoproductbulletinurl { get; set; }
        /// <summary>
        /// These dates are non-nullable, so a field that is never set reads DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime eoxexternalannouncementdate { get; set; }
        public DateTime endofsaledate { get; set; }
        public DateTime endofswmaintenancereleases { get; set; }
        public DateTime endofroutinefailureanalysisdate { get; set; }
        public DateTime endofservicecontractrenewal { get; set; }
        public DateTime lastdateofsupport { get; set; }
        public DateTime endofsvcattachdate { get; set; }
        public DateTime updatedtimestamp { get; set; }
        /// <summary>
        /// The active flag is a string, not a bool, so any check must compare against its stored
        /// text.
        /// </summary>
        public string pidactiveflag { get; set; }
        public string migrationinformation { get; set; }
        public string migrationoption { get; set; }
        public string migrationproductid { get; set; }
        public string migrationproductname { get; set; }
        public string migrationstrategy { get; set; }
        public string migrationproductinfourl { get; set; }
        public DateTime entry_datetime { get; set; }
        /// <summary>
        /// Non-nullable, so an unset price reads 0.
        /// </summary>
        public double migrationproductprice { get; set; }
        public string productfamily { get; set; }
    }
}
