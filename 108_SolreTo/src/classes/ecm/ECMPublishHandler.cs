/*
 * Publishes the current project file to the ECM system in three steps and gives access to handlers
 * and queries that depend on that publication. Publish_StepA_Initialize checks the connector, the
 * fatal activation flag, the root library in automatic mode and that the project status attribute
 * is empty. Publish_StepB_CreateURLPublishPath turns the configured upload location elements into
 * a server folder path, unless the caller supplies a URL directly.
 * Publish_StepC_PublishProjectFile saves, size-checks and uploads the file, then writes and reads
 * back the status attribute. The file actions and versions handlers are cached and handed out only
 * when the connector reports the project as published.
 */
using System;
using System.Collections.Generic;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using JalreTix;
using JalreTix.interfaces;
using Consts = RenveRix.common.Consts;

namespace SolreTo.classes.ecm
{
    public partial class ECMPublishHandler : IECMPublishHandler
    {
        /// <summary>
        /// Signature for a replaceable size check; when a method is assigned to
        /// CheckFileSizeDelegateMethod, StepC calls it instead of
        /// DependencyCommonHelper.CheckFileSize.
        /// </summary>
        public delegate bool CheckFileSizeDelegate(string filePath, int maxUploadFileSize);

        private Context _context;
        private IECMFileActionsHandler _fileActionsHandler;
        private IECMVersionsHelper _versionsHelperHandler;
        private IECMHandlersFactory _handlersFactory;
        private IECMHelper _ecmHelper;
        private IHelper _commonHelper;
        private ECMConnectorObjectInternal _ecmConnectorObjectInternal;

        /// <summary>
        /// Creates an empty ECMConnectorObjectInternal on first read if none is set, so a null
        /// passed to the constructor is replaced on first use.
        /// </summary>
        internal ECMConnectorObjectInternal ECMConnectorObjectInternalDependency
        {
            get
            {
                if (_ecmConnectorObjectInternal == null)
                {
                    _ecmConnectorObjectInternal = new ECMConnectorObjectInternal();
                }

                return _ecmConnectorObjectInternal;
            }
            set { _ecmConnectorObjectInternal = value; }
        }

        public CheckFileSizeDelegate CheckFileSizeDelegateMethod { get; set; }

        #region Dependencies

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Checked on every read, so a logger assigned to DependencyLogger later takes effect at
        /// once; otherwise the default logger of ElterixLogger is used.
        /// </summary>
        private ILogger Logger
        {
            get
            {
                if (DependencyLogger != null)
                {
                    return DependencyLogger;
                }
                else
                {
                    return ElterixLogger.Instance.DefaultLogger;
                }
            }
        }

        public IECMHelper DependencyECMHelper
        {
            get
            {
                if (_ecmHelper == null)
                {
                    _ecmHelper = new ECMHelper(_context);
                }

                return _ecmHelper;
            }
            set { _ecmHelper = value; }
        }

        /// <summary>
        /// Falls back to the Helper singleton when nothing was injected.
        /// </summary>
        public IHelper DependencyCommonHelper
        {
            get
            {
                if (_commonHelper == null)
                {
                    _commonHelper = Helper.Instance;
                }

                return _commonHelper;
            }
            set { _commonHelper = value; }
        }

        #endregion

        internal ECMPublishHandler(Context ctx, ECMConnectorObjectInternal ecmConnectorObjectInternal,
            IECMHandlersFactory handlersFactory)
        {
            ECMConnectorObjectInternalDependency = ecmConnectorObjectInternal;

            _context = ctx;
            _handlersFactory = handlersFactory;
        }

        /// <summary>
        /// errMsg and rc are not reset here; each step sets them only on failure. A non-empty
        /// urlToUpload skips StepB and is sent as given, although StepC still normalizes it through
        /// ValidateUrlFormat.
        /// </summary>
        public bool Publish(IECMGarnovexApi iECMGarnovexApi, string urlToUpload, ref string downloadFilePath, ref string errMsg,
            ref Consts.ReturnCode rc)
        {
            if (!Publish_StepA_Initialize(ref errMsg, ref rc))
            {
                return false;
            }

            string destinationUrlToSend = "";
            if (string.IsNullOrEmpty(urlToUpload))
            {
                //Publish_StepB_CreateURLPublishPath
                if (!Publish_StepB_CreateURLPublishPath(iECMGarnovexApi, ref destinationUrlToSend, ref errMsg, ref rc))
                {
                    return false;
                }
            }
            else
            {
                //Direct url
                destinationUrlToSend = urlToUpload;
            }
            // StepC fills this with the file state read back from the status attribute, but
            // Publish discards it; callers get only the bool and downloadFilePath.
            Consts.ECMFileInfo fileInfo = null;
            return Publish_StepC_PublishProjectFile(destinationUrlToSend, ref downloadFilePath, ref fileInfo, ref errMsg, ref rc);
        }

