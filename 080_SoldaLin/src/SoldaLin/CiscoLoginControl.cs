/*
 * Backs a WinForms preferences tab for Cisco settings: the Cisco.com login and timeout, project
 * advisor flags, the default upload mode, the default install country, the messages level and the
 * CCW service defaults. The constructor reads the advisor flags and the default mode, and Load
 * fills the credential fields, the country list, the services section and the messages level. The
 * four service combo boxes form a cascade: choosing a service program refills the replacement
 * list, which refills the field engineer list, which refills the software upgrade list, all from a
 * service-details result fetched through the web service invoker. OkBnClicked asks before a mode
 * change, then saves the services, login, advisors, country, messages level and auto attach. Apply
 * only runs the login step. Shared fields carry the mode, the connection flag and the
 * saved-services helper between these steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Solbetia.CCWDataManager;
using DxAPI;
using ZenraFen;
using BeldeTia.Contract;


namespace SoldaLin
{
    public partial class CiscoLoginControl : VendorSpecificControl
    {
        private static readonly string DESIGN_XPERT_CAPTION = "Solbetia DesignXpert";
        /// <summary>
        /// Shown when the web service fails and there is no saved services data to fall back on.
        /// </summary>
        private static readonly string MSG_ERROR_CCW_SERVICES_INIT_SERVICES = "Service defaults cannot be retrieved. Make sure that you have the correct credentials and access to Cisco.com.";
        /// <summary>
        /// Yes/No question used when the web service fails but saved services data exists; Yes
        /// loads the saved values into the combo boxes.
        /// </summary>
        private static readonly string MSG_WARNING_CCW_SERVICES_INIT_SERVICES_WITH_SAVED_DATA = "Failed to connect to Cisco web service, do you wish to save you previous services settings?";
        /// <summary>
        /// Confirmation shown when the user ticks the override check box; any answer other than OK
        /// unticks it again.
        /// </summary>
        private static readonly string MSG_WARNING_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS = "You are changing the default Cisco CCW services for the DesignXpert application.";
        private static readonly string TOOLTIP_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS = "Selecting this check box will set the selected services to be the default for all projects opened in DesignXpert.";
        
        /// <summary>
        /// Key under which the selected country's code is read from and written to the CCW data
        /// manager.
        /// </summary>
        private const string CCW_DATA_MANAGER_COUNTRY_CODE = "CountryCode";
        /// <summary>
        /// Placeholder put first in every service combo box and selected when nothing else is. When
        /// selected at save time, this literal text is what gets stored.
        /// </summary>
        private const string CCW_DEFAULT_SELECTED_ITEM = "<USE DEFAULTS>";
        /// <summary>
        /// Starting value for the timeout passed by reference to GetRegisterParameters in Load.
        /// </summary>
        private const int defaultTimeout = 120;
        /// <summary>
        /// Maps country name (key) to country code (value). The sorted names feed the country combo
        /// box, and the code is what gets saved.
        /// </summary>
        private Dictionary<string, string> m_installCountryMap;

        //  Set in the constructor based on the default upload configuration method.
        //  It is a valid setting if it has any value.
        private UploadMethodType? _uploadType = null;

        /// <summary>
        /// Set false when the web service Init fails; every Populate method checks it and does
        /// nothing while it is false.
        /// </summary>
        private bool _validCiscoCCWServicesConnection;
        /// <summary>
        /// Holder of the saved CCW service defaults. It stays null until Initialize_CCWServices or
        /// the web service fallback loads it.
        /// </summary>
        private CCWDefaultServicesXML _ccwServicesXmlHelper = null;
        /// <summary>
        /// Rebuilt on each re-authentication; its ServiceDetailsResult is what the combo cascade
        /// reads.
        /// </summary>
        private CCWDXHelper.ApplyServicesInvoker _ccwApplyServices;
        /// <summary>
        /// Cached service-details result. The replacement, field engineer and upgrade lists query
        /// it with the current combo texts, and it stays null until the service program list is
        /// first filled.
        /// </summary>
        private BeldeTia.Contract.GetServiceDetailsResult _serviceLevels;

        #region UI
        /// <summary>
        /// Track whether each field holds text, so that after an edit Apply is enabled only when
        /// both user name and password are filled.
        /// </summary>
        bool bUsername = false;
        bool bPassword = false;
       #endregion

        /// <summary>
        /// Set true only in OkBnClicked, after the user accepts a change of the default
        /// configuration mode.
        /// </summary>
        public bool CloseDXApplication { get; set; }

        /// <summary>
        /// These two receive values from GetRegisterParameters in Load.
        /// </summary>
        private string m_Url = String.Empty;
        private string m_WebServiceUrl = String.Empty;
        /// <summary>
        /// Passed back unchanged to every SetRegisterParameters call, after Load has refreshed it
        /// from the stored parameters.
        /// </summary>
        private bool m_bUseCCOErrorCorrection = true;
        /// <summary>
        /// Cleared while code changes the override check box, so the confirmation dialog appears
        /// only for user clicks.
        /// </summary>
        private bool _displayCheckBoxMessage = true;

        public CiscoLoginControl()
        {
            // Must run first, since every line below touches controls it creates.
            InitializeComponent();

            CloseDXApplication = false;

            // The three advisor flags are read here and written back in OkBnClicked.
            checkBoxELEarning.Checked = ProjectAdvisorsHolder.GetELearnAdvisor();
            checkBoxEDelivery.Checked = ProjectAdvisorsHolder.GetEDeleviryAdvisor();
            checkBoxLMS.Checked = ProjectAdvisorsHolder.GetLMSAdvisor();
            
            // Stays None only if GetDefaultUploadConfigurationMethod returns None.
            UploadMethodType defaultOperatingMode = UploadMethodType.None;


            // In CCW-only configurations the mode choice is hidden and CCW is assumed.
            if (ProjectAdvisorsHolder.IsCCWUploadConfigurationMethodOnly())
            {
                // With only one mode allowed, the mode radio buttons and their label are hidden.
                CCWUploadRadioButton.Visible = false;
                LegacyUploadRadioButton.Visible = false;
                FailsafeUploadRadioButton.Visible = false;
                label5.Visible = false;

                defaultOperatingMode = UploadMethodType.CCW;
            }
            else
            {
                defaultOperatingMode = ProjectAdvisorsHolder.GetDefaultUploadConfigurationMethod();
            }

            // A None mode checks no radio button and leaves _uploadType null, which turns off
            // the services section.
            switch (defaultOperatingMode)
            {
                // Checking the CCW radio button also fires CCWUploadRadioButton_CheckedChanged,
                // which enables the same controls plus the override box; the lines below enable
                // three of them again.
                case UploadMethodType.CCW:

                    CCWUploadRadioButton.Checked = true;
                    checkBoxAllowCiscoAutoAttach.Enabled = true;
                    labelMessageLevel.Enabled = true;
                    comboBoxMessagesLevel.Enabled = true;
                    _uploadType = UploadMethodType.CCW;
                    break;

                case UploadMethodType.Legacy:

                    // Fires LegacyUploadRadioButton_CheckedChanged, which disables the override
                    // box, auto attach and messages level controls.
                    LegacyUploadRadioButton.Checked = true;
                    _uploadType = UploadMethodType.Legacy;
                    break;

                case UploadMethodType.Failsafe:

                    // The Failsafe button has no CheckedChanged handler, so the CCW-related
                    // controls keep their designer state, which is disabled.
                    FailsafeUploadRadioButton.Checked = true;
                    _uploadType = UploadMethodType.Failsafe;
                    break;
            }
        }

        /// <summary>
        /// Runs once the control loads. It fills the login fields from the stored registration
        /// parameters, then builds the country, services and messages-level sections in that order.
        /// </summary>
        private void CiscoLoginControl_Load(object sender, EventArgs e)
        {
            string username = string.Empty;
            string password = string.Empty;
            int timeout = defaultTimeout;
            
            // Fills the URLs, user name, password, timeout and error-correction flag by reference;
            // the local defaults apply only to values the call leaves unchanged.
            UploadServices.GetRegisterParameters(ref m_Url, ref m_WebServiceUrl, ref username, ref password, ref timeout, ref m_bUseCCOErrorCorrection);
            
            // Setting these texts fires the TextChanged handlers, which set bUsername and
            // bPassword.
            textBoxUsername.Text = username;
            textBoxPassword.Text = password;
            // NumericUpDown rejects values outside 1..99999 set in the designer, so the stored
            // timeout must fall in that range.
            numericUpDownTimeOut.Value = timeout;

            // Overrides what the TextChanged handlers just set: right after load only a non-empty
            // user name is needed for Apply, while any later edit needs both fields filled.
            buttonApply.Enabled = (!(textBoxUsername.Text.Equals(String.Empty)));

			//if CCWCORE is not enabled in any way - disable the CCW choice.
            if (!DxAPI.Application.IsCCWCOREEnabled())
            {
                CCWUploadRadioButton.Enabled = false;
            }
            else
            {
                CCWUploadRadioButton.Enabled = true;
            }

            // Reflects the stored auto attach setting; OkBnClicked writes it back.
            checkBoxAllowCiscoAutoAttach.Checked = DxAPI.Application.AllowCCWAutoAttachServices;

            Initialize_InstallCountryComboBox();
            Initialize_CCWServices();
            Initialize_MessagesLevelComboBox();
        }

        /// <summary>
        //  Initilize the Message Type combobox 
        /// </summary>
        private void Initialize_MessagesLevelComboBox()
        {
            // Item order matches the stored levels 0, 1 and 2 that OkBnClicked writes for these
            // names.
            comboBoxMessagesLevel.Items.Add("Error");
            comboBoxMessagesLevel.Items.Add("Warning");
            comboBoxMessagesLevel.Items.Add("Info");

            // Any stored value other than 0 or 2, for example 1 or 5, ends up showing Warning.
            if (DxAPI.Application.MessagesLevel == 0)
            {
                comboBoxMessagesLevel.SelectedItem = "Error";
            }
            else if (DxAPI.Application.MessagesLevel == 2)
            {
                comboBoxMessagesLevel.SelectedItem = "Info";
            }
            else
            {
                comboBoxMessagesLevel.SelectedItem = "Warning";
            }
        }

        /// <summary>
        ///	Initilize the Country Install combobox 
        /// </summary>
        private void Initialize_InstallCountryComboBox()
        {
            // first step, populate the combobox with all the country name
            m_installCountryMap = new Dictionary<string, string>();
            // The map is filled by reference; its keys are country names and its values country
            // codes.
            DxAPI.Application.GetCCWCountryMap(ref m_installCountryMap);
           
            //Sort the countries in alphabetical order and set as the combobox datasource
            var countries = new string[m_installCountryMap.Keys.Count];
            // Names are copied out and sorted in the default culture-aware string order before
            // binding, for example "Austria" before "Brazil".
            m_installCountryMap.Keys.CopyTo(countries, 0);
            Array.Sort(countries);
            // Binding a non-empty array selects its first entry, so the first sorted name is shown
            // unless a saved country replaces it below.
            comboBoxInstallCountry.DataSource = countries;

            // second step, check if there is any default country need to be selected from CCWDataManager
            var installCountrySelectedIndex = string.Empty;
            var dataManager = CCWXmlManager.GetInstance();
            if (dataManager.IsCCWDataKeyExist(CCW_DATA_MANAGER_COUNTRY_CODE))
            {
                // The stored value is a country code; GetCCWCountryName turns it back into a
                // display name, or into an empty string when no name has that code.
                var countryCode = dataManager.GetCCWDataValue(CCW_DATA_MANAGER_COUNTRY_CODE);
                installCountrySelectedIndex = GetCCWCountryName(countryCode);
            }

            // third step, set selection if there is any selected index need to be set
            if (!string.IsNullOrEmpty(installCountrySelectedIndex) && comboBoxInstallCountry.Items.Contains(installCountrySelectedIndex))
            {
                // A saved code with no matching name leaves the first sorted country selected.
                comboBoxInstallCountry.SelectedItem = installCountrySelectedIndex;
            }
        }

        /// <summary>
        /// The value is the country code and the country name is the key, so we matching the value with the country code
        /// and the return the country name, if nothing match with the country code, just return empty
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        private string GetCCWCountryName(string countryCode)
        {
            // Scans every entry for a matching code. If several names share a code, the first one
            // in dictionary enumeration order is returned.
            var countryCollection = m_installCountryMap.Where(country => country.Value == countryCode).Select(country => country.Key);
            if (countryCollection.Count() > 0)
            {
                return countryCollection.FirstOrDefault();
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the ccw country code from m_installCountryMap with the countryName
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        private string GetCCWCountryCode(string countryName)
        {
            // Exact key lookup, so the name must match a map key as listed; an unknown name yields
            // an empty code, which OkBnClicked then does not save.
            if (m_installCountryMap.ContainsKey(countryName))
            {
                return m_installCountryMap[countryName];
            }

            return string.Empty;
        }
        

        /// <summary>
        /// Shows a wait cursor while the login is checked with bApplyClicked set, then hands the
        /// current user name and password to EventApply, whatever ProceedUpdateData returned.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool result = ProceedUpdateData(true);
            Cursor.Current = Cursors.Default;
            EventApply(textBoxUsername.Text, textBoxPassword.Text);
        }

        /// <summary>
        /// Checks and stores the login. bApplyClicked is true from Apply and false from OK. It
        /// returns false only on the OK path, when the login fails and the user chooses to go back
        /// and check it; OkBnClicked then returns false.
        /// </summary>
        private bool ProceedUpdateData(bool bApplyClicked)
        {
            string strDetails = String.Empty;

            if (bApplyClicked)
            {
                // On Apply the profile service is cleaned up before the new logon is tried.
                CCWMediator.ProfileService.Cleanup();
            }
        
            // first, check correct user name + password
            if (!DxAPI.UploadServices.SetExternalLogonInfo(textBoxUsername.Text, textBoxPassword.Text, (int)numericUpDownTimeOut.Value, ref strDetails))
            {
                // On failure the details are replaced by the resource's login-failed message.
                strDetails = string.Format(Resource.IDS_CCO_LOGIN_FAILED_MSG);
                if (bApplyClicked) 
                // we are not just checking for results, so bad data are not allowed to exit
                {
                    System.Windows.Forms.MessageBox.Show(strDetails, string.Format(Resource.IDS_CCO_LOGIN_DLG_CAPTION), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else // if cancel or ok clicked, it is possible to give up the correct user name + password and use the incorrect
                {
                    // On the OK path the user may answer Yes to go back to the fields, which
                    // returns false; No continues with the failed credentials.
                    strDetails += "\nDo you wish to verify the username and password?";
                    if (System.Windows.Forms.MessageBox.Show(strDetails, string.Format(Resource.IDS_CCO_LOGIN_DLG_CAPTION), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        return false;
                    }
                }

                // erase the proven so far incorrect user name + password
                UploadServices.SetExternalLogonInfo(string.Empty, string.Empty, (int)numericUpDownTimeOut.Value, ref strDetails);

                // The typed credentials are still stored as the registration parameters before the
                // services are re-authenticated, and the method reports success.
                UploadServices.SetRegisterParameters(textBoxUsername.Text, textBoxPassword.Text, (int)numericUpDownTimeOut.Value, true, m_bUseCCOErrorCorrection);
                ReAuthenticateCCWServices();
                return true;
            }
            
            // Runs only when the typed name, password or timeout differ from the stored ones and a
            // user name is present.
            if (this.IsDataChanged() && !textBoxUsername.Text.Equals(String.Empty))
            {
                // save the new login information
                if (textBoxPassword.Text.Equals(String.Empty))
                {
                    // An empty password stores nothing here; OK on this box resets the price list
                    // to none.
                    if (System.Windows.Forms.MessageBox.Show(Resource.IDS_STRING_CISCO_LOG_CANCEL, Resource.IDS_CCO_LOGIN_DLG_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                    {
                        UploadServices.ForceNonePLResetAfterLogin();
                        UploadServices.SelectPriceList(true);
                    }
                }
                else
                {
                    // The new credentials are stored first, then Yes selects a price list and No
                    // resets it to none.
                    UploadServices.SetRegisterParameters(textBoxUsername.Text, textBoxPassword.Text, (int)numericUpDownTimeOut.Value, true, m_bUseCCOErrorCorrection);

                    if (System.Windows.Forms.MessageBox.Show(Resource.IDS_STRING_AUTHENT, Resource.IDS_CCO_LOGIN_DLG_CAPTION, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        DxAPI.UploadServices.SelectPriceList(false);
                    }
                    else
                    {
                        UploadServices.ForceNonePLResetAfterLogin();
                        UploadServices.SelectPriceList(true);
                    }
                }

                // Refreshes the CCW service lists with the new login.
                ReAuthenticateCCWServices();
            }

            // Non-empty details returned by a successful logon are shown to the user.
            if (!strDetails.Equals(String.Empty))
            {
                System.Windows.Forms.MessageBox.Show(strDetails, Resource.IDS_CCO_LOGIN_DLG_CAPTION, System.Windows.Forms.MessageBoxButtons.OK);
            }
            // Stores the registration parameters on every successful path, even when nothing
            // changed.
            UploadServices.SetRegisterParameters(textBoxUsername.Text, textBoxPassword.Text, (int)numericUpDownTimeOut.Value, true, m_bUseCCOErrorCorrection);
            
            return true;
        }

        /// <summary>
        /// Returns true when the stored user name, password or timeout differs from the fields. For
        /// example, stored timeout 120 against 60 in the box gives true. The error-correction flag
        /// is read but not compared.
        /// </summary>
        private bool IsDataChanged()
        {
            string Url = string.Empty;
            string WebServiceUrl = string.Empty;
            string nameOld = string.Empty;
            string passwordOld = string.Empty;
            int nTimeOutOld = 1;
            bool bCheckErrorCorrReservationOld = false;
            //Initial Value
            UploadServices.GetRegisterParameters(ref Url, 
                                                        ref WebServiceUrl, 
                                                        ref nameOld, 
                                                        ref passwordOld, 
                                                        ref nTimeOutOld,
                                                        ref bCheckErrorCorrReservationOld);
            //Check if Value changed
            if (   !nameOld.Equals(textBoxUsername.Text)
                || !passwordOld.Equals(textBoxPassword.Text)
                || nTimeOutOld != (int)numericUpDownTimeOut.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Applies the whole tab when OK is pressed. A declined mode change returns false before
        /// anything is saved. A failed login makes the result false, but the advisor, country,
        /// messages level and auto attach settings are still saved after it.
        /// </summary>
        public override bool OkBnClicked()
        {
            var result = true;

            // Confirming a mode change only sets CloseDXApplication; the message warns that open
            // projects close and the application restarts.
            if (IsOperatingModeSelectionChange())
            {
                if (System.Windows.Forms.MessageBox.Show("Please note that you are changing the default Cisco configuration mode of operation.\nChanging the default mode will cause all open projects to close and restart DesignXpert.\n\nDo you want to continue?", "Solbetia DesignXpert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return false;

                CloseDXApplication = true;
            }
            
            Cursor.Current = Cursors.WaitCursor;
            
            // Services are saved before the login step, which may re-authenticate and refill the
            // service lists.
            SaveCCWServicesToXML();
            if (!ProceedUpdateData(false))
                result = false;

            ProjectAdvisorsHolder.SetELearnAdvisor(checkBoxELEarning.Checked);
            ProjectAdvisorsHolder.SetEDeleviryAdvisor(checkBoxEDelivery.Checked);
            ProjectAdvisorsHolder.SetLMSAdvisor(checkBoxLMS.Checked);

            // Country Install
            var countryCode = string.Empty;
            if (comboBoxInstallCountry.SelectedItem != null)
            {
                // The selected display name is turned back into its code through the country map.
                countryCode = GetCCWCountryCode(comboBoxInstallCountry.SelectedItem.ToString());
            }
            
            // since we are going to save the country code to ccw data manager, so if there is no country selected or any other issue 
            // to make empty country code, we should not call it
            if (!string.IsNullOrEmpty(countryCode))
            {
                CCWXmlManager.GetInstance().SetCCWData(CCW_DATA_MANAGER_COUNTRY_CODE, countryCode);
            }

            //Messages Level Type
            if (comboBoxMessagesLevel.SelectedItem == "Error")
            {
                DxAPI.Application.MessagesLevel = 0;
            }
            else if (comboBoxMessagesLevel.SelectedItem == "Warning")
            {
                DxAPI.Application.MessagesLevel = 1;
            }
            else if (comboBoxMessagesLevel.SelectedItem == "Info")
            {
                DxAPI.Application.MessagesLevel = 2;
            }

            DxAPI.Application.AllowCCWAutoAttachServices = checkBoxAllowCiscoAutoAttach.Checked;

            Cursor.Current = Cursors.Default;

            return result;
        }

        /// <summary>
        /// Returns true when the checked mode radio button differs from the stored default. A usage
        /// event with the stored mode name is logged on every call.
        /// </summary>
        public bool IsOperatingModeSelectionChange()
        {
            var previousDefaultOperatingMode = UploadMethodType.None;
            var usageTrackerModeType = "CCW";

            switch (ProjectAdvisorsHolder.GetDefaultUploadConfigurationMethod())
            {
                case UploadMethodType.CCW:
                    previousDefaultOperatingMode = UploadMethodType.CCW;
                    usageTrackerModeType = "CCW";
                    break;

                case UploadMethodType.Legacy:
                    previousDefaultOperatingMode = UploadMethodType.Legacy;
                    usageTrackerModeType = "Legacy";
                    break;

                case UploadMethodType.Failsafe:
                    previousDefaultOperatingMode = UploadMethodType.Failsafe;
                    usageTrackerModeType = "Fail safe";
                    break;
            }

            // Logs the stored mode ("CCW", "Legacy" or "Fail safe"); "CCW" is also logged when the
            // stored mode matches none of these cases.
            JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Operting mode", "Close Vendor Specific window", usageTrackerModeType);

            // If the previous mode is None, no check matches and the method reports a change.
            if (CCWUploadRadioButton.Checked && previousDefaultOperatingMode == UploadMethodType.CCW) return false;

            if (LegacyUploadRadioButton.Checked && previousDefaultOperatingMode == UploadMethodType.Legacy) return false;

            if (FailsafeUploadRadioButton.Checked && previousDefaultOperatingMode == UploadMethodType.Failsafe) return false;

            return true;
        }

        /// <summary>
        /// Returns false only when no one is logged in and the user presses Cancel in the warning
        /// box; otherwise it returns true.
        /// </summary>
        public override bool CancelBnClicked()
        {
            if (!DxAPI.UploadServices.IsLoggedIn())
            {
                string strCaption = string.Format(Resource.IDS_CCO_LOGIN_DLG_CAPTION);
                if (System.Windows.Forms.MessageBox.Show(string.Format(Resource.IDS_STRING_CISCO_LOG_CANCEL), strCaption, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #region UI
        private void textBoxUsername_TextChanged(object sender, EventArgs e)
        {
            // Each field's flag is refreshed on every keystroke and Apply is then recomputed from
            // both.
            bUsername = !(textBoxUsername.Text.Equals(string.Empty));
            enableApplyBtn();
        }
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            bPassword = !(textBoxPassword.Text.Equals(string.Empty));
            enableApplyBtn();
        }
        private void enableApplyBtn()
        {
            buttonApply.Enabled = bPassword && bUsername;
        }
        #endregion

        #region IPreferenceTab Members

        /// <summary>
        /// The tab counts as active exactly while the control is visible.
        /// </summary>
        public override bool Active
        {
            get
            {
                return this.Visible;
            }
        }

        public override void UpdateUI()
        {
            this.Refresh();
        }

        #endregion

        private void CiscoLoginControl_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Prepares the services section on load. It does nothing when no mode was chosen, clears
        /// and disables the service controls, then enables the override box for every mode but
        /// Legacy and restores its saved state.
        /// </summary>
        private void Initialize_CCWServices()
        {
            //  The configuration mode does not allow this operation.
            if (!_uploadType.HasValue) return;


            ResetComboCCWServicesItems();
            // The override check box is enabled for every mode except Legacy.
            checkBoxOvrCCWServicesDflt.Enabled = _uploadType != UploadMethodType.Legacy;

            if(checkBoxOvrCCWServicesDflt.Enabled )
            {
                // The saved services helper is loaded only when the override box is enabled.
                // SaveCCWServicesToXML uses it only for CCW, a mode for which it was loaded
                // here.
                _ccwServicesXmlHelper = CCWDefaultServicesXML.GetCCWDefaultServicesInstance();
                // Sets the box without the confirmation dialog. A saved true fires the change
                // handler, which enables the combo boxes and re-authenticates; a saved false
                // leaves the box unchanged, so no event fires.
                SetCheckBoxOvrCCWServicesDfltSelection(_ccwServicesXmlHelper.OverrideCCWServicesDefaults);
            }
        }

        /// <summary>
        /// The service program list must be filled first, because the saved selections below drive
        /// the rest of the cascade.
        /// </summary>
        private void Initialize_CCWServicesComboBoxesValues()
        {
            PopulateServicesProgramComboValues();
            LoadUserDefinedCCWServicesValues();
        }

        /// <summary>
        /// Builds a new invoker and initialises it. On failure it clears the connection flag, logs
        /// the error and runs the fallback with the saved data, returning false so the combo boxes
        /// are not filled from the service.
        /// </summary>
        private bool Initialize_CCWServicesCiscoWebService()
        {
            _validCiscoCCWServicesConnection = true;

            _ccwApplyServices = new CCWDXHelper.ApplyServicesInvoker(null);
            
            string strErrMsg = string.Empty;
            BeldeTia.CommunicationError commuErrObj = null;
            if (!_ccwApplyServices.Init(ref strErrMsg, ref commuErrObj))
            {
                _validCiscoCCWServicesConnection = false;

                // A communication error object, when returned, supplies the message in place of
                // the plain string.
                var connectionErrMsg = commuErrObj == null ? strErrMsg : commuErrObj.ErrMsg;

                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("SoldaLin->Initialize_CCWServicesCiscoWebService: " + connectionErrMsg);

                CCWApplyServicesWebService_Fallback(connectionErrMsg);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Restores saved choices top-down: each selection fires its SelectedValueChanged handler,
        /// which fills the next combo box before that one's saved value is applied.
        /// </summary>
        private void LoadUserDefinedCCWServicesValues()
        {
            CCWServicesComboBox_UserSelectedValues(comboBoxServiceProg);
            CCWServicesComboBox_UserSelectedValues(comboBoxReplcamentProg);
            CCWServicesComboBox_UserSelectedValues(comboBoxFieldEng);
            CCWServicesComboBox_UserSelectedValues(comboBoxSftAppUpg);

            if (null != _ccwServicesXmlHelper)
            {
                if (_ccwServicesXmlHelper.DurationInMonth.HasValue)
                {
                    // The saved duration must lie within the control's 12..60 range; with none
                    // saved, the minimum of 12 is used.
                    numericDuration.Value = _ccwServicesXmlHelper.DurationInMonth.Value;
                    return;
                }
            }

            numericDuration.Value = numericDuration.Minimum;
        }

        /// <summary>
        /// The flag is set around the assignment so the CheckedChanged handler skips its
        /// confirmation dialog.
        /// </summary>
        private void SetCheckBoxOvrCCWServicesDfltSelection(bool isChecked)
        {
            _displayCheckBoxMessage = false;
            checkBoxOvrCCWServicesDflt.Checked = isChecked;
            _displayCheckBoxMessage = true;
        }
        
        /// <summary>
        /// Handles any change of the override box. A user tick that is not confirmed reverts the
        /// box, and that revert runs this method again with false. Otherwise the lists are cleared,
        /// the service controls follow the box state, and a tick refetches the services.
        /// </summary>
        private void CCWServices_CheckBoxChange(bool isChecked)
        {
            if (_displayCheckBoxMessage && isChecked && MessageBox.Show(MSG_WARNING_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS, DESIGN_XPERT_CAPTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                SetCheckBoxOvrCCWServicesDfltSelection(false);
                return;
            }
            
            // Clearing comes before enabling, so a tick always starts from empty lists and a
            // duration of 12.
            ResetComboCCWServicesItems();

            comboBoxServiceProg.Enabled = isChecked;
            comboBoxReplcamentProg.Enabled = isChecked;
            comboBoxFieldEng.Enabled = isChecked;
            comboBoxSftAppUpg.Enabled = isChecked;
            numericDuration.Enabled = isChecked;

            // On failure, re-authentication goes through the fallback, which may untick the box
            // again.
            if (isChecked) ReAuthenticateCCWServices();
        }

        /// <summary>
        /// Disables all service controls, empties the four lists, resets the duration to its
        /// minimum of 12 and removes every tooltip.
        /// </summary>
        private void ResetComboCCWServicesItems()
        {
            comboBoxServiceProg.Enabled = comboBoxReplcamentProg.Enabled = comboBoxFieldEng.Enabled = comboBoxSftAppUpg.Enabled = numericDuration.Enabled = false;
            comboBoxServiceProg.Items.Clear();
            comboBoxReplcamentProg.Items.Clear();
            comboBoxFieldEng.Items.Clear();
            comboBoxSftAppUpg.Items.Clear();
            numericDuration.Value = 12;

            toolTipVendorSpecific.RemoveAll();
        }

        /// <summary>
        /// Fills the combo boxes only if the web service initialises.
        /// </summary>
        private void ReAuthenticateCCWServices()
        {
            if (Initialize_CCWServicesCiscoWebService())
            {
                Initialize_CCWServicesComboBoxesValues();
            }
        }
        
        /// <summary>
        /// Reloads the saved defaults. They are offered only when the override flag was saved as
        /// true and at least one service field or the duration holds a value; otherwise an error is
        /// shown and the override box is unticked.
        /// </summary>
        private void CCWApplyServicesWebService_Fallback(string errMsg)
        {
            _ccwServicesXmlHelper = CCWDefaultServicesXML.GetCCWDefaultServicesInstance();
            if(_ccwServicesXmlHelper.OverrideCCWServicesDefaults // Load default user setting 
               && (_ccwServicesXmlHelper.DurationInMonth != null
               || !string.IsNullOrEmpty(_ccwServicesXmlHelper.OnsiteFieldEngineer)
               || !string.IsNullOrEmpty(_ccwServicesXmlHelper.AdvHardwareReplacement)
               || !string.IsNullOrEmpty(_ccwServicesXmlHelper.ServiceProgramDescription)
               || !string.IsNullOrEmpty(_ccwServicesXmlHelper.SoftwareUpdate)))
            {
                CCWApplyServicesWebService_FallbackWithSavedData();
                return;
            } 
          
            //  We have nothing to fallback on.
            CCWApplyServicesWebService_ShowErrorMsg(MSG_ERROR_CCW_SERVICES_INIT_SERVICES);
        }

        /// <summary>
        /// Shows the error and unticks the override box without its confirmation dialog.
        /// </summary>
        private void CCWApplyServicesWebService_ShowErrorMsg(string errMsg)
        {
                MessageBox.Show(errMsg, DESIGN_XPERT_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetCheckBoxOvrCCWServicesDfltSelection(false);
        }

        /// <summary>
        /// Yes loads the saved values as the only entries; No unticks the override box.
        /// </summary>
        private void CCWApplyServicesWebService_FallbackWithSavedData()
        {
            if (MessageBox.Show(MSG_WARNING_CCW_SERVICES_INIT_SERVICES_WITH_SAVED_DATA, DESIGN_XPERT_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                LoadOnlyComboBoxSavedData();
            }
            else
            {
                SetCheckBoxOvrCCWServicesDfltSelection(false);
            }
        }

        /// <summary>
        /// Fills each combo box with just its saved string. The cascade handlers fire on these
        /// selections but do nothing, because the connection flag is false here, so the saved
        /// entries stay.
        /// </summary>
        private void LoadOnlyComboBoxSavedData()
        {
            // Reset disables everything first; the next line enables the controls again for
            // editing.
            ResetComboCCWServicesItems();

            comboBoxServiceProg.Enabled = comboBoxReplcamentProg.Enabled = comboBoxFieldEng.Enabled = comboBoxSftAppUpg.Enabled = numericDuration.Enabled = true;
            
            if (_ccwServicesXmlHelper.DurationInMonth != null)
            {
                numericDuration.Value = _ccwServicesXmlHelper.DurationInMonth.Value;
            }
            else
            {
                numericDuration.Value = numericDuration.Minimum;
            }

            if (!string.IsNullOrEmpty(_ccwServicesXmlHelper.SoftwareUpdate))
            {
                comboBoxSftAppUpg.Items.Add(_ccwServicesXmlHelper.SoftwareUpdate);
                comboBoxSftAppUpg.SelectedIndex = 0;
            }
            
            if (!string.IsNullOrEmpty(_ccwServicesXmlHelper.OnsiteFieldEngineer))
            {
                comboBoxFieldEng.Items.Add(_ccwServicesXmlHelper.OnsiteFieldEngineer);
                comboBoxFieldEng.SelectedIndex = 0;
            }
            
            if (!string.IsNullOrEmpty(_ccwServicesXmlHelper.AdvHardwareReplacement))
            {
                comboBoxReplcamentProg.Items.Add(_ccwServicesXmlHelper.AdvHardwareReplacement);
                comboBoxReplcamentProg.SelectedIndex = 0;
            }
            
            if (!string.IsNullOrEmpty(_ccwServicesXmlHelper.ServiceProgramDescription))
            {
                comboBoxServiceProg.Items.Add(_ccwServicesXmlHelper.ServiceProgramDescription);
                comboBoxServiceProg.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Empties the list and redraws the box, so no stale text stays visible.
        /// </summary>
        private void ClearAndRefreshCombo(ComboBox box)
        {
            box.Items.Clear();
            box.Refresh();
        }
        
        /// <summary>
        /// Fills the service program list from the invoker's result, with the placeholder first.
        /// Any exception is swallowed and leaves the list with whatever was added before it.
        /// </summary>
        private void PopulateServicesProgramComboValues()
        {
            if (_validCiscoCCWServicesConnection && _ccwApplyServices != null)
            {
                comboBoxServiceProg.Items.Clear();
                comboBoxReplcamentProg.Items.Clear();
                comboBoxFieldEng.Items.Clear();
                comboBoxSftAppUpg.Items.Clear();
                numericDuration.Value = numericDuration.Minimum;
                toolTipVendorSpecific.RemoveAll();

                try
                {
                    _serviceLevels = _ccwApplyServices.ServiceDetailsResult;
                    var servicesPrograms = _serviceLevels.GetPrograms().ToArray();
                    comboBoxServiceProg.Items.Add(CCW_DEFAULT_SELECTED_ITEM);
                    comboBoxServiceProg.Items.AddRange(servicesPrograms);

                    // Clearing left nothing selected, so the placeholder is chosen, and that
                    // selection fires the cascade into the replacement list.
                    if (comboBoxServiceProg.SelectedItem == null)
                    {
                        comboBoxServiceProg.SelectedItem = CCW_DEFAULT_SELECTED_ITEM;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        /// <summary>
        /// Clears the three lists below the service program. It then asks the cached result for
        /// replacements matching the program text, placeholder first, and selects the placeholder,
        /// which fires the next step.
        /// </summary>
        private void PopulateReplcamentProgComboValues()
        {
            if (_validCiscoCCWServicesConnection)
            {
                ClearAndRefreshCombo(comboBoxReplcamentProg);
                ClearAndRefreshCombo(comboBoxFieldEng);
                ClearAndRefreshCombo(comboBoxSftAppUpg);

                toolTipVendorSpecific.RemoveAll();

                // An empty program text or no cached result leaves the three lower lists empty.
                if (string.IsNullOrEmpty(comboBoxServiceProg.Text)) return;

                if (_serviceLevels == null) return;

                try
                {
                    // The displayed text is passed as it is, including the placeholder when that
                    // is selected.
                    var serviceArHwReplacements = _serviceLevels.GetAdHardwareReplacement(comboBoxServiceProg.Text).ToArray();
                    comboBoxReplcamentProg.Items.Add(CCW_DEFAULT_SELECTED_ITEM);
                    comboBoxReplcamentProg.Items.AddRange(serviceArHwReplacements);

                    if (comboBoxReplcamentProg.SelectedItem == null)
                    {
                        comboBoxReplcamentProg.SelectedItem = CCW_DEFAULT_SELECTED_ITEM;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        /// <summary>
        /// Same pattern one level down: keyed on program and replacement texts, it refills the
        /// field engineer list and clears the upgrade list.
        /// </summary>
        private void PopulateFieldEngComboValues()
        {
            if (_validCiscoCCWServicesConnection)
            {
                ClearAndRefreshCombo(comboBoxFieldEng);
                ClearAndRefreshCombo(comboBoxSftAppUpg);
                toolTipVendorSpecific.RemoveAll();

                if (string.IsNullOrEmpty(comboBoxServiceProg.Text) || string.IsNullOrEmpty(comboBoxReplcamentProg.Text)) return;

                if (_serviceLevels == null) return;

                try
                {
                    var onsiteFieldEngs = _serviceLevels.GetOnsiteFieldEngineer(comboBoxServiceProg.Text, comboBoxReplcamentProg.Text).ToArray();
                    comboBoxFieldEng.Items.Add(CCW_DEFAULT_SELECTED_ITEM);
                    comboBoxFieldEng.Items.AddRange(onsiteFieldEngs);

                    if (comboBoxFieldEng.SelectedItem == null)
                    {
                        comboBoxFieldEng.SelectedItem = CCW_DEFAULT_SELECTED_ITEM;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        /// <summary>
        /// Last level: the upgrade list is keyed on all three texts above it and fires no further
        /// population.
        /// </summary>
        private void PopulateSftAppUpgComboValues()
        {
            if (_validCiscoCCWServicesConnection)
            {
                ClearAndRefreshCombo(comboBoxSftAppUpg);
                toolTipVendorSpecific.RemoveAll();

                if (string.IsNullOrEmpty(comboBoxServiceProg.Text) || string.IsNullOrEmpty(comboBoxReplcamentProg.Text) || string.IsNullOrEmpty(comboBoxFieldEng.Text)) return;

                if (_serviceLevels == null) return;

                try
                {
                    var onsiteFieldEngs = _serviceLevels.GetSoftwareUpgrade(comboBoxServiceProg.Text, comboBoxReplcamentProg.Text, comboBoxFieldEng.Text);
                    comboBoxSftAppUpg.Items.Add(CCW_DEFAULT_SELECTED_ITEM);
                    comboBoxSftAppUpg.Items.AddRange(onsiteFieldEngs.ToArray());

                    if (comboBoxSftAppUpg.SelectedItem == null)
                    {
                        comboBoxSftAppUpg.SelectedItem = CCW_DEFAULT_SELECTED_ITEM;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        /// <summary>
        /// Picks the saved value for a combo box by its control name, or the placeholder when
        /// nothing is saved or the helper is null. A name not listed here leaves the box unchanged.
        /// </summary>
        private void CCWServicesComboBox_UserSelectedValues(ComboBox combobox )
        {
                switch(combobox.Name)
                {
                    case "comboBoxFieldEng":
                        {
                           combobox.SelectedItem = (_ccwServicesXmlHelper != null) && !String.IsNullOrEmpty(_ccwServicesXmlHelper.OnsiteFieldEngineer) 
                                                    ? _ccwServicesXmlHelper.OnsiteFieldEngineer 
                                                    : CCW_DEFAULT_SELECTED_ITEM;
                           break;
                        }
                    case "comboBoxReplcamentProg":
                        {
                            combobox.SelectedItem = (_ccwServicesXmlHelper != null) && !String.IsNullOrEmpty(_ccwServicesXmlHelper.AdvHardwareReplacement) 
                                                    ? _ccwServicesXmlHelper.AdvHardwareReplacement 
                                                    : CCW_DEFAULT_SELECTED_ITEM;
                            break;
                        }
                    case "comboBoxServiceProg":
                        {
                            combobox.SelectedItem = (_ccwServicesXmlHelper != null) && !String.IsNullOrEmpty(_ccwServicesXmlHelper.ServiceProgramDescription) 
                                                    ? _ccwServicesXmlHelper.ServiceProgramDescription 
                                                    : CCW_DEFAULT_SELECTED_ITEM;
                            break;
                        }
                    case "comboBoxSftAppUpg":
                        {
                            combobox.SelectedItem = (_ccwServicesXmlHelper != null) && !String.IsNullOrEmpty(_ccwServicesXmlHelper.SoftwareUpdate) 
                                                    ? _ccwServicesXmlHelper.SoftwareUpdate 
                                                    : CCW_DEFAULT_SELECTED_ITEM;
                            break;
                        }
                }
        }
         
        /// <summary>
        /// Only CCW persists the service choices. A blank selection is saved as an empty
        /// string, and the override flag and duration are always written.
        /// </summary>
        private void SaveCCWServicesToXML()
        {
            //  Set the values of the XML keys used by the configurator.
            if (_uploadType == UploadMethodType.CCW)
            {
                // Assumes the helper was loaded; Initialize_CCWServices loads it for CCW.
                _ccwServicesXmlHelper.OverrideCCWServicesDefaults = checkBoxOvrCCWServicesDflt.Checked;
                _ccwServicesXmlHelper.DurationInMonth = (int)numericDuration.Value;

                // An empty selection is stored as an empty string, and a selected placeholder is
                // stored as its text.
                _ccwServicesXmlHelper.OnsiteFieldEngineer = (comboBoxFieldEng.SelectedItem == null) ? string.Empty : comboBoxFieldEng.SelectedItem as string;
                _ccwServicesXmlHelper.AdvHardwareReplacement = (comboBoxReplcamentProg.SelectedItem == null) ? string.Empty : comboBoxReplcamentProg.SelectedItem as string;
                _ccwServicesXmlHelper.ServiceProgramDescription = (comboBoxServiceProg.SelectedItem == null) ? string.Empty : comboBoxServiceProg.SelectedItem as string;
                _ccwServicesXmlHelper.SoftwareUpdate = (comboBoxSftAppUpg.SelectedItem == null) ? string.Empty : comboBoxSftAppUpg.SelectedItem as string;

                // The updated helper is handed back through SetCCWDefaultServicesInstance.
                CCWDefaultServicesXML.SetCCWDefaultServicesInstance(_ccwServicesXmlHelper);
            }
        }
        
        /// <summary>
        /// Shows a combo box's current text as its tooltip; any control that is not a ComboBox
        /// returns without a tooltip.
        /// </summary>
        private void ShowControlToolTip(Control control)
        {
            var combo = control as ComboBox;
            if (combo == null) return;
            toolTipVendorSpecific.SetToolTip(combo, combo.Text);
        }

        private void checkBoxOvrCCWServicesDflt_CheckedChanged(object sender, EventArgs e)
        {
            // Every change of the box, from the user or from code, goes through
            // CCWServices_CheckBoxChange.
            CCWServices_CheckBoxChange(checkBoxOvrCCWServicesDflt.Checked);
        }

        /// <summary>
        /// These three handlers chain the cascade: each selection refills the list one level below.
        /// </summary>
        private void comboBoxServiceProg_SelectedValueChanged(object sender, EventArgs e)
        {
            PopulateReplcamentProgComboValues();
        }

        private void comboBoxReplcamentProg_SelectedValueChanged(object sender, EventArgs e)
        {
            PopulateFieldEngComboValues();
        }

        private void comboBoxFieldEng_SelectedValueChanged(object sender, EventArgs e)
        {
            PopulateSftAppUpgComboValues();
        }

        private void comboBoxServiceProg_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(comboBoxServiceProg);
        }

        private void comboBoxReplcamentProg_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(comboBoxReplcamentProg);
        }

        private void comboBoxFieldEng_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(comboBoxFieldEng);
        }

        private void comboBoxSftAppUpg_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(comboBoxSftAppUpg);
        }

        private void numericDuration_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(numericDuration);
        }

        private void checkBoxOvrCCWServicesDflt_MouseHover(object sender, EventArgs e)
        {
            // The override box gets a fixed explanatory tooltip instead of its text.
            toolTipVendorSpecific.SetToolTip(checkBoxOvrCCWServicesDflt, TOOLTIP_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS);
        }

        private void numericDuration_TextChanged(object sender, EventArgs e)
        {
            // An empty or blank entry snaps back to the minimum of 12, in both value and text.
            if (string.IsNullOrEmpty(numericDuration.Text.Trim()))
            {
                numericDuration.Value = numericDuration.Minimum;
                numericDuration.Text = numericDuration.Minimum.ToString();
            }
        }

        private void comboBoxMessagesLevel_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(comboBoxMessagesLevel);
        }

        private void checkBoxAllowCiscoAutoAttach_MouseHover(object sender, EventArgs e)
        {
            ShowControlToolTip(checkBoxAllowCiscoAutoAttach);
        }


        /// <summary>
        /// Radio buttons in one group fire this on both check and uncheck, so these four controls
        /// follow the CCW button's state.
        /// </summary>
        private void CCWUploadRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxAllowCiscoAutoAttach.Enabled = labelMessageLevel.Enabled = comboBoxMessagesLevel.Enabled = checkBoxOvrCCWServicesDflt.Enabled = CCWUploadRadioButton.Checked;
        }
        

        private void LegacyUploadRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Legacy disables the same four controls that CCW enables; leaving Legacy enables them
            // again.
            var disableControl = LegacyUploadRadioButton.Checked;

            checkBoxOvrCCWServicesDflt.Enabled = !disableControl;  
            comboBoxMessagesLevel.Enabled = !disableControl;
            labelMessageLevel.Enabled = !disableControl;
            checkBoxAllowCiscoAutoAttach.Enabled = !disableControl;
        }
    }
}
