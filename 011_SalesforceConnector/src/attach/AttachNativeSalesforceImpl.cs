/*
 * Attaches a file as a native Salesforce file on the base record. It passes the attachment data
 * straight to core.AttachSalesforceFile and logs the outcome.
 */
using System;

using RenveRix.common;

using SalesforceConnector.interfaces;

using JalreTix;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnector.attach
{
    public class AttachNativeSalesforceImpl : IAttach
    {
        /// <summary>
        /// Hands off to core.AttachSalesforceFile with isAttachment set to false. Any exception
        /// becomes ErrorFileUnknown and false, with the message left unchanged.
        /// </summary>
        public bool Attach(string crmXmlPath, SFAttachmentData data, ISalesforceCore core, ref Consts.ReturnCode rc, ref string message)
        {
            // Always false here, so this path never asks the core for the isAttachment variant,
            // and callers cannot change it.
            bool isAttachment = false;
            try
            {
                bool ret = core.AttachSalesforceFile(data.FilePath, data.FieldDestination, data.BaseObjectId, data.GenerateNewFileName, data.ProjectName, isAttachment, ref rc, ref message);                
                if (ret)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("File " + data.FilePath + " attached to Salesforce successfully");
                }
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + data.FilePath + " to Salesforce. RC: " + rc);
                }
                return ret;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                // rc is overwritten for any exception, even when the core had already set its own
                // code before throwing.
                rc = Consts.ReturnCode.ErrorFileUnknown;
                return false;
            }
        }
    }
}
