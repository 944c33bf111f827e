/*
 * Serves connector projects on the desktop side. It creates context and project objects, checks
 * connector XML files for manual edits against a stored value, upgrades older Salesforce connector
 * XML in place, and wraps small file, persistence and error-mapping tasks.
 * WarnIfXmlChangedManually and UpgradeSalesforceXml both end by calling UpdateProtectedContent on
 * the file they touched. The only instance state is the _alreadyWarn flag, so one instance shows
 * the manual-edit warning at most once. Most methods catch exceptions, log them and return false
 * instead of rethrowing.
 */
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.utils;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZenneLia.desktop
{
    public class DxConnectorAppHelper : IDxConnectorAppHelper
    {
        /// <summary>
        /// Once set, this stays true for the life of the instance. Every later mismatch, for any
        /// file, then returns false without showing a box or calling UpdateProtectedContent.
        /// </summary>
        private bool _alreadyWarn = false;
        #region Component
        [ExcludeFromCodeCoverage]
        internal JalreTix.interfaces.ILogger DependencyLogger { get; set; }
        /// <summary>
        /// Falls back to the shared default logger when no DependencyLogger has been assigned. Only
        /// PersistECMProject reads it; the other methods write to the default logger directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JalreTix.interfaces.ILogger Logger
        {
            get
            {
                return DependencyLogger == null ? JalreTix.ElterixLogger.Instance.DefaultLogger : DependencyLogger;
            }
        }
        #endregion

        #region Constructor

        #endregion

        #region IDxConnectorAppHelper 
        [ExcludeFromCodeCoverage]
        public RenveRix.common.Context CreateDxContext()
        {
            return new DxContext();
        }

        [ExcludeFromCodeCoverage]
        public RenveRix.common.Project CreateDxProject(int projectId, RenveRix.common.Context context)
        {
            return new DxProject(projectId, context);
        }

        /// <summary>
        /// Returns true only when the warning box was shown. It returns false when the root element
        /// has no protectedContent child. It also returns false, after logging, on any exception,
        /// such as an unreadable file or a protectedContent node without a value attribute.
        /// </summary>
        public bool WarnIfXmlChangedManually(string xmlPath)
        {
            try
            {
                string fileHash = RenveRix.common.Helper.Instance.ComputeContentHash(xmlPath);
                string protectedContent = "";
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(xmlPath);
                var node = xDoc.DocumentElement.SelectSingleNode("protectedContent");
                if (node == null)
                    return false;
                protectedContent = node.Attributes["value"].Value;

                // If the warning was already shown, a mismatch falls through to false and
                // UpdateProtectedContent is not called.
                if (protectedContent != fileHash)
                {
                    //warning only one time
                    if (!_alreadyWarn)
                    {
                        FileInfo fi = new FileInfo(xmlPath);
                        MessageBox.Show("It appears your " + fi.Name + " was changed manually.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _alreadyWarn = true;

                        // MessageBox.Show blocks until the user presses OK, so this call runs only
                        // after the box is dismissed.
                        RenveRix.common.Helper.Instance.UpdateProtectedContent(xmlPath);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive name "salesforce.com", which is also the default, is
        /// upgraded. Any other connector name returns false without touching the file.
        /// </summary>
        public bool UpgradeXml(int projectId, string connectorXmlPath, string connectorName = "salesforce.com")
        {
            if (connectorName == "salesforce.com")
                return UpgradeSalesforceXml(projectId, connectorXmlPath);
            else
                return false;
        }

        /// <summary>
        /// Applies each rewrite step to the loaded document and records in isUpdated whether any
        /// step changed it; the file is saved only in that case. Returns true when the run
        /// completes, whether or not anything changed. Returns false when the file is missing or
        /// any step throws, and then nothing is saved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal bool UpgradeSalesforceXml(int projectId, string crmXmlPath)
        {
            try
            {
                if (!File.Exists(crmXmlPath))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("cannot find salesforce.xml file");
                    return false;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(crmXmlPath);
                bool isUpdated = false;

                // SFRepository used to be the assembly for Salesforce, it has been renamed to SalesforceConnector
                XmlNode dllPathNode = xDoc.DocumentElement.SelectSingleNode("Repository//AssemblyPath");
                if (dllPathNode != null)
                {
                    // The match is exact, so only this one spelling of the old assembly name is
                    // replaced.
                    if (dllPathNode.InnerText == "SFRepository.dll")
                    {
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Upgrade xml: " + crmXmlPath);
                        dllPathNode.InnerText = "SalesforceConnector.dll";
                        isUpdated = true;
                    }
                }

                // unify SaleForce and SalesForce names
                XmlNode repNode = xDoc.DocumentElement.SelectSingleNode("Repository");
                if (repNode != null)
                {
                    XmlAttribute att = repNode.Attributes["name"];
                    // att is read without a null check, so a Repository element with no name
                    // attribute throws and the whole upgrade returns false. The comparison ignores
                    // case, so "SalesForce" and "salesforce" both become "salesforce.com".
                    if (att.Value.ToLower() == "salesforce")
                    {
                        att.Value = "salesforce.com";
                        isUpdated = true;
                    }
                }
                // XPath attribute tests are case-sensitive, so only these two exact spellings
                // match, at any depth. Both are rewritten to "Salesforce.com".
                XmlNodeList nodesFilterBySfName = xDoc.DocumentElement.SelectNodes("//*[@Storage='Salesforce'] | //*[@Storage='salesforce.com']");
                if (nodesFilterBySfName != null && nodesFilterBySfName.Count > 0)
                {
                    foreach (XmlNode node in nodesFilterBySfName)
                        node.Attributes["Storage"].Value = "Salesforce.com";
                    isUpdated = true;
                }
                // The predicate tests a Storage child element, not an attribute. Setting InnerXml
                // drops any other children of the matched Attach element.
                XmlNode sfAttachNode = xDoc.DocumentElement.SelectSingleNode("Salesforce/Attach[Storage='Salesforce'] | Salesforce/Attach[Storage='salesforce.com']");
                if (sfAttachNode != null)
                {
                    sfAttachNode.InnerXml = "<Storage>Salesforce.com</Storage><FieldName>Attachment</FieldName>";
                    isUpdated = true;
                }
                XmlNodeList baseObjectTypeRepositoryToDx = xDoc.DocumentElement.SelectNodes("BaseObjectType/RepositoryToDx/RequestString");
                foreach (XmlNode node in baseObjectTypeRepositoryToDx)
                {
                    // The check needs " Salesforce " with a space on each side, but Replace then
                    // changes every case-sensitive occurrence in the value. For example, "Is
                    // Salesforce (Salesforce) up?" becomes "Is salesforce.com (salesforce.com)
                    // up?". A RequestString without this attribute throws.
                    if (node.Attributes["validationQuestion"].Value.Contains(" Salesforce "))
                    {
                        isUpdated = true;
                        string s = node.Attributes["validationQuestion"].Value;
                        s = s.Replace("Salesforce", "salesforce.com");
                        node.Attributes["validationQuestion"].Value = s;
                    }
                }
                // Only a direct child of the root element counts. A GroupAttributeName nested
                // deeper does not stop a new one being appended.
                if (xDoc.DocumentElement.SelectSingleNode("GroupAttributeName") == null)
                {
                    isUpdated = true;
                    XmlElement elem = xDoc.CreateElement("GroupAttributeName");
                    elem.InnerText = "SFDC";
                    xDoc.DocumentElement.AppendChild(elem);
                }

                // call DXHelper.UpgradeXml to upgrade DxFile mode="Mandatory/ReadOnly"
                if (utils.DxHelper.Instance.UpgradeXml(utils.DxHelper.UpgradeXmlActions.UpgradeDXFileMode,ref xDoc))
                    isUpdated = true;

                // DxHelper.UpgradeXml reports a change for any document that has a DxFile element,
                // so such files are saved on every run.
                if (isUpdated)
                {
                    xDoc.Save(crmXmlPath);
                    RenveRix.common.Helper.Instance.UpdateProtectedContent(crmXmlPath);
                }
                // rename salesforceLogin.xml to salesforce.comLogin.xml
                // 1. salesforceLogin.xml don't exist and salesforce.comLogin.xml exist - no change
                // 2. salesforceLogin.xml exist and salesforce.comLogin.xml exist - delete salesforceLogin.xml
                // 3. salesforceLogin.xml exist and salesforce.comLogin.xml don't exist - move salesforceLogin.xml to salesforce.comLogin.xml
                if (File.Exists(utils.DxHelper.Instance.BinPath + @"\salesforce.comLogin.xml"))
                {
                    if (File.Exists(utils.DxHelper.Instance.BinPath + @"\SalesforceLogin.xml"))
                        RenveRix.common.Helper.Instance.DeleteFile(utils.DxHelper.Instance.BinPath + @"\SalesforceLogin.xml", true);
                }
                else
                {
                    if (File.Exists(utils.DxHelper.Instance.BinPath + @"\SalesforceLogin.xml"))
                    {
                        try
                        {
                            // A failed move is only logged here and does not change the method's
                            // true result.
                            File.Move(utils.DxHelper.Instance.BinPath + @"\SalesforceLogin.xml", utils.DxHelper.Instance.BinPath + @"\salesforce.comLogin.xml");
                        }
                        catch (Exception ex)
                        {
                            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        [ExcludeFromCodeCoverage]
        public string BinDirectoryPath
        {
            // Returns the process's current working directory, which can differ from the
            // executable's folder.
            get { return Directory.GetCurrentDirectory(); }
        }

        [ExcludeFromCodeCoverage]
        public bool IsFileExist(string filename)
        {
            return File.Exists(filename);
        }

        [ExcludeFromCodeCoverage]
        public void CopyFile(string source, string destination)
        {
            // File.Copy without the overwrite flag throws when destination already exists, and
            // that exception reaches the caller.
            System.IO.File.Copy(source, destination);
        }

        [ExcludeFromCodeCoverage]
        public void PersistProject(RenveRix.common.Consts.ConnectorType connectorType, Object services)
        {
            // Other connector types do nothing. services is cast with as, so an object that lacks
            // the interface arrives as null. The call on it then throws, and PersistECMProject
            // catches and logs the exception.
            if (connectorType == RenveRix.common.Consts.ConnectorType.ECM)
                PersistECMProject(services as ecm.IDXSharePointConnectorAPI);
        }

        private void PersistECMProject(ecm.IDXSharePointConnectorAPI dxSharePointConnectorAPI)
        {
            try
            {
                // A project whose API reports it is not published is skipped without logging.
                if (!dxSharePointConnectorAPI.IsPublish())
                    return;

                dxSharePointConnectorAPI.PersistProject();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

        }

        [ExcludeFromCodeCoverage]
        public int GetActiveProjectId()
        {
            return DxAPI.Application.ActiveApplication.ActiveProject.GetProjectID();
        }

        public void ErrorHandler(Exception ex, ref string errMsg,ref RenveRix.common.Consts.ReturnCode rc)
        {
            // Recognises the access-denied wording in the exception or its direct inner exception.
            // Anything else leaves errMsg and rc exactly as the caller passed them.
            if ((ex.Message.Contains("Access to the path") && ex.Message.Contains("is denied")) ||
                     (ex.InnerException != null &&
                      ex.InnerException.Message.Contains("Access to the path") &&
                      ex.InnerException.Message.Contains("is denied")))
            { 
                string msg = @"Warning: The '{0}' project is on a media type ""read-only"". Please copy and save the project to a different location where read/write  is possible.";
                string path;
                // The outer message is used whenever it contains the phrase, even if the match
                // came only through the inner exception.
                if (ex.Message.Contains("Access to the path"))
                    path = ex.Message;
                else
                    path = ex.InnerException.Message;

                // Example: "Access to the path 'C:\p\x.xml' is denied." becomes "'C:\p\x.xml'"
                // after both replacements and Trim, quotes included.
                path = path.Replace("Access to the path", "");
                path = path.Replace("is denied.", "");
                path = path.Trim();
                errMsg = String.Format(msg, path);
                rc = RenveRix.common.Consts.ReturnCode.ErrorProjectExistOnReadonlyMediaType;
            }
        }

        #endregion
    }
}
