/*
 * Uploads a local file to an FTP or SFTP server, then records a link to it as a Salesforce note on
 * the base record. Attach names a copy of the file through core.MakeAttachmentName and uploads
 * that copy with the FtpManager client for the protocol. It then builds the link path and passes
 * it to core.AttachSalesforceNote. Failures return false with rc and errMsg set along the way, and
 * once the copy exists it is removed in every case.
 */
using System;
using System.Linq;

using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.ftp;

using SalesforceConnector.interfaces;
using JalreTix.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;


namespace SalesforceConnector.attach
{
    public class AttachFtpImpl : IAttach
    {
        private IHelper _helper;
        private JalreTix.interfaces.ILogger _logger;  

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public IHelper CommonHelper
        {
            get { if (_helper == null) _helper = RenveRix.common.Helper.Instance; return _helper; }
            set { _helper = value; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal ILogger Logger
        {
            get { if (_logger == null) return _logger=ElterixLogger.Instance.DefaultLogger; return _logger; }
            set { _logger = value; }
        }

        /// <summary>
        /// data must be an SFAttachmentFTP, because it is cast to that type for every server
        /// setting. Any other type throws InvalidCastException, which the catch turns into false.
        /// </summary>
        public bool Attach(string crmXmlPath, SFAttachmentData data, ISalesforceCore core, ref Consts.ReturnCode rc, ref string errMsg)
        {
            string destFilename = "";
            try
            {
                if (!CommonHelper.IsFileExist(data.FilePath))
                {
                    Logger.WriteError("Attach failed because file " + data.FilePath + " not exist!");
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }

                // A null or empty name ends the call with the rc the core set. Nothing has been
                // copied yet, so the finally block deletes nothing.
                destFilename=core.MakeAttachmentName(data, ref rc);
                if (string.IsNullOrEmpty(destFilename))
                {
                    return false;
                }
                // Every space in the returned string becomes an underscore, so "Q1 report.pdf"
                // becomes "Q1_report.pdf". The copy is made under that name.
                destFilename = destFilename.Replace(' ', '_');
                CommonHelper.CopyFile(data.FilePath, destFilename, false);
                // The caller's data object now points at the copy, and the FilePath setter runs
                // the HTML character replacement again. After the finally block, that copy is
                // gone.
                data.FilePath = destFilename;


                
                System.IO.FileInfo fi = new System.IO.FileInfo(data.FilePath);
                Logger.WriteInfo("Going to attach file " + data.FilePath + ". Size: " + CommonHelper.GetFileLength(data.FilePath));
                string filename = fi.Name;
                if (!string.IsNullOrEmpty(data.ProjectName))
                    data.ProjectName = data.ProjectName.Replace(' ', '_');
                // FTPType is compared case-sensitively with the enum names "FTP" and "SFTP". Any
                // other text throws and ends in the catch.
                if (((SFAttachmentFTP)data).FTPType == Consts.FtpType.FTP.ToString())
                {

                    // Plain FTP gets the project name as it is, while the SFTP branch appends a
                    // dot, so "Proj_A" is passed as "Proj_A." there.
                    if (!FtpManager.GetFtp(Consts.FtpType.FTP).UploadFileToFTP(data.FilePath, ((SFAttachmentFTP)data).Host, ((SFAttachmentFTP)data).Username, ((SFAttachmentFTP)data).Password, ((SFAttachmentFTP)data).Folder, !string.IsNullOrEmpty(data.ProjectName) ? data.ProjectName : "", ref errMsg, ref rc))
                    {                  
                        return false;
                    }
                    string filePath = "";
                    // An alias path takes priority over the server address, and its separator
                    // follows the alias: \\srv\share gives \\srv\share\name.pdf, while files/out
                    // gives files/out/name.pdf.
                    if (!string.IsNullOrEmpty(((SFAttachmentFTP)data).AlternativeAliasPath))
                    {
                        if (((SFAttachmentFTP)data).AlternativeAliasPath.Contains("\\"))
                        {
                            filePath = ((SFAttachmentFTP)data).AlternativeAliasPath + "\\" + filename;
                        }
                        else
                        {
                            filePath = ((SFAttachmentFTP)data).AlternativeAliasPath + "/" + filename;
                        }
                    }
                    else
                    {
                        filePath = "ftp://" + ((SFAttachmentFTP)data).Host + "//" + ((SFAttachmentFTP)data).Folder + "//" + filename;
                    }
                    return core.AttachSalesforceNote(filename, filePath, "Note", data.BaseObjectId, ref rc, ref errMsg);
                }
                else if (((SFAttachmentFTP)data).FTPType == Consts.FtpType.SFTP.ToString())
                {

                    if (!FtpManager.GetFtp(Consts.FtpType.SFTP).UploadFileToFTP(data.FilePath, ((SFAttachmentFTP)data).Host, ((SFAttachmentFTP)data).Username, ((SFAttachmentFTP)data).Password, ((SFAttachmentFTP)data).Folder, !string.IsNullOrEmpty(data.ProjectName) ? data.ProjectName + "." : "", ref errMsg, ref rc))
                    {                        
                        return false;
                    }
                    string filePath = "";
                    if (!string.IsNullOrEmpty(((SFAttachmentFTP)data).AlternativeAliasPath))
                    {
                        if (((SFAttachmentFTP)data).AlternativeAliasPath.Contains("\\"))
                        {
                            filePath = ((SFAttachmentFTP)data).AlternativeAliasPath + "\\" + filename;
                        }
                        else
                        {
                            filePath = ((SFAttachmentFTP)data).AlternativeAliasPath + "/" + filename;
                        }
                    }
                    else
                    {

                        // The SFTP link starts from DownloadURL instead of the host and adds no
                        // scheme of its own.
                        filePath = ((SFAttachmentFTP)data).DownloadURL + "//" + ((SFAttachmentFTP)data).Folder + "//" + filename;
                    }
                    return core.AttachSalesforceNote(filename, filePath, "Note", data.BaseObjectId, ref rc, ref errMsg);

                }
                else
                {
                    throw (new Exception("Ftp type " + ((SFAttachmentFTP)data).FTPType + " not implemented!!!"));
                }
            }
            catch (Exception e)
            {
                errMsg = "";
                core.HandleSalesforceError(e, ref errMsg, ref rc);
                Logger.WriteError(e);
                return false;
            }
            finally
            {
                if (!string.IsNullOrEmpty(destFilename) && CommonHelper.IsFileExist(destFilename))//Delete temp file only if it was created
                {
                    CommonHelper.DeleteFile(destFilename, true);
                }
            }
        }
    }
}
