/*
 * Lets the user choose between an internal user with a password and an OEM user, and hands that
 * choice to a credentials module whose path and class name come from the active application's info
 * log XML. The constructor fills the controls from a GetCredentials call on that module, while
 * Apply and OK send them through SubmitCredentials. m_bSubmitted records that the current entries
 * were already applied, so OK does not submit them a second time.
 */
namespace SoldaLin
{
	public partial class LanvoroLoginControl : VendorSpecificControl
	{
        /// <summary>
        /// Set only by a successful Apply; cleared by a failed Apply, a password edit or a user
        /// type change.
        /// </summary>
        bool m_bSubmitted = false;
		#region Constructors
		public LanvoroLoginControl()
		{
			InitializeComponent();
            // When the module cannot be located, OEM becomes the default, and the OEM
            // CheckedChanged handler then disables the password box and Apply button.
            if (!SetLoginData())
            {
                radioButtonOEM.Checked = true;
            }
		}
        private bool SetLoginData()
        {
            string strMethodName = "GetCredentials";
            string strClassName = System.String.Empty;
            string strModuleName = System.String.Empty;
            if ((!GetDynamicDllData(ref strModuleName, ref strClassName) || strModuleName.Equals(System.String.Empty) || strClassName.Equals(System.String.Empty)))
            {
                return false;
            }

           object[] arrInputParams = new object[0];
           // Element 0 is the user type code, where "1" selects internal user and any other value
           // OEM; element 1 is the password.
           string[] arrResults = (string[])DxAPI.Utilities.RunClassMethod(strModuleName, strClassName, strMethodName, arrInputParams);
           // A missing or empty type code falls back to OEM, yet still returns true because the
           // module lookup itself succeeded.
           if (arrResults == null || arrResults[0] == null || arrResults[0].Equals(System.String.Empty))
           {
               radioButtonOEM.Checked = true;
           }
           else
           {
               textBoxPassword.Text = (arrResults[1] != null) ? arrResults[1] : System.String.Empty;
               if (arrResults[0].Equals("1"))
               {
                   radioButtonInternalUser.Checked = true;
               }
               else
               {
                   radioButtonOEM.Checked = true;
               }
           }
           return true;
        }

		#endregion
        #region IVendorSpecificControl Members
        public override bool OkBnClicked()
        {
            // Skips a second submit when Apply already saved these exact entries.
            if (m_bSubmitted)
            {
                return true;
            }

            // False as the last argument tells SubmitCredentials that this call comes from OK, not
            // Apply.
            return SaveCredentials(false);
        }

        public override bool Active
        {
            get
            {
                return this.Visible;
            }
        }
        public override void UpdateUI()
        {
            // Redraw for getting updates.
            this.Refresh();
        }

        private bool SaveCredentials(bool bApply)
        {
            string strMethodName = "SubmitCredentials";
            string strClassName = System.String.Empty;
            string strModuleName = System.String.Empty;
            if ((!GetDynamicDllData(ref strModuleName, ref strClassName) || strModuleName.Equals(System.String.Empty) || strClassName.Equals(System.String.Empty)))
            {
                return false;
            }

            // Internal user sends "1", the password and the flag; OEM sends "2" and the flag with
            // no password.
            object[] arrInputParams = null;
            if (radioButtonInternalUser.Checked)
            {
                string strUserName = "1";
                string strPassword = textBoxPassword.Text;
                arrInputParams = new object[] { strUserName, strPassword,bApply };
            }
            else
            {
                arrInputParams = new object[] { "2",bApply };
            }

            object oRes = DxAPI.Utilities.RunClassMethod(strModuleName, strClassName, strMethodName, arrInputParams);
            // A method that returns nothing counts as success.
            if (null == oRes)
            {
                return true;
            }
            return System.Convert.ToBoolean(oRes);
         }
        /// <summary>
        /// The module path is AppPath joined directly to the dynamicLoad moduleName attribute, e.g.
        /// "C:\App\" plus "cred.dll" gives "C:\App\cred.dll"; absent or empty attributes become
        /// empty strings, which both callers reject.
        /// </summary>
        private bool GetDynamicDllData(ref string moduleName, ref string className)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;

            if (app == null)
                return false;

            moduleName = app.AppPath;
            string infoFilePath = app.InfologPath;
            if (infoFilePath.Equals(string.Empty))
            {
                return false;
            }

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(infoFilePath);
            System.Xml.XmlNode dynamicDllDataNode = xmlDoc.DocumentElement.SelectSingleNode("/infoLog/dynamicLoad");
            if (dynamicDllDataNode == null)
            {
                return false;
            }

            System.String dllName = (dynamicDllDataNode.Attributes["moduleName"] != null && dynamicDllDataNode.Attributes["moduleName"].Value != null && !dynamicDllDataNode.Attributes["moduleName"].Value.ToString().Equals(System.String.Empty)) ? dynamicDllDataNode.Attributes["moduleName"].Value.ToString() : System.String.Empty;
            className = (dynamicDllDataNode.Attributes["className"] != null && dynamicDllDataNode.Attributes["className"].Value != null && !dynamicDllDataNode.Attributes["className"].Value.ToString().Equals(System.String.Empty)) ? dynamicDllDataNode.Attributes["className"].Value.ToString() : System.String.Empty;

            moduleName = moduleName + dllName;

            return true;
        }
        #endregion
        #region Events
        /// <summary>
        /// The two radio buttons share one group box, so this fires on both checking and unchecking
        /// OEM and thereby follows the internal user state too.
        /// </summary>
        private void radioButtonOEM_CheckedChanged(object sender, System.EventArgs e)
        {
            textBoxPassword.Enabled = radioButtonInternalUser.Checked;
            buttonSubmit.Enabled = radioButtonInternalUser.Checked;
            m_bSubmitted = false;
        }

        private void buttonSubmit_Click(object sender, System.EventArgs e)
        {
            if (SaveCredentials(true))
            {
                m_bSubmitted = true;
            }
            else
            {
                m_bSubmitted=false;
                //clear password
                textBoxPassword.Clear();

            }
            // Raised whether or not the save succeeded; after a failure the password has just been
            // cleared, so an empty string is passed.
            EventApply(System.String.Empty, textBoxPassword.Text);

        }
        #endregion

        private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
        {
            // Any edit means the applied password no longer matches the box.
            m_bSubmitted = false;
        }

	}
}
