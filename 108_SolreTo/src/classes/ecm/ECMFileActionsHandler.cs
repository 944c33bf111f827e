/*
 * Connects the ECM connector to the generic Synchronizer. It also passes check-out, discard and
 * status checks on to the connector object. InitSynchronizer builds a Synchronizer whose callbacks
 * are this class's methods, and CheckIn runs it in the Project2System direction. During that run
 * the callbacks use the connector's ECM API to check out, upload and check in each file. Most
 * callbacks read the project's status attribute through ParseStatusAttributeInfo and take the
 * parent folder of its FilePath, cutting at the last slash. Comments and version type come from
 * Synchronizer.SyncInfo, so a Synchronizer must exist, injected or built by InitSynchronizer,
 * before those callbacks run.
 */
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using JalreTix;
using JalreTix.interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Consts = RenveRix.common.Consts;
using Validate = RenveRix.common.xml.Validate;

namespace SolreTo.classes.ecm
{
    public class ECMFileActionsHandler : IECMFileActionsHandler
    {
        /// <summary>
        /// Every ECM operation (login, status checks, upload, check-in and check-out) goes through
        /// this connector object.
        /// </summary>
        ECMConnectorObjectInternal _ecmConnectorObjectInternal = null;
        Context _context;
        /// <summary>
        /// Set only by InitSynchronizer; it stays null until then unless DependencySynchronizer is
        /// injected.
        /// </summary>
        Synchronizer _synchronizer;
        ISynchronizerDependencyHelper _syncDependencyHelper;

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Returns the injected logger when one is set, otherwise the process-wide default logger,
        /// so tests can capture output without changing call sites.
        /// </summary>
        private ILogger Logger
        {
            get 
            {
                 if(DependencyLogger != null)
                 {
                    return DependencyLogger;
                 }

                 return ElterixLogger.Instance.DefaultLogger; 
            }
        }

        public IHelper DependencyHelper { get; set; }

        /// <summary>
        /// Uses the same override pattern as Logger: an injected helper wins, otherwise the shared
        /// Helper singleton is used.
        /// </summary>
        public IHelper CommonHelper
        {
            get
            {
                if (DependencyHelper != null)
                {
                    return DependencyHelper;
                }

                return Helper.Instance;
            }
        }

        public Synchronizer DependencySynchronizer { get; set; }

        /// <summary>
        /// An injected Synchronizer always wins over the one built by InitSynchronizer. Without
        /// either, this returns null, and any callback that reads SyncInfo would throw.
        /// </summary>
        public Synchronizer Synchronizer
        {
            get
            {
                if (DependencySynchronizer != null)
                {
                    return DependencySynchronizer;
                }

                return this._synchronizer;
            }
        }

        /// <summary>
        /// Created lazily on first read. Setting it to null makes the next read create a fresh
        /// SynchronizerDependencyHelper.
        /// </summary>
        public ISynchronizerDependencyHelper DependencySynchHelper
        {
            get
            {
                if (this._syncDependencyHelper == null)
                {
                    this._syncDependencyHelper = new SynchronizerDependencyHelper();
                }

                return this._syncDependencyHelper;
            }
            set
            {
                this._syncDependencyHelper = value;
            }
        }

        internal ECMFileActionsHandler(Context ctx, ECMConnectorObjectInternal ecmConnectorObjectInternal)
        {
            _ecmConnectorObjectInternal = ecmConnectorObjectInternal;
            _context = ctx;
        }

