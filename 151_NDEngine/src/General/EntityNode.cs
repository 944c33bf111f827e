/*
 * Models one physical-entity row as a tree node, builds a forest of these nodes from a table, and
 * turns the tree into exported Child records. BuildEntityTree makes one node per row, keyed by
 * instance id. A second pass links each node to the row named by its parent id, and any node whose
 * parent is not found becomes a root. CreateChildNodeInternal and CollectChildren then walk the
 * tree recursively. They emit a Child for most nodes, but fold ports and containers that have no
 * serial number into their parent's level, and they record each emitted Child against its source
 * node in a map the caller supplies.
 */
using log4net;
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
    public class EntityNode : INode
    {
        /// <summary>
        /// Shared logger; GetDisplayAttributes and BuildEntityTree log caught exceptions here
        /// instead of rethrowing them.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EntityPhysicalClass Type { get; set; }
        

        /// <summary>
        /// Filled from column "0". It is the key BuildEntityTree uses to look up a stacking MAC and
        /// to link children to parents, and it is not serialized.
        /// </summary>
        [JsonIgnore]
        public string InstanceId { get; set; }

        /// <summary>
        /// True exactly when no parent was linked, which includes rows whose parent id did not
        /// match any row in the table.
        /// </summary>
        public bool IsRoot { get { return Parent == null; } }

        /// <summary>
        /// Set only by BuildEntityTree. CreateChildeNodeSingle uses it as the exported name when
        /// the node has no MAC.
        /// </summary>
        public string CompType { get; private set; }

        public string Name { get; set; }

        [System.ComponentModel.DefaultValue("")]
        public string ModelName { get; set; }

        [System.ComponentModel.DefaultValue("")]
        public string SerialNumber { get; set; }

        [System.ComponentModel.DefaultValue("")]
        public string Description { get; set; }

        public string VendorType { get; set; }

        [JsonIgnore]
        public string ParentInstanceId { get; set; }

        public int PositionInParent { get; set; }



        [JsonIgnore]
        public string ForcedDisplayName { get; set; }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(ForcedDisplayName))
                    return ForcedDisplayName;

                if (string.IsNullOrEmpty(Name))
                {
                    if (string.IsNullOrEmpty(Description))
                        return Type.ToString();
                    else
                        return Description;
                }
                else
                    return Name;
            }
        }

        [JsonIgnore]
        public string DisplayNameEx
        {
            get
            {
                if (string.IsNullOrEmpty(Name))
                {
                    if (string.IsNullOrEmpty(Description))
                        return string.Empty;
                    else
                        return Description;
                }
                else
                    return Name;
            }
        }

        /// <summary>
        /// Set only from the stackingMACs lookup. When present it becomes the exported child name
        /// and is the only entry that GetMACAddresses returns.
        /// </summary>
        public string MACAddress { get; private set; }

        [JsonIgnore]
        public INode Parent { get; set; }

        /// <summary>
        /// The constructor sets this to an empty list. RemoveCont and
        /// SortChildrenByPositionInParent cast every entry to EntityNode, while CollectChildren
        /// skips entries that are not EntityNode.
        /// </summary>
        public IList<INode> Children { get; set; }

        /// <summary>
        /// BuildEntityTree fills this with "Card Type" and, when all version columns exist, the
        /// version entries. GetInternalAttributes returns this same instance.
        /// </summary>
        public Dictionary<string, string> PhysicalAttributes { get; set; }

        public string InstanceName { get { return Name; } }

        public string Position { get { return PositionInParent.ToString(); } }

        /// <summary>
        /// True only for a root of type Stack. ExportContext.AddToContext uses it to decide whether
        /// to register the serial numbers of the node's children.
        /// </summary>
        public bool IsCompound { get { return (Type == EntityPhysicalClass.Stack) && IsRoot; } }


        /// <summary>
        /// Builds label/value pairs and skips empty values. Description, Type and Position are
        /// added only when the node has a parent, so a root shows at most name, model and serial.
        /// If an exception occurs it is logged and the pairs gathered so far are returned.
        /// </summary>
        public Dictionary<string, string> GetDisplayAttributes()
        {
            Dictionary<string, string> lst = new Dictionary<string, string>();

            try
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    lst.Add("Name", Name);
                }

                if (!string.IsNullOrEmpty(ModelName))
                {
                    lst.Add("Model Name", ModelName);
                }

                if (!string.IsNullOrEmpty(SerialNumber))
                {
                    lst.Add("Serial Number", SerialNumber);
                }

                if (this.Parent != null)
                {
                    if (!string.IsNullOrEmpty(Description))
                    {
                        lst.Add("Description", Description);
                    }

                    if (!string.IsNullOrEmpty(VendorType))
                    {
                        lst.Add("Type", VendorType);
                    }

                    lst.Add("Position", PositionInParent.ToString());
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }

            return lst;
        }

        public EntityNode()
        {
            this.Children = new List<INode>();
        }

        /// <summary>
        /// Returns null when the table is null or empty, or when any exception occurs; otherwise it
        /// returns the list of roots. Cells are read by the column names "0" to "13". Every row is
        /// mapped before any linking happens.
        /// </summary>
        public static List<EntityNode> BuildEntityTree(DataTable dataTable, string ip, Dictionary<string, string> stackingMACs, bool removeContainers = true)
        {
            if ((null == dataTable) || (dataTable.Rows.Count == 0))
            {
                _log.Warn("DataTable is null or empty.");
                return null;
            }

            List<EntityNode> lst = new List<EntityNode>();

            try
            {
                Dictionary<string, EntityNode> map = new Dictionary<string, EntityNode>();
                int count = 0;

                // Version attributes are read only when all three of the columns "8", "9" and "10"
                // exist. DataTable column names are unique, so count reaches 3 only in that case.
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    if (dataTable.Columns[i].ColumnName == "8")
                    {
                        count++;
                    }
                    else if (dataTable.Columns[i].ColumnName == "9")
                    {
                        count++;
                    }
                    else if (dataTable.Columns[i].ColumnName == "10")
                    {
                        count++;
                    }
                }

                bool includeVersions = (count == 3);

                foreach (DataRow dr in dataTable.Rows)
                {
                    EntityNode lpoNode = new EntityNode();

                    // The "as string" cast gives null for DBNull or non-string cells, so missing
                    // values become null instead of throwing.
                    string strModule = dr["2"] as string;

                    string strSubModule = dr["13"] as string;

                    string strName = dr["7"] as string;

                    lpoNode.InstanceId = dr["0"] as string;
                    string mac = null;
                    // A null stackingMACs dictionary, or an id that is not in it, leaves
                    // MACAddress null.
                    if ((null != stackingMACs) && stackingMACs.TryGetValue(lpoNode.InstanceId, out mac))
                    {
                        lpoNode.MACAddress = mac;
                    }

                    lpoNode.Description = dr["2"] as string;

                    lpoNode.VendorType = dr["3"] as string;

                    lpoNode.PhysicalAttributes = new Dictionary<string, string>();

                    if (!string.IsNullOrEmpty(lpoNode.VendorType))
                    {
                        lpoNode.PhysicalAttributes["Card Type"] = lpoNode.VendorType;
                    }

                    lpoNode.ParentInstanceId = dr["4"] as string;

                    // If column "5" is not a string, Type keeps the enum's default value. If it is
                    // a string that Enum.TryParse rejects, Type becomes Unknown.
                    if (dr["5"] is string)
                    {
                        lpoNode.Type = EntityPhysicalClass.Unknown;

                        EntityPhysicalClass value = EntityPhysicalClass.Unknown;
                        if (Enum.TryParse<EntityPhysicalClass>((string)dr["5"], out value))
                        {
                            lpoNode.Type = value;
                        }
                    }

                    int iPos = 0;
                    // PositionInParent stays 0 when column "6" is missing or is not an integer.
                    if ((dr["6"] is string) && int.TryParse((string)dr["6"], out iPos))
                    {
                        lpoNode.PositionInParent = iPos;
                    }

                    string completeType = null;

                    // Sub-module (column "13") wins unless it is blank or "0"; then module (column
                    // "2"); then name (column "7"). For example, "13" = "0" and "2" = "Line card"
                    // gives CompType "Line card".
                    if (!string.IsNullOrEmpty(strSubModule?.Trim()) && strSubModule != "0")
                    {
                        completeType = strSubModule;
                    }
                    else if (!string.IsNullOrEmpty(strModule))
                    {
                        completeType = strModule;
                    }
                    else
                    {
                        completeType = strName;
                    }

                    lpoNode.CompType = completeType;

                    lpoNode.Name = dr["7"] as string;

                    if (includeVersions)
                    {
                        // DBNull.ToString() returns an empty string, so null cells are skipped by
                        // the empty check below.
                        string ver = dr["8"]?.ToString();

                        if (!string.IsNullOrEmpty(ver))
                        {
                            lpoNode.PhysicalAttributes["H-W version"] = ver;
                        }

                        ver = dr["9"]?.ToString();

                        if (!string.IsNullOrEmpty(ver))
                        {
                            lpoNode.PhysicalAttributes["Firmware Ver"] = ver;
                        }

                        ver = dr["10"]?.ToString();

                        if (!string.IsNullOrEmpty(ver))
                        {
                            lpoNode.PhysicalAttributes["S-W version"] = ver;
                        }
                    }

                    lpoNode.SerialNumber = dr["11"] as string;

                    // Column "13" feeds both ModelName and the sub-module choice for CompType
                    // above.
                    lpoNode.ModelName = dr["13"] as string;

                    // Dictionary.Add throws on a duplicate or null InstanceId. The catch below
                    // then logs the error and the whole build returns null.
                    map.Add(lpoNode.InstanceId, lpoNode);
                }

                // Linking runs only after every row is mapped, so a child row may appear in the
                // table before its parent.
                foreach (EntityNode node in map.Values)
                {
                    string parentId = node.ParentInstanceId;
                    EntityNode parent = null;
                    // TryGetValue throws on a null key, so a null parentId is checked first and
                    // the node becomes a root.
                    if ((null == parentId) || !map.TryGetValue(parentId, out parent))
                    {
                        // Nodes whose parent id is not in the map also become roots, not only
                        // those whose parent id is null.
                        lst.Add(node);
                    }
                    else
                    {
                        parent.Children.Add(node);
                        node.Parent = parent;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);

                return null;
            }

            return lst;
        }

        /// <summary>
        /// Keeps both directions of the link in step: the child is added to Children and its Parent
        /// points back to this node.
        /// </summary>
        private void AddChild(EntityNode c)
        {
            this.Children.Add(c);
            c.Parent = this;
        }

        private void AddChildren(IEnumerable<EntityNode> list)
        {
            foreach (EntityNode node in list)
            {
                AddChild(node);
            }
        }

        /// <summary>
        /// Works bottom-up. Each child is processed first, iterating over a copy because a
        /// container child removes itself from this list. Then a non-root container detaches itself
        /// from its parent and re-parents its children there. A root container stays in place.
        /// </summary>
        private void RemoveCont()
        {
            IEnumerable<EntityNode> childs = Children?.Cast<EntityNode>();

            if (null == childs)
            {
                return;
            }

            List<EntityNode> lstChildren = new List<EntityNode>(childs);

            foreach (EntityNode child in lstChildren)
            {
                child.RemoveCont();
            }

            if ((Type == EntityPhysicalClass.Container) && (Parent != null))
            {
                ((EntityNode) Parent).RemoveChild(this);
                ((EntityNode) Parent).AddChildren(childs);
            }
        }

        private void RemoveChild(EntityNode child)
        {
            this.Children.Remove(child);
        }

        /// <summary>
        /// Replaces Children with a new list ordered by PositionInParent, then recurses into
        /// children that have children of their own. OrderBy is stable, so equal positions keep
        /// their existing order.
        /// </summary>
        private void SortChildrenByPositionInParent()
        {
            if ((null != Children) && Children.Any())
            {
                Children = Children.OrderBy(item => ((EntityNode) item).PositionInParent).ToList();

                foreach (INode node in Children)
                {
                    if ((null != node.Children) && node.Children.Any())
                    {
                        ((EntityNode) node).SortChildrenByPositionInParent();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a single Child that wraps the collected descendants when this node is emitted.
        /// Otherwise it returns the descendants flat, so they attach at the caller's level. A node
        /// is emitted when it has a serial number or is neither a Port nor a Container, and
        /// CreateChildeNodeSingle still decides about sensors.
        /// </summary>
        public IEnumerable<Child> CreateChildNodeInternal(Dictionary<Child, INode> toSourceMap, Device root, int positionParent)
        {
            Child childInfo = null;

            if ( !string.IsNullOrEmpty(SerialNumber) ||
                    ((Type != EntityPhysicalClass.Port) && (Type != EntityPhysicalClass.Container)))
            {
                childInfo = CreateChildeNodeSingle(toSourceMap, positionParent: positionParent);
            }

            // Containers pass their own position down; backplanes and modules pass -1, so their
            // descendants get no position; other types pass on what they received. For example, an
            // unserialized container at position 2 holding a module gives the module position "2",
            // and the module's own children get no position.
            if (Type == EntityPhysicalClass.Container)
            {
                positionParent = PositionInParent;
            }
            else if (( Type == EntityPhysicalClass.Backplane) ||
                        (Type == EntityPhysicalClass.Module))
            {
                positionParent = -1;
            }

            List<Child> lst = new List<Child>();

            CollectChildren(lst, toSourceMap, positionParent:positionParent);

            if (null != childInfo)
            {
                // children is set only when at least one descendant was emitted; otherwise it is
                // left unset.
                if ((null != lst) && lst.Any())
                {
                    childInfo.children = lst.ToArray();
                }
                return new Child[] { childInfo };
            }

            return lst;
        }

        /// <summary>
        /// Appends the Child records for this node's children. Unserialized ports and containers
        /// are not emitted themselves, but their descendants are gathered directly into the list.
        /// </summary>
        private void CollectChildren(List<Child> childresnList, Dictionary<Child, INode> toSourceMap, int positionParent)
        {
            if ((null != Children) && Children.Any())
            {
                var topChildren = Children.Select(cur => cur as EntityNode).Where(cur => cur != null);
                foreach (var child in topChildren)
                {
                    if ((child.Type == EntityPhysicalClass.Port) ||
                        (child.Type == EntityPhysicalClass.Container))
                    {
                        if ( string.IsNullOrEmpty(child.SerialNumber))
                        {
                            List<Child> lst = new List<Child>();
                            // A container hands its descendants its own position; a port passes on
                            // the position it inherited.
                            child.CollectChildren(lst, toSourceMap, positionParent: child.Type == EntityPhysicalClass.Container ? child.PositionInParent : positionParent);
                            childresnList.AddRange(lst);
                            continue;
                        }
                    }

                    var res = child.CreateChildNodeInternal(toSourceMap, null, positionParent);
                    if (null != res)
                    {
                        childresnList.AddRange(res);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null only for a Sensor that has neither a serial number nor children. The name
        /// is the trimmed, lowercased MAC if there is one, else CompType, else Name. A position of
        /// -1 means the position is omitted.
        /// </summary>
        private Child CreateChildeNodeSingle(Dictionary<Child, INode> toSourceMap, int positionParent = 0)
        {
            if (Type == EntityPhysicalClass.Sensor)
            {
                if (string.IsNullOrEmpty(SerialNumber))
                {
                    if ((null == Children) || !Children.Any())
                    {
                        return null;
                    }
                }
            }
            Child childInfo = new Child()
            {
                name = !string.IsNullOrEmpty(MACAddress) ?
                                    NDSerializeHelper.TrimAndMakeLower(MACAddress) :
                                    !string.IsNullOrEmpty(CompType) ? CompType : Name,
                serialNumber = SerialNumber,
                productModel = ModelName,
                type = Type.ToString()
            };

            if (positionParent != -1)
                childInfo.position = positionParent.ToString();

            // Lets callers trace each emitted Child back to its EntityNode; a null map skips this
            // step.
            toSourceMap?.Add(childInfo, this);

            return childInfo;
        }

        /// <summary>
        /// Returns null rather than an empty sequence when there is no MAC. Otherwise it returns
        /// one entry, optionally normalized the same way as the exported name.
        /// </summary>
        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            if (string.IsNullOrEmpty(MACAddress))
            {
                return null;
            }

            return new string[] { bTrimAndMakeLow ?
                                    NDSerializeHelper.TrimAndMakeLower(MACAddress) :
                                    MACAddress };
        }

        /// <summary>
        /// Always returns null for entity nodes.
        /// </summary>
        public IEnumerable<string> GetIPAddresses()
        {
            return null;
        }

        /// <summary>
        /// Always returns null for entity nodes.
        /// </summary>
        public string GetSyncKey()
        {
            return null;
        }

        public string GetNodeType()
        {
            return Type.ToString();
        }

        /// <summary>
        /// Returns the node's own dictionary, so changes a caller makes show up on the node.
        /// </summary>
        public Dictionary<string, string> GetInternalAttributes()
        {
            return PhysicalAttributes;
        }
    }
}
