/*
 * Runs one synchronization or check-in of the open project against a remote system and reports
 * each stage to progress observers. Synchronize prepares the SyncInfo, checks that the system is
 * reachable, saves the project and validates the project file. It then runs configured static
 * methods, syncs metadata in the chosen direction and uploads every queued file through
 * UploadFilesToSystem, which hands each one to FilesUploaderHelper, either one at a time or
 * collected into a zip. Connector-specific work comes from delegate hooks passed to the
 * constructor. A cancel flag guarded by a lock is shared between CancelSync and the upload loop,
 * and the finally block turns any failure into a Failed progress message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using RenveRix;
using RenveRix.common;
using static RenveRix.common.xml.DxToSystem;
using RenveRix.common.xml;
using static RenveRix.common.Consts.Xml;
using static RenveRix.common.Consts;
using static RenveRix.common.SyncInfo;

namespace SolreTo
{
    /// <summary>
    /// Synchronizer implementation that uses Observer pattern to update the clients for changes in progress during uploading files to system.
    /// </summary>
    public class Synchronizer : SynchronizerBase
    {

        #region Delegates

        /// <summary>
        /// Synchronize calls the ValidateProject, PreSynchronization, SynchFromSystemToClient,
        /// SynchAttributesFromClientToSystem, BeforeUploadAll and AfterUploadAll hooks and stops as
        /// soon as one returns false. In that case the hook's rc and message are left for the
        /// caller.
        /// </summary>
        public delegate Boolean ValidateProjectDelegate(String filePath, ref ReturnCode rc, ref String errMsg);
        public delegate Boolean PreSynchronizationDelegate(String rootUrl, String listName, ref String errMsg, ref ReturnCode rc);
        /// <summary>
        /// Synchronize ignores the return value of this hook. It dereferences syncInfo right after
        /// the call, so the hook must leave it non-null.
        /// </summary>
        public delegate Boolean PrepareDefaultSynchInfoDelegate(ref SyncInfo syncInfo);
        /// <summary>
        /// A true return means the hook wrote the reason into errMsg.
        /// GenerateUploadResultMessageBase then uses that text instead of its own resource-based
        /// message.
        /// </summary>
        public delegate Boolean GenerateUploadResultMessageDelegate(String filePath, ReturnCode rc, ref String errMsg);
        public delegate Boolean SynchFromSystemToClientDelegate(ref String errMessage, ref ReturnCode rc);
        public delegate Boolean SynchAttributesFromClientToSystemDelegate(ref String errMessage, ref ReturnCode rc, ref String errorMessageToOutputWindow);
        public delegate Boolean BeforeUploadAllFilesToCloudSystemDelegate(ref String errMsg, ref ReturnCode rc);
        public delegate Boolean AfterUploadAllFilesToCloudSystemDelegate(ref String errMsg, ref ReturnCode rc);
        public delegate Boolean GetSystemURLAfterSynchDelegate(ref String url, ref String errMsg, ref ReturnCode rc);

        #endregion Delegates

        #region Params

        /// <summary>
        /// Synchronize sets this to false when it starts and again in its finally block. Nothing
        /// else in this class reads it.
        /// </summary>
        public Boolean NotifyProgressThatMetadataSynchronized = false;

        /// <summary>
        /// Guards only _toCancelSync, through the ToCancelSync property.
        /// </summary>
        private Object _lock = new Object();
        private Boolean _toCancelSync = false;
        /// <summary>
        /// Left null until ProgressObserversManager is first read, unless a caller assigns one
        /// earlier.
        /// </summary>
        private IProgressObserversManager _progressObserversManager = null;

        /// <summary>
        /// Zero means unresolved. The UploadFilesMode property fills it on first read, so a
        /// non-zero value set here beforehand takes priority over the system XML.
        /// </summary>
        internal UploadFilesMode _uploadFilesMode; //default upload files individually
        /// <summary>
        /// Chooses the wording of error messages. CRM gets the synchronization wording, and every
        /// other type gets the check-in wording. ECM also gets a special permission message in
        /// Synchronize.
        /// </summary>
        internal Consts.ConnectorType ConnectorType;
        private IFilesUploaderHelper _filesUploaderHelper = null;
        private BaseXml _xml = null;

        #endregion Params

        #region Properties

        /// <summary>
        /// Every upload step goes through this helper. The getter creates the default helper on
        /// first use. A value assigned through the setter before that point replaces it for the
        /// rest of this instance's life.
        /// </summary>
        internal IFilesUploaderHelper FilesUploaderHelper
        {
            get
            {
                if (this._filesUploaderHelper == null)
                {
                    // Real FilesUploaderHelper
                    this._filesUploaderHelper = new FilesUploaderHelper(this);
                }
                return this._filesUploaderHelper;
            }
            set
            {
                this._filesUploaderHelper = value;
            }
        }

        /// <summary>
        /// Cached after the first read that happens while Context is set. Before that it returns
        /// null, and callers such as AddResynchRecommendation read members of it directly.
        /// </summary>
        private BaseXml Xml
        {
            get
            {
                if (this._xml == null && this.Context != null)
                {
                    this._xml = new BaseXml(this.Context.SystemXmlPath);
                }
                return this._xml;
            }
        }

        /// <summary>
        /// Opens the system XML again on each read instead of caching the value. It needs Context
        /// to be set.
        /// </summary>
        private String CheckInText
        {
            get
            {
                ECMXml ecmXml = new ECMXml(this.Context.SystemXmlPath);
                return ecmXml.CheckInText;
            }
        }

        [ExcludeFromCodeCoverage]
        public IProgressObserversManager ProgressObserversManager
        {
            get
            {
                if (_progressObserversManager == null)
                {
                    _progressObserversManager = new ProgressObserversManager();
                }
                return _progressObserversManager;
            }
            set { _progressObserversManager = value; }
        }

        [ExcludeFromCodeCoverage]
        public PrepareDefaultSynchInfoDelegate PrepareDefaultSynchInfoDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public PreSynchronizationDelegate PreSynchronizationDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public GenerateUploadResultMessageDelegate GenerateUploadResultMessageDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public ValidateProjectDelegate ValidateProjectDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public SynchFromSystemToClientDelegate SynchFromSystemToClientDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public SynchAttributesFromClientToSystemDelegate SynchAttributesFromClientToSystemDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public BeforeUploadAllFilesToCloudSystemDelegate BeforeUploadAllFilesToCloudSystemDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public AfterUploadAllFilesToCloudSystemDelegate AfterUploadAllFilesToCloudSystemDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public GetSystemURLAfterSynchDelegate GetSystemURLAfterSynchDelegateMethod { get; set; }

        [ExcludeFromCodeCoverage]
        public CheckIsCloudAvailableDelegate CheckIsCloudAvailableDelegateMethod { get; set; }

        /// <summary>
        /// Both UploadFilesToSystem and the per-file methods read this property, so they all see
        /// the same cached mode.
        /// </summary>
        private UploadFilesMode UploadFilesMode
        {
            get
            {
                // Zero means neither the field nor the system XML set a mode. The value is read
                // once and cached, and OneAfterTheOther is the fallback when the XML also gives zero.
                if (_uploadFilesMode == 0) // if uploadFilesMode haven't set yet
                {
                    // Builds its own reader from the system XML path instead of using the cached
                    // Xml property.
                    BaseXml xml = new BaseXml(this.Context.SystemXmlPath);
                    _uploadFilesMode = xml.UploadFilesMode;
                    if (_uploadFilesMode == 0)
                    {
                        _uploadFilesMode = UploadFilesMode.OneAfterTheOther;
                    }
                }
                return _uploadFilesMode;
            }
        }

        [ExcludeFromCodeCoverage]
        internal String SystemName { get; set; }

        /// <summary>
        /// Adds one step to the progress total in Synchronize when it is above zero.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private int NumHiddenDxFile { get; set; }

        [ExcludeFromCodeCoverage]
        internal String TempFolderPath { get; set; }

        /// <summary>
        /// Becomes the storage value of every AuxiliaryFile that Synchronize builds from the
        /// auxiliary file list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private String DefaultStorage { get; set; }

        #endregion Properties
        
        #region Public Methods

        /// <summary>
        /// Stores the context, settings and hooks. The upload-related delegates are put on
        /// inherited properties. Most hooks are called without a null check, so a null hook raises
        /// an exception when its stage is reached. Inside Synchronize that exception becomes a
        /// false result. Only checkIsCloudAvailableDelegate is tested for null before use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Synchronizer(Context ctx,
            Consts.ConnectorType connectorType, // used for generating specific error messages for different connectors
            String systemName, 
            int numHiddenDxFile, 
            int maxUploadFileSize, 
            string tempFolderPath, 
            string defaultStorage, 
            ISynchronizerDependencyHelper helper,
            PrepareDefaultSynchInfoDelegate prepareDefaultSynchInfoDelegate,
            PreSynchronizationDelegate preSynchronizationDelegate,
            GenerateUploadResultMessageDelegate generateUploadResultMessageDelegate,
            ValidateProjectDelegate validateProjectDelegate,
            SynchFromSystemToClientDelegate synchFromSystemToClientDelegate,
            SynchAttributesFromClientToSystemDelegate synchAttributesFromClientToSystemDelegate,
            BeforeUploadAllFilesToCloudSystemDelegate beforeUploadAllFilesToCloudSystemDelegate,
            UploadFileToSystemDelegate uploadFileToSystemDelegate,
            GenerateConfigSetsFileDelegate generateConfigSetsFileDelegate,
            BeforeUploadFileToSystemDelegate beforeUploadFileToSystemDelegate,
            AfterUploadFileToSystemDelegate afterUploadFileToSystemDelegate,
            OnUploadFileToSystemFailedDelegate onUploadFileToSystemFailedDelegate,
            AfterUploadAllFilesToCloudSystemDelegate afterUploadAllFilesToCloudSystemDelegate,
            GetSystemURLAfterSynchDelegate getSystemURLAfterSynchDelegate,
            ZipAndUploadDirectoryDelegate zipAndUploadDirectoryDelegate,
            CheckIsCloudAvailableDelegate checkIsCloudAvailableDelegate
            )
        {
            this.Context = ctx;

            this.ConnectorType = connectorType;
            this.SystemName = systemName;
            this.NumHiddenDxFile = numHiddenDxFile;
            this.MaxUploadFileSize = maxUploadFileSize;
            this.TempFolderPath = tempFolderPath;
            this.DefaultStorage = defaultStorage;
            this.DependencySynchronizerHelper = helper;

            this.PrepareDefaultSynchInfoDelegateMethod = prepareDefaultSynchInfoDelegate;
            this.PreSynchronizationDelegateMethod = preSynchronizationDelegate;
            this.GenerateUploadResultMessageDelegateMethod = generateUploadResultMessageDelegate;
            this.ValidateProjectDelegateMethod = validateProjectDelegate;
            this.SynchFromSystemToClientDelegateMethod = synchFromSystemToClientDelegate;
            this.SynchAttributesFromClientToSystemDelegateMethod = synchAttributesFromClientToSystemDelegate;
            this.BeforeUploadAllFilesToCloudSystemDelegateMethod = beforeUploadAllFilesToCloudSystemDelegate;

            this.UploadFileToSystemDelegateMethod = uploadFileToSystemDelegate;
            this.GenerateConfigSetsFileDelegateMethod = generateConfigSetsFileDelegate;
            this.BeforeUploadFileToSystemDelegateMethod = beforeUploadFileToSystemDelegate;
            this.AfterUploadFileToSystemDelegateMethod = afterUploadFileToSystemDelegate;
            this.OnUploadFileToSystemFailedDelegateMethod = onUploadFileToSystemFailedDelegate;

            this.AfterUploadAllFilesToCloudSystemDelegateMethod = afterUploadAllFilesToCloudSystemDelegate;
            this.GetSystemURLAfterSynchDelegateMethod = getSystemURLAfterSynchDelegate;
            this.ZipAndUploadDirectoryDelegateMethod = zipAndUploadDirectoryDelegate;
            this.CheckIsCloudAvailableDelegateMethod = checkIsCloudAvailableDelegate;
        }

        /// <summary>
        /// Leaves Context and every hook unset. Context must be assigned before any method that
        /// reads the system XML path is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Synchronizer()
        {
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Turns a return code into a user-facing failure message. The hook is asked first; if it
        /// declines, rc is mapped to a resource string that names the file. A non-empty message is
        /// then wrapped by AddResynchRecommendation into errMsg, and the method returns false.
        /// Success, or a hook that accepts with an empty errMsg, returns true and leaves errMsg as
        /// it was. Example: rc ErrorFileSize for "C:\p\a.npz" with a declining hook formats the
        /// size-error text with the extracted file name, wraps it, and returns false.
        /// </summary>
        public override Boolean GenerateUploadResultMessageBase(String filePath, ReturnCode rc, ref String errMsg)
        {
            String msg = "";
            #region Version 5.2
            String fileName = CommonHelper.ExtractFileName(filePath);
            // The hook runs for every code, including Success. The switch is reached only when the
            // hook returns false.
            if (GenerateUploadResultMessageDelegateMethod(filePath, rc, ref errMsg))
            {
                msg = errMsg;
            }               
            else
            #endregion
            {
                switch (rc)
                {
                    case ReturnCode.Success:
                        break;
                    case ReturnCode.ErrorFileNotFound:
                        // This case puts the full path into the message. Most other cases use only
                        // the extracted file name.
                        msg = String.Format(Helper.Instance.GetResourceKey("FILE_NOT_FOUND"), filePath);
                        break;
                    case ReturnCode.ErrorFileSize:
                        msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_SIZE_WITHOUT_NOTE_IN_MESSAGE"), fileName);
                        break;
                    case ReturnCode.ErrorUnknown:
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            msg = errMsg;
                        }
                        else
                        {
                            msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_UNKNOWN"), fileName);
                        }
                        break;
                    case ReturnCode.ErrorTimeout: 
                        // The timeout text gets the file name and the configured maximum upload
                        // size as its two format arguments.
                        msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_TIMEOUT"), fileName, this.MaxUploadFileSize);
                        break;
                    case ReturnCode.ErrorFileStorageLimitExceeded:
                        msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_STORAGE_LIMIT_EXCEEDED"), fileName);
                        break;
                    case ReturnCode.ErrorNoConnection: 
                        msg = Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");
                        break;
                    case ReturnCode.ErrorProjectValidation:
                        msg = Helper.Instance.GetResourceKey("VALIDATION_PROJECT_ERROR_MESSAGE");
                        break;
                    case ReturnCode.ErrorGenerateReport:
                        msg = String.Format(Helper.Instance.GetResourceKey("REPORT_GENERATE_FAILED"), filePath);
                        break;
                    case ReturnCode.ErrorNoMSExcel:
                        msg = String.Format(Helper.Instance.GetResourceKey("REPORT_GENERATE_FAILED"), filePath);
                        // The report failure and the missing-application note are joined with a
                        // newline into one reason.
                        msg += "\n";
                        msg += Helper.Instance.GetResourceKey("MS_EXCEL_NOT_INSTALLED");
                        break;
                    case ReturnCode.ErrorUploadAmazonS3:
                        msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_AMAZON_S3_UNKNOWN"), fileName);
                        // A detailed message from the uploader is appended on its own line after
                        // the generic text.
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            msg += "\n" + errMsg;
                        }
                        break;
                    case ReturnCode.ErrorFTPHostname:
                    case ReturnCode.ErrorFTPCredentials:
                        msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_UNKNOWN"), fileName);
                        msg += "\n" + Helper.Instance.GetResourceKey("FTP_CONNECTION_FAILED");
                        break;
                    #region Error_StatusCode
                    // These listed codes, Cancel among them, fall through to default. They use the
                    // caller's errMsg when it is present and the generic unknown-failure text when
                    // it is not.
                    case ReturnCode.ErrorCheckInGetItemIdByServerRelativeUrl:
                    case ReturnCode.ErrorCheckInGetDocumentIdByServerRelativeUrl:
                    case ReturnCode.ErrorCheckInGetDocumentIdByItemId:
                    case ReturnCode.ErrorFailedInvokeMethod:
                    case ReturnCode.Cancel:
                    case ReturnCode.ErrorInsufficientAccessRights:
                    case ReturnCode.ErrorCheckOut:
                    case ReturnCode.ErrorGetETagOfDocumentAtVault:
                    case ReturnCode.ErrorGetDDXmlDocumentInitialization:
                    #endregion Error_StatusCode
                    default:
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            msg = errMsg;
                        }
                        else
                        {
                            msg = String.Format(Helper.Instance.GetResourceKey("UPLOAD_FAILED_UNKNOWN"), fileName);
                        }
                        break;
                }
            }

            // Only a Success code with no hook message leaves msg empty. Every other path produces
            // a reason and so returns false.
            if (!String.IsNullOrEmpty(msg))
            {
                AddResynchRecommendation(msg, ref errMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites errMsg with a full failure message. The first line states that
        /// synchronization or check-in failed for SystemName because of reason. When the XML flag
        /// asks for it, a recommendation to try again follows. The incoming errMsg is used only
        /// when it is also passed in as reason.
        /// </summary>
        internal virtual void AddResynchRecommendation(string reason, ref String errMsg)
        {
            String msg = "";
            if (this.ConnectorType == Consts.ConnectorType.CRM)
            {
                msg = String.Format(Helper.Instance.GetResourceKey("SYNCHRONIZATOIN_FAILED"), this.SystemName, reason);
            }
            else
            {
                msg = String.Format(Helper.Instance.GetResourceKey("CHECK_IN_FAILED"), CheckInText, this.SystemName, reason);
            }

            String recom = "";
            if (this.Xml.AddErrorMessageRecommendation)
            {
                if (this.ConnectorType == Consts.ConnectorType.CRM)
                {
                    recom = String.Format(Helper.Instance.GetResourceKey("SYNCH_AGAIN_RECOMMENDATION"), this.SystemName);
                }
                else
                {
                    recom = String.Format(Helper.Instance.GetResourceKey("CHECK_IN_AGAIN_RECOMMENDATION"), Helper.Instance.MakeFirstLetterLower(CheckInText), this.SystemName);
                }
            }

            // Forces a line break between the failure sentence and the recommendation. When no
            // recommendation is added, the message simply ends with that newline.
            if (!msg.EndsWith("\n"))
                msg += "\n";
            msg += recom;

            Logger.WriteInfo("Message: " + msg);
            errMsg = msg;
        }

        /// <summary>
        /// Shows the cancel question under a display name. For one specific system name that name
        /// is used alone; otherwise the name is an adapter phrase built from SystemName. A true
        /// result means the user chose to cancel.
        /// </summary>
        private Boolean AskIfToCancel()
        {
            string userName = "";
            if (this.SystemName == "Solbetia Cloud")
                userName = "Solbetia Cloud";
            else
                userName = "Solbetia adapter for " + this.SystemName;
            

            return (ProgressObserversManager.AskIfToCancel(userName));
        }

        /// <summary>
        /// Uploads every queued file in dictionary order and stops at the first file that fails,
        /// keeping that file's rc and errMsg. Before each file, a pending cancel request asks the
        /// user to confirm. A no clears the flag, and a yes returns Cancel. Keys that are neither
        /// DXFile nor AuxiliaryFile are skipped. In OneZipFile mode the per-file calls only process
        /// the files, and the zip upload happens once after the loop.
        /// </summary>
        internal Boolean UploadFilesToSystem(String listName, ref String errMsg, ref ReturnCode rc)
        {
            // Starts from Success, so a run in which every file is skipped reports success.
            rc = ReturnCode.Success;

            Logger.WriteInfo("Start upload files");

            //clean temp folder if exist
            if (this.UploadFilesMode == UploadFilesMode.OneZipFile)
            {
                // Clears the same folder that ZipAndUploadDirectoryFiles later zips, so the
                // archive starts from an empty folder.
                Helper.Instance.EmptyTempFolder(CommonHelper.ZipTmpPath);
            }

            // Keys are DXFile or AuxiliaryFile objects. Values hold the selected file path that
            // the per-file methods look up.
            foreach (Object obj in SyncInfo.FilesToUpload.Keys)
            {
                DXFile dxFile = obj as DXFile;

                // The flag is checked before a file starts, not during it. A request made while
                // the last file is running is handled by the check after the loop.
                if (ToCancelSync == true)
                {
                    if (AskIfToCancel() == false)
                    {
                        ToCancelSync = false;
                    }
                    else
                    {
                        Logger.WriteInfo("Upload files canceled");
                        rc = ReturnCode.Cancel;
                        return false;
                    }
                }

                if (dxFile != null)
                {
                    DateTime startTime = DateTime.Now;
                    if (!ProcessDxFileToUpload(listName, dxFile, ref errMsg, ref rc))
                        return false;
                    DateTime endTime = DateTime.Now;
                    TimeSpan diff1 = endTime - startTime;
                    if (dxFile.Mapping.Calc == Calc.ProjectFile)
                    {
                        Logger.WriteDebug("######### Time Processing of project file (NPZ): " + diff1.TotalSeconds.ToString() + " seconds");
                    }
                    else if (dxFile.Mapping.Calc == Calc.RunReport)
                    {
                        // Takes the last backslash-separated segment of the first option's key as
                        // the report file name for the timing log.
                        var fileName = dxFile.Options.First().Key.Split('\\');
                        Logger.WriteDebug("######### Time Processing of BOM report  '" + fileName[fileName.Length - 1] + "' is " + diff1.TotalSeconds.ToString() + " seconds");
                    }
                    else if (dxFile.Mapping.Calc == Calc.DesignHtmlReport)
                    {
                        Logger.WriteDebug("######### Time Processing of html drawings is " + diff1.TotalSeconds.ToString() + " seconds");
                    }
                }
                else if (obj is AuxiliaryFile)
                {
                    DateTime startTime = DateTime.Now;

                    if (!ProcessAuxiliaryFileToUpload(obj, ref errMsg, ref rc))
                        return false;
                                        
                    DateTime endTime = DateTime.Now;
                    TimeSpan diff1 = endTime - startTime;
                    // Only auxiliary templates whose lower-cased path ends in .xlt get a timing
                    // log line.
                    if (obj is AuxiliaryFile && (obj as AuxiliaryFile).Path.ToLower().EndsWith(".xlt"))
                    {
                        var fileName = (obj as AuxiliaryFile).Path.Split('\\');
                        Logger.WriteDebug("######### Time Processing of BOM report '" + fileName[fileName.Length - 1] + "' is " + diff1.TotalSeconds.ToString() + " seconds");
                    }
                }
            }

            // Picks up a cancel request made while the last file was running, before the zip step
            // starts.
            if (ToCancelSync == true)
            {
                if (AskIfToCancel() == false)
                {
                    ToCancelSync = false;
                }
                else
                {
                    Logger.WriteInfo("Upload files canceled");
                    rc = ReturnCode.Cancel;
                    return false;
                }
            }

            // The zip step is reached only after every file was processed without a cancel. Its
            // failure is reported as Cancel when the flag was raised meanwhile, and a Cancel
            // progress state is sent as well.
            if (this.UploadFilesMode == UploadFilesMode.OneZipFile
                && !ZipAndUploadDirectoryFiles(ref errMsg, ref rc))
            {
                if (Xml.GenerateDefaultErrorMessage)
                    GenerateUploadResultMessageBase("", rc, ref errMsg);
                if (ToCancelSync == true)
                {
                    Logger.WriteInfo("Upload files canceled");
                    rc = ReturnCode.Cancel;
                    this.ProgressObserversManager.NotifyProgress(new SyncProgressMessage("", "", SyncProgressState.Cancel, 0, this.SystemName, this.ConnectorType));
                    return false;
                }
                else
                    return false;
            }

            return true;
        }

        #endregion Protected Methods

        #region Internal Methods

        /// <summary>
        /// Builds a map from each expected file name in the zip folder to its upload comment, then
        /// zips and uploads the folder. Names are lower-cased and carry the project name as a
        /// prefix. Example: project "Pump.npz" gives prefix "Pump"; a report whose output name is
        /// "Bom" maps "pump.bom.xls", and auxiliary "C:\t\Parts.xlt" maps "pump.parts.xls". The
        /// project file name must contain a dot, and two files that map to the same name make
        /// Dictionary.Add throw.
        /// </summary>
        internal virtual Boolean ZipAndUploadDirectoryFiles(ref String errMsg, ref ReturnCode rc)
        {
            Dictionary<String, String> filenameAndCommentDic = new Dictionary<String, String>();

            String projfectName = Context.Project.ProjectFile.Name.Substring(0, Context.Project.ProjectFile.Name.LastIndexOf("."));
            Boolean isDrawing = false;
            foreach (Object obj in SyncInfo.FilesToUpload.Keys)
            {

                DXFile dxFile = obj as DXFile;
                if (dxFile != null)
                {
                    // Only ProjectFile and RunReport add entries. DesignHtmlReport only sets
                    // isDrawing, and the other calc types add nothing.
                    if (dxFile.Mapping.Calc == Calc.None)
                        continue;

                    if (dxFile.Mapping.Calc == Calc.DesignHtmlReport)
                        isDrawing = true;

                    if (dxFile.Mapping.Calc == Calc.ProjectFile)
                        filenameAndCommentDic.Add(Context.Project.ProjectFile.Name.ToLower(), dxFile.Comment);

                    else if (dxFile.Mapping.Calc == Calc.RunReport)
                    {
                        String name = projfectName + "." + dxFile.Options.First().Value.OutputReportName;
                        name += ".xls";

                        filenameAndCommentDic.Add(name.ToLower(), dxFile.Comment);
                    }
                }               
                else // AuxiliaryFile
                {
                    // Every key that is not a DXFile is taken to be an AuxiliaryFile here.
                    AuxiliaryFile auxiliryFile = obj as AuxiliaryFile;
                    String[] fileNamePath = auxiliryFile.Path.Split('\\');
                    String file = (projfectName + "." + fileNamePath[fileNamePath.Length - 1]).ToLower();

                    // The name is already lower-case at this point, so a template with any case of
                    // the .xlt extension is listed under the .xls name of the report it produces.
                    if (file.EndsWith(".xlt"))
                        file = file.Substring(0, file.LastIndexOf(".")) + ".xls";
                    
                    filenameAndCommentDic.Add(file.ToLower(), auxiliryFile.Comment);
                }

            }

            //upload zip file
            ProgressObserversManager.NotifyProgress(new SyncProgressMessage("Uploading zip file", "", SyncProgressState.InProgress, 0, this.SystemName, this.ConnectorType));

            // The result and rc of the helper become the result of the zip step.
            return FilesUploaderHelper.ZipAndUploadDirectory(CommonHelper.ZipTmpPath, projfectName, filenameAndCommentDic, isDrawing, ref errMsg, ref rc);
        }

        #endregion Internal Methods

        #region Internal Virtual Methods

        /// <summary>
        /// Virtual so the action check can be changed. ProcessDxFileToUpload compares this text
        /// against the UploadFile action's name.
        /// </summary>
        internal virtual String GetDxFileAction(DXFile dxFile)
        {
            return dxFile.Mapping.Action.ToString();
        }

        /// <summary>
        /// Handles one DXFile. It looks up its selected path, reports progress and passes it to the
        /// FilesUploaderHelper method for its calc type, along with the current upload mode. The
        /// progress text says "Uploading" in OneAfterTheOther mode and "Processing" in any other
        /// mode. A helper failure returns false with the helper's rc and errMsg. No-op calc types
        /// return true.
        /// </summary>
        internal virtual Boolean ProcessDxFileToUpload(String listName, DXFile dxFile, ref String errMsg, ref ReturnCode rc)
        {
            // The dxFile must be a key of FilesToUpload; otherwise the indexer throws.
            String selectedFile = SyncInfo.FilesToUpload[dxFile];

            // Only UploadFile mappings are uploaded. Others are logged and skipped, and the skip
            // counts as success so the loop goes on.
            if (GetDxFileAction(dxFile) != Consts.Xml.Action.UploadFile.ToString())
            {
                Logger.WriteWarning("DxFile action " + GetDxFileAction(dxFile) + " is not valid");
                return true;
            }

            // Starts from the description of the option whose template matches the selected path,
            // which may be empty. A first option of the drawing type replaces it with a fixed
            // label. Options must not be empty for First() to succeed.
            String fileDescription = GetFileDescription(dxFile, selectedFile);
            if (dxFile.Options.First().Value.Type == "Solbetia DesignXpert Drawing")
            {
                fileDescription = "Solbetia DesignXpert Drawing";
            }

            if (UploadFilesMode == UploadFilesMode.OneAfterTheOther)
                ProgressObserversManager.NotifyProgress(new SyncProgressMessage("Uploading " + fileDescription, "", SyncProgressState.InProgress, 0, this.SystemName, this.ConnectorType));
            else
                ProgressObserversManager.NotifyProgress(new SyncProgressMessage("Processing " + fileDescription, "", SyncProgressState.InProgress, 0, this.SystemName, this.ConnectorType));

            switch (dxFile.Mapping.Calc)
            {
                case Calc.ConfigSets:
                    // Config sets are built in TempFolderPath before upload.
                    if (!FilesUploaderHelper.UploadCiscoConfigSetsFile(dxFile, TempFolderPath, ref rc, ref errMsg, this.UploadFilesMode))
                        return false;
                    break;
                case Calc.ProjectFile:

                    // Only the project file upload gets the list name and the size limit.
                    if (!FilesUploaderHelper.UploadProjectFile(listName, dxFile, MaxUploadFileSize, ref rc, ref errMsg, this.UploadFilesMode))
                        return false;
                    break;

                case Calc.RunReport:

                    bool isExcelXmlReport = IsExcelXmlReport(dxFile);
                    if (!FilesUploaderHelper.UploadReportFile(dxFile, selectedFile, ref rc, ref errMsg, isExcelXmlReport, this.UploadFilesMode))
                    {
                        // A report failure while cancel is pending is turned into
                        // Cancel, so the user sees a cancel and not an error.
                        if (this.ToCancelSync == true)
                        {
                            Logger.WriteInfo("Upload report " + selectedFile + " canceled");
                            rc = ReturnCode.Cancel;
                        }
                        else
                        {
                            Logger.WriteInfo("Upload report " + selectedFile + " failed");
                        }
                        return false;
                    }
                    else
                    {
                        Logger.WriteInfo("Upload report " + selectedFile + " completed successfully");
                    }

                    break;

                case Calc.StaticFile:

                    if (!FilesUploaderHelper.UploadStaticFile(dxFile, ref rc, ref errMsg, this.UploadFilesMode))
                        return false;
                    break;

                case Calc.DesignHtmlReport:
                    if (!FilesUploaderHelper.UploadDesignHtmlReport(dxFile, ref rc, ref errMsg, this.UploadFilesMode))
                    {
                        return false;
                    }
                    break;

                // Calc types with no upload path count as success, so the loop moves on to the
                // next file.
                case Calc.None:
                default:
                    Logger.WriteDebug("do nothing");
                    break;
            }

            return true;
        }

        /// <summary>
        /// Looks only at the option at index 0 and compares its type string exactly, with case.
        /// </summary>
        private bool IsExcelXmlReport(DXFile dxFile)
        {
            if (dxFile.GetOption(0).Type == "Excel Xml Report")
                return true;
            return false;
        }

        /* When file type is .XLT/.XLTX/.DOT/.DOTX, generate Excel report.
         * Else upload the auxiliary file specified by the object param */
        internal virtual Boolean ProcessAuxiliaryFileToUpload(Object obj, ref String errMsg, ref ReturnCode rc)
        {
            // The template check uses the path's suffix exactly as written, with case. A path
            // ending in an upper-case extension therefore takes the plain upload path.
            AuxiliaryFile auxiliryFile = obj as AuxiliaryFile;
            Boolean isBOM = auxiliryFile.Path.EndsWith(".xlt") ||
                auxiliryFile.Path.EndsWith(".xltx") ||
                auxiliryFile.Path.EndsWith(".dot") ||
                auxiliryFile.Path.EndsWith(".dotx");

            // The progress text shows the configured description for plain files and the bare file
            // name for templates.
            String comment = "";
            if (isBOM == false)
                comment = auxiliryFile.Description;
            else
            {
                String[] fileNamePath = auxiliryFile.Path.Split('\\');
                comment = fileNamePath[fileNamePath.Length - 1];
            }

            ProgressObserversManager.NotifyProgress(new SyncProgressMessage(((this.UploadFilesMode == UploadFilesMode.OneZipFile) ? "Processing " + comment : "Uploading " + comment), "", SyncProgressState.InProgress, 0, this.SystemName, this.ConnectorType));
            
            if (isBOM)
            {
                Boolean success = ProcessAuxiliaryFileToUploadAsReport(auxiliryFile, ref errMsg, ref rc);
                // Only a template that was not found, with a message template set on Context, gets
                // its errMsg replaced. That template is formatted with the file name alone.
                if (!success && !String.IsNullOrEmpty(Context.ReportNotFoundErrorMessage) && rc == ReturnCode.ErrorFileNotFound)
                {
                    String[] fileNamePath = auxiliryFile.Path.Split('\\');
                    errMsg = String.Format(Context.ReportNotFoundErrorMessage, fileNamePath[fileNamePath.Length - 1]);
                }
                return success;
            }
            
            // A plain file that fails while a cancel is pending is reported as Cancel. Otherwise
            // the helper's rc is kept.
            if (!FilesUploaderHelper.UploadAuxiliaryFile(auxiliryFile.Path, ref rc, ref errMsg, this.UploadFilesMode))
            {
                if (this.ToCancelSync == true)
                {
                    Logger.WriteInfo("Upload file " + auxiliryFile.Path + " canceled");
                    rc = ReturnCode.Cancel;
                }
                else
                {
                    Logger.WriteInfo("Upload file " + auxiliryFile.Path + " failed");

                }
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Wraps a template file in a temporary DXFile so that it goes through the normal report
        /// upload. The DXFile has one option keyed by the template path, an UploadFile action, a
        /// RunReport calc, and an output name equal to the file name without its extension.
        /// Example: "C:\t\Parts.xlt" gives "Parts". The helper's rc is returned unchanged, with no
        /// conversion to Cancel.
        /// </summary>
        private bool ProcessAuxiliaryFileToUploadAsReport(AuxiliaryFile auxFile, ref string errMsg, ref ReturnCode rc)
        {
            DXFile dxFile = new DXFile();
            dxFile.Options = new SortedDictionary<string, DXFile.Option>();
            var fileNamePath = auxFile.Path.Split('\\');
            String outputReportName = fileNamePath[fileNamePath.Length - 1];
            // The caller has already matched a dotted extension, so LastIndexOf finds a dot here.
            outputReportName = outputReportName.Substring(0, outputReportName.LastIndexOf("."));

            DXFile.Option opt = new DXFile.Option()
            {
                Description = "BOM",
                OutputReportName = outputReportName,
                OutputType = "",
                SystemApiName = "",
                Template = auxFile.Path,
                Type = "Excel Report"
            };
            dxFile.Options.Add(auxFile.Path, opt);

            dxFile.Mapping = new DXFile.ObjectMapping()
            {
                Action = Consts.Xml.Action.UploadFile,
                Calc = Consts.Xml.Calc.RunReport,
                SourceObjectName = "DesignDocument",
                Storage = "",
                TargetObjectName = ""
            };
            dxFile.Comment = auxFile.Comment;

            // Passed as a non-XML report, with the template path as the selected file.
            return FilesUploaderHelper.UploadReportFile(dxFile, auxFile.Path, ref rc, ref errMsg, false, this.UploadFilesMode);
        }

        #endregion Internal Methods

        #region Protected Virtual Methods
        
        /// <summary>
        /// Returns the description of the first option whose template equals selectedFile, using an
        /// exact string comparison. Returns an empty string when none matches.
        /// </summary>
        internal String GetFileDescription(DXFile dxFile, String selectedFile)
        {
            foreach (DXFile.Option opt in dxFile.Options.Values)
            {
                if (opt.Template == selectedFile)
                    return opt.Description;
            }
            return "";
        }
        
        /// <summary>
        /// Convenience overload with no observer and no SyncInfo, so the prepare hook always builds
        /// the SyncInfo from the arguments. The output-window message is discarded. Its parameter
        /// order differs from the full overload.
        /// </summary>
        public Boolean Synchronize(String rootUrl,
            String listName,
            List<System.IO.FileInfo> auxiliaryFiles,
            Boolean synchronizeLineItems, 
            MetadataSynchDirection direction,
            ref String errMsg, ref ReturnCode rc)
        {
            String errMsgToOutputWindow = ""; 
            return Synchronize(rootUrl, listName, null, null, synchronizeLineItems, auxiliaryFiles, direction, ref errMsg, ref rc, ref errMsgToOutputWindow);
        }

        /// <summary>
        /// Runs the full flow: availability check, project save, pre-sync hook, project file
        /// checks, configured methods, metadata pull, save, metadata push, and the before, during
        /// and after upload stages, then label invalidation. Each stage stops the run on failure.
        /// The observer is attached for the length of the call. The finally block reports any
        /// failure to it and detaches it on every path.
        /// </summary>
        public virtual Boolean Synchronize(String rootUrl,
            String listName,
            SyncProgressObserver observer,
            SyncInfo syncInfo,
            Boolean synchronizeLineItems, 
            List<System.IO.FileInfo> auxiliryFiles,
            MetadataSynchDirection direction,
            ref String errMessage, 
            ref ReturnCode rc, 
            ref String errorMessageToOutputWindow)
        {
            // Clears the outputs first, so that a message left from a previous run cannot be shown
            // by the finally block.
            rc = ReturnCode.Success;
            errorMessageToOutputWindow = "";
            errMessage = "";
            this.NotifyProgressThatMetadataSynchronized = false;

            Boolean success = true;

            try
            {
                // When a SyncInfo is supplied, the direction, line-item flag and auxiliary file
                // arguments are ignored and the given object is used as is.
                if (syncInfo == null)
                {
                    this.PrepareDefaultSynchInfoDelegateMethod(ref syncInfo);
                    syncInfo.MetadataSyncDirection = direction;
                    syncInfo.SynchronizeLineItems = synchronizeLineItems;

                    if (auxiliryFiles != null)
                    {
                        foreach (FileInfo fi in auxiliryFiles)
                        {
                            // Each file is keyed by a new AuxiliaryFile, with its full path as the
                            // value, and stored with DefaultStorage.
                            var ty = new AuxiliaryFile(fi.FullName, fi.Name, this.DefaultStorage);
                            syncInfo.FilesToUpload.Add(ty, ty.Path);
                        }
                    }
                }
                this.SyncInfo = syncInfo;

                // Clears any cancel request left over from an earlier run before any file work
                // starts.
                this.ToCancelSync = false;
                this.ProgressObserversManager.AttachObserver(observer);
                this.ProgressObserversManager.NotifyProgress(
                    new SyncProgressMessage
                    {
                        Message = "Check network conectivity...",
                        State = SyncProgressState.Initialize
                    });
                this.ProgressObserversManager.NotifyProgress(
                    new SyncProgressMessage
                    {
                        Message = "Check if " + SystemName + " is available...",
                        State = SyncProgressState.Initialize
                    });
                // The availability hook is optional. When it fails without an access-rights code
                // and without a message, its result is replaced by a generic "not responding" code
                // and message. Example: rc ErrorNoConnection with an empty message becomes
                // ErrorSystemNotResponse.
                if (CheckIsCloudAvailableDelegateMethod != null && CheckIsCloudAvailableDelegateMethod(Context, ref errMessage, ref rc) == false)
                {
                    if (rc != ReturnCode.ErrorInsufficientAccessRights && String.IsNullOrEmpty(errMessage))
                    {
                        rc = ReturnCode.ErrorSystemNotResponse;
                        errMessage =  String.Format(Helper.Instance.GetResourceKey("SYSTEM_NOT_RESPONSE"), SystemName);
                    }
                    Logger.WriteError("IsCloudAvailable : False");
                    success = false;
                    return false;
                }

                this.ProgressObserversManager.NotifyProgress(
                    new SyncProgressMessage
                    {
                        Message = "Saving the project...",
                        State = SyncProgressState.Initialize
                    });

                // we have to save the project data into NPZ file because
                // - we need to upload the NPZ file to Solbetia Cloud
                // - the user can make changes on the project (e.g. number of concerns, project note) and then synchronize or check in the project
                //   without saving the project. The changes will not go to the NPZ file and hence will not go to the Solbetia Cloud
                SaveProjectResult saveResult = this.Context.Project.SaveProject();
                // Builds the same first-line failure message as AddResynchRecommendation, but
                // without a recommendation, and returns ErrorProjectNotSaved.
                if (saveResult != SaveProjectResult.OK)
                {
                    string msg = Helper.Instance.GetResourceKey("UPLOAD_FAILED_PROJECT_NOT_SAVED");
                    if (this.ConnectorType == Consts.ConnectorType.CRM)
                    {
                        errMessage = String.Format(Helper.Instance.GetResourceKey("SYNCHRONIZATOIN_FAILED"), this.SystemName, msg);
                    }
                    else
                    {
                        errMessage = String.Format(Helper.Instance.GetResourceKey("CHECK_IN_FAILED"), CheckInText, this.SystemName, msg);
                    }
                    rc = ReturnCode.ErrorProjectNotSaved;
                    success = false;
                    return success;                    
                }

                // The pre-sync hook runs only after the project is saved, so it sees the saved
                // file.
                if (!this.PreSynchronizationDelegateMethod(rootUrl, listName, ref errMessage, ref rc))
                {
                    success = false;
                    return success;
                }

                // validate before upload project file
                FileInfo projectDxFile = this.Context.Project.ProjectFile;
                // The project file checks run only when the context has a project file and at
                // least one queued DXFile is of the ProjectFile calc.
                IEnumerable<object> projectFiles = this.SyncInfo.FilesToUpload.Keys.Where(
                    (object keyEntry) => (keyEntry is DXFile && (keyEntry as DXFile).Mapping.Calc == Calc.ProjectFile));
                if ((projectDxFile != null) && (projectFiles.Count() > 0))
                {
                    String projFile = projectDxFile.FullName;

                    // An oversized project file stops the run before any upload.
                    // GenerateUploadResultMessageBase puts the wrapped size message into
                    // errMessage.
                    if (!CommonHelper.CheckFileSize(projFile, this.MaxUploadFileSize))
                    {
                        Logger.WriteError("Upload failed because of file size");
                        rc = ReturnCode.ErrorFileSize;
                        GenerateUploadResultMessageBase(projFile, rc, ref errMessage);
                        success = false;
                        return success;
                    }

                    try
                    {
                        // A throwing validator becomes ErrorProjectValidation with the exception text.
                        // Success is not cleared on this path, so the finally block shows no error
                        // for it.
                        if (!this.ValidateProjectDelegateMethod(projFile, ref rc, ref errMessage))
                        {
                            success = false;
                            return success;
                        }
                    }
                    catch (Exception e)
                    {
                        rc = ReturnCode.ErrorProjectValidation;
                        Logger.WriteError(e);
                        errMessage = "Failed to execute validation method.\nError Message: " + e.Message ;
                        return false;
                    }
                }

                // Runs each configured static method in order. Its assembly path is tried as given
                // and, if that file does not exist, under BinPath. A method that cannot be invoked
                // stops the run with ErrorFailedInvokeMethod and no message.
                var bsis = DependencySynchronizerHelper.GetInvokeBeforeSyncItems(Context.SystemXmlPath);
                if (bsis != null && bsis.Count > 0)
                {
                    foreach (BaseXml.InvokeBeforeSyncInfo bsi in bsis)
                    {
                        string targetDLL = bsi.Assembly;
                        if (!CommonHelper.IsFileExist(targetDLL))
                        {
                            targetDLL = Context.BinPath + "\\" + bsi.Assembly;
                        }

                        Object ret = null;
                        if (!CommonHelper.InvokeStaticBoolMethod(targetDLL, bsi.Class, bsi.Method, ref ret))
                        {
                            Logger.WriteError("Fail to invoke method:" + targetDLL + "." + bsi.Class + "." + bsi.Method);
                            rc = ReturnCode.ErrorFailedInvokeMethod;
                            success = false;
                            return success;
                        }

                        // The invoked method returns a bool. Its text form is "True" or "False",
                        // so this comparison with "false" ignores case.
                        if (String.Equals(ret.ToString(), "false", StringComparison.OrdinalIgnoreCase))
                        {
                            success = false;
                            return success;
                        }
                    }
                }

                // Total used for progress: one step per selected and auxiliary file, plus one for
                // hidden files and one for CRM. Example: 3 selected, 2 auxiliary, hidden files
                // present, CRM connector gives 7.
                int numSteps = SyncInfo.NumSelectedFiles + SyncInfo.NumAuxiliaryFiles;
                if (this.NumHiddenDxFile > 0)
                    numSteps++;
                if (this.ConnectorType == Consts.ConnectorType.CRM)
                    numSteps++;

                this.ProgressObserversManager.NotifyProgress(new SyncProgressMessage(SyncProgressMessage.Messages.Starting, "", SyncProgressState.Start, numSteps, this.SystemName, this.ConnectorType));

                // Complete runs both directions, pulling from the system first. System2Project
                // runs only the pull, and Project2System only the push.
                if (SyncInfo.MetadataSyncDirection == MetadataSynchDirection.Complete || SyncInfo.MetadataSyncDirection == MetadataSynchDirection.System2Project)
                {
                    if (!SynchFromSystemToClientDelegateMethod(ref errMessage, ref rc))
                    {
                        success = false;
                        return success;
                    }

                }

                // Saves again between the pull and the push. Unlike the first save, its result is
                // not checked.
                Context.Project.SaveProject();

                if (SyncInfo.MetadataSyncDirection == MetadataSynchDirection.Complete || SyncInfo.MetadataSyncDirection == MetadataSynchDirection.Project2System)
                {
                    if (!SynchAttributesFromClientToSystemDelegateMethod(ref errMessage, ref rc, ref errorMessageToOutputWindow))
                    {
                        success = false;
                        return success;
                    }
                }

                // The three upload stages run in order, and the first one that fails ends the run
                // with its rc and message.
                if (!BeforeUploadAllFilesToCloudSystemDelegateMethod(ref errMessage, ref rc))
                {
                    success = false;
                    return success;
                }

                Logger.WriteInfo("Start upload files to system");
                if (!this.UploadFilesToSystem(listName, ref errMessage, ref rc))
                {
                    success = false;
                    return success;
                }

                if (!AfterUploadAllFilesToCloudSystemDelegateMethod(ref errMessage, ref rc))
                {
                    success = false;
                    return success;
                }

                // The outcome is only logged and does not change the result of the run.
                if (Context.Project.InvalidateProjectLabels())
                {
                    Logger.WriteDebug("InvalidateProjectLabels() - complete successfully");
                }
                else
                {
                    Logger.WriteError("InvalidateProjectLabels() - failed.");
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception makes the run fail. The message shown is whatever an earlier stage
                // had already put in errMessage, which may be nothing.
                Logger.WriteError(e);
                success = false;
                return success;
            }
            finally
            {
                // Runs only for failures that cleared success. The validation-exception path keeps
                // success true, so its message is not shown here and goes back to the caller
                // instead.
                if (success == false)
                {
                    string msgTitle = "";

                    // Reads the caption from a fresh XML reader. When no caption is configured,
                    // both connector branches build the same adapter caption from SystemName.
                    BaseXml xml = new BaseXml(this.Context.SystemXmlPath);
                    if (String.IsNullOrEmpty(xml.DefaultErrorCaption))
                    {
                        if (ConnectorType == Consts.ConnectorType.CRM)
                        {
                            msgTitle = string.Format("Solbetia adapter for {0}", SystemName);

                        }
                        else
                        {
                            msgTitle = string.Format("Solbetia adapter for {0}", SystemName);

                        }
                    }
                    else
                        msgTitle = xml.DefaultErrorCaption;

                    // For ECM with an access-rights error, when default messages are enabled, the
                    // message is replaced by the permission-denied text.
                    if (this.ConnectorType == Consts.ConnectorType.ECM
                        && rc == ReturnCode.ErrorInsufficientAccessRights && xml.GenerateDefaultErrorMessage)
                    {
                        errMessage = String.Format(Helper.Instance.GetResourceKey("ECM_PERMISSION_DENIED_MESSAGE"), "check in", "to " + SystemName);
                    }

                    if (!String.IsNullOrEmpty(errMessage))
                    {
                        this.ProgressObserversManager.NotifyProgress(new SyncProgressMessage(errMessage, msgTitle, SyncProgressState.Failed, 0, this.SystemName, this.ConnectorType));
                        // After it is shown, the message is cleared, so a caller of a failed run
                        // gets an empty errMessage and should rely on rc.
                        errMessage = "";
                    }
                }

                // Runs on every exit path. It detaches the observer and resets both flags so the
                // next run starts clean.
                this.ProgressObserversManager.DetachObserver(observer);
                this.ToCancelSync = false;
                this.NotifyProgressThatMetadataSynchronized = false;
            }
        }

        /// <summary>
        /// Cancel the upload files to Cloud operation
        /// </summary>
        internal void CancelSync()
        {
            // Set before anything else, so the upload loop sees the request at its next check even
            // when no worker thread is tracked. In that case the user is asked there.
            this.ToCancelSync = true;

            // With a live worker thread, the thread is suspended while the user is asked. A yes
            // resumes it and then aborts and joins it, and signals the context's event. A no
            // clears the flag and lets the thread continue.
            if (this.Context.TaskCancellationManager != null
                && this.Context.TaskCancellationManager.MyThread != null
                && this.Context.TaskCancellationManager.MyThread.IsAlive == true)
            {
                this.Context.TaskCancellationManager.MyThread.Suspend();
                if (AskIfToCancel() == true)
                {
                    this.Context.TaskCancellationManager.MyThread.Resume();
                    this.Context.TaskCancellationManager.MyThread.Abort();
                    this.Context.TaskCancellationManager.MyThread.Join();
                    this.Context.TaskCancellationManager.AutoResetEvent.Set();
                }
                else
                {
                    this.ToCancelSync = false;
                    this.Context.TaskCancellationManager.MyThread.Resume();
                }
            }

        }

        /// <summary>
        /// Exposes the same locked flag through the base-class contract.
        /// </summary>
        public override Boolean CheckIfToCancelSync()
        {
            return this.ToCancelSync;
        }

        /// <summary>
        /// Each read and write takes _lock, because CancelSync and the upload loop can run on
        /// different threads.
        /// </summary>
        internal Boolean ToCancelSync
        {
            get
            {
                lock (_lock)
                {
                    return _toCancelSync;
                }
            }
            set
            {
                lock (_lock)
                {
                    _toCancelSync = value;
                }
            }
        }

        /// <summary>
        /// Calls the hook directly, with no null check, and returns its result and outputs
        /// unchanged.
        /// </summary>
        public Boolean GetSystemURLAfterSynch(ref String url, ref String errMsg, ref ReturnCode rc)
        {
            return GetSystemURLAfterSynchDelegateMethod(ref url, ref errMsg, ref rc);
        }

        #endregion Protected Virtual Methods
    }
}
