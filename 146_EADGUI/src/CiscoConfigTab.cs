/*
 * Provides a settings tab that chooses whether and how device configuration files are downloaded
 * (Telnet/SSH or TFTP/SNMP), for which devices, and where they are saved, plus a few related
 * collection options. LoadConfiguration copies string-valued local parameters from the main form's
 * configuration into the controls, and SaveConfiguration writes them back under the same keys.
 * IsTabDataValid checks the choices against the SNMP and Telnet/SSH tabs. Event handlers keep
 * dependent controls enabled or visible. Once TabLoaded is true, they also add or remove
 * feature-tagged entries in the Telnet/SSH tab's CLI command list and mark it changed. The public
 * Is…Configured and Configure… methods work on the live controls when the tab is loaded, and on
 * the stored configuration otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EADGUI
{
    /// <summary>
    /// Settings tab page built on ADTabPageControl, using its MainForm, SettingsDlg and TabLoaded
    /// members to reach the stored configuration and the sibling tabs.
    /// </summary>
    public class CiscoConfigTab : ADTabPageControl
    {
        /// <summary>
        /// Keys of the local configuration parameters this tab reads and writes; flag values are
        /// written as the strings "1" and "0".
        /// </summary>
        public const string CONFIG_FILES_RETRY = "ConfigFilesRetry";
        public const string CONFIG_FILES_TIMEOUT = "ConfigFilesTimeout";
        public const string DEVICELIST_CONFIG_FILES = "DeviceListForConfigFiles";
        public const string PULL_CISCO_CONFIG_FILES = "PullAllConfigFiles";
        public const string PULL_CONFIG_FILES_TFTP = "PullConfigFiles";
        public const string PULL_CONFIG_FILES_TELNET = "PullConfigFilesTelnet";
        public const string RETRIEVE_IP_PHONE = "RetrieveIPPhones";
        public const string SAVE_CONFIG_FILES_PATH = "SaveConfigFilesPath";
        public const string ANALYZE_CDS = "AnalyzeCDS";
        /// <summary>
        /// Caption of the IP phone checkbox, switched by whether ICMP ping scanning is in use.
        /// </summary>
        public const string RETRIEVE_IP_PHONE_ENABLED_TXT = "Retrieve IP phones configuration";
        public const string RETRIEVE_IP_PHONE_DISABLED_TXT = "Retrieve IP phones configuration (requires ICMP Ping scanning)";
        /// <summary>
        /// Key for the stored brand-protection flag, while ENABLE_NET_AUTHENTICATE is read from the
        /// engine configuration to decide whether that option is shown at all.
        /// </summary>
        public const string COLLECT_NET_AUTHENTICATE = "CollectNetAuthentication";
        public const string ENABLE_NET_AUTHENTICATE = "EnableNetAuthentication";
        private IContainer components;
        private CheckBox checkBoxDownloadCiscoConfigFiles;
        private GroupBox groupBoxDLSettings;
        private RadioButton radioButtonConfigTFTPSNMP;
        private RadioButton radioButtonConfigTelnetSSH;
        private GroupBox groupBoxScopeConfigFiles;
        private Label timepuCiscotLabel;
        private Label retriesLabel;
        private NumericUpDown numericUpDownTimeout;
        private NumericUpDown numericUpDownRetries;
        private ToolTip toolTipCiscoTab;
        private Label labelConfig4;
        private Label labelConfig3;
        private Label labelConfig2;
        private Label labelConfig1;
        private Label labelNoteTelnet2;
        private Label labelNoteTelnet;
        private CheckBox checkBoxRetrieveIPPhone;
        private Button selectedDeviceDeleteButton;
        private ListBox listBoxSelectedDevices;
        private Button includeIPAddButton;
        private RadioButton radioButtonAllDevices;
        private IPAddressControlLib.IPAddressControl selectedIPControl;
        private RadioButton radioButtonSelectedDevices;
        private Panel panelUsingConfigFiles;
        private Label labelUsing;
        private Label labelScope;
        private Panel panelScopeConfigFiles;
        private CheckBox checkBoxCDSAnalyze;
        private TextBox textBoxConfigFileDir;
        private Button buttonConfBrowse;
        private CheckBox checkBoxSaveCfgFiles;
        private ImageList buttonsImageList;
        private GroupBox groupBoxNetAuthentication;
        private CheckBox checkBoxNetAuthentication;

        /// <summary>
        /// After building the controls, points the last TFTP warning label at an executable in the
        /// application directory; if GetAppDir returns an empty string, the designer's placeholder
        /// text stays.
        /// </summary>
        public CiscoConfigTab()
        {
            this.InitializeComponent();
            string appDir = EADAPI.EADEngine.GetAppDir();
            if (!appDir.Equals(string.Empty))
                this.labelConfig4.Text = appDir + "\\NFXTFTPServer.exe";
        }

        /// <summary>
        /// Returns without touching the controls when there is no main form or no local parameters,
        /// so the designer defaults (Telnet/SSH, all devices, 3000 ms timeout, 2 retries) remain.
        /// </summary>
        protected override void LoadConfiguration()
        {
            if (this.MainForm == null || !this.MainForm.Configuration.HasLocalParameters())
                return;
            NDConfiguration configuration = this.MainForm.Configuration;
            int telnetPull = ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, ""), 10);
            int tftpPull = ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TFTP, ""), 10);
            // The method comes from the two stored flags: both zero leaves downloading off with
            // Telnet/SSH preselected. If both are nonzero, the TFTP branch below wins because it
            // is tested first, e.g. TELNET=1, TFTP=1 gives TFTP/SNMP.
            if (telnetPull == 0 && tftpPull == 0)
            {
                this.checkBoxDownloadCiscoConfigFiles.Checked = false;
                this.radioButtonConfigTelnetSSH.Checked = true;
                this.ShowTFTPWarning(false);
            }
            if (tftpPull != 0)
            {
                this.checkBoxDownloadCiscoConfigFiles.Checked = true;
                this.radioButtonConfigTFTPSNMP.Checked = true;
                this.ShowTFTPWarning(true);
            }
            else if (telnetPull != 0)
            {
                this.checkBoxDownloadCiscoConfigFiles.Checked = true;
                this.radioButtonConfigTelnetSSH.Checked = true;
                this.ShowTFTPWarning(false);
            }
            this.EnableConfigFilesParameters(this.checkBoxDownloadCiscoConfigFiles.Checked);
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, so the
            // stored values must lie within 0–5 retries and 500–20000 ms timeout.
            this.numericUpDownRetries.Value = ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.CONFIG_FILES_RETRY, ""), 10);
            this.numericUpDownTimeout.Value = ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.CONFIG_FILES_TIMEOUT, ""), 10);
            // SetScopeParams fills the device list and picks a radio button from whether the list
            // is empty; the all-devices flag read next then overrides that radio choice.
            this.SetScopeParams(configuration.GetLocalParam(CiscoConfigTab.DEVICELIST_CONFIG_FILES, ""));
            if (ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.PULL_CISCO_CONFIG_FILES, ""), 10) != 0)
                this.radioButtonAllDevices.Checked = true;
            else
                this.radioButtonSelectedDevices.Checked = true;
            // The radio button handler sets note and warning visibility without looking at the
            // download checkbox, so both are recomputed here from the final state of the checkbox
            // and the radios.
            this.ShowTelnetNote(this.checkBoxDownloadCiscoConfigFiles.Checked & this.radioButtonConfigTelnetSSH.Checked);
            this.ShowTFTPWarning(this.checkBoxDownloadCiscoConfigFiles.Checked & this.radioButtonConfigTFTPSNMP.Checked);
            // The IP phone option can only be on when the scan-options tab uses ping; without ping
            // it is unchecked and disabled even if the stored flag is 1.
            bool retrieveIpPhone = ElterixConvert.ToInt32(configuration.GetLocalParam(CiscoConfigTab.RETRIEVE_IP_PHONE, ""), 10) != 0;
            bool bPing = this.SettingsDlg.ScanOptionsTabControl.IsUsePing();
            if (bPing && retrieveIpPhone)
                this.checkBoxRetrieveIPPhone.Checked = true;
            else
                this.checkBoxRetrieveIPPhone.Checked = false;
            this.checkBoxRetrieveIPPhone.Enabled = bPing;
            this.checkBoxRetrieveIPPhone.Text = bPing ? CiscoConfigTab.RETRIEVE_IP_PHONE_ENABLED_TXT : CiscoConfigTab.RETRIEVE_IP_PHONE_DISABLED_TXT;
            // A non-empty stored path both turns saving on and fills the folder box; an empty one
            // turns saving off but still shows the user's documents folder as a starting point.
            string s = configuration.GetLocalParam(CiscoConfigTab.SAVE_CONFIG_FILES_PATH, "");
            bool saveConfigFiles = s != "";
            this.checkBoxSaveCfgFiles.Checked = saveConfigFiles;
            this.textBoxConfigFileDir.Enabled = saveConfigFiles;
            this.buttonConfBrowse.Enabled = saveConfigFiles;
            if (!string.IsNullOrEmpty(s))
                this.textBoxConfigFileDir.Text = s;
            else
                this.textBoxConfigFileDir.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Compared with "0" rather than converted, so a missing or empty value counts as on:
            // "" != "0" checks the box.
            this.checkBoxCDSAnalyze.Checked = configuration.GetLocalParam(CiscoConfigTab.ANALYZE_CDS, "") != "0";
            // The brand-protection group is hidden unless the engine parameter is exactly "1"; as
            // with the analysis flag, any stored value other than "0" checks it.
            if (EADAPI.EADEngine.GetConfigParam(CiscoConfigTab.ENABLE_NET_AUTHENTICATE, "0") == "1")
                this.checkBoxNetAuthentication.Checked = configuration.GetLocalParam(CiscoConfigTab.COLLECT_NET_AUTHENTICATE, "") != "0";
            else
                this.groupBoxNetAuthentication.Hide();
        }

        /// <summary>
        /// Writes every control back under the keys LoadConfiguration reads, so the two must stay
        /// in step when a setting is added.
        /// </summary>
        public override void SaveConfiguration()
        {
            if (this.MainForm == null)
                return;
            NDConfiguration configuration = this.MainForm.Configuration;
            configuration.SetLocalParam(CiscoConfigTab.CONFIG_FILES_TIMEOUT, this.numericUpDownTimeout.Value.ToString());
            configuration.SetLocalParam(CiscoConfigTab.CONFIG_FILES_RETRY, this.numericUpDownRetries.Value.ToString());
            // The all-devices flag is "1" whenever the selected-devices radio is off.
            configuration.SetLocalParam(CiscoConfigTab.PULL_CISCO_CONFIG_FILES, this.radioButtonSelectedDevices.Checked ? "0" : "1");
            // Each method flag is "1" only when downloading is on and that method is chosen, so a
            // disabled download saves both as "0", which LoadConfiguration turns back into an
            // unchecked box.
            configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, this.checkBoxDownloadCiscoConfigFiles.Checked && this.radioButtonConfigTelnetSSH.Checked ? "1" : "0");
            configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TFTP, this.checkBoxDownloadCiscoConfigFiles.Checked && this.radioButtonConfigTFTPSNMP.Checked ? "1" : "0");
            string deviceList = string.Empty;
            if (this.listBoxSelectedDevices.Items.Count > 0)
                deviceList = string.Join(",", this.listBoxSelectedDevices.Items.Cast<object>()) + ",";
            configuration.SetLocalParam(CiscoConfigTab.DEVICELIST_CONFIG_FILES, deviceList);
            configuration.SetLocalParam(CiscoConfigTab.RETRIEVE_IP_PHONE, this.checkBoxRetrieveIPPhone.Checked ? "1" : "0");
            // The folder is stored only while saving is checked; otherwise "" is written, which is
            // how LoadConfiguration recognizes saving as off.
            configuration.SetLocalParam(CiscoConfigTab.SAVE_CONFIG_FILES_PATH, this.checkBoxSaveCfgFiles.Checked ? this.textBoxConfigFileDir.Text : "");
            configuration.SetLocalParam(CiscoConfigTab.ANALYZE_CDS, this.checkBoxCDSAnalyze.Checked ? "1" : "0");
            configuration.SetLocalParam(CiscoConfigTab.COLLECT_NET_AUTHENTICATE, this.checkBoxNetAuthentication.Checked ? "1" : "0");
        }

        /// <summary>
        /// Enables or disables the method and scope panels together with the save-to checkbox. The
        /// folder box and browse button follow bEnable, except when enabling with saving unchecked;
        /// then they are left alone and stay disabled by the save checkbox handler.
        /// </summary>
        private void EnableConfigFilesParameters(bool bEnable)
        {
            this.panelUsingConfigFiles.Enabled = bEnable;
            this.panelScopeConfigFiles.Enabled = bEnable;
            this.checkBoxSaveCfgFiles.Enabled = bEnable;
            if (!(bEnable && !this.checkBoxSaveCfgFiles.Checked))
            {
                this.textBoxConfigFileDir.Enabled = bEnable;
                this.buttonConfBrowse.Enabled = bEnable;
            }
        }

        /// <summary>
        /// Splits a comma-separated device string into list items. Empty entries are dropped, so
        /// the trailing comma SaveConfiguration writes adds no blank item, e.g. "a,b," gives two
        /// items.
        /// </summary>
        private void LoadItemsToListFromStr(string strList)
        {
            string[] strArray = strList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int index = 0;
            while (index < strArray.Length)
            {
                string device = strArray[index];
                this.listBoxSelectedDevices.Items.Add(device);
                checked { ++index; }
            }
        }

        /// <summary>
        /// Chooses the scope from whether any devices are stored and enables the device editing
        /// controls to match. With a non-empty list it selects the first item so the delete button
        /// has a target.
        /// </summary>
        private void SetScopeParams(string SelectedDevices)
        {
            if (SelectedDevices == string.Empty)
            {
                this.radioButtonAllDevices.Checked = true;
                this.EnableSelectedDevices(false);
            }
            else
            {
                this.radioButtonSelectedDevices.Checked = true;
                this.LoadItemsToListFromStr(SelectedDevices);
                this.EnableSelectedDevices(true);
            }
            if (this.listBoxSelectedDevices.Items.Count > 0)
            {
                this.selectedDeviceDeleteButton.Enabled = true;
                this.listBoxSelectedDevices.SelectedIndex = 0;
            }
            else
                this.selectedDeviceDeleteButton.Enabled = false;
        }

        /// <summary>
        /// Turns the IP entry box, device list, add and delete buttons on or off together.
        /// </summary>
        private void EnableSelectedDevices(bool bEnable)
        {
            this.selectedIPControl.Enabled = bEnable;
            this.listBoxSelectedDevices.Enabled = bEnable;
            this.selectedDeviceDeleteButton.Enabled = bEnable;
            this.includeIPAddButton.Enabled = bEnable;
        }

        /// <summary>
        /// Reads CLI commands from an XML file located by appending CliXml.CONFIG_XML_PATH to the
        /// executable's directory, and appends each one to the Telnet/SSH tab's command list. An
        /// empty result leaves the list and its changed flag untouched.
        /// </summary>
        public void AddConfigToCliCommandList()
        {
            List<CliCommand> cliCommandList = CliXml.ReadCommands(Path.GetDirectoryName(Application.ExecutablePath) + CliXml.CONFIG_XML_PATH);
            if (cliCommandList.Count <= 0)
                return;
            foreach (CliCommand command in cliCommandList)
                this.SettingsDlg.TelnetSSHTabControl1.CliCommandList.Add(command);
            this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
        }

        public void RemoveConfigFromCliCommandList()
        {
            BindingList<CliCommand> cliCommandList = this.SettingsDlg.TelnetSSHTabControl1.CliCommandList;
            // Matches are copied into a separate list first, because removing from the BindingList
            // while enumerating it directly would invalidate the enumeration.
            List<CliCommand> list = cliCommandList.Where<CliCommand>((Func<CliCommand, bool>)(cmd => cmd.Feature.Name == CliXml.CONFIG_FEATURE_NAME)).ToList<CliCommand>();
            if (list.Count <= 0)
                return;
            foreach (CliCommand cliCommand in list)
                cliCommandList.Remove(cliCommand);
            this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
        }

        /// <summary>
        /// The enable state, note and warning are always refreshed. The command list is edited only
        /// after the tab has loaded and while Telnet/SSH is the chosen method, so programmatic
        /// changes before then only touch the display.
        /// </summary>
        private void checkBoxUseCiscoConfigFiles_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableConfigFilesParameters(this.checkBoxDownloadCiscoConfigFiles.Checked);
            this.ShowTelnetNote(this.checkBoxDownloadCiscoConfigFiles.Checked & this.radioButtonConfigTelnetSSH.Checked);
            this.ShowTFTPWarning(this.checkBoxDownloadCiscoConfigFiles.Checked & this.radioButtonConfigTFTPSNMP.Checked);
            if (!this.TabLoaded || !this.radioButtonConfigTelnetSSH.Checked)
                return;
            if (this.checkBoxDownloadCiscoConfigFiles.Checked)
                this.AddConfigToCliCommandList();
            else
                this.RemoveConfigFromCliCommandList();
            this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
            this.SettingsDlg.TelnetSSHTabControl1.UpdateCommandsButton();
        }

        /// <summary>
        /// RadioButton raises CheckedChanged on both check and uncheck, so this also runs when All
        /// devices is chosen, disabling the device controls.
        /// </summary>
        private void radioButtonSelectedDevices_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableSelectedDevices(this.radioButtonSelectedDevices.Checked);
            if (this.radioButtonSelectedDevices.Checked && this.listBoxSelectedDevices.Items.Count > 0)
            {
                this.selectedDeviceDeleteButton.Enabled = true;
                this.listBoxSelectedDevices.SelectedIndex = 0;
            }
            else
                this.selectedDeviceDeleteButton.Enabled = false;
            // The add button needs both a valid IP in the entry box and the selected-devices
            // scope.
            this.includeIPAddButton.Enabled = IPUtilsServices.IsValidIP(this.selectedIPControl.Text, false) && this.radioButtonSelectedDevices.Checked;
        }

        private void selectedIPControl_TextChanged(object sender, EventArgs e)
        {
            this.includeIPAddButton.Enabled = IPUtilsServices.IsValidIP(this.selectedIPControl.Text, false);
        }

        /// <summary>
        /// Adds the typed address only if IsDistinctInList reports it is not already listed; the
        /// new item becomes the selection. A duplicate shows a message and leaves the list
        /// unchanged.
        /// </summary>
        private void includeIPAddButton_Click(object sender, EventArgs e)
        {
            string curIp = this.selectedIPControl.Text;
            if (IPUtilsServices.IsDistinctInList(ref this.listBoxSelectedDevices, ref curIp))
            {
                int index = this.listBoxSelectedDevices.Items.Add(curIp);
                this.listBoxSelectedDevices.SelectedIndex = index;
                this.selectedDeviceDeleteButton.Enabled = true;
            }
            else
                MessageBox.Show(string.Format(Resources.IDS_DEVICE_EXISTS, curIp), string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK);
        }

        /// <summary>
        /// After a removal the selection moves to the previous item, clamped at 0, e.g. deleting
        /// index 2 selects 1 and deleting index 0 selects the new first item. An emptied list
        /// disables the delete button.
        /// </summary>
        private void selectedDeviceDeleteButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.listBoxSelectedDevices.SelectedIndex;
            this.listBoxSelectedDevices.Items.RemoveAt(selectedIndex);
            if (this.listBoxSelectedDevices.Items.Count == 0)
                this.selectedDeviceDeleteButton.Enabled = false;
            else
                this.listBoxSelectedDevices.SelectedIndex = Math.Max(selectedIndex - 1, 0);
        }

        /// <summary>
        /// On a loaded tab a disabled checkbox counts as not configured. Otherwise the stored flag
        /// is converted and any nonzero value counts as on.
        /// </summary>
        public bool IsCdsConfigured()
        {
            if (this.TabLoaded)
                return this.checkBoxCDSAnalyze.Enabled && this.checkBoxCDSAnalyze.Checked;
            return ElterixConvert.ToInt32(this.MainForm.Configuration.GetLocalParam(CiscoConfigTab.ANALYZE_CDS, ""), 10) != 0;
        }

        /// <summary>
        /// Checking also enables the box, while unchecking leaves its enabled state alone. Changing
        /// Checked on a loaded tab raises checkBoxCDSAnalyze_CheckedChanged, which updates the CLI
        /// command list; when not loaded, only the stored flag is written.
        /// </summary>
        public void ConfigureCds(bool check)
        {
            if (this.TabLoaded)
            {
                if (check)
                    this.checkBoxCDSAnalyze.Enabled = true;
                this.checkBoxCDSAnalyze.Checked = check;
            }
            else
                this.MainForm.Configuration.SetLocalParam(CiscoConfigTab.ANALYZE_CDS, check ? "1" : "0");
        }

        /// <summary>
        /// Same rule as IsCdsConfigured, applied to the brand-protection checkbox and its stored
        /// flag.
        /// </summary>
        public bool IsBrandAuthenticationConfigured()
        {
            if (this.TabLoaded)
                return this.checkBoxNetAuthentication.Enabled && this.checkBoxNetAuthentication.Checked;
            return ElterixConvert.ToInt32(this.MainForm.Configuration.GetLocalParam(CiscoConfigTab.COLLECT_NET_AUTHENTICATE, ""), 10) != 0;
        }

        /// <summary>
        /// Mirrors ConfigureCds for the brand-protection option; on an unloaded tab only the stored
        /// flag changes.
        /// </summary>
        public void ConfigureBrandAuthentication(bool check)
        {
            if (this.TabLoaded)
            {
                if (check)
                    this.checkBoxNetAuthentication.Enabled = true;
                this.checkBoxNetAuthentication.Checked = check;
            }
            else
                this.MainForm.Configuration.SetLocalParam(CiscoConfigTab.COLLECT_NET_AUTHENTICATE, check ? "1" : "0");
        }

        /// <summary>
        /// Reports the TFTP/SNMP method from the enabled and checked radio when loaded, else from
        /// the stored TFTP flag. The loaded form ignores the download checkbox, which only disables
        /// the enclosing panel.
        /// </summary>
        public bool IsTftpSnmpConfigured()
        {
            if (this.TabLoaded)
                return this.radioButtonConfigTFTPSNMP.Enabled && this.radioButtonConfigTFTPSNMP.Checked;
            return ElterixConvert.ToInt32(this.MainForm.Configuration.GetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TFTP, ""), 10) != 0;
        }

        public bool IsTelnetConfigured()
        {
            if (this.TabLoaded)
                return this.radioButtonConfigTelnetSSH.Enabled && this.radioButtonConfigTelnetSSH.Checked;
            return ElterixConvert.ToInt32(this.MainForm.Configuration.GetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, ""), 10) != 0;
        }

        /// <summary>
        /// On a loaded tab, toggling the download checkbox and selecting Telnet/SSH raises their
        /// handlers, which add the configuration commands to the CLI list. Passing false unchecks
        /// downloading but leaves the radio choice as it was.
        /// </summary>
        public void ConfigureTelnet(bool check)
        {
            if (this.TabLoaded)
            {
                this.checkBoxDownloadCiscoConfigFiles.Checked = check;
                if (check)
                {
                    this.radioButtonConfigTelnetSSH.Enabled = true;
                    this.radioButtonConfigTelnetSSH.Checked = true;
                }
            }
            else
            {
                NDConfiguration configuration = this.MainForm.Configuration;
                // Disabling clears only the Telnet method flag. Enabling writes the all-devices
                // scope flag and forces Telnet on and TFTP off.
                if (!check)
                {
                    configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, "0");
                    return;
                }
                configuration.SetLocalParam(CiscoConfigTab.PULL_CISCO_CONFIG_FILES, "1");
                configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, "1");
                configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TFTP, "0");
            }
        }

        /// <summary>
        /// The TFTP/SNMP case is a blocking error, returning false, when no SNMP community with
        /// write authority exists. The Telnet/SSH and analysis cases only set a message and still
        /// return true, so they act as warnings. bCanSwitchTab is set to true in every case that
        /// sets a message.
        /// </summary>
        public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
        {
            if (this.radioButtonConfigTFTPSNMP.Enabled && this.radioButtonConfigTFTPSNMP.Checked && !this.SettingsDlg.SNMPTabControl1.IsCommunityWithWriteAuthorityExists())
            {
                strErrorMsg = string.Format(Resources.IDS_NO_SNMP_CREDENTIAL_WITH_WRITE_AUTHORITY);
                bCanSwitchTab = true;
                return false;
            }
            bool loginExists = false;
            // The Telnet/SSH login lookup runs only when Telnet/SSH or the analysis option is
            // active; otherwise loginExists stays false, and neither warning below applies.
            if ((this.radioButtonConfigTelnetSSH.Enabled && this.radioButtonConfigTelnetSSH.Checked || this.checkBoxCDSAnalyze.Enabled && this.checkBoxCDSAnalyze.Checked) && this.SettingsDlg.TelnetSSHTabControl1.IsTelnetSSHLoginExists(true))
                loginExists = true;
            if (this.radioButtonConfigTelnetSSH.Enabled && this.radioButtonConfigTelnetSSH.Checked && !loginExists)
            {
                strErrorMsg = string.Format(Resources.IDS_TELNET_LOGIN_CONFIG_FILES, Environment.NewLine);
                bCanSwitchTab = true;
                return true;
            }
            if (this.checkBoxCDSAnalyze.Enabled && this.checkBoxCDSAnalyze.Checked && !loginExists)
            {
                strErrorMsg = string.Format(Resources.IDS_CDS_CREDENTIALS_WARNING, Environment.NewLine);
                bCanSwitchTab = true;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Only the Telnet/SSH radio has this handler, but as the pair share a panel, choosing
        /// TFTP/SNMP unchecks Telnet/SSH and raises it too. Retries and timeout are enabled only
        /// for TFTP/SNMP. Once loaded, switching to Telnet/SSH adds the configuration commands and
        /// switching away removes them.
        /// </summary>
        private void radioButtonConfigTelnetSSH_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableTFTPSNMPSettings(!this.radioButtonConfigTelnetSSH.Checked);
            this.ShowTFTPWarning(!this.radioButtonConfigTelnetSSH.Checked);
            this.ShowTelnetNote(this.radioButtonConfigTelnetSSH.Checked);
            if (!this.TabLoaded)
                return;
            if (this.radioButtonConfigTelnetSSH.Checked)
                this.AddConfigToCliCommandList();
            else
                this.RemoveConfigFromCliCommandList();
            this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
            this.SettingsDlg.TelnetSSHTabControl1.UpdateCommandsButton();
        }

        /// <summary>
        /// Enables the retry and timeout labels and spinners, which LoadConfiguration and
        /// SaveConfiguration read regardless of this state.
        /// </summary>
        private void EnableTFTPSNMPSettings(bool bEnable)
        {
            this.retriesLabel.Enabled = bEnable;
            this.timepuCiscotLabel.Enabled = bEnable;
            this.numericUpDownRetries.Enabled = bEnable;
            this.numericUpDownTimeout.Enabled = bEnable;
        }

        /// <summary>
        /// The two labels together form one note sentence, so they are always shown or hidden as a
        /// pair.
        /// </summary>
        private void ShowTelnetNote(bool bVisible)
        {
            this.labelNoteTelnet.Visible = bVisible;
            this.labelNoteTelnet2.Visible = bVisible;
        }

        /// <summary>
        /// The four labels form one TFTP warning, the last showing the executable path set in the
        /// constructor.
        /// </summary>
        private void ShowTFTPWarning(bool bVisible)
        {
            this.labelConfig1.Visible = bVisible;
            this.labelConfig2.Visible = bVisible;
            this.labelConfig3.Visible = bVisible;
            this.labelConfig4.Visible = bVisible;
        }

        /// <summary>
        /// The folder box is read-only, so this dialog is the way to change the path. It opens at
        /// the current folder when that still exists, else at the documents folder; cancelling
        /// keeps the old text.
        /// </summary>
        private void buttonConfBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(this.textBoxConfigFileDir.Text) && Directory.Exists(this.textBoxConfigFileDir.Text))
                    folderBrowserDialog.SelectedPath = this.textBoxConfigFileDir.Text;
                else
                    folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;
                this.textBoxConfigFileDir.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Enables the folder box and browse button only while saving is checked.
        /// </summary>
        private void checkBoxSaveCfgFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxSaveCfgFiles.Checked)
            {
                this.textBoxConfigFileDir.Enabled = true;
                this.buttonConfBrowse.Enabled = true;
            }
            else
            {
                this.textBoxConfigFileDir.Enabled = false;
                this.buttonConfBrowse.Enabled = false;
            }
        }

        private void listBoxSelectedDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.selectedDeviceDeleteButton.Enabled = this.listBoxSelectedDevices.SelectedIndex >= 0;
        }

        /// <summary>
        /// Disabling also unchecks the IP phone option so a ping-less scan never saves it as on;
        /// enabling leaves the check state to the user and only restores the caption.
        /// </summary>
        public void EnableIpPhoneConfig(bool enable)
        {
            this.checkBoxRetrieveIPPhone.Enabled = enable;
            if (!enable)
                this.checkBoxRetrieveIPPhone.Checked = enable;
            this.checkBoxRetrieveIPPhone.Text = enable ? CiscoConfigTab.RETRIEVE_IP_PHONE_ENABLED_TXT : CiscoConfigTab.RETRIEVE_IP_PHONE_DISABLED_TXT;
        }

        /// <summary>
        /// Ignored until the tab has loaded. Checking warns when the Telnet/SSH tab is not set to
        /// query all devices, but still adds the analysis commands. Unchecking removes every entry
        /// tagged with CliXml.CDS_FEATURE_NAME, copying the matches first so the BindingList is not
        /// altered while being enumerated. The Telnet/SSH tab's commands button is refreshed in
        /// both cases.
        /// </summary>
        private void checkBoxCDSAnalyze_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.TabLoaded)
                return;
            if (this.checkBoxCDSAnalyze.Checked)
            {
                if (!this.SettingsDlg.TelnetSSHTabControl1.IsQueryAllDevicesUsingTelnetSSH())
                    MessageBox.Show(Resources.IDS_CDS_TELNET_DISABLED, Resources.IDS_AD_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                List<CliCommand> cdsCommandList = CliXml.ReadCdsCommands();
                if (cdsCommandList.Count > 0)
                {
                    foreach (CliCommand command in cdsCommandList)
                        this.SettingsDlg.TelnetSSHTabControl1.CliCommandList.Add(command);
                    this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
                }
            }
            else
            {
                BindingList<CliCommand> cliCommandList = this.SettingsDlg.TelnetSSHTabControl1.CliCommandList;
                List<CliCommand> list = cliCommandList.Where<CliCommand>((Func<CliCommand, bool>)(cmd => cmd.Feature.Name == CliXml.CDS_FEATURE_NAME)).ToList<CliCommand>();
                if (list.Count > 0)
                {
                    foreach (CliCommand cliCommand in list)
                        cliCommandList.Remove(cliCommand);
                    this.SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
                }
            }
            this.SettingsDlg.TelnetSSHTabControl1.UpdateCommandsButton();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip and image list, before
        /// the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. It sets the defaults seen before LoadConfiguration runs:
        /// Telnet/SSH and All devices checked, timeout 3000 ms in 500-ms steps within 500–20000,
        /// and retries 2 within 0–5. Each handler is attached after its control's own initial
        /// values, so those assignments raise no events here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CiscoConfigTab));
            this.checkBoxDownloadCiscoConfigFiles = new CheckBox();
            this.groupBoxDLSettings = new GroupBox();
            this.checkBoxSaveCfgFiles = new CheckBox();
            this.buttonConfBrowse = new Button();
            this.textBoxConfigFileDir = new TextBox();
            this.panelScopeConfigFiles = new Panel();
            this.labelScope = new Label();
            this.listBoxSelectedDevices = new ListBox();
            this.includeIPAddButton = new Button();
            this.buttonsImageList = new ImageList(this.components);
            this.radioButtonAllDevices = new RadioButton();
            this.radioButtonSelectedDevices = new RadioButton();
            this.selectedIPControl = new IPAddressControlLib.IPAddressControl();
            this.selectedDeviceDeleteButton = new Button();
            this.panelUsingConfigFiles = new Panel();
            this.radioButtonConfigTFTPSNMP = new RadioButton();
            this.labelUsing = new Label();
            this.numericUpDownTimeout = new NumericUpDown();
            this.labelNoteTelnet2 = new Label();
            this.labelConfig1 = new Label();
            this.labelConfig4 = new Label();
            this.numericUpDownRetries = new NumericUpDown();
            this.labelConfig3 = new Label();
            this.radioButtonConfigTelnetSSH = new RadioButton();
            this.timepuCiscotLabel = new Label();
            this.retriesLabel = new Label();
            this.labelConfig2 = new Label();
            this.labelNoteTelnet = new Label();
            this.groupBoxScopeConfigFiles = new GroupBox();
            this.checkBoxCDSAnalyze = new CheckBox();
            this.checkBoxRetrieveIPPhone = new CheckBox();
            this.toolTipCiscoTab = new ToolTip(this.components);
            this.groupBoxNetAuthentication = new GroupBox();
            this.checkBoxNetAuthentication = new CheckBox();
            this.groupBoxDLSettings.SuspendLayout();
            this.panelScopeConfigFiles.SuspendLayout();
            this.panelUsingConfigFiles.SuspendLayout();
            this.numericUpDownTimeout.BeginInit();
            this.numericUpDownRetries.BeginInit();
            this.groupBoxScopeConfigFiles.SuspendLayout();
            this.groupBoxNetAuthentication.SuspendLayout();
            this.SuspendLayout();
            this.checkBoxDownloadCiscoConfigFiles.AutoSize = true;
            this.checkBoxDownloadCiscoConfigFiles.Location = new Point(11, 19);
            this.checkBoxDownloadCiscoConfigFiles.Name = "checkBoxDownloadCiscoConfigFiles";
            this.checkBoxDownloadCiscoConfigFiles.Size = new Size(188, 17);
            this.checkBoxDownloadCiscoConfigFiles.TabIndex = 0;
            this.checkBoxDownloadCiscoConfigFiles.Text = "Download Cisco configuration files";
            this.checkBoxDownloadCiscoConfigFiles.UseVisualStyleBackColor = true;
            this.checkBoxDownloadCiscoConfigFiles.CheckedChanged += new EventHandler(this.checkBoxUseCiscoConfigFiles_CheckedChanged);
            this.groupBoxDLSettings.Controls.Add(this.checkBoxSaveCfgFiles);
            this.groupBoxDLSettings.Controls.Add(this.buttonConfBrowse);
            this.groupBoxDLSettings.Controls.Add(this.textBoxConfigFileDir);
            this.groupBoxDLSettings.Controls.Add(this.panelScopeConfigFiles);
            this.groupBoxDLSettings.Controls.Add(this.panelUsingConfigFiles);
            this.groupBoxDLSettings.Controls.Add(this.checkBoxDownloadCiscoConfigFiles);
            this.groupBoxDLSettings.Location = new Point(11, 12);
            this.groupBoxDLSettings.Name = "groupBoxDLSettings";
            this.groupBoxDLSettings.Size = new Size(561, 260);
            this.groupBoxDLSettings.TabIndex = 0;
            this.groupBoxDLSettings.TabStop = false;
            this.groupBoxDLSettings.Text = "Configuration Files";
            this.checkBoxSaveCfgFiles.AutoSize = true;
            this.checkBoxSaveCfgFiles.Location = new Point(238, 19);
            this.checkBoxSaveCfgFiles.Name = "checkBoxSaveCfgFiles";
            this.checkBoxSaveCfgFiles.Size = new Size(66, 17);
            this.checkBoxSaveCfgFiles.TabIndex = 1;
            this.checkBoxSaveCfgFiles.Text = "Save to:";
            this.checkBoxSaveCfgFiles.UseVisualStyleBackColor = true;
            this.checkBoxSaveCfgFiles.CheckedChanged += new EventHandler(this.checkBoxSaveCfgFiles_CheckedChanged);
            this.buttonConfBrowse.Location = new Point(519, 14);
            this.buttonConfBrowse.Name = "buttonConfBrowse";
            this.buttonConfBrowse.Size = new Size(22, 23);
            this.buttonConfBrowse.TabIndex = 3;
            this.buttonConfBrowse.Text = "...";
            this.buttonConfBrowse.UseVisualStyleBackColor = true;
            this.buttonConfBrowse.Click += new EventHandler(this.buttonConfBrowse_Click);
            this.textBoxConfigFileDir.Location = new Point(305, 16);
            this.textBoxConfigFileDir.Name = "textBoxConfigFileDir";
            this.textBoxConfigFileDir.ReadOnly = true;
            this.textBoxConfigFileDir.Size = new Size(208, 20);
            this.textBoxConfigFileDir.TabIndex = 2;
            this.panelScopeConfigFiles.Controls.Add(this.labelScope);
            this.panelScopeConfigFiles.Controls.Add(this.listBoxSelectedDevices);
            this.panelScopeConfigFiles.Controls.Add(this.includeIPAddButton);
            this.panelScopeConfigFiles.Controls.Add(this.radioButtonAllDevices);
            this.panelScopeConfigFiles.Controls.Add(this.radioButtonSelectedDevices);
            this.panelScopeConfigFiles.Controls.Add(this.selectedIPControl);
            this.panelScopeConfigFiles.Controls.Add(this.selectedDeviceDeleteButton);
            this.panelScopeConfigFiles.Location = new Point(30, 159);
            this.panelScopeConfigFiles.Name = "panelScopeConfigFiles";
            this.panelScopeConfigFiles.Size = new Size(505, 92);
            this.panelScopeConfigFiles.TabIndex = 5;
            this.labelScope.AutoSize = true;
            this.labelScope.Location = new Point(4, 4);
            this.labelScope.Name = "labelScope";
            this.labelScope.Size = new Size(41, 13);
            this.labelScope.TabIndex = 0;
            this.labelScope.Text = "Scope:";
            this.listBoxSelectedDevices.Enabled = false;
            this.listBoxSelectedDevices.FormattingEnabled = true;
            this.listBoxSelectedDevices.Location = new Point(284, 33);
            this.listBoxSelectedDevices.Name = "listBoxSelectedDevices";
            this.listBoxSelectedDevices.Size = new Size(183, 56);
            this.listBoxSelectedDevices.TabIndex = 5;
            this.listBoxSelectedDevices.SelectedIndexChanged += new EventHandler(this.listBoxSelectedDevices_SelectedIndexChanged);
            this.includeIPAddButton.Enabled = false;
            this.includeIPAddButton.ForeColor = SystemColors.ActiveCaptionText;
            this.includeIPAddButton.ImageIndex = 3;
            this.includeIPAddButton.ImageList = this.buttonsImageList;
            this.includeIPAddButton.Location = new Point(254, 43);
            this.includeIPAddButton.Name = "includeIPAddButton";
            this.includeIPAddButton.Size = new Size(24, 23);
            this.includeIPAddButton.TabIndex = 4;
            this.toolTipCiscoTab.SetToolTip(this.includeIPAddButton, "Add device to list");
            this.includeIPAddButton.UseVisualStyleBackColor = true;
            this.includeIPAddButton.Click += new EventHandler(this.includeIPAddButton_Click);
            this.buttonsImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("buttonsImageList.ImageStream");
            this.buttonsImageList.TransparentColor = Color.Transparent;
            this.buttonsImageList.Images.SetKeyName(0, "Delete.gif");
            this.buttonsImageList.Images.SetKeyName(1, "MoveDn.png");
            this.buttonsImageList.Images.SetKeyName(2, "MoveUp.png");
            this.buttonsImageList.Images.SetKeyName(3, "MoveNext.gif");
            this.buttonsImageList.Images.SetKeyName(4, "Excel1.JPG");
            this.radioButtonAllDevices.AutoSize = true;
            this.radioButtonAllDevices.Checked = true;
            this.radioButtonAllDevices.Location = new Point(7, 20);
            this.radioButtonAllDevices.Name = "radioButtonAllDevices";
            this.radioButtonAllDevices.Size = new Size(76, 17);
            this.radioButtonAllDevices.TabIndex = 1;
            this.radioButtonAllDevices.TabStop = true;
            this.radioButtonAllDevices.Text = "All devices";
            this.toolTipCiscoTab.SetToolTip(this.radioButtonAllDevices, "Download configuration files for all devices");
            this.radioButtonAllDevices.UseVisualStyleBackColor = true;
            this.radioButtonSelectedDevices.AutoSize = true;
            this.radioButtonSelectedDevices.Location = new Point(7, 43);
            this.radioButtonSelectedDevices.Name = "radioButtonSelectedDevices";
            this.radioButtonSelectedDevices.Size = new Size(110, 17);
            this.radioButtonSelectedDevices.TabIndex = 2;
            this.radioButtonSelectedDevices.Text = "Selected devices:";
            this.toolTipCiscoTab.SetToolTip(this.radioButtonSelectedDevices, "Download configuration files for specific devices");
            this.radioButtonSelectedDevices.UseVisualStyleBackColor = true;
            this.radioButtonSelectedDevices.CheckedChanged += new EventHandler(this.radioButtonSelectedDevices_CheckedChanged);
            this.selectedIPControl.AllowInternalTab = false;
            this.selectedIPControl.AutoHeight = true;
            this.selectedIPControl.BackColor = SystemColors.Window;
            this.selectedIPControl.BorderStyle = BorderStyle.Fixed3D;
            this.selectedIPControl.Cursor = Cursors.IBeam;
            this.selectedIPControl.Location = new Point(129, 43);
            this.selectedIPControl.MinimumSize = new Size(108, 20);
            this.selectedIPControl.Name = "selectedIPControl";
            this.selectedIPControl.ReadOnly = false;
            this.selectedIPControl.Size = new Size(115, 20);
            this.selectedIPControl.TabIndex = 3;
            this.selectedIPControl.Text = "...";
            this.toolTipCiscoTab.SetToolTip(this.selectedIPControl, "Device IP address");
            this.selectedIPControl.TextChanged += new EventHandler(this.selectedIPControl_TextChanged);
            this.selectedDeviceDeleteButton.Enabled = false;
            this.selectedDeviceDeleteButton.ForeColor = SystemColors.ActiveCaptionText;
            this.selectedDeviceDeleteButton.Image = (Image)componentResourceManager.GetObject("selectedDeviceDeleteButton.Image");
            this.selectedDeviceDeleteButton.Location = new Point(470, 66);
            this.selectedDeviceDeleteButton.Name = "selectedDeviceDeleteButton";
            this.selectedDeviceDeleteButton.Size = new Size(24, 23);
            this.selectedDeviceDeleteButton.TabIndex = 6;
            this.toolTipCiscoTab.SetToolTip(this.selectedDeviceDeleteButton, "Remove selected device from list");
            this.selectedDeviceDeleteButton.UseVisualStyleBackColor = true;
            this.selectedDeviceDeleteButton.Click += new EventHandler(this.selectedDeviceDeleteButton_Click);
            this.panelUsingConfigFiles.Controls.Add(this.radioButtonConfigTFTPSNMP);
            this.panelUsingConfigFiles.Controls.Add(this.labelUsing);
            this.panelUsingConfigFiles.Controls.Add(this.numericUpDownTimeout);
            this.panelUsingConfigFiles.Controls.Add(this.labelNoteTelnet2);
            this.panelUsingConfigFiles.Controls.Add(this.labelConfig1);
            this.panelUsingConfigFiles.Controls.Add(this.labelConfig4);
            this.panelUsingConfigFiles.Controls.Add(this.numericUpDownRetries);
            this.panelUsingConfigFiles.Controls.Add(this.labelConfig3);
            this.panelUsingConfigFiles.Controls.Add(this.radioButtonConfigTelnetSSH);
            this.panelUsingConfigFiles.Controls.Add(this.timepuCiscotLabel);
            this.panelUsingConfigFiles.Controls.Add(this.retriesLabel);
            this.panelUsingConfigFiles.Controls.Add(this.labelConfig2);
            this.panelUsingConfigFiles.Controls.Add(this.labelNoteTelnet);
            this.panelUsingConfigFiles.Location = new Point(30, 44);
            this.panelUsingConfigFiles.Name = "panelUsingConfigFiles";
            this.panelUsingConfigFiles.Size = new Size(505, 110);
            this.panelUsingConfigFiles.TabIndex = 4;
            this.radioButtonConfigTFTPSNMP.AutoSize = true;
            this.radioButtonConfigTFTPSNMP.Location = new Point(8, 44);
            this.radioButtonConfigTFTPSNMP.Name = "radioButtonConfigTFTPSNMP";
            this.radioButtonConfigTFTPSNMP.Size = new Size(88, 17);
            this.radioButtonConfigTFTPSNMP.TabIndex = 2;
            this.radioButtonConfigTFTPSNMP.Text = "TFTP/SNMP";
            this.toolTipCiscoTab.SetToolTip(this.radioButtonConfigTFTPSNMP, "Use TFTP/SNMP to download configuration files, see SNMP settings");
            this.radioButtonConfigTFTPSNMP.UseVisualStyleBackColor = true;
            this.labelUsing.AutoSize = true;
            this.labelUsing.Location = new Point(5, 3);
            this.labelUsing.Name = "labelUsing";
            this.labelUsing.Size = new Size(37, 13);
            this.labelUsing.TabIndex = 0;
            this.labelUsing.Text = "Using:";
            this.numericUpDownTimeout.Increment = new Decimal(new int[4]
            {
        500,
        0,
        0,
        0
            });
            this.numericUpDownTimeout.Location = new Point(125, 90);
            this.numericUpDownTimeout.Maximum = new Decimal(new int[4]
            {
        20000,
        0,
        0,
        0
            });
            this.numericUpDownTimeout.Minimum = new Decimal(new int[4]
            {
        500,
        0,
        0,
        0
            });
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.Size = new Size(61, 20);
            this.numericUpDownTimeout.TabIndex = 6;
            this.numericUpDownTimeout.Value = new Decimal(new int[4]
            {
        3000,
        0,
        0,
        0
            });
            this.labelNoteTelnet2.AutoSize = true;
            this.labelNoteTelnet2.Location = new Point(200, 25);
            this.labelNoteTelnet2.Name = "labelNoteTelnet2";
            this.labelNoteTelnet2.Size = new Size(254, 13);
            this.labelNoteTelnet2.TabIndex = 8;
            this.labelNoteTelnet2.Text = "must be complete for this setting to function properly.";
            this.labelConfig1.AutoSize = true;
            this.labelConfig1.Location = new Point(203, 25);
            this.labelConfig1.Name = "labelConfig1";
            this.labelConfig1.Size = new Size(247, 13);
            this.labelConfig1.TabIndex = 4;
            this.labelConfig1.Text = "Note: Some desktop firewalls block TFTP protocol.";
            this.labelConfig4.AutoSize = true;
            this.labelConfig4.Location = new Point(204, 93);
            this.labelConfig4.Name = "labelConfig4";
            this.labelConfig4.Size = new Size(256, 13);
            this.labelConfig4.TabIndex = 11;
            this.labelConfig4.Text = "C:\\Program Files\\ExampleVendor\\Bin\\NFXTFTPServer.exe";
            this.numericUpDownRetries.Location = new Point(125, 66);
            this.numericUpDownRetries.Maximum = new Decimal(new int[4]
            {
        5,
        0,
        0,
        0
            });
            this.numericUpDownRetries.Name = "numericUpDownRetries";
            this.numericUpDownRetries.Size = new Size(37, 20);
            this.numericUpDownRetries.TabIndex = 4;
            this.numericUpDownRetries.Tag = "";
            this.numericUpDownRetries.Value = new Decimal(new int[4]
            {
        2,
        0,
        0,
        0
            });
            this.labelConfig3.AutoSize = true;
            this.labelConfig3.Location = new Point(202, 75);
            this.labelConfig3.Name = "labelConfig3";
            this.labelConfig3.Size = new Size(181, 13);
            this.labelConfig3.TabIndex = 10;
            this.labelConfig3.Text = "allow bidirectional TFTP requests for:";
            this.radioButtonConfigTelnetSSH.AutoSize = true;
            this.radioButtonConfigTelnetSSH.Checked = true;
            this.radioButtonConfigTelnetSSH.Location = new Point(8, 21);
            this.radioButtonConfigTelnetSSH.Name = "radioButtonConfigTelnetSSH";
            this.radioButtonConfigTelnetSSH.Size = new Size(82, 17);
            this.radioButtonConfigTelnetSSH.TabIndex = 1;
            this.radioButtonConfigTelnetSSH.TabStop = true;
            this.radioButtonConfigTelnetSSH.Text = "Telnet/SSH";
            this.toolTipCiscoTab.SetToolTip(this.radioButtonConfigTelnetSSH, "Use Telnet/SSH to download configuration files, see Telnet/SSH settings");
            this.radioButtonConfigTelnetSSH.UseVisualStyleBackColor = true;
            this.radioButtonConfigTelnetSSH.CheckedChanged += new EventHandler(this.radioButtonConfigTelnetSSH_CheckedChanged);
            this.timepuCiscotLabel.AutoSize = true;
            this.timepuCiscotLabel.Location = new Point(39, 90);
            this.timepuCiscotLabel.Name = "timepuCiscotLabel";
            this.timepuCiscotLabel.Size = new Size(70, 13);
            this.timepuCiscotLabel.TabIndex = 5;
            this.timepuCiscotLabel.Text = "Timeout (ms):";
            this.retriesLabel.AutoSize = true;
            this.retriesLabel.Location = new Point(39, 68);
            this.retriesLabel.Name = "retriesLabel";
            this.retriesLabel.Size = new Size(43, 13);
            this.retriesLabel.TabIndex = 3;
            this.retriesLabel.Text = "Retries:";
            this.labelConfig2.AutoSize = true;
            this.labelConfig2.Location = new Point(200, 57);
            this.labelConfig2.Name = "labelConfig2";
            this.labelConfig2.Size = new Size(251, 13);
            this.labelConfig2.TabIndex = 9;
            this.labelConfig2.Text = "You might need to configure your desktop firewall to";
            this.labelNoteTelnet.AutoSize = true;
            this.labelNoteTelnet.Location = new Point(199, 8);
            this.labelNoteTelnet.Name = "labelNoteTelnet";
            this.labelNoteTelnet.Size = new Size(262, 13);
            this.labelNoteTelnet.TabIndex = 7;
            this.labelNoteTelnet.Text = "Note: The Login Settings pane in the Telnet/SSH tab ";
            this.groupBoxScopeConfigFiles.Controls.Add(this.checkBoxCDSAnalyze);
            this.groupBoxScopeConfigFiles.Controls.Add(this.checkBoxRetrieveIPPhone);
            this.groupBoxScopeConfigFiles.Location = new Point(11, 278);
            this.groupBoxScopeConfigFiles.Name = "groupBoxScopeConfigFiles";
            this.groupBoxScopeConfigFiles.Size = new Size(561, 59);
            this.groupBoxScopeConfigFiles.TabIndex = 1;
            this.groupBoxScopeConfigFiles.TabStop = false;
            this.groupBoxScopeConfigFiles.Text = "Settings";
            this.checkBoxCDSAnalyze.AutoSize = true;
            this.checkBoxCDSAnalyze.Location = new Point(11, 37);
            this.checkBoxCDSAnalyze.Name = "checkBoxCDSAnalyze";
            this.checkBoxCDSAnalyze.Size = new Size(213, 17);
            this.checkBoxCDSAnalyze.TabIndex = 1;
            this.checkBoxCDSAnalyze.Text = "Enable Cisco SmartAdvisor (CSA)";
            this.checkBoxCDSAnalyze.UseVisualStyleBackColor = true;
            this.checkBoxCDSAnalyze.CheckedChanged += new EventHandler(this.checkBoxCDSAnalyze_CheckedChanged);
            this.checkBoxRetrieveIPPhone.AutoSize = true;
            this.checkBoxRetrieveIPPhone.Location = new Point(11, 19);
            this.checkBoxRetrieveIPPhone.Name = "checkBoxRetrieveIPPhone";
            this.checkBoxRetrieveIPPhone.Size = new Size(184, 17);
            this.checkBoxRetrieveIPPhone.TabIndex = 0;
            this.checkBoxRetrieveIPPhone.Text = "Retrieve IP phones configuration.";
            this.checkBoxRetrieveIPPhone.UseVisualStyleBackColor = true;
            this.groupBoxNetAuthentication.Controls.Add(this.checkBoxNetAuthentication);
            this.groupBoxNetAuthentication.Location = new Point(11, 342);
            this.groupBoxNetAuthentication.Name = "groupBoxNetAuthentication";
            this.groupBoxNetAuthentication.Size = new Size(561, 36);
            this.groupBoxNetAuthentication.TabIndex = 2;
            this.groupBoxNetAuthentication.TabStop = false;
            this.groupBoxNetAuthentication.Text = "Brand Protection";
            this.groupBoxNetAuthentication.Enter += new EventHandler(this.groupBox1_Enter);
            this.checkBoxNetAuthentication.AutoSize = true;
            this.checkBoxNetAuthentication.Location = new Point(11, 16);
            this.checkBoxNetAuthentication.Name = "checkBoxNetAuthentication";
            this.checkBoxNetAuthentication.Size = new Size(166, 17);
            this.checkBoxNetAuthentication.TabIndex = 0;
            this.checkBoxNetAuthentication.Text = "Collect Brand Protection Data";
            this.checkBoxNetAuthentication.UseVisualStyleBackColor = true;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxNetAuthentication);
            this.Controls.Add(this.groupBoxScopeConfigFiles);
            this.Controls.Add(this.groupBoxDLSettings);
            this.Name = nameof(CiscoConfigTab);
            this.Size = new Size(584, 389);
            this.groupBoxDLSettings.ResumeLayout(false);
            this.groupBoxDLSettings.PerformLayout();
            this.panelScopeConfigFiles.ResumeLayout(false);
            this.panelScopeConfigFiles.PerformLayout();
            this.panelUsingConfigFiles.ResumeLayout(false);
            this.panelUsingConfigFiles.PerformLayout();
            this.numericUpDownTimeout.EndInit();
            this.numericUpDownRetries.EndInit();
            this.groupBoxScopeConfigFiles.ResumeLayout(false);
            this.groupBoxScopeConfigFiles.PerformLayout();
            this.groupBoxNetAuthentication.ResumeLayout(false);
            this.groupBoxNetAuthentication.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
