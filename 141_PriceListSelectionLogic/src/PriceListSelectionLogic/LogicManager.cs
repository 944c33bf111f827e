/*
 * Keeps each vendor's price list choice (price list id, currency, online flag, discount, last
 * update) in a PLSettings object that is stored as an XML file, and answers price list, vendor and
 * currency questions by combining that object with DataAccessManager lookups. The constructor
 * creates the data access object and then loads the settings. Loading reads the XML, or first
 * writes one migrated from per-user registry keys or built from the data layer's vendors, then
 * reconciles it with the current vendor list and writes it back. Most setters change the in-memory
 * VendorPricelist entry and then rewrite the whole file through SaveSettings. Vendor dictionary,
 * data tables and registry paths are looked up once and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;
using PriceListSelectionDataAccess;
using Microsoft.Win32;
using System.Linq;

using JalreTix;
using NreAPI;
using DxAPI;

using DaldeTix;

namespace PriceListSelectionLogic
{
        /// <summary>
        /// Getters such as GetVendorPricelist hand out the live entries of _pricelistSettings, so a
        /// caller's changes to them reach disk only when a saving method runs next.
        /// </summary>
        public class LogicManager : ILogicManager
    {
        private string _settingsXmlFilePath;
        /// <summary>
        /// Vendor name to CurrencyData, filled on first use of VendorsList and kept for the
        /// object's lifetime; ReloadData does not reset it.
        /// </summary>
        private Dictionary<string, CurrencyData> _vendorsList;
        private DataTable _currenciesDataTable;
        private DataTable _vendorsDataTable;
        /// <summary>
        /// Per-user registry location read once by CheckIfOnlinePricesMechanism; REGISTRY_VALUE
        /// below is the value name looked up under it.
        /// </summary>
        private const string REGISTRY_KEY = @"Software\SolbeTia\Solbetia DesignXpert\Price";
        private const string REGISTRY_VALUE = "PriceWatcher";
        /// <summary>
        /// The one vendor id for which GetLastUpdate first tries the online price date before the
        /// library creation date.
        /// </summary>
        private const int _ciscoId = 88;
        /// <summary>
        /// Shared by all instances and set only by the static constructor.
        /// </summary>
        private static readonly bool _useOnlinePrice;
        /// <summary>
        /// Used both as the vendor id and as the price list id of the single user-added custom
        /// price list entry; GetLastUpdate and the registry migration test for it.
        /// </summary>
        private int _customizedPriceListId = -5001; 

        /// <summary>
        /// Library property name passed to Device.GetLibProperty to get the creation date used as
        /// the last update text.
        /// </summary>
        private string _CreatedDbProperty = "CREATED";
        private string _reportMdbPath;

        private DataAccessManager _dataAccessManager;

        /// <summary>
        /// Stays null until LoadSettings deserializes the file or SaveDefaultSettings creates a new
        /// PLSettings.
        /// </summary>
        private PLSettings _pricelistSettings;

        private string _currencyRegistryPath;

        private string _pricelistRegistryPath;

        private string _userFilesPath;


        /// <summary>
        /// Runs once per application domain before the first LogicManager is used, so every
        /// instance sees the same online-prices flag.
        /// </summary>
        static LogicManager()
        {
            _useOnlinePrice = CheckIfOnlinePricesMechanism();
        }

        /// <summary>
        /// The data access object must exist before LoadSettings runs, because loading reads the
        /// vendor list and price list data through it; singleVendors is handed only to
        /// DataAccessManager.CreateDataAccess.
        /// </summary>
        public LogicManager(string reportMdbPath, string pricelistXmlPath, List<int> singleVendors)
        {
            _reportMdbPath = reportMdbPath;
            _dataAccessManager = DataAccessManager.CreateDataAccess(reportMdbPath, singleVendors);
            _settingsXmlFilePath = pricelistXmlPath;

            // get the directory of the user files for reading the DB from there
            _userFilesPath = System.IO.Path.GetDirectoryName(_settingsXmlFilePath);

            // load the PLSettings class out of the settings xml file
            LoadSettings();
        }

        public string UserFilesPath
        {
            get
            {
                return _userFilesPath;
            }
        }

        public string ReportMdbPath
        {
            get
            {
                return _reportMdbPath;
            }
        }

        public bool UseOnlinePricesMechanism
        {
            get
            {
                return _useOnlinePrice;
            }
        }

        /// <summary>
        /// While the field is null, every read repeats LoadSettings, including its registry and
        /// file work, so callers may still get null back.
        /// </summary>
        public PLSettings PricelistSettings
        {
            get
            {
                if (_pricelistSettings == null)
                {
                    LoadSettings();
                }
                return _pricelistSettings;
            }
        }

        private string SettingsXmlFilePath
        {
            get
            {
                return _settingsXmlFilePath;

            }
        }


        /// <summary>
        /// Queried from the data layer on first access only; later calls return the same dictionary
        /// even if the data layer has been refreshed.
        /// </summary>
        private Dictionary<string, CurrencyData> VendorsList
        {
            get
            {
                if (_vendorsList == null)
                {
                    _vendorsList = _dataAccessManager.VendorsFullCurrencyData;
                }
                return _vendorsList;
            }
        }

        private List<string> VendorsNamesList
        {
            get
            {
                if (VendorsList.Keys == null || VendorsList.Keys == null)
                {
                    return null;
                }

                return VendorsList.Keys.ToList();
            }
        }

        /// <summary>
        /// Each CurrencyData value contributes its VendorId, one id per dictionary entry.
        /// </summary>
        private List<int> VendorsIdsList
        {
            get
            {
                if (VendorsList.Keys == null || VendorsList.Keys == null)
                {
                    return null;
                }

                return VendorsList.Values.Select(curr => curr.VendorId).AsParallel().ToList();
            }
        }

        public void ResetUserPricelistData()
        {
            _dataAccessManager.ResetUserPricelistData();
        }

        public void ReloadData()
        {
            _dataAccessManager.RefreshLibData();
        }

        #region --> Public Methods

        /// <summary>
        /// The argument false is passed on each first load; the table is then cached and not
        /// rebuilt by ReloadData.
        /// </summary>
        public DataTable VendorsDataTable
        {
            get
            {
                if (_vendorsDataTable == null)
                {
                    _vendorsDataTable = _dataAccessManager.VendorFullDataTable(false);
                }
                return _vendorsDataTable;
            }
        }

        public DataTable CurrenciesDataTable
        {
            get
            {
                if (_currenciesDataTable == null)
                {
                    _currenciesDataTable = _dataAccessManager.CurrencyFullDataTable;
                }
                return _currenciesDataTable;
            }
        }

        public string DefaultCurrencyName
        {
            get
            {
                return _dataAccessManager.DefaultCurrencyName;
            }
        }

        /// <summary>
        /// Fixed column positions, name 0, id 1 and description 2, that callers use to read rows of
        /// the vendor and price list tables.
        /// </summary>
        public int DescriptionColumnIndex
        {
            get
            {
                return 2;
            }
        }

        public int NameColumnIndex
        {
            get
            {
                return 0;
            }
        }

        public int IdColumnIndex
        {
            get
            {
                return 1;
            }
        }

  
        /// <summary>
        /// The full registry path is built by the active DxAPI application from a resource key, and
        /// is resolved on first use only.
        /// </summary>
        private string CurrencyRegistryPath
        {
            get
            {
                if (_currencyRegistryPath == null)
                {
                    _currencyRegistryPath = DxAPI.Application.ActiveApplication.GetSolbetiaRegistryFullPath(LogicResource.REGISTRY_CURRENCY_PATH);
                }
                return _currencyRegistryPath;
            }
        }

        private string PricelistRegistryPath
        {
            get
            {
                if (_pricelistRegistryPath == null)
                {
                    _pricelistRegistryPath = DxAPI.Application.ActiveApplication.GetSolbetiaRegistryFullPath(LogicResource.REGISTRY_PL_PATH);
                }
                return _pricelistRegistryPath;
            }
        }

        public bool IsUserVendorId(int vendorId)
        {
            return _dataAccessManager.IsUserVendorId(vendorId);
        }

        public string UserVendorName
        {
            get
            {
                return _dataAccessManager.UserVendorName;
            }
        }

        /// <summary>
        /// Linear search of the settings array for the first entry whose VendorId matches; returns
        /// null when the settings, the array or a match is missing. The returned object is the
        /// stored entry, not a copy.
        /// </summary>
        public VendorPricelist GetVendorPricelist(int vendorId)
        {
            if (PricelistSettings == null || PricelistSettings.VendorPricelists == null)
            {
                return null;
            }

            var vendors = PricelistSettings.VendorPricelists.Where(ven => ven.VendorId == vendorId);
            if (vendors != null && vendors.Count() > 0)
            {
                return vendors.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Returns 0 both when the stored flag is 0 and when the vendor has no entry.
        /// </summary>
        public int GetVendorOnlinePricelist(int vendorId)
        {
            var vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist == null)
            {
                return 0;
            }

            return vendorPricelist.OnlinePricelist;
        }

        /// <summary>
        /// Clearing PricelistUserSelected lets OverwriteSelectedPricelist permit replacing this
        /// vendor's price list later. An unknown vendor id changes and saves nothing.
        /// </summary>
        public void SetVendorOnlinePricelist(int vendorId, int online) 
        {
            
            VendorPricelist vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist != null)
            {
                vendorPricelist.OnlinePricelist = online;
                vendorPricelist.PricelistUserSelected = false; 
                SaveSettings();
            }
        }

        public int GetVendorPricelistDiscount(int vendorId)
        {
            var vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist == null)
            {
                return 0;
            }

            return vendorPricelist.PricelistDiscount;
        }

        /// <summary>
        /// Returns 0 when the vendor has no settings entry, the same value LoadSettings treats as
        /// no price list chosen.
        /// </summary>
        public int GetPricelistId(int vendorId)
         {
            var vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist == null)
            {
                return 0;
            }

            return vendorPricelist.PricelistId;
        }

        /// <summary>
        /// Like SetVendorOnlinePricelist, saves only when the vendor has an entry, but leaves
        /// PricelistUserSelected as it is.
        /// </summary>
        public void SetVendorPricelistDiscount(int vendorId, int discount)
        {
            var vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist != null)
            {
                vendorPricelist.PricelistDiscount = discount;
                SaveSettings();
            }
        }

        /// <summary>
        /// Entries with a currency id of 0 or less are ignored; the first positive id becomes the
        /// reference and any different positive id returns true. Example: ids 3, 0, 3 give false;
        /// ids 3, 0, 5 give true at the third entry.
        /// </summary>
        public bool IsMultiCurrency()
        {
            int currencyId = -1;
            if (PricelistSettings == null || PricelistSettings.VendorPricelists == null)
            {
                return false;
            }

            foreach (VendorPricelist vendorPricelist in PricelistSettings.VendorPricelists)
            {
                if (vendorPricelist.CurrencyId > 0)
                {
                    if (currencyId < 0)
                    {
                        currencyId = vendorPricelist.CurrencyId;
                    }
                    else
                    {
                        if (currencyId != vendorPricelist.CurrencyId)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches with string.Equals, so the comparison is exact and case-sensitive; entries with
        /// an empty name are skipped. Any exception is logged and turns into null.
        /// </summary>
        public VendorPricelist GetVendorPricelistByName(string vendorName)
        {
            try
            {
                if (string.IsNullOrEmpty(vendorName))
                {
                    return null;
                }

                if (PricelistSettings == null || PricelistSettings.VendorPricelists == null)
                {
                    return null;
                }

                string searchedName = vendorName;

                //Find the vendor in the array
                var vendors = PricelistSettings.VendorPricelists.Where(ven => !string.IsNullOrEmpty(ven.VendorName) && ven.VendorName.Equals(searchedName));
                if (vendors != null)
                {
                    return vendors.FirstOrDefault();
                }

                return null;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// A vendor counts as valid only when the data layer returns a non-empty name for its id;
        /// the name is passed out even when validation fails.
        /// </summary>
        private bool ValidateVendor(int vendorId, out string vendorName)
        {
            vendorName = _dataAccessManager.GetVendorName(vendorId, false);
            if (string.IsNullOrEmpty(vendorName))
            {
                return false;
            }

            return true;
        }

        public List<string> GetCurrenciesList()
        {
            return _dataAccessManager.CurrenciesList;
        }

        public int GetCurrencyId(string vendorName, string currencyName)
        {
            return _dataAccessManager.GetCurrencyId(vendorName, currencyName);
        }

        public int GetCurrencyId(string currencyName)
        {
            return _dataAccessManager.GetCurrencyId(currencyName);
        }

        public string GetCurrencyName(int currencyId)
        {
            return _dataAccessManager.GetCurrencyName(currencyId);
        }

        /// <summary>
        /// Returns null for a vendor id the data layer does not know or an empty currency name;
        /// otherwise the data layer's price list descriptions for that vendor and currency.
        /// </summary>
        public List<string> GetVendorPricelists(int vendorId, string currencyName)
        {
            string vendorName;
            //In case the Vendor Id doesn't exist
            if (!ValidateVendor(vendorId, out vendorName) || string.IsNullOrEmpty(vendorName) || string.IsNullOrEmpty(currencyName))
            {
                return null;
            }

            return GetPricelistList(vendorName, currencyName);
        }

        public int GetVendorCurrencyId(int vendorId)
        {
            var vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist == null)
            {
                return 0;
            }

            return vendorPricelist.CurrencyId;
        }

        /// <summary>
        /// Vendor id 0 and a stored currency id of 0 both mean no currency and give null before any
        /// name lookup.
        /// </summary>
        public string GetVendorCurrencyName(int vendorId)
        {
            if (vendorId == 0)
            {
                return null;
            }
            int vendorCurrencyId = GetVendorCurrencyId(vendorId);
            if (vendorCurrencyId == 0)
            {
                return null;
            }
            return GetCurrencyName(vendorCurrencyId);
        }

        /// <summary>
        /// An unknown vendor name resolves to id 0, which makes the overload below return null.
        /// </summary>
        public string GetVendorCurrencyName(string vendorName)
        {
            int vendorId = GetVendorId(vendorName);
            return GetVendorCurrencyName(vendorId);
        }

 

        /// <summary>
        /// Returns 0 for a name missing from the vendor dictionary or mapped to a null entry.
        /// vendorName must not be null, since Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public int GetVendorId(string vendorName)
        {
            if (VendorsList == null || !VendorsList.ContainsKey(vendorName) || VendorsList[vendorName] == null)
            {
                return 0;
            }

            return VendorsList[vendorName].VendorId;
        }

        /// <summary>
        /// Treats currency id 0 from the data layer as an unknown currency name.
        /// </summary>
        private bool ValidateCurrency(string currencyName)
        {
            if (GetCurrencyId(currencyName) == 0)
            {
                return false;
            }

            return true;
        }

        public int GetPricelistId(string vendorName, string currencyName, string pricelistDescription)
        {
            return _dataAccessManager.GetPricelistId(vendorName, currencyName, pricelistDescription);
        }

        public List<string> GetPricelistList(string vendorName, string currencyName)
        {
            return _dataAccessManager.GetPricelistList(vendorName, currencyName);

        }

        /// <summary>
        /// Valid only when the data layer finds a non-empty description for this price list and
        /// vendor pair.
        /// </summary>
        private bool ValidatePricelist(int pricelistId, int vendorId, out string plDescription)
        {
            plDescription = _dataAccessManager.GetPricelistDescription(pricelistId, vendorId);
            if (string.IsNullOrEmpty(plDescription))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region --> IO

        /// <summary>
        /// XmlSerializer reports malformed or mismatched XML as InvalidOperationException, one of
        /// the two exception types LoadSettings catches.
        /// </summary>
        public T Deserialize<T>(string filePath)
        {
            TextReader reader = new StreamReader(filePath);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            T obj = (T)serializer.Deserialize(reader);
            reader.Close();
            return obj;
        }

        /// <summary>
        /// The folder is created first; StreamWriter then replaces any existing file with the full
        /// serialized object.
        /// </summary>
        public void Serialize<T>(string filePath, T objectToSerialize)
        {
            CreateFilePath(filePath);
            TextWriter writer = new StreamWriter(filePath);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(writer, objectToSerialize);
            writer.Close();
        }

        /// <summary>
        /// Returns false without doing anything for an empty path; otherwise creates every missing
        /// folder on the way to the file's directory.
        /// </summary>
        private bool CreateFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            //Get the containing folder's path
            string directoryPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directoryPath))
            {
                //Directory doesn't exist. Create a new one
                Directory.CreateDirectory(directoryPath);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Replaces the whole in-memory settings object; it is written to disk only when
        /// applyChanges is true.
        /// </summary>
        public void PricelistSettingsUpdate(PLSettings plSetteings, bool applyChanges)
        {
            _pricelistSettings = plSetteings;
            if (applyChanges)
            {
                SaveSettings();
            }
        }

        /// <summary>
        /// Keeps a single custom entry keyed by _customizedPriceListId. The first call creates it
        /// with the user vendor name and the main currency; later calls only update currency,
        /// description and last update. Both paths mark it as not user selected and always save.
        /// Because its vendor id equals _customizedPriceListId, GetLastUpdate gives it the fixed
        /// text N\A.
        /// </summary>
        public void AddCustomizedPricelist(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            int vendorId = _customizedPriceListId;
            VendorPricelist vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist == null)
            {
                vendorPricelist = new VendorPricelist();
                vendorPricelist.VendorId = vendorId;
                vendorPricelist.VendorName = _dataAccessManager.UserVendorName;
                vendorPricelist.CurrencyId = _dataAccessManager.GetCurrencyId(PricelistSettings.MainCurrency);
                vendorPricelist.CurrencyName = PricelistSettings.MainCurrency;
                vendorPricelist.PricelistId = _customizedPriceListId;
                vendorPricelist.PricelistDescription = fileName;
                vendorPricelist.PricelistUserSelected = false;
                vendorPricelist.LastUpdate = GetLastUpdate(vendorPricelist); 

                AddNewVendorPricelist(vendorPricelist);
            }
            else
            {
                vendorPricelist.CurrencyId = _dataAccessManager.GetCurrencyId(PricelistSettings.MainCurrency);
                vendorPricelist.CurrencyName = PricelistSettings.MainCurrency;
                vendorPricelist.PricelistDescription = fileName;
                vendorPricelist.PricelistUserSelected = false;
                vendorPricelist.LastUpdate = GetLastUpdate(vendorPricelist); 
                
            }
            
            SaveSettings();
        }


        /// <summary>
        /// The settings hold a fixed-size array, so it is copied to a list, appended to and turned
        /// back into a new array. VendorPricelists must already be non-null, and no duplicate check
        /// is made.
        /// </summary>
        private void AddNewVendorPricelist(VendorPricelist vendorPricelist)
        {
            List<VendorPricelist> existsVendorPlList = _pricelistSettings.VendorPricelists.ToList();
            existsVendorPlList.Add(vendorPricelist);
            _pricelistSettings.VendorPricelists = existsVendorPlList.ToArray();
        }


        /// <summary>
        /// Returns false when the file cannot be produced, the vendor list is unavailable or an XML
        /// or serializer error is caught; other exception types, such as I/O errors, reach the
        /// caller.
        /// </summary>
        private bool LoadSettings()
        {
            try
            {
                string path = SettingsXmlFilePath;

                // Check if the XML file exists
                if (!File.Exists(path))
                {
                    // Registry migration is tried first, then defaults built from the data layer's
                    // vendors; both write the XML file, so the Deserialize call below reads back
                    // what was just saved.
                    bool migrateFromRegistryOk = MigrateSettingsFromRegistry();
                    if (!migrateFromRegistryOk)
                    {
                        bool initSettingsOk = InitDefaultSettings();
                        if (!initSettingsOk)
                        {
                            return false;
                        }
                    }
                }

                // Even when defaults were built in memory just above, the settings object is
                // replaced by the copy read from disk.
                _pricelistSettings = Deserialize<PLSettings>(path);

                if (_pricelistSettings == null)
                {
                    return false;
                }

                // A missing vendor list ends loading with false, but _pricelistSettings keeps the
                // deserialized object.
                Dictionary<string, CurrencyData> vendorData = VendorsList;
                if (vendorData == null)
                {
                    return false;
                }

                // transfer data from the xml part to PLSettings
                foreach (var vendor in vendorData)
                {
                    // Dictionary entries carrying vendor id 0 are not reconciled or added.
                    if (vendor.Value.VendorId == 0) { continue; }

                    VendorPricelist vendorPricelist = GetVendorPricelist(vendor.Value.VendorId);
                    //Vendor exists
                    if (vendorPricelist != null)
                    {
                        // Price list id 0 means none is chosen, so the data layer's default for
                        // this vendor and currency is taken; its user-select output is discarded.
                        if (vendorPricelist.PricelistId == 0)
                        {
                            bool isUserSelect = true;
                            vendorPricelist.PricelistId = _dataAccessManager.GetPricelistDefaultId(vendorPricelist.VendorId, vendorPricelist.CurrencyId, out isUserSelect);
                        }
                        // Vendor name and price list description are refreshed from the data layer
                        // on every load, so the stored values only matter until then.
                        vendorPricelist.VendorName = _dataAccessManager.GetVendorName(vendorPricelist.VendorId, false); 
                        vendorPricelist.PricelistDescription = _dataAccessManager.GetPricelistDescription(vendorPricelist.PricelistId, vendorPricelist.VendorId);


                        int vendorCurrencyId = 0;
                        string vendorCurrencyName = null;
                        // The currency follows the chosen price list; if the id is still 0 the
                        // stored currency is kept.
                        if (vendorPricelist.PricelistId != 0)
                        {
                            _dataAccessManager.GetCurrencyData(vendorPricelist.PricelistId, ref vendorCurrencyId, out vendorCurrencyName);
                            vendorPricelist.CurrencyId = vendorCurrencyId;
                            vendorPricelist.CurrencyName = vendorCurrencyName;
                        }
                    }
                    //We have downloaded a new vendor and it doesn't exist in the settings file. Create the new vendor contexnt
                    else
                    {
                        // Vendors known to the data layer but missing from the file get a default
                        // entry. Entries in the file with no matching vendor are left untouched.
                        vendorPricelist = CreateNewVendorPricelist(vendor.Value.VendorId, vendor.Key);
                        AddNewVendorPricelist(vendorPricelist); 
                    }
                }

                // Every successful load writes the reconciled settings back to the XML file.
                PricelistSettingsUpdate(_pricelistSettings, true);

                return true;
            }
            catch (System.Xml.XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true unless the registry value holds something other than 1. A missing key keeps
        /// the default 1; a missing value throws inside the inner try, is logged, and also keeps 1.
        /// A value "0" gives false, and a non-numeric value makes TryParse write 0, which gives
        /// false as well.
        /// </summary>
        private static bool CheckIfOnlinePricesMechanism()
        {
            int valueNumber = 1;
            RegistryKey elterix = null;
            try
            {
                elterix = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, false);

                if (elterix != null)
                {
                    string value;
                    try
                    {
                        value = elterix.GetValue(REGISTRY_VALUE).ToString();
                        if (!string.IsNullOrEmpty(value))
                        {
                            int.TryParse(value, out valueNumber);

                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    }
                }
            }
            finally
            {
                if (elterix != null)
                {
                    elterix.Dispose();
                }
            }

            return (valueNumber == 1) ? true : false;
        }

        /// <summary>
        /// Writes the whole in-memory settings object over the XML file. Only XML and serializer
        /// errors are turned into false; I/O errors reach the caller.
        /// </summary>
        public bool SaveSettings()
        {
            try
            {
                string path = SettingsXmlFilePath;

                Serialize<PLSettings>(path, _pricelistSettings);
                return true;
            }
            catch (System.Xml.XmlException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        #region -->  Migrate settings
        /// <summary>
        /// Returns false when the registry has no converted price list data, which makes
        /// LoadSettings fall back to defaults. A null main currency from the registry is replaced
        /// by the data layer's default inside SaveDefaultSettings.
        /// </summary>
        private bool MigrateSettingsFromRegistry()
        {
            List<VendorPricelist> vendorsPricelistList = GetPricelistFromRegistry();
            if (vendorsPricelistList == null)
            {
                return false;
            }

            string currencyName = GetMainCurrencyFromRegistry();
            return SaveDefaultSettings(currencyName, vendorsPricelistList.ToArray());
        }

        /// <summary>
        /// Reads the stored currency value, which the data layer then maps from a full name to a
        /// short name; a missing key or empty value gives null.
        /// </summary>
        private string GetMainCurrencyFromRegistry()
        {
            RegistryKey elterix = null;
            try
            {
                elterix = Registry.CurrentUser.OpenSubKey(CurrencyRegistryPath, false);
                if (elterix == null)
                {
                    return null;
                }

                object currencyData = elterix.GetValue(LogicResource.REGISTRY_CURRENCY_KEY_VALUE);

                if (currencyData != null && !string.IsNullOrEmpty(currencyData.ToString()))
                {
                    string currencyDataStr = currencyData.ToString();
                    return _dataAccessManager.GetCurrencyShortName(currencyDataStr);                    
                }

                return null;
            }
            finally
            {
                if (elterix != null)
                {
                    elterix.Close();
                }
            }
        }

        public string GetCurrencyShortName(string currencyFullName)
        {
            return _dataAccessManager.GetCurrencyShortName(currencyFullName);
        }


        /// <summary>
        /// Migration data is used only when the convert-flag value equals the expected resource
        /// value. Each subkey whose name parses as an integer becomes one entry with that vendor
        /// id; other subkeys are skipped. A failure while reading one vendor is logged and drops
        /// only that vendor, so the result can be an empty, non-null list.
        /// </summary>
        private List<VendorPricelist> GetPricelistFromRegistry()
        {
            RegistryKey elterix = null;
            try
            {
                elterix = Registry.CurrentUser.OpenSubKey(PricelistRegistryPath, false);
                if (elterix == null)
                {
                    return null;
                }

                object convertFlagValue = elterix.GetValue(LogicResource.REGISTRY_PL_CONVERT_FLAG_VALUE);
                if (convertFlagValue == null || !convertFlagValue.ToString().Equals(LogicResource.REGISTRY_PL_CONVERT_VALUE))
                {
                    return null;
                }

                string[] vendorKeys = elterix.GetSubKeyNames();
                if (vendorKeys == null || vendorKeys.Length == 0)
                {
                    return null;
                }

                List<VendorPricelist> vendorsPricelistList = new List<VendorPricelist>();

                foreach (string vendorKey in vendorKeys)
                {
                    RegistryKey vendor = null;
                    try
                    {
                        vendor = elterix.OpenSubKey(vendorKey);
                        if (vendor == null)
                        {
                            continue;
                        }

                        //Create the new VendorPl item
                        VendorPricelist vendorPl = new VendorPricelist();

                        // Fill vendorId
                        int vendorId = 0;

                        if (int.TryParse(vendorKey, out vendorId))
                        {
                            vendorPl.VendorId = vendorId;

                            //Fill PricelistId
                            object pricelistValue = vendor.GetValue(LogicResource.REGISTRY_PL_KEY_VALUE);
                            if (pricelistValue == null || pricelistValue.ToString().Equals(string.Empty))
                            {
                                vendorPl.PricelistId = 0;
                            }
                            else
                            {
                                // int.Parse throws on a non-numeric value, and the catch below
                                // then drops the whole vendor, unlike the discount, which falls
                                // back to 0.
                                vendorPl.PricelistId = int.Parse(pricelistValue.ToString());
                            }

                            // If it's a user added pricelist, we want to use the userVendorId of this run
                            // since the id may have been changed in updates
                            if (vendorPl.PricelistId == _customizedPriceListId)
                            {
                                vendorPl.VendorId = _dataAccessManager.GetUserVendorId(vendorPl.VendorId);
                            }

                            //Fill OnlinePricelist
                            object onlineValue = vendor.GetValue(LogicResource.REGISTRY_PL_ONLINE_VALUE);
                            if (onlineValue == null || onlineValue.ToString().Equals(string.Empty))
                            {
                                vendorPl.OnlinePricelist = 0;
                            }
                            else
                            {
                                // Only the exact text "1" turns the online flag on; any other
                                // non-empty value gives 0.
                                vendorPl.OnlinePricelist = (onlineValue.ToString() == "1") ? 1 : 0;
                            }

                            //Fill PricelistDiscount
                            object discountValue = vendor.GetValue(LogicResource.REGISTRY_PL_DISCOUNT_VALUE);
                            if (discountValue == null || discountValue.ToString().Equals(string.Empty))
                            {
                                vendorPl.PricelistDiscount = 0;
                            }
                            else
                            {
                                int discount;
                                // TryParse leaves 0 when the text is not an integer, so an
                                // unreadable discount becomes 0.
                                int.TryParse(discountValue.ToString(), out discount);
                                vendorPl.PricelistDiscount = discount;
                            }

                            //Add new vendorPricelist item to the list
                            vendorsPricelistList.Add(vendorPl);
                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    }
                    finally
                    {
                        if (vendor != null)
                        {
                            vendor.Close();
                        }
                    }
                }

                return vendorsPricelistList;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }
            finally
            {
                if (elterix != null)
                {
                    elterix.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds one default entry per vendor dictionary entry, including any with vendor id 0,
        /// and saves them with the data layer's default currency as main currency.
        /// </summary>
        private bool InitDefaultSettings()
        {
            Dictionary<string, CurrencyData> vendorData = VendorsList;
            if (vendorData == null)
            {
                return false;
            }


            List<VendorPricelist> newVendorPricelist = new List<VendorPricelist>();
            foreach (var vendor in vendorData)
            {
                VendorPricelist vendorPricelist = CreateNewVendorPricelist(vendor.Value.VendorId, vendor.Key);
                newVendorPricelist.Add(vendorPricelist);
            }

            return SaveDefaultSettings(_dataAccessManager.DefaultCurrencyName, newVendorPricelist.ToArray());
        }

        /// <summary>
        /// New entries start with the default currency, online flag 0 and discount 0. The price
        /// list id comes from GetListDefaultValue with specialCasePricelistId set, so that call
        /// returns a boxed int that ObjectToInt converts.
        /// </summary>
        private VendorPricelist CreateNewVendorPricelist(int vendorId, string vendorName)
        {
            VendorPricelist updatedVendorPricelist = new VendorPricelist();

            updatedVendorPricelist.VendorName = vendorName;
            updatedVendorPricelist.VendorId = vendorId;
            updatedVendorPricelist.CurrencyId = _dataAccessManager.DefaultCurrencyId;

            // With alternativeValue null, the choice falls to the data layer's user-select default
            // or to the list-size rule inside GetListDefaultValue.
            dynamic listValue = GetListDefaultValue(GetPricelistList(updatedVendorPricelist.VendorName, _dataAccessManager.DefaultCurrencyName), null, updatedVendorPricelist.VendorId, updatedVendorPricelist.CurrencyId, true);

            // if it's on objects there is no choice but to use dynamic.
            updatedVendorPricelist.PricelistId = DataAccessManager.ObjectToInt(listValue);

            updatedVendorPricelist.OnlinePricelist = 0;

            updatedVendorPricelist.PricelistDiscount = 0;

            updatedVendorPricelist.LastUpdate = GetLastUpdate(updatedVendorPricelist); 

            return updatedVendorPricelist;
        }

        /// <summary>
        /// Three cases in order. The custom entry returns the literal N\A without storing it. The
        /// _ciscoId vendor, when online prices are on, uses the online price info if it parses as
        /// yyyy/MM/dd HH:mm:ss in the invariant culture, re-rendered in the current culture. All
        /// other cases use the library creation property, parsed with en-US rules; if parsing
        /// fails, the raw text is kept. The last two cases also store the result on vendorPl.
        /// </summary>
        public string GetLastUpdate (VendorPricelist vendorPl)
        {
            string lastUpdate = "";
            //user custom list is selected
            if (vendorPl.VendorId == _customizedPriceListId)
            {
                  return "N\\A" ;
            }
            //Online Price List is selected for CISCO
            if (UseOnlinePricesMechanism && vendorPl.VendorId == _ciscoId)  
            {
                lastUpdate = PriceHelper.GetClrPriceInfo();
                if (!string.IsNullOrEmpty(lastUpdate) && DateTime.TryParseExact(lastUpdate, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime priceDate))
                {
                    lastUpdate = priceDate.ToString();
                    vendorPl.LastUpdate = lastUpdate;
                    return lastUpdate;
                }
            }

            //CCW List is selected for cisco or List for other vendors
            lastUpdate = Device.GetLibProperty(_CreatedDbProperty).ToString();
            if (!string.IsNullOrEmpty(lastUpdate) && DateTime.TryParse(lastUpdate, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out DateTime createdListDate))
            {
                lastUpdate = createdListDate.ToString();
            }
            vendorPl.LastUpdate = lastUpdate;
            return lastUpdate;

            
        }

        /// <summary>
        /// The name overload resolves the id first; an unknown name passes id 0 to the data layer
        /// check.
        /// </summary>
        public bool IsUserCustomVendor(int vendorId)
        {
            return _dataAccessManager.IsUserCustomVendorId(vendorId);
        }

        public bool IsUserCustomVendor(string vendorName)
        {
            int vendorId = GetVendorId(vendorName);
            return _dataAccessManager.IsUserCustomVendorId(vendorId);
        }

        /// <summary>
        /// Adds an entry holding only id and name to the in-memory settings; nothing is saved here.
        /// When the array is null, it becomes a one-element array.
        /// </summary>
        public void AddNewVendorToPricelist(int vendorId, string vendorName)
        {
            VendorPricelist[] newPricelist = new VendorPricelist[1]; //tmp list of new Pricelist
            newPricelist[0] = new VendorPricelist();
            newPricelist[0].VendorId = vendorId;
            newPricelist[0].VendorName = vendorName;

            if (PricelistSettings.VendorPricelists == null)
            {
                PricelistSettings.VendorPricelists = newPricelist;
                return;
            }
            PricelistSettings.VendorPricelists = PricelistSettings.VendorPricelists.Union(newPricelist).ToArray();
        }

        /// <summary>
        /// Creates settings if none exist, falls back to the data layer's default currency for an
        /// empty name, and replaces the vendor array only when one is given; it always ends by
        /// rewriting the file.
        /// </summary>
        private bool SaveDefaultSettings(string mainCurrency, VendorPricelist[] vendorPricelist = null, string currencyRate = null, bool customAllowed = false, string lastCustomDate = null)
        {
            if (_pricelistSettings == null)
            {
                _pricelistSettings = new PLSettings();
            }

            if (string.IsNullOrEmpty(mainCurrency))
            {
                mainCurrency = _dataAccessManager.DefaultCurrencyName;
            }

            _pricelistSettings.MainCurrency = mainCurrency;
            if (vendorPricelist != null)
            {
                _pricelistSettings.VendorPricelists = vendorPricelist;
            }

            return SaveSettings();
        }

        /// <summary>
        /// An empty currency name, or one the data layer gives id 0 for, is replaced by the default
        /// currency; vendor entries are not changed.
        /// </summary>
        public bool UpdateMainCurrency(string currencyName)
        {
            //Update Currency
            if (string.IsNullOrEmpty(currencyName) || !ValidateCurrency(currencyName))
            {
                //Default Currency
                currencyName = _dataAccessManager.DefaultCurrencyName;
            }

            return SaveDefaultSettings(currencyName);
        }

        /// <summary>
        /// An unknown vendor returns false and saves nothing. An invalid price list is replaced by
        /// the data layer default and marked as not user chosen. The currency follows the final
        /// price list, or the default when it cannot be found. The settings entry is updated only
        /// if one exists, but the file is rewritten whenever the vendor is valid.
        /// </summary>
        public bool UpdateVendorPricelist(int vendorId, int pricelistId)
        {
            bool isUserSelect = false;
            int vendorCurrencyId = 0;
            string vendorCurrencyName = null;


            //Update Vendor
            string directVendorName;
            if (!ValidateVendor(vendorId, out directVendorName))
            {
                return false;
            }

            //Update Pricelist
            string pricelistDescription;

            if (!ValidatePricelist(pricelistId, vendorId, out pricelistDescription))
            {
                pricelistId = _dataAccessManager.DefaultPricelistId;
                pricelistDescription = _dataAccessManager.DefaultPricelistValue;
                isUserSelect = true;
            }

            // update the Vendor's currency
            if (!_dataAccessManager.GetCurrencyData(pricelistId, ref vendorCurrencyId, out vendorCurrencyName)
                || string.IsNullOrEmpty(vendorCurrencyName))
            {
                vendorCurrencyId = _dataAccessManager.DefaultCurrencyId;
                vendorCurrencyName = _dataAccessManager.DefaultCurrencyName;
            }

            VendorPricelist vendorPricelist = GetVendorPricelist(vendorId);
            if (vendorPricelist != null)
            {
                vendorPricelist.PricelistId = pricelistId;
                vendorPricelist.PricelistDescription = pricelistDescription;
                // isUserSelect is true only on the fallback path, so an explicitly valid price
                // list is recorded as user selected and the default is not.
                vendorPricelist.PricelistUserSelected = !isUserSelect;
                vendorPricelist.CurrencyId = vendorCurrencyId;
                vendorPricelist.CurrencyName = vendorCurrencyName;
            }

            return SaveDefaultSettings(PricelistSettings.MainCurrency, PricelistSettings.VendorPricelists);
        }

        public string DefaultPricelistValue
        {
            get
            {
                return _dataAccessManager.DefaultPricelistValue;
            }
        }



        /// <summary>
        /// Returns true only when the description equals the default placeholder and the vendor has
        /// no entry or its entry is not user selected. Example: the placeholder with
        /// PricelistUserSelected false gives true; any other description gives false at once.
        /// pricelistDescription must not be null.
        /// </summary>
        public bool OverwriteSelectedPricelist(int vendorId, string pricelistDescription)
        {
            //If the user selected a pricelist and this is the pricelist selected, don't overwrite it
            if (!pricelistDescription.Equals(DefaultPricelistValue))
            {
                return false;
            }

            VendorPricelist vendorPl = GetVendorPricelist(vendorId);
            if (vendorPl != null && vendorPl.PricelistUserSelected)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Picks a price list description in priority order: alternativeValue when it is in
        /// optionalValues; else the data layer default for the vendor and currency, used only when
        /// reported as user selected; else the first option when there are one or two options; else
        /// DefaultPricelistValue. Example: three options and no other match give
        /// DefaultPricelistValue. With specialCasePricelistId the description is turned back into a
        /// price list id through vendor and currency names, so the result is a boxed int instead of
        /// a string.
        /// </summary>
        public object GetListDefaultValue(List<string> optionalValues, string alternativeValue, int vendorId = 0, int currencyId = 0, bool specialCasePricelistId = false)
        {
            int defaultPricelistId;
            string defaultPricelistDescription = null;
            if (!string.IsNullOrEmpty(alternativeValue) && optionalValues != null && optionalValues.Contains(alternativeValue))
            {
                defaultPricelistDescription = alternativeValue;
            }
            else if (vendorId != 0 && currencyId != 0)
            {
                bool isUserSelect;
                defaultPricelistId = _dataAccessManager.GetPricelistDefaultId(vendorId, currencyId, out isUserSelect);
                if (isUserSelect)
                {
                    defaultPricelistDescription = _dataAccessManager.GetPricelistDescription(defaultPricelistId, vendorId);
                }
            }
            

            if (string.IsNullOrEmpty(defaultPricelistDescription))
            {
                if (optionalValues != null)
                {
                    if (optionalValues.Count == 1 || optionalValues.Count == 2)
                    {
                        defaultPricelistDescription = optionalValues[0];
                    }
                    else
                    {
                        defaultPricelistDescription = _dataAccessManager.DefaultPricelistValue;
                    }
                }
                else
                {
                    defaultPricelistDescription = _dataAccessManager.DefaultPricelistValue;
                }
            }

            if (specialCasePricelistId)
            {
                string vendorName = _dataAccessManager.GetVendorName(vendorId, false);
                string currencyName = _dataAccessManager.GetCurrencyName(currencyId);
                defaultPricelistId = _dataAccessManager.GetPricelistId(vendorName, currencyName, defaultPricelistDescription);

                return defaultPricelistId;
            }

            return defaultPricelistDescription;
        }

        public void RunHelp(Form form)
        {
            string filename = null;

            if (form.Text == "Choose Price List")
            {
                filename = LogicResource.PRICELIST_HELP_FILE_NAME;
            }

            if (form.Text == "Update Currency Rates")
            {
                filename = LogicResource.UPDATE_CURRENCY_RATES_HELP_FILE_NAME;
            }

            HelpManager.RunHelp("Choose Price List");
        }

        /// <summary>
        /// Expects the registry key and its Path value to exist; a missing key or value surfaces to
        /// the caller as a NullReferenceException.
        /// </summary>
        private string BinPath
        {
            get
            {
                RegistryKey elterix = null;
                string elterixRegistryKeyPath = LogicResource.ELTERIX_PATH_REGISTRY_KEY;
                try
                {
                    elterix = Registry.CurrentUser.OpenSubKey(elterixRegistryKeyPath, false);
                    return elterix.GetValue("Path").ToString();
                }
                finally
                {
                    if (elterix != null)
                    {
                        elterix.Close();
                    }
                }
            }
        }
    }

}
