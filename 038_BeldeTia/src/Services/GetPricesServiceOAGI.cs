/*
 * Looks up part numbers through the remote search-item service and returns the parsed results
 * together with any communication error.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BeldeTia.Services
{
    public class GetPricesServiceOAGI
    {
        public static SearchItemResponse Search(ConfigSetRequestParam configSetRequestParam, IEnumerable<string> partNumbers)
        {
            var result = new SearchItemResponse();
            try
            {
                var client = CCWEngineOAGI.GenerateSearchItemClient(configSetRequestParam);
                CommunicationError err = null;
                var msg = OAGIRequestHelper.CreateMessaging(@"NGCSearchItemService.cisco.com");
                var resp = ProgressInvokerEx<B2BNGCService_b2b_config_searchItemPortType, Messaging, GetConfigurationType, ShowConfigurationType>.Invoke(configSetRequestParam.Logger, configSetRequestParam.CallbackMethod, client, ref msg, OAGIRequestHelper.PrepareSearchItemRequest(configSetRequestParam, partNumbers), new ProgressInvokerEx<B2BNGCService_b2b_config_searchItemPortType, Messaging, GetConfigurationType, ShowConfigurationType>.InvokeMethod(client.b2bngcSearchItem), ref err);
                // Copies the invoker's error even when a response arrived, so a result can carry
                // both a ResponseList and an Error.
                result.Error = err;
                if (resp != null)
                {
                    result.ResponseList = OAGIRequestHelper.ParseForSearchItem(resp);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become a CommunicationError whose message is the full exception text;
                // ResponseList is left as it was, unset when the exception came before parsing.
                result.Error = new CommunicationError { ErrMsg = ex.ToString() };
            }
            return result;
        }
    }
} 
