using System;
using System.Collections.Generic;

using RenveRix.common;
using RenveRix.common.xml;


namespace SharePointConnector
{
    /// <summary>
    /// Help with extract library name,relative folder paths etc from full SharePoint urls.
    /// </summary>
    public class SharePointUrlHelper
    {
     
        #region Public Api

        /// <summary>
        /// Extarct library name from FileUrl, the document library SharePoint root folder.
        /// For urls with special syntax (for example MOSS somparticular document libraries which folder was with '.' for example document library "operations.work") it can fix the library name , as long the nested file and folder url does not include this character at the begining of the path
        /// </summary>
        /// <param name="sharePointXmlPath">The SharePoint xml path</param>
        /// <param name="fileUrl">The file or fodler url</param>
        /// <returns>Document library name</returns>
        public static String ExtractLibraryNameFromUrl(String sharePointXmlPath, String fileUrl)
        {

            String libraryName = "";
            SharePointXml sharepointXml = new SharePointXml(sharePointXmlPath);
            String targetUrlSMall = sharepointXml.TargetUrl.ToLower();

            String[] strXmlUrlArray = fileUrl.Split( ('/'));
            //3 cases, mysite, non mysite, sub site
            //future enhancement : sub sites folder urls with '.' in them .
            if (IsMysiteMOSS2007(sharePointXmlPath, fileUrl))
            {
                //example path:
                //http://ip:port/personal/userX_company_com/Staff/Index.aspx
                //libraryName --> Staff
                if (strXmlUrlArray.Length > 5)
                {
                    libraryName = strXmlUrlArray[5];
                }
                return libraryName;
            }
            else if (IsMySiteSharePoint2010(sharePointXmlPath, fileUrl))
            {
                //example path:
                //http://ip:port/my/personal/userX_company_com/Staff/Index.aspx
                //libraryName --> Staff
                if (strXmlUrlArray.Length > 6)
                {
                    libraryName = strXmlUrlArray[6];
                }
                return libraryName;
            }
            else
            {
                if (strXmlUrlArray.Length > sharepointXml.TargetUrl.Split(('/')).Length)
                {
                    libraryName = strXmlUrlArray[sharepointXml.TargetUrl.Split(('/')).Length];
                } 
            }

            return libraryName;
        }

        /// <summary>
        /// Returns the root url to extract all the rest
        /// From http://ip:port/Library/Comments/c27.doc
        /// -->
        /// http://ip:port
        /// 
        /// </summary>
        /// <param name="sharePointXmlPath">the SharePoint connector xml path</param>
        /// <param name="fileUrl">The file url</param>
        /// <returns>The root site url</returns>
        public static String GetRootSiteUrl(String sharePointXmlPath, String fileUrl)
        {
           SharePointXml sharepointXml=new SharePointXml (sharePointXmlPath);
           String fullRootSiteUrl = sharepointXml.TargetUrl;
           String rootSiteUrl = "";
           String []strXmlUrlArray=fileUrl.Split('/');
           //3 cases, mysite, non mysite, sub site
           //http://ip:port/personal/userX_company_com/Staff/Index.aspx
           if (IsMysiteMOSS2007(sharePointXmlPath, fileUrl))
           {
               if (fullRootSiteUrl.Contains("/personal/"))
               {
                   rootSiteUrl = fullRootSiteUrl;
               }
               else
               {
                   rootSiteUrl = fullRootSiteUrl + "/" + strXmlUrlArray[3] + "/" + strXmlUrlArray[4];
               }
           }

           else if (IsMySiteSharePoint2010(sharePointXmlPath, fileUrl))
            {
                if (fullRootSiteUrl.Contains("/my/personal/"))
                {
                    rootSiteUrl = fullRootSiteUrl;
                }
                else
                {
                    // Same rebuild for the /my/ layout: parts 3 to 5 append "/my/personal/userX".
                    rootSiteUrl = fullRootSiteUrl + "/" + strXmlUrlArray[3] + "/" + strXmlUrlArray[4] + "/" + strXmlUrlArray[5];
                }
            }
            else
            {
                rootSiteUrl = fullRootSiteUrl;
            }
            if (rootSiteUrl.EndsWith("/"))
            {
                rootSiteUrl = rootSiteUrl.Remove(rootSiteUrl.Length - 1);
            }
            return rootSiteUrl;
        }

