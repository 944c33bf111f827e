/*
 * Keeps up to four named sets of currency rates (automatic, manual, content and forced), each a
 * CurrencyRatesXml stored in _rates under its source name. From these it derives rates relative to
 * the main currency in CalculatedRates. The constructor reads the infolog XML to learn which
 * sources are enabled and loads each one from its XML file. When the file is missing, or the
 * source is automatic, it rebuilds the rates from a RateConverter download for the currencies in
 * the LogicManager table, and only then computes the calculated rates. Automatic and manual files
 * live under the user files path; content and forced files sit beside the infolog. Rate lookups by
 * currency or vendor read the calculated rates of the source chosen in the price-list settings,
 * and the Update methods replace a source and can write it back to its file.
 */
using JalreTix;
using PriceListSelectionLogic;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ExchangeRates
{
    public class RateManager : IRateManager
    {
        /// <summary>
        /// Maps each source name to that source's rates divided by its main-currency rate; built by
        /// InitCalculatedRates during construction and read by GetExchnageRate.
        /// </summary>
        private Dictionary<string, CurrencyRate[]> _calculatedRates;
        public Dictionary<string, CurrencyRate[]> CalculatedRates
        {
            get { return _calculatedRates; }
            set { _calculatedRates = value; }
        }

        private List<string> _rateSourceList;
        public List<string> RateSourceList
        {
            get { return _rateSourceList; }
            set { _rateSourceList = value; }
        }

        private LogicManager _logicManager;
        /// <summary>
        /// Raw rates per source name, as loaded from file or built from the converter; recreated by
        /// ReadRateSourceFromInfolog.
        /// </summary>
        private Dictionary<string, CurrencyRatesXml> _rates;
        private RateConverter _exchangeRateConverter;
        private string _mainCurrency;

        /// <summary>
        /// Directory of the infolog file; base folder for the content and forced rate files.
        /// </summary>
        private string _favoritesFolder;

        /// <summary>
        /// Three states: null and false both let InitDefaultAndCustomRates show its error box, and
        /// true blocks it. Because it is static, one shown box silences every instance until
        /// SetPromptOnce, ReSetPromptOnce or a new constructor clears it.
        /// </summary>
        private static bool? _bsPromptOnce = null;


        /// <summary>
        /// Name of the last source whose infolog attribute carried the default value; null if none
        /// did.
        /// </summary>
        public string DefaultRateSourceValue { get; private set; } = null;
        private void InitCalculatedRates()
        {
            // Takes the keys of _rates as they stand, so only sources loaded during InitRates get
            // calculated rates; a source added to _rates later has no entry in CalculatedRates.
            _rateSourceList = _rates.Keys.ToList();

            CalculatedRates = new Dictionary<string, CurrencyRate[]>();

            foreach (string rateSource in _rateSourceList)
            {
                CalculatedRates.Add(rateSource, this.RefreshCalculatedRates(rateSource));
            }
        }


        #region Public Properties

        /// <summary>
        /// The order matters. _logicManager and _favoritesFolder feed the file paths, and the
        /// converter must exist before InitRates because loading may rebuild the automatic rates.
        /// Calculated rates need _rates filled first. Resetting the static prompt flag lets this
        /// instance show the download error once.
        /// </summary>
        public RateManager(string mainCurrency, LogicManager logicMngr)
        {
            _mainCurrency = mainCurrency;
            _logicManager = logicMngr;

            //get the direcotory of current favorites 
            _favoritesFolder = System.IO.Path.GetDirectoryName(DxAPI.Application.ActiveApplication.InfologPath);

            _exchangeRateConverter = new RateConverter();
            _bsPromptOnce = null;

            InitRates();
            InitCalculatedRates();
        }



        private void InitRates()
        {
            ReadRateSourceFromInfolog();
        }

        public Dictionary<string, CurrencyRatesXml> Rates { get { return _rates; } }
        public string MainCurrency { get { return _mainCurrency; } }

        /// <summary>
        /// Get the automatic currencyRates
        /// </summary>
        public CurrencyRatesXml AutomaticRates
        {
            get
            {
                // A missing source is loaded from its file; if no file exists the source is
                // initialised from the automatic rates and those are returned.
                if (_rates == null || !_rates.ContainsKey(AutomaticCurrencyRate))
                {
                    // Get the currency rates from file
                    if (!RefreshRates(AutomaticCurrencyRate, false)
                        && (_rates == null || !_rates.ContainsKey(AutomaticCurrencyRate)))
                    {
                        return null;
                    }
                }

                return _rates[AutomaticCurrencyRate];
            }
            set { UpdateRateDictionary(AutomaticCurrencyRate, value); }
        }

        /// <summary>
        /// Gets the manual Currency Rates
        /// </summary>
        public CurrencyRatesXml ManualRates
        {
            get
            {
                // Unlike AutomaticRates, a false result from RefreshRates returns null here even
                // when it has just seeded this source from the automatic rates; a later read then
                // finds the entry in _rates. The content and forced getters behave the same way.
                if (_rates == null || !_rates.ContainsKey(ManualCurrencyRate))
                {
                    // Get the currency rates from file
                    if (!RefreshRates(ManualCurrencyRate, false))
                    {
                        return null;
                    }
                }

                return _rates[ManualCurrencyRate];
            }
            set { UpdateRateDictionary(ManualCurrencyRate, value); }
        }


        /// <summary>
        /// Gets the content Currency Rates
        /// </summary>
        public CurrencyRatesXml ContentRates
        {
            get
            {
                if (_rates == null || !_rates.ContainsKey(ContentCurrencyRate))
                {
                    // Get the currency rates from file
                    if (!RefreshRates(ContentCurrencyRate, false))
                    {
                        return null;
                    }
                }

                return _rates[ContentCurrencyRate];
            }
            set { UpdateRateDictionary(ContentCurrencyRate, value); }
        }

        /// <summary>
        /// Gets the Forced Currency Rates
        /// </summary>
        public CurrencyRatesXml ForcedRates
        {
            get
            {
                if (_rates == null || !_rates.ContainsKey(ForcedCurrencyRate))
                {
                    // Get the currency rates from file
                    if (!RefreshRates(ForcedCurrencyRate, false))
                    {
                        return null;
                    }
                }

                return _rates[ForcedCurrencyRate];
            }
            set { UpdateRateDictionary(ForcedCurrencyRate, value); }
        }

        /// <summary>
        /// Gets the automatic last Update date 
        /// </summary>
        public string LastUpdateDefault { get { return AutomaticRates.LastUpdate; } }

        /// <summary>
        /// Gets the manual last Update date 
        /// </summary>
        public string LastUpdateCustom { get { return ManualRates.LastUpdate; } }

        /// <summary>
        /// Gets the content last Update date 
        /// </summary>
        public string LastUpdateContent { get { return ContentRates.LastUpdate; } }


        /// <summary>
        /// Return the user automatic rates.xml file path 
        /// </summary>
        private string DefaultRateXmlFilePath { get { return string.Format(RateResource.PATH_AUTOMATIC_RATE_XML, _logicManager.UserFilesPath); } }

        /// <summary>
        /// Return the user manual rates.xml file path 
        /// </summary>
        private string CustomRateXmlFilePath { get { return string.Format(RateResource.PATH_MANUAL_RATE_XML, _logicManager.UserFilesPath); } }

        /// <summary>
        /// Return the forced rates.xml file path
        /// </summary>
        private string ForcedRateXmlFilePath { get { return string.Format(RateResource.PATH_FORCED_RATE_XML, _favoritesFolder); } }

        /// <summary>
        /// Return the content Rates.xml file path
        /// </summary>
        private string ContentRateXmlFilePath { get { return string.Format(RateResource.PATH_CONTENT_RATE_XML, _favoritesFolder); } }


        /// <summary>
        /// Gets the rate xml file path from ratesource type
        /// </summary>
        /// <param name="ratesSource">Currency rate source</param>
        /// <returns></returns>
        private string RatesXmlFilePath(string ratesSource)
        {
            // Any name other than content, manual or forced, including the automatic one, maps to
            // the automatic file path.
            if (ratesSource.Equals(ContentCurrencyRate))
            {
                return ContentRateXmlFilePath;
            }
            else if (ratesSource.Equals(ManualCurrencyRate))
            {
                return CustomRateXmlFilePath;
            }
            else if (ratesSource.Equals(ForcedCurrencyRate))
            {
                return ForcedRateXmlFilePath;
            }

            return DefaultRateXmlFilePath;
        }

        public float RoundRate(float rate)
        {
            // Delegates so that both classes round to the same four decimals.
            return _exchangeRateConverter.RoundRate(rate);
        }

        /// <summary>
        /// automatic currency exchange rate
        /// </summary>
        public string AutomaticCurrencyRate { get { return string.Format(RateResource.RATE_SOURCE_AUTOMATIC); } }

        /// <summary>
        /// manual currnecy exchange rate
        /// </summary>
        public string ManualCurrencyRate { get { return string.Format(RateResource.RATE_SOURCE_MANUAL); } }

        /// <summary>
        /// content currnecy exchange rate
        /// </summary>
        public string ContentCurrencyRate { get { return string.Format(RateResource.RATE_SOURCE_CONTENT); } }

        /// <summary>
        /// forced currnecy exchange rate
        /// </summary>
        public string ForcedCurrencyRate { get { return string.Format(RateResource.RATE_SOURCE_FORCED); } }

        private void UpdateRateDictionary(string sourceRate, CurrencyRatesXml ratesXml)
        {
            // When the feed could not be reached, the automatic source is replaced by the
            // saved automatic file, if it exists, ignoring the value passed in.
            if (!_exchangeRateConverter.ConnectToExchangeUrl)
            {
                // Only the automatic source is swapped for the saved file; for any other source,
                // the passed value is stored even when offline.
                if (File.Exists(DefaultRateXmlFilePath)
                    && sourceRate == AutomaticCurrencyRate)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CurrencyRatesXml));
                    using (FileStream reader = File.OpenRead(DefaultRateXmlFilePath))
                    {
                        ratesXml = serializer.Deserialize(reader) as CurrencyRatesXml;
                    }
                }
            }
            // The dictionary is created on demand, and an existing entry is overwritten. A null
            // ratesXml is stored as is, and RefreshCalculatedRates then returns null for that
            // source.
            if (_rates == null)
            {
                _rates = new Dictionary<string, CurrencyRatesXml>();
            }


            if (_rates.ContainsKey(sourceRate))
            {
                _rates[sourceRate] = ratesXml;
            }
            else
            {
                _rates.Add(sourceRate, ratesXml);
            }
        }

        /// <summary>
        /// True when the attribute equals the default or the enabled value, ignoring case; a
        /// missing, empty or other value means the source is off. A default match also records
        /// rateSourceName in DefaultRateSourceValue.
        /// </summary>
        private bool ValidateRateSource(XmlElement element, string rateSourceAttributeName, string rateSourceName)
        {
            string rateSourceValue = element.GetAttribute(rateSourceAttributeName);

            if (string.IsNullOrEmpty(rateSourceValue)) { return false; }

            if (rateSourceValue.Equals(RateResource.INFOLOG_RATE_SOURCE_DEFAULT, StringComparison.OrdinalIgnoreCase))
            {
                DefaultRateSourceValue = rateSourceName;
                return true;
            }

            if (rateSourceValue.Equals(RateResource.INFOLOG_RATE_SOURCE_ENABLED, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts from an empty _rates and loads each source the infolog enables, then falls back
        /// to the automatic source if nothing was loaded. XmlDocument.Load errors are not caught
        /// here and reach the constructor. Returns true whenever it completes.
        /// </summary>
        private bool ReadRateSourceFromInfolog()
        {
            _rates = new Dictionary<string, CurrencyRatesXml>();

            string favoritesPath = DxAPI.Application.ActiveApplication.InfologPath;
            string infologXMLRateNode = string.Format(RateResource.INFOLOG_RATES_NODE);

            if (!string.IsNullOrEmpty(favoritesPath))
            {
                if (File.Exists(favoritesPath))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(favoritesPath);
                    XmlNodeList nodeList = document.SelectNodes(infologXMLRateNode);
                    // Every matching node is checked for all four attributes; with several nodes,
                    // a source can be loaded more than once, and the later load overwrites the
                    // earlier one.
                    foreach (XmlElement node in nodeList)
                    {
                        // The automatic source is always rebuilt from the converter
                        // (forceDefault), even when its file exists; the result is saved to that
                        // file only if the download succeeded.
                        if (ValidateRateSource(node, RateResource.INFOLOG_RATES_ATTRIBUTE_AUTOMATIC, AutomaticCurrencyRate))
                        {
                            // Get the currency rates from file
                            RefreshRates(AutomaticCurrencyRate, true);
                        }

                        if (ValidateRateSource(node, RateResource.INFOLOG_RATES_ATTRIBUTE_MANUAL, ManualCurrencyRate))
                        {
                            // Get the currency rates from file
                            RefreshRates(ManualCurrencyRate, false);
                        }

                        if (ValidateRateSource(node, RateResource.INFOLOG_RATES_ATTRIBUTE_CONTENT, ContentCurrencyRate))
                        {
                            // Get the currency rates from file
                            RefreshRates(ContentCurrencyRate, false);
                        }

                        if (ValidateRateSource(node, RateResource.INFOLOG_RATES_ATTRIBUTE_FORCED, ForcedCurrencyRate))
                        {
                            // Get the currency rates from file
                            RefreshRates(ForcedCurrencyRate, false);
                        }
                    }
                }
            }

            // Always check for default as a fallback if a default does not exist
            if (_rates.Count == 0)
            {
                // When the automatic file is missing, RefreshRates passes defaultOnly false, so
                // this fallback also seeds the manual source.
                RefreshRates(AutomaticCurrencyRate, true);
            }

            return true;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Method to refresh the dictionary element that contains calculateRates based on rates
        /// </summary>
        public CurrencyRate[] RefreshCalculatedRates(string rateSource)
        {
            CurrencyRate[] cRates;
            CurrencyRate[] currencyRates;
            float mainFactor;
            List<CurrencyRate> rates;
            CurrencyRate calculatedRates;
            try
            {
                // The source must already be a key of _rates; a null entry yields null rather than
                // an empty array.
                if (_rates == null || _rates[rateSource] == null) { return null; }
                cRates = _rates[rateSource].Currencies;
                // mainFactor is this source's rate for the main currency, and each rate is divided
                // by it: with main at 1.25 and a currency at 1.5, the result is 1.2. A source that
                // lacks the main currency gives 0 for every entry.
                mainFactor = GetRate(cRates, MainCurrency);
                rates = new List<CurrencyRate>();

                if (cRates != null)
                {
                    foreach (CurrencyRate rate in cRates)
                    {
                        calculatedRates = new CurrencyRate();
                        calculatedRates.CurrencyId = rate.CurrencyId;
                        // Names are looked up again from the LogicManager rather than copied from
                        // the stored entry.
                        calculatedRates.CurrencyName = _logicManager.GetCurrencyName(rate.CurrencyId);
                        calculatedRates.Rate = CalculateRate(mainFactor, rate.Rate);
                        rates.Add(calculatedRates);
                    }
                }
                currencyRates = rates.ToArray();
            }
            catch (XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }
            catch (InvalidOperationException invalEx)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(invalEx);
                return null;
            }

            return currencyRates;
        }


        /// <summary>
        /// Method to refresh the automatic rates with new (if any) currencies
        /// </summary>
        public bool RefreshAutomaticExchangeRates(bool defaultOnly)
        {
            // With defaultOnly, the converter is first asked whether its exchange date is later
            // than the parsed LastUpdate, and nothing changes if it is not. Without it, both
            // automatic and manual rates are rebuilt unconditionally. LastUpdate was written with
            // DateTime.ToString in the current culture, which DateTime.Parse reads back.
            if (defaultOnly)
            {
                if (!_exchangeRateConverter.RefreshExchangeRates(DateTime.Parse(AutomaticRates.LastUpdate)))
                {
                    //No need to update exchange rates
                    return false;
                }
            }

            //Update the default and custom rates
            return InitDefaultAndCustomRates(defaultOnly);
        }

        /// <summary>
        /// Method to retrieve default rates from CEB 
        /// and initialize the custom rates to same as default.
        /// </summary>
        private bool InitDefaultAndCustomRates(bool defaultOnly)
        {
            // Each row's rate is the converter's rate from this default currency name to the row's
            // currency name.
            string defaultCurrency = _logicManager.DefaultCurrencyName;
            CurrencyRatesXml rateXml = new CurrencyRatesXml();
            List<CurrencyRate> currencyRateList = new List<CurrencyRate>();
            DataTable currenciesDataTable = _logicManager.CurrenciesDataTable;
            // Cleared first, so the message box below reacts only to an error raised while this
            // call's lookups loaded the rates.
            RateConverter.RateConverterErr = string.Empty;

            if (currenciesDataTable != null)
            {
                foreach (DataRow row in currenciesDataTable.Rows)
                {

                    // A row whose id cannot be converted is logged and kept with id 0.
                    int currencyId = 0;
                    try
                    {
                        currencyId = Convert.ToInt32(row[_logicManager.IdColumnIndex]);
                    }

                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    }

                    // An empty name column falls back to the description column.
                    string currencyName = row[_logicManager.NameColumnIndex].ToString();
                    if (string.IsNullOrEmpty(currencyName))
                    {
                        currencyName = row[_logicManager.DescriptionColumnIndex].ToString();
                    }

                    CurrencyRate currency = new CurrencyRate();
                    currency.CurrencyId = currencyId;
                    currency.CurrencyName = currencyName;
                    currency.Rate = _exchangeRateConverter.GetExchangeRate(defaultCurrency, currencyName, _mainCurrency);
                    currencyRateList.Add(currency);
                }

            }

            // Shown at most once until _bsPromptOnce goes back to null or false.
            if (!string.IsNullOrEmpty(RateConverter.RateConverterErr) && _bsPromptOnce != true)
            {
                MessageBox.Show(RateConverter.RateConverterErr, "Price List Error");
                _bsPromptOnce = true;

            }

            rateXml.Currencies = currencyRateList.ToArray();
            // Stored with DateTime.ToString in the current culture; RefreshAutomaticExchangeRates
            // parses it back with DateTime.Parse.
            rateXml.LastUpdate = _exchangeRateConverter.ExchangeDate.ToString();

            ElterixLogger.Instance.DefaultLogger.WriteInfo("InitDefaultAndCustomRates 1: Init AutomaticRates");

            // After a failed download, the setter swaps in the saved automatic file if one exists,
            // so the stored automatic rates can differ from rateXml.
            AutomaticRates = rateXml; // Also update dictionary
            UpdateRateDictionary(AutomaticCurrencyRate, rateXml);



            // Nothing is written after a failed download, so a saved automatic file stays as it
            // was.
            if (_exchangeRateConverter.ConnectToExchangeUrl)
            {
                SaveDefaultRateSettings();
            }

            // Update manual rates when forcing update of exchange rates.
            if (defaultOnly == false)
            {
                // Manual rates receive rateXml itself, not the offline replacement, and are only
                // held in memory here.
                ElterixLogger.Instance.DefaultLogger.WriteInfo("InitDefaultAndCustomRates 1: Init ManualRates");

                ManualRates = rateXml;// Also update dictionary
                UpdateRateDictionary(ManualCurrencyRate, rateXml);

            }

            return true;
        }


        /// <summary>
        /// Returns true only when the source was read from its file. A missing file or forceDefault
        /// rebuilds from the converter instead; defaultOnly is false only when the file is missing
        /// and the source is automatic or manual, so those cases also reseed the manual rates.
        /// Content and forced sources then take the automatic rates.
        /// </summary>
        bool RefreshRates(string ratesSource, bool forceDefault = false)
        {
            try
            {
                string ratesFile = RatesXmlFilePath(ratesSource);
                bool fileExists = File.Exists(ratesFile);

                ElterixLogger.Instance.DefaultLogger.WriteDebug("Rate source=" + ratesSource
                                    + " Force Default=" + forceDefault.ToString()
                                    + " File path=" + ratesFile
                                    + " File exists=" + fileExists.ToString());


                if (!fileExists || forceDefault)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteDebug("Init " + ratesSource + " rates");
                    // Init manual or content rates same as automatic
                    InitDefaultAndCustomRates(fileExists || ratesSource == ContentCurrencyRate || ratesSource == ForcedCurrencyRate);
                    if (ratesSource == ContentCurrencyRate || ratesSource == ForcedCurrencyRate)
                    {
                        // AutomaticRates is read after the rebuild, so it holds the new automatic
                        // set, or the saved file after a failed download.
                        UpdateRateDictionary(ratesSource, AutomaticRates);
                    }
                    return false;
                }

                ElterixLogger.Instance.DefaultLogger.WriteDebug("Read From file " + ratesSource + " rates");
                // From here on, XML and serializer InvalidOperationException errors are logged and
                // make the method return false.
                CurrencyRatesXml currencies = _logicManager.Deserialize<CurrencyRatesXml>(ratesFile);
                UpdateRateDictionary(ratesSource, currencies);

                // Names stored in the file are replaced with the current names looked up by id.
                if (currencies != null && currencies.Currencies != null)
                {
                    foreach (CurrencyRate rate in currencies.Currencies)
                    {
                        rate.CurrencyName = _logicManager.GetCurrencyName(rate.CurrencyId);
                    }
                }

                // Check for new currency rates and add default rates for those currencies
                AddNewCurrencyRates(ratesFile, ratesSource, currencies);
                return true;
            }
            catch (XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException invalEx)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(invalEx);
                return false;
            }
        }

        /// <summary>
        /// Add new currency rates for those currencies which does not already exist in rate file.
        /// </summary>
        private void AddNewCurrencyRates(string filePath, string ratesSource, CurrencyRatesXml currencyRates)
        {
            // Expects currencyRates and its Currencies array to be non-null.
            List<CurrencyRate> finalRates = currencyRates.Currencies.ToList();
            // Null means no currency is missing or the check failed, and the source is then left
            // as it is.
            List<int> newAddedCurrencies = CheckForNewCurrencies(currencyRates.Currencies);
            if (newAddedCurrencies != null)
            {
                foreach (int currencyId in newAddedCurrencies)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteDebug("Add new Currency: " + currencyId);
                    // A new currency takes the automatic source's entry for its id; ids with no
                    // automatic entry are skipped.
                    CurrencyRate newCurrencyRate = GetCurrencyRate(AutomaticRates.Currencies, currencyId);
                    if (newCurrencyRate != null)
                    {
                        finalRates.Add(newCurrencyRate);
                    }
                }

                currencyRates.Currencies = finalRates.ToArray();

                //Make sure rates is refreshed on form as well
                if (ratesSource == ManualCurrencyRate)
                {
                    // Manual rates are written back to their file through CustomRatesUpdate; the
                    // other sources change only in memory.
                    CustomRatesUpdate(currencyRates, true);
                }
                else
                {
                    UpdateRateDictionary(ratesSource, currencyRates);
                }
            }
        }

        /// <summary>
        /// Get a list of added Currencies
        /// </summary>
        private List<int> CheckForNewCurrencies(CurrencyRate[] currencies)
        {

            // Any exception, such as a null currencies array, is logged and reported as null.
            try
            {
                // get the Id of all the enabled currencies in the System Administartion table (display||description)
                List<int> enabledCurrencies = _logicManager.CurrenciesDataTable.Rows
                                                            .Cast<DataRow>()
                                                            .Select(row => Convert.ToInt32(row[_logicManager.IdColumnIndex]))
                                                            .ToList();

                // get the Id of all the of currency rates
                List<int> rates = currencies.Select(curr => curr.CurrencyId).ToList();

                // Except yields ids that are in the table but not in the rates, without
                // duplicates: table 1, 2, 5 against rates 1, 2 gives 5.
                IEnumerable<int> differenceQuery = enabledCurrencies.Except(rates);
                if (differenceQuery != null && differenceQuery.Count() > 0)
                {
                    return differenceQuery.ToList();
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }

            return null;
        }

        /// <summary>
        /// Method to refresh the automatic rates based on new source
        /// </summary>
        /// <returns>default currency rates</returns>
        public DateTime UpdateDefaultRates(CurrencyRate[] defaultExchangeRates, string mainCurrency)
        {
            // Overwrites the Rate of each element of the passed array in place, converting from
            // mainCurrency to that element's name, then returns the date of the converter's loaded
            // rates.
            foreach (CurrencyRate currency in defaultExchangeRates)
            {
                currency.Rate = _exchangeRateConverter.GetExchangeRate(mainCurrency, currency.CurrencyName, mainCurrency);
            }

            return _exchangeRateConverter.ExchangeDate;
        }

        /// <summary>
        /// Method to apply changes to the automatic rates
        /// </summary>
        /// <param name="defaultRates">default currency rates</param>
        public void DefaultRatesUpdate(CurrencyRatesXml defaultRates, bool applyChanges)
        {
            // Goes through the setter, so after a failed download the saved automatic file can
            // replace defaultRates before it is saved.
            AutomaticRates = defaultRates;

            if (applyChanges)
            {
                this.SaveDefaultRateSettings();
            }
        }

        /// <summary>
        /// Method to apply changes to the manual rates
        /// </summary>
        /// <param name="customRates">manual currency rates</param>
        public void CustomRatesUpdate(CurrencyRatesXml customRates, bool applyChanges)
        {
            // Held in memory first; applyChanges also writes the manual file.
            ManualRates = customRates;

            if (applyChanges)
            {
                this.SaveCustomRateSettings();
            }
        }

        /// <summary>
        /// Method to apply changes to the content rates
        /// </summary>
        /// <param name="contentRates">content currency rates</param>
        public void ContentRatesUpdate(CurrencyRatesXml contentRates, bool applyChanges)
        {
            // Held in memory first; applyChanges also writes the content file.
            ContentRates = contentRates;

            if (applyChanges)
            {
                this.SaveContentRateSettings();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Saves the default rates xml
        /// </summary>
        /// <returns></returns>
        private bool SaveDefaultRateSettings()
        {
            // Serializes the current AutomaticRates to the automatic path. Only XmlException and
            // InvalidOperationException are caught and turned into false; other exceptions reach
            // the caller.
            try
            {
                string filePath = DefaultRateXmlFilePath;
                _logicManager.Serialize(filePath, AutomaticRates);
                return true;
            }
            catch (XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException invalEx)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(invalEx);
                return false;
            }
        }

        /// <summary>
        /// Saves the custom rates xml
        /// </summary>
        /// <returns></returns>
        private bool SaveCustomRateSettings()
        {
            // Same handling as SaveDefaultRateSettings, for the manual rates and path.
            try
            {
                string filePath = CustomRateXmlFilePath;
                _logicManager.Serialize(filePath, ManualRates);
                return true;
            }
            catch (XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException invalEx)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(invalEx);
                return false;
            }
        }

        /// <summary>
        /// Saves the content rates xml
        /// </summary>
        /// <returns></returns>
        private bool SaveContentRateSettings()
        {
            // Same handling as SaveDefaultRateSettings, for the content rates and path.
            try
            {
                string filePath = ContentRateXmlFilePath;
                _logicManager.Serialize(filePath, ContentRates);
                return true;
            }
            catch (XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException invalEx)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(invalEx);
                return false;
            }
        }

        /// <summary>
        /// Get the currency rate for manual rates
        /// </summary>
        /// <param name="mainCurrency">default currency</param>
        /// <param name="selectedCurrency">selected currency</param>
        /// <returns></returns>
        private float GetCustomRate(string mainCurrency, string selectedCurrency)
        {
            float currRate;
            currRate = GetRate(ManualRates.Currencies, mainCurrency, selectedCurrency);
            return currRate;
        }

        /// <summary>
        /// Gets an exchange rate for custom
        /// </summary>
        /// <param name="currencyName">currency name</param>
        /// <returns></returns>
        public float GetCustomRate(CurrencyRate[] currencyRates, string currencyName)
        {
            // A 0 from the given array, meaning no entry or a stored zero, falls back to the
            // automatic rates.
            float rate;
            rate = GetRate(currencyRates, currencyName);

            // If couldn't find rate, get the default rate
            if (rate == 0)
            {
                rate = GetRate(AutomaticRates.Currencies, currencyName);
            }
            return rate;
        }

        /// <summary>
        /// Gets an exchange rate for content
        /// </summary>
        /// <param name="currencyName">currency name</param>
        /// <returns></returns>
        public float GetContentRate(CurrencyRate[] currencyRates, string currencyName)
        {
            // A 0 from the given array falls back to the stored content rates.
            float rate;
            rate = GetRate(currencyRates, currencyName);

            // If couldn't find rate, get the default rate
            if (rate == 0)
            {
                rate = GetRate(ContentRates.Currencies, currencyName);
            }
            return rate;
        }

        /// <summary>
        /// A 0 from the given array falls back to the stored forced rates.
        /// </summary>
        public float GetForcedRate(CurrencyRate[] currencyRates, string currencyName)
        {
            float rate;
            rate = GetRate(currencyRates, currencyName);

            // If couldn't find rate, get the forced rates
            if (rate == 0)
            {
                rate = GetRate(ForcedRates.Currencies, currencyName);
            }
            return rate;
        }

        /// <summary>
        /// Get the currency rate according to currency
        /// </summary>
        /// <param name="currencyRates">currency rates</param>
        /// <param name="mainCurrency">default currency</param>
        /// <param name="selectedCurrency">selected currency</param>
        /// <returns></returns>
        private float GetRate(CurrencyRate[] currencyRates, string mainCurrency, string selectedCurrency)
        {
            // mainCurrency is not used; the lookup is by selectedCurrency alone.
            return GetRate(currencyRates, selectedCurrency);
        }

        /// <summary>
        /// Maps the name to an id through the LogicManager, then the id to an entry; returns 0 when
        /// there is no entry.
        /// </summary>
        public float GetRate(CurrencyRate[] currencyRates, string currencyName)
        {
            float currRate = 0;
            int currencyId = _logicManager.GetCurrencyId(currencyName);

            CurrencyRate currency = GetCurrencyRate(currencyRates, currencyId);
            if (currency == null) return currRate;

            currRate = currency.Rate;
            return currRate;
        }

        /// <summary>
        /// Get the currency rate according to currencyId
        /// </summary>
        /// <param name="currencyRates">currency rates</param>
        /// <param name="currencyId">Selected currency id</param>
        /// <returns></returns>
        public CurrencyRate GetCurrencyRate(CurrencyRate[] currencyRates, int currencyId)
        {
            // Returns the first entry whose id matches, or null for a null or empty array or no
            // match.
            if (currencyRates == null || currencyRates.Length == 0)
            {
                return null;
            }

            IEnumerable<CurrencyRate> chosenCurrRate = currencyRates
                                                       .Where(curr => curr.CurrencyId == currencyId);

            if (chosenCurrRate != null && chosenCurrRate.Count() > 0)
            {
                return chosenCurrRate.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Calculate Rate
        /// </summary>
        /// <param name="baseRate">base currency rate</param>
        /// <param name="selectedRate">selected currency rate</param>
        /// <returns>new Rate</returns>
        private float CalculateRate(float baseRate, float selectedRate)
        {
            // Zero on either side returns 0, which also keeps the division from running on a zero
            // base.
            if (baseRate == 0 || selectedRate == 0)
            {
                return 0;
            }

            return (RoundRate(selectedRate / baseRate));
        }

        /// <summary>
        /// De-Calculate the rate
        /// </summary>
        /// <param name="baseRate">content base rate</param>
        /// <param name="selectedRate"></param>
        /// <returns></returns>
        public float DeCalculateRate(float baseRate, float selectedRate)
        {
            // Reverses CalculateRate up to rounding: 1.2 with base 1.25 gives 1.5.
            return RoundRate(selectedRate * baseRate);
        }

        internal void Close(Form form)
        {
            form.Dispose();
        }

        internal DialogResult ShowMessageBox(string errorMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(errorMessage, RateResource.MESSAGE_CAPTION, buttons, icon);
        }


        /// <summary>
        /// Silent mode reports success without showing the dialog; otherwise OK or Yes counts as
        /// success.
        /// </summary>
        public bool Activate(bool silentMode)
        {
            if (silentMode)
            {
                return true;
            }

            // Display the dialog containing the Exchange Rates details as multiselctors and grid
            ExchangeRatesPresenter exchangeRatePresenter = new ExchangeRatesPresenter(_logicManager, this.MainCurrency, this);
            DialogResult result = exchangeRatePresenter.ShowExchangeRatesDialog();

            return (result == DialogResult.OK || result == DialogResult.Yes);
        }

        /// <summary>
        /// Gets the exchange rate of a currency
        /// </summary>
        /// <param name="currencyName">currency name</param>
        /// <returns></returns>
        public float GetExchnageRate(string currencyName)
        {
            int vendorCurrId = _logicManager.GetCurrencyId(currencyName);
            // An id below 1 means the name was not resolved, and 0 is returned.
            if (vendorCurrId < 1)
            {
                return 0f;
            }

            return GetExchnageRate(vendorCurrId);

        }
        public float GetExchnageRate(int currencyId)
        {
            string currRateSource = _logicManager.PricelistSettings.RateSource;

            // An unset price-list source uses forced when it has calculated rates, and otherwise
            // automatic.
            if (currRateSource == null)
            {
                if (_calculatedRates.ContainsKey(ForcedCurrencyRate))
                {
                    currRateSource = ForcedCurrencyRate;
                }
                else
                {
                    currRateSource = AutomaticCurrencyRate;
                }
            }


            if (!_calculatedRates.ContainsKey(currRateSource))
            {
                return 0f;
            }

            CurrencyRate[] currrates = _calculatedRates[currRateSource];

            CurrencyRate cRate = GetCurrencyRate(currrates, currencyId);


            // A currency with no entry in the source counts as the main currency and gives 1.0.
            if (cRate == null)
            {
                return 1.0f;
            }
            else if (cRate.Rate != 0)
            {
                // Returns the inverse of the calculated rate, rounded: 1.25 gives 0.8.
                return RoundRate(1f / cRate.Rate);
            }
            else
            {
                return 0f;
            }
        }

        public float GetVendorExchangeRate(int vendorId, bool bCheckRateValid = false)
        {
            if (vendorId == 1) //0 - all vendors // 1 - generic vendors
            {
                return 0f;
            }

            VendorPricelist vendorPricelist = _logicManager.GetVendorPricelist(vendorId);

            // With bCheckRateValid, a found price list whose PricelistId is 0 gives 0; a missing
            // price list does not stop the lookup.
            if (vendorPricelist != null && bCheckRateValid && vendorPricelist.PricelistId == 0) //unpublished price list
            {
                return 0f;
            }

            // The result is the rate of the vendor's currency, through the id overload of
            // GetExchnageRate.
            int vendorCurrId = _logicManager.GetVendorCurrencyId(vendorId);


            return GetExchnageRate(vendorCurrId);
        }


        public float GetVendorExchangeRate(string vendorName, bool bCheckRateValid = false)
        {
            // Resolves the name to an id, then applies the same rules as the id overload.
            int vendorId = _logicManager.GetVendorId(vendorName);


            return GetVendorExchangeRate(vendorId, bCheckRateValid);
        }



        public bool ConnectToExchangeUrl
        {
            // False after the converter's download or parse failed.
            get { return _exchangeRateConverter.ConnectToExchangeUrl; }
        }

        /// <summary>
        /// InitDefaultAndCustomRates treats false and null alike, so both this method and
        /// ReSetPromptOnce let the error box appear again; both always return true.
        /// </summary>
        public static bool SetPromptOnce()
        {
            _bsPromptOnce = false;
            return true;
        }

        public static bool ReSetPromptOnce()
        {
            _bsPromptOnce = null;
            return true;
        }

        #endregion
    }
}
