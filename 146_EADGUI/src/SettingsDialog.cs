/*
 * Tabbed configuration dialog that gathers network, SNMP, Telnet/SSH, Cisco, scan and import
 * settings into the main form's configuration. The constructor gives each tab control the main
 * form and, for most tabs, this dialog. It also loads the CLI command list from the main form's
 * CliData into the Telnet/SSH tab. Leaving a tab runs that tab's validation, and OK runs
 * SaveConfiguration. SaveConfiguration validates and saves each created tab in order, then writes
 * back CLI commands if they were edited. Cancel closes without calling any tab's
 * SaveConfiguration.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using EADAPI;
using DaldeTix;

namespace EADGUI
{
    public class SettingsDialog : System.Windows.Forms.Form
    {
        private Main _mainForm;
        public SettingsDialog(Main mainForm)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _mainForm = mainForm;

            // Assign the parent main form to all child tabs.
            this.networkTabControl.MainForm = _mainForm;
            this.networkTabControl.SettingsDlg = this;

            this.importTabControl.MainForm = _mainForm;

            this.scanOptionsTabControl.MainForm = _mainForm;
            this.scanOptionsTabControl.SettingsDlg = this;

            this.SNMPTabControl.MainForm = _mainForm;
            this.SNMPTabControl.SettingsDlg = this;

            this.ciscoConfigTabControl.MainForm = _mainForm;
            this.ciscoConfigTabControl.SettingsDlg = this;

            this.TelnetSSHTabControl.MainForm = _mainForm;
            this.TelnetSSHTabControl.SettingsDlg = this;

            // The Telnet/SSH tab edits this list. SaveConfiguration converts it back into a data
            // set only when the tab's CliCommandListChanged flag is set.
            this.TelnetSSHTabControl.CliCommandList = CliDB.GetCommandsFromDataSet(mainForm.CliData);

            // When not running under DX, the title is replaced and the Import page is removed.
            // Later loops over TabPages then never see it.
            if (!EADEngine.RunUnderDX)
            {
                this.Text = "Solbetia Collection Engine";

                TabPage remove = this.tabControl.TabPages[ImportTabPage.Name];
                this.tabControl.TabPages.Remove(remove);
            }

        }

        public Main MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        /// <summary>
        /// Pages whose Created is false are skipped entirely, so their stored settings are left
        /// unchanged. The method stops at the first page that fails validation and returns false.
        /// Pages before that page have already been saved.
        /// </summary>
        public bool SaveConfiguration()
        {
            // Required by the ref parameter. Only the validity result decides the outcome here.
            bool bCanSwitchTab = true;

            // Cycle through all the tab pages, for each tab page that has
            // been created, call the tab controls SaveConfiguration method.
            foreach (TabPage tabPage in tabControl.TabPages)
            {
                if (tabPage.Created)
                {
                    if (IsConfigurationValid(tabPage, true, ref bCanSwitchTab) == false)
                    {
                        return false;
                    }

                    if (tabPage.Controls.Count > 0)
                    {
                        // Only the first child of a page is checked, and it must derive from
                        // ADTabPageControl to be saved.
                        if (tabPage.Controls[0] is ADTabPageControl)
                        {
                            ADTabPageControl adCtrl = (ADTabPageControl)tabPage.Controls[0];
                            adCtrl.SaveConfiguration();
                        }
                    }
                }
            }

            // The command list is shared by the Telnet/SSH and Cisco tabs, so either one being
            // created is enough to write it back. The changed flag is reset afterwards so a
            // repeated save does not rewrite the data again.
            if ((this.TelnetSSHTabControl.Created || this.ciscoConfigTabControl.Created) && this.TelnetSSHTabControl.CliCommandListChanged)
            {
                if (MainForm.CliData != null)
                {
                    MainForm.CliData.Dispose();
                }

                MainForm.Configuration.CliData = CliDB.SaveCommandsIntoDataSet(this.TelnetSSHTabControl.CliCommandList, MainForm.CliData);
                this.TelnetSSHTabControl.CliCommandListChanged = false;
            }


            return true;
        }

        /// <summary>
        /// Switching away is cancelled only when the tab clears bCanSwitchTab. Invalid data alone
        /// still shows its error but does not block the switch.
        /// </summary>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            bool bCanSwitchTab = true;
            TabPage currentTabPage = tabControl.SelectedTab;

            IsConfigurationValid(currentTabPage, true, ref bCanSwitchTab);
            if (bCanSwitchTab == false)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Returns true and leaves bCanSwitchTab untouched for a null page, an empty page, or a
        /// page whose first child is not an ADTabPageControl.
        /// </summary>
        public bool IsConfigurationValid(TabPage tabPage, bool bShowMessage,  ref bool bCanSwitchTab)
        {
            bool bIsConfigurationValid = true;
            string errMsg = string.Empty;

            if (tabPage != null)
            {
                if (tabPage.Controls.Count > 0)
                {
                    if (tabPage.Controls[0] is ADTabPageControl)
                    {
                        ADTabPageControl adCtrl = (ADTabPageControl)tabPage.Controls[0];
                        
                        bIsConfigurationValid = adCtrl.IsTabDataValid(ref errMsg, ref bCanSwitchTab);
                        if (bShowMessage)
                        {
                            // An error icon is shown for invalid data. A valid page that still
                            // returns text gets an information box instead, so non-blocking notes
                            // are shown as well.
                            if (!bIsConfigurationValid)
                            {
                                MessageBox.Show(errMsg, string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (!errMsg.Equals(string.Empty))
                            {
                                MessageBox.Show(errMsg, string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                       
                    }
                }
            }

            return bIsConfigurationValid;
        }

        /// <summary>
        /// The OK button has no DialogResult, so the dialog closes only when every created tab
        /// validates and saves.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            if (SaveConfiguration())
            {
                this.Close();
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SettingsDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Any exception from the help system is swallowed. In that case Handled stays false.
            try
            {
                HelpManager.RunHelp("Solbetia Discovery Configuration");
                hlpevent.Handled = true;
            }
            catch(Exception)
            {
            }
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing )
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage networkTabPage;
        private NetworkTab networkTabControl;
        private System.Windows.Forms.TabPage ImportTabPage;
        private ImportTab importTabControl;
        private System.Windows.Forms.TabPage ScanOptionsTabPage;
        private ScanOptionsTab scanOptionsTabControl;
        private System.Windows.Forms.TabPage SNMPTabPage;
        private SNMPTab SNMPTabControl;
        private System.Windows.Forms.TabPage TelnetSSHTabPage;
        private TelnetSSHTab TelnetSSHTabControl;
        private System.Windows.Forms.TabPage ciscoConfigTabPage;
        private CiscoConfigTab ciscoConfigTabControl;

        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        #endregion


        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.networkTabPage = new System.Windows.Forms.TabPage();
            this.networkTabControl = new EADGUI.NetworkTab();
            this.SNMPTabPage = new System.Windows.Forms.TabPage();
            this.SNMPTabControl = new EADGUI.SNMPTab();
            this.TelnetSSHTabPage = new System.Windows.Forms.TabPage();
            this.TelnetSSHTabControl = new EADGUI.TelnetSSHTab();
            this.ciscoConfigTabPage = new System.Windows.Forms.TabPage();
            this.ciscoConfigTabControl = new EADGUI.CiscoConfigTab();
            this.ScanOptionsTabPage = new System.Windows.Forms.TabPage();
            this.scanOptionsTabControl = new EADGUI.ScanOptionsTab();
            this.ImportTabPage = new System.Windows.Forms.TabPage();
            this.importTabControl = new EADGUI.ImportTab();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.networkTabPage.SuspendLayout();
            this.SNMPTabPage.SuspendLayout();
            this.TelnetSSHTabPage.SuspendLayout();
            this.ciscoConfigTabPage.SuspendLayout();
            this.ScanOptionsTabPage.SuspendLayout();
            this.ImportTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.networkTabPage);
            this.tabControl.Controls.Add(this.SNMPTabPage);
            this.tabControl.Controls.Add(this.TelnetSSHTabPage);
            this.tabControl.Controls.Add(this.ciscoConfigTabPage);
            this.tabControl.Controls.Add(this.ScanOptionsTabPage);
            this.tabControl.Controls.Add(this.ImportTabPage);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(594, 415);
            this.tabControl.TabIndex = 0;
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            // 
            // networkTabPage
            // 
            this.networkTabPage.Controls.Add(this.networkTabControl);
            this.networkTabPage.Location = new System.Drawing.Point(4, 22);
            this.networkTabPage.Name = "networkTabPage";
            this.networkTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.networkTabPage.Size = new System.Drawing.Size(586, 389);
            this.networkTabPage.TabIndex = 0;
            this.networkTabPage.Text = "Network";
            this.networkTabPage.UseVisualStyleBackColor = true;
            // 
            // networkTabControl
            // 
            this.networkTabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.networkTabControl.Location = new System.Drawing.Point(3, 3);
            this.networkTabControl.MainForm = null;
            this.networkTabControl.Name = "networkTabControl";
            this.networkTabControl.SettingsDlg = null;
            this.networkTabControl.Size = new System.Drawing.Size(580, 384);
            this.networkTabControl.TabIndex = 0;
            // 
            // SNMPTabPage
            // 
            this.SNMPTabPage.Controls.Add(this.SNMPTabControl);
            this.SNMPTabPage.Location = new System.Drawing.Point(4, 22);
            this.SNMPTabPage.Name = "SNMPTabPage";
            this.SNMPTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SNMPTabPage.Size = new System.Drawing.Size(586, 389);
            this.SNMPTabPage.TabIndex = 1;
            this.SNMPTabPage.Text = "SNMP";
            this.SNMPTabPage.UseVisualStyleBackColor = true;
            // 
            // SNMPTabControl
            // 
            this.SNMPTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SNMPTabControl.Location = new System.Drawing.Point(3, 3);
            this.SNMPTabControl.MainForm = null;
            this.SNMPTabControl.Name = "SNMPTabControl";
            this.SNMPTabControl.SettingsDlg = null;
            this.SNMPTabControl.Size = new System.Drawing.Size(580, 383);
            this.SNMPTabControl.TabIndex = 0;
            // 
            // TelnetSSHTabPage
            // 
            this.TelnetSSHTabPage.Controls.Add(this.TelnetSSHTabControl);
            this.TelnetSSHTabPage.Location = new System.Drawing.Point(4, 22);
            this.TelnetSSHTabPage.Name = "TelnetSSHTabPage";
            this.TelnetSSHTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TelnetSSHTabPage.Size = new System.Drawing.Size(586, 389);
            this.TelnetSSHTabPage.TabIndex = 3;
            this.TelnetSSHTabPage.Text = "Telnet/SSH";
            this.TelnetSSHTabPage.UseVisualStyleBackColor = true;
            // 
            // TelnetSSHTabControl
            // 
            this.TelnetSSHTabControl.CliCommandList = null;
            this.TelnetSSHTabControl.CliCommandListChanged = false;
            this.TelnetSSHTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TelnetSSHTabControl.Location = new System.Drawing.Point(3, 3);
            this.TelnetSSHTabControl.MainForm = null;
            this.TelnetSSHTabControl.Name = "TelnetSSHTabControl";
            this.TelnetSSHTabControl.SettingsDlg = null;
            this.TelnetSSHTabControl.Size = new System.Drawing.Size(580, 383);
            this.TelnetSSHTabControl.TabIndex = 0;
            // 
            // ciscoConfigTabPage
            // 
            this.ciscoConfigTabPage.Controls.Add(this.ciscoConfigTabControl);
            this.ciscoConfigTabPage.Location = new System.Drawing.Point(4, 22);
            this.ciscoConfigTabPage.Name = "ciscoConfigTabPage";
            this.ciscoConfigTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ciscoConfigTabPage.Size = new System.Drawing.Size(586, 389);
            this.ciscoConfigTabPage.TabIndex = 4;
            this.ciscoConfigTabPage.Text = "Cisco Specific";
            this.ciscoConfigTabPage.UseVisualStyleBackColor = true;
            // 
            // ciscoConfigTabControl
            // 
            this.ciscoConfigTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ciscoConfigTabControl.Location = new System.Drawing.Point(3, 3);
            this.ciscoConfigTabControl.MainForm = null;
            this.ciscoConfigTabControl.Name = "ciscoConfigTabControl";
            this.ciscoConfigTabControl.SettingsDlg = null;
            this.ciscoConfigTabControl.Size = new System.Drawing.Size(580, 383);
            this.ciscoConfigTabControl.TabIndex = 0;
            // 
            // ScanOptionsTabPage
            // 
            this.ScanOptionsTabPage.Controls.Add(this.scanOptionsTabControl);
            this.ScanOptionsTabPage.Location = new System.Drawing.Point(4, 22);
            this.ScanOptionsTabPage.Name = "ScanOptionsTabPage";
            this.ScanOptionsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ScanOptionsTabPage.Size = new System.Drawing.Size(586, 389);
            this.ScanOptionsTabPage.TabIndex = 2;
            this.ScanOptionsTabPage.Text = "Scan Options";
            this.ScanOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // scanOptionsTabControl
            // 
            this.scanOptionsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scanOptionsTabControl.Location = new System.Drawing.Point(3, 3);
            this.scanOptionsTabControl.MainForm = null;
            this.scanOptionsTabControl.Name = "scanOptionsTabControl";
            this.scanOptionsTabControl.SettingsDlg = null;
            this.scanOptionsTabControl.Size = new System.Drawing.Size(580, 383);
            this.scanOptionsTabControl.TabIndex = 0;
            // 
            // ImportTabPage
            // 
            this.ImportTabPage.Controls.Add(this.importTabControl);
            this.ImportTabPage.Location = new System.Drawing.Point(4, 22);
            this.ImportTabPage.Name = "ImportTabPage";
            this.ImportTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ImportTabPage.Size = new System.Drawing.Size(586, 389);
            this.ImportTabPage.TabIndex = 1;
            this.ImportTabPage.Text = "Import";
            this.ImportTabPage.UseVisualStyleBackColor = true;
            // 
            // importTabControl
            // 
            this.importTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importTabControl.Location = new System.Drawing.Point(3, 3);
            this.importTabControl.MainForm = null;
            this.importTabControl.Name = "importTabControl";
            this.importTabControl.SettingsDlg = null;
            this.importTabControl.Size = new System.Drawing.Size(580, 383);
            this.importTabControl.TabIndex = 0;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(434, 417);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(515, 417);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // SettingsDialog
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(594, 444);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.RightToLeftLayout = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Solbetia Discovery Configuration";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SettingsDialog_HelpRequested);
            this.tabControl.ResumeLayout(false);
            this.networkTabPage.ResumeLayout(false);
            this.SNMPTabPage.ResumeLayout(false);
            this.TelnetSSHTabPage.ResumeLayout(false);
            this.ciscoConfigTabPage.ResumeLayout(false);
            this.ScanOptionsTabPage.ResumeLayout(false);
            this.ImportTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The accessors below let other code reach the tab controls created in
        /// InitializeComponent.
        /// </summary>
        public NetworkTab NetworkTabControl
        {
            get
            {
                return networkTabControl;
            }
        }

        public ScanOptionsTab ScanOptionsTabControl
        {
            get
            {
                return scanOptionsTabControl;
            }
        }

        public SNMPTab SNMPTabControl1
        {
            get { return SNMPTabControl; }
            set { SNMPTabControl = value; }
        }

        public TelnetSSHTab TelnetSSHTabControl1
        {
            get { return TelnetSSHTabControl; }
            set { TelnetSSHTabControl = value; }
        }

        public CiscoConfigTab CiscoConfigTabControl1
        {
            get { return ciscoConfigTabControl; }
        }
    }
}
