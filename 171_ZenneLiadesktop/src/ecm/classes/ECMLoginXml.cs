/*
 * Saves and reads remembered login values through an ILoginXml. It uses the injected
 * LoginXmlDependency when that is set, and otherwise a LoginXml opened on the given path.
 * Credentials count as explicit only when username, password and domain are all non-empty;
 * otherwise UseDefaultCredentials is treated as true.
 */
using System.IO;
using RenveRix.common;
using ZenneLia.desktop.ecm.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    class ECMLoginXml : IECMLoginXml
    {
        public ILoginXml LoginXmlDependency { get; set; }

        public void PersistLoginData(bool toPersist, string loginXmlPath, string username, string password, string domain)
        {
            ILoginXml loginXml;
            if (LoginXmlDependency != null)
                
                loginXml = LoginXmlDependency;
            else
                loginXml = new LoginXml(loginXmlPath);

            if(toPersist)
            { 
                loginXml.Username = username;
                loginXml.Password = password;
                loginXml.Domain = domain;
                // For example, username "u", password "p" and an empty domain still store
                // UseDefaultCredentials = true.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domain))
                    loginXml.UseDefaultCredentials = false;
                else
                    loginXml.UseDefaultCredentials = true;
            }
            else
            {
                // When not persisting, all three values are blanked and defaults are switched on;
                // this is how a failed login clears what was remembered.
                loginXml.Username = "";
                loginXml.Password = "";
                loginXml.Domain = "";
                loginXml.UseDefaultCredentials = true;
            }
        }

        public virtual bool IsLoginXmlFileExist(string loginXmlPath)
        {
            return File.Exists(loginXmlPath);
        }

        /// <summary>
        /// If the file is missing, nothing changes. If any stored value is empty, only
        /// isDefaultCredentials is set, so the caller's username, password and domain keep their
        /// incoming values. The file check runs even when a dependency is injected.
        /// </summary>
        public void GetLoginPersistData(string loginXmlPath, ref bool isDefaultCredentials, ref string username, ref string password, ref string domain)
        {
            if (IsLoginXmlFileExist(loginXmlPath))
            {
                ILoginXml loginXml;
                if (LoginXmlDependency != null)
                    loginXml = LoginXmlDependency;
                else 
                    loginXml = new LoginXml(loginXmlPath);

                if (!string.IsNullOrEmpty(loginXml.Username) && !string.IsNullOrEmpty(loginXml.Password) && !string.IsNullOrEmpty(loginXml.Domain))
                {
                    isDefaultCredentials = false;
                    username = loginXml.Username;
                    password = loginXml.Password;
                    domain = loginXml.Domain;
                }
                else
                    isDefaultCredentials = true;
            }            
        }
    }
}