        /// <summary>
        /// Saves the project and uploads its file into the folder destUrl, then records the
        /// published file in the project's status attribute. downloadFilePath is the local project
        /// file and fileStatus the file's state on the server.
        /// </summary>
        public virtual bool Publish_StepC_PublishProjectFile(string destUrl, ref string downloadFilePath,
            ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Normalizes slashes and the protocol prefix before the URL is used for the upload and
            // stored in the status attribute.
            ValidateUrlFormat(ref destUrl);

            // The project is saved before anything is uploaded; a failed save stops with
            // ErrorProjectNotSaved before the size check or any server call.
            if (_context.Project.SaveProject() != Consts.SaveProjectResult.OK)
            {
                rc = Consts.ReturnCode.ErrorProjectNotSaved;
                errMsg = Helper.Instance.GetResourceKey("UPLOAD_FAILED_PROJECT_NOT_SAVED");
                return false;
            }

            string projectFile = _context.Project.ProjectFile.FullName;
            // The injected delegate takes precedence; both paths get the same limit from
            // DependencyECMHelper.MaxUploadFileSize.
            bool sizeOk = CheckFileSizeDelegateMethod != null
                ? CheckFileSizeDelegateMethod(projectFile, DependencyECMHelper.MaxUploadFileSize)
                : DependencyCommonHelper.CheckFileSize(projectFile, DependencyECMHelper.MaxUploadFileSize);
            if (!sizeOk)
            {
                rc = Consts.ReturnCode.ErrorFileSize;
                // The size limit is inserted into the localized UPLOAD_FAILED_SIZE text.
                errMsg = string.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_SIZE"), DependencyECMHelper.MaxUploadFileSize);
                return false;
            }

            long fileId = 0;
            // Uploads with an empty metadata dictionary; on success fileId holds the id IECM
            // returns, which the status attribute needs next.
            if (!ECMConnectorObjectInternalDependency.IECM.UploadFile(projectFile, destUrl, new Dictionary<string, object>(), "",
                ref fileId, ref errMsg, ref rc))
            {
                Logger.WriteError("Failed to publish " + projectFile + " to " + destUrl + ": " + errMsg);
                return false;
            }

            // The attribute must be created before it is parsed, because ParseStatusAttributeInfo
            // reads the stored attribute rather than the upload result.
            ECMConnectorObjectInternalDependency.CreateStatusAttribute(fileId, destUrl);
            // Cleared so the parse fills a fresh value instead of keeping whatever the caller
            // passed in.
            fileStatus = null;
            ParseStatusAttributeInfo(ref fileStatus);
            downloadFilePath = projectFile;
            Logger.WriteInfo("Project " + projectFile + " published to " + destUrl);
            return true;
        }

