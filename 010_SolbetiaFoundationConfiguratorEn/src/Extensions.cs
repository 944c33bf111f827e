/*
 * Static helpers that move configuration data between the consolidated display tree of a
 * ConfigurationEnvelop and flat BeldeTia.ConfigItem lists. GetConfigItems walks the tree with
 * FillServiceNodeList to collect service and date-aligned subscription nodes, replays the stored
 * request and response through COREHierarchicalGenerator, merges items that share a config path
 * and parent, and maps the result to ConfigItems. FindItemInTree, Compare and FillSyncMap go the
 * other way and locate tree nodes for ConfigItems by config path, compound path or part number.
 * RFCoverage builds an optimized target configuration from the same token data, validates the
 * source and target lists with CallVCS and adds spare-quantity lines. Smaller helpers read and
 * write install location keys on the token, pick request parameters, and add service and message
 * nodes.
 */
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using ILogger = Solbetia.Foundation.CCWConfigurator.ILogger;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Holds no state of its own: every member is static, and all data arrives through parameters
    /// or the envelope token.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns 0 for any string Convert.ToInt32 rejects, such as non-numeric text or a value
        /// outside the Int32 range, so a malformed duration becomes zero years or months instead of
        /// an exception.
        /// </summary>
        static int ConvertToInt32(string str)
        {
            try
            {
                return Convert.ToInt32(str);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Entry point of the walk. It starts with no enclosing service item, so the first service
        /// node met on each branch becomes a primary entry in list.
        /// </summary>
        public static void FillServiceNodeList(this ConsolidatedTreeItem tree, LinkedList<ServiceItemNode> list, LinkedList<ServiceItemNode> dateAlignedSubscription)
        {
            FillServiceNodeListInternal(tree, list, dateAlignedSubscription, null);
        }
        /// <summary>
        /// Depth-first walk. A ServiceItem node with no enclosing item adds a new ServiceItemNode
        /// to list and becomes si for its subtree; a ServiceItem node below one is attached to
        /// si.SecondaryServices instead. A subscription node with a date range goes to
        /// dateAlignedSubscription and also becomes si, so service nodes beneath it become its
        /// secondaries. Nodes of other types pass si down unchanged. Example: Service A &gt;
        /// Service B &gt; Service C yields one node for A with secondaries B and C, because B does
        /// not replace si.
        /// </summary>
        public static void FillServiceNodeListInternal(this ConsolidatedTreeItem tree, LinkedList<ServiceItemNode> list, LinkedList<ServiceItemNode> dateAlignedSubscription, ServiceItem si)
        {
            if (tree.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
            {
                // Month mode is chosen only by whether durationMonth holds a value; its parsed
                // number does not matter here.
                bool bMonthService = !string.IsNullOrEmpty(tree.OriginalItem.GetValue("durationMonth"));
                if (si == null)
                {
                    si = CreateServiceItemSingle(tree, bMonthService);
                    // The node carries this tree node's configPath and compoundPath values, and
                    // its ServiceList starts with this one item.
                    list.AddLast(new ServiceItemNode
                    {
                        ConfigPath = tree.OriginalItem.GetValue("configPath"),
                        ContainerPath = tree.OriginalItem.GetValue("compoundPath"),
                        ServiceList = new LinkedList<ServiceItem>(new[] { si })
                    });
                }
                else
                {
                    ServiceItem secondarySi = CreateServiceItemSingle(tree, bMonthService);
                    secondarySi.IsSecondary = true;
                    if (si.SecondaryServices == null)
                    {
                        si.SecondaryServices = new LinkedList<ServiceItem>();
                    }
                    // Secondaries keep the order in which the depth-first walk meets them.
                    si.SecondaryServices.AddLast(secondarySi);
                }
            }
            else if (tree.IsSubscription && tree.DateRange != null)
            {
                // Replaces any enclosing si for this subtree; the subscription item itself is
                // never added as a secondary.
                si = CreateSubscriptionItem(tree);
                dateAlignedSubscription.AddLast(new ServiceItemNode
                {
                    ConfigPath = tree.OriginalItem.GetValue("configPath"),
                    ContainerPath = tree.OriginalItem.GetValue("compoundPath"),
                    ServiceList = new LinkedList<ServiceItem>(new[] { si })
                });
            }
            // Leaf nodes end the recursion.
            if (tree.Children == null)
            {
                return;
            }
            foreach (ConsolidatedTreeItem treeChild in tree.Children)
            {
                FillServiceNodeListInternal(treeChild, list, dateAlignedSubscription, si);
            }
        }
        /// <summary>
        /// Builds the item for a date-aligned subscription node. The duration value is a month
        /// count split into whole years and a remainder: "30" gives 2 years and 6 months. The unit
        /// price is ExtendedPrice divided by UserQty plus SystemQty, e.g. 1200 over 3 + 1 gives
        /// 300; a non-positive total attaches no pricing, which also avoids dividing by zero. The
        /// date range is copied field by field into a new DateRangeInfo of the translator contract
        /// type.
        /// </summary>
        private static ServiceItem CreateSubscriptionItem(ConsolidatedTreeItem tree)
        {
            var si = new ServiceItem
            {// ConsolidatedTreeItemType.ServiceItem
                ProductName = tree.Name,
                SericeDurationYears = ConvertToInt32(tree.OriginalItem.GetValue("duration")) / 12,
                ServiceDurationMonth = ConvertToInt32(tree.OriginalItem.GetValue("duration")) % 12,
                ServiceLevelCode = tree.OriginalItem.GetValue("servicelevelname"),
                Description = tree.Description,
                PricingStorage = tree.DateRange == null || tree.UserQty + tree.SystemQty <= 0 ? null : new PricingStorageInfo
                {
                    Price = tree.ExtendedPrice / (tree.UserQty + tree.SystemQty)
                },
                DateRange = tree.DateRange == null ? null : new Solbetia.CiscoCORE.Translator.Contracts.DateRangeInfo()
                {
                    StartDate = tree.DateRange.StartDate,
                    EndDate = tree.DateRange.EndDate,
                    EndDateSupported = tree.DateRange.EndDateSupported,
                }
            };

            return si;
        }
        /// <summary>
        /// Builds the ServiceItem for a service tree node, named by its ExtraService value. In
        /// month mode durationMonth is split like the subscription case ("18" gives 1 year and 6
        /// months), and a unit price of ExtendedPrice / UserQty is attached when UserQty is
        /// positive. In year mode durationYears is used as is, months are 0 and no pricing is
        /// attached. Unparseable durations become 0.
        /// </summary>
        private static ServiceItem CreateServiceItemSingle(ConsolidatedTreeItem tree, bool bDurationMonth)
        {
            var si = new ServiceItem
            {// ConsolidatedTreeItemType.ServiceItem
                ProductName = tree.OriginalItem.GetValue("ExtraService")
            };
            si.SericeDurationYears = bDurationMonth ? ConvertToInt32(tree.OriginalItem.GetValue("durationMonth")) / 12 : ConvertToInt32(tree.OriginalItem.GetValue("durationYears"));
            si.ServiceDurationMonth = bDurationMonth ? ConvertToInt32(tree.OriginalItem.GetValue("durationMonth")) % 12 : 0;
            si.ServiceLevelCode = tree.OriginalItem.GetValue("serviceLevel");
            si.Description = tree.Description;
            si.PricingStorage = bDurationMonth
                                    ? (tree.UserQty <= 0
                                           ? null
                                           : new PricingStorageInfo
                                           {
                                               Price = tree.ExtendedPrice / (decimal)tree.UserQty
                                           })
                                    : null;

            si.DateRange = tree.DateRange == null ? null : new Solbetia.CiscoCORE.Translator.Contracts.DateRangeInfo()
            {
                StartDate = tree.DateRange.StartDate,
                EndDate = tree.DateRange.EndDate,
                EndDateSupported = tree.DateRange.EndDateSupported,
            };
            return si;
        }
        /// <summary>
        /// Shorthand for AddExtraMsgEx with the ERROR type, which carries neither flag attribute.
        /// </summary>
        public static void AddExtraMsg(this XElement ret, int key, string msgTxt)
        {
            AddExtraMsgEx(ret, key, msgTxt, BeldeTia.MessageType.ERROR);
        }
        /// <summary>
        /// Appends an extraMessage element holding extMsgId and message children to ret. WARNING
        /// sets isWarning="1", INFO sets isInfo="1", and any other type adds no attribute. Repeated
        /// calls add sibling elements; nothing is deduplicated by key.
        /// </summary>
        public static void AddExtraMsgEx(this XElement ret, int key, string msgTxt, BeldeTia.MessageType messageType)
        {
            ItemIdentifier id = new ItemIdentifier();
            id.SetValue("extMsgId", key.ToString());

            var messageElement = new XElement("extraMessage",
                new XElement("extMsgId")
                {
                    Value=
                    key.ToString()
                },
                new XElement("message")
                {
                    Value=msgTxt
                });
            if (messageType == BeldeTia.MessageType.WARNING)
            {
                messageElement.SetAttributeValue("isWarning", "1");
            }
            else if (messageType == BeldeTia.MessageType.INFO)
            {
                messageElement.SetAttributeValue("isInfo", "1");
            }
            ret.Add(messageElement);
        }
        /// <summary>
        /// Finds the tree node that represents item. Services and subscriptions are located
        /// relative to their parent: the parent ConfigItem comes from serviceToParent, its tree
        /// node is found recursively, and that node's children are searched. Other items, and
        /// services or subscriptions that the parent search does not settle, are matched with
        /// Compare against this node and then against each subtree in order. Returns null for a
        /// null item, a service or subscription without a parent entry, or no match.
        /// </summary>
        public static ConsolidatedTreeItem FindItemInTree(this ConsolidatedTreeItem tree, BeldeTia.ConfigItem item, Dictionary<decimal, BeldeTia.ConfigItem> serviceToParent, Dictionary<decimal, BeldeTia.ConfigItem> idToItemMap, ILogger logger)
        {
            if (item == null)
            {
                return null;
            }
            if (item.ProductType == BeldeTia.ProductType.SERVICE || item.ProductType == BeldeTia.ProductType.SUBSCRIPTION)
            {
                // A service or subscription with no recorded parent cannot be placed, so the
                // search stops here instead of scanning the whole tree.
                if (!serviceToParent.ContainsKey(item.curID))
                {
                    return null;
                }
                var parent = serviceToParent[item.curID];
                ConsolidatedTreeItem parentTree = tree.FindItemInTree(parent, serviceToParent, idToItemMap, logger);
                if (parentTree == null || parentTree.Children == null)
                {
                    return null;
                }
                // A secondary service hangs below the primary service node, so the search moves to
                // the first ServiceItem among the parent's children or, failing that, among the
                // grandchildren of one child. Only the first hit is used, and with none the item
                // counts as not found.
                if (item.ProductType == BeldeTia.ProductType.SERVICE && item.IsSecondaryService)
                {
                    bool bFind = false;
                    foreach (ConsolidatedTreeItem child in parentTree.Children)
                    {
                        if (child.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
                        {
                            bFind = true;
                            parentTree = child;
                            break;
                        }
                        else
                        {
                            if (child.Children != null)
                            {
                                foreach (ConsolidatedTreeItem grandChild in child.Children)
                                {
                                    if (grandChild.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
                                    {
                                        bFind = true;
                                        parentTree = grandChild;
                                        break;
                                    }
                                }
                                if (bFind)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (!bFind)
                    {
                        return null;
                    }
                }
                // Also reached when the secondary-service step has moved parentTree to a service
                // node that has no children.
                if (parentTree == null || parentTree.Children == null)
                {
                    return null;
                }
                foreach (ConsolidatedTreeItem child in parentTree.Children)
                {
                    // Names are matched by prefix, so a node named "ABC-1" matches part number
                    // "ABC".
                    if (child.Name != null && child.Name.StartsWith(item.PartNumber))
                    {
                        return child;
                    }
                    // A service may also sit one level down, as a ServiceItem whose ExtraService
                    // value equals the part number exactly.
                    if (item.ProductType == BeldeTia.ProductType.SERVICE && child.Children != null) // unbundle service, subtree should be within an extra service node
                    {
                        foreach (var grandchild in child.Children)
                        {
                            if (grandchild.TreeItemType == ConsolidatedTreeItemType.ServiceItem && grandchild.OriginalItem != null
                                && grandchild.OriginalItem.GetValue("ExtraService") == item.PartNumber)
                            {
                                return grandchild;
                            }
                        }
                    }
                    // For subscriptions the answer comes from the first child that has children:
                    // its first grandchild whose SubscrName metadata equals the part number is
                    // returned, and a null result there ends the search without trying later
                    // children. Exceptions in the lookup are traced, logged when a logger is
                    // given, and turned into null.
                    if (item.ProductType == BeldeTia.ProductType.SUBSCRIPTION && child.Children != null)//"subscription". otherwise, must be math product. Tentatively because only subscription product is so far.
                    {
                        try
                        {
                            return child.Children.FirstOrDefault(grandChild => grandChild.Metadata != null && grandChild.Metadata.GetValue("SubscrName") == item.PartNumber);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.ToString());
                            if (logger != null)
                            {
                                logger.Error(ex.ToString());
                            }
                            return null;
                        }
                    }
                }
            }
            // Reached for regular items and for services or subscriptions whose parent search
            // found no match.
            if (Compare(tree, item, idToItemMap))    // matching config path, not part number
            {
                return tree;
            }
            if (tree.Children == null)
            {
                return null;
            }
            // Children are searched lazily in order; FirstOrDefault stops at the first non-null
            // result, so later subtrees are not visited once a match is found.
            return tree.Children.Select(child => child.FindItemInTree(item, serviceToParent, idToItemMap, logger)).FirstOrDefault(res => res != null);
        }
        /// <summary>
        /// Fills the two maps used to re-sync services with the tree. A RegularItem node whose
        /// OriginalItem maps to a ConfigItem listed in servicableCanditates goes into toAdd under
        /// that ConfigItem, the last node winning on repeats. ServiceItem children go into toDrop
        /// with their parent node as value.
        /// </summary>
        public static void FillSyncMap(this ConsolidatedTreeItem curItem, Dictionary<BeldeTia.ConfigItem, IEnumerable<BeldeTia.ConfigItem>> servicableCanditates, Dictionary<ItemIdentifier, BeldeTia.ConfigItem> idToConfigItemMap, Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> toDrop, Dictionary<BeldeTia.ConfigItem, ConsolidatedTreeItem> toAdd)
        {
            if (curItem.OriginalItem != null && curItem.TreeItemType == ConsolidatedTreeItemType.RegularItem)
            {
                BeldeTia.ConfigItem configItem = null;
                // ItemIdentifierToConfigItemMap builds this kind of map keyed on configPath and
                // compoundPath, the same keys FillServiceNodeList reads from a tree node's
                // OriginalItem.
                if (idToConfigItemMap.TryGetValue(curItem.OriginalItem, out configItem) && configItem != null && servicableCanditates.ContainsKey(configItem))
                {
                    toAdd[configItem] = curItem;
                }
            }
            if (curItem.Children == null)
            {
                return;
            }
            foreach (ConsolidatedTreeItem child in curItem.Children)
            {
                if (child.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
                {
                    // Service children are recorded rather than walked, so services nested under a
                    // service are not visited. Dictionary.Add throws if the same service node is
                    // met twice.
                    toDrop.Add(child, curItem);
                }
                else
                {
                    FillSyncMap(child, servicableCanditates, idToConfigItemMap, toDrop, toAdd);
                }
            }
        }
        /// <summary>
        /// Decides whether services should be applied to items. Any ERROR message on a non-service
        /// item, other than a SERVICE_CONFIG_ERROR, returns false at once. Otherwise the answer is
        /// false without a servicable item, true if any item has a SERVICE_CONFIG_ERROR error, and
        /// else true only when no service items are present. Example: one servicable hardware item
        /// with no messages and no services gives true; adding an existing service line makes it
        /// false.
        /// </summary>
        public static bool ShouldInvokeApplyServices(this IEnumerable<BeldeTia.ConfigItem> items)
        {
            bool bHasServicableItem = false;
            bool bHasService = false;
            bool bHas10111 = false;
            foreach (BeldeTia.ConfigItem item in items)
            {
                if (item.IsServicable)
                {
                    bHasServicableItem = true;
                }
                if (item.ConfigMessages != null)
                {
                    foreach (BeldeTia.ConfigMessage message in item.ConfigMessages)
                    {
                        if (message.Cause == BeldeTia.MessageCause.SERVICE_CONFIG_ERROR && message.MsgType == BeldeTia.MessageType.ERROR)
                        {
                            bHas10111 = true;
                        }
                        else if (message.MsgType == BeldeTia.MessageType.ERROR && item.ProductType != BeldeTia.ProductType.SERVICE)
                        {
                            return false;
                        }
                    }
                }
                if (item.ProductType == BeldeTia.ProductType.SERVICE)
                {
                    bHasService = true;
                }
            }
            if (!bHasServicableItem)
            {
                return false;
            }
            if (bHas10111)
            {
                return true;
            }
            return !bHasService;
        }

        /// <summary>
        /// Walks up the ParentID chain to find the ancestor that sits directly under the top-level
        /// item. Example: with root ATO 1, item 2 under 1 and item 3 under 2, the call for item 3
        /// recurses to item 2, whose parent 1 has no parent in the map, and returns item 2; an item
        /// directly under the root returns itself. Returns null when the top-level item is not ATO
        /// or a parent id is missing from the map.
        /// </summary>
        private static BeldeTia.ConfigItem GetCompound(BeldeTia.ConfigItem curItem, Dictionary<decimal, BeldeTia.ConfigItem> idToItemMap, int level = 0)
        {
            if (level == 10)
            {
                return null;
            }
            BeldeTia.ConfigItem parent = null;
            if (idToItemMap.TryGetValue(curItem.ParentID, out parent) && parent != null)
            {
                if (!idToItemMap.ContainsKey(parent.ParentID))
                {
                    if (parent.ProductType != BeldeTia.ProductType.ATO)
                    {
                        return null;
                    }
                    return curItem;
                }
                return GetCompound(parent, idToItemMap, level++);
            }
            return null;
        }
        /// <summary>
        /// Tests whether a tree node and an item refer to the same configured line. A node without
        /// compoundPath is a line directly under the root and matches on config path plus a part
        /// number equal to its Name, or on part number alone for an item with XAASInfo. Otherwise
        /// the compound path must equal the config path of the item's compound ancestor from
        /// GetCompound, or for an XAASInfo ancestor hold that ancestor's part number, and in
        /// addition the config paths or the XAASInfo part number must match.
        /// </summary>
        public static bool Compare(this ConsolidatedTreeItem tree, BeldeTia.ConfigItem item, Dictionary<decimal, BeldeTia.ConfigItem> idToItemMap)
        {
            string configPath = tree.OriginalItem.GetValue("configPath");
            string compoundPath = tree.OriginalItem.GetValue("compoundPath");
            if (string.IsNullOrEmpty(compoundPath))//physical item directly under root.
            {
                if (string.IsNullOrEmpty(item.ConfigPath))
                {
                    return false;
                }
                return (item.ConfigPath.Equals(configPath) && item.PartNumber.Equals(tree.Name))
                    || (item.XAASInfo != null && item.PartNumber == tree.Name);// XaaS SP item doesn't have config path, just check the part number is enough.
                    // Cannot add another check item.XAASInfo != null && ..., otherwise 2 CrossSell items under the same XaaSSPSub item will share the same entitlement id.
            }
            var outer = GetCompound(item, idToItemMap); // find compound parent
            string outConfigPath = outer != null ? outer.ConfigPath : string.Empty;  //  matching the immediate outer compound parent
            string entitlementId = null;// cospx's entitlement id may not avail, so part number is used.
            if (outer?.XAASInfo != null)//test for XAAS
            {
                // The entitlement id is the text between the last "|" and the last "#": "x|PN1#2"
                // gives "PN1". When "#" is missing, comes first, or follows "|" directly, none is
                // extracted.
                int nIndex1 = compoundPath.LastIndexOf("|");
                int nIndex2 = compoundPath.LastIndexOf("#");
                if (nIndex2 > nIndex1 + 1)
                {
                    entitlementId = compoundPath.Substring(nIndex1 + 1, nIndex2 - nIndex1 - 1);
                }
            }
            // && binds tighter than ||, so the second clause reads as (config paths equal) or (an
            // XAASInfo item whose part number equals Name).
            return (compoundPath.Equals(outConfigPath) 
                    || (outer != null && outer.XAASInfo != null && entitlementId != null && entitlementId == outer.PartNumber) // xaas: part number of parent is quoted in compound path
                   )
                && (item.ConfigPath != null && item.ConfigPath.Equals(configPath) || (item.XAASInfo != null && item.PartNumber == tree.Name));
            }
        /// <summary>
        /// Keys each ConfigItem that has a config path by an ItemIdentifier holding its configPath
        /// and the config path of its compound ancestor, empty when GetCompound finds none,
        /// compared with BaseTokenEqualityComparer. Items without a config path are left out, and
        /// when two items give equal keys the later one wins.
        /// </summary>
        public static Dictionary<ItemIdentifier, BeldeTia.ConfigItem> ItemIdentifierToConfigItemMap(this IEnumerable<BeldeTia.ConfigItem> list, Dictionary<decimal, BeldeTia.ConfigItem> idToItemMap)
        {
            var dic = new Dictionary<ItemIdentifier, BeldeTia.ConfigItem>(new BaseTokenEqualityComparer());
            foreach (var item in list)
            {
                if (!string.IsNullOrEmpty(item.ConfigPath))
                {
                    var compound = GetCompound(item, idToItemMap);
                    string compoundPath = compound != null ? compound.ConfigPath : string.Empty;
                    var id = new ItemIdentifier();
                    id.SetValue("configPath", item.ConfigPath);
                    id.SetValue("compoundPath", compoundPath);
                    dic[id] = item;
                }
            }
            return dic;
        }
        /// <summary>
        /// Pre-order flattening: each node is appended before its children, so a parent always
        /// precedes its descendants in list. SyncPerConfigPath keeps the first item it sees for
        /// each path and parent.
        /// </summary>
        public static void FlatConfigCoreItemHierarchical(ConfigCoreItemHierarchical item, LinkedList<ConfigCoreItem> list)
        {
            list.AddLast(item);
            if (item.ChildrenList != null)
            {
                foreach (var child in item.ChildrenList)
                {
                    FlatConfigCoreItemHierarchical(child, list);
                }
            }
        }
        /// <summary>
        /// Produces ConfigItems for the envelope from the request and response stored in its token.
        /// Services in the consolidated tree are gathered first and reach COREHierarchicalGenerator
        /// through the initial response. For a stand-alone service, the first service the mapper
        /// turns into an item is returned alone with the token's install location; otherwise the
        /// full generation runs and the location goes on the root item with ParentID 0.
        /// </summary>
        public static BeldeTia.ConfigItem[] GetConfigItems(this ConfigurationEnvelop envelop, Communicator coreCommunicator, BeldeTia.ConfigSetRequestParam param)
        {
            string lastRequest = envelop.Token.GetValue("request");
            string lastResponse = envelop.Token.GetValue("response");
            var serviceNodesList = new LinkedList<ServiceItemNode>();
            var dateAlignedSubscriptionNodesList = new LinkedList<ServiceItemNode>();
            if (envelop.ConsolidatedTree != null)
            {
                envelop.ConsolidatedTree.FillServiceNodeList(serviceNodesList, dateAlignedSubscriptionNodesList);
            }
            var location = envelop.Token.GetLocation();
            if (envelop.IsStandAloneService())
            {
                var mapper = new ProductLineGeneratorBase();
                foreach (var serviceItemNode in  serviceNodesList)
                {
                    if (serviceItemNode.ServiceList != null)
                    {
                        foreach (var serviceItem in serviceItemNode.ServiceList)
                        {
                            //Qty is the quantity of parent
                            var ret = mapper.CreateServiceItem(serviceItem, 0, envelop.ConsolidatedTree.UserQty); 
                            if (ret != null)
                            {
                                ret.InstallLocation = location;// maintain this member for FlatView of configitems to pull up the state 
                                return new[] {ret};
                            }
                        }
                    }
                }
            }
            var initilCoreResponse = new CORETranslatorResponse
            {
                ServiceNodesList = serviceNodesList,
                DateAlignedSubscriptionNodesList = dateAlignedSubscriptionNodesList
            };
            // The location is only attached when the token carries a country code, since
            // GetLocation returns null otherwise.
            var result = GetConfigItems(lastRequest, lastResponse, initilCoreResponse, coreCommunicator, param);
            if (location!=null && result != null)//maintain this member for Configitems to pull up the state of configitem
            {
                var c = result.FirstOrDefault(cur => cur.ParentID == 0);
                if (c != null)
                {
                    c.InstallLocation = location;
                }
            }

            return result;
        }
        /// <summary>
        /// Regenerates the item hierarchy from the last request and response plus the collected
        /// service nodes, returning null if generation fails. A bundle root or ATO base is added on
        /// its own, and each child subtree is flattened and merged separately, so merging never
        /// spans two subtrees; any other base is flattened and merged as one list. The merged list
        /// is then mapped by CrossContractMapper, and FillReturnList builds ConfigItems using
        /// param.
        /// </summary>
        public static BeldeTia.ConfigItem[] GetConfigItems(string lastRequest, string lastResponse, CORETranslatorResponse initialCoreResponse, Communicator coreCommunicator, BeldeTia.ConfigSetRequestParam param)
        {
            var hierachicalGenerator = new COREHierarchicalGenerator(coreCommunicator, null);
            ConfigCoreItemHierarchical baseItem = hierachicalGenerator.Generate(lastRequest, lastResponse, initialCoreResponse, false, null);
            if (baseItem == null)
            {
                return null;
            }
            var mapper = new ProductLineGeneratorBase();
            var ret = new CORETranslatorResponse()
            {
                Items = new LinkedList<ConfigCoreItem>()
            };
            if (baseItem.IsBundleRoot
             || baseItem.ProductType == ProductType.ATO)
            {
                ret.Items.AddLast(baseItem);
                // add child bundles;                
                if (baseItem.ChildrenList != null)
                {
                    foreach (var cur in baseItem.ChildrenList)
                    {
                        var flat = new LinkedList<ConfigCoreItem>();
                        FlatConfigCoreItemHierarchical(cur, flat);
                        SyncPerConfigPath(ret.Items, flat);
                    }
                }
            }
            else//Try synchronizing items with same configpath to make sure that everything is able to apply service level code
            {
                var flat = new LinkedList<ConfigCoreItem>();
                FlatConfigCoreItemHierarchical(baseItem, flat);
                SyncPerConfigPath(ret.Items, flat);
            }
            mapper.Mapper = new CrossContractMapper();
            mapper.AddResponse(ret);
            return mapper.FillReturnList(param);
        }
        /// <summary>
        /// Appends list to outlist, merging duplicates. Items without a config path are always
        /// appended. For the same config path and ParentID the first item is kept; a later one is
        /// merged into it, adding its Qty, when IsIncluded or ProductType match, and is otherwise
        /// appended as a separate line. Example: two items on path P under parent 5 with Qty 2 and
        /// 3 become one item with Qty 5. The merge changes the Qty of the kept object itself.
        /// </summary>
        private static void SyncPerConfigPath(LinkedList<ConfigCoreItem> outlist, LinkedList<ConfigCoreItem> list)
        {
            var dic = new Dictionary<string, Dictionary<decimal, ConfigCoreItem>>();
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.ConfigPath))
                {
                    outlist.AddLast(item);
                    continue;
                }
                ConfigCoreItem exist = null;
                Dictionary<decimal, ConfigCoreItem> pathToRes = null;
                if (!dic.TryGetValue(item.ConfigPath, out pathToRes))
                {
                    pathToRes = new Dictionary<decimal, ConfigCoreItem>();
                    dic.Add(item.ConfigPath, pathToRes);
                }
                if (pathToRes.TryGetValue(item.ParentID, out exist)) // if there exists items with the same configpath and the saem parent
                {
                    if (item.IsIncluded == exist.IsIncluded || item.ProductType == exist.ProductType) // if itemblindboolean is same or prodcuttype is same, then combine qty
                    {
                        exist.Qty += item.Qty;
                        continue;
                    }
                }
                // Only the first item per path and parent is kept as the merge target, so a third
                // item is compared with the first, not with a separate line added after it.
                if (!pathToRes.ContainsKey(item.ParentID))
                {
                    pathToRes.Add(item.ParentID, item);
                }
                outlist.AddLast(item);
            }
        }
        /// <summary>
        /// Follows the service to its validation provider and then to the parameter provider; any
        /// step whose object is not of the expected type yields null instead of an exception.
        /// </summary>
        public static BeldeTia.ConfigSetRequestParam GetParamFromService(this IConfigurationService service)
        {
            var validProvider = (service as CCWConfigurationService)?.GetValidationProvider();
            var paramProvider = (validProvider as ValidationProviderImlemenation)?.GetParamProvider();
            var param = paramProvider?.GetParams();
            return param;
        }
        /// <summary>
        /// Returns null when there are no params or no endpoint address, and the provider's own
        /// params when the token has no numeric CCOPLID value. With a numeric CCOPLID a new
        /// parameter object is built: user name, password and country code come from the token, the
        /// price list id from CCOPLID, flexible service duration is turned on, and the endpoint and
        /// system credentials are copied. Other fields of the provider's params are not carried
        /// over.
        /// </summary>
        public static BeldeTia.ConfigSetRequestParam GetParam(this IConfigSetParamProvider paramProvider, ConfigurationEnvelop envelope)
        {
            var param = paramProvider.GetParams();
            if (param == null || param.ccw_ws_endpointAddress == null)
            {
                return null;
            }
            var swapPriceList = envelope.Token.GetValue("CCOPLID");
            if (string.IsNullOrEmpty(swapPriceList))
            {
                return param;
            }
            int plid = 0;
            try
            {
                plid = Convert.ToInt32(swapPriceList);
            }
            catch
            {
                return param;
            }
            //load original setting as the list price may not be part of the swap operation. yet the request param would to include the info.
            return new BeldeTia.ConfigSetRequestParam
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                UserName = envelope.Token.GetValue("CCOID"),
                Password = envelope.Token.GetValue("CCOPWD"),
                CountryCode = envelope.Token.GetValue("CountryCode"),
                PriceListInfo = new BeldeTia.PriceListInfo(){PLID = plid},
                IsServiceDurationFlexable = true,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword
            };
        }
        /// <summary>
        /// Writes the chosen service onto a service tree node. The duration goes to durationMonth
        /// or durationYears as bDurationInMonth says; the other key is left as it was, and
        /// CreateServiceItemSingle uses month mode whenever durationMonth is non-empty. A changed
        /// service level drops the node's date range unless bKeepDateRange is set, so the
        /// comparison has to run before serviceLevel is overwritten. The quantity becomes the
        /// system plus user quantity of onTreeNode, e.g. 2 + 3 gives 5, and the display name is
        /// rebuilt last.
        /// </summary>
        internal static void UpdateServiceParamsInternal(int quantity, ConsolidatedTreeItem onTreeNode, string serviceName, string serviceLevel, ConsolidatedTreeItem ServiceItem, bool bDurationInMonth, bool bKeepDateRange = false)
        {
            ServiceItem.OriginalItem.SetValue("ExtraService", serviceName);
            if (bDurationInMonth)
            {
                ServiceItem.OriginalItem.SetValue("durationMonth", quantity.ToString());
            }
            else
            {
                ServiceItem.OriginalItem.SetValue("durationYears", quantity.ToString());
            }
            if (ServiceItem.OriginalItem.GetValue("serviceLevel") != serviceLevel && !bKeepDateRange)
            {
                ServiceItem.DateRange = null;
            }
            ServiceItem.OriginalItem.SetValue("serviceLevel", serviceLevel);
            ServiceItem.UserQty = onTreeNode.SystemQty + onTreeNode.UserQty;

            // Update Service Item name :  Name will be used in HTML for displaying 
            ServiceItem.UpdateTreeNameForService(serviceName, quantity, bDurationInMonth);
        }
        #region Feature#4036
        /// <summary>
        /// True when checkId is id itself or one of its ancestors. Walks childToParent upward from
        /// id and stops at a missing entry or a zero parent. Example: with 3→2, 2→1, 1→0,
        /// UnderParent(1, 3) checks 2, then 1, and returns true; UnderParent(4, 3) ends at 0 and
        /// returns false.
        /// </summary>
        private static bool UnderParent(decimal checkId, decimal id, Dictionary<decimal, decimal> childToParent)// check if one item is the parent of the other.
        {
            decimal toCheck = id;
            if (checkId == id)
            {
                return true;
            }
            while (true)
            {
                decimal parentId = default(decimal);// curId of item or zero
                if (!childToParent.TryGetValue(toCheck, out parentId) || parentId == decimal.Zero)
                {
                    break;
                }
                if (parentId == checkId)
                {
                    return true;
                }
                toCheck = parentId;
            }
            return false;
        }
        /// <summary>
        /// Filter item configitems by rootpath.
        /// </summary>
        /// <param name="configPath">configPath for target</param>
        /// <param name="srcList">sourcelist</param>
        /// <param name="rootNode">result</param>
        /// <returns></returns>
        public static IEnumerable<BeldeTia.ConfigItem> FilterByRootPath(string configPath, IEnumerable<BeldeTia.ConfigItem> srcList, ref BeldeTia.ConfigItem rootNode, ref decimal orgParentId, ref BeldeTia.Contract.CCWLocation prevLocation)
        {
            // Narrows srcList to the item whose ConfigPath equals configPath plus all its
            // descendants, and makes that item a root. Without a path or a matching item the full
            // list is returned, rootNode and orgParentId are untouched, and prevLocation stays
            // null. Otherwise rootNode and orgParentId receive the item and its original parent
            // id; when that parent was not zero, prevLocation keeps the item's own location and
            // the item takes the location of the list's root.
            prevLocation = null;
            if (string.IsNullOrEmpty(configPath))
            {
                return srcList;
            }
            //In listprice cost#XXX configPath =  Tree/Product/filtconfig for existing config;  Tree/Product/filtconfig.filt.1 for new configitem with filter.
            var node = srcList.FirstOrDefault(cur => cur.ConfigPath == configPath);//first() is not supported. 
            if (node == null)
            {
                return srcList;
            }
            // curID values must be unique, or ToDictionary throws. The map is built before
            // ParentID is reset below, so the walk uses the original parents.
            var dic = srcList.ToDictionary(cur => cur.curID, cur => cur.ParentID);
            // The filter is deferred and runs only when the caller enumerates the result, after
            // node.ParentID has been set to 0. It reads parent ids from dic, so that change does
            // not affect which items are kept.
            var result = srcList.Where(cur => UnderParent(node.curID, cur.curID, dic));
            rootNode = node;
            orgParentId = node.ParentID;
            if (orgParentId != default(decimal))
            {
                prevLocation = node.InstallLocation;
                // This lookup runs before node.ParentID becomes 0; after that, node itself could
                // be picked as the item with ParentID 0.
                node.InstallLocation = srcList.FirstOrDefault(cur => cur.ParentID == default(decimal))?.InstallLocation;// keep same with compound item
            }
            node.ParentID = 0;
            return result;
        }
        #endregion
        #region Add Service
        /// <summary>
        /// Creates an OptionGroup node to hold service choices for treeItem. Its identifier copies
        /// treeItem's original identifier and adds the source product name and the group type
        /// marker; month durations are flagged with DurationInMonth set to "1". The node is not
        /// physical and starts without children.
        /// </summary>
        internal static ConsolidatedTreeItem GenerateServicesOptionGroupTreeNode(this ConsolidatedTreeItem treeItem, string name, bool durationInMonth)
        {
            var id = new ItemIdentifier();
            id.CopyContentFrom(treeItem.OriginalItem);
            id.SetValue(CCWConfiguratorConstants.sourceProductName, treeItem.Name);
            id.SetValue(CCWConfiguratorConstants.externalOptionalGroupType, CCWConfiguratorConstants.ciscoServices); // this property will be checked in ConfigAttrWebApp.RecalcuateStandalonePrice to toggle price type.
            if (durationInMonth)
            {
                id.SetValue("DurationInMonth", "1");
            }
            return new ConsolidatedTreeItem()
            {
                Description = "Cisco Services",
                Name = name,
                OriginalItem = id,
                IsPhysical = false,
                TreeItemType = ConsolidatedTreeItemType.OptionGroup
            };
        }
        /// <summary>
        /// Creates the children list on first use, then appends; this works for any child, not only
        /// services.
        /// </summary>
        public static void AddSecondaryService(this ConsolidatedTreeItem treeItem, ConsolidatedTreeItem child)
        {
            if (treeItem.Children == null)
            {
                treeItem.Children = new ConsolidatedTreeItemList();
            }
            treeItem.Children.Add(child);
        }
        /// <summary>
        /// Depth-first search for the first physical ServiceItem. Non-physical children, such as
        /// the option groups made above, are searched inside; physical children that are not
        /// services are skipped without looking at their children. Returns null when nothing is
        /// found.
        /// </summary>
        public static ConsolidatedTreeItem GetService(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem.Children == null)
            {
                return null;
            }
            foreach (var child in treeItem.Children)
            {
                if (!child.IsPhysical)
                {
                    var t = GetService(child);
                    if (t != null)
                    {
                        return t;
                    }
                    continue;
                }
                if (child.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
                {
                    return child;
                }
            }
            return null;
        }
        #endregion
        #region Location
        /// <summary>
        /// Reads a location from the token's .loc keys. A country code is required; without it, or
        /// without a token, null is returned. Each other field is set only when its key holds a
        /// non-empty value, so missing ones keep their CCWLocation defaults. The variable
        /// countryCode is reused for every field.
        /// </summary>
        public static BeldeTia.Contract.CCWLocation GetLocation(this ConfigurationToken token)
        {
            if (token == null)
            {
                return null;
            }
            string countryCode = token.GetValue(".locCountryCode");
            if (string.IsNullOrEmpty(countryCode))
            {
                return null;
            }
            var ret = new BeldeTia.Contract.CCWLocation
            {
                CountryCode = countryCode
            };
            countryCode = token.GetValue(".locStateOrProvince");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.StateOrProvince = countryCode;
            }
            countryCode = token.GetValue(".locCity");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.City = countryCode;
            }
            countryCode = token.GetValue(".locStreet1");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.Street1 = countryCode;
            }
            countryCode = token.GetValue(".locStreet2");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.Street2 = countryCode;
            }
            countryCode = token.GetValue(".locStreet3");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.Street3 = countryCode;
            }
            countryCode = token.GetValue(".locZipCode");
            if (!string.IsNullOrEmpty(countryCode))
            {
                ret.ZipCode = countryCode;
            }
            return ret;
        }
        /// <summary>
        /// Writes the location into the keys GetLocation reads. Nothing is written without a
        /// location, a token or a country code. Empty fields are skipped rather than written, so a
        /// value stored earlier under that key stays in the token and GetLocation will still return
        /// it.
        /// </summary>
        public static void SetLocation(this ConfigurationToken token, BeldeTia.Contract.CCWLocation location)
        {
            if (location == null || token == null || string.IsNullOrEmpty(location.CountryCode))
            {
                return;
            }
            token.SetValue(".locCountryCode", location.CountryCode);
            if (!string.IsNullOrEmpty(location.StateOrProvince))
            {
                token.SetValue(".locStateOrProvince", location.StateOrProvince);
            }
            if (!string.IsNullOrEmpty(location.City))
            {
                token.SetValue(".locCity", location.City);
            }
            if (!string.IsNullOrEmpty(location.Street1))
            {
                token.SetValue(".locStreet1", location.Street1);
            }
            if (!string.IsNullOrEmpty(location.Street2))
            {
                token.SetValue(".locStreet2", location.Street2);
            }
            if (!string.IsNullOrEmpty(location.Street3))
            {
                token.SetValue(".locStreet3", location.Street3);
            }
            if (!string.IsNullOrEmpty(location.ZipCode))
            {
                token.SetValue(".locZipCode", location.ZipCode);
            }
        }
