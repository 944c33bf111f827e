/*
 * Holds the import options page: which discovered devices to import, how to handle conflicts with
 * existing discovery data, and the order used to match existing devices. LoadConfiguration reads
 * string values by key from MainForm.Configuration and sets the controls through the Set* helpers.
 * SaveConfiguration writes the controls back as integers under the same keys. The Click and
 * CheckedChanged handlers keep the device-type group and the contradiction notes in step with the
 * radio buttons. IsTabDataValid refuses a "Selected types" choice with no type checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;


namespace EADGUI
{
    public class ImportTab : ADTabPageControl
    {
        /// <summary>
        /// Keys passed to GetImportParam and SetImportParam, so loading and saving must use the
        /// same strings.
        /// </summary>
        public const string IMPORT_FILTER = "ImportFilter";
		public const string REPLACE_MODE = "ReplaceMode";
		public const string IMPORT_LAST_RUN_ONLY = "ImportLastRunOnly";
		public const string USE_INC_LAYOUT = "UseIncrementalLayout";
        public const string SEARCH_ORDER = "SearchOrder";
        public const string IMPORT_AUTO = "ImportAfterRunAuto";
        public const string IMPORT_SINGLE_DRAWING = "SingleDrawingImport";
        public const string IMPORT_ADVANCED_PORT_SETTINGS = "ImportAdvancedPortSettings";
        /// <summary>
        /// One integer holds the import filter: the low bits hold the mode (1 all, 2 SNMP), and
        /// bits inside IMPORT_FILTER_CATEGORY_MASK each flag a device category. For example,
        /// routers plus servers is 0x0010 | 0x0040 = 0x0050.
        /// </summary>
        public const int IMPORT_FILTER_ALL = 1;
        public const int IMPORT_FILTER_SNMP = 2;
        public const int IMPORT_FILTER_CATEGORY_MASK = 0x00F0;
        public const int IMPORT_FILTER_CATEGORY_ROUTERS = 0x0010;
        public const int IMPORT_FILTER_CATEGORY_HUBS = 0x0020;
        public const int IMPORT_FILTER_CATEGORY_SERVERS = 0x0040;        
        public const int IMPORT_FILTER_CATEGORY_ENDSTA = 0x0080;

        /// <summary>
        /// The values 0 and 1 of these enums are what is stored under REPLACE_MODE and
        /// SEARCH_ORDER.
        /// </summary>
        private enum EReplaceMode { REPLACE_NO_ASK, REPLACE_ONE_BY_ONE };
        private enum ESearchOrder { SEARCH_HMI, SEARCH_HIM };


        private IContainer components;
        private GroupBox importGroupBox;
        private Label devicesToImportLabel1;
        private CheckBox reviewResultsCheckBox;
        private CheckBox importNewOnlyCheckBox;
        private CheckBox workstationCheckBox;
        private CheckBox serversCheckBox;
        private CheckBox switchesCheckBox;
        private CheckBox routersCheckBox;
        private RadioButton selectedImportRadioButton;
        private RadioButton SNMPImportRadioButton;
        private RadioButton allImportRadioButton;
        private GroupBox selectedTypesGroupBox;
        private GroupBox existDiscoveryGroupBox;
        private Label existDiscoveryLabel1;
        private Label existDiscoveryLabel2;
        private CheckBox locateNewDevicesCheckBox;
        private RadioButton promptRadioButton;
        private RadioButton overrideRadioButton;
        private GroupBox matchGroupBox;
        private RadioButton hostIPMACRadioButton;
        private RadioButton hostMACIPRadioButton;
        private ToolTip toolTipImportTab;
        private Label labelContradiction1;
        private Label labelContradiction2;
        private Label labelContradiction3;
        private CheckBox singleDrawingImportCheckBox;
	    private CheckBox checkBoxImportAdvancedPortSettings;

        public static string[] LIST_OF_GLOBAL_SETTINGS = new string[]
        {            
            IMPORT_AUTO
        };

        public ImportTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns early when there is no MainForm or no local parameters, so the designer defaults
        /// stay in place. A value that fails int.TryParse leaves its controls unchanged. A flag
        /// counts as set only when it equals "1", so any other value clears its checkbox.
        /// </summary>
        protected override void LoadConfiguration()
        {
            if (MainForm == null)
                return;

            NDConfiguration configuration = MainForm.Configuration;
            if (!configuration.HasLocalParameters())
                return;

            // Any exception stops the remaining loads, but the settings already applied are kept.
            try
            {
                int nImportFilter;
                if (int.TryParse(configuration.GetImportParam(IMPORT_FILTER), out nImportFilter))
                    SetImportFilterMode(nImportFilter);

                importNewOnlyCheckBox.Checked = (configuration.GetImportParam(IMPORT_LAST_RUN_ONLY) == "1");
				int nReplaceMode;
				if (int.TryParse(configuration.GetImportParam(REPLACE_MODE), out nReplaceMode))
					SetReplaceForExistDevicesMode(nReplaceMode);

                locateNewDevicesCheckBox.Checked = (configuration.GetImportParam(USE_INC_LAYOUT) == "1");

                int nMatchCriteriaOrder;
                if (int.TryParse(configuration.GetImportParam(SEARCH_ORDER), out nMatchCriteriaOrder))
                    SetMatchCriteriaOrder(nMatchCriteriaOrder);
                // This checkbox is labelled "Auto-import after discovery", so it maps to
                // IMPORT_AUTO.
                reviewResultsCheckBox.Checked = (configuration.GetImportParam(IMPORT_AUTO) == "1");
                singleDrawingImportCheckBox.Checked = (configuration.GetImportParam(IMPORT_SINGLE_DRAWING) == "1");
                checkBoxImportAdvancedPortSettings.Checked = (configuration.GetImportParam(IMPORT_ADVANCED_PORT_SETTINGS) == "1");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike loading, this writes every key without checking HasLocalParameters.
        /// </summary>
        public override void SaveConfiguration()
        {
            if (MainForm == null)
                return;

            NDConfiguration configuration = MainForm.Configuration;

            configuration.SetImportParam(IMPORT_FILTER, GetImportFilterMode());
            configuration.SetImportParam(IMPORT_LAST_RUN_ONLY, importNewOnlyCheckBox.Checked ? 1 : 0);
            // Override stores 0 (REPLACE_NO_ASK). Any other state stores 1 (REPLACE_ONE_BY_ONE).
            configuration.SetImportParam(REPLACE_MODE, overrideRadioButton.Checked ? (int)EReplaceMode.REPLACE_NO_ASK : (int)EReplaceMode.REPLACE_ONE_BY_ONE);
            configuration.SetImportParam(USE_INC_LAYOUT, locateNewDevicesCheckBox.Checked ? 1 : 0);
            // MAC-before-IP stores 0 (SEARCH_HMI). Otherwise it stores 1.
            configuration.SetImportParam(SEARCH_ORDER, hostMACIPRadioButton.Checked ? (int)ESearchOrder.SEARCH_HMI : (int)ESearchOrder.SEARCH_HIM);
            configuration.SetImportParam(IMPORT_AUTO, reviewResultsCheckBox.Checked ? 1 : 0);
            configuration.SetImportParam(IMPORT_SINGLE_DRAWING, singleDrawingImportCheckBox.Checked ? 1 : 0);
            configuration.SetImportParam(IMPORT_ADVANCED_PORT_SETTINGS, checkBoxImportAdvancedPortSettings.Checked ? 1 : 0);
        }

        private void SetMatchCriteriaOrder(int nMatchCriteriaOrder)
        {
            // Only 0 selects MAC-before-IP. Any other number, such as 1 or 7, selects
            // IP-before-MAC.
            if (nMatchCriteriaOrder == (int)ESearchOrder.SEARCH_HMI)
                hostMACIPRadioButton.Checked = true;
            else
                hostIPMACRadioButton.Checked = true;
        }

        private void SetReplaceForExistDevicesMode(int nReplaceMode)
		{
			// Only 0 selects override and hides the notes. Every other value selects prompt and
			// shows them. promptRadioButton_CheckedChanged then sets the same visibility again.
			if (nReplaceMode == (int)EReplaceMode.REPLACE_NO_ASK)
            {
                overrideRadioButton.Checked = true;
                EnableContradictionNote(false);
            }
            else
            {
                promptRadioButton.Checked = true;
                EnableContradictionNote(true);
            }
		}

        private void SetImportFilterMode(int nImportFilter)
        {
            // The category bits are masked off so the mode can be read. For 0x0011, the mode is
            // 0x0011 & ~0x00F0 = 1, so "All" is chosen and the category bits are ignored. For
            // 0x0050, the mode is 0, so the default branch runs.
            switch (nImportFilter & ~IMPORT_FILTER_CATEGORY_MASK)
            {
                case IMPORT_FILTER_ALL:
                    allImportRadioButton.Checked = true;
                    selectedTypesGroupBox.Enabled = false;
                    break;

                case IMPORT_FILTER_SNMP:
                    SNMPImportRadioButton.Checked = true;
                    selectedTypesGroupBox.Enabled = false;
                    break;

                default:
                    selectedImportRadioButton.Checked = true;
                    selectedTypesGroupBox.Enabled = true;
                    // The category checkboxes are only ever checked here, never cleared, so boxes
                    // already checked stay checked.
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_ROUTERS) > 0)
                        routersCheckBox.Checked = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_HUBS) > 0)
                        switchesCheckBox.Checked = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_SERVERS) > 0)
                        serversCheckBox.Checked = true;
                    if ((nImportFilter & IMPORT_FILTER_CATEGORY_ENDSTA) > 0)
                        workstationCheckBox.Checked = true;
                    break;
            }
        }

        private int GetImportFilterMode()
        {
            // This is the inverse of SetImportFilterMode. "All" gives 1 and "SNMP" gives 2, and
            // both drop any checked categories. "Selected" with routers and switches gives 0x0010
            // | 0x0020 = 0x0030. "Selected" with nothing checked gives 0.
            int nImportFilter = 0;
            if (allImportRadioButton.Checked)
                nImportFilter = IMPORT_FILTER_ALL;
            else if (SNMPImportRadioButton.Checked)
                nImportFilter = IMPORT_FILTER_SNMP;
            else
            {
                if (routersCheckBox.Checked)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_ROUTERS;
                if (switchesCheckBox.Checked)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_HUBS;
                if (serversCheckBox.Checked)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_SERVERS;
                if (workstationCheckBox.Checked)
                    nImportFilter |= IMPORT_FILTER_CATEGORY_ENDSTA;
            }
            return nImportFilter;
        }

        /// <summary>
        /// These handlers run on Click, so user clicks update the group. Changes made in code are
        /// handled in SetImportFilterMode instead.
        /// </summary>
        private void selectedImportRadioButton_Click(object sender, EventArgs e)
        {
            selectedTypesGroupBox.Enabled = selectedImportRadioButton.Checked;
        }

        private void allImportRadioButton_Click(object sender, EventArgs e)
        {
            if (allImportRadioButton.Checked)
                selectedTypesGroupBox.Enabled = false;
        }

        private void SNMPImportRadioButton_Click(object sender, EventArgs e)
        {
            if (SNMPImportRadioButton.Checked)
                selectedTypesGroupBox.Enabled = false;
        }

        /// <summary>
        /// CheckedChanged fires both when the button is checked and when it is unchecked. Choosing
        /// override therefore hides the notes as well.
        /// </summary>
        private void promptRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            EnableContradictionNote(promptRadioButton.Checked);
        }

        /// <summary>
        /// The three labels form one explanatory note and are always shown or hidden together.
        /// </summary>
        private void EnableContradictionNote(bool bEnable)
        {
            labelContradiction1.Visible = bEnable;
            labelContradiction2.Visible = bEnable;
            labelContradiction3.Visible = bEnable;
        }

        public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
        {
            // A filter of 0 in selected mode means no category is checked. Returning false with
            // bCanSwitchTab cleared keeps the user on this tab.
            if (selectedImportRadioButton.Checked && GetImportFilterMode() == 0)
            {
                strErrorMsg = String.Format(Resources.IDS_NO_SELECTED_TYPE);
                bCanSwitchTab = false;
                return false;
            }
            return true;
        }

        private void checkBoxImportPortSettings_CheckedChanged(object sender, System.EventArgs e)
        {
            // The notice appears only when TabLoaded is true and the box has just become checked.
            // Unchecking the box shows nothing.
            if (TabLoaded && checkBoxImportAdvancedPortSettings.Checked)
                System.Windows.Forms.MessageBox.Show("You have chosen to import full port information.\n"
                    + "This feature enables import of advanced information but may impair import duration.", "Import Advance Port Settings",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
        }

        # region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            this.importGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBoxImportAdvancedPortSettings = new System.Windows.Forms.CheckBox();
            this.singleDrawingImportCheckBox = new System.Windows.Forms.CheckBox();
            this.selectedTypesGroupBox = new System.Windows.Forms.GroupBox();
            this.workstationCheckBox = new System.Windows.Forms.CheckBox();
            this.serversCheckBox = new System.Windows.Forms.CheckBox();
            this.switchesCheckBox = new System.Windows.Forms.CheckBox();
            this.routersCheckBox = new System.Windows.Forms.CheckBox();
            this.reviewResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.importNewOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.selectedImportRadioButton = new System.Windows.Forms.RadioButton();
            this.SNMPImportRadioButton = new System.Windows.Forms.RadioButton();
            this.allImportRadioButton = new System.Windows.Forms.RadioButton();
            this.devicesToImportLabel1 = new System.Windows.Forms.Label();
            this.existDiscoveryGroupBox = new System.Windows.Forms.GroupBox();
            this.labelContradiction3 = new System.Windows.Forms.Label();
            this.locateNewDevicesCheckBox = new System.Windows.Forms.CheckBox();
            this.labelContradiction2 = new System.Windows.Forms.Label();
            this.labelContradiction1 = new System.Windows.Forms.Label();
            this.promptRadioButton = new System.Windows.Forms.RadioButton();
            this.overrideRadioButton = new System.Windows.Forms.RadioButton();
            this.existDiscoveryLabel2 = new System.Windows.Forms.Label();
            this.existDiscoveryLabel1 = new System.Windows.Forms.Label();
            this.matchGroupBox = new System.Windows.Forms.GroupBox();
            this.hostIPMACRadioButton = new System.Windows.Forms.RadioButton();
            this.hostMACIPRadioButton = new System.Windows.Forms.RadioButton();
            this.toolTipImportTab = new System.Windows.Forms.ToolTip(this.components);
            this.importGroupBox.SuspendLayout();
            this.selectedTypesGroupBox.SuspendLayout();
            this.existDiscoveryGroupBox.SuspendLayout();
            this.matchGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // importGroupBox
            // 
            this.importGroupBox.Controls.Add(this.checkBoxImportAdvancedPortSettings);
            this.importGroupBox.Controls.Add(this.singleDrawingImportCheckBox);
            this.importGroupBox.Controls.Add(this.selectedTypesGroupBox);
            this.importGroupBox.Controls.Add(this.reviewResultsCheckBox);
            this.importGroupBox.Controls.Add(this.importNewOnlyCheckBox);
            this.importGroupBox.Controls.Add(this.selectedImportRadioButton);
            this.importGroupBox.Controls.Add(this.SNMPImportRadioButton);
            this.importGroupBox.Controls.Add(this.allImportRadioButton);
            this.importGroupBox.Controls.Add(this.devicesToImportLabel1);
            this.importGroupBox.Location = new System.Drawing.Point(11, 12);
            this.importGroupBox.Name = "importGroupBox";
            this.importGroupBox.Size = new System.Drawing.Size(223, 314);
            this.importGroupBox.TabIndex = 0;
            this.importGroupBox.TabStop = false;
            this.importGroupBox.Text = "Import Options";
            // 
            // checkBoxImportPortSettings
            // 
            this.checkBoxImportAdvancedPortSettings.AutoSize = true;
            this.checkBoxImportAdvancedPortSettings.Location = new System.Drawing.Point(11, 284);
            this.checkBoxImportAdvancedPortSettings.Name = "checkBoxImportPortSettings";
            this.checkBoxImportAdvancedPortSettings.Size = new System.Drawing.Size(166, 17);
            this.checkBoxImportAdvancedPortSettings.TabIndex = 8;
            this.checkBoxImportAdvancedPortSettings.Text = "Import advanced port settings";
            this.toolTipImportTab.SetToolTip(this.checkBoxImportAdvancedPortSettings, "Check this option to enable full LinkXpert functionality");
            this.checkBoxImportAdvancedPortSettings.UseVisualStyleBackColor = true;
            this.checkBoxImportAdvancedPortSettings.CheckedChanged += new System.EventHandler(this.checkBoxImportPortSettings_CheckedChanged);
            // 
            // singleDrawingImportCheckBox
            // 
            this.singleDrawingImportCheckBox.AutoSize = true;
            this.singleDrawingImportCheckBox.Location = new System.Drawing.Point(11, 261);
            this.singleDrawingImportCheckBox.Name = "singleDrawingImportCheckBox";
            this.singleDrawingImportCheckBox.Size = new System.Drawing.Size(194, 17);
            this.singleDrawingImportCheckBox.TabIndex = 7;
            this.singleDrawingImportCheckBox.Text = "Import devices into a single drawing";
            this.singleDrawingImportCheckBox.UseVisualStyleBackColor = true;
            // 
            // selectedTypesGroupBox
            // 
            this.selectedTypesGroupBox.Controls.Add(this.workstationCheckBox);
            this.selectedTypesGroupBox.Controls.Add(this.serversCheckBox);
            this.selectedTypesGroupBox.Controls.Add(this.switchesCheckBox);
            this.selectedTypesGroupBox.Controls.Add(this.routersCheckBox);
            this.selectedTypesGroupBox.Enabled = false;
            this.selectedTypesGroupBox.Location = new System.Drawing.Point(29, 98);
            this.selectedTypesGroupBox.Name = "selectedTypesGroupBox";
            this.selectedTypesGroupBox.Size = new System.Drawing.Size(176, 104);
            this.selectedTypesGroupBox.TabIndex = 4;
            this.selectedTypesGroupBox.TabStop = false;
            // 
            // workstationCheckBox
            // 
            this.workstationCheckBox.AutoSize = true;
            this.workstationCheckBox.Location = new System.Drawing.Point(13, 82);
            this.workstationCheckBox.Name = "workstationCheckBox";
            this.workstationCheckBox.Size = new System.Drawing.Size(152, 17);
            this.workstationCheckBox.TabIndex = 3;
            this.workstationCheckBox.Text = "Workstations && non-SNMP";
            this.workstationCheckBox.UseVisualStyleBackColor = true;
            // 
            // serversCheckBox
            // 
            this.serversCheckBox.AutoSize = true;
            this.serversCheckBox.Location = new System.Drawing.Point(13, 59);
            this.serversCheckBox.Name = "serversCheckBox";
            this.serversCheckBox.Size = new System.Drawing.Size(62, 17);
            this.serversCheckBox.TabIndex = 2;
            this.serversCheckBox.Text = "Servers";
            this.serversCheckBox.UseVisualStyleBackColor = true;
            // 
            // switchesCheckBox
            // 
            this.switchesCheckBox.AutoSize = true;
            this.switchesCheckBox.Location = new System.Drawing.Point(13, 36);
            this.switchesCheckBox.Name = "switchesCheckBox";
            this.switchesCheckBox.Size = new System.Drawing.Size(109, 17);
            this.switchesCheckBox.TabIndex = 1;
            this.switchesCheckBox.Text = "Switches &&  Hubs";
            this.switchesCheckBox.UseVisualStyleBackColor = true;
            // 
            // routersCheckBox
            // 
            this.routersCheckBox.AutoSize = true;
            this.routersCheckBox.Location = new System.Drawing.Point(13, 13);
            this.routersCheckBox.Name = "routersCheckBox";
            this.routersCheckBox.Size = new System.Drawing.Size(63, 17);
            this.routersCheckBox.TabIndex = 0;
            this.routersCheckBox.Text = "Routers";
            this.routersCheckBox.UseVisualStyleBackColor = true;
            // 
            // reviewResultsCheckBox
            // 
            this.reviewResultsCheckBox.AutoSize = true;
            this.reviewResultsCheckBox.Checked = true;
            this.reviewResultsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.reviewResultsCheckBox.Location = new System.Drawing.Point(11, 239);
            this.reviewResultsCheckBox.Name = "reviewResultsCheckBox";
            this.reviewResultsCheckBox.Size = new System.Drawing.Size(151, 17);
            this.reviewResultsCheckBox.TabIndex = 6;
            this.reviewResultsCheckBox.Text = "Auto-import after discovery";
            this.toolTipImportTab.SetToolTip(this.reviewResultsCheckBox, "Uncheck this option to review the discovery results");
            this.reviewResultsCheckBox.UseVisualStyleBackColor = true;
            // 
            // importNewOnlyCheckBox
            // 
            this.importNewOnlyCheckBox.AutoSize = true;
            this.importNewOnlyCheckBox.Location = new System.Drawing.Point(11, 216);
            this.importNewOnlyCheckBox.Name = "importNewOnlyCheckBox";
            this.importNewOnlyCheckBox.Size = new System.Drawing.Size(140, 17);
            this.importNewOnlyCheckBox.TabIndex = 5;
            this.importNewOnlyCheckBox.Text = "Import new devices only";
            this.importNewOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // selectedImportRadioButton
            // 
            this.selectedImportRadioButton.AutoSize = true;
            this.selectedImportRadioButton.Location = new System.Drawing.Point(11, 83);
            this.selectedImportRadioButton.Name = "selectedImportRadioButton";
            this.selectedImportRadioButton.Size = new System.Drawing.Size(98, 17);
            this.selectedImportRadioButton.TabIndex = 3;
            this.selectedImportRadioButton.Text = "Selected types:";
            this.toolTipImportTab.SetToolTip(this.selectedImportRadioButton, "Selectively import by device type");
            this.selectedImportRadioButton.UseVisualStyleBackColor = true;
            this.selectedImportRadioButton.Click += new System.EventHandler(this.selectedImportRadioButton_Click);
            // 
            // SNMPImportRadioButton
            // 
            this.SNMPImportRadioButton.AutoSize = true;
            this.SNMPImportRadioButton.Location = new System.Drawing.Point(11, 60);
            this.SNMPImportRadioButton.Name = "SNMPImportRadioButton";
            this.SNMPImportRadioButton.Size = new System.Drawing.Size(118, 17);
            this.SNMPImportRadioButton.TabIndex = 2;
            this.SNMPImportRadioButton.Text = "SNMP devices only";
            this.toolTipImportTab.SetToolTip(this.SNMPImportRadioButton, "Import only devices responding to SNMP");
            this.SNMPImportRadioButton.UseVisualStyleBackColor = true;
            this.SNMPImportRadioButton.Click += new System.EventHandler(this.SNMPImportRadioButton_Click);
            // 
            // allImportRadioButton
            // 
            this.allImportRadioButton.AutoSize = true;
            this.allImportRadioButton.Checked = true;
            this.allImportRadioButton.Location = new System.Drawing.Point(11, 37);
            this.allImportRadioButton.Name = "allImportRadioButton";
            this.allImportRadioButton.Size = new System.Drawing.Size(76, 17);
            this.allImportRadioButton.TabIndex = 1;
            this.allImportRadioButton.TabStop = true;
            this.allImportRadioButton.Text = "All devices";
            this.toolTipImportTab.SetToolTip(this.allImportRadioButton, "Import all discovered devices");
            this.allImportRadioButton.UseVisualStyleBackColor = true;
            this.allImportRadioButton.Click += new System.EventHandler(this.allImportRadioButton_Click);
            // 
            // devicesToImportLabel1
            // 
            this.devicesToImportLabel1.AutoSize = true;
            this.devicesToImportLabel1.Location = new System.Drawing.Point(8, 21);
            this.devicesToImportLabel1.Name = "devicesToImportLabel1";
            this.devicesToImportLabel1.Size = new System.Drawing.Size(92, 13);
            this.devicesToImportLabel1.TabIndex = 0;
            this.devicesToImportLabel1.Text = "Devices to import:";
            // 
            // existDiscoveryGroupBox
            // 
            this.existDiscoveryGroupBox.Controls.Add(this.labelContradiction3);
            this.existDiscoveryGroupBox.Controls.Add(this.locateNewDevicesCheckBox);
            this.existDiscoveryGroupBox.Controls.Add(this.labelContradiction2);
            this.existDiscoveryGroupBox.Controls.Add(this.labelContradiction1);
            this.existDiscoveryGroupBox.Controls.Add(this.promptRadioButton);
            this.existDiscoveryGroupBox.Controls.Add(this.overrideRadioButton);
            this.existDiscoveryGroupBox.Controls.Add(this.existDiscoveryLabel2);
            this.existDiscoveryGroupBox.Controls.Add(this.existDiscoveryLabel1);
            this.existDiscoveryGroupBox.Location = new System.Drawing.Point(240, 12);
            this.existDiscoveryGroupBox.Name = "existDiscoveryGroupBox";
            this.existDiscoveryGroupBox.Size = new System.Drawing.Size(332, 193);
            this.existDiscoveryGroupBox.TabIndex = 1;
            this.existDiscoveryGroupBox.TabStop = false;
            this.existDiscoveryGroupBox.Text = "Existing Discovery Data";
            // 
            // labelContradiction3
            // 
            this.labelContradiction3.AutoSize = true;
            this.labelContradiction3.Location = new System.Drawing.Point(29, 134);
            this.labelContradiction3.Name = "labelContradiction3";
            this.labelContradiction3.Size = new System.Drawing.Size(289, 13);
            this.labelContradiction3.TabIndex = 6;
            this.labelContradiction3.Text = "For example differences in device type, category or vendor.)";
            // 
            // locateNewDevicesCheckBox
            // 
            this.locateNewDevicesCheckBox.AutoSize = true;
            this.locateNewDevicesCheckBox.Checked = true;
            this.locateNewDevicesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.locateNewDevicesCheckBox.Location = new System.Drawing.Point(10, 157);
            this.locateNewDevicesCheckBox.Name = "locateNewDevicesCheckBox";
            this.locateNewDevicesCheckBox.Size = new System.Drawing.Size(278, 17);
            this.locateNewDevicesCheckBox.TabIndex = 7;
            this.locateNewDevicesCheckBox.Text = "Locate newly discovered devices on drawing margins";
            this.locateNewDevicesCheckBox.UseVisualStyleBackColor = true;
            // 
            // labelContradiction2
            // 
            this.labelContradiction2.AutoSize = true;
            this.labelContradiction2.Location = new System.Drawing.Point(29, 118);
            this.labelContradiction2.Name = "labelContradiction2";
            this.labelContradiction2.Size = new System.Drawing.Size(207, 13);
            this.labelContradiction2.TabIndex = 5;
            this.labelContradiction2.Text = "different than the newly discovered device";
            // 
            // labelContradiction1
            // 
            this.labelContradiction1.AutoSize = true;
            this.labelContradiction1.Location = new System.Drawing.Point(29, 102);
            this.labelContradiction1.Name = "labelContradiction1";
            this.labelContradiction1.Size = new System.Drawing.Size(253, 13);
            this.labelContradiction1.TabIndex = 4;
            this.labelContradiction1.Text = "(i.e. The previously discovered device is significantly";
            // 
            // promptRadioButton
            // 
            this.promptRadioButton.AutoSize = true;
            this.promptRadioButton.Location = new System.Drawing.Point(10, 83);
            this.promptRadioButton.Name = "promptRadioButton";
            this.promptRadioButton.Size = new System.Drawing.Size(171, 17);
            this.promptRadioButton.TabIndex = 3;
            this.promptRadioButton.TabStop = true;
            this.promptRadioButton.Text = "Prompt in case of contradiction";
            this.toolTipImportTab.SetToolTip(this.promptRadioButton, "Prompt user for action on each device");
            this.promptRadioButton.UseVisualStyleBackColor = true;
            this.promptRadioButton.CheckedChanged += new System.EventHandler(this.promptRadioButton_CheckedChanged);
            // 
            // overrideRadioButton
            // 
            this.overrideRadioButton.AutoSize = true;
            this.overrideRadioButton.Checked = true;
            this.overrideRadioButton.Location = new System.Drawing.Point(10, 60);
            this.overrideRadioButton.Name = "overrideRadioButton";
            this.overrideRadioButton.Size = new System.Drawing.Size(228, 17);
            this.overrideRadioButton.TabIndex = 2;
            this.overrideRadioButton.TabStop = true;
            this.overrideRadioButton.Text = "Override existing data with discovered data";
            this.toolTipImportTab.SetToolTip(this.overrideRadioButton, "Use discovered information to override existing information");
            this.overrideRadioButton.UseVisualStyleBackColor = true;
            // 
            // existDiscoveryLabel2
            // 
            this.existDiscoveryLabel2.AutoSize = true;
            this.existDiscoveryLabel2.Location = new System.Drawing.Point(7, 39);
            this.existDiscoveryLabel2.Name = "existDiscoveryLabel2";
            this.existDiscoveryLabel2.Size = new System.Drawing.Size(159, 13);
            this.existDiscoveryLabel2.TabIndex = 1;
            this.existDiscoveryLabel2.Text = "sessions or imports already exist:";
            // 
            // existDiscoveryLabel1
            // 
            this.existDiscoveryLabel1.AutoSize = true;
            this.existDiscoveryLabel1.Location = new System.Drawing.Point(7, 21);
            this.existDiscoveryLabel1.Name = "existDiscoveryLabel1";
            this.existDiscoveryLabel1.Size = new System.Drawing.Size(229, 13);
            this.existDiscoveryLabel1.TabIndex = 0;
            this.existDiscoveryLabel1.Text = "Define data behavior when previous discovery \r\n";
            // 
            // matchGroupBox
            // 
            this.matchGroupBox.Controls.Add(this.hostIPMACRadioButton);
            this.matchGroupBox.Controls.Add(this.hostMACIPRadioButton);
            this.matchGroupBox.Location = new System.Drawing.Point(240, 211);
            this.matchGroupBox.Name = "matchGroupBox";
            this.matchGroupBox.Size = new System.Drawing.Size(332, 115);
            this.matchGroupBox.TabIndex = 2;
            this.matchGroupBox.TabStop = false;
            this.matchGroupBox.Text = "Match Existing Devices By";
            // 
            // hostIPMACRadioButton
            // 
            this.hostIPMACRadioButton.AutoSize = true;
            this.hostIPMACRadioButton.Location = new System.Drawing.Point(10, 45);
            this.hostIPMACRadioButton.Name = "hostIPMACRadioButton";
            this.hostIPMACRadioButton.Size = new System.Drawing.Size(203, 17);
            this.hostIPMACRadioButton.TabIndex = 1;
            this.hostIPMACRadioButton.TabStop = true;
            this.hostIPMACRadioButton.Text = "Host name, IP Address, MAC Address";
            this.hostIPMACRadioButton.UseVisualStyleBackColor = true;
            // 
            // hostMACIPRadioButton
            // 
            this.hostMACIPRadioButton.AutoSize = true;
            this.hostMACIPRadioButton.Checked = true;
            this.hostMACIPRadioButton.Location = new System.Drawing.Point(10, 21);
            this.hostMACIPRadioButton.Name = "hostMACIPRadioButton";
            this.hostMACIPRadioButton.Size = new System.Drawing.Size(203, 17);
            this.hostMACIPRadioButton.TabIndex = 0;
            this.hostMACIPRadioButton.TabStop = true;
            this.hostMACIPRadioButton.Text = "Host name, MAC Address, IP Address";
            this.hostMACIPRadioButton.UseVisualStyleBackColor = true;
            // 
            // ImportTab
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.matchGroupBox);
            this.Controls.Add(this.existDiscoveryGroupBox);
            this.Controls.Add(this.importGroupBox);
            this.Name = "ImportTab";
            this.Size = new System.Drawing.Size(588, 362);
            this.toolTipImportTab.SetToolTip(this, "Check this option to enable full LinkXpert functionality");
            this.importGroupBox.ResumeLayout(false);
            this.importGroupBox.PerformLayout();
            this.selectedTypesGroupBox.ResumeLayout(false);
            this.selectedTypesGroupBox.PerformLayout();
            this.existDiscoveryGroupBox.ResumeLayout(false);
            this.existDiscoveryGroupBox.PerformLayout();
            this.matchGroupBox.ResumeLayout(false);
            this.matchGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
