/*
 * Provides a settings tab for editing an ordered list of SNMP credentials (v1/v2c communities and
 * v3 users) plus global retry and timeout values. Each credential is a BaseSnmpParams subclass
 * that can build itself from a flat string of key=value tokens and write itself back to one.
 * Tokens are joined by " ;" and end with a read-only or read-write marker, and whole entries are
 * joined by " ,". LoadConfiguration parses the stored strings into m_snmpParamsList, which is
 * bound to V1ListBox, and SaveConfiguration writes the bound list back under a single key.
 * Selecting an entry copies it into the editor controls and version radio buttons; the add, delete
 * and move handlers edit the shared ArrayList and then refresh its CurrencyManager so the list box
 * redraws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using EADAPI;

namespace EADGUI
{
    public class SNMPTab : ADTabPageControl
    {
        /// <summary>
        /// Set while V1ListBox_SelectedIndexChanged pushes a stored entry into the controls, so the
        /// version radio handlers leave checkBoxGetBulk as the entry set it instead of applying
        /// their per-version default.
        /// </summary>
        private bool _selectionInCredetialsListChanging;
        #region SNMPParamsBase

        /// <summary>
        /// Authentication choices; their names match the authenticationComboBox items, and None is
        /// compared by name to disable the password and encryption controls.
        /// </summary>
        public enum EAuthentication
        {
            None,
            SHA,
            MD5
        }

        /// <summary>
        /// Encryption choices; only None is compared by name in this class, and
        /// V3UserParams.StrEncryption maps it to an empty stored value.
        /// </summary>
        public enum EEncryption
        {
            None,
            DES,
            AES128,
            AES192,
            AES256,
            e3DES
        }
        /// <summary>
        /// Base SNMP params
        /// </summary>
        public class BaseSnmpParams
        {
            /// <summary>
            /// Text the list box shows through DisplayMember "StrDisplay"; subclasses fill it once
            /// in their constructors, so changing other properties afterwards does not update it.
            /// </summary>
            protected string m_strDisplay;
            protected string m_snmpVer;
            /// <summary>
            /// 0 means Get-Bulk is off; otherwise the add handlers take it from
            /// numericUpDownMaxBulkSize, whose range is 10 to 200.
            /// </summary>
            protected int m_bulkSize;
            protected bool m_readOnly;

            /// <summary>
            /// Serialized form of one credential, which GetSnmpXmlRepresentation joins with the
            /// others; the base returns an empty string and each subclass overrides it.
            /// </summary>
            virtual public string GetXMLRepresentation()
            {
                return "";
            }
            public string SnmpVer
            {
                get { return m_snmpVer; }
                set { m_snmpVer = value; }
            }
            public int BulkSize
            {
                get { return m_bulkSize; }
                set { m_bulkSize = value; }
            }

            public bool ReadOnly
            {
                get { return m_readOnly; }
                set { m_readOnly = value; }
            }



            public string StrDisplay
            {
                get { return m_strDisplay; }
                set { m_strDisplay = value; }
            }



        };
        #endregion
        /// <summary>
        /// SNMP V1/V2 params
        /// </summary>
        public class V1V2Params : BaseSnmpParams
        {
            /// <summary>
            /// CTOR
            /// </summary>
            /// <param name="community">community.</param>
            /// <param name="snmpVer"> v1,v2c.</param>
            /// <param name="bulkSize">Bulk size - 0,10..200.</param>
            /// <param name="readOnly">true is read only.</param>
            public V1V2Params(string community, string snmpVer, Int32 bulkSize, bool readOnly)
            {
                m_community = community;
                m_snmpVer = snmpVer;
                m_bulkSize = bulkSize;
                m_readOnly = readOnly;
                // Display text is fixed here. For example, community "public", version "v2c" and
                // read-only give "public, v2c (Read-only)".
                m_strDisplay = GetRepresentationStr();
            }

            /// <summary>
            /// Duplicate check used by FindInList: community, version and access must all match.
            /// Bulk size is ignored, so re-adding the same community with another bulk size is
            /// rejected.
            /// </summary>
            public bool IsSameParams(V1V2Params other)
            {
                return ((m_community == other.m_community)
                    && (m_snmpVer == other.m_snmpVer)
                    && (m_readOnly == other.m_readOnly));
            }

            /// <summary>
            /// Parses one entry written by GetXMLRepresentation. For example, "community=public
            /// ;snmpVer=v2c ;bulkSize=20 ; (Read-only)" splits on " ;" into four tokens; the last
            /// has no '=' and matches READ_ONLY exactly because the marker keeps its leading space.
            /// </summary>
            public V1V2Params(string paramsStr)
            {
                string[] strParams = paramsStr.Split(new string[] { SNMP_SINGLE_COMMUNITY_DELIEMETER },
                    StringSplitOptions.RemoveEmptyEntries);

                // Fewer than two tokens means the " ;" delimiter was absent, so a plain ';' split
                // is tried before falling back to the legacy form.
                if (strParams.Length <= 1)
                {
                    strParams = paramsStr.Split((";".ToCharArray()),
                        StringSplitOptions.RemoveEmptyEntries);
                }

                if (strParams.Length > 1)
                {
                    foreach (string strParam in strParams)
                    {
                        // Escaped commas and semicolons inside a value are restored only after
                        // splitting, so they never act as token delimiters.
                        string newStrParam = UnEscape(strParam);
                        if (newStrParam.Contains("="))
                        {

                            int indexOfEqual = newStrParam.IndexOf('=');
                            if (indexOfEqual >= 0 && indexOfEqual < newStrParam.Length)
                            {
                                string key = newStrParam.Substring(0, indexOfEqual);
                                string value = newStrParam.Substring(indexOfEqual + 1, newStrParam.Length - (indexOfEqual + 1));
                                // Unknown keys are ignored; a non-numeric bulkSize makes
                                // Convert.ToInt32 throw out of the constructor.
                                switch (key)
                                {
                                    case COMMUNITY_STR:
                                        m_community = value;
                                        break;
                                    case SNMP_VER:
                                        m_snmpVer = value;
                                        break;
                                    case BULK_SIZE:
                                        m_bulkSize = Convert.ToInt32(value);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Any token without '=' sets the access flag, so only the last such
                            // token counts; anything other than READ_ONLY means read-write.
                            m_readOnly = (newStrParam.Equals(READ_ONLY));
                        }
                    }

                }
                else  // backward compatibility..
                {
                    // The legacy form is a community followed by an access marker. For "public
                    // (Read-only)", READ_ONLY is found at index 6, giving community "public",
                    // version v1 and bulk size 0. With neither marker, index stays -1 and
                    // Substring throws.
                    int index = paramsStr.IndexOf(READ_ONLY);
                    if (index == -1)
                    {
                        index = paramsStr.IndexOf(READ_WRITE);
                    }
                    m_community = paramsStr.Substring(0, index).Trim();
                    m_snmpVer = SNMP_VER_V1;
                    m_bulkSize = 0;
                    m_readOnly = paramsStr.Contains(READ_ONLY);
                }
                // Computed after parsing so the display reflects the parsed fields.
                m_strDisplay = GetRepresentationStr();
            }

            /// <summary>
            /// Writes community, version and bulk size in that order, each followed by " ;", then
            /// the access marker. The community is escaped so a ',' or ';' in it cannot split the
            /// entry.
            /// </summary>
            public override string GetXMLRepresentation()
            {
                StringBuilder xmlBuilder = new StringBuilder();
                xmlBuilder.Append(COMMUNITY_STR + "=" + Escape(m_community) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(SNMP_VER + "=" + m_snmpVer + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(BULK_SIZE + "=" + m_bulkSize.ToString() + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                if (m_readOnly)
                {
                    xmlBuilder.Append(READ_ONLY);
                }
                else
                {
                    xmlBuilder.Append(READ_WRITE);
                }
                return xmlBuilder.ToString();
            }

            public string GetRepresentationStr()
            {
                string result = m_community + ", " + m_snmpVer;
                result += (m_readOnly ? READ_ONLY : READ_WRITE);

                return result;

            }

            public string Community
            {
                get { return m_community; }
                set { m_community = value; }
            }
            private string m_community;
        }
        /// <summary>
        ///  SNMP V3 User
        /// </summary>
        public class V3UserParams : BaseSnmpParams
        {
            private string m_strUser;
            private string m_strPassword;
            private string m_strAuthentication;
            private string m_strEncryption;
            private string m_strSecurityPhrase;

            /// <summary>
            /// The authentication and encryption strings are stored exactly as passed; the
            /// StrAuthentication and StrEncryption setters, not this constructor, map None to
            /// empty.
            /// </summary>
            public V3UserParams(string strUser, string strAuth,
                string strPass, string strEnc, string strSecurityPhr, Int32 bulkSize, bool bReadOnly)
            {
                m_strUser = strUser;
                m_strAuthentication = strAuth;
                m_strPassword = strPass;
                m_strEncryption = strEnc;
                m_strSecurityPhrase = strSecurityPhr;
                m_readOnly = bReadOnly;
                m_snmpVer = SNMP_VER_V3;
                m_bulkSize = bulkSize;
                m_strDisplay = GetRepresentationStr();
            }

            /// <summary>
            /// Compares every credential field and the access flag but not bulk size; the version
            /// is not compared because FindInList only calls this for two v3 entries.
            /// </summary>
            public bool IsSameParams(V3UserParams other)
            {
                return ((m_strUser == other.m_strUser)
                    && (m_strAuthentication == other.m_strAuthentication)
                    && (m_strPassword == other.m_strPassword)
                    && (m_strEncryption == other.m_strEncryption)
                    && (m_strSecurityPhrase == other.m_strSecurityPhrase)
                    && (m_readOnly == other.m_readOnly));
            }

            /// <summary>
            /// Unlike V1V2Params there is no legacy branch: every token is either key=value or an
            /// access marker. The version defaults to v3, but a snmpVer token overrides it.
            /// </summary>
            public V3UserParams(string strUserParams)
            {
                m_snmpVer = SNMP_VER_V3;
                string[] strParams = strUserParams.Split(new string[] { SNMP_SINGLE_COMMUNITY_DELIEMETER },
                    StringSplitOptions.RemoveEmptyEntries);

                if (strParams.Length <= 1)
                {
                    strParams = strUserParams.Split((";".ToCharArray()),
                        StringSplitOptions.RemoveEmptyEntries);
                }

                foreach (string strParam in strParams)
                {
                    string newStrParam = UnEscape(strParam);
                    if (newStrParam.Contains("="))
                    {
                        // Only the first '=' separates key from value, so a value may itself
                        // contain '='.
                        string[] strParamParams = newStrParam.Split('='.ToString().ToCharArray(), 2);
                        switch (strParamParams[0])
                        {
                            case SNMPV3_USER:
                                m_strUser = strParamParams[1];
                                break;
                            case AUTHENTICATION:
                                m_strAuthentication = strParamParams[1];
                                break;
                            case SNMPV3_PASSWORD:
                                m_strPassword = strParamParams[1];
                                break;
                            case ENCRYPTION:
                                m_strEncryption = strParamParams[1];
                                break;
                            case SECURITY_PHRASE:
                                m_strSecurityPhrase = strParamParams[1];
                                break;
                            case BULK_SIZE:
                                // Throws for a non-numeric value; LoadSNMPSettings catches it and
                                // abandons the rest of that load.
                                m_bulkSize = Convert.ToInt32(strParamParams[1]);
                                break;
                            case SNMP_VER:
                                m_snmpVer = strParamParams[1];
                                break;

                        }
                    }
                    else
                        m_readOnly = (newStrParam.Equals(READ_ONLY));
                }
                m_strDisplay = GetRepresentationStr();
            }
            /// <summary>
            /// Same token layout as V1V2Params, with the five v3 fields first; password and
            /// security phrase go into the string as entered, escaped only for ',' and ';'.
            /// </summary>
            public override string GetXMLRepresentation()
            {
                StringBuilder xmlBuilder = new StringBuilder();
                xmlBuilder.Append(SNMPV3_USER + "=" + Escape(m_strUser) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(AUTHENTICATION + "=" + Escape(m_strAuthentication) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(ENCRYPTION + "=" + Escape(m_strEncryption) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(SNMPV3_PASSWORD + "=" + Escape(m_strPassword) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(SECURITY_PHRASE + "=" + Escape(m_strSecurityPhrase) + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(SNMP_VER + "=" + m_snmpVer + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                xmlBuilder.Append(BULK_SIZE + "=" + m_bulkSize.ToString() + SNMP_SINGLE_COMMUNITY_DELIEMETER);
                if (m_readOnly)
                {
                    xmlBuilder.Append(READ_ONLY);
                }
                else
                {
                    xmlBuilder.Append(READ_WRITE);
                }
                return xmlBuilder.ToString();
            }



            private string GetRepresentationStr()
            {
                string result = m_strUser + ", " + m_snmpVer;
                result += (m_readOnly ? READ_ONLY : READ_WRITE);

                return result;

            }

            public string StrUser
            {
                get { return m_strUser; }
                set { m_strUser = value; }
            }
            public string StrPassword
            {
                get { return m_strPassword; }
                set { m_strPassword = value; }
            }
            public string StrAuthentication
            {
                get
                {
                    // Empty storage reads as "None", and the setter stores "None" as empty, so the
                    // combo box always gets an item name while the stored value can stay empty.
                    if (string.IsNullOrEmpty(m_strAuthentication))
                        return EAuthentication.None.ToString();
                    return m_strAuthentication;
                }
                set
                {
                    if (value == EAuthentication.None.ToString())
                        m_strAuthentication = "";
                    else
                        m_strAuthentication = value;
                }
            }
            public string StrEncryption
            {
                get
                {
                    // Same None-to-empty mapping as StrAuthentication, applied to the encryption
                    // name.
                    if (string.IsNullOrEmpty(m_strEncryption))
                    {
                        return EEncryption.None.ToString();
                    }
                    return m_strEncryption;
                }
                set
                {
                    if (value == EEncryption.None.ToString())
                        m_strEncryption = string.Empty;
                    else
                        m_strEncryption = value;
                }
            }
            public string StrSecurityPhrase
            {
                get { return m_strSecurityPhrase; }
                set { m_strSecurityPhrase = value; }
            }
        }



        /// <summary>
        /// Separates whole entries in the stored string; GetSnmpXmlRepresentation joins with its
        /// first element and GetArrOfSNMPParametersFromXMLInput splits on it.
        /// </summary>
        private static readonly string[] SNMP_STR_REP_DELIEMETER = new string[] { " ," };
        /// <summary>
        /// Separates key=value tokens inside one entry; when parsing, a bare ';' is also accepted.
        /// </summary>
        private const string SNMP_SINGLE_COMMUNITY_DELIEMETER = " ;";
        public const string SNMP_V1 = "SNMP V1";
        public const string SNMP_V3 = "SNMP V3";
        /// <summary>
        /// The access markers start with a space, so they read naturally after the version in
        /// StrDisplay and match the final token left by splitting on " ;".
        /// </summary>
        public const string READ_ONLY = " (Read-only)";
        public const string READ_WRITE = " (Read-write)";
        public const string SNMP_RETRY = "SNMPRetry";
        public const string SNMP_TIMEOUT = "SNMPTimeout";
        public const string VERSION = "SNMPVersion";
        public const string V3PARAMS = "SNMPV3Params";
        public const string V1PARAMS = "SNMPCommunity";
        public const string COMMUNITY_STR = "community";

        public const string SNMPV3_USER = "user";
        public const string AUTHENTICATION = "authProtocol";
        public const string ENCRYPTION = "privProtocol";
        public const string SNMPV3_PASSWORD = "authPassword";
        public const string SECURITY_PHRASE = "privPassword";
        public const string SNMP_VER = "snmpVer";
        public const string BULK_SIZE = "bulkSize";

        public const string SNMP_VER_V1 = "v1";
        public const string SNMP_VER_V2 = "v2c";
        public const string SNMP_VER_V3 = "v3";

        /// <summary>
        /// Backing store for V1ListBox. Because the list is the DataSource, list indexes and list
        /// box indexes coincide, which the click handlers rely on when they index it with
        /// SelectedIndex.
        /// </summary>
        System.Collections.ArrayList m_snmpParamsList;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox settingGroupBox;
        private System.Windows.Forms.Label timeoutLabel;
        private System.Windows.Forms.Label retriesLabel;
        private System.Windows.Forms.GroupBox V1GroupBox;
        private System.Windows.Forms.Label communityLabel;
        private System.Windows.Forms.Button V1UpButton;
        private System.Windows.Forms.Button V1DownButton;
        private System.Windows.Forms.TextBox communityTextBox;
        private System.Windows.Forms.RadioButton ReadWriteRadioButton;
        private System.Windows.Forms.RadioButton ReadOnlyRadioButton;
        private System.Windows.Forms.Button V1AddButton;
        private GroupBox V3GroupBox;
        private TextBox userTextBox;
        private Label userLabel;
        private TextBox passwordTextBox;
        private Label passwordLabel;
        private TextBox securityTextBox;
        private Label securityLabel;
        private ComboBox encryptionComboBox;
        private ComboBox authenticationComboBox;
        private Label encryptionLabel;
        private Label authenticationLabel;
        private Button V1DeleteButton;
        private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
        private System.Windows.Forms.NumericUpDown retriesNumericUpDown;
        private ListBox V1ListBox;
        private Button blankButton;
        private ToolTip toolTipSNMPTab;
        private CheckBox checkBoxGetBulk;
        private Label labelMaxBulkSize;
        private NumericUpDown numericUpDownMaxBulkSize;
        private RadioButton radioButtonSnmpV3;
        private RadioButton radioButtonSnmpV1;
        private RadioButton radioButtonSnmpV2;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private ImageList buttonsImageList;
        private Panel panel1;

        public SNMPTab()
        {
            InitializeComponent();

            // Created after InitializeComponent and before any load; it is bound to the list box
            // only once it holds entries.
            m_snmpParamsList = new System.Collections.ArrayList();

        }
        private static string _className
        {
            get { return ("SNMPTab"); }
        }
        /// <summary>
        /// Prefixes a member name with the class name, so "Load" gives "SNMPTab.Load"; null input
        /// returns an empty string.
        /// </summary>
        private static string FunctionName(string funcNameIn)
        {
            string strFuncName = String.Empty;

            if ((_className != null) && (funcNameIn != null))
            {
                strFuncName = String.Format("{0}.{1}", _className, funcNameIn);
            }

            return (strFuncName);
        }


        protected override void LoadConfiguration()
        {
            // Nothing is loaded without a MainForm or stored local parameters, which leaves the
            // designer defaults in place.
            if (MainForm == null || !MainForm.Configuration.HasLocalParameters())
                return;

            NDConfiguration objConfiguration = MainForm.Configuration;

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, so a
            // stored retry count above 5, or a timeout outside 500 to 20000, throws here.
            retriesNumericUpDown.Value = ElterixConvert.ToInt32(objConfiguration.GetLocalParam(SNMP_RETRY, ""), 10);
            timeoutNumericUpDown.Value = ElterixConvert.ToInt32(objConfiguration.GetLocalParam(SNMP_TIMEOUT, ""), 10);

            // Reset the combos first so their TextChanged handlers set the v3 field enabling
            // before any entry is loaded into them.
            authenticationComboBox.Text = EAuthentication.None.ToString();
            encryptionComboBox.Text = EEncryption.None.ToString();

            // Both keys are read and appended into the same list, so entries from the v3 key
            // follow the ones from V1PARAMS.
            string strParams = objConfiguration.GetLocalParam(V1PARAMS, "");
            LoadSNMPSettings(strParams, true);

            string strParamsV3 = objConfiguration.GetLocalParam(V3PARAMS, "");
            LoadSNMPSettings(strParamsV3, true);

            // Enables exactly one editor group according to the version radio button now checked,
            // which a selection change during loading can update.
            EnableV1GroupBox(!radioButtonSnmpV3.Checked);
            EnableV3GroupBox(radioButtonSnmpV3.Checked);

            UpdateV1ListBoxButtons();
        }

        /// <summary>
        /// Retries and timeout are stored as their decimal text.
        /// </summary>
        public override void SaveConfiguration()
        {
            if (MainForm == null)
                return;

            NDConfiguration objConfiguration = MainForm.Configuration;
            objConfiguration.SetLocalParam(SNMP_RETRY, retriesNumericUpDown.Value.ToString());
            objConfiguration.SetLocalParam(SNMP_TIMEOUT, timeoutNumericUpDown.Value.ToString());

            // Every entry, v3 users included, is written under the V1PARAMS key and the V3PARAMS
            // key is blanked. A later load therefore finds all credentials in one place and does
            // not append the v3 users twice.
            objConfiguration.SetLocalParam(V1PARAMS, GetSnmpXmlRepresentation());
            objConfiguration.SetLocalParam(V3PARAMS, "");
        }

        /// <summary>
        /// Splits a stored list into entry strings. For example, "a ;b ; (Read-only) ,c ;
        /// (Read-write)" splits on " ," into two entries, which are then unescaped. If that gives
        /// at most one piece and the text has no "\,", it is split on every ',' instead; null or
        /// empty input gives an empty array, and exceptions are swallowed.
        /// </summary>
        public static string[] GetArrOfSNMPParametersFromXMLInput(string strParams)
        {
            string[] strResult = new string[0];
            try
            {
                if (strParams != null && strParams.Length > 0)
                {
                    strResult = strParams.Split(SNMP_STR_REP_DELIEMETER, StringSplitOptions.RemoveEmptyEntries);
                    if ((strResult.Length <= 1) && (strParams.IndexOf("\\,") == -1))
                    {
                        strResult = strParams.Split((",".ToCharArray()),
                             StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        strResult = Array.ConvertAll(strResult, UnEscape);
                    }
                }
            }
            catch (Exception)
            {
            }
            return strResult;
        }

        /// <summary>
        /// Parses a stored list and reports whether any entry is read-write; each entry is added to
        /// m_snmpParamsList only when bLoadToCOntrol is true. With false it only scans the string,
        /// as IsCommunityWithWriteAuthorityExists uses it.
        /// </summary>
        private bool LoadSNMPSettings(string strParams, bool bLoadToCOntrol)
        {
            bool bVerifWriteCommunityFound = false;
            try
            {
                string[] strInputSnmpParms = GetArrOfSNMPParametersFromXMLInput(strParams);

                foreach (string strSnmpParms in strInputSnmpParms)
                {
                    BaseSnmpParams snmpParams;

                    // Version routing: "snmpVer=v3" makes a v3 user and any other snmpVer a v1/v2c
                    // entry. Without a version, a "user=" token marks a v3 entry, and anything
                    // else is an older community forced to v1.
                    if (strSnmpParms.Contains("snmpVer="))
                    {
                        if (strSnmpParms.Contains("snmpVer=v3"))
                        {
                            snmpParams = new V3UserParams(strSnmpParms);
                        }
                        else
                        {
                            snmpParams = new V1V2Params(strSnmpParms);
                        }
                    }
                    else if (strSnmpParms.Contains("user="))
                    {
                        snmpParams = new V3UserParams(strSnmpParms);
                    }
                    else
                    {
                        snmpParams = new V1V2Params(strSnmpParms);
                        snmpParams.SnmpVer = SNMP_VER_V1; // for Backward compatibility.  read only
                    }

                    if (!snmpParams.ReadOnly)
                    {
                        bVerifWriteCommunityFound = true;
                    }

                    if (bLoadToCOntrol)
                    {

                        m_snmpParamsList.Add(snmpParams);

                    }

                }

                // Runs whenever the list holds entries, even if this call added none. It selects
                // the last entry, which raises V1ListBox_SelectedIndexChanged when the index
                // changes and so fills the editors.
                if (m_snmpParamsList.Count > 0)
                {
                    V1ListBox.DataSource = m_snmpParamsList;
                    V1ListBox.DisplayMember = "StrDisplay";
                    ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();
                    V1ListBox.SelectedIndex = V1ListBox.Items.Count - 1;
                }
            }
            catch (Exception)
            {
            }


            // Runs even after a swallowed parse failure, so the buttons match whatever entries
            // were loaded before it.
            UpdateV1ListBoxButtons();

            return bVerifWriteCommunityFound;
        }

        /// <summary>
        /// Builds the value SaveConfiguration stores: each list box item's serialized form, in
        /// display order, joined with " ,". An empty list gives an empty string.
        /// </summary>
        private string GetSnmpXmlRepresentation()
        {

            int itemsCnt = V1ListBox.Items.Count;
            String[] strItemsArray = new string[itemsCnt];

            for (int i = 0; i < itemsCnt; i++)
            {
                strItemsArray[i] = (V1ListBox.Items[i] as BaseSnmpParams).GetXMLRepresentation();
            }

            return string.Join(SNMP_STR_REP_DELIEMETER[0], strItemsArray);
        }

        /// <summary>
        /// Backslash-escapes the two delimiter characters inside user-entered values; UnEscape
        /// reverses it after splitting.
        /// </summary>
        private static string Escape(string input)
        {
            return input.Replace(",", "\\,").Replace(";", "\\;");
        }

        private static string UnEscape(string input)
        {
            return input.Replace("\\,", ",").Replace("\\;", ";");
        }

        private void EnableV1GroupBox(bool bEnable)
        {

            V1GroupBox.Enabled = bEnable;
        }

        private void EnableV3GroupBox(bool bEnable)
        {
            V3GroupBox.Enabled = bEnable;
        }

        /// <summary>
        /// Swaps the selected entry with the one above it in the shared list; the index check
        /// ignores the first entry and no selection (-1).
        /// </summary>
        private void V1UpButton_Click(object sender, System.EventArgs e)
        {
            //Move the selected community string ahead one entry.
            int iIndex = V1ListBox.SelectedIndex;
            if (iIndex <= 0)
                return;
            BaseSnmpParams snmpParams = (BaseSnmpParams)m_snmpParamsList[iIndex - 1];
            m_snmpParamsList[iIndex - 1] = m_snmpParamsList[iIndex];
            m_snmpParamsList[iIndex] = snmpParams;

            ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();
            // Reselecting after the Refresh keeps the moved entry highlighted and, through
            // SelectedIndexChanged, updates the move buttons.
            V1ListBox.SelectedIndex = iIndex - 1;
        }

        /// <summary>
        /// Mirror of V1UpButton_Click: returns when nothing is selected or on the last entry,
        /// otherwise swaps with the entry below.
        /// </summary>
        private void V1DownButton_Click(object sender, System.EventArgs e)
        {
            //Move the selected community string down one entry.          
            int iIndex = V1ListBox.SelectedIndex;
            if (iIndex == -1 || iIndex == V1ListBox.Items.Count - 1)
                return;
            BaseSnmpParams snmpParams = (BaseSnmpParams)m_snmpParamsList[iIndex + 1];
            m_snmpParamsList[iIndex + 1] = m_snmpParamsList[iIndex];
            m_snmpParamsList[iIndex] = snmpParams;

            ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();
            V1ListBox.SelectedIndex = iIndex + 1;
        }

        /// <summary>
        /// Used in v1/v2c mode; in v3 mode the add button is enabled from userTextBox instead.
        /// </summary>
        private void communityTextBox_TextChanged(object sender, EventArgs e)
        {
            V1AddButton.Enabled = !string.IsNullOrEmpty(communityTextBox.Text);
        }

        /// <summary>
        /// Duplicate search over the list. Entries are compared only with others of the same
        /// version, so the casts to V3UserParams or V1V2Params match that version's type. The list
        /// box count equals the list count once the list is bound, and both are zero before.
        /// </summary>
        private bool FindInList(BaseSnmpParams newParams)
        {
            for (int i = 0; i < V1ListBox.Items.Count; i++)
            {

                BaseSnmpParams snmpParamsArr = (BaseSnmpParams)m_snmpParamsList[i];
                if (snmpParamsArr.SnmpVer == newParams.SnmpVer)
                {
                    if (snmpParamsArr.SnmpVer == SNMP_VER_V3)
                    {
                        if (((V3UserParams)snmpParamsArr).IsSameParams((V3UserParams)newParams))
                            return true;

                    }
                    else if (((V1V2Params)snmpParamsArr).IsSameParams((V1V2Params)newParams))
                        return true;
                }


            }
            return false;
        }

        /// <summary>
        /// Adds a v1/v2c entry from the editors, or hands off to AddV3userToList when v3 is
        /// selected. For example, v2c with Get-Bulk checked and 50 in the box gives bulk size 50;
        /// v1 always gets 0.
        /// </summary>
        private void V1AddButton_Click(object sender, System.EventArgs e)
        {

            // Add the credentials to the list if they do not already exist.
            if (radioButtonSnmpV3.Checked)
            {
                AddV3userToList();
                return;
            }
            string strVersion = SNMP_VER_V1;
            int bulkSize = 0;
            string community = communityTextBox.Text;
            if (string.IsNullOrEmpty(community))
            {
                MessageBox.Show("Community string is empty.", string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (radioButtonSnmpV2.Checked)
            {
                strVersion = SNMP_VER_V2;
                if (checkBoxGetBulk.Checked)
                    bulkSize = Convert.ToInt32(numericUpDownMaxBulkSize.Value);
            }

            V1V2Params snmpParams = new V1V2Params(community, strVersion,
                                     bulkSize, ReadOnlyRadioButton.Checked);

            if (FindInList(snmpParams))
            {
                MessageBox.Show(string.Format(Resources.IDS_ENTRY_EXIST, snmpParams.StrDisplay), string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // ArrayList.Add returns the new index. The DataSource is set only for the first item;
            // later items reach the list box through the Refresh below.
            int index = m_snmpParamsList.Add(snmpParams);
            if (m_snmpParamsList.Count == 1)
            {
                V1ListBox.DataSource = m_snmpParamsList;
                V1ListBox.DisplayMember = "StrDisplay";
            }
            ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();
            V1ListBox.SelectedIndex = index;
            UpdateV1ListBoxButtons();
        }

        /// <summary>
        /// Assumes a selection exists, since UpdateV1ListBoxButtons disables this button when
        /// SelectedIndex is -1. After removal the entry above is selected, or the new first entry
        /// when the first was removed.
        /// </summary>
        private void V1DeleteButton_Click(object sender, System.EventArgs e)
        {
            // Delete the selected entry from the list.
            int iIndex = V1ListBox.SelectedIndex;

            m_snmpParamsList.RemoveAt(iIndex);
            ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();

            if (V1ListBox.Items.Count > 0)
            {
                if (iIndex > 0)
                    V1ListBox.SelectedIndex = iIndex - 1;
                else
                    V1ListBox.SelectedIndex = 0;
            }

            UpdateV1ListBoxButtons();
        }

        private void V3AddButton_Click(object sender, System.EventArgs e)
        {
            AddV3userToList();
        }

        /// <summary>
        /// Reads the v3 editors into a new entry. Values in disabled fields are replaced by empty
        /// or None, so a password left behind after switching authentication to None is not stored.
        /// </summary>
        private void AddV3userToList()
        {
            if (string.IsNullOrEmpty(userTextBox.Text))
            {
                MessageBox.Show("User name is empty.", string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string password = passwordTextBox.Text;
            if (!passwordTextBox.Enabled)
                password = string.Empty;
            string enctyption = encryptionComboBox.Text;
            if (!encryptionComboBox.Enabled)
                enctyption = EEncryption.None.ToString();
            string secPhase = securityTextBox.Text;
            if (!securityTextBox.Enabled)
                secPhase = string.Empty;

            int bulkSize = 0;
            // Unlike the v2c path, bulk size follows the checkbox alone.
            if (checkBoxGetBulk.Checked)
                bulkSize = Convert.ToInt32(numericUpDownMaxBulkSize.Value);

            V3UserParams snmpParams = new V3UserParams(userTextBox.Text, authenticationComboBox.Text, password, enctyption, secPhase,
                bulkSize, ReadOnlyRadioButton.Checked);



            // Same duplicate rule as for communities; the rejected entry is named by its display
            // text.
            if (FindInList(snmpParams))
            {
                MessageBox.Show(string.Format(Resources.IDS_ENTRY_EXIST, snmpParams.StrDisplay), string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            int index = m_snmpParamsList.Add(snmpParams);
            if (m_snmpParamsList.Count == 1)
            {
                V1ListBox.DataSource = m_snmpParamsList;
                V1ListBox.DisplayMember = "StrDisplay";
            }

            ((CurrencyManager)BindingContext[m_snmpParamsList]).Refresh();
            V1ListBox.SelectedIndex = index;

            UpdateV1ListBoxButtons();

        }

        /// <summary>
        /// Shares V1AddButton with the community box; each handler enables it from its own field.
        /// </summary>
        private void userTextBox_TextChanged(object sender, EventArgs e)
        {
            V1AddButton.Enabled = !string.IsNullOrEmpty(userTextBox.Text);
        }

        /// <summary>
        /// Clears the v3 editors; setting the combos to None also fires their handlers, which
        /// disable password, encryption and security phrase.
        /// </summary>
        private void blankButton_Click(object sender, EventArgs e)
        {
            userTextBox.Text = string.Empty;
            passwordTextBox.Text = string.Empty;
            authenticationComboBox.Text = EAuthentication.None.ToString();
            encryptionComboBox.Text = EEncryption.None.ToString();
            securityTextBox.Text = string.Empty;
            ReadOnlyRadioButton.Checked = true;
        }





        /// <summary>
        /// Authentication gates the rest: password and encryption need a protocol, and the security
        /// phrase needs both authentication and encryption. For example, SHA with None encryption
        /// enables password and encryption but not the security phrase.
        /// </summary>
        private void authenticationComboBox_TextChanged(object sender, EventArgs e)
        {
            bool isAuth = authenticationComboBox.Text != EAuthentication.None.ToString();
            bool isEnc = encryptionComboBox.Text != EEncryption.None.ToString();

            passwordTextBox.Enabled = isAuth;
            encryptionComboBox.Enabled = isAuth;

            securityTextBox.Enabled = isAuth && isEnc;
        }

        /// <summary>
        /// Enables the security phrase from encryption alone; the encryption box itself is disabled
        /// while authentication is None.
        /// </summary>
        private void encryptionComboBox_TextChanged(object sender, EventArgs e)
        {
            bool isEnc = encryptionComboBox.Text != EEncryption.None.ToString();

            securityTextBox.Enabled = isEnc;
        }

        /// <summary>
        /// When the tab is loaded the live list is checked; otherwise the stored V1PARAMS string is
        /// scanned without touching the list. A v3 user kept only under V3PARAMS is not scanned.
        /// </summary>
        public bool IsCommunityWithWriteAuthorityExists()
        {
            if (TabLoaded)
            {
                for (int i = 0; i < V1ListBox.Items.Count; i++)
                {
                    if (!(V1ListBox.Items[i] as BaseSnmpParams).ReadOnly)
                        return true;
                }
            }
            else
            {
                string strParams = MainForm.Configuration.GetLocalParam(V1PARAMS, "");
                if (LoadSNMPSettings(strParams, false))
                    return true;
            }

            return false;

        }

        /// <summary>
        /// Validation - is all data passed in tab CORRECT.
        /// </summary>
        /// <param name="strErrorMsg"></param>
        /// <param name="bCanSwitchTab"></param>
        /// <returns> true - data IS valid, FALSE - data IS NOT valid</returns>
        public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
        {
            // An empty list blocks leaving the tab.
            if (V1ListBox.Items.Count == 0)
            {
                strErrorMsg = string.Format(Resources.IDS_SNMP_EMPTY_CREDENTIALS);
                bCanSwitchTab = false;
                return false;
            }
            // Credentials without write access are reported only when IsTftpSnmpConfigured returns
            // true, and the user may still leave the tab.
            if (!IsCommunityWithWriteAuthorityExists() && SettingsDlg.CiscoConfigTabControl1.IsTftpSnmpConfigured())
            {
                strErrorMsg = string.Format(Resources.IDS_NO_SNMP_CREDENTIAL_WITH_WRITE_AUTHORITY);
                bCanSwitchTab = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The label and size box follow the checkbox only while bulk settings are allowed at all;
        /// for example, val true with the box unchecked leaves both disabled.
        /// </summary>
        private void EnableBulkControls(bool val)
        {
            checkBoxGetBulk.Enabled = val;
            labelMaxBulkSize.Enabled = val ? checkBoxGetBulk.Checked : false;

            numericUpDownMaxBulkSize.Enabled = val ? checkBoxGetBulk.Checked : false;
        }

        /// <summary>
        /// Raised both when this button becomes checked and when it is unchecked. v1 disables
        /// Get-Bulk, and a user-chosen switch also clears the checkbox; a switch caused by list
        /// selection leaves the checkbox as the entry set it.
        /// </summary>
        private void radioButtonSnmpV1_CheckedChanged(object sender, EventArgs e)
        {
            EnableBulkControls(!radioButtonSnmpV1.Checked);
            V1AddButton.Enabled = !string.IsNullOrEmpty(communityTextBox.Text);
            EnableV1GroupBox(true);
            EnableV3GroupBox(false);
            if (!_selectionInCredetialsListChanging)
            {
                checkBoxGetBulk.Checked = false;
            }
        }

        /// <summary>
        /// A user switch to v2c turns Get-Bulk on by default.
        /// </summary>
        private void radioButtonSnmpV2_CheckedChanged(object sender, EventArgs e)
        {
            EnableBulkControls(true);
            EnableV1GroupBox(true);
            EnableV3GroupBox(false);
            V1AddButton.Enabled = !string.IsNullOrEmpty(communityTextBox.Text);
            if (!_selectionInCredetialsListChanging)
            {
                checkBoxGetBulk.Checked = true;
            }
        }

        /// <summary>
        /// Raised on every checkbox change, including those made by the selection and radio
        /// handlers, so the size box always follows the checkbox.
        /// </summary>
        private void checkBoxV2GetBulk_CheckedChanged(object sender, EventArgs e)
        {
            labelMaxBulkSize.Enabled = checkBoxGetBulk.Checked;
            numericUpDownMaxBulkSize.Enabled = checkBoxGetBulk.Checked;
        }

        /// <summary>
        /// Copies the selected v3 entry into the editors. It assumes that entry is a V3UserParams,
        /// which the caller ensures by checking its version; the combo assignments fire their
        /// handlers, which set field enabling.
        /// </summary>
        private void V3SelectedIndexChanged()
        {
            V3UserParams snmpParams = (V3UserParams)m_snmpParamsList[V1ListBox.SelectedIndex];
            userTextBox.Text = snmpParams.StrUser;
            passwordTextBox.Text = snmpParams.StrPassword;
            authenticationComboBox.Text = snmpParams.StrAuthentication;
            encryptionComboBox.Text = snmpParams.StrEncryption;
            securityTextBox.Text = snmpParams.StrSecurityPhrase;
            if (snmpParams.ReadOnly)
            {
                ReadOnlyRadioButton.Checked = true;
            }
            else
            {
                ReadWriteRadioButton.Checked = true;
            }

            checkBoxGetBulk.Checked = (snmpParams.BulkSize > 0);
            numericUpDownMaxBulkSize.Enabled = (snmpParams.BulkSize > 0);

            // Value is written only for a positive bulk size because 0 is below the control's
            // minimum of 10; a stored size of 1 to 9, or above 200, throws here.
            if (snmpParams.BulkSize > 0)
                numericUpDownMaxBulkSize.Value = snmpParams.BulkSize;
        }

        /// <summary>
        /// Pushes the selected entry into the editors, with the flag set so the radio handlers keep
        /// the entry's bulk setting. The range check covers no selection and indexes outside the
        /// list; each return path clears the flag.
        /// </summary>
        private void V1ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectionInCredetialsListChanging = true;
            UpdateV1ListBoxButtons();

            if (V1ListBox.SelectedIndex < 0 || V1ListBox.SelectedIndex >= m_snmpParamsList.Count)
            {
                _selectionInCredetialsListChanging = false;
                return;
            }

            BaseSnmpParams selectedParams = (BaseSnmpParams)m_snmpParamsList[V1ListBox.SelectedIndex];
            // For v3 the radio is switched first so V3GroupBox is enabled, then the fields are
            // filled.
            if (selectedParams.SnmpVer == SNMP_VER_V3)
            {
                radioButtonSnmpV3.Checked = true;
                V3SelectedIndexChanged();
                _selectionInCredetialsListChanging = false;
                return;
            }

            if (selectedParams.SnmpVer == SNMP_VER_V1)
                radioButtonSnmpV1.Checked = true;
            else
                radioButtonSnmpV2.Checked = true;

            // Called directly because the radio handlers do not run when the version button was
            // already checked.
            EnableBulkControls(!radioButtonSnmpV1.Checked);


            communityTextBox.Text = ((V1V2Params)selectedParams).Community;
            if (selectedParams.ReadOnly)
            {
                ReadOnlyRadioButton.Checked = true;
            }
            else
            {
                ReadWriteRadioButton.Checked = true;
            }

            // The checkbox reflects the stored size; 0 leaves Get-Bulk off.
            checkBoxGetBulk.Checked = (selectedParams.BulkSize > 0);
            numericUpDownMaxBulkSize.Enabled = (selectedParams.BulkSize > 0);

            if (selectedParams.BulkSize > 0)
                numericUpDownMaxBulkSize.Value = selectedParams.BulkSize;
            _selectionInCredetialsListChanging = false;
        }

        /// <summary>
        /// A user switch to v3 turns Get-Bulk on by default and enables the add button from the
        /// user name.
        /// </summary>
        private void radioButtonSnmpV3_CheckedChanged(object sender, EventArgs e)
        {
            EnableBulkControls(true);
            EnableV1GroupBox(false);
            EnableV3GroupBox(true);
            V1AddButton.Enabled = !string.IsNullOrEmpty(userTextBox.Text);
            if (!_selectionInCredetialsListChanging)
            {
                checkBoxGetBulk.Checked = true;
            }
        }

        /// <summary>
        /// For example, with 3 entries and index 2 selected, Up and Delete are enabled and Down is
        /// not; with no selection all three are disabled.
        /// </summary>
        private void UpdateV1ListBoxButtons()
        {
            V1UpButton.Enabled = (V1ListBox.SelectedIndex > 0);

            V1DownButton.Enabled = ((V1ListBox.SelectedIndex >= 0) && (V1ListBox.SelectedIndex < V1ListBox.Items.Count - 1));

            V1DeleteButton.Enabled = (V1ListBox.SelectedIndex >= 0);


        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns the image list and tooltip; a call
            // with disposing false skips it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EADGUI.SNMPTab));
            this.settingGroupBox = new System.Windows.Forms.GroupBox();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.retriesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.retriesLabel = new System.Windows.Forms.Label();
            this.V1GroupBox = new System.Windows.Forms.GroupBox();
            this.communityTextBox = new System.Windows.Forms.TextBox();
            this.communityLabel = new System.Windows.Forms.Label();
            this.radioButtonSnmpV3 = new System.Windows.Forms.RadioButton();
            this.numericUpDownMaxBulkSize = new System.Windows.Forms.NumericUpDown();
            this.radioButtonSnmpV1 = new System.Windows.Forms.RadioButton();
            this.radioButtonSnmpV2 = new System.Windows.Forms.RadioButton();
            this.ReadWriteRadioButton = new System.Windows.Forms.RadioButton();
            this.ReadOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.labelMaxBulkSize = new System.Windows.Forms.Label();
            this.checkBoxGetBulk = new System.Windows.Forms.CheckBox();
            this.V1ListBox = new System.Windows.Forms.ListBox();
            this.V1DeleteButton = new System.Windows.Forms.Button();
            this.V1AddButton = new System.Windows.Forms.Button();
            this.buttonsImageList = new System.Windows.Forms.ImageList(this.components);
            this.V1UpButton = new System.Windows.Forms.Button();
            this.V1DownButton = new System.Windows.Forms.Button();
            this.V3GroupBox = new System.Windows.Forms.GroupBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.securityTextBox = new System.Windows.Forms.TextBox();
            this.securityLabel = new System.Windows.Forms.Label();
            this.encryptionComboBox = new System.Windows.Forms.ComboBox();
            this.authenticationComboBox = new System.Windows.Forms.ComboBox();
            this.blankButton = new System.Windows.Forms.Button();
            this.encryptionLabel = new System.Windows.Forms.Label();
            this.authenticationLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.toolTipSNMPTab = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.settingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).BeginInit();
            this.V1GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxBulkSize)).BeginInit();
            this.V3GroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingGroupBox
            // 
            this.settingGroupBox.Controls.Add(this.timeoutNumericUpDown);
            this.settingGroupBox.Controls.Add(this.retriesNumericUpDown);
            this.settingGroupBox.Controls.Add(this.timeoutLabel);
            this.settingGroupBox.Controls.Add(this.retriesLabel);
            this.settingGroupBox.Location = new System.Drawing.Point(11, 12);
            this.settingGroupBox.Name = "settingGroupBox";
            this.settingGroupBox.Size = new System.Drawing.Size(565, 48);
            this.settingGroupBox.TabIndex = 0;
            this.settingGroupBox.TabStop = false;
            this.settingGroupBox.Text = "Global Settings";
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.timeoutNumericUpDown.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Location = new System.Drawing.Point(287, 19);
            this.timeoutNumericUpDown.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            this.timeoutNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.timeoutNumericUpDown.TabIndex = 3;
            this.timeoutNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // retriesNumericUpDown
            // 
            this.retriesNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.retriesNumericUpDown.Location = new System.Drawing.Point(97, 19);
            this.retriesNumericUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.retriesNumericUpDown.Name = "retriesNumericUpDown";
            this.retriesNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.retriesNumericUpDown.TabIndex = 1;
            this.toolTipSNMPTab.SetToolTip(this.retriesNumericUpDown, "Number of retries");
            this.retriesNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.AutoSize = true;
            this.timeoutLabel.Location = new System.Drawing.Point(211, 21);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.Size = new System.Drawing.Size(70, 13);
            this.timeoutLabel.TabIndex = 2;
            this.timeoutLabel.Text = "Timeout (ms):";
            // 
            // retriesLabel
            // 
            this.retriesLabel.AutoSize = true;
            this.retriesLabel.Location = new System.Drawing.Point(8, 21);
            this.retriesLabel.Name = "retriesLabel";
            this.retriesLabel.Size = new System.Drawing.Size(43, 13);
            this.retriesLabel.TabIndex = 0;
            this.retriesLabel.Text = "Retries:";
            // 
            // V1GroupBox
            // 
            this.V1GroupBox.Controls.Add(this.communityTextBox);
            this.V1GroupBox.Controls.Add(this.communityLabel);
            this.V1GroupBox.Enabled = false;
            this.V1GroupBox.Location = new System.Drawing.Point(11, 89);
            this.V1GroupBox.Name = "V1GroupBox";
            this.V1GroupBox.Size = new System.Drawing.Size(244, 48);
            this.V1GroupBox.TabIndex = 4;
            this.V1GroupBox.TabStop = false;
            this.V1GroupBox.Text = "SNMP v1/v2c";
            // 
            // communityTextBox
            // 
            this.communityTextBox.Location = new System.Drawing.Point(109, 22);
            this.communityTextBox.Name = "communityTextBox";
            this.communityTextBox.Size = new System.Drawing.Size(85, 20);
            this.communityTextBox.TabIndex = 1;
            this.communityTextBox.TextChanged += new System.EventHandler(this.communityTextBox_TextChanged);
            // 
            // communityLabel
            // 
            this.communityLabel.AutoSize = true;
            this.communityLabel.Location = new System.Drawing.Point(8, 25);
            this.communityLabel.Name = "communityLabel";
            this.communityLabel.Size = new System.Drawing.Size(89, 13);
            this.communityLabel.TabIndex = 0;
            this.communityLabel.Text = "Community string:";
            // 
            // radioButtonSnmpV3
            // 
            this.radioButtonSnmpV3.AutoSize = true;
            this.radioButtonSnmpV3.Location = new System.Drawing.Point(178, 66);
            this.radioButtonSnmpV3.Name = "radioButtonSnmpV3";
            this.radioButtonSnmpV3.Size = new System.Drawing.Size(68, 17);
            this.radioButtonSnmpV3.TabIndex = 3;
            this.radioButtonSnmpV3.TabStop = true;
            this.radioButtonSnmpV3.Text = "SNMPv3";
            this.radioButtonSnmpV3.UseVisualStyleBackColor = true;
            this.radioButtonSnmpV3.CheckedChanged += new System.EventHandler(this.radioButtonSnmpV3_CheckedChanged);
            // 
            // numericUpDownMaxBulkSize
            // 
            this.numericUpDownMaxBulkSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownMaxBulkSize.Location = new System.Drawing.Point(82, 27);
            this.numericUpDownMaxBulkSize.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDownMaxBulkSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownMaxBulkSize.Name = "numericUpDownMaxBulkSize";
            this.numericUpDownMaxBulkSize.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMaxBulkSize.TabIndex = 2;
            this.numericUpDownMaxBulkSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // radioButtonSnmpV1
            // 
            this.radioButtonSnmpV1.AutoSize = true;
            this.radioButtonSnmpV1.Checked = true;
            this.radioButtonSnmpV1.Location = new System.Drawing.Point(16, 66);
            this.radioButtonSnmpV1.Name = "radioButtonSnmpV1";
            this.radioButtonSnmpV1.Size = new System.Drawing.Size(68, 17);
            this.radioButtonSnmpV1.TabIndex = 1;
            this.radioButtonSnmpV1.TabStop = true;
            this.radioButtonSnmpV1.Text = "SNMPv1";
            this.radioButtonSnmpV1.UseVisualStyleBackColor = true;
            this.radioButtonSnmpV1.CheckedChanged += new System.EventHandler(this.radioButtonSnmpV1_CheckedChanged);
            // 
            // radioButtonSnmpV2
            // 
            this.radioButtonSnmpV2.AutoSize = true;
            this.radioButtonSnmpV2.Location = new System.Drawing.Point(94, 66);
            this.radioButtonSnmpV2.Name = "radioButtonSnmpV2";
            this.radioButtonSnmpV2.Size = new System.Drawing.Size(74, 17);
            this.radioButtonSnmpV2.TabIndex = 2;
            this.radioButtonSnmpV2.TabStop = true;
            this.radioButtonSnmpV2.Text = "SNMPv2c";
            this.radioButtonSnmpV2.UseVisualStyleBackColor = true;
            this.radioButtonSnmpV2.CheckedChanged += new System.EventHandler(this.radioButtonSnmpV2_CheckedChanged);
            // 
            // ReadWriteRadioButton
            // 
            this.ReadWriteRadioButton.AutoSize = true;
            this.ReadWriteRadioButton.Location = new System.Drawing.Point(5, 27);
            this.ReadWriteRadioButton.Name = "ReadWriteRadioButton";
            this.ReadWriteRadioButton.Size = new System.Drawing.Size(87, 17);
            this.ReadWriteRadioButton.TabIndex = 1;
            this.ReadWriteRadioButton.Text = "Read / Write";
            this.ReadWriteRadioButton.UseVisualStyleBackColor = true;
            // 
            // ReadOnlyRadioButton
            // 
            this.ReadOnlyRadioButton.AutoSize = true;
            this.ReadOnlyRadioButton.Checked = true;
            this.ReadOnlyRadioButton.Location = new System.Drawing.Point(5, 9);
            this.ReadOnlyRadioButton.Name = "ReadOnlyRadioButton";
            this.ReadOnlyRadioButton.Size = new System.Drawing.Size(73, 17);
            this.ReadOnlyRadioButton.TabIndex = 0;
            this.ReadOnlyRadioButton.TabStop = true;
            this.ReadOnlyRadioButton.Text = "Read only";
            this.ReadOnlyRadioButton.UseVisualStyleBackColor = true;
            // 
            // labelMaxBulkSize
            // 
            this.labelMaxBulkSize.Location = new System.Drawing.Point(3, 29);
            this.labelMaxBulkSize.Name = "labelMaxBulkSize";
            this.labelMaxBulkSize.Size = new System.Drawing.Size(73, 13);
            this.labelMaxBulkSize.TabIndex = 1;
            this.labelMaxBulkSize.Text = "Max bulk size";
            // 
            // checkBoxGetBulk
            // 
            this.checkBoxGetBulk.AutoSize = true;
            this.checkBoxGetBulk.Location = new System.Drawing.Point(6, 10);
            this.checkBoxGetBulk.Name = "checkBoxGetBulk";
            this.checkBoxGetBulk.Size = new System.Drawing.Size(89, 17);
            this.checkBoxGetBulk.TabIndex = 0;
            this.checkBoxGetBulk.Text = "Use Get-Bulk";
            this.checkBoxGetBulk.UseVisualStyleBackColor = true;
            this.checkBoxGetBulk.CheckedChanged += new System.EventHandler(this.checkBoxV2GetBulk_CheckedChanged);
            // 
            // V1ListBox
            // 
            this.V1ListBox.FormattingEnabled = true;
            this.V1ListBox.Location = new System.Drawing.Point(23, 42);
            this.V1ListBox.Name = "V1ListBox";
            this.V1ListBox.Size = new System.Drawing.Size(200, 173);
            this.V1ListBox.TabIndex = 0;
            this.V1ListBox.SelectedIndexChanged += new System.EventHandler(this.V1ListBox_SelectedIndexChanged);
            // 
            // V1DeleteButton
            // 
            this.V1DeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.V1DeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("V1DeleteButton.Image")));
            this.V1DeleteButton.Location = new System.Drawing.Point(227, 192);
            this.V1DeleteButton.Name = "V1DeleteButton";
            this.V1DeleteButton.Size = new System.Drawing.Size(24, 23);
            this.V1DeleteButton.TabIndex = 3;
            this.toolTipSNMPTab.SetToolTip(this.V1DeleteButton, "Remove selected entry");
            this.V1DeleteButton.UseVisualStyleBackColor = true;
            this.V1DeleteButton.Click += new System.EventHandler(this.V1DeleteButton_Click);
            // 
            // V1AddButton
            // 
            this.V1AddButton.Enabled = false;
            this.V1AddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.V1AddButton.ImageIndex = 3;
            this.V1AddButton.ImageList = this.buttonsImageList;
            this.V1AddButton.Location = new System.Drawing.Point(271, 204);
            this.V1AddButton.Name = "V1AddButton";
            this.V1AddButton.Size = new System.Drawing.Size(24, 23);
            this.V1AddButton.TabIndex = 9;
            this.toolTipSNMPTab.SetToolTip(this.V1AddButton, "Add settings");
            this.V1AddButton.UseVisualStyleBackColor = true;
            this.V1AddButton.Click += new System.EventHandler(this.V1AddButton_Click);
            // 
            // buttonsImageList
            // 
            this.buttonsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("buttonsImageList.ImageStream")));
            this.buttonsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.buttonsImageList.Images.SetKeyName(0, "Delete.gif");
            this.buttonsImageList.Images.SetKeyName(1, "MoveDn.png");
            this.buttonsImageList.Images.SetKeyName(2, "MoveUp.png");
            this.buttonsImageList.Images.SetKeyName(3, "MoveNext.gif");
            this.buttonsImageList.Images.SetKeyName(4, "Excel1.JPG");
            // 
            // V1UpButton
            // 
            this.V1UpButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.V1UpButton.Image = ((System.Drawing.Image)(resources.GetObject("V1UpButton.Image")));
            this.V1UpButton.Location = new System.Drawing.Point(227, 42);
            this.V1UpButton.Name = "V1UpButton";
            this.V1UpButton.Size = new System.Drawing.Size(24, 23);
            this.V1UpButton.TabIndex = 1;
            this.toolTipSNMPTab.SetToolTip(this.V1UpButton, "Move up");
            this.V1UpButton.UseVisualStyleBackColor = true;
            this.V1UpButton.Click += new System.EventHandler(this.V1UpButton_Click);
            // 
            // V1DownButton
            // 
            this.V1DownButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.V1DownButton.Image = ((System.Drawing.Image)(resources.GetObject("V1DownButton.Image")));
            this.V1DownButton.Location = new System.Drawing.Point(227, 65);
            this.V1DownButton.Name = "V1DownButton";
            this.V1DownButton.Size = new System.Drawing.Size(24, 23);
            this.V1DownButton.TabIndex = 2;
            this.toolTipSNMPTab.SetToolTip(this.V1DownButton, "Move down");
            this.V1DownButton.UseVisualStyleBackColor = true;
            this.V1DownButton.Click += new System.EventHandler(this.V1DownButton_Click);
            // 
            // V3GroupBox
            // 
            this.V3GroupBox.Controls.Add(this.passwordTextBox);
            this.V3GroupBox.Controls.Add(this.securityTextBox);
            this.V3GroupBox.Controls.Add(this.securityLabel);
            this.V3GroupBox.Controls.Add(this.encryptionComboBox);
            this.V3GroupBox.Controls.Add(this.authenticationComboBox);
            this.V3GroupBox.Controls.Add(this.blankButton);
            this.V3GroupBox.Controls.Add(this.encryptionLabel);
            this.V3GroupBox.Controls.Add(this.authenticationLabel);
            this.V3GroupBox.Controls.Add(this.passwordLabel);
            this.V3GroupBox.Controls.Add(this.userTextBox);
            this.V3GroupBox.Controls.Add(this.userLabel);
            this.V3GroupBox.Enabled = false;
            this.V3GroupBox.Location = new System.Drawing.Point(11, 141);
            this.V3GroupBox.Name = "V3GroupBox";
            this.V3GroupBox.Size = new System.Drawing.Size(244, 150);
            this.V3GroupBox.TabIndex = 5;
            this.V3GroupBox.TabStop = false;
            this.V3GroupBox.Text = SNMP_V3;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(109, 69);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(85, 20);
            this.passwordTextBox.TabIndex = 5;
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // securityTextBox
            // 
            this.securityTextBox.Location = new System.Drawing.Point(109, 123);
            this.securityTextBox.Name = "securityTextBox";
            this.securityTextBox.Size = new System.Drawing.Size(85, 20);
            this.securityTextBox.TabIndex = 9;
            this.securityTextBox.UseSystemPasswordChar = true;
            // 
            // securityLabel
            // 
            this.securityLabel.AutoSize = true;
            this.securityLabel.Location = new System.Drawing.Point(8, 127);
            this.securityLabel.Name = "securityLabel";
            this.securityLabel.Size = new System.Drawing.Size(83, 13);
            this.securityLabel.TabIndex = 8;
            this.securityLabel.Text = "Security phrase:";
            // 
            // encryptionComboBox
            // 
            this.encryptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encryptionComboBox.FormattingEnabled = true;
            this.encryptionComboBox.Items.AddRange(new object[] {
            "None",
            "DES",
            "AES128",
            "AES192",
            "AES256",
            "3DES"});
            this.encryptionComboBox.Location = new System.Drawing.Point(109, 97);
            this.encryptionComboBox.Name = "encryptionComboBox";
            this.encryptionComboBox.Size = new System.Drawing.Size(85, 21);
            this.encryptionComboBox.TabIndex = 7;
            this.encryptionComboBox.SelectedValueChanged += new System.EventHandler(this.encryptionComboBox_TextChanged);
            this.encryptionComboBox.TextChanged += new System.EventHandler(this.encryptionComboBox_TextChanged);
            // 
            // authenticationComboBox
            // 
            this.authenticationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authenticationComboBox.FormattingEnabled = true;
            this.authenticationComboBox.Items.AddRange(new object[] {
            "None",
            "SHA",
            "MD5"});
            this.authenticationComboBox.Location = new System.Drawing.Point(109, 43);
            this.authenticationComboBox.Name = "authenticationComboBox";
            this.authenticationComboBox.Size = new System.Drawing.Size(85, 21);
            this.authenticationComboBox.TabIndex = 3;
            this.authenticationComboBox.SelectedValueChanged += new System.EventHandler(this.authenticationComboBox_TextChanged);
            this.authenticationComboBox.TextChanged += new System.EventHandler(this.authenticationComboBox_TextChanged);
            // 
            // blankButton
            // 
            this.blankButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.blankButton.Image = ((System.Drawing.Image)(resources.GetObject("blankButton.Image")));
            this.blankButton.Location = new System.Drawing.Point(214, 120);
            this.blankButton.Name = "blankButton";
            this.blankButton.Size = new System.Drawing.Size(24, 23);
            this.blankButton.TabIndex = 10;
            this.toolTipSNMPTab.SetToolTip(this.blankButton, "Clear fields");
            this.blankButton.UseVisualStyleBackColor = true;
            this.blankButton.Click += new System.EventHandler(this.blankButton_Click);
            // 
            // encryptionLabel
            // 
            this.encryptionLabel.AutoSize = true;
            this.encryptionLabel.Location = new System.Drawing.Point(8, 100);
            this.encryptionLabel.Name = "encryptionLabel";
            this.encryptionLabel.Size = new System.Drawing.Size(60, 13);
            this.encryptionLabel.TabIndex = 6;
            this.encryptionLabel.Text = "Encryption:";
            // 
            // authenticationLabel
            // 
            this.authenticationLabel.AutoSize = true;
            this.authenticationLabel.Location = new System.Drawing.Point(8, 46);
            this.authenticationLabel.Name = "authenticationLabel";
            this.authenticationLabel.Size = new System.Drawing.Size(78, 13);
            this.authenticationLabel.TabIndex = 2;
            this.authenticationLabel.Text = "Authentication:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(8, 73);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "Password:";
            // 
            // userTextBox
            // 
            this.userTextBox.Location = new System.Drawing.Point(109, 12);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(85, 20);
            this.userTextBox.TabIndex = 1;
            this.userTextBox.TextChanged += new System.EventHandler(this.userTextBox_TextChanged);
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new System.Drawing.Point(8, 19);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(32, 13);
            this.userLabel.TabIndex = 0;
            this.userLabel.Text = "User:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ReadWriteRadioButton);
            this.groupBox1.Controls.Add(this.ReadOnlyRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(11, 295);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(97, 51);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelMaxBulkSize);
            this.groupBox2.Controls.Add(this.numericUpDownMaxBulkSize);
            this.groupBox2.Controls.Add(this.checkBoxGetBulk);
            this.groupBox2.Location = new System.Drawing.Point(114, 295);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(141, 51);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.V1ListBox);
            this.groupBox3.Controls.Add(this.V1DeleteButton);
            this.groupBox3.Controls.Add(this.V1DownButton);
            this.groupBox3.Controls.Add(this.V1UpButton);
            this.groupBox3.Location = new System.Drawing.Point(312, 89);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(264, 257);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "SNMP Credentials";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(264, 94);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 252);
            this.panel1.TabIndex = 8;
            // 
            // SNMPTab
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radioButtonSnmpV3);
            this.Controls.Add(this.V3GroupBox);
            this.Controls.Add(this.radioButtonSnmpV1);
            this.Controls.Add(this.radioButtonSnmpV2);
            this.Controls.Add(this.V1GroupBox);
            this.Controls.Add(this.settingGroupBox);
            this.Controls.Add(this.V1AddButton);
            this.Name = "SNMPTab";
            this.Size = new System.Drawing.Size(592, 360);
            this.settingGroupBox.ResumeLayout(false);
            this.settingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).EndInit();
            this.V1GroupBox.ResumeLayout(false);
            this.V1GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxBulkSize)).EndInit();
            this.V3GroupBox.ResumeLayout(false);
            this.V3GroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
