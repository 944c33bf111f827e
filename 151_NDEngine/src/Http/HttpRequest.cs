/*
 * Collects device details over HTTP. Run starts SendHttpRequest on a background task, which
 * downloads two XML pages from the device and passes them, keyed by page name, to the static
 * HttpAsyncCallback. The callback records the completion state, parses the first page into the
 * Device's fields and Data attributes, and reads the subnet mask from the second. It then stores
 * the data and reports to DiscoveryManager through OnRequestCompleted. A failed download becomes a
 * Fail result with no dictionary, so the callback runs after both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using NDEngine.General;

namespace NDEngine.Http
{
    public class HttpRequest: BaseRequest
    {
        public HttpRequest(Device device)
            : base(device)
        {
        }

        /// <summary>
        /// Returns true as soon as the task is queued. The progress message below is usually raised
        /// before either download finishes, and the outcome arrives only through HttpAsyncCallback.
        /// </summary>
        public override bool Run()
        {
            // Make sure the SendHttpRequest runs from a thread other than the DiscoveryManager thread
            new InvokeWrapper().InvokeAsync(delegate
            {
                SendHttpRequest(HttpAsyncCallback);
            });
            DiscoveryManager.Inst?.ProgessEvent?.Invoke(DiscoveryNode.KeyForLog + ": Collecting HTTP Information...");
            return true;
        }

        private void SendHttpRequest(HttpAsyncResponse httpAsyncCallback)
        {
            // Treats the discovery node as a Device. The base URL is built from its IP with a
            // trailing slash, so each page name is appended directly.
            Device d = this.DiscoveryNode as Device;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    string url = "http://" + d.IP + "/";
                    // The two downloads run one after the other on the same client. If the first
                    // throws, the second is never attempted and the catch below reports the
                    // failure.
                    string s = wc.DownloadString(url + "DeviceInformationX");
                    Dictionary<string, string> responses = new Dictionary<string, string>();
                    // These keys must match the ones HttpAsyncCallback looks up.
                    responses.Add("DeviceInformationX", s);

                    s = wc.DownloadString(url + "NetworkConfigurationX");
                    responses.Add("NetworkConfigurationX", s);

                    httpAsyncCallback(new AsyncResult(AsyncResult.ResultValue.Success, ""), responses, this);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while sending HTTP request <Exception = {1}>", DiscoveryNode.KeyForLog, ex.ToString());
                // On failure the dictionary is null. The exception message becomes the Description
                // that the callback forwards as an error progress message.
                httpAsyncCallback(new AsyncResult(AsyncResult.ResultValue.Fail, "") { Description = ex.Message }, null, this);
            }
        }

        /// <summary>
        /// Handles both real and dummy results. When dummyResponse is true, logging, completion
        /// state and parsing are skipped. On Success the Device is still stored and
        /// OnRequestCompleted is still called, so a dummy call stores whatever the Device already
        /// holds.
        /// </summary>
        public static void HttpAsyncCallback(AsyncResult asyncResult, Dictionary<string, string> result, BaseRequest request, bool dummyResponse = false)
        {
            string subnetMask = null;
            Device device = request?.DiscoveryNode as Device;
            try
            {
                string ip = device.IP.ToString();

                if (!dummyResponse)
                {
                    _log.InfoFormat("{0}: HTTP response - <Result: {1}> <Description: {2}>", ip, asyncResult.Result, asyncResult.Description);
                    request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                }

                if (asyncResult.Result == AsyncResult.ResultValue.Success)// Only in Success!!!
                {
                    if (!dummyResponse)
                    {
                        device.Vendor = "Cisco";
                        // Parse runs before GetMask. If parsing throws, subnetMask stays null,
                        // Errors is not cleared and no success message is sent.
                        Parse(device, result["DeviceInformationX"]);

                        subnetMask = GetMask(result["NetworkConfigurationX"]);

                        request.DiscoveryNode.Errors = "";

                        DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke("IP Phone Information was downloaded successfully.", device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.HTTP);
                    }
                }
                else
                {
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(asyncResult.Description, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Error, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.HTTP);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while processing Generic SNMP response. <Exception = {1}>", request.DiscoveryNode.KeyForLog, ex.ToString());
            }

            // This sits outside the try, so the Device is still stored from whatever Parse set
            // before an exception.
            if (asyncResult.Result == AsyncResult.ResultValue.Success) // Only in Success!!!
            {
                device.StoreFromData();
                // The address is stored only with a non-empty mask taken from
                // NetworkConfigurationX.
                if (!string.IsNullOrEmpty(subnetMask))
                {
                    device.StoreAddress(device.IP.ToString(), subnetMask);
                }
            }

            // Reached after both success and failure handling, including dummy calls.
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
        }

        /// <summary>
        /// Returns the SubNetMask child text of the first NetworkConfiguration element at any
        /// depth. It returns null for empty input, a missing element, or XML that fails to parse,
        /// in which case the exception is logged.
        /// </summary>
        private static String GetMask(String xml)
        {
            if (String.IsNullOrEmpty(xml)) return null;
            try
            {
                var doc = XDocument.Parse(xml);

                return doc.Descendants("NetworkConfiguration")?.FirstOrDefault()?.Element("SubNetMask")?.Value;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Walks the XML as a flat stream, so matching tags count at any depth. If a tag repeats,
        /// the last value wins.
        /// </summary>
        private static void Parse(Device device, String xmlStr)
        {
            using (StringReader sr = new StringReader(xmlStr))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            string tag = reader.Name;

                            // For leaf tags, the extra Read moves from the start element onto its
                            // text node, whose Value is the element text:
                            // <HostName>PHONE1</HostName> sets Name to PHONE1. The two container
                            // tags are not advanced, because advancing would land on their first
                            // child, and the loop's next Read would skip it.
                            if (tag != "NetworkConfiguration" && tag != "DeviceInformation") reader.Read();

                            // Tags not listed below are read and ignored.
                            switch (tag)
                            {
                                case "MACAddress":
                                    device.Data[Device.AttributeType.MacAddres] = reader.Value;
                                    break;
                                case "modelNumber":
                                    device.SKU = reader.Value;
                                    break;
                                case "serialNumber":
                                    device.SerialNumber = reader.Value;
                                    break;
                                case "HostName":
                                    device.Name = reader.Value;
                                    break;
                                case "phoneDN":
                                    device.Data[Device.AttributeType.PhoneDn] = reader.Value;
                                    break;
                                case "udi":
                                    device.Description = reader.Value;
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
