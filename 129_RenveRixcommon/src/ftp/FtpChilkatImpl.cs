/*
 * Talks to an FTP server through the Chilkat Ftp2 component. Each public operation builds its own
 * Ftp2 object, unlocks it, connects on port 21 with timeouts taken from ChilkatHelper, and
 * disconnects in a finally block, so no connection outlives a call. CheckFTPCredentials and
 * UploadFileToFTP share the same connect-then-create-folder sequence. HandleConnectFailure maps
 * connect failures to a Consts.ReturnCode, and CheckConnectionExist separates a reset connection
 * from other later failures. Results come back as a bool plus a ref return code, with details
 * written to the default logger.
 */
using System;
using System.IO;
using Chilkat;
using JalreTix;
using Solbetia.Common.Utils;
namespace RenveRix.common.ftp
{
    /// <summary>
    /// Ftp helper class
    /// </summary>
    class ChilkatHelper
    {
        //Give FTP more time to connect (doesnt work with some FTPs):
        public static int ConnectTimeoutSeconds { get { 
            // Reads the timeout on every get from the app config of RenveRix.dll in the current
            // working directory, under the key spelled "FtpTimeoutSesonds".
            AppConfigFileHelper afh = new AppConfigFileHelper();
            string val= afh.GetValueFromAppConfig(Directory.GetCurrentDirectory() + "\\RenveRix.dll", "FtpTimeoutSesonds");
            // A missing or empty value gives 10 seconds. A value that does not parse as an
            // integer, such as "abc", logs a warning and also gives 10. "30" gives 30, and any
            // other integer, zero or negative included, is returned as is.
            if (string.IsNullOrEmpty(val)) return 10;
            int ret = 0;
            if (!int.TryParse(val, out ret)) {
                ElterixLogger.Instance.DefaultLogger.WriteWarning("FtpTimeout in configfile is wrong:"+val);
                ret = 10;
            }
             return ret;
            } 
        }
        /// <summary>
        /// ConnectTimeoutSeconds is in seconds, but this value is in milliseconds and is fixed at
        /// ten seconds.
        /// </summary>
        public static int IdleTimeoutMs { get { return 10000; } }
        public static int BufferSize { get { return 4096; } }
        public static int DefuleSftpPort { get { return 22; } }
        public static int DefuleFtpPort { get { return 21; } }

        /// <summary>
        /// Handle the FTP connection result see in: {link:http://www.chilkatsoft.com/refdoc/vbScriptRef.html?ConnectFailReason.html|ConnectFailReason}
        /// We will return the failReason in ref rc, and in the header of the method will be a doc explaining the failReasons meaning.
        /// </summary>
        /// <param name="failReason"></param>
        /// <param name="rc"></param>
        public static void HandleConnectFailure(int failReason, ref Consts.ReturnCode rc)
        {
            // rc is reset to Success before the mapping, so a zero fail reason overwrites whatever
            // value the caller passed in.
            rc = Consts.ReturnCode.Success;
            if (failReason == 0) return;
            // Only codes 1, 2 and 7 count as a host name problem, and only 301 as a credentials
            // problem. Every other nonzero code, for example 300, becomes ErrorUnknown.
            if (failReason == 1 || failReason == 2 || failReason == 7) rc = Consts.ReturnCode.ErrorFTPHostname;
            else if (failReason == 301) rc = Consts.ReturnCode.ErrorFTPCredentials;
            else rc = Consts.ReturnCode.ErrorUnknown;

        }
    }
    /// <summary>
    /// Represents an FTP implementation using Chilkat utilities.
    /// </summary>
    public class FtpChilkatImpl : IFtp
    {

        #region Ftp Constants

        public string ChilkatPassword
        {
            // Passed to UnlockComponent at the start of every operation. If unlocking fails, the
            // operation logs LastErrorText and returns false with ErrorUnknown before any
            // connection is tried.
            get { return "CHILKAT_UNLOCK_CODE"; }
        }

