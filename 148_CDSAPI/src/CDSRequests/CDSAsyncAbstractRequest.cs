using System;
using System.Collections.Generic;

namespace CDSAPI.CDSRequests
{
    /// <summary>
    /// Base of the status requests the CDSAsyncReqManager polls: one transaction id, the status
    /// text the last answer mapped to, and the map from the server's status names (transaction
    /// statuses and IPv6 service statuses) to the status texts kept in the transactions table.
    /// </summary>
    abstract class CDSAsyncAbstractRequest
    {
        protected static readonly Dictionary<string, string> RequestStatus = new Dictionary<string, string>
        {
            { "Incomplete", Resource.IDS_STATUS_INCOMPLETE },
            { "Ready", Resource.IDS_STATUS_READY },
            { "Process", Resource.IDS_STATUS_PROCESS },
            { "Reprocess", Resource.IDS_STATUS_PROCESS },
            { "Complete", Resource.IDS_STATUS_COMPLETE },
            { "Warning", Resource.IDS_STATUS_PARTIAL },
            { "Partial", Resource.IDS_STATUS_PARTIAL },
            { "Error", Resource.IDS_STATUS_ERROR },
            { "Deleted", Resource.IDS_STATUS_DELETED },
            { "Aborted", Resource.IDS_STATUS_DELETED },
            { "CmplKtnPnd", Resource.IDS_STATUS_COMPLETE_KTN_PENDING },
            { "CmplKtnErr", Resource.IDS_STATUS_COMPLETE_KTN_ERROR },
            { "PrtlKtnPnd", Resource.IDS_STATUS_PARTIAL_KTN_PENDING },
            { "PrtlKtnErr", Resource.IDS_STATUS_PARTIAL_KTN_ERROR },
            { "Available", Resource.IDS_STATUS_COMPLETE },
            { "Unavailable", Resource.IDS_STATUS_ERROR },
            { "Fail", Resource.IDS_STATUS_ERROR },
        };

        protected CDSAsyncAbstractRequest(CDSAsyncReqManager manager)
        {
            Manager = manager;
        }

        public CDSAsyncReqManager Manager { get; private set; }

        public string TransactionId { get; private set; }

        public string ApplicationId { get; private set; }

        public string Status { get; set; }

        public void CreateRequest(string transactionId, string applicationId)
        {
            TransactionId = transactionId;
            ApplicationId = applicationId;
        }

        public abstract void SendRequest();
    }
}
