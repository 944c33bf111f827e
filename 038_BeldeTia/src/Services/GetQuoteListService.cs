/*
 * Lists quotes over the OAGI3 list service and parses them into one of two response shapes.
 * GetConfigsetList fills a GetConfigsetListResponse without checking for a token.
 * GetConfigsetListNew first looks for an access token on the client's HeaderFixerBehavior, then
 * times the call and parses the result into a fresh item list on a GetQuoteListResponse. Both
 * build messaging with the same sender and service names and invoke Mesha_ListQuoteProxy_H through
 * ProgressInvokerEx. Both swallow every exception and return the response as it stood.
 */
using BeldeTia.Contract;

using BeldeTia.OAGI3;

using Elterix.Communication.Helpers;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Description;

namespace BeldeTia.Services
{
    public class GetQuoteListService
    {
        public static GetConfigsetListResponse GetConfigsetList(GetConfigsetListRequest configSetRequestParam)
        {
            GetConfigsetListResponse response = new GetConfigsetListResponse();
            try
            {
                using (var client = CCWEngineOAGI.GenerateListQuoteClient(configSetRequestParam))
                {
                    CommunicationError error = null;
                    var messaging = OAGI3RequestHelper.CreateMessaging("DesignXpert.Solbetia.com", "ListQuoteService.cisco.com", configSetRequestParam);

                    var response2 = ProgressInvokerEx<B2BService_b2b_ListQuotePortType, Messaging, GetQuoteType, ShowQuoteType>.Invoke(
                        configSetRequestParam.Logger,
                        configSetRequestParam.CallbackMethod,
                        client,
                        ref messaging,
                        OAGI3RequestHelper.GenerateEstimateListRequest(configSetRequestParam),
                        client.Mesha_ListQuoteProxy_H, ref error);
                    // response2 goes to Parse without a null check, so how a failed call shows up
                    // depends on OAGI3RequestHelper.Parse; the error from Invoke is not copied
                    // onto the response.
                    OAGI3RequestHelper.Parse(response, response2);
                }
            }
            catch
            {

            }
            return response;
        }
        public static GetQuoteListResponse GetConfigsetListNew(GetConfigsetListRequest configSetRequestParam, Action<string> logInfo = null)
        {
            GetQuoteListResponse response = new GetQuoteListResponse();
            try
            {
                var client = CCWEngineOAGI.GenerateListQuoteClient(configSetRequestParam);
                // The token is read from the header behavior already on the client rather than
                // taken here. If the client, its endpoint or the behavior is missing, the chain
                // yields null and the method reports TokenViolated.
                var header = client?.Endpoint?.EndpointBehaviors?.FirstOrDefault(cur => cur is HeaderFixerBehavior);
                if (string.IsNullOrEmpty((header as HeaderFixerBehavior)?.AccessToken))
                {

                    response.TokenViolated = true;
                    return response;
                }

                CommunicationError error = null;
                var messaging = OAGI3RequestHelper.CreateMessaging("DesignXpert.Solbetia.com", "ListQuoteService.cisco.com", configSetRequestParam);
                if (logInfo != null)
                {
                    logInfo("Start Get GetQuotes From CCW");
                }
                var sw = new Stopwatch();
                sw.Start();
                var response2 = ProgressInvokerEx<B2BService_b2b_ListQuotePortType, Messaging, GetQuoteType, ShowQuoteType>.Invoke(
                    configSetRequestParam.Logger,
                    configSetRequestParam.CallbackMethod,
                    client,
                    ref messaging,
                    OAGI3RequestHelper.GenerateEstimateListRequest(configSetRequestParam),
                    client.Mesha_ListQuoteProxy_H, ref error);
                var elapsed = sw.Elapsed;
                if (logInfo != null)
                {
                    logInfo(string.Format("Stop Get GetQuotes From CCW, CCOID={0}, totaltime={1} msec", configSetRequestParam.UserName, elapsed.TotalMilliseconds));
                }
                // Parse fills the list it is given, so Items must exist before it runs.
                response.Items = new List<QuoteListResponseItem>();
                OAGI3RequestHelper.Parse(response.Items, response2);
            }
            catch
            {

            }
            return response;
        }
    }
}
