/*
 * Discovery nodes that call the Meraki cloud REST API v1 and feed the results into local state. A
 * static constructor loads and parses a spec file from the resources directory once. Each node
 * builds its URL by putting parameter values into the spec entry's {name} placeholders and
 * prefixing the API base, and it adds the API key header to its HttpClient. On a response a node
 * stores the raw body in the database, parses known organization URLs into CloudManagedDeviceList,
 * reports failures as progress messages, runs any callback registered for its spec URL, and then
 * hands off to the subclass's HandleResponseLogic. UpdateLocalDevices works apart from the nodes:
 * it reads stored device responses back and updates local device records by MAC.
 */
using NDEngine.Cloud.Meraki.Contracts;
using System;
using System.Collections.Generic;
using NDEngine.Http;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using NDEngine.Utils;
using NDEngine.General;
using Newtonsoft.Json;
using System.Linq;
using static NDEngine.Discovery;
using NDEngine.General.Managers;
using NDEngine.Models;

namespace NDEngine.Cloud.Meraki
{
    /// <summary>
    /// One placeholder substitution: ParamName is matched as {ParamName} inside a spec URL and
    /// replaced by ParamValue.
    /// </summary>
    public class APIParamInfo
    {
        public string ParamName;
        public string ParamValue;

        public static string GetURL(SpecInfo si, IEnumerable<APIParamInfo> paramInfo)
        {
            var url = si.URL;

            if (paramInfo != null)
            {
                foreach (var pi in paramInfo)
                {
                    // string.Replace is case-sensitive and replaces every occurrence, so a name
                    // used twice in the template is filled in both places.
                    url = url.Replace("{" + pi.ParamName + "}", pi.ParamValue);
                }
            }

            return "https://api.meraki.com/api/v1" + url;
        }
    }

    /// <summary>
    /// Base for nodes that each issue one GET against a Meraki endpoint. Subclasses decide what
    /// follows a response in HandleResponseLogic.
    /// </summary>
    public abstract class MerakiAPIDiscoveryNode : HttpSupportingDiscoveryNode
    {
        protected RestAPIKeyModel model;
        protected SpecInfo specInfo;
        protected IEnumerable<APIParamInfo> paramInfo;
        protected string logPrefix;

        public override DiscoveryManager.DiscoveryProgressAreaType ProgressAreaType => DiscoveryManager.DiscoveryProgressAreaType.CloudArea;

        /// <summary>
        /// Shared by every node. It stays null if loading the spec failed, and then
        /// GenerateCommansToInvoke and GenerateRootNode return null.
        /// </summary>
        static protected SpecInfoCompound specInfoComound;

        /// <summary>
        /// Keyed by the unsubstituted spec URL, because HandleResponse looks up specInfo.URL and
        /// not the built URL. One callback therefore serves every organization for the same
        /// endpoint.
        /// </summary>
        static protected Dictionary<string, Action<string>> onResponseAction = new Dictionary<string, Action<string>>();

