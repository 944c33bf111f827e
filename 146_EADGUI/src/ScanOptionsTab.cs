/*
 * Maps the discovery scan options between the local configuration store and the controls on this
 * settings tab, and keeps dependent controls consistent while the user edits them.
 * LoadConfiguration reads each option by its key, parses it with base 10 and treats nonzero as on;
 * SaveConfiguration writes flags back as "1" or "0" and numbers as their text. CheckedChanged
 * handlers tie controls together: scan mode gates ping sweep, WMI and link options; physical links
 * gate VLANs and port settings; the discovery profile gates WMI and SNMP-after-ping and reaches
 * into the Cisco config and Telnet/SSH tabs through SettingsDlg. IsUsePing and
 * IsAdvancedPortSettingsChecked answer from the controls once TabLoaded is true and from the
 * stored configuration before that.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using CiscoOnlineServices;
using DaldeTix;

namespace EADGUI
{

/// <summary>
/// Summary description for ScanOptionsTab.
/// </summary>
public class ScanOptionsTab : ADTabPageControl
{
    /// <summary>
    /// Configuration keys. Values are looked up by these exact strings, so changing one makes
    /// LoadConfiguration miss values saved under the old string.
    /// </summary>
    public const string DISCOVER_ROUTERS_ONLY = "DiscoverRoutersOnly";
    public const string EXPNAND_BEYOND_NONRESPONSIVE_ROUTERS = "ExpandBeyondNonResponding";
    public const string DISCOVER_PHYSICAL_LAYER = "Layer2enabled";
    public const string DISCOVER_VLANS = "DiscoverVlans";
    public const string DISCOVER_ADVANCED_PORT_SETTINGS = "DiscoverAdvancedPortSettings";
    public const string MAX_PPS = "MaxPPS";
    public const string PING_RETRY = "PingRetry";
    public const string PING_TIMEOUT = "PingTimeout";
    public const string PERFORM_PING_SWEEP = "UseSweepPing";
    public const string SAVE_NON_RESPONDING_DEVICE = "SaveNonRespondingDevice";
    public const string USE_PING_ON_DISCOVERY = "UsePing";
    public const string SNMP_ONLY_AFTER_PING_REPLY = "SnmpOnlyAfterPingReply"; 

    /// <summary>
    /// Alternative caption and tooltip pairs for checkBoxPingSweep, swapped in by LoadConfiguration
    /// and radioButtonUseSnmp_CheckedChanged according to the selected discovery profile.
    /// </summary>
    public const string PING_SWEEP_CHECK_STR = "Ping sweep all addresses in discovered subnet(s)";
    public const string SNMP_SWEEP_CHECK_STR = "SNMP sweep all addresses in discovered subnet(s)";
    public const string PING_SWEEP_CHECK_TOOLTIP_STR = "Perform ping sweep to all addresses in discovered subnet(s)";
    public const string SNMP_SWEEP_CHECK_TOOLTIP_STR = "Perform SNMP sweep to all addresses in discovered subnet(s)";

    public const string RESOLVE_NAMES = "ResolveNames";
    public const string WMI = "UseWMIDiscovery";
    public const string USERNAME = "UserName";
    public const string PASSWORD = "Password";

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBoxScanMode;
    private System.Windows.Forms.GroupBox groupBoxPingSettings;
    private System.Windows.Forms.CheckBox checkBoxDiscoverVLANs;
    private System.Windows.Forms.RadioButton radioButtonFullScan;
    private System.Windows.Forms.RadioButton radioButtonQuickScan;
    private System.Windows.Forms.NumericUpDown numericUpDownMaxPPS;
    private System.Windows.Forms.NumericUpDown numericUpDownTimeout;
    private System.Windows.Forms.NumericUpDown numericUpDownRetries;
    private System.Windows.Forms.Label labelMaxPPS;
    private System.Windows.Forms.Label labelTimeout;
    private System.Windows.Forms.Label labelRetries;
    private System.Windows.Forms.CheckBox checkBoxDiscoverPhysicalLinks;
    private System.Windows.Forms.GroupBox groupBoxWindowsDomainCredentials;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.TextBox textBoxUserName;
    private System.Windows.Forms.CheckBox checkBoxUseWMI;
    private System.Windows.Forms.CheckBox checkBoxResolveNames;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.Label labeUser;
    private System.Windows.Forms.GroupBox performanceGroupBox;
    private System.Windows.Forms.Label LabelWNIDoscoverySlowDownMsg;
    private System.Windows.Forms.ToolTip toolTipScanOptionsTab;
    private System.Windows.Forms.CheckBox checkBoxSaveNonRespondingDevice;
    private System.Windows.Forms.CheckBox checkBoxSnmpOnlyAfterPingReply;
    private System.Windows.Forms.Button buttonAdvanced;
    private PictureBox pictureBoxAdvancedSeperator;
    /// <summary>
    /// True while the advanced controls listed in HandleAdvancedControls are visible; flipped by
    /// buttonAdvanced_Click and set to false on every LoadConfiguration.
    /// </summary>
    private bool mShowAdvancedControls;
    private RadioButton radioButtonUseSnmp;
    private RadioButton radioButtonPingThenSnmp;
    private GroupBox groupBoxDiscoveryProfile;
    private CheckBox checkBoxPingSweep;
    private CheckBox checkBoxExpandBeyondRouter;
    private CheckBox checkBoxDiscoverPortProperties;
    private GroupBox groupBoxNameResolve;
    private System.Windows.Forms.Label labelWindowsDomainCredentials;

    /// <summary>
    /// C'tor
    /// </summary>
    public ScanOptionsTab()
    {
        InitializeComponent();
    }

    /// <summary>
    /// LoadConfiguration
    /// </summary>
    protected override void LoadConfiguration()
    {
        // Without a main form there is no configuration to read, so the designer defaults stay in
        // place.
        if (MainForm == null)
            return;

        // check that at least 1 parameter is specified
        if (!MainForm.Configuration.HasLocalParameters())
            return;

        NDConfiguration configuration = MainForm.Configuration;

        string strParam = configuration.GetLocalParam(ScanOptionsTab.DISCOVER_ROUTERS_ONLY, "");
        int Param = ElterixConvert.ToInt32(strParam, 10);
        strParam = configuration.GetLocalParam(ScanOptionsTab.DISCOVER_PHYSICAL_LAYER, "");
        int Param2 = ElterixConvert.ToInt32(strParam, 10);

        // DISCOVER_ROUTERS_ONLY selects quick scan when nonzero: a stored "1" checks quick scan
        // and unchecks full scan, and "0" does the reverse.
        radioButtonFullScan.Checked = (0 == Param);
        radioButtonQuickScan.Checked = (0 != Param);

        // When the network tab's seed checkbox is unchecked, quick scan cannot be chosen and full
        // scan is forced, whatever was stored.
        if (!SettingsDlg.NetworkTabControl.IsSeedCheckBoxChecked())
        {
            // Must discover all
            radioButtonQuickScan.Enabled = false;
            radioButtonFullScan.Checked = true;
        }

        checkBoxDiscoverVLANs.Checked = (ElterixConvert.ToInt32(configuration.GetLocalParam(ScanOptionsTab.DISCOVER_VLANS, ""), 10) != 0);
        // Setting this to true fires checkBoxDiscoverPortProperties_CheckedChanged, which appends
        // the CLI commands from the XML file to the Telnet/SSH tab's command list during the load.
        checkBoxDiscoverPortProperties.Checked = (ElterixConvert.ToInt32(configuration.GetLocalParam(ScanOptionsTab.DISCOVER_ADVANCED_PORT_SETTINGS, ""), 10) != 0);

        // Assigned after the VLAN and port settings checkboxes. If this goes from checked to
        // unchecked, its handler clears both, so a stored VLAN=1 with physical links=0 loads as
        // VLANs unchecked.
        checkBoxDiscoverPhysicalLinks.Checked = (Param2 != 0);

        //for save non responding causes this to come before use ping
        strParam = configuration.GetLocalParam(SAVE_NON_RESPONDING_DEVICE, "");
        int nSaveNonRespondyDevice = ElterixConvert.ToInt32(strParam, 10);
        if (nSaveNonRespondyDevice != 0)
        {
            checkBoxSaveNonRespondingDevice.Checked = true;
        }
        else
        {
            checkBoxSaveNonRespondingDevice.Checked = false;
        }

        strParam = configuration.GetLocalParam(ScanOptionsTab.USE_PING_ON_DISCOVERY, "");
        int nUsePing = ElterixConvert.ToInt32(strParam, 10);
        // A nonzero USE_PING_ON_DISCOVERY selects the "Ping then SNMP" profile and the ping sweep
        // wording; zero selects "SNMP only" and the SNMP sweep wording.
        if (nUsePing != 0)
        {
            checkBoxPingSweep.Text = PING_SWEEP_CHECK_STR;
            toolTipScanOptionsTab.SetToolTip(checkBoxPingSweep, PING_SWEEP_CHECK_TOOLTIP_STR);
            checkBoxSnmpOnlyAfterPingReply.Enabled = true;
            radioButtonPingThenSnmp.Checked = true;
            radioButtonUseSnmp.Checked = false;
        }
        else
        {
            checkBoxPingSweep.Text = SNMP_SWEEP_CHECK_STR;
            toolTipScanOptionsTab.SetToolTip(checkBoxPingSweep, SNMP_SWEEP_CHECK_TOOLTIP_STR);
            checkBoxSnmpOnlyAfterPingReply.Enabled = false;
            radioButtonUseSnmp.Checked = true;
            radioButtonPingThenSnmp.Checked = false;
        }

        strParam = configuration.GetLocalParam(ScanOptionsTab.SNMP_ONLY_AFTER_PING_REPLY, "");
        // SNMP-after-ping loads as checked only when saving non-responding devices is off. For
        // example, stored values 1 and 1 load as unchecked, because the two options exclude each
        // other (see checkBoxSaveNonRespondingDevice_CheckedChanged).
        if (ElterixConvert.ToInt32(strParam, 10) != 0 && nSaveNonRespondyDevice == 0)
        {
            checkBoxSnmpOnlyAfterPingReply.Checked = true;
        }
        else
        {
            checkBoxSnmpOnlyAfterPingReply.Checked = false;
        }

        // Final enable state, which overrides the values set above and by the handlers fired
        // during loading: enabled only for the ping profile with non-responding devices not saved.
        checkBoxSnmpOnlyAfterPingReply.Enabled = (nUsePing != 0 && nSaveNonRespondyDevice == 0);

        strParam = configuration.GetLocalParam(ScanOptionsTab.PERFORM_PING_SWEEP, "");
        if (ElterixConvert.ToInt32(strParam, 10) != 0)
        {
            checkBoxPingSweep.Checked = true;
        }
        else
        {
            checkBoxPingSweep.Checked = false;
        }

        strParam = configuration.GetLocalParam(ScanOptionsTab.EXPNAND_BEYOND_NONRESPONSIVE_ROUTERS, "");
        if (ElterixConvert.ToInt32(strParam, 10) != 0)
        {
            checkBoxExpandBeyondRouter.Checked = true;
        }
        else
        {
            checkBoxExpandBeyondRouter.Checked = false;
        }

        strParam = configuration.GetLocalParam(ScanOptionsTab.PING_RETRY, "");
        // NumericUpDown.Value throws ArgumentOutOfRangeException outside its Minimum..Maximum
        // range. The designer ranges are retries 0..5, timeout 500..20000 ms and max PPS 1..50.
        numericUpDownRetries.Value = ElterixConvert.ToInt32(strParam, 10);

        strParam = configuration.GetLocalParam(ScanOptionsTab.PING_TIMEOUT, "");
        numericUpDownTimeout.Value = ElterixConvert.ToInt32(strParam, 10);

        strParam = configuration.GetLocalParam(ScanOptionsTab.MAX_PPS, "");
        numericUpDownMaxPPS.Value = ElterixConvert.ToInt32(strParam, 10);

        strParam = configuration.GetLocalParam(ScanOptionsTab.RESOLVE_NAMES, "");
        if (ElterixConvert.ToInt32(strParam, 10) != 0)
        {
            checkBoxResolveNames.Checked = true;
        }
        else
        {
            checkBoxResolveNames.Checked = false;
        }

        // With quick scan selected, this clears resolve names and WMI right after they were loaded
        // and disables the ping sweep, link and credential controls.
        EnablePingSweepNameResolutionGroupBoxes(radioButtonFullScan.Checked);

        // Unlike the other keys, WMI is read with a default of "0".
        strParam = configuration.GetLocalParam(ScanOptionsTab.WMI, "0");
        if (ElterixConvert.ToInt32(strParam, 10) != 0)
        {
            // A stored WMI flag is honoured only when ping discovery is in use. IsUsePing takes
            // this from the radio button if TabLoaded is set and from the configuration otherwise.
            checkBoxUseWMI.Checked = IsUsePing() == false ? false : true;
        }
        else
        {
            checkBoxUseWMI.Checked = false;
        }

        EnableWMI(checkBoxUseWMI.Checked);
        checkBoxUseWMI.Enabled = IsUsePing(); // WMI requires PING discovery

        // The credential text boxes take the stored strings verbatim, and SaveConfiguration writes
        // the text back unchanged.
        textBoxUserName.Text = configuration.GetLocalParam(ScanOptionsTab.USERNAME, "");
        textBoxPassword.Text = configuration.GetLocalParam(ScanOptionsTab.PASSWORD, "");

        // The advanced section always starts collapsed after a load.
        mShowAdvancedControls = false;
        HandleAdvancedControls();

        pictureBoxAdvancedSeperator.Image = Resources.Seperator3;

    }

    /// <summary>
    /// SaveConfiguration
    /// </summary>
    public override void SaveConfiguration()
    {
        // Without a main form there is no configuration to write to, so nothing is saved.
        if (MainForm == null)
            return;

        NDConfiguration configuration = MainForm.Configuration;

        // Flags are written as "1" or "0" so that the nonzero test in LoadConfiguration reads them
        // back to the same state.
        configuration.SetLocalParam(ScanOptionsTab.DISCOVER_ROUTERS_ONLY, radioButtonQuickScan.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.DISCOVER_PHYSICAL_LAYER, checkBoxDiscoverPhysicalLinks.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.DISCOVER_VLANS, checkBoxDiscoverVLANs.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.DISCOVER_ADVANCED_PORT_SETTINGS, checkBoxDiscoverPortProperties.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.SAVE_NON_RESPONDING_DEVICE, checkBoxSaveNonRespondingDevice.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.USE_PING_ON_DISCOVERY, radioButtonPingThenSnmp.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.SNMP_ONLY_AFTER_PING_REPLY, checkBoxSnmpOnlyAfterPingReply.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.PERFORM_PING_SWEEP, checkBoxPingSweep.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.EXPNAND_BEYOND_NONRESPONSIVE_ROUTERS, checkBoxExpandBeyondRouter.Checked ? "1" : "0");
        // The numeric boxes have no decimal places, so a value such as 4000 is written as "4000"
        // and parses back with base 10.
        configuration.SetLocalParam(ScanOptionsTab.PING_RETRY, numericUpDownRetries.Value.ToString());
        configuration.SetLocalParam(ScanOptionsTab.PING_TIMEOUT, numericUpDownTimeout.Value.ToString());
        configuration.SetLocalParam(ScanOptionsTab.MAX_PPS, numericUpDownMaxPPS.Value.ToString());
        configuration.SetLocalParam(ScanOptionsTab.RESOLVE_NAMES, checkBoxResolveNames.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.WMI, checkBoxUseWMI.Checked ? "1" : "0");
        configuration.SetLocalParam(ScanOptionsTab.USERNAME, textBoxUserName.Text);
        configuration.SetLocalParam(ScanOptionsTab.PASSWORD, textBoxPassword.Text);

        mShowAdvancedControls = !mShowAdvancedControls;
        HandleAdvancedControls();
    }

    /// <summary>
    /// Enable / Disable controls based on UserFull or nmpQuick scan
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void radioButtonFullScan_CheckedChanged(object sender, System.EventArgs e)
    {
        // Quick scan has no handler of its own. Because both radio buttons sit in
        // groupBoxScanMode, selecting quick scan unchecks full scan, and this handler runs with
        // false.
        EnablePingSweepNameResolutionGroupBoxes(radioButtonFullScan.Checked);
    }

    /// <summary>
    /// EnablePingSweepNameResolutionGroupBoxes
    /// </summary>
    private void EnablePingSweepNameResolutionGroupBoxes(bool bEnable)
    {
        // Disabling clears resolve names and WMI, but enabling does not restore them. Clearing WMI
        // fires checkBoxUseWMI_CheckedChanged, which disables the credential fields.
        checkBoxPingSweep.Enabled = bEnable;

        if (!bEnable)
        {
            checkBoxResolveNames.Checked = bEnable;
            checkBoxUseWMI.Checked = bEnable;
        }

        // VLANs and port settings need both full scan and physical links, for example full scan
        // with physical links unchecked leaves both disabled.
        checkBoxDiscoverVLANs.Enabled = (bEnable && checkBoxDiscoverPhysicalLinks.Checked);
        checkBoxDiscoverPortProperties.Enabled = (bEnable && checkBoxDiscoverPhysicalLinks.Checked);

        groupBoxWindowsDomainCredentials.Enabled = bEnable;
        checkBoxDiscoverPhysicalLinks.Enabled = bEnable;
    }

    /// <summary>
    /// EnableWMI
    /// </summary>
    /// <param name="bEnable"></param>
    private void EnableWMI(bool bEnable)
    {
        // The credential label, text boxes and their labels are enabled only when WMI is both
        // checked and allowed by bEnable.
        labelWindowsDomainCredentials.Enabled = (checkBoxUseWMI.Checked && bEnable);
        textBoxUserName.Enabled = (checkBoxUseWMI.Checked && bEnable);
        labeUser.Enabled = (checkBoxUseWMI.Checked && bEnable);
        textBoxPassword.Enabled = (checkBoxUseWMI.Checked && bEnable);
        labelPassword.Enabled = (checkBoxUseWMI.Checked && bEnable);
        // The slowdown note and the "(requires Ping scanning)" caption depend on whether the WMI
        // checkbox itself is enabled, which the profile handler controls.
        LabelWNIDoscoverySlowDownMsg.Visible = (checkBoxUseWMI.Checked && checkBoxUseWMI.Enabled);
        checkBoxUseWMI.Text = checkBoxUseWMI.Enabled ? "Use WMI Discovery" : "Use WMI Discovery (requires Ping scanning)";
    }

    /// <summary>
    /// checkBoxUseWMI_CheckedChanged
    /// </summary>
    private void checkBoxUseWMI_CheckedChanged(object sender, System.EventArgs e)
    {
        EnableWMI(checkBoxUseWMI.Checked);
    }

    /// <summary>
    /// Only radioButtonUseSnmp is wired to this handler. Both profile radio buttons share
    /// groupBoxDiscoveryProfile, so switching in either direction changes this button's Checked
    /// state, and the handler branches on radioButtonPingThenSnmp.
    /// </summary>
    private void radioButtonUseSnmp_CheckedChanged(object sender, EventArgs e)
    {
        if(radioButtonPingThenSnmp.Checked == true)
        {
            checkBoxPingSweep.Text = PING_SWEEP_CHECK_STR;
            toolTipScanOptionsTab.SetToolTip(checkBoxPingSweep, PING_SWEEP_CHECK_TOOLTIP_STR);
            // SNMP-after-ping stays disabled while non-responding devices are being saved,
            // matching the rule in LoadConfiguration.
            checkBoxSnmpOnlyAfterPingReply.Enabled = (checkBoxSaveNonRespondingDevice.Checked) ? false : true;
            // The profile choice is passed on to the Cisco config and Telnet/SSH tabs, so those
            // tabs must already exist in SettingsDlg when this handler fires.
            SettingsDlg.CiscoConfigTabControl1.EnableIpPhoneConfig(true);
            SettingsDlg.TelnetSSHTabControl1.EnableTelnetAllIpDevices(true);
            checkBoxUseWMI.Enabled = true;
            EnableWMI(true);
        }
        else
        {
            checkBoxPingSweep.Text = SNMP_SWEEP_CHECK_STR;
            toolTipScanOptionsTab.SetToolTip(checkBoxPingSweep, SNMP_SWEEP_CHECK_TOOLTIP_STR);
            checkBoxSnmpOnlyAfterPingReply.Enabled = false;
            SettingsDlg.CiscoConfigTabControl1.EnableIpPhoneConfig(false);
            SettingsDlg.TelnetSSHTabControl1.EnableTelnetAllIpDevices(false);
            checkBoxUseWMI.Enabled = false;
            // SNMP-only discovery cannot use WMI, so WMI is unchecked as well as disabled, and a
            // later save writes "0".
            checkBoxUseWMI.Checked = false;
            EnableWMI(false);
        }
    }

    /// <summary>
    /// buttonAdvanced_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonAdvanced_Click(object sender, EventArgs e)
    {   
        mShowAdvancedControls = !mShowAdvancedControls;
        HandleAdvancedControls();
    }

    /// <summary>
    /// HandleAdvancedControls
    /// </summary>
    private void HandleAdvancedControls()
    {
        // Only visibility changes here. Hidden controls keep their values and are still saved.
        if (mShowAdvancedControls)
        {
            buttonAdvanced.Text = "Advanced <<";
            checkBoxSaveNonRespondingDevice.Show();
            checkBoxSnmpOnlyAfterPingReply.Show();
            numericUpDownMaxPPS.Show();
            labelMaxPPS.Show();
            performanceGroupBox.Show();
            groupBoxDiscoveryProfile.Show();
            radioButtonUseSnmp.Show();
            radioButtonPingThenSnmp.Show();
            checkBoxPingSweep.Show();
            checkBoxExpandBeyondRouter.Show();

        }
        else
        {
            buttonAdvanced.Text = "Advanced >>";
            checkBoxSaveNonRespondingDevice.Hide();
            checkBoxSnmpOnlyAfterPingReply.Hide();
            numericUpDownMaxPPS.Hide();
            labelMaxPPS.Hide();
            performanceGroupBox.Hide();
            groupBoxDiscoveryProfile.Hide();
            radioButtonUseSnmp.Hide();
            radioButtonPingThenSnmp.Hide();
            checkBoxPingSweep.Hide();
            checkBoxExpandBeyondRouter.Hide();
        }
    }

    private void checkBoxSaveNonRespondingDevice_CheckedChanged(object sender, EventArgs e)
    {
        // Saving non-responding devices and SNMP-after-ping exclude each other. Checking this box
        // clears and locks SNMP-after-ping, and unchecking it re-enables SNMP-after-ping only
        // under the ping profile.
        if (checkBoxSaveNonRespondingDevice.Checked)
        {
            checkBoxSnmpOnlyAfterPingReply.Checked = false;
            checkBoxSnmpOnlyAfterPingReply.Enabled = false;
        }
        else
        {
            if (radioButtonPingThenSnmp.Checked == true)
            {
                checkBoxSnmpOnlyAfterPingReply.Enabled = true;
            }
            else
            {
                checkBoxSnmpOnlyAfterPingReply.Enabled = false;
            }
        }       
    }

    /// <summary>
    /// Used by other code to learn whether ping discovery is active. Before the tab has loaded, the
    /// controls may not reflect the configuration, so the stored USE_PING_ON_DISCOVERY flag is read
    /// instead.
    /// </summary>
    public bool IsUsePing()
    {
        bool bIsUsePing = false;
        if (TabLoaded == true)
        {
            bIsUsePing = radioButtonPingThenSnmp.Checked;
        }
        else
        {
            if (ElterixConvert.ToInt32(MainForm.Configuration.GetLocalParam(ScanOptionsTab.USE_PING_ON_DISCOVERY, ""), 10) != 0)
            {
                bIsUsePing = true;
            }
            else
            {
                bIsUsePing = false;
            }
        }

        return bIsUsePing;
    }

    /// <summary>
    /// Same pattern as IsUsePing, for the DISCOVER_ADVANCED_PORT_SETTINGS option.
    /// </summary>
    public bool IsAdvancedPortSettingsChecked()
    {
        bool bIsAdvancePortSettingsChecked = false;
        if (TabLoaded == true)
        {
            bIsAdvancePortSettingsChecked = checkBoxDiscoverPortProperties.Checked;
        }
        else
        {
            if (ElterixConvert.ToInt32(MainForm.Configuration.GetLocalParam(ScanOptionsTab.DISCOVER_ADVANCED_PORT_SETTINGS, ""), 10) != 0)
            {
                bIsAdvancePortSettingsChecked = true;
            }
            else
            {
                bIsAdvancePortSettingsChecked = false;
            }
        }

        return bIsAdvancePortSettingsChecked;
    }

    private void checkBoxDiscoverPhysicalLinks_CheckedChanged(object sender, EventArgs e)
    {
        bool bDiscoverPhysicalLinks = checkBoxDiscoverPhysicalLinks.Checked;
        this.checkBoxDiscoverVLANs.Enabled = bDiscoverPhysicalLinks;
        this.checkBoxDiscoverPortProperties.Enabled = bDiscoverPhysicalLinks;
        // Unchecking physical links also clears VLANs and port settings. Clearing port settings
        // fires its handler, which removes the feature's CLI commands from the Telnet/SSH list.
        if (bDiscoverPhysicalLinks == false)
        {
            this.checkBoxDiscoverVLANs.Checked = bDiscoverPhysicalLinks;
            this.checkBoxDiscoverPortProperties.Checked = bDiscoverPhysicalLinks;
        }
    }

    private void checkBoxDiscoverPortProperties_CheckedChanged(object sender, EventArgs e)
    {
        // The performance warning appears only after the tab has loaded, so programmatic checks
        // during LoadConfiguration do not open a message box.
        if (TabLoaded && checkBoxDiscoverPortProperties.Checked)
        {
            MessageBox.Show("You have chosen to discover full port information.\n" +
                "This feature enables discovery of advanced information but may impair performance.",
                "Discover Advance Port Settings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        if (checkBoxDiscoverPortProperties.Checked)
        {
            //Need to add link xpert cli commands into cli commands list
            var cliCommands = CliXml.ReadCommands(Path.GetDirectoryName(Application.ExecutablePath) + CliXml.LinkXpertCli_XML_PATH);
            if (cliCommands.Count > 0)
            {
                foreach (CliCommand cliCommand in cliCommands)
                {
                    SettingsDlg.TelnetSSHTabControl1.CliCommandList.Add(cliCommand);
                }
                SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
            }
        }
        else
        {
            //Need to remove link xpert commands from cli command list
            var cliCommandList = SettingsDlg.TelnetSSHTabControl1.CliCommandList;
            // Commands are matched by feature name, and the list is materialised with ToList so
            // the removal loop does not modify the collection the query is still enumerating.
            var linkxpertCliCommands = cliCommandList.Where(cmd => cmd.Feature.Name == CliXml.LinkXpertCli_FEATURE_NAME).ToList();
            if (linkxpertCliCommands.Count > 0)
            {
                foreach (CliCommand linkxpertCliCommand in linkxpertCliCommands)
                {
                    cliCommandList.Remove(linkxpertCliCommand);
                }
                SettingsDlg.TelnetSSHTabControl1.CliCommandListChanged = true;
            }
        }
        
    }

    /// <summary>
    /// Never blocks the user: the result is always true. When port settings are requested without a
    /// Telnet/SSH login, only a warning message is set, and tab switching is allowed whenever port
    /// settings are checked.
    /// </summary>
    public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
    {
        if (checkBoxDiscoverPortProperties.Checked)
        {
            if (!SettingsDlg.TelnetSSHTabControl1.IsTelnetSSHLoginExists(false))
            {
                strErrorMsg = "In order to provide accurate advanced port information you are required to use Telnet / SSH Command.";
            }
            bCanSwitchTab = true;
        }
        return true;
    }

    /// <summary>
    /// Lets other tabs withdraw quick scan. Disabling it also forces full scan, which fires
    /// radioButtonFullScan_CheckedChanged and re-enables the full scan options.
    /// </summary>
    public void EnableQuickScan(bool status)
    {
        radioButtonQuickScan.Enabled = status;
        if (!status)
            radioButtonFullScan.Checked = true;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The container owns the tooltip component created in InitializeComponent, so disposing it
        // releases the tooltip.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.toolTipScanOptionsTab = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxPingSweep = new System.Windows.Forms.CheckBox();
            this.checkBoxResolveNames = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxPPS = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRetries = new System.Windows.Forms.NumericUpDown();
            this.checkBoxDiscoverPhysicalLinks = new System.Windows.Forms.CheckBox();
            this.radioButtonFullScan = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickScan = new System.Windows.Forms.RadioButton();
            this.checkBoxDiscoverPortProperties = new System.Windows.Forms.CheckBox();
            this.checkBoxExpandBeyondRouter = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveNonRespondingDevice = new System.Windows.Forms.CheckBox();
            this.pictureBoxAdvancedSeperator = new System.Windows.Forms.PictureBox();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.groupBoxWindowsDomainCredentials = new System.Windows.Forms.GroupBox();
            this.labelWindowsDomainCredentials = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labeUser = new System.Windows.Forms.Label();
            this.checkBoxUseWMI = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.LabelWNIDoscoverySlowDownMsg = new System.Windows.Forms.Label();
            this.performanceGroupBox = new System.Windows.Forms.GroupBox();
            this.labelMaxPPS = new System.Windows.Forms.Label();
            this.groupBoxPingSettings = new System.Windows.Forms.GroupBox();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.labelRetries = new System.Windows.Forms.Label();
            this.groupBoxScanMode = new System.Windows.Forms.GroupBox();
            this.checkBoxDiscoverVLANs = new System.Windows.Forms.CheckBox();
            this.groupBoxDiscoveryProfile = new System.Windows.Forms.GroupBox();
            this.radioButtonPingThenSnmp = new System.Windows.Forms.RadioButton();
            this.radioButtonUseSnmp = new System.Windows.Forms.RadioButton();
            this.checkBoxSnmpOnlyAfterPingReply = new System.Windows.Forms.CheckBox();
            this.groupBoxNameResolve = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxPPS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAdvancedSeperator)).BeginInit();
            this.groupBoxWindowsDomainCredentials.SuspendLayout();
            this.performanceGroupBox.SuspendLayout();
            this.groupBoxPingSettings.SuspendLayout();
            this.groupBoxScanMode.SuspendLayout();
            this.groupBoxDiscoveryProfile.SuspendLayout();
            this.groupBoxNameResolve.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxPingSweep
            // 
            this.checkBoxPingSweep.AutoSize = true;
            this.checkBoxPingSweep.Location = new System.Drawing.Point(36, 678);
            this.checkBoxPingSweep.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxPingSweep.Name = "checkBoxPingSweep";
            this.checkBoxPingSweep.Size = new System.Drawing.Size(473, 29);
            this.checkBoxPingSweep.TabIndex = 5;
            this.checkBoxPingSweep.Text = "Sweep all addresses in discovered subnet(s)";
            this.toolTipScanOptionsTab.SetToolTip(this.checkBoxPingSweep, "Perform ping sweep to discover devices");
            this.checkBoxPingSweep.UseVisualStyleBackColor = true;
            // 
            // checkBoxResolveNames
            // 
            this.checkBoxResolveNames.AutoSize = true;
            this.checkBoxResolveNames.Location = new System.Drawing.Point(14, 38);
            this.checkBoxResolveNames.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxResolveNames.Name = "checkBoxResolveNames";
            this.checkBoxResolveNames.Size = new System.Drawing.Size(192, 29);
            this.checkBoxResolveNames.TabIndex = 0;
            this.checkBoxResolveNames.Text = "Resolve names";
            this.toolTipScanOptionsTab.SetToolTip(this.checkBoxResolveNames, "Use DNS names to resolve IP addresses to host names");
            this.checkBoxResolveNames.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaxPPS
            // 
            this.numericUpDownMaxPPS.Location = new System.Drawing.Point(176, 34);
            this.numericUpDownMaxPPS.Margin = new System.Windows.Forms.Padding(6);
            this.numericUpDownMaxPPS.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownMaxPPS.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxPPS.Name = "numericUpDownMaxPPS";
            this.numericUpDownMaxPPS.Size = new System.Drawing.Size(118, 31);
            this.numericUpDownMaxPPS.TabIndex = 1;
            this.toolTipScanOptionsTab.SetToolTip(this.numericUpDownMaxPPS, "Maximum packets per second");
            this.numericUpDownMaxPPS.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // numericUpDownTimeout
            // 
            this.numericUpDownTimeout.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownTimeout.Location = new System.Drawing.Point(192, 82);
            this.numericUpDownTimeout.Margin = new System.Windows.Forms.Padding(6);
            this.numericUpDownTimeout.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownTimeout.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.Size = new System.Drawing.Size(118, 31);
            this.numericUpDownTimeout.TabIndex = 3;
            this.toolTipScanOptionsTab.SetToolTip(this.numericUpDownTimeout, "Ping timeout");
            this.numericUpDownTimeout.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            // 
            // numericUpDownRetries
            // 
            this.numericUpDownRetries.Location = new System.Drawing.Point(192, 30);
            this.numericUpDownRetries.Margin = new System.Windows.Forms.Padding(6);
            this.numericUpDownRetries.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownRetries.Name = "numericUpDownRetries";
            this.numericUpDownRetries.Size = new System.Drawing.Size(118, 31);
            this.numericUpDownRetries.TabIndex = 1;
            this.toolTipScanOptionsTab.SetToolTip(this.numericUpDownRetries, "Number of ping retries");
            this.numericUpDownRetries.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBoxDiscoverPhysicalLinks
            // 
            this.checkBoxDiscoverPhysicalLinks.AutoSize = true;
            this.checkBoxDiscoverPhysicalLinks.Checked = true;
            this.checkBoxDiscoverPhysicalLinks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDiscoverPhysicalLinks.Location = new System.Drawing.Point(54, 112);
            this.checkBoxDiscoverPhysicalLinks.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxDiscoverPhysicalLinks.Name = "checkBoxDiscoverPhysicalLinks";
            this.checkBoxDiscoverPhysicalLinks.Size = new System.Drawing.Size(263, 29);
            this.checkBoxDiscoverPhysicalLinks.TabIndex = 2;
            this.checkBoxDiscoverPhysicalLinks.Text = "Discover physical links";
            this.toolTipScanOptionsTab.SetToolTip(this.checkBoxDiscoverPhysicalLinks, "Discover layer 2 links between devices");
            this.checkBoxDiscoverPhysicalLinks.UseVisualStyleBackColor = true;
            this.checkBoxDiscoverPhysicalLinks.CheckedChanged += new System.EventHandler(this.checkBoxDiscoverPhysicalLinks_CheckedChanged);
            // 
            // radioButtonFullScan
            // 
            this.radioButtonFullScan.AutoSize = true;
            this.radioButtonFullScan.Checked = true;
            this.radioButtonFullScan.Location = new System.Drawing.Point(14, 74);
            this.radioButtonFullScan.Margin = new System.Windows.Forms.Padding(6);
            this.radioButtonFullScan.Name = "radioButtonFullScan";
            this.radioButtonFullScan.Size = new System.Drawing.Size(136, 29);
            this.radioButtonFullScan.TabIndex = 1;
            this.radioButtonFullScan.TabStop = true;
            this.radioButtonFullScan.Text = "Full scan:";
            this.toolTipScanOptionsTab.SetToolTip(this.radioButtonFullScan, "Discover all devices");
            this.radioButtonFullScan.UseVisualStyleBackColor = true;
            this.radioButtonFullScan.CheckedChanged += new System.EventHandler(this.radioButtonFullScan_CheckedChanged);
            // 
            // radioButtonQuickScan
            // 
            this.radioButtonQuickScan.AutoSize = true;
            this.radioButtonQuickScan.Location = new System.Drawing.Point(14, 32);
            this.radioButtonQuickScan.Margin = new System.Windows.Forms.Padding(6);
            this.radioButtonQuickScan.Name = "radioButtonQuickScan";
            this.radioButtonQuickScan.Size = new System.Drawing.Size(283, 29);
            this.radioButtonQuickScan.TabIndex = 0;
            this.radioButtonQuickScan.TabStop = true;
            this.radioButtonQuickScan.Text = "Quick scan (routers only)";
            this.toolTipScanOptionsTab.SetToolTip(this.radioButtonQuickScan, "Quick scan mode, discover routers only");
            this.radioButtonQuickScan.UseVisualStyleBackColor = true;
            // 
            // checkBoxDiscoverPortProperties
            // 
            this.checkBoxDiscoverPortProperties.AutoSize = true;
            this.checkBoxDiscoverPortProperties.Location = new System.Drawing.Point(86, 202);
            this.checkBoxDiscoverPortProperties.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxDiscoverPortProperties.Name = "checkBoxDiscoverPortProperties";
            this.checkBoxDiscoverPortProperties.Size = new System.Drawing.Size(352, 29);
            this.checkBoxDiscoverPortProperties.TabIndex = 3;
            this.checkBoxDiscoverPortProperties.Text = "Discover advanced port settings";
            this.toolTipScanOptionsTab.SetToolTip(this.checkBoxDiscoverPortProperties, "Discover additional port settings for LinkXpert");
            this.checkBoxDiscoverPortProperties.UseVisualStyleBackColor = true;
            this.checkBoxDiscoverPortProperties.CheckedChanged += new System.EventHandler(this.checkBoxDiscoverPortProperties_CheckedChanged);
            // 
            // checkBoxExpandBeyondRouter
            // 
            this.checkBoxExpandBeyondRouter.AutoSize = true;
            this.checkBoxExpandBeyondRouter.Location = new System.Drawing.Point(36, 766);
            this.checkBoxExpandBeyondRouter.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxExpandBeyondRouter.Name = "checkBoxExpandBeyondRouter";
            this.checkBoxExpandBeyondRouter.Size = new System.Drawing.Size(432, 29);
            this.checkBoxExpandBeyondRouter.TabIndex = 7;
            this.checkBoxExpandBeyondRouter.Text = "Discover beyond non-responsive routers";
            this.checkBoxExpandBeyondRouter.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveNonRespondingDevice
            // 
            this.checkBoxSaveNonRespondingDevice.AutoSize = true;
            this.checkBoxSaveNonRespondingDevice.Location = new System.Drawing.Point(36, 722);
            this.checkBoxSaveNonRespondingDevice.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxSaveNonRespondingDevice.Name = "checkBoxSaveNonRespondingDevice";
            this.checkBoxSaveNonRespondingDevice.Size = new System.Drawing.Size(721, 29);
            this.checkBoxSaveNonRespondingDevice.TabIndex = 6;
            this.checkBoxSaveNonRespondingDevice.Text = "Include non-responsive devices in results (may decrease performance)";
            this.checkBoxSaveNonRespondingDevice.UseVisualStyleBackColor = true;
            this.checkBoxSaveNonRespondingDevice.CheckedChanged += new System.EventHandler(this.checkBoxSaveNonRespondingDevice_CheckedChanged);
            // 
            // pictureBoxAdvancedSeperator
            // 
            this.pictureBoxAdvancedSeperator.Location = new System.Drawing.Point(242, 446);
            this.pictureBoxAdvancedSeperator.Margin = new System.Windows.Forms.Padding(6);
            this.pictureBoxAdvancedSeperator.Name = "pictureBoxAdvancedSeperator";
            this.pictureBoxAdvancedSeperator.Size = new System.Drawing.Size(886, 20);
            this.pictureBoxAdvancedSeperator.TabIndex = 7;
            this.pictureBoxAdvancedSeperator.TabStop = false;
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Location = new System.Drawing.Point(20, 426);
            this.buttonAdvanced.Margin = new System.Windows.Forms.Padding(6);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(172, 46);
            this.buttonAdvanced.TabIndex = 3;
            this.buttonAdvanced.Text = "Advanced >>";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // groupBoxWindowsDomainCredentials
            // 
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.labelWindowsDomainCredentials);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.labelPassword);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.labeUser);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.checkBoxUseWMI);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.textBoxPassword);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.textBoxUserName);
            this.groupBoxWindowsDomainCredentials.Controls.Add(this.LabelWNIDoscoverySlowDownMsg);
            this.groupBoxWindowsDomainCredentials.Location = new System.Drawing.Point(544, 136);
            this.groupBoxWindowsDomainCredentials.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxWindowsDomainCredentials.Name = "groupBoxWindowsDomainCredentials";
            this.groupBoxWindowsDomainCredentials.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxWindowsDomainCredentials.Size = new System.Drawing.Size(586, 298);
            this.groupBoxWindowsDomainCredentials.TabIndex = 2;
            this.groupBoxWindowsDomainCredentials.TabStop = false;
            // 
            // labelWindowsDomainCredentials
            // 
            this.labelWindowsDomainCredentials.AutoSize = true;
            this.labelWindowsDomainCredentials.Location = new System.Drawing.Point(14, 70);
            this.labelWindowsDomainCredentials.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelWindowsDomainCredentials.Name = "labelWindowsDomainCredentials";
            this.labelWindowsDomainCredentials.Size = new System.Drawing.Size(293, 25);
            this.labelWindowsDomainCredentials.TabIndex = 7;
            this.labelWindowsDomainCredentials.Text = "Windows Domain Credentials";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(48, 174);
            this.labelPassword.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(112, 25);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";
            // 
            // labeUser
            // 
            this.labeUser.AutoSize = true;
            this.labeUser.Location = new System.Drawing.Point(48, 118);
            this.labeUser.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labeUser.Name = "labeUser";
            this.labeUser.Size = new System.Drawing.Size(116, 25);
            this.labeUser.TabIndex = 2;
            this.labeUser.Text = "Username:";
            // 
            // checkBoxUseWMI
            // 
            this.checkBoxUseWMI.AutoSize = true;
            this.checkBoxUseWMI.Location = new System.Drawing.Point(14, 18);
            this.checkBoxUseWMI.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxUseWMI.Name = "checkBoxUseWMI";
            this.checkBoxUseWMI.Size = new System.Drawing.Size(232, 29);
            this.checkBoxUseWMI.TabIndex = 1;
            this.checkBoxUseWMI.Text = "Use WMI Discovery";
            this.checkBoxUseWMI.UseVisualStyleBackColor = true;
            this.checkBoxUseWMI.CheckedChanged += new System.EventHandler(this.checkBoxUseWMI_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(196, 168);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(196, 31);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(196, 112);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(196, 31);
            this.textBoxUserName.TabIndex = 3;
            // 
            // LabelWNIDoscoverySlowDownMsg
            // 
            this.LabelWNIDoscoverySlowDownMsg.Location = new System.Drawing.Point(14, 224);
            this.LabelWNIDoscoverySlowDownMsg.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.LabelWNIDoscoverySlowDownMsg.Name = "LabelWNIDoscoverySlowDownMsg";
            this.LabelWNIDoscoverySlowDownMsg.Size = new System.Drawing.Size(534, 64);
            this.LabelWNIDoscoverySlowDownMsg.TabIndex = 6;
            this.LabelWNIDoscoverySlowDownMsg.Text = "Note: Use of WMI Discovery might slow down the discovery process";
            // 
            // performanceGroupBox
            // 
            this.performanceGroupBox.Controls.Add(this.labelMaxPPS);
            this.performanceGroupBox.Controls.Add(this.numericUpDownMaxPPS);
            this.performanceGroupBox.Location = new System.Drawing.Point(544, 492);
            this.performanceGroupBox.Margin = new System.Windows.Forms.Padding(6);
            this.performanceGroupBox.Name = "performanceGroupBox";
            this.performanceGroupBox.Padding = new System.Windows.Forms.Padding(6);
            this.performanceGroupBox.Size = new System.Drawing.Size(586, 92);
            this.performanceGroupBox.TabIndex = 8;
            this.performanceGroupBox.TabStop = false;
            this.performanceGroupBox.Text = "Performance";
            // 
            // labelMaxPPS
            // 
            this.labelMaxPPS.AutoSize = true;
            this.labelMaxPPS.Location = new System.Drawing.Point(22, 36);
            this.labelMaxPPS.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelMaxPPS.Name = "labelMaxPPS";
            this.labelMaxPPS.Size = new System.Drawing.Size(107, 25);
            this.labelMaxPPS.TabIndex = 0;
            this.labelMaxPPS.Text = "Max PPS:";
            // 
            // groupBoxPingSettings
            // 
            this.groupBoxPingSettings.Controls.Add(this.labelTimeout);
            this.groupBoxPingSettings.Controls.Add(this.labelRetries);
            this.groupBoxPingSettings.Controls.Add(this.numericUpDownTimeout);
            this.groupBoxPingSettings.Controls.Add(this.numericUpDownRetries);
            this.groupBoxPingSettings.Location = new System.Drawing.Point(22, 288);
            this.groupBoxPingSettings.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxPingSettings.Name = "groupBoxPingSettings";
            this.groupBoxPingSettings.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxPingSettings.Size = new System.Drawing.Size(492, 136);
            this.groupBoxPingSettings.TabIndex = 1;
            this.groupBoxPingSettings.TabStop = false;
            this.groupBoxPingSettings.Text = "Ping Settings";
            // 
            // labelTimeout
            // 
            this.labelTimeout.AutoSize = true;
            this.labelTimeout.Location = new System.Drawing.Point(12, 88);
            this.labelTimeout.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelTimeout.Name = "labelTimeout";
            this.labelTimeout.Size = new System.Drawing.Size(143, 25);
            this.labelTimeout.TabIndex = 2;
            this.labelTimeout.Text = "Timeout (ms):";
            // 
            // labelRetries
            // 
            this.labelRetries.AutoSize = true;
            this.labelRetries.Location = new System.Drawing.Point(12, 36);
            this.labelRetries.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelRetries.Name = "labelRetries";
            this.labelRetries.Size = new System.Drawing.Size(86, 25);
            this.labelRetries.TabIndex = 0;
            this.labelRetries.Text = "Retries:";
            // 
            // groupBoxScanMode
            // 
            this.groupBoxScanMode.Controls.Add(this.checkBoxDiscoverPhysicalLinks);
            this.groupBoxScanMode.Controls.Add(this.checkBoxDiscoverPortProperties);
            this.groupBoxScanMode.Controls.Add(this.checkBoxDiscoverVLANs);
            this.groupBoxScanMode.Controls.Add(this.radioButtonFullScan);
            this.groupBoxScanMode.Controls.Add(this.radioButtonQuickScan);
            this.groupBoxScanMode.Location = new System.Drawing.Point(22, 24);
            this.groupBoxScanMode.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxScanMode.Name = "groupBoxScanMode";
            this.groupBoxScanMode.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxScanMode.Size = new System.Drawing.Size(492, 252);
            this.groupBoxScanMode.TabIndex = 0;
            this.groupBoxScanMode.TabStop = false;
            this.groupBoxScanMode.Text = "Scan Mode";
            // 
            // checkBoxDiscoverVLANs
            // 
            this.checkBoxDiscoverVLANs.AutoSize = true;
            this.checkBoxDiscoverVLANs.Checked = true;
            this.checkBoxDiscoverVLANs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDiscoverVLANs.Location = new System.Drawing.Point(86, 156);
            this.checkBoxDiscoverVLANs.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxDiscoverVLANs.Name = "checkBoxDiscoverVLANs";
            this.checkBoxDiscoverVLANs.Size = new System.Drawing.Size(200, 29);
            this.checkBoxDiscoverVLANs.TabIndex = 4;
            this.checkBoxDiscoverVLANs.Text = "Discover VLANs";
            this.checkBoxDiscoverVLANs.UseVisualStyleBackColor = true;
            // 
            // groupBoxDiscoveryProfile
            // 
            this.groupBoxDiscoveryProfile.Controls.Add(this.radioButtonPingThenSnmp);
            this.groupBoxDiscoveryProfile.Controls.Add(this.radioButtonUseSnmp);
            this.groupBoxDiscoveryProfile.Controls.Add(this.checkBoxSnmpOnlyAfterPingReply);
            this.groupBoxDiscoveryProfile.Location = new System.Drawing.Point(22, 492);
            this.groupBoxDiscoveryProfile.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxDiscoveryProfile.Name = "groupBoxDiscoveryProfile";
            this.groupBoxDiscoveryProfile.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxDiscoveryProfile.Size = new System.Drawing.Size(492, 170);
            this.groupBoxDiscoveryProfile.TabIndex = 4;
            this.groupBoxDiscoveryProfile.TabStop = false;
            this.groupBoxDiscoveryProfile.Text = "Device Discovery Profile";
            // 
            // radioButtonPingThenSnmp
            // 
            this.radioButtonPingThenSnmp.AutoSize = true;
            this.radioButtonPingThenSnmp.Location = new System.Drawing.Point(14, 82);
            this.radioButtonPingThenSnmp.Margin = new System.Windows.Forms.Padding(6);
            this.radioButtonPingThenSnmp.Name = "radioButtonPingThenSnmp";
            this.radioButtonPingThenSnmp.Size = new System.Drawing.Size(201, 29);
            this.radioButtonPingThenSnmp.TabIndex = 1;
            this.radioButtonPingThenSnmp.TabStop = true;
            this.radioButtonPingThenSnmp.Text = "Ping then SNMP";
            this.radioButtonPingThenSnmp.UseVisualStyleBackColor = true;
            // 
            // radioButtonUseSnmp
            // 
            this.radioButtonUseSnmp.AutoSize = true;
            this.radioButtonUseSnmp.Location = new System.Drawing.Point(14, 40);
            this.radioButtonUseSnmp.Margin = new System.Windows.Forms.Padding(6);
            this.radioButtonUseSnmp.Name = "radioButtonUseSnmp";
            this.radioButtonUseSnmp.Size = new System.Drawing.Size(150, 29);
            this.radioButtonUseSnmp.TabIndex = 0;
            this.radioButtonUseSnmp.TabStop = true;
            this.radioButtonUseSnmp.Text = "SNMP only";
            this.radioButtonUseSnmp.UseVisualStyleBackColor = true;
            this.radioButtonUseSnmp.CheckedChanged += new System.EventHandler(this.radioButtonUseSnmp_CheckedChanged);
            // 
            // checkBoxSnmpOnlyAfterPingReply
            // 
            this.checkBoxSnmpOnlyAfterPingReply.AutoSize = true;
            this.checkBoxSnmpOnlyAfterPingReply.Location = new System.Drawing.Point(54, 124);
            this.checkBoxSnmpOnlyAfterPingReply.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxSnmpOnlyAfterPingReply.Name = "checkBoxSnmpOnlyAfterPingReply";
            this.checkBoxSnmpOnlyAfterPingReply.Size = new System.Drawing.Size(395, 29);
            this.checkBoxSnmpOnlyAfterPingReply.TabIndex = 2;
            this.checkBoxSnmpOnlyAfterPingReply.Text = "Perform SNMP upon successful ping";
            this.checkBoxSnmpOnlyAfterPingReply.UseVisualStyleBackColor = true;
            // 
            // groupBoxNameResolve
            // 
            this.groupBoxNameResolve.Controls.Add(this.checkBoxResolveNames);
            this.groupBoxNameResolve.Location = new System.Drawing.Point(544, 24);
            this.groupBoxNameResolve.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxNameResolve.Name = "groupBoxNameResolve";
            this.groupBoxNameResolve.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxNameResolve.Size = new System.Drawing.Size(586, 100);
            this.groupBoxNameResolve.TabIndex = 9;
            this.groupBoxNameResolve.TabStop = false;
            // 
            // ScanOptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.groupBoxNameResolve);
            this.Controls.Add(this.checkBoxExpandBeyondRouter);
            this.Controls.Add(this.checkBoxPingSweep);
            this.Controls.Add(this.checkBoxSaveNonRespondingDevice);
            this.Controls.Add(this.pictureBoxAdvancedSeperator);
            this.Controls.Add(this.buttonAdvanced);
            this.Controls.Add(this.groupBoxWindowsDomainCredentials);
            this.Controls.Add(this.performanceGroupBox);
            this.Controls.Add(this.groupBoxPingSettings);
            this.Controls.Add(this.groupBoxScanMode);
            this.Controls.Add(this.groupBoxDiscoveryProfile);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ScanOptionsTab";
            this.Size = new System.Drawing.Size(1166, 812);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxPPS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAdvancedSeperator)).EndInit();
            this.groupBoxWindowsDomainCredentials.ResumeLayout(false);
            this.groupBoxWindowsDomainCredentials.PerformLayout();
            this.performanceGroupBox.ResumeLayout(false);
            this.performanceGroupBox.PerformLayout();
            this.groupBoxPingSettings.ResumeLayout(false);
            this.groupBoxPingSettings.PerformLayout();
            this.groupBoxScanMode.ResumeLayout(false);
            this.groupBoxScanMode.PerformLayout();
            this.groupBoxDiscoveryProfile.ResumeLayout(false);
            this.groupBoxDiscoveryProfile.PerformLayout();
            this.groupBoxNameResolve.ResumeLayout(false);
            this.groupBoxNameResolve.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
}

}
