/*
 * Loads import settings from an XML file in the user's roaming application data folder, exposes
 * them as bool properties, and writes them back. Load builds an NDConfigurationXML, whose
 * serialized categories are flattened into a name-to-string dictionary. LoadConfiguration then
 * decodes integer codes and bit masks into radio-style and checkbox properties. Save runs the
 * reverse: SaveConfiguration encodes the properties back to integers, stores them in the
 * dictionary, and serializes the file to the path Load computed, so Load must be called first. A
 * static flag records whether a marker file in the application's base directory allows the legacy
 * importer.
 */
using JalreTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Solbetia.Configuration.Models
{
    public class SolbetiaDiscoveryModel
    {
        /// <summary>
        /// Key for the default engine code: 0 means neither default, 1 legacy and 2 next-gen, as
        /// SetDefaultEngine and GetDefaultEngine map it.
        /// </summary>
        public const string ND_ENGINE_TYPE = "NG_ENGINE_TYPE";

        /// <summary>
        /// IMPORT_FILTER and IMPORT_ND_FILTER hold integer bit masks. The other keys hold "0"/"1"
        /// flags or small codes that LoadConfiguration decodes.
        /// </summary>
        public const string IMPORT_FILTER = "ImportFilter";
        public const string IMPORT_ND_FILTER = "ImportNDFilter";

        public const string REPLACE_MODE = "ReplaceMode";
        /// <summary>
        /// Stored REPLACE_MODE codes: 0 sets OverrideExistingData, and any other code sets
        /// PromptInContradictionCase.
        /// </summary>
        private enum EReplaceMode { REPLACE_NO_ASK = 0, REPLACE_ONE_BY_ONE = 1 };

        public const string IMPORT_LAST_RUN_ONLY = "ImportLastRunOnly";

        public const string USE_INC_LAYOUT = "UseIncrementalLayout";

        public const string SEARCH_ORDER = "SearchOrder";
        /// <summary>
        /// Stored SEARCH_ORDER codes: 0 selects HostMacIPDevicesMatch, and any other code selects
        /// HostIPMacDevicesMatch.
        /// </summary>
        private enum ESearchOrder { SEARCH_HMI = 0, SEARCH_HIM = 1 };

        public const string IMPORT_AUTO = "ImportAfterRunAuto";

        public const string IMPORT_SINGLE_DRAWING = "SingleDrawingImport";

        public const string IMPORT_ADVANCED_PORT_SETTINGS = "ImportAdvancedPortSettings";

        /// <summary>
        /// IMPORT_FILTER layout: the low nibble holds the mode (1 all, 2 SNMP, anything else by
        /// category), and the high nibble holds category bits, which are read only in category
        /// mode. Example: routers plus servers is 0x10 | 0x40 = 0x50.
        /// </summary>
        public const int IMPORT_FILTER_ALL = 0x01;
        public const int IMPORT_FILTER_SNMP = 0x02;
        public const int IMPORT_FILTER_CATEGORY_MASK = 0xF0;
        public const int IMPORT_FILTER_CATEGORY_ROUTERS = 0x10;
        public const int IMPORT_FILTER_CATEGORY_HUBS = 0x20;
        public const int IMPORT_FILTER_CATEGORY_SERVERS = 0x40;
        public const int IMPORT_FILTER_CATEGORY_ENDSTA = 0x80;

        /// <summary>
        /// IMPORT_ND_FILTER uses the same layout. A low nibble of 1 means all devices; otherwise
        /// the SNMP (0x10) and CLI (0x20) bits choose types, e.g. 0x30 for both.
        /// </summary>
        public const int IMPORT_FILTER_ND_ALL = 0x01;
        public const int IMPORT_FILTER_ND_TYPE_MASK = 0xF0;
        public const int IMPORT_FILTER_ND_TYPE_SNMP = 0x10;
        public const int IMPORT_FILTER_ND_TYPE_CLI = 0x20;

        /// <summary>
        /// Defaults to true; the static constructor clears it only when the marker file exists.
        /// </summary>
        public static bool IsNextGenOnly { get; private set; } = true;

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SolbetiaDiscoveryModel()
        {
        }
        static SolbetiaDiscoveryModel()
        {
            // Any exception while checking for the file is swallowed, which leaves IsNextGenOnly
            // true.
            try
            {
                // Go into legacy importer only if the file exists
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "allowlegacynd.txt")))
                    IsNextGenOnly = false;
            }
            catch { }
        }

        //private backing field for the configuration xml model
        private NDConfigurationXML _config;
        /// <summary>
        /// Set by Load and used by SaveConfiguration; it stays null until Load runs.
        /// </summary>
        private string _importParamFilePath;

        #region engine type
        /// <summary>
        /// Engine default pair. Loading sets at most one of them, and GetDefaultEngine gives legacy
        /// priority if both are true.
        /// </summary>
        public bool IsLegacyEngineDefault { get; set; }
        public bool IsNextGenEngineDefault { get; set; }
        #endregion

        #region ImportFilter
        /// <summary>
        /// Import filter mode; LoadConfiguration sets one of these three to true for a parsable
        /// code.
        /// </summary>
        public bool ImportAllDevices { get; set; }
        public bool ImportSNMPDevices { get; set; }
        public bool ImportByCategory { get; set; }

        /// <summary>
        /// Category checkboxes that matter only when ImportByCategory is selected;
        /// GetImportFilterMode ignores them otherwise.
        /// </summary>
        public bool RoutersCategory { get; set; }
        public bool SwitchedHubsCategory { get; set; }
        public bool ServersCategory { get; set; }
        public bool WorkstationsCategory { get; set; }
        #endregion

        #region ReplaceMode
        /// <summary>
        /// Stored as IMPORT_LAST_RUN_ONLY, where "1" means true.
        /// </summary>
        public bool ImportNewDevices { get; set; }

        public bool AutoImport { get; set; }

        public bool SingleDrawingImport { get; set; }

        public bool ImportAdvancedPorts { get; set; }

        /// <summary>
        /// Replace mode pair; only OverrideExistingData is consulted on save, and false writes code
        /// 1.
        /// </summary>
        public bool OverrideExistingData { get; set; }
        public bool PromptInContradictionCase { get; set; }
        #endregion

        #region IncLayout
        /// <summary>
        /// Stored as USE_INC_LAYOUT.
        /// </summary>
        public bool LocateNewDevice { get; set; }
        #endregion

        #region MatchCriteria
        /// <summary>
        /// Match order pair; only HostMacIPDevicesMatch is consulted on save.
        /// </summary>
        public bool HostMacIPDevicesMatch { get; set; }
        public bool HostIPMacDevicesMatch { get; set; }
        #endregion

        #region NDImportFilter        
        /// <summary>
        /// ND filter: either all devices, or by type using the SNMP and CLI checkboxes.
        /// </summary>
        public bool ImportNDAllDevices { get; set; }
        public bool ImportNDByType { get; set; }
        public bool ImportNDTypeSnmp { get; set; }
        public bool ImportNDTypeCLI { get; set; }
        #endregion

        /// <summary>
        /// Loads the default configuration from the configuration file
        /// </summary>
        public void Load()
        {
            // The path is kept for Save. NDConfigurationXML.Load never returns null for a
            // non-empty path; when the file is missing or unreadable, it falls back to a fresh
            // configuration with one empty ND category.
            _importParamFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\ND\\ImportParams.xml";
            _config = NDConfigurationXML.Load(_importParamFilePath);
            LoadConfiguration(_config);
        }

        /// <summary>
        /// Saves the configuration from the dialog.
        /// </summary>
        public bool Save()
        {
            // Returns true regardless of outcome. Without a prior Load, _config is null and
            // nothing is written, and write errors are only logged by NDConfigurationXML.Save.
            SaveConfiguration(_config);
            return true;
        }

        #region Private Functions
        /// <summary>
        /// Each setter only assigns true, so this expects a fresh instance, and values from an
        /// earlier load on the same object are not cleared. An exception silently stops decoding of
        /// the remaining parameters.
        /// </summary>
        protected void LoadConfiguration(NDConfigurationXML config)
        {
            if (config == null)
                return;

            try
            {
                // The defaults match a file with no entries: filter 1 (all devices), ND filter 1
                // (all), engine 0 (neither default), replace 0 (OverrideExistingData) and search
                // order 0 (HostMacIPDevicesMatch). Unparsable numbers leave the related properties
                // untouched.
                string paramVal = config.GetParam(IMPORT_FILTER, "1");
                int v;
                if (int.TryParse(paramVal, out v))
                    SetImportFilterMode(v);

                paramVal = config.GetParam(IMPORT_ND_FILTER, "1");
                if (int.TryParse(paramVal, out v))
                    SetNDImportFilterMode(v);

                // Load the default engine type
                paramVal = config.GetParam(ND_ENGINE_TYPE, "0");
                int engineType = 0;
                if (int.TryParse(paramVal, out engineType))
                {
                    SetDefaultEngine(engineType);
                }
                
                // Flag parameters count as on only for the exact string "1".
                ImportNewDevices = config.GetParam(IMPORT_LAST_RUN_ONLY, "0") == "1";

                paramVal = config.GetParam(REPLACE_MODE, "0");
                if (int.TryParse(paramVal, out v))
                    SetReplaceForExistDevicesMode(v);

                LocateNewDevice = config.GetParam(USE_INC_LAYOUT, "0") == "1";

                paramVal = config.GetParam(SEARCH_ORDER, "0");
                if (int.TryParse(paramVal, out v))
                    SetMatchCriteriaOrder(v);

                AutoImport = config.GetParam(IMPORT_AUTO, "0") == "1";

                SingleDrawingImport = config.GetParam(IMPORT_SINGLE_DRAWING, "0") == "1";

                ImportAdvancedPorts = config.GetParam(IMPORT_ADVANCED_PORT_SETTINGS, "0") == "1";
            }
            catch (Exception)
            {
            }
        }

        private void SetReplaceForExistDevicesMode(int nReplaceMode)
        {
            if (nReplaceMode == (int)EReplaceMode.REPLACE_NO_ASK)
            {
                OverrideExistingData = true;
            }
            else
            {
                PromptInContradictionCase = true;
            }
        }

        private void SetMatchCriteriaOrder(int nMatchCriteriaOrder)
        {
            if (nMatchCriteriaOrder == (int)ESearchOrder.SEARCH_HMI)
                HostMacIPDevicesMatch = true;
            else
                HostIPMacDevicesMatch = true;
        }

        private void SetDefaultEngine(int engineType)
        {
            // Codes other than 1 and 2, including the default 0, leave both engine flags false.
            switch (engineType)
            {
                case 1:
                    IsLegacyEngineDefault = true;
                    break;

                case 2:
                    IsNextGenEngineDefault = true;
                    break;
            }
        }

        private void SetImportFilterMode(int nImportFilter)
        {
            // Masking out the high nibble isolates the mode. 0x01 gives all devices, and so does
            // 0x11, because category bits are ignored there. 0x50 masks to 0, so the default
            // branch selects by category with routers and servers. 0x03 also falls to the default
            // branch, with no categories set.
            switch (nImportFilter & ~IMPORT_FILTER_CATEGORY_MASK)
            {
                case IMPORT_FILTER_ALL:
                    ImportAllDevices = true;
                    break;
                case IMPORT_FILTER_SNMP:
                    ImportSNMPDevices = true;
                    break;
                default:
                    ImportByCategory = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_ROUTERS) > 0)
                        RoutersCategory = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_HUBS) > 0)
                        SwitchedHubsCategory = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_SERVERS) > 0)
                        ServersCategory = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_ENDSTA) > 0)
                        WorkstationsCategory = true;
                    break;
            }
        }

        private void SetNDImportFilterMode(int nImportFilter)
        {
            // Same decoding as the main filter: 0x01 gives all devices; 0x30 masks to 0 and
            // selects by type with both SNMP and CLI; 0x00 selects by type with neither.
            switch (nImportFilter & ~IMPORT_FILTER_ND_TYPE_MASK)
            {
                case IMPORT_FILTER_ND_ALL:
                    ImportNDAllDevices = true;
                    break;
                default:
                    ImportNDByType = true;
                    if ((nImportFilter & IMPORT_FILTER_ND_TYPE_SNMP) > 0)
                        ImportNDTypeSnmp = true;
                    if ((nImportFilter & IMPORT_FILTER_ND_TYPE_CLI) > 0)
                        ImportNDTypeCLI = true;
                    break;
            }
        }

        /// <summary>
        /// Method to save the configuration to the configuration xml file
        /// </summary>
        public void SaveConfiguration(NDConfigurationXML config)
        {
            if (config == null)
                return;

            // Values go into the in-memory dictionary as strings through ToString, overwriting the
            // loaded ones. Keys that were loaded but are not set here are kept and written back.
            config.SetImportParam(ND_ENGINE_TYPE, GetDefaultEngine());

            config.SetImportParam(IMPORT_FILTER, GetImportFilterMode());
            config.SetImportParam(IMPORT_ND_FILTER, GetNDImportFilterMode());

            config.SetImportParam(IMPORT_LAST_RUN_ONLY, ImportNewDevices ? 1 : 0);
            // Replace mode and search order are encoded from one side of each pair; e.g.
            // OverrideExistingData false stores 1 whatever PromptInContradictionCase holds.
            config.SetImportParam(REPLACE_MODE, OverrideExistingData ? (int)EReplaceMode.REPLACE_NO_ASK : (int)EReplaceMode.REPLACE_ONE_BY_ONE);
            config.SetImportParam(USE_INC_LAYOUT, LocateNewDevice ? 1 : 0);
            config.SetImportParam(SEARCH_ORDER, HostMacIPDevicesMatch ? (int)ESearchOrder.SEARCH_HMI : (int)ESearchOrder.SEARCH_HIM);
            config.SetImportParam(IMPORT_AUTO, AutoImport ? 1 : 0);
            config.SetImportParam(IMPORT_SINGLE_DRAWING, SingleDrawingImport ? 1 : 0);
            config.SetImportParam(IMPORT_ADVANCED_PORT_SETTINGS, ImportAdvancedPorts ? 1 : 0);
            string ignored;
            // The error text is discarded. NDConfigurationXML.Save logs failures itself and
            // creates the target directory if it is missing.
            NDConfigurationXML.Save(config, _importParamFilePath, out ignored);
        }

        /// <summary>
        /// Inverse of SetDefaultEngine; with neither flag set it returns 0, which loads back as no
        /// default.
        /// </summary>
        private int GetDefaultEngine()
        {
            if (IsLegacyEngineDefault)
                return 1;
            else if (IsNextGenEngineDefault)
                return 2;
            else
                return 0;
        }

        /// <summary>
        /// Encodes the ND filter. All devices gives 0x01; otherwise the type bits are ORed, e.g.
        /// SNMP and CLI give 0x30. With no type chosen it returns 0, which loads back as by type
        /// with none checked.
        /// </summary>
        public int GetNDImportFilterMode()
        {
            int nImportFilter = 0;
            if (ImportNDAllDevices)
            {
                nImportFilter = IMPORT_FILTER_ND_ALL;
            }
            else
            {
                if (ImportNDTypeSnmp)
                    nImportFilter |= IMPORT_FILTER_ND_TYPE_SNMP;
                if (ImportNDTypeCLI)
                    nImportFilter |= IMPORT_FILTER_ND_TYPE_CLI;
            }

            return nImportFilter;
        }

        /// <summary>
        /// All takes priority over SNMP, and otherwise categories are ORed: routers and
        /// workstations give 0x10 | 0x80 = 0x90. By category with no boxes checked gives 0, which
        /// decodes back to by category with none checked.
        /// </summary>
        private int GetImportFilterMode()
        {
            int nImportFilter = 0;
            if (ImportAllDevices)
                nImportFilter = IMPORT_FILTER_ALL;
            else if (ImportSNMPDevices)
                nImportFilter = IMPORT_FILTER_SNMP;
            else
            {
                if (RoutersCategory)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_ROUTERS;
                if (SwitchedHubsCategory)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_HUBS;
                if (ServersCategory)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_SERVERS;
                if (WorkstationsCategory)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_ENDSTA;
            }

            return nImportFilter;
        }

        #endregion


        #region Internal classes
        /// <summary>
        /// Serializable shape of the file: a list of categories, each holding name/value parameter
        /// pairs as XML attributes. Parameters are read only when there is exactly one category,
        /// and SaveDictionary writes back into the first one.
        /// </summary>
        [Serializable]
        public class NDConfigurationXML
        {
            [XmlType("parameter")]
            public class Parameter
            {
                [XmlAttribute("name")]
                public string name;
                [XmlAttribute("value")]
                public string value;
            }

            [XmlType("category")]
            public class Category
            {
                [XmlAttribute("name")]
                public string name;

                public Parameter[] parameters;
            }

            /// <summary>
            /// Public field, so XmlSerializer reads and writes it. It is null on a new instance
            /// until CreateInnerData or deserialization fills it.
            /// </summary>
            public Category[] categories;

            /// <summary>
            /// Copies the single category's parameters into the dictionary; with duplicate names,
            /// the later entry wins. With zero or several categories, or no parameters, the
            /// dictionary stays empty and GetParam returns defaults.
            /// </summary>
            private void InitDictionary()
            {
                if (categories.Length == 1 && categories[0].parameters != null)
                {
                    foreach (var item in categories[0].parameters)
                    {
                        _configDictionary[item.name] = item.value;
                    }
                }
            }

            private void SaveDictionary()
            {
                // Replaces categories[0]'s parameters with the dictionary contents, one Parameter
                // per key. This requires categories to hold at least one entry, and any further
                // categories are left untouched.
                categories[0].parameters = new Parameter[_configDictionary.Count];
                int i = 0;
                foreach (var item in _configDictionary)
                {
                    categories[0].parameters[i] = new Parameter();
                    categories[0].parameters[i].name = item.Key;
                    categories[0].parameters[i].value = item.Value;
                    ++i;
                }
            }

            public string GetParam(string paramName, string defaultRetVal)
            {
                string ret;
                // A missing name returns the caller's default; stored values are returned as read,
                // without validation.
                if (!_configDictionary.TryGetValue(paramName, out ret))
                    ret = defaultRetVal;
                return ret;
            }

            public void SetImportParam(string name, object val)
            {
                // Overwrites any existing value; ints become their decimal text, such as "1".
                _configDictionary[name] = val.ToString();
            }

            /// <summary>
            /// XmlSerializer runs the parameterless constructor, so this initializer gives every
            /// deserialized instance an empty dictionary before InitDictionary fills it.
            /// </summary>
            [XmlIgnore]
            private Dictionary<string, string> _configDictionary = new Dictionary<string, string>();


            /// <summary>
            /// An empty name returns a bare instance with null categories. Otherwise, a missing,
            /// unreadable or non-matching file yields a fresh configuration with one empty ND
            /// category, so the result is never null.
            /// </summary>
            public static NDConfigurationXML Load(string file = "")
            {
                string error = string.Empty;
                if (string.IsNullOrEmpty(file))
                    return new NDConfigurationXML();
                NDConfigurationXML ret = Load(file, out error);
                if (ret == null)
                {
                    // create new configuration
                    ret = new NDConfigurationXML();
                    ret.CreateInnerData();
                }
                return ret;
            }

            /// <summary>
            /// Returns null with error set when the file is missing or reading throws. It returns
            /// null with an empty error when the XML root does not match this type.
            /// </summary>
            public static NDConfigurationXML Load(string fileName, out string error)
            {
                try
                {
                    error = string.Empty;
                    if (!File.Exists(fileName))
                    {
                        error = $"NDConfigurationXML.Load Fail, file [{fileName}] not found in path [{Directory.GetCurrentDirectory()}]";
                        ElterixLogger.Instance.DefaultLogger.WriteError(error);
                        return null;
                    }
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(NDConfigurationXML));
                    // Opened read-only with read sharing, so other readers may keep the file open
                    // at the same time.
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var xmlReader = XmlReader.Create(fs))
                    {
                        if (xmlSerializer.CanDeserialize(xmlReader))
                        {
                            var ret = xmlSerializer.Deserialize(xmlReader) as NDConfigurationXML;
                            ret.InitDictionary();
                            return ret;
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                    ElterixLogger.Instance.DefaultLogger.WriteError(e.Message + "\nStackTrace:" + e.StackTrace + "\nInnerException:" + e.InnerException?.ToString());
                }

                return null;
            }

            /// <summary>
            /// Errors go to the error out parameter and the log rather than being thrown. With
            /// forceSaving, a missing file is first created as an empty skeleton; in every case the
            /// final write replaces the file's content.
            /// </summary>
            public static void Save(NDConfigurationXML xml, string fileName, out string error, bool forceSaving = false)
            {
                error = string.Empty;

                try
                {
                    if (forceSaving)
                    {
                        // saved in special case if file not exist - create new one
                        if (!File.Exists(fileName))
                            CreateXML(fileName);
                    }
                    // Moves dictionary values into categories[0] before serializing, since
                    // XmlSerializer writes only the public categories field and not the private
                    // dictionary.
                    xml.SaveDictionary();
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(NDConfigurationXML));
                    // Missing parent folders are created, so a first Save works even when the
                    // folder does not exist yet.
                    var dir = Path.GetDirectoryName(fileName);
                    if(!Directory.Exists(dir))
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteInfo($"Create directory: " + dir);
                        Directory.CreateDirectory(dir);
                    }
                    StreamWriter writer = new StreamWriter(fileName);
                    xmlSerializer.Serialize(writer, xml);
                    writer.Close();
                }
                catch (Exception e)
                {
                    error = e.Message;
                    ElterixLogger.Instance.DefaultLogger.WriteError(e.Message + "\nStackTrace:" + e.StackTrace + "\nInnerException:" + e.InnerException?.ToString());
                }
            }

            /// <summary>
            /// Gives a new instance one category named ND with no parameters, the shape that
            /// SaveDictionary and InitDictionary expect.
            /// </summary>
            void CreateInnerData()
            {
                Parameter inner = new Parameter()
                {
                };

                Category engine = new Category()
                {
                    name = "ND"                    
                };
                categories = new Category[]
                {
                    engine
                };
            }

            /// <summary>
            /// Writes the same one-category skeleton to fileName, overwriting any existing content;
            /// failures are only logged.
            /// </summary>
            public static void CreateXML(string fileName)
            {
                try
                {
                    Parameter inner = new Parameter()
                    {
                    };

                    Category engine = new Category()
                    {
                        name = "ND"
                    };

                    NDConfigurationXML xml = new NDConfigurationXML()
                    {
                        categories = new Category[]
                        {
                        engine
                        }
                    };
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(NDConfigurationXML));
                    StreamWriter writer = new StreamWriter(fileName);
                    xmlSerializer.Serialize(writer, xml);
                    writer.Close();
                }
                catch (Exception e)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(e.Message + "\nStackTrace:" + e.StackTrace + "\nInnerException:" + e.InnerException?.ToString());
                }
            }

        }
        #endregion
    }
}
