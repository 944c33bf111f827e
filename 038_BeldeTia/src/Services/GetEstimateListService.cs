/*
 * Fetches the list of estimates for a request and maps it into a GetConfigsetListResponse. A token
 * is taken first, and an empty token returns early with TokenViolated set. Otherwise a list client
 * is built with that token, and the call runs through ProgressInvokerEx with messaging created for
 * the list service. A null call result fills only Err, while a real result is copied into the
 * response by OAGI2RequestHelper.Fill. Any exception is swallowed, and the response is returned as
 * it stood at that point.
 */
using BeldeTia.Contract;

using BeldeTia.OAGI2;

using System;
using System.Diagnostics;
using System.Linq;

namespace BeldeTia.Services
{
    public class GetEstimateListService
    {
        public static GetConfigsetListResponse GetConfigsetList(GetConfigsetListRequest configSetRequestParam, Action<string> logInfo = null)
        {
            GetConfigsetListResponse response = new GetConfigsetListResponse();
            try
            {
                bool bUseSytemCridentals;
                var token = CCWEngineOAGI.TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod, configSetRequestParam.UserName, configSetRequestParam.Password, true, out bUseSytemCridentals);
                if (string.IsNullOrEmpty(token))
                {
                    response.TokenViolated = true;
                    return response;
                }
                response.TokenViolated = false;
                using (var client = CCWEngineOAGI.GenerateListEstimateClient(configSetRequestParam, token))
                {
                    CommunicationError error = null;
                    if (logInfo != null)
                    {
                        logInfo("Start Get Estimates from CCW");
                    }
                    // The stopwatch is read right after Invoke returns, so the logged time covers
                    // building the request and the remote call but not Fill.
                    var sw = new Stopwatch();
                    sw.Start();
                    var messaging = OAGI2RequestHelper.CreateMessaging("ESTlistEstimateService.cisco.com", configSetRequestParam);
                    var response2 = ProgressInvokerEx<EWS_ewsListEstimatePortType, Messaging, GetQuoteType, ShowQuoteType>.Invoke(
                        configSetRequestParam.Logger,
                        configSetRequestParam.CallbackMethod,
                        client,
                        ref messaging,
                        OAGI2RequestHelper.GenerateEstimateListRequest(configSetRequestParam),
                        client.ewsListEstimate, ref error);
                    var elapsed = sw.Elapsed;
                    if (logInfo != null)
                    {
                        logInfo(string.Format("Stop Get Estimates from CCW, CCOID={0}, totaltime={1} msec", configSetRequestParam.UserName, elapsed.TotalMilliseconds));
                    }
                    // A null result is the failure signal; error was filled by Invoke through its
                    // ref parameter.
                    if (response2 == null)
                    {
                        response.Err = error;
                        return response;
                    }
                    OAGI2RequestHelper.Fill(response, response2);
                }
            }
            catch { }
            return response;
        }
    }
}
