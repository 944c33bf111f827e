/*
 * Sends a local file to the FTPAttachmentsWebService10 SOAP service, which stores it against a
 * field of a Salesforce record, and reports the outcome through rc and errMsg. Attach reads the
 * timeout from the settings file and puts the session id and URL of core's Salesforce service in
 * the request header. It packs the file into a single base64 attachment entry and checks only the
 * first result. A non-success code or any exception yields false, and an Unknown code makes core
 * re-save the record name to surface the underlying error.
 */
using System;
using System.Linq;

using SalesforceConnector.interfaces;
using SalesforceConnector.LandevoWebService;
using System.IO;
using RenveRix.common;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnector.attach
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class AttachLandevoImpl : IAttach
    {
        public bool Attach(string crmXmlPath, SFAttachmentData data, ISalesforceCore core, ref Consts.ReturnCode rc, ref string errMsg)
        {
            try
            {
                // Checked first, so a missing file fails with ErrorFileNotFound before any service
                // call.
                if (!File.Exists(data.FilePath))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Attach failed because file ", data.FilePath, " not exist!"));
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }
                FileInfo fi = new FileInfo(data.FilePath);
                ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Concat("Going to attach file ", data.FilePath, ". Size: ", fi.Length));
                LandevoWebService.FTPAttachmentsWebService10 service = new FTPAttachmentsWebService10();
                var sfxml = new SalesforceXml(crmXmlPath);
                // A positive Timeout from the settings file is used as it is; zero or less keeps
                // the proxy's starting value multiplied by ten.
                if (sfxml.Timeout > 0)
                {
                    service.Timeout = sfxml.Timeout;
                }
                else
                {
                    service.Timeout *= 10;
                }
                service.WebServiceHeaderValue = new WebServiceHeader();
                // The service runs under the caller's existing Salesforce session.
                // core.ServiceManager.SFService must already hold a session header, or this line
                // throws and the catch reports the failure.
                service.WebServiceHeaderValue.SFSessionID = core.ServiceManager.SFService.SessionHeaderValue.sessionId;
                service.WebServiceHeaderValue.SFUrl = core.ServiceManager.SFService.Url;

                FTPAttachments[] attachments = new FTPAttachments[1];
                FTPAttachmentParent[] parent = new FTPAttachmentParent[1];
                // The single parent entry names the destination field and the base record id.
                parent[0] = new FTPAttachmentParent { FieldName = data.FieldDestination, ID = data.BaseObjectId };
                attachments[0] = new FTPAttachments();
                // The whole file is read into memory and base64-encoded, so the request body is
                // about a third larger than the file.
                attachments[0].Body = Convert.ToBase64String(File.ReadAllBytes(data.FilePath));
                attachments[0].Comment = data.Comment;
                attachments[0].Folder = "";
                attachments[0].IsPublic = true;
                attachments[0].Parents = parent;
                string newFileName = Helper.Instance.GenerateAttachFileName(data.FilePath);
                // The project name is added as a prefix only once: with "P1", report.pdf becomes
                // P1.report.pdf, while P1.report.pdf stays unchanged.
                if (!string.IsNullOrEmpty(data.ProjectName) && !newFileName.StartsWith(data.ProjectName + "."))
                {
                    newFileName = data.ProjectName + "." + newFileName;
                }
                attachments[0].FileName = newFileName;

                attachments[0].ServerProfile = "Default";
                ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Concat("Start upload file ", data.FilePath, "\nTimeout: ", service.Timeout, "\nTime: ", DateTime.Now));

                // Only the first element of the result array is examined, which matches the single
                // attachment sent.
                Result[] result = service.Attach(attachments);

                if (result[0].ErrorCode == LandevoWebService.ErrorCode.Success)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Concat("File ", data.FilePath, " attached to Landevo successfully!\nTime: ", DateTime.Now));
                    return true;
                }
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Failed upload file ", data.FilePath, "\nTime: ", DateTime.Now));

                    if (result != null && result.Length > 0)
                    {
                        if (result[0].ErrorCode == LandevoWebService.ErrorCode.Unknown)
                        {
                            //it probably a trigger exception inside Salesforce instance, we need to write the activity Name again the get the exception
                            ElterixLogger.Instance.DefaultLogger.WriteInfo("Try to save the entity name to understand if there is validation issue problem");
                            // InstanceName is passed as both value arguments. If this save also
                            // fails, errMsg keeps its error text; if it succeeds, errMsg is
                            // emptied.
                            if (!core.UpdateField(data.BaseObjectName, "name", data.BaseObjectId, data.InstanceName, data.InstanceName, ref errMsg, ref rc))
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Failed to save the ", data.BaseObjectName, " name. Error: ", errMsg));
                            }
                            else
                            {
                                errMsg = "";
                            }
                        }
                        else if (result[0].ErrorCode == LandevoWebService.ErrorCode.Exception)
                        {
                            // This message comes from the resource key
                            // SF_FTP_SERVICE_NOT_AVAILABLE, not from the service's own ErrorMsg.
                            errMsg = Helper.Instance.GetResourceKey("SF_FTP_SERVICE_NOT_AVAILABLE");
                        }
                        else
                        {
                            errMsg = "Failure reason: " + result[0].ErrorMsg;
                        }
                        // Every service error code other than Success ends as ErrorFileUnknown,
                        // whatever text errMsg holds.
                        rc = Consts.ReturnCode.ErrorFileUnknown;
                    }


                    // Logged for every non-success code, after errMsg and rc have been set.
                    ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Failed to attach file ", data.FilePath, " to Enzigna. Error code: ", result[0].ErrorCode));
                    return false;
                }
            }
            catch (Exception e)
            {
                // A dropped connection with this exact message is logged with a warning and then
                // goes to the failure path, since the file may not have been stored. The match is
                // on the literal message text.
                if (e.Message == "The Underlyingconnection was closed: The connection was closed unexpectedly.")
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning("Exception \"The Underlyingconnection was closed: The connection was closed unexpectedly.\"");
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(string.Concat("File ", data.FilePath, " may not be attached to Landevo.\nTime: ", DateTime.Now));
                }
                ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Failed upload file ", data.FilePath, "\nTime: ", DateTime.Now));
                ElterixLogger.Instance.DefaultLogger.WriteError(string.Concat("Failed to attach file ", data.FilePath, " to Enzigna.\nError: ", e.Message, "\nStack: ", e.StackTrace, "\nInner Exception: ", e.InnerException));
                core.HandleSalesforceError(e, ref errMsg, ref rc, "");
                return false;
            }
        }
    }
}