        /// <summary>
        /// Builds the relative url for library, folder or file url.
        /// Detailed explanation can be in Docs folder
        /// SP connector.doc ticket id ELTERIX-6185
        /// </summary>
        /// <param name="sharePointXmlPath">The SharePoint xml path</param>
        /// <param name="fileUrl">The file url</param>
        /// <returns>Releative url to use for SP actions</returns>
        public static String BuildRelativePathFromFileUrl(String sharePointXmlPath, String fileUrl)
        {

            String relativeFoldersPath = "";
            SharePointXml sharepointXml = new SharePointXml(sharePointXmlPath);
            String targetUrlSMall = sharepointXml.TargetUrl.ToLower();
            // The url is lowercased first, so the returned path is lowercase as well.
            fileUrl = fileUrl.ToLower();

            String[] strXmlUrlArray = fileUrl.Split(('/'));
            //3 cases, mysite, non mysite, sub site
            //future enhancement : sub sites urls with '.' in them are handlesed the same way for mysite and non mysite.
            if (IsMysiteMOSS2007(sharePointXmlPath, fileUrl))
            {
                //example path:
                //http://ip:port/personal/userX_company_com/Staff/Index.aspx
                //relativeFoldersPath --> Staff....
                for (int countFolders = 5; countFolders < strXmlUrlArray.Length; ++countFolders)
                {
                    String folderName = strXmlUrlArray[countFolders];
                    if (countFolders == 5)
                    {
                        // Only the library part, the first one after the site, goes through
                        // RemoveDotsFromDocumentLibraryName. Folder and file names are appended
                        // unchanged.
                        folderName = DocLibHelper.RemoveDotsFromDocumentLibraryName(folderName);
                    }

                    relativeFoldersPath += folderName;
                    if (countFolders < strXmlUrlArray.Length - 1)
                    {
                        relativeFoldersPath += "/";
                    }
                }
            }

            else if (IsMySiteSharePoint2010(sharePointXmlPath, fileUrl))
            {
                //example path:
                //http://ip:port/my/personal/userX_company_com/Staff/Index.aspx
                //relativeFoldersPath --> Staff....
                for (int countFolders = 6; countFolders < strXmlUrlArray.Length; ++countFolders)
                {
                    String folderName = strXmlUrlArray[countFolders];
                    if (countFolders == 6)
                    {
                        folderName = DocLibHelper.RemoveDotsFromDocumentLibraryName(folderName);
                    }

                    relativeFoldersPath += folderName;
                    if (countFolders < strXmlUrlArray.Length - 1)
                    {
                        relativeFoldersPath += "/";
                    }
                }
            }

            else
            {
                String[] strTargetUrlArray = sharepointXml.TargetUrl.Split(('/'));
                // Starts at the first part after the TargetUrl parts, so a fileUrl no longer than
                // TargetUrl gives "".
                for (int countFolders = strTargetUrlArray.Length; countFolders < strXmlUrlArray.Length; ++countFolders)
                {
                    String folderName = strXmlUrlArray[countFolders];
                    if (countFolders == strTargetUrlArray.Length)
                    {
                        folderName = DocLibHelper.RemoveDotsFromDocumentLibraryName(folderName);
                    }

                    relativeFoldersPath += folderName;
                    if (countFolders < strXmlUrlArray.Length - 1)
                    {
                        relativeFoldersPath += "/";
                    }
                }
            }

            return relativeFoldersPath;
        }

