/*
 * Declares ECM document operations on a remote library: login and verification, folder URL
 * building, file status, upload with metadata, check-out, check-in and discard for project files
 * and for local files, and version listing, deletion, restore and download. Most members return a
 * bool with failure details in ref errMsg and rc, and several return a file id and ECMFileInfo
 * status through ref parameters.
 */
using System.Collections.Generic;
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface IECM_deprecated
    {
        //SharePoint login required info
        bool Login(string sharePointUrl, ref string errMsg, ref Consts.ReturnCode rc);

        //Check login
        bool VerifyLogin(string sharePointUrl, ref string errMsg, ref Consts.ReturnCode rc);

        //Check root library exist
        bool CheckRootLibraryExist(ref string errMsg, ref Consts.ReturnCode rc);

        //Create URLDirectoryPath
        string BuildURLDirectoriesPath(List<string> directories, ref string errMsg, ref Consts.ReturnCode rc, ref string pathResult);


        //Check File exist
        bool IsFileExist(string fileUrl, ref string errMsg, ref Consts.ReturnCode rc);


        //Get metadata information in specific library
        bool GetListMetadata(string listName, ref string errMsg, ref Dictionary<string, ListColumnMetadata> metadata, ref Consts.ReturnCode rc);

        /// <summary>
        /// Returns the user details directly for the given person detail, with no error pair.
        /// </summary>
        Consts.UserDetails FindPerson(string personDetail);

        //Get real file status(checked in-checked out - document id)        
        bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);


        //Upload file in folder URLDirectoryPath - File + Meta Info
        bool UploadFile(string localFilePath, string destinationUrlPath, Dictionary<string, object> metaInfo, string comment, ref long fileId, ref string errMsg, ref Consts.ReturnCode rc);


        //Delete item - Delete attachment              
        bool DeleteAttachmentFromDocumentLibrary(long documentId, ref string errMsg, ref Consts.ReturnCode rc);

        //Check Out File                
        bool CheckOutProjectFile(string fileUrl, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);

        //Discard Check Out File        
        bool DiscardCheckOutProjectFile(string fileUrl, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Fills the ref user with the logged-on user's details.
        /// </summary>
        bool GetLoggedOnUser(ref Consts.UserDetails user, ref string errMsg, ref Consts.ReturnCode rc);

        string SafeFileName(string text);

        /// <summary>
        /// Fills the ref list with the available check-in types.
        /// </summary>
        bool GetCheckInTypes(ref List<Consts.CheckInType> checkInTypes, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// This and the next two work on a local file path paired with a destination URL, unlike
        /// the fileUrl-based project-file variants above.
        /// </summary>
        bool CheckOutFile(string localFilePath, string detinationUrl, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// versionType is typed object, so the value it expects depends on the implementer.
        /// </summary>
        bool CheckInFile(string localFilePath, string destinationUrl, string comment, object versionType, ref string errMsg, ref Consts.ReturnCode rc);

        bool DiscardCheckOutFile(string localFilePath, string destinationUrl, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Uses out rather than ref, so every implementation must assign rootDirectory before
        /// returning normally.
        /// </summary>
        bool GetRootDirectory(out string rootDirectory);

        /// <summary>
        /// silentMode and editMode shape the download; the local path, id and status come back
        /// through ref parameters.
        /// </summary>
        bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long id, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);

        ///Summary:
        ///Move the file to the working folder and return the new location
        bool MoveFileToWorkingFolder(string filePath, ref string newlocation, ref string errMsg, ref Consts.ReturnCode rc);

        string DateFormat { get; }

        bool IsStorageExist { get; }

        bool CanUploadAuxiliaryFiles { get;}

        /// <summary>
        /// Combines a numeric userId and a username into a string in the check-out username format.
        /// </summary>
        string GetECMCheckoutUsernameFormat(int userId, string username);

        /// <summary>
        /// The versioning answer comes back in isEnable, separate from the bool result.
        /// </summary>
        bool CheckVersioningEnabled(string listName, ref bool isEnable, ref string errMsg, ref Consts.ReturnCode rc);

        bool GetVersions(string filePath, string listName, ref List<Consts.ECMVersionInfo> versions, ref string errMsg, ref Consts.ReturnCode rc);

        bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Restoring hands back the resulting version label through newVersion.
        /// </summary>
        bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Writes the chosen version of the file to destination.
        /// </summary>
        bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref Consts.ReturnCode rc);
    }
}