        /// <summary>
        /// Reads the system XML again on every access; virtual so the mode can be overridden.
        /// </summary>
        internal virtual bool IsPublishLocationAutomaticMode
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.PublishLocationMode == Consts.ECMPublishLocationMode.Automatic;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: missing IECM gives ErrorUnknown
        /// with no message, the fatal flag gives ErrorActivateECMSystem with the connector's
        /// message, a missing root library in automatic mode resets the status attribute, and an
        /// existing publication gives WarningProjectAlreadyPublished. errMsg and rc are left
        /// untouched on success.
        /// </summary>
        public virtual bool Publish_StepA_Initialize(ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (ECMConnectorObjectInternalDependency.IECM == null)
            {
                rc = Consts.ReturnCode.ErrorUnknown;
                return false;
            }

            //Is ECM in Fatal Error
            if (ECMConnectorObjectInternalDependency.ErrorActivateECMSystem)
            {
                rc = Consts.ReturnCode.ErrorActivateECMSystem;
                errMsg = ECMConnectorObjectInternalDependency.GenerateErrorFatalMessage();
                return false;
            }

            //Check that root library exist, relevant only to automatic mode
            if (IsPublishLocationAutomaticMode)
            {
                // The root library is checked only in automatic mode; in other modes its existence
                // is not verified here.
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                if (!CheckRootLibraryExist(ecmXml.TargetUrl, ecmXml.UploadDocumentLibraryName, ref errMsg, ref rc))
                {
                    ECMConnectorObjectInternalDependency.InitStatusAttribute();
                    return false;
                }
            }

            //Check that project is not published
            var publishUrl =
                _context.Project.GetAttributeValue("", DependencyECMHelper.ECMProjectStatusAttr);
            // Any non-empty value in the status attribute counts as already published and blocks
            // another publish.
            if (!string.IsNullOrEmpty(publishUrl))
            {
                Logger.WriteWarning("Found that project is already published in " + DependencyECMHelper.SystemName);
                errMsg = "Your project is already published to " + DependencyECMHelper.SystemName;
                rc = Consts.ReturnCode.WarningProjectAlreadyPublished;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Success is judged only by errMsg staying empty after BuildURLDirectoriesPath; rc and the
        /// returned url are not inspected. targetPath is filled by the call but not used here.
        /// </summary>
        public virtual bool Publish_StepB_CreateURLPublishPath(IECMGarnovexApi iECMGarnovexApi, ref string url, ref string errMsg,
            ref Consts.ReturnCode rc)
        {
            //Get upload url directories list
            List<string> urlDirectoriesList = GetUploadURLDirectories(iECMGarnovexApi);

            //Get the full url destination path
            string targetPath = "";
            url = ECMConnectorObjectInternalDependency.IECM.BuildURLDirectoriesPath(urlDirectoriesList,
                ref errMsg, ref rc, ref targetPath);
            if (!string.IsNullOrEmpty(errMsg))
            {
                ECMConnectorObjectInternalDependency.InitStatusAttribute();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the URL locally without calling the server: TargetUrl, then
        /// UploadPhysicalLibraryName, then each non-empty directory, joined with "/". For TargetUrl
        /// T, library L and directories "A", "" and "B", the result is T/L/A/B. With
        /// stopOnProjectAttribute the directory list ends at the first project-attribute element.
        /// </summary>
        public virtual string CalculatePublishPath(IECMGarnovexApi iECMGarnovexApi, bool stopOnProjectAttribute)
        {
            ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);

            var urlDirectoriesList = GetUploadURLDirectories(iECMGarnovexApi, stopOnProjectAttribute);
            string url = ecmXml.TargetUrl + "/" + ecmXml.UploadPhysicalLibraryName;
            foreach (var urlDirectory in urlDirectoriesList)
            {
                if (!string.IsNullOrEmpty(urlDirectory))
                {
                    url += "/" + urlDirectory;
                }
            }

            return url;
        }

        /// <summary>
        /// Backslashes become forward slashes. The protocol comes from NewSystemURL or, when that
        /// is empty, from the XML TargetUrl. If the target starts with neither "http:" nor
        /// "https:", protocol stays empty; StartsWith("") is true, so nothing is prepended. With an
        /// https target, a path in backslash form becomes slash form with "https:" in front.
        /// </summary>
        internal void ValidateUrlFormat(ref string destUrl)
        {
            destUrl = destUrl.Replace("\\", "/");
            string protocol = "";
            string targetURLToCheck = _context.NewSystemURL;
            if (string.IsNullOrEmpty(targetURLToCheck))
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                targetURLToCheck = ecmXml.TargetUrl;
            }

            if (targetURLToCheck.StartsWith("http:"))
            {
                protocol = "http:";
            }

            // "https:" never starts with "http:", so at most one of the two checks matches.
            if (targetURLToCheck.StartsWith("https:"))
            {
                protocol = "https:";
            }

            if (!destUrl.StartsWith(protocol))
            {
                destUrl = protocol + destUrl;
            }
        }

        /// <summary>
        /// In online mode an unpublished project gets no handler and a WarningProjectNotPublished code. In
        /// other modes the handler is created whether or not the project is published.
        /// </summary>
        public IECMFileActionsHandler GetECMFileActionsHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            //Check online mode

            if ((new ECMXml(_context.SystemXmlPath).ECMMode == Consts.ECMMode.Regular) &&
                (!ECMConnectorObjectInternalDependency.IsPublish()))
            {
                // The handler is withheld only in Regular mode; in other modes errMsg and rc are
                // not touched and the handler is returned.
                rc = Consts.ReturnCode.WarningProjectNotPublished;
                errMsg = "Project was not published";
                _fileActionsHandler = null;
                return _fileActionsHandler;
            }

            // Created once through the factory and reused, but cleared whenever the unpublished
            // path is taken, so a new one is built after publishing.
            if (_fileActionsHandler == null)
            {
                _fileActionsHandler = _handlersFactory.CreateFileActionsHandler();
            }

            return _fileActionsHandler;
        }

        /// <summary>
        /// Unlike GetECMFileActionsHandler, this requires a published project in every mode and
        /// resets errMsg and rc first.
        /// </summary>
        public IECMVersionsHelper GetECMVersionsHelper(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;
            if (!ECMConnectorObjectInternalDependency.IsPublish())
            {
                rc = Consts.ReturnCode.WarningProjectNotPublished;
                errMsg = "Project was not published";
                _versionsHelperHandler = null;
                return _versionsHelperHandler;
            }

            if (_versionsHelperHandler == null)
            {
                _versionsHelperHandler = _handlersFactory.CreateECMVersionsHelper();
            }

            return _versionsHelperHandler;
        }

        /// <summary>
        /// Passes the arguments unchanged to the connector's IECM; file id, status, message and
        /// code all come from there.
        /// </summary>
        public bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref Consts.ECMFileInfo fileStatus,
            ref string errMsg,
            ref Consts.ReturnCode rc)
        {
            return ECMConnectorObjectInternalDependency.IECM.GetRealFileStatus(fileUrlLocation, ref fileId, ref fileStatus, ref errMsg,
                ref rc);
        }

