/*
 * Shares an estimate with other users over the OAGI2 share service. ShareEstimateRequest names the
 * estimate and lists ShareEstimateRequestItem entries, each typed CCOID or EMAIL, with a value and
 * a writable flag. ShareConfiguration takes a token and builds a share client with the caller's
 * credentials. It then sends the request built by GenerateShareRequest and maps the
 * acknowledgement with ParseShareStatus.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI2;
using System.Collections.Generic;

namespace BeldeTia.Services
{
    public class ShareEstimateRequestItem
    {
        public enum ShareTypeEnum
        {
            /// <summary>
            /// The values 0 and 1 are explicit, so reordering the members keeps their numeric
            /// values wherever they are stored or sent as numbers.
            /// </summary>
            CCOID = 0,
            EMAIL = 1
        }

        public bool IsWritable { get; set; }

        public ShareTypeEnum ShareType { get; set; }
        public string Value { get; set; }
    }

    public class ShareEstimateRequest
    {
        public string EstimateID { get; set; }

        public List<ShareEstimateRequestItem> Items { get; set; }
    }
    public class ShareEstimateService
    {
        /// <summary>
        /// Never throws; exceptions are caught and their message is set as the response error.
        /// </summary>
        public ShareConfigSetObjectResponse ShareConfiguration(ConfigSetRequestParam param, ShareEstimateRequest shareConfigSetObjectRequest)
        {
            // The response is created with the estimate id up front, so the returned response
            // names the estimate even when the call fails or throws.
            var shareResponse = new ShareConfigSetObjectResponse(shareConfigSetObjectRequest.EstimateID);

            try
            {
                bool bUseSytemCridentals;

                var token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password, true, out bUseSytemCridentals);

                using (var client = CCWEngineOAGI.GenerateShareEstimateClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy))
                {
                    CommunicationError communicationError = null;
                    var messaging = OAGI2RequestHelper.CreateMessaging("ESTshareEstimateService.cisco.com", param);
                    var shareResult = ProgressInvokerEx<EWS_ewsShareEstimatePortType, Messaging, ProcessQuoteType, AcknowledgeQuoteType>.Invoke(param.Logger, param.CallbackMethod,
                    client,
                    ref messaging,
                    OAGI2RequestHelper.GenerateShareRequest(shareConfigSetObjectRequest),
                    client.ewsShareEstimate, ref communicationError);

                    if (shareResult != null)
                    {

                        OAGI2RequestHelper.ParseShareStatus(shareResponse, shareResult);
                    }
                    else
                    {
                        shareResponse.CommunicationError = communicationError;
                        shareResponse.ErrorMsg = "Connection to Cisco.com failed";
                    }
                }
            }
            catch (System.Exception ex)
            {
                shareResponse.ErrorMsg = ex.Message;
            }
            return shareResponse;
        }
    }
}
