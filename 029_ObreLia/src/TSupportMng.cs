/*
 * Drives a support request end to end. Run loads the settings, gathers the selected project,
 * discovery and log files into the ZipHelper temp folder, zips them, and then either mails the
 * archive or starts an FTP upload. Each stage reports its failure through ErrorEvent and returns
 * false, and Run stops at the first false. Progress text goes out through StatusChangedEvent and
 * errors through ErrorEvent; both are raised directly, so handlers must be attached before Run.
 * The GuiSettings given to Run stays in m_GuiSettings for the later steps and for SendMail, and
 * the FtpProgress created by an FTP send is the object SuspendUpload and CancelUpload act on.
 */
using System;
using System.IO;
using ObreLia.ftp;
using ObreLia.mail;
using ObreLia.zip;
using Obj = DxAPI;

namespace ObreLia
{
    public class TSupportMng
    {
        private GuiSettings m_GuiSettings;
        private FtpProgress ftpProgress;
        /// <summary>
        /// Set once FtpErrorEventFunc has been attached, so a later FTP send from this manager does
        /// not attach it again.
        /// </summary>
        private bool ftpProgressInvoker = false;
        public event StatusChangesEventHandler StatusChangedEvent;
        public event ErrorEventHandler ErrorEvent;

        public FtpProgress ftpProgressObj
        {
            get { return ftpProgress; }
        }

        private void MailStatusEventFunc(object sender, string statusStr, params FileHelper.STATUS[] status)
        {
            StatusChangedEvent(sender, statusStr, status);
        }

        /// <summary>
        /// The handler's bool answer is handed back to the mail object that raised the error.
        /// </summary>
        private bool MailErrorEventFunc(object sender, string status, params bool[] options)
        {
            return ErrorEvent(sender, status, options);
        }

        private bool FtpErrorEventFunc(object sender, string status, params bool[] options)
        {
            return ErrorEvent(sender, status, options);
        }

        private void UpdateStatus(string statusStr, params FileHelper.STATUS[] status)
        {
            StatusChangedEvent(this, statusStr, status);
        }

        /// <summary>
        /// Works only after an FTP send has created ftpProgress; before that the field is null.
        /// </summary>
        public void SuspendUpload(bool status)
        {
            ftpProgress.Suspended = status;
        }

        public void CancelUpload(object sender)
        {
            ftpProgress.Dispose();
            ftpProgress.CancelAsync();
        }

        /// <summary>
        /// Expects sender to be the FtpProgress of an upload. It mails the subject and description,
        /// without an attachment, plus a link built from the default path resource, the target
        /// folder and the uploaded file's name.
        /// </summary>
        public void SendMail(object sender)
        {
            FtpProgress obj = (FtpProgress)sender;
            string ftpLink = string.Format(Resource.IDS_FTP_FOLDER_DEFAULT_PATH) + XMLSetting.FTPTargetFolder + "/" + Path.GetFileName(obj.SourceFile);
            SendMailInternal(m_GuiSettings.Subject, m_GuiSettings.Description + "\n\n" + ftpLink + "\n ", XMLSetting.TechSupportMail);
        }

