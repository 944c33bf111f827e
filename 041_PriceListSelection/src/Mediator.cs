using System;
using System.Collections.Generic;
using System.IO;
using ExchangeRates;
using ImportPricelist;
using JalreTix;
using PriceListSelectionLogic;

namespace PriceListSelection
{
    public class Mediator
    {
        #region Variables

        private static RateManager _rateMngr;
        private static LogicManager _logicMngr;
        private static ImportManager _importMngr;
        private static DateTime _lastModifiedPlSettings = DateTime.MinValue;

        #endregion Variables

        #region Manager instances

        /// <summary>
        /// Returns the cached manager unless none exists yet or the settings XML was written after
        /// the last load. A rebuild picks up outside edits but drops any state the old instance
        /// held. The singleVendors argument only takes effect when a rebuild happens, so later
        /// callers may get a manager built with another vendor list.
        /// </summary>
        private static LogicManager GetLogicManager(string dbFilePath, string xmlFilePath, List<int> singleVendors = null)
        {
            // Instantiate logic runner class
            var fi = new FileInfo(xmlFilePath);
            // LastWriteTime is compared with the time saved at the last rebuild. A file that is
            // missing gives a fixed early time, so no rebuild is triggered once a manager exists.
            DateTime lastModified = fi.LastWriteTime;
            // Update logic manager
            if ((_logicMngr == null) || (lastModified > _lastModifiedPlSettings))
            {
                _logicMngr = new LogicManager(dbFilePath, xmlFilePath, singleVendors);
                _lastModifiedPlSettings = lastModified;
            }
            return _logicMngr;
        }

        /// <summary>
        /// Unlike the other managers, a new RateManager is made on every call. That keeps it in
        /// step with the main currency of the logic manager it is built from.
        /// </summary>
        private static RateManager GetRateManager(string dbFilePath, string xmlFilePath, List<int> singleVendors = null)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath, singleVendors);
            // Instantiate exchange rates manager
            _rateMngr = new RateManager(logicMngr.PricelistSettings.MainCurrency, logicMngr);

