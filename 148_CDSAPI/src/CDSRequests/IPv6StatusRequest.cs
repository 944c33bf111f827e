/*
 * Polls the server for a transaction's IPv6 status using the same steps as the transaction status
 * request: GetStatus through the current engine's interface, mapping through RequestStatus, then
 * Manager.ProcessResponse. The manager writes the result to the IPv6 status column because of this
 * type.
 */
using JalreTix;
using JalreTix.interfaces;

using System;

using Solbetia.PartnerServices.CDS.DTO;
using Solbetia.PartnerServices.CDS.IAppInterface;

namespace CDSAPI.CDSRequests
{
    class IPv6StatusRequest : CDSAsyncAbstractRequest
    {
        private static readonly ILogger _log = ElterixLogger.Instance.DefaultLogger;

        public IPv6StatusRequest(CDSAsyncReqManager manager)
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

            ICDSAppInterface Interface = engine.CdsInterface;

            if (Interface == null)
            {
                return;
            }

            try
            {
                IServiceStatus serviceStatus = Interface.GetStatus(new CDSAPI.Login(), TransactionId);

                String IPv6Status;
                // An unmapped value returns without calling ProcessResponse, so the request stays
                // queued and is retried on the next tick; the same happens after an exception
                // below.
                if (!RequestStatus.TryGetValue(serviceStatus.IPv6Status.ToString(), out IPv6Status))
                {
                    return;
                }

                _log.WriteDebug("IPv6 Statue is " + serviceStatus?.ToString());
                Status = IPv6Status;
                Manager.ProcessResponse(this);
            }
            catch (Exception er)
            {
                _log.WriteError("IPv6 Response exception - " + er?.ToString());

            }

        }
    }
}