        internal void InitSynchronizer()
        {
            // Nothing is built when a Synchronizer is injected, because the Synchronizer property
            // would return the injected one anyway.
            if (this.DependencySynchronizer != null) return;

             // Each call replaces the previous instance. System name, upload size limit and temp
             // folder are read from the ECM helper at this moment. Each delegate is bound to this
             // handler, so the callbacks see this handler's context and connector.
             _synchronizer = new Synchronizer(
                                            _context,
                                            Consts.ConnectorType.ECM,
                                            _ecmConnectorObjectInternal.DependencyECMHelper.SystemName,
                                            0, 
                                           _ecmConnectorObjectInternal.DependencyECMHelper.MaxUploadFileSize,
                                           _ecmConnectorObjectInternal.DependencyECMHelper.TempFolderPath,
                                           "",
                                            this.DependencySynchHelper,
                                            new Synchronizer.PrepareDefaultSynchInfoDelegate(this.PrepareDefaultSynchInfo),
                                            new Synchronizer.PreSynchronizationDelegate(this.PreSynchronization),
                                            new Synchronizer.GenerateUploadResultMessageDelegate(this.GenerateUploadResultMessage),
                                            new Synchronizer.ValidateProjectDelegate(this.ValidateProject),
                                            new Synchronizer.SynchFromSystemToClientDelegate(this.SynchFromSystemToClient),
                                            new Synchronizer.SynchAttributesFromClientToSystemDelegate(this.SynchAttributesFromClientToSystem),
                                            new Synchronizer.BeforeUploadAllFilesToCloudSystemDelegate(this.BeforeUploadAllFilesToCloudSystem),
                                            new SynchronizerBase.UploadFileToSystemDelegate(this.UploadFileToSystem),
                                            new SynchronizerBase.GenerateConfigSetsFileDelegate(this.GenerateConfigSetsFile),
                                            new SynchronizerBase.BeforeUploadFileToSystemDelegate(this.BeforeUploadFileToSystem),
                                            new SynchronizerBase.AfterUploadFileToSystemDelegate(this.AfterUploadFileToSystem),
                                            new SynchronizerBase.OnUploadFileToSystemFailedDelegate(this.OnUploadFileToSystemFailed),
                                            new Synchronizer.AfterUploadAllFilesToCloudSystemDelegate(this.AfterUploadAllFilesToCloudSystem),
                                            new Synchronizer.GetSystemURLAfterSynchDelegate(this.GetSystemURLAfterSynch),
                                            new SynchronizerBase.ZipAndUploadDirectoryDelegate(this.ZipAndUploadDirectory),
                                             new SynchronizerBase.CheckIsCloudAvailableDelegate(this.CheckIsCloudAvailable));
        }

        /// <summary>
        /// Passes every argument straight to the connector, which fills the ref outputs.
        /// </summary>
        public bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            return _ecmConnectorObjectInternal.CheckOut(toDownloadLatestVersion, ref downloadFilePath, ref fileStatus, ref errMsg, ref rc);
        }

        private string ExtractLibraryName_deprecated(string destinationUrlPath)
        {
            ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
            destinationUrlPath = destinationUrlPath.ToLower().Replace(ecmXml.TargetUrl.ToLower(), "");
            if (destinationUrlPath.StartsWith("/"))
            {
                destinationUrlPath = destinationUrlPath.Remove(0, 1);
            }

            return destinationUrlPath.Substring(0, destinationUrlPath.IndexOf("/")); ;
        }

