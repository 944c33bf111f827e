/*
 * Builds a tree of hardware nodes for one root device from SNMP table data stored under a fixed
 * OID prefix. Each table arrives as a JSON-serialized DataTable, mostly read by column position.
 * CreateUCSNodes runs one builder per table in a set order, and every builder passes its nodes to
 * a shared UCSIntermidiateState, which also finds each row's parent by instance id. Only switches
 * and chassis are returned directly; other parts are handed to state.AddDevice with their parent.
 * CreateChildNode later turns the tree into output Child objects, and the INode members expose
 * each node's attribute dictionary.
 */
using static NDEngine.Discovery;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;

namespace NDEngine.General
{
    public class UCSNode : INode
    {
        public string InstanceId { get; set; }
        /// <summary>
        /// Builders replace this with their own dictionary; GetNodeType reads its "SNMP Category"
        /// entry.
        /// </summary>
        private Dictionary<string, string> attributes = new Dictionary<string, string>();
        public string SerialNumber { get; set; }
        public string ModelName { get; set; }
        public bool IsRoot { get { return false; } }
        public IList<INode> Children { get; set; }
        public List<string> Addresses { get; set; }
        public string DisplayNameEx { get { return DisplayName; } }
        public string DisplayName { get; set; }

        /// <summary>
        /// Returns null, not an empty list, when the root has no stored attributes under the
        /// prefix. Builders run in this order because later ones look parents up through state by
        /// instance id, so switches, chassis and servers are registered before the parts whose
        /// lookups may need them.
        /// </summary>
        public static IEnumerable<UCSNode> CreateUCSNodes(Device root)
        {
            Dictionary<string, string> ucsInfoMap = Discovery.DbDal.GetAttrByPrefix(root.Id, "1.3.6.1.4.1.9.9.719", -1);
            if (ucsInfoMap == null || !ucsInfoMap.Any())
            {
                return null;
            }

            UCSIntermidiateState state = UCSIntermidiateState.Generate(ucsInfoMap);
            List<UCSNode> ret = new List<UCSNode>();

            CreateSwitches(ucsInfoMap, ret, state);
            CreateChassis(ucsInfoMap, ret, state);
            AddChassisServers (ucsInfoMap, state);
            AddChassisIoModules(ucsInfoMap, state);
            AddPSUs(ucsInfoMap, state);
            AddFans(ucsInfoMap, state);
            AddFanModel(ucsInfoMap, state);
            AddAdaptorUnits(ucsInfoMap, state);
            AddSwitchCard(ucsInfoMap, state);
            AddMemories(ucsInfoMap, state);
            AddCpus(ucsInfoMap, state);
            AddStorage(ucsInfoMap, state);

            // Only the returned top-level nodes get the group identifier, built from the root's
            // serial number: serial ABC gives UCS_ID_ABC. Nodes without an attribute dictionary
            // are passed over by the null-conditional.
            var sn = root.SerialNumber;
            if (!string.IsNullOrEmpty(sn)) {
               foreach(var cur in ret) {
                   cur.attributes?.Add("@UcsGroupIdentifier", $"UCS_ID_{sn}");
               }
            }

            return ret;
        }

