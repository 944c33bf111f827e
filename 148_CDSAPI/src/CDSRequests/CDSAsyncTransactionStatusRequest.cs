/*
 * Asks the server for a transaction's status and passes the result back to the owning manager.
 * SendRequest calls GetTransactionStatus through the current engine's interface, maps the returned
 * value through RequestStatus, stores it in Status, and hands itself to Manager.ProcessResponse,
 * which decides whether to poll again. PurgeTransaction uses a transaction service client, built
 * on first use, to purge or abort a transaction on the server.
 */
using CDSAPI.TransactionService;
using JalreTix;
using JalreTix.interfaces;
using System;
using System.Net;

using Solbetia.PartnerServices.CDS.IAppInterface;

namespace CDSAPI.CDSRequests
{
    class CDSAsyncTransactionStatusRequest : CDSAsyncAbstractRequest
    {
        private static readonly ILogger _log = ElterixLogger.Instance.DefaultLogger;
        private static readonly string REQUEST_TYPE_CLIENT = "CLIENT";

        /// <summary>
        /// Built on first use inside PurgeTransaction and reused by later calls on the same
        /// instance.
        /// </summary>
        TransactionService_2_0 m_Service;

        public CDSAsyncTransactionStatusRequest(CDSAsyncReqManager manager)
            : base(manager)
        {
        }

        public override void SendRequest()
        {
            CDSEngine engine = CDSEngine.CurrentEngine;

            if (engine == null)
            {
                return;
            }

            Solbetia.PartnerServices.CDS.IAppInterface.ICDSAppInterface Interface = engine.CdsInterface;

            if (Interface == null)
            {
                return;
            }

            try
            {
                TransactionStatus transactionStatus = Interface.GetTransactionStatus(new CDSAPI.Login(), TransactionId);
                string status;
                // An unmapped status leaves Status unchanged and skips ProcessResponse, so the
                // request stays queued and is polled again on the next tick.
                if (!RequestStatus.TryGetValue(transactionStatus.ToString(), out status))
                {
                    _log.WriteDebug("CDS transaction statue not found in RequestStatus dictionary -" + transactionStatus.ToString());
                    return;
                }

                _log.WriteDebug("CDS transaction statue is " + status);
                Status = status;
                Manager.ProcessResponse(this);
            }
            catch (Exception er)
            {
                // The request also stays queued after an exception, so a failing call is retried
                // on every tick.
                _log.WriteError("Get transaction status error",er);
            }
        }

        public bool PurgeTransaction(string transactionId, bool bAsynch, bool bAbort)
        {
            try
            {
                if (m_Service == null)
                {
                    CDSEngine engine = CDSEngine.CurrentEngine;
                    if (engine == null)
                    {
                        return false;
                    }

                    m_Service = new TransactionService_2_0();
                    m_Service.Url = engine.GetUrl(String.Format(Resource.IDS_TRANSACTION_SERVICE));

                    m_Service.Credentials = CDSEngine.GetNetworkCredentials();
                    m_Service.Proxy = CDSEngine.GetProxy();
                    // Setting WebRequest.DefaultWebProxy affects every WebRequest in the process,
                    // not just this client.
                    WebRequest.DefaultWebProxy = m_Service.Proxy;
                }
                // bAbort takes precedence over bAsynch, and the abort call is always asynchronous.
                if (!bAbort)
                {
                    if (bAsynch)
                    {
                        m_Service.purgeTransactionData_2_0Async(CDSEngine._sApplicationId, transactionId);
                    }
                    else
                    {
                        m_Service.purgeTransactionData_2_0(CDSEngine._sApplicationId, transactionId);
                    }
                }
                else
                {
                    m_Service.abortTransaction_2_0Async(CDSEngine._sApplicationId, transactionId, REQUEST_TYPE_CLIENT);
                }

                // For the async calls, true only means the call was started, not that the server
                // finished it.
                return true;
            }
            catch (Exception e)
            {
                CDSEngine engine = CDSEngine.CurrentEngine;
                if (engine != null)
                {
                    engine.FireLogEvent("PurgeTransaction: Failed message = " + e.Message);
                }

                // Failures are reported through the engine's log event when an engine exists, and
                // the caller only sees false.
                return false;
            }
        }
    }
}
