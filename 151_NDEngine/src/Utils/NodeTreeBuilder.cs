/*
 * Builds the hardware node tree for one discovered device by trying sources in a fixed order and
 * keeping the first that yields nodes. The order is UCS nodes, then the stored entity table
 * combined with CLI inventory output, then a parsed Juniper configuration, then a private-MIB
 * node, then an SKU read from the system description, and finally a bare node built from the
 * device record. Every source is read from Discovery.DbDal by device id, and table-shaped
 * attributes are stored as JSON and turned into DataTables. Once a tree exists, stacked chassis
 * get role and group attributes, top-level nodes may be renamed from a second table matched by
 * serial number, and WiFi clients from CLI data are hung under matching access-point nodes or
 * under a shared container.
 */
using NDEngine.CLI.ParsingRules;
using log4net;
using NDEngine.General;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;

namespace NDEngine.Utils
{
    public static class NodeTreeBuilder
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Never returns null, because the UCS branch returns early with one compound root and the
        /// last fallback always assigns a collection. seachNodes may be null, in which case no
        /// entity-to-interface map is built and null is passed to BuildEntityTree.
        /// </summary>
        public static ObservableCollection<INode> BuildNodeTree(Device device, List<InterfaceSearchNode> seachNodes)
        {
            ObservableCollection<INode> res = null;

            // A UCS result wins outright: it is wrapped in a single compound UCSNode root and
            // returned, so none of the later steps (stacking attributes, renaming, WiFi clients)
            // run for such devices.
            var ucsNodes = UCSNode.CreateUCSNodes(device);
            if (ucsNodes != null && ucsNodes.Any())
            {
                return new ObservableCollection<INode>(new List<INode>
                {
                    new UCSNode
                    {
                        Children = ucsNodes.Select(cur => (INode)cur).ToList(),
                        IsCompound = true
                    }
                });
            }

            // Stored entity table as JSON; an empty or missing value sends control to the CLI-only
            // branch instead.
            string attrRes = Discovery.DbDal.GetAttrVal(device.Id, "1.3.6.1.2.1.47.1.1.1.1", -1);

            if (!string.IsNullOrEmpty(attrRes))
            {
                using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(attrRes))
                {
                    // A stored table with zero rows leaves res null without trying the CLI-only
                    // branch; the Juniper, private-MIB and description fallbacks below then take
                    // over.
                    if (dt.Rows.Count > 0)
                    {
                        var stackingMacAddrsByIndex = GetStackingMACs(device.Id);
                        // The interface map is only needed for matching search nodes, so it is
                        // skipped when none are given.
                        var entity2intefaceMap = seachNodes != null ? GetEntityToIntefaceMap(device.Id) : null;

                        string show_inventory_res = Discovery.DbDal.GetCliDataEx(device.Id, "show inventory");
                        var dbRes = Discovery.DbDal.GetCliData(device.Id, -1);

                        var res1 = HierachicalInfo.BuildEntityTree(dt, show_inventory_res, device.SysOID, device.Description, stackingMacAddrsByIndex, entity2intefaceMap, seachNodes, dbRes);
                        // Unlike the CLI-only branch, an empty but non-null list is accepted here;
                        // it gives an empty collection, which stops every later fallback and the
                        // WiFi step.
                        if (res1 != null)
                        {
                            UpdateStackingAttributes(device, res1);
                            res = new ObservableCollection<INode>(res1);
                        }
                        else
                            _log.InfoFormat("{0}: BuildEntityTree return null.", device.IP);
                    }
                }
            }
            else
            {
                string show_inventory_res = Discovery.DbDal.GetCliDataEx(device.Id, "show inventory");
                var dbRes = Discovery.DbDal.GetCliData(device.Id, -1);
                // Reached only when no entity table is stored; it needs either inventory text or
                // some CLI data, and it passes null for the table and for every entity map.
                if (!string.IsNullOrEmpty(show_inventory_res) || (dbRes != null && dbRes.Any()))
                {
                    var res1 = HierachicalInfo.BuildEntityTree(null, show_inventory_res, device.SysOID, device.Description, null, null, null, dbRes);
                    if (res1 != null && res1.Any())
                    {
                        UpdateStackingAttributes(device, res1);
                        res = new ObservableCollection<INode>(res1);
                    }
                }
            }

            // Read whichever branch ran, but used only when res is non-null.
            string boxes_attrRes = Discovery.DbDal.GetAttrVal(device.Id, "1.3.6.1.4.1.14179.2.2.1.1", -1);

