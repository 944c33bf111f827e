using System.Collections.Generic;
using System.Data;
using System.IO;
using Solbetia.DX.DAL.Utils;

namespace CiscoUpToDatePriceManager
{
    /// <summary>
    /// Cisco's up-to-date prices: the price database the host keeps for Cisco (vendor 88) as an
    /// online-priced vendor, named in the infolog's OnlinePricing list. Instance is null when Cisco is
    /// not priced online, or its price file is missing.
    /// </summary>
    public partial class CiscoUpToDatePriceManager
    {
        private const string CISCO_VENDOR_ID = "88";
        private readonly string _priceFile;

        private CiscoUpToDatePriceManager(string priceFile)
        {
            _priceFile = priceFile;
        }

        public static CiscoUpToDatePriceManager Instance
        {
            get
            {
                Dictionary<string, string> vendors = new Dictionary<string, string>();
                DxAPI.Application.OnlinePricingVendorsList(ref vendors);
                string file;
                if (!vendors.TryGetValue(CISCO_VENDOR_ID, out file) || string.IsNullOrEmpty(file))
                    return null;
                if (!Path.IsPathRooted(file))
                    file = Path.Combine(DxAPI.Application.ActiveApplication.UserAppDataPath, file);
                return File.Exists(file) ? new CiscoUpToDatePriceManager(file) : null;
            }
        }

        /// <summary>PRODUCT_ID and PRICE of the given products in the price list.</summary>
        public DataTable GetPriceForList(int priceListId, List<int> productIds)
        {
            return SqlLiteDbServices.GetPriceForList(_priceFile, productIds, priceListId);
        }

        /// <summary>CATALOG_NUM and PRICE of the given catalogue numbers (services) in the price list.</summary>
        public DataTable GetPriceForList(int priceListId, List<string> catalogNumbers)
        {
            return SqlLiteDbServices.GetPriceForList(_priceFile, catalogNumbers, priceListId);
        }
    }
}
