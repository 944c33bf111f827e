/*
 * Reads and submits vendor account credentials through a helper assembly and class named in the
 * application's infolog XML. It calls their methods by name through Utilities.RunClassMethod.
 * SetLoginData calls GetCredentials to decide whether the user is internal with a password or OEM.
 * Save and Apply call SubmitCredentials with that mode, and Apply then runs the vendor hook. When
 * the infolog entry is missing, the user is treated as OEM and saving returns false.
 */
using DxAPI;
using ZenraFen;
using System;
using System.Xml;
namespace Solbetia.Configuration.Models
{
    public class VendorSpecificLanvoroModel
    {
        #region Parametrs
        public bool IsInternalUser { get; set; }
        public bool IsOEMUser { get; set; }
        public String Password { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// A first element of "1" marks an internal user, and any other non-empty value marks an
        /// OEM user. A null or empty result, or missing assembly data, also sets OEM. The password
        /// comes from the second element, with null turned into an empty string.
        /// </summary>
        public void SetLoginData()
        {
            string sMethodName = "GetCredentials";
            string sObjectName = String.Empty;
            string sAssemblyPath = String.Empty;

            if (!GetDynamicDllData(ref sAssemblyPath, ref sObjectName) || sAssemblyPath.Equals(String.Empty) || sObjectName.Equals(String.Empty))
            {
                IsOEMUser = true;
                return;
            }

            object[] args = { };
            string[] result = (string[])Utilities.RunClassMethod(sAssemblyPath, sObjectName, sMethodName, args);
            if (result != null && result[0] != null && !result[0].Equals(string.Empty))
            {
                Password = result[1] != null ? result[1] : string.Empty;

                if (result[0].Equals("1"))
                {
                    IsInternalUser = true;
                }
                else
                {
                    IsOEMUser = true;
                }
            }
            else
            {
                IsOEMUser = true;
            }
        }

        /// <summary>
        /// The module path is the application path joined by plain concatenation with the node's
        /// moduleName attribute, with no separator added. A missing attribute becomes an empty
        /// string, which callers treat as failure.
        /// </summary>
        private bool GetDynamicDllData(ref string moduleName, ref string className)
        {
            Application app = Application.ActiveApplication;
            if (app == null)
            {
                return false;
            }
            // Assigned before the infolog checks, so the caller's variable changes even when the
            // method later returns false.
            moduleName = app.AppPath;
            string infoLogFile = app.InfologPath;
            if (infoLogFile.Equals(string.Empty))
            {
                return false;
            }
            XmlDocument xmlInfoLog = new XmlDocument();
            xmlInfoLog.Load(infoLogFile);
            XmlElement root = xmlInfoLog.DocumentElement;
            XmlNode node = root.SelectSingleNode("/infoLog/dynamicLoad");
            if (node == null)
            {
                return false;
            }
            var localModuleName = node.Attributes["moduleName"] != null && node.Attributes["moduleName"].Value != null && !node.Attributes["moduleName"].Value.ToString().Equals(String.Empty)
                ? node.Attributes["moduleName"].Value.ToString() : string.Empty;

            className = node.Attributes["className"] != null && node.Attributes["className"].Value != null && !node.Attributes["className"].Value.ToString().Equals(String.Empty)
                ? node.Attributes["className"].Value.ToString() : string.Empty;

            moduleName = moduleName + localModuleName;
            return true;
        }

        public bool Save()
        {
            return SaveCredentials(false);
        }

        /// <summary>
        /// A failed submit clears the password before the hook runs. The hook always gets an empty
        /// user name.
        /// </summary>
        public void Apply()
        {
            if (!SaveCredentials(true))
            {
                // on error set the password property to ""
                this.Password = string.Empty;
            }

            VendorSpecificUtils.InvokeHooking(String.Empty, this.Password, "Lanvoro", 120);
        }


        /// <summary>
        /// Internal users send "1", their password and the apply flag; OEM users send "2" and the
        /// apply flag. A null reply counts as success; any other reply goes through
        /// Convert.ToBoolean.
        /// </summary>
        private bool SaveCredentials(bool isApply)
        {
            string sMethodName = "SubmitCredentials";
            string sObjectName = String.Empty;
            string sAssemblyPath = String.Empty;
            if (!GetDynamicDllData(ref sAssemblyPath, ref sObjectName) || sAssemblyPath.Equals(String.Empty) || sObjectName.Equals(String.Empty))
            {
                return false;
            }

            object[] args = null;
            if (IsInternalUser)
            {
                string internalUser = "1";
                string password = Password;
                args = new object[] { internalUser, password, isApply };
            }
            else
            {
                args = new object[] { "2", isApply };
            }

            object res = Utilities.RunClassMethod(sAssemblyPath, sObjectName, sMethodName, args);
            bool retVal = res != null ? Convert.ToBoolean(res) : true;

            return retVal;
        }
        #endregion
    }
}
