/*
 * Saves or clears remembered login values and reads them back through an ILoginXml. That object is
 * either the injected LoginXmlDependency or a new LoginXml built from the given path. Reading
 * happens only when the file exists, which the overridable IsLoginXmlFileExist checks.
 */
using ZenneLia.desktop.crm.interfaces;
using RenveRix.common;
using System.IO;

namespace ZenneLia.desktop.crm.classes
{
    class CRMLoginXml : ICRMLoginXml
    {
		#region properties

		/// <summary>
		/// When set, both methods use it in place of a LoginXml built from the path.
		/// </summary>
		public ILoginXml LoginXmlDependency { get; set; }

		#endregion
        /// <summary>
        ///Persist user login data to remember the user, enabling automatic connection.
        /// </summary>
        public void PersistLoginData(bool toPersist, string loginXmlPath, string username, string password, string token)
        {
            ILoginXml loginXml;
            if (LoginXmlDependency != null)
                loginXml = LoginXmlDependency;
            else
                loginXml = new LoginXml(loginXmlPath);

            if (toPersist)
            {
                loginXml.Username = username;
                loginXml.Password = password;
                loginXml.Token = token;
            }
            else
            {
                // Declining to persist overwrites the stored values with empty strings instead of
                // leaving earlier ones in place.
                loginXml.Username = "";
                loginXml.Password = "";
                loginXml.Token = "";
            }
        }

        public virtual bool IsLoginXmlFileExist(string loginXmlPath)
        {
            return File.Exists(loginXmlPath);
        }

        public void GetLoginPersistData(string loginXmlPath, ref string username, ref string password, ref string token)
        {
            // If the file is missing, the ref arguments keep whatever values the caller passed in.
            if (IsLoginXmlFileExist(loginXmlPath))
            {
                ILoginXml loginXml;
                if (LoginXmlDependency != null)
                    loginXml = LoginXmlDependency;
                else
                    loginXml = new LoginXml(loginXmlPath);
                username = loginXml.Username;
                password = loginXml.Password;
                token = loginXml.Token;
            }
        }
    }
}
