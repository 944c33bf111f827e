/*
 * Two discovery node kinds share the base node's model, spec and bound parameters, and they differ
 * only in how they treat a response. The leaf kind stops the walk. The recursive kind looks up its
 * spec's children in the shared static spec compound and queues more nodes through
 * DiscoveryManager.Inst. For a JSON array, each element supplies the one path parameter a child
 * still lacks, and a new recursive node is queued for it. For any other JSON value, children that
 * need no new path parameter are queued as leaves.
 */
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.Cloud.Meraki
{
    public class LeafMerakiAPINode : MerakiAPIDiscoveryNode
    {
        public LeafMerakiAPINode(RestAPIKeyModel model, SpecInfo specInfo, IEnumerable<APIParamInfo> paramInfo, string logPrefix) :
            base(model, specInfo, paramInfo, logPrefix)
        {

        }

        /// <summary>
        /// The empty body means a leaf's response creates no further nodes.
        /// </summary>
        public override void HandleResponseLogic(HttpRespInfo httpRespInfo)
        {
        }
    }

    public class RecursiveMerakiAPINode : MerakiAPIDiscoveryNode
    {
        public RecursiveMerakiAPINode(RestAPIKeyModel model, SpecInfo specInfo, IEnumerable<APIParamInfo> paramInfo, string logPrefix) :
            base(model, specInfo, paramInfo, logPrefix)
        {
        }

        public override void HandleResponseLogic(HttpRespInfo httpRespInfo)
        {
            var inst = DiscoveryManager.Inst;
            if (inst == null)
            {
                return;
            }

            // These are the names already bound on the way down to this node. A child's next path
            // parameter is the first one that is not in this set.
            List<string> existingParamNames = paramInfo?.Select(cur => cur.ParamName)?.ToList();

            if (httpRespInfo.Status == true && !string.IsNullOrEmpty(httpRespInfo.Response))
            {
                if(MerakiAPIDiscoveryNode.specInfoComound?.NodeToChildren != null)
                {
                    List<SpecInfo> children = null;
                    if(MerakiAPIDiscoveryNode.specInfoComound.NodeToChildren.TryGetValue(specInfo, out children))
                    {
                        var jsonParsed = JToken.Parse(httpRespInfo.Response);
                        // An array lists items, and each item's identifier can open a child
                        // endpoint. A single object has nothing to branch on.
                        if(jsonParsed is JArray)
                        {
                            foreach(var cur_1 in (JArray)jsonParsed)
                            {
                                foreach(var cur_2 in children)
                                {
                                    if(inst.IsCommandSupported(cur_2))
                                    {
                                        // Suppose organizationId is bound and the child has the
                                        // path parameters organizationId and networkId. Then
                                        // paramName is networkId, or null if every path parameter
                                        // is already bound.
                                        string paramName = cur_2.ParamList?.FirstOrDefault(cur_3 =>
                                                cur_3.ParamLocation == SpecInfoParam.ParamLocationEnum.Path && existingParamNames.Contains(cur_3.ParamName) == false)?.ParamName;
                                        string paramValue = cur_1.Children<JProperty>().FirstOrDefault(cur_4 => cur_4.Name == paramName)?.Value?.ToString();
                                        if(string.IsNullOrEmpty(paramValue))
                                        {
                                            // If the element has no property with the parameter's
                                            // exact name, a property named "id" is used, matched
                                            // without regard to case. For example, {"id":"N_1"}
                                            // gives N_1.
                                            paramValue = cur_1.Children<JProperty>().FirstOrDefault(cur_5 => cur_5.Name.Equals("id", StringComparison.InvariantCultureIgnoreCase))?.Value?.ToString();
                                        }
                                        if(string.IsNullOrEmpty(paramValue) == false)
                                        {
                                            // The list is copied so that each spawned node gets
                                            // its own parameter set. Siblings do not share or grow
                                            // the parent's list.
                                            List<APIParamInfo> curParam = new List<APIParamInfo>(paramInfo);
                                            curParam.Add(new APIParamInfo()
                                            {
                                                ParamName = paramName,
                                                ParamValue = paramValue
                                            });

                                            DiscoveryManager.Inst?.InvokeMerakiResAPINode(
                                                new RecursiveMerakiAPINode(model, cur_2, curParam, null));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Only children whose every path parameter is already bound are kept.
                            // They are called with the current parameters and queued as leaves, so
                            // the walk ends there.
                            foreach(var cur_6 in children.Where(cur_7 => !cur_7.ParamList.Any(cur_8 => cur_8.ParamLocation == SpecInfoParam.ParamLocationEnum.Path && existingParamNames.Contains(cur_8.ParamName) == false)))
                            {
                                if(inst.IsCommandSupported(cur_6))
                                {
                                    DiscoveryManager.Inst?.InvokeMerakiResAPINode(
                                        new LeafMerakiAPINode(model, cur_6, paramInfo, null));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
