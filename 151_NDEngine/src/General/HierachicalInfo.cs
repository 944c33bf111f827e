/*
 * Builds a tree of physical hardware components for one device and exposes it through INode. A
 * tree comes from entity MIB XML (Generate), from an entity table in a DataTable
 * (BuildEntityTree), or from CLI inventory records alone (ConvertToTree). In the first two, CLI
 * records parsed by CollectInventoryInfo are matched to entity rows by serial number and attached
 * as InventoryInfoPart. After building, VerifySKUs and the ExtractSKUFromDescription methods fill
 * forcedSKU where neither a PID nor a model name gives one. Readers see the tree through
 * ChildrenToStore, which flattens away nodes without a serial of their own. Name, Description and
 * SerialNumber prefer the entity data, while CalculatedSKU prefers the CLI PID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using log4net;
using NDEngine.CLI;
using NDEngine.Output;
using NDEngine.Utils;

namespace NDEngine.General
{
    /// <summary>
    /// Each node merges up to three sources for one component: an entity row, a CLI inventory
    /// record and a show-version hit, and its properties choose between them field by field.
    /// </summary>
    public class HierachicalInfo : INode
    {
        /// <summary>
        /// Shared class logger; BuildEntityTree writes its warnings and errors here, while Generate
        /// and ConvertToTree report only through the delegate their callers pass.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raw child list, null until the first child is added; ChildrenToStore filters it, while
        /// VerifySKUs and FillIntefaceSearchNodes walk it directly.
        /// </summary>
        private List<HierachicalInfo> children;
        /// <summary>
        /// Records whether any CLI inventory record was parsed; when true, ChildrenToStore keeps a
        /// child with an entity serial only if it also has an inventory SN or a VersionPart.
        /// </summary>
        private bool hasInventoryInRoot;
        /// <summary>
        /// Makes IsStack true and SerialNumber empty, so a stack root does not report one member's
        /// serial as its own; set by ConvertToTree or SetForceIsStack.
        /// </summary>
        private bool forceIsStack;
        /// <summary>
        /// Last-resort SKU, read by CalculatedSKU only when both PID and PhysicalModelName are
        /// empty; filled by VerifySKUs and ExtractSKUFromDescription.
        /// </summary>
        private string forcedSKU;
        /// <summary>
        /// Version and card-type values filled by BuildEntityTree when columns 8, 9 and 10 all
        /// exist; GetInternalAttributes copies them.
        /// </summary>
        public Dictionary<string, string> PhysicalAttributes;
        /// <summary>
        /// Assigned only in AddToChildren; trees from ConvertToTree, SetChildren or the XML
        /// Generate leave it null, so their nodes report IsRoot and Position finds no parent.
        /// </summary>
        private HierachicalInfo parent;
        /// <summary>
        /// Description-derived SKU that GetInternalAttributes shows as SNMP Model Name when no
        /// PhysicalModelName exists; set only by ExtractSKUFromDescriptionEx.
        /// </summary>
        private string forcedSNMPSKU;
        public EntityInfo EntityInfoPart { get; set; }
        public InventoryInfo InventoryInfoPart { get; set; }
        public VesionInfo VersionPart { get; set; }

        /// <summary>
        /// Order is CLI PID, then entity model name, then forcedSKU; the PID or model name is
        /// returned trimmed, and a model name of only spaces counts as empty and falls through to
        /// forcedSKU.
        /// </summary>
        public string CalculatedSKU
        {
            get
            {
                if (string.IsNullOrEmpty(InventoryInfoPart?.PID))
                {
                    if (string.IsNullOrEmpty(EntityInfoPart?.PhysicalModelName?.Trim()))
                    {
                        return forcedSKU;
                    }
                    else
                    {
                        return EntityInfoPart?.PhysicalModelName?.Trim();
                    }
                }
                else
                {
                    return InventoryInfoPart?.PID?.Trim();
                }
            }
        }

        public IEnumerable<HierachicalInfo> ChildrenToStore
        {
            get
            {
                // Starts the filter with this node as the comparison parent at level 1 and its own
                // hasInventoryInRoot as the inventory check.
                return this.GetChildrentoStore(this.hasInventoryInRoot, this, 1);
            }
        }

        /// <summary>
        /// Each child is kept when it passes one of the rules below; otherwise its own children are
        /// searched with the same parent and level + 1, so qualifying grandchildren are lifted to
        /// this level. Example: a root with serial A, a container child without a serial, and under
        /// it a module with serial B and a CLI SN; the container fails every rule at level 1, so
        /// the module is returned at level 2 in its place. Returns null, not an empty list, when
        /// this node has no children.
        /// </summary>
        private IEnumerable<HierachicalInfo> GetChildrentoStore(bool checkInventoryPart, HierachicalInfo parent, int level)
        {
            if(this.children == null)
            {
                return null;
            }
            var ret = new List<HierachicalInfo>();
            foreach (var cur in this.children)
            {
                // While the comparison parent is not a stack, a child carrying the same trimmed
                // serial is never kept; the walk continues into that child's children instead.
                if (parent.IsStack || parent.SerialNumber?.Trim() != cur.SerialNumber?.Trim())
                {
                    if (!string.IsNullOrEmpty(cur.EntityInfoPart?.PhysicalSerialNum?.Trim()))
                    {
                        // With CLI inventory present, an entity serial alone is not enough: the
                        // child also needs a matched inventory SN, or else a VersionPart from
                        // show-version text.
                        if(!checkInventoryPart || !string.IsNullOrEmpty(cur.InventoryInfoPart?.SN))
                        {
                            ret.Add(cur);
                            continue;
                        }
                        else if (cur.VersionPart != null)
                        {
                            ret.Add(cur);
                            continue;
                        }
                    }
                    // Nodes built from CLI records alone have no entity part and are kept when
                    // their inventory SN is non-empty.
                    if (cur.EntityInfoPart == null)
                    {
                        if(!string.IsNullOrEmpty(cur.InventoryInfoPart?.SN))
                        {
                            ret.Add(cur);
                            continue;
                        }
                    }
                    // Direct children of a root whose PhysicalClass is "11" are kept regardless of
                    // serials; level 1 limits this to the first layer, since parent stays the same
                    // root throughout the recursion.
                    if (!string.IsNullOrEmpty(parent.EntityInfoPart?.PhysicalClass))
                    {
                        if(parent.EntityInfoPart?.PhysicalClass == "11" && level == 1)
                        {
                            ret.Add(cur);
                            continue;
                        }
                    }
                }
                // Recurses into cur's children but keeps the original parent and
                // checkInventoryPart unchanged.
                var temp = cur.GetChildrentoStore(checkInventoryPart, parent, level + 1);
                if(temp != null)
                {
                    ret.AddRange(temp);
                }
            }
            return ret;
        }

        /// <summary>
        /// Null, any 11-character string and an all-digit string come back unchanged; otherwise the
        /// first run of three letters, four digits and four letters or digits is returned, or an
        /// empty string when there is none. Example: "x-ABC1234D5E6" has 13 characters and is not
        /// all digits, so it yields "ABC1234D5E6".
        /// </summary>
        public static string FixCiscoSN(string sn)
        {
            if (sn == null)
            {
                return sn;
            }
            if (sn.Length == 11)
            {
                return sn;
            }
            var m0 = Regex.Match(sn, "[0-9]+");
            if (m0.Success)
            {
                // The first digit run equals the whole string only when sn consists solely of
                // digits.
                if (m0.Value == sn)
                {
                    return sn;
                }
            }
            var m = Regex.Match(sn, "[a-zA-Z]{3}[0-9]{4}[A-Za-z0-9]{4}");
            if (m == null || !m.Success)
            {
                return string.Empty;
            }
            return m?.Value;
        }

        /// <summary>
        /// Reads one cell of an entity MIB row: the first cellElm child whose attrName attribute
        /// matches gives its attrVal; null when the row, the cell or the attribute is absent.
        /// </summary>
        private static string GetValue(XElement elem, string attrName)
        {
            if (elem == null)
            {
                return null;
            }
            var cells = elem.Elements("cellElm");
            if (cells == null)
            {
                return null;
            }
            return cells.FirstOrDefault((cur) => cur.Attribute("attrName")?.Value == attrName)?.Attribute("attrVal")?.Value;
        }

        /// <summary>
        /// Entity PhysicalName first, then the CLI record name; null when neither source is
        /// present.
        /// </summary>
        public string Name
        {
            get
            {
                if(string.IsNullOrEmpty(this.EntityInfoPart?.PhysicalName))
                {
                    return InventoryInfoPart?.Name;
                }
                return this.EntityInfoPart?.PhysicalName;
            }
        }

        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(this.EntityInfoPart?.PhysicalDesc))
                {
                    return this.InventoryInfoPart?.Description;
                }
                return this.EntityInfoPart?.PhysicalDesc;
            }
        }

        /// <summary>
        /// Stack roots report no serial. Otherwise the entity serial wins, and the CLI SN is used
        /// only when it is empty, with "N/A" turned into an empty string; with no inventory part
        /// either, the result is null.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (this.forceIsStack)
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(this.EntityInfoPart?.PhysicalSerialNum))
                {
                    return this.InventoryInfoPart?.SN != "N/A" ? this.InventoryInfoPart?.SN : string.Empty;
                }
                return this.EntityInfoPart?.PhysicalSerialNum;
            }
        }

        /// <summary>
        /// PhysicalClass "11" marks a stack; any other or missing class defers to forceIsStack.
        /// </summary>
        public bool IsStack
        {
            get
            {
                if (string.IsNullOrEmpty(this.EntityInfoPart?.PhysicalClass))
                {
                    return this.forceIsStack;
                }
                if(this.EntityInfoPart?.PhysicalClass == "11")
                {
                    return true;
                }
                return this.forceIsStack;
            }
        }



        /// <summary>
        /// Entity row values kept as raw strings; of these, only the serial is trimmed by the
        /// parsers.
        /// </summary>
        public class EntityInfo
        {
            public string PhysicalDesc    {get;set;}
            public string PhysicalName { get;   set; }
            public string PhysicalParentRelPos { get;  set; }
            public string PhysicalSerialNum { get;  set; }
            public string PhysicalClass { get;  set; }
            public string PhysicalMfgName { get;  set; }
            public string PhysicalVendorType { get;  set; }
            public string PhysicalModelName { get;  set; }
            public string InstanceID { get;  set; }
            public string ParentInstanceId { get;  set; }

        }
        /// <summary>
        /// One parsed NAME/PID record from the CLI inventory listing.
        /// </summary>
        public class InventoryInfo
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public string PID { get; set; }
            public string SN   { get; set; }
            public string VID { get; set; }
            public string MACAddress { get; set; }
        }

        /// <summary>
        /// Set on a node only when its entity serial appears in the show-version text;
        /// ChildrenToStore accepts it in place of an inventory SN.
        /// </summary>
        public class VesionInfo
        {
            public string SN { get; set; }
        }

        /// <summary>
        /// IsSet turns true on the first entity row with the same serial, so later rows with that
        /// serial are logged as duplicates and Generate can log records no row claimed.
        /// </summary>
        public class InfoNode
        {
            public InventoryInfo inventoryInfo;
            public bool IsSet;
        }

        /// <summary>
        /// State shared by every recursive Generate call for one XML document; its
        /// serialToInventory entries change through their IsSet flags.
        /// </summary>
        internal class HierachicalInfoCreateContext
        {
            public Dictionary<string, InfoNode> serialToInventory;
            public string showVersion;
            public bool hasInventoryInRoot;
        }

        /// <summary>
        /// CLI inventory record with extra device-level fields; SWVersion can be set only inside
        /// this assembly.
        /// </summary>
        public class InventoryInfoEx: InventoryInfo
        {
            public string Vendor { get; set; }
            public string Tag { get; set; }
            public string IOSVersion { get; set; }
            public string IPAddress { get; set; }
            public string IPMask { get; set; }
            public string SWVersion { get; internal set; }
        }

        /// <summary>
        /// Builds a tree from CLI records alone, with the first record as the root's inventory
        /// part, and returns null for an empty sequence. There are three layouts: flat, where every
        /// later record is a direct child; a switch stack, detected when the first two records
        /// share an SN; and chassis, when every name starts with "Chassis" and a number from 1
        /// upward.
        /// </summary>
        public static HierachicalInfo ConvertToTree(IEnumerable<InventoryInfo> items, Action<string> logger)
        {
            if(!items.Any())
            {
                return null;
            }
            var itemsArr = items.ToArray();
            //Special case
            bool forceIsStack = itemsArr.Length > 1 && itemsArr[0].SN == itemsArr[1].SN;
            int recordOffset = 1;
            Dictionary<string, HierachicalInfo> chassisNodesMap = null;
            if(!forceIsStack)
            {
                // In chassis mode recordOffset is 0, so the root's own record is also processed as
                // a child and opens the first chassis group.
                if (itemsArr.All((cur)=>Regex.Match(cur.Name, "^Chassis [1-9]\\d*", RegexOptions.IgnoreCase).Success)) 
                {
                    forceIsStack = true;
                    recordOffset = 0;
                    chassisNodesMap = new Dictionary<string, HierachicalInfo>();
                }
            }
            // The root always takes the first record's data; with forceIsStack its SerialNumber
            // reads empty.
            HierachicalInfo hierachicalInfo = new HierachicalInfo() { InventoryInfoPart = itemsArr[0], forceIsStack = forceIsStack};
            HierachicalInfo lastChild = null;
            for(int i = recordOffset; i < itemsArr.Length; i ++)
            {
                if(hierachicalInfo.children == null)
                {
                    hierachicalInfo.children = new List<HierachicalInfo>();
                }
                if(!forceIsStack)
                {
                    hierachicalInfo.children.Add(new HierachicalInfo()
                    {
                        InventoryInfoPart = itemsArr[i]
                    });
                }
                else
                {
                    if(chassisNodesMap != null)
                    {
                        // The matched prefix is the group key, e.g. "Chassis 2" from "Chassis 2
                        // Fan 1"; the first record with a key becomes a root child and later ones
                        // with that key nest under it.
                        if (Regex.Match(itemsArr[i].Name, "^Chassis [1-9]\\d*", RegexOptions.IgnoreCase).Success)
                        {
                            lastChild = null;
                            var match = Regex.Match(itemsArr[i].Name, "^Chassis [1-9]\\d*", RegexOptions.IgnoreCase);
                            // On a hit, TryGetValue sets lastChild to the stored group node, which
                            // the else branch appends to.
                            if(            !chassisNodesMap.TryGetValue(match.Value, out lastChild))
                            {
                                lastChild = new HierachicalInfo()
                                {
                                    InventoryInfoPart = itemsArr[i]
                                };
                                hierachicalInfo.children.Add(lastChild);
                                chassisNodesMap[match.Value] = lastChild;
                            }
                            else
                            {
                                if (lastChild.children == null)
                                {
                                    lastChild.children = new List<HierachicalInfo>();
                                }
                                lastChild.children.Add(new HierachicalInfo()
                                {
                                    InventoryInfoPart = itemsArr[i]
                                });

                            }
                        }
                    }
                    else
                    {
                        // The first record after the root always opens a group; later ones do so
                        // only when the whole name is "Switch" and a number, so "Switch 1 - Fan"
                        // nests under the current group.
                        bool isFirstOrNull = i == recordOffset;
                        if (!isFirstOrNull)
                        {
                            var match = Regex.Match(itemsArr[i].Name, "^Switch [1-9]\\d*", RegexOptions.IgnoreCase);
                            isFirstOrNull = match.Success && match.Value == itemsArr[i].Name;
                        }
                        if (isFirstOrNull)
                        {
                            lastChild = new HierachicalInfo()
                            {
                                InventoryInfoPart = itemsArr[i]
                            };
                            hierachicalInfo.children.Add(lastChild);
                        }
                        else
                        {
                            // Without an open group, the record is logged and attached directly to
                            // the root.
                            if (lastChild == null)
                            {
                                //should not happen
                                if (logger != null)
                                {
                                    logger("Missing parent for" + itemsArr[i].Name + " " + itemsArr[i].SN + " inside " + itemsArr[0].SN + ". Attach direct to root");
                                }
                                hierachicalInfo.children.Add(new HierachicalInfo()
                                {
                                    InventoryInfoPart = itemsArr[i]
                                });
                            }
                            else
                            {
                                if (lastChild.children == null)
                                {
                                    lastChild.children = new List<HierachicalInfo>();
                                }
                                lastChild.children.Add(new HierachicalInfo()
                                {
                                    InventoryInfoPart = itemsArr[i]
                                });
                            }
                        }
                    }
                }
            }
            return hierachicalInfo;
        }

        /// <summary>
        /// States of the CollectInventoryInfo scanner: inside a NAME entry, inside a PID entry, or
        /// after a blank line closed the PID entry, when non-keyword lines are ignored.
        /// </summary>
        private enum Status
        {
            FirstWordStarted = 0,
            SecondWordStarted = 1,
            SecondWordEnded = 2,
        }


        /// <summary>
        /// Builds the tree from entity MIB XML when given, matching CLI inventory records by
        /// serial, or from the CLI inventory alone when the XML is null or empty. It then fills
        /// missing SKUs for stack members and for the root. The result can be null when neither
        /// source yields a node and sysDescr gives no SKU.
        /// </summary>
        public static HierachicalInfo Generate(string entityMIBXML, string inventoryResult, string showVersion, string sysObjID, string sysDescr, Action<string> logInfo)
        {
            showVersion = null;
            Dictionary<string, InfoNode> serialToInventory = new Dictionary<string, InfoNode>();
            var list = new List<InventoryInfo>();
            CollectInventoryInfo(inventoryResult, serialToInventory, list);
            XDocument doc = string.IsNullOrEmpty(entityMIBXML) ? null : XDocument.Parse(entityMIBXML);
            HierachicalInfo ret = null;
            if (doc != null)
            {
                // Groups rows by their PhysicalContainedIn value, skipping rows without one; the
                // inner Generate looks up each node's InstanceID here to find its children.
                Dictionary<string, IEnumerable<XElement>> dic = doc.Descendants("rowElem").Where((cur)=>!string.IsNullOrEmpty(GetValue(cur, "PhysicalContainedIn"))).GroupBy((cur)=>GetValue(cur, "PhysicalContainedIn")).ToDictionary((cur)=>cur.Key, (cur)=>cur.AsEnumerable());
                IEnumerable<XElement> values = null;
                // The root is the first row contained in "0", failing that the first row with no
                // PhysicalContainedIn; any other top-level rows stay out of the tree.
                XElement root = dic.TryGetValue("0", out values) ? values.FirstOrDefault() : doc.Descendants("rowElem").FirstOrDefault((cur) => string.IsNullOrEmpty(GetValue(cur, "PhysicalContainedIn")));
                if (root != null)
                {
                    ret = Generate(root, dic, new HierachicalInfoCreateContext()
                    {
                        serialToInventory = serialToInventory,
                        showVersion = showVersion,
                        hasInventoryInRoot = serialToInventory.Any(),
                    }
                    , logInfo);
                }
                // Each CLI record whose serial matched no entity row is logged.
                if (logInfo != null && doc != null)
                {
                    foreach (var cur in serialToInventory.Values.Where((cur) => !cur.IsSet))
                    {
                        logInfo("SN: " + cur.inventoryInfo?.SN + " doesn't appear in the entity MIB");
                    }
                }
            }
            else
            {
                // The CLI-only tree is built only when at least one record parsed.
                if (list.Any())
                {
                    if(logInfo != null)
                    {
                        logInfo("Generate tree from CLI");
                    }
                    ret = ConvertToTree(list, logInfo);
                }
            }
            // VerifySKUs works on the tree as built; ExtractSKUFromDescription runs last because
            // it may replace a null ret with a new node holding only forcedSKU.
            VerifySKUs(ret, logInfo);
            ExtractSKUFromDescription(ref ret, sysObjID, sysDescr);
            return ret;
        }

        /// <summary>
        /// Acts only when the root is missing or has no CalculatedSKU, sysObjID starts with the
        /// given prefix and sysDescr matches the pattern. The captured token, which ends at a
        /// space, tab or '^', gets "-HW" appended and becomes forcedSKU. When ret is null, a new
        /// empty node is created to hold it. Example: a token "AB12" yields forcedSKU "AB12-HW".
        /// </summary>
        public static void ExtractSKUFromDescription(ref HierachicalInfo ret, string sysObjID, string sysDescr)
        {
            if (ret == null || string.IsNullOrEmpty(ret.CalculatedSKU))
            {
                if(!string.IsNullOrEmpty(sysObjID) && sysObjID.StartsWith("1.3.6.1.4.1.29671."))
                {
                    if (!string.IsNullOrEmpty(sysDescr))
                    {
                        var matchMeraki = Regex.Match(sysDescr, "(Meraki )(?<sku>[^ ^\t]+)");
                        if(matchMeraki != null)
                        {
                            if (matchMeraki.Success)
                            {
                                var sw = matchMeraki.Groups["sku"].Value;
                                if (!string.IsNullOrEmpty(sw))
                                {
                                    sw = sw + "-HW";
                                    if(ret == null)
                                    {
                                        ret = new HierachicalInfo();
                                    }
                                    ret.forcedSKU = sw;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a stack root (PhysicalClass "11"), gives each direct child without a SKU one taken
        /// from a description ending in "Provisioned"; other roots and deeper nodes are not
        /// touched. Example: "AB-12 - Provisioned" loses the word and the trailing dash, giving
        /// forcedSKU "AB-12".
        /// </summary>
        private static void VerifySKUs(HierachicalInfo hierachicalInfo, Action<string> logInfo)
        {
            if(hierachicalInfo?.EntityInfoPart?.PhysicalClass == "11" && hierachicalInfo.children != null)
            {
                foreach(var curChild in hierachicalInfo.children.Where((cur)=>string.IsNullOrEmpty(cur.CalculatedSKU)))
                {
                    string descr = curChild.Description?.Trim();
                    if(!string.IsNullOrEmpty(descr))
                    {
                        if(descr.EndsWith("Provisioned", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // index > 0 rejects a description that is only the word, since nothing
                            // would remain.
                            int index = descr.LastIndexOf("Provisioned");
                            if(index > 0)
                            {
                                descr = descr.Substring(0, index).Trim();
                                // Drops one dash left between the model and the word.
                                if(descr.EndsWith("-")&&descr.Length > 1)
                                {
                                    descr = descr.Substring(0, descr.Length - 1).Trim();
                                }
                                if(!string.IsNullOrEmpty(descr))
                                {
                                    if(logInfo != null)
                                    {
                                        logInfo("Extracting SKU " + descr + " from description '" + curChild.Description + "'");
                                    }
                                    curChild.forcedSKU = descr;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Trims the value and, when it begins with a double quote, returns the text up to the next
        /// quote: "\"Fan 1\" x" gives Fan 1 and "\"\"" gives an empty string. An unquoted value, or
        /// one with no closing quote, comes back whole after trimming; null gives an empty string.
        /// </summary>
        private static string ExtractFirstWord(string str)
        {
            if (str == null)
            {
                return string.Empty;
            }
            str = str.Trim();
            if (str.Length > 1 && str[0] == '"')
            {
                int index = str.IndexOf('"', 1);
                if (index > 0)
                {
                    if (index == 1)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return str.Substring(1, index - 1);
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Parses CLI inventory text of NAME/DESCR and PID/VID/SN entries into InventoryInfo
        /// objects. Every record with a non-empty PID and SN goes into list, while
        /// serialToInventory keeps only the first record for each SN. Null or empty text adds
        /// nothing.
        /// </summary>
        public static void CollectInventoryInfo(string inventoryResult, Dictionary<string, InfoNode> serialToInventory, List<InventoryInfo> list)
        {
            if (!string.IsNullOrEmpty(inventoryResult))
            {
                // Splitting on '\r' and '\n' separately turns each CRLF into an empty entry, which
                // closes an open PID entry just like a real blank line.
                var lines = inventoryResult.Split(new char[] { '\r', '\n' }).Select((cur) => cur.Trim()). ToArray();
                var valLines = new LinkedList<string>();
                var status = Status.SecondWordEnded;
                // Lines starting with NAME: or PID: in any case open a new entry; other lines are
                // appended, with no separator, to the last entry while it is open. A blank line
                // after a PID entry closes it, and the initial SecondWordEnded state ignores text
                // before the first keyword line.
                foreach (var cur in lines)
                {
                    if (cur.Trim().ToUpper().StartsWith("NAME:"))
                    {
                        status = Status.FirstWordStarted;
                        valLines.AddLast(cur.Trim());
                    }
                    else if (cur.Trim().ToUpper().StartsWith("PID:"))
                    {
                        status = Status.SecondWordStarted;
                        valLines.AddLast(cur.Trim());
                    }
                    else
                    {
                        if (status == Status.SecondWordStarted && string.IsNullOrEmpty(cur.Trim()))
                        {
                            status = Status.SecondWordEnded;
                        }
                        if (status != Status.SecondWordEnded && valLines.Count > 0)
                        {
                            valLines.Last.Value = valLines.Last.Value + cur.Trim();
                        }
                    }
                }
                // Entries are paired in order as NAME then PID; an odd last entry is dropped, and
                // a NAME without its PID shifts every later pair.
                var arr = valLines.ToArray();
                for (int i = 0; i < arr.Length / 2; ++i)
                {
                    // A pair that throws is skipped, and parsing goes on with the next one.
                    try
                    {
                        var line0 = arr[2 * i];
                        var line1 = arr[2 * i + 1];
                        // Keys match case-sensitively with optional colons; the name stops at the
                        // first comma and DESCR takes the rest. Example: NAME: "Slot 1", DESCR:
                        // "Line card" gives name Slot 1 and description Line card after
                        // ExtractFirstWord.
                        var match0 = Regex.Match(line0, @"NAME([:]{0,1})(?<name>[^,]+)[,]{0,1}[ \t]*DESCR([:]{0,1})(?<desc>.*)");
                        var match1 = Regex.Match(line1, @"PID([:]{0,1})(?<pid>[^,]+)[,]{0,1}[ \t]*VID([:]{0,1})(?<vid>[^,]+)[,]{0,1}[ \t]*SN([:]{0,1})(?<sn>.*)");
                        if (match1.Success && match0.Success)
                        {
                            var pid = ExtractFirstWord(match1.Groups["pid"]?.Value);
                            var vid = ExtractFirstWord(match1.Groups["vid"]?.Value);
                            var sn = ExtractFirstWord(match1.Groups["sn"]?.Value);
                            var name = ExtractFirstWord(match0.Groups["name"]?.Value);
                            var desc = ExtractFirstWord(match0.Groups["desc"]?.Value);
                            // Records without a PID or SN are skipped entirely.
                            if (!string.IsNullOrEmpty(pid) && !string.IsNullOrEmpty(sn))
                            {
                                var info = new InventoryInfo()
                                {
                                    PID = pid,
                                    SN = sn,
                                    Description = desc,
                                    Name = name,
                                    VID = vid,
                                };
                                if (!serialToInventory.ContainsKey(sn))
                                {
                                    serialToInventory[sn] = new InfoNode()
                                    {
                                        inventoryInfo = info,
                                        IsSet = false,
                                    };
                                }
                                list.Add(info);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Finds key case-insensitively and returns the text after it up to the next comma or the
        /// line end, trimmed of spaces and double quotes; null when the key is absent or nothing
        /// follows it. Example: key "VID:" in "PID: X1 , VID: V02 , SN: Q" gives V02.
        /// </summary>
        private static string GetCLIVal(string line, string key)
        {
            int startIndex  = line.ToUpper().IndexOf(key?.ToUpper());
            if (startIndex < 0)
            {
                return null;
            }
            int endIndex = startIndex;
            var startVal = false;
            int afterKeyIndex = startIndex + key.Length;
            endIndex = afterKeyIndex;
            for (; endIndex < line.Length;endIndex ++)
            {
                if (line[endIndex] == '\"')
                {
                    startVal = !startVal;
                }
                else if(line[endIndex] == ',')
                {
                    break;
                }
            }
            if(endIndex - afterKeyIndex <= 0)
            {
                return null;
            }
            return line.Substring(afterKeyIndex, endIndex - afterKeyIndex).Trim().Trim(new char[] { '\"' });
        }




        #region EntityMIBParsing

        /// <summary>
        /// Turns one entity row and the rows contained in it into a subtree, depth first. Each node
        /// gets the CLI record with the same serial and, when the show-version text contains its
        /// serial, a VersionPart; its children are the rows grouped in dic under its InstanceID.
        /// </summary>
        private static HierachicalInfo Generate(XElement root, Dictionary<string, IEnumerable<XElement>> dic, HierachicalInfoCreateContext context, Action<string> logInfo)
        {
            var ret = new HierachicalInfo()
            {
                EntityInfoPart = new EntityInfo()
                {
                    PhysicalDesc = GetValue(root, "PhysicalDesc"),
                    PhysicalClass = GetValue(root, "PhysicalClass"),
                    PhysicalMfgName = GetValue(root, "PhysicalMfgName"),
                    PhysicalModelName = GetValue(root, "PhysicalModelName"),
                    PhysicalName = GetValue(root, "PhysicalName"),
                    PhysicalParentRelPos = GetValue(root, "EMPhysicalParentRelPos"),
                    PhysicalSerialNum = GetValue(root, "PhysicalSerialNum")?.Trim(),
                    PhysicalVendorType = GetValue(root, "PhysicalVendorType"),
                    InstanceID = GetValue(root, "InstanceID"),
                    ParentInstanceId = GetValue(root, "PhysicalContainedIn")
                },
                hasInventoryInRoot = context.hasInventoryInRoot,
            };
            InfoNode cliInfo = null;
            // A row with no PhysicalSerialNum cell is not looked up. An empty serial is only a
            // normal lookup miss.
            if(ret.EntityInfoPart.PhysicalSerialNum != null && context.serialToInventory.TryGetValue(ret.EntityInfoPart.PhysicalSerialNum, out cliInfo))
            {
                // The first row to claim a serial marks the record as taken; later rows with the
                // same serial get the same InventoryInfo reference, and each of them is logged.
                if(!cliInfo.IsSet)
                {
                    ret.InventoryInfoPart = cliInfo.inventoryInfo;
                    cliInfo.IsSet = true;
                }
                else
                {
                    ret.InventoryInfoPart = cliInfo.inventoryInfo;
                    logInfo?.Invoke("SN " + ret.EntityInfoPart.PhysicalSerialNum + " appears several times in entity info.");
                }
            }
            else if(!string.IsNullOrEmpty(ret.EntityInfoPart.PhysicalSerialNum) && context.serialToInventory.Any())
            {
                logInfo?.Invoke("SN " + ret.EntityInfoPart.PhysicalSerialNum + " is not covered in show inventory");
            }
            if(!string.IsNullOrEmpty(context.showVersion))
            {
                if(!string.IsNullOrEmpty(ret.EntityInfoPart.PhysicalSerialNum?.Trim()))
                {
                    // A substring test, so the serial may appear anywhere in the show-version
                    // text.
                    if(context.showVersion.Contains(ret.EntityInfoPart.PhysicalSerialNum?.Trim()))
                    {
                        ret.VersionPart = new VesionInfo()
                        {
                            SN = ret.EntityInfoPart.PhysicalSerialNum
                        };
                    }
                }
            }
            IEnumerable<XElement> children = null;
            // Rows with nothing contained in them are absent from dic, so leaves keep a null child
            // list.
            if(dic.TryGetValue(GetValue(root, "InstanceID"), out children))
            {
                ret.children = children?.Select((cur)=>Generate(cur, dic, context, logInfo)).ToList();
            }
            return ret;
        }

        /// <summary>
        /// Own serial first, else the first non-empty serial among ChildrenToStore, so a stack
        /// root, whose own serial is empty, reports a member's serial; null when none is found.
        /// </summary>
        public string GetRootSN()
        {
            var sn = SerialNumber;
            if(!string.IsNullOrEmpty(sn))
            {
                return sn;
            }
            return this.ChildrenToStore?.Select((cur)=>cur.SerialNumber).Where((cur)=>!string.IsNullOrEmpty(cur)).FirstOrDefault();
        }
        /// <summary>
        /// Same fallback as GetRootSN, applied to CalculatedSKU.
        /// </summary>
        public string GetRootSKU()
        {
            var sn = CalculatedSKU;
            if (!string.IsNullOrEmpty(sn))
            {
                return sn;
            }
            return this.ChildrenToStore?.Select((cur) => cur.CalculatedSKU).Where((cur) => !string.IsNullOrEmpty(cur)).FirstOrDefault();
        }


        public string InstanceName
        {
            get
            {
                return this.Name;
            }
        }

        public string InstanceId
        {
            get
            {
                return this.EntityInfoPart?.InstanceID;
            }
        }

        public bool IsRoot
        {
            get
            {
                return this.parent == null;
            }
        }

        /// <summary>
        /// Exposes the filtered ChildrenToStore view, not the raw children; null when the node has
        /// no children at all.
        /// </summary>
        public IList<INode> Children
        {
            get
            {
                return this.ChildrenToStore?.Select((cur)=>(INode)cur).ToList();
            }
        }

        public string DisplayNameEx
        {
            get
            {
                return this.Name;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.Name;
            }
        }

        public string ModelName
        {
            get
            {
                return this.CalculatedSKU;
            }
        }

        /// <summary>
        /// Enum.TryParse accepts a member name or a number, so "11" parses as the member with that
        /// value; an empty class gives Unknown, and a failed parse leaves the enum's default value.
        /// </summary>
        private static EntityPhysicalClass GetEntityPhisicalClassVal(EntityInfo entityInfo)
        {
            var ret = EntityPhysicalClass.Unknown;
            if (!string.IsNullOrEmpty(entityInfo?.PhysicalClass))
            {
                Enum.TryParse<EntityPhysicalClass>(entityInfo.PhysicalClass, out ret);
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Own relative position unless it is missing, "0" or "-1"; otherwise, for a node directly
        /// inside a Port or Container, the parent's position under the same rule; else empty. It
        /// needs the parent link, so only trees linked by AddToChildren get the fallback.
        /// </summary>
        public string Position
        {
            get
            {
                if(!string.IsNullOrEmpty(this.EntityInfoPart?.PhysicalParentRelPos) && 
                    this.EntityInfoPart.PhysicalParentRelPos != "0" && 
                    this.EntityInfoPart.PhysicalParentRelPos != "-1")
                {
                    return this.EntityInfoPart.PhysicalParentRelPos;
                }
                if (this.parent?.EntityInfoPart != null)
                {
                    var parentClass = GetEntityPhisicalClassVal(this.parent.EntityInfoPart);
                    if (parentClass == EntityPhysicalClass.Port || parentClass == EntityPhysicalClass.Container)
                    {
                        if (!string.IsNullOrEmpty(this.parent.EntityInfoPart.PhysicalParentRelPos) &&
                            this.parent.EntityInfoPart.PhysicalParentRelPos != "0" &&
                            this.parent.EntityInfoPart.PhysicalParentRelPos != "-1")
                        {
                            return this.parent.EntityInfoPart.PhysicalParentRelPos;
                        }
                    }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Set by BuildEntityTree from stackingMACs, keyed by InstanceId.
        /// </summary>
        public string MACAddress { get; private set; }

        public string ForcedDisplayName { get; internal set; }

        /// <summary>
        /// True only for a root whose class is "11" or that was forced to be a stack.
        /// </summary>
        public bool IsCompound
        {
            get
            {
                return this.IsRoot && this.IsStack;
            }
        }
        #endregion

        /// <summary>
        /// Builds trees from an entity table whose columns are named by index: "0" id, "4" parent
        /// id, "11" serial and so on. A row whose parent id is not in the table becomes a root.
        /// Returns null if anything throws, including a duplicate InstanceID; a null parent id makes a root.
        /// </summary>
        public static List<HierachicalInfo> BuildEntityTree(
            DataTable dataTable, 
            string inventoryResult, 
            string sysObjID, 
            string sysDescr, 
            Dictionary<string, string> stackingMACs,
            Dictionary<string, string> entityIdToIntfMap,
            List<InterfaceSearchNode> seachNodes,
            Dictionary<string, string> cliRes)
        {
            Dictionary<string, InfoNode> serialToInventory = new Dictionary<string, InfoNode>();
            var list = new List<InventoryInfo>();
            var ret = new List<HierachicalInfo>();
            // With no rows, even the CLI text is left unparsed, and only the description and
            // cliRes fallbacks further down can produce a node.
            if (dataTable != null && dataTable.Rows.Count != 0)
            {
                CollectInventoryInfo(inventoryResult, serialToInventory, list);
                try
                {
                    Dictionary<string, HierachicalInfo> allHierachicalInfos = new Dictionary<string, HierachicalInfo>();
                    // Columns 8, 9 and 10 must all exist for version attributes to be read; a
                    // table with only some of them gets none.
                    int cols = 0;
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        if (dataTable.Columns[i].ColumnName == "8")
                        {
                            cols++;
                        }
                        else if (dataTable.Columns[i].ColumnName == "9")
                        {
                            cols++;
                        }
                        else if (dataTable.Columns[i].ColumnName == "10")
                        {
                            cols++;
                        }
                    }
                    bool containsVersionInformation = cols == 3;
                    foreach (DataRow row in dataTable.Rows)
                    {
                        HierachicalInfo  hierachicalInfo = new HierachicalInfo()
                        {
                            EntityInfoPart = new EntityInfo()
                            {
                                PhysicalDesc = row["2"] as string,
                                PhysicalClass = row["5"] as string,
                                PhysicalName = row["7"] as string,
                                PhysicalMfgName = row["12"] as string,
                                PhysicalModelName = row["13"] as string,
                                PhysicalParentRelPos = row["6"] as string,
                                PhysicalSerialNum = (row["11"] as string)?.Trim(),
                                PhysicalVendorType = row["3"] as string,
                                InstanceID = row["0"] as string,
                                ParentInstanceId = row["4"] as string
                            },
                            hasInventoryInRoot = serialToInventory.Any(),
                        };
                        InfoNode cliInfo = null;
                        // A null serial is not looked up. Matching otherwise follows the XML path.
                        if (hierachicalInfo.EntityInfoPart.PhysicalSerialNum != null &&
                            serialToInventory.TryGetValue(hierachicalInfo.EntityInfoPart.PhysicalSerialNum, out cliInfo))
                        {
                            if (!cliInfo.IsSet)
                            {
                                hierachicalInfo.InventoryInfoPart = cliInfo.inventoryInfo;
                                cliInfo.IsSet = true;
                            }
                            else
                            {
                                hierachicalInfo.InventoryInfoPart = cliInfo.inventoryInfo;
                                _log.Warn("SN " + hierachicalInfo.EntityInfoPart.PhysicalSerialNum + " appears several times in entity info.");
                            }
                        }
                        else if (!string.IsNullOrEmpty(hierachicalInfo.EntityInfoPart.PhysicalSerialNum) && 
                            serialToInventory.Any())
                        {
                            _log.Warn("SN " + hierachicalInfo.EntityInfoPart.PhysicalSerialNum + " is not covered in show inventory");
                        }
                        string mac = null;
                        if (stackingMACs != null && stackingMACs.TryGetValue(hierachicalInfo.InstanceId, out mac))
                        {
                            hierachicalInfo.MACAddress = mac;
                        }
                        // The dictionary is created even when every value is empty; each attribute
                        // is added only when it has a value, and Card Type comes from the vendor
                        // type in column 3.
                        if (containsVersionInformation)
                        {
                            hierachicalInfo.PhysicalAttributes = new Dictionary<string, string>();
                            var val = row["8"]?.ToString();
                            if (!string.IsNullOrEmpty(val))
                            {
                                hierachicalInfo.PhysicalAttributes["H-W version"] = val;
                            }
                            val = row["9"]?.ToString();
                            if (!string.IsNullOrEmpty(val))
                            {
                                hierachicalInfo.PhysicalAttributes["Firmware Ver"] = val;
                            }
                            val = row["10"]?.ToString();
                            if (!string.IsNullOrEmpty(val))
                            {
                                hierachicalInfo.PhysicalAttributes["S-W version"] = val;
                            }
                            if(!string.IsNullOrEmpty(hierachicalInfo.EntityInfoPart.PhysicalVendorType))
                            {
                                hierachicalInfo.PhysicalAttributes["Card Type"] = hierachicalInfo.EntityInfoPart.PhysicalVendorType;
                            }
                        }
                        allHierachicalInfos.Add(
                            hierachicalInfo.InstanceId, 
                            hierachicalInfo
                            );
                    }
                    // Linking waits until every row is in the dictionary, so a child row may come
                    // before its parent. Example: rows 1 (parent 0), 2 (parent 1) and 3 (parent 1)
                    // give one root, row 1, with children 2 and 3, because no row has id 0.
                    foreach(var cur in allHierachicalInfos.Values)
                    {
                        var parentId = cur.EntityInfoPart.ParentInstanceId;
                        HierachicalInfo parent = null;
                        if((null == parentId) || !allHierachicalInfos.TryGetValue(parentId, out parent))
                        {
                            ret.Add(cur);
                        }
                        else
                        {
                            parent.AddToChildren(cur);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("<Exception = {0}>", ex);
                    return null;
                }
            }
            // Stack-member SKUs are fixed for every root, but the description SKU and the
            // interface search use only the first root.
            foreach (var cur in ret)
            {
                VerifySKUs(cur, (info) =>
                {
                    _log?.Info(info);
                });
            }
            var retFirst = ret.FirstOrDefault();
            // With no roots, retFirst can come back as a new node holding only the description
            // SKU, which then becomes the single result.
            ExtractSKUFromDescriptionEx(ref retFirst, sysObjID, sysDescr);
            if (retFirst != null && !ret.Any())
            {
                ret.Add(retFirst);
            }
            // allphysicals is the first root's filtered descendant set, which decides the stored
            // ancestor each search entry points to.
            if(retFirst != null && seachNodes != null && entityIdToIntfMap != null && entityIdToIntfMap.Any())
            {
                FillIntefaceSearchNodes(entityIdToIntfMap, new HashSet<HierachicalInfo>(retFirst.GetDescendants()), retFirst, retFirst, retFirst, seachNodes);
            }
            if(!ret.Any())
            {
                // Last fallback when neither entity rows nor the description gave a node; a parse
                // result of another type is ignored.
                var temp = cliRes != null ? ParsingCompound.Inst?.ParseInventory(cliRes) as HierachicalInfo : null;
                if(temp != null)
                {
                    ret.Add(temp);
                }
            }
            return ret;
        }



        /// <summary>
        /// Creates the list on first use and sets the back-link that IsRoot and Position read.
        /// </summary>
        internal void AddToChildren(HierachicalInfo component)
        {
            if(this.children == null)
            {
                this.children = new List<HierachicalInfo>();
            }
            this.children.Add(component);
            component.parent = this;
        }

        internal void SetForceIsStack()
        {
            this.forceIsStack = true;
        }

        /// <summary>
        /// Replaces the raw child list without setting the children's parent links.
        /// </summary>
        public void SetChildren(List<HierachicalInfo> children)
        {
            this.children = children;
        }

        /// <summary>
        /// Lazy depth-first preorder walk: each child is yielded before its own descendants, and
        /// each level applies that node's own ChildrenToStore filter with the node itself as the
        /// comparison parent.
        /// </summary>
        public IEnumerable<HierachicalInfo> GetDescendants()
        {
            var children = this.ChildrenToStore ?? new List<HierachicalInfo>();
            foreach (var child in children)
            {
                yield return child;
                foreach(var grandChild in child.GetDescendants())
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Walks the raw children while carrying two ancestors: containerNode, reset to each direct
        /// child of a stack node, and parentToStoreNode, the nearest ancestor found in
        /// allphysicals. A child whose InstanceID is in entityIdToIntfMap adds an entry pointing to
        /// itself, that stored ancestor and the container. Example: stack root S, stored member M,
        /// unstored card C and mapped port P under C; P's entry has parent M and container M.
        /// </summary>
        private static void FillIntefaceSearchNodes(Dictionary<string, string> entityIdToIntfMap,
            HashSet<HierachicalInfo> allphysicals,
            HierachicalInfo containerNode,
            HierachicalInfo parentNode, 
            HierachicalInfo parentToStoreNode,
            List<InterfaceSearchNode> seachNodes)
        {
            if (parentNode?.children == null)
            {
                return;
            }
            // Nodes flattened away by ChildrenToStore are not in the set, so they pass the
            // previous stored ancestor down.
            if (allphysicals.Contains(parentNode))
            {
                parentToStoreNode = parentNode;
            }
            foreach (var cur in parentNode?.children)
            {
                // Direct children of a stack node are not checked against the map themselves; each
                // starts a fresh walk as its own container.
                if(parentNode.IsStack)
                {
                    FillIntefaceSearchNodes(entityIdToIntfMap, allphysicals, cur, cur, cur, seachNodes);
                }
                else
                {
                    string val = null;
                    if(cur.EntityInfoPart?.InstanceID != null && entityIdToIntfMap.TryGetValue(cur.EntityInfoPart.InstanceID, out val))
                    {
                         seachNodes.Add(new InterfaceSearchNode()
                         {
                             CurrentNode = cur?.GenerateDevNodeInfo(),
                             InterfaceId = val,
                             ParentNode = parentToStoreNode?.GenerateDevNodeInfo(),
                             ContainerNode = containerNode?.GenerateDevNodeInfo()
                         });
                    }
                    FillIntefaceSearchNodes(entityIdToIntfMap, allphysicals, containerNode, cur, parentToStoreNode, seachNodes);
                }
            }
        }

        /// <summary>
        /// Null for nodes without entity data, such as those built from CLI records alone.
        /// </summary>
        private DevNodeInfo GenerateDevNodeInfo()
        {
            if(this.EntityInfoPart != null)
            {
                return new DevNodeInfo()
                {
                    EntityInstanceId = this.EntityInfoPart.InstanceID,
                    SerialNumber = this.EntityInfoPart.PhysicalSerialNum
                };
            }
            return null;
        }

        public Dictionary<string, string> GetDisplayAttributes()
        {
            return GetInternalAttributes();
        }

        /// <summary>
        /// Null when no MAC is set; otherwise a single entry, passed through
        /// NDSerializeHelper.TrimAndMakeLower when bTrimAndMakeLow is true.
        /// </summary>
        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            if (string.IsNullOrEmpty(this.MACAddress))
            {
                return null;
            }
            return new string[] { bTrimAndMakeLow ? NDSerializeHelper.TrimAndMakeLower(this.MACAddress) : this.MACAddress};
        }

        public IEnumerable<string> GetIPAddresses()
        {
            return null;
        }

        public string GetSyncKey()
        {
            return null;
        }

        /// <summary>
        /// Returns the class member name, e.g. Port; a class value with no named member prints as
        /// digits and yields an empty string, as does a missing entity part.
        /// </summary>
        public string GetNodeType()
        {
            if (this.EntityInfoPart != null)
            {
                var endPhysicalClass = GetEntityPhisicalClassVal(this.EntityInfoPart);
                if(!endPhysicalClass.ToString().All((cur)=>cur >= '0' && cur <= '9'))
                {
                    return endPhysicalClass.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a new dictionary on each call, so callers cannot change PhysicalAttributes
        /// through it; SNMP Model Name prefers the entity model name over forcedSNMPSKU, and CLI
        /// Model Name is the PID.
        /// </summary>
        public Dictionary<string, string> GetInternalAttributes()
        {
            var ret = this.PhysicalAttributes != null ? new Dictionary<string, string>(this.PhysicalAttributes) : new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(EntityInfoPart?.PhysicalModelName))
            {
                ret["SNMP Model Name"] = EntityInfoPart?.PhysicalModelName;
            }
            else if (!string.IsNullOrEmpty(this.forcedSNMPSKU))
            {
                ret["SNMP Model Name"] = this.forcedSNMPSKU;
            }
            if (!string.IsNullOrEmpty(InventoryInfoPart?.PID))
            {
                ret["CLI Model Name"] = InventoryInfoPart?.PID;
            }
            return ret;
        }

        /// <summary>
        /// Runs the ref overload with no node, so a node is created only when a description SKU is
        /// found; returns that SKU, or null.
        /// </summary>
        public static string ExtractSKUFromDescription(string sysObjID, string sysDescr)
        {
            HierachicalInfo hierachicalInfo = null;
            ExtractSKUFromDescription(ref hierachicalInfo, sysObjID, sysDescr);
            if (hierachicalInfo == null)
            {
                return null;
            }
            return hierachicalInfo.forcedSKU;
        }

        /// <summary>
        /// Copies the SKU into forcedSNMPSKU only when this call changed forcedSKU, so
        /// GetInternalAttributes can show a description-derived SKU as SNMP Model Name.
        /// </summary>
        public static void ExtractSKUFromDescriptionEx(ref HierachicalInfo ret, string sysObjID, string sysDescr)
        {
            var old = ret?.forcedSKU;
            ExtractSKUFromDescription(ref ret, sysObjID, sysDescr);
            if (!string.IsNullOrEmpty(ret?.forcedSKU))
            {
                if (ret?.forcedSKU != old)
                {
                    ret.forcedSNMPSKU = ret?.forcedSKU;
                }
            }
        }

        /// <summary>
        /// Returns the rest of src after a case-insensitive prefix, or null when src does not start
        /// with it or nothing follows; Extract("Model: X9", "model: ") gives "X9".
        /// </summary>
        private static string Extract(string src, string start)
        {
            if(src.StartsWith(start, StringComparison.InvariantCultureIgnoreCase) && src.Length > start.Length)
            {
                return src.Substring(start.Length);
            }
            return null;
        }
    }
}
