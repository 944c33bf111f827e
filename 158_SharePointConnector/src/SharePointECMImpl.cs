/*
 * Connects the application's document-management interface to SharePoint. It logs in, keeps the
 * resulting network credentials, and uses them to upload and download files, check files in and
 * out, and read file status, versions, list metadata and users. Most operations split a file URL
 * into a root site URL, a library and a relative folder path with SharePointUrlHelper, then hand
 * the work to DocLibHelper or SharePointInfra. Login or VerifyLogin has to succeed before calls
 * that pass _userCredentials, though a few methods log in on their own while the credentials are
 * still null. The logged-on user and a user cache are kept between calls, and the cache is flushed
 * when the site URL changes.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuaraVo.ui;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using JalreTix;
using System.Security.Principal;
using System.Collections.Generic;
using System.Linq;

namespace SharePointConnector
{
    /// <summary>
    /// Every IECM operation here reads its paths from the shared context and the system XML it
    /// points to. The only per-instance state is the credentials, the current site URL, the
    /// logged-on user and the user cache.
    /// </summary>
    public class SharePointECMImpl : IECM
    {
        //---------------------------------------------------
        //----------------- Definitions ---------------------
        #region Private Definitions

        private string _currentSharePointURL = "";
        /// <summary>
        /// The field is static, so it is shared by all instances and by the static
        /// GetSharePointLoginName. Each constructor call replaces it.
        /// </summary>
        private static Context _context = null;
        /// <summary>
        /// Stays null until SharePointInfra.Login fills it through a ref argument. Almost every
        /// server call passes it, and several methods use a null value as the sign that no login
        /// has happened yet.
        /// </summary>
        internal System.Net.ICredentials _userCredentials;
        private QuaraVo.ui.customizer.InitWaitMsgForm _waitWindowMsg;
        /// <summary>
        /// Caches user lookups under the key username + "\" + domain, for example "user1\DOMAIN".
        /// Login and VerifyLogin clear it when the SharePoint URL changes, because the cached users
        /// belong to one site.
        /// </summary>
        private Dictionary<string, UserDetails> _users = new Dictionary<string, UserDetails>();
        #endregion
        //---------------------------------------------------
        //----------------------- Methods --------------------
        #region Public Methods (4)        
        #region StaticMethods
        public static string GetSharePointLoginName()
        {
            // With Windows default credentials no username is stored in the context, so the name
            // of the current process user is returned instead of the configured one.
            if (_context.Credentials.DefaultCredentials)
            {
                return Environment.UserName;
            }
            else
            {
                return _context.Credentials.Username;
            }
        }

        /// <summary>
        /// Returns null on a cache miss. The caller then fetches the user from SharePoint and
        /// stores it with AddUser.
        /// </summary>
        private UserDetails GetUser(string username, string domain)
        {
            // The key puts the username first and the domain second, the same order that AddUser
            // uses, so both methods must keep building it the same way.
            if (_users.ContainsKey(username + "\\" + domain))
            {
                return _users[username + "\\" + domain];
            }
            return null;
        }

        /// <summary>
        /// A key that is already present is left alone, so the first details stored for a user win
        /// and Add never throws on a duplicate key.
        /// </summary>
        private void AddUser(string username, string domain, UserDetails userDetails)
        {
            if (!_users.ContainsKey(username + "\\" + domain))
            {
                _users.Add(username + "\\" + domain, userDetails);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Every instance overwrites the static context, so the last one constructed decides the
        /// paths and credentials that all instances read.
        /// </summary>
        public SharePointECMImpl(Context context)
        {
            _context = context;
        }
        #endregion


        #region IMethods

        /// <summary>
        /// Checks the context and credentials, adds a scheme to the URL if it has none, then logs
        /// in through SharePointInfra, which stores the credentials in _userCredentials. On success
        /// it records the site URL and reloads the logged-on user. Errors are reported through
        /// errMsg and rc, and the method returns false without throwing.
        /// </summary>
        public bool Login(string sharePointUrl, ref string errMsg, ref ReturnCode rc)
        {
            // This check has to come first, because every later line reads _context.Credentials.
            if(_context == null)
            {
                errMsg = "Context is null";
                rc = ReturnCode.ErrorNullContext;
                return false;
            }

            // Explicit credentials need all three of username, password and domain. Default
            // credentials need none of them. A missing Credentials object fails in either mode.
            if ((_context.Credentials == null) ||
                (!_context.Credentials.DefaultCredentials && (string.IsNullOrEmpty(_context.Credentials.Username) ||
                string.IsNullOrEmpty(_context.Credentials.Password) || string.IsNullOrEmpty(_context.Credentials.Domain))))
            {
                errMsg = Helper.Instance.GetResourceKey("ECM_LOGIN_FAILED_MESSAGE");
                rc = ReturnCode.ErrorInvalidLogin;
                return false;
            }
            
            if (!sharePointUrl.ToLower().StartsWith("http://") && !sharePointUrl.ToLower().StartsWith("https://"))
            {
                sharePointUrl = "http://" + sharePointUrl;
            }

            // Default credentials are passed as a flag together with the stored username, password
            // and domain, and SharePointInfra decides which of them to use. A failure leaves
            // errMsg and rc as SharePointInfra set them.
            bool loginResult = SharePointInfra.Login(ref _userCredentials, _context.Credentials.DefaultCredentials, sharePointUrl, _context.Credentials.Username, _context.Credentials.Password, _context.Credentials.Domain, ref errMsg, ref rc);
            if(loginResult == false)
            {
                return false;
            }
            //SharePoint Url changed, cearing users cache.
            if(!string.IsNullOrEmpty(this._currentSharePointURL) && this._currentSharePointURL.ToLower() != sharePointUrl.ToLower())
            {
                // Clearing only happens when a previous URL exists and differs without regard to
                // case. The first login never clears the cache.
                _users.Clear();
            }
            
            // Records the normalized URL, with its scheme, so the next login compares like with
            // like.
            this._currentSharePointURL = sharePointUrl;
            
            
            if (loginResult)
            {
                // GetLoggedOnUserInner sets _loggedOnUser to null before it looks the user up, so
                // a user from a previous site never survives a login whose lookup fails.
                GetLoggedOnUserInner(ref _loggedOnUser);
            }
            return loginResult;
        }      

        /// <summary>
        /// Calls the internal VerifyLogin with silent set to true, so the login dialog is never
        /// shown from this path and the LoginResult it fills is thrown away.
        /// </summary>
        public bool VerifyLogin(string sharePointUrl, ref string errMsg, ref ReturnCode rc)
        {
            LoginResult loginResult = new LoginResult();
            return VerifyLogin(_context, sharePointUrl, ref loginResult, ref errMsg, ref rc, true);
        }

        public System.Net.ICredentials UserCredentials
        {
            get
            {
                return _userCredentials;
            }

            set
            {
                _userCredentials = value;
            }
        }

        /// <summary>
        /// Forwards the stored credentials. With no prior login they are null, and DocLibHelper
        /// decides the outcome.
        /// </summary>
        public bool CheckRootLibraryExist(string siteUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            return DocLibHelper.CheckLibraryExist(_userCredentials, siteUrl, listName, out errMsg, ref rc);
        }

        //Build directories path string of a specific file from database record, and adds main root path.
        public string BuildURLDirectoriesPath(List<string> directories, ref string errMsg, ref ReturnCode rc, ref string pathResult)
        {
             // errMsg is cleared up front, so a caller that gets "" back with an empty errMsg
             // knows an exception was caught and logged rather than reported through errMsg.
             errMsg = "";
            string urlResult = "";
            try
            {
                // Reads the configured target site and upload library from the system XML on every
                // call.
                SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);
                string path = "";
                // Joins the raw directory names with "/" for the creation call, so ["A", "B+C"]
                // becomes "A/B+C".
                foreach(string directory in directories)
                {
                    if(!string.IsNullOrEmpty(path))
                    {
                        path += "/";
                    }
                    path += directory;
                }

                // The folders are created on the server before the URL is built. pathResult is
                // filled by DocLibHelper, and a failure returns "" after logging the requested
                // path.
                if (!DocLibHelper.CreateURLDirectories(_userCredentials, sharePointXml.TargetUrl,
                    sharePointXml.UploadPhysicalLibraryName, path, ref pathResult, out errMsg, ref rc))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create URL Directories. UrlDirectories: " + path);
                    return "";
                }

                // Starts the returned URL from the target site and makes sure one "/" separates it
                // from the library name.
                string str = sharePointXml.TargetUrl;
                if (!str.EndsWith("/"))
                {
                    str += "/";
                }
                string libraryRootName = sharePointXml.UploadPhysicalLibraryName;

                str += libraryRootName;

                foreach (string directory in directories)
                {
                    string directoryName = directory.Replace('+', '-');
                    str += "/";
                    str += SafeFileName(directoryName);
                }

                urlResult = str;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and an empty string is returned in place of a URL.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
            return urlResult;
        }      
        
        /// <summary>
        /// Returns true only when DocLibHelper finds the file and reports an id greater than zero.
        /// An unknown library, a failed lookup or an id of 0 all return false.
        /// </summary>
        public bool IsFileExist(string fileUrl, ref string errMsg, ref ReturnCode rc)
        {
            long fileId = 0;
            string rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(SharePointXmlPath, fileUrl);
            // Calls GetAllLists, which asks the server for every document library and may log in
            // first. The library found supplies the Title that is used as the physical library
            // name.
            EcmList physicalLibrary = ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, fileUrl);
            string relativePath = SharePointUrlHelper.BuildRelativePathFromFileUrl(SharePointXmlPath, fileUrl);
            var sharePointXml = new ECMXml(_context.SystemXmlPath);
            if (physicalLibrary == null)
            {
                return false;
            }
            // A successful lookup sets rc to Success whether or not the file was found. On a
            // failed lookup rc keeps the value DocLibHelper set.
            if (DocLibHelper.GetFileId(_userCredentials, rootTargetUrl, /*library root name*/ physicalLibrary.Title, relativePath, ref fileId, ref errMsg, ref rc))
            {
                rc = ReturnCode.Success;
                if (fileId > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        //Gets metadata from SP installation
        public bool GetListMetadata(string ecmRootUrl, string listName, ref string errMsg, ref Dictionary<string, ListColumnMetadata> metadata, ref ReturnCode rc)
        {
            // Creates the dictionary when the caller passes null, so DocLibHelper always receives
            // an instance to fill.
            errMsg = "";

            if(metadata == null)
            {
                metadata = new Dictionary<string, ListColumnMetadata>();
            }

            DocLibHelper docHelper = new DocLibHelper();
            return docHelper.GetListMetadata(_userCredentials, ecmRootUrl, listName, ref metadata, SharePointInfra, ref errMsg, ref rc);
        }       

        /// <summary>
        /// Loads every user of the target site and returns the first one whose matching field
        /// equals personDetail, ignoring case. It returns null when nothing matches or the user
        /// list cannot be read.
        /// </summary>
        public UserDetails FindPerson(string personDetail)
        {
            UserDetails result = null;
            List<UserDetails> users = new List<UserDetails>();
            string message = "";
            ReturnCode rc = 0;

            SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);
            // The full user list is fetched on every call; the _users cache is not used here.
            if (SharePointInfra.GetAllUsers(sharePointXml.TargetUrl, _userCredentials, ref users, ref message, ref rc) == true)
            {
                foreach (UserDetails ud in users)
                {
                    // The shape of personDetail picks the field to compare. A backslash means a
                    // login name, "@" means an email, a space means a display name, and digits
                    // only mean an ID. The tests run in that order, so "DOMAIN\first last" is
                    // compared as a login name.
                    if (personDetail.IndexOf("\\") >= 0)
                    {
                        if (ud.Loginname.ToLower() == personDetail.ToLower())
                        {
                            result = ud;
                            break;
                        }
                    }
                    else if (personDetail.IndexOf("@") >= 0)
                    {
                        // "@" is only tested when there is no backslash, so an email that contains
                        // a backslash is compared as a login name instead.
                        if (ud.EMail.ToLower() == personDetail.ToLower())
                        {
                            result = ud;
                            break;
                        }
                    }
                    else if (personDetail.IndexOf(" ") >= 0)
                    {
                        // A space with neither a backslash nor "@", such as "First Last", is
                        // compared against Username.
                        if (ud.Username.ToLower() == personDetail.ToLower())
                        {
                            result = ud;
                            break;
                        }
                    }
                    else
                    {
                        int temp = 0;
                        // Text that has none of the three markers and does not parse as an int,
                        // such as "user1", matches no user, so the method returns null.
                        if (int.TryParse(personDetail, out temp))
                        {
                            if (ud.ID.ToLower() == personDetail.ToLower())
                            {
                                result = ud;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the file's folder path, name, root site and physical library from its URL, then
        /// asks DocLibHelper for the file id and check-out status. Exceptions are logged and turned
        /// into errMsg and rc by SharePointInfra, and false is returned.
        /// </summary>
        public bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            bool result = true;
            try
            {
                // Without credentials the method returns false and leaves errMsg and rc unchanged.
                if (_userCredentials == null)
                {
                    return false;
                }

                SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);
               
                // Passing true asks the helper for the folder path relative to the library for a
                // URL that ends in a file name.
                string relativeFoldersPath = SharePointUrlHelper.ExtractRelativeFoldersPath(this.SharePointXmlPath, fileUrlLocation, true);
                
                string fileName = SharePointUrlHelper.ExtractFileNameFromFileUrl(fileUrlLocation);

                string rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(SharePointXmlPath,fileUrlLocation);

                EcmList physicalLibrary = ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, fileUrlLocation);

                ElterixLogger.Instance.DefaultLogger.WriteDebug("fileUrlLocation:" + fileUrlLocation + " TargetUrl: " +rootTargetUrl+" Library:"+physicalLibrary.Title);
                
                if (_userCredentials == null)
                {
                    if (!this.Login(rootTargetUrl,ref errMsg,ref rc))
                    {
                        return false;
                    }
                }
                // DocLibHelper fills fileId and fileStatus through ref arguments, and its error
                // message comes back through the out errMsg.
                if (DocLibHelper.CheckFileStatus(_userCredentials, rootTargetUrl, physicalLibrary.Title, physicalLibrary.Name, relativeFoldersPath, fileName, ref fileId, ref fileStatus, out errMsg, ref rc))
                {                
                    // LoggedOnUser is filled only when the file is checked out to someone, so
                    // callers can compare it with CheckoutUser.
                    if ((_loggedOnUser != null) && (!string.IsNullOrEmpty(fileStatus.CheckoutUser)))
                    {
                        // Uses the "ID;#Username" form, for example "12;#user1", which is the same
                        // one that GetECMCheckoutUsernameFormat builds.
                        fileStatus.LoggedOnUser = _loggedOnUser.ID + ";#" + _loggedOnUser.Username;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged first, and then SharePointInfra turns it into an error
                // message and return code.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
               SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
        }

        public string SafeFileName(string text)
        {
            return SharePointConnector.SharePointInfra.SafeFileName(text);
        }

        /// <summary>
        /// Adds the file name to the destination folder URL, reads the local file into memory, then
        /// uploads it with its metadata and a check-out user pattern. The new item id comes back
        /// through id.
        /// </summary>
        public bool UploadFile(string localFilePath, string destinationUrlPath, Dictionary<string, object> metaInfo, string comment, ref long id, ref string errMsg, ref ReturnCode rc)
        {
            bool result = true;
            errMsg = "";
            rc = ReturnCode.Success;
            try
            {
                byte[] info = null;
                SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);

                if (!File.Exists(localFilePath))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to upload a file. File " + localFilePath + " not exist.");
                    return false;
                }

                // metaInfo is the caller's dictionary, and missing Name and Title entries are
                // added to it, so the caller sees both keys afterwards. Values the caller already
                // set are kept.
                if (!metaInfo.ContainsKey("Name"))
                {
                    metaInfo.Add("Name", (new FileInfo(localFilePath)).Name);
                }

                if (!metaInfo.ContainsKey("Title"))
                {
                    metaInfo.Add("Title", (new FileInfo(localFilePath)).Name);
                }

                if (!destinationUrlPath.EndsWith("/"))
                {
                    destinationUrlPath += "/";
                }
                destinationUrlPath += metaInfo["Name"].ToString();

                // ReadFile may fall back to a temporary copy under the context's TempPath.
                // Exceptions from that fallback reach the catch below.
                ReadFile(_context.TempPath, localFilePath, ref info);

                string checkoutUsernamePattern = "";

                // The check-out pattern is the cached user's login name. Without one it falls back
                // to "Domain\UserName" taken from the stored NetworkCredential.
                if (_loggedOnUser != null)
                {
                    checkoutUsernamePattern = _loggedOnUser.Loginname;
                }
                else
                {
                    checkoutUsernamePattern = ((NetworkCredential)_userCredentials).Domain + @"\" + ((NetworkCredential)_userCredentials).UserName;
                }
                
                // The library is resolved from the full destination URL, and its Title is passed
                // as the physical library name.
                EcmList physicalLibrary = ExtractPhysicalLibraryNameFromUrl(this.SharePointXmlPath, destinationUrlPath);

                // An upload failure returns false at once, with errMsg and rc as DocLibHelper set
                // them. The result variable only turns false when an exception is caught.
                if (!DocLibHelper.Upload(_userCredentials, checkoutUsernamePattern, physicalLibrary.Title /*library root name*/, destinationUrlPath, info, metaInfo, ref id, out errMsg, ref rc))
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                result = false;
            }
            return result;
        }

        private string ExtractLibraryName_deprecated(string destinationUrlPath)
        {
            SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);
            // Both strings are lowercased before Replace, so the site prefix is removed regardless
            // of case, and the rest of the path is returned in lowercase.
            destinationUrlPath = destinationUrlPath.ToLower().Replace(sharePointXml.TargetUrl.ToLower(), "");
            
            if (destinationUrlPath.StartsWith("/"))
            {
                destinationUrlPath = destinationUrlPath.Remove(0, 1);
            }
            // The code expects a "/" after the library name. Substring then takes everything
            // before it.
            int i = destinationUrlPath.IndexOf("/");
           return destinationUrlPath.Substring(0, i);
        }

        /// <summary>
        /// Reads the whole file into info. When the direct read throws, it copies the file into
        /// downloadDirectoryPath, reads the copy and deletes it.
        /// </summary>
        private void ReadFile(string downloadDirectoryPath, string filePath, ref byte[] info)
        {
            try
            {
                // On success the catch block is skipped and no temporary file is created.
                info = System.IO.File.ReadAllBytes(filePath);
            }
            catch (Exception)
            {
                // The temporary name is the original file name with "." and a tick count added,
                // placed in the given directory. Errors from Copy or the second read are not
                // caught here.
                FileInfo fi = new FileInfo(filePath);

                DateTime dt = new DateTime();
                string tempFilePath = downloadDirectoryPath + "\\" + fi.Name + "." + dt.Ticks.ToString();
                System.IO.File.Copy(filePath, tempFilePath);
                info = System.IO.File.ReadAllBytes(tempFilePath);
                System.IO.File.Delete(tempFilePath);

            }
        }

        /// <summary>
        /// Logs in on demand when there are no credentials yet, and then makes a second null check
        /// before DocLibHelper performs the deletion.
        /// </summary>
        public bool DeleteAttachmentFromDocumentLibrary(string rootUrl, string listName, long documentId, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);

            // Login is only attempted while the credentials are null. If it fails, its errMsg and
            // rc are returned to the caller.
            if (_userCredentials == null && !this.Login(rootUrl, ref errMsg, ref rc))
            {
                return false;
            }
            if (_userCredentials == null)
            {
                return false;
            }
            return DocLibHelper.DeleteAttachmentFromDocumentLibrary(_userCredentials, rootUrl, listName, documentId, out errMsg, ref rc);
        }

        /// <summary>
        /// The pattern has a literal "T" between date and time and a literal "Z" suffix, so 9:05:07
        /// on 2 March becomes "…-03-02T09:05:07Z" with the year in front. Nothing here converts the
        /// time to UTC.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return "yyyy-MM-ddTHH:mm:ssZ";
            }
        }

        /// <summary>
        /// Checks the file out through SharePointInfra, and when rc ends as Success it reloads the
        /// file status into id and fileStatus. The return value is the check-out result, whatever
        /// the status refresh returns.
        /// </summary>
        public bool CheckOutProjectFile(string fileUrl, ref long id, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            rc = ReturnCode.Success;

            // The root site is worked out from the file URL, using the paths held in the system
            // XML.
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, fileUrl);
            // The URL given to SharePoint is the one returned by RemoveDotOfDocLibraryFromFileUrl,
            // while the status refresh below still gets the caller's original fileUrl.
            var newUrl = DocLibHelper.RemoveDotOfDocLibraryFromFileUrl(_context.SystemXmlPath, fileUrl, true);
            bool result = SharePointInfra.CheckOutFile(rootTargetUrl, newUrl, _userCredentials, true, ref errMsg, ref rc);
            // The status refresh depends on rc, not on result, and it may overwrite errMsg and rc.
            if (rc == ReturnCode.Success)
            {
                GetRealFileStatus(fileUrl, ref id, ref fileStatus, ref errMsg, ref rc);
            }
            return result;
        }

        /// <summary>
        /// Set by Login and filled lazily by GetLoggedOnUser. GetLoggedOnUserInner resets it
        /// through its ref argument.
        /// </summary>
        private UserDetails _loggedOnUser;
        /// <summary>
        /// Loads the user only on the first call or after a failed lookup, and returns the cached
        /// value after that. errMsg and rc are never set.
        /// </summary>
        public bool GetLoggedOnUser(ref UserDetails user, ref string errMsg, ref ReturnCode rc)
        {
            if (_loggedOnUser == null)
            {
                GetLoggedOnUserInner(ref _loggedOnUser);
            }

            if (_loggedOnUser != null)
            {
                user = _loggedOnUser;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works out the user name and domain from the credentials, or from the Windows identity
        /// when the credentials carry no user name. It then takes the user from the cache or from
        /// SharePoint, caching a new result.
        /// </summary>
        private bool GetLoggedOnUserInner(ref UserDetails user)
        {
            // Clearing the ref target first means every failure path leaves the caller's variable
            // null.
            user = null;
            SharePointXml sharePointXml = new SharePointXml(_context.SystemXmlPath);
            string errMsg = "";
            ReturnCode rc = 0;

            if (_userCredentials == null)
            {
                return false;
            }
            string username = "";
            string domain = "";

            // An empty UserName means default credentials, so the account comes from the current
            // Windows identity.
            if (string.IsNullOrEmpty(((NetworkCredential)_userCredentials).UserName))
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                string name = principal.Identity.Name;
                domain = name.Substring(0, name.IndexOf(@"\"));
                username = name.Substring(name.IndexOf(@"\") + 1);
            }
            else
            {
                username = ((NetworkCredential)_userCredentials).UserName;
                domain = ((NetworkCredential)_userCredentials).Domain;
            }

            // On a cache hit the method returns true without contacting the server.
            user = GetUser(username, domain);
            if (user == null)
            {
                // The result is cached only when the call succeeds and returns a user. The call's
                // own result is passed back even if the user stayed null.
                bool res = SharePointInfra.GetUser(username, domain, _userCredentials, sharePointXml.TargetUrl, ref user, ref errMsg, ref rc);
                if (res && user != null)
                {
                    this.AddUser(username, domain, user);
                }
                return res;
            }
            return true;

        }

        /// <summary>
        /// Passes false to SharePointInfra.CheckOutFile to release the check-out, using the
        /// caller's rootUrl instead of deriving one. The status is refreshed only when the caller
        /// passes a known fileId above 0.
        /// </summary>
        public bool DiscardCheckOutProjectFile(string rootUrl, string fileUrl, ref long fileId, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            rc = ReturnCode.Success;
            var newUrl = DocLibHelper.RemoveDotOfDocLibraryFromFileUrl(_context.SystemXmlPath, fileUrl, true);

            // The same dot-removed URL as in CheckOutProjectFile is used here, so check-out and
            // discard address the file the same way.
            bool result = SharePointInfra.CheckOutFile(rootUrl, newUrl, _userCredentials, false, ref errMsg, ref rc);
            // With fileId at 0 or below, fileStatus is left exactly as the caller passed it.
            if (fileId > 0)
            {
                GetRealFileStatus(fileUrl, ref fileId, ref fileStatus, ref errMsg, ref rc);
            }
            return result;
        }

        /// <summary>
        /// Reports no local storage for this back end.
        /// </summary>
        public bool IsStorageExist
        {
            get { return false; }
        }

        public bool CanUploadAuxiliaryFiles
        {
            get { return true; }
        }

        /// <summary>
        /// The stored credentials are forwarded, and DocLibHelper fills checkInTypes.
        /// </summary>
        public bool GetCheckInTypes(string rootUrl, string listName, ref List<CheckInType> checkInTypes, ref string errMsg, ref ReturnCode rc)
        {
            return DocLibHelper.GetcheckInTypes(this._userCredentials, rootUrl, listName, ref checkInTypes, ref errMsg, ref rc);
        }

        /// <summary>
        /// Builds the file URL from the destination folder and the local file name, then checks the
        /// file out, adding "/" between them only when the folder URL lacks one.
        /// </summary>
        public bool CheckOutFile(string localFilePath, string detinationUrl, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            rc = ReturnCode.Success;
            var url = detinationUrl;
            if (!url.EndsWith("/"))
            {
                url += "/";
            }
            // Only the name of the local file is used; the local file is not read.
            url += new FileInfo(localFilePath).Name;
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, url);
            var newUrl = DocLibHelper.RemoveDotOfDocLibraryFromFileUrl(_context.SystemXmlPath, url, true);
            return SharePointInfra.CheckOutFile(rootTargetUrl, newUrl, _userCredentials, true, ref errMsg, ref rc);
        }        
      
        /// <summary>
        /// Builds the full file URL from the site root, the library without dots, the relative
        /// folders and the file name, picks a check-in type, and checks the file in.
        /// </summary>
        public bool CheckInFile(string localFilePath, string detinationUrl, string comment, object versionType, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            rc = ReturnCode.Success;
            // The folder URL and the file name are joined with a single '/'.
            var url = detinationUrl + '/' + new FileInfo(localFilePath).Name;
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, url);
            var folderRelativePath = SharePointUrlHelper.ExtractRelativeFoldersPath(SharePointXmlPath, url, true);
            var fileName = SharePointUrlHelper.ExtractFileNameFromFileUrl(url);
            
            // Dots are removed from the library name, so "Shared.Docs" becomes "SharedDocs" in the
            // URL.
            var libraryName = SharePointUrlHelper.ExtractLibraryNameFromUrl(SharePointXmlPath, url);
            libraryName = libraryName.Replace(".", "");

            var siteRelativePath = rootTargetUrl + "/" + libraryName + (string.IsNullOrEmpty(folderRelativePath) ? "" : "/"+folderRelativePath)+ "/" + fileName;

            // A null versionType keeps Major.
            CheckInType versionEnum = CheckInTypes.Major;

            // The choice is made by comparing ToString() with the display names. Any string that
            // matches neither Major nor Minor becomes Overwrite.
            if (versionType != null)
            {
                if (versionType.ToString() == CheckInTypes.Major.DisplayName)
                {
                    versionEnum = CheckInTypes.Major;
                }
                else if (versionType.ToString() == CheckInTypes.Minor.DisplayName)
                {
                    versionEnum = CheckInTypes.Minor;
                }
                else
                {
                    versionEnum = CheckInTypes.Overwrite;
                }
            }
            return SharePointInfra.CheckInFile(rootTargetUrl, siteRelativePath, _userCredentials, comment, versionEnum, ref errMsg, ref rc);
        }

        /// <summary>
        /// Releases the check-out, passing false to CheckOutFile, for the URL built from the
        /// destination folder and the local file name. Unlike the project-file variant, the URL
        /// goes through unchanged, with dots kept in the library name.
        /// </summary>
        public bool DiscardCheckOutFile(string localFilePath, string detinationUrl, ref string errMsg, ref ReturnCode rc)
        {
            errMsg = "";
            var url = detinationUrl + '/' + new FileInfo(localFilePath).Name;
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, url);
            return SharePointInfra.CheckOutFile(rootTargetUrl, url, _userCredentials, false, ref errMsg, ref rc);
        }

        /// <summary>
        /// Turns the target site URL into a UNC-style path and adds the upload library folder when
        /// that library exists. It always returns true.
        /// </summary>
        public bool GetRootDirectory(out string rootDirectory)
        {
            SharePointXml sharePointXml = new SharePointXml(SharePointXmlPath);
            string url = sharePointXml.TargetUrl;

            url = url.Substring(url.IndexOf("//") + 2);
            // The scheme is already gone, so IndexOf("//") finds nothing and returns -1.
            // Substring(0) then leaves "srv/site" as it is.
            RemoveHttpFromUrl(ref url);
            url = url.Replace("/", @"\");

            // "srv/site" becomes "\\srv\site\", and a trailing backslash is added when it is
            // missing.
            rootDirectory = @"\\" + url;
            if (!rootDirectory.EndsWith(@"\"))
            {
                rootDirectory = rootDirectory + @"\";
            }

            string errMsg = "";
            ReturnCode rc = 0;

            // If the library cannot be confirmed, for example because the credentials are still
            // null, the root is returned without a library folder. Dots are removed, so
            // "Shared.Docs" gives "\\srv\site\SharedDocs".
            if (DocLibHelper.CheckLibraryExist(_userCredentials, sharePointXml.TargetUrl, sharePointXml.UploadDocumentLibraryName, out errMsg, ref rc))
            {
                string upload = sharePointXml.UploadDocumentLibraryName;
                upload = upload.Replace(".", "");
                rootDirectory = rootDirectory + upload;
            }
            return true;
        }    
        /// <summary>
        /// A new DocLibHelper is created for each call. isEnable is filled by the helper.
        /// </summary>
        public bool CheckVersioningEnabled(string rootUrl, string listName, ref bool isEnable, ref string errMsg, ref ReturnCode rc)
        {
            DocLibHelper docHelper = new DocLibHelper();
            return docHelper.CheckVersioningEnabled(_userCredentials,rootUrl, listName, ref isEnable, ref errMsg, ref rc);
        }

        /// <summary>
        /// listName is not passed on. Only the root site worked out from filePath and filePath
        /// itself reach DocLibHelper.
        /// </summary>
        public bool GetVersions(string filePath,string listName, ref List<ECMVersionInfo> versions, ref string errMsg, ref ReturnCode rc)
        {
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            DocLibHelper docHelper = new DocLibHelper();
            // DownloadVersion below relies on this list to find the URL of one version.
            return docHelper.GetVersions(_userCredentials, rootTargetUrl, filePath, ref versions, ref errMsg, ref rc);
        }

        public bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref ReturnCode rc)
        {
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            DocLibHelper docHelper = new DocLibHelper();
            return docHelper.DeleteVersion(_userCredentials, rootTargetUrl, filePath, version, ref errMsg, ref rc);
        }

        public bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref ReturnCode rc)
        {
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            DocLibHelper docHelper = new DocLibHelper();
            return docHelper.RestoreVersion(_userCredentials, rootTargetUrl, filePath, version, ref newVersion, ref errMsg, ref rc);
        }

        /// <summary>
        /// Finds the requested version in the file's version list and downloads its URL to
        /// destination. Any existing destination file is first moved aside and put back if the
        /// download fails.
        /// </summary>
        public bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                List<ECMVersionInfo> versions = new List<ECMVersionInfo>();
                if (!GetVersions(filePath,listName, ref versions, ref errMsg, ref rc))
                {
                    return false;
                }
                // FindLast is used, so if several entries share the number, the latest one in the
                // list wins. The comparison is an exact, case-sensitive string match.
                ECMVersionInfo versionInfo = versions.FindLast(x => x.VersionNumber == version); 

                if (versionInfo == null)
                {
                    errMsg = "Version '" + version + "' of file '" + filePath + "'does not exist in SharePoint.";
                    rc = ReturnCode.ErrorVersioNotExist;
                    return false;
                }

                string fileTempBackup = "";
                // The existing file is renamed to destination + "_" + ticks. After a successful
                // download that backup stays on disk.
                if (File.Exists(destination))
                {
                    fileTempBackup = destination + "_" + DateTime.Now.Ticks.ToString();
                    System.IO.File.Move(destination, fileTempBackup);
                }

                // Both the download error and a failed restore leave errMsg as the download
                // reported it.
                if (!Helper.Instance.DownloadWebFile(versionInfo.URL, destination, _userCredentials, out errMsg))
                {
                    // The restore only happens when a backup was made, so a destination that did
                    // not exist beforehand is not created.
                    if(!string.IsNullOrEmpty(fileTempBackup))
                    {
                        System.IO.File.Move(fileTempBackup, destination);
                    }
                    
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                // SharePointInfra maps the exception to rc. For ErrorCannotAccessFile the message
                // is replaced with one naming the file and its folder and asking the user to close
                // the project.
                if (rc == ReturnCode.ErrorCannotAccessFile)
                {
                    FileInfo fi = new FileInfo(destination);
                    errMsg = "Cannot download file '" + fi.Name + "' to '" + fi.Directory + "'.";
                    errMsg += "\nNote: Please close project '" + fi.Name + "' and try again.";
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Moves a file into the drafts folder and returns its new path through newLocation. A file
        /// already in that folder, or one that does not exist, is left where it is and the method
        /// still returns true.
        /// </summary>
        public bool MoveFileToWorkingFolder(string filePath, ref string newLocation, ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                newLocation = filePath;
                FileInfo fi = new FileInfo(filePath);
                // The folder comparison ignores case and is made against the folder path as given.
                if (fi.Directory.ToString().ToLower() == Helper.Instance.SharePointDraftsFolder.ToLower())
                {
                    return true;
                }
                if (File.Exists(filePath))
                {
                    // A file of the same name already in the drafts folder is renamed with "_" and
                    // a tick count added first, so File.Move does not fail on an existing target.
                    if (File.Exists(Helper.Instance.SharePointDraftsFolder + "\\" + fi.Name))
                    {
                        File.Move(Helper.Instance.SharePointDraftsFolder + "\\" + fi.Name, Helper.Instance.SharePointDraftsFolder + "\\" + fi.Name + "_" + DateTime.Now.Ticks.ToString());
                    }
                    // newLocation is updated only after the move succeeds. An exception turns into
                    // ErrorCannotAccessFile with the exception message.
                    File.Move(filePath, Helper.Instance.SharePointDraftsFolder + "\\" + fi.Name);
                    newLocation = Helper.Instance.SharePointDraftsFolder + "\\" + fi.Name;
                }
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                rc = ReturnCode.ErrorCannotAccessFile;
                return false;
            }
        }

        /// <summary>
        /// Gives callers the SharePointInfra instance, creating it on first access.
        /// </summary>
        public object ECMUnderlineObject
        {
            get { return SharePointInfra; }
        }

        /// <summary>
        /// A URL counts as valid when it starts with the UNC root from GetRootDirectory, ignoring
        /// case. "\\srv\site\SharedDocs\A\f.mpp" passes when the root is "\\srv\site\SharedDocs".
        /// </summary>
        public bool IsValidUploadUrl(string url)
        {
            string root;
            this.GetRootDirectory(out root);

            if (url.ToLower().StartsWith(root.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Downloads the file into the drafts folder, closing the open project first when it is the
        /// same file. In edit mode it then checks the file out and refreshes its status.
        /// downloadFilePath is set only after a successful download.
        /// </summary>
        public bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long id, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc, bool openProjectAfterDownload = true)
        {
            downloadFilePath = "";
            errMsg = "";

            downloadFilePath = "";
            try
            {
                rc = ReturnCode.Success;
                string fileName = fileUrl.Substring(fileUrl.LastIndexOf('/') + 1);
                DateTime dt = new DateTime();
                string destFilePath = Helper.Instance.SharePointDraftsFolder + @"\" + fileName;

                string tempFilePath = "";
                bool bProjectExist = false;

                // An existing draft is deleted before the download. If the open project is that
                // file, it is closed first, and bProjectExist records that a draft was there.
                if (File.Exists(destFilePath))
                {
                    dt = DateTime.Now;
                    // Both the project and its file are checked for null before their names are
                    // compared, and the comparison ignores case.
                    if (_context.Project != null && _context.Project.ProjectFile != null && fileName.ToLower().Equals(_context.Project.ProjectFile.Name.ToLower()))
                    {
                        _context.Project.CloseCurrentProject();
                    }
                    Helper.Instance.DeleteFile(destFilePath, true);
                    bProjectExist = true;
                }
                else if (editMode && _context.Project.ProjectFile != null && fileName.ToLower().Equals(_context.Project.ProjectFile.Name.ToLower()))
                {
                    // Without an existing draft, the open project is only closed in edit mode.
                    _context.Project.CloseCurrentProject();
                }

                // The same dot-removed URL is used for the download and for the check-out that
                // follows.
                string newUrl = DocLibHelper.RemoveDotOfDocLibraryFromFileUrl(_context.SystemXmlPath, fileUrl, true);
                bool result = Helper.Instance.DownloadWebFile(newUrl, destFilePath, _userCredentials, out errMsg);
                // On a failed download, downloadFilePath stays empty and the download's errMsg is
                // returned together with false.
                if (!result)
                {
                    string ext2 = (new FileInfo(destFilePath)).Extension;
                    Helper.Instance.RenameFileName(Helper.Instance.SharePointDraftsFolder + "\\" + tempFilePath + ext2, fileName.Remove(fileName.LastIndexOf('.')));
                    return result;
                }
                // From here on the caller gets the local path even if the check-out below fails.
                downloadFilePath = destFilePath;
                // In read-only mode the method stops after the download and returns true.
                if (editMode)
                {
                    var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, fileUrl);
                    // A failed check-out returns false, and the project is reopened from the new
                    // download when a draft existed before and openProjectAfterDownload is true.
                    if (!SharePointInfra.CheckOutFile(rootTargetUrl, newUrl, _userCredentials, true, ref errMsg, ref rc))
                    {
                        string ext2 = (new FileInfo(destFilePath)).Extension;
                        if (File.Exists(Helper.Instance.SharePointDraftsFolder + "\\" + tempFilePath + ext2))
                        {
                            File.Delete(destFilePath);
                            Helper.Instance.RenameFileName(Helper.Instance.SharePointDraftsFolder + "\\" + tempFilePath + ext2, fileName.Remove(fileName.LastIndexOf('.')));
                        }
                        
                        // The single & evaluates both operands. Both are plain booleans, so the
                        // result is the same as with &&.
                        if (bProjectExist & openProjectAfterDownload)
                        {
                            _context.Project.OpenProject(destFilePath);
                        }


                        return false;
                    }
                    // Status errors are swallowed, so a successful check-out still returns true
                    // even if the status could not be read.
                    try
                    {
                        GetRealFileStatus(fileUrl, ref id, ref fileStatus, ref errMsg, ref rc);
                    }
                    catch
                    {
                    }
                }
                return result;

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
        }

        #endregion

        #region InternalMethods

        /// <summary>
        /// Tries to log in with the context's credentials. If that fails and silent is false, it
        /// shows the login dialog, stores the credentials entered, and may record a new site URL in
        /// the context. In every case the finally block updates the current site URL and the user
        /// cache after a successful login.
        /// </summary>
        internal bool VerifyLogin(Context ctx, string sharePointURL, ref LoginResult loginResult,
            ref string errMsg, ref ReturnCode rc, bool silent = false, bool toDefaultCredentials = true)
        {
            bool result = false;
            try
            {
                // An exception thrown before the inner try is not caught here; only the finally
                // block runs.
                var defaultCredentials = ctx.Credentials.DefaultCredentials;
                loginResult = new LoginResult();
                // With an empty URL no login is attempted and result stays false, so in non-silent
                // mode the dialog is shown.
                if (!string.IsNullOrEmpty(sharePointURL))
                {
                    if (defaultCredentials)
                    {
                        result = SharePointInfra.Login(ref _userCredentials, true, sharePointURL, "", "", "", ref errMsg, ref rc);
                        if (result)
                        {
                            loginResult.IsDefaultCredentials = true;
                            loginResult.SharePointSite = sharePointURL;
                        }
                    }
                    else
                    {
                        result = SharePointInfra.Login(ref _userCredentials, false, sharePointURL, ctx.Credentials.Username, ctx.Credentials.Password, ctx.Credentials.Domain, ref errMsg, ref rc);
                        if (result)
                        {
                            loginResult.IsDefaultCredentials = false;
                            loginResult.SharePointSite = sharePointURL;
                            loginResult.Username = ctx.Credentials.Username;
                            loginResult.Password = ctx.Credentials.Password;
                            loginResult.Domain = ctx.Credentials.Domain;
                        }
                    }
                }
                // In silent mode a failed login returns false at once and no UI is shown.
                if (!result && !silent)
                {
                    // Missing access rights or a site that cannot be found cannot be fixed by
                    // typing other credentials, so no dialog is shown for them.
                    if (rc == ReturnCode.ErrorInsufficientAccessRights || rc == ReturnCode.ErrorSiteNotFound)
                    {
                        return false;
                    }

                    FormLogin formLogin = null;
                    try
                    {
                        // The dialog is shown until its result is something other than None. Any
                        // other result except OK returns false.
                        formLogin = new FormLogin(ctx, sharePointURL);
                        while (formLogin.ShowDialog() == DialogResult.None) ;
                        if (formLogin.DialogResult == DialogResult.OK)
                        {
                            errMsg = "";
                            rc = 0;

                            // Default credentials are used unless all three fields are filled. If
                            // any one of username, password or domain is empty, the process's
                            // Windows account is used.
                            var defaultCrendetials = true;
                            if (!string.IsNullOrEmpty(formLogin.Username) & !string.IsNullOrEmpty(formLogin.Password) & !string.IsNullOrEmpty(formLogin.Domain))
                            {
                                defaultCrendetials = false;
                            }
                            // The login uses the site URL entered in the dialog, which may differ
                            // from the URL that was passed in.
                            result = SharePointInfra.Login(ref _userCredentials, defaultCrendetials, formLogin.SharePointSiteURL, formLogin.Username, formLogin.Password, formLogin.Domain, ref errMsg, ref rc);
                            if (result)
                            {
                                // On success the context's credential mode and stored credentials
                                // are replaced with what the user entered.
                                ctx.Credentials.DefaultCredentials = loginResult.IsDefaultCredentials = defaultCrendetials;
                                loginResult.SharePointSite = formLogin.SharePointSiteURL;
                                var siteUrl = new SharePointXml(ctx.SystemXmlPath).TargetUrl.ToLower();
                                var newSiteUrl = formLogin.SharePointSiteURL.ToLower();
                                if (!siteUrl.EndsWith("/"))
                                {
                                    siteUrl += "/";
                                }
                                if (!newSiteUrl.EndsWith("/"))
                                {
                                    newSiteUrl += "/";
                                }
                                if (newSiteUrl != siteUrl)
                                {
                                    // Replacing the local sharePointURL as well lets the finally
                                    // block compare the new site with _currentSharePointURL and
                                    // clear the user cache.
                                    ctx.NewSystemURL = formLogin.SharePointSiteURL;
                                    sharePointURL = formLogin.SharePointSiteURL;
                                }
                                ctx.Credentials.Username = loginResult.Username = formLogin.Username;
                                ctx.Credentials.Password = loginResult.Password = formLogin.Password;
                                ctx.Credentials.Domain = loginResult.Domain = formLogin.Domain;
                            }
                            // RememberMe takes effect only after a successful login. The context's
                            // credentials are then written to the login XML next to the binaries,
                            // with UseDefaultCredentials true unless all three values are present.
                            if (formLogin.RememberMe & result)
                            {
                                LoginXml ecXmlLogin = new LoginXml(GetSharePointLoginXmlPath(_context.BinPath));
                                ecXmlLogin.Username = ctx.Credentials.Username;
                                ecXmlLogin.Password = ctx.Credentials.Password;
                                ecXmlLogin.Domain = ctx.Credentials.Domain;
                                if (!string.IsNullOrEmpty(ctx.Credentials.Username) &&
                                    !string.IsNullOrEmpty(ctx.Credentials.Password) &&
                                    !string.IsNullOrEmpty(ctx.Credentials.Domain))
                                {
                                    ecXmlLogin.UseDefaultCredentials = false;
                                }
                                else
                                {
                                    ecXmlLogin.UseDefaultCredentials = true;
                                }
                            }
                            else
                            {
                                // Otherwise the stored username, password and domain are blanked
                                // and UseDefaultCredentials is set to false. This includes a
                                // failed login with RememberMe ticked.
                                LoginXml ecLogin = new LoginXml(GetSharePointLoginXmlPath(_context.BinPath));
                                ecLogin.Username = "";
                                ecLogin.Password = "";
                                ecLogin.Domain = "";
                                ecLogin.UseDefaultCredentials = false;
                            }
                            return result;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                        return false;
                    }
                    finally
                    {
                        // The dialog is disposed on every exit path from the inner try, including
                        // the returns and caught exceptions.
                        if (formLogin != null)
                        {
                            formLogin.Dispose();
                        }
                    }
                }
                else
                {
                    return result;
                }

            }
            finally
            {
                // Runs after every return in the method. Only a successful login changes the
                // recorded URL and clears the user cache.
                if (result) //Changing, recache users.
                {
                    // The comparison ignores case. A URL that differs only in case keeps the
                    // cache.
                    if (_currentSharePointURL.ToLower() != sharePointURL.ToLower())
                    {
                        this._currentSharePointURL = sharePointURL;
                        _users.Clear(); //New url, cearing cache.
                    }
                }
            }
        }
      
        /// <summary>
        /// Given "C:\App\bin" this returns "C:\App\bin\SharePointLogin.xml". A trailing backslash
        /// on binPath would produce a double backslash.
        /// </summary>
        internal static string GetSharePointLoginXmlPath(string binPath)
        {
            return binPath + "\\SharePointLogin.xml";
        }

        /// <summary>
        /// Returns "" while there is no context, so helpers that take this path receive an empty
        /// string instead of a null dereference.
        /// </summary>
        internal string SharePointXmlPath
        {
            get
            {
                if (_context != null)
                {
                    return _context.SystemXmlPath;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Created on first use by the property below and reused for the life of this instance.
        /// </summary>
        private SharePointInfra _sharepointInfra = null;
        internal SharePointInfra SharePointInfra
        {
            get
            {
                if (_sharepointInfra == null)
                {
                    _sharepointInfra = new SharePointInfra();
                }
                return _sharepointInfra;
            }
        }       

        /// <summary>
        /// Joins the id and name with ";#", so 12 and "user1" give "12;#user1". This is the same
        /// form GetRealFileStatus writes into LoggedOnUser.
        /// </summary>
        public string GetECMCheckoutUsernameFormat(int userId, string username)
        {
            return userId.ToString() + ";#" + username;
        }
        #endregion
        #endregion

        #region Private Methods
        private void RemoveHttpFromUrl(ref string url)
        {
            url = url.Substring(url.IndexOf("//") + 1);
        }
        #endregion       
        //-----------------------------------------------------
        #region SharePoint List/Library Handling

        public string ExtractLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            // Wraps SharePointUrlHelper and passes both arguments unchanged.
            return SharePointUrlHelper.ExtractLibraryNameFromUrl(sharePointXmlPath, fileUrl);
        }

        /// <summary>
        /// Passes true, the same flag used when the URL ends in a file name.
        /// </summary>
        public string ExtractRelativeFoldersPath(string sharePointXmlPath, string fileUrl)
        {
            return SharePointUrlHelper.ExtractRelativeFoldersPath(sharePointXmlPath, fileUrl, true);
        }

        /// <summary>
        /// Removes library subsite url and library name from SharePoint url path.
        /// </summary>
        /// <param name="url">SharePoint url path</param>
        /// <returns>Root website url path only.</returns>
        public string GetRootSiteUrl(string sharePointXmlPath, string fileUrl)
        {
            // The path comes from the context through SharePointXmlPath, and fileUrl is handed to
            // the helper.
            return SharePointUrlHelper.GetRootSiteUrl(SharePointXmlPath, fileUrl);
        }
       
        /// <summary>
        /// Rebuilds a file or folder URL with dots removed from the library name. The file name is
        /// added only when toAddFileName is true, and the same flag is passed when the folder path
        /// is extracted.
        /// </summary>
        public string MakeUrlNoDotsInLibraryName(string sharePointXmlPath, string fileUrl, bool toAddFileName)
        {
            var rootTargetUrl = SharePointUrlHelper.GetRootSiteUrl(_context.SystemXmlPath, fileUrl);
            // The folder path is read from the context's XML through SharePointXmlPath, while the
            // root comes from _context.SystemXmlPath; both point to the same file.
            var folderRelativePath = SharePointUrlHelper.ExtractRelativeFoldersPath(SharePointXmlPath, fileUrl, toAddFileName);
            var fileName = "";
            if (toAddFileName)
            {
                SharePointUrlHelper.ExtractFileNameFromFileUrl(fileUrl);
            }
            fileName = SharePointUrlHelper.ExtractFileNameFromFileUrl(fileUrl);
            var libraryName = SharePointUrlHelper.ExtractLibraryNameFromUrl(SharePointXmlPath, fileUrl);
            libraryName = libraryName.Replace(".", "");
            fileUrl = rootTargetUrl + "/" + libraryName + (string.IsNullOrEmpty(folderRelativePath) ? "" : "/" + folderRelativePath) + (toAddFileName ? "/" + fileName : "");
            return fileUrl;
        }

        #endregion

        #region IECM Members


        public bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref ReturnCode rc)
        {
            return true;
        }

        /// <summary>
        /// Checks that the site can be reached. It prefers the URL chosen in the login dialog, held
        /// in context.NewSystemURL, over the configured target URL, and reads that configured URL
        /// through the static _context.
        /// </summary>
        public bool CheckIsCloudAvailable(Context context, ref string errMsg, ref ReturnCode rc)
        {
            var ecm = new ECMXml(_context.SystemXmlPath);
            var newUrl = ecm.TargetUrl;
            // NewSystemURL is set by VerifyLogin when the user enters a different site, so the
            // check follows that choice.
            if (!string.IsNullOrEmpty(context.NewSystemURL))
            {
                newUrl = context.NewSystemURL;
            }
            if (!newUrl.ToLower().StartsWith("http://") &&
                !newUrl.ToLower().StartsWith("https://"))
            {
                newUrl = "http://" + newUrl;
            }
            // Only a failure sets rc and errMsg. On success both keep the caller's values.
            bool result = SharePointInfra.IsSharePointSiteAvailable(newUrl);
            if (!result)
            {
                rc = ReturnCode.ErrorSiteNotFound;
                errMsg = "SharePoint site cannot be found.";
            }
            return result;
        }

        /// <summary>
        /// Returns every document library of the target site as an EcmList, logging in first when
        /// there are no credentials. It returns null when the login or the library query fails.
        /// </summary>
        public List<EcmList> GetAllLists()
        {
            var ecmXml = new ECMXml(_context.SystemXmlPath);
            var errMsg = "";
            var rc = ReturnCode.Success;
            
            // The login's errMsg and rc are local and are discarded, so callers only see null.
            if (UserCredentials == null && !this.Login(ecmXml.TargetUrl, ref errMsg, ref rc))
            {
                return null;
            }
            var libraries = DocLibHelper.GetAllDocumentLibraries(UserCredentials, ecmXml.TargetUrl, out errMsg, ref rc);
            if (libraries == null)
            {
                return null;
            }
            // The library's internal list name becomes Name and its display title becomes Title.
            // Name is matched against URLs, and Title is passed to server calls as the physical
            // library.
            return libraries.Select(x=>new EcmList {Name = x.ListName, Title = x.LibraryTitle}).ToList();
        }

        /// <summary>
        /// Matches the library name taken from the URL against the Name of every library, ignoring
        /// case, and returns the first match. It returns null when there is no match or either name
        /// is empty.
        /// </summary>
        public EcmList ExtractPhysicalLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            var libraries = GetAllLists();

            string logicalLibrary = ExtractLibraryNameFromUrl(sharePointXmlPath, fileUrl);
            // The empty-name checks run first, so a URL without a library name never matches a
            // library whose Name is empty.
            return libraries.Find(x => !string.IsNullOrEmpty(logicalLibrary) && !string.IsNullOrEmpty(x.Name) && x.Name.ToLower() == logicalLibrary.ToLower());
        }
        #endregion

        private delegate void WaitWindowMimizeDelegate();
        private delegate void WaitWindowCloseDelegate();
        private delegate void WaitWindowDisposeDelegate();
    }
}