            if (res != null)
            {
                var hierachicalInfo = res?.FirstOrDefault() as HierachicalInfo;
                // Renaming is gated on the first top-level node being a HierachicalInfo with
                // children, yet it then applies to every top-level node in res.
                if (hierachicalInfo?.Children != null && !string.IsNullOrEmpty(boxes_attrRes))
                {
                    using (var boxesDt = JsonConvert.DeserializeObject<DataTable>(boxes_attrRes))
                    {
                        if (boxesDt?.Rows != null)
                        {
                            // Maps serial number from column "17" to its row; when a serial
                            // repeats, the first row is kept.
                            var serialToBoxInfo = new Dictionary<string, DataRow>();
                            foreach (DataRow r in boxesDt.Rows)
                            {
                                var s = r["17"] as string;
                                if (s != null && !serialToBoxInfo.ContainsKey(s))
                                {
                                    serialToBoxInfo[s] = r;
                                }
                            }

                            foreach (var n in res)
                            {
                                var serial = (n as HierachicalInfo).SerialNumber;
                                DataRow dr = null;
                                // A top-level node whose serial matches a row gets column "3" of
                                // that row as ForcedDisplayName; the WiFi step below uses these
                                // names to find access points.
                                if (!string.IsNullOrEmpty(serial) && serialToBoxInfo.TryGetValue(serial, out dr))
                                {
                                    (n as HierachicalInfo).ForcedDisplayName = dr["3"] as string;
                                }
                            }
                        }
                    }
                }
            }

            // Each of the following blocks runs only if every earlier source failed, so their
            // order sets the priority.
            if (res == null)
            {
                string juniperConfigAttrRes = Discovery.DbDal.GetAttrVal(device.Id, "JuniperConfigCliRes", -1);
                if (!string.IsNullOrEmpty(juniperConfigAttrRes))
                {
                    var tree = Show3Rule.ExtendedParse(juniperConfigAttrRes);
                    if (tree != null)
                    {
                        res = new ObservableCollection<INode> { tree };
                    }
                    else
                        _log.InfoFormat("{0}: Juniper Tree return null.", device.IP);
                }
            }

            if (res == null)
            {
                var pmn = PrivateMIBINode.Generate(device);
                if (pmn != null)
                {
                    res = new ObservableCollection<INode>();
                    res.Add(pmn);
                }
            }

            // Last resort: both branches assign res, so from here on res is never null.
            if (res == null)
            {
                //attempt to extract sku from sysDescr
                HierachicalInfo hierachicalInfo = null;
                HierachicalInfo.ExtractSKUFromDescriptionEx(ref hierachicalInfo, device.SysOID, device.Description);
                if (hierachicalInfo != null)
                {
                    _log.InfoFormat("{0}: SKU extracted from description", device.IP);
                    res = new ObservableCollection<INode>();
                    res.Add(hierachicalInfo);
                }
                else
                {
                    //most basic data found in database
                    INode basicMultiserverData = new EntityNode()
                    {
                        Name = device.Name,
                        SerialNumber = device.SerialNumber,
                        ModelName = device.SKU,
                        Type = EntityPhysicalClass.Unknown
                    };
                    res = new ObservableCollection<INode>();
                    res.Add(basicMultiserverData);
                }
            }

            // WiFi clients are attached only when the first root node is an EntityNode; otherwise
            // res is returned unchanged.
            var hierachicalInfo1 = (res?.FirstOrDefault() as EntityNode); 
            if (hierachicalInfo1 != null)
            {
                var wifiClients = WiFiClientNode.CreateFromCLI(device.Id);
                if (wifiClients != null && wifiClients.Any())
                {
                    if (hierachicalInfo1.Children == null)
                        hierachicalInfo1.Children = new ObservableCollection<INode>();
                    // Indexes top-level nodes by upper-cased ForcedDisplayName so AP names match
                    // regardless of case; GroupBy plus First keeps the first node when two share a
                    // name, so nodes named "ap-1" and "AP-1" both fall under key "AP-1" and only
                    // the first counts.
                    Dictionary<string, EntityNode> apsByAPName = res
                            .Where(cur => !String.IsNullOrEmpty((cur as EntityNode)?.ForcedDisplayName))
                            .GroupBy(cur => (cur as EntityNode)?.ForcedDisplayName?.ToUpperInvariant())
                            .ToDictionary(cur => cur.Key, cur => cur.First() as EntityNode);


                    EntityNode wifiNode = null;

                    // One "WiFi Clients" container per access point, keyed by upper-cased AP name,
                    // so every client of the same AP lands in the same container.
                    var wifiClientsContainers = new Dictionary<string, EntityNode>();  

                    foreach (var c in wifiClients)
                    {
                        EntityNode apNode = null;
                        // A client goes under its own access point when its APName matches a
                        // renamed top-level node; continue keeps it out of the shared container.
                        if (c.APName != null && apsByAPName.TryGetValue(c.APName.ToUpperInvariant(), out apNode) && apNode != null)
                        {
                            EntityNode apWifiNode = null;
                            if (!wifiClientsContainers.TryGetValue(c.APName.ToUpperInvariant(), out apWifiNode))
                            {
                                if (apNode.Children == null)
                                    apNode.Children = new ObservableCollection<INode>();
                                apWifiNode = new EntityNode()
                                {
                                    Name = "WiFi Clients",
                                    Children = new ObservableCollection<INode>()
                                };
                                apNode.Children.Add(apWifiNode);
                                wifiClientsContainers[c.APName.ToUpperInvariant()] = apWifiNode;
                            }
                            apWifiNode.Children.Add(c);
                            continue;
                        }

                        // Clients with no AP name or no matching node go to a single shared
                        // container, created on first use and added under the first root node.
                        if (wifiNode == null)
                        {
                            wifiNode = new EntityNode()
                            {
                                Name = "WiFi Clients",
                                Children = new ObservableCollection<INode>()
                            };
                            hierachicalInfo1.Children.Add(wifiNode);
                        }
                        wifiNode.Children.Add(c);
                    }
                }
            }

