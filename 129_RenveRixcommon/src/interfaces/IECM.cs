/*
 * Declares the contract for a document-management backend whose signatures are built around sites,
 * libraries and lists. It covers login, library and file existence checks, list metadata, upload,
 * check-out, check-in and discard, download, version management, URL parsing against a SharePoint
 * XML file, and zipped directory upload. Most operations return a bool and report detail through
 * ref errMsg and ReturnCode arguments that the caller must supply. Instances come from
 * IECMCreator.CreateECM. ECMUnderlineObject exposes the underlying client only as object.
 */
using System;
using System.Collections.Generic;
using static RenveRix.common.Consts;

namespace RenveRix.common.interfaces
{
    public interface IECM
    {
        #region ECM functions

        bool Login(string sharePointUrl, ref string errMsg, ref ReturnCode rc);
        bool VerifyLogin(string sharePointUrl, ref string errMsg, ref ReturnCode rc);
        bool CheckRootLibraryExist(string siteUrl, string listName, ref string errMsg, ref ReturnCode rc);
        /// <summary>
        /// Produces a string both as its return value and through ref pathResult, so one call
        /// yields two string results.
        /// </summary>
        string BuildURLDirectoriesPath(List<string> directories, ref string errMsg, ref ReturnCode rc, ref string pathResult);
        bool IsFileExist(string fileUrl, ref string errMsg, ref ReturnCode rc);
        bool GetListMetadata(string ecmRootUrl, String listName, ref string errMsg, ref Dictionary<string, ListColumnMetadata> metadata, ref ReturnCode rc);
        /// <summary>
        /// Returns the person directly, with no error message or ReturnCode output.
        /// </summary>
        UserDetails FindPerson(string personDetail);

        bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// metaInfo pairs string keys with object values; the new file's id is written back through
        /// ref fileId.
        /// </summary>
        bool UploadFile(string localFilePath, string destinationUrlPath, Dictionary<string, object> metaInfo, string comment, ref long fileId, ref string errMsg, ref ReturnCode rc);

        bool DeleteAttachmentFromDocumentLibrary(string rootUrl, string listName, long documentId, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// This project-file variant works from a URL and returns id and status through ref,
        /// whereas CheckOutFile below takes a local path plus a destination URL.
        /// </summary>
        bool CheckOutProjectFile(string fileUrl, ref long fileId, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc);

        bool DiscardCheckOutProjectFile(string rootUrl, string fileUrl, ref long fileId, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc);

        bool GetLoggedOnUser(ref UserDetails user, ref string errMsg, ref ReturnCode rc);

        string SafeFileName(string text);

        bool GetCheckInTypes(string rootUrl, string listName, ref List<CheckInType> checkInTypes, ref string errMsg, ref ReturnCode rc);

        bool CheckOutFile(string localFilePath, string detinationUrl, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// versionType is typed as object, so the compiler does not check what kind of value is
        /// passed.
        /// </summary>
        bool CheckInFile(string localFilePath, string destinationUrl, string comment, object versionType, ref string errMsg, ref ReturnCode rc);

        bool DiscardCheckOutFile(string localFilePath, string destinationUrl, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// rootDirectory is an out parameter, so every implementation must assign it on each
        /// return, including a false one.
        /// </summary>
        bool GetRootDirectory(out string rootDirectory);

        /// <summary>
        /// openProjectAfterDownload is optional and defaults to true, so callers that omit it get
        /// that behavior.
        /// </summary>
        bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long id, ref ECMFileInfo fileStatus, ref string errMsg,ref ReturnCode rc, bool openProjectAfterDownload = true);

        bool MoveFileToWorkingFolder(string filePath, ref string newlocation, ref string errMsg, ref ReturnCode rc);

        string DateFormat { get; }

        bool IsStorageExist { get; }

        bool CanUploadAuxiliaryFiles { get; }

        string GetECMCheckoutUsernameFormat(int userId, string username);

        object ECMUnderlineObject { get; }

        #endregion

        #region Versioning

        bool IsValidUploadUrl(string url);
        /// <summary>
        /// Unlike IECMVersionsHelper.CheckVersioningEnabled, this version also returns the enabled
        /// state through ref isEnable, separate from the bool result.
        /// </summary>
        bool CheckVersioningEnabled(string rootUrl, string listName, ref bool isEnable, ref string errMsg, ref ReturnCode rc);
        bool GetVersions(string filePath, string listName, ref List<ECMVersionInfo> versions, ref string errMsg, ref ReturnCode rc);
        bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref ReturnCode rc);
        bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref ReturnCode rc);
        bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref ReturnCode rc);

        #endregion

        /// <summary>
        /// The members from here through MakeUrlNoDotsInLibraryName each take a SharePoint XML path
        /// together with a file URL.
        /// </summary>
        string ExtractLibraryNameFromUrl(string sharePointXmlPath, string fileUrl);

        /// <summary>
        /// Returns an EcmList rather than the plain string given by ExtractLibraryNameFromUrl.
        /// </summary>
        EcmList ExtractPhysicalLibraryNameFromUrl(string sharePointXmlPath, string fileUrl);

        string ExtractRelativeFoldersPath(string sharePointXmlPath, string fileUrl);

        string GetRootSiteUrl(string sharePointXmlPath, string fileUrl);

        string MakeUrlNoDotsInLibraryName(string sharePointXmlPath, string fileUrl, bool toAddFileName);

        /// <summary>
        /// filesComments maps string keys to string values.
        /// </summary>
        bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref ReturnCode rc);

        bool CheckIsCloudAvailable(Context context, ref string errMsg, ref ReturnCode rc);

        List<EcmList> GetAllLists();
    }
}
