/*
 * Groups discovered node ids by subnet. It draws candidate subnets per node from the node's own
 * stored addresses matched against its IP, then from a link neighbour's addresses matched against
 * the link's destination IP. Nodes still unplaced get an x.y.z.0 key built from their IP. The
 * first match per node wins. Keys are the subnet address alone or the address with its mask,
 * depending on bAddressOnly.
 */
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BraroZo.NDEngine.Utils
{
    public class SubnetHelper
    {
        public static Dictionary<string, List<int>> GetNodeIdsPerSubnet(bool bAddressOnly, bool allowNoMaskIfNotOther)
        {
            var devicesPerIp = global::NDEngine.General.DeviceList.Inst.GetAllDevicesPerIP();
            var connectivity = NDSerializeHelper.GetConnectvity(devicesPerIp, null, null);
            var allAdrdresessPerNodes = global::NDEngine.Discovery.DbDal.GetAllAdresesForNodes();

            var linkedMatches = devicesPerIp.Select(cur =>
            {
                var devices = cur.Value;

                // Only the first device listed for each IP is matched here. Other devices sharing
                // that IP can still be placed by link matches or by the fallback loop below.
                var sourceNodeId = devices?.FirstOrDefault()?.Id;
                if (sourceNodeId == null) return null;
                int nodeId = sourceNodeId.Value;
                IEnumerable<Tuple<string, string>> addrresesWithMask = null;
                Tuple<string, string> retVal = null;
                if (allAdrdresessPerNodes.TryGetValue(nodeId, out addrresesWithMask))
                {
                    var fromSource = ToSubnets(addrresesWithMask);
                    retVal = IpUtils.GetBestMatchSubnet(fromSource, cur.Key, null);
                    if ((retVal != null) && (retVal.Item2 != "0.0.0.0"))
                    {
                        return new { nodeId, subnet = retVal };
                    }
                    retVal = fromSource?.FirstOrDefault(cur1 => cur1.Item2 != "0.0.0.0");
                    if (retVal != null)
                    {
                        return new { nodeId, subnet = retVal };
                    }
                    //If we got here now there is no device with subnet mask and with the same A.B.C ip address.
                    //In case we allow that, we will fill the rest with A.B.C.0 if there is IP that starts with A.B.C
                    if (allowNoMaskIfNotOther && bAddressOnly)
                    {
                        var addressWithMask = addrresesWithMask.FirstOrDefault();
                        if (addressWithMask != null)
                        {
                            var curIpSplitted = addressWithMask?.Item1?.Split('.');
                            if ((curIpSplitted != null) && (curIpSplitted.Count() == 4))
                            {
                                curIpSplitted[3] = "0";
                                retVal = new Tuple<string, string>(string.Join(".", curIpSplitted), "255.255.255.0");
                                return new { nodeId, subnet = retVal };
                            }
                        }
                    }
                }
                return null;
            }).Where(cur => (cur != null));
            // Each link's destination node is matched against subnets derived from the source
            // node's addresses, so a node with no usable address data of its own can get a subnet
            // from its neighbour. If Links is null, only own-address matches are used.
            var outConnectivityMatches = connectivity.Links?.Select(curLink =>
            {
                int nodeId = curLink.DestNodeId;
                Tuple<string, string> retVal = null;
                IEnumerable<Tuple<string, string>> addrresesWithMask = null;
                if (allAdrdresessPerNodes.TryGetValue(curLink.SourceNodeId, out addrresesWithMask))
                {
                    retVal = IpUtils.GetBestMatchSubnet(ToSubnets(addrresesWithMask), curLink.DestinationIP, null);
                }
                if (retVal != null)
                {
                    return new { nodeId, subnet = retVal };
                }
                return null;
            })?.Where(cur => cur != null);
            //If we got here we may have devices that were not connected using LLDP/CDP.
            //We may have devices that we could not check
            var allMatches = (outConnectivityMatches == null) ? linkedMatches : linkedMatches?.Union(outConnectivityMatches);

            // First groups by node id and keeps the first match; own-address matches come before
            // link matches in the union. It then regroups node ids under the subnet address, or
            // under the address combined with its mask when bAddressOnly is false.
            var finalConnectivity = allMatches?.GroupBy(cur => cur.nodeId)?.ToDictionary(cur => cur.Key, cur => cur?.FirstOrDefault())
                                        ?.GroupBy(cur => (bAddressOnly ? cur.Value.subnet.Item1 : cur.Value.subnet.Item1.ToAddressWithMaskString(cur.Value.subnet.Item2)))
                                        ?.ToDictionary(cur => cur.Key, cur => cur?.Select(cur1 => cur1.Key)?.Distinct()?.ToList());

            // After we have collected all matches, we will go over the devices that were not handled and try to match them
            // The 4th octet of the device ip address is replaced with 0.
            HashSet<int> allmatched = new HashSet<int>(finalConnectivity?.Values?.SelectMany(cur => cur));
            foreach (var curIpAndDevices in devicesPerIp)
            {
                var notMatchedDevices = curIpAndDevices.Value?.Where(cur => !allmatched.Contains(cur.Id));
                foreach (var curDevice in notMatchedDevices)
                {
                    var lastDotPose = curIpAndDevices.Key.LastIndexOf('.');
                    if (lastDotPose > 0)
                    {
                        var curIp = curIpAndDevices.Key.Substring(0, lastDotPose) + ".0";
                        List<int> nodesMatchedList = null;
                        if (!finalConnectivity.TryGetValue(curIp, out nodesMatchedList))
                        {
                            nodesMatchedList = new List<int>();
                            finalConnectivity[curIp] = nodesMatchedList;
                        }
                        nodesMatchedList.Add(curDevice.Id);
                    }
                }
            }

            return finalConnectivity;
        }

        private static IEnumerable<Tuple<string, string>> ToSubnets(IEnumerable<Tuple<string, string>> addresesWithMaskFromSource)
        {
            return addresesWithMaskFromSource.Where(cur => cur.Item1 != "0.0.0.0")
                                             .Select(cur => IpUtils.GetSubnetAddress(cur.Item1.ToAddressWithMaskString(cur.Item2), true))
                                             .Where(cur => cur != null);
        }
    }
}
