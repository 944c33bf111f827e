/*
 * Declares version operations on ECM files, plus check-out and reading and writing a status
 * attribute. The first five mirror the Versioning region of IECM.
 */
using static RenveRix.common.Consts;

namespace RenveRix.common.interfaces
{
    public interface IECMVersionsHelper
    {
        /// <summary>
        /// Has no isEnable output, so callers only get the bool result and the error details.
        /// </summary>
        bool CheckVersioningEnabled(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc);
        bool GetVersions(string filePath, string listName, ref System.Collections.Generic.List<ECMVersionInfo> versions, ref string errMsg, ref ReturnCode rc);
        bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref ReturnCode rc);
        bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref ReturnCode rc);
        bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref ReturnCode rc);
        /// <summary>
        /// This and SetStatusAttribute return only a bool, with no message or ReturnCode output.
        /// </summary>
        bool InitStatusAttribute();
        /// <summary>
        /// Takes no file URL or id, unlike IECM.CheckOutProjectFile; the download path and status
        /// come back through ref.
        /// </summary>
        bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc);
        bool SetStatusAttribute(ECMFileInfo status);
    }
}
