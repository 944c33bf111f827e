/*
 * Holds the vendor options page's settings and moves them between the UI and the application. Load
 * reads credentials, ordering system, project advisors, expiration notification, install country,
 * auto-attach, message level and bundle options from DxAPI, XmlConfigurationManager and the CCW
 * XML store into public properties. Save writes them all back. Apply only repeats the login step,
 * runs the vendor hook and opens the validation dialog. The services settings are loaded
 * separately by InitCCWServices, which must run before Save because Save writes into the helper it
 * creates. The four services option lists form a cascade: each needs the choices above it and a
 * live web service connection made through SetOverrideCCW.
 */
using BeldeTia.Contract;
using Solbetia.CCWDataManager;
using CCWDXHelper;
using Solbetia.Configuration.Core;
using JalreTix;
using ZenraFen;
using Solbetia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BeldeTia;

namespace Solbetia.Configuration.Models
{
    public class VendorSpecificCiscoModel
    {
        #region Parameters
        public string UserName { get; set; }

        public string Password { get; set; }

        public int LoginTimeOut { get; set; }

        /// <summary>
        /// Read from the CCWData group. A missing value counts as true; otherwise only "true" in
        /// any letter case does.
        /// </summary>
        public bool ShowCommerseSection { get; set; } //user can not change it , but control UI

        public bool UploadEstimateChecked { get; set; }

        public bool UploadConfigSetChecked { get; set; }

        /// <summary>
        /// Both flex flags matter only for the Build&amp;Price ordering system. Loading ConfigSet
        /// clears both, and Save writes the flex flag as "0" unless Build&amp;Price is chosen.
        /// </summary>
        public bool IsCheckOrderingSystemFlex { get; set; }
        public bool IsEnableOrderingSystemFlex { get; set; }
        public bool EnableELEarning { get; set; }

        public bool EnableEDelivery { get; set; }

        public bool ExplodeBundle { get; set; }
        public bool DefaultAssemblyView { get; set; }

        public bool EnableLMS { get; set; }

        /// <summary>
        /// Parsed from configuration, so a missing or non-numeric value becomes 0.
        /// </summary>
        public int ExpirationNotification { get; set; }

        public string InstallCountry { get; set; }

        public bool AutoAttachChecked { get; set; }

        public string MessageLevel { get; set; }

        /// <summary>
        /// Gates every services option list beyond the placeholder entry. It is set by
        /// InitCCWCiscoWebService and reset to false by InitCCWServices.
        /// </summary>
        public bool ValidCiscoCCWServicesConnection { get; set; }
        /// <summary>
        /// Changed through SetOverrideCCW, which can force it back to false when the web service
        /// cannot be reached.
        /// </summary>
        public bool OverrideCCW { get; set; }
        public  string ServicesProgram { get; set; }
        public  string AdvancedHW { get; set; }
        public  string OnsiteFieldEngineer { get; set; }
        public  string SoftwareApplicationUpgrade { get; set; }
        /// <summary>
        /// Holds a count of months. It is 12 when defaults are used, and consts.MinimumDuration
        /// when the saved value is missing or 0.
        /// </summary>
        public  int Duration { get; set; }

        /// <summary>
        /// Maps a country name (key) to its CCW country code (value). It is filled lazily by
        /// InitCountryMap the first time a country lookup needs it.
        /// </summary>
        private Dictionary<string, string> m_installCountryMap;

        /// <summary>
        /// Passed to every SetRegisterParameters call in ProceedUpdateData; nothing in this class
        /// changes it.
        /// </summary>
        private bool m_bUseCCOErrorCorrection = true;

        /// <summary>
        /// Created by InitCCWServices and written by SaveCCWServicesToXML, so it must be set before
        /// Save runs.
        /// </summary>
        private CCWDefaultServicesXML _ccwServicesXmlHelper = null;


        /// <summary>
        /// Replaced by a fresh invoker on every InitCCWCiscoWebService call.
        /// </summary>
        private ApplyServicesInvoker _ccwApplyServices = null;

        /// <summary>
        /// Cached by GetServicesProgramOptionsList. Until it is set, the three dependent lists
        /// return only the placeholder entry.
        /// </summary>
        private GetServiceDetailsResult _serviceLevels = null;

        #endregion
        #region Public Methods
        public VendorSpecificCiscoModel()
        {
        }