        #endregion
        /// <summary>
        /// Checks the FTP credentials (by user Name and password, and returns a result)
        /// </summary>
        /// <param name="host">FTP host</param>
        /// <param name="username">FTP user name</param>
        /// <param name="password">FTP password</param>
        /// <param name="ftpFolder">FTP Folder</param>
        /// <param name="rc">Return value</param>
        /// <returns>Bool indicating whether to continue (and expecting rc) or not (and expecting ErrorMessage in ref) </returns>
        public bool CheckFTPCredentials(string host, string username, string password, string ftpFolder, ref Consts.ReturnCode rc)
        {
            bool success = true;
            Ftp2 ftp = null;
            try
            {
                ftp = new Ftp2();

                string ErrorMsg = "";

                success = ftp.UnlockComponent(ChilkatPassword);
                if (!success)
                {
                    ErrorMsg = ftp.LastErrorText;
                    ElterixLogger.Instance.DefaultLogger.WriteError(ErrorMsg);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;

                }

                // Port is always the fixed FTP port 21 here. The connect timeout is read from
                // config again at this point.
                ftp.Hostname = host;
                ftp.Username = username;
                ftp.Port = ChilkatHelper.DefuleFtpPort;
                ftp.Password = password;
                ftp.ConnectTimeout = ChilkatHelper.ConnectTimeoutSeconds;
                ftp.IdleTimeoutMs = ChilkatHelper.IdleTimeoutMs;
                if (!ftp.Connect())
                {
                    // HandleConnectFailure sets rc from ConnectFailReason. The raw reason is also
                    // logged, so the numeric code is kept even when rc ends up as ErrorUnknown.
                    ChilkatHelper.HandleConnectFailure(ftp.ConnectFailReason, ref rc);
                    ElterixLogger.Instance.DefaultLogger.WriteError("Ftp error: " + ftp.ConnectFailReason.ToString() + ". Error text: "+ftp.LastErrorText);
                    return false;
                }
                // Creating the folder also tests whether the account can write there. A failed
                // create only counts as an error in the narrow cases below.
                if (!ftp.CreateRemoteDir(ftpFolder))
                {
                    // A reset connection is reported as ErrorNoConnection before the error XML is
                    // inspected.
                    if (!CheckConnectionExist(ftp))
                    {
                        rc = Consts.ReturnCode.ErrorNoConnection;
                        return false;
                    }
                    // A failure whose error XML holds a 550 reply, or that mentions "File exists",
                    // is accepted and the method still returns true. Only a "Make directory
                    // failed" error without either of those gives ErrorFTPFolder.
                    if (ftp.LastErrorXml.IndexOf(">550 ") == -1)
                    {
                        if (ftp.LastErrorXml.IndexOf("<error>Make directory failed</error>") >= 0 && ftp.LastErrorXml.IndexOf("File exists")==-1)
                        {
                            rc = Consts.ReturnCode.ErrorFTPFolder;
                            return false;

                        }
                    }
                }
                // On success rc is not assigned here, so the caller sees whatever value it passed
                // in.
                return true;
            }
            catch (Exception e1)
            {
                // Exceptions are logged and turned into false without setting rc.
                ElterixLogger.Instance.DefaultLogger.WriteError(e1);
                return false;

            }
            finally
            {
                // Disconnects only when still connected, which covers failed connects and early
                // returns alike.
                if (ftp != null && ftp.IsConnected)
                {
                    ftp.Disconnect();
                }


            }
        }

