/*
 * Picks an IFtp implementation by FtpType and handles NPL files, small XML files that record where
 * an uploaded file was stored. CreateFtpNplFile writes host, user, encrypted password, folder and
 * file name into a download directory. DownloadNplFile reads such a file back, decrypts the
 * password and passes the values to DownloadFileFromFTP, which dispatches to the SFTP
 * implementation.
 */
using System;
using System.Text;
using System.IO;
using JalreTix;
namespace RenveRix.common.ftp
{
    public class FtpManager
    {
        public static IFtp GetFtp(Consts.FtpType type)
        {
            switch (type)
            {
                case Consts.FtpType.FTP:
                    return new FtpChilkatImpl();
                case Consts.FtpType.SFTP:
                    return new SftpChilkatImpl();
                default:
                    // Any type other than FTP and SFTP yields null, so callers must check the
                    // result before use.
                    return null;
            }
        }

        public static bool CreateFtpNplFile(string downloadDirectoryPath, string ftpType, string host, string username, string password, string folder, string originalFileName, string uploadedFilePath, out string generatedFilePath)
        {
            StringBuilder siteText = new StringBuilder();
            FileInfo fileInfo = new FileInfo(uploadedFilePath);
            siteText.Append("<nplFile>");
            siteText.Append("<storage>FTP</storage>");
            // Every value is escaped with SecurityElement.Escape, so characters like < or & in a
            // password or folder don't break the XML. The password is passed through
            // Helper.Instance.Encrypt before escaping.
            siteText.Append("<type>" + System.Security.SecurityElement.Escape(ftpType) + "</type>");
            siteText.Append("<username>" + System.Security.SecurityElement.Escape(username) + "</username>");
            siteText.Append("<password>" + System.Security.SecurityElement.Escape(Helper.Instance.Encrypt(password)) + "</password>");
            siteText.Append("<host>" + System.Security.SecurityElement.Escape(host) + "</host>");
            siteText.Append("<folder>" + System.Security.SecurityElement.Escape(folder) + "</folder>");
            siteText.Append("<fileName>" + System.Security.SecurityElement.Escape(fileInfo.Name) + "</fileName>");
            siteText.Append("</nplFile>");

            StreamWriter SW = null;
            try
            {
                FileInfo originalFileInfo = new FileInfo(originalFileName);
                // The NPL name is the original file name with the uploaded file's extension text
                // removed, plus ".NPL". Original "plan.xdx" and uploaded "a1.xdx" give "plan.NPL"
                // in downloadDirectoryPath. If the uploaded file has no extension, Replace gets an
                // empty string and throws, and nothing here catches it.
                string finalFileNameWithoutExtension = originalFileInfo.Name.Replace(fileInfo.Extension, "");
                generatedFilePath = downloadDirectoryPath + "\\" + finalFileNameWithoutExtension + ".NPL";
                SW = File.CreateText(generatedFilePath);
                SW.Write(siteText);
                return true;
            }
            finally
            {
                // The writer is closed even when writing fails, and the exception still reaches
                // the caller.
                if (SW != null) SW.Close();
            }
        }

        public static bool DownloadNplFile(string downloadDirectoryPath, string nplFilePath, out string toFileName, out string fileNameToDownload)
        {
            // Both outputs are set first, so every return path, including the catch, leaves them
            // defined.
            fileNameToDownload = "";
            toFileName = "";
            try
            {

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(nplFilePath);

                // A missing node makes InnerText throw on null, which the catch below logs and
                // turns into false.
                string host = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.Host).InnerText;
                string username = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.Username).InnerText;
                string password = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.Password).InnerText;
                string folder = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.Folder).InnerText;
                string fileName = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.FileName).InnerText;
                string ftpType = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.FTP.FTPType).InnerText;
                fileNameToDownload = fileName;
                toFileName = downloadDirectoryPath + "\\" + fileName;
                // Both paths are made absolute and compared case-insensitively, so a file name
                // such as "..\other.txt" that resolves outside the download directory is refused.
                // The trailing backslash stops "C:\dl" from matching "C:\dl2\x". The outputs are
                // already filled when this check fails.
                string baseFullPath = Path.GetFullPath(downloadDirectoryPath + "\\");
                string targetFullPath = Path.GetFullPath(toFileName);
                if (!targetFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("File name in NPL file points outside the download directory: " + fileName);
                    return false;
                }
                return DownloadFileFromFTP(ftpType, fileName, host, username, Helper.Instance.Decrypt(password), folder, toFileName);
            }
            catch (Exception e1)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e1);
                return false;
            }
        }

        public static bool DownloadFileFromFTP(string ftpType, string fileName, string host, string username, string password, string ftpFolder, string toFileName)
        {
            // Only the text produced by Consts.FtpType.SFTP.ToString() is handled, compared
            // case-sensitively. Any other type throws, which DownloadNplFile catches and logs.
            if (ftpType == Consts.FtpType.SFTP.ToString())
            {
                return FtpManager.GetFtp(Consts.FtpType.SFTP).DownloadFileFromFTP(fileName, host, username, password, ftpFolder, toFileName);
            }
            else
            {
                throw new Exception("Ftp type " + ftpType + " not implemented!!!");
            }
        }
    }
}
