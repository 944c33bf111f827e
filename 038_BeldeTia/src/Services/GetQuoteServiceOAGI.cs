/*
 * Acquires a single quote over the OAGI3 acquire service and maps it into a
 * GetConfigSetServiceResponse marked IsQuote. After TakeToken runs, a client is built from the
 * request parameters. When asked, a buffering behavior is attached before the call so the raw
 * request and response can be copied out afterward. Exceptions are traced and turned into a null
 * return rather than rethrown.
 */
using BeldeTia.Contract;

using BeldeTia.OAGI3;

using Elterix.Communication.Helpers;

using System;
using System.Diagnostics;

namespace BeldeTia.Services
{
    public class GetQuoteServiceOAGI
    {
        public static GetConfigSetServiceResponse GetConfigSetResponse(ConfigSetRequestParam param)
        {
            // Shorthand for the overload without message capture, so both buffers stay null.
            return GetConfigSetResponse(param, false);
        }
        public static GetConfigSetServiceResponse GetConfigSetResponse(ConfigSetRequestParam param, bool bTakeResponsBuffer)
        {
            try
            {
                var response = new GetConfigSetServiceResponse();
                response.IsQuote = true;
                bool bUseSytemCridentals;
                var token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password, true, out bUseSytemCridentals);

                using (var client = CCWEngineOAGI.GenerateGetQuoteClient(param))
                {
                    CommunicationError error = null;
                    BufferEndopintBehavior buffer = null;
                    if (bTakeResponsBuffer)
                    {
                        buffer = new BufferEndopintBehavior();
                        client.Endpoint.EndpointBehaviors.Add(buffer);
                    }
                    var messaging = OAGI3RequestHelper.CreateMessaging("DesignXpert.Solbetia.com", "AcquireQuoteService.cisco.com", param);
                    var result = ProgressInvokerEx<B2BService_b2b_AcquireQuotePortType, Messaging, GetQuoteType, ShowQuoteType>.Invoke(
                        param.Logger,
                        param.CallbackMethod,
                        client,
                        ref messaging,
                        OAGI3RequestHelper.GetQuoteRequest(param),
                        client.Mesha_AcquireQuoteProxy_H, ref error);

                    // The buffers are assigned after the fill, so they replace any values
                    // FillGetEstimateResponse may have put in them.
                    OAGI3RequestHelper.FillGetEstimateResponse(result, response);
                    response.RequestBuffer = buffer?.RequestBuffer;
                    response.ResponseBuffer = buffer?.ResponseBuffer;
                    return response;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }
    }
}
