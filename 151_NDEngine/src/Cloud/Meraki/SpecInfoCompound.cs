/*
 * Builds lookups over the parsed GET endpoints: URL to spec, each spec's parent and each parent's
 * children. The root is "/organizations". A parent is found by cutting the URL before its last
 * required path parameter. When that prefix is not an endpoint, it falls back to the
 * organization-level networks or devices list. GenerateCommansToInvoke adds the requested URLs to
 * a fixed default set. It then climbs parent links, so every ancestor that can supply path
 * parameters is included.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.Cloud.Meraki
{
    public class SpecInfoCompound
    {
        public const string APIURL = "https://api.meraki.com/api/v1";
        public List<SpecInfo> Specs { get; private set; }
        public Dictionary<string, SpecInfo> UrlToSpecInfoMap { get; private set; }
        public SpecInfo RootNode { get; private set; }
        public Dictionary<SpecInfo, SpecInfo> NodeToParent { get; private set; }
        public Dictionary<SpecInfo, List<SpecInfo>> NodeToChildren { get; private set; }

        public List<string> DefaultCommands { get; private set; }

        public static SpecInfoCompound Parse(string text)
        {
            List<SpecInfo> specs_1 = SpecInfo.Parse(text);
            if (specs_1 == null)
            {
                return null;
            }

            // URLs must be unique, or ToDictionary throws. The spec must also contain
            // "/organizations", or the indexer below throws KeyNotFoundException.
            var urlToSpecInfoMap_ = specs_1.ToDictionary(cur => cur.URL, cur => cur);

            var rootNode_1 = urlToSpecInfoMap_["/organizations"];

            //If this is a specific object i.e.{someObjectId) than we return all objects i.e.{someObject), otherwise we keep the same.
            Dictionary<SpecInfo, SpecInfo> nodeToParent_ = specs_1.ToDictionary(cur => cur,
                cur =>
                {
                    // Example: for "/organizations/{organizationId}/networks", the parameter is
                    // organizationId, the cut is at index 14 and the parent is "/organizations". A
                    // spec with no required path parameter, such as the root, gets a null parent.
                    string specialVariable = cur.ParamList?.LastOrDefault(c1 =>
                        c1.IsReqiered && c1.ParamLocation == SpecInfoParam.ParamLocationEnum.Path)?.ParamName;
                    if (string.IsNullOrEmpty(specialVariable) == false)
                    {
                        int length = cur.URL.IndexOf("/{" + specialVariable + "}");
                        SpecInfo ptrNode = null;
                        if (length > 0)
                        {
                            if (urlToSpecInfoMap_.TryGetValue(cur.URL.Substring(0, length), out ptrNode) == true)
                            {
                                return ptrNode;
                            }
                            else
                            {
                                // The fallback applies only when exactly one required path
                                // parameter exists. Example: for
                                // "/networks/{networkId}/appliance/vlans", the cut gives
                                // "/networks". If that is not an endpoint, the parent becomes
                                // "/organizations/{organizationId}/networks".
                                if (cur.ParamList.Count(c1 =>
                                        c1.IsReqiered && c1.ParamLocation ==
                                        SpecInfoParam.ParamLocationEnum.Path) == 1)
                                {
                                    if (cur.URL.StartsWith("/networks/{networkId}"))
                                    {
                                        if (urlToSpecInfoMap_.TryGetValue("/organizations/{organizationId}/networks",
                                                out ptrNode))
                                        {
                                            return ptrNode;

                                        };
                                    }
                                    else if (cur.URL.StartsWith("/devices/{serial}"))
                                    {
                                        urlToSpecInfoMap_.TryGetValue("/organizations/{organizationId}/devices",
                                            out ptrNode);
                                        return ptrNode;
                                    }
                                }
                            }
                        }
                        // This is reached when the parameter is not found after the first
                        // character, or a fallback lookup fails. ptrNode is then null.
                        return ptrNode;
                    }
                    else
                    {
                        return null;
                    }
                }
            );

            // Specs with a null parent are nobody's child. Only specs that have at least one child
            // appear as keys.
            Dictionary<SpecInfo, List<SpecInfo>> nodeToChildren_ =
                nodeToParent_?.
                Where(cur => cur.Value != null).
                GroupBy(cur => cur.Value).
                ToDictionary(cur => cur.Key, cur => cur.Select(c1 => c1.Key).ToList());

            // These URLs are always part of every generated command set.
            List<string> defaultCommands_ = new List<string>()
            {
                "/organizations/{organizationId}/devices",
                "/organizations/{organizationId}/inventoryDevices",
                "/organizations/{organizationId}/devices/statuses",
                "/organizations/{organizationId}/networks",
                "/networks/{networkId}/appliance/vlans",
                "/networks/{networkId}/appliance/vlans/settings",
                "/devices/{serial}/lldpCdp",
                "/organizations/{organizationId}/licenses",
                "/organizations/{organizationId}/licenses/overview"
            };

            return new SpecInfoCompound()
            {
                Specs = specs_1,
                UrlToSpecInfoMap = urlToSpecInfoMap_,
                RootNode = rootNode_1,
                NodeToParent = nodeToParent_,
                NodeToChildren = nodeToChildren_,
                DefaultCommands = defaultCommands_
            };
        }

        /// <summary>
        /// Passing null uses only the defaults. Requested URLs are added to them.
        /// </summary>
        public HashSet<SpecInfo> GenerateCommansToInvoke(IEnumerable<string> commands)
        {
            if(commands != null)
            {
                return
                    GetCommandsToInvoke(this.DefaultCommands.Union(commands).Distinct());
            }
            else
            {
                return GetCommandsToInvoke(this.DefaultCommands);
            }

        }

        /// <summary>
        /// Example: "/devices/{serial}/lldpCdp" adds itself, then (when "/devices" is not an
        /// endpoint) "/organizations/{organizationId}/devices", then "/organizations". The root's
        /// parent entry is null, which ends the loop. URLs unknown to the map are skipped.
        /// </summary>
        private HashSet<SpecInfo> GetCommandsToInvoke(IEnumerable<string> commands)
        {
            HashSet<SpecInfo> specInfosToInvoke = new HashSet<SpecInfo>();
            if (commands != null)
            {
                foreach (var cur_2 in commands)
                {
                    SpecInfo node = null;
                    if (UrlToSpecInfoMap.TryGetValue(cur_2, out node))
                    {
                        if (node != null)
                        {
                            SpecInfo parentNode;
                            for(var tmpNode = node; tmpNode != null; tmpNode = parentNode)
                            {
                                // Stopping early is enough. When a node was added, its whole
                                // ancestor chain was added with it.
                                if (specInfosToInvoke.Contains(tmpNode))
                                {
                                    break;
                                }
                                specInfosToInvoke.Add(tmpNode);
                                parentNode = null;
                                if(NodeToParent.TryGetValue(tmpNode, out parentNode) == false)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return specInfosToInvoke;
        }
    }
}
