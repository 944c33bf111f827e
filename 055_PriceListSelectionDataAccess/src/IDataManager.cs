/*
 * Declares the lookups offered over vendors, currencies and pricelists: full tables, conversions
 * between names and ids, pricelist listings, and a dictionary from string keys to CurrencyData.
 */
using System.Collections.Generic;
using System.Data;

namespace PriceListSelectionDataAccess
{
    internal interface IDataManager
    {
        DataTable CurrencyFullDataTable { get; }

        DataTable VendorFullDataTable(bool ignoreSingleVendo);
        Dictionary<string, CurrencyData> VendorsFullCurrencyData { get; }

        string GetVendorName(int vendorId, bool ignoreSingleVendo);
        
        string GetCurrencyName(int currencyId);
        int GetCurrencyId(string currencyName);
        int GetCurrencyId(string vendorName, string currencyName);
        /// <summary>
        /// currencyId is passed by ref, so an implementation may both read it and overwrite it,
        /// while currencyName is only returned through out.
        /// </summary>
        bool GetCurrencyData(int pricelistId, ref int currencyId, out string currencyName);

        int GetPricelistId(string vendorName, string currencyName, string pricelistDescription);
        string GetPricelistDescription(int pricelistIdVendor, int vendorId);

        /// <summary>
        /// Retrives the public pricelist names which are store in LibNlr Db only!!!
        /// </summary>
        /// <param name="vendorName"></param>
        /// <param name="currencyName"></param>
        List<string> GetPricelistList(string vendorName, string currencyName);
    }
}
