/*
 * Fetches a configuration set from the remote get-configuration-set service, either fully parsed
 * into a GetConfigSetServiceResponse or reduced to just its ID and access key. Both methods build
 * the client, messaging and request the same way and send them through ProgressInvokerEx. They
 * treat a first response reason of "Error" as a failed lookup.
 */
using BeldeTia.OAGI1;
using System;

namespace BeldeTia.Services
{
    public class GetConfigSetService
    {
        /// <summary>
        /// Returns null on any exception other than one in reading the price list, and an empty response with no error when the service
        /// gives nothing back.
        /// </summary>
        public GetConfigSetServiceResponse GetConfigSet(ConfigSetRequestParam configSetRequestParam)
        {
            GetConfigSetServiceResponse getConfigSetServiceResponse = new GetConfigSetServiceResponse();
            try
            {
                var client = CCWEngineOAGI.GenerateGetConfigSetClient(configSetRequestParam);
                CommunicationError err = null;
                var msg = OAGIRequestHelper.CreateMessaging(@"NGCgetConfigurationsetService.cisco.com");
                // err is filled by the invoker but never read here, so communication errors show
                // only as a null resp, which yields an empty response with ContainError false.
                var resp = ProgressInvokerEx<B2BNGCService_b2b_config_getConfigurationsetPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(configSetRequestParam.Logger, configSetRequestParam.CallbackMethod, client, ref msg, OAGIRequestHelper.GenerateRequest(configSetRequestParam, null, RequestType.CONGIG_SET), new ProgressInvokerEx<B2BNGCService_b2b_config_getConfigurationsetPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(client.b2bngcGetConfigset), ref err);

                if (resp != null)
                {
                    // Indexes the first criteria and reason directly, so a reply missing them
                    // throws and makes the method return null through the outer catch.
                    if (resp.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value != "Error")
                    {
                        getConfigSetServiceResponse.Parse(resp);
                        // Fills the caller's own request parameters with the price list only when
                        // they have none yet. A malformed price list ID is ignored, leaving them
                        // unset.
                        if (configSetRequestParam.PriceListInfo == null)
                        {
                            try
                            {
                                configSetRequestParam.PriceListInfo = new PriceListInfo() { PLID = int.Parse(resp.DataArea.Configuration[0].ConfigurationHeader.PricingInformation[0].PriceList.ID[0].Value), Description = resp.DataArea.Configuration[0].ConfigurationHeader.PricingInformation[0].PriceList.Description[0].Value };
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Reads the message from the first configuration line. Setting
                        // ErrorMessage also sets ContainError, and a reply without this path makes
                        // the method return null.
                        getConfigSetServiceResponse.ErrorMessage = resp.DataArea.Configuration[0].ConfigurationLine[0].UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages[0].Description.Value;
                    }
                }
            }
            catch (Exception)
            {
                getConfigSetServiceResponse = null;
            }
            return getConfigSetServiceResponse;
        }

        /// <summary>
        /// Uses a caller-supplied token and extracts only the configuration set ID and access key.
        /// An empty ConfigSetResponseParam means no response, an error status, or missing fields;
        /// null means an exception outside the inner try.
        /// </summary>
        public static ConfigSetResponseParam GetConfigSetLight(ConfigSetRequestParam configSetRequestParam, string token)
        {
            try
            {
                var client = CCWEngineOAGI.GenerateGetConfigSetClient(configSetRequestParam, token);
                CommunicationError err = null;
                var msg = OAGIRequestHelper.CreateMessaging(@"NGCgetConfigurationsetService.cisco.com");
                var resp = ProgressInvokerEx<B2BNGCService_b2b_config_getConfigurationsetPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(configSetRequestParam.Logger, configSetRequestParam.CallbackMethod, client, ref msg, OAGIRequestHelper.GenerateRequest(configSetRequestParam, null, RequestType.CONGIG_SET), new ProgressInvokerEx<B2BNGCService_b2b_config_getConfigurationsetPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(client.b2bngcGetConfigset), ref err);
                var ret = new ConfigSetResponseParam();
                if (resp != null && resp.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value != "Error")
                {
                    try
                    {
                        // If reading the access key throws, ConfigSetID stays set while AccessKey
                        // stays unset.
                        ret.ConfigSetID = resp.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.ID.Value;
                        ret.AccessKey = resp.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.AccessKey;
                    }
                    catch
                    {
                    }
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }
    }
}
