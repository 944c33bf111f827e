/*
 * Wraps the SharePoint UserGroup and Lists SOAP web services to test whether a site is reachable,
 * verify logins, read user records, look up a list's path, and check files out and in. Each call
 * builds a new service client for the site's _vti_bin endpoint and gives it credentials and a
 * proxy through SharePointProxyHelper. It makes one request, then disposes the client in a finally
 * block. Failures are caught and passed to HandleSharePointException, which turns the exception
 * text into a ReturnCode and a user-facing message returned through the ref parameters. The bool
 * or string result tells the caller whether to read them. The only instance state is the time
 * default credentials were last used.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Web.Services;
using System.Web.Services.Protocols;


using System.Xml;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using QuaraVo;
using SharePointConnector.SharePointListsWebService;

using JalreTix;
using System.Security.Principal;

using SharePointConnector.SharePointUserGroupWebService;
using ProxySettingHelper;


namespace SharePointConnector
{
    public class SharePointInfra
    {

        /// <summary>
        /// the time when we last used default windows credentials to log in to SharePoint.
        /// we need to renew creds aprox after 3 hours
        /// </summary>
        private System.DateTime _lastTimeUsedDefaultCred = System.DateTime.MinValue;





        #region IECMInfra Members

        /// <summary>
        /// Returns false only when the error points to an unreachable server. A successful call, or
        /// any other failure such as an HTTP 401 (which shows the server answered), returns true.
        /// </summary>
        public bool IsSharePointSiteAvailable(string sharePointUrl)
        {
            bool res = true;
            try
            {
                UserGroup userGroup = new UserGroup();
                sharePointUrl = SharePointUrlHelper.FixTargetUrl(sharePointUrl);
                userGroup.Url = sharePointUrl + "/_vti_bin/UserGroup.asmx";
                userGroup.PreAuthenticate = false;


                //ELTERIX-5515
                NetworkCredential credentials = new NetworkCredential();
                
                // An empty NetworkCredential is sent, so the probe does not depend on the user's
                // login. A rejected request still shows that the host answered.
                userGroup.Credentials = credentials;
                // 3000 ms keeps the probe short; a slow server surfaces as
                // WebExceptionStatus.Timeout and counts as unavailable.
                userGroup.Timeout = 3000;//ELTERIX-6201
                SharePointProxyHelper.SetProxy(userGroup, sharePointUrl);

                // The returned XML is not used; only whether the call throws matters.
                userGroup.GetAllUserCollectionFromWeb();
                return res;
            }
            catch (WebException ex)
            {
                // Connect-failure, closed-connection, name-resolution and timeout statuses, and
                // messages starting with "The request failed with the error message:", count as no
                // answer. Any other status, such as ProtocolError for an HTTP error code, means
                // the server replied.
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Status:" + ex.Status.ToString() + "Message:" + ex.Message,ex);
                //check divider status / and exception to see if it's a specific error about login
                if (ex.Status == WebExceptionStatus.ConnectFailure ||
                    ex.Status == WebExceptionStatus.ConnectionClosed ||
                    ex.Status == WebExceptionStatus.NameResolutionFailure ||
                    ex.Status == WebExceptionStatus.Timeout ||
                    ex.Message.StartsWith("The request failed with the error message:")
                   )
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                // Non-Web exceptions are classified by message prefix only: name-resolution and
                // connect failures give false, everything else gives true.
                if (ex.Message.StartsWith("The remote name could not be resolved:") || ex.Message.StartsWith("Unable to connect to the remote server"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }



        public bool Login(ref ICredentials cred, bool useDefaultCredentials, string sharePointUrl, string username, string password, string domain, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            UserGroup userGroup = null;
            try
            {
                if (useDefaultCredentials)
                {
                    
                    //check last time we used default creds, if it is more then 3 hours, then need to call windows login
                    DateTime timeNow = System.DateTime.Now;
                    // The timestamp starts at MinValue, so the age check is skipped on the first
                    // default-credential login.
                    if (_lastTimeUsedDefaultCred != DateTime.MinValue)
                    {
                        if ((timeNow - _lastTimeUsedDefaultCred).TotalHours > 3)
                        {
                            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                        }
                    }

                    // Updated on every default-credential login, so the age is measured from the
                    // previous call, not the first one.
                    _lastTimeUsedDefaultCred = timeNow;
                    cred = CredentialCache.DefaultCredentials;
                }
                else
                {
                    cred = new NetworkCredential(username, password, domain);
                }
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Going to check login for the user by get UserGroup collection ...");
                userGroup = new UserGroup();
                sharePointUrl = SharePointUrlHelper.FixTargetUrl(sharePointUrl);
                userGroup.Url = sharePointUrl + "/_vti_bin/UserGroup.asmx";
                userGroup.PreAuthenticate = false;
                userGroup.Credentials = cred;
                // 30000 ms, ten times the 3000 ms used by IsSharePointSiteAvailable.
                userGroup.Timeout = 30000;
                SharePointProxyHelper.SetProxy(userGroup, sharePointUrl);
                XmlNode xmlColl = userGroup.GetAllUserCollectionFromWeb();

                if (!useDefaultCredentials && !xmlColl.OuterXml.ToLower().Contains(domain.ToLower() + "\\" + username.ToLower()))
                {
                    errMsg = "Failed authenticating the user credentials.\nInvalid username, password or domain.";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // A message containing "is denied" is reported as a successful login: errMsg is
                // cleared, rc is set to Success, and nothing is logged.
                if (ex.Message.Contains("is denied"))
                {
                    errMsg = "";
                    rc = ReturnCode.Success;
                    return true;
                }

                // For ErrorAuthorization, the fixed credentials text below replaces the message
                // HandleSharePointException chose; other codes keep its message.
                HandleSharePointException(ex, ref errMsg, ref rc);
                if (rc == ReturnCode.ErrorAuthorization)
                {
                    errMsg = "Failed authenticating the user credentials.\nInvalid username, password or domain.";
                }

                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the try block.
                if (userGroup != null)
                {
                    userGroup.Dispose();
                }
            }
        }



        /// <summary>
        /// Finds the user's full login name in the site's user collection, then calls GetUserInfo
        /// for that login. It builds a UserDetails from the first returned element's ID, Name,
        /// LoginName, Email and IsSiteAdmin attributes. user is set to null first, so a failure
        /// never leaves an earlier value in it.
        /// </summary>
        public bool GetUser(string username, string domain, ICredentials cred, string sharePointUrl, ref UserDetails user, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            UserGroup userGroup = null;

            user = null;
            try
            {
                // Set user group web service
                userGroup = new UserGroup();
                userGroup.Url = sharePointUrl + "/_vti_bin/UserGroup.asmx";
                userGroup.PreAuthenticate = false;
                userGroup.Credentials = cred;
                SharePointProxyHelper.SetProxy(userGroup, sharePointUrl);
                XmlNode xmlColl = userGroup.GetAllUserCollectionFromWeb();
                string fullUsername = string.Empty;

                if (xmlColl != null)
                {
                    // OuterXml is wrapped in an <xml> element so it loads as a document whose
                    // descendants include the Users element.
                    string XmlizedString = "<xml>" + xmlColl.OuterXml + "</xml>";
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(XmlizedString);
                    foreach (XmlNode xmlNode in xmlDoc.GetElementsByTagName("Users")[0])
                    {
                        String loginName = ((XmlElement)xmlNode).Attributes["LoginName"].Value;
                        if (loginName.ToLower().Contains(domain.ToLower() + "\\" + username.ToLower()))
                        {
                            fullUsername = loginName;
                            break;
                        }
                    }
                }

                // If no login matched, fullUsername is still empty and GetUserInfo is called with
                // an empty string.
                XmlNode userDetails = userGroup.GetUserInfo(fullUsername);
                string xmlizedString = "<xml>" + userDetails.InnerXml + "</xml>";
                XmlDocument xmlDocUserDetail = new XmlDocument();
                xmlDocUserDetail.LoadXml(xmlizedString);
                string ID = xmlDocUserDetail.DocumentElement.FirstChild.Attributes["ID"].Value;
                string Name = xmlDocUserDetail.DocumentElement.FirstChild.Attributes["Name"].Value;
                string LoginName = xmlDocUserDetail.DocumentElement.FirstChild.Attributes["LoginName"].Value;
                string Email = xmlDocUserDetail.DocumentElement.FirstChild.Attributes["Email"].Value;
                string IsSiteAdmin = xmlDocUserDetail.DocumentElement.FirstChild.Attributes["IsSiteAdmin"].Value;

                // Boolean.Parse accepts "True" or "False" in any case; any other text throws and
                // is handled by the catch below.
                user = new UserDetails(Name, LoginName, Email, ID, Boolean.Parse(IsSiteAdmin));

                return true;
            }
            catch (Exception ex)
            {

                HandleSharePointException(ex, ref errMsg, ref rc);
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {
                if (userGroup != null)
                {
                    userGroup.Dispose();
                }
            }
        }


        /// <summary>
        /// users is replaced with a new list before the request, so on failure the caller sees an
        /// empty list or only the users parsed before the exception.
        /// </summary>
        public bool GetAllUsers(string sharePointUrl, ICredentials cred, ref List<UserDetails> users, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            UserGroup userGroup = null;
            users = new List<UserDetails>();
            try
            {
                // Set user group web service
                userGroup = new UserGroup();
                userGroup.Url = sharePointUrl + "/_vti_bin/UserGroup.asmx";
                userGroup.PreAuthenticate = false;
                userGroup.Credentials = cred;
                SharePointProxyHelper.SetProxy(userGroup, sharePointUrl);
                XmlNode xmlColl = userGroup.GetAllUserCollectionFromWeb();
                if (xmlColl != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlColl.OuterXml);
                    // Collects every descendant element named User, at any depth under the
                    // returned node.
                    XmlNodeList xmlNodeList = xmlDoc.DocumentElement.GetElementsByTagName("User");
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        string id = xmlNode.Attributes["ID"].Value.ToString();
                        string name = xmlNode.Attributes["Name"].Value.ToString();
                        string email = xmlNode.Attributes["Email"].Value.ToString();
                        string loginName = xmlNode.Attributes["LoginName"].Value.ToString();
                        string isSiteAdmin = xmlNode.Attributes["IsSiteAdmin"].Value.ToString();

                        // IsSiteAdmin is lower-cased before parsing; Boolean.Parse accepts either
                        // case.
                        users.Add(new UserDetails(name, loginName, email, id, Boolean.Parse(isSiteAdmin.ToLower())));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {

                // Unlike GetUser, failures here are not written to the log.
                HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (userGroup != null)
                {
                    userGroup.Dispose();
                }
            }
        }





        #endregion

        #region SharePoint methods

        /// <summary>
        /// Handles connection-level failures. With a working internet connection, rc becomes
        /// ErrorSiteNotFound and errMsg gets the offline-editing hint. Without one, rc is
        /// ErrorNoConnection and the message comes from the resource key.
        /// </summary>
        private static void HandleSharePointSiteCannotBeFoundError(ref string errMsg, ref ReturnCode rc)
        {
            if (Helper.Instance.AvailableInternetConnection)
            {
                //try to extract url from the error message.
                String prefix = "The remote name could not be resolved:";
                // When errMsg begins with the name-resolution prefix, the rest is the quoted host:
                // " 'host01'" becomes "host01" after the next two steps. An errMsg shorter than
                // the prefix yields an empty string.
                String url = errMsg.Length >= prefix.Length ? errMsg.Substring(prefix.Length) : "";

                //make sure to remove ' and spaces
                url = url.Replace("'", "");
                url = url.Trim();
                if (Helper.Instance.CheckSiteStatus(url) != "")
                {
                    rc = ReturnCode.ErrorSiteNotFound;
                }
                else
                {
                    rc = ReturnCode.ErrorSiteNotFound;
                }

                errMsg = "Unable to connect to the SharePoint server, please check your network  connection." + Environment.NewLine + "If you are working offline then select the file from the recent project list, and select the Local Edit option." ;
            }
            else
            {
                rc = ReturnCode.ErrorNoConnection;
                errMsg = Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");
            }

        }

        /// <summary>
        /// Checks the exception to see what kind of exception from network is it (authentication/ no network)
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <param name="errMsg">Improved error message</param>
        /// <param name="rc">The return code</param>
        public static void HandleSharePointException(Exception ex, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc, string optionalParam = "")
        {
            rc = ReturnCode.Success;

            // A non-empty errMsg passed in by the caller takes priority over ex.Message in every
            // string test below, so text from an earlier step is what gets classified.
            if (string.IsNullOrEmpty(errMsg))
            {
                errMsg = ex.Message;
            }

            //check what is the root cause
            if (errMsg.IndexOf("The remote name could not be resolved:") >= 0 || errMsg.Contains("<title>302 Found") || errMsg == "Unable to connect to the remote server" || errMsg == "The operation has timd out" || errMsg == "The underlying connection was closed: The connection was closed unexpectedly." || errMsg == "The request failed with HTTP status 503: Service Unavailable." || errMsg.Contains("The operation has timed out"))
            {
                // Tests run in order and the first match wins. Most compare whole messages for
                // exact equality, so any different wording falls through to later branches.
                HandleSharePointSiteCannotBeFoundError(ref errMsg, ref rc);
                return;
            }
            else if (errMsg == "The remote server returned an error: (401) Unauthorized." || errMsg == "The request failed with HTTP status 401: Unauthorized.")
            {
                // Both the web-request form and the SOAP-client form of an HTTP 401 map to
                // ErrorAuthorization.
                rc = ReturnCode.ErrorAuthorization;
                errMsg = Helper.Instance.GetResourceKey("SHAREPOINT_FAIELD_AUTHORIZATION");
                return;
            }
            else if (errMsg == "The request failed with HTTP status 404: Not Found." || errMsg == "Invalid URI: The hostname could not be parsed." || errMsg == "Invalid URI: The format of the URI could not be determined." || errMsg == "Invalid URI: The Authority/Host could not be parsed.")
            {
                rc = ReturnCode.ErrorSiteNotFound;
                errMsg = "SharePoint site cannot be found.";
                return;
            }
            else if (errMsg == "The remote server returned an error: (404) Not Found.")
            {
                // The web-request form of 404 maps to ErrorNoConnection, while the SOAP-client
                // form above maps to ErrorSiteNotFound.
                rc = ReturnCode.ErrorNoConnection;
                errMsg = "Unable to connect to the SharePoint server, please check your network  connection." + Environment.NewLine + "If you are working offline then select the file from the recent project list, and select the Local Edit option.";
                return;
            }
            else if (errMsg == "The remote server returned an error: (400) Bad Request." || errMsg == "The remote server returned an error: (414) REQUEST URI TOO LONG." || errMsg.IndexOf("The specified file or folder name is too long") >= 0)
            {
                // Any 400, 414 or name-too-long error is reported as a path-length problem with
                // this fixed text.
                rc = ReturnCode.ErrorInvalidUrlLength;
                errMsg = "The specified file or folder name is too long.\nThe URL path for all files and folders must be 260 charcters or less\nand no more that 128 charcters for any single file or folder name in the URL).";
                return;
            }
            else if (errMsg == "Server was unable to process request. ---> Access denied.")
            {
                rc = ReturnCode.ErrorAuthorization;
                errMsg = "Permission denied.";
                return;
            }

            else if ((ex.InnerException != null && ex.InnerException.Message.Contains("The process cannot access the file") && ex.InnerException.Message.Contains("because it is being used by another process.")) || ex.Message == "The process cannot access the file because it is being used by another process.")
            {
                // File-in-use errors only set rc and keep errMsg as it was. The inner exception is
                // checked by substring, the outer message by exact text.
                rc = ReturnCode.ErrorCannotAccessFile;
                return;
            }
            else if (ex is SoapException && (ex as SoapException).Detail != null)
            {
                // Reads the first errorstring element of the SOAP fault detail as the new errMsg;
                // the detail is expected to contain one, and the cases below classify that server
                // text.
                string detail = (ex as SoapException).Detail.OuterXml;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(detail);
                errMsg = xmlDoc.DocumentElement.GetElementsByTagName("errorstring")[0].InnerText;

                if (errMsg.IndexOf("Guid should contain 32 digits with 4 dashes (xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx)") >= 0)
                {
                    rc = ReturnCode.ErrorRootDirectoryNotExistOrPermissionDenied;
                    errMsg = string.Format(Helper.Instance.GetResourceKey("ROOT_DIRECTORY_NOT_EXIST_ON_SYSTEM"), "SharePoint");
                }
                else if (errMsg == "You cannot delete the current version.")
                {
                    rc = ReturnCode.ErrorCannotDeleteCurrentPublishMajorVersion;
                }
                else if (errMsg.StartsWith("There is no file with URL"))
                {
                    rc = ReturnCode.ErrorFileNotFound;
                }
                else if (errMsg.Contains("List does not exist."))
                {
                    rc = ReturnCode.ErrorRootDirectoryNotExistOrPermissionDenied;
                    errMsg = string.Format(Helper.Instance.GetResourceKey("ROOT_DIRECTORY_NOT_EXIST_ON_SYSTEM"), "SharePoint");
                }
                else if (errMsg.Contains("The underlying connection was closed") || errMsg.Contains("The operation has timed out") || errMsg.Contains("Cannot connect to the configuration database") || errMsg.Contains("The operation has timed out"))
                {
                    HandleSharePointSiteCannotBeFoundError(ref errMsg, ref rc);
                }
                else
                {
                    rc = ReturnCode.ErrorUnknown;
                    // Unrecognised server errors are ErrorUnknown unless the text says the file is
                    // checked out or locked by someone else.
                    if (errMsg.Contains("is checked out or locked for editing by"))
                    {
                        rc = ReturnCode.ErrorFileCheckOutByOtherUser;
                    }
                }
            }
            else
            {
                // Anything else, including a SoapException with no detail, becomes ErrorUnknown
                // with the raw exception message, replacing any caller-supplied errMsg.
                rc = ReturnCode.ErrorUnknown;
                errMsg = ex.Message;
            }

        }

        /// <summary>
        /// Strips ~ " # % &amp; * : &lt; &gt; ? / \ { | }, collapses runs of dots to one, drops one
        /// leading and one trailing dot, then trims spaces. For example, "a..b...c." becomes
        /// "a.b.c." after collapsing and "a.b.c" after the trailing-dot step.
        /// </summary>
        public static string SafeFileName(string filename)
        {
            //force make sure filename is ok for upload to ECM.
            filename = filename.Replace("~", "");
            filename = filename.Replace("\"", "");
            filename = filename.Replace("#", "");
            filename = filename.Replace("%", "");
            filename = filename.Replace("&", "");
            filename = filename.Replace("*", "");
            filename = filename.Replace(":", "");
            filename = filename.Replace("<", "");
            filename = filename.Replace(">", "");
            filename = filename.Replace("?", "");
            filename = filename.Replace("/", "");
            filename = filename.Replace("\\", "");
            filename = filename.Replace("{", "");
            filename = filename.Replace("|", "");
            filename = filename.Replace("}", "");

            //ELTERIX-6732 fix double dots..
            StringBuilder res = new StringBuilder(filename.Length);
            // prev starts as a space, so a leading dot is kept here. A dot is skipped only when
            // the last appended character was also a dot.
            char prev = ' ';
            for (int i = 0; i < filename.Length; ++i)
            {
                if (!(filename[i] == '.' && prev == '.'))
                {
                    prev = filename[i];
                    res.Append(filename[i]);
                }
            }
            filename = res.ToString();

            if (filename.StartsWith("."))
            {
                filename = filename.Substring(1);
            }

            if (filename.EndsWith("."))
            {
                filename = filename.Remove(filename.Length - 1);
            }

            //also filename cannot start/end with space
            filename = filename.TrimStart(new char[] { ' ' });
            filename = filename.TrimEnd(new char[] { ' ' });
            return filename;
        }


        //for SP uri encoding need to  use Uri.UnescapeDataString and not Uri.Unescape
        public static string DecodeUrl(string data)
        {
            // %XX escapes are decoded: "Shared%20Documents" becomes "Shared Documents", while a
            // '+' is left as is.
            return Uri.UnescapeDataString(data);
        }


        /// <summary>
        /// toCheckOut chooses between checking the file out and undoing a checkout. A SOAP fault
        /// whose detail starts with "The system cannot find the file specified" counts as success
        /// and leaves errMsg and rc untouched; other failures are logged and classified.
        /// </summary>
        public bool CheckOutFile(string sharePointUrl, string fileUrl, ICredentials cred, bool toCheckOut, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Lists listsWebService = null;

            try
            {
                listsWebService = new Lists();
                listsWebService.Url = sharePointUrl + "/_vti_bin/lists.asmx";
                listsWebService.PreAuthenticate = false;

                listsWebService.Credentials = cred;
                SharePointProxyHelper.SetProxy(listsWebService, sharePointUrl);

                if (toCheckOut)
                {
                    // The Lists.asmx CheckOutFile arguments are the page URL, checkoutToLocal as
                    // the string "true", and an empty last-modified value.
                    listsWebService.CheckOutFile(fileUrl, "true", "");
                }
                else
                {
                    listsWebService.UndoCheckOut(fileUrl);
                }

                return true;

            }
            catch (SoapException ne)
            {

                if (ne.Detail != null && ne.Detail.InnerText.StartsWith("The system cannot find the file specified"))
                {
                    return true;
                }
                else
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ne);
                    HandleSharePointException(ne, ref errMsg, ref rc);
                    return false;
                }


            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (listsWebService != null)
                {
                    listsWebService.Dispose();
                }
            }
        }



        /// <summary>
        /// Scans the site's list collection for a list whose default view URL contains
        /// "/&lt;name&gt;/Forms/AllItems.aspx". Returns that URL with the view suffix and web URL
        /// removed, or "" when nothing matches or on error.
        /// </summary>
        public string GetListTitleName(string sharePointUrl, string listDisplayName, ICredentials cred, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Lists listsWebService = null;

            try
            {
                listsWebService = new Lists();
                listsWebService.Url = sharePointUrl + "/_vti_bin/lists.asmx";
                listsWebService.PreAuthenticate = false;

                listsWebService.Credentials = cred;
                SharePointProxyHelper.SetProxy(listsWebService, sharePointUrl);

                XmlNode xmlList=listsWebService.GetListCollection();

                foreach ( XmlNode node in xmlList){
                    String listName =String.Empty;
                    String defUrl = node.Attributes["DefaultViewUrl"].Value;
                    String webUrl = node.Attributes["WebFullUrl"].Value;
                    listName = defUrl;
                    listName = listName.Replace("/Forms/AllItems.aspx","");
                    // Example: DefaultViewUrl "/sites/a/Shared Documents/Forms/AllItems.aspx" with
                    // WebFullUrl "/sites/a" gives "/Shared Documents", with the leading slash
                    // kept.
                    listName = listName.Replace(webUrl, "");

                    // Decoding lets an encoded name such as "Shared%20Documents" match a view URL
                    // with a plain space; the comparison below ignores case.
                    String tempListDisplayName=DecodeUrl(listDisplayName);

                    if (defUrl.ToLower().Contains("/" + tempListDisplayName.ToLower() + "/Forms/AllItems.aspx".ToLower()))
                    {
                        return listName;
                    }
                }
                    return "";

            }
            catch (SoapException ne)
            {

                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ne);
                HandleSharePointException(ne, ref errMsg, ref rc);
                return "";
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                HandleSharePointException(ex, ref errMsg, ref rc);
                return "";
            }
            finally
            {
                if (listsWebService != null)
                {
                    listsWebService.Dispose();
                }
            }
        }





        public bool CheckInFile(string sharePointUrl, string fileUrl, ICredentials cred, string comment, CheckInType checkInType, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            // Cleared so that HandleSharePointException classifies the exception's own message
            // rather than leftover text.
            errMsg = "";
            Lists listsWebService = null;

            try
            {
                listsWebService = new Lists();
                listsWebService.Url = sharePointUrl + "/_vti_bin/lists.asmx";
                listsWebService.PreAuthenticate = false;

                listsWebService.Credentials = cred;
                SharePointProxyHelper.SetProxy(listsWebService, sharePointUrl);

                string changetype = "";
                // Maps to the Lists.asmx checkinType values: 0 minor, 1 major, 2 overwrite. Any
                // value other than Minor or Major is sent as overwrite.
                if (checkInType == CheckInTypes.Minor)
                {
                    changetype = "0";
                }
                else if (checkInType == CheckInTypes.Major)
                {
                    changetype = "1";
                }
                else
                {
                    changetype = "2";//overwrite
                }
                listsWebService.CheckInFile(fileUrl, comment, changetype);
                return true;

            }
            catch (SoapException ne) when (ne.Detail != null)
            {
                // SOAP faults with a detail skip HandleSharePointException: errMsg becomes the
                // server's errorstring text and rc is always ErrorUnknown. A fault without a
                // detail fails the when filter and goes to the general catch.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ne);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(ne.Detail.OuterXml);
                errMsg = xmlDoc.DocumentElement.GetElementsByTagName("errorstring")[0].InnerText;
                rc = ReturnCode.ErrorUnknown;
                return false;

            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (listsWebService != null)
                {
                    listsWebService.Dispose();
                }
            }
        }


        #endregion



    }








}
