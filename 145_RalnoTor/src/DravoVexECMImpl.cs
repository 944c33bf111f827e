/*
 * Implements IECM for a cloud service whose working path zips and uploads a project folder.
 * ZipAndUploadDirectory first refreshes the drawings XML kept in a project attribute. It then
 * classifies each file in the folder, builds an UploadData and runs DoUploadData on a worker
 * thread while the calling thread waits. DoUploadData reuses or fetches a token cached in the
 * context's Credentials, uploads, and on an authorization error retries once with a new token. The
 * context is held in a static field, and the settings XML is loaded lazily on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using System.IO;
using DravoVex.Client.classes;
using System.Text;
using static DravoVex.Client.classes.UploadData;
using RenveRix.common;
using JalreTix;
using Consts = RenveRix.common.Consts;
using System.Threading;

namespace RalnoTor
{
    /// <summary>
    /// The Xml and DrawingStateAttribute properties read through the static context, so they work
    /// only after a constructor has stored it.
    /// </summary>
    public class DravoVexECMImpl : IECM
    {
        /// <summary>
        /// Carries the outcome of DoUploadData from the worker thread back to
        /// ZipAndUploadDirectory. Until a field is set it means failure with a Success code, so a
        /// result returned early still reports Result false.
        /// </summary>
        private class UploadDataResult
        {
            internal bool Result = false;
            internal string ErrorMessage = "";
            internal Consts.ReturnCode RC = Consts.ReturnCode.Success;
        }
        /// <summary>
        /// Name of the project attribute group for this module's values: a dot, the SystemName from
        /// the settings XML, then ECM. With SystemName Abc it is .AbcECM. The first read loads the
        /// settings XML.
        /// </summary>
        public string CloudGroupAttrName
        {
            get
            {
                return "." + Xml.SystemName + "ECM";
            }
        }

        /// <summary>
        /// Built the same way as CloudGroupAttrName, with the suffix SelectedMandatoryFiles.
        /// </summary>
        public string SelectedMandatoryFilesAttrName
        {
            get
            {
                return "." + Xml.SystemName + "SelectedMandatoryFiles";
            }
        }

        /// <summary>
        /// Attribute inside the CloudGroupAttrName group that stores the drawings XML produced by
        /// DrawingsHelper.
        /// </summary>
        public string DrawingsStateAttribute
        {
            get
            {
                return "." + Xml.SystemName + "DrawingsState";
            }
        }

        /// <summary>
        /// Static, so every instance shares it, and each new instance replaces the context that all
        /// the others see.
        /// </summary>
        private static Context _context;

        /// <summary>
        /// Built from the context's SystemXmlPath on first access and cached in _xml. A later
        /// change to that path is not picked up by this instance.
        /// </summary>
        private ECMXml Xml //The reason why not creating the xml object in "constractor is that xml object was not initilized yet in time
        {
            get
            {
                if(_xml == null) 
                _xml = new ECMXml(_context.SystemXmlPath);

                return _xml;
            }
        }

        private ECMXml _xml = null;

        /// <summary>
        /// Only stores the context in the shared static field; settings and drawings are read
        /// later, on demand.
        /// </summary>
        public DravoVexECMImpl(Context context)
        {
            _context = context;

        }

        /// <summary>
        /// Returns the drawings XML stored on the project. When the attribute is missing or empty,
        /// it generates XML from the current drawings, with each selected and no comments, and
        /// stores it. A read can therefore change the project, and callers get non-empty XML.
        /// </summary>
        private string DrawingStateAttribute
        {
            get
            {
                string xmlDrawings =  _context.Project.GetAttributeValue(CloudGroupAttrName, DrawingsStateAttribute);
                if(string.IsNullOrEmpty(xmlDrawings))
                {
                    xmlDrawings = DrawingsHelper.GenerateDefaultDrawingsXml(_context);
                    _context.Project.SetAttributeValue(CloudGroupAttrName, DrawingsStateAttribute, xmlDrawings);
                }
                return xmlDrawings;
            }
        }

        #region IECM Members
        /// <summary>
        /// Uploads the files directly inside directoryPath as one UploadData; Directory.GetFiles
        /// does not descend into subfolders. It returns the upload result and passes the message
        /// and return code back through errMsg and rc. The drawings attribute is refreshed and the
        /// project saved before any file is read. This brings selections and comments up to date
        /// for drawings added or removed since the last run.
        /// </summary>
        public bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref Consts.ReturnCode rc)
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("directoryPath: " + directoryPath + ",zipFileName: "+zipFileName);
            string userName = "";
            string password = "";
            // These credentials are used only if DoUploadData has no cached token or the cached
            // token is rejected.
            _context.Application.GetUserCredentials(ref userName, ref password);

            int maxUploadFileSize = Xml.MaxUploadFileSize;

            List<UploadFileItem> filesToUpload = new List<UploadFileItem>();
            string[] allFiles = Directory.GetFiles(directoryPath);

            //Update the drawings.xml attribute - to include new drawings and remove deleted
            string refreshedXml = DrawingsHelper.RefreshDrawings(_context,DrawingStateAttribute);

            // Stores the refreshed XML and saves the project, so the next read of
            // DrawingStateAttribute returns it.
            _context.Project.SetAttributeValue(CloudGroupAttrName, DrawingsStateAttribute, refreshedXml);
            _context.Project.SaveProject();


            // Reads the attribute again, which now returns the refreshed XML. It flattens that XML
            // into items whose DisplayName is the dotted path of drawing names.
            List<DrawingItem> drawingStateXml = DrawingsHelper.ParseDrawingsXml(DrawingStateAttribute);
            
            // Maps a drawing Id to its DisplayName for each drawing that has a matching file; the
            // upload receives it as DrawingIdDisplayName.
            Dictionary<int,string> drawingIdPath = new Dictionary<int, string>();

            foreach(string filePath in allFiles)
            {
                FileInfo fi = new FileInfo(filePath);
                
                    string comment = "";
                    string fullPath = "";
                    UploadFileItem.FileType fileType = UploadFileItem.FileType.Project;
                    bool isSelected = true;

                    // Files are classified only by how the lowercased name ends, and no dot is
                    // required, so plan.NPZ and xnpr both count as project files. Comments are
                    // looked up by the lowercased file name, so filesComments keys must be
                    // lowercase to match.
                    if (fi.Name.ToLower().EndsWith("npz") ||
                        fi.Name.ToLower().EndsWith("npr"))
                    {
                        fileType = UploadFileItem.FileType.Project;
                        fullPath = fi.FullName;
                        if (filesComments.ContainsKey(fi.Name.ToLower()))
                        {
                            comment = filesComments[fi.Name.ToLower()];
                        }
                    }
                    else if (fi.Name.ToLower().EndsWith("xls"))
                    {
                        fileType = UploadFileItem.FileType.BOM;
                        fullPath = fi.FullName;
                        if (filesComments.ContainsKey(fi.Name.ToLower()))
                        {
                            comment = filesComments[fi.Name.ToLower()];
                        }
                    }
                    else if(fi.Name.ToLower().EndsWith("xml"))
                    {
                        // Report XML files never receive a comment from filesComments.
                        fileType = UploadFileItem.FileType.ReportXML;
                        fullPath = fi.FullName;
                    }
                    else // Must be drawing - set drawing flag only for actually uploaded drawings
                    {
                        fileType = UploadFileItem.FileType.DrawingImage;
                        fullPath = fi.FullName;
                        // Strips only the last extension, so Plan.Floor1.png gives Plan.Floor1.
                        // For a name without a dot, LastIndexOf returns -1 and Substring throws.
                        string drawingName = fi.Name.Substring(0, fi.Name.LastIndexOf("."));



                        // Matches the base name against the dotted DisplayName, so Plan.Floor1
                        // matches drawing Floor1 under Plan. The first match supplies the flag and
                        // comment. A file with no matching drawing stays selected with no comment
                        // and is left out of drawingIdPath. Two files with the same base name map
                        // to the same Id, and the second Add throws.
                        foreach(DrawingItem d in drawingStateXml)
                        {
                            if(d.DisplayName == drawingName)
                            {
                                isSelected = d.IsSelected;
                                comment = d.Comment;
                                drawingIdPath.Add(d.Id, d.DisplayName);
                                break;
                            }

                        }

                    }

                    // Every file is added whether selected or not, and the flag travels with the
                    // item.
                    UploadFileItem ufi = new UploadFileItem()
                    {
                        Comment = comment,
                        FullPath = fullPath,
                        IsSelected = isSelected,
                        TypeFile = fileType
                    };

                    filesToUpload.Add(ufi);
                
            }

                // ZipFileName is built from the folder and the project name. With C:\out and
                // project Tower it is C:\out\Tower.zip, which sits inside the folder being
                // uploaded.
                UploadData data = new UploadData()
                {
                    FilesToUpload = filesToUpload,
                    FolderName = directoryPath,
                    MaxFileSize = Xml.MaxUploadFileSize,
                    Password = password,
                    Username = userName,
                    ZipFileName = directoryPath + "\\" + _context.Project.ProjectName + ".zip",
                    DrawingIdDisplayName = drawingIdPath
                
            };


                // BeginAction and EndAction bracket the whole upload under DX_CLOUD_TRANSACTION.
                // EndAction runs even when an exception leaves the try.
                try
                {
                _context.Application.BeginAction(DravoVexConsts.DX_CLOUD_TRANSACTION);
                    UploadDataResult result = new UploadDataResult();
                    // The context must carry a TaskCancellationManager on entry. The finally block
                    // sets it to null, so one must be assigned again before each call.
                    _context.TaskCancellationManager.AutoResetEvent = new AutoResetEvent(false);
                    // The upload runs on a thread held by the manager. This thread blocks on the
                    // event until the worker sets it, so result is read only after the worker has
                    // written it.
                    _context.TaskCancellationManager.MyThread = new Thread(() =>
                    {                      

                       result = DoUploadData(data);
                        
                        _context.TaskCancellationManager.AutoResetEvent.Set();
                    });
                    _context.TaskCancellationManager.MyThread.Start();
                    _context.TaskCancellationManager.AutoResetEvent.WaitOne();

                    errMsg = result.ErrorMessage;
                    rc = result.RC;
                    return result.Result;
                }
                finally
                {
                    _context.Application.EndAction(DravoVexConsts.DX_CLOUD_TRANSACTION);
                _context.TaskCancellationManager = null;

            }
        }

        /// <summary>
        /// Waits one second and logs the selected files. It then uploads with the token cached in
        /// the context's Credentials, first fetching and caching one if none is cached. If that
        /// first fetch fails, it returns at once with the client's message and code and Result
        /// false.
        /// </summary>
        private UploadDataResult DoUploadData(UploadData data)
        {
            System.Threading.Thread.Sleep(1000);
            UploadDataResult result = new UploadDataResult();
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            LogData(data);

            string token = _context.Credentials.Token;

            bool OK = true;

            if (string.IsNullOrEmpty(token))
            {
                OK = Client.Instance.GetIdentityToken(data.Username, data.Password, ref token, ref rc, ref errMsg);

                if (!OK)
                {
                    result.ErrorMessage = errMsg;
                    result.RC = rc;
                    return result;
                }
                else
                    _context.Credentials.Token = token;
            }

            // Always uses the token held in Credentials, which is the one just fetched when none
            // was cached.
            OK = Client.Instance.UploadData(_context.Credentials.Token, data, ref rc, ref errMsg);

            if (!OK)
            {
                // Only an authorization failure leads to one new token request and one retry. Any
                // other failure code is returned as the client set it.
                if (rc == Consts.ReturnCode.ErrorAuthorization)
                {
                    //Reget token - user is probably logged in to another PC
                    OK = Client.Instance.GetIdentityToken(data.Username, data.Password, ref token, ref rc, ref errMsg);
                    if (OK)
                    {
                        _context.Credentials.Token = token;
                        OK =Client.Instance.UploadData(_context.Credentials.Token, data, ref rc, ref errMsg);
                    }
                }
            }

            // When the client left no message on failure, a generic one is supplied, so a failed
            // result always carries text.
            if (!OK)
            {
                if (string.IsNullOrEmpty(errMsg))
                    errMsg = "Save to Solbetia Cloud failed.";
            }
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Completed. Result:" + OK);

            // OK holds the last attempt's outcome, so after a retry it reports the retry.
            result.Result = OK;
            result.ErrorMessage = errMsg;
            result.RC = rc;
            return result;
        }

        /// <summary>
        /// Writes a single log entry listing only the selected files, followed by the user name,
        /// folder and zip name.
        /// </summary>
        private void LogData(UploadData data)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Sending data to Solbetia Cloud");
            sb.AppendLine("Files:");
            foreach (UploadFileItem item in data.FilesToUpload)
            {
                if (!item.IsSelected)
                    continue;
                sb.AppendLine("File -  " + item.FullPath + " Type - " + item.TypeFile.ToString() + " Comment - " + item.Comment);
            }
            
            sb.AppendLine("Username - " + data.Username + " Folder - " + data.FolderName + " Zip name - " + data.ZipFileName );
            ElterixLogger.Instance.DefaultLogger.WriteInfo(sb.ToString());
        }


        /// <summary>
        /// Exposes the instance itself as the underlying object.
        /// </summary>
        public object ECMUnderlineObject
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Checks availability by requesting a fresh token with the application's stored
        /// credentials, ignoring any cached token. rc and errMsg are reset first and then hold the
        /// client's values. On success the new token replaces the one in the given context's
        /// Credentials, which DoUploadData then reuses.
        /// </summary>
        public bool CheckIsCloudAvailable(Context context, ref string errMsg, ref Consts.ReturnCode rc)
        {
            string userName = "";
            string password = "";
            context.Application.GetUserCredentials(ref userName, ref password);
            string token = "";
            rc = Consts.ReturnCode.Success;
            errMsg = "";
            bool success = Client.Instance.GetIdentityToken(userName, password, ref token, ref rc, ref errMsg);

            if (success)
            {
                context.Credentials.Token = token;
                return true;
            }
            return false;

        }



        public bool UploadFile(string localFilePath, string destinationUrlPath, Dictionary<string, object> metaInfo, string comment, ref long fileId, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;            
        }

        public bool Login(string sharePointUrl, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool VerifyLogin(string sharePointUrl, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool CheckRootLibraryExist(string siteUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public string BuildURLDirectoriesPath(List<string> directories, ref string errMsg, ref Consts.ReturnCode rc,ref string pathResult)
        {
            return "";
        }

        public bool IsFileExist(string fileUrl, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }
        public bool GetListMetadata(string ecmRootUrl, string listName, ref string errMsg, ref Dictionary<string, RenveRix.common.ListColumnMetadata> metadata, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public Consts.UserDetails FindPerson(string personDetail)
        {
            return null;
        }

        public bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool DeleteAttachmentFromDocumentLibrary(string rootUrl, string listName, long documentId, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }
        
        public bool CheckOutProjectFile(string fileUrl, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool DiscardCheckOutProjectFile(string rootUrl, string fileUrl, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool GetLoggedOnUser(ref Consts.UserDetails user, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public string SafeFileName(string text)
        {
            return "";
        }

        public bool GetCheckInTypes(string rootUrl, string listName, ref List<Consts.CheckInType> checkInTypes, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool CheckOutFile(string localFilePath, string detinationUrl, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool CheckInFile(string localFilePath, string destinationUrl, string comment , object versionType, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool DiscardCheckOutFile(string localFilePath, string destinationUrl, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public bool GetRootDirectory(out string rootDirectory)
        {
            rootDirectory = "";
            return true;
        }

        public bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long id, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc, bool openProjectAfterDownload = true)
        {
            return true;
        }

        public bool MoveFileToWorkingFolder(string filePath, ref string newlocation, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }

        public string DateFormat
        {
            get
            {
                return "";
            }
        }

        public bool IsStorageExist
        {
            get
            {
                return false;
            }
        }

        public bool CanUploadAuxiliaryFiles
        {
            get
            {
                return true;
            }
        }

        public string GetECMCheckoutUsernameFormat(int userId, string username)
        {
            return "";
        }

        public bool IsValidUploadUrl(string url)
        {
            return true;
        }

        public bool CheckVersioningEnabled(string rootUrl, string listName, ref bool isEnable, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return false;
        }

        public bool GetVersions(string filePath, string listName, ref List<Consts.ECMVersionInfo> versions, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return false;
        }

        public bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return false;
        }

        public bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return false;
        }

        public bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return false;
        }

        public string ExtractLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            return "";
        }

        public string ExtractRelativeFoldersPath(string sharePointXmlPath, string fileUrl)
        {
            return "";
        }

        public string GetRootSiteUrl(string sharePointXmlPath, string fileUrl)
        {
            return "";
        }

        public string MakeUrlNoDotsInLibraryName(string sharePointXmlPath, string fileUrl, bool toAddFileName)
        {
            return "";
        }

        public List<EcmList> GetAllLists()
        {
            return new List<EcmList>();
        }

        public EcmList ExtractPhysicalLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            return new EcmList();
        }

        #endregion
    }
}