        public bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath,
            ref long id,
            ref Consts.ECMFileInfo fileStatus,
            ref string errMsg, ref Consts.ReturnCode rc, bool openProjectAfterDownload = true)
        {
            return ECMConnectorObjectInternalDependency.IECM.DownloadProjectFile(fileUrl, silentMode, editMode,
                ref downloadFilePath, ref id,
                ref fileStatus, ref errMsg, ref rc, openProjectAfterDownload);
        }

        /// <summary>
        /// Uses the backing field instead of ECMConnectorObjectInternalDependency, so it does not
        /// trigger the lazy creation of the connector.
        /// </summary>
        public void ParseStatusAttributeInfo(ref Consts.ECMFileInfo fileInfo)
        {
            _ecmConnectorObjectInternal.ECMStatusAttribute.ParseStatusAttributeInfo(DependencyECMHelper, ref fileInfo);
        }

        public bool GetListMetadata(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc,
            ref Dictionary<string, ListColumnMetadata> listMetadata)
        {
            // IECM takes listMetadata before rc, the reverse of this method's own parameter order.
            return ECMConnectorObjectInternalDependency.IECM.GetListMetadata(rootUrl, listName, ref errMsg,
                ref listMetadata,
                ref rc);
        }

        public bool GetCheckInTypes(string rootUrl, string listName, ref List<Consts.CheckInType> checkInTypes,
            ref string errMsg,
            ref Consts.ReturnCode rc)
        {
            return ECMConnectorObjectInternalDependency.IECM.GetCheckInTypes(rootUrl, listName, ref checkInTypes, ref errMsg, ref rc);
        }

        public string ECMGroupAttributesName
        {
            get { return DependencyECMHelper.ECMGroupAttributesName; }
        }

        /// <summary>
        /// Both capability flags are read live from IECM on each access, with no caching.
        /// </summary>
        public bool IsECMHasStorage
        {
            get { return (ECMConnectorObjectInternalDependency.IECM.IsStorageExist); }
        }

        public bool IsECMSupportAuxiliaryFiles
        {
            get { return (ECMConnectorObjectInternalDependency.IECM.CanUploadAuxiliaryFiles); }
        }