        /// <summary>
        /// Runs in this order: read the stored status, locate the site and library, confirm the
        /// library exists, confirm the real ECM status allows a discard, discard, then write the
        /// status back. The first failing step returns false, with errMsg and rc left as that step
        /// set them. Any exception is logged and turns into false.
        /// </summary>
        public bool DiscardCheckOut(ref string errMsg, ref ReturnCode rc)
        {
            bool retVal = false;

            try
            {
                ECMFileInfo fileStatus = null;
                _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);

                var rootSiteUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, fileStatus.FilePath);
                EcmList list = _ecmConnectorObjectInternal.ECM.ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, fileStatus.FilePath);
                if (!_ecmConnectorObjectInternal.CheckRootLibraryExist(rootSiteUrl, list.Title, ref errMsg, ref rc)){
                    return retVal;
                }

                if (!_ecmConnectorObjectInternal.CheckRealFileStatus(EcmActions.DisacrdCheckOut, ref errMsg, ref rc))
                {
                    return retVal;
                }

                ECMFileInfo realECMStatus = new ECMFileInfo();

                if (!_ecmConnectorObjectInternal.IECM.DiscardCheckOutProjectFile(rootSiteUrl, fileStatus.FilePath, ref fileStatus.Id, ref realECMStatus, ref errMsg, ref rc))
                {
                    return retVal;
                }

                // Writes the status attribute back with the check-out user reported by ECM after
                // the discard, keeping the stored Id and logged-on user.
                _ecmConnectorObjectInternal.UpdateStatusAttribute(true, realECMStatus.CheckoutUser, fileStatus.Id, fileStatus.LoggedOnUser);

                retVal = true;
                return retVal;
            }
            catch (Exception exp)
            {
                Logger.WriteError(exp);
                retVal = false;
                return retVal;
            }
            finally
            {
                // Runs on every exit path, but the project becomes read-only only after a full
                // success. Early returns and exceptions leave retVal false, so the flag is
                // untouched.
                if (retVal)
                {
                    _context.Project.Readonly = true;
                }
            }
        }
        
        public void CancelCheckIn()
        {
            // Asks the current Synchronizer to stop. If neither InitSynchronizer nor an injected
            // Synchronizer has set one up, Synchronizer is null here.
            this.Synchronizer.CancelSync();
        }

        public bool CheckIn(ref string errMsg, ref ReturnCode rc)
        {
            throw new Exception("to implement");
        }

        public bool CheckIn(string rootUrl, string listName, SyncProgressObserver observer, SyncInfo syncInfo, ref string errMsg, ref ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            // Rebuilt on every check-in, so SyncInfo and other state held by an earlier
            // Synchronizer instance is not carried over.
            InitSynchronizer();

            // The return value is the Synchronize result unchanged. Any error text comes back
            // through errMsg, rc and errorMessageToOutputWindow.
            bool ret = Synchronizer.Synchronize(rootUrl, listName, observer, syncInfo, true, null, Consts.MetadataSynchDirection.Project2System, ref errMsg, ref rc, ref errorMessageToOutputWindow);

            ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
            // Only in Regular mode does a successful check-in leave the project read-only.
            if (ret == true && ecmXml.ECMMode == ECMMode.Regular)
            {
                _context.Project.Readonly = true;
            }

            return ret;
        }

        public bool CheckIsValidAction(EcmActions action, ref string errMsg, ref ReturnCode rc)
        {
            // Lets callers ask whether an action fits the file's real status on the server,
            // without performing it.
            return _ecmConnectorObjectInternal.CheckRealFileStatus(action, ref errMsg, ref rc);
        }

        /// <summary>
        /// Lists every visible file from the configuration. The value is a display label: "Attribute"
        /// for fixed text, "Project File" for the project itself, otherwise the first option's
        /// template. Two entries for the same DXFile would throw on Add.
        /// </summary>
        internal bool PrepareDefaultSynchInfo(ref SyncInfo syncInfo)
        {
            // Replaces whatever SyncInfo the caller passed in, so earlier selections are dropped.
            syncInfo = new SyncInfo();
            syncInfo.FilesToUpload = new Dictionary<object, string>();

            foreach (DXFile dxFile in _ecmConnectorObjectInternal.DependencyECMHelper.DxFiles)
            {
                // Hidden files are skipped entirely and are not counted. For example, four
                // configured files with one hidden give NumSelectedFiles = 3.
                if (dxFile.Hidden == true) continue;


                if (dxFile.Mapping.Calc == Consts.Xml.Calc.Attribute)
                {
                    syncInfo.FilesToUpload.Add(dxFile, Consts.Xml.Calc.Attribute.ToString());
                }
                else if (dxFile.Mapping.Calc == Consts.Xml.Calc.ProjectFile)
                {
                    syncInfo.FilesToUpload.Add(dxFile, "Project File");
                }
                else
                {
                    syncInfo.FilesToUpload.Add(dxFile, dxFile.GetOption(0).Template);
                }
            }

            syncInfo.NumSelectedFiles = syncInfo.FilesToUpload.Count;
            // The default selection never includes auxiliary files; only configured files are
            // listed.
            syncInfo.NumAuxiliaryFiles = 0;

            return true;
        }

        /// <summary>
        /// Runs before any upload. Login and the library check must both pass, and in Regular mode
        /// the real file status must also allow a check-in.
        /// </summary>
        internal bool PreSynchronization(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                // Each check stops at the first failure and returns false, with errMsg and rc as
                // that check left them.
                if (_ecmConnectorObjectInternal.Login(ref errMsg, ref rc) == false) return false;

                if (_ecmConnectorObjectInternal.CheckRootLibraryExist(rootUrl, listName, ref errMsg, ref rc) == false) return false;

                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                // In any mode other than Regular, the real-status check is skipped and passing
                // login and the library check is enough.
                if (ecmXml.ECMMode == ECMMode.Regular)
                {
                    if (_ecmConnectorObjectInternal.CheckRealFileStatus(EcmActions.CheckIn, ref errMsg, ref rc) == false)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exp)
            {
                // Exceptions are logged and reported as a plain false, without setting errMsg or
                // rc here.
                Logger.WriteError(exp);
                return false;
            }
        }

        /// <summary>
        /// Returns true when there is a message to show, not when the upload succeeded. With errMsg
        /// empty and rc = ErrorFileBlockedByAdmin, the blocked text is filled in and true is
        /// returned. With errMsg empty and any other rc, false is returned. A non-empty errMsg is
        /// kept as is and gives true.
        /// </summary>
        internal bool GenerateUploadResultMessage(string filePath, ReturnCode rc, ref string errMsg)
        {
            if (string.IsNullOrEmpty(errMsg) && rc == ReturnCode.ErrorFileBlockedByAdmin)
            {
                errMsg = "File '" + filePath + "' have been blocked by the administrator.";
            }

            if (string.IsNullOrEmpty(errMsg) == false)
            {
                return true;
            }

            return false;
        }

        internal bool ValidateProject(string filePath, ref ReturnCode rc, ref string errMsg)
        {
            // With no Validate section configured, validation is skipped and the project always
            // passes.
            Validate validate = _ecmConnectorObjectInternal.DependencyECMHelper.Validate;
            if (validate != null)
            {
                if ((_context.Project.ValidateProject(validate, ref errMsg)) == false)
                {
                    rc = ReturnCode.ErrorProjectValidation;
                    // On failure rc is set first, because the base message generator formats
                    // errMsg from filePath and that rc.
                    Synchronizer.GenerateUploadResultMessageBase(filePath, rc, ref errMsg);
                    return false;
                }               
            }

            return true;
        }

        internal bool SynchFromSystemToClient(ref string errMessage, ref ReturnCode rc)
        {
            // Nothing is synchronized back from the system to the client; success is always
            // reported.
            errMessage = "";
            rc = ReturnCode.Success;
            return true;
        }

        internal bool SynchAttributesFromClientToSystem(ref string errMessage, ref ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            // Attributes are not pushed to the system separately; success is always reported.
            // Metadata goes with each file in UploadFileToSystem.
            errMessage = "";
            rc = ReturnCode.Success;
            return true;
        }

        internal bool BeforeUploadAllFilesToCloudSystem(ref string errMsg, ref ReturnCode rc)
        {
            // No preparation is needed before the uploads begin; success is always reported.
            errMsg = "";
            rc = ReturnCode.Success;
            return true;
        }

        /// <summary>
        /// Runs after every file is uploaded and checks in the project file itself, using its
        /// comment and the selected version type.
        /// </summary>
        internal bool AfterUploadAllFilesToCloudSystem(ref string errMsg, ref ReturnCode rc)
        {
            ECMFileInfo fileStatus = new ECMFileInfo();
            _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);

            //Get comments
            string comments = "";
            try
            {
                 // Single throws unless exactly one commented entry has "Project File" as its
                 // first option's template. The empty catch then leaves comments empty, so the
                 // check-in still goes ahead.
                 var first = this.Synchronizer.SyncInfo.ProjectFilesComments.Keys.Single(x => x.GetOption(0).Template == "Project File");
                 comments = this.Synchronizer.SyncInfo.ProjectFilesComments[first];
            }
            catch{}
            
            
            bool requiredStatusAttribute = new ECMXml(_context.SystemXmlPath).RequiredStatusAttribute;
            // With RequiredStatusAttribute set, the folder is FilePath cut at its last slash, so
            // "lib/folder/p.x" gives "lib/folder". Otherwise an empty path is passed.
            var projectPath = requiredStatusAttribute == true ? fileStatus.FilePath.Substring(0, fileStatus.FilePath.LastIndexOf("/")) : "";

            //Check-in the project in SP
            if (_ecmConnectorObjectInternal.ECM.CheckInFile(_context.Project.ProjectFile.FullName, projectPath, comments,
                                                                this.Synchronizer.SyncInfo.VersionType, ref errMsg, ref rc) == false)
            {
                return false;
            }

            //Check is file check-out
            _ecmConnectorObjectInternal.CheckRealFileStatus(EcmActions.CheckIn, ref errMsg, ref rc);

            //Return success
            errMsg = "";
            return true;
        }

        /// <summary>
        /// Uploads one file with its metadata and comment into the folder of the project file. In
        /// any mode other than OneAfterTheOther, the file is only copied into the zip temp folder.
        /// </summary>
        internal bool UploadFileToSystem(DXFile dxFile, string filePath, Dictionary<string, ProjectAttrToListColumnPair> metaData, ref ReturnCode rc, ref string errMsg, UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            errMsg = "";

            try
            {
                Dictionary<string, object> metadata = new Dictionary<string, object>();
                // Turns the attribute-to-column mapping into column/value pairs for this file.
                _ecmConnectorObjectInternal.CalcFileMetadata(metaData, ref metadata);

                //Get parent path
                ECMFileInfo fileStatus = new ECMFileInfo();
                _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);
                var destinationUrlPath = fileStatus.FilePath;

                bool requiredStatusAttribute = new ECMXml(_context.SystemXmlPath).RequiredStatusAttribute;
                // Unlike the other callbacks, this one uses the full FilePath as the destination
                // when RequiredStatusAttribute is false, and the parent folder only when it is
                // true.
                destinationUrlPath = requiredStatusAttribute == true ? destinationUrlPath.Substring(0, destinationUrlPath.LastIndexOf("/")) : destinationUrlPath;


                //Get comments
                long uploadedFileId = 0;
                string comments = "";

                // Configured files look up their comment by DXFile. Auxiliary files, passed with
                // dxFile null, look it up by path. A missing key leaves the comment empty.
                if (dxFile != null)
                {
                    if (this.Synchronizer.SyncInfo.ProjectFilesComments.ContainsKey(dxFile))
                    {
                        comments = this.Synchronizer.SyncInfo.ProjectFilesComments[dxFile];
                    }
                }
                else
                {
                    if (this.Synchronizer.SyncInfo.AuxiliaryFilesComments.ContainsKey(filePath))
                    {
                        comments = this.Synchronizer.SyncInfo.AuxiliaryFilesComments[filePath];
                    }
                }

                var rootSiteUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, destinationUrlPath);
                EcmList list = _ecmConnectorObjectInternal.ECM.ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, destinationUrlPath);

                //Validate Metadata
                if (_ecmConnectorObjectInternal.ValidateMetadata(rootSiteUrl, list.Title, ref metadata, ref errMsg, ref rc) == false)
                {
                    return false;
                }

                if(dxFile != null)
                {
                    // Only configured files take part in this step; auxiliary files skip it.
                    if (_ecmConnectorObjectInternal.AddRemovedMetadata(rootSiteUrl, list.Title, dxFile, ref metadata, ref errMsg, ref rc) == false)
                    {
                        return false;
                    }
                }
                

                //Upload file
                if (CommonHelper.CheckFileSize(filePath, _ecmConnectorObjectInternal.DependencyECMHelper.MaxUploadFileSize) == false)
                {
                    Logger.WriteWarning("Upload failed because of max file size");
                    rc = ReturnCode.ErrorFileSize;
                    errMsg = string.Format(CommonHelper.GetResourceKey("UPLOAD_FAILED_SIZE"), filePath, _ecmConnectorObjectInternal.DependencyECMHelper.MaxUploadFileSize);
                    return false;
                }

                bool retVal = false;

                if (uploadFilesMode == UploadFilesMode.OneAfterTheOther)
                {
                    retVal = _ecmConnectorObjectInternal.ECM.UploadFile(filePath, destinationUrlPath, metadata, comments, ref uploadedFileId, ref errMsg, ref rc);
                }
                else
                {
                    // Copies the file under its own name into ZipTmpPath, overwriting any earlier
                    // copy. The metadata and comments gathered above are not sent on this path.
                    retVal =  CommonHelper.CopyFile(filePath, CommonHelper.ZipTmpPath + "\\" + new FileInfo(filePath).Name, true);
                }

                return retVal;
            }
            catch (Exception exp)
            {
                Logger.WriteError(exp);
                return false;
            }

        }

        internal bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref ReturnCode rc)
        {
            // Passed straight to the ECM API, which zips the folder and uploads it with the
            // per-file comments.
            return _ecmConnectorObjectInternal.ECM.ZipAndUploadDirectory(directoryPath, zipFileName, filesComments, uploadProjectDrawings, ref errMsg, ref rc);
        }

        internal bool CheckIsCloudAvailable(Context context, ref string errMsg, ref ReturnCode rc)
        {
            // Passed straight to the ECM API for the given context.
            return _ecmConnectorObjectInternal.ECM.CheckIsCloudAvailable(context, ref errMsg, ref rc);
        }

        /// <summary>
        /// The template is resolved relative to the bin folder from the first option. A missing
        /// template fails with ErrorFileNotFound before generation.
        /// </summary>
        internal bool GenerateConfigSetsFile(DXFile dxFile, out string filePath, ref ReturnCode rc, ref string errMsg)
        {
            // filePath is empty on the failure path. After a success it is whatever the project's
            // generator returns.
            filePath = "";

            errMsg = "";
            rc = ReturnCode.Success;

            string wordTemplateFilePath = _context.BinPath + "\\" + dxFile.GetOption(0).Template;
            if (CommonHelper.IsFileExist(wordTemplateFilePath) == false)
            {
                rc = ReturnCode.ErrorFileNotFound;
                errMsg = "File '" + wordTemplateFilePath + "' does not exist.";
                return false;
            }

            // The project writes the document from the template and reports its path through
            // filePath.
            return _context.Project.GenerateCiscoConfigSetsFileAsMSWord(wordTemplateFilePath, out filePath);

        }

        /// <summary>
        /// Checks the target file out before it is overwritten. The folder is the status FilePath's
        /// parent, or empty when RequiredStatusAttribute is false.
        /// </summary>
        internal bool BeforeUploadFileToSystem(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg)
        {
            errMsg = "";
            ECMFileInfo fileStatus = new ECMFileInfo();
            _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);

            bool requiredStatusAttribute = new ECMXml(_context.SystemXmlPath).RequiredStatusAttribute;
            var currentDirURL = requiredStatusAttribute == true ? fileStatus.FilePath.Substring(0, fileStatus.FilePath.LastIndexOf("/")) : "";

            return _ecmConnectorObjectInternal.ECM.CheckOutFile(filePath, currentDirURL, ref errMsg, ref rc);
        }

        internal bool AfterUploadFileToSystem(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg)
        {
            errMsg = "";

            //Get comments
            string comments = "";
            // Uses the same comment lookup as UploadFileToSystem: by DXFile for configured files,
            // by path for auxiliary ones.
            if (dxFile != null)
            {
                if (this.Synchronizer.SyncInfo.ProjectFilesComments.ContainsKey(dxFile))
                {
                    comments = this.Synchronizer.SyncInfo.ProjectFilesComments[dxFile];
                }
            }
            else
            {
                if (this.Synchronizer.SyncInfo.AuxiliaryFilesComments.ContainsKey(filePath))
                {
                    comments = this.Synchronizer.SyncInfo.AuxiliaryFilesComments[filePath];
                }
            }

            //Get  parent path
            ECMFileInfo fileStatus = new ECMFileInfo();
            _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);

            long unused = 0;
            ECMFileInfo realECMStatus = new ECMFileInfo();

            string libName = _ecmConnectorObjectInternal.ECM.ExtractLibraryNameFromUrl(_context.SystemXmlPath, fileStatus.FilePath);
            string relFolders = _ecmConnectorObjectInternal.ECM.ExtractRelativeFoldersPath(_context.SystemXmlPath, fileStatus.FilePath);

            var rootSiteUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, fileStatus.FilePath);

            // Builds the file URL from root site, library, optional subfolders and file name. For
            // example, root R, library L, folders "a/b" and file "f.doc" give "R/L/a/b/f.doc";
            // with no subfolders it is "R/L/f.doc".
            var fileURL = rootSiteUrl + "/" + libName + (!string.IsNullOrEmpty(relFolders) ? "/" + relFolders : "") + "/" + new FileInfo(filePath).Name;
            if(_ecmConnectorObjectInternal.ECM.GetRealFileStatus(fileURL, ref unused, ref realECMStatus, ref errMsg, ref rc) == false)
            {
                return false;
            }

            // A file that is not checked out, for example one just uploaded, is checked out first
            // so that CheckInFile always closes an open check-out.
            if (realECMStatus.IsCheckOut == false)
            {
                if (_ecmConnectorObjectInternal.ECM.CheckOutFile(filePath, fileStatus.Directory, ref errMsg, ref rc) == false)
                {
                    return false;
                }
            }

            // Clears anything the status query or check-out left behind, so only the check-in's
            // outcome reaches the caller.
            errMsg = "";
            rc = ReturnCode.Success;

            bool requiredStatusAttribute = new ECMXml(_context.SystemXmlPath).RequiredStatusAttribute;
            var projectPath = requiredStatusAttribute == true ? fileStatus.FilePath.Substring(0, fileStatus.FilePath.LastIndexOf("/")) : "";

            //Check-in file in SP
            return _ecmConnectorObjectInternal.ECM.CheckInFile(filePath, projectPath, comments, this.Synchronizer.SyncInfo.VersionType, ref errMsg, ref rc);
        }

        /// <summary>
        /// Discards the check-out left behind by a failed upload. The second argument is the parent
        /// folder of FilePath, up to its last slash.
        /// </summary>
        internal bool OnUploadFileToSystemFailed(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg)
        {
            ECMFileInfo fileStatus = new ECMFileInfo();
            _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);
            // Works out the folder from the status attribute on each call, the same way
            // AfterUploadAllFilesToCloudSystem does.
            return _ecmConnectorObjectInternal.ECM.DiscardCheckOutFile(filePath, fileStatus.FilePath.Substring(0, fileStatus.FilePath.LastIndexOf("/")), ref errMsg, ref rc);
        }

        internal bool GetSystemURLAfterSynch(ref string url, ref string errMsg, ref ReturnCode rc)
        {
            // The url is changed only when a project exists and its status holds a path; it is
            // then set to that path's parent folder. The method always returns true, so callers
            // never see a failure from it.
            if (_context.Project != null)
            {
                ECMFileInfo fileStatus = new ECMFileInfo();
                _ecmConnectorObjectInternal.ParseStatusAttributeInfo(ref fileStatus);
                if(string.IsNullOrEmpty(fileStatus.FilePath) == false)
                    url = fileStatus.FilePath.Substring(0, fileStatus.FilePath.LastIndexOf("/"));
            }

            return true;
        }
    }
}
