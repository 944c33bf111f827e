/*
 * Gathers per-device data, keyed by device id, for use during export: interface search nodes and
 * stack entries, CLI-parsed interfaces and connectivity searches, SNMP address groups, interface
 * tables and interface-to-VLAN records. Load must run first. It visits every device in DeviceList,
 * builds the device's node tree, passes each tree node to AddToContext, stores VLAN records, and
 * then captures uncovered cloud-managed devices. The getters then read these maps by device id.
 * AddToContext also records which devices' stack trees contain each child serial number, which
 * lets VerifyIfUsed flag a serial that was already exported under another device.
 */
using log4net;
using NDEngine.General.Managers;
using NDEngine.Output;
using NDEngine.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace NDEngine.General
{
    /// <summary>
    /// One device's claim on a serial number. VerifyIfUsed sets IsSet once it has handled that
    /// device.
    /// </summary>
    public class ExportContextNode
    {
        public int ContainerNodeId { get; set; }
        public bool IsSet { get; set; }
        public int TotalNodesCount { get; internal set; }
    }

    /// <summary>
    /// Result of VerifyIfUsed. IsUsed marks a serial already set by another device, and Message
    /// lists the IPs of the other devices that hold it.
    /// </summary>
    public class IsUsedStatus
    {
        public bool IsUsed { get; set; }
        public string Message { get; set; }
    }

    public class ExportContext
    {
        /// <summary>
        /// Maps a serial number to the devices whose stack trees contain a child with that serial,
        /// with at most one entry per device.
        /// </summary>
        private Dictionary<string, List<ExportContextNode>> contextSNMap = new Dictionary<string, List<ExportContextNode>>();

        /// <summary>
        /// Keyed by device id; the first non-empty search list stored for a device is kept.
        /// </summary>
        private Dictionary<int, IntefaceSearchCompond> interfaceSearchNodeMap = new Dictionary<int, IntefaceSearchCompond>();

        /// <summary>
        /// Maps a device id to a dictionary keyed by interface id string, which GetVlanIds reads.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> interfaceToVlans = new Dictionary<int, Dictionary<string, string>>();

        private Dictionary<int, IEnumerable<InterfaceInfo>> interfaces = new Dictionary<int, IEnumerable<InterfaceInfo>>();

        /// <summary>
        /// Keyed by MAC normalized with ToSyncMACAddress; the first interface seen for a MAC keeps
        /// the entry, together with its device id.
        /// </summary>
        private Dictionary<string, Tuple<int, InterfaceInfo>> macToIntf = new Dictionary<string, Tuple<int, InterfaceInfo>>();

        private Dictionary<int, IEnumerable<ConnetivitySearchNode>> connectivities = new Dictionary<int, IEnumerable<ConnetivitySearchNode>>();

        /// <summary>
        /// Maps a device id to an IP address and then to distinct strings built from columns "1"
        /// and "3" of that address's rows.
        /// </summary>
        private Dictionary<int, Dictionary<string, List<string>>> snmpAddreses = new Dictionary<int, Dictionary<string, List<string>>>();

        private Dictionary<int, DataTable> interfacesDT = new Dictionary<int, DataTable>();

        /// <summary>
        /// Counts each non-null node passed to AddToContext plus each child of a compound node.
        /// </summary>
        public int TotalNodesCount { get; internal set; }
        

        public List<CloudManagedDevice> CloudUncoveredDevices { get; private set; }

        /// <summary>
        /// When true, AddToContext skips AddIntefaceInfo, so the interface, connectivity, SNMP
        /// address and interface-table maps stay empty.
        /// </summary>
        public bool NoPhysicalConnectivity { get; set; }

        /// <summary>
        /// These properties expose the live dictionaries, so changes made by callers affect this
        /// context.
        /// </summary>
        public Dictionary<int, IEnumerable<InterfaceInfo>> Interfaces { get { return interfaces; } }

        public Dictionary<string, Tuple<int, InterfaceInfo>>  MacToIntf { get { return macToIntf; } }

        public Dictionary<int, DataTable> InterfacesDT { get { return interfacesDT; } }

        public Dictionary<int, IEnumerable<ConnetivitySearchNode>> Connectivities { get { return connectivities; } }

        public Dictionary<int, Dictionary<string, List<string>>> SnmpAddreses { get { return snmpAddreses; } }

        /// <summary>
        /// Counts the node and loads interface data for rootNodeID, even when node is null. It then
        /// registers each child serial of a compound node against rootNodeID. For example, stacks
        /// on devices 7 and 9 that both contain serial "X" leave contextSNMap["X"] with entries for
        /// 7 and 9.
        /// </summary>
        public void AddToContext(int rootNodeID, INode node, List<InterfaceSearchNode> seachNodes)
        {
            if (null != node)
            {
                TotalNodesCount++;
            }

            if (!NoPhysicalConnectivity)
            {
                AddIntefaceInfo(rootNodeID, seachNodes);               
            }

            if ((null == node) || (false == node.IsCompound))
            {
                return;
            }

            var children = node.Children;

            if (null != children)
            {
                foreach (var child in children)
                {
                    TotalNodesCount++;

                    string serialNumber = child.SerialNumber;

                    HashSet<string> serialsHash = new HashSet<string>();

                    if (!string.IsNullOrEmpty(serialNumber) && !serialsHash.Contains(serialNumber))
                    {
                        serialsHash.Add(serialNumber);

                        List<ExportContextNode> lstSerial = null;
                        if (!contextSNMap.TryGetValue(serialNumber, out lstSerial))
                        {
                            lstSerial = new List<ExportContextNode>();

                            contextSNMap.Add(serialNumber, lstSerial);
                        }

                        // Keeps one entry per device even when several children share a serial or
                        // the device is added more than once.
                        if (!lstSerial.Any(cur => cur.ContainerNodeId == rootNodeID))
                        {
                            ExportContextNode item = new ExportContextNode();
                            item.ContainerNodeId = rootNodeID;
                            lstSerial.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The stack-entry, CLI interface, connectivity and interface-table sections are skipped
        /// once a device already has data. The SNMP address group is rebuilt and replaced on each
        /// call for a device that has a SysOID.
        /// </summary>
        private void AddIntefaceInfo(int rootNodeID, List<InterfaceSearchNode> seachNodes)
        {
            if ((null != seachNodes) && seachNodes.Any() && !interfaceSearchNodeMap.ContainsKey(rootNodeID))
            {
                IntefaceSearchCompond node = new IntefaceSearchCompond()
                {
                    InterfaceSearchNodes = seachNodes
                };

                interfaceSearchNodeMap[rootNodeID] = node;

                string jsonString = Discovery.DbDal.GetAttrVal(rootNodeID, "1.3.6.1.2.1.31.1.2.1", -1);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(jsonString))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string high_low_layer = dr[0] as string;
                            if (null != high_low_layer)
                            {
                                // Column 0 holds a dotted pair whose first two parts become the
                                // higher and lower layers, and the status comes from column "3".
                                // For example, "5.12" gives higher "5" and lower "12". Rows with
                                // no dot are skipped.
                                string[] parts = high_low_layer.Split('.');

                                if (parts.Length >= 2)
                                {
                                    IFStackEntryNode item = new IFStackEntryNode() { ifStackHigherLayer = parts[0], ifStackLowerLayer = parts[1], ifStackStatus = dr["3"] as string };
                                    if (null == node.IFStackEntryNodes)
                                    {
                                        node.IFStackEntryNodes = new List<IFStackEntryNode>();
                                    }

                                    node.IFStackEntryNodes.Add(item);
                                }
                            }
                        }
                    }
                }
            }

            // CLI data is read only for devices found in DeviceList, and its results are stored
            // only when they are non-empty and not already present.
            Device root = DeviceList.Inst?.FindById(rootNodeID);

            if (null != root)
            {
                Dictionary<string, string> dicCli = Discovery.DbDal?.GetCliData(rootNodeID);
                if ((null != dicCli) && dicCli.Any())
                {
                    IEnumerable<InterfaceInfo> lst = CLIParserHelper.GetInterfaces(dicCli);
                    if (null != lst)
                    {
                        if (lst.Any() && !interfaces.ContainsKey(rootNodeID))
                        {
                            interfaces[rootNodeID] = lst;

                            foreach( var item in lst.Where(c => !string.IsNullOrEmpty(c?.MACAddress)) )
                            {
                                string mac = item.MACAddress.ToSyncMACAddress();

                                if (!macToIntf.ContainsKey(mac))
                                {
                                    macToIntf.Add(mac, new Tuple<int, InterfaceInfo>(rootNodeID, item));
                                }
                            }
                        }
                    }

                    IEnumerable<ConnetivitySearchNode> lstSearches = CLIParserHelper.GetConnetivitySearchNodes(dicCli);
                    if (null != lstSearches)
                    {
                        if (lstSearches.Any() && !connectivities.ContainsKey(rootNodeID))
                        {
                            connectivities[rootNodeID] = lstSearches;
                        }
                    }
                }
            }

            // SNMP tables are read only for devices that have a SysOID.
            if ((null != root) && !string.IsNullOrEmpty(root.SysOID))
            {
                string jsonString = Discovery.DbDal.GetAttrVal(rootNodeID, "1.3.6.1.2.1.4.20.1", -1);
                if (!string.IsNullOrEmpty(jsonString))
                {
                    var dicIP = new Dictionary<string, List<string>>();

                    snmpAddreses[rootNodeID] = dicIP;

                    using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(jsonString))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string ipaddr = dr["2"] as string;
                            // Rows are grouped by column "2". For example, column "1" = 4 and
                            // column "3" = "x" gives "4/x", and duplicates within a group are
                            // dropped.
                            string str = string.Format("{0}/{1}", dr["1"], dr["3"]);
                            List<string> list = null;
                            if (!dicIP.TryGetValue(ipaddr, out list))
                            {
                                list = new List<string>();
                                dicIP[ipaddr] = list;
                            }

                            if (!list.Contains(str))
                            {
                                list.Add(str);
                            }
                        }
                    }
                }

                if (!interfacesDT.ContainsKey(rootNodeID))
                {
                    string ifTableJson = Discovery.DbDal.GetAttrVal(rootNodeID, "1.3.6.1.2.1.2.2.1_1", -1);
                    if (!string.IsNullOrEmpty(ifTableJson))
                    {
                        DataTable dt = JsonConvert.DeserializeObject<DataTable>(ifTableJson);
                        if (null != dt)
                        {
                            interfacesDT[rootNodeID] = dt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// HandleDeviceMethodForAllList runs the lambda once per device, and progressFunction is
        /// called once for each device. If DeviceList.Inst is null, nothing is loaded but
        /// CloudUncoveredDevices is still set.
        /// </summary>
        public void Load(Action progressFunction)
        {
            DeviceList.Inst?.HandleDeviceMethodForAllList((cur) =>
            {
                List<InterfaceSearchNode> lst = new List<InterfaceSearchNode>();

                var nodeTree = NodeTreeBuilder.BuildNodeTree(cur, lst);

                if (null != nodeTree)
                {
                    foreach (var item in nodeTree)
                    {
                        AddToContext(cur.Id, item, lst);
                    }
                }

                Dictionary<string, string> records = new Dictionary<string, string>();

                NDSerializeHelper.FillIntfToVLans(cur.Id, records);

                if (records.Any())
                {
                    this.interfaceToVlans[cur.Id] = records;
                }

                progressFunction?.Invoke();

                DiscoveryManager.Inst?.ProgessEvent?.Invoke($"Loading data for {cur.IP} ");
            });

            // Keeps only the uncovered cloud devices for which IsImpExp returns true; the value is
            // null if CloudManagedDeviceList.Inst or its result is null.
            CloudUncoveredDevices = CloudManagedDeviceList.Inst?.GetUncoveredDevices()?.Where(c => c.IsImpExp())?.ToList();
        }

        /// <summary>
        /// Prefers interfaces built from the stored interface table; FillInterface receives this
        /// context as well. If that yields nothing, it falls back to the CLI-parsed interfaces, and
        /// returns null when neither source has data.
        /// </summary>
        public IEnumerable<InterfaceInfo> GetIntefaces(int nodeId)
        {
            DataTable dt = null;
            List<InterfaceInfo> lst = new List<InterfaceInfo>();
            if (interfacesDT.TryGetValue(nodeId, out dt))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    InterfaceInfo node = new InterfaceInfo();
                    NDSerializeHelper.FillInterface(nodeId, this, node, dr);
                    lst.Add(node);
                }
            }

            if (lst.Any())
            {
                return lst;
            }

            IEnumerable<InterfaceInfo> rc = null;
            if (interfaces.TryGetValue(nodeId, out rc))
            {
                return rc;
            }
            return null;
        }

        /// <summary>
        /// Groups the uncovered devices by OrganizationName, for example two devices in "Org A"
        /// giving one key with two values. Returns null when Load has not set
        /// CloudUncoveredDevices.
        /// </summary>
        public Dictionary<string, IEnumerable<CloudManagedDevice>> GetCloudUncoveredDevicesGroupeByOrganization()
        {
            var cloudDevices = CloudUncoveredDevices;

            if (null == cloudDevices)
            {
                return null;
            }

            var grouping = cloudDevices.GroupBy(cur => cur.OrganizationName);
            if (null == grouping)
            {
                return null;
            }

            return grouping.ToDictionary(cur => cur.Key, cur => cur.Select(c1 => c1));
        }

        public IntefaceSearchCompond GetInterfaceSearchNodes(int nodeId)
        {
            IntefaceSearchCompond rc = null;
            if (interfaceSearchNodeMap.TryGetValue(nodeId, out rc))
            {
                return rc;
            }
            return null;
        }

        /// <summary>
        /// The interface id is converted to a string to match the stored keys. Returns null when
        /// either the device or the interface is unknown.
        /// </summary>
        public string GetVlanIds(int nodeId, int IntefaceId)
        {
            Dictionary<string, string> records = null;
            if (interfaceToVlans.TryGetValue(nodeId, out records))
            {
                string rc = null;

                if (records.TryGetValue(IntefaceId.ToString(), out rc))
                {
                    return rc;
                }
            }
            return null;
        }

        /// <summary>
        /// The result depends on call order. IsUsed is true if another device already set this
        /// serial, and this device's entry is then marked set. Message lists all other holders,
        /// whether set or not. For example, with serial X on devices 7 and 9, calling for 7 gives
        /// IsUsed false with 9's IP and marks 7; calling for 9 next gives IsUsed true.
        /// </summary>
        public IsUsedStatus VerifyIfUsed(Device device, INode node)
        {
            IsUsedStatus rc = new IsUsedStatus() { IsUsed = false };

            string serialNumber = node?.SerialNumber;

            if (!string.IsNullOrEmpty(serialNumber) && (null != contextSNMap))
            {
                List<ExportContextNode> items = null;
                if (contextSNMap.TryGetValue(serialNumber, out items))
                {
                    if (items.Where(cur => { return cur.IsSet && (cur.ContainerNodeId != device.Id); }).Any())
                    {
                        rc.IsUsed = true;
                    }

                    ExportContextNode item = items.FirstOrDefault(cur => { return cur.ContainerNodeId == device.Id; });
                    if (null != item)
                    {
                        item.IsSet = true;

                        var other = items.Where(cur => { return cur.ContainerNodeId != device.Id; });

                        if (other.Any())
                        {
                            var ips = other.Select(cur => DeviceList.Inst?.FindById(cur.ContainerNodeId))?.Where(cur => cur != null)?.Select(cur => cur.IP.ToString());
                            if ((null != ips) && ips.Any())
                            {
                                rc.Message = string.Join(",", ips);
                            }
                        }
                    }
                }
            }

            return rc;
        }
    }
}
