/*
 * Renders a read-only summary of the discovery settings that the owning Main form exposes through
 * its Configuration object: scan mode, seeds, included and excluded addresses, protocol readiness
 * icons and import options. LoadConfiguration drives everything: it first wipes the display with
 * ClearConfiguration and then repopulates labels from local parameters. The helper loaders append
 * text with +=, so that clear-then-load order is what stops a reload from duplicating entries. The
 * include and exclude item counters are fields because several loader calls share one display cap.
 * The form's Load event triggers the first display, and the Configure button reloads after the
 * settings dialog closes.
 */
using EADAPI;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using System.ComponentModel;

namespace EADGUI
{
    public class SettingsTabControl : UserControl
    {
        #region Private members

        private Main _mainForm;
        /// <summary>
        /// Number of entries already written to addAddressesContentLabel; the subnet list, the
        /// imported device XML and the advanced ranges all add to it, so the cap of 3 applies to
        /// their combined total.
        /// </summary>
        private int _numOfIncludeItems;
        /// <summary>
        /// Same counter for excludeAddressesContentLabel, shared by the excluded subnet and
        /// excluded device lists.
        /// </summary>
        private int _numOfExcludeItems;
        /// <summary>
        /// Appended in place of the next entry once a label's display cap is reached, after which
        /// that loader stops.
        /// </summary>
        private const string AND_MORE = "And more...";
        private const string ALL_DEVICES = "All Devices";
        private const string SNMP_DEVICES = "SNMP Devices";
        private const string USER_DEFINED = "User Defined";
        private const string AUTO_IMPORT = "Auto-import";
        private const string REVIEW_RESULTS = "Review results before import";
        #endregion

        #region Designer members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HelpProvider tabsHelpProvider;
        private System.Windows.Forms.Button configureBtn;
        private System.Windows.Forms.Label settingsLabel;
        private System.Windows.Forms.Label netToScanLabel;
        private System.Windows.Forms.Label seedLabel;
        private System.Windows.Forms.Label seedIconLabel;
        private System.Windows.Forms.Label seedContentLabel;
        private System.Windows.Forms.Label addAddressesLabel;
        private System.Windows.Forms.Label excludeAddressesLabel;
        private System.Windows.Forms.Label excludeAddressesContentLabel;
        private System.Windows.Forms.Label AddAddressesIconLabel;
        private System.Windows.Forms.Label ExcludeAddressesIconLabel;
        private System.Windows.Forms.Label scanModeLabel;
        private System.Windows.Forms.Label SNMP1Label;
        private System.Windows.Forms.Label TelnetLabel;
        private System.Windows.Forms.Label SSHLabel;
        private System.Windows.Forms.Label SNMP3Label;
        private Infragistics.Win.UltraWinGrid.UltraGridPrintDocument ultraGridPrintDocument1;
        private System.Windows.Forms.Label SNMP3IconLabel;
        private System.Windows.Forms.Label SSHIconLabel;
        private System.Windows.Forms.Label TelnetIconLabel;
        private System.Windows.Forms.Label SNMP1IconLabel;
        private System.Windows.Forms.Label addAddressesContentLabel;
        private System.Windows.Forms.Label importLabel;
        private System.Windows.Forms.Label importModeContentLabel;
        private System.Windows.Forms.Label importScopeLabel;
        private System.Windows.Forms.Label importScopeContentLabel;
        private System.Windows.Forms.Label importModeLabel;
        private System.Windows.Forms.Label CDSLabel;
        private System.Windows.Forms.Label CDSIconLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label SNMPv2cLable;
        private System.Windows.Forms.Label SNMP2IconLabel;
        private System.Windows.Forms.ToolTip toolTipSettingsTab;
        private System.Windows.Forms.Label TelnetSshQueryLabel;
        private System.Windows.Forms.Label TelnetSshIconLabel;
        #endregion

        #region Member accessors
        public Main MainForm
        {
            get { return _mainForm; }
        }
        #endregion
        public SettingsTabControl(Main MainForm)
        {
            InitializeComponent();

            _mainForm = MainForm;
            _numOfIncludeItems = 0;
            _numOfExcludeItems = 0;
            // The help file is resolved relative to the application directory, so F1 help on this
            // control finds the .chm next to the executable.
            string appDir = EADEngine.GetAppDir();
            this.tabsHelpProvider.HelpNamespace = Path.Combine(appDir, "Netedit.chm") ;

            // Outside the RunUnderDX mode the title is replaced and the import section is hidden,
            // although LoadConfiguration still fills the hidden import labels.
            if (!EADEngine.RunUnderDX)
            {
                this.settingsLabel.Text = "Solbetia Collection Engine";
                HideImportSettings();
            }
        }

        #region UI controls

        /// <summary>
        /// Hide the import settings display
        /// </summary>
        private void HideImportSettings()
        {
            // Only visibility changes here; the text of these labels is still written by
            // LoadConfiguration.
            importLabel.Visible = false;
            importModeLabel.Visible = false;
            importModeContentLabel.Visible = false;
            importScopeLabel.Visible = false;
            importScopeContentLabel.Visible = false;

        }

