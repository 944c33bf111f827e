/*
 * Implements IFtp over SFTP with the Chilkat SFtp component. Each public method builds its own
 * session: unlock the component, then Connect, which creates a new SFtp, connects on
 * ChilkatHelper.DefuleSftpPort and authenticates with the password, then InitializeSftp, then a
 * remote handle and the transfer. Failures are logged through ElterixLogger and mapped to
 * Consts.ReturnCode values by matching text in LastErrorXml. Upload and download close the handle
 * and disconnect in finally. CreateRemoteFolder is shared by the credential check and the upload,
 * so a successful credential check also leaves the folder on the server.
 */
using Chilkat;
using JalreTix;
using RenveRix.common.interfaces;
using System;
using System.IO;
using System.Linq;

namespace RenveRix.common.ftp
{
    public class SftpChilkatImpl : IFtp
    {
        /// <summary>
        /// Unlock code passed to UnlockComponent on each new SFtp instance; it is also exposed
        /// through IFtp.
        /// </summary>
        public string ChilkatPassword { get { return "CHILKAT_UNLOCK_CODE_PLACEHOLDER"; } }

        // check FTP Credential
        public bool CheckFTPCredentials(string host, string username, string password, string ftpFolder, ref Consts.ReturnCode rc)
        {
            // Returns true only if Connect and CreateRemoteFolder both succeed; a connection
            // failure keeps the rc that Connect set, and a folder failure sets ErrorFTPFolder.
            SFtp sftp = null;
            if (!Connect(host, username, password, ref sftp, ref rc))
                return false;

            if( !CreateRemoteFolder(host, username, password, ftpFolder, ref sftp))
            {
                rc = Consts.ReturnCode.ErrorFTPFolder;
                return false;
            }
            return true;
        }

        // FTP a file to FTP
        public bool DownloadFileFromFTP(string fileName, string host, string username, string password, string ftpFolder, string toFileName)
        {
            // A local status only: the method returns just a bool, so the reason for a failure
            // reaches the log and not the caller.
            var rc = Consts.ReturnCode.Success;
            rc = Consts.ReturnCode.Success;
            bool success = true;
            
            SFtp sftp = null;
            // Starts empty so the finally block closes a handle only when OpenFile actually
            // returned one.
            string handle = "";
            try
            {
                sftp = new SFtp();
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to download file from ftp." +
                    "\nFileName: " + fileName +
                    "\nHost: " + host +
                    "\nUsername\\Password: " + username + "\\" + "****" +
                    "\nFolder: " + ftpFolder + 
                    "\nDownload file path: " + toFileName);
                
                success = sftp.UnlockComponent(ChilkatPassword);
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(sftp.LastErrorText);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }
                // Connect replaces the SFtp unlocked above with a new, connected one, so
                // InitializeSftp runs on the session that OpenFile uses.
                if (!Connect(host, username, password, ref sftp, ref rc))
                    return false;

                success = sftp.InitializeSftp();
                if (success != true)
                {
                    rc = Consts.ReturnCode.ErrorUnknown;
                    ElterixLogger.Instance.DefaultLogger.WriteError("FTP: Fail to download file " + fileName + "\nError Xml:" + sftp.LastErrorXml);
                    return false;
                }


                // Folder and name are joined with '/', or the name is used alone when the folder
                // is empty: folder "out" and "a b.txt" give "out/a b.txt"; unlike upload, spaces
                // are kept.
                string path = fileName;
                if (!string.IsNullOrEmpty(ftpFolder))
                    path = ftpFolder + "/" + path;

                handle = sftp.OpenFile(path, "readOnly", "");
                if (handle == null)
                {
                    rc = Consts.ReturnCode.ErrorUnknown;
                    ElterixLogger.Instance.DefaultLogger.WriteError(sftp.LastErrorXml);
                    return false;
                }

