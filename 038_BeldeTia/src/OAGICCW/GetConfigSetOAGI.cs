using System;
using System.ServiceModel;
using System.Xml.Serialization;
using BeldeTia;
using BeldeTia.Helpers;
using BeldeTia.OAGI1;
using static BeldeTia.CCWUtil;

namespace OAGICCW
{
    /// <summary>
    /// Static entry point that fetches a bearer token, builds the client, sends one configuration
    /// set request and converts the reply to XML text.
    /// </summary>
    public class GetConfigSetOAGI
    {
        /// <summary>
        /// Requests the configuration set and returns it serialized as UTF-8 XML.
        /// </summary>
        /// <param name="param">Request parameters, including credentials, logger and web proxy</param>
        /// <param name="ErrMag">Receives the error text when the request fails</param>
        /// <returns>The XML text, an empty string when there is no response, or null on error</returns>
        public static string GetConfigSet(ConfigSetRequestParam param, ref string ErrMag)
        {
            try
            {
                // The token has to be taken first because the client is built with it.
                String accessToken = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);

                var configClient = CCWEngineOAGI.GenerategetConfigClient(param, param.Logger, accessToken, param.UserName, param.Password, param.ApplicationWebProxy);

                // ProgressInvokerEx fills this through ref instead of throwing, so a communication
                // error reported here is copied to ErrMag after the call.
                var commError = default(CommunicationError);
                Messaging msg = OAGIRequestHelper.CreateMessaging("NGCgetConfigurationsetService.calranex.com");
                // The msg header is passed by ref, so the invoker may replace it before it is
                // sent.
                BeldeTia.OAGI1.AcknowledgeConfigurationType configInfoResponse = ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortType, BeldeTia.OAGI1.Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(
                                                param.Logger, param.CallbackMethod, configClient, ref msg, OAGIRequestHelper.GenerateRequest(param, null, RequestType.CONGIG_SET, null, null),
                                                new ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortType, BeldeTia.OAGI1.Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(configClient.b2bngcGetConfigset),
                                                ref commError);
                if (commError != null)
                {
                    ErrMag = commError.ErrMsg;
                    return null;
                }
                if (configInfoResponse != null)
                {
                    XmlSerializer Serializer = new XmlSerializer(configInfoResponse.GetType());
                    // A UTF-8 writer makes the XML declaration say utf-8 and not the utf-16 a
                    // plain StringWriter would give.
                    Utf8StringWriter Writer = new Utf8StringWriter();
                    Serializer.Serialize(Writer, configInfoResponse);
                    return Writer.ToString();

                }
                else
                {
                    // An empty string means the call went through without a response, which
                    // callers can tell apart from the null returned on an exception.
                    return "";
                }
            }
            catch(Exception val)
            {
                // The full exception text, stack trace included, goes to the caller; ErrMag is
                // left untouched on success.
                ErrMag = val.ToString();
                return null;
            }
        }

    }
}