        /// <summary>
        /// Adds one server node per row whose parent state.GetParent resolves; rows without a
        /// resolvable parent are dropped.
        /// </summary>
        private static void AddChassisServers(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.9.2.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        // Columns are consumed in sequence through i++, so adding or removing a
                        // read shifts every later column.
                        int i = 0;
                        var cimcId = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        string modelName = row[i++] as string;
                        string numOfAdaptors = row[i++] as string;
                        string numOfCores = row[i++] as string;
                        string numOfCpusU = row[i++] as string;
                        string operStateU = row[i++] as string;
                        string serialNumber = row[i++] as string;
                        string slotIdU = row[i++] as string;
                        string totalMemoryU = row[i++] as string;

                        // An oper state of "11" marks the server as unavailable: "(missing)" is
                        // appended to its model name and a Situation attribute describes the empty
                        // slot.
                        bool available = operStateU != "11";
                        if (!available) {
                            modelName += "(missing)";
                        }

                        var @this = state.GetParent(instanceId);
                        if (@this != null)
                        {
                            UCSNode curRes = new UCSNode()
                            {
                                ModelName = modelName,
                                SerialNumber = serialNumber,
                                InstanceId = instanceId,
                                DisplayName = displayName,
                                attributes = new Dictionary<string, string>()
                                {
                                    { "Num of Adaptors", numOfAdaptors },
                                    { "Num of Cores", numOfCores },
                                    { "Num of CPUs", numOfCpusU },
                                    { "Total memory", totalMemoryU },
                                },
                            };

                            // A slot id of "0" leaves Position null rather than storing 0.
                            if (slotIdU != "0") {
                                curRes.Position = slotIdU;
                            }

                            if (!available) {
                                curRes.attributes["Situation"] = "This slot is empty, but the server has not been decommissioned";
                            }
                            state.AddDevice(@this, curRes);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds memory modules beneath an intermediate MemArray node, which is created when state
        /// does not yet know it.
        /// </summary>
        private static void AddMemories(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            Dictionary<string, string> memoryArrays = new Dictionary<string, string>();
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.30.11.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        var hash = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        string slotIdU = row[i++] as string;
                        string capacityU = row[i++] as string;
                        string clockU = row[i++] as string;
                        string positionU = row[i++] as string;
                        string locationU = row[i++] as string;
                        string partNumber = row[i++] as string;
                        string vendor = row[i++] as string;
                        string serialNumber = row[i++] as string;
                        string pidCol = row[i++] as string;

                        // GetParentName applied three times gives the owner looked up in state.
                        // Applied once, it gives the level whose GetRn result names the
                        // intermediate node; that node's instance id is the owner's id plus "/"
                        // plus this name.
                        var parent = UCSIntermidiateState.GetParentName(UCSIntermidiateState.GetParentName(UCSIntermidiateState.GetParentName(instanceId)));
                        if (!String.IsNullOrEmpty(parent))
                        {
                            var parentNode = state.GetNode(parent);
                            if (parentNode != null)
                            {
                                string parentDisplayName = UCSIntermidiateState.GetRn(UCSIntermidiateState.GetParentName(instanceId));
                                string parentInstanceId = parent + "/" + parentDisplayName;

                                // Checking state first lets an array already registered be reused
                                // by later modules instead of being made again. A new array takes
                                // the Position of the module row that created it.
                                var parentParentNode = state.GetNode(parentInstanceId);
                                if (parentParentNode == null)
                                {
                                    parentParentNode = new UCSNode()
                                    {
                                        DisplayName = parentDisplayName,
                                        Position = slotIdU,
                                        InstanceId = parentInstanceId,
                                        attributes = new Dictionary<string, string>() {
                                            { "SNMP Category", "MemArray" },
                                        }
                                    };

                                    state.AddDevice(parentNode, parentParentNode);
                                }

                                // identificationLevel is filled by ref but not used here. A module
                                // without a SKU is skipped, though its array node may already have
                                // been added.
                                var identificationLevel = 0;
                                var sku = state.FindSku(partNumber, vendor, pidCol, ref identificationLevel);
                                if (!String.IsNullOrEmpty(sku))
                                {
                                    UCSNode memory = new UCSNode()
                                    {
                                        ModelName = sku,
                                        DisplayName = displayName,
                                        SerialNumber = serialNumber,
                                        Position = positionU,
                                        InstanceId = instanceId,
                                        attributes = new Dictionary<string, string>() {
                                        { "SNMP Category", "Memory" },
                                       { "Capacity", capacityU },
                                       { "Clock", clockU },
                                       { "Location", locationU },
                                        },
                                    };

                                    state.AddDevice(parentParentNode, memory);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as AddMemories, but with two GetParentName steps and no intermediate node:
        /// each CPU with a SKU goes straight under the node found in state.
        /// </summary>
        private static void AddCpus(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            Dictionary<string, string> memoryArrays = new Dictionary<string, string>();
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.41.9.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        var hash = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        string cores = row[i++] as string;
                        string slotIdU = row[i++] as string;
                        string partNumber = row[i++] as string;
                        string vendor = row[i++] as string;
                        string socketDesignationU = row[i++] as string;
                        string pid = row[i++] as string;

                        var parent = UCSIntermidiateState.GetParentName(UCSIntermidiateState.GetParentName(instanceId));
                        if (!String.IsNullOrEmpty(parent))
                        {
                            var parentNode = state.GetNode(parent);
                            if (parentNode != null)
                            {
                                var identificationLevel = 0;
                                var sku = state.FindSku(partNumber, vendor, pid, ref identificationLevel);
                                if (!String.IsNullOrEmpty(sku))
                                {
                                    UCSNode memory = new UCSNode()
                                    {
                                        ModelName = sku,
                                        DisplayName = displayName,
                                        Position = slotIdU,
                                        InstanceId = instanceId,
                                        attributes = new Dictionary<string, string>() {
                                        { "SNMP Category", "CPU" },
                                       { "Cores", cores },
                                       { "Socket Designation", socketDesignationU },
                                        },
                                    };
                                    state.AddDevice(parentNode, memory);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Like AddCpus, but with three GetParentName steps. The serial number column is read only
        /// to keep the column order and is not stored on the node.
        /// </summary>
        private static void AddStorage(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            Dictionary<string, string> memoryArrays = new Dictionary<string, string>();
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.45.4.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        var hash = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        string blockSizeU = row[i++] as string;
                        string slotIdU = row[i++] as string;
                        string partNumber = row[i++] as string;
                        string vendor = row[i++] as string;
                        var serialNumber = row[i++];
                        string size32U = row[i++] as string;
                        string pid = row[i++] as string;

                        var parent = UCSIntermidiateState.GetParentName(UCSIntermidiateState.GetParentName(UCSIntermidiateState.GetParentName(instanceId)));
                        if (!String.IsNullOrEmpty(parent))
                        {
                            var parentNode = state.GetNode(parent);
                            if (parentNode != null)
                            {
                                var identificationLevel = -1;
                                var sku = state.FindSku(partNumber, vendor, pid, ref identificationLevel);
                                if (!String.IsNullOrEmpty(sku))
                                {
                                    UCSNode memory = new UCSNode()
                                    {
                                        ModelName = sku,
                                        DisplayName = displayName,
                                        Position = slotIdU,
                                        InstanceId = instanceId,
                                        attributes = new Dictionary<string, string>() {
                                        { "SNMP Category", "Storage" },
                                        { "Block Sise", blockSizeU },
                                        { "Disk Size", size32U },
                                        },
                                    };
                                    state.AddDevice(parentNode, memory);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared builder for part tables laid out as: unused first column, instance id, display
        /// name, optional mapped column, position, optional type column, model, serial, optional
        /// mapped column, vendor. A non-null testIntTypeMethod both adds the type column and
        /// filters on it. attrToSet maps column indices to attribute names, and testModelName drops
        /// rows with an empty model.
        /// </summary>
        private static void AddPartsGeneric(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state, string oid, Func<string, bool> testIntTypeMethod, Dictionary<int, string> attrToSet, string snmpCategory, bool testModelName)
        {
            string dataAsStr = null;
            // Created once per call, so its entries persist from row to row and are copied onto
            // every node built after they are set.
            Dictionary<string, string> attrValToSet = new Dictionary<string, string>();
            if (ucsInfoMap.TryGetValue(oid, out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        var cimcId = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        ConditinalUpdate(attrToSet, attrValToSet, row, ref i);
                        string position = row[i++] as string;
                        // Without a filter the type column is not read and i does not advance, so
                        // the model name comes one column earlier.
                        string intType = testIntTypeMethod == null ? null : row[i++] as string;
                        string modelName = row[i++] as string;
                        string serialNumber = row[i++] as string;
                        ConditinalUpdate(attrToSet, attrValToSet, row, ref i);
                        string vendorUCSPE = row[i++] as string;
                        // Rows for which the filter returns true are skipped.
                        if (testIntTypeMethod == null || (!testIntTypeMethod(intType)))
                        {
                            if (!testModelName || !string.IsNullOrEmpty(modelName))
                            {
                                var @this = state.GetParent(instanceId);
                                if (@this != null)
                                {
                                    UCSNode curRes = new UCSNode()
                                    {
                                        ModelName = modelName,
                                        SerialNumber = serialNumber,
                                        InstanceId = instanceId,
                                        DisplayName = displayName,
                                        attributes = new Dictionary<string, string>() {
                                            {"SNMP Category", snmpCategory}
                                        },
                                    };

                                    if (position != "0")
                                    {
                                        curRes.Position = position;
                                    }

                                    foreach(var cur in attrValToSet)
                                    {
                                        curRes.attributes.Add(cur.Key, cur.Value);
                                    };

                                    state.AddDevice(@this, curRes);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Consumes column i only when i is a key of attrToSet, storing its value under the mapped
        /// name and advancing i. Otherwise i is unchanged and the column is read as the next fixed
        /// field. E.g. with key 3 at the first call, column 3 becomes "SNMP Description" and
        /// position is then read from column 4.
        /// </summary>
        private static void ConditinalUpdate(Dictionary<int, string> attrToSet, Dictionary<string, string> attrValToSet, DataRow dataRow, ref int i)
        {
            if (attrToSet != null && attrToSet.ContainsKey(i))
            {
                string val = attrToSet[i];
                attrValToSet[val] = dataRow[i++] as string;
            }
        }
        private static void AddChassisIoModules(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            // IO modules are the only caller with testModelName false, so their rows are kept even
            // when the model name is empty.
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.15.30.1", null, null, "IoModule", false);
        }

        private static void AddPSUs(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.15.56.1", null, null, "PSU", true);
        }

        private static void AddFans(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            // The lambda is the type filter, so fan rows read an extra type column and rows of
            // type "3" are dropped.
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.15.12.1", (string cur) => cur == "3", null, "Fan", true);
        }

        private static void AddFanModel(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.15.13.1", null, null, "FanModule", true);
        }

        private static void AddAdaptorUnits(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.3.85.1", null, null, "AdaptorUnit", true);
        }

        private static void AddSwitchCard(Dictionary<string, string> ucsInfoMap, UCSIntermidiateState state)
        {
            // Switch cards are the only caller that passes a column-to-attribute map to
            // ConditinalUpdate.
            AddPartsGeneric(ucsInfoMap, state, "1.3.6.1.4.1.9.9.719.1.15.70.1", null, new Dictionary<int, string>() { { 3, "SNMP Description" }, { 6, "Num of ports" } }, "SwitchCard", true);
        }

        /// <summary>
        /// Adds each chassis row as a top-level node, both to the returned list and to state with a
        /// null parent.
        /// </summary>
        private static void CreateChassis(Dictionary<string, string> ucsInfoMap, List<UCSNode> ret, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.15.7.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        int i = 0;
                        var hash = row[i++];
                        string instanceId = row[i++] as string;
                        string displayName = row[i++] as string;
                        string modelName = row[i++] as string;
                        string revision = row[i++] as string;
                        string serialNumber = row[i++] as string;
                        string vendor = row[i++] as string;
                        // Starts at -1, so a level of 0 or more after FindSku means a
                        // manufacturing description can be looked up for SysDesc.
                        int identificationLevel = -1;
                        var skuName = state.FindSku(modelName, revision, vendor, ref identificationLevel);

                        UCSNode nodeData = new UCSNode()
                        {
                            DisplayName = displayName,
                            InstanceId = instanceId,
                        };

                        ret.Add(nodeData);
                        nodeData.attributes = new Dictionary<string, string>();
                        nodeData.SerialNumber = serialNumber;
                        // Falls back to the raw model column when no SKU is found; "SNMP Model
                        // Name" then mirrors whichever value was chosen.
                        nodeData.ModelName = String.IsNullOrEmpty(skuName) ? modelName : skuName;
                        if (identificationLevel >= 0)
                        {
                            var equipmentManufacturingDescription = state.GetEquipmentManufacturingDescription(identificationLevel);
                            if (!String.IsNullOrEmpty(equipmentManufacturingDescription))
                            {
                                nodeData.attributes["SysDesc"] = equipmentManufacturingDescription;
                            }
                        }

                        nodeData.attributes["SNMP Model Name"] = nodeData.ModelName;
                        nodeData.attributes["SNMP Vendor"] = vendor;
                        state.AddDevice(null, nodeData);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other builders, this one reads columns by name, and the names are the column
        /// numbers as strings.
        /// </summary>
        private static void CreateSwitches(Dictionary<string, string> ucsInfoMap, List<UCSNode> ret, UCSIntermidiateState state)
        {
            string dataAsStr = null;
            if (ucsInfoMap.TryGetValue("1.3.6.1.4.1.9.9.719.1.32.1.1", out dataAsStr))
            {
                DataTable data = JsonConvert.DeserializeObject<DataTable>(dataAsStr);
                if (data?.Rows != null)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        UCSNode res = new UCSNode()
                        {
                            DisplayName = row["3"] as string,
                            InstanceId = row["2"] as string,
                        };

                        ret.Add(res);

                        res.attributes = new Dictionary<string, string>();
                        res.SerialNumber = row["17"] as string;
                        res.ModelName = row["11"] as string;
                        res.attributes["Fabric Interconnect Name"] = row["3"] as string;
                        // A role of "1" maps to Primary; any other value, including a missing one,
                        // maps to Subordinate.
                        res.attributes["Fabric Interconnect Role"] = row["6"] as string == "1" ? "Primary" : "Subordinate";
                        res.attributes["SNMP Model Name"] = row["11"] as string;
                        res.attributes["SNMP Vendor"] = row["19"] as string;

                        string addr = row["13"] as string;
                        string mask = row["14"] as string;
                        // Address and mask arrive as hex and both must be present. IpUtils
                        // converts them and joins them into the single entry GetIPAddresses
                        // returns.
                        if (!String.IsNullOrEmpty(addr) && !String.IsNullOrEmpty(mask))
                        {
                            res.Addresses = new List<string>() { IpUtils.ToAddressWithMaskString(IpUtils.HexIpToIp(addr), IpUtils.HexIpToIp(mask)) };
                        }

                        state.AddDevice(null, res);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively turns this node and its UCSNode descendants into output Child objects.
        /// Children of any other INode type are dropped, and the children array stays unset when
        /// none remain.
        /// </summary>
        public Child CreateChildNode(Dictionary<Child, INode> toSourceMap, Device root)
        {
            Child child = new NDEngine.Output.Child
            {
                serialNumber = SerialNumber,
                productModel = ModelName,
                position = Position,
                name = DisplayName,
            };

            var children = this.Children?.Select(cur => cur as UCSNode)?.Where(cur => cur != null)?.Select(cur => cur.CreateChildNode(toSourceMap, root));
            if (children != null && children.Any())
            {
                child.children = children?.ToArray();
            }

            // Records each produced Child against its source node, so a call on a top-level node
            // fills the map for its whole subtree; a null map is accepted.
            toSourceMap?.Add(child, this);
            return child;
        }

        /// <summary>
        /// Returns the node's own dictionary, the same one GetInternalAttributes returns, so edits
        /// through either are seen by both.
        /// </summary>
        public Dictionary<string, string> GetDisplayAttributes()
        {
            return attributes;
        }
        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            return null;
        }
        public IEnumerable<string> GetIPAddresses()
        {
            return Addresses;
        }
        public string GetSyncKey()
        {
            return InstanceId;
        }
        /// <summary>
        /// Returns the "SNMP Category" attribute, or null when that entry or the dictionary is
        /// missing.
        /// </summary>
        public string GetNodeType()
        {
            string type = null;
            if (this.attributes != null)
            {
                this.attributes.TryGetValue("SNMP Category", out type);
                return type;
            }

            return type;
        }

        public Dictionary<string, string> GetInternalAttributes()
        {
            return attributes;
        }

        public string InstanceName { get { return DisplayName; } }
        public string Description { get { return null; } }
        public int PositionInParent { get { return 0; } }
        public bool IsCompound { get; internal set; }
        public string Position { get; set; }
    }
}