                success = sftp.DownloadFile(handle, toFileName);
                if (!success)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(sftp.LastErrorXml);
                    // The connection-reset text separates a dropped link, ErrorNoConnection, from
                    // every other download failure, ErrorUnknown.
                    if (sftp.LastErrorXml.IndexOf("WSAECONNRESET An existing connection was forcibly closed by the remote host") >= 0)
                    {
                        rc = Consts.ReturnCode.ErrorNoConnection;
                        return success;
                    }
                    else
                    {
                        rc = Consts.ReturnCode.ErrorUnknown;
                        return success;
                    }
                }
                return success;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
            finally
            {
                // Runs on every exit, including early false returns and exceptions, so the handle
                // and session are released either way.
                if (!string.IsNullOrEmpty(handle)) { sftp.CloseHandle(handle); }
                if (sftp != null) { sftp.Disconnect(); }
            }
        }

        /// <summary>
        /// Always discards the incoming sftp and creates a new one, so on return the ref holds the
        /// session that was, or failed to be, connected. It stops at the first failure: unlock
        /// gives ErrorUnknown, Connect gives ErrorFTPHostname, and AuthenticatePw gives
        /// ErrorFTPCredentials, ErrorNoConnection or ErrorUnknown by the error text. An exception
        /// is logged and returns false without changing rc. The session stays open for the caller
        /// to close.
        /// </summary>
        private bool Connect(string host, string username, string password, ref SFtp sftp, ref Consts.ReturnCode rc)
        {
            var success = true;
            sftp = null;
            try
            {
                sftp = new SFtp();
                success = sftp.UnlockComponent(ChilkatPassword);
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("UnlockComponent failed.\n" + sftp.LastErrorText);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }

                success = sftp.Connect(host, ChilkatHelper.DefuleSftpPort);
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Connect failed. SFTP error. Error Text:" + sftp.LastErrorText);
                    rc = Consts.ReturnCode.ErrorFTPHostname;
                    return false;
                }

                success = sftp.AuthenticatePw(username, password);
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("AuthenticatePw failed. SFTP error. Error Text:" + sftp.LastErrorText);
                    if (sftp.LastErrorXml.IndexOf("Authentication failed or partial succes") > 0)
                        rc = Consts.ReturnCode.ErrorFTPCredentials;
                    else if (sftp.LastErrorXml.IndexOf("WSAECONNRESET An existing connection was forcibly closed by the remote host.") > 0)
                        rc = Consts.ReturnCode.ErrorNoConnection;
                    else
                        rc = Consts.ReturnCode.ErrorUnknown;

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Reuses the caller's session when it is connected and only connects when it is not, with
        /// a local rc the caller never sees; it then initializes SFTP and creates ftpFolder. It
        /// returns true when the folder is created or CreateDir fails with one of the two status
        /// codes accepted below. It does not disconnect, because the caller owns the session.
        /// </summary>
        private bool CreateRemoteFolder(string host, string username, string password, string ftpFolder, ref SFtp sftp)
        {
            var success = true;
            try
            {
                if (sftp == null)
                {
                    sftp = new SFtp();
                }
                success = sftp.UnlockComponent(ChilkatPassword);
                if (!sftp.IsConnected)
                {
                    Consts.ReturnCode rc = Consts.ReturnCode.Success;
                    success = Connect(host, username, password, ref sftp, ref rc);
                    if (!success)
                        return success;
                }

                success = sftp.InitializeSftp();
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("FTP: Fail to initialize Sftp\nError Xml:" + sftp.LastErrorXml);
                    return false;
                }

                success = sftp.CreateDir(ftpFolder);
                if (!success)
                {
                    // folder exist, server issue or access denied
                    if (sftp.LastErrorXml.IndexOf("WSAECONNRESET An existing connection was forcibly closed by the remote host") >= 0)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError("CreateDir failed.\n" + sftp.LastErrorXml);
                        return false;
                    }
                    else if (sftp.LastErrorXml.IndexOf("<StatusCode>5</StatusCode>") >= 0 || sftp.LastErrorXml.IndexOf("<StatusCode>4</StatusCode>") >= 0)
                    {
                        success = true;
                    }
                    else
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError("CreateDir failed.\n" + sftp.LastErrorXml);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {

            }
        }

        // FTP a file to FTP
        public bool UploadFileToFTP(string filePath, string host, string username, string password, string ftpFolder, string fileNamePrefix, ref string errMsg, ref Consts.ReturnCode rc)
        {
            var success = true;
            SFtp sftp = null;
            string handle = "";
            try
            {
                sftp = new SFtp();
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to upload file to ftp." +
                    "\nFileName: " + new FileInfo(filePath).Name +
                    "\nHost: " + host +
                    "\nUsername\\Password: " + username + "\\" + Helper.Instance.Encrypt(password) +
                    "\nFolder: " + ftpFolder);
                // Spaces become underscores only in the remote name: a local "C:\tmp\my file.txt"
                // is uploaded as "my_file.txt", while filePath itself is read unchanged.
                var fileName = Path.GetFileName(filePath);
                fileName = fileName.Replace(' ', '_');
                success = sftp.UnlockComponent(ChilkatPassword);
                if (success != true)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("UnlockComponent failed.\n" + sftp.LastErrorText);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }

                // try connect with error handle
                if (!Connect(host, username, password, ref sftp, ref rc))
                    return false;

                success = sftp.InitializeSftp();
                if (success != true)
                {
                    rc = Consts.ReturnCode.ErrorUnknown;
                    ElterixLogger.Instance.DefaultLogger.WriteError("FTP: Fail to upload file " + filePath+ "\nError Xml:" + sftp.LastErrorXml);
                    return false;
                }

                // The session is already connected here, so CreateRemoteFolder skips its own
                // Connect and runs InitializeSftp again before CreateDir; a failure becomes
                // ErrorFTPFolder, and this is the only path that sets errMsg.
                success = CreateRemoteFolder(host, username, password, ftpFolder, ref sftp);
                if (!success)
                {
                    errMsg = "FTP error: Unable to create remote directory '" + ftpFolder + "'.";
                    rc = Consts.ReturnCode.ErrorFTPFolder;
                    return success;
                }

                string path = fileName;
                if (!string.IsNullOrEmpty(ftpFolder))
                    path = ftpFolder + "/" + path;

                // createTruncate creates the file or empties an existing one, so uploading under
                // the same name replaces the previous content.
                handle = sftp.OpenFile(path, "writeOnly", "createTruncate");
                if (handle == null)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(sftp.LastErrorXml);
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }

                sftp.ConnectTimeoutMs = ChilkatHelper.ConnectTimeoutSeconds;
                sftp.IdleTimeoutMs = ChilkatHelper.IdleTimeoutMs;
                success = sftp.UploadFile(handle, filePath);
                if (!success)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(sftp.LastErrorXml);
                    if (sftp.LastErrorXml.IndexOf("WSAECONNRESET An existing connection was forcibly closed by the remote host") >= 0)
                    {
                        rc = Consts.ReturnCode.ErrorNoConnection;
                        return success;
                    }
                    else
                    {
                        rc = Consts.ReturnCode.ErrorUnknown;
                        return success;
                    }
                }
                return success;
            }
            catch(Exception e)
            {
                // An exception leaves rc as it was last set, so a caller that passed in Success
                // can get false with rc still Success.
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
            finally
            {
                if (!String.IsNullOrEmpty(handle))
                    sftp.CloseHandle(handle);
                if (sftp != null)
                    sftp.Disconnect();
            }
        }
    }
}
