/*
 * Talks to the transaction-info HTTP endpoint using hand-built XML. GetTransactionId turns a list
 * of configuration items into a selections document, embeds it as text in a request and returns
 * the transactionId from the reply. GetConfigsFromTransaction sends a transaction id and returns
 * the first transInfo text from the reply. Both go through CallService, which posts XML with a
 * bearer token and hands the exchange to HttpRequestHelper.InvokeHttpRequest. The helper's error
 * comes back to the caller through err.
 */
using BeldeTia.Contract;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace BeldeTia.Services
{
    public class GetTransactionInfoService
    {
        /// <summary>
        /// Writing through a UTF-8 StreamWriter makes the XML declaration name utf-8, where saving
        /// to a StringWriter would report utf-16. The bytes are then decoded back into a string.
        /// </summary>
        public static string ToUTF8String(XDocument doc)
        {
            string utf8String = string.Empty;

            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new StreamWriter(memoryStream, System.Text.Encoding.UTF8))
                {
                    doc.Save(writer);
                    utf8String = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
            return utf8String;
        }
        public static string GetTransactionId(ConfigSetRequestParam param, string token, IEnumerable<ConfigItem> list, out CommunicationError err)
        {
            var topPackge = list.FirstOrDefault(cur => cur.ParentID == 0);
            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"), new XElement("selections",
                    list.Select(
                        cur => new XElement("select",
                                new XElement("path") { Value = cur.PartNumber },
                                new XElement("quantity") { Value = cur.Qty.ToString() },
                                new XElement("selectiontype") { Value = cur.IsSystemSelected || cur.ProductType == ProductType.Included ? "SYSTEM" : (cur.XAASInfo != null && cur.XAASInfo.IsExpanded) ? "USEREXPAND" : (cur.XAASInfo != null && cur.XAASInfo.IsDefaulted) ? "USERDEFAULT" : "USER" },
                                new XElement("redundancy") { Value = "false" }
                                )
                        )));

            var ns = XNamespace.Get("urn:cisco:ccw:config:esearch");
            // The selections document goes in as element text, so its markup is escaped inside
            // transInfo. requestId and consumerName have no namespace, so they serialize with
            // xmlns="" under the namespaced root.
            var rootNode = new XElement(ns + "XaasTransInfoRequest",
                                        new XElement("requestId") { Value = "1234" },
                                        new XElement("consumerName") { Value = param.UserName },
                                        new XElement(ns + "xaasTransactionInfos",
                                                     new XElement(ns + "transInfoLineID") { Value = "1" },
                                                     new XElement(ns + "transInfo") { Value = ToUTF8String(doc)})
                                       );


            var responseContent = CallService(param, token, rootNode.ToString(), out err);
            if (!string.IsNullOrEmpty(responseContent))
            {
                // XDocument.Parse throws on malformed content and nothing here catches it, so that
                // exception reaches the caller; a reply without a transactionId gives null.
                var doc2 = XDocument.Parse(responseContent);
                if (doc2 != null)
                {
                    return doc2.Descendants(ns + "transactionId")?.FirstOrDefault()?.Value;
                }
            }
            return null;

        }
        public static string GetConfigsFromTransaction(ConfigSetRequestParam param, string token, string transactionId, out CommunicationError err)
        {
            var ns = XNamespace.Get("urn:cisco:ccw:config:esearch");
            var ns2 = XNamespace.Get("urn:cisco:ccw:config:common:data");
            var rootNode = new XElement(ns + "XaasTransInfoRequest", new XElement(ns + "xaasTransactionInfos",
                                                                 new XElement(ns + "transactionId") { Value = transactionId },
                                                                 new XElement(ns + "transInfoLineID") { Value = "1" }));


            var responseContent = CallService(param, token, rootNode.ToString(), out err);
            if (!string.IsNullOrEmpty(responseContent))
            {
                var doc2 = XDocument.Parse(responseContent);
                if (doc2 != null)
                {
                    // Returns the text of the first transInfo element, or null if there is none;
                    // parse errors propagate as in GetTransactionId.
                    return doc2.Descendants(ns + "transInfo")?.FirstOrDefault()?.Value;
                }
            }
            return null;

        }
        public static string CallService(ConfigSetRequestParam param, string token, string requestStr, out CommunicationError err)
        {

            var request = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.GetTransactionInfoAPI);
            // bTakeJson is fixed to false, so the request is sent and accepted as XML and no .json
            // suffix reaches the helper. bUseCompression starts false and is passed by ref for the
            // helper to update.
            bool bUseCompression = false;
            bool bTakeJson = false;
            request.Method = "POST";

            request.ContentType = bTakeJson ? "application/json" : "application/xml";
            request.Accept = bTakeJson ? "application/json" : "application/xml";
            request.Headers["Authorization"] = "Bearer " + token;
            if (param != null && param.ApplicationWebProxy != null)
            {
                request.Proxy = param.ApplicationWebProxy;
            }

            // err is reset before being passed by ref, so it reflects only this request.
            err = null;
            request.Headers["Accept-Encoding"] = "gzip,deflate";
            return HttpRequestHelper.InvokeHttpRequest(param, requestStr, request, "GetTransactionInfoAPI", bTakeJson ? ".json" : null, false, ref err, ref bUseCompression);
        }
    }
}