        public bool Run(GuiSettings GuiSetting)
        {
            m_GuiSettings = GuiSetting;

            string errMsg = string.Empty;
            if (!XMLSetting.LoadConfigSetting(ref errMsg))
            {
                ErrorEvent(this, errMsg);
                return false;
            }

            string projFilePath = FileHelper.ProjectPath;
            string discFilePath = FileHelper.DiscoveryPath;
            string logFilePath = FileHelper.LogPath;
            string projFileName = FileHelper.ProjectName;
            string tempDirectoryPath = string.Empty;
            if (!CopyFilesToTempDirectory(out tempDirectoryPath, projFilePath, discFilePath, logFilePath, projFileName))
            {
                return false;
            }
            string fileName = string.Empty;
            if (!CreateZipfile(tempDirectoryPath, out fileName, projFileName))
            {
                return false;
            }
            if (!SendFile(fileName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the whole temp folder recursively, including any zip from an earlier run.
        /// </summary>
        public void CleanResources()
        {
            string tempDirectoryPath = ZipHelper.TempDirecoryPath;
            if (Directory.Exists(tempDirectoryPath))
                Directory.Delete(tempDirectoryPath, true);
        }

        bool CopyFilesToTempDirectory(out string tempDirPath, string ProjFilePath, string DiscoverFilePath, string LogFilePath, string ProjFileName)
        {
            UpdateStatus(string.Format(Resource.IDS_COPY_FILES));
            tempDirPath = ZipHelper.TempDirecoryPath;
            // Clearing first keeps files from an earlier run out of this archive.
            CleanResources();
            Directory.CreateDirectory(tempDirPath);
            if (m_GuiSettings.ProjectFileSelected && !string.IsNullOrEmpty(ProjFilePath))
            {
                // The project copy is named after ProjectName, not after the source file's own
                // name.
                FileHelper.Copy(ProjFilePath, tempDirPath + Path.DirectorySeparatorChar + ProjFileName);
            }

            // Discovery data and the log are sent together under the discovery option, and each
            // keeps the file name after the last separator of its path.
            if (m_GuiSettings.DiscoveryFileSelected)
            {
                if (!string.IsNullOrEmpty(DiscoverFilePath))
                {
                    FileHelper.Copy(DiscoverFilePath, tempDirPath + Path.DirectorySeparatorChar + DiscoverFilePath.Substring(DiscoverFilePath.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                }
                if (!string.IsNullOrEmpty(LogFilePath))
                {
                    FileHelper.Copy(LogFilePath, tempDirPath + Path.DirectorySeparatorChar + LogFilePath.Substring(LogFilePath.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                }
            }

            // FileHelper.Copy skips missing sources silently, so an empty folder here means none
            // of the selected files existed.
            if (Directory.GetFiles(tempDirPath).Length == 0)
            {
                ErrorEvent(this, string.Format(Resource.IDS_ERROR_COPY_FILES));
                return false;
            }
            return true;
        }

        bool CreateZipfile(string tempDirPath, out string zipFileName, string projFileName)
        {
            UpdateStatus(string.Format(Resource.IDS_CREATE_ZIP));
            bool zipStatus = true;

            string zipPrefixName = XMLSetting.ZipFileName;
            // Without a configured name, the prefix is the project file name up to its first '.',
            // e.g. Line1.dxp gives Line1. With no '.', the prefix stays empty.
            if (zipPrefixName.Equals(string.Empty))
            {
                if (projFileName.Contains("."))
                {
                    zipPrefixName = projFileName.Remove(projFileName.IndexOf('.'));
                }
            }

            zipFileName = tempDirPath + Path.DirectorySeparatorChar + ZipHelper.ZipFileName(zipPrefixName);
            if (!zipFileName.ToLower().Contains(".zip"))
            {
                zipFileName = zipFileName + ".zip";
            }

            try
            {
                // The file list is taken before the archive exists, so it holds only the copied
                // inputs.
                ZipHelper.CreateZipObject().Zip(FileHelper.DirectoryFiles(tempDirPath), tempDirPath, zipFileName);
            }
            catch (Exception ex)
            {
                zipStatus = false;
                ErrorEvent(this, ex.Message.ToString());
            }
            return zipStatus;
        }

        bool SendFile(string zipFileName)
        {
            if (!File.Exists(zipFileName))
            {
                ErrorEvent(this, string.Format(Resource.IDS_ZIP_FILE_MISSING));
                return false;
            }

            try
            {
                if (m_GuiSettings.SendByEmailSelected)
                {
                    FileInfo fileInfo = new FileInfo(zipFileName);
                    // Compares the size in whole kilobytes against the capacity times 1000. With
                    // capacity 5 the limit is 5000, so a 6,000,000 byte zip (5859) exceeds it. A
                    // missing capacity reads as 0, so any zip of 1024 bytes or more triggers the
                    // prompt.
                    if (fileInfo.Length / 1024 > (XMLSetting.MaxMailCapacity * 1000))
                    {
                        // The extra true goes to the handler along with the message. Only a false
                        // answer cancels; otherwise the oversized zip is mailed anyway.
                        if (!ErrorEvent(this, string.Format(Resource.IDS_ERROR_FILE_MAX_CAPACITY), true))
                        {
                            UpdateStatus(string.Format(Resource.IDS_CANCELED), FileHelper.STATUS.STATUS_REJECTED);
                            return false;
                        }
                    }

                    // Get version information
                    Obj.Application obj = Obj.Application.ActiveApplication;
                    string userInfo = obj.GetRegistrationUserName;
                    // Each registration or version value gets its label and a newline only when it
                    // is non-empty, so absent values leave no blank line in the body.
                    userInfo = !userInfo.Equals(string.Empty) ? string.Format(Resource.IDS_USER_NAME) + userInfo + "\n" : string.Empty;
                    string productVer = obj.ProductVersion;
                    productVer = !productVer.Equals(string.Empty) ? string.Format(Resource.IDS_PRODUCT_VERSION) + productVer + "\n" : string.Empty;
                    string libVer = obj.LibVersion;
                    libVer = !libVer.Equals(string.Empty) ? string.Format(Resource.IDS_LIBRARY_VERSION) + libVer + "\n" : string.Empty;
                    string serialNumber = obj.SerialNumber;
                    serialNumber = !serialNumber.Equals(string.Empty) ? string.Format(Resource.IDS_SERIAL_NUMBER) + serialNumber + "\n" : string.Empty;

                    string desc = userInfo + productVer + libVer + serialNumber;
                    desc = desc + "\n\n" + m_GuiSettings.Description;
                    return SendMailInternal(m_GuiSettings.Subject, desc, XMLSetting.TechSupportMail, zipFileName);
                }
                else
                {
                    // using FTP
                    UpdateStatus(string.Format(Resource.IDS_UPLOADING_FTP));

                    FtpSettings ftpSetting = new FtpSettings();
                    ftpSetting.HostName = XMLSetting.HostName;
                    ftpSetting.UserName = XMLSetting.UserName;
                    ftpSetting.Password = XMLSetting.Passwrod;
                    ftpSetting.TragetFolder = XMLSetting.FTPTargetFolder;
                    ftpSetting.SourceFile = zipFileName;

                    // SendFile returns true right after starting the worker. Failures during the
                    // upload arrive through FtpErrorEvent, not through this return value.
                    ftpProgress = FTPHelper.CreateFTPObject();
                    ftpProgress.RunWorkerAsync(ftpSetting);
                    if (!ftpProgressInvoker)
                    {
                        ftpProgress.FtpErrorEvent += FtpErrorEventFunc;
                        ftpProgressInvoker = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEvent(this, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new TSupportMail on every call, with both of its events wired to this manager.
        /// Only the first attachment is used, and SendMail is called with true. A thrown failure is
        /// raised through ErrorEvent and returned as false.
        /// </summary>
        bool SendMailInternal(string subject, string desc, string reccTo, params string[] attachment)
        {
            TSupportMail supportMail = new TSupportMail();
            supportMail.MailStatusEvent += MailStatusEventFunc;
            supportMail.MailErrorEvent += MailErrorEventFunc;
            supportMail.Subject = subject;
            supportMail.Body = desc;
            supportMail.RecipientTo = reccTo;
            if (attachment.Length != 0)
            {
                supportMail.Attachment = attachment[0];
            }

            try
            {
                supportMail.SendMail(true);
            }
            catch (Exception ex)
            {
                ErrorEvent(this, ex.Message);
                return false;
            }
            return true;
        }


    }
}
