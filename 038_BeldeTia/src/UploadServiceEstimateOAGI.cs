/*
 * Creates or updates an estimate through the OAGI2 estimate services, and converts the
 * ProcessQuoteType request to and from text. Upload takes a token and calls Create when
 * ConfigSetID is empty, otherwise Update. Both build a client, optionally attach
 * BufferEndopintBehavior to capture the raw request and response, invoke the service, copy the ID,
 * name and access key, and then collect messages into ErrorMsg. EmulateNavigateEstimate sends a
 * GET and then a POST that share one cookie container, so cookies from the first response reach
 * the second request.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI2;
using Elterix.Communication.Helpers;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;

namespace BeldeTia
{
    public class UploadServiceEstimateOAGI
    {
        /// <summary>
        /// UploadService.cs::Create를 베이스로했음.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="payLoad"></param>
        /// <returns></returns>
        public static string CreateRequestBuffer(ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            // Serializes the same ProcessQuoteType that Create and Update would send, without any
            // network call.
            return AsyncInvoker<string, string, ProcessQuoteType>.SerializeObject(OAGI2RequestHelper.GetProcessQuoteType(param, payLoad));
        }

        public static Tuple<CCWLocation, PriceListInfo, ConfigItem[]> RetriveFromBuffer(string buffer)
        {
            // The as cast yields null when the result is not a ProcessQuoteType, and null is then
            // returned.
            var processQuoteType = AsyncInvoker<string, string, ProcessQuoteType>.XmlDeserializeFromString(buffer, typeof(ProcessQuoteType)) as ProcessQuoteType;
            if (processQuoteType == null) return null;
            
            // Only the first DataArea is read, and the null-conditional chain passes null to the
            // helpers when a level is missing.
            var location = OAGI2RequestHelper.ParseCCWLocation(processQuoteType.DataArea?.FirstOrDefault()?.QuoteHeader?.Party);
            var plInfo = new PriceListInfo()
            {
                ShortDescription = OAGI2RequestHelper.GetPLShortName(processQuoteType.DataArea?.FirstOrDefault()),
                Description = OAGI2RequestHelper.GetPLDescription(processQuoteType.DataArea?.FirstOrDefault()),
            };
            var items = OAGI2RequestHelper.FillLIneList(processQuoteType.DataArea?.FirstOrDefault());

            return new Tuple<CCWLocation, PriceListInfo, ConfigItem[]>(location, plInfo, items.ToArray());
        }

        /// <summary>
        /// Returns null if no acknowledge arrives or if an exception occurs before ret is assigned.
        /// On a communication failure it returns a result holding only CommunicationError.
        /// Otherwise it returns a result that may be only partly filled.
        /// </summary>
        private static ConfigSetResponseParam Create(string token, ConfigSetRequestParam param, ConfigItem[] payLoad, bool bCollectBuffer)
        {
            ConfigSetResponseParam ret = null;

            try
            {
                using (var client = CCWEngineOAGI.GenerateCreateEstimateClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy))
                {
                    BufferEndopintBehavior behavior = null;
                    // The capture behavior is attached only on request; otherwise behavior stays
                    // null and both buffers below stay null.
                    if (bCollectBuffer)
                    {
                        behavior = new BufferEndopintBehavior();
                        client.Endpoint.EndpointBehaviors.Add(behavior);
                    }

                    var req = OAGI2RequestHelper.GetProcessQuoteType(param, payLoad);
                    CommunicationError error = null;
                    Messaging dataAreaMsg = OAGI2RequestHelper.CreateMessaging("ESTcreateEstimateService.cisco.com", param);
                    var retObj = ProgressInvokerEx<EWS_ewsCreateEstimatePortType, Messaging, ProcessQuoteType, AcknowledgeQuoteType>.Invoke(
                        param.Logger,
                        param.CallbackMethod,
                        client,
                        ref dataAreaMsg,
                        req,
                        client.ewsCreateEstimate,
                        ref error);

                    // This early return carries only the error, with no ConfigSetID.
                    if (error != null)
                    {
                        ret = new ConfigSetResponseParam()
                        {
                            CommunicationError = error,
                        };
                        return ret;
                    }

                    // A missing acknowledge without a communication error gives a null result,
                    // which Upload passes on.
                    if (retObj == null) return null;

                    ret = new ConfigSetResponseParam();
                    // The assignments run in order, so a failure at Quote[0] also skips the buffer
                    // copies. ret is still returned and its messages are still read.
                    try
                    {
                        ret.ConfigSetID = retObj.DataArea.Quote[0].QuoteHeader.ID.Value;
                        ret.Name = OAGI2RequestHelper.GetConfigSetName(retObj.DataArea.Quote[0]);
                        ret.AccessKey = OAGI2RequestHelper.GetAccessKey(retObj.DataArea.Quote[0]);
                        ret.RequestBuffer = behavior?.RequestBuffer;
                        ret.ResponseBuffer = behavior?.ResponseBuffer;
                    }
                    catch
                    {
                    }

                    // Runs after the fields are filled and appends to any ErrorMsg already
                    // present.
                    FillReturnValue(ret, retObj);
                }

            }
            catch (Exception xx)
            {
                // Only the stack trace is written; the caller gets ret as it stood when the
                // exception occurred, or null if it was never assigned.
                Trace.WriteLine(xx.StackTrace);
            }

            return ret;
        }
        /// <summary>
        /// Same flow and return rules as Create, but it uses the update client, port method and
        /// message ID.
        /// </summary>
        private static ConfigSetResponseParam Update(string token, ConfigSetRequestParam param, ConfigItem[] payLoad, bool bCollectBuffer)
        {
            ConfigSetResponseParam ret = null;

            try
            {
                using (var client = CCWEngineOAGI.GenerateUpdateEstimateClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy))
                {
                    BufferEndopintBehavior behavior = null;
                    if (bCollectBuffer)
                    {
                        behavior = new BufferEndopintBehavior();
                        client.Endpoint.EndpointBehaviors.Add(behavior);
                    }

                    var req = OAGI2RequestHelper.GetProcessQuoteType(param, payLoad);
                    CommunicationError error = null;
                    Messaging dataAreaMsg = OAGI2RequestHelper.CreateMessaging("ESTupdateEstimateService.cisco.com", param);
                    var retObj = ProgressInvokerEx<EWS_ewsUpdateEstimatePortType, Messaging, ProcessQuoteType, AcknowledgeQuoteType>.Invoke(
                        param.Logger,
                        param.CallbackMethod,
                        client,
                        ref dataAreaMsg,
                        req,
                        client.ewsUpdateEstimate,
                        ref error);

                    if (error != null)
                    {
                        ret = new ConfigSetResponseParam()
                        {
                            CommunicationError = error,
                        };
                        return ret;
                    }

                    if (retObj == null) return null;

                    ret = new ConfigSetResponseParam();
                    try
                    {
                        ret.ConfigSetID = retObj.DataArea.Quote[0].QuoteHeader.ID.Value;
                        ret.Name = OAGI2RequestHelper.GetConfigSetName(retObj.DataArea.Quote[0]);
                        ret.AccessKey = OAGI2RequestHelper.GetAccessKey(retObj.DataArea.Quote[0]);
                        ret.RequestBuffer = behavior?.RequestBuffer;
                        ret.ResponseBuffer = behavior?.ResponseBuffer;
                    }
                    catch
                    {
                    }

                    FillReturnValue(ret, retObj);
                }
            }
            catch (Exception xx)
            {
                Trace.WriteLine(xx.StackTrace);
            }

            return ret;
        }

        /// <summary>
        /// Scans the quote header messages. The first message that has a description and an ERROR
        /// severity sets ErrorMsg to that description and stops the scan, discarding any text
        /// collected so far. Otherwise the MessageDescription values are appended with CRLF, so "a"
        /// and then "b" give "a\r\nb".
        /// </summary>
        private static void FillReturnValue(ConfigSetResponseParam ret, AcknowledgeQuoteType r1)
        {
            try
            {
                var messages = r1.DataArea.Quote[0].QuoteHeader.Message;
                if (messages != null)
                {
                    foreach (var oneMessageType in messages)
                    {
                        // Only the first extension of each message is read; a null Extension
                        // throws, and the empty catch ends the scan and keeps what was collected.
                        var msgExtension = oneMessageType.Extension.FirstOrDefault();
                        if (msgExtension != null && msgExtension.ValueText != null)
                        {
                            // Severity is checked only when a description exists; without one, the
                            // message falls through to its MessageDescription value.
                            if (oneMessageType.Description != null && oneMessageType.Description.Count() > 0)
                            {
                                var errorDetail = msgExtension.ValueText.Where(cur => cur.typeCode == "MessageSeverity" && cur.Value == "ERROR").FirstOrDefault();
                                if (errorDetail != null)
                                {
                                    ret.ErrorMsg = oneMessageType.Description[0].Value;
                                    return;
                                }
                            }

                            var fieldValue = msgExtension.ValueText.Where(cur => cur.typeCode == "MessageDescription").FirstOrDefault();
                            if (fieldValue != null && string.IsNullOrEmpty(fieldValue.Value) == false)
                            {
                                if (string.IsNullOrEmpty(ret.ErrorMsg))
                                {
                                    ret.ErrorMsg = fieldValue.Value;
                                }
                                else
                                {
                                    ret.ErrorMsg = $"{ret.ErrorMsg}\r\n{fieldValue.Value}";
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Emulate Navigating the estimate page from estimate meta page
        /// </summary>
        /// <param name="param"></param>
        /// <param name="estimateID"></param>
        public static void EmulateNavigateEstimate(ConfigSetRequestParam param, string estimateID)
        {
            // The navigate call must run before the content call so that cookies set by the first
            // response are sent with the second request.
            try
            {
                var container = new System.Net.CookieContainer();
                // The container starts out holding one fixed cookie.
                container.Add(new System.Net.Cookie("dummyName", "dummyValue", "/", "dummmyDomain"));
                CallToNavigate(param, estimateID, container);
                CallToContent(param, estimateID, container);
                
            }
            catch (Exception xx)
            {
                // Failures are only traced, and the caller receives no result.
                Trace.WriteLine(xx.ToString());
            }
        }



        static void CallToNavigate(ConfigSetRequestParam param, string estimateID, System.Net.CookieContainer myContainer)
        {
            // The estimate ID is appended directly to EstimateURL.
            var req = (HttpWebRequest)HttpWebRequest.Create(param.ccw_ws_endpointAddress.EstimateURL + estimateID);
            req.CookieContainer = myContainer;
            bool certSuccess = false;
            req.Method = "GET";
            // Credentials are joined as UserName:Password, passed through
            // CCWEngineOAGI.EncodeTo64, and sent as a Basic Authorization header.
            req.Headers["Authorization"] = "Basic " + CCWEngineOAGI.EncodeTo64(param.UserName + ":" + param.Password);
            if (param != null && param.ApplicationWebProxy != null)
                req.Proxy = param.ApplicationWebProxy;

            req.Headers["Accept-Encoding"] = "gzip,deflate";
            // Set Cookie is processed automatically
            CommunicationError error = null;
            BeldeTia.Services.HttpRequestHelper.InvokeHttpRequest(param, "", req, "NavigateURL", ".txt", false, ref error, ref certSuccess);
        }
        static void CallToContent(ConfigSetRequestParam param, string estimateID, System.Net.CookieContainer myContainer)
        {
            var req = (HttpWebRequest)HttpWebRequest.Create(param.ccw_ws_endpointAddress.NavigateEstimatePageWebAPI);
            req.CookieContainer = myContainer;
            bool certSuccess = false;
            req.Method = "POST";
            req.Headers["Authorization"] = "Basic " + CCWEngineOAGI.EncodeTo64(param.UserName + ":" + param.Password);
            // The Referer is set to the page that the earlier GET requested.
            req.Referer = param.ccw_ws_endpointAddress.EstimateURL + estimateID;
            if (param != null && param.ApplicationWebProxy != null)
                req.Proxy = param.ApplicationWebProxy;

            req.Headers["Accept-Encoding"] = "gzip,deflate";
            // Set Cookie is processed automatically
            CommunicationError error = null;
            string str = "";
            // Only digits are kept, so an ID such as "EST-12345" becomes "12345" for
            // quoteObjectId.
            for (int i = 0; i < estimateID.Length; i++)
            {
                if (char.IsDigit(estimateID[i]))
                {
                    str = str + estimateID[i].ToString();
                }
            }
            // All parameters except quoteObjectId are fixed values.
            BeldeTia.Services.HttpRequestHelper.InvokeHttpRequest(param, $"&openShared=Y&estpermission=2&quoteObjectId={str}&requestID=undefined&openFlag=Y", req, "EstimateContent", ".txt", false, ref error, ref certSuccess);

        }

        /// <summary>
        /// Sends a GET to a fixed cart items address, with a Referer built from the estimate ID and
        /// the same authorization, proxy and encoding headers as the other calls.
        /// </summary>
        static void CallToContent1(ConfigSetRequestParam param, string estimateID, System.Net.CookieContainer myContainer)
        {
            var req = (HttpWebRequest)HttpWebRequest.Create("https://apps.cisco.com/ccw/cpc/app/cart/rest/get/items");
            req.CookieContainer = myContainer;
            bool certSuccess = false;
            req.Method = "GET";
            req.Headers["Authorization"] = "Basic " + CCWEngineOAGI.EncodeTo64(param.UserName + ":" + param.Password);
            req.Referer = "https://apps.cisco.com/ccw/cpc/estimate/open/" + estimateID;
            if (param != null && param.ApplicationWebProxy != null)
                req.Proxy = param.ApplicationWebProxy;

            req.Headers["Accept-Encoding"] = "gzip,deflate";
            // Set Cookie is processed automatically
            CommunicationError error = null;
            BeldeTia.Services.HttpRequestHelper.InvokeHttpRequest(param, "", req, "EstimateContent", ".txt", false, ref error, ref certSuccess);

        }
        /// <summary>
        /// Calls Upload without capturing the raw buffers.
        /// </summary>
        public static ConfigSetResponseParam Upload(ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            return Upload(param, payLoad, false);
        }
        public static ConfigSetResponseParam Upload(ConfigSetRequestParam param, ConfigItem[] payLoad, bool bCollectBuffer)
        {
            ConfigSetResponseParam ret = null;
            bool bIsLoginError = false;
            var token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password, true, out bIsLoginError);
            // When no token comes back, neither Create nor Update runs and null is returned.
            if (string.IsNullOrEmpty(token) == false)
            {
                // An empty ConfigSetID creates a new estimate; a non-empty one updates the
                // estimate with that ID.
                ret = string.IsNullOrEmpty(param.ConfigSetID) ? Create(token, param, payLoad, bCollectBuffer) : Update(token, param, payLoad, bCollectBuffer);
            }

            return ret;
        }
    }
}