            return res;
        }
        
        /// <summary>
        /// Maps each row's first column to column "7" of the stacking table, keeping the first row
        /// for a repeated key. Returns an empty map when the attribute is missing or empty.
        /// </summary>
        private static Dictionary<string, string> GetStackingMACs(int nodeID)
        {
            var stackingMacAddrsByIndex = new Dictionary<string, string>();
            string crossStakAttrRes = Discovery.DbDal.GetAttrVal(nodeID, "1.3.6.1.4.1.9.9.500.1.2.1.1", -1);
            if (!string.IsNullOrEmpty(crossStakAttrRes))
            {
                using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(crossStakAttrRes))
                {
                    if (dt.Rows != null)
                    {
                        foreach (DataRow r in dt.Rows)
                        {
                            var index = r[0] as string;
                            if (!stackingMacAddrsByIndex.ContainsKey(index))
                            {
                                stackingMacAddrsByIndex[index] = r["7"] as string;
                            }
                        }
                        return stackingMacAddrsByIndex;
                    }
                }
            }
            return stackingMacAddrsByIndex;
        }

        /// <summary>
        /// Prefix that column "2" values must carry; whatever follows it becomes the map value.
        /// </summary>
        const string intefaceOIDPrefix = "1.3.6.1.2.1.2.2.1.1.";
        /// <summary>
        /// Builds an entity-index-to-suffix map from the stored mapping table. Each row key is cut
        /// at its first dot, so "5.1" and "5.2" both become "5" and only the first usable row for
        /// "5" counts; a value of this prefix plus "12" yields map["5"] = "12". Values without the
        /// prefix, or equal to it, are ignored, and an empty map comes back when nothing is stored.
        /// </summary>
        public static Dictionary<string, string> GetEntityToIntefaceMap(int nodeId)
        {
            var entity2intefaceMap = new Dictionary<string, string>();
            string attrRes = Discovery.DbDal.GetAttrVal(nodeId, "1.3.6.1.2.1.47.1.3.2.1", -1);
            if (!string.IsNullOrEmpty(attrRes))
            {
                using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(attrRes))
                {
                    if (dt.Rows != null)
                    {
                        foreach (DataRow r in dt.Rows)
                        {
                            var index = r[0] as string;
                            if (index != null)
                            {
                                // i > 0 leaves keys that start with a dot, or contain none,
                                // unchanged.
                                int i = index.IndexOf(".");
                                if (i > 0)
                                    index = index.Substring(0, i);
                                if (!entity2intefaceMap.ContainsKey(index))
                                {
                                    var s = r["2"] as string;
                                    if (s != null && s.StartsWith(intefaceOIDPrefix) && s.Length > intefaceOIDPrefix.Length)
                                    {
                                        entity2intefaceMap[index] = s.Substring(intefaceOIDPrefix.Length);
                                    }
                                }
                            }
                        }
                        return entity2intefaceMap;
                    }
                }
            }
            return entity2intefaceMap;
        }

        /// <summary>
        /// Touches only top-level HierachicalInfo nodes marked IsStack; each of their
        /// HierachicalInfo children gets role, group id and description entries in
        /// PhysicalAttributes, which is created when missing.
        /// </summary>
        private static void UpdateStackingAttributes(Device device, IEnumerable<INode> nodes)
        {
            foreach (var cur in nodes.Select(cur => cur as HierachicalInfo).Where(cur => cur != null))
            {
                // Reset for each stack node, and turns false after the first child whose trimmed
                // serial equals the device serial. For child serials A, the device serial, C, the
                // roles are Slave, Master, Slave; any later child with a matching serial is still
                // Slave.
                var foundMaster = true;

                if (cur.IsStack)
                {
                    // A non-null VSS table switches roles to the VSS codes and the group key to
                    // "@VSS ID"; otherwise the roles are Master/Slave and the key is "@Stack ID".
                    var vssInfo = GetVSSInfo(device);
                    if (vssInfo == null)
                        GetStackSwitching(device);
                    string gid_attr_name = vssInfo != null ? "@VSS ID" : "@Stack ID";
                    // Every child of the stack shares this group id, built from the device's own
                    // serial number.
                    string gid = "GroupId_" + device.SerialNumber;

                    if (cur.Children != null)
                    {
                        foreach (var child in cur.Children.Select(cur0 => cur0 as HierachicalInfo).Where(cur0 => cur0 != null))
                        {
                            string stackRole_attrName = null;
                            string stackRole = null;
                            if (vssInfo != null)
                            {
                                stackRole_attrName = "VSSwitchRole";
                                if (child.PhysicalAttributes == null)
                                    child.PhysicalAttributes = new Dictionary<string, string>();

                                DataRow drVssInfo = null;
                                // A child with no row for its InstanceId, or with a role code
                                // other than 1, 2 or 3, gets no role, and then none of the
                                // attributes below are written for it.
                                if (vssInfo.TryGetValue(child.InstanceId, out drVssInfo))
                                {
                                    var role = drVssInfo["2"] as string;
                                    switch (role)
                                    {
                                        case "1":
                                            stackRole = "Standalone";
                                            break;
                                        case "2":
                                            stackRole = "Active";
                                            break;
                                        case "3":
                                            stackRole = "Standby";
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                stackRole_attrName = "Stack Role";
                                if (child.PhysicalAttributes == null)
                                    child.PhysicalAttributes = new Dictionary<string, string>();
                                stackRole = foundMaster && child.SerialNumber?.Trim() == device.SerialNumber?.Trim() ? "Master" : "Slave";
                            }

                            if (!String.IsNullOrEmpty(stackRole))
                            {
                                child.PhysicalAttributes[stackRole_attrName] = stackRole;
                                child.PhysicalAttributes[gid_attr_name] = gid;

                                if (!string.IsNullOrEmpty(child.Description))
                                {
                                    child.PhysicalAttributes["Chassis Description"] = child.Description;
                                }

                                // Every child except the one taken as Master gets a SysDesc naming
                                // its role and the device IP; the Master child gets no SysDesc.
                                if (!foundMaster || child.SerialNumber?.Trim() != device.SerialNumber?.Trim())
                                {
                                    child.PhysicalAttributes["SysDesc"] = "[" + stackRole + " device for IP: " + device.IP.ToString() + "]";
                                }
                            }

                            // Updated only after the attributes are written, so the matching child
                            // itself is still judged with foundMaster true.
                            if (foundMaster)
                            {
                                if (child.SerialNumber?.Trim() == device.SerialNumber?.Trim())
                                {
                                    foundMaster = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns rows keyed by first column, or null when the device has no such data; that null
        /// is what selects stack mode over VSS mode.
        /// </summary>
        private static Dictionary<string, DataRow> GetVSSInfo(Device device)
        {
            string ciscoVirtualSwitchMIBAttrName = "1.3.6.1.4.1.9.9.388.1.2.2.1";
            return GetDataRows(device, ciscoVirtualSwitchMIBAttrName);
        }

        private static Dictionary<string, DataRow> GetStackSwitching(Device device)
        {
            string crossStakAttrName = "1.3.6.1.4.1.9.9.500.1.2.1.1"; //multi stack
            return GetDataRows(device, crossStakAttrName);
        }

        /// <summary>
        /// Builds first-column-keyed rows from a stored JSON table, keeping the first row for a
        /// repeated key. Returns null, not an empty map, when the attribute is empty or the table
        /// has no rows collection.
        /// </summary>
        private static Dictionary<string, DataRow> GetDataRows(Device device, string attrName)
        {
            string attrRes = Discovery.DbDal.GetAttrVal(device.Id, attrName, -1);

            if (!string.IsNullOrEmpty(attrRes))
            {
                DataTable dt = JsonConvert.DeserializeObject<DataTable>(attrRes);

                if (dt?.Rows != null)
                {
                    var dict = new Dictionary<string, DataRow>();
                    foreach (DataRow r in dt.Rows)
                    {
                        var index = r[0] as string;
                        if (!dict.ContainsKey(index))
                        {
                            dict[index] = r;
                        }
                    }
                    return dict;
                }
            }
            return null;
        }
    }
}
