/*
 * Acquires a single estimate by id over the OAGI2 acquire service and returns it in one of two
 * shapes. GetConfigSet returns the raw result as XML text and reports failures through ErrMag.
 * GetConfigSetResponse maps the result into a GetConfigSetServiceResponse and can capture the raw
 * request and response messages. Both take a token and build a get-estimate client with the
 * caller's credentials and proxy. Both then create messaging and run the call through
 * ProgressInvokerEx with the request built by GetAccqureQuoteType.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI2;

using Elterix.Communication.Helpers;

using OAGICCW;

using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.Services
{
    public class GetEstimateServiceOAGI
    {
        /// <summary>
        /// Returns the acquired estimate serialized as UTF-8 XML, an empty string when the service
        /// gave no result, or null with ErrMag set when the call failed or anything threw.
        /// </summary>
        public static string GetConfigSet(ConfigSetRequestParam param, ref string ErrMag)
        {
            try
            {
                bool bUseSytemCridentals;
                var token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password, true, out bUseSytemCridentals);

                var client = CCWEngineOAGI.GenerateGetEstimateClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy);

                CommunicationError error = null;
                var messaging = OAGI2RequestHelper.CreateMessaging("ESTAcquireEstimateService.cisco.com", param);
                var acquireQuote = ProgressInvokerEx<EWS_ewsAcquireEstimatePortType, Messaging, ProcessQuoteType, AcknowledgeQuoteType>.Invoke(param.Logger, param.CallbackMethod, client,
                    ref messaging,
                    OAGI2RequestHelper.GetAccqureQuoteType(param),
                    client.ewsAcquireEstimate, ref error);
                // The error is checked before the result, so a call that reported an error yields
                // null even if it also returned an object.
                if (error != null)
                {
                    ErrMag = error.ErrMsg;
                    return null;
                }
                if (acquireQuote != null)
                {
                    // The serializer is built from the runtime type of the result, so a derived
                    // type returned by the service is written with its own members.
                    var serializer = new XmlSerializer(acquireQuote.GetType());

                    var writer = new Utf8StringWriter();
                    serializer.Serialize(writer, acquireQuote);
                    return writer.ToString();
                }
                return "";
            }
            catch (Exception ex)
            {
                ErrMag = ex.ToString();
                return null;
            }
        }

        /// <summary>
        /// Shorthand for the overload without message capture, so RequestBuffer and ResponseBuffer
        /// stay null.
        /// </summary>
        public static GetConfigSetServiceResponse GetConfigSetResponse(ConfigSetRequestParam param)
        {
            return GetConfigSetResponse(param, false);
        }

        public static GetConfigSetServiceResponse GetConfigSetResponse(ConfigSetRequestParam param, bool bTakeResponsBuffer)
        {
            try
            {
                // IsEstimate is set before the token check, so even the early token-violation
                // return is marked as an estimate.
                var response = new GetConfigSetServiceResponse()
                {
                    IsEstimate = true,
                };

                bool bUseSytemCridentals;
                var token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password, true, out bUseSytemCridentals);
                if (string.IsNullOrEmpty(token))
                {
                    response.IsTokenVilation = true;
                    return response;
                }

                BufferEndopintBehavior buffer = null;
                using (var client = CCWEngineOAGI.GenerateGetEstimateClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy))
                {
                    // The buffering behavior must be on the endpoint before Invoke so it sees the
                    // exchange. When it was not requested, buffer stays null and the
                    // null-conditional reads below give null buffers.
                    if (bTakeResponsBuffer)
                    {
                        buffer = new BufferEndopintBehavior();
                        client.Endpoint.EndpointBehaviors.Add(buffer);
                    }

                    CommunicationError error = null;
                    var messaging = OAGI2RequestHelper.CreateMessaging("ESTAcquireEstimateService.cisco.com", param);
                    var acquireQuote = ProgressInvokerEx<EWS_ewsAcquireEstimatePortType, Messaging, ProcessQuoteType, AcknowledgeQuoteType>.Invoke(param.Logger, param.CallbackMethod, client,
                        ref messaging,
                        OAGI2RequestHelper.GetAccqureQuoteType(param),
                        client.ewsAcquireEstimate, ref error);

                    response.ID = param.ConfigSetID;
                    response.RequestBuffer = buffer?.RequestBuffer;
                    response.ResponseBuffer = buffer?.ResponseBuffer;

                    // The result goes to FillGetEstimateResponse whether or not Invoke filled
                    // error, so handling of a null result is left to that helper.
                    OAGI2RequestHelper.FillGetEstimateResponse(acquireQuote, response);

                    return response;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and rethrown, so callers of this method must handle them,
                // unlike GetConfigSet, which turns them into ErrMag.
                Trace.WriteLine(ex.ToString());
                throw ex;
            }
        }
    }
}
