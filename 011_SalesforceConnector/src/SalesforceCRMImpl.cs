/*
 * Connects the program's generic ICRM contract to Salesforce by passing most work to an
 * ISalesforceCore held in _sfCore. The core is built lazily from the Salesforce XML path on first
 * use of the SalesforceCore property, unless a caller injects one through
 * SalesforceCoreDependency. Login methods check the Context and credentials before calling the
 * core, and VerifyLogin reuses an existing session unless a different target URL is requested.
 * Upload paths read mapping settings from SalesforceXml or CRMXml, then hand rows to the core's
 * managers or an SFAttachmentData to an IAttach. Several members read _sfCore directly rather than
 * through the lazy property, so the core must already exist, from a login, an injection or any
 * earlier SalesforceCore access, before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RenveRix.common;
using System.IO;
using System.Xml;
using SalesforceConnector.attach;
using SalesforceConnector.interfaces;
using RenveRix.common.xml;
using RenveRix.common.interfaces;

namespace SalesforceConnector
{
    /// <summary>
    /// ICRM implementation whose state is the configuration path, an optional injected group
    /// attribute name and the shared core instance.
    /// </summary>
    public class SalesforceCRMImpl : ICRM
    {
        /// <summary>
        /// Appends a backslash and the fixed file name, so binPath should have no trailing
        /// separator; for example "C:\bin" gives "C:\bin\salesforce.comlogin.xml".
        /// </summary>
        public static string GetSFLoginXmlPath(string binPath)
        {
            return binPath + "\\salesforce.comlogin.xml";
        }

        /// <summary>
        /// Shared by SalesforceCoreDependency, the lazy SalesforceCore property and the members
        /// that read it directly; it stays null until one of the first two sets it.
        /// </summary>
        private SalesforceConnector.interfaces.ISalesforceCore _sfCore = null;



        /// <summary>
        /// Passed to DeleteLineItemsFromObject in UploadLineItems as the name of the record id
        /// field.
        /// </summary>
        public const string RecordIdName = "id";
        /// <summary>
        /// Setting this replaces any core created lazily, and all later calls, direct or through
        /// SalesforceCore, use the injected instance.
        /// </summary>
        public ISalesforceCore SalesforceCoreDependency { get { return _sfCore; } set { _sfCore = value; } }

        #region Constructor
        /// <summary>
        /// Used to build the lazy core and to read SalesforceXml and CRMXml settings in most
        /// members. UploadFile and the static GetMandatoryFields overload use paths from the
        /// Context instead.
        /// </summary>
        private string _salesforceXmlPath = "";
        /// <summary>
        /// When empty, DefaultGroupAttributeName reads the value from the XML on each get instead
        /// of using this field.
        /// </summary>
        private string _dependencyDefaultGroupAttributeName = "";

        public SalesforceCRMImpl(string salesforceXmlPath)
        {
            _salesforceXmlPath = salesforceXmlPath;
        }

        #endregion

        #region ICRM Members
        /// <summary>
        /// Creates the core on first access from _salesforceXmlPath and keeps it, so every later
        /// access returns the same instance until SalesforceCoreDependency replaces it.
        /// </summary>
        private ISalesforceCore SalesforceCore
        {
            get
            {
                if (_sfCore == null)
                {
                    _sfCore = new SalesforceCore(_salesforceXmlPath);
                }
                return _sfCore;
            }
        }

        /// <summary>
        /// Reads and writes the core's TargetUrl; reading it alone is enough to create the core
        /// through the lazy property.
        /// </summary>
        public string CRMSystemURL
        {
            get
            {

                return this.SalesforceCore.TargetUrl;
            }
            set
            {
                this.SalesforceCore.TargetUrl = value;
            }
        }

        /// <summary>
        /// Returns false with ErrorInvalidLogin when the credentials, username or password are
        /// missing. The token is passed through as is and may be empty.
        /// </summary>
        public bool Login(Context ctx, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            // A null Context fails before anything touches the core, so no core is created on this
            // path.
            if (ctx == null)
            {
                errorMessage = "Context is null";
                rc = Consts.ReturnCode.ErrorNullContext;
                return false;
            }

            // A missing Credentials object is treated the same as an empty username or password,
            // and the core is not contacted.
            if (ctx.Credentials == null || string.IsNullOrEmpty(ctx.Credentials.Username) || string.IsNullOrEmpty(ctx.Credentials.Password))
            {
                errorMessage = Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE");
                rc = Consts.ReturnCode.ErrorInvalidLogin;
                return false;
            }

            else
            {
                // The core's own Login result, message and return code are passed back unchanged.
                return this.SalesforceCore.Login(ctx.Credentials.Username, ctx.Credentials.Password, ctx.Credentials.Token, ref errorMessage, ref rc);
            }
        }


        /// <summary>
        /// The Context is only checked for null here; the credentials come from the explicit
        /// arguments, not from ctx.Credentials.
        /// </summary>
        public bool Login(Context ctx, string username, string password, string token, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            if (ctx == null)
            {
                errorMessage = "Context is null";
                rc = Consts.ReturnCode.ErrorNullContext;
                return false;
            }


            // Only username and password must be non-empty; token goes to the core even when null
            // or empty.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                errorMessage = Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE");
                rc = Consts.ReturnCode.ErrorInvalidLogin;
                return false;
            }

            else
            {
                return this.SalesforceCore.Login(username, password, token, ref errorMessage, ref rc);
            }

        }

        /// <summary>
        /// Goes through the lazy property, so calling Logout before any login builds a core first
        /// and then logs it out.
        /// </summary>
        public void Logout()
        {
            this.SalesforceCore.Logout();
        }

        /// <summary>
        /// Passes no optional parameters, so the target URL never counts as changed and a live
        /// session is reused as is.
        /// </summary>
        public bool IsLogin(Context ctx, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            return VerifyLogin(ctx, null, ref errorMessage, ref rc);
        }

        /// <summary>
        /// Returns true for a live session on an unchanged URL; otherwise it logs in again with the
        /// credentials stored in the Context. It returns false without touching errorMessage or rc
        /// when those credentials are empty, and it reads ctx.Credentials without a null check, so
        /// ctx and its Credentials must be set.
        /// </summary>
        private bool VerifyLogin(Context ctx, Dictionary<string,string> optionalParams, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            string targetUrl = "";

            // The only optional key read is "targetUrl"; any other keys in the dictionary are
            // ignored.
            if (optionalParams != null && optionalParams.ContainsKey("targetUrl"))
            {
                targetUrl = optionalParams["targetUrl"].ToString();
            }

            bool targetUrlValueChanged = false;
            if (!string.IsNullOrEmpty(targetUrl) && targetUrl != this.SalesforceCore.TargetUrl)
            {
                targetUrlValueChanged = true;
            }

            // When the URL changed, the existing session is not trusted even if it is still live,
            // and control falls through to a fresh login.
            if (!targetUrlValueChanged && this.SalesforceCore.IsLogin(this.SalesforceCore.CurrentUser))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("User " + this.SalesforceCore.CurrentUser + " already logged in");
                return true;
            }


            if (!string.IsNullOrEmpty(ctx.Credentials.Username) && !string.IsNullOrEmpty(ctx.Credentials.Password))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Found login details in Context.\nGoing to login.\nUsername: " + ctx.Credentials.Username);
                // The new URL is stored before Login runs, so the core holds the requested
                // endpoint when it logs in; with no change the current URL is kept.
                if (targetUrlValueChanged)
                {
                    this.CRMSystemURL = targetUrl;
                }
                if (this.SalesforceCore.Login(ctx.Credentials.Username, ctx.Credentials.Password, ctx.Credentials.Token, ref errorMessage, ref rc))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("User " + ctx.Credentials.Username + " logged in successfully");
                    return true;
                }
                else
                {
                    // Message and return code on this path are whatever the core's Login wrote.
                    return false;
                }
            }
            else
            {
                // No stored credentials means no login attempt; errorMessage and rc are left as
                // the caller passed them.
                return false;
            }
        }

        public bool IsObjectTypeExist(string objectTypeName, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            // The core's method takes rc before errorMessage, the opposite of this method's
            // parameter order.
            return this.SalesforceCore.ObjectsManager.IsObjectTypeExist(objectTypeName, ref rc, ref errorMessage);
        }

        public bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName, ref Consts.ReturnCode rc, ref string message)
        {
            // Passes straight through to the core; rc and message are filled by the core.
            return this.SalesforceCore.IsObjectInstanceExist(objectInstanceId, objectTypeName, ref rc, ref message);
        }


        /// <summary>
        /// Selects one record, copies each field value as a string into results, and fills the {0}
        /// and {1} placeholders of confirmationQuestion. results and confirmationQuestion must be
        /// non-null, and results must not already hold the keys the query returns, since Add throws
        /// on a duplicate key.
        /// </summary>
        public bool SelectFromCRM(Context ctx, string fieldList, string objectInstanceId, string objectTypeName, ref Dictionary<int, string> results, ref Consts.ReturnCode rc, ref string message, ref string confirmationQuestion)
        {
            if (ctx == null)
            {
                rc = Consts.ReturnCode.ErrorNullContext;
                message = "Context is null";
                return false;
            }

            if (ctx.Project == null)
            {
                rc = Consts.ReturnCode.ErrorNullProject;
                message = "Project is null";
                return false;
            }


            // Each entry's Key holds a field name and its Value the field value, keyed by the int
            // that becomes the key in results.
            Dictionary<int, System.Collections.DictionaryEntry> resultsIntKeyDictionaryEntryValue = new Dictionary<int, System.Collections.DictionaryEntry>();
            bool isSelected = this.SalesforceCore.QueryManager.SelectObject(fieldList, objectInstanceId, objectTypeName, ref resultsIntKeyDictionaryEntryValue, ref message, ref rc);
            
            if (isSelected)
            {

                // Values are converted with ToString, so a null field value in the core's results
                // would throw here.
                foreach (int key in resultsIntKeyDictionaryEntryValue.Keys)
                {
                    results.Add(key, resultsIntKeyDictionaryEntryValue[key].Value.ToString());
                }
                    

                // {0} is always the project name; {1} depends on the object type below.
                confirmationQuestion = confirmationQuestion.Replace("{0}", ctx.Project.ProjectName);
                //Handle Cases (because of the problem with Name field. for example we will get "3" instead of "00001244").
                if (_sfCore.ObjectsManager.GetObjectDirectFields(objectTypeName).ContainsKey("Name"))
                {
                    // Uses the value stored under key 1 of the query results, whatever field the
                    // query placed at that position.
                    confirmationQuestion = confirmationQuestion.Replace("{1}", resultsIntKeyDictionaryEntryValue[1].Value.ToString());
                }

                else if (objectTypeName == SalesforceConsts.CommonUsedSfObjects.Case.ToString())
                {
                    // Starts empty, so a Case whose results hold no "CaseNumber" entry gets an
                    // empty {1}.
                    string caseNumber = "";
                    foreach (System.Collections.DictionaryEntry entry in resultsIntKeyDictionaryEntryValue.Values)
                    {
                        // Matches the field name exactly and stops at the first hit.
                        if (entry.Key.ToString() == "CaseNumber")
                        {
                            caseNumber = entry.Value.ToString();
                            break;
                        }
                    }
                    confirmationQuestion = confirmationQuestion.Replace("{1}", caseNumber);
                }

                else
                {
                    // Objects with no Name field and that are not Case use the value under key 0.
                    confirmationQuestion = confirmationQuestion.Replace("{1}", resultsIntKeyDictionaryEntryValue[0].Value.ToString());
                }
                return isSelected;
            }
            else
            {
                // On failure results and confirmationQuestion are untouched; message and rc come
                // from the core's SelectObject.
                return isSelected;
            }
        }

        /// <summary>
        /// An injected non-empty value wins. Otherwise each get builds a new CRMXml from the path
        /// and uses its GroupAttributeName, falling back to "SFDC" when that is empty. Setting an
        /// empty string brings back the XML lookup.
        /// </summary>
        public string DefaultGroupAttributeName
        {
            get
            {
                if (string.IsNullOrEmpty(_dependencyDefaultGroupAttributeName))
                {
                    string groupName = (new CRMXml(_salesforceXmlPath)).GroupAttributeName;
                    if (string.IsNullOrEmpty(groupName))
                    {
                        groupName = "SFDC";
                    }

                    return groupName;
                }
                else
                {
                    return _dependencyDefaultGroupAttributeName;
                }
            }
            set
            {
                _dependencyDefaultGroupAttributeName = value;
            }
        }

        /// <summary>
        /// Deletes existing child records first when the custom object is set to clear before
        /// update. It then reads the rows from the XML file at xmlPath and inserts them through the
        /// core's LineItemsManager. Any exception is turned into message and rc by the core's
        /// HandleSalesforceError, and the method returns false.
        /// </summary>
        public bool UploadLineItems(string objectTypeName, string objectInstanceId, string objectInstanceName, string lineItemObjectName, string priceBookName, string xmlPath, ref string message, ref Consts.ReturnCode rc, ref string messageToOutputWindow)
        {

            try
            {

                SalesforceXml xml = new SalesforceXml(_salesforceXmlPath);
                // The type found for the parent and child object pair decides which configuration
                // entry and which insert call are used below.
                SalesforceConsts.CustomObjectType objectType = xml.GetCustomObjectType(objectTypeName, lineItemObjectName);

                // An empty or null price book name becomes "Standard Price Book"; only the
                // LineItem insert uses it.
                if (string.IsNullOrEmpty(priceBookName))
                {
                    priceBookName = "Standard Price Book";
                }

                SalesforceXml.CustomObjectBase customObject = null;

                string referenceObjectApiName = "";


                // Both supported types load the same configuration entry and look up the field
                // that links the child object to the parent.
                if (objectType == SalesforceConsts.CustomObjectType.CustomObject)
                {
                    customObject = xml.GetCustomObject(objectTypeName, lineItemObjectName);
                    referenceObjectApiName = _sfCore.ObjectsManager.GetReferenceObjectApiName(lineItemObjectName, objectTypeName);
                }

                if (objectType == SalesforceConsts.CustomObjectType.LineItem)
                {
                    customObject = xml.GetCustomObject(objectTypeName, lineItemObjectName);
                    referenceObjectApiName = _sfCore.ObjectsManager.GetReferenceObjectApiName(lineItemObjectName, objectTypeName);
                }
                // Checked after the configuration lookups; the error is logged, and message and rc
                // come from the core.
                if (!_sfCore.ObjectsManager.IsObjectTypeExist(objectTypeName, ref rc, ref message))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to update object '" + objectTypeName + "' -> object is not supported in salesforce.com account");
                    return false;
                }

                //Delete first custom object
                if (customObject.ClearBeforeUpdate)
                {
                    // Deletes by the parent id, using the linking field name when one was found
                    // and otherwise the parent type name itself.
                    if (!_sfCore.LineItemsManager.DeleteLineItemsFromObject(objectTypeName, lineItemObjectName, RecordIdName, string.IsNullOrEmpty(referenceObjectApiName) ? objectTypeName : referenceObjectApiName, objectInstanceId, ref message, ref rc))
                    {
                        return false;
                    }
                }


                //Insert custom objects
                XmlDocument doc = Helper.Instance.OpenXmlWithEncodingUTF8(xmlPath);

                // An unreadable file returns false without setting message or rc.
                if (doc == null)
                {
                    return false;
                }

                string srcRowName = customObject.SourceRowName;
                // SourceRowName is used as an XPath run against the document, and each matching
                // node becomes one row to insert.
                XmlNodeList rows = doc.SelectNodes(srcRowName);
                // Starts true, so a custom object type that is neither CustomObject nor LineItem
                // inserts nothing and reports success.
                bool reval = true;
                if (objectType == SalesforceConsts.CustomObjectType.CustomObject)
                {
                    // The CustomObject path passes an empty price book and the configuration cast
                    // to SalesforceXml.CustomObject.
                    reval = _sfCore.LineItemsManager.InsertLineItems(rows, objectInstanceName, lineItemObjectName, objectTypeName, "", customObject as SalesforceXml.CustomObject, objectInstanceId, ref message, ref rc, ref messageToOutputWindow);
                }
                else if (objectType == SalesforceConsts.CustomObjectType.LineItem)
                {
                    // The LineItem path passes the price book name and the base configuration
                    // object.
                    reval = _sfCore.LineItemsManager.InsertLineItems(rows, objectInstanceName, lineItemObjectName, objectTypeName, priceBookName, customObject, objectInstanceId, ref message, ref rc, ref messageToOutputWindow);
                }

                if (reval)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Salesforce custom object updated successfully. SFObjectName: " + objectTypeName + "." + lineItemObjectName);
                }
                else
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to update Salesforce custom object. SFObjectName: " + objectTypeName + "." + lineItemObjectName);
                }



                return reval;
            }

            catch (Exception ex)
            {
                this.SalesforceCore.HandleSalesforceError(ex, ref message, ref rc, "");
                return false;


            }



        }

        /// <summary>
        /// Resets message and rc to empty and Success first, so the caller sees these unless the
        /// core overwrites them.
        /// </summary>
        public bool UpdateBulkFields(string targetObjectName, string objectInstanceId, string objectInstanceName, Dictionary<string, string> fields, ref string message, ref Consts.ReturnCode rc)
        {
            message = "";
            rc = Consts.ReturnCode.Success;
            return _sfCore.UpdateBulkFields(targetObjectName, objectInstanceName, objectInstanceId, fields, ref message, ref rc);

        }


        public void ConvertToFieldType(string targetObjectName, string objectInstanceId, string fieldName, ref string value)
        {
            // The core may rewrite value in place to suit the target field's type.
            _sfCore.ConvertToFieldType(targetObjectName, objectInstanceId, fieldName, ref value);
        }

        public string DefaultStorage
        {
            get
            {
                
                // A fixed storage name returned whatever the configuration holds.
                return "salesforce.com";
            }
            
        }

        public bool AllowUserSelectMetadataSynchDirection
        {
            get
            {
                // Always true; metadata sync direction is left to the user.
                return true;
            }
        }



        /// <summary>
        /// Checks the Context, project and file, then reads the base object's mapping from the
        /// system XML named by the Context, not from _salesforceXmlPath. It builds an
        /// SFAttachmentData and hands it to the IAttach chosen for the storage. The core is passed
        /// as the _sfCore field, so it must already exist.
        /// </summary>
        public bool UploadFile(string filePath, Context ctx, string baseObjectName, string targetObjectName, string storage, bool truncateFileNameIfExceed, string systemApiName, ref Consts.ReturnCode rc, ref string message)
        {
            if (ctx == null)
            {
                rc = Consts.ReturnCode.ErrorNullContext;
                message = "Context is null";
                return false;
            }

            if (ctx.Project == null)
            {
                rc = Consts.ReturnCode.ErrorNullProject;
                message = "Project is null";
                return false;
            }

            if (!File.Exists(filePath))
            {
                rc = Consts.ReturnCode.ErrorFileNotFound;
                message = "File '" + filePath + "' does not exist";
                return false;
            }

            CRMXml xml = new CRMXml(ctx.SystemXmlPath);
            CRMXml.BaseObject baseObject = xml.GetBaseObject(baseObjectName);

            // The record id comes from the project attribute mapped as this base object's
            // ObjectId.
            var objectUID = ctx.Project.GetAttributeValue(baseObject.RepositoryToDX.ObjectId.TargetAttrGroup, baseObject.RepositoryToDX.ObjectId.TargetAttributeName);

            // Set to Success before the attach, so a failure reported through rc can only come
            // from attach.Attach.
            rc = Consts.ReturnCode.Success;

            SalesforceXml salesforceXml = new SalesforceXml(ctx.SystemXmlPath);

            //Calculate parentId
            var parentId = "";
            // Prefers the object-name mapping for the parent id and falls back to the ObjectId
            // mapping, which then gives the same value as objectUID.
            if (baseObject.RepositoryToDX.GetObjectName(baseObjectName) != null)
            {
                var objectMapping = baseObject.RepositoryToDX.GetObjectName(baseObjectName);
                parentId = ctx.Project.GetAttributeValue(objectMapping.TargetAttrGroup, objectMapping.TargetAttributeName);
            }
            else
            {
                var objectMapping = baseObject.RepositoryToDX.ObjectId;
                parentId = ctx.Project.GetAttributeValue(objectMapping.TargetAttrGroup, objectMapping.TargetAttributeName);
            }

            // The storage string picks the IAttach implementation that performs the upload.
            IAttach attach = AttachFactory.CreateAttach(storage);

            string sfFieldName = "";
            // With no target object the bare field name from the storage entry is used; otherwise
            // it is prefixed, for example target "Quote" and field "File" give "Quote.File".
            if (string.IsNullOrEmpty(targetObjectName))
            {
                sfFieldName = salesforceXml.GetAttach(storage).FieldName;
            }
            else
            {
                sfFieldName = targetObjectName + "." + salesforceXml.GetAttach(storage).FieldName;
            }

            bool generateNewFileName = true;
            FileInfo fileInfo = new FileInfo(filePath);
            // A file whose name contains the Consts.Files config-sets HTML name keeps its name;
            // every other file gets a new one.
            if (fileInfo.Name.IndexOf(Consts.Files.CiscoConfigSetsHtml) >= 0)
            {
                generateNewFileName = false;
            }
            // parentId is passed as the instanceName argument and objectUID as baseObjectId.
            SFAttachmentData xmlInput = PrepareAttachData(filePath, sfFieldName, baseObjectName, objectUID, salesforceXml, parentId, storage, generateNewFileName, ctx.Project.ProjectName, truncateFileNameIfExceed);

            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to attach file: " + filePath);
            var isAttached = attach.Attach(ctx.SystemXmlPath, xmlInput, _sfCore, ref rc, ref message);
            if (isAttached)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("File " + filePath + " attached sucessfully");
            }

            else
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + filePath);
            }
            return isAttached;
        }

        /// <summary>
        /// Picks the SFAttachmentData subtype by comparing storage with the Storages enum names,
        /// fills the fields all storages share, then copies the storage-specific settings. For
        /// AmazonS3 and FTP the storage must be a key in sfXml.Attachments, or the indexer lookup
        /// fails; any other storage gets the base type with no extra settings.
        /// </summary>
        internal SFAttachmentData PrepareAttachData(string filePath, string fieldName, string baseObjectName, string baseObjectId, SalesforceXml sfXml,
                                                    string instanceName, string storage, bool generateNewFileName, string projectName, bool truncateFileName)
        {
            SFAttachmentData xmlInput = null;
            if (storage == SalesforceConsts.Storages.AmazonS3.ToString())
            {
                xmlInput = new SFAttachmentAmazonS3();
            }

            else if (storage == SalesforceConsts.Storages.FTP.ToString())
            {
                xmlInput = new SFAttachmentFTP();
            }

            else
            {
                xmlInput = new SFAttachmentData();
            }

            xmlInput.FilePath = filePath;
            xmlInput.FieldDestination = fieldName;
            xmlInput.BaseObjectName = baseObjectName;
            xmlInput.BaseObjectId = baseObjectId;
            xmlInput.InstanceName = instanceName;
            xmlInput.GenerateNewFileName = generateNewFileName;
            xmlInput.ProjectName = projectName;
            xmlInput.TruncateFileName = truncateFileName;          

            //Fill Xml specific params
            if (storage == SalesforceConsts.Storages.AmazonS3.ToString())
            {
                // Copies the access key, bucket name and secret key from the configured S3 entry.
                SalesforceXml.AttachObject attachS3 = sfXml.Attachments[storage];
                ((SFAttachmentAmazonS3)xmlInput).AmazonAccessKey = attachS3.AmazonAccessKey;
                ((SFAttachmentAmazonS3)xmlInput).AmazonBucketName = attachS3.AmazonBucketName;
                ((SFAttachmentAmazonS3)xmlInput).AmazonSecretKey = attachS3.AmazonSecretKey;
            }

            else if (storage == SalesforceConsts.Storages.FTP.ToString())
            {
                // Copies the connection, folder and download settings from the configured FTP
                // entry, including the alternative alias path.
                SalesforceXml.AttachObject attachFTP = sfXml.Attachments[storage];
                ((SFAttachmentFTP)xmlInput).FTPType = attachFTP.FTPType;
                ((SFAttachmentFTP)xmlInput).NameField = attachFTP.NameField;
                ((SFAttachmentFTP)xmlInput).Host = attachFTP.Host;
                ((SFAttachmentFTP)xmlInput).Username = attachFTP.FTPUsername;
                ((SFAttachmentFTP)xmlInput).Password = attachFTP.FTPPassword;
                ((SFAttachmentFTP)xmlInput).Folder = attachFTP.FTPFolder;
                ((SFAttachmentFTP)xmlInput).DownloadURL = attachFTP.FTPDownloadURL;
                ((SFAttachmentFTP)xmlInput).AlternativeAliasPath = attachFTP.FTPAlternativeAliasPath;
            }

            return xmlInput;
        }

        private string PrepareAttachXml(string filePath, string fieldName, string baseObjectName, string baseObjectId, SalesforceXml sfXml, 
            string instanceName, string storage, bool generateNewFileName, string projectName, bool truncateFileName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<xml>");
            sb.Append("<FilePath>");
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref filePath);
            sb.Append(filePath);
            sb.Append("</FilePath>");
            sb.Append("<BaseObjectName>");
            sb.Append(baseObjectName);
            sb.Append("</BaseObjectName>");
            sb.Append("<Comment>");
            sb.Append(""); //Put In Comment
            sb.Append("</Comment>");
            sb.Append("<Destination>");
            sb.Append(fieldName);
            sb.Append("</Destination>");
            sb.Append("<ObjectId>");
            sb.Append(baseObjectId);
            sb.Append("</ObjectId>");
            sb.Append("<GenerateNewFileName>");
            sb.Append(generateNewFileName.ToString().ToLower());
            sb.Append("</GenerateNewFileName>");
            sb.Append("<ProjectName>");
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref projectName);
            sb.Append(projectName);
            sb.Append("</ProjectName>");            
            sb.Append("<TruncateFileName>");
            sb.Append(truncateFileName.ToString().ToLower());
            sb.Append("</TruncateFileName>");
            if (storage == SalesforceConsts.Storages.FTP.ToString())
            {
                SalesforceXml.AttachObject attachFTP = sfXml.Attachments[storage];
                string ftpType = attachFTP.FTPType;
                sb.Append("<FTPType>");
                sb.Append(ftpType);
                sb.Append("</FTPType>");
                sb.Append("<NameField>");
                sb.Append(attachFTP.NameField);
                sb.Append("</NameField>");
                sb.Append("<Host>");
                sb.Append(attachFTP.Host);
                sb.Append("</Host>");
                sb.Append("<Username>");
                sb.Append(attachFTP.FTPUsername);
                sb.Append("</Username>");
                sb.Append("<Password>");
                sb.Append(attachFTP.FTPPassword);
                sb.Append("</Password>");
                sb.Append("<Folder>");
                sb.Append(attachFTP.FTPFolder);
                sb.Append("</Folder>");
                sb.Append("<DownloadURL>");
                sb.Append(attachFTP.FTPDownloadURL);
                sb.Append("</DownloadURL>");
            }
            sb.Append("<InstanceName>");
            sb.Append(instanceName);
            sb.Append("</InstanceName>");
            if (storage == SalesforceConsts.Storages.AmazonS3.ToString())
            {
                SalesforceXml.AttachObject attachS3 = sfXml.Attachments[storage];
                sb.Append("<AmazonAccessKey>");
                sb.Append(attachS3.AmazonAccessKey);
                sb.Append("</AmazonAccessKey>");
                sb.Append("<AmazonSecretKey>");
                sb.Append(attachS3.AmazonSecretKey);
                sb.Append("</AmazonSecretKey>");
                sb.Append("<AmazonBucketName>");
                sb.Append(attachS3.AmazonBucketName);
                sb.Append("</AmazonBucketName>");
            }
            sb.Append("</xml>");
            return sb.ToString();
        }

        /// <summary>
        /// Every output starts as an empty string or false, so a missing element leaves its
        /// default. Each element is found with a "//" XPath anywhere in the document, and the first
        /// match is used. Invalid XML makes LoadXml throw.
        /// </summary>
        public static void ParseAtachXmlInput(string xmlInput, out string filePath, out string comment, out string sfFieldName, out string parentId, out string instanceName, out string baseObjectName, out string generateNewFileName, out string projectName, out bool truncateFileName)
        {
            filePath = comment = sfFieldName = parentId = instanceName = baseObjectName = generateNewFileName = projectName = "";
            truncateFileName = false;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlInput);
            if (doc.DocumentElement.SelectSingleNode("//FilePath") != null)
            {
                filePath = doc.DocumentElement.SelectSingleNode("//FilePath").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//Comment") != null)
            {
                comment = doc.DocumentElement.SelectSingleNode("//Comment").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//Destination") != null)
            {
                sfFieldName = doc.DocumentElement.SelectSingleNode("//Destination").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//ObjectId") != null)
            {
                parentId = doc.DocumentElement.SelectSingleNode("//ObjectId").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//InstanceName") != null)
            {
                instanceName = doc.DocumentElement.SelectSingleNode("//InstanceName").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//BaseObjectName") != null)
            {
                baseObjectName = doc.DocumentElement.SelectSingleNode("//BaseObjectName").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//GenerateNewFileName") != null)
            {
                // Kept as the raw text; unlike TruncateFileName it is not converted to a bool.
                generateNewFileName = doc.DocumentElement.SelectSingleNode("//GenerateNewFileName").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//ProjectName") != null)
            {
                projectName = doc.DocumentElement.SelectSingleNode("//ProjectName").InnerText;
            }

            if (doc.DocumentElement.SelectSingleNode("//TruncateFileName") != null)
            {
                string temp = doc.DocumentElement.SelectSingleNode("//TruncateFileName").InnerText;
                // Only "true" in any letter case or "1" give true; any other text leaves false.
                if (temp.ToLower() == "true" || temp == "1")
                {
                    truncateFileName = true;
                }
            }
        }

        /// <summary>
        /// These tags are matched as literal text in UpgradeXml, so spacing and quoting in the file
        /// must match exactly.
        /// </summary>
        const string XML_PROJECT_START_TAG = "<xml version=\"1.0\">";
        const string BASE_OBJECT_START_TAG = "<BaseObject>";
        const string BASE_OBJECT_END_TAG = "</BaseObject>";
        const string STORAGE_START_TAG = "<Storage>";
        const string STORAGE_END_TAG = "</Storage>";
        const string URL_LANDING_PAGE_TAG = "<UrlLandingPage/>";
        /// <summary>
        /// Has no closing "&gt;" so it also matches a DxToRepository start tag that carries
        /// attributes.
        /// </summary>
        const string DX_TO_REPOSITORY_START_TAG = "<DxToRepository";
        const string REPOSITORITY_TO_DX_END_TAG = "</RepositoryToDx>";

        /// <summary>
        /// Reads the whole file as text and, only when it finds the older BaseObject layout,
        /// rewrites it with plain string replacements. It then renames the original as a backup and
        /// writes the new text under the original path. Files without that layout are left alone
        /// and still return true, and any exception is logged and returns false.
        /// </summary>
        public bool UpgradeXml(long projectId, string crmXmlPath)
        {
            StreamReader reader = null;
            try
            {

                reader = new StreamReader(crmXmlPath);
                string input = reader.ReadToEnd();
                reader.Close();
                string output = input;
                string baseObjectName = "";
                // Position of the prolog tag, or -1 when absent; the comment-removal loop compares
                // against it.
                int projectIndex = output.IndexOf(XML_PROJECT_START_TAG);
                //old version
                if (output.IndexOf(BASE_OBJECT_START_TAG) > 0)
                {
                    //Delete all comment before xml prolog
                    int newIndex = 10000000;
                    // Each pass cuts from the last "<!--" to the end of the last "-->", and the
                    // loop repeats while the last remaining "<!--" lies after projectIndex. For
                    // example, with projectIndex 0 and comments at 50 and 200, the first pass
                    // removes the one at 200, the second removes the one at 50, and the third
                    // finds -1 and stops.
                    int lastEndComment = 0;
                    while (newIndex > projectIndex)
                    {
                        newIndex = output.LastIndexOf("<!--");
                        if (newIndex < 0)
                        {
                            break;
                        }
                        lastEndComment = output.LastIndexOf("-->");
                        // The length is the end of the "-->" minus the start of "<!--", so the
                        // whole comment including both markers is removed.
                        output = output.Remove(newIndex, lastEndComment + "-->".Length - newIndex);
                        newIndex = output.LastIndexOf("<!--");
                    }

                    //*** Changes for new version start ***
                    string startTag = BASE_OBJECT_START_TAG;
                    string endTag = BASE_OBJECT_END_TAG;
                    int startIndex = output.IndexOf(startTag);
                    int endIndex = output.IndexOf(endTag) + endTag.Length;
                    // The text between the first BaseObject tags becomes the base object name, and
                    // the whole element is then cut out.
                    baseObjectName = output.Substring(startIndex, endIndex - startIndex).Replace(startTag, "").Replace(endTag, "");
                    output = output.Remove(startIndex, endIndex - startIndex);
                    // Wraps each DxToRepository to RepositoryToDx block in a BaseObjectType
                    // element; a base object name "Opportunity" gives "<BaseObjectType
                    // name='Opportunity'>".
                    output = output.Replace(DX_TO_REPOSITORY_START_TAG, "<BaseObjectType name=\'" + baseObjectName + "\'>\n" + DX_TO_REPOSITORY_START_TAG);
                    output = output.Replace(REPOSITORITY_TO_DX_END_TAG, REPOSITORITY_TO_DX_END_TAG + "\n</BaseObjectType>");
                    string salesforceEndTag = "</" + SalesforceConsts.Xml.Tags.SalesForce + ">";
                    // Adds an empty landing page element just before the closing tag built from
                    // SalesforceConsts.Xml.Tags.SalesForce.
                    output = output.Replace(salesforceEndTag, URL_LANDING_PAGE_TAG + "\n" + salesforceEndTag);
                    startTag = STORAGE_START_TAG;
                    endTag = STORAGE_END_TAG;
                    startIndex = output.IndexOf(startTag);
                    endIndex = output.IndexOf(endTag) + endTag.Length;
                    string storage = output.Substring(startIndex, endIndex - startIndex).Replace(startTag, "").Replace(endTag, "");
                    // The storage value read from the Storage element is added as a Storage
                    // attribute to every element with action="Upload".
                    output = output.Replace("action=\"Upload\"", "action=\"Upload\" Storage=\"" + storage + "\" ");
                    //** Changes for new version end ***


                    //Changes for LineItem
                    output = output.Replace("<CustomObject ", "<CustomObject baseObject=\"" + baseObjectName + "\" ");
                    // A target of "LineItem" becomes the base object name plus "LineItem", so
                    // "Opportunity" gives "OpportunityLineItem".
                    output = output.Replace("TargetObj=\"LineItem\"", "TargetObj=\"" + baseObjectName + "LineItem\"");
                    // Turns every LineItem element into a CustomObject with baseObject and name
                    // attributes; the next line renames the matching closing tags.
                    output = output.Replace("<LineItem", "<CustomObject baseObject=\"" + baseObjectName + "\" name=\"" + baseObjectName + "LineItem\"");
                    output = output.Replace("</LineItem", "</CustomObject");
                    // Replaces every occurrence of the text, including values and attributes, not
                    // only tag names.
                    output = output.Replace("SalesForce", "Salesforce");

                    




                    //Override the xml file
                    DateTime now = DateTime.Now;
                    FileInfo fileInfo = new FileInfo(crmXmlPath);
                    string newName = fileInfo.Name + "_" + now.Month.ToString() + now.Day.ToString() + now.Year.ToString()
                            + "_" + now.Hour.ToString() + now.Minute.ToString()
                            + now.Second.ToString() + now.Millisecond.ToString();
                    // The backup name is the original name plus "_", month, day and year, "_",
                    // then hour, minute, second and millisecond, with no zero padding. The move
                    // runs before the write, so if the write fails the old content survives only
                    // under the backup name.
                    File.Move(crmXmlPath, fileInfo.Directory?.ToString() + "\\" + newName);
                    System.IO.File.WriteAllText(crmXmlPath, output);
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(crmXmlPath + " file was upgraded");

                }
                return true;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {
                // Covers the case where ReadToEnd throws before the first Close; closing an
                // already closed StreamReader again is harmless.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();

                }
            }
        }

        /// <summary>
        /// Replaces the caller's dictionary with a new one whose keys and values are both the
        /// storage names from the configuration; it always returns true.
        /// </summary>
        public bool GetAvailableStorages(ref Dictionary<string, string> storages)
        {
            SalesforceXml xml = new SalesforceXml(_salesforceXmlPath);
            storages = new Dictionary<string, string>();

            foreach (string storage in xml.Attachments.Keys)
            {
                storages.Add(storage, storage);

            }

            return true;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so the list must be non-null, and
        /// repeat calls add duplicates.
        /// </summary>
        public bool GetValidStoragesForSpecificObject(string objectName, ref List<string> validRepositories)
        {            
            SalesforceXml xml = new SalesforceXml(_salesforceXmlPath);
            foreach (string storage in xml.Attachments.Keys)
            {
                //AmazonS3 and FTP validRepositories are valide for Note and Attachment objects only.
                if (storage == SalesforceConsts.Storages.AmazonS3.ToString() 
                    || storage == SalesforceConsts.Storages.FTP.ToString())
                {
                    // The relation check goes through the lazy core, so it can create the core on
                    // first use.
                    if (this.SalesforceCore.ObjectsManager.IsObjectRelatedTo(objectName, this.SalesforceCore.NoteAndAttachment))
                    {
                        validRepositories.Add(storage);
                    }
                }

                else
                {
                    validRepositories.Add(storage);
                }
            }
            return true;
        }


        /// <summary>
        /// errMsg and rc are never set, and the result is always true; the URL comes from the
        /// core's URLManager.
        /// </summary>
        public bool GenerateObjectURL(string objectInstanceId, string objectTypeName, ref string objectURL, ref string errMsg, ref Consts.ReturnCode rc)
        {
            objectURL = _sfCore.URLManager.GetBrowserUrl(objectInstanceId, objectTypeName);
            return true;
        }

        public string LoginFailedMessage
        {
            get
            {
                // The same resource text that both Login overloads return on missing credentials.
                return Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE");
            }
        }

        public bool IsStorageExist
        {
            get
            {
                return true;
            }
        }

        public bool CanUploadAuxiliaryFiles
        {
            get
            {
                return true;
            }
        }


        public Dictionary<string, string> GetMandatoryFields(Context ctx, string baseObjectName)
        {
            // Uses this instance's configuration path and the lazily created core.
            return GetMandatoryFields(ctx, baseObjectName, _salesforceXmlPath, this.SalesforceCore);
        }

        /// <summary>
        /// Reads the customizer file in ctx.BinPath and returns field name to project attribute
        /// pairs for the single matching sfObject entry. It falls back to defaults built from the
        /// object's Salesforce metadata when the file, the entry or any usable field is missing.
        /// </summary>
        public static Dictionary<string,string> GetMandatoryFields(Context ctx, string sfObjectType, string sysXmlPath, ISalesforceCore core)
        {
            XmlDocument doc = new XmlDocument();
            string path = ctx.BinPath + "\\" + SalesforceConsts.Customizer.ConfigurationFileName;
            Dictionary<string,string> mandatoryFields = new Dictionary<string, string>();
            bool useDefualt = false;
            if (File.Exists(path))
            {
                doc.Load(path);
                XmlNodeList sfObjNodeList = doc.SelectNodes("//sfObject[@name = '" + sfObjectType + "']");
                // Requires exactly one matching sfObject entry; zero or several both lead to the
                // defaults.
                if (sfObjNodeList == null || sfObjNodeList.Count != 1) //found zero or more than 1 (shouldn't be more than 1).
                {
                    useDefualt = true;
                }
                else
                {
                    //Found object in configuration file.Get Mandatory Fields
                    XmlNodeList mandatoryFieldsNodeList = sfObjNodeList[0].SelectNodes("mandatoryField");
                    if (mandatoryFieldsNodeList == null || mandatoryFieldsNodeList.Count == 0)
                    {
                        useDefualt = true;
                    }

                    else
                    {
                        foreach (XmlNode field in mandatoryFieldsNodeList)
                        {
                            // Skips fields missing either attribute, and keeps the first entry
                            // when a field name repeats.
                            if (field.Attributes["name"] != null && field.Attributes["dxAttribute"] != null
                                && !mandatoryFields.ContainsKey(field.Attributes["name"].Value))
                            {
                                mandatoryFields.Add(field.Attributes["name"].Value, field.Attributes["dxAttribute"].Value);
                            }
                        }
                        // All entries were skipped, so the defaults are used instead of an empty
                        // result.
                        if (mandatoryFields.Keys.Count == 0)
                        {
                            useDefualt = true;
                        }
                    }
                }
            }
            else
            {
                useDefualt = true;
            }

            // Every path that sets useDefualt leaves mandatoryFields empty, so adding "Id" cannot
            // collide. For an object labelled "Account" that has Name but no Description, the
            // result is Id to "Account Id" and Name to "Account Name".
            if (useDefualt)
            {
                SortedDictionary<string, SfFieldInfo> fields = core.ObjectsManager.GetObjectDirectFields(sfObjectType);
                mandatoryFields.Add("Id", core.ObjectsManager.GetObjectLabel(sfObjectType) + " Id");
                if (fields.ContainsKey("Name"))
                {
                    mandatoryFields.Add("Name", core.ObjectsManager.GetObjectLabel(sfObjectType) + " Name");
                }
                if (fields.ContainsKey("Description"))
                {
                    mandatoryFields.Add("Description", core.ObjectsManager.GetObjectLabel(sfObjectType) + " Description");
                }
            }

            return mandatoryFields;
        }


        #region detach
        /// <summary>
        /// Builds a confirmation message and caption for detaching a project from its Salesforce
        /// record, with the record identifier taken from a project attribute. It always returns
        /// true once the Context and project are present.
        /// </summary>
        public bool GenerateDetachQuestion(Context ctx, string baseObjectName, ref string message, ref string caption, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (ctx == null)
            {
                rc = Consts.ReturnCode.ErrorNullContext;
                errMsg = "Context is null";
                return false;
            }
            if (ctx.Project == null)
            {
                rc = Consts.ReturnCode.ErrorNullProject;
                errMsg = "Project is null";
                return false;
            }
            message = caption = "";

            var objectUID = "";

            var xml = new CRMXml(_salesforceXmlPath);
            // Prefers the object-name mapping; a Case without one reads the "Case Number"
            // attribute with an empty group, and every other object uses its ObjectId mapping.
            if (xml.GetBaseObject(baseObjectName).RepositoryToDX.GetObjectName(baseObjectName) != null)
            {
                objectUID = ctx.Project.GetAttributeValue(xml.GetBaseObject(baseObjectName).RepositoryToDX.GetObjectName(baseObjectName).TargetAttrGroup, xml.GetBaseObject(baseObjectName).RepositoryToDX.GetObjectName(baseObjectName).TargetAttributeName);
            }

            else if (baseObjectName == SalesforceConsts.CommonUsedSfObjects.Case.ToString())
            {
                objectUID = ctx.Project.GetAttributeValue("", "Case Number");
            }

            else
            {
                objectUID = ctx.Project.GetAttributeValue(xml.GetBaseObject(baseObjectName).RepositoryToDX.ObjectId.TargetAttrGroup, xml.GetBaseObject(baseObjectName).RepositoryToDX.ObjectId.TargetAttributeName);
            }

            // The format items receive the project name, "salesforce.com", the base object's label
            // and the identifier, in that order.
            message = string.Format(Helper.Instance.GetResourceKey("CLEAR_ITEM_MSG"), ctx.Project.ProjectName, "salesforce.com", xml.GetBaseObject(baseObjectName).Label, objectUID);
            caption = string.Format(Helper.Instance.GetResourceKey("CLEAR_ITEM_MSG_CAPTION"), "salesforce.com");
            return true;
        }
        #endregion



        public bool GetAvailablePriceBooks(ref List<string> listPriceBooks, ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Builds a new Prices helper on each call from the _sfCore field, which must already
            // be set.
            var prices = new Prices(_sfCore, _salesforceXmlPath);
            return prices.GetAvailablePriceBook(ref listPriceBooks, ref errMsg, ref rc);
        }


        /// <summary>
        /// Looks up the record's price book; if that fails, it assigns "Standard Price Book" and
        /// looks up again, and the second lookup alone decides the result and the returned name.
        /// </summary>
        public bool GetCurrentPriceBook(string objectName, string objectId, ref string priceBook, bool createDefaultPriceBookIfNotExist, ref string errMsg, ref Consts.ReturnCode rc)
        {
            var prices = new Prices(_sfCore, _salesforceXmlPath);
            if (!prices.GetCurrentPriceBook(objectName, objectId, ref priceBook, ref errMsg, ref rc))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Create Standard Price Book");
                prices.SetPricebookId(objectId, objectName, "Standard Price Book", ref errMsg, ref rc);
            }

            return prices.GetCurrentPriceBook(objectName, objectId, ref priceBook, ref errMsg, ref rc);
        }


        public bool IsXmlContainsNativeLineItems(string objectName)
        {
            // Builds a new SalesforceXml from the configuration path on every call.
            SalesforceXml xml = new SalesforceXml(_salesforceXmlPath);
            return xml.IsXmlContainsNativeLineItems(objectName);
        }


        public object CRMUnderlineObject
        {
            get 
            {
                // Exposes the core through the lazy property, so reading it creates the core when
                // none exists yet.
                return SalesforceCore;
            }
        }

        #endregion




        
    }
}
