/*
 * Keeps an ECM document's server status in one project attribute, as a small XML record holding
 * server URL, item ID, file path, directory, checkout user and logged-in user.
 * CreateStatusAttribute builds the record from the project file name and a server status query,
 * through MakeAttribute. SetStatusAttribute and UpdateStatusAttribute rewrite it, either from a
 * supplied status or from the stored values plus new checkout data, and then save the project.
 * ParseStatusAttributeInfo reads the record back, and CheckRealFileStatus compares it with the
 * server before an action, updating or clearing it. All state lives in the project held by the
 * shared Context.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using JalreTix.interfaces;

namespace SolreTo.classes.ecm
{
    public class ECMStatusAttribute
    {
        private readonly Context _context;

        /// <summary>
        /// Template for the status record: MakeAttribute and SetStatusAttribute load it and fill
        /// each element by name, so these element names must match the ones
        /// ParseStatusAttributeInfo and UpdateStatusAttribute read back.
        /// </summary>
        public string XmlStatusAttributeFormat { get { return "<xml><ServerUrl></ServerUrl><ID></ID><FilePath></FilePath><Directory></Directory><CheckoutUser></CheckoutUser><LoggedInUserName></LoggedInUserName></xml>"; } }

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Uses the injected logger when one is set, otherwise the shared default logger.
        /// </summary>
        private ILogger Logger { get { return this.DependencyLogger == null ? JalreTix.ElterixLogger.Instance.DefaultLogger : this.DependencyLogger; } }

        public ECMStatusAttribute(Context context)
        {
            _context = context;
        }

        internal void ValidateHttpPerfix(ref string filePath)
        {
            if (!filePath.StartsWith("http:"))
                filePath = "http:" + filePath;
        }

        internal void MakeDirectorySafe(ref string relativeDirectoryPath, IECM ecmConnector, IECMHelper ecmHelper)
        {
            string[] directoryNames = relativeDirectoryPath.Split('/');
            relativeDirectoryPath = ecmHelper.TargetUrl;
            if (!relativeDirectoryPath.EndsWith("/"))
                relativeDirectoryPath += "/";
            // Ensures only the first segment matching the upload library name (case-insensitive)
            // has its dots stripped; later matches are kept as SafeFileName returned them.
            bool isFirst = false;
            foreach (string dirName in directoryNames)
            {
                // Empty segments from leading, trailing or doubled slashes are skipped, so no "//"
                // is produced.
                if (!string.IsNullOrEmpty(dirName))
                {
                    string tmp = ecmConnector.SafeFileName(dirName);
                    if (tmp.ToLower() == ecmHelper.UploadDocumentLibraryName.ToLower() && !isFirst)
                    {
                        isFirst = true;
                        tmp = tmp.Replace(".", "");
                    }
                    if (!tmp.EndsWith("/"))
                        tmp += "/";
                    relativeDirectoryPath += tmp;
                }
            }
        }

        /// <summary>
        /// When the server status is known, its ID overrides the passed id, and the checkout user
        /// and logged-in user come from it; otherwise CheckoutUser is blanked and LoggedInUserName
        /// stays empty from the template.
        /// </summary>
        internal XmlDocument MakeAttribute(IECMHelper ecmHelper, string filePath, string directoryPath, string id, ECMFileInfo realFileStatus)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.XmlStatusAttributeFormat);
            doc.DocumentElement.SelectSingleNode("ServerUrl").InnerText = ecmHelper.TargetUrl;
            doc.DocumentElement.SelectSingleNode("FilePath").InnerText = filePath;
            doc.DocumentElement.SelectSingleNode("Directory").InnerText = directoryPath;
            if (realFileStatus != null && !string.IsNullOrEmpty(realFileStatus.CheckoutUser))
            {
                doc.DocumentElement.SelectSingleNode("CheckoutUser").InnerText = realFileStatus.CheckoutUser;
                doc.DocumentElement.SelectSingleNode("LoggedInUserName").InnerText = realFileStatus.LoggedOnUser;
            }
            else
                doc.DocumentElement.SelectSingleNode("CheckoutUser").InnerText = "";

            if (realFileStatus == null)
                doc.DocumentElement.SelectSingleNode("ID").InnerText = id.ToString();
            else
                doc.DocumentElement.SelectSingleNode("ID").InnerText = realFileStatus.Id.ToString();
            return doc;
        }

        internal virtual void CreateStatusAttribute(long itemId, string destinationPath, IECM ecmConnector, IECMHelper ecmHelper)
        {
            string fileUrl = destinationPath;
            fileUrl = fileUrl.Replace("\\", "/");
            FileInfo fileInfo = _context.Project.ProjectFile;
            // A destination already ending in a project file extension is taken as the full file
            // URL; otherwise it is a folder and the project file name is appended, for example
            // "Lib\Sub" with project "plan.npz" gives "Lib/Sub/plan.npz".
            if (!destinationPath.ToLower().EndsWith(".npz") && !destinationPath.ToLower().EndsWith(".npr"))
            {
                if (!fileUrl.EndsWith("/"))
                    fileUrl += "/";
                fileUrl += fileInfo.Name;
            }
            // Directory keeps the destination exactly as passed, backslashes included, unlike
            // fileUrl.
            string directoryPath = destinationPath;
            long id = itemId; // fileId
            ECMFileInfo realFileStatus = new ECMFileInfo();
            string errMsg = "";
            ReturnCode rc = ReturnCode.Success;
            // The id is passed by ref, so the server query can replace the caller's id; a failed
            // query leaves realFileStatus null, so MakeAttribute falls back to that id.
            if (!ecmConnector.GetRealFileStatus(fileUrl, ref id, ref realFileStatus, ref errMsg, ref rc)) // make sure file is exist
                realFileStatus = null;
            XmlDocument doc = MakeAttribute(ecmHelper, fileUrl, directoryPath, id.ToString(), realFileStatus);
            // The project is saved right after setting the attribute, so the record is persisted
            // on disk and not just held in memory.
            _context.Project.SetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr, doc.DocumentElement.OuterXml);
            _context.Project.SaveProject();
        }

        internal void InitStatusAttribute(IECMHelper ecmHelper)
        {
            // Clearing to an empty string is what makes VerifyStatusAttributeExist rebuild the
            // record later; without a loaded project nothing is done.
            if (_context.Project != null)
            {
                _context.Project.SetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr, "");
            }
        }

        internal virtual void ParseStatusAttributeInfo(IECMHelper ecmHelper, ref ECMFileInfo fileInfo)
        {
            // A fresh ECMFileInfo is created even when the attribute is not required, so callers
            // can always dereference the result.
            if (fileInfo == null)
                fileInfo = new ECMFileInfo();

            if (!ecmHelper.RequiredStatusAttribute)
                return;

            // Reads with an empty group name, unlike the writers, which pass
            // ECMGroupAttributesName.
            string xml = _context.Project.GetAttributeValue("", ecmHelper.ECMProjectStatusAttr);
            Logger.WriteInfo("ParseStatusAttributeInfo. Attribute Xml:" + xml);
            if (xml == null)
            {
                Logger.WriteError("ECM Attribute is null");
                throw new Exception("ECM Attribute is null");
            }
            // A missing element makes SelectSingleNode return null, and an empty or non-numeric ID
            // fails long.Parse; every such failure is logged and rethrown with the same message as
            // the null case.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                fileInfo.ServerURL = doc.DocumentElement.SelectSingleNode("ServerUrl").InnerText;
                fileInfo.FilePath = doc.DocumentElement.SelectSingleNode("FilePath").InnerText;
                // A non-empty stored path is the only thing that marks the file as existing;
                // IsExist is never set back to false here.
                if (!String.IsNullOrEmpty(fileInfo.FilePath))
                {
                    fileInfo.IsExist = true;
                }
                fileInfo.CheckoutUser = doc.DocumentElement.SelectSingleNode("CheckoutUser").InnerText;
                fileInfo.Directory = doc.DocumentElement.SelectSingleNode("Directory").InnerText;
                fileInfo.Id = long.Parse(doc.DocumentElement.SelectSingleNode("ID").InnerText);

                if (!String.IsNullOrEmpty(fileInfo.CheckoutUser))
                {
                    fileInfo.IsCheckOut = true;
                }
                else
                {
                    fileInfo.IsCheckOut = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                throw new Exception("ECM Attribute is null");
            }
        }

        internal virtual void SetStatusAttribute(IECM ecmConnector, ECMFileInfo fileInfo, IECMHelper ecmHelper)
        {
            // Unlike UpdateStatusAttribute, this writes without checking RequiredStatusAttribute,
            // and InnerText escapes the values itself.
            if (fileInfo == null)
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.XmlStatusAttributeFormat);
            doc.DocumentElement.SelectSingleNode("ServerUrl").InnerText = fileInfo.ServerURL;
            doc.DocumentElement.SelectSingleNode("FilePath").InnerText = fileInfo.FilePath;
            doc.DocumentElement.SelectSingleNode("CheckoutUser").InnerText = fileInfo.CheckoutUser;
            if (!string.IsNullOrEmpty(fileInfo.Directory))
            {
                doc.DocumentElement.SelectSingleNode("Directory").InnerText = fileInfo.Directory;
            }
            else  // To be sure there won't be any null value
            {
                // With no stored directory, the library name is derived from the file path and the
                // system XML file.
                doc.DocumentElement.SelectSingleNode("Directory").InnerText = ecmConnector.ExtractLibraryNameFromUrl(_context.SystemXmlPath, fileInfo.FilePath);
            }
            doc.DocumentElement.SelectSingleNode("LoggedInUserName").InnerText = fileInfo.LoggedOnUser;
            doc.DocumentElement.SelectSingleNode("ID").InnerText = fileInfo.Id.ToString();
            bool success=_context.Project.SetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr, doc.DocumentElement.OuterXml);
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("SetAttributeValue - Group: " + ecmHelper.ECMGroupAttributesName + "\nAttribute Name: " + ecmHelper.ECMProjectStatusAttr + "\nValue: " + doc.DocumentElement.OuterXml+ "\nResult: " + success.ToString());
            _context.Project.SaveProject();
        }

        internal virtual void UpdateStatusAttribute(IECMHelper ecmHelper, bool checkout, string checkoutUser, long fileId, string loggedOnUser)
        {
            // Rewrites only the checkout-related fields and the ID; ServerUrl, FilePath and
            // Directory are carried over from the stored record, which must already hold valid XML
            // or LoadXml throws.
            if (!ecmHelper.RequiredStatusAttribute)
                return;
            string attrVal = _context.Project.GetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(attrVal);
            // read current status
            string serverUrl = doc.DocumentElement.SelectSingleNode("ServerUrl").InnerText;
            string filePath = doc.DocumentElement.SelectSingleNode("FilePath").InnerText;
            string directory = doc.DocumentElement.SelectSingleNode("Directory").InnerText;
            string id = fileId.ToString();
            // Built by concatenation, so each value is escaped before it is inserted.
            string xml = "<xml>" +
                       "<ServerUrl>" + SecurityElement.Escape(serverUrl) + "</ServerUrl>" +
                       "<FilePath>" + SecurityElement.Escape(filePath) + "</FilePath>" +
                       "<ID>" + id + "</ID>" +
                       "<Directory>" + SecurityElement.Escape(directory) + "</Directory>" +
                       "<CheckoutUser>" + SecurityElement.Escape(checkoutUser) + "</CheckoutUser>" +
                       "<LoggedInUserName>" + SecurityElement.Escape(loggedOnUser) + "</LoggedInUserName>" +
                       "</xml>";
            _context.Project.SetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr, xml);
            _context.Project.SaveProject();
        }

        /// <summary>
        /// Clears the record first and then builds it anew from the server; it reports true
        /// whenever no exception occurs.
        /// </summary>
        internal bool InitAndCreateStatusAttribute(IECMHelper ecmHelper, IECM ecmConnector, string fileUrl, long fileId, string sysType)
        {
            this.InitStatusAttribute(ecmHelper);
            this.CreateStatusAttribute(fileId, fileUrl, ecmConnector, ecmHelper);
            return true;
        }

        internal bool VerifyStatusAttributeExist(IECMHelper ecmHelper, IECM ecmConnector, string fileUrl, string sysType)
        {
            string attrVal = _context.Project.GetAttributeValue(ecmHelper.ECMGroupAttributesName, ecmHelper.ECMProjectStatusAttr);
            if (string.IsNullOrEmpty(attrVal))
            {
                string destinationPath = "";
                if (fileUrl.LastIndexOf("\\") > 0)
                {
                    destinationPath = fileUrl.Substring(0, fileUrl.LastIndexOf("\\"));
                }
                else
                {
                    destinationPath = fileUrl.Substring(0, fileUrl.LastIndexOf("/"));
                }
                this.CreateStatusAttribute(-1, destinationPath, ecmConnector, ecmHelper);
            }
            return true;
        }

        internal virtual bool CheckRealFileStatus(IECMHelper ecmHelper, IECM ecm, EcmActions action, ref string errMsg, ref ReturnCode rc)
        {
            bool ret = true;
            rc = ReturnCode.Success;
            errMsg = "";
            ECMFileInfo fileInfo = new ECMFileInfo();
            this.ParseStatusAttributeInfo(ecmHelper, ref fileInfo);
            ECMFileInfo realFileStatus = new ECMFileInfo();
            string systemType = ecmHelper.SystemName;
            // The stored ID goes by ref and may be updated; when the server query itself fails, no
            // check is made and the method returns true with rc and errMsg as that call left them.
            if (ecm.GetRealFileStatus(fileInfo.FilePath, ref fileInfo.Id, ref realFileStatus, ref errMsg, ref rc)) // check according to id instead of filepath
            {
                    // The record is refreshed with the server's checkout state before the
                    // comparison, so even when the check fails the later InitStatusAttribute
                    // clears it.
                    this.UpdateStatusAttribute(ecmHelper, realFileStatus.IsCheckOut, realFileStatus.CheckoutUser, fileInfo.Id, realFileStatus.LoggedOnUser);
                // The file counts as unpublished when the server says it is missing or its path
                // differs from the stored one, ignoring case.
                if (!realFileStatus.IsExist || realFileStatus.FilePath.ToLower() != fileInfo.FilePath.ToLower())
                {
                    if (action == EcmActions.CheckIn)
                    {
                        errMsg = "In order to check-in the project must first be published in SharePoint and checked out.";
                        rc = ReturnCode.WarningProjectNotPublished;
                        this._context.Project.Readonly = false;
                    }
                    else if (action == EcmActions.CheckOut)
                    {
                        errMsg = "In order to check-out the project must first be published in SharePoint.";
                        rc = ReturnCode.WarningProjectNotPublished;
                        this._context.Project.Readonly = false;
                    }
                    else if (action == EcmActions.DisacrdCheckOut)
                    {
                        errMsg = "In order to discard a check-out the project must first be published in SharePoint and checked out.";
                        rc = ReturnCode.WarningProjectNotPublished;
                        this._context.Project.Readonly = false;
                    }
                    else if (action == EcmActions.GetVersions)
                    {
                        errMsg = "In order to see version history the project must first be published in SharePoint.";
                        rc = ReturnCode.WarningProjectNotPublished;
                        this._context.Project.Readonly = false;
                    }
                    this.InitStatusAttribute(ecmHelper);
                    return false;
                }
                else //File exists
                {
                    if (action == EcmActions.CheckIn)
                    {
                        // Check-in also proceeds without a checkout when the project is in
                        // edit-locally mode.
                        if (!realFileStatus.IsCheckOut && !IsEditLocallyMode())
                        {
                            errMsg = "In order to check-in the project must first be published in SharePoint and checked out.";
                            rc = ReturnCode.WarningProjectNotPublished;
                            this._context.Project.Readonly = false;
                            return false;
                        }
                        else
                        {
                            ECMFileInfo remoteFileStatus = new ECMFileInfo();
                        }
                    }
                    else if (action == EcmActions.DisacrdCheckOut)
                    {
                        if (!realFileStatus.IsCheckOut)
                        {
                            errMsg = "In order to discard a check-out the project must first be published in SharePoint and checked out.";
                            rc = ReturnCode.WarningProjectNotPublished;
                            this._context.Project.Readonly = false;
                            return false;
                        }
                    }
                }
            }
            return ret;
        }

        private bool IsEditLocallyMode()
        {
            // The flag is read from a fixed group and attribute name, and only the text "true", in
            // any case, enables it.
            string editLocallyFlagValue = this._context.Project.GetAttributeValue(".SharePointECM", ".SharePointEditLocally");
            if (String.IsNullOrEmpty(editLocallyFlagValue))
                return false;

            if (editLocallyFlagValue.ToLower() == "true")
                return true;
            else
                return false;
        }
    }
}