        /// <summary>
        /// Gets the relative url of file, folder or lib from the url.
        /// e.g.
        /// http://ip:port/personal/userX_company_com/Staff/SubFolder/Index.aspx
        /// -->
        /// SubFolder
        ///
        /// For mysite case, skip lib name, personal , site name.
        /// for sub site, skip sub site name
        /// 
        /// only if you need folders path and not fullpath - for example for create subsite or lib
        /// </summary>
        /// <param name="sharePointXmlPath">the SharePoint connector xml path</param>
        /// <param name="fileUrl">The file url</param>
        /// <returns>The relative folders path</returns>
        public static String ExtractRelativeFoldersPath(String sharePointXmlPath, String fileUrl, bool pathContainsfileName=true)
        {

            String relativeFoldersPath = "";
            SharePointXml sharepointXml = new SharePointXml(sharePointXmlPath);
            String targetUrlSMall = sharepointXml.TargetUrl.ToLower();

            String[] strXmlUrlArray = fileUrl.Split(('/'));
            //3 cases, mysite, non mysite, sub site
            //future enhancement : sub sites folder urls with '.' in them are handlesed the same way for mysite and non mysite.
            if (IsMysiteMOSS2007(sharePointXmlPath, fileUrl))
            {
                // Unlike BuildRelativePathFromFileUrl, the library part is skipped too (index 6
                // here, 7 below) and case is kept. Empty parts from doubled or trailing slashes
                // are dropped.
                int itemsToProcess=strXmlUrlArray.Length;
                if (pathContainsfileName){
                    --itemsToProcess;
                }
                for (int countFolders = 6; countFolders < itemsToProcess; ++countFolders)
                {
                    if (!string.IsNullOrEmpty(strXmlUrlArray[countFolders]))
                    {
                        relativeFoldersPath += strXmlUrlArray[countFolders];
                        relativeFoldersPath += "/";
                    }
                }
            }
            else if (IsMySiteSharePoint2010(sharePointXmlPath, fileUrl))
            {
                int itemsToProcess = strXmlUrlArray.Length;
                if (pathContainsfileName)
                {
                    --itemsToProcess;
                }
                for (int countFolders = 7; countFolders < itemsToProcess; ++countFolders)
                {
                    if (!string.IsNullOrEmpty(strXmlUrlArray[countFolders]))
                    {
                        relativeFoldersPath += strXmlUrlArray[countFolders];
                        relativeFoldersPath += "/";
                    }
                }
            }

            else
            {
                //add 1 for the root folder which is skipped
                int itemsToProcess= strXmlUrlArray.Length;
                String[] strTargetUrlArray = sharepointXml.TargetUrl.Split(('/'));
                if (pathContainsfileName)
                {
                    --itemsToProcess;
                }
                for (int countFolders = (strTargetUrlArray.Length + 1); countFolders < itemsToProcess; ++countFolders)
                {
                    if (!string.IsNullOrEmpty(strXmlUrlArray[countFolders]))
                    {
                        relativeFoldersPath += strXmlUrlArray[countFolders];
                        relativeFoldersPath += "/";
                    }
                }
            }
            if (relativeFoldersPath.EndsWith("/"))
            {
                relativeFoldersPath =relativeFoldersPath .Remove (relativeFoldersPath.Length-1);
            }

            return relativeFoldersPath;
        }

      
        #endregion Public Api

        #region Private Functions


