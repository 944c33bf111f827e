/*
 * Holds the records used when matching interfaces and connections. Each interface id is tied to
 * its node, parent and container nodes, a connection carries its method and its source and
 * destination interface names, and interface stack rows link a higher and a lower layer.
 * IntefaceSearchCompond resolves an interface id to its record. When no record has that id, it
 * falls back to the stack rows and tries the interface on the other side of a layer link.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using NDEngine.Output;
using NDEngine.Models;
using NDEngine.Utils;
using System.Data;
using NDEngine.General.Managers;
using CSAWrapper.Cli;
using System.Data.SqlClient;

namespace NDEngine.General
{
    public class InterfaceSearchNode
    {
        public string InterfaceId { get; set; }
        public DevNodeInfo CurrentNode { get; set; }
        public DevNodeInfo ParentNode { get; set; }
        public DevNodeInfo ContainerNode { get; set; }
    }

    public class ConnetivitySearchNode
    {
        public string Method { get; set; }
        /// <summary>
        /// for lldp/topology
        /// </summary>
        public string SourceIntefaceName { get; set; }
        /// <summary>
        /// for lldp/topology
        /// </summary>
        public string DestIntefaceName { get; set; }
        public string DeviceID { get; set; }
        public string IP { get; set; }
        public string MAC { get; set; }

        /// <summary>
        /// Prefers the explicit MAC. Next it tries the destination interface name, then the device
        /// id, each only if it is a valid MAC, in which case it is converted by ToSyncMACAddress.
        /// Null means none applied.
        /// </summary>
        public string GetMAC()
        {
            if (!string.IsNullOrEmpty(MAC))
            {
                return MAC;
            }
            if ((DestIntefaceName != null) && DestIntefaceName.IsValidMAC())
            {
                return DestIntefaceName.ToSyncMACAddress();
            }
            if ((DeviceID != null) && DeviceID.IsValidMAC())
            {
                return DeviceID.ToSyncMACAddress();
            }

            return null;
        }
    }

    public class IFStackEntryNode
    {
        public string ifStackHigherLayer { get; set; }
        public string ifStackLowerLayer { get; set; }
        public string ifStackStatus { get; set; }
    }
    public class IntefaceSearchCompond
    {
        public List<InterfaceSearchNode> InterfaceSearchNodes { get; set; }
        public List<IFStackEntryNode> IFStackEntryNodes { get; set; }
        /// <summary>
        /// A direct id match wins. Otherwise, for id "7" and a stack row with higher layer "12" and
        /// lower layer "7", it tries "12". It returns the first alternative that has a record, or
        /// null.
        /// </summary>
        public InterfaceSearchNode FindIntefaceSeachNode(string intefaceID)
        {
            var intefaceSeachNode = InterfaceSearchNodes?.FirstOrDefault(cur => cur.InterfaceId == intefaceID);
            if (intefaceSeachNode == null)
            {
                // The value "0" and the id itself are dropped as alternatives. When
                // IFStackEntryNodes is null, the whole chain yields null and the loop is skipped.
                var alternatives = IFStackEntryNodes
                        ?.Where(cur => cur.ifStackHigherLayer == intefaceID || cur.ifStackLowerLayer == intefaceID)?.Select(cur => cur.ifStackHigherLayer != intefaceID ? cur.ifStackHigherLayer : cur.ifStackLowerLayer)
                        .Where(cur => cur != "0" && cur != intefaceID).ToList();
                if (alternatives != null)
                {
                    foreach (var item in alternatives)
                    {
                        intefaceSeachNode = InterfaceSearchNodes?.FirstOrDefault(cur => cur.InterfaceId == item);
                        if (intefaceSeachNode != null)
                        {
                            break;
                        }
                    }
                }
            }
            return intefaceSeachNode;
        }
        /// <summary>
        /// Among the interfaces in the given container, it returns the first id the predicate
        /// accepts. Null means InterfaceSearchNodes is null or nothing matched.
        /// </summary>
        public string FindInteface(string continerID, Func<string, bool> func)
        {
            var interfacs = InterfaceSearchNodes?.Where(cur => cur.ContainerNode?.EntityInstanceId == continerID).ToList();
            var result = interfacs?.FirstOrDefault(cur => func(cur.InterfaceId))?.InterfaceId;
            if ((result == null) && (interfacs != null))
            {
                HashSet<string> hs = new HashSet<string>(interfacs.Select(cur => cur.InterfaceId).Distinct());
                // In the fallback, each stack row touching one of the container's interfaces
                // offers its higher layer if accepted, otherwise its lower layer, otherwise empty.
                // The first non-empty value other than "0" wins, even when it is an interface
                // outside the container.
                result = IFStackEntryNodes?.Where(cur => hs.Contains(cur.ifStackHigherLayer) || hs.Contains(cur.ifStackLowerLayer))
                    .Select(cur => func(cur.ifStackHigherLayer) ? cur.ifStackHigherLayer : ((func(cur.ifStackLowerLayer)) ? cur.ifStackLowerLayer : string.Empty))
                    .FirstOrDefault(cur => !string.IsNullOrEmpty(cur) && cur != "0");
            }
            return result;
        }
    }
}