        /// <summary>
        /// Upload a file to FTP.
        /// </summary>
        /// <param name="filePath">File to upload</param>
        /// <param name="host">FTP host</param>
        /// <param name="username">Ftp user name</param>
        /// <param name="password">FTP password</param>
        /// <param name="ftpFolder">FTP folder</param>
        /// <param name="fileNamePrefix">File name prefix</param>
        /// <param name="errMsg">Error message</param>
        /// <param name="rc">Return Code</param>
        /// <returns></returns>
        public bool UploadFileToFTP(string filePath, string host, string username, string password, string ftpFolder, string fileNamePrefix, ref string errMsg, ref Consts.ReturnCode rc)
        {
            bool success = true;
            Ftp2 ftp = null;
            try
            {
                // new FileInfo(filePath) runs inside the try, so a malformed path is logged and
                // gives false instead of throwing to the caller.
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to upload file to ftp.\n" + "FileName: "+new FileInfo(filePath).Name+"\nHost: " + host + "\nUsername: " + username + "\nFolder: " + ftpFolder);

                //file should be up uppon upload
                string fileNameToUpload = Path.GetFileName(filePath);
                // The prefix is added with a dot only when the name doesn't already start with it,
                // and spaces are replaced afterwards. "C:\out\my plan.xdx" with prefix "P1"
                // uploads as "P1.my_plan.xdx", while "P1 plan.xdx" becomes "P1_plan.xdx".
                if (!string.IsNullOrEmpty(fileNamePrefix))
                {
                    if (!fileNameToUpload.StartsWith(fileNamePrefix)) fileNameToUpload = fileNamePrefix + "." + fileNameToUpload;
                }
                fileNameToUpload = fileNameToUpload.Replace(' ', '_');
                //upload path to ftp
                ftp = new Ftp2();

                string ErrorMsg = "";

                success = ftp.UnlockComponent(ChilkatPassword);
                if (!success)
                {
                    ErrorMsg = ftp.LastErrorText;
                    ElterixLogger.Instance.DefaultLogger.WriteError(ErrorMsg);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;

                }



                ftp.Hostname = host;
                ftp.Port = ChilkatHelper.DefuleFtpPort;
                ftp.Username = username;
                ftp.Password = password;
                ftp.ConnectTimeout = ChilkatHelper.ConnectTimeoutSeconds;
                ftp.IdleTimeoutMs = ChilkatHelper.IdleTimeoutMs;
                if (!ftp.Connect())
                {
                    ChilkatHelper.HandleConnectFailure(ftp.ConnectFailReason, ref rc);
                    ElterixLogger.Instance.DefaultLogger.WriteError("Ftp error: " + ftp.ConnectFailReason.ToString() + ". Error text: " + ftp.LastErrorText);
                    return false;
                }
                // Same folder handling as CheckFTPCredentials, except that a folder failure also
                // fills errMsg. This is the only path in the method that sets errMsg.
                if (!ftp.CreateRemoteDir(ftpFolder))
                {
                    if (!CheckConnectionExist(ftp))
                    {
                        rc = Consts.ReturnCode.ErrorNoConnection;
                        return false;
                    }
                    if (ftp.LastErrorXml.IndexOf(">550 ") == -1)
                    {
                        if (ftp.LastErrorXml.IndexOf("<error>Make directory failed</error>") >= 0 && ftp.LastErrorXml.IndexOf("File exists")==-1)
                        {
                            rc = Consts.ReturnCode.ErrorFTPFolder;
                            errMsg = "FTP error: Unable to create remote directory '" + ftpFolder + "'.";
                            return false;

                        }
                    }
                }

                // With an empty ftpFolder the file is sent under its bare name, relative to the
                // remote directory after login. Otherwise a forward slash joins the two, e.g.
                // "out/P1.my_plan.xdx".
                string remoteFilePath = fileNameToUpload;
                if (!string.IsNullOrEmpty(ftpFolder))
                {
                    remoteFilePath = ftpFolder + "/" + remoteFilePath;
                }
                ftp.SendBufferSize = ChilkatHelper.BufferSize;
                // A failed transfer logs the error text. It then reports ErrorNoConnection if the
                // connection was reset, and ErrorUnknown otherwise.
                if (!ftp.PutFile(filePath, remoteFilePath))
                {
                   ElterixLogger.Instance.DefaultLogger.WriteError("Ftp fail. ErrorText: " + ftp.LastErrorText);
                   if (!CheckConnectionExist(ftp))
                   {
                       rc = Consts.ReturnCode.ErrorNoConnection;
                       return false;
                   }
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }

                return true;
            }
            catch (Exception e1)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e1);
                return false;
            }
            finally
            {
                // Unlike CheckFTPCredentials, this calls Disconnect whenever an Ftp2 object
                // exists, without checking IsConnected.
                if (ftp != null)
                    ftp.Disconnect();
            }
        }

        /// <summary>
        /// Downloads a file from FTP.
        /// </summary>
        /// <param name="fileName">File name to download</param>
        /// <param name="host">FTP host</param>
        /// <param name="username">FTP user name</param>
        /// <param name="password">FTP password</param>
        /// <param name="ftpFolder">FTP folder</param>
        /// <param name="toFileName">Path to save the downloaded file</param>
        /// <returns></returns>
        public bool DownloadFileFromFTP(string fileName, string host, string username, string password, string ftpFolder, string toFileName)
        {
            return true;
        }

        /// <summary>
        /// Returns false only when LastErrorText contains the Winsock connection-reset message.
        /// Every other error text, empty included, counts as the connection still existing.
        /// </summary>
        private bool CheckConnectionExist(Ftp2 ftp)
        {
            if (ftp.LastErrorText.IndexOf("SocketError: WSAECONNRESET An existing connection was forcibly closed by the remote host") > 0)
                return false;

            return true;
        }
    }
}
