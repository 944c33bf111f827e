/*
 * Sends config items to a translation web API and turns the acknowledgement back into config
 * items. TranslateEx picks one of two formats. If the B2B endpoint address is set, it builds a
 * B2BConfigCustom ProcessConfiguration; otherwise it builds an OAGI4 ProcessConfigurationType.
 * Each request is serialized to UTF-8 XML and posted by CallREST with a freshly taken bearer
 * token. The reply is deserialized into the matching acknowledgement type, and the returned
 * response carries both the parsed items and any communication error.
 */
using System.IO;

using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Web.Script.Serialization;

using BeldeTia.Contract;
using BeldeTia.Helpers;
using OAGI4 = BeldeTia.OAGI4;
using B2CCUSTOM = BeldeTia.B2BConfigCustom;
using System.Net.Http;

namespace BeldeTia.Services
{
    public class CiscoOneTranslationOAGI
    {
        #region CiscoOneTranslation

        /// <summary>
        /// Same as TranslateEx with bIsAsync false.
        /// </summary>
        public static CiscoOneTranslationResponse Translate(ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            return TranslateEx(param, payLoad, false);
        }

        public static CiscoOneTranslationResponse TranslateEx(ConfigSetRequestParam param, ConfigItem[] payLoad, bool bIsAsync = false, bool useSubscriptionAsPrimary = false)
        {
            CiscoOneTranslationResponse response = new CiscoOneTranslationResponse();
            // The B2B address takes precedence. When it is non-empty, the OAGI4 branch is never
            // used, even if the CiscoOneTranslation address is also set.
            if (!string.IsNullOrEmpty(param.ccw_ws_endpointAddress?.CiscoOneTranslationB2BWebAPI))
            {
                B2CCUSTOM.ProcessConfiguration request = B2BConfigCustomHelper.CreateVCSRequest(param, payLoad, false);
                if (request == null)
                {
                    // A request that can't be built or serialized yields null rather than a
                    // response. No error object reaches the caller in that case.
                    return null;
                }
                string requestString = request.SerializeObjectUTF8();
                if (requestString == null)
                {
                    return null;
                }
                CommunicationError err = null;
                string responseString = CallREST(param, true, requestString, bIsAsync, out err);
                // The error is stored even when the reply is empty. Callers should check Error
                // before reading missing Items as "nothing translated."
                response.Error = err;
                if (!string.IsNullOrEmpty(responseString))
                {
                    B2CCUSTOM.AcknowledgeConfiguration responseObj = responseString.XmlDeserializeFromString(typeof(B2CCUSTOM.AcknowledgeConfiguration)) as B2CCUSTOM.AcknowledgeConfiguration;
                    response.Items = B2BConfigCustomHelper.ParseConfigItemsFromAcknowledgeConfigurationType(responseObj);
                }
            }
            else
            {
                OAGI4.ProcessConfigurationType request = OAGI4RequestHelper.CreateVCSRequest(param, payLoad, false);
                if (request == null)
                {
                    return null;
                }
                string requestString = request.SerializeObjectUTF8();
                if (requestString == null)
                {
                    return null;
                }
                CommunicationError err = null;
                string responseString = CallREST(param, false, requestString, bIsAsync, out err);
                response.Error = err;
                if (!string.IsNullOrEmpty(responseString))
                {
                    OAGI4.AcknowledgeConfigurationType responseObj = responseString.XmlDeserializeFromString(typeof(OAGI4.AcknowledgeConfigurationType)) as OAGI4.AcknowledgeConfigurationType;
                    // A reply that doesn't deserialize as AcknowledgeConfigurationType leaves
                    // Items unset. Only the error reported by CallREST remains.
                    if (responseObj != null)
                    {
                        response.Items = OAGI4RequestHelper.ParseConfigItemsFromAcknowledgeConfigurationType(responseObj);
                    }
                }
            }
            
            return response;
        }

        /// <summary>
        /// Overload that always targets the B2B address.
        /// </summary>
        public static string CallREST(ConfigSetRequestParam param, string requestStr, bool bIsAsync, out CommunicationError err)
        {
            return CallREST(param, true, requestStr, bIsAsync, out err);
        }

        public static string CallREST(ConfigSetRequestParam param, bool isB2B, string requestStr, bool bIsAsync, out CommunicationError err)
        {
            err = null;
            // isB2B chooses between the two endpoint addresses. If the chosen address is missing,
            // the method returns null with err still null, so the caller gets neither a reply nor
            // an error.
            string url = isB2B ? param.ccw_ws_endpointAddress?.CiscoOneTranslationB2BWebAPI : param.ccw_ws_endpointAddress?.CiscoOneTranslation;
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            // A token is taken on every call, before the request is built, using the callback
            // method and credentials from param.
            string strToken = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            bool bIsGzip = false;
            request.Method = "POST";
            request.ContentType = "application/xml";
            request.Accept = "application/xml";
            request.Headers["Authorization"] = "Bearer " + strToken;
            if (param != null && param.ApplicationWebProxy != null)
            {
                request.Proxy = param.ApplicationWebProxy;
            }
            request.Headers["Accept-Encoding"] = "gzip,deflate";
            // The body is declared gzip-encoded, and compressed replies are accepted. The gzip
            // flag passed by ref to the helper is not read afterwards.
            request.Headers["Content-Encoding"] = "gzip";
            // The operation label is the only thing telling the two endpoints apart in the helper
            // call; no file extension is passed.
            return HttpRequestHelper.InvokeHttpRequest(param, requestStr, request, isB2B ? "CiscoOneTranslationB2B" : "CiscoOneTranslation", null, bIsAsync, ref err, ref bIsGzip);
        }
        #endregion
    }
}