            return _rateMngr;
        }

        /// <summary>
        /// Built once and never refreshed. A later call with a different dbFilePath still gets the
        /// manager bound to the first path.
        /// </summary>
        private static ImportManager GetImportManager(string dbFilePath)
        {
            // Update import manager
            if (_importMngr == null)
            {
                _importMngr = new ImportManager(dbFilePath);
            }
            return _importMngr;
        }

        #endregion Manager instances

        #region Parameter parsing functions

        /// <summary>
        /// Check input string whether is to instruct the tool to operate in silent mode.
        /// </summary>
        /// <param name="sCommand">Input string</param>
        /// <returns>bool</returns>
        private static bool IsSilentMode(string sCommand)
        {
            var guiReplace = GuiResource.SILENT_MODE_INDICATOR;
            // Matches only at the start of the command. The vendor indicator, by contrast, may
            // appear anywhere in it.
            if (!string.IsNullOrEmpty(sCommand) && sCommand.StartsWith(guiReplace))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check input string whether there's single vendor list.
        /// </summary>
        /// <param name="sCommand">Input string</param>
        /// <returns>List of vendors or NULL</returns>
        private static List<int> GetSingleVendorList(string sCommand)
        {
            //"-/vendor" 1000004154 1000007269
            if (sCommand == null || !sCommand.Contains(GuiResource.SINGLE_VENDOR_INDICATOR))
            {
                return null;
            }

            // Only the text from the indicator onwards is kept. Anything before it, such as the
            // silent flag, is ignored here.
            var str = sCommand.Substring(sCommand.IndexOf(GuiResource.SINGLE_VENDOR_INDICATOR));
            // Splitting on single spaces leaves empty entries for repeated spaces. TryParse drops
            // those, and non-numeric tokens too.
            var param = str.Split(' ');

            // Empty vendor list
            if (param.Length <= 1)
            {
                return null;
            }

            var vendors = new List<int>();
            for (var i = 1; i < param.Length; i++)
            {
                int outValue;
                if (int.TryParse(param[i], out outValue))
                {
                    vendors.Add(outValue);
                }
            }
            // This can be an empty list when every token after the indicator fails to parse. That
            // differs from the null returned when no vendors are given.
            return vendors;
        }

        #endregion Parameter parsing functions

        #region Public functions

        #region Invocation method

        /// <summary>
        /// Main method invoking the pricelist selection tool.
        /// Appends the user pricelist xml when one is given, then either runs the pricelist selection
        /// or imports the online customer pricelist.
        /// </summary>
        public static bool Invoke(short iPlCount, string sPlPaths, bool bWebUpdate, string sCommand,
            string OnLinePLXML, string userPlList, string dbFilePath,
            string xmlFilePath, ref string outUserPlList)
        {
            var dialogResult = false;

            //Now append the customized XML containing the currencies - if any, for this run.. to the main customized pricelist
            //but make sure the parameters are not null

            if (!string.IsNullOrEmpty(sPlPaths))
            {
                var xmlManager = new XmlWrapper(dbFilePath);

                bool DummyvalidationResponse = false;
                // The validation result is not used by this method.
                xmlManager.ImportUserXmlFile(sPlPaths, true, ref DummyvalidationResponse);
            }
            //Carry on with the actual invocation
            if (string.IsNullOrEmpty(OnLinePLXML))
            {
                // Runs the selection only when there is no online XML. For example, "-silent
                // -/vendor 12 34" refreshes the settings for vendors 12 and 34 without showing any
                // window.
                dialogResult = InvokePricelist(iPlCount, sPlPaths, bWebUpdate, sCommand, OnLinePLXML,
                    userPlList, dbFilePath, xmlFilePath, ref outUserPlList);
            }
            else
            {
                // The result of the customer price list import becomes the return value.
                dialogResult = GetImportManager(dbFilePath).ImportCustomerPricelist(OnLinePLXML);
            }

            return dialogResult;
        }

        #endregion Invocation method

        #region Invoke children

        private static bool InvokePricelist(short iPlCount, string sPlPaths, bool bWebUpdate, string sCommand, string OnLinePLXML, string userPlList, string dbFilePath, string xmlFilePath, ref string outUserPlList)
        {
            // The vendor list is parsed before the mode check so that both the silent and the GUI
            // paths receive it.
            var singleVendors = GetSingleVendorList(sCommand);

            if (IsSilentMode(sCommand))
            {
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Price List Mediator invoked (Silent Mode)");
                return InitPricelistSettings(dbFilePath, xmlFilePath, singleVendors);
            }

            ElterixLogger.Instance.DefaultLogger.WriteDebug("Price List Mediator invoked (Non-Silent Mode)");
            return GuiManager.Instance.Activate(dbFilePath, xmlFilePath, singleVendors);
        }

        public static bool InvokeExchangeRates(string dbFilePath, string xmlFilePath, bool silentMode)
        {
            var rateMngr = GetRateManager(dbFilePath, xmlFilePath);
            return rateMngr.Activate(silentMode);
        }

        public static bool InvokeImport(string dbFilePath, string xmlFilePath, bool silentMode)
        {
            var importMngr = GetImportManager(dbFilePath);
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            string userPlList = null;
            var custPricelistFlag = false;
            var dialogResult = importMngr.Activate(silentMode, logicMngr.PricelistSettings.MainCurrency, ref userPlList, ref custPricelistFlag);

            // The flag set by the import shows whether a customised price list came back. Only
            // then is it added to the settings.
            if (custPricelistFlag)
            {
                logicMngr.AddCustomizedPricelist(userPlList);
            }

            return dialogResult;
        }

        #endregion Invoke children

        #region Getters

        /// <summary>
        /// Gets the Currency Name.
        /// </summary>
        public static bool GetCurrency(int vendorId, string dbFilePath, string xmlFilePath, ref string curencyName)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            curencyName = logicMngr.GetVendorCurrencyName(vendorId);

            // When the vendor has no currency, the main currency is handed back, but the method
            // reports false so callers can tell a fallback from a real match.
            if (string.IsNullOrEmpty(curencyName))
            {
                curencyName = logicMngr.PricelistSettings.MainCurrency;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the Currency Name.
        /// </summary>
        public static bool GetCurrency(string vendorName, string dbFilePath, string xmlFilePath, ref string curencyName)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            curencyName = logicMngr.GetVendorCurrencyName(vendorName);

            if (string.IsNullOrEmpty(curencyName))
            {
                curencyName = logicMngr.PricelistSettings.MainCurrency;
                return false;
            }
            return true;
        }

        public static bool GetMainCurrency(string dbFilePath, string xmlFilePath, ref string baseCurencyName)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);

            try
            {
                baseCurencyName = logicMngr.PricelistSettings.MainCurrency;
                return true;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Gets exchange rate of the base currency with respect to the vendor currency.
        /// Target and base currency names are strings.
        /// </summary>
        public static bool GetExchangeRate(int vendorId, string dbFilePath, string xmlFilePath, ref float exchangeRate)
        {
            var rateMngr = GetRateManager(dbFilePath, xmlFilePath);
            exchangeRate = rateMngr.GetVendorExchangeRate(vendorId, false);

            // A rate of zero or below is reported as failure. The value itself is still written to
            // the ref argument.
            return exchangeRate > 0;
        }

        /// <summary>
        /// Gets exchange rate of the base currency with respect to the vendor currency.
        /// Target and base currency names are strings.
        /// </summary>
        public static bool GetExchangeRate(string vendorName, string dbFilePath, string xmlFilePath, ref float exchangeRate)
        {
            var rateMngr = GetRateManager(dbFilePath, xmlFilePath);
            exchangeRate = rateMngr.GetVendorExchangeRate(vendorName, false);

            return exchangeRate > 0;
        }

        public static bool GetExchangeRateWithValidation(string vendorName, string dbFilePath, string xmlFilePath, ref float exchangeRate)
        {
            var rateMngr = GetRateManager(dbFilePath, xmlFilePath);
            // Passing true asks the rate manager for its validated lookup. The other overloads
            // pass false.
            exchangeRate = rateMngr.GetVendorExchangeRate(vendorName, true);

            return exchangeRate > 0;
        }

        /// <summary>
        /// Gets exchange rate of the base currency with respect to the vendor currency.
        /// Target and base currency names are strings.
        /// </summary>
        public static bool GetExchangeRate(string baseCurrencyName, string targetCurrencyName, string dbFilePath, string xmlFilePath, ref float exchangeRate)
        {
            var rateMngr = GetRateManager(dbFilePath, xmlFilePath);

            var baseRate = rateMngr.GetExchnageRate(baseCurrencyName);
            var targetRate = rateMngr.GetExchnageRate(targetCurrencyName);

            // This is a cross rate through the manager's rates. For example, with a base of 0.8
            // and a target of 1.2, the result is RoundRate(1.5). If either rate is missing it
            // gives 0, yet the method still returns true.
            exchangeRate = ((baseRate == 0) || (targetRate == 0)) ? 0 : rateMngr.RoundRate(targetRate / baseRate);

            return true;
        }

        /// <summary>
        /// Gets vendor's online pricelist flag (Yes/No).
        /// </summary>
        public static bool GetOnlinePricelistFlag(int vendorId, string dbFilePath, string xmlFilePath, ref int inlineFlag)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            inlineFlag = logicMngr.GetVendorOnlinePricelist(vendorId);

            return true;
        }

        /// <summary>
        /// Gets vendor's online pricelist discount.
        /// </summary>
        public static bool GetPricelistDiscount(int vendorId, string dbFilePath, string xmlFilePath, ref int discount)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            discount = logicMngr.GetVendorPricelistDiscount(vendorId);

            return true;
        }

        /// <summary>
        /// Gets vendor's pricelist ID.
        /// </summary>
        public static bool GetPricelistId(int vendorId, string dbFilePath, string xmlFilePath, ref int pricelistId)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            pricelistId = logicMngr.GetPricelistId(vendorId);

            return true;
        }

        /// <summary>
        /// Gets the top level pricelists of the vendor.
        /// </summary>
        public static bool GetVendorPricelists(int vendorId, string currencyName, string dbFilePath, string xmlFilePath, ref List<string> pricelists)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            pricelists = logicMngr.GetVendorPricelists(vendorId, currencyName);

            return true;
        }

        #endregion Getters

        #region Setters

        /// <summary>
        /// Initialize xml file and import required database tables.
        /// </summary>
        /// <param name="dbFilePath"></param>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        public static bool InitPricelistSettings(string dbFilePath, string xmlFilePath)
        {
            return InitPricelistSettings(dbFilePath, xmlFilePath, null);
        }

        /// <summary>
        /// Initialize xml file and import required database tables.
        /// </summary>
        /// <param name="dbFilePath"></param>
        /// <param name="xmlFilePath"></param>
        /// <param name="singleVendors"></param>
        /// <returns></returns>
        public static bool InitPricelistSettings(string dbFilePath, string xmlFilePath, List<int> singleVendors)
        {
            // Clearing the cached manager forces a reload from the files even if the XML has not
            // changed. This is how silent mode refreshes the settings and applies the vendor list.
            _logicMngr = null;
            GetLogicManager(dbFilePath, xmlFilePath, singleVendors);
            return true;
        }

        /// <summary>
        /// Update main currency value in xml
        /// </summary>
        public static bool SetCurrencyToXML(string currencyName, string dbFilePath, string xmlFilePath, List<int> singleVendors)
        {
            return GetLogicManager(dbFilePath, xmlFilePath, singleVendors).UpdateMainCurrency(currencyName);
        }

        /// <summary>
        /// Update main currency value in xml
        /// </summary>
        public static bool SetCurrencyToXML(string currencyName, string dbFilePath, string xmlFilePath)
        {
            return SetCurrencyToXML(currencyName, dbFilePath, xmlFilePath, null);
        }

        /// <summary>
        /// Update vendors pricelist id in configuration xml
        /// </summary>
        /// <param name="singleVendors">List of single vendors</param>
        public static bool SetPricelistToXML(int vendorId, int pricelistId, string dbFilePath, string xmlFilePath, List<int> singleVendors)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath, singleVendors);
            return logicMngr.UpdateVendorPricelist(vendorId, pricelistId);
        }

        public static bool SetPricelistToXML(int vendorId, int pricelistId, string dbFilePath, string xmlFilePath)
        {
            return SetPricelistToXML(vendorId, pricelistId, dbFilePath, xmlFilePath, null);
        }

        /// <summary>
        /// Set vendor's online pricelist flag.
        /// </summary>
        public static bool SetOnlinePricelistFlag(int vendorId, string dbFilePath, string xmlFilePath, int onlineFlag)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            logicMngr.SetVendorOnlinePricelist(vendorId, onlineFlag);

            return true;
        }

        /// <summary>
        /// Set vendor's online pricelist discount.
        /// </summary>
        public static bool SetPricelistDiscount(int vendorId, string dbFilePath, string xmlFilePath, int discount)
        {
            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            logicMngr.SetVendorPricelistDiscount(vendorId, discount);

            return true;
        }

        #endregion Setters

        #region Utilities

        /// <summary>
        /// Check if multi currency flag is set to true in pricelist xml.
        /// </summary>
        public static bool IsMultiCurrency(string dbFilePath, string xmlFilePath, ref int multiCurrency)
        {
            var isMultiCurrency = GetLogicManager(dbFilePath, xmlFilePath).IsMultiCurrency();
            // The flag is mirrored as 1 or 0 for callers that read the integer.
            multiCurrency = isMultiCurrency ? 1 : 0;

            return isMultiCurrency;
        }

        /// <summary>
        /// Gets the vendor id associated with the vendor name
        /// </summary>
        /// <param name="dbFilePath">Full path of database including the db file name</param>
        /// <param name="xmlFilePath">Full path of XML file including the file name</param>
        /// <param name="VendorName">Name of the vendor</param>
        /// <param name="vendorID"> Vendor ID associated with vendor name</param>
        /// <returns>True if the action succeeded; false otherwise</returns>
        public static bool GetVendorID(string dbFilePath, string xmlFilePath, string VendorName, ref int vendorID)
        {
            // Empty paths are rejected before FileInfo is reached.
            if (string.IsNullOrEmpty(dbFilePath) || string.IsNullOrEmpty(xmlFilePath))
            {
                return false;
            }

            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            // The next line can't reach here with null as written, since a new manager is assigned
            // when none is cached.
            if (logicMngr == null)
            {
                return false;
            }

            vendorID = logicMngr.GetVendorId(VendorName);
            return true;
        }

        /// <summary>
        /// Gets the pricelist id associated with the vendor id, currency name and pricelist name
        /// </summary>
        /// <param name="dbFilePath">Full path of database including the db file name</param>
        /// <param name="xmlFilePath">Full path of XML file including the file name</param>
        /// <param name="VendorName">Name of the vendor</param>
        /// <param name="currencyName">Name of the currency</param>
        /// <param name="priceListDesc">Description of the pricelist</param>
        /// <param name="priceListID"> Pricelist ID associated with vendor id, currency name and pricelist name</param>
        /// <returns>True if the action succeeded; false otherwise</returns>
        public static bool GetPriceListID(string dbFilePath, string xmlFilePath, string VendorName, string currencyName, string priceListDesc, ref int priceListID)
        {
            if (string.IsNullOrEmpty(dbFilePath) || string.IsNullOrEmpty(xmlFilePath))
            {
                return false;
            }

            var logicMngr = GetLogicManager(dbFilePath, xmlFilePath);
            if (logicMngr == null)
            {
                return false;
            }

            priceListID = logicMngr.GetPricelistId(VendorName, currencyName, priceListDesc);
            return true;
        }

        #endregion Utilities

        #endregion Public functions
    }
}
