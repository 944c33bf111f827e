/*
 * Connects a document system to a SharePoint site. Files are uploaded through the author.dll RPC
 * endpoint. List items are read, updated and deleted through the lists.asmx web service, folders
 * are handled with WebDAV PROPFIND and MKCOL requests, and versions are read, deleted and restored
 * through versions.asmx. An upload first finds the owning web URL by probing author.dll, then
 * posts the document with its encoded metadata, then calls GetFileId to read back the new item's
 * ID. Most public methods report failure by returning false, null or an empty string and filling
 * errMsg and rc, often through SharePointInfra.HandleSharePointException, instead of throwing. The
 * class has no fields, so no state is kept between calls, and each method builds its own service
 * or HTTP client.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;
using System.Web;
using SharePointConnector.SharePointListsWebService;
using SharePointConnector.SharePointVersionsWebService;
using RenveRix.common;
using System.Text.RegularExpressions;
using System.IO; 

namespace SharePointConnector
{
    /// <summary>
    /// Holds both static and instance helpers. The instance methods (UpdateDocumentMetaInfo,
    /// GetListMetadata, the version methods and CheckVersioningEnabled) touch no instance state,
    /// because the class declares no fields.
    /// </summary>
    public class DocLibHelper
    {
        
        /// <summary>
        /// Builds the meta_info vector for the put document request. Each non-null entry becomes
        /// key;typeW|value, the entries are joined by ';', the trailing ';' is trimmed and the
        /// whole string is URL-encoded. A null dictionary gives an empty string. Example:
        /// {Title:"A;B", Flag:true} gives vti_title;SW|A\;B;Flag;BW|True before URL encoding.
        /// </summary>
        private static string EncodeMetaInfo(Dictionary<string, object> metaInfo)
        {
            if (metaInfo == null)
                return "";

            StringBuilder encodedMetaInfo = new StringBuilder();
            foreach (KeyValuePair<string, object> info in metaInfo)
            {
                if (info.Value != null)
                {
                    string key = info.Key;
                    // The Title key is written as vti_title. Every other key goes out unchanged.
                    if (key == "Title")
                        key = "vti_title";
                    // Escaping runs on ToString() before the type check. A DateTime value is
                    // therefore rebuilt from the original object below and does not keep this
                    // escaped form.
                    string value = EscapeVectorChars(info.Value.ToString());
                    // The type code defaults to S, and only Boolean switches it to B. A DateTime
                    // keeps S but is written in the sortable yyyy-MM-ddTHH:mm:ss form with Z
                    // appended. Its Kind is not converted first.
                    string type = "S";
                    switch (info.Value.GetType().FullName)
                    {
                        case "System.Boolean":
                            type = "B";
                            break;
                        case "System.DateTime":
                            value = ((DateTime)info.Value).ToString("s") + "Z";
                            break;
                    }
                    encodedMetaInfo.AppendFormat("{0};{1}W|{2};", key, type, value);
                }
            }
            // TrimEnd removes the trailing separators so the vector has no empty final entry.
            // Encoding comes after trimming, so the separators reach the server as
            // percent-escapes.
            return HttpUtility.UrlEncode(encodedMetaInfo.ToString().TrimEnd(';'));
        }

        /// <summary>
        /// Puts a backslash before each vector delimiter (';', '|', '[', ']') and before a
        /// backslash itself, so a value cannot break the key;type|value layout. Example: a|b[1]
        /// becomes a\|b\[1\]. Other characters pass through unchanged.
        /// </summary>
        private static string EscapeVectorChars(string value)
        {
            StringBuilder escapedValue = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case ';':
                    case '|':
                    case '[':
                    case ']':
                    case '\\':
                        escapedValue.Append(@"\");
                        break;
                }
                escapedValue.Append(ch);
            }
            return escapedValue.ToString();
        }

        /// <summary>
        /// Versioning mode of a library as GetAllDocumentLibraries reads it from EnableVersioning
        /// and EnableMinorVersion. Minor versions only count when versioning itself is on.
        /// </summary>
        public enum VersionType { NoVersion = 0, Major = 1, MajorAndMinor = 2 }

        /// <summary>
        /// Plain holder for one library returned by GetAllDocumentLibraries. ListName is the folder
        /// name derived from the default view URL, and LibraryTitle is the list's Title attribute.
        /// </summary>
        public class SharePointListInfo
        {
            public SharePointListInfo(string listName, VersionType verType, string libraryTitle)
            {
                this.ListName = listName;
                this.VersionType = verType;
                this.LibraryTitle = libraryTitle;
            }
            public string ListName { get; set; }
            public VersionType VersionType { get; set; }
            public string LibraryTitle { get; set; }
        }

        /// <summary>
        /// Finds the web that owns a URL by walking up its path. It drops the last segment and
        /// posts an open service request to that level's author.dll. It returns that level unless
        /// the reply contains the status line checked below, in which case it recurses one level
        /// higher. Example: .../site/lib/doc.txt is tried as .../site/lib, then as .../site. Errors
        /// fill errMsg and rc and give an empty string.
        /// </summary>
        public static string GetWebURL(ICredentials cred, string url, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            try
            {
                // A URL with no '/' makes Substring throw here. The outer catch turns that into an
                // empty result, with the exception passed to the handler.
                url = url.Substring(0, url.LastIndexOf("/"));
                try
                {
                    using (WebClient postDataClient = new WebClient())
                    {
                        postDataClient.Credentials = cred;
                        SharePointProxyHelper.SetProxy(postDataClient, url);
                        string sReqData = "method=open+service%3a12.0.4518.1016&service_name=%2f";
                        byte[] sReqBytes = System.Text.Encoding.UTF8.GetBytes(sReqData);
                        // Both headers carry the RPC content type that author.dll is sent. The
                        // body is the form-encoded method call built above.
                        postDataClient.Headers.Add("Content-Type", "application/x-vermeer-urlencoded");
                        postDataClient.Headers.Add("X-Vermeer-Content-Type", "application/x-vermeer-urlencoded");
                        byte[] bytes = postDataClient.UploadData(url + "/_vti_bin/_vti_aut/author.dll", "POST", sReqBytes);
                        // Any reply without that status line counts as success for this level. The
                        // check looks for one specific answer, not for a positive reply.
                        if (System.Text.Encoding.UTF8.GetString(bytes).IndexOf("\n<li>status=327684") == -1)
                            return url;
                        else
                            throw new Exception("try again");
                    }
                }
                catch (Exception ex)
                {
                    // The sentinel exception message is how the inner block asks for a retry. The
                    // recursive call trims another segment from the already trimmed url. Recursion
                    // ends when a level answers without the status, when an error is handled, or
                    // when the url runs out of '/' characters.
                    if (ex.Message.Equals("try again"))
                        return GetWebURL(cred, url, ref errMsg, ref rc);
                    else
                        SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);

                    return "";
                }
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);

                return "";
            }
        }

        /// <summary>
        /// Uploads by full destination URL. It resolves the web URL, then takes the part after it,
        /// without the joining '/', as the web-relative path. Example: &lt;web&gt;/lib/a/doc.txt
        /// gives lib/a/doc.txt. An empty web URL stops here, keeping the errMsg and rc that
        /// GetWebURL set.
        /// </summary>
        public static bool Upload(ICredentials cred, string modifiedByUserName, string libTitleName, string destinationUrl, byte[] bytes,
           Dictionary<string, object> metaInfo, ref long id, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            // The dot-free library title is what the later GetFileId lookup receives as the list
            // name.
            libTitleName = RemoveDotsFromDocumentLibraryName(libTitleName);
            errMsg = "";
            string webUrl = GetWebURL(cred, destinationUrl, ref errMsg, ref rc);
            if (string.IsNullOrEmpty(webUrl))
                return false;
            string docName = destinationUrl.Substring(webUrl.Length + 1);
            return Upload(cred, modifiedByUserName, libTitleName, webUrl, docName, bytes, metaInfo, ref id, ref errMsg, ref rc);
        }

        public static string RemoveDotOfDocLibraryFromFileUrl(string sharePointSettingsXml, string fileUrl, bool addFileName = true)
        {
            //the docLibName extracted from the url is found by the DocLibraryPrefixName prefix of the configuration xml.
            //To turn the docLibName into the library folder the dots are removed, as they are when the library is created.
            //<site>/<library>/<sub1>/<sub2>/<fileName> -> site name, library name, sub1/sub2 relative path, file name.
            string sitName = SharePointUrlHelper.GetRootSiteUrl(sharePointSettingsXml, fileUrl);
            string docLibName =SharePointUrlHelper.ExtractLibraryNameFromUrl(sharePointSettingsXml, fileUrl);
            docLibName = RemoveDotsFromDocumentLibraryName(docLibName);
            string relative = SharePointUrlHelper.ExtractRelativeFoldersPath(sharePointSettingsXml, fileUrl, addFileName);
            string fileName = "";
            if (addFileName)
                fileName = SharePointUrlHelper.ExtractFileNameFromFileUrl(fileUrl);
            // Joins the parts with '/' and leaves out an empty relative path, so no doubled
            // separator appears. Example: site, My.Docs, a/b and x.txt give site/MyDocs/a/b/x.txt.
            // With addFileName false the result ends at the folder.
            return sitName + "/" + docLibName + (!string.IsNullOrEmpty(relative) ? "/" + relative : "" )+ (addFileName ? "/" + fileName : "");
        }

        /// <summary>
        /// Posts one file to author.dll as a put document call. The request line (path, meta_info
        /// vector, put options) is followed directly by the raw file bytes in the same body. On a
        /// success reply it reads the name SharePoint stored, rejects a renamed name that carries
        /// special characters, and then looks up the new item's ID. It returns true only when the
        /// upload succeeded and an ID other than -1 was found. Each false return leaves its reason
        /// in errMsg and rc, set here or passed to HandleSharePointException.
        /// </summary>
        public static bool Upload(ICredentials cred, string modifiedByUserName, string libTitleName, string webUrl, string documentName, byte[] bytes,
            Dictionary<string, object> metaInfo, ref long id, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Going to upload file '" + documentName + "'");

            // Only the first path segment, the library folder, goes through SafeFileName, and the
            // rest of the path is kept as given. Example: lib/a/doc.txt becomes SafeFileName(lib)
            // followed by /a/doc.txt. A name with no '/', or one starting with '/', goes through
            // SafeFileName whole.
            int nameLength = documentName.IndexOf("/");
            if (nameLength > 0)
                documentName = SharePointInfra.SafeFileName(documentName.Substring(0, nameLength)) + documentName.Substring(nameLength);
            else
                documentName = SharePointInfra.SafeFileName(documentName);         

            // No check-in comment is sent, and keep_checked_out goes out as false, so this request
            // does not leave the file checked out.
            string strPutOption = "overwrite,createdir,migrationsemantics";
            string comment = null;
            bool keepCheckedOut = false;

            // Dictionary.Add throws if the caller already put vti_modifiedby in metaInfo. This
            // runs before the try block, so that exception reaches the caller. The caller's
            // dictionary also keeps the added entry after the call.
            metaInfo.Add("vti_modifiedby", modifiedByUserName);

            string upoloadRequestString = "method=put+document%3a12.0.4518.1016&service_name=%2f&document=[document_name={0};meta_info=[{1}]]&put_option={2}&comment={3}&keep_checked_out={4}\n";
            // relpath is the form sent as document_name. It is also the value the returned name is
            // compared with below.
            string relpath = SharePointUrlHelper.RemoveDotsFromRelativePath(documentName);
            upoloadRequestString = string.Format(upoloadRequestString, relpath, EncodeMetaInfo(metaInfo), strPutOption, HttpUtility.UrlEncode(comment), keepCheckedOut.ToString().ToLower());
            // Body layout: the UTF-8 request line ending in '\n', then the file bytes with no
            // further framing.
            List<byte> postData = new List<byte>();
            postData.AddRange(Encoding.UTF8.GetBytes(upoloadRequestString));
            postData.AddRange(bytes);            

            try
            {
                using (WebClient postDataClient = new WebClient())
                {
                    postDataClient.Credentials = cred;
                    SharePointProxyHelper.SetProxy(postDataClient, webUrl);
                    postDataClient.Headers.Add("Content-Type", "application/x-vermeer-urlencoded");
                    postDataClient.Headers.Add("X-Vermeer-Content-Type", "application/x-vermeer-urlencoded");

                    string actUrl = webUrl + "/_vti_bin/_vti_aut/author.dll";
                    // The raw HTML reply is stored in errMsg. On an unrecognised failure it stays
                    // there as the error text, with rc set to ErrorFileUnknown. On success it is
                    // parsed for the stored name.
                    errMsg = Encoding.UTF8.GetString(postDataClient.UploadData(actUrl, "POST", postData.ToArray()));
                    // Success is detected only by the message=successfully line. Failures are
                    // sorted by matching fixed English phrases in the reply, in the order below,
                    // and the first match wins.
                    if (errMsg.IndexOf("\n<p>message=successfully") < 0)
                    {
                        if (errMsg.IndexOf("The following file(s) have been blocked by the administrator:") >= 0)
                        {
                            rc = RenveRix.common.Consts.ReturnCode.ErrorFileBlockedByAdmin;
                            // Only the last path segment is shown to the user. Example:
                            // lib/a/doc.txt is reported as doc.txt.
                            string filename = documentName.Substring(documentName.LastIndexOf("/") + 1);
                            errMsg = string.Format("Failed to upload file '{0}' to SharePoint.\nThe file has been blocked by the SharePoint site policy.", filename);
                        }
                        else if (errMsg.IndexOf("The specified file or folder name is too long") >= 0)
                            SharePointInfra.HandleSharePointException(new Exception(errMsg), ref errMsg, ref rc);
                        else if (errMsg.IndexOf("contains invalid characters") >= 0)
                        {
                            rc = RenveRix.common.Consts.ReturnCode.ErrorInvalidCharcters;
                            errMsg = "File name '" + documentName + "' contains invalid characters.";
                        }
                        else if (errMsg.Contains("msg=Access denied."))
                        {
                            rc = RenveRix.common.Consts.ReturnCode.ErrorInsufficientAccessRights;
                            errMsg = "Permission denied.";
                        }
                        else
                            rc = RenveRix.common.Consts.ReturnCode.ErrorFileUnknown;

                        return false;
                    }
                    else //success to upload a file
                    {
                        // Takes the stored name between document_name= and the next <li>, dropping
                        // the one character just before that <li> (the line break). Searching from
                        // i - 2 skips the <li> that opened this item. Example:
                        // <li>document_name=lib/a/doc.txt\n<li> gives lib/a/doc.txt.
                        int i = errMsg.IndexOf("<li>document_name=") + "<li>document_name=".Length;
                        int j = errMsg.IndexOf("<li>", (i - 2));
                        string newName = errMsg.Substring(i, j - i - 1);
                        // A rename counts as an error only when the names differ ignoring case and
                        // the original name holds one of the listed characters. Because '/' is in
                        // the set, any rename of a path that has folders qualifies.
                        if (newName.ToLower() != relpath.ToLower()
                            && documentName.IndexOfAny(new char[] { '&', '\"', ':', '*', '?', '<', '>', '#', '{', '}', '%', '~', '/', '\\' }) != -1)
                        {
                            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that SharePoint change the document name to '" + newName + "'");
                            rc = RenveRix.common.Consts.ReturnCode.ErrorIllegalCharacters;
                            errMsg = "File name '" + documentName + "' contains invalid charcters.";
                            return false;
                        }

                        // The returned name, not the requested one, is used to find the new item,
                        // so the lookup follows any rename SharePoint made. GetFileId can return
                        // false with errMsg empty after a non-SOAP error, which is why a generic
                        // message is filled in here.
                        if (!GetFileId(cred, webUrl, libTitleName, newName, ref id, ref errMsg, ref rc))
                        {
                            if (string.IsNullOrEmpty(errMsg))
                            {
                                errMsg = "Failed to read the id of file '" + newName + "'.";
                                rc = RenveRix.common.Consts.ReturnCode.ErrorFileUnknown;
                            }
                            return false;
                        }
                        // id stays -1 only if GetFileId found no row and set -1 itself. A failed
                        // lookup has already returned above.
                        if (id == -1)
                        {
                            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that the id of the file is -1. means that there is a problem with the library definition. The user should check the Versioning Settings > Draft Item Security, and to make sure that 'Any user who can read item' was NOT selected");
                            errMsg = "Please go to 'Document Library Settings>Versioning Settings>Draft Item Security'\nand verify that one of the following radio button options was selected:\n" +
                                "1)Only users who can edit items\n" +
                                "2)Only users who can approve items (and the author of the item)";
                            rc = RenveRix.common.Consts.ReturnCode.ErrorInsufficientAccessRights;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }      

            return true;
        }

        /// <summary>
        /// Deletes one list item by ID through a lists.asmx UpdateListItems batch with
        /// OnError=Continue. Success is read from the first ErrorCode in the reply. On a non-zero
        /// code the ErrorText is only logged, so the method returns false with errMsg empty and rc
        /// unchanged. Exceptions go through HandleSharePointException.
        /// </summary>
        public static bool DeleteAttachmentFromDocumentLibrary(ICredentials cred, string webUrl, string libName, long documentId, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Lists lst = null;
            errMsg = "";
            try
            {
                lst = new Lists();
                lst.PreAuthenticate = true;
                lst.Credentials = cred;
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                SharePointProxyHelper.SetProxy(lst, webUrl);

                StringBuilder sbData = new StringBuilder();
                sbData.Append("<Method ID='1' Cmd='Delete'>");
                string field = "<Field Name='{0}'>{1}</Field>";
                sbData.Append(string.Format(field, "ID", documentId));
                sbData.Append("</Method>");
                XmlDocument xdDoc = new XmlDocument();
                XmlElement elBatch = xdDoc.CreateElement("Batch");
                elBatch.SetAttribute("OnError", "Continue");
                elBatch.InnerXml = sbData.ToString();
                // The reply is parsed into xdDoc, replacing the document that built the batch,
                // which is no longer needed at this point.
                string resultXML = lst.UpdateListItems(libName, elBatch).OuterXml;

                xdDoc.LoadXml(resultXML);
                // Only the first ErrorCode is checked, which matches the single Method in the
                // batch.
                if (xdDoc.DocumentElement.GetElementsByTagName("ErrorCode")[0].InnerText != "0x00000000")
                {
                    string err = xdDoc.DocumentElement.GetElementsByTagName("ErrorText")[0].InnerText; 
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to remove file. Error: " + err); 
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }

        /// <summary>
        /// Updates fields of one list item. It first loads the library's column metadata, keyed by
        /// display name, so that each metaInfo key, given as a display name, is written under the
        /// column's internal name in an Update batch. A key missing from that metadata throws
        /// inside the try and is handled as an error. A server error code gives rc
        /// ErrorFileUpdateMetaInfo, with the server's ErrorText in errMsg.
        /// </summary>
        public bool UpdateDocumentMetaInfo(ICredentials cred, string webUrl, string documentName, long documentId, string libName, Dictionary<string, object> metaInfo, SharePointInfra spInfra, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Lists lst = null;
            errMsg = "";
            //Get List Metadata Definition
            Dictionary<string, ListColumnMetadata> metadata = new Dictionary<string, ListColumnMetadata>();
            if(!GetListMetadata(cred, webUrl, libName, ref metadata, spInfra, ref errMsg, ref rc))
                return false;
            
            try
            {
                lst = new Lists();
                lst.PreAuthenticate = true;
                lst.Credentials = cred;
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                SharePointProxyHelper.SetProxy(lst, webUrl);

                StringBuilder sbData = new StringBuilder();
                sbData.Append("<Method ID='2' Cmd='Update'>");
                string field = "<Field Name='{0}'>{1}</Field>";
                sbData.Append(string.Format(field, "ID", documentId));
                foreach (string key in metaInfo.Keys)
                {
                    // Name is skipped because GetListMetadata never registers a column with that
                    // display name, so looking it up would fail.
                    if (key == "Name")
                        continue;
                    // Values go in with ToString() and are XML-escaped before they are placed in
                    // the batch.
                    string aux = string.Format(field, metadata[key].Name, System.Security.SecurityElement.Escape(Convert.ToString(metaInfo[key])));
                    sbData.Append(aux);
                }
                sbData.Append("</Method>");  
                XmlDocument xdDoc = new XmlDocument();
                XmlElement elBatch = xdDoc.CreateElement("Batch");
                elBatch.SetAttribute("OnError", "Continue");
                // Assigning InnerXml parses the batch text, so field values must already be
                // escaped, as they are above.
                elBatch.InnerXml = sbData.ToString();
                string resultXML = lst.UpdateListItems(libName, elBatch).OuterXml;

                xdDoc.LoadXml(resultXML);
                if (xdDoc.DocumentElement.GetElementsByTagName("ErrorCode")[0].InnerText != "0x00000000")
                {
                    string err = xdDoc.DocumentElement.GetElementsByTagName("ErrorText")[0].InnerText;
                    errMsg = "Failed to update meta info for document '" + documentName + "'.\nError: " + err;
                    rc = RenveRix.common.Consts.ReturnCode.ErrorFileUpdateMetaInfo;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }

        /// <summary>
        /// Lists the web's document libraries. It reads the list collection and keeps entries that
        /// have a DocTemplateUrl or ServerTemplate 101. It drops hidden entries and two fixed view
        /// URLs, then derives each library's folder name and versioning mode. Any exception is
        /// logged and gives null, with errMsg empty and rc unchanged.
        /// </summary>
        public static List<SharePointListInfo> GetAllDocumentLibraries(ICredentials cred, string webUrl, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            try
            {
                List<SharePointListInfo> docLibs = new List<SharePointListInfo>();
                Lists lists = new Lists();
                // Any /default.aspx in the URL is removed, ignoring case, so the service URL is
                // built on the web path itself.
                webUrl = Regex.Replace(webUrl, "/default.aspx", "", RegexOptions.IgnoreCase);
                lists.Url = webUrl + "/_vti_bin/lists.asmx";
                lists.PreAuthenticate = false;
                lists.Credentials = cred;
                SharePointProxyHelper.SetProxy(lists, webUrl);

                XmlNode node = lists.GetListCollection();
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(node.OuterXml);
                foreach (XmlNode list in xDoc.DocumentElement.GetElementsByTagName("List"))
                {
                    //Filter the request to search only document libraries.
                    //Some times could happen a webpage is missing the attribute.
                    if ((list.Attributes["DocTemplateUrl"] != null && !string.IsNullOrEmpty(list.Attributes["DocTemplateUrl"].Value) ||
                        list.Attributes["ServerTemplate"].Value == "101"))
                    {
                        // Hidden libraries, and libraries whose default view URL equals one of
                        // these two fixed paths, are left out of the result.
                        if (list.Attributes["DefaultViewUrl"].Value == "/sites/DesignCentral/SiteCollectionDocuments/Forms/AllItems.aspx"
                            || list.Attributes["DefaultViewUrl"].Value == "/sites/DesignCentral/SiteCollectionImages/Forms/AllItems.aspx"
                            || list.Attributes["Hidden"].Value.ToLower() == "true")
                            continue;
                        string title = list.Attributes["Title"].Value;
                        string viewUrl = list.Attributes["DefaultViewUrl"].Value;
                        string webFullUrl = list.Attributes["WebFullUrl"].Value;
                        // The folder name comes from the default view URL. The
                        // /Forms/AllItems.aspx suffix and the web path are removed, the rest goes
                        // through DecodeUrl, and a leading '/' is dropped. Example:
                        // /site/Docs/Forms/AllItems.aspx with WebFullUrl /site gives Docs.
                        string libName = viewUrl;
                        libName = libName.Replace("/Forms/AllItems.aspx", "");
                        libName = libName.Replace(webFullUrl, "");
                        libName = SharePointInfra.DecodeUrl(libName);
                        if (libName.IndexOf("/") == 0)
                            libName = libName.Substring(1);
                        // EnableMinorVersion is only read when EnableVersioning is true. Otherwise
                        // the library is NoVersion.
                        VersionType verType = VersionType.NoVersion;
                        if (list.Attributes["EnableVersioning"].Value.ToLower() == "true")
                        {
                            if (list.Attributes["EnableMinorVersion"].Value.ToLower() == "true")
                                verType = VersionType.MajorAndMinor;
                            else
                                verType = VersionType.Major;
                        }
                        docLibs.Add(new SharePointListInfo(libName, verType, title));
                    }
                }
                return docLibs;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// Removes every '.' from a library name. Example: My.Docs.2 becomes MyDocs2. A null name
        /// throws. Upload and RemoveDotOfDocLibraryFromFileUrl use it to match the library's folder
        /// name.
        /// </summary>
        public static string RemoveDotsFromDocumentLibraryName(string docLibName)
        {
            return docLibName.Replace(".", "");
        }

        /// <summary>
        /// Looks up a file's list item ID. It queries the library for a FileLeafRef equal to the
        /// file name, inside the folder given by the rest of the path. Example: lib/a/doc.txt
        /// queries doc.txt in folder lib/a. It sets id to the first row's ows_ID, or to -1 when no
        /// row comes back, and returns true. A SOAP error goes through HandleSharePointException.
        /// Other errors are only logged and return false with errMsg empty.
        /// </summary>
        public static bool GetFileId(ICredentials cred, string webUrl, string docLibName, string fileRelativePath, ref long id, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("WebUrl: " + webUrl + "\nLibrary:" + docLibName + "\nFilePath: " + fileRelativePath); 

            errMsg = "";
            using (Lists lists = new Lists())
            {
                lists.Url = webUrl + "/_vti_bin/lists.asmx";
                lists.PreAuthenticate = false;
                lists.Credentials = cred;
                SharePointProxyHelper.SetProxy(lists, webUrl);
                // The path must contain '/'. With none, LastIndexOf gives -1 and the Substring for
                // subFld throws before any try block, so the exception reaches the caller.
                string docName = fileRelativePath.Substring(fileRelativePath.LastIndexOf("/") + 1);
                string subFld = fileRelativePath.Substring(0, fileRelativePath.LastIndexOf("/")); 
                XmlNode nodeQuery;
                XmlNode nodeView;
                XmlNode nodeQueryOptions;
                XmlDocument xDoc = new XmlDocument();
                nodeQuery = xDoc.CreateNode(XmlNodeType.Element, "Query", "");
                nodeView = xDoc.CreateNode(XmlNodeType.Element, "ViewFields", "");
                nodeQueryOptions = xDoc.CreateNode(XmlNodeType.Element, "QueryOptions", "");
                // Folder limits the query to that sub folder of the library instead of searching
                // the whole list.
                nodeQueryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc>" +
                    "<Folder>" + subFld + "</Folder>";


                nodeView.InnerXml = "<FieldRef Name='ID' /><FieldRef Name='Title'/><FieldRef Name='CheckOutUser'/>";

                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("GetFileId - Step 1"); 
                
                try
                {
                    // The file name is XML-escaped before it is embedded in the CAML query.
                    nodeQuery.InnerXml = "<Where><Eq><FieldRef Name=\"FileLeafRef\"/><Value Type=\"Text\">" + System.Security.SecurityElement.Escape(docName) + "</Value></Eq></Where>";
                }
                catch (Exception ex)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    // A parse error about an XML entity becomes a user-facing invalid-characters
                    // error. Other parse errors return false with errMsg empty.
                    if (ex.Message.IndexOf("An error occurred while parsing EntityName") >= 0)
                    {
                        errMsg = "File name '" + docName + "' contains invalid characters.";
                        rc = RenveRix.common.Consts.ReturnCode.ErrorInvalidCharcters;
                    }
                    return false;
                }
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("GetFileId - Step 2"); 
                try
                {
                    XmlNode resultXML = lists.GetListItems(docLibName, null, nodeQuery, nodeView, null, nodeQueryOptions, null);
                    if (resultXML != null)
                    {
                        XmlDocument xResult = new XmlDocument();
                        xResult.LoadXml(resultXML.OuterXml);
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("xml: " + resultXML.OuterXml); 
                        if (xResult != null)
                        {
                            // A row whose ows_ID does not parse leaves id as the caller passed it,
                            // and the method still returns true.
                            long tmpId = 0;
                            if (xResult.DocumentElement.GetElementsByTagName("z:row") == null)
                                id = -1;
                            else if (xResult.DocumentElement.GetElementsByTagName("z:row").Count == 0)
                                id = -1;
                            else if (long.TryParse(xResult.DocumentElement.GetElementsByTagName("z:row")[0].Attributes["ows_ID"].Value, out tmpId))
                                id = tmpId;
                        }
                    }
                    return true;
                }
                catch (System.Web.Services.Protocols.SoapException ex)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("GetFileId - Error 1"); 
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                    SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                    return false;
                }
                catch (Exception ex)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("GetFileId - Error 2"); 
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Reports whether a file exists in a library folder and who has it checked out. It queries
        /// by ID when id &gt; 0, otherwise by file name, inside the folder
        /// docLibPhysicalName[/subFolderPath], and takes the first row whose FileRef contains
        /// subFolderPath. It fills fileStatus, creating it if null, with path, server URL,
        /// existence, checkout user and ID. It also updates id and the file name from the matched
        /// row. Errors are logged, passed to HandleSharePointException, and return false.
        /// </summary>
        public static bool CheckFileStatus(ICredentials cred, string webUrl, string docLibName, string docLibPhysicalName, string subFolderPath, string fileName, ref long id, ref Consts.ECMFileInfo fileStatus, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            bool retVal = true;
            errMsg = "";
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("CheckFileStatus - WebUrl:" + webUrl + ". DocLibName:" + docLibName + "FolderPath:" + subFolderPath + ". FileName:" + fileName);
            Lists lst = null;
            try
            {
                 string docLibNameWithOnotDot = RemoveDotsFromDocumentLibraryName(docLibName);
                lst = new Lists();
                // Exactly one '/' separates webUrl from _vti_bin, whether or not webUrl already
                // ends with one.
                lst.Url = webUrl;
                if (!lst.Url.EndsWith("/")) lst.Url += "/";
                lst.Url += "_vti_bin/lists.asmx";
                lst.PreAuthenticate = false;
                lst.Credentials = cred;
                SharePointProxyHelper.SetProxy(lst, webUrl);

                XmlDocument xDoc = new XmlDocument();
                XmlNode nodeQuery = xDoc.CreateNode(XmlNodeType.Element, "Query", "");
                XmlNode nodeView = xDoc.CreateNode(XmlNodeType.Element, "ViewFields", "");
                XmlNode nodeQueryOptions = xDoc.CreateNode(XmlNodeType.Element, "QueryOptions", "");
                nodeQueryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc>" +
                        "<Folder>" + docLibPhysicalName +( !string.IsNullOrEmpty(subFolderPath) ? "/" + subFolderPath : "") + "</Folder>";
                nodeView.InnerXml = "<FieldRef Name='ID' /><FieldRef Name='FileLeafRef'/><FieldRef Name='CheckOutUser'/>";

                // The file name is XML-escaped before it is embedded in the CAML query.
                if (id <= 0)
                    nodeQuery.InnerXml = "<Where><Eq><FieldRef Name=\"FileLeafRef\"/><Value Type=\"Text\">" + System.Security.SecurityElement.Escape(fileName) + "</Value></Eq></Where>";
                else
                    nodeQuery.InnerXml = "<Where><Eq><FieldRef Name=\"ID\"/><Value Type=\"Text\">" + id + "</Value></Eq></Where>";

                XmlNode resultXML=null;
                // With no library name, subFolderPath is used as the list name for the query
                // instead.
                if (!string.IsNullOrEmpty(docLibName))
                     resultXML = lst.GetListItems(docLibName, null, nodeQuery, nodeView, null, nodeQueryOptions, null);
                else 
                     resultXML = lst.GetListItems(subFolderPath, null, nodeQuery, nodeView, null, nodeQueryOptions, null);
                string sRes = resultXML.OuterXml;
                XmlDocument x = new XmlDocument();
                x.LoadXml(sRes);
                var els = x.GetElementsByTagName("z:row"); 
                bool isExist=false;
                bool isCheckedOut=false;
                string checkoutUser = "";
                foreach (XmlNode node in els)
                { 
                    // The match is a case-insensitive containment check on the item's FileRef. An
                    // empty subFolderPath matches every row, so the first row is taken.
                    if (node.Attributes["ows_FileRef"].Value.ToLower().Contains(subFolderPath.ToLower()))
                    {
                        isExist = true;
                        if (node.Attributes["ows_CheckoutUser"] != null && !String.IsNullOrEmpty(node.Attributes["ows_CheckoutUser"].Value))
                        {
                            isCheckedOut = true;
                            checkoutUser = node.Attributes["ows_CheckoutUser"].Value;
                        }
                        // The ID is read as the number before the first ';' in ows_FileRef, and
                        // the file name as the text after the last '/'. Example:
                        // 12;#site/lib/a/doc.txt gives id 12 and doc.txt.
                        fileName = node.Attributes["ows_FileRef"].Value;
                        id = int.Parse(fileName.Substring(0, fileName.IndexOf(";")));
                        fileName = fileName.Substring(fileName.LastIndexOf("/") + 1);                        
                        break;
                    }
                } 
                // When no row matched, fileName and id keep their input values and IsExist stays
                // false, so FilePath still points to where the file would be.
                if (fileStatus == null)
                    fileStatus = new Consts.ECMFileInfo();
                fileStatus.FilePath = webUrl;
                if (!fileStatus.FilePath.EndsWith("/")) 
                    fileStatus.FilePath += "/";
                fileStatus.FilePath += docLibPhysicalName + (!string.IsNullOrEmpty(subFolderPath) ? "/" + subFolderPath : "") + "/" + fileName;
                fileStatus.ServerURL = webUrl;
                    fileStatus.IsCheckOut = isCheckedOut;
                    fileStatus.IsExist = isExist;
                    fileStatus.CheckoutUser = checkoutUser;
                    fileStatus.Id=id;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex,ref errMsg, ref rc);
                retVal = false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                retVal = false;
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }

            return retVal;
        }

        /// <summary>
        /// Makes sure each folder of a '/'-separated path exists below a library. Missing folders
        /// are created one level at a time, and the loop stops at the first failure. pathResult
        /// starts as webUrl/docLibName and gains each processed segment, and a '+' in a segment
        /// becomes '-'. Example: directories a/b+c, where a exists, gives one MKCOL for /a/b-c and
        /// pathResult webUrl/docLibName/a/b-c.
        /// </summary>
        public static bool CreateURLDirectories(ICredentials cred, string webUrl, string docLibName, string directories, ref string pathResult, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            bool retVal = true;
            errMsg = "";
            pathResult = "";
            pathResult = webUrl + "/" + docLibName;
            try
            {                
                string[] pts = directories.Split('/');
                List<string> lstDirs = new List<string>();
                // The leading empty entry, like empty segments from doubled or edge '/', is
                // skipped by the IsNullOrEmpty check below.
                lstDirs.Add("");
                foreach (string item in pts)
                    lstDirs.Add(item);
                string path = "";
                foreach (string subFolder in lstDirs)
                {
                    string add = subFolder;
                    if (!string.IsNullOrEmpty(add))
                    {
                        if (add.Contains("+"))
                        {
                            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Change folder name from '" + add + "' to '" + add.Replace('+', '-') + "'"); 
                            add = add.Replace('+', '-');
                        }
                        // Existence is checked against the dot-free library folder, matching how
                        // CreateSubFolder builds its URL. Both sides are lower-cased, so the check
                        // ignores case.
                        if (IsFolderExist(webUrl, docLibName.Replace(".", ""), path, add, cred))
                        {
                            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Folder " + webUrl + "/" + path +"/" + add + " already exist");
                            path += @"/";
                                // path gets the SafeFileName form of the segment, while pathResult
                                // gets the segment as it is. The two can differ for names that
                                // SafeFileName changes.
                                path += SharePointInfra.SafeFileName(add);
                                pathResult = pathResult + "/" + add;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(add))
                            {
                                path += @"/";
                                path += SharePointInfra.SafeFileName(add);
                            }
                            // CreateSubFolder gets the cumulative path, for example /a/b-c, so
                            // parent folders must already exist or have been made in earlier
                            // passes.
                            retVal = CreateSubFolder(cred, webUrl, docLibName, path, out errMsg, ref rc);
                            if (retVal == false)
                                break;
                            pathResult = pathResult + "/" + add;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Requests the child folders of webUrl/docLibName/path and checks the lower-cased folder
        /// name against them. WebDAV and parse errors are not caught here; in CreateURLDirectories
        /// they land in its catch.
        /// </summary>
        private static bool IsFolderExist(string webUrl, string docLibName, string path, string folder, ICredentials cred)
        {
            List<string> list = GetSubFolders(webUrl + "/" + docLibName + "/" + path, cred);
            if (list.Contains(folder.ToLower()))
                return true;
            return false;
        }

        /// <summary>
        /// Sends a WebDAV PROPFIND with Depth 0 for the URL itself and returns true when the first
        /// response's isFolder property reads t, in any case. The whole URL is lower-cased first,
        /// and any forms/allitems.aspx is removed. Network and parse errors are not caught here.
        /// </summary>
        public static bool IsURLFolder(string url, ICredentials cred)
        {
            url = url.ToLower().Replace("forms/allitems.aspx", "");

            HttpWebRequest r =
                (HttpWebRequest)HttpWebRequest.Create(url);

            r.Method = @"PROPFIND";
            r.Credentials = cred;
            r.AllowAutoRedirect = true;

            // Depth 0 limits the answer to the requested resource, without its children.
            r.UserAgent = "Microsoft-WebDAV-MiniRedir/6.1.7600";
            r.Headers["Depth"] = "0";
            r.Headers["translate"] = "f";

            StreamWriter w =
                new StreamWriter(r.GetRequestStream());
            // Only a blank line is written as the body. Under WebDAV, a PROPFIND without a
            // property list asks for all properties.
            w.WriteLine();
            w.Close();

            StreamReader sr = new
                StreamReader(r.GetResponse().GetResponseStream());
            string xml = sr.ReadToEnd();
            sr.Close();

            XmlDocument x = new XmlDocument();
            x.LoadXml(xml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(x.NameTable);
            nsmgr.AddNamespace("D", "DAV:");
            XmlNodeList items = x.SelectNodes(".//D:multistatus/D:response", nsmgr);
            // items[0] is the entry for the requested resource. A missing isFolder element makes
            // this line throw.
            bool isFolder = items[0].SelectSingleNode("./D:propstat/D:prop/D:isFolder", nsmgr).InnerText.ToLower().Equals("t");
            return isFolder;
        }
        /// <summary>
        /// Lists folder names one level below a URL with a PROPFIND of Depth 1 and returns each
        /// display name in lower case. Under WebDAV a Depth 1 answer also includes the requested
        /// collection itself, so its own name is in the list too.
        /// </summary>
        public static List<string> GetSubFolders(string url, ICredentials cred)
        {
            List<string> subFolders = new List<string>();

            HttpWebRequest r = (HttpWebRequest)HttpWebRequest.Create(url);            
            r.Method = @"PROPFIND";
            r.Credentials = cred;
            r.AllowAutoRedirect = true;
            r.UserAgent = "Microsoft-WebDAV-MiniRedir/6.1.7600";            
            r.Headers["Depth"] = "1";
            r.Headers["translate"] = "f"; 

            StreamWriter w =new StreamWriter(r.GetRequestStream());
            w.WriteLine();
            w.Close();

            StreamReader sr = new
                StreamReader(r.GetResponse().GetResponseStream());
            string xml = sr.ReadToEnd();
            sr.Close();

            XmlDocument x = new XmlDocument();
            x.LoadXml(xml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(x.NameTable);
            nsmgr.AddNamespace("D", "DAV:");
            XmlNodeList items = x.SelectNodes(".//D:multistatus/D:response", nsmgr);
            
            foreach (XmlNode xn in items)
            {
                // An entry counts as a folder whenever an isFolder element is present, whatever
                // its value. IsURLFolder, by contrast, reads the value.
                bool isFolder = xn.SelectNodes("./D:propstat/D:prop/D:isFolder", nsmgr).Count != 0;
                if (isFolder)
                {
                    string folderName = xn.SelectSingleNode("./D:propstat/D:prop/D:displayname", nsmgr).InnerText;
                    subFolders.Add(folderName.ToLower());
                }
            }
            return subFolders;
        }

        /// <summary>
        /// Creates one folder with a WebDAV MKCOL at webUrl/&lt;library without
        /// dots&gt;&lt;pathToBuild&gt;, so pathToBuild is expected to begin with '/'. A 405 reply
        /// is treated as the folder already existing and returns true. Other errors go through
        /// HandleSharePointException, with a permission-specific message when rc becomes
        /// ErrorInsufficientAccessRights.
        /// </summary>
        public static bool CreateSubFolder(ICredentials cred, string webUrl, string docLibName, string pathToBuild, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            string url = "";
            string displayedUrl = ""; 
            try
            {
                url = webUrl;
                if (!url.EndsWith("/"))
                    url += "/";
                // The message URL keeps the library's dots so the user sees the name as
                // configured. The request itself uses the dot-free folder name.
                displayedUrl = url + docLibName + pathToBuild;
                url = url + docLibName.Replace(".", "") + pathToBuild;                    
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Credentials = cred;
                SharePointProxyHelper.SetProxy(request, webUrl);
                request.Method = "MKCOL";
                ((HttpWebResponse)request.GetResponse()).Close();
            }
            catch (Exception ex)
            {
                // The 405 case is recognised only by this exact exception message text, so it
                // depends on that English wording.
                if (ex.Message == "The remote server returned an error: (405) Method Not Allowed.")
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("path: " + webUrl + "/" + docLibName + pathToBuild + " is already exist");
                }
                else
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                    if (rc == RenveRix.common.Consts.ReturnCode.ErrorInsufficientAccessRights)
                        errMsg = "Folder '" + displayedUrl + "' cannot be created due to insufficient permission.\nPlease contact your SharePoint administrator.";
                    return false;
                }
            }
           
            return true;
        }

        /// <summary>
        /// A successful GetList call counts as proof that the library exists; the returned schema
        /// is not inspected. Any exception, including one for a missing list, returns false through
        /// HandleSharePointException.
        /// </summary>
        public static bool CheckLibraryExist(ICredentials cred, string webUrl, string docLibName, out string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            Lists lst = null;
            try
            {
                lst = new Lists();
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                lst.PreAuthenticate = false;
                lst.Credentials = cred;
                SharePointProxyHelper.SetProxy(lst, webUrl);
                XmlNode xnRes = lst.GetList(docLibName);
                return true;
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }

        /// <summary>
        /// Appends the check-in options a library allows to the caller's list without clearing it.
        /// Major and Overwrite are added when versioning is on, with Minor between them when minor
        /// versions are on too. Example: versioning on and minor off gives Major, Overwrite. With
        /// versioning off nothing is added, and the method still returns true.
        /// </summary>
        public static bool GetcheckInTypes(ICredentials cred, string webUrl, string docLibName, ref List<Consts.CheckInType> checkInTypes, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            Lists lst = null;
            try
            {
                lst = new Lists();
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                lst.PreAuthenticate = false;
                lst.Credentials = cred;
                SharePointProxyHelper.SetProxy(lst, webUrl);
                XmlNode node = lst.GetList(docLibName);
                XmlDocument xDoc = new XmlDocument();
                // The list node is wrapped in an <xml> root before parsing, and the first List
                // element inside it is then read.
                xDoc.LoadXml("<xml>" + node.OuterXml + "</xml>");
                if (xDoc.DocumentElement.GetElementsByTagName("List") != null)
                {
                    XmlNode list = xDoc.DocumentElement.GetElementsByTagName("List")[0];
                    string ver = list.Attributes["EnableVersioning"].Value.ToString();
                    string minorVer = list.Attributes["EnableMinorVersion"].Value.ToString();
                    if (ver.ToLower() == "true")
                    {
                        checkInTypes.Add(Consts.CheckInTypes.Major);
                        if (minorVer.ToLower() == "true")
                        {
                            checkInTypes.Add(Consts.CheckInTypes.Minor);
                        }
                        checkInTypes.Add(Consts.CheckInTypes.Overwrite);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }

        /// <summary>
        /// Builds a map of a library's editable columns from its GetList schema, keyed by display
        /// name. It skips hidden or read-only fields, fields lacking Name, DisplayName or Type, the
        /// Name column and Calculated fields. Each remaining type maps to a DataType: Number
        /// carries Min/Max bounds, Choice its options, and User the web's user list as choices.
        /// Unrecognised types are kept as Text. The first field with a given display name wins, and
        /// later duplicates are only logged.
        /// </summary>
        public bool GetListMetadata(ICredentials cred, string webUrl, string docLibName, 
            ref Dictionary<string, ListColumnMetadata> metadata, SharePointInfra spInfra, 
            ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            errMsg = "";
            Lists lst = null;
            try
            {
                lst = new Lists();
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                lst.PreAuthenticate = false;
                lst.Credentials = cred;
                SharePointProxyHelper.SetProxy(lst, webUrl);
                XmlNode node = lst.GetList(docLibName);
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(node.OuterXml);
                foreach (XmlNode field in xDoc.DocumentElement.GetElementsByTagName("Field"))
                {
                    bool hidden = false;
                    bool isreadOnly = false;
                    bool required = false;
                    if (field.Attributes["Hidden"] != null && field.Attributes["Hidden"].Value == "TRUE")
                        hidden = true;
                    if (field.Attributes["ReadOnly"] != null && field.Attributes["ReadOnly"].Value == "TRUE")
                        isreadOnly = true;
                    if (!hidden && !isreadOnly)
                    {
                        if (field.Attributes["Name"] != null && field.Attributes["DisplayName"] != null && field.Attributes["Type"] != null)
                        {
                            string name = field.Attributes["Name"].Value;
                            string displayName = field.Attributes["DisplayName"].Value;
                            string type = field.Attributes["Type"].Value;
                            if (field.Attributes["Required"] != null && field.Attributes["Required"].Value == "TRUE")
                                required = true;
                            ListColumnMetadata.DataType dataType = ListColumnMetadata.DataType.Text;
                            if (displayName == "Name")
                                continue;
                            object choices = null;
                            if (type == "Text" || type == "Note")
                            {
                                dataType = ListColumnMetadata.DataType.Text;
                            }
                            else if (type == "Number")
                            {
                                dataType = ListColumnMetadata.DataType.Number;
                                // minmax holds only the bounds that are present. Example: Min=0
                                // and Max=10.5 give {Min: 0, Max: 10.5}. With neither bound,
                                // choices stays null.
                                Dictionary<string, double> minmax = null;
                                if (field.Attributes["Min"] != null)
                                {
                                    if (minmax == null) minmax = new Dictionary<string, double>();
                                    // Min and Max are parsed as invariant-culture numbers, so
                                    // decimal bounds are accepted.
                                    minmax.Add("Min", double.Parse(field.Attributes["Min"].Value, System.Globalization.CultureInfo.InvariantCulture));
                                }
                                if (field.Attributes["Max"] != null)
                                {
                                    if (minmax == null) minmax = new Dictionary<string, double>();
                                    minmax.Add("Max", double.Parse(field.Attributes["Max"].Value, System.Globalization.CultureInfo.InvariantCulture));
                                }
                                if (minmax != null)
                                    choices = minmax;
                            }
                            else if (type == "Choice")
                            {
                                dataType = ListColumnMetadata.DataType.Choice;
                                List<string> options = new List<string>();
                                XmlDocument choicesDoc = new XmlDocument();
                                choicesDoc.LoadXml(field.OuterXml);
                                foreach (XmlNode choice in choicesDoc.DocumentElement.GetElementsByTagName("CHOICE"))
                                {
                                    options.Add(choice.InnerText);
                                }
                                choices = options;
                            }
                            else if (type == "User")
                            {
                                // If GetAllUsers fails, the column stays Text with no choices and
                                // the loop goes on. errMsg and rc may still hold that failure
                                // while the method returns true.
                                List<Consts.UserDetails> lstUsers = new List<Consts.UserDetails>();
                                if (spInfra.GetAllUsers(webUrl, cred, ref lstUsers, ref errMsg, ref rc))
                                {
                                    choices = lstUsers;
                                    dataType = ListColumnMetadata.DataType.PersonOrGroup;
                                }
                            }
                            else if (type == "Currency")
                            {
                                dataType = ListColumnMetadata.DataType.Currency;
                            }
                            else if (type == "DateTime")
                            {
                                dataType = ListColumnMetadata.DataType.DateTime;
                            }
                            else if (type == "Lookup")
                            {
                                dataType = ListColumnMetadata.DataType.Lookup;
                            }
                            else if (type == "URL")
                            {
                                dataType = ListColumnMetadata.DataType.Hyperlink;
                            }
                            else if (type == "Calculated")
                            {
                                continue;
                            }
                            else if (type == "Boolean")
                            {
                                dataType = ListColumnMetadata.DataType.Boolean;
                            }
                            // isreadOnly is always false here, because read-only fields were
                            // filtered out above.
                            ListColumnMetadata lcmd = new ListColumnMetadata(name, displayName, dataType, isreadOnly, choices, required);
                            if (!metadata.ContainsKey(displayName))
                                metadata.Add(displayName, lcmd);
                            else
                                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("List '"+ docLibName +"' already contains field '" + displayName +"'");
                        }
                    }
                }
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;                
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }

        public bool GetVersions(ICredentials cred, string webUrl, string filePath, ref List<Consts.ECMVersionInfo> versions, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Versions ver = null;
            try
            {                
                ver = new Versions();
                ver.Url = webUrl + "/_vti_bin/versions.asmx";
                ver.PreAuthenticate = false;
                ver.Credentials = cred;
                SharePointProxyHelper.SetProxy(ver, webUrl);
                XmlNode node = ver.GetVersions(filePath);
                foreach (XmlNode ch in node.ChildNodes)
                {
                    if (ch != null && ch.Name == "result")
                    {
                        string verion = ch.Attributes["version"].Value;
                        verion = verion.Replace("@", "");
                        string url = ch.Attributes["url"].Value;
                        // created is parsed by the helper below, which falls back to a manual
                        // parse when the exact format does not match.
                        DateTime created = TryParseSharePointDateTime(ch.Attributes["created"].Value);
                        string createdBy = ch.Attributes["createdBy"].Value;
                        long size = long.Parse(ch.Attributes["size"].Value);
                        string comments = ch.Attributes["comments"].Value;
                        versions.Add(new Consts.ECMVersionInfo(verion, url, created, size, comments));
                    }
                }
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;            
            }
            finally
            {
                if (ver != null)
                    ver.Dispose();
            }
        }

        /// <summary>
        /// Parses a version timestamp as MM/dd/yyyy h:mm tt in the current culture. If that fails,
        /// it splits on '/', ':' and ' ' and builds the value from month, day, year, hour and
        /// minutes, with seconds always 0. In the fallback, a last part of PM adds 12 to hours
        /// below 12, and AM turns hour 12 into 0; for example, hour 2 with PM gives 14. A month,
        /// day or year that does not parse makes int.Parse throw out of this method.
        /// </summary>
        private DateTime TryParseSharePointDateTime(string dateTime)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to parse date " + dateTime + ". Format: 'MM/dd/yyyy h:mm tt'");      

            DateTime ret = DateTime.Now;
            try
            {
                ret = DateTime.ParseExact(dateTime, "MM/dd/yyyy h:mm tt", null);
            }
            catch (Exception)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Faield to parse date. Try do it manually.");
                string[] parts = dateTime.ToUpper().Split(new char[] { '/', ':', ' ' });
                int month = int.Parse(parts[0]);
                int day = int.Parse(parts[1]);
                int year = int.Parse(parts[2]);
                int hour = 0, minutes = 0;
                if (parts.Length > 3)
                {
                    int.TryParse(parts[3], out hour);
                    if (parts[parts.Length - 1] == "PM" && hour < 12)
                        hour += 12;
                    else if (parts[parts.Length - 1] == "AM" && hour == 12)
                        hour = 0;
                }
                if (parts.Length > 4)
                {
                    int.TryParse(parts[4], out minutes);
                }

                ret = new DateTime(year, month, day, hour, minutes, 0);
            }
            return ret;
        }

        /// <summary>
        /// Deletes one version. A null-reference SOAP message is reported as ErrorVersioNotExist; a
        /// version that still appears in the list is reported as a published version that cannot be
        /// deleted.
        /// </summary>
        public bool DeleteVersion(ICredentials cred, string webUrl, string filePath, string version, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Versions ver = null;
            try
            {              
                ver = new Versions();
                ver.Url = webUrl + "/_vti_bin/versions.asmx";
                ver.PreAuthenticate = false;
                ver.Credentials = cred;
                SharePointProxyHelper.SetProxy(ver, webUrl);
                ver.DeleteVersion(filePath, version);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                // Only a null-reference message from the handler leads to the further check. rc is
                // set to ErrorVersioNotExist first. If GetVersions then lists the version,
                // comparing against the '@'-stripped labels, it is reported as published.
                // Otherwise, or when GetVersions fails, the not-exist message is used.
                if (errMsg == "Object reference not set to an instance of an object.")
                {
                    rc = RenveRix.common.Consts.ReturnCode.ErrorVersioNotExist;
                    List<Consts.ECMVersionInfo> versions = new List<Consts.ECMVersionInfo>();
                    if (GetVersions(cred, webUrl, filePath, ref versions, ref errMsg, ref rc))
                    {
                        if (versions.FindLast(x => x.VersionNumber == version) != null)
                        {
                            errMsg = string.Format(Helper.Instance.GetResourceKey("PUBLISHED_VERSION_COULD_NOT_DELETE"), version, filePath);
                            return false;
                        }
                    }
                    errMsg = string.Format(Helper.Instance.GetResourceKey("VERSION_NOT_EXIST"), version, filePath, "SharePoint");
                }
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;            
            }
            finally
            {
                if (ver != null)
                    ver.Dispose();
            }
        }

        /// <summary>
        /// Restores a file to the given version. The resulting version label, taken from the first
        /// result element with '@' removed, is returned in newVersion. If the reply has no result
        /// element, newVersion keeps its value and the method still returns true.
        /// </summary>
        public bool RestoreVersion(ICredentials cred, string webUrl, string filePath, string version, ref string newVersion, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Versions ver = null;
            try
            {                 
                ver = new Versions();
                ver.Url = webUrl + "/_vti_bin/versions.asmx";
                ver.PreAuthenticate = false;
                ver.Credentials = cred;
                SharePointProxyHelper.SetProxy(ver, webUrl);
                XmlNode node = ver.RestoreVersion(filePath, version);
                foreach (XmlNode ch in node.ChildNodes)
                {
                    if (ch != null && ch.Name == "result")
                    {
                        string verNum = ch.Attributes["version"].Value;
                        newVersion = verNum.Replace("@", "");
                        break;
                    }
                }
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                // A null-reference message, or an rc already set to ErrorVersioNotExist, is
                // reported with the VERSION_NOT_EXIST resource text.
                if (errMsg == "Object reference not set to an instance of an object." || rc == RenveRix.common.Consts.ReturnCode.ErrorVersioNotExist)
                {
                    rc = RenveRix.common.Consts.ReturnCode.ErrorVersioNotExist;
                    errMsg = string.Format(Helper.Instance.GetResourceKey("VERSION_NOT_EXIST"), version, filePath, "SharePoint");
                }
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;                
            }
            finally
            {
                if (ver != null)
                    ver.Dispose();
            }
        }

        /// <summary>
        /// Finds the list whose Title matches listName ignoring case and reports its
        /// EnableVersioning flag in isEnable. isEnable is set to true before the search, so a name
        /// that matches no list also yields true.
        /// </summary>
        internal bool CheckVersioningEnabled(ICredentials cred, string webUrl, string listName,
            ref bool isEnable, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            Lists lst = null;
            try
            {
                lst = new Lists();
                lst.Url = webUrl + "/_vti_bin/lists.asmx";
                lst.PreAuthenticate = false;
                lst.Credentials = cred;
                SharePointProxyHelper.SetProxy(lst, webUrl);
                isEnable = true;
                XmlNode node = lst.GetListCollection();
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(node.OuterXml);
                foreach (XmlNode list in xDoc.DocumentElement.GetElementsByTagName("List"))
                {
                    // The first list whose title matches decides the result; the loop stops there.
                    if (list.Attributes["Title"].Value.ToLower().Equals(listName.ToLower()))
                    {
                        if (list.Attributes["EnableVersioning"].Value.ToLower() == "true")
                        {
                            isEnable = true;
                            break;
                        }
                        else
                        {
                            isEnable = false;
                            break;
                        }
                    }
                }
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Detail != null ? ex.Detail.InnerText : ex.Message);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc);
                return false;                
            }
            finally
            {
                if (lst != null)
                    lst.Dispose();
            }
        }
    }
}
