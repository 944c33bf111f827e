/*
 * A discovery node for list endpoints whose items deserialize into a known type T. Callers supply
 * how to read an item's identifier, whether to skip an item, and a log prefix for its children.
 * For each kept item and each supported child spec in the shared compound, the child's first path
 * parameter is bound to the item's identifier. A new node is then queued with
 * DiscoveryManager.Inst. The organization networks and devices lists become typed top-level nodes
 * again, and any other child becomes a recursive node.
 */
using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.Cloud.Meraki
{
    public class TopLevelMerakiAPIDiscoveryNode<T> : MerakiAPIDiscoveryNode
    {
        /// <summary>
        /// Reads the identifier that fills a child's path parameter, for example a network id or a
        /// device serial.
        /// </summary>
        private Func<T, string> getIdMethod;
        /// <summary>
        /// Item2 true means the item is skipped. Item1, when not empty, is reported as a progress
        /// message.
        /// </summary>
        private Func<T, RestAPIKeyModel, Tuple<string, bool>> shouldBeIgnoredMethod;
        private Func<T, string> createLogPrefixForChildren;

        public TopLevelMerakiAPIDiscoveryNode(RestAPIKeyModel model, SpecInfo specInfo, IEnumerable<APIParamInfo> paramInfo, string logPrefix,
            Func<T, string> getIdMethod,
            Func<T, RestAPIKeyModel, Tuple<string, bool>> shouldBeIgnoredMethod,
            Func<T, string> createLogPrefixForChildren) : base (model, specInfo, paramInfo, logPrefix)
        {
            this.getIdMethod = getIdMethod;
            this.shouldBeIgnoredMethod = shouldBeIgnoredMethod;
            this.createLogPrefixForChildren = createLogPrefixForChildren;
        }

        public override void HandleResponseLogic(HttpRespInfo httpRespInfo)
        {
            var inst = DiscoveryManager.Inst;
            if (inst == null)
            {
                return;
            }
            
            if(httpRespInfo.Status == true &&
                !string.IsNullOrEmpty(httpRespInfo.Response))
            {
                if(MerakiAPIDiscoveryNode.specInfoComound?.NodeToChildren != null)
                {
                    // The response is read as a JSON array of T.
                    foreach(var cur_1 in JsonConvert.DeserializeObject<List<T>>(httpRespInfo.Response))
                    {
                        if (shouldBeIgnoredMethod != null)
                        {
                            var tup_1 = shouldBeIgnoredMethod(cur_1, this.model);
                            if (tup_1 != null &&
                                tup_1.Item2)
                            {
                                if(string.IsNullOrEmpty(tup_1.Item1) == false)
                                {
                                    // The skip reason is reported as an Info message for the cloud
                                    // area over HTTPS.
                                    inst.ProgressMessageEvent?.Invoke(tup_1.Item1, LoggingDisplayText,
                                        DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.CloudArea,
                                        DiscoveryManager.DiscoveryProgressProtocolType.HTTPS);

                                }
                                continue;
                            }
                        }

                        List<SpecInfo> children = null;
                        if(MerakiAPIDiscoveryNode.specInfoComound.NodeToChildren.TryGetValue(specInfo, out children))
                        {
                            foreach(var cur_2 in children)
                            {
                                if(inst.IsCommandSupported(cur_2))
                                {
                                    string id = getIdMethod(cur_1);
                                    // The first path parameter is taken whether or not it is
                                    // already bound. For "/networks/{networkId}/appliance/vlans",
                                    // this binds networkId to the item's id.
                                    string paramName = cur_2.ParamList?.FirstOrDefault(cur_3 =>
                                        cur_3.ParamLocation == SpecInfoParam.ParamLocationEnum.Path)?.ParamName;
                                    if(string.IsNullOrEmpty(paramName) == false)
                                    {
                                        // The new list holds only this one parameter. This node's
                                        // own parameters are not carried into the child.
                                        List<APIParamInfo> curParam = new List<APIParamInfo>()
                                        {
                                            new APIParamInfo()
                                            {
                                                ParamName = paramName,
                                                ParamValue = id
                                            }
                                        };

                                        // Network items bind c.id, use no skip filter and give
                                        // their children the prefix "Network <name>".
                                        if (cur_2.URL == "/organizations/{organizationId}/networks")
                                        {
                                            DiscoveryManager.Inst?.InvokeMerakiResAPINode(
                                                new TopLevelMerakiAPIDiscoveryNode<NetworkHeader>(model, cur_2,
                                                    curParam, createLogPrefixForChildren?.Invoke(cur_1),
                                                    (c) => c.id,
                                                    null,
                                                    (c) => $"Network {c.name}"
                                                    ));
                                        }
                                        else if (cur_2.URL == "/organizations/{organizationId}/devices")
                                        {
                                            // Device items bind their serial as the identifier.
                                            DiscoveryManager.Inst?.InvokeMerakiResAPINode(
                                                new TopLevelMerakiAPIDiscoveryNode<DeviceHeader>(model, cur_2,
                                                    curParam, createLogPrefixForChildren?.Invoke(cur_1),
                                                    (c) => c.serial,
                                                    null,
                                                    (c) => $"Device {c.serial}"
                                                    ));
                                        }
                                        else
                                        {
                                            // Any other child is walked generically, and the
                                            // item's prefix is passed on for logging.
                                            DiscoveryManager.Inst?.InvokeMerakiResAPINode(
                                                new RecursiveMerakiAPINode(model, cur_2, curParam,
                                                    createLogPrefixForChildren?.Invoke(cur_1)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