        /// <summary>
        /// Fills every property except the services ones, which InitCCWServices loads. Each Init
        /// step reads its own source, so a failure in one does not stop the others unless it
        /// throws.
        /// </summary>
        public void Load()
        {
            InitCredentialsProperties();
            InitDefaultOrderingSystem();
            InitProjectPreferences();
            InitPricesAndServicesUpdates();
            InitInstallCountry();
            InitAutoAttach();
            InitMessagesLevel();
            InitBundlePreferences();

        }
        private void InitBundlePreferences()
        {
            string bundleExploded = string.Empty;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.Configuration, CONFIGURATION_PARAMS.ExplodeCiscoBundle, out bundleExploded);
            // A missing value means explode, but any other text except "true" means don't. For
            // example, "" gives true and "False" gives false.
            this.ExplodeBundle = string.IsNullOrEmpty(bundleExploded) || bundleExploded.ToLower().Equals("true");
        }
        /// <summary>
        /// Runs the login step in Apply mode, which cleans up the profile service and shows a plain
        /// warning on failure. It then runs the vendor hook with the entered account. No other
        /// settings are written here.
        /// </summary>
        public void Apply()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            ProceedUpdateData(true);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            VendorSpecificUtils.InvokeHooking(UserName, Password, "Cisco", 120);
            DxAPI.Application.OpenValidationErrorDialog();
        }

        /// <summary>
        /// Returns false only when login fails and the user chooses to re-verify. Even then, every
        /// other setting below is still saved.
        /// </summary>
        public bool Save()
        {
            bool retVal = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Written first because ProceedUpdateData may call ReloadCCWData, which overwrites the
            // services properties with saved or default values.
            SaveCCWServicesToXML();
            if (!ProceedUpdateData(false))
            {
                retVal = false;
            }
            SaveDefaultOrderingSystem();
            SaveProjectPreferences();
            SaveBundlePreferences();
            SavePricesAndServicesUpdates();
            SaveInstallcountry();
            SaveMessageLevel();
            SaveAutoAttach();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return retVal;
        }

        /// <summary>
        /// Returns true when already logged in. Otherwise it warns that no account is set and
        /// returns true only if the user presses OK.
        /// </summary>
        public bool Cancel()
        {
            bool isCCOLogin = DxAPI.UploadServices.IsLoggedIn();
            if (!isCCOLogin)
            {
                string sCaption = string.Format("Cisco.com Login Information");
                if (System.Windows.Forms.MessageBox.Show(string.Format("No Cisco.com username was specified.\nThe price field for Cisco products will read “N/A”,\nAnd you will not be able to upload a ConfigSet.\nYou may set your Cisco.com login information at any time\nby going to Application menu->Options->Vendor Specific tab."),
                    sCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        #endregion Public Methods

        #region Methods

        /// <summary>
        /// GetRegisterParameters fills the locals by reference. Only user name, password and
        /// timeout are kept. The 120 and true start values remain if the call leaves them
        /// unchanged.
        /// </summary>
        private void InitCredentialsProperties()
        {
            string sHostName = string.Empty;
            string sHostURL = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            int timeout = 120;
            bool bAskForLogInOnStartup = true;

            DxAPI.UploadServices.GetRegisterParameters(ref sHostName, ref sHostURL,
               ref userName, ref password, ref timeout, ref bAskForLogInOnStartup);

            UserName = userName;
            Password = password;
            LoginTimeOut = timeout;
        }

        /// <summary>
        /// Only the two listed ordering system strings are supported. Any other value throws, is
        /// caught and logged, and leaves the upload and flex flags at their current values, while
        /// ShowCommerseSection has already been set.
        /// </summary>
        private void InitDefaultOrderingSystem()
        {
            try
            {
                string sOrderingSystem = DxAPI.Application.GetCiscoOrderingSystem();
                string showCommerseSection = string.Empty;
                XmlConfigurationManager.TryGetData("CCWData", "ShowCommerseSection", out showCommerseSection);
                ShowCommerseSection = string.IsNullOrEmpty(showCommerseSection) || showCommerseSection.Equals("true", StringComparison.OrdinalIgnoreCase);
                switch (sOrderingSystem)
                {
                    case "CCW Build&Price":
                        UploadEstimateChecked = true;
                        UploadConfigSetChecked = false;
                        IsEnableOrderingSystemFlex = true;
                        // The flex checkbox is enabled for Build&Price, with its checked state
                        // taken from application data.
                        IsCheckOrderingSystemFlex = DxAPI.Application.GetCCWOrderingSystemFlexFlagFromAppData();
                        break;
                    case "ConfigSet":
                        UploadConfigSetChecked = true;
                        UploadEstimateChecked = false;
                        IsCheckOrderingSystemFlex = false;
                        IsEnableOrderingSystemFlex = false;
                        break;
                    default:
                        throw new InvalidOperationException("InitDefaultOrderingSystem: contain unsupported value:" + sOrderingSystem);
                }
            }
            catch (Exception exp)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("SaveDefaultOrderingSystem:"
                    + exp.Message + "\nStackTrace:" + exp.StackTrace + "\nInnerException:" + exp.InnerException);
            }
        }

        private void InitPricesAndServicesUpdates()
        {
            string expirationNotificationString;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.CCWData, CONFIGURATION_PARAMS.PricesAndServicesExpirationNotification, out expirationNotificationString);
            // A value of "abc" or a missing entry parses to 0.
            int.TryParse(expirationNotificationString, out int sExpirationNotification);
            ExpirationNotification = sExpirationNotification;
        }

        private void InitProjectPreferences()
        {
            EnableELEarning = DxAPI.ProjectAdvisorsHolder.GetELearnAdvisor();
            EnableEDelivery= DxAPI.ProjectAdvisorsHolder.GetEDeleviryAdvisor();
            EnableLMS = DxAPI.ProjectAdvisorsHolder.GetLMSAdvisor();
            string defaultViewString = string.Empty;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.Configuration, CONFIGURATION_PARAMS.DefaultAssemblyView, out defaultViewString);
            // The opposite default from the bundle option: a missing value means false here.
            DefaultAssemblyView = !string.IsNullOrEmpty(defaultViewString) && defaultViewString.ToLower().Equals("true");
         }

        /// <summary>
        /// Turns the stored country code back into a display name by reverse lookup. An unknown
        /// code gives an empty string, and a missing key leaves InstallCountry unchanged.
        /// </summary>
        private void InitInstallCountry()
        {
            CCWXmlManager ccwXmlManager = CCWXmlManager.GetInstance();
            if (m_installCountryMap == null)
            {
                InitCountryMap();
            }
            if (ccwXmlManager.IsCCWDataKeyExist("CountryCode"))
            {
                string countryCCWData = ccwXmlManager.GetCCWDataValue("CountryCode");
                InstallCountry = GetCCWCountryName(countryCCWData);
            }
        }

        private void InitAutoAttach()
        {
            AutoAttachChecked = DxAPI.Application.AllowCCWAutoAttachServices;
        }

        private void InitMessagesLevel()
        {
            // Error and Informational map to their names. Any other value, Warning included,
            // becomes "Warning"; these strings match GetMessagesLevelOptionsList.
            switch (DxAPI.Application.MessagesLevel)
            {
                case (int)MessagesLevel.Error:
                    MessageLevel = "Error";
                    break;
                case (int)MessagesLevel.Informational:
                    MessageLevel = "Info";
                    break;
                default:
                    MessageLevel = "Warning";
                    break;
            }
        }

        /// <summary>
        /// Fetches the services helper, then applies its stored override flag through
        /// SetOverrideCCW, which may contact the web service and show dialogs. It then loads either
        /// the saved or the default services values. If the helper is null, only the connection
        /// flag is reset.
        /// </summary>
        public void InitCCWServices()
        {
            ValidCiscoCCWServicesConnection = false;

            _ccwServicesXmlHelper = CCWDefaultServicesXML.GetCCWDefaultServicesInstance();

            if (_ccwServicesXmlHelper != null)
            {
                bool useDefaultOverrideCCW = _ccwServicesXmlHelper.OverrideCCWServicesDefaults;
                this.SetOverrideCCW(useDefaultOverrideCCW);
                ReloadCCWData();
            }

        }

        /// <summary>
        /// Copies the six services properties into the helper and passes it back through
        /// SetCCWDefaultServicesInstance to be stored.
        /// </summary>
        private void SaveCCWServicesToXML()
        {
            _ccwServicesXmlHelper.OverrideCCWServicesDefaults = OverrideCCW;
            _ccwServicesXmlHelper.DurationInMonth = Duration;
            _ccwServicesXmlHelper.OnsiteFieldEngineer = OnsiteFieldEngineer;
            _ccwServicesXmlHelper.AdvHardwareReplacement = AdvancedHW;
            _ccwServicesXmlHelper.ServiceProgramDescription = ServicesProgram;
            _ccwServicesXmlHelper.SoftwareUpdate = SoftwareApplicationUpgrade;
            CCWDefaultServicesXML.SetCCWDefaultServicesInstance(_ccwServicesXmlHelper);
        }

        private void SaveAutoAttach()
        {
            DxAPI.Application.AllowCCWAutoAttachServices = AutoAttachChecked;
        }

        private void SaveMessageLevel()
        {

            // A string not in the list leaves the application's level unchanged.
            switch (MessageLevel)
            {
                case "Error":
                    DxAPI.Application.MessagesLevel = (int)MessagesLevel.Error;
                    break;
                case "Warning":
                    DxAPI.Application.MessagesLevel = (int)MessagesLevel.Warning;
                    break;
                case "Info":
                    DxAPI.Application.MessagesLevel = (int)MessagesLevel.Informational;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Converts the chosen name back to its code. An empty name, or a name not in the map,
        /// leaves the stored code untouched.
        /// </summary>
        private void SaveInstallcountry()
        {
            string sCountryCode = string.Empty;
            if(!string.IsNullOrEmpty(InstallCountry))
            {
                sCountryCode = GetCCWCountryCode(InstallCountry);
            }
            
            if (!string.IsNullOrEmpty(sCountryCode))
            {
                CCWXmlManager ccwXmlManager = CCWXmlManager.GetInstance();
                ccwXmlManager.SetCCWData("CountryCode", sCountryCode);
            }
        }
        
        private void SaveDefaultOrderingSystem()
        {
            try
            {
                CCWXmlManager ccwXmlManager = CCWXmlManager.GetInstance();
                // The estimate checkbox alone decides the value; when it is unchecked, ConfigSet
                // is stored.
                string sOrderingSystem = UploadEstimateChecked ? "CCW Build&Price" : "ConfigSet";
                ccwXmlManager.SetCCWData("CCWOrderingSystem", sOrderingSystem);
                // Gives "1" only when Build&Price is chosen and flex is checked. For example,
                // estimate on with flex on gives "1", while ConfigSet with any flex state gives
                // "0".
                var orderingSystemFlex = UploadEstimateChecked ? (IsCheckOrderingSystemFlex ? "1" : "0") : "0";
                ccwXmlManager.SetCCWData("CCWOrderingSystemFlexFlag", orderingSystemFlex);
            }
            catch (Exception exp)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("SaveDefaultOrderingSystem:"
                    + exp.Message + "\nStackTrace:" + exp.StackTrace + "\nInnerException:" + exp.InnerException);
            }
        }

        private void SaveProjectPreferences()
        {
            DxAPI.ProjectAdvisorsHolder.SetELearnAdvisor(EnableELEarning);
            DxAPI.ProjectAdvisorsHolder.SetEDeleviryAdvisor(EnableEDelivery);
            DxAPI.ProjectAdvisorsHolder.SetLMSAdvisor(EnableLMS);
            // bool.ToString writes "True" or "False". InitProjectPreferences lowercases before
            // comparing, so the value round-trips.
            XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.Configuration, CONFIGURATION_PARAMS.DefaultAssemblyView, DefaultAssemblyView.ToString());
        }

        private void SaveBundlePreferences()
        {
            XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.Configuration, CONFIGURATION_PARAMS.ExplodeCiscoBundle, ExplodeBundle.ToString());
        }

        private void SavePricesAndServicesUpdates()
        {
            XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.CCWData, CONFIGURATION_PARAMS.PricesAndServicesExpirationNotification, ExpirationNotification.ToString());
        }

        /// <summary>
        /// Returns the map's country names sorted, building the map first if needed.
        /// </summary>
        public List<string> GetInstallCountryOptionsList()
        {
            List<String> InstallCountryItemSource = new List<string>();
            if (m_installCountryMap == null)
            {
                InitCountryMap();
            }
            InstallCountryItemSource = m_installCountryMap.Keys.ToList<string>();
            InstallCountryItemSource.Sort();
            return InstallCountryItemSource;
        }

        public List<String> GetMessagesLevelOptionsList()
        {
            // These are exactly the strings SaveMessageLevel recognises.
            List<string> ItemSource = new List<string> { "Error", "Warning", "Info" };
            return ItemSource;
        }

        /// <summary>
        /// The "&lt;USE DEFAULTS&gt;" placeholder always comes first. Programs are added only with
        /// a live connection and an invoker. The call also caches _serviceLevels, which the next
        /// three lists need, so it must run before them.
        /// </summary>
        public List<string> GetServicesProgramOptionsList()
        {
            List<string> listofdata = new List<string>();
            listofdata.Add("<USE DEFAULTS>");
            if (ValidCiscoCCWServicesConnection && _ccwApplyServices != null)
            {
                try
                {
                    _serviceLevels = _ccwApplyServices.ServiceDetailsResult;
                    List<string> getserviceLevels = _serviceLevels.GetPrograms(null).ToList<string>();
                    listofdata.AddRange(getserviceLevels);
                }
                catch (Exception ex)
                {
                    // Any failure is logged, and the list keeps the placeholder and whatever was
                    // added before the error.
                    ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                }
            }
            return listofdata;
        }
        public List<string> GetAdvancedHWOptionsList()
        {
            List<string> listofdata = new List<string>();
            listofdata.Add("<USE DEFAULTS>");
            if (ValidCiscoCCWServicesConnection)
            {
                // Hardware options depend on the chosen program.
                if (!String.IsNullOrEmpty(ServicesProgram) && _serviceLevels != null)
                {
                    try
                    {
                        List<string> advanceHWitems = _serviceLevels.GetAdHardwareReplacement(ServicesProgram).ToList<string>();
                        listofdata.AddRange(advanceHWitems);
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                    }
                }
            }
            return listofdata;
        }
        public List<string> GetOnsiteFieldEngineerOptionsList()
        {
            List<string> listofdata = new List<string>();
            listofdata.Add("<USE DEFAULTS>");
            if (ValidCiscoCCWServicesConnection)
            {
                // Onsite engineer options depend on both program and hardware choices.
                if (!String.IsNullOrEmpty(ServicesProgram) && !String.IsNullOrEmpty(AdvancedHW) && _serviceLevels != null)
                {
                    try
                    {
                        List<string> onsiteFieldEngineers = _serviceLevels.GetOnsiteFieldEngineer(ServicesProgram, AdvancedHW).ToList<string>();
                        listofdata.AddRange(onsiteFieldEngineers);
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                    }
                }
            }
            return listofdata;
        }
        public List<string> GetSoftwareAppUpgradeOptionsList()
        {
            List<string> listofdata = new List<string>();
            listofdata.Add("<USE DEFAULTS>");
            if (ValidCiscoCCWServicesConnection)
            {
                // Software upgrade options need all three earlier choices filled in.
                if (!String.IsNullOrEmpty(ServicesProgram) && !String.IsNullOrEmpty(AdvancedHW) && !String.IsNullOrEmpty(OnsiteFieldEngineer) && _serviceLevels != null)
                {
                    try
                    {
                        List<string> softwareUpgrades = _serviceLevels.GetSoftwareUpgrade(ServicesProgram, AdvancedHW, OnsiteFieldEngineer).ToList<string>();
                        listofdata.AddRange(softwareUpgrades);
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                    }
                }
            }
            return listofdata;
        }

        /// <summary>
        /// Turning the override on requires the web service. If it fails and saved data exists, the
        /// user is asked whether to continue: No keeps the override off, and Yes turns it on using
        /// the saved data only. If there is no saved data, an error is shown and the override stays
        /// off. Turning the override off never contacts the service and leaves the connection flag
        /// as it was.
        /// </summary>
        public void SetOverrideCCW(bool value)
        {

            if (value == true)
            {
                ValidCiscoCCWServicesConnection = InitCCWCiscoWebService();
                if (!ValidCiscoCCWServicesConnection)
                {
                    if (IsHasSavedData())
                    {
                        var result = System.Windows.Forms.MessageBox.Show(consts.MSG_WARNING_CCW_SERVICES_INIT_SERVICES_WITH_SAVED_DATA, "Solbetia DesignXpert", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.No)
                        {
                            OverrideCCW = false;
                            return;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(consts.MSG_ERROR_CCW_SERVICES_INIT_SERVICES, "Solbetia DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        OverrideCCW = false;
                        return;
                    }
                }
            }
            OverrideCCW = value;
        }

        /// <summary>
        /// Loads the saved services values when overriding, and the defaults otherwise.
        /// </summary>
        public void ReloadCCWData()
        {
            if (OverrideCCW)
            {
                InitCCWSavedData();
            }
            else
            {
                SetDefaultCCWData();
            }
        }

        /// <summary>
        /// Reverse lookup by value. If several names share one code, the first in dictionary
        /// enumeration order wins; no match returns an empty string.
        /// </summary>
        private string GetCCWCountryName(string countryCode)
        {
            var countryNames = from country in m_installCountryMap
                               where country.Value == countryCode
                               select country.Key;
            if (countryNames.Count() > 0)
            {
                return countryNames.FirstOrDefault();
            }
            return string.Empty;
        }

        /// <summary>
        /// Exact key lookup; a name not in the map returns an empty string.
        /// </summary>
        private string GetCCWCountryCode(string countryName)
        {
            if (m_installCountryMap.ContainsKey(countryName))
            {
                return m_installCountryMap[countryName];
            }
            return String.Empty;
        }

        /// <summary>
        /// Passed by reference so GetCCWCountryMap can fill the new dictionary or replace it.
        /// </summary>
        private void InitCountryMap()
        {
            m_installCountryMap = new Dictionary<string, string>();
            DxAPI.Application.GetCCWCountryMap(ref m_installCountryMap);
        }

        private void InitCCWSavedData() //Load
        {
            if (_ccwServicesXmlHelper == null)
                return;
            SoftwareApplicationUpgrade = _ccwServicesXmlHelper.SoftwareUpdate;
            OnsiteFieldEngineer = _ccwServicesXmlHelper.OnsiteFieldEngineer;
            AdvancedHW = _ccwServicesXmlHelper.AdvHardwareReplacement;
            ServicesProgram = _ccwServicesXmlHelper.ServiceProgramDescription;
            // A saved duration of null or 0 becomes consts.MinimumDuration, while a value such as
            // 24 is kept as 24.
            Duration = (_ccwServicesXmlHelper.DurationInMonth == null || _ccwServicesXmlHelper.DurationInMonth == 0) ? consts.MinimumDuration : _ccwServicesXmlHelper.DurationInMonth.Value;
        }

        /// <summary>
        /// Builds a new invoker and initialises it. On failure it logs the communication error's
        /// message when one exists, otherwise the plain error text.
        /// </summary>
        private bool InitCCWCiscoWebService()
        {
            _ccwApplyServices = new ApplyServicesInvoker(null);
            string sErrMessage = string.Empty;
            CommunicationError commErr = null;
            ValidCiscoCCWServicesConnection = _ccwApplyServices.Init(ref sErrMessage, ref commErr);
            if (!ValidCiscoCCWServicesConnection) //Failed
            {
                string errMessage = commErr == null ? sErrMessage : commErr.ErrMsg;
                ElterixLogger.Instance.DefaultLogger.WriteError("NNetUI->Initialize_CCWServicesCiscoWebService: " + errMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the duration counts only when it is non-null and
        /// non-zero. Any non-empty services string also counts as saved data.
        /// </summary>
        private bool IsHasSavedData()
        {
            return _ccwServicesXmlHelper.DurationInMonth != null && _ccwServicesXmlHelper.DurationInMonth != 0 ||
                !string.IsNullOrEmpty(_ccwServicesXmlHelper.OnsiteFieldEngineer) ||
                !string.IsNullOrEmpty(_ccwServicesXmlHelper.AdvHardwareReplacement) ||
                !string.IsNullOrEmpty(_ccwServicesXmlHelper.ServiceProgramDescription) ||
                !string.IsNullOrEmpty(_ccwServicesXmlHelper.SoftwareUpdate);
        }

        private void SetDefaultCCWData()
        {
            this.SoftwareApplicationUpgrade = null;
            this.OnsiteFieldEngineer = null;
            this.AdvancedHW = null;
            this.ServicesProgram = null;
            // With no override, services fields are cleared and the duration is set to 12 months.
            this.Duration = 12;
        }

        /// <summary>
        /// Compares the entered user name, password and timeout with the currently registered ones.
        /// Any difference returns true.
        /// </summary>
        private bool IsDataChanged() //Workaround for changing PriceList when account changed
        {
            string sHostName = string.Empty;
            string sHostURL = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            int timeout = 120;
            bool bAskForLogInOnStartup = true;


            DxAPI.UploadServices.GetRegisterParameters(ref sHostName, ref sHostURL,
               ref userName, ref password, ref timeout, ref bAskForLogInOnStartup);

            if (!userName.Equals(UserName) || !password.Equals(Password) || timeout != LoginTimeOut)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// First tries to log on with the entered account. On failure, Apply only warns, while Save
        /// asks whether to re-verify and returns false on Yes. Otherwise the logon is reset to
        /// empty, the entered account is still registered, the services are rechecked, and the
        /// method returns true. On success, a changed non-empty account triggers price list
        /// handling. Any message from the logon call is then shown, and the account is registered.
        /// </summary>
        private bool ProceedUpdateData(bool bApplyClicked)  //Save Logic
        {
            string sErrMessage = string.Empty;
            if (bApplyClicked)
            {
                // The profile cleanup happens only for Apply and runs before the new logon
                // attempt.
                CCWMediator.ProfileService.Cleanup();
            }
            if (!DxAPI.UploadServices.SetExternalLogonInfo(this.UserName, this.Password, this.LoginTimeOut, ref sErrMessage))
            {
                sErrMessage = string.Format("Cisco.com login authentication failed.\nIf you do not have a valid account with Cisco.com, please leave the username and password empty.");

                if(bApplyClicked)
                {
                    System.Windows.Forms.MessageBox.Show(sErrMessage, 
                        string.Format("Cisco.com Login Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    sErrMessage += "\nDo you wish to verify the username and password?";

                    if (System.Windows.Forms.MessageBox.Show(sErrMessage,
                        string.Format("Cisco.com Login Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        return false;
                    }
                }
                // Return to initial value.
                DxAPI.UploadServices.SetExternalLogonInfo(string.Empty, string.Empty, LoginTimeOut, ref sErrMessage);

                bool bResult = DxAPI.UploadServices.SetRegisterParameters(this.UserName, this.Password, this.LoginTimeOut, true, m_bUseCCOErrorCorrection);

                // Calling SetOverrideCCW with the current value re-tests the web service when the
                // override is on, which may show its dialogs again.
                this.SetOverrideCCW(this.OverrideCCW);
                ReloadCCWData();
                return true;
            }

            // This check must run before the SetRegisterParameters call at the end. Once that call
            // runs, the registered values would match the entered ones.
            if (IsDataChanged() && !UserName.Equals(string.Empty)) //Workaround for changing PriceList when account changed
            {
                // With a user name but no password, the user is warned and the price list is reset
                // to none.
                if (Password.Equals(string.Empty))
                {
                    string sCaption = "Cisco.com Login Information";
                    if (System.Windows.Forms.MessageBox.Show("No Cisco.com username was specified.\nThe price field for Cisco products will read “N/A”,\nAnd you will not be able to upload a ConfigSet.\nYou may set your Cisco.com login information at any time\nby going to Application menu->Options->Vendor Specific tab.",
                         sCaption, MessageBoxButtons.OK, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        DxAPI.UploadServices.ForceNonePLResetAfterLogin();
                        DxAPI.UploadServices.SelectPriceList(true);
                    }
                }
                else
                {
                    DxAPI.UploadServices.SetRegisterParameters(this.UserName, this.Password, this.LoginTimeOut, true, m_bUseCCOErrorCorrection);
                    if (System.Windows.Forms.MessageBox.Show("Authentication was completed successfully.\nDo you want to select a price list now?\nNote - If no price list is selected, the corresponding price field within all reports will read “N/A”.\nYou may select a price list at any time by going to Pricing->Choose Price List.",
                        "Cisco.com Login Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Yes opens price list selection and starts the price watcher; No forces a
                        // reset to no price list.
                        DxAPI.UploadServices.SelectPriceList(false);
                        DxAPI.Application.InitPriceWatcher();
                    }
                    else
                    {
                        DxAPI.UploadServices.ForceNonePLResetAfterLogin();
                        DxAPI.UploadServices.SelectPriceList(true);
                    }
                }
                this.SetOverrideCCW(this.OverrideCCW);
                ReloadCCWData();
            }
            // The successful logon call can still return text in sErrMessage, which is shown here
            // as a plain notice.
            if (!sErrMessage.Equals(string.Empty))
            {
                System.Windows.Forms.MessageBox.Show(sErrMessage, "Cisco.com Login Information", MessageBoxButtons.OK);
                
            }
            // Every successful logon path ends by registering the entered account.
            DxAPI.UploadServices.SetRegisterParameters(this.UserName, this.Password, this.LoginTimeOut, true, m_bUseCCOErrorCorrection);
            return true;
        }
        #endregion Methods
    }
}