        /// <summary>
        /// Display the server's current configuration
        /// </summary>
        public void LoadConfiguration()
        {
	        // Returning early here skips ClearConfiguration, so whatever was displayed before
	        // stays on screen when there are no local parameters to show.
	        if (_mainForm == null || !(_mainForm.Configuration.HasLocalParameters()))
		        return;
	
            // Required before any loader runs, because the seed, include and exclude helpers
            // append to the existing label text instead of replacing it.
            ClearConfiguration();

            NDConfiguration oNDConfiguration = _mainForm.Configuration;

            //Scan mode
            scanModeLabel.Text = oNDConfiguration.GetLocalParam("DiscoverRoutersOnly", "") == "1" ? Resources.IDS_QUIK_SCAN : Resources.IDS_FULL_SCAN;

            //Seed
            if ((ElterixConvert.ToInt32(oNDConfiguration.GetLocalParam("DiscoveryType", ""),10) & 2) > 0)
            {
                // Bit value 2 of DiscoveryType selects seed-based discovery; for example
                // DiscoveryType "3" has that bit set and shows the seed icon, while "1" does not.
                seedIconLabel.Image = Resources.seedIcon;

                string strSeed = oNDConfiguration.GetLocalParam("SeedRouter", "");
                // An empty SeedRouter parameter falls back to the running engine's seed router,
                // when an engine exists.
                if (strSeed == "" && EADEngine.CurrentEngine != null)
                    strSeed = EADEngine.CurrentEngine.GetSeedRouter();

                string strHop = oNDConfiguration.GetLocalParam("nHops", "");
                // A missing hop list defaults to "2", so a single seed is shown with 2 hops.
                if (strHop == "")
                    strHop = "2";

                LoadSeedItemsToListFromStr(strSeed, strHop);	
            }
            else
            {
                seedIconLabel.Image = Resources.noSeedIcon;
            }

            //Includes
            _numOfIncludeItems = 0;
            // Both counters are reset here rather than in ClearConfiguration, so they restart at
            // zero on every full load.
            _numOfExcludeItems = 0;
          
            // Argument pattern is (list, isSubnet, isInclude): SubnetsList entries are "net/mask"
            // pairs, AdvancedRangeList entries are shown as they are, ExcludeSubnets entries are
            // shown as they are and ExcludeDevices entries are "from-to" ranges.
            LoadItemsToListFromStr(oNDConfiguration.GetLocalParam("SubnetsList", ""), true, true);

            // Imported devices go between the subnets and the advanced ranges, so they take
            // include slots ahead of the ranges.
            LoadDevicesFromXML(oNDConfiguration.GetLocalParam("ImportedDeviceList", ""));
            //Advanced Ranges
            LoadItemsToListFromStr(oNDConfiguration.GetLocalParam("AdvancedRangeList", ""), false, true);

            //Excludes
            LoadItemsToListFromStr(oNDConfiguration.GetLocalParam("ExcludeSubnets", ""), true, false);
            LoadItemsToListFromStr(oNDConfiguration.GetLocalParam("ExcludeDevices", ""), false, false);

            //SNMP Setting
            string strSNMPComm = oNDConfiguration.GetLocalParam("SNMPCommunity", "");


            Image img = Resources.ok;
            // When the community string carries snmpVer markers, each version's icon is set
            // independently by substring match. For example "...snmpVer=v2c..." lights only
            // SNMPv2c.
            if (strSNMPComm.Contains("snmpVer="))
            {
                if (strSNMPComm.Contains("snmpVer=v1"))
                    SNMP1IconLabel.Image = img;
                if (strSNMPComm.Contains("snmpVer=v2c"))
                    SNMP2IconLabel.Image = img;
                if (strSNMPComm.Contains("snmpVer=v3"))
                    SNMP3IconLabel.Image = img;
            }
            else
            {
                // Without markers, any community string counts as SNMPv1 and any SNMPV3Params
                // value counts as SNMPv3; SNMPv2c is never lit in this branch.
                if (!string.IsNullOrEmpty(strSNMPComm))
                    SNMP1IconLabel.Image = img;

                if (oNDConfiguration.GetLocalParam("SNMPV3Params", "") != "")
                    SNMP3IconLabel.Image = img;
            }


            // Telnet / SSH

            // Protocol flags
            bool bPullTelnet = oNDConfiguration.GetLocalParam("PullTelnet", "") == "1";
            bool bPullConfigFilesTelnet = oNDConfiguration.GetLocalParam("PullConfigFilesTelnet", "") == "1";
            bool bTelnetUsername = oNDConfiguration.GetLocalParam("TelnetUsername", "") != "";
            bool bTelnetPassword = oNDConfiguration.GetLocalParam("TelnetPassword", "") != "";
            // Any nonzero AnalyzeCDS value counts as enabled.
            bool bAnalyzeCDS = ElterixConvert.ToInt32(oNDConfiguration.GetLocalParam("AnalyzeCDS", ""),10)==0?false:true;

            // "SSH Only" suppresses the Telnet icon entirely, leaving it blank from
            // ClearConfiguration.
            if (oNDConfiguration.GetLocalParam("ProtocolOrder", "") != "SSH Only")
            {
                // Green only when some Telnet-based feature is on and both username and password
                // exist. A warning appears when anything is partially set, for example a username
                // with no feature enabled. If nothing is set, the icon stays blank.
                if ((bPullTelnet || bPullConfigFilesTelnet || bAnalyzeCDS) && bTelnetUsername && bTelnetPassword)
                    TelnetIconLabel.Image = Resources.ok;
                else if (bPullTelnet || bPullConfigFilesTelnet || bAnalyzeCDS || bTelnetUsername || bTelnetPassword)
                {
                    TelnetIconLabel.Image = Resources.warning;
                    toolTipSettingsTab.SetToolTip(TelnetIconLabel, Resources.IDS_INCOMPLETE_TELNET_TOOLTIP);
                    
                }
            }

            // Mirror of the Telnet block: "Telnet Only" suppresses the SSH icon, and the same
            // Telnet flags and credentials decide its state.
            if (oNDConfiguration.GetLocalParam("ProtocolOrder", "") != "Telnet Only")
            {
                if ((bPullTelnet || bPullConfigFilesTelnet || bAnalyzeCDS) && bTelnetUsername && bTelnetPassword)
                    SSHIconLabel.Image = Resources.ok;
                else if (bPullTelnet || bPullConfigFilesTelnet || bAnalyzeCDS || bTelnetUsername || bTelnetPassword)
                {
                    SSHIconLabel.Image = Resources.warning;
                    toolTipSettingsTab.SetToolTip(SSHIconLabel, Resources.IDS_INCOMPLETE_SSH_TOOLTIP);
                }
            }
            
            // enable password (comma delimited list)
            string[] TelnetPasswords = oNDConfiguration.GetLocalParam("TelnetEnablePassword", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Empty entries are already removed by the split, so in practice any entry in the
            // list, even a single space, sets this flag.
            bool bTelnetEnablePassword = false;
            foreach (string strTelnetPassword in TelnetPasswords)
            {
                if (!string.IsNullOrEmpty(strTelnetPassword))
                {
                    bTelnetEnablePassword = true;
                    break;
                }
            }

            // display OK if ((running config through telnet or ssh) and (username and password are present) and 
            //               (running config through telnet and enable pwd present) or 
            //                (running config doesn't go through Telnet at all))
            if (bPullTelnet || bPullConfigFilesTelnet)
            {
                // Green needs a username and password, plus an enable password only when
                // configuration files are pulled. For example, PullTelnet=1 and
                // PullConfigFilesTelnet=0 with credentials is green without an enable password,
                // while PullConfigFilesTelnet=1 with no enable password is a warning.
                if (bTelnetUsername && bTelnetPassword && ((bPullConfigFilesTelnet && bTelnetEnablePassword) || !bPullConfigFilesTelnet))
                    TelnetSshIconLabel.Image = Resources.ok;
                else
                {
                    TelnetSshIconLabel.Image = Resources.warning;
                    toolTipSettingsTab.SetToolTip(TelnetSshIconLabel, Resources.IDS_INCOMPLETE_CLI_TOOLTIP);
                }
            }

            // CDS
            if(bAnalyzeCDS)
            {
                // CDS analysis needs all three credentials, including the enable password,
                // regardless of the pull flags.
                if (bTelnetUsername && bTelnetPassword && bTelnetEnablePassword)
                    CDSIconLabel.Image = Resources.ok;
                else
                {
                    CDSIconLabel.Image = Resources.warning;
                    toolTipSettingsTab.SetToolTip(CDSIconLabel, Resources.IDS_CDS_CREDENTIALS_TOOLTIP);
                }
            }

            //Import settings
            // Display import mode Label
            
            importModeContentLabel.Text = (oNDConfiguration.GetLocalParam("ImportAfterRunAuto", "") == "1") ? AUTO_IMPORT : REVIEW_RESULTS;

            //Display import scope label
            int lImportFilter = (ElterixConvert.ToInt32(oNDConfiguration.GetLocalParam("ImportFilter", ""),10) & (~(128 + 64 + 32 + 16)));

            // ImportFilter is masked to drop the 16, 32, 64 and 128 bits before matching. For
            // example 81 becomes 81 & ~240 = 1, which shows "All Devices", and 18 becomes 2, which
            // shows "SNMP Devices"; any other remainder is "User Defined".
            if (lImportFilter == 1)
                importScopeContentLabel.Text = ALL_DEVICES;
            else if (lImportFilter == 2)
                importScopeContentLabel.Text = SNMP_DEVICES;
            else
                importScopeContentLabel.Text = USER_DEFINED;

            //Cli queries. Deserialize CLI XML if needed.
            if ((bPullTelnet || bPullConfigFilesTelnet || bAnalyzeCDS) && MainForm.CliData.Tables.Count > 0 && MainForm.CliData.Tables[CliDB.CONFIG_COMMAND_TABLE_NAME] != null && MainForm.CliData.Tables[CliDB.CONFIG_COMMAND_TABLE_NAME].Rows.Count == 0)
            {
                // The commands are read only when a CLI feature is on and the configuration
                // command table exists but has no rows. Once it holds rows, later reloads skip
                // this block. The Tables.Count check runs first so the name lookup is only made on
                // a populated data set.
                bool bAdvancedPortSettings = oNDConfiguration.GetLocalParam("DiscoverAdvancedPortSettings", "") == "1";
                
                // Accessing parsed commands via static object will remove direct dependency to Solbetia Discovery
                // Telne/Ssh Dependent Commands are Read as Well in this Call
                BindingList<CliCommand> blCliArray = new BindingList<CliCommand>(CliXml.ReadAllCommands(bAnalyzeCDS, bPullConfigFilesTelnet, bAdvancedPortSettings));

                // Save Commands into CliData
                if (MainForm.CliData != null) 
                    MainForm.CliData.Dispose();
                // The data set built from the freshly read commands is stored on the main form's
                // Configuration.
                MainForm.Configuration.CliData = CliDB.SaveCommandsIntoDataSet(blCliArray,MainForm.CliData);

            }
        }

        /// <summary>
        /// Append a comma delimited list of addresses to the include or exclude label
        /// </summary>
        private void LoadItemsToListFromStr(string strList, bool bSubnet, bool bInclude)
        {

            // Comma-split with empty entries dropped, so an empty parameter adds nothing and
            // leaves the counters unchanged.
            string[] arrList = strList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string strFrom;
            string strTo;
            string strNetwork = "";
            foreach (string strItem in arrList)
            {
                if (bInclude)
                {
                    //item format = from/to
                    if (bSubnet)
                    {
                        // An include subnet "N/M" is shown as "N / M"; each entry is expected to
                        // contain a '/'.
                        string[] subStr = strItem.Split(new char[] { '/' });
                        strFrom = subStr[0];
                        strTo = subStr[1];

                        strNetwork = strFrom + " / " + strTo;
                    }
                    else
                    {
                        strNetwork = strItem;
                    }

                    // Entries are written with a blank line after each. The fourth entry across
                    // all include sources is replaced by AND_MORE and ends this call.
                    if (_numOfIncludeItems < 3)
                    {
                        addAddressesContentLabel.Text += strNetwork + "\n\n";
                        _numOfIncludeItems++;
                    }
                    else
                    {
                        addAddressesContentLabel.Text += AND_MORE;
                        return;
                    }
                }
                else
                {
                    //item format = from-to
                    if (!bSubnet)
                    {
                        // An exclude device "A-B" is shown as "A - B", and a bare "A" is shown as
                        // "A". Only the first two '-' separated parts are used.
                        string[] subStr = strItem.Split(new char[] { '-' });
                        strFrom = subStr[0];
                        strNetwork = strFrom;

                        strTo = string.Empty;
                        if (subStr.Length > 1)
                            strTo = subStr[1];

                        if (!strTo.Equals(string.Empty))
                            strNetwork += " - " + strTo;
                    }
                    else
                    {
                        strNetwork = strItem;
                    }

                    // Same cap of 3 as the include side, using the exclude counter.
                    if (_numOfExcludeItems < 3)
                    {
                        excludeAddressesContentLabel.Text += strNetwork + "\n\n";
                        _numOfExcludeItems++;
                    }
                    else
                    {
                        excludeAddressesContentLabel.Text += AND_MORE;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Append the seed routers and their hop counts to the seed label
        /// </summary>
        private void LoadSeedItemsToListFromStr(string strSeedList, string strHopList)
        {
            // Seeds and hop counts are paired by position, and the loop stops at the shorter list.
            // For example seeds "A,B,C" with hops "3" shows only "A, 3 hop(s)". The cap here is 2
            // and is local to this call, unlike the shared include and exclude counters.
            string[] arrSeeds = strSeedList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] arrHops = strHopList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int nItemDisplayed = 0;

            for (int i = 0; i < arrSeeds.Length && i < arrHops.Length; i++)
            {
                // With seeds "A,B,C" and hops "1,2,3", the lines for A and B are written, then the
                // third pair appends AND_MORE and stops.
                if (nItemDisplayed < 2)
                {
                    seedContentLabel.Text += arrSeeds[i] + ", " + arrHops[i] + " hop(s)\n\n";
                    nItemDisplayed++;
                }
                else
                {
                    seedContentLabel.Text += AND_MORE;
                    return;
                }
            }
        }

        /// <summary>
        /// Append the devices of an XML device list to the include label
        /// </summary>
        private void LoadDevicesFromXML(string strXML)
        {
            // An empty parameter is skipped before parsing, because LoadXml would reject an empty
            // string.
            if (strXML.Equals(string.Empty))
                return;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strXML);
            // Every "node" element anywhere under the root is treated as one device, in document
            // order.
            XmlNodeList deviceNodeList = xmlDoc.DocumentElement.GetElementsByTagName("node");
            for (int i = 0; i < deviceNodeList.Count; i++)
            {
                XmlNode xmlNode = deviceNodeList[i];
                string strIPAddress = string.Empty;
                string strToIPAddress = string.Empty;
                string strNetwork = string.Empty;

                if (xmlNode.Attributes["IPAddress"] != null)
                    strIPAddress = xmlNode.Attributes["IPAddress"].Value;

                // The hostName attribute is used only when IPAddress is missing or empty.
                // Otherwise the entry is the IP address, optionally followed by " - " and
                // ToIPAddress. A node with none of these attributes still takes a slot and adds an
                // empty line.
                if (strIPAddress.Equals(string.Empty) && xmlNode.Attributes["hostName"] != null)
                    strNetwork = xmlNode.Attributes["hostName"].Value;
                else
                {
                    if (xmlNode.Attributes["ToIPAddress"] != null)
                        strToIPAddress = xmlNode.Attributes["ToIPAddress"].Value;

                    strNetwork = strIPAddress;

                    if (!strToIPAddress.Equals(string.Empty))
                        strNetwork += " - " + strToIPAddress;
                }


                // Shares _numOfIncludeItems with the subnet and advanced range lists, so devices
                // count toward the same cap of 3.
                if (_numOfIncludeItems < 3)
                {
                    addAddressesContentLabel.Text += strNetwork + "\n\n";
                    _numOfIncludeItems++;
                }
                else
                {
                    addAddressesContentLabel.Text += AND_MORE;
                    return;
                }
            }

        }

        public void ClearConfiguration()
        {
            // Resets every appended label and every status icon, and removes all tooltips, so
            // icons that are not re-evaluated on the next load show as blank. The scan mode and
            // seed icon are not reset here because LoadConfiguration always overwrites them.
            seedContentLabel.Text = "";
            addAddressesContentLabel.Text = "";
            excludeAddressesContentLabel.Text = "";
            SNMP1IconLabel.Image = null;
            SNMP2IconLabel.Image = null;
            SNMP3IconLabel.Image = null;
            TelnetIconLabel.Image = null;
            SSHIconLabel.Image = null;
            TelnetSshIconLabel.Image = null;
            CDSIconLabel.Image = null;
            importScopeContentLabel.Text = "";
            importModeContentLabel.Text = "";
            toolTipSettingsTab.RemoveAll();

        }

        #endregion

        #region GUI events handler
        /// <summary>
        /// Open the Settings dialog to change setting values
        /// </summary>
        private void configureBtn_Click(object sender, EventArgs e)
        {
            // The dialog is modal. The display is reloaded however it was closed, so a cancelled
            // dialog simply redraws the current values.
            SettingsDialog changeSetting = new SettingsDialog(_mainForm);
            changeSetting.ShowDialog();

            //Reload again
            LoadConfiguration();

            //set DefaultSettingsButton is always to enable
            _mainForm.EnableLoadingDefaultSettings(true);   
        }

        private void SettingsTabControl_Load(object sender, EventArgs e)
        {
            // In the designer there is no real main form or engine to read from, so loading is
            // skipped.
            if (this.DesignMode) return;  

            LoadConfiguration();
        }

        public void EnableChangeConfiguration(bool bEnable)
        {
            // Only the Configure button is toggled; the displayed summary is unaffected.
            this.configureBtn.Enabled = bEnable;            
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container, which holds the tooltip and the print
        /// document, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. The content labels start empty and auto-sized, and the status
        /// icon labels start without images; LoadConfiguration fills both. The Load handler is
        /// attached last, which starts the first display.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsTabControl));
            this.tabsHelpProvider = new System.Windows.Forms.HelpProvider();
            this.configureBtn = new System.Windows.Forms.Button();
            this.settingsLabel = new System.Windows.Forms.Label();
            this.netToScanLabel = new System.Windows.Forms.Label();
            this.seedLabel = new System.Windows.Forms.Label();
            this.seedIconLabel = new System.Windows.Forms.Label();
            this.seedContentLabel = new System.Windows.Forms.Label();
            this.addAddressesLabel = new System.Windows.Forms.Label();
            this.excludeAddressesLabel = new System.Windows.Forms.Label();
            this.excludeAddressesContentLabel = new System.Windows.Forms.Label();
            this.AddAddressesIconLabel = new System.Windows.Forms.Label();
            this.ExcludeAddressesIconLabel = new System.Windows.Forms.Label();
            this.scanModeLabel = new System.Windows.Forms.Label();
            this.SNMP1Label = new System.Windows.Forms.Label();
            this.TelnetLabel = new System.Windows.Forms.Label();
            this.SSHLabel = new System.Windows.Forms.Label();
            this.SNMP3Label = new System.Windows.Forms.Label();
            this.ultraGridPrintDocument1 = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument(this.components);
            this.SNMP3IconLabel = new System.Windows.Forms.Label();
            this.SSHIconLabel = new System.Windows.Forms.Label();
            this.TelnetIconLabel = new System.Windows.Forms.Label();
            this.SNMP1IconLabel = new System.Windows.Forms.Label();
            this.addAddressesContentLabel = new System.Windows.Forms.Label();
            this.importLabel = new System.Windows.Forms.Label();
            this.importModeContentLabel = new System.Windows.Forms.Label();
            this.importScopeLabel = new System.Windows.Forms.Label();
            this.importScopeContentLabel = new System.Windows.Forms.Label();
            this.importModeLabel = new System.Windows.Forms.Label();
            this.CDSLabel = new System.Windows.Forms.Label();
            this.CDSIconLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SNMPv2cLable = new System.Windows.Forms.Label();
            this.SNMP2IconLabel = new System.Windows.Forms.Label();
            this.toolTipSettingsTab = new System.Windows.Forms.ToolTip(this.components);
            this.TelnetSshQueryLabel = new System.Windows.Forms.Label();
            this.TelnetSshIconLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // configureBtn
            // 
            this.configureBtn.BackColor = System.Drawing.Color.FromArgb(244, 243, 238);
            this.configureBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.configureBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configureBtn.Image = ((System.Drawing.Image)(resources.GetObject("configureBtn.Image")));
            this.configureBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.configureBtn.Location = new System.Drawing.Point(41, 7);
            this.configureBtn.Name = "configureBtn";
            this.configureBtn.Size = new System.Drawing.Size(88, 55);
            this.configureBtn.TabIndex = 0;
            this.configureBtn.Text = "&Configure";
            this.configureBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.configureBtn.UseVisualStyleBackColor = false;
            this.configureBtn.Click += new System.EventHandler(this.configureBtn_Click);
            // 
            // settingsLabel
            // 
            this.settingsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settingsLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.settingsLabel.Location = new System.Drawing.Point(161, 28);
            this.settingsLabel.Name = "settingsLabel";
            this.settingsLabel.Size = new System.Drawing.Size(244, 20);
            this.settingsLabel.TabIndex = 1;
            this.settingsLabel.Text = string.Format(Resources.IDS_AD_CAPTION) + " Settings";
            // 
            // netToScanLabel
            // 
            this.netToScanLabel.AutoSize = true;
            this.netToScanLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.netToScanLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.netToScanLabel.Location = new System.Drawing.Point(38, 73);
            this.netToScanLabel.Name = "netToScanLabel";
            this.netToScanLabel.Size = new System.Drawing.Size(124, 16);
            this.netToScanLabel.TabIndex = 2;
            this.netToScanLabel.Text = "Network to Scan:";
            // 
            // seedLabel
            // 
            this.seedLabel.AutoSize = true;
            this.seedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.seedLabel.Location = new System.Drawing.Point(80, 117);
            this.seedLabel.Name = "seedLabel";
            this.seedLabel.Size = new System.Drawing.Size(44, 15);
            this.seedLabel.TabIndex = 3;
            this.seedLabel.Text = "Seed:";
            // 
            // seedIconLabel
            // 
            this.seedIconLabel.Location = new System.Drawing.Point(38, 106);
            this.seedIconLabel.Name = "seedIconLabel";
            this.seedIconLabel.Size = new System.Drawing.Size(36, 35);
            this.seedIconLabel.TabIndex = 4;
            // 
            // seedContentLabel
            // 
            this.seedContentLabel.AutoSize = true;
            this.seedContentLabel.Location = new System.Drawing.Point(135, 119);
            this.seedContentLabel.Name = "seedContentLabel";
            this.seedContentLabel.Size = new System.Drawing.Size(0, 13);
            this.seedContentLabel.TabIndex = 5;
            // 
            // addAddressesLabel
            // 
            this.addAddressesLabel.AutoSize = true;
            this.addAddressesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addAddressesLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.addAddressesLabel.Location = new System.Drawing.Point(80, 196);
            this.addAddressesLabel.Name = "addAddressesLabel";
            this.addAddressesLabel.Size = new System.Drawing.Size(145, 15);
            this.addAddressesLabel.TabIndex = 6;
            this.addAddressesLabel.Text = "Additional Addresses:";
            // 
            // excludeAddressesLabel
            // 
            this.excludeAddressesLabel.AutoSize = true;
            this.excludeAddressesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.excludeAddressesLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.excludeAddressesLabel.Location = new System.Drawing.Point(80, 315);
            this.excludeAddressesLabel.Name = "excludeAddressesLabel";
            this.excludeAddressesLabel.Size = new System.Drawing.Size(140, 15);
            this.excludeAddressesLabel.TabIndex = 8;
            this.excludeAddressesLabel.Text = "Excluded Addresses:";
            // 
            // excludeAddressesContentLabel
            // 
            this.excludeAddressesContentLabel.AutoSize = true;
            this.excludeAddressesContentLabel.Location = new System.Drawing.Point(135, 341);
            this.excludeAddressesContentLabel.Name = "excludeAddressesContentLabel";
            this.excludeAddressesContentLabel.Size = new System.Drawing.Size(0, 13);
            this.excludeAddressesContentLabel.TabIndex = 9;
            // 
            // AddAddressesIconLabel
            // 
            this.AddAddressesIconLabel.Image = ((System.Drawing.Image)(resources.GetObject("AddAddressesIconLabel.Image")));
            this.AddAddressesIconLabel.Location = new System.Drawing.Point(39, 184);
            this.AddAddressesIconLabel.Name = "AddAddressesIconLabel";
            this.AddAddressesIconLabel.Size = new System.Drawing.Size(35, 36);
            this.AddAddressesIconLabel.TabIndex = 10;
            // 
            // ExcludeAddressesIconLabel
            // 
            this.ExcludeAddressesIconLabel.Image = ((System.Drawing.Image)(resources.GetObject("ExcludeAddressesIconLabel.Image")));
            this.ExcludeAddressesIconLabel.Location = new System.Drawing.Point(39, 305);
            this.ExcludeAddressesIconLabel.Name = "ExcludeAddressesIconLabel";
            this.ExcludeAddressesIconLabel.Size = new System.Drawing.Size(35, 30);
            this.ExcludeAddressesIconLabel.TabIndex = 11;
            // 
            // scanModeLabel
            // 
            this.scanModeLabel.AutoSize = true;
            this.scanModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scanModeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.scanModeLabel.Location = new System.Drawing.Point(469, 75);
            this.scanModeLabel.Name = "scanModeLabel";
            this.scanModeLabel.Size = new System.Drawing.Size(61, 13);
            this.scanModeLabel.TabIndex = 12;
            this.scanModeLabel.Text = "Scan mode";
            // 
            // SNMP1Label
            // 
            this.SNMP1Label.AutoSize = true;
            this.SNMP1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SNMP1Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SNMP1Label.Location = new System.Drawing.Point(411, 106);
            this.SNMP1Label.Name = "SNMP1Label";
            this.SNMP1Label.Size = new System.Drawing.Size(50, 13);
            this.SNMP1Label.TabIndex = 13;
            this.SNMP1Label.Text = "SNMPv1";
            // 
            // TelnetLabel
            // 
            this.TelnetLabel.AutoSize = true;
            this.TelnetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TelnetLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TelnetLabel.Location = new System.Drawing.Point(411, 187);
            this.TelnetLabel.Name = "TelnetLabel";
            this.TelnetLabel.Size = new System.Drawing.Size(37, 13);
            this.TelnetLabel.TabIndex = 14;
            this.TelnetLabel.Text = "Telnet";
            // 
            // SSHLabel
            // 
            this.SSHLabel.AutoSize = true;
            this.SSHLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSHLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SSHLabel.Location = new System.Drawing.Point(411, 214);
            this.SSHLabel.Name = "SSHLabel";
            this.SSHLabel.Size = new System.Drawing.Size(29, 13);
            this.SSHLabel.TabIndex = 15;
            this.SSHLabel.Text = "SSH";
            // 
            // SNMP3Label
            // 
            this.SNMP3Label.AutoSize = true;
            this.SNMP3Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SNMP3Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SNMP3Label.Location = new System.Drawing.Point(411, 160);
            this.SNMP3Label.Name = "SNMP3Label";
            this.SNMP3Label.Size = new System.Drawing.Size(50, 13);
            this.SNMP3Label.TabIndex = 16;
            this.SNMP3Label.Text = "SNMPv3";
            // 
            // ultraGridPrintDocument1
            // 
            this.ultraGridPrintDocument1.SettingsKey = "SettingsTabControl.ultraGridPrintDocument1";
            // 
            // SNMP3IconLabel
            // 
            this.SNMP3IconLabel.Location = new System.Drawing.Point(373, 155);
            this.SNMP3IconLabel.Name = "SNMP3IconLabel";
            this.SNMP3IconLabel.Size = new System.Drawing.Size(35, 23);
            this.SNMP3IconLabel.TabIndex = 17;
            // 
            // SSHIconLabel
            // 
            this.SSHIconLabel.Location = new System.Drawing.Point(373, 209);
            this.SSHIconLabel.Name = "SSHIconLabel";
            this.SSHIconLabel.Size = new System.Drawing.Size(35, 23);
            this.SSHIconLabel.TabIndex = 18;
            // 
            // TelnetIconLabel
            // 
            this.TelnetIconLabel.Location = new System.Drawing.Point(373, 182);
            this.TelnetIconLabel.Name = "TelnetIconLabel";
            this.TelnetIconLabel.Size = new System.Drawing.Size(35, 23);
            this.TelnetIconLabel.TabIndex = 19;
            // 
            // SNMP1IconLabel
            // 
            this.SNMP1IconLabel.Location = new System.Drawing.Point(373, 101);
            this.SNMP1IconLabel.Name = "SNMP1IconLabel";
            this.SNMP1IconLabel.Size = new System.Drawing.Size(35, 23);
            this.SNMP1IconLabel.TabIndex = 20;
            // 
            // addAddressesContentLabel
            // 
            this.addAddressesContentLabel.AutoSize = true;
            this.addAddressesContentLabel.Location = new System.Drawing.Point(135, 221);
            this.addAddressesContentLabel.Name = "addAddressesContentLabel";
            this.addAddressesContentLabel.Size = new System.Drawing.Size(0, 13);
            this.addAddressesContentLabel.TabIndex = 7;
            // 
            // importLabel
            // 
            this.importLabel.AutoSize = true;
            this.importLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.importLabel.Location = new System.Drawing.Point(366, 294);
            this.importLabel.Name = "importLabel";
            this.importLabel.Size = new System.Drawing.Size(112, 16);
            this.importLabel.TabIndex = 21;
            this.importLabel.Text = "Import Options:";
            // 
            // importModeContentLabel
            // 
            this.importModeContentLabel.AutoSize = true;
            this.importModeContentLabel.Location = new System.Drawing.Point(469, 329);
            this.importModeContentLabel.Name = "importModeContentLabel";
            this.importModeContentLabel.Size = new System.Drawing.Size(0, 13);
            this.importModeContentLabel.TabIndex = 22;
            // 
            // importScopeLabel
            // 
            this.importScopeLabel.AutoSize = true;
            this.importScopeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importScopeLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.importScopeLabel.Location = new System.Drawing.Point(411, 358);
            this.importScopeLabel.Name = "importScopeLabel";
            this.importScopeLabel.Size = new System.Drawing.Size(51, 15);
            this.importScopeLabel.TabIndex = 23;
            this.importScopeLabel.Text = "Scope:";
            // 
            // importScopeContentLabel
            // 
            this.importScopeContentLabel.AutoSize = true;
            this.importScopeContentLabel.Location = new System.Drawing.Point(469, 358);
            this.importScopeContentLabel.Name = "importScopeContentLabel";
            this.importScopeContentLabel.Size = new System.Drawing.Size(0, 13);
            this.importScopeContentLabel.TabIndex = 24;
            // 
            // importModeLabel
            // 
            this.importModeLabel.AutoSize = true;
            this.importModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importModeLabel.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.importModeLabel.Location = new System.Drawing.Point(411, 327);
            this.importModeLabel.Name = "importModeLabel";
            this.importModeLabel.Size = new System.Drawing.Size(47, 15);
            this.importModeLabel.TabIndex = 25;
            this.importModeLabel.Text = "Mode:";
            // 
            // CDSLabel
            // 
            this.CDSLabel.AutoSize = true;
            this.CDSLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CDSLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CDSLabel.Location = new System.Drawing.Point(411, 269);
            this.CDSLabel.Name = "CDSLabel";
            this.CDSLabel.Size = new System.Drawing.Size(158, 13);
            this.CDSLabel.TabIndex = 15;
            this.CDSLabel.Text = "Cisco SmartAdvisor (CSA)";
            // 
            // CDSIconLabel
            // 
            this.CDSIconLabel.Location = new System.Drawing.Point(370, 265);
            this.CDSIconLabel.Name = "CDSIconLabel";
            this.CDSIconLabel.Size = new System.Drawing.Size(35, 23);
            this.CDSIconLabel.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 53, 106);
            this.label1.Location = new System.Drawing.Point(370, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 16);
            this.label1.TabIndex = 26;
            this.label1.Text = "Scan options:";
            // 
            // SNMPv2cLable
            // 
            this.SNMPv2cLable.AutoSize = true;
            this.SNMPv2cLable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SNMPv2cLable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SNMPv2cLable.Location = new System.Drawing.Point(411, 133);
            this.SNMPv2cLable.Name = "SNMPv2cLable";
            this.SNMPv2cLable.Size = new System.Drawing.Size(56, 13);
            this.SNMPv2cLable.TabIndex = 27;
            this.SNMPv2cLable.Text = "SNMPv2c";
            // 
            // SNMP2IconLabel
            // 
            this.SNMP2IconLabel.Location = new System.Drawing.Point(373, 128);
            this.SNMP2IconLabel.Name = "SNMP2IconLabel";
            this.SNMP2IconLabel.Size = new System.Drawing.Size(35, 23);
            this.SNMP2IconLabel.TabIndex = 28;
            // 
            // TelnetSshQueryLabel
            // 
            this.TelnetSshQueryLabel.AutoSize = true;
            this.TelnetSshQueryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TelnetSshQueryLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TelnetSshQueryLabel.Location = new System.Drawing.Point(411, 242);
            this.TelnetSshQueryLabel.Name = "TelnetSshQueryLabel";
            this.TelnetSshQueryLabel.Size = new System.Drawing.Size(54, 13);
            this.TelnetSshQueryLabel.TabIndex = 29;
            this.TelnetSshQueryLabel.Text = "CLI Query";
            // 
            // TelnetSshIconLabel
            // 
            this.TelnetSshIconLabel.Location = new System.Drawing.Point(370, 238);
            this.TelnetSshIconLabel.Name = "TelnetSshIconLabel";
            this.TelnetSshIconLabel.Size = new System.Drawing.Size(35, 23);
            this.TelnetSshIconLabel.TabIndex = 30;
            // 
            // SettingsTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(244, 243, 238);
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.TelnetSshIconLabel);
            this.Controls.Add(this.TelnetSshQueryLabel);
            this.Controls.Add(this.SNMP2IconLabel);
            this.Controls.Add(this.SNMPv2cLable);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.importModeLabel);
            this.Controls.Add(this.importScopeContentLabel);
            this.Controls.Add(this.importScopeLabel);
            this.Controls.Add(this.importModeContentLabel);
            this.Controls.Add(this.importLabel);
            this.Controls.Add(this.SNMP1IconLabel);
            this.Controls.Add(this.TelnetIconLabel);
            this.Controls.Add(this.CDSIconLabel);
            this.Controls.Add(this.SSHIconLabel);
            this.Controls.Add(this.SNMP3IconLabel);
            this.Controls.Add(this.SNMP3Label);
            this.Controls.Add(this.CDSLabel);
            this.Controls.Add(this.SSHLabel);
            this.Controls.Add(this.TelnetLabel);
            this.Controls.Add(this.SNMP1Label);
            this.Controls.Add(this.scanModeLabel);
            this.Controls.Add(this.ExcludeAddressesIconLabel);
            this.Controls.Add(this.AddAddressesIconLabel);
            this.Controls.Add(this.excludeAddressesContentLabel);
            this.Controls.Add(this.excludeAddressesLabel);
            this.Controls.Add(this.addAddressesContentLabel);
            this.Controls.Add(this.addAddressesLabel);
            this.Controls.Add(this.seedContentLabel);
            this.Controls.Add(this.seedIconLabel);
            this.Controls.Add(this.seedLabel);
            this.Controls.Add(this.netToScanLabel);
            this.Controls.Add(this.settingsLabel);
            this.Controls.Add(this.configureBtn);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "SettingsTabControl";
            this.Size = new System.Drawing.Size(807, 424);
            this.Load += new System.EventHandler(this.SettingsTabControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
