/*
 * Static facade that forwards price-list currency, exchange-rate and vendor price-list queries and
 * updates to Mediator. Both file paths are read once from DxAPI.Application and passed to every
 * Mediator call. Getters start from a local default (null or 0.0), let Mediator fill it through a
 * ref argument and return whatever it holds afterwards. Setters and GetVendorDetails return
 * Mediator's bool result.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriceListSelection
{
    public class API
    {
        /// <summary>
        /// Static initializers run once, before the class is first used, so later changes to the
        /// configured paths are not picked up.
        /// </summary>
        private static string _dbFilePath = DxAPI.Application.GetPricelistDbFilePath();
        private static string _xmlFilePath = DxAPI.Application.GetPricelistXmlFilePath();

        public static string GetCurrency(int vendorId)
        {
            // Stays null if Mediator leaves the ref argument untouched, so callers must handle a
            // null currency.
            string _currencyName = null;
            Mediator.GetCurrency(vendorId, _dbFilePath, _xmlFilePath, ref _currencyName);
            return _currencyName;
        }

        public static string GetCurrency(string vendorName)
        {
            string _currencyName = null;
            Mediator.GetCurrency(vendorName, _dbFilePath, _xmlFilePath, ref _currencyName);
            return _currencyName;
        }

        public static string GetMainCurrency()
        {
            string _currencyName = null;
            Mediator.GetMainCurrency(_dbFilePath, _xmlFilePath, ref _currencyName);
            return _currencyName;

        }

        public static float GetExchangeRate(int vendorId)
        {
            // A result of 0.0 can mean that Mediator assigned nothing, not that the rate is zero.
            float exchangeRate = 0.0f;

            Mediator.GetExchangeRate(vendorId, _dbFilePath, _xmlFilePath, ref exchangeRate);

            return exchangeRate;
        }

        public static float GetExchangeRate(string vendorName)
        {
            float exchangeRate = 0.0f;

            Mediator.GetExchangeRate(vendorName, _dbFilePath, _xmlFilePath, ref exchangeRate);

            return exchangeRate;
        }

        public static float GetExchangeRate(string baseCurrencyName, string targetCurrencyName)
        {
            float exchangeRate = 0.0f;

            Mediator.GetExchangeRate(baseCurrencyName, targetCurrencyName, _dbFilePath, _xmlFilePath, ref exchangeRate);

            return exchangeRate;
        }

        public static List<string> GetVendorPricelists(int vendorId, string currencyName)
        {
            List<string> currencyNames = null;

            Mediator.GetVendorPricelists(vendorId, currencyName, _dbFilePath, _xmlFilePath, ref currencyNames);

            return currencyNames;
        }


        public static bool SetCurrency(string currencyName)
        {
            return Mediator.SetCurrencyToXML(currencyName, _dbFilePath, _xmlFilePath);
        }

        public static bool ResetCurrency()
        {
            // Resetting is the same as setting the currency to an empty name.
            return SetCurrency(string.Empty);
        }

        public static bool ResetPricelist(int vendorId)
        {
            // Resetting passes pricelist id 0 for the vendor.
            return SetPricelist(vendorId, 0);
        }

        public static bool SetPricelist(int vendorId, int pricelistId)
        {
            return Mediator.SetPricelistToXML(vendorId, pricelistId, _dbFilePath, _xmlFilePath);
        }

        /// <summary>
        /// Chains four lookups: vendor id by name, then the main currency, then the vendor's price
        /// lists in that currency, then the id of the first list. It stops with false at the first
        /// failing step, so vendorID can already be written when priceListID is not.
        /// </summary>
        public static bool GetVendorDetails(string vendorName, ref int vendorID, ref int priceListID)
        {
            
            if(string.IsNullOrEmpty(vendorName) || !Mediator.GetVendorID(_dbFilePath, _xmlFilePath, vendorName, ref vendorID))
            {
                return false;
            }

            string currency = "";
            if(!Mediator.GetMainCurrency(_dbFilePath, _xmlFilePath, ref currency))
            {
                return false;
            }

            List<string> priceLists = null;
            // Succeeds only if Mediator returns exactly two names and the first is non-null. One
            // or three entries, or a null first entry, returns false.
            if(!Mediator.GetVendorPricelists(vendorID, currency, _dbFilePath, _xmlFilePath, ref priceLists))
            {
                return false;
            }
            else if(priceLists == null || priceLists.Count != 2 || priceLists[0] == null)
            {
                return false;
            }

            // Only the first returned name is resolved to an id, under the main currency.
            if(!Mediator.GetPriceListID(_dbFilePath, _xmlFilePath, vendorName, currency, priceLists[0], ref priceListID))
            {
                return false;
            }

            return true;
        }
    }
}