        /// <summary>
        /// On failure the message from IECM is replaced by the localized text naming SystemName and
        /// logged as an error; rc keeps the value IECM set.
        /// </summary>
        internal bool CheckRootLibraryExist(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc)
        {
            bool ret = ECMConnectorObjectInternalDependency.IECM.CheckRootLibraryExist(rootUrl, listName, ref errMsg, ref rc);
            if (!ret)
            {
                errMsg = string.Format(
                    Helper.Instance.GetResourceKey("ROOT_DIRECTORY_NOT_EXIST_ON_SYSTEM"), DependencyECMHelper.SystemName);
                Logger.WriteError(errMsg);
            }

            return ret;
        }

        /// <summary>
        /// Walks FileUploadLocation in order and adds at most one directory per element, skipping
        /// empty values: a project attribute value with spaces trimmed, a static value as written,
        /// or a system attribute value. Each name is passed through ChangePublishFolderName when an
        /// API object is given. With stopOnProjectAttribute the loop ends at the first
        /// project-attribute element, so only the elements before it contribute.
        /// </summary>
        internal List<string> GetUploadURLDirectories(IECMGarnovexApi iECMGarnovexApi, bool stopOnProjectAttribute = false)
        {
            List<string> urlDirectoriesPath = new List<string>();
            foreach (ECMXml.FileLocationElement fileLocationElement in DependencyECMHelper.FileUploadLocation)
            {
                if (fileLocationElement.Source == ECMXml.FileLocationElement.SourceType.DesignXpertAttribute)
                {
                    if (stopOnProjectAttribute)
                    {
                        break;
                    }

                    // The attribute is read once for the emptiness test and again to get the
                    // value.
                    if (!string.IsNullOrEmpty(_context.Project.GetAttributeValue("",
                        fileLocationElement.Value)))
                    {
                        string directoryName =
                            _context.Project.GetAttributeValue("", fileLocationElement.Value);

                        // Only space characters are trimmed, and only for attribute values; static
                        // values are kept exactly as configured.
                        directoryName = directoryName.TrimStart(' ');
                        directoryName = directoryName.TrimEnd(' ');

                        if (iECMGarnovexApi != null)
                        {
                            iECMGarnovexApi.ChangePublishFolderName(ref directoryName);
                        }

                        urlDirectoriesPath.Add(directoryName);
                    }
                }

                else if (fileLocationElement.Source == ECMXml.FileLocationElement.SourceType.Static)
                {
                    if (!string.IsNullOrEmpty(fileLocationElement.Value))
                    {
                        string directoryName = fileLocationElement.Value;
                        if (iECMGarnovexApi != null)
                        {
                            iECMGarnovexApi.ChangePublishFolderName(ref directoryName);
                        }

                        urlDirectoriesPath.Add(directoryName);
                    }
                }

                else //SystemAttributes
                {
                    // Any source other than DesignXpertAttribute or Static is handled as a system
                    // attribute name.
                    string systemAttribute = GetSystemAttribute(fileLocationElement.Value);
                    if (!string.IsNullOrEmpty(systemAttribute))
                    {
                        if (iECMGarnovexApi != null)
                        {
                            iECMGarnovexApi.ChangePublishFolderName(ref systemAttribute);
                        }

                        urlDirectoriesPath.Add(systemAttribute);
                    }
                }
            }

            return urlDirectoriesPath;
        }

        /// <summary>
        /// An empty name gives an empty string, which the caller skips. Date gives the full month
        /// name, two-digit day and four-digit year joined by hyphens; Month gives the full month
        /// name; WindowsUsername comes from the common helper; any other name falls back to the
        /// four-digit year.
        /// </summary>
        private string GetSystemAttribute(string sysAttributeName)
        {
            //Check if is empty
            if (string.IsNullOrEmpty(sysAttributeName))
            {
                return "";
            }

            //Month-day-year 
            if (sysAttributeName == Consts.SystemAttributes.Date)
            {
                // Uses local time, and ToString formats with the current culture, so month names
                // follow the user's language.
                DateTime dateTime = DateTime.Now;
                return dateTime.ToString("MMMM-dd-yyyy");
            }

            //Month
            if (sysAttributeName == Consts.SystemAttributes.Month)
            {
                DateTime dateTime = DateTime.Now;
                return dateTime.ToString("MMMM");
            }

            //Windows_username
            if (sysAttributeName == Consts.SystemAttributes.WindowsUsername)
            {
                return DependencyCommonHelper.GetWindowsUsername();
            }

            //Otherwise, is year
            return DateTime.Now.ToString("yyyy");
        }
    }
}
