/*
 * Calls the remote list-configuration-sets service for a GetConfigsetListRequest and returns the
 * parsed items.
 */
using System.Diagnostics.CodeAnalysis;
using BeldeTia.OAGI1;

namespace BeldeTia.Services
{
    public sealed class GetConfigsetListService
    {
        /// <summary>
        /// Always returns a list, never null. Client, invoke or parse failures all give an empty
        /// list that looks the same as a search with no results, and err is not copied into Err.
        /// </summary>
        public GetConfigsetListResponse GetConfigsetList(GetConfigsetListRequest configSetRequestParam)
        {
            var ret = new GetConfigsetListResponse();
            try
            {
                var client = CCWEngineOAGI.GenerateListConfigSetClient(configSetRequestParam);
                CommunicationError err = null;
                var msg = OAGIRequestHelper.CreateMessaging(@"NGClistConfigSetService.cisco.com");
                var resp = ProgressInvokerEx<B2BNGCService_b2b_config_listConfigSetPortType, Messaging, GetConfigurationSetType, ShowConfigurationSetType>.Invoke(configSetRequestParam.Logger, configSetRequestParam.CallbackMethod, client, ref msg, OAGIRequestHelper.GenerateConfigSetListRequest(configSetRequestParam), new ProgressInvokerEx<B2BNGCService_b2b_config_listConfigSetPortType, Messaging, GetConfigurationSetType, ShowConfigurationSetType>.InvokeMethod(client.b2bngcListConfigSet), ref err);
                ret.Parse(resp);
            }
            catch
            {

            }
            return ret;
        }
    }
}
