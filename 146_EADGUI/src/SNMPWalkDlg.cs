/*
 * Hosts a modal Windows Forms dialog that records an SNMP walk. The user enters a target address,
 * a root OID, an output file and version-specific credentials, and the dialog launches the walk or
 * bulk-walk executable from the application folder through the object returned by
 * snmpwalkProcess.Instance, on a worker thread. The CreateInstance overloads create or reuse a
 * single static instance, optionally prefill it from an address and a key=value property string,
 * and then show it modally. Status drives the status bar text, the wait cursor and which of Run
 * and Stop is enabled. Process events move Status from WAIT_FOR_CONNECT to RUN and finally to
 * SUCCESS or FAILED, judged by the tail of the output file, while a one-second timer shows the
 * elapsed time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Drawing;



namespace EADGUI
{
    /// <summary>
    /// Only one dialog exists at a time: the constructor is private and every CreateInstance call
    /// reuses the static m_currInstance until CloseDlg clears it.
    /// </summary>
    public class SNMPWalkDlg : Form
    {
        #region Const_Members

        //SNMPV3 options
        public const string COMMUNITY_STR = "community";
        /// <summary>
        /// These keys, together with COMMUNITY_STR, are matched exactly and case-sensitively, after
        /// trimming, against the left side of each key=value pair in SplitToCommunityAndVersion;
        /// each value becomes the text of the matching control.
        /// </summary>
        public const string SNMPV3_USER = "user";
        public const string AUTHENTICATION = "authProtocol";
        public const string ENCRYPTION = "privProtocol";
        public const string SNMPV3_PASSWORD = "authPassword";
        public const string SECURITY_PHRASE = "privPassword";
        /// <summary>
        /// Its value is compared with the enum names by StringToSNMPVersion, and anything
        /// unrecognised falls back to v2.
        /// </summary>
        public const string SNMP_VER = "snmpVer";
        /// <summary>
        /// Static, so it is shared by every instance; Stop and ReleaseSNMKEngineProcess take it.
        /// Stop calls ReleaseSNMKEngineProcess while already holding it, which works because a C#
        /// lock is reentrant on the same thread.
        /// </summary>
        protected static readonly object m_Lock = new object();
        #endregion Const_Members

        #region Designer_Members
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Ticks every 1000 ms, as set in InitializeComponent, and drives Timer_Tick; code reaches
        /// it through the Timer property, which reads it from the static instance.
        /// </summary>
        private System.Windows.Forms.Timer snmpwalkTimer;
        private System.Windows.Forms.StatusStrip miniToolStrip;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel StatusTimeElapsed;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.GroupBox SNMPVersionGroupBox;
        /// <summary>
        /// The designer sets its Text to "..." when no address is entered, and
        /// DefaultOutputFileName tests for exactly that text.
        /// </summary>
        private IPAddressControlLib.IPAddressControl ipAddressControl;
        private System.Windows.Forms.TextBox rootOIDTextBox;
        private System.Windows.Forms.Label rootOIDLabel;
        private System.Windows.Forms.Label ipAddressLabel;
        private System.Windows.Forms.Button bOpenFile;
        private System.Windows.Forms.TextBox fileNameTextBox;
        private System.Windows.Forms.Label fileNameLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelEmpty;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.GroupBox groupBoxInput;
        private System.Windows.Forms.Panel panelSNMPVerProperties;
        private System.Windows.Forms.GroupBox groupBoxSNMPv2Prop;
        private System.Windows.Forms.CheckBox checkBoxSNMPv2UseGetBulk;
        private System.Windows.Forms.Label labelSNMPv1Community;
        private System.Windows.Forms.TextBox textBoxSNMPv2Community;
        private System.Windows.Forms.GroupBox groupBoxSNMPv3Prop;
        private System.Windows.Forms.TextBox textBoxSNMPv3PrivacyPassword;
        private System.Windows.Forms.TextBox textBoxSNMPv3AuthPassword;
        private System.Windows.Forms.Label labelSNMPv3PrivacyPassword;
        private System.Windows.Forms.Label labelSNMPv3Privacy;
        private System.Windows.Forms.Label labelSNMPv3Password;
        private System.Windows.Forms.Label labelSNMPv3Authentication;
        private System.Windows.Forms.ComboBox comboBoxSNMPv3Privacy;
        private System.Windows.Forms.ComboBox comboBoxSNMPv3Authentication;
        private System.Windows.Forms.CheckBox checkBoxSNMPv3UseGetBulk;
        private System.Windows.Forms.Label labelSNMPv3User;
        private System.Windows.Forms.TextBox textBoxSNMPv3User;
        private System.Windows.Forms.GroupBox groupBoxSNMPv1Prop;
        private System.Windows.Forms.Label labelSNMPv2Community;
        private System.Windows.Forms.TextBox textBoxSNMPv1Community;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.RadioButton radioButtonSNMPv3;
        private System.Windows.Forms.RadioButton radioButtonSNMPv2;
        private System.Windows.Forms.RadioButton radioButtonSNMPv1;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion Designer_Members

        #region Public_Properties
        /// <summary>
        /// Derived only from the radio buttons: v1 or v2 when that button is checked, otherwise v3.
        /// </summary>
        public SNMPVerType Version
        {
            get
            {
                if (radioButtonSNMPv1.Checked)
                {
                    return SNMPVerType.v1;
                }
                else if (radioButtonSNMPv2.Checked)
                {
                    return SNMPVerType.v2;
                }
                else
                {
                    return SNMPVerType.v3;
                }

            }
            set { }
        }

        /// <summary>
        /// Raw text of the address control; IsValidIP checks it before Run is enabled, and the
        /// argument builders insert it unquoted.
        /// </summary>
        public string IPAddress
        {
            get { return this.ipAddressControl.Text; }
        }

        public string RootOID
        {
            get { return this.rootOIDTextBox.Text; }
        }

        /// <summary>
        /// Empty for v3, which authenticates with a user instead; ValidateData only requires a
        /// community for v1 and v2.
        /// </summary>
        public string CommunityString
        {
            get
            {
                switch (Version)
                {
                    case SNMPVerType.v1:
                        return this.textBoxSNMPv1Community.Text;
                    case SNMPVerType.v2:
                        return this.textBoxSNMPv2Community.Text;
                    default:
                        return string.Empty;
                }
            }
        }

        public string OutputFileName
        {
            get { return this.fileNameTextBox.Text; }
            set { this.fileNameTextBox.Text = value; }
        }

        /// <summary>
        /// Per-user application-data folder joined with a subfolder name from resources;
        /// CreateDefaultFolder creates it, and the default output and error file names are built
        /// inside it.
        /// </summary>
        public string DefaultFolderPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + string.Format(Resources.IDS_SNMPWALK_DEFAULT_FOLDER); }
        }

        /// <summary>
        /// Returns the timer of the static instance rather than this form's own, and null once
        /// CloseDlg has cleared m_currInstance; CloseDlg therefore reads it before clearing the
        /// instance.
        /// </summary>
        public System.Windows.Forms.Timer Timer
        {
            get
            {
                if (m_currInstance != null)
                {
                    return m_currInstance.snmpwalkTimer;
                }
                else
                {
                    return null;
                }
            }
        }

        public string DefaultOutputFileName
        {
            get
            {
                string adress = this.IPAddress.Equals("...") ? string.Empty : "_" + this.IPAddress;
                return this.DefaultFolderPath + "\\" + string.Format(Resources.IDS_SNMPWALK_OUTPUT_FILE_NAME, adress);
            }
        }
        /// <summary>
        /// Unlike the output name, the address is passed as-is, without the underscore or the
        /// empty-address check. The error file stays in the default folder even when the user picks
        /// another output path.
        /// </summary>
        public string DefaultErrorFileName
        {
            get { return this.DefaultFolderPath + "\\" + string.Format(Resources.IDS_SNMPWALK_ERROR_FILE_NAME, this.IPAddress); }
        }

        /// <summary>
        /// In milliseconds; the argument builders divide by 1000, so the tools receive -t 20, and
        /// Retries gives -r 2.
        /// </summary>
        public int Timeout
        {
            get { return 20000; }
        }
        public int Retries
        {
            get { return 2; }
        }

        #endregion Public_Properties

        #region Protected members
        protected DateTime m_startTime;
        /// <summary>
        /// The single live dialog: CreateInstance sets it and CloseDlg clears it.
        /// </summary>
        protected static SNMPWalkDlg m_currInstance = null;
        protected STATUS m_status;
        #endregion Protected_Members

        #region snmpwalk_Process
        protected const string SNMP_DLL_FILE = "netsnmp.dll";
        /// <summary>
        /// Set to snmpwalkProcess.Instance on each run and cleared by ReleaseSNMKEngineProcess,
        /// which also detaches this dialog's handlers.
        /// </summary>
        private snmpwalkProcess m_currProcess;
        // The current status
        public STATUS Status
        {
            get
            {
                return m_status;
            }
            // Setting Status also updates the status label and the cursor. Because it touches
            // controls, callers on worker threads marshal through Invoke first, as
            // OnProcessDataRetrieved does.
            protected set
            {
                m_status = value;
                // The wait cursor is cleared first and set again only for RUN, so every other
                // state ends with the normal cursor.
                UseWaitCursor = false;
                switch (value)
                {
                    case STATUS.RUN:
                        this.StatusLabel.Text = String.Format(Resources.IDS_SNMPWALK_RUN_STATUS);
                        UseWaitCursor = true;
                        break;
                    case STATUS.READY:
                        this.StatusLabel.Text = String.Format(Resources.IDS_SNMPWALK_READY_STATUS);
                        // Only READY clears the elapsed-time text; the end states keep the last
                        // elapsed value visible.
                        this.StatusTimeElapsed.Text = string.Empty;
                        break;
                    case STATUS.SUCCESS:
                        this.StatusLabel.Text = String.Format(Resources.IDS_SNMPWALK_SUCCESS_STATUS);
                        break;
                    case STATUS.FAILED:
                        this.StatusLabel.Text = String.Format(Resources.IDS_SNMPWALK_FAILED_STATUS);
                        break;
                    case STATUS.STOP:
                        this.StatusLabel.Text = String.Format(Resources.IDS_SNMPWALK_STOPED);
                        break;
                    case STATUS.WAIT_FOR_CONNECT:
                        // This label is built inline from the current address rather than taken
                        // from resources.
                        this.StatusLabel.Text = @"Contacting " + this.IPAddress + @"...";
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion snmpwalk_Process

        #region Constructors
        /// <summary>
        /// Shows the dialog without a taskbar entry; see the overload that takes a bool.
        /// </summary>
        public static SNMPWalkDlg CreateInstance()
        {
            return CreateInstance(false);
        }

        // If true, the dialog is always visible in the TaskBar
        public static SNMPWalkDlg CreateInstance(bool showInTaskbar)
        {
            // Reuses a live dialog, so a second call re-initialises and shows the same form again.
            if (m_currInstance == null)
            {
                m_currInstance = new SNMPWalkDlg();
            }

            // This only turns taskbar presence and the icon on. A false argument leaves whatever
            // was set before, and the designer default is off.
            if (showInTaskbar)
            {
                m_currInstance.ShowInTaskbar = true;
                m_currInstance.ShowIcon = true;
            }

            // Init ends with ShowDialog, so this returns only after the dialog is closed.
            // FormClosed has run CloseDlg by then, which sets m_currInstance to null, so the
            // returned reference may be null.
            m_currInstance.Init();
            return m_currInstance;
        }

        /// <summary>
        /// Prefills the address and parses attrCommunity as a property string, such as
        /// "community=public;snmpVer=v1", before showing the dialog.
        /// </summary>
        public static SNMPWalkDlg CreateInstance(string attrIP, string attrCommunity)
        {
            if (m_currInstance == null)
            {
                m_currInstance = new SNMPWalkDlg();
            }
            m_currInstance.Init(attrIP, attrCommunity);
            return m_currInstance;
        }

        // Construct the form.
        private SNMPWalkDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the form and shows it modally; attr[0], when present, is the address text and
        /// attr[1] is the property string. The v2 and v3 defaults are applied before the property
        /// string so that parsed values override them, and the version panel is chosen afterwards
        /// from the radio buttons.
        /// </summary>
        private void Init(params string[] attr)
        {
            if (attr.Length > 0)
                this.ipAddressControl.Text = attr[0];
            InitSNMPv2();
            InitSNMPv3();
            Version = SNMPVerType.v2;
            if ((attr.Length > 1))
            {
                SplitToCommunityAndVersion(attr[1]);
            }
            // Version is read back from the radio buttons, so the panel shown matches whichever
            // button is checked.
            if (Version == SNMPVerType.v1)
                ShowSNMPV1();
            else if (Version == SNMPVerType.v2)
                ShowSNMPV2();
            else
                ShowSNMPV3();
            this.StatusTimeElapsed.Visible = false;

            // This runs after the property string is parsed, so any privProtocol or privPassword
            // from it is replaced with None and empty. GetPrivacyAlgorithm then adds nothing, and
            // GetAuthLevel does not produce AuthPriv.
            this.labelSNMPv3Privacy.Hide();
            this.labelSNMPv3PrivacyPassword.Hide();
            this.comboBoxSNMPv3Privacy.Hide();
            comboBoxSNMPv3Privacy.Text = "None";
            this.textBoxSNMPv3PrivacyPassword.Hide();
            textBoxSNMPv3PrivacyPassword.Text = string.Empty;

            // The default name depends on the address, so it is computed after attr[0] has been
            // applied.
            OutputFileName = DefaultOutputFileName;
            Status = STATUS.READY;

            // The folder is created first. If that fails, or if a required tool file is missing
            // from the startup folder, an error box has already been shown and the dialog closes
            // without being displayed.
            if (!(CreateDefaultFolder() && SnmpFilesExist()))
            {
                this.CloseDlg();                
            }
            else
            {
                if (m_currInstance != null)
                {
                    // ShowDialog is modal, so this call returns only when the user closes the
                    // dialog.
                    m_currInstance.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Parses key=value pairs separated by spaces or semicolons. It first splits on both; with
        /// fewer than two pieces it retries on semicolons only, and returns false if there are
        /// still fewer than two, so a lone pair such as "community=public" is ignored. For example,
        /// "community=public; snmpVer=v1" yields two pairs. Pairs with an empty side or no '=' are
        /// skipped, unknown keys are ignored, and a later duplicate key overwrites an earlier one.
        /// </summary>
        private bool SplitToCommunityAndVersion(string str)
        {
            if (String.IsNullOrEmpty(str))
                return false;
            string[] allProperties = str.Split(" ;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (allProperties.Length < 2)
            {
                // Reached when the space-and-semicolon split gave fewer than two pieces. Once the
                // first split gives two or more, a value containing a space is cut at that space.
                allProperties = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (allProperties.Length < 2)
                    return false;
            }
            foreach (string v in allProperties)
            {
                // Empty pieces are dropped, so only the text between the first and second '=' is
                // used as the value; "a=b=c" gives the value "b".
                string[] vArr = v.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (vArr.Length > 1)
                {
                    switch (vArr[0].Trim())
                    {
                        case COMMUNITY_STR:
                            // The community fills both the v1 and the v2 boxes, so it applies
                            // whichever of those versions is selected.
                            this.textBoxSNMPv1Community.Text = vArr[1].Trim();
                            textBoxSNMPv2Community.Text = vArr[1].Trim();
                            break;
                        case SNMP_VER:
                            Version = StringToSNMPVersion(vArr[1].Trim());
                            break;
                        case SNMPV3_USER:
                            this.textBoxSNMPv3User.Text = vArr[1].Trim();
                            break;
                        case AUTHENTICATION:
                            // This selects the matching item of the drop-down list, and the
                            // selection handler then enables or clears the password boxes.
                            this.comboBoxSNMPv3Authentication.Text = vArr[1].Trim();
                            break;
                        case SNMPV3_PASSWORD:
                            this.textBoxSNMPv3AuthPassword.Text = vArr[1].Trim();
                            break;
                        case ENCRYPTION:
                            this.comboBoxSNMPv3Privacy.Text = vArr[1].Trim();
                            break;
                        case SECURITY_PHRASE:
                            this.textBoxSNMPv3PrivacyPassword.Text = vArr[1].Trim();
                            break;
                        default:
                            break;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the input with the enum member names, so only an exact name matches; any other
        /// text, such as "2c", maps to v2.
        /// </summary>
        private SNMPVerType StringToSNMPVersion(string version)
        {
            if (version == SNMPVerType.v1.ToString())
                return SNMPVerType.v1;
            if (version == SNMPVerType.v2.ToString())
                return SNMPVerType.v2;
            if (version == SNMPVerType.v3.ToString())
                return SNMPVerType.v3;
            return SNMPVerType.v2;
        }

        /// <summary>
        /// Display name for each version; v2, and any other value, is reported as SNMPv2c.
        /// </summary>
        private string GetSNMPText(SNMPVerType verType)
        {
            if (verType == SNMPVerType.v1)
                return "SNMPv1";
            if (verType == SNMPVerType.v3)
                return "SNMPv3";
            return "SNMPv2c";
        }

        #endregion Constructors

        #region Manipulations Function

        /// <summary>
        /// Locks or unlocks all input controls together around a walk. The buttons are set from
        /// Status by EnableButtons, so Status must already be correct when this is called.
        /// Exceptions from control access are swallowed.
        /// </summary>
        public void EnableControls(bool bStatus)
        {
            try
            {
                SNMPVersionGroupBox.Enabled = bStatus;
                ipAddressControl.Enabled = bStatus;
                rootOIDTextBox.Enabled = bStatus;
                fileNameTextBox.Enabled = bStatus;
                bOpenFile.Enabled = bStatus;
                groupBoxSNMPv1Prop.Enabled = bStatus;
                groupBoxSNMPv2Prop.Enabled = bStatus;
                groupBoxSNMPv3Prop.Enabled = bStatus;
                EnableButtons();
            }
            catch
            {
            }
        }

        /// <summary>
        /// While connecting or running, only Stop is available. Otherwise Run is enabled only when
        /// ValidateData passes, which is why every input change handler calls this method.
        /// </summary>
        private void EnableButtons()
        {

            if (Status == STATUS.RUN || Status == STATUS.WAIT_FOR_CONNECT)
            {
                buttonStop.Enabled = true;
                buttonRun.Enabled = false;
            }
            else
            {
                buttonStop.Enabled = false;
                buttonRun.Enabled = ValidateData();
            }
        }

        /// <summary>
        /// Run requires a root OID matching the pattern, a non-empty output file name and a
        /// parsable address. For v3 a user is needed, an auth password only when authentication is
        /// not None, and a privacy password only when both authentication and privacy are set. For
        /// v1 and v2 the community must be non-blank after trimming.
        /// </summary>
        private bool ValidateData()
        {
            bool result = IsValidOID() && !String.IsNullOrEmpty(OutputFileName) && IsValidIP;
            if (result)
            {
                if (Version == SNMPVerType.v3)
                {
                    result &= !string.IsNullOrEmpty(this.SNMPv3User);
                    if (result && !IsSNMPv3AuthNone)
                    {
                        result &= !string.IsNullOrEmpty(this.SNMPv3AuthPassword);
                        if (result && !IsSNMPv3PrivacyNone)
                        {
                            result &= !string.IsNullOrEmpty(this.SNMPv3PrivacyPassword);
                        }
                    }
                }
                else
                {
                    result &= !string.IsNullOrEmpty(this.CommunityString.Trim());

                }
            }
            return result;
        }

        /// <summary>
        /// Compares the combo text with the enum name, so the combo items must be spelled exactly
        /// like the Authentication members.
        /// </summary>
        private bool IsSNMPv3AuthNone
        {
            get
            {
                return (comboBoxSNMPv3Authentication.Text == Authentication.None.ToString());
            }
        }

        /// <summary>
        /// Same text comparison as the authentication check, against the PrivacyAlgorithm names.
        /// </summary>
        private bool IsSNMPv3PrivacyNone
        {
            get
            {
                return (comboBoxSNMPv3Privacy.Text == PrivacyAlgorithm.None.ToString());
            }
        }

        /// <summary>
        /// Accepts a leading 1 followed by any number of groups, each made of one character and
        /// then digits. "1" and "1.3.6.1.2.1" pass, while "2.1" and "1." fail.
        /// </summary>
        private bool IsValidOID()
        {
            Match m = Regex.Match(this.RootOID, @"^1(.\d+)*$");
            return m.Success;
        }

        /// <summary>
        /// Uses IPAddress.TryParse on the control text and discards the parsed value; only success
        /// matters.
        /// </summary>
        private bool IsValidIP
        {
            get
            {
                System.Net.IPAddress ip;
                return System.Net.IPAddress.TryParse(IPAddress, out ip);
            }
        }

        /// <summary>
        /// Creates the output and error files as empty files when they do not exist yet and leaves
        /// existing files untouched. Any exception text goes into errMsg and makes the result
        /// false. The caller must pass an empty errMsg, because a non-empty value on entry also
        /// yields false.
        /// </summary>
        private bool CreateSnmpFiles(ref string errMsg)
        {
            string outputFileName = this.OutputFileName;
            string errorFile = this.DefaultErrorFileName;
            StreamWriter outputFileStream = null;
            StreamWriter errorFileStream = null;
            try
            {
                if (!File.Exists(outputFileName))
                    outputFileStream = File.CreateText(outputFileName);
                if (!File.Exists(errorFile))
                    errorFileStream = File.CreateText(errorFile);
            }
            catch (IOException e)
            {
                errMsg = e.Message;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            finally
            {
                // The writers are closed here even when the second create throws, so the first
                // file is not left open.
                if (outputFileStream != null)
                {
                    outputFileStream.Close();
                }
                if (errorFileStream != null)
                {
                    errorFileStream.Close();
                }
            }
            if (!String.IsNullOrEmpty(errMsg))
                return false;
            return true;
        }

        /// <summary>
        /// Creates the application-data folder if it is missing. On failure it shows the exception
        /// message and returns false, which makes Init close the dialog.
        /// </summary>
        private bool CreateDefaultFolder()
        {
            string errMsg = string.Empty;
            string folderName = this.DefaultFolderPath;
            try
            {
                if (!Directory.Exists(folderName))
                    Directory.CreateDirectory(folderName);
            }
            catch (IOException e)
            {
                errMsg = e.Message;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            if (!String.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the startup folder, in order, for the walk executable, the bulk-walk executable
        /// and netsnmp.dll. Each later check runs only while errMsg is still empty, so only the
        /// first missing file is reported.
        /// </summary>
        private bool SnmpFilesExist()
        {
            string errMsg = String.Empty;
            string path = Application.StartupPath;
            // validate the snmpwalk file exists
            if (!File.Exists(path + "\\" + string.Format(Resources.IDS_SNMPWALK_EXE_FILE)))
                errMsg = string.Format(Resources.IDS_SNMP_FILES_MISSING, path + "\\" + string.Format(Resources.IDS_SNMPWALK_EXE_FILE));
            // validate the snmpbulkwalk file exists
            if (String.IsNullOrEmpty(errMsg) && !File.Exists(path + "\\" + string.Format(Resources.IDS_SNMPWALK_BULK_EXE_FILE)))
                errMsg = string.Format(Resources.IDS_SNMP_FILES_MISSING, path + "\\" + string.Format(Resources.IDS_SNMPWALK_BULK_EXE_FILE));
            // validate the netsnmp.dll file exists
            if (String.IsNullOrEmpty(errMsg) && !File.Exists(path + "\\" + SNMP_DLL_FILE))
                errMsg = string.Format(Resources.IDS_SNMP_FILES_MISSING, path + "\\" + SNMP_DLL_FILE);
            if (!String.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Creates or overwrites fileName with data. Errors are shown in a message box rather than
        /// thrown, and the writer is closed in finally.
        /// </summary>
        private void WriteToFile(string fileName, string data)
        {
            StreamWriter outputFileStream = null;
            try
            {
                outputFileStream = File.CreateText(fileName);
                outputFileStream.Write(data);
            }
            catch (IOException e)
            {
                MessageBox.Show(e.Message, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (outputFileStream != null)
                {
                    outputFileStream.Close();
                }
            }
        }


        #endregion

        #region BaseFunctions
        /// <summary>
        /// Stops the timer and closes the form, marshalling Close to the UI thread when called from
        /// another thread, then clears m_currInstance so the next CreateInstance builds a new
        /// dialog. It does nothing once m_currInstance is null and swallows exceptions.
        /// </summary>
        private void CloseDlg()
        {
            try
            {
                if (m_currInstance != null)
                {
                    // The Timer property reads the static instance, so this has to happen before
                    // m_currInstance is cleared below.
                    this.Timer.Stop();
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate()
                        {
                            this.Close();
                        });
                    }
                    else
                    {
                        this.Close();
                    }

                    m_currInstance = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Release the process from the memory since only one process can be run at the same time
        /// </summary>
        private void ReleaseSNMKEngineProcess()
        {
            // A process that has not exited is aborted first. Then this dialog's two handlers are
            // removed, which works with new delegates because delegates compare equal by target
            // and method, so repeated runs do not leave extra handlers attached.
            lock (m_Lock)
            {
                if (m_currProcess != null)
                {
                    if (!m_currProcess.Exited)
                    {
                        m_currProcess.Abort();
                    }
                    m_currProcess.ExitEvent -= new ExitEventHandler(this.OnProcessExit);
                    m_currProcess.DataRetriveEvent -= new EventHandler(this.OnProcessDataRetrieved);
                    m_currProcess = null;
                }
            }
        }

        /// <summary>
        /// Treats the walk as complete only when the end-of-MIB message appears near the end of the
        /// file. It reads a window of twice the message length from the end: the 76-character
        /// message gives 152 bytes, decoded as ASCII and searched. A missing file, a file no longer
        /// than the window, or a read error counts as failure, and read errors are also shown.
        /// </summary>
        private bool IsWalkFileCompletedSucceessfully(string fileName)
        {

            try
            {
                if (!File.Exists(fileName))
                    return false;

                // ensure the end of the file ends with "MIB View)"
                FileInfo fi = new FileInfo(fileName);
                string strCheck = "No more variables left in this MIB View (It is past the end of the MIB tree)";
                int checkLength = strCheck.Length * 2;
                if (fi.Length > checkLength)
                {
                    // read last few bytes              
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        byte[] check = new byte[checkLength];
                        long pos = fs.Seek(fi.Length - checkLength, SeekOrigin.Begin);
                        fs.Read(check, 0, Math.Min(check.Length - 1, (int)(fi.Length - pos)));
                        if (Encoding.ASCII.GetString(check).IndexOf(strCheck) != -1)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
        /// <summary>
        /// Opens the file in Notepad as a separate process; a failure to start it is shown, not
        /// thrown.
        /// </summary>
        private void ShowFile(string fileName)
        {
            try
            {
                Process.Start("notepad.exe", fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion BaseFunctions

        #region Dialog_Functions
        /// <summary>
        /// Both the title-bar help button and the HelpRequested event (F1) open this dialog's help
        /// topic.
        /// </summary>
        private void RunHelp()
        {
            DaldeTix.HelpManager.RunHelp("Record SNMP Walk");
        }

        // In case of stop, release the current snmpwalk process
        private void Stop()
        {
            // Acts only while a walk is connecting or running, so a second call, or a call after
            // completion, does nothing. Status becomes STOP before the process is released, which
            // lets OnProcessExit recognise a user stop and skip its result dialog.
            try
            {
                lock (m_Lock)
                {
                    if (Status == STATUS.RUN || Status == STATUS.WAIT_FOR_CONNECT)
                    {
                        Status = STATUS.STOP;
                        this.Timer.Stop();
                        // Reset dialog controls to initial state.       
                        if (this.InvokeRequired)
                            this.Invoke((MethodInvoker)delegate()
                            {
                                EnableControls(true);
                            });
                        else
                            EnableControls(true);

                        // Releasing comes last: it aborts the tool if it is still running and
                        // unhooks this dialog's events.
                        ReleaseSNMKEngineProcess();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The three property group boxes are docked to fill the same panel, so each Show method
        /// shows one and hides the other two.
        /// </summary>
        private void ShowSNMPV3()
        {
            groupBoxSNMPv1Prop.Hide();
            groupBoxSNMPv2Prop.Hide();
            groupBoxSNMPv3Prop.Show();
        }

        /// <summary>
        /// Resets v3 to no user, no authentication and no privacy, with Get-Bulk on. Changing the
        /// combo selections raises the selection handler, which disables the password boxes.
        /// </summary>
        private void InitSNMPv3()
        {
            this.SNMPv3User = string.Empty;
            checkBoxSNMPv3UseGetBulk.Checked = true;
            comboBoxSNMPv3Authentication.Text = Authentication.None.ToString();
            this.SNMPv3AuthPassword = string.Empty;
            comboBoxSNMPv3Privacy.Text = PrivacyAlgorithm.None.ToString();
            this.SNMPv3PrivacyPassword = string.Empty;
        }

        private void ShowSNMPV2()
        {
            groupBoxSNMPv1Prop.Hide();
            groupBoxSNMPv3Prop.Hide();
            groupBoxSNMPv2Prop.Show();
        }

        /// <summary>
        /// Get-Bulk is on by default, which makes v2 runs use the bulk-walk executable.
        /// </summary>
        private void InitSNMPv2()
        {
            checkBoxSNMPv2UseGetBulk.Checked = true;
        }

        private void ShowSNMPV1()
        {
            groupBoxSNMPv2Prop.Hide();
            groupBoxSNMPv3Prop.Hide();
            groupBoxSNMPv1Prop.Show();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The wait cursor is dropped over Stop during a walk and restored on leave only in RUN,
        /// matching what the Status setter does.
        /// </summary>
        private void bStop_MouseEnter(object sender, EventArgs e)
        {
            UseWaitCursor = false;
        }

        private void bStop_MouseLeave(object sender, EventArgs e)
        {
            if (Status == STATUS.RUN)
                UseWaitCursor = true;
        }

        /// <summary>
        /// Shared TextChanged handler for every input box; each edit re-evaluates whether Run can
        /// be enabled.
        /// </summary>
        private void validate_TextChanged(object sender, EventArgs e)
        {
            EnableButtons();

        }

        private void SNMPWalkDlg_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            RunHelp();
        }

        private void SNMPWalkDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RunHelp();
        }

        /// <summary>
        /// Shows the time since m_startTime, cut at the first '.', so 00:01:05.1234567 displays as
        /// 00:01:05. Any exception is ignored and the previous text stays.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                System.TimeSpan diff = DateTime.Now - m_startTime;
                StatusTimeElapsed.Text = string.Format(Resources.IDS_SNMPWALK_ELAPSED_TIME) + diff.ToString().Substring(0, diff.ToString().IndexOf("."));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Closing the window releases any running walk before the singleton is cleared.
        /// </summary>
        private void SNMPWalkDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            ReleaseSNMKEngineProcess();
            CloseDlg();
        }

        /// <summary>
        /// CheckFileExists is false so the user can type a new file name. The chosen path replaces
        /// the output name, and Run is re-validated.
        /// </summary>
        private void bOpenFile_Click(object sender, EventArgs e)
        {
            // Let the user select the full path to the file 
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = DefaultFolderPath;
            dlg.FileName = this.OutputFileName;
            dlg.Title = string.Format(Resources.IDS_SNMPWALK_SELECT_FILE);
            dlg.CheckFileExists = false;
            if (dlg.ShowDialog() == DialogResult.Cancel)
                return;
            // Update file text box
            OutputFileName = dlg.FileName;
            EnableButtons();
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            this.Stop();
        }

        // Run the snmpwalk process and write its output to the output file
        private void bRun_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psi;
            try
            {

                this.StatusTimeElapsed.Text = string.Empty;
                string error = string.Empty;
                // Answering No returns with nothing changed; on Yes, CreateSnmpFiles skips the
                // file because it already exists.
                if (File.Exists(this.OutputFileName) && (MessageBox.Show(string.Format(Resources.IDS_SNMPWALK_OUTPUT_FILE_EXISTS, Environment.NewLine), string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
                    return;
                if (!CreateSnmpFiles(ref error))
                {
                    MessageBox.Show(error, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Status is set before EnableControls so that EnableButtons sees a running state
                // and enables Stop instead of Run.
                Status = STATUS.WAIT_FOR_CONNECT;
                EnableControls(false);
                m_startTime = DateTime.Now;
                this.Timer.Start();
                StatusTimeElapsed.Visible = true;
                psi = new ProcessStartInfo();
                switch (Version)
                {
                    case SNMPVerType.v1:
                        psi.FileName = Application.StartupPath + "\\" + string.Format(Resources.IDS_SNMPWALK_EXE_FILE);
                        psi.Arguments = GetArgumentsBySNMPVer1();
                        break;
                    case SNMPVerType.v2:
                        // Get-Bulk selects the bulk-walk executable; v1 always uses the plain walk
                        // executable.
                        if (checkBoxSNMPv2UseGetBulk.Checked)
                            psi.FileName = Application.StartupPath + "\\" + string.Format(Resources.IDS_SNMPWALK_BULK_EXE_FILE);
                        else
                            psi.FileName = Application.StartupPath + "\\" + string.Format(Resources.IDS_SNMPWALK_EXE_FILE);
                        psi.Arguments = GetArgumentsBySNMPVer2();
                        break;
                    case SNMPVerType.v3:
                        if (checkBoxSNMPv3UseGetBulk.Checked)
                            psi.FileName = Application.StartupPath + "\\" + string.Format(Resources.IDS_SNMPWALK_BULK_EXE_FILE);
                        else
                            psi.FileName = Application.StartupPath + "\\" + string.Format(Resources.IDS_SNMPWALK_EXE_FILE);
                        psi.Arguments = GetArgumentsBySNMPVer3();

                        break;
                    default:
                        return;
                }

                // Redirecting the standard streams requires shell execution to be off; no console
                // window is shown.
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardError = true;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardInput = true;

                // The handlers are attached on the worker thread just before Run, and both of them
                // marshal back to the UI thread themselves.
                m_currProcess = snmpwalkProcess.Instance;
                Thread thread = new Thread(delegate()
                {
                    m_currProcess.ExitEvent += new ExitEventHandler(this.OnProcessExit);
                    m_currProcess.DataRetriveEvent += new EventHandler(this.OnProcessDataRetrieved);
                    m_currProcess.Run(psi, OutputFileName, DefaultErrorFileName);
                });
                thread.Start();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Status = STATUS.FAILED;
            }


        }

        /// <summary>
        /// Wraps a value in double quotes using the Windows command-line rules. Backslashes are
        /// counted and written as-is unless they come before a quote or the closing quote, where
        /// they are doubled. An embedded quote gets one extra escaping backslash. A null or empty
        /// value becomes "" so that an empty argument is still passed.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "\"\"";
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // With n pending backslashes this writes 2n+1: each backslash doubled, plus
                    // one to escape the quote. For example, a\"b becomes "a\\\"b".
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            // Trailing backslashes are doubled so the last one does not escape the closing quote;
            // C:\tmp\ becomes "C:\tmp\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        private string GetArgumentsBySNMPVer3()
        {
            string options = "-r " + Retries.ToString() + " -t " + (Timeout / 1000).ToString() + " -v 3 -O n  -Cc ";
            string userAuth = GetUserAuth();
            if (!string.IsNullOrEmpty(userAuth)) options += userAuth;
            string authAlgo = GetAuthAlgorithm();
            if (!string.IsNullOrEmpty(authAlgo)) options += authAlgo;
            string privacyAlgo = GetPrivacyAlgorithm();
            if (!string.IsNullOrEmpty(privacyAlgo)) options += privacyAlgo;
            options += GetAuthLevel();
            options += " " + IPAddress + " " + QuoteArgument(RootOID);
            return options;
        }

        private string GetArgumentsBySNMPVer2()
        {
            return "-r " + Retries.ToString() + " -t " + (Timeout / 1000).ToString() + " -v 2c -c " + QuoteArgument(CommunityString) + " -O n -Cc " + IPAddress + " " + QuoteArgument(RootOID);
        }

        /// <summary>
        /// Same layout as the v2 arguments with -v 1; the address stays unquoted, while the
        /// community and OID are quoted.
        /// </summary>
        private string GetArgumentsBySNMPVer1()
        {
            return "-r " + Retries.ToString() + " -t " + (Timeout / 1000).ToString() + " -v 1 -c " + QuoteArgument(CommunityString) + " -O n -Cc " + IPAddress + " " + QuoteArgument(RootOID);
        }

        /// <summary>
        /// Handles both the authentication and the privacy combo. With no authentication, the auth
        /// password is cleared and privacy is forced back to None. The privacy combo is enabled
        /// only with authentication, and the privacy password box only when privacy is not None. It
        /// ends by re-validating Run.
        /// </summary>
        private void comboBoxSNMPv3Authentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBoxSNMPv3AuthPassword.Enabled = !IsSNMPv3AuthNone;
            if (IsSNMPv3AuthNone)
            {
                this.SNMPv3AuthPassword = string.Empty;
                // Changing the privacy selection here can raise this same handler for the privacy
                // combo; that pass finds the same state and ends the same way.
                comboBoxSNMPv3Privacy.Text = PrivacyAlgorithm.None.ToString();
            }
            comboBoxSNMPv3Privacy.Enabled = !IsSNMPv3AuthNone;

            this.textBoxSNMPv3PrivacyPassword.Enabled = !IsSNMPv3PrivacyNone;
            if (IsSNMPv3PrivacyNone)
            {
                SNMPv3PrivacyPassword = string.Empty;
            }
            EnableButtons();

        }

        /// <summary>
        /// Shows the v1 panel. A SUCCESS, FAILED or STOP status is reset to READY, which also
        /// clears the elapsed time, while RUN and WAIT_FOR_CONNECT are kept.
        /// </summary>
        private void radioButtonSNMPv1_CheckedChanged(object sender, EventArgs e)
        {
            ShowSNMPV1();
            if (Status == STATUS.SUCCESS || Status == STATUS.FAILED || Status == STATUS.STOP)
                Status = STATUS.READY;
            EnableButtons();
        }

        private void radioButtonSNMPv2_CheckedChanged(object sender, EventArgs e)
        {
            ShowSNMPV2();
            if (Status == STATUS.SUCCESS || Status == STATUS.FAILED || Status == STATUS.STOP)
                Status = STATUS.READY;
            EnableButtons();
        }

        private void radioButtonSNMPv3_CheckedChanged(object sender, EventArgs e)
        {
            ShowSNMPV3();
            if (Status == STATUS.SUCCESS || Status == STATUS.FAILED || Status == STATUS.STOP)
                Status = STATUS.READY;
            EnableButtons();
        }

        /// <summary>
        /// Replaces the designer's fixed tooltip with the current full output path on each hover.
        /// </summary>
        private void fileNameTextBox_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.fileNameTextBox, this.OutputFileName);
        }

        /// <summary>
        /// When raised off the UI thread, it re-invokes itself there and returns. A user stop is
        /// recognised by STOP and ends silently. Otherwise the output file's tail decides between
        /// SUCCESS, which offers to open the output file, and FAILED, which offers to open the
        /// error file; answering Yes opens the file in Notepad.
        /// </summary>
        private void OnProcessExit(object sender, bool processStatus)
        {
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        OnProcessExit(sender, processStatus);
                    });
                    return;
                }
                // If the user stopped the task
                if (Status == STATUS.STOP)
                {
                    return;
                }
                // Stop sets STOP, re-enables the controls and releases the process; the SUCCESS or
                // FAILED status set below then replaces STOP.
                Stop();
                if (sender == null)
                {
                    return;
                }
                // The sender carries the output and error file names that this run used.
                snmpwalkProcess curProcess = sender as snmpwalkProcess;
                string resultMessage = Resources.IDS_SNMPWALK_SUCCESS;
                string fileToShow = curProcess.OutputFileName;
                MessageBoxIcon mbIcom = MessageBoxIcon.Information;
                DialogResult dr = DialogResult.No;

                if (IsWalkFileCompletedSucceessfully(curProcess.OutputFileName))
                {
                    Status = STATUS.SUCCESS;
                }
                else
                {
                    Status = STATUS.FAILED;
                    resultMessage = Resources.IDS_SNMPWALK_FAIL;
                    fileToShow = curProcess.ErrorFileName;
                    mbIcom = MessageBoxIcon.Error;
                }

                if (InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        // Environment.NewLine is passed as the format argument of the message from
                        // resources.
                        dr = MessageBox.Show(m_currInstance, string.Format(resultMessage, Environment.NewLine), string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.YesNo, mbIcom);
                    });
                }
                else
                {
                    dr = MessageBox.Show(m_currInstance, string.Format(resultMessage, Environment.NewLine), string.Format(Resources.IDS_SNMPWALK_TITLE), MessageBoxButtons.YesNo, mbIcom);
                }

                if (dr == DialogResult.Yes)
                {
                    ShowFile(fileToShow);
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Treats the first data event as the walk having started. The handler detaches itself so
        /// the switch happens once per run, then moves WAIT_FOR_CONNECT to RUN on the UI thread,
        /// which turns on the wait cursor.
        /// </summary>
        private void OnProcessDataRetrieved(object sender, EventArgs e)
        {
            try
            {
                // m_currProcess is null after a release, so events that arrive after Stop are
                // ignored.
                if (sender == null || m_currProcess == null)
                {
                    return;
                }
                // Removing it again later in ReleaseSNMKEngineProcess has no effect, since
                // removing a handler that is not attached does nothing.
                m_currProcess.DataRetriveEvent -= OnProcessDataRetrieved;

                if (InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        Status = STATUS.RUN;
                    });
                }
                else
                {
                    Status = STATUS.RUN;
                }
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Maps the combos to the -l security level. No authentication gives noAuthNoPriv whatever
        /// privacy says; authentication without privacy gives AuthNoPriv; both give AuthPriv.
        /// </summary>
        private string GetAuthLevel()
        {
            if (IsSNMPv3AuthNone && IsSNMPv3PrivacyNone)
                return (" -l noAuthNoPriv");
            else if (IsSNMPv3AuthNone)
                return " -l noAuthNoPriv";
            else if (IsSNMPv3PrivacyNone)
                return (" -l AuthNoPriv");
            else
                return " -l AuthPriv";
        }

        /// <summary>
        /// An empty user adds no -u option; for v3, ValidateData keeps Run disabled in that case.
        /// </summary>
        private string GetUserAuth()
        {
            if (!string.IsNullOrEmpty(SNMPv3User))
             return (" -u " + QuoteArgument(SNMPv3User));
            return string.Empty;
        }

        /// <summary>
        /// Adds -x with the combo text as the algorithm name and -X with the quoted privacy
        /// password, for example -x AES128 -X "pw".
        /// </summary>
        private string GetPrivacyAlgorithm()
        {
            if (!IsSNMPv3PrivacyNone)
                return (" -x " + comboBoxSNMPv3Privacy.Text + " -X " + QuoteArgument(SNMPv3PrivacyPassword));
            return string.Empty;
        }

        /// <summary>
        /// Adds -a with the combo text as the algorithm name and -A with the quoted auth password,
        /// for example -a MD5 -A "pw".
        /// </summary>
        private string GetAuthAlgorithm()
        {
            if (!IsSNMPv3AuthNone)
                return (" -a " + comboBoxSNMPv3Authentication.Text + " -A " + QuoteArgument(SNMPv3AuthPassword));
            return string.Empty;
        }

        #endregion Event handlers

        /// <summary>
        /// Thin wrapper over the v3 user box, so Init and ValidateData can read and reset it by
        /// name.
        /// </summary>
        private string SNMPv3User
        {
            get
            {
                return this.textBoxSNMPv3User.Text;
            }
            set
            {
                this.textBoxSNMPv3User.Text = value;
            }
        }

        private string SNMPv3AuthPassword
        {
            get
            {
                return this.textBoxSNMPv3AuthPassword.Text;
            }
            set
            {
                this.textBoxSNMPv3AuthPassword.Text = value;
            }
        }

        private string SNMPv3PrivacyPassword
        {
            get
            {
                return this.textBoxSNMPv3PrivacyPassword.Text;
            }
            set
            {
                this.textBoxSNMPv3PrivacyPassword.Text = value;
            }
        }

        #region Designer

        /// <summary>
        /// The designer container owns the timer and the tooltip, so disposing it disposes both.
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
        /// Designer layout. It wires the timer to Timer_Tick at 1000 ms, every text box and the
        /// address control to validate_TextChanged, and both v3 combos to one selection handler.
        /// The form starts with v2 checked, Run and Stop disabled, the root OID set to 1, and the
        /// taskbar entry and icon off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SNMPWalkDlg));
            this.snmpwalkTimer = new System.Windows.Forms.Timer(this.components);
            this.miniToolStrip = new System.Windows.Forms.StatusStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelEmpty = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusTimeElapsed = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonRun = new System.Windows.Forms.Button();
            this.SNMPVersionGroupBox = new System.Windows.Forms.GroupBox();
            this.radioButtonSNMPv3 = new System.Windows.Forms.RadioButton();
            this.radioButtonSNMPv2 = new System.Windows.Forms.RadioButton();
            this.radioButtonSNMPv1 = new System.Windows.Forms.RadioButton();
            this.ipAddressControl = new IPAddressControlLib.IPAddressControl();
            this.rootOIDTextBox = new System.Windows.Forms.TextBox();
            this.rootOIDLabel = new System.Windows.Forms.Label();
            this.ipAddressLabel = new System.Windows.Forms.Label();
            this.bOpenFile = new System.Windows.Forms.Button();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.groupBoxInput = new System.Windows.Forms.GroupBox();
            this.panelSNMPVerProperties = new System.Windows.Forms.Panel();
            this.groupBoxSNMPv3Prop = new System.Windows.Forms.GroupBox();
            this.textBoxSNMPv3PrivacyPassword = new System.Windows.Forms.TextBox();
            this.textBoxSNMPv3AuthPassword = new System.Windows.Forms.TextBox();
            this.labelSNMPv3PrivacyPassword = new System.Windows.Forms.Label();
            this.labelSNMPv3Privacy = new System.Windows.Forms.Label();
            this.labelSNMPv3Password = new System.Windows.Forms.Label();
            this.labelSNMPv3Authentication = new System.Windows.Forms.Label();
            this.comboBoxSNMPv3Privacy = new System.Windows.Forms.ComboBox();
            this.comboBoxSNMPv3Authentication = new System.Windows.Forms.ComboBox();
            this.labelSNMPv3User = new System.Windows.Forms.Label();
            this.textBoxSNMPv3User = new System.Windows.Forms.TextBox();
            this.checkBoxSNMPv3UseGetBulk = new System.Windows.Forms.CheckBox();
            this.groupBoxSNMPv2Prop = new System.Windows.Forms.GroupBox();
            this.checkBoxSNMPv2UseGetBulk = new System.Windows.Forms.CheckBox();
            this.labelSNMPv1Community = new System.Windows.Forms.Label();
            this.textBoxSNMPv2Community = new System.Windows.Forms.TextBox();
            this.groupBoxSNMPv1Prop = new System.Windows.Forms.GroupBox();
            this.labelSNMPv2Community = new System.Windows.Forms.Label();
            this.textBoxSNMPv1Community = new System.Windows.Forms.TextBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.SNMPVersionGroupBox.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            this.groupBoxInput.SuspendLayout();
            this.panelSNMPVerProperties.SuspendLayout();
            this.groupBoxSNMPv3Prop.SuspendLayout();
            this.groupBoxSNMPv2Prop.SuspendLayout();
            this.groupBoxSNMPv1Prop.SuspendLayout();
            this.SuspendLayout();
            // 
            // snmpwalkTimer
            // 
            this.snmpwalkTimer.Interval = 1000;
            this.snmpwalkTimer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.Location = new System.Drawing.Point(307, 23);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.miniToolStrip.Size = new System.Drawing.Size(375, 22);
            this.miniToolStrip.TabIndex = 38;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.toolStripStatusLabelEmpty,
            this.StatusTimeElapsed});
            this.statusStrip1.Location = new System.Drawing.Point(0, 476);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(398, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 54;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = false;
            this.StatusLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(230, 17);
            this.StatusLabel.Text = "Status                             ";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelEmpty
            // 
            this.toolStripStatusLabelEmpty.AutoSize = false;
            this.toolStripStatusLabelEmpty.Name = "toolStripStatusLabelEmpty";
            this.toolStripStatusLabelEmpty.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusLabelEmpty.Text = "                                                            ";
            // 
            // StatusTimeElapsed
            // 
            this.StatusTimeElapsed.AutoSize = false;
            this.StatusTimeElapsed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusTimeElapsed.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StatusTimeElapsed.Name = "StatusTimeElapsed";
            this.StatusTimeElapsed.Size = new System.Drawing.Size(154, 17);
            this.StatusTimeElapsed.Text = "                                                 ";
            this.StatusTimeElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonRun
            // 
            this.buttonRun.Enabled = false;
            this.buttonRun.Location = new System.Drawing.Point(221, 444);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(75, 23);
            this.buttonRun.TabIndex = 20;
            this.buttonRun.Text = "&Run";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.bRun_Click);
            // 
            // SNMPVersionGroupBox
            // 
            this.SNMPVersionGroupBox.Controls.Add(this.radioButtonSNMPv3);
            this.SNMPVersionGroupBox.Controls.Add(this.radioButtonSNMPv2);
            this.SNMPVersionGroupBox.Controls.Add(this.radioButtonSNMPv1);
            this.SNMPVersionGroupBox.Location = new System.Drawing.Point(6, 169);
            this.SNMPVersionGroupBox.Name = "SNMPVersionGroupBox";
            this.SNMPVersionGroupBox.Size = new System.Drawing.Size(381, 53);
            this.SNMPVersionGroupBox.TabIndex = 55;
            this.SNMPVersionGroupBox.TabStop = false;
            this.SNMPVersionGroupBox.Text = "Versions";
            // 
            // radioButtonSNMPv3
            // 
            this.radioButtonSNMPv3.AutoSize = true;
            this.radioButtonSNMPv3.Location = new System.Drawing.Point(267, 22);
            this.radioButtonSNMPv3.Name = "radioButtonSNMPv3";
            this.radioButtonSNMPv3.Size = new System.Drawing.Size(68, 17);
            this.radioButtonSNMPv3.TabIndex = 0;
            this.radioButtonSNMPv3.Text = "SNMPv3";
            this.radioButtonSNMPv3.UseVisualStyleBackColor = true;
            this.radioButtonSNMPv3.CheckedChanged += new System.EventHandler(this.radioButtonSNMPv3_CheckedChanged);
            // 
            // radioButtonSNMPv2
            // 
            this.radioButtonSNMPv2.AutoSize = true;
            this.radioButtonSNMPv2.Checked = true;
            this.radioButtonSNMPv2.Location = new System.Drawing.Point(140, 22);
            this.radioButtonSNMPv2.Name = "radioButtonSNMPv2";
            this.radioButtonSNMPv2.Size = new System.Drawing.Size(74, 17);
            this.radioButtonSNMPv2.TabIndex = 0;
            this.radioButtonSNMPv2.TabStop = true;
            this.radioButtonSNMPv2.Text = "SNMPv2c";
            this.radioButtonSNMPv2.UseVisualStyleBackColor = true;
            this.radioButtonSNMPv2.CheckedChanged += new System.EventHandler(this.radioButtonSNMPv2_CheckedChanged);
            // 
            // radioButtonSNMPv1
            // 
            this.radioButtonSNMPv1.AutoSize = true;
            this.radioButtonSNMPv1.Location = new System.Drawing.Point(34, 22);
            this.radioButtonSNMPv1.Name = "radioButtonSNMPv1";
            this.radioButtonSNMPv1.Size = new System.Drawing.Size(68, 17);
            this.radioButtonSNMPv1.TabIndex = 0;
            this.radioButtonSNMPv1.Text = "SNMPv1";
            this.radioButtonSNMPv1.UseVisualStyleBackColor = true;
            this.radioButtonSNMPv1.CheckedChanged += new System.EventHandler(this.radioButtonSNMPv1_CheckedChanged);
            // 
            // ipAddressControl
            // 
            this.ipAddressControl.AllowInternalTab = false;
            this.ipAddressControl.AutoHeight = true;
            this.ipAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddressControl.Location = new System.Drawing.Point(97, 19);
            this.ipAddressControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.ipAddressControl.Name = "ipAddressControl";
            this.ipAddressControl.ReadOnly = false;
            this.ipAddressControl.Size = new System.Drawing.Size(135, 20);
            this.ipAddressControl.TabIndex = 2;
            this.ipAddressControl.Text = "...";
            this.ipAddressControl.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // rootOIDTextBox
            // 
            this.rootOIDTextBox.Location = new System.Drawing.Point(97, 45);
            this.rootOIDTextBox.Name = "rootOIDTextBox";
            this.rootOIDTextBox.Size = new System.Drawing.Size(253, 20);
            this.rootOIDTextBox.TabIndex = 3;
            this.rootOIDTextBox.Text = "1";
            this.rootOIDTextBox.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // rootOIDLabel
            // 
            this.rootOIDLabel.AutoSize = true;
            this.rootOIDLabel.Location = new System.Drawing.Point(7, 47);
            this.rootOIDLabel.Name = "rootOIDLabel";
            this.rootOIDLabel.Size = new System.Drawing.Size(55, 13);
            this.rootOIDLabel.TabIndex = 4;
            this.rootOIDLabel.Text = "Root &OID:";
            // 
            // ipAddressLabel
            // 
            this.ipAddressLabel.AutoSize = true;
            this.ipAddressLabel.Location = new System.Drawing.Point(7, 22);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(60, 13);
            this.ipAddressLabel.TabIndex = 0;
            this.ipAddressLabel.Text = "&IP address:";
            // 
            // bOpenFile
            // 
            this.bOpenFile.Location = new System.Drawing.Point(338, 19);
            this.bOpenFile.Name = "bOpenFile";
            this.bOpenFile.Size = new System.Drawing.Size(26, 20);
            this.bOpenFile.TabIndex = 12;
            this.bOpenFile.Text = "&...";
            this.bOpenFile.UseVisualStyleBackColor = true;
            this.bOpenFile.Click += new System.EventHandler(this.bOpenFile_Click);
            // 
            // fileNameTextBox
            // 
            this.fileNameTextBox.Location = new System.Drawing.Point(97, 19);
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.Size = new System.Drawing.Size(235, 20);
            this.fileNameTextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.fileNameTextBox, "Output walk file name");
            this.fileNameTextBox.TextChanged += new System.EventHandler(this.validate_TextChanged);
            this.fileNameTextBox.MouseHover += new System.EventHandler(this.fileNameTextBox_MouseHover);
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = true;
            this.fileNameLabel.Location = new System.Drawing.Point(5, 22);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(87, 13);
            this.fileNameLabel.TabIndex = 10;
            this.fileNameLabel.Text = "Output &file name:";
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.bOpenFile);
            this.groupBoxOutput.Controls.Add(this.fileNameLabel);
            this.groupBoxOutput.Controls.Add(this.fileNameTextBox);
            this.groupBoxOutput.Location = new System.Drawing.Point(12, 15);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(376, 55);
            this.groupBoxOutput.TabIndex = 56;
            this.groupBoxOutput.TabStop = false;
            // 
            // groupBoxInput
            // 
            this.groupBoxInput.Controls.Add(this.ipAddressControl);
            this.groupBoxInput.Controls.Add(this.ipAddressLabel);
            this.groupBoxInput.Controls.Add(this.rootOIDTextBox);
            this.groupBoxInput.Controls.Add(this.rootOIDLabel);
            this.groupBoxInput.Location = new System.Drawing.Point(10, 83);
            this.groupBoxInput.Name = "groupBoxInput";
            this.groupBoxInput.Size = new System.Drawing.Size(377, 75);
            this.groupBoxInput.TabIndex = 57;
            this.groupBoxInput.TabStop = false;
            // 
            // panelSNMPVerProperties
            // 
            this.panelSNMPVerProperties.Controls.Add(this.groupBoxSNMPv3Prop);
            this.panelSNMPVerProperties.Controls.Add(this.groupBoxSNMPv2Prop);
            this.panelSNMPVerProperties.Controls.Add(this.groupBoxSNMPv1Prop);
            this.panelSNMPVerProperties.Location = new System.Drawing.Point(6, 233);
            this.panelSNMPVerProperties.Name = "panelSNMPVerProperties";
            this.panelSNMPVerProperties.Size = new System.Drawing.Size(382, 201);
            this.panelSNMPVerProperties.TabIndex = 58;
            // 
            // groupBoxSNMPv3Prop
            // 
            this.groupBoxSNMPv3Prop.Controls.Add(this.textBoxSNMPv3PrivacyPassword);
            this.groupBoxSNMPv3Prop.Controls.Add(this.textBoxSNMPv3AuthPassword);
            this.groupBoxSNMPv3Prop.Controls.Add(this.labelSNMPv3PrivacyPassword);
            this.groupBoxSNMPv3Prop.Controls.Add(this.labelSNMPv3Privacy);
            this.groupBoxSNMPv3Prop.Controls.Add(this.labelSNMPv3Password);
            this.groupBoxSNMPv3Prop.Controls.Add(this.labelSNMPv3Authentication);
            this.groupBoxSNMPv3Prop.Controls.Add(this.comboBoxSNMPv3Privacy);
            this.groupBoxSNMPv3Prop.Controls.Add(this.comboBoxSNMPv3Authentication);
            this.groupBoxSNMPv3Prop.Controls.Add(this.labelSNMPv3User);
            this.groupBoxSNMPv3Prop.Controls.Add(this.textBoxSNMPv3User);
            this.groupBoxSNMPv3Prop.Controls.Add(this.checkBoxSNMPv3UseGetBulk);
            this.groupBoxSNMPv3Prop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSNMPv3Prop.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSNMPv3Prop.Name = "groupBoxSNMPv3Prop";
            this.groupBoxSNMPv3Prop.Size = new System.Drawing.Size(382, 201);
            this.groupBoxSNMPv3Prop.TabIndex = 60;
            this.groupBoxSNMPv3Prop.TabStop = false;
            this.groupBoxSNMPv3Prop.Text = "SNMPv3 Properties";
            // 
            // textBoxSNMPv3PrivacyPassword
            // 
            this.textBoxSNMPv3PrivacyPassword.Location = new System.Drawing.Point(281, 114);
            this.textBoxSNMPv3PrivacyPassword.Name = "textBoxSNMPv3PrivacyPassword";
            this.textBoxSNMPv3PrivacyPassword.Size = new System.Drawing.Size(89, 20);
            this.textBoxSNMPv3PrivacyPassword.TabIndex = 9;
            this.textBoxSNMPv3PrivacyPassword.UseSystemPasswordChar = true;
            this.textBoxSNMPv3PrivacyPassword.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // textBoxSNMPv3AuthPassword
            // 
            this.textBoxSNMPv3AuthPassword.Location = new System.Drawing.Point(63, 114);
            this.textBoxSNMPv3AuthPassword.Name = "textBoxSNMPv3AuthPassword";
            this.textBoxSNMPv3AuthPassword.Size = new System.Drawing.Size(112, 20);
            this.textBoxSNMPv3AuthPassword.TabIndex = 7;
            this.textBoxSNMPv3AuthPassword.UseSystemPasswordChar = true;
            this.textBoxSNMPv3AuthPassword.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // labelSNMPv3PrivacyPassword
            // 
            this.labelSNMPv3PrivacyPassword.AutoSize = true;
            this.labelSNMPv3PrivacyPassword.Location = new System.Drawing.Point(182, 117);
            this.labelSNMPv3PrivacyPassword.Name = "labelSNMPv3PrivacyPassword";
            this.labelSNMPv3PrivacyPassword.Size = new System.Drawing.Size(93, 13);
            this.labelSNMPv3PrivacyPassword.TabIndex = 8;
            this.labelSNMPv3PrivacyPassword.Text = "Privacy password:";
            // 
            // labelSNMPv3Privacy
            // 
            this.labelSNMPv3Privacy.AutoSize = true;
            this.labelSNMPv3Privacy.Location = new System.Drawing.Point(183, 76);
            this.labelSNMPv3Privacy.Name = "labelSNMPv3Privacy";
            this.labelSNMPv3Privacy.Size = new System.Drawing.Size(45, 13);
            this.labelSNMPv3Privacy.TabIndex = 8;
            this.labelSNMPv3Privacy.Text = "Privacy:";
            // 
            // labelSNMPv3Password
            // 
            this.labelSNMPv3Password.AutoSize = true;
            this.labelSNMPv3Password.Location = new System.Drawing.Point(1, 116);
            this.labelSNMPv3Password.Name = "labelSNMPv3Password";
            this.labelSNMPv3Password.Size = new System.Drawing.Size(56, 13);
            this.labelSNMPv3Password.TabIndex = 8;
            this.labelSNMPv3Password.Text = "Password:";
            // 
            // labelSNMPv3Authentication
            // 
            this.labelSNMPv3Authentication.AutoSize = true;
            this.labelSNMPv3Authentication.Location = new System.Drawing.Point(1, 76);
            this.labelSNMPv3Authentication.Name = "labelSNMPv3Authentication";
            this.labelSNMPv3Authentication.Size = new System.Drawing.Size(78, 13);
            this.labelSNMPv3Authentication.TabIndex = 8;
            this.labelSNMPv3Authentication.Text = "Authentication:";
            // 
            // comboBoxSNMPv3Privacy
            // 
            this.comboBoxSNMPv3Privacy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPv3Privacy.FormattingEnabled = true;
            this.comboBoxSNMPv3Privacy.Items.AddRange(new object[] {
            "None",
            "DES",
            "AES128",
            "AES192",
            "AES256",
            "e3DES"});
            this.comboBoxSNMPv3Privacy.Location = new System.Drawing.Point(282, 73);
            this.comboBoxSNMPv3Privacy.Name = "comboBoxSNMPv3Privacy";
            this.comboBoxSNMPv3Privacy.Size = new System.Drawing.Size(88, 21);
            this.comboBoxSNMPv3Privacy.TabIndex = 8;
            this.comboBoxSNMPv3Privacy.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPv3Authentication_SelectedIndexChanged);
            // 
            // comboBoxSNMPv3Authentication
            // 
            this.comboBoxSNMPv3Authentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPv3Authentication.FormattingEnabled = true;
            this.comboBoxSNMPv3Authentication.Items.AddRange(new object[] {
            "None",
            "SHA",
            "MD5"});
            this.comboBoxSNMPv3Authentication.Location = new System.Drawing.Point(85, 73);
            this.comboBoxSNMPv3Authentication.Name = "comboBoxSNMPv3Authentication";
            this.comboBoxSNMPv3Authentication.Size = new System.Drawing.Size(90, 21);
            this.comboBoxSNMPv3Authentication.TabIndex = 6;
            this.comboBoxSNMPv3Authentication.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPv3Authentication_SelectedIndexChanged);
            // 
            // labelSNMPv3User
            // 
            this.labelSNMPv3User.AutoSize = true;
            this.labelSNMPv3User.Location = new System.Drawing.Point(1, 31);
            this.labelSNMPv3User.Name = "labelSNMPv3User";
            this.labelSNMPv3User.Size = new System.Drawing.Size(29, 13);
            this.labelSNMPv3User.TabIndex = 2;
            this.labelSNMPv3User.Text = "User";
            // 
            // textBoxSNMPv3User
            // 
            this.textBoxSNMPv3User.Location = new System.Drawing.Point(97, 28);
            this.textBoxSNMPv3User.Name = "textBoxSNMPv3User";
            this.textBoxSNMPv3User.Size = new System.Drawing.Size(249, 20);
            this.textBoxSNMPv3User.TabIndex = 5;
            this.textBoxSNMPv3User.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // checkBoxSNMPv3UseGetBulk
            // 
            this.checkBoxSNMPv3UseGetBulk.AutoSize = true;
            this.checkBoxSNMPv3UseGetBulk.Location = new System.Drawing.Point(6, 157);
            this.checkBoxSNMPv3UseGetBulk.Name = "checkBoxSNMPv3UseGetBulk";
            this.checkBoxSNMPv3UseGetBulk.Size = new System.Drawing.Size(89, 17);
            this.checkBoxSNMPv3UseGetBulk.TabIndex = 10;
            this.checkBoxSNMPv3UseGetBulk.Text = "Use Get-Bulk";
            this.checkBoxSNMPv3UseGetBulk.UseVisualStyleBackColor = true;
            // 
            // groupBoxSNMPv2Prop
            // 
            this.groupBoxSNMPv2Prop.Controls.Add(this.checkBoxSNMPv2UseGetBulk);
            this.groupBoxSNMPv2Prop.Controls.Add(this.labelSNMPv1Community);
            this.groupBoxSNMPv2Prop.Controls.Add(this.textBoxSNMPv2Community);
            this.groupBoxSNMPv2Prop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSNMPv2Prop.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSNMPv2Prop.Name = "groupBoxSNMPv2Prop";
            this.groupBoxSNMPv2Prop.Size = new System.Drawing.Size(382, 201);
            this.groupBoxSNMPv2Prop.TabIndex = 59;
            this.groupBoxSNMPv2Prop.TabStop = false;
            this.groupBoxSNMPv2Prop.Text = "SNMPv2 Properties";
            // 
            // checkBoxSNMPv2UseGetBulk
            // 
            this.checkBoxSNMPv2UseGetBulk.AutoSize = true;
            this.checkBoxSNMPv2UseGetBulk.Location = new System.Drawing.Point(3, 79);
            this.checkBoxSNMPv2UseGetBulk.Name = "checkBoxSNMPv2UseGetBulk";
            this.checkBoxSNMPv2UseGetBulk.Size = new System.Drawing.Size(89, 17);
            this.checkBoxSNMPv2UseGetBulk.TabIndex = 6;
            this.checkBoxSNMPv2UseGetBulk.Text = "Use Get-Bulk";
            this.checkBoxSNMPv2UseGetBulk.UseVisualStyleBackColor = true;
            // 
            // labelSNMPv1Community
            // 
            this.labelSNMPv1Community.AutoSize = true;
            this.labelSNMPv1Community.Location = new System.Drawing.Point(1, 31);
            this.labelSNMPv1Community.Name = "labelSNMPv1Community";
            this.labelSNMPv1Community.Size = new System.Drawing.Size(89, 13);
            this.labelSNMPv1Community.TabIndex = 2;
            this.labelSNMPv1Community.Text = "&Community string:";
            // 
            // textBoxSNMPv2Community
            // 
            this.textBoxSNMPv2Community.Location = new System.Drawing.Point(103, 28);
            this.textBoxSNMPv2Community.Name = "textBoxSNMPv2Community";
            this.textBoxSNMPv2Community.Size = new System.Drawing.Size(249, 20);
            this.textBoxSNMPv2Community.TabIndex = 5;
            this.textBoxSNMPv2Community.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // groupBoxSNMPv1Prop
            // 
            this.groupBoxSNMPv1Prop.Controls.Add(this.labelSNMPv2Community);
            this.groupBoxSNMPv1Prop.Controls.Add(this.textBoxSNMPv1Community);
            this.groupBoxSNMPv1Prop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSNMPv1Prop.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSNMPv1Prop.Name = "groupBoxSNMPv1Prop";
            this.groupBoxSNMPv1Prop.Size = new System.Drawing.Size(382, 201);
            this.groupBoxSNMPv1Prop.TabIndex = 61;
            this.groupBoxSNMPv1Prop.TabStop = false;
            this.groupBoxSNMPv1Prop.Text = "SNMPv1 Properties";
            // 
            // labelSNMPv2Community
            // 
            this.labelSNMPv2Community.AutoSize = true;
            this.labelSNMPv2Community.Location = new System.Drawing.Point(1, 31);
            this.labelSNMPv2Community.Name = "labelSNMPv2Community";
            this.labelSNMPv2Community.Size = new System.Drawing.Size(89, 13);
            this.labelSNMPv2Community.TabIndex = 2;
            this.labelSNMPv2Community.Text = "&Community string:";
            // 
            // textBoxSNMPv1Community
            // 
            this.textBoxSNMPv1Community.Location = new System.Drawing.Point(103, 28);
            this.textBoxSNMPv1Community.Name = "textBoxSNMPv1Community";
            this.textBoxSNMPv1Community.Size = new System.Drawing.Size(249, 20);
            this.textBoxSNMPv1Community.TabIndex = 5;
            this.textBoxSNMPv1Community.TextChanged += new System.EventHandler(this.validate_TextChanged);
            // 
            // buttonStop
            // 
            this.buttonStop.Enabled = false;
            this.buttonStop.Location = new System.Drawing.Point(313, 444);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 20;
            this.buttonStop.Text = "&Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.bStop_Click);
            this.buttonStop.MouseEnter += new System.EventHandler(this.bStop_MouseEnter);
            this.buttonStop.MouseLeave += new System.EventHandler(this.bStop_MouseLeave);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // SNMPWalkDlg
            // 
            this.AcceptButton = this.buttonRun;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 498);
            this.Controls.Add(this.panelSNMPVerProperties);
            this.Controls.Add(this.groupBoxInput);
            this.Controls.Add(this.groupBoxOutput);
            this.Controls.Add(this.SNMPVersionGroupBox);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SNMPWalkDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Record SNMP Walk";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SNMPWalkDlg_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SNMPWalkDlg_FormClosed);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SNMPWalkDlg_HelpRequested);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.SNMPVersionGroupBox.ResumeLayout(false);
            this.SNMPVersionGroupBox.PerformLayout();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.groupBoxInput.ResumeLayout(false);
            this.groupBoxInput.PerformLayout();
            this.panelSNMPVerProperties.ResumeLayout(false);
            this.groupBoxSNMPv3Prop.ResumeLayout(false);
            this.groupBoxSNMPv3Prop.PerformLayout();
            this.groupBoxSNMPv2Prop.ResumeLayout(false);
            this.groupBoxSNMPv2Prop.PerformLayout();
            this.groupBoxSNMPv1Prop.ResumeLayout(false);
            this.groupBoxSNMPv1Prop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Designer

        /// <summary>
        /// Member names must match the authentication combo items exactly, because IsSNMPv3AuthNone
        /// compares the combo text with ToString and the text itself is passed to -a.
        /// </summary>
        private enum Authentication
        {
            None = 0,
            SHA = 1,
            MD5 = 2,
        }

        /// <summary>
        /// Member names must match the privacy combo items exactly, because IsSNMPv3PrivacyNone
        /// compares the combo text with ToString and the text itself is passed to -x.
        /// </summary>
        private enum PrivacyAlgorithm
        {
            None = 0,
            DES = 1,
            AES128 = 2,
            AES192 = 3,
            AES256 = 4,
            e3DES = 5,
        }
    }


}