#endregion

#region RF Coverage
        /// <summary>
        /// True when the last response exists and RFOptimizer.GetRFSKUFromDocument finds a
        /// non-empty SKU in it.
        /// </summary>
        public static bool IsSupportRFCoverage(ConfigurationEnvelop envelop)
        {
            string lastResponse = envelop.Token.GetValue("response");
            if (string.IsNullOrEmpty(lastResponse))
            {
                return false;
            }
            return !string.IsNullOrEmpty(RFOptimizer.GetRFSKUFromDocument(lastResponse));
        }
        //if no valid document, that's error. if no support for rf coverage in the document, return the same the document
        //if input consolidated tree is not null, hardware nodes will be used, use responsedocument's ParentId as product Id; other wise, check orderdocument
        public static BeldeTia.Contract.RFOptimizerResponse RFCoverage(IConfigurationService service, Func<string, IEnumerable<string>> skuSelector, ConfigurationEnvelop envelop, ref BeldeTia.ConfigSetRequestParam param)
        {
            // Builds a source and a target configuration for RF coverage. The stored request and
            // response are run through RFOptimizer, the current configuration is rebuilt and
            // validated with CallVCS as SourceList, the optimizer's responses are mapped into
            // target items, services of the source are copied onto them, and the result is
            // validated again as TargetList. A null return means parameters, generation or
            // validation failed; a cancelled run returns only IsCanceled, and missing or empty
            // optimizer output returns an ErrorMsg. param receives the parameters used, or null.
            var retResult = new BeldeTia.Contract.RFOptimizerResponse();
            param = null;
            var validProvider = (service as CCWConfigurationService).GetValidationProvider();

            var validationProviderEx = validProvider as ValidationProviderImlemenation;
            var paraProvider = validationProviderEx.GetParamProvider();
            var coreCommunicator = validationProviderEx.GetCORECommunicator();
            param = GetParam(paraProvider, envelop);
            if (param == null)
            {
                return null;
            }
            bool bCanceled = false;
            int availableCountLimit = 0;
            var optmizier = new RFOptimizer();
            // XDocument.Parse throws on a null or malformed string, so both token values must hold
            // XML at this point.
            var inititalRequestDoc = System.Xml.Linq.XDocument.Parse(envelop.Token.GetValue("request"));
            var initialResponseDoc = System.Xml.Linq.XDocument.Parse(envelop.Token.GetValue("response"));
            // Optimize sets availableCountLimit, which is later handed to HandleSpare for every
            // spare item; progress is reported through param.CallbackMethod when one is set.
            var initialCoreResponse = optmizier.Optimize(coreCommunicator, inititalRequestDoc, initialResponseDoc,
                skuSelector,
                param.CallbackMethod != null ? new RFOptimizer.ProgressMethod(param.CallbackMethod.Invoke) : null,
                ref bCanceled, ref availableCountLimit); // init can use parallelism; if modify solution, set it to false.
            if (bCanceled)
            {
                retResult.IsCanceled = bCanceled;
                return retResult;
            }
            if (initialCoreResponse == null || initialCoreResponse.ContentList == null)//currently cannot happend
            {
                retResult.ErrorMsg = BeldeTia.Contract.RFOptimizerResponse.NoValidDocument;
                return retResult;
            }
            else if (initialCoreResponse.ContentList.Count == 0)// has done the generation, but no response match the configitem!
            {
                retResult.ErrorMsg = BeldeTia.Contract.RFOptimizerResponse.NoConfigItem;
                return retResult;
            }
            var items = GetConfigItems(envelop, coreCommunicator, param);// still use oldparam, but rfsku will be ignored.
            if (items == null)
            {
                return null;
            }
            // First validation: the rebuilt current configuration becomes SourceList.
            var r1 = BeldeTia.Services.ValidateConfigServiceOAGI.CallVCS(param, items);
            if (r1 == null || r1.ResponseList == null || !r1.ResponseList.Any())
            {
                return null;
            }
            retResult.SourceList = r1.ResponseList;
            // Only the root's direct children are collected here; they fix the order of the mapper
            // input below.
            var root = retResult.SourceList?.FirstOrDefault(cur => cur.ParentID == 0);
            var subitems = root == null ? null : retResult.SourceList?.Where(cur => cur.ParentID == root.curID).ToArray();
            // Grouping by curID keeps the first item per id, so duplicate ids do not make
            // ToDictionary throw.
            var srcIDToCIDMap = r1.ResponseList.GroupBy(cur => cur.curID).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
            // Maps each service line to its parent item. Services whose ParentID has no item are
            // dropped, and grouping by the service object keeps each service once.
            var parentServiceItemMap = r1.ResponseList.Where(cur => cur.ProductType == BeldeTia.ProductType.SERVICE).Select(cur =>
            {
                BeldeTia.ConfigItem parent = null;
                if (!srcIDToCIDMap.TryGetValue(cur.ParentID, out parent))
                {
                    parent = null;//no hardware item with the current id(parentid)
                }
                return new {srv = cur, parent};
            }).Where(cur => cur.parent != null)//now cur.ParentID exists in srcIDToCIDMap
                .GroupBy(cur => cur.srv)
                .ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.parent);//this convert to ConfigItem=>ConfigItem map.
            var mapper = new ProductLineGeneratorBase();
            mapper.Mapper = new CrossContractMapper();
            //add to mapper first!, so the first part of the items has the reference root to the final output. Try #4682 without adjust order to see that there are 2 root items in final output!
            var rootResponse = initialCoreResponse.ContentList.FirstOrDefault(); //  ContentList will not be null
            // The root response goes into the mapper first, then the responses for the root's
            // direct children in SourceList order, found by config path, and then whatever is left
            // in ContentList. Each response is removed when added, so none is mapped twice.
            if (rootResponse != null)
            {
                initialCoreResponse.ContentList.Remove(rootResponse);
                mapper.AddResponse(rootResponse);
            }
            if (subitems != null && initialCoreResponse.PathToResponseMap != null)
            {
                foreach (var item in subitems)
                {
                    if (!string.IsNullOrEmpty(item.ConfigPath))
                    {
                        CORETranslatorResponse res = null;
                        if (initialCoreResponse.PathToResponseMap.TryGetValue(item.ConfigPath, out res) && initialCoreResponse.ContentList.Contains(res))
                        {
                            initialCoreResponse.ContentList.Remove(res);
                            mapper.AddResponse(res);
                        }
                    }
                }
            }
            foreach (var cur in initialCoreResponse.ContentList)
            {
                mapper.AddResponse(cur);
            }
            var targetItems = mapper.FillReturnList(param);
            if (targetItems == null || !targetItems.Any())
            {
                return null;
            }

            var hardwareServices = r1.ResponseList?.Where(cur => cur.ProductType == BeldeTia.ProductType.SERVICE);
            var upadptedParentServiceItemMap = new Dictionary<BeldeTia.ConfigItem, BeldeTia.ConfigItem>();
            // Only parents that are the source root (ParentID 0) get a target parent: the target
            // root item if one exists, otherwise the item the mapper created from that parent's
            // response, found through PathToResponseMap and CoreItemToCCWItemMap. Distinct keeps
            // each parent once, so Add does not meet a duplicate key.
            foreach (var cur in parentServiceItemMap.Values.Distinct())
            {
                if (cur.ParentID != default(decimal))
                {
                    continue;
                }
                var ret = targetItems.FirstOrDefault(itemcur => itemcur.ParentID == default(decimal));// get rootitem from items
                if (ret != null)
                {
                    upadptedParentServiceItemMap.Add(cur, ret);
                }
                else
                {
                    CORETranslatorResponse res = null;
                    if (initialCoreResponse.PathToResponseMap.TryGetValue(cur.ConfigPath, out res))
                    {
                        var resItem = res.Items?.FirstOrDefault();
                        if (resItem != null)
                        {
                            BeldeTia.ConfigItem  item = null;
                            if (mapper.Mapper.CoreItemToCCWItemMap.TryGetValue(resItem, out item))
                            {
                                upadptedParentServiceItemMap.Add(cur, item);
                            }
                        }
                    }
                }
            }
            // Every source service is copied as a new SERVICE item with ids continuing after the
            // largest target id; after 12 come 13, 14 and so on. Its ParentID is the mapped target
            // parent, or 0 when its parent had no mapping, and its install location is that of the
            // root item returned by GetConfigItems.
            if (hardwareServices != null && hardwareServices.Any())
            {
                // targetItems was checked to be non-empty above, so Max has a value.
                var nextID = targetItems.Max(cur => cur.curID);
                var location = items.FirstOrDefault(cur => cur.ParentID == 0)?.InstallLocation;
                var subItemsMap = new List<BeldeTia.ConfigItem>();
                foreach (var oli in parentServiceItemMap)
                {
                    var hardware = oli.Key;
                    ++nextID;
                    BeldeTia.ConfigItem parent = null;
                    decimal parentID = default(decimal);
                    if (oli.Value != null && upadptedParentServiceItemMap.TryGetValue(oli.Value, out parent))
                    {
                        parentID = parent.curID;
                    }
                    var subitem = new BeldeTia.ConfigItem
                    {
                        curID = nextID,
                        ProductType = BeldeTia.ProductType.SERVICE,
                        Qty = hardware.Qty,
                        PartNumber = hardware.PartNumber,
                        Description = hardware.Description,
                        DateRange = hardware.DateRange,
                        ServiceLevelCode = hardware.ServiceLevelCode,
                        SericeDurationYears = hardware.SericeDurationYears,
                        ServiceDurationMonth = hardware.ServiceDurationMonth,
                        InstallLocation = location,
                        ParentID = parentID
                    };
                    subItemsMap.Add(subitem);
                }
                // Union drops duplicates under ConfigItem's equality and yields the target items
                // followed by the new services.
                targetItems = targetItems.Union(subItemsMap).ToArray();// insert or try insert
            }

            // Second validation: the target items with the copied services become TargetList.
            var r5 = BeldeTia.Services.ValidateConfigServiceOAGI.CallVCS(param, targetItems);
            if (r5 == null || r5.ResponseList == null || !r5.ResponseList.Any())
            {
                return null;
            }
            retResult.TargetList = r5?.ResponseList;
            // Items the optimizer could not match are reported as uncovered source items. For a
            // ServiceItemNode, the source item below the matching path that has the same service
            // level is recorded; for other nodes, the source item on that path itself. The HashSet
            // keeps each item once.
            foreach (var item in initialCoreResponse.UnmatchedItems)
            {
                var src = retResult.SourceList?.FirstOrDefault(cur => cur.ConfigPath == item.ConfigPath);
                if (src != null)
                {
                    if (retResult.UncoverdItems == null)
                    {
                        retResult.UncoverdItems = new HashSet<BeldeTia.ConfigItem>();
                    }
                    var offeringNode = item as ServiceItemNode;
                    if (offeringNode != null)//only store one product under the same config path.
                    {
                        string serviceLevel = offeringNode.ServiceList?.FirstOrDefault()?.ServiceLevelCode;
                        if (serviceLevel != null)
                        {
                            var exist = retResult.SourceList?.FirstOrDefault(cur => cur.ParentID == src.curID && cur.ServiceLevelCode == serviceLevel);
                            if (exist != null)
                            {
                                retResult.UncoverdItems.Add(exist);
                            }
                        }
                    }
                    else
                    {
                        retResult.UncoverdItems.Add(src);
                    }
                }
            }
            // Attention messages are keyed by the first source item on each path; a path with no
            // source item is skipped.
            if (initialCoreResponse.PathToAttentionMsg != null)
            {
                foreach (var pair in initialCoreResponse.PathToAttentionMsg)
                {
                    var item = retResult.SourceList?.FirstOrDefault(cur => cur.ConfigPath == pair.Key);
                    if (item != null)
                    {
                        if (retResult.AttentionMessages == null)
                        {
                            retResult.AttentionMessages = new Dictionary<BeldeTia.ConfigItem, string>();
                        }
                        retResult.AttentionMessages.Add(item, pair.Value);
                    }
                }
            }
            #region Spare Quantity
            // Spare quantities: each tree item gathered by the validation provider's collector
            // gets a pair from RFOptimizer.HandleSpare, whose first response goes to the source
            // generator and second to the target generator. Cancellation or a missing pair returns
            // null for the whole result.
            var privateItems = new List<ConsolidatedTreeItem>();
            if (envelop.ConsolidatedTree != null)
            {
                ValidationProviderImlemenation.CollectCiscoPrivateTreeItems(envelop.ConsolidatedTree, privateItems);
            }
            if (privateItems.Any())
            {
                // Each generator is seeded through Clear with the largest id of its list, or with
                // 9001 when the list is empty or its largest id is 0.
                var nextID = retResult.SourceList != null && retResult.SourceList.Any() ? retResult.SourceList.Max(cur => cur.curID) : default(decimal);
                var generator1 = new ProductLineGeneratorBase();
                generator1.Mapper = new CrossContractMapper();
                if (nextID == default(decimal))
                {
                    nextID = 9001;
                }
                // Convert.ToInt32 rounds a decimal id and throws if the id is outside the Int32
                // range.
                generator1.Clear(Convert.ToInt32(nextID));                

                var cisco_nextID = retResult.TargetList != null && retResult.TargetList.Any() ? retResult.TargetList.Max(cur => cur.curID) : default(decimal);
                var generator2 = new ProductLineGeneratorBase();
                generator2.Mapper = new CrossContractMapper();
                if (cisco_nextID == default(decimal))
                {
                    cisco_nextID = 9001;
                }
                generator2.Clear(Convert.ToInt32(cisco_nextID));
                
                foreach (var item in privateItems)
                {
                    var pair = RFOptimizer.HandleSpare(param.CallbackMethod != null ? new RFOptimizer.ProgressMethod(param.CallbackMethod.Invoke) : null, 
                        coreCommunicator, item.Name, item.UserQty, availableCountLimit,
                        ref bCanceled);
                    if (bCanceled)
                    {
                        return null;
                    }
                    if (pair == null)
                    {
                        return null;
                    }
                    generator1.AddResponse(pair.Item1);
                    generator2.AddResponse(pair.Item2);
                }
                // Each side is validated and joined to its list; if validation of the spare items
                // fails on either side, the whole result is null.
                retResult.SourceList = HandleValidList(param, generator1, retResult.SourceList);

                if (retResult.SourceList == null)
                {
                    return null;
                }
                retResult.TargetList = HandleValidList(param, generator2, retResult.TargetList);
                if (retResult.TargetList == null)
                {
                    return null;
                }
            }
            #endregion
        return retResult;
        }
        /// <summary>
        /// Builds ConfigItems from the generator's responses and validates them with CallVCS. With
        /// no responses, resList is returned unchanged; a failed or empty validation returns null;
        /// otherwise the validated items are appended with Union, which skips items equal to one
        /// already in resList. The Union is deferred, so resList is enumerated only when the caller
        /// reads the result.
        /// </summary>
        private static IEnumerable<BeldeTia.ConfigItem> HandleValidList(BeldeTia.ConfigSetRequestParam param, ProductLineGeneratorBase generatorSrc, IEnumerable<BeldeTia.ConfigItem> resList)
        {
            var privateResponses = generatorSrc.FillReturnList(param);
            if (privateResponses != null && privateResponses.Any())
            {
                var privateValidResponse = BeldeTia.Services.ValidateConfigServiceOAGI.CallVCS(param, privateResponses);
                if (privateValidResponse != null && privateValidResponse.ResponseList != null &&
                    privateValidResponse.ResponseList.Any())
                {
                    resList = resList.Union(privateValidResponse.ResponseList);
                }
                else
                {
                    return null;
                }
            }
            return resList;
        }
        #endregion
    }
}