        /// <summary>
        /// Runs once, before the type is first used. A read or parse failure is logged rather than
        /// thrown, so the type stays usable with a null spec.
        /// </summary>
        static MerakiAPIDiscoveryNode()
        {
            try
            {
                var fileText = System.IO.File.ReadAllText(System.IO.Path.Combine(GeneralUtils.GetNDResourcesDirectoryPath(), "openapiSpec.json"));
                specInfoComound = SpecInfoCompound.Parse(fileText);
            }
            catch (Exception ex)
            {
                DiscoveryNode._log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Processes the responses the database returns for the /devices postfix. Distinct drops
        /// identical response strings, so the same payload is applied only once. The progress
        /// message fires on the 1st, 11th, 21st response and so on, because invokesNum++ % 10 is 0
        /// at counts 0, 10 and 20. For example, 25 responses give three messages.
        /// </summary>
        public static void UpdateLocalDevices(Action<string> updateUImethod)
        {
            var devResps = Discovery.DbDal.GetMerakiRestAPIForUrlPostfix("/devices");
            if (devResps != null && devResps.Any())
            {
                int invokesNum = 0;
                var apiResps = devResps.Distinct();
                foreach (var resp in apiResps)
                {
                    if (invokesNum++ % 10 == 0)
                    {
                        updateUImethod?.Invoke("Updating discoverd devices by Rest API Cloud data");
                    }

                    UpdateLocalDiscoveredDevice(resp);
                }
            }
        }

        public static void UpdateLocalDiscoveredDevice(string resp)
        {
            try
            {
                var devHeaders = JsonConvert.DeserializeObject<List<DeviceHeader>>(resp);
                foreach (var devHeader in devHeaders)
                {
                    Device.UpdateSNFromExtrnalSourceForMAC(devHeader.mac, devHeader.lanIp as string, devHeader.serial, CloudManagedDevice.FixMerakiSKU(devHeader.model), devHeader.name, Device.MatchMACInfoNode.SourceType.MerakiRestAPI);
                }
            }
            catch(Exception ex)
            {
                DiscoveryNode._log.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Returns null when the spec was not loaded.
        /// </summary>
        public static HashSet<SpecInfo> GenerateCommansToInvoke(IEnumerable<string> commands)
        {
            return specInfoComound?.GenerateCommansToInvoke(commands);
        }

        /// <summary>
        /// The root node lists organizations and identifies each child by its id. The second lambda
        /// returns a message and a filtered-out flag, and the third builds the display text
        /// "Organization &lt;name&gt;".
        /// </summary>
        public static MerakiAPIDiscoveryNode GenerateRootNode(RestAPIKeyModel model)
        {
            if (specInfoComound?.RootNode == null) { return null; }

            return new TopLevelMerakiAPIDiscoveryNode<OrganizationHeader>(model, specInfoComound.RootNode, null, null, (OrganizationHeader c1) => c1.id, (org, m) =>
            {
                // Filtering applies only when LimitForOrganizations is set. In that case an
                // organization is dropped if the list is null, or if the list is non-empty and no
                // entry equals its name, ignoring case. Example: with the list ["Lab"], "lab"
                // passes and "Prod" is filtered out. With an empty list nothing is filtered.
                var invalidOrg = m.LimitForOrganizations && (m.LimitOrganizationsList == null ||
                    (m.LimitOrganizationsList.Any() && m.LimitOrganizationsList.All(cur => !org.name.Equals(cur, StringComparison.InvariantCultureIgnoreCase))));

                return new Tuple<string, bool>(invalidOrg ? "Organization " + org.name + " is filtered out." : null, invalidOrg);
            },
            (c) => "Organization " + c.name);
        }

        /// <summary>
        /// A one-off call to the root organizations URL with the given key, made outside any node.
        /// Any exception is logged and the method returns null, including the null reference that
        /// occurs when the spec failed to load.
        /// </summary>
        public static async Task<HttpRespInfo> GetOrganizationsAsync(string APIKey)
        {
            try
            {
                return await HttpRequestForNode.CallGetAPI(APIParamInfo.GetURL(specInfoComound.RootNode, null), APIKey, (cl) =>
                {
                    UpdateKey(cl, APIKey);
                });
            }
            catch (Exception ex)
            {
                DiscoveryNode._log.Error(ex.ToString());
            }

            return null;
        }
        /// <summary>
        /// The URL is built once, here, so later changes to paramInfo do not affect it.
        /// </summary>
        protected MerakiAPIDiscoveryNode(RestAPIKeyModel model, SpecInfo specInfo, IEnumerable<APIParamInfo> paramInfo, string logPrefix)
        {
            this.model = model;
            this.specInfo = specInfo;
            this.paramInfo = paramInfo;

            URL = APIParamInfo.GetURL(specInfo, paramInfo);

            this.logPrefix = logPrefix;
        }

        /// <summary>
        /// The key is read from the model each time a client is prepared, not when the node is
        /// constructed.
        /// </summary>
        public override void PrepareClient(HttpClient httpClient)
        {
            var key = this.model.GetAPIKey();
            UpdateKey(httpClient, key);
        }
        private static void UpdateKey(HttpClient httpClient, string key)
        {
            httpClient.DefaultRequestHeaders.Add("X-Cisco-Meraki-API-Key", key);
        }

        /// <summary>
        /// Uses the display form of the key from GetAPIKeyDisplaly rather than the raw key. It
        /// returns empty text when the model or the key is missing.
        /// </summary>
        public string LoggingDisplayText
        {
            get
            {
                var key = this.model?.GetAPIKey()?.GetAPIKeyDisplaly();

                if (!string.IsNullOrEmpty(key))
                {
                    return "API key: " + key;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The steps run in a fixed order: persist the raw response, update the model, report an
        /// error if the call failed, run the callback if it succeeded, then run the subclass logic.
        /// With no DiscoveryManager instance none of these steps run. isFinalRequestForNode is left
        /// unchanged here.
        /// </summary>
        public override void HandleResponse(HttpRespInfo httpRespInfo, ref bool isFinalRequestForNode)
        {
            var dm = DiscoveryManager.Inst;
            if (dm == null) { return; }

            // Stored whether or not the call succeeded, together with its status, its reason and
            // the current run id. The key is stored through its shared string id.
            Discovery.DbDal?.AddMerakiRestAPIInfo(dm.GetSharedStringId(model.GetAPIKey()), URL, httpRespInfo.Response, httpRespInfo.Status, httpRespInfo.Reason, DiscoveryManager.Inst.CurrentRunId);

            // Called regardless of status. Parse errors are caught inside UpdateModel.
            UpdateModel(URL, httpRespInfo.Response, httpRespInfo.Status);
            
            // The error text prefers the body's errors array joined with ". " and falls back to
            // the raw body when the array is absent or the body does not parse. Example: errors
            // ["Invalid API key","Forbidden"] with logPrefix "Org A" become "Org A: Call to <url>
            // has failed. Errors: Invalid API key. Forbidden."
            if (!httpRespInfo.Status)
            {
                string[] errors = null;
                try
                {
                    var errResps = JsonConvert.DeserializeObject<ErrorsInfo>(httpRespInfo.Response);
                    if (errResps != null)
                    {
                        errors = errResps.errors;
                    }
                }
                catch (Exception ex)
                {
                    DiscoveryNode._log.Error(ex.ToString());
                }
                
                string errText = null;
                if (errors != null)
                {
                    errText = string.Join(". ", errors);
                }
                else
                {
                    errText = httpRespInfo.Response;
                }

                // Without a log prefix the bare error text is reported, without the URL.
                if (!string.IsNullOrEmpty(logPrefix))
                {
                    errText = logPrefix + ": " + "Call to " + URL + " has failed. Errors: " + errText + ".";
                }

                dm.ProgressMessageEvent?.Invoke(errText, this.LoggingDisplayText, DiscoveryManager.DiscoveryProgressMessageType.Error, DiscoveryManager.DiscoveryProgressAreaType.CloudArea, DiscoveryManager.DiscoveryProgressProtocolType.HTTPS);
            }

            Action<string> cb = null;
            // Callbacks receive only successful responses.
            if (httpRespInfo.Status && onResponseAction.TryGetValue(specInfo.URL, out cb))
            {
                cb.Invoke(httpRespInfo.Response);
            }

            // The subclass logic runs for both successful and failed responses.
            HandleResponseLogic(httpRespInfo);
        }

        public abstract void HandleResponseLogic(HttpRespInfo httpRespInfo);

        /// <summary>
        /// Dispatches on the exact URL, ignoring case. The bare /organizations URL yields
        /// organization headers. Otherwise the organization id is the segment between
        /// "/organizations/" and the next slash, and the rest must equal one of five known
        /// suffixes. URLs with a query string or another suffix match no branch and are ignored.
        /// Any parse failure is logged and ends the call.
        /// </summary>
        public static void UpdateModel(string url, string response, bool status)
        {
            try
            {
                var orgUrlBase = "https://api.meraki.com/api/v1/organizations";
                if (url.StartsWith(orgUrlBase, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (url.Equals(orgUrlBase, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var headers = JsonConvert.DeserializeObject<List<OrganizationHeader>>(response);
                        if (headers != null)
                        {
                            foreach (var org in headers)
                            {
                                CloudManagedDeviceList.Inst?.AddOrganizationHeader(org);
                            }
                        }
                    }
                    else
                    {
                        // The search starts one character past the base, so the slash right after
                        // "organizations" is skipped. Example: for .../organizations/123/devices
                        // the next slash follows "123", so orgId is "123". A URL ending in
                        // /organizations/123 has no further slash, gets -1, and is ignored.
                        var next = url.IndexOf('/', orgUrlBase.Length + 1);
                        if (next > 0)
                        {
                            var orgId = url.Substring(orgUrlBase.Length + 1, next - orgUrlBase.Length - 1);
                            if (!string.IsNullOrEmpty(orgId))
                            {
                                // Every branch uses exact equality, so "/devices" does not capture
                                // "/devices/statuses" and "/licenses" does not capture
                                // "/licenses/overview", whatever the order of the checks.
                                if (url.Equals(orgUrlBase + "/" + orgId + "/devices", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var devHeaders = JsonConvert.DeserializeObject<List<DeviceHeader>>(response);
                                    if (devHeaders != null)
                                    {
                                        CloudManagedDeviceList.Inst?.AddDeviceHeaders(orgId, devHeaders);
                                    }
                                }
                                else if (url.Equals(orgUrlBase + "/" + orgId + "/networks", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var netHeaders = JsonConvert.DeserializeObject<List<NetworkHeader>>(response);
                                    if (netHeaders != null)
                                    {
                                        foreach (var net in netHeaders)
                                        {
                                            CloudManagedDeviceList.Inst?.AddNetworkHeader(orgId, net);
                                        }
                                    }
                                }
                                else if (url.Equals(orgUrlBase + "/" + orgId + "/licenses/overview", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var lso = JsonConvert.DeserializeObject<LicenseOverview>(response);
                                    if (lso != null)
                                    {
                                        CloudManagedDeviceList.Inst?.AddLicesnseOverview(orgId, lso);
                                    }
                                }
                                else if (url.Equals(orgUrlBase + "/" + orgId + "/licenses", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var licHeaders = JsonConvert.DeserializeObject<List<LicenseHeader>>(response);
                                    if (licHeaders != null)
                                    {
                                        CloudManagedDeviceList.Inst?.AddLicesnseHeaders(orgId, licHeaders);
                                    }
                                }
                                else if (url.Equals(orgUrlBase + "/" + orgId + "/devices/statuses", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var devStaHeaders = JsonConvert.DeserializeObject<List<DeviceStatusHeader>>(response);
                                    if (devStaHeaders != null)
                                    {
                                        CloudManagedDeviceList.Inst?.AddDeviceStatusHeader(orgId, devStaHeaders);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                DiscoveryNode._log.Error(ex.ToString());
            }
        }

    }
}
