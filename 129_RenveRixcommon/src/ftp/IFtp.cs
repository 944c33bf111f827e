/*
 * Declares FTP operations: credential and folder checking, upload with a file-name prefix, and
 * download; failures return false, with a ReturnCode and, for upload, an error message.
 */
namespace RenveRix.common.ftp
{
    public interface IFtp
    {
        bool CheckFTPCredentials(string host, string username, string password, string ftpFolder, ref Consts.ReturnCode rc);
        bool UploadFileToFTP(string filePath, string host, string username, string password, string ftpFolder, string fileNamePrefix, ref string errMsg, ref Consts.ReturnCode rc);
        bool DownloadFileFromFTP(string fileName, string host, string username, string password, string ftpFolder, string toFileName);

        string ChilkatPassword { get; }
    }
}