        /// <summary>
        ///  some urls will be different from what is actually testing ans checking, since mysite.aspx url it not valid for such , needs to replace it to the proper sitename
        /// </summary>
        /// <param name="sharePointXmlPath"></param>
        /// <param name="fileUrl"></param>
        /// <returns></returns>
        private static bool IsMySiteSharePoint2010(String sharePointXmlPath, String fileUrl)
        {
            //recognize mysite by personal folder in my site target url
            //example
            //http://ip:port/my/personal/userX_company_com
            //
            //or for guid site collection
            //
            //http://ip:port/my/UserGUID
            SharePointXml sharepointXml = new SharePointXml(sharePointXmlPath);
            //recognize mysite by personal folder in my site file url target url
            //example
            //http://ip:port/my/personal/userX_company_com
            //
            //or for guid site collection
            //
            //http://ip:port/my/UserGUID

            String[] strTargetUrlArray = sharepointXml.TargetUrl.ToLower().Split('/',':');
            if ((strTargetUrlArray.Length > 4) &&
                (strTargetUrlArray[4] == "my"))
            {
                return true;
            }

            // Second test: the file url lies under TargetUrl + "/my/", compared without case.
            if (fileUrl.ToLower().StartsWith(sharepointXml.TargetUrl.ToLower() + "/my/"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// some urls will be different from what is actually testing ans checking, since mysite.aspx url it not valid for such , needs to replace it to the proper sitename
        /// </summary>
        /// <param name="sharePointXmlPath"></param>
        /// <param name="fileUrl"></param>
        /// <returns></returns>
        private static bool IsMysiteMOSS2007(String sharePointXmlPath, String fileUrl)
        {
            //recognize mysite by personal folder in my site target url
            //example
            //http://ip:port/personal/userX_company_com
            //
            //or for guid site collection
            //
            //http://ip:port/my/UserGUID
            SharePointXml sharepointXml = new SharePointXml(sharePointXmlPath);
            //recognize mysite by personal folder in my site file url target url
            //example
            //http://ip:port/personal/userX_company_com
            //
            //or for guid site collection
            //
            //http://ip:port/my/UserGUID

            String[] strTargetUrlArray = sharepointXml.TargetUrl.ToLower().Split('/', ':');
            if ((strTargetUrlArray.Length > 4) &&
                (strTargetUrlArray[4] == "personal"))
            {
                return true;
            }

            // Second test: the file url lies under TargetUrl + "/personal/", compared without
            // case.
            if (fileUrl.ToLower().StartsWith(sharepointXml.TargetUrl.ToLower() + "/personal/"))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Extract the file name from the url
        /// </summary>
        /// <param name="fileUrl">The file URL</param>
        /// <returns>File name</returns>
        public static String ExtractFileNameFromFileUrl(String fileUrl)
        {
            String[] strXmlUrlArray = fileUrl.Split( ('/'));
            // Returns the part after the final '/'. A trailing slash yields "", and a url without
            // '/' is returned whole.
            return strXmlUrlArray[strXmlUrlArray.Length - 1];
        }

        /// <summary>
        /// Backwards compatiabily , remove '.' from the first part of a releative path.
        /// 
        /// For a path like:
        /// Comm.ents/c27.doc
        /// you'll get :
        /// Comments/c27.doc
        /// </summary>
        /// <param name="fileUrl">the file url</param>
        /// <returns>SharePoint path without '.' in its first part</returns>
        internal static String RemoveDotsFromRelativePath(String fileUrl)
        {
            String[] strXmlUrlArray = fileUrl.Split( ('/'));
            if (strXmlUrlArray.Length == 0)
            {
                return "";
            }
            String strReturnedFileUrl = strXmlUrlArray[0].Replace(".", "");
            for (int i = 1; i < strXmlUrlArray.Length; ++i)
            {
                strReturnedFileUrl = strReturnedFileUrl + "/" + strXmlUrlArray[i];
            }
            return strReturnedFileUrl;
        }

        /// <summary>
        /// User landing page can have _layouts/mysite.aspx if we used the default My Site setup actions. This url should be replace to the SharePoint log in name.
        /// </summary>
        /// <param name="targetUrl">The target url in config</param>
        /// <returns>fixed target url</returns>
        public static String FixTargetUrl(String targetUrl)
        {
            if (targetUrl.ToLower().EndsWith("/my/_layouts/mysite.aspx"))
            {
                targetUrl = System.Text.RegularExpressions.Regex.Replace(targetUrl, "/my/_layouts/mysite.aspx",
                                                    "/my/personal/" + SharePointECMImpl.GetSharePointLoginName(),
                                                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            else if (targetUrl.ToLower().EndsWith("/_layouts/mysite.aspx"))
            {
                targetUrl = System.Text.RegularExpressions.Regex.Replace(targetUrl, "/_layouts/mysite.aspx",
                                                    "/personal/" + SharePointECMImpl.GetSharePointLoginName(),
                                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            return targetUrl;
        }

        #endregion Private Functions

    }
}
