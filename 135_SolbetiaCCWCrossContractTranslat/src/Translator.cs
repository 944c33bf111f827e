/*
 * Converts between the BeldeTia configuration model and the CORE translator contracts. A flat list
 * of ConfigItem records, linked by curID and ParentID, becomes a ConfigTreeItem tree: SERVICE and
 * SUBSCRIPTION rows are held apart and later attached to their parent nodes while quantities are
 * made relative to each parent. UpdateSyncKeys works the other way, copying sync keys from a
 * hierarchical CORE tree back onto the matching flat items by ConfigPath or part number.
 * ExtractCOREResponse and UpdateRequestAndRerunIfRequired build XAAS requests and run
 * CORETranslator, choosing which communicator to use; location conversions are passed on to
 * TranslatorBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using System.Xml.Linq;
using System.Xml.XPath;
using ProductType = BeldeTia.ProductType;
using DateRangeInfo = Solbetia.CiscoCORE.Translator.Contracts.DateRangeInfo;

namespace Solbetia.CCWCrossContractTranslator
{
    public static class Translator
    {
        /// <summary>
        /// Maps each matching enum member across models (Bundle becomes BUNDLE); any value without
        /// a case, such as a new member, falls back to Services rather than throwing.
        /// </summary>
        public static ProductType ConvertType(Solbetia.CiscoCORE.Translator.Contracts.ProductType type)
        {
            switch (type)
            {
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.Cable:
                    return ProductType.Cable;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.Bundle:
                    return ProductType.BUNDLE;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.COSServicebuy:
                    return ProductType.COSServicebuy;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.SERVICE:
                    return ProductType.SERVICE;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.Software:
                    return ProductType.Software;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.Services:
                    return ProductType.Services;
                case Solbetia.CiscoCORE.Translator.Contracts.ProductType.SUBSCRIPTION:
                    return ProductType.SUBSCRIPTION;
                default:
                    return ProductType.Services;
            }
        }

        /// <summary>
        /// Inverse of the overload above with the same fallback, so an unmapped BeldeTia type comes
        /// back as Services and a round trip does not always return the starting value.
        /// </summary>
        public static Solbetia.CiscoCORE.Translator.Contracts.ProductType ConvertType(ProductType type)
        {
            switch (type)
            {
                case ProductType.Cable:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.Cable;
                case ProductType.BUNDLE:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.Bundle;
                case ProductType.COSServicebuy:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.COSServicebuy;
                case ProductType.SERVICE:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.SERVICE;
                case ProductType.Software:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.Software;
                case ProductType.Services:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.Services;
                case ProductType.SUBSCRIPTION:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.SUBSCRIPTION;
                default:
                    return Solbetia.CiscoCORE.Translator.Contracts.ProductType.Services;
            }
        }

        /// <summary>
        /// Builds the tree from a flat list whose first element must be the root. Returns null for
        /// an empty list, or when the first element is a SERVICE or SUBSCRIPTION row, because those
        /// never enter idMap. xaasRequests may be null; when given, it is keyed by the same
        /// ConfigItem instances found in the list.
        /// </summary>
        public static ConfigTreeItem ToBasicCoreTree(this IEnumerable<ConfigItem> list, Dictionary<ConfigItem, string> xaasRequests)
        {
            // idMap holds the tree nodes by curID; parentToChildMap lists child ids under each
            // ParentID in ascending key order; the two LinkedList maps keep service and
            // subscription rows by the id of their parent; configToIDMap lets the recursive pass
            // find each node's original id again.
            Dictionary<decimal, ConfigTreeItem> idMap = new Dictionary<decimal, ConfigTreeItem>();
            SortedDictionary<decimal, List<decimal>> parentToChildMap = new SortedDictionary<decimal, List<decimal>>();
            Dictionary<decimal, LinkedList<ServiceItem>> partParentMap = new Dictionary<decimal, LinkedList<ServiceItem>>();
            Dictionary<decimal, LinkedList<ServiceItem>> subParentMap = new Dictionary<decimal, LinkedList<ServiceItem>>();
            Dictionary<ConfigTreeItem, decimal> configToIDMap = new Dictionary<ConfigTreeItem, decimal>();
            decimal? topID = null;
            foreach (ConfigItem cfg in list)
            {
                // The root is taken from the first element by position, whatever its type or
                // ParentID.
                if (!topID.HasValue)
                {
                    topID = cfg.curID;
                }

                
                // Service and subscription rows become ServiceItems grouped under their ParentID
                // and never become tree nodes; FixQtyAndSetServicesAndSubscriptions attaches them
                // afterwards.
                if (cfg.ProductType == ProductType.SERVICE)
                {
                    var service = cfg.ToServiceItem();
                    LinkedList<ServiceItem> servicelList = null;
                    if (!partParentMap.TryGetValue(cfg.ParentID, out servicelList))
                    {
                        servicelList = new LinkedList<ServiceItem>();
                        partParentMap[cfg.ParentID] = servicelList;
                    }
                    servicelList.AddLast(service);
                    continue;
                }
                else if (cfg.ProductType == ProductType.SUBSCRIPTION)
                {
                    var service = cfg.ToServiceItem();
                    LinkedList<ServiceItem> servicelList = null;
                    if (!subParentMap.TryGetValue(cfg.ParentID, out servicelList))
                    {
                        servicelList = new LinkedList<ServiceItem>();
                        subParentMap[cfg.ParentID] = servicelList;
                    }
                    servicelList.AddLast(service);
                    continue;
                }

                // On a duplicate curID the first occurrence wins; later rows with that id are
                // dropped and are not listed as children a second time.
                if (idMap.ContainsKey(cfg.curID))
                {
                    continue;
                }

                var item = cfg.ToTreeItem();

                // The lookup is by ConfigItem reference, so an item picks up a request only when
                // the caller's dictionary holds that same instance.
                string xaasReq = null;
                if (xaasRequests != null && xaasRequests.TryGetValue(cfg, out xaasReq))
                {
                    item.XAASRequest = xaasReq;
                }

                // Every id is recorded under its ParentID, the root included; the linking pass
                // below skips the root when it appears as a child.
                List<decimal> children = null;
                if (!parentToChildMap.TryGetValue(cfg.ParentID, out children))
                {
                    children = new List<decimal>();
                    parentToChildMap[cfg.ParentID] = children;
                }

                children.Add(cfg.curID);
                idMap[cfg.curID] = item;
                configToIDMap[item] = cfg.curID;
            }

            if (!topID.HasValue)
            {
                return null;
            }

            ConfigTreeItem ret = null;
            // Reached only when the first element was a service or subscription, or shared its id
            // with an earlier row that was skipped.
            if (!idMap.TryGetValue(topID.Value, out ret))
            {
                return null;
            }

            // Parents are visited in ascending id order. Each parent found is removed from idMap
            // before its children are linked, so an item whose ParentID equals its own curID is
            // not added under itself, and an item already handled as a parent cannot then be
            // attached under a parent with a higher id. Children whose parent id has no node, for
            // example 0, stay unattached.
            foreach (var parToChildren in parentToChildMap)
            {
                ConfigTreeItem parentItem = null;
                if (idMap.TryGetValue(parToChildren.Key, out parentItem))
                {
                    idMap.Remove(parToChildren.Key);
                    foreach (var child in parToChildren.Value)
                    {
                        ConfigTreeItem childItem = null;
                        if (idMap.TryGetValue(child, out childItem))
                        {
                            // Keeps the root out of its own subtree, for example when its ParentID
                            // points at one of its descendants.
                            if (child == topID.Value)
                            {
                                continue;
                            }

                            if (parentItem.Children == null)
                            {
                                parentItem.Children = new ConfigTreeItemLinkedList();
                            }
                            parentItem.Children.Add(childItem);
                        }
                    }
                }
            }

            idMap.Remove(topID.Value);

            // A divisor of 1 keeps the root's quantity as it is; the root's own quantity then
            // becomes the divisor for its children.
            FixQtyAndSetServicesAndSubscriptions(ret, configToIDMap, partParentMap, subParentMap, 1);
            return ret;
        }

        /// <summary>
        /// Same as ToBasicCoreTree but attaches no XAAS requests. bClearMap decides whether parents
        /// are removed from idMap while linking; when it is false, items already handled as parents
        /// can still be attached as children of later parents.
        /// </summary>
        public static ConfigTreeItem ToBasicCoreTreeEx(this IEnumerable<ConfigItem> list, bool bClearMap)
        {
            Dictionary<decimal, ConfigTreeItem> idMap = new Dictionary<decimal, ConfigTreeItem>();
            SortedDictionary<decimal, List<decimal>> parentToChildMap = new SortedDictionary<decimal, List<decimal>>();
            Dictionary<decimal, LinkedList<ServiceItem>> partParentMap = new Dictionary<decimal, LinkedList<ServiceItem>>();
            Dictionary<decimal, LinkedList<ServiceItem>> subParentMap = new Dictionary<decimal, LinkedList<ServiceItem>>();
            Dictionary<ConfigTreeItem, decimal> configToIDMap = new Dictionary<ConfigTreeItem, decimal>();
            decimal? topID = null;
            foreach (ConfigItem cfg in list)
            {
                if (!topID.HasValue)
                {
                    topID = cfg.curID;
                }


                if (cfg.ProductType == ProductType.SERVICE)
                {
                    var service = cfg.ToServiceItem();
                    LinkedList<ServiceItem> servicelList = null;
                    if (!partParentMap.TryGetValue(cfg.ParentID, out servicelList))
                    {
                        servicelList = new LinkedList<ServiceItem>();
                        partParentMap[cfg.ParentID] = servicelList;
                    }
                    servicelList.AddLast(service);
                    continue;
                }
                else if (cfg.ProductType == ProductType.SUBSCRIPTION)
                {
                    var service = cfg.ToServiceItem();
                    LinkedList<ServiceItem> servicelList = null;
                    if (!subParentMap.TryGetValue(cfg.ParentID, out servicelList))
                    {
                        servicelList = new LinkedList<ServiceItem>();
                        subParentMap[cfg.ParentID] = servicelList;
                    }
                    servicelList.AddLast(service);
                    continue;
                }

                if (idMap.ContainsKey(cfg.curID))
                {
                    continue;
                }

                var item = cfg.ToTreeItem();

                List<decimal> children = null;
                if (!parentToChildMap.TryGetValue(cfg.ParentID, out children))
                {
                    children = new List<decimal>();
                    parentToChildMap[cfg.ParentID] = children;
                }

                children.Add(cfg.curID);
                idMap[cfg.curID] = item;
                configToIDMap[item] = cfg.curID;
            }

            if (!topID.HasValue)
            {
                return null;
            }

            ConfigTreeItem ret = null;
            if (!idMap.TryGetValue(topID.Value, out ret))
            {
                return null;
            }

            foreach (var parToChildren in parentToChildMap)
            {
                ConfigTreeItem parentItem = null;
                if (idMap.TryGetValue(parToChildren.Key, out parentItem))
                {
                    // With bClearMap false, a row whose ParentID equals its curID is still in
                    // idMap when its own child list is walked, so it can be attached to itself.
                    if (bClearMap)
                    {
                        idMap.Remove(parToChildren.Key);
                    }
                    foreach (var child in parToChildren.Value)
                    {
                        ConfigTreeItem childItem = null;
                        if (idMap.TryGetValue(child, out childItem))
                        {
                            if (child == topID.Value)
                            {
                                continue;
                            }

                            if (parentItem.Children == null)
                            {
                                parentItem.Children = new ConfigTreeItemLinkedList();
                            }
                            parentItem.Children.Add(childItem);
                        }
                    }
                }
            }

            if (bClearMap)
            {
                idMap.Remove(topID.Value);
            }

            FixQtyAndSetServicesAndSubscriptions(ret, configToIDMap, partParentMap, subParentMap, 1);
            return ret;
        }

        /// <summary>
        /// Walks the tree depth first from treeItem. It divides each node's Quantity by Qty, the
        /// parent's quantity before division, and hands the node the services and subscriptions
        /// kept under its id. Qty is always positive here: the root call passes 1 and every
        /// recursive call passes a tempQty that passed the check below, so the division cannot be
        /// by zero.
        /// </summary>
        private static void FixQtyAndSetServicesAndSubscriptions(ConfigTreeItem treeItem, Dictionary<ConfigTreeItem, decimal> configToIDMap, 
                Dictionary<decimal, LinkedList<ServiceItem>> serviceItemMap, Dictionary<decimal, LinkedList<ServiceItem>> subscriptionItemMap, int Qty)
        {
            int tempQty = treeItem.Quantity;
            // A node with zero or negative quantity is left as it is, and so is its whole subtree:
            // no services, subscriptions or quantity changes below it.
            if (tempQty <= 0)
            {
                return;
            }

            // Integer division truncates; with a parent quantity of 4, a child quantity of 8
            // becomes 2 and 6 becomes 1. Children receive tempQty, the undivided value, so with
            // root 2, child 8 and grandchild 16 the child becomes 4 and the grandchild 16 / 8 = 2.
            treeItem.Quantity = treeItem.Quantity / Qty;

            LinkedList<ServiceItem> curItems = null;
            decimal id = 0;
            if (!configToIDMap.TryGetValue(treeItem, out id))
            {
                return;
            }

            // All services under this id become one service tree, and the list is then emptied so
            // a later visit of the same id attaches nothing more.
            if (serviceItemMap.TryGetValue(id, out curItems) && curItems.Count() > 0)
            {
                treeItem.ServiceItem = curItems.ToServiceTree();
                curItems.Clear();
            }

            curItems = null;
            // Only one subscription is taken per visit and removed from the list, so each further
            // visit of the same id would get the next one.
            if (subscriptionItemMap.TryGetValue(id, out curItems) && curItems.Count() > 0)
            {
                treeItem.SubscriptionItem = curItems.First();
                curItems.RemoveFirst();
            }

            if (treeItem.Children != null)
            {
                foreach (ConfigTreeItem child in treeItem.Children)
                {
                    // tempQty, not the divided Quantity, is passed down, so each child is divided
                    // by its parent's total as it stood in the flat list.
                    FixQtyAndSetServicesAndSubscriptions(child, configToIDMap, serviceItemMap, subscriptionItemMap, tempQty);
                }
            }
        }

        /// <summary>
        /// Converts a non-service row into a tree node. Convert.ToInt32 throws OverflowException if
        /// Qty lies outside the int range. CCWFlags stays null when the row has no SpecialFlags.
        /// </summary>
        private static ConfigTreeItem ToTreeItem(this ConfigItem src)
        {
            ConfigTreeItem ret = new ConfigTreeItem()
            {
                ProductName = src.PartNumber,
                Quantity = Convert.ToInt32(src.Qty),
                IsIncluded = src.IsSystemSelected,
                IPToCPInfo = new IPToCPInfo()
                {
                    StoredConfigPath = src.ConfigPath,
                },
                CCWFlags = src.SpecialFlags == null ? null : new CCWSpecialFlags()
                {
                    Defaulted = src.SpecialFlags.Defaulted,
                    HasRedundancy = src.SpecialFlags.HasRedundancy,
                    Redundant = src.SpecialFlags.Redundant,
                },
                DiscountPercent = src.DiscountPercent,
            };
            
            return ret;
        }

        /// <summary>
        /// Copies the service fields into a ServiceItem; DateRange is rebuilt as the contracts
        /// DateRangeInfo type and stays null when the source has none.
        /// </summary>
        public static ServiceItem ToServiceItem(this ConfigItem src)
        {
            ServiceItem serviceItem = new ServiceItem()
            {
                ProductName = src.PartNumber,
                Description = src.Description,
                SericeDurationYears = src.SericeDurationYears,
                ServiceDurationMonth = src.ServiceDurationMonth,
                ServiceLevelCode = src.ServiceLevelCode,
                Price = src.Price,
                IsSecondary = src.IsSecondaryService,
                DateRange = src.DateRange == null ? null : new DateRangeInfo()
                {
                    StartDate = src.DateRange.StartDate,
                    EndDate = src.DateRange.EndDate,
                    EndDateSupported = src.DateRange.EndDateSupported,
                },
                DiscountPercent = src.DiscountPercent,
            };

            return serviceItem;
        }

        /// <summary>
        /// Copies sync keys from the CORE tree onto the flat items; keys go from tree to list,
        /// never the other way. For a bundle root, the first list item is the bundle itself, and
        /// each top-level branch under it is matched to one child of the tree and handled on its
        /// own.
        /// </summary>
        public static void UpdateSyncKeys(ConfigCoreItemHierarchical tree, IEnumerable<ConfigItem> list)
        {
            Dictionary<decimal, decimal> childParentMap = new Dictionary<decimal, decimal>();
            foreach (ConfigItem item in list)
            {
                childParentMap[item.curID] = item.ParentID;
            }
            // Not a bundle: the whole list is matched against the tree in a single pass.
            if (tree.IsBundleRoot)
            {
                Dictionary<decimal, LinkedList<ConfigItem>> itemMap = new Dictionary<decimal, LinkedList<ConfigItem>>();
                // The first element stands for the bundle root, and its curID is used as the
                // ancestor that each branch must reach.
                ConfigItem global = list.FirstOrDefault();
                if (global == null)
                {
                    return;
                }

                // The bundle item takes the root's keys even when the tree has no children.
                CopySynkKey(global, tree.SyncKeys);
                if (tree.ChildrenList == null)
                {
                    return;
                }

                decimal globalRootID = global.curID;
                foreach (ConfigItem item in list)
                {
                    if (item == global)
                    {
                        continue;
                    }

                    decimal rootId = 0;
                    // Items whose parent chain never reaches the bundle root are left without
                    // keys.
                    if (!GetRootID(childParentMap, item.curID, globalRootID, out rootId))
                    {
                        continue;
                    }

                    LinkedList<ConfigItem> curItemList = null;
                    if (!itemMap.TryGetValue(rootId, out curItemList))
                    {
                        curItemList = new LinkedList<ConfigItem>();
                        itemMap[rootId] = curItemList;
                    }

                    // The branch's top item goes to the front and its descendants behind it, so
                    // FirstOrDefault below yields the item that is matched to a tree child.
                    if (item.curID == rootId)
                    {
                        curItemList.AddFirst(item);
                    }
                    else
                    {
                        curItemList.AddLast(item);
                    }
                }

                foreach (LinkedList<ConfigItem> curItemList in itemMap.Values)
                {
                    ConfigItem curFirst = curItemList.FirstOrDefault();
                    if (curFirst == null)
                    {
                        continue;
                    }
                       
                    // The branch is matched by ConfigPath first; for XAAS items a lookup by
                    // PartNumber among the direct children is used when no path matches.
                    var curChild = tree.ChildrenList.Where(te => te.ConfigPath == curFirst.ConfigPath).FirstOrDefault();
                    if (curChild == null && curFirst.XAASInfo != null)
                    {
                        curChild = tree.ChildrenList?.FirstOrDefault(cur => cur.PartNumber == curFirst.PartNumber);
                    }

                    if (curChild != null)
                    {
                        UpdateSyncKeysSingle(curChild, curItemList);
                    }
                }
            }
            else
            {
                UpdateSyncKeysSingle(tree, list);
            }
        }

        /// <summary>
        /// Climbs from id through childParentMap and returns in ret the ancestor whose parent is
        /// globalRootID. With global 1, item 5 under 3 and 3 under 1, the result is 3 and true. A
        /// direct child of the root returns itself. The result is false with ret 0 when the chain
        /// hits an id with no entry.
        /// </summary>
        private static bool GetRootID(Dictionary<decimal, decimal> childParentMap, decimal id, decimal globalRootID, out decimal ret)
        {
            decimal cur = id;
            decimal parentID;
            while (childParentMap.TryGetValue(cur, out parentID))
            {
                if (parentID == globalRootID)
                {
                    ret = cur;
                    return true;
                }

                cur = parentID;
            }

            ret = 0;
            return false;
        }

        /// <summary>
        /// Matches items to tree nodes in two passes: first the product rows, each recording which
        /// node it matched in idConfigMap, then the SERVICE and SUBSCRIPTION rows, which take the
        /// keys of their parent node's ServiceItem or SubscriptionItem.
        /// </summary>
        private static void UpdateSyncKeysSingle(ConfigCoreItemHierarchical tree, IEnumerable<ConfigItem> list)
        {
            Dictionary<string, ConfigCoreItemHierarchical> configPathMap = new Dictionary<string, ConfigCoreItemHierarchical>();
            // Indexes the tree by ConfigPath so that product rows can be matched by path.
            Fill(configPathMap, tree);

            Dictionary<decimal, decimal> childParentMap = new Dictionary<decimal, decimal>();
            Dictionary<decimal, ConfigCoreItemHierarchical> idConfigMap = new Dictionary<decimal, ConfigCoreItemHierarchical>();

            foreach (var item in list)
            {
                // A product row with a path is matched by that path. If none matches and the row
                // carries XAAS info, it is matched by PartNumber to the tree root or one of its
                // direct children only, not deeper nodes.
                if (!string.IsNullOrEmpty(item.ConfigPath) && item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION)
                {
                    ConfigCoreItemHierarchical curConfigItem = null;
                    if (configPathMap.TryGetValue(item.ConfigPath, out curConfigItem))
                    {
                        CopySynkKey(item, curConfigItem.SyncKeys);
                        idConfigMap[item.curID] = curConfigItem;
                    }
                    else if (item.XAASInfo != null)
                    {
                        if (item.PartNumber == tree.PartNumber)
                        {
                            CopySynkKey(item, tree.SyncKeys);
                            idConfigMap[item.curID] = tree;
                        }
                        else
                        {
                            curConfigItem = tree.ChildrenList?.FirstOrDefault(cur1 => cur1.PartNumber == item.PartNumber);
                            if(curConfigItem != null)
                            {
                                CopySynkKey(item, curConfigItem.SyncKeys);
                                idConfigMap[item.curID] = curConfigItem;
                            }
                        }
                    }
                }
                else if (item.ProductType != ProductType.SERVICE 
                    && item.ProductType != ProductType.SUBSCRIPTION
                    && item.ParentID == 0
                    && tree.PartNumber == item.PartNumber)
                {
                    // A product row without a ConfigPath is matched only when it is a top-level
                    // row (ParentID 0) with the same part number as the tree root.
                    CopySynkKey(item, tree.SyncKeys);
                    idConfigMap[item.curID] = tree;
                }

                childParentMap[item.curID] = item.ParentID;
            }

            // Runs after the first pass because a service row's keys come from the node its parent
            // matched there; rows whose parent did not match are skipped.
            foreach (var item in list)
            {
                if (item.ProductType == ProductType.SERVICE 
                    || item.ProductType == ProductType.SUBSCRIPTION)
                {
                    decimal parentID = 0;
                    if (!childParentMap.TryGetValue(item.curID, out parentID))
                    {
                        continue;
                    }

                    ConfigCoreItemHierarchical curConfigItem = null;
                    if (!idConfigMap.TryGetValue(parentID, out curConfigItem))
                    {
                        continue;
                    }

                    // Keys are copied only when the matched node already holds a service or
                    // subscription item; otherwise the row keeps what it had.
                    if (item.ProductType == ProductType.SERVICE && curConfigItem.ServiceItem != null)
                    {
                        CopySynkKey(item, curConfigItem.ServiceItem.SyncKeys);
                    }

                    if (item.ProductType == ProductType.SUBSCRIPTION && curConfigItem.SubscriptionItem != null)
                    {
                        CopySynkKey(item, curConfigItem.SubscriptionItem.SyncKeys);
                    }
                }
            } 
        }

        /// <summary>
        /// Overwrites item.SyncKeys with a new list holding the same strings in the same order, so
        /// the item and the tree do not share one list; a null source sets the item's keys to null.
        /// </summary>
        private static void CopySynkKey(ConfigItem item, LinkedList<string> synkKeys)
        {
            item.SyncKeys = null;
            if (synkKeys != null)
            {
                item.SyncKeys = new LinkedList<string>();
                foreach (string key in synkKeys)
                {
                    item.SyncKeys.AddLast(key);
                }
            }
        }

        /// <summary>
        /// Adds cur and its descendants to the map by ConfigPath, depth first. The first node with
        /// a given path wins. Descent stops at a node whose path is empty or already present, so
        /// nodes below it are not indexed.
        /// </summary>
        private static void Fill(Dictionary<string, ConfigCoreItemHierarchical> configPathMap, ConfigCoreItemHierarchical cur)
        {
            if (string.IsNullOrEmpty(cur.ConfigPath))
            {
                return;
            }

            if (configPathMap.ContainsKey(cur.ConfigPath))
            {
                return;
            }

            configPathMap[cur.ConfigPath] = cur;
            if (cur.ChildrenList == null)
            {
                return;
            }

            foreach (var child in cur.ChildrenList)
            {
                Fill(configPathMap, child);
            }
        }

        /// <summary>
        /// Gives the display text for a location type; "Sold To" has a space, and any other value
        /// returns null.
        /// </summary>
        private static string LocationTypeToString(BeldeTia.Contract.CCWLocationType locationType)
        {
            switch (locationType)
            {
                case BeldeTia.Contract.CCWLocationType.Install:
                    return "Install";
                case BeldeTia.Contract.CCWLocationType.Billing:
                    return "Billing";
                case BeldeTia.Contract.CCWLocationType.Shipping:
                    return "Shipping";
                case BeldeTia.Contract.CCWLocationType.SoldTo:
                    return "Sold To";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Inverse of LocationTypeToString; null and any unknown text, including a different
        /// casing, fall back to Install.
        /// </summary>
        private static BeldeTia.Contract.CCWLocationType StringToLocationType(string locartipnStr)
        {
            if (locartipnStr == null)
            {
                return BeldeTia.Contract.CCWLocationType.Install;
            }

            switch (locartipnStr)
            {
                case "Install":
                    return BeldeTia.Contract.CCWLocationType.Install;
                case "Billing":
                    return BeldeTia.Contract.CCWLocationType.Billing;
                case "Shipping":
                    return BeldeTia.Contract.CCWLocationType.Shipping;
                case "Sold To":
                    return BeldeTia.Contract.CCWLocationType.SoldTo;
                default:
                    return BeldeTia.Contract.CCWLocationType.Install;
            }
        }

        /// <summary>
        /// These four converters pass the call on to TranslatorBase unchanged.
        /// </summary>
        public static Solbetia.Foundation.Configurator.ConfigurationServiceContract.NLocation GenerateNLocation(BeldeTia.Contract.CCWLocation location)
        {
            return Solbetia.CCWCrossContractTranslatorBase.TranslatorBase.GenerateNLocation(location);
        }

        public static Solbetia.Foundation.Configurator.ConfigurationServiceContract.NLocationSet GenerateNLocationSet(BeldeTia.Contract.CCWLocationSet set)
        {
            return Solbetia.CCWCrossContractTranslatorBase.TranslatorBase.GenerateNLocationSet(set);
        }

        public static BeldeTia.Contract.CCWLocation GenerateCCWLocation(Solbetia.Foundation.Configurator.ConfigurationServiceContract.NLocation location)
        {
            return Solbetia.CCWCrossContractTranslatorBase.TranslatorBase.GenerateCCWLocation(location);
        }

        public static BeldeTia.Contract.CCWLocationSet GenerateCCWLocationSet(Solbetia.Foundation.Configurator.ConfigurationServiceContract.NLocationSet set)
        {
            return Solbetia.CCWCrossContractTranslatorBase.TranslatorBase.GenerateCCWLocationSet(set);
        }

        /// <summary>
        /// Creates a CORETranslator on the given communicator and lets it build the initial XAAS
        /// request from request and productModel; errors come back through errResponse.
        /// </summary>
        public static XDocument CreateInitialXAASRequest(ConfigSetRequestParam param, ICommunicator communicator, bool bUseSystemCridentals,
            string productModel, CORETranslatorRequest request, ref CORETranslatorResponse errResponse)
        {
            var translator = new CORETranslator(communicator, null);
            return translator.CreateIntialXAASRequestByCORE(request, productModel, ref errResponse);
        }

        /// <summary>
        /// Builds XAAS requests for the list's XAAS items, turns the list into a CORE tree, and
        /// then either returns only the debug data for an XAAS top-level item or runs the
        /// translation. Returns null when param has no price list info or its PLID is 0.
        /// </summary>
        public static CORETranslatorResponse ExtractCOREResponse(IEnumerable<ConfigItem> list, ICommunicator communicator, ConfigSetRequestParam param)
        {
            CORETranslatorResponse ret = null;
            ConfigTreeItem tree = null;
            // top is the first top-level row carrying XAAS info; when it is present no translation
            // is run further down.
            var top = list == null ? null : list.FirstOrDefault(cur => cur.ParentID == 0 && cur.XAASInfo != null);
            if (param?.PriceListInfo == null)
            {
                return null;
            }

            int plID = param.PriceListInfo.PLID;
            if (plID == 0)
            {
                return null;
            }

            CORETranslator transalator = new CORETranslator(communicator, null) { IsCOREDebug = true, IsImportMode = true };
            var root = list == null ? null : list.FirstOrDefault(cur => cur.ParentID == 0);
            Dictionary<ConfigItem, string> xaasRequests = new Dictionary<ConfigItem, string>();
            Dictionary<ConfigItem, string> xaasErrorLog = new Dictionary<ConfigItem, string>();
            if (root != null)
            {
                // Only items with XAAS terms get a request. ToList takes a snapshot of them before
                // the loop starts changing their XAASInfo.
                foreach (var xaasItem in list.Where(cur => cur.XAASInfo?.Terms != null).ToList())
                {
                    string xaasReq = null;
                    string xaasLog = null;
                    // A missing service country is filled in from the root's install location,
                    // which may itself be null.
                    if (string.IsNullOrEmpty(xaasItem.XAASInfo.ServiceToCountry))
                    {
                        xaasItem.XAASInfo.ServiceToCountry = root.InstallLocation?.CountryCode;
                    }

                    // bRoot is true for a direct child of a bundle root. Those items, and
                    // top-level items that are not bundles, get a full selection built from the
                    // item plus its direct children; any other XAAS item gets a bare node built
                    // only from its XAASInfo.
                    bool bRoot = root.ProductType == ProductType.BUNDLE && xaasItem.ParentID == root.curID;
                    if (bRoot || xaasItem.ParentID == 0 && xaasItem.ProductType != ProductType.BUNDLE)
                    {
                        XAASHelper.GetXAASSelection(param, xaasItem, bRoot, new List<ConfigItem>() { xaasItem }.Union(list.Where(cur => cur.ParentID == xaasItem.curID)).ToList(),
                            plID, communicator as TokenBasedCommunicator, ref xaasReq, ref xaasLog);
                    }
                    else
                    {
                        xaasReq = XAASHelper.CreateXAASNode(xaasItem.XAASInfo).ToString();
                    }

                    // Empty results are not stored, so such items get no request on the tree.
                    // Dictionary.Add throws ArgumentException if the same ConfigItem instance
                    // occurs twice in the list.
                    if (!string.IsNullOrEmpty(xaasReq))
                    {
                        xaasRequests.Add(xaasItem, xaasReq);
                        xaasErrorLog.Add(xaasItem, xaasLog);
                    }
                }
            }

            // The request map is keyed by the same instances as the list, so ToBasicCoreTree can
            // attach each request to its node.
            tree = ToBasicCoreTree(list, xaasRequests);
            var req = new CORETranslatorRequest()
            {
                PriceListId = plID,
                Root = tree,
            };

            ret = null;
            // With an XAAS top item the response holds only the selection request as
            // DebugSelections and the log as DebugOptionTree; nothing is translated.
            if (top != null)
            {
                string xaasSelectionResult = null;
                string xaasNameLog = null;
                ret = new CORETranslatorResponse();
                if (xaasRequests.TryGetValue(top, out xaasSelectionResult))
                {
                    ret.DebugSelections = xaasSelectionResult;
                }

                if (xaasErrorLog.TryGetValue(top, out xaasNameLog))
                {
                    ret.DebugOptionTree = xaasNameLog;
                }
            }
            else
            {
                // A tree that already carries an XAAS request is not translated at this step,
                // which leaves ret null.
                ret = req.Root != null && req.Root.HasXAASReq() ? null : transalator.Translate(req);
                // A null result or one without DebugOptionTree triggers a second Translate on a
                // fresh translator with the same debug and import settings.
                if (ret == null || string.IsNullOrEmpty(ret.DebugOptionTree))
                {
                    transalator = new CORETranslator(communicator, null) { IsCOREDebug = true, IsImportMode = true };
                    ret = transalator.Translate(req);
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs again a translation that failed for lack of a dynamic XAAS request or returned
        /// nothing. When ret reports DynamicXAASRequired, request.Root gets an XAAS request
        /// restored from its stored JSON or newly built, and Translate runs on the chosen
        /// communicator. The result carries OverridedByAlterCommunicator. Returns ret unchanged
        /// when there is nothing to do.
        /// </summary>
        public static CORETranslatorResponse UpdateRequestAndRerunIfRequired(CORETranslatorRequest request, ICommunicator orgCommunicator,
            ICommunicator paramCommunicator, CORETranslatorResponse ret, Func<ICommunicator, CORETranslator> transaltorCreator)
        {
            ICommunicator curCommunicator = null;
            bool bOverridedByAlterCommunicator = false;
            // The XAAS-capable original communicator is preferred; otherwise paramCommunicator is
            // used and the override flag is set. The result is null when neither exists.
            curCommunicator = ChooseCommunicator(orgCommunicator, paramCommunicator, out bOverridedByAlterCommunicator);
            if (ret != null && ret.Error?.FailureReason == TranslateFailureReason.DynamicXAASRequired
                       && (paramCommunicator != null || (orgCommunicator != null && orgCommunicator.SupportXAAS())))
            {
                string json = request?.Root?.XAASJson;
                string err = null;
                // Without stored JSON the request must be built live, which needs the RequestParam
                // of a TokenBasedCommunicator.
                if (string.IsNullOrEmpty(json))
                {
                    var tokenBasedCommunicator = (curCommunicator as TokenBasedCommunicator);
                    var param = tokenBasedCommunicator?.RequestParam;
                    if (param != null)
                    {
                        curCommunicator = ChooseCommunicator(orgCommunicator, paramCommunicator, out bOverridedByAlterCommunicator);
                        CORETranslatorResponse error = null;
                        var xaasRequest = CreateInitialXAASRequest(param, curCommunicator, param != null && (curCommunicator as TokenBasedCommunicator).CanUseSystemCridentals(),
                            ret?.Error?.ProductModel, request, ref error);
                        // An error is returned only when no request was built at all; a built
                        // request together with an error still goes on.
                        if (xaasRequest == null && error != null)
                        {
                            return error;
                        }

                        if(xaasRequest != null)
                        {
                            err = xaasRequest.ToString();
                            request.Root.XAASRequest = err;
                        }
                    }
                    else
                    {
                        // No request can be built without a RequestParam, so the failed response
                        // is returned as it is.
                        return ret;
                    }
                }
                else
                {
                    // Stored JSON is turned back into the XAAS XML using the request's price list
                    // and the root's install country.
                    err = XAASHelper.RestoreXMLFromJSON(json, request.PriceListId, request.Root?.InstallCountry);
                    request.Root.XAASRequest = err;
                }
            }
            else if (orgCommunicator != null && orgCommunicator.SupportXAAS())
            {
                // The original communicator supports XAAS and the failure was not about dynamic
                // XAAS, so a rerun would not change anything.
                return ret;
            }

            // Null results, empty CORE responses and XAAS-required failures are the cases rerun;
            // any other response is returned as it is.
            if (ret == null || ret.Error?.IsEmptyCOREResponse == true || ret?.Error?.FailureReason == TranslateFailureReason.DynamicXAASRequired)
            {
                if (paramCommunicator != null || (orgCommunicator != null && orgCommunicator.SupportXAAS()))
                {
                    // The caller's factory may supply the translator; a null factory or a null
                    // result falls back to a debug CORETranslator on the chosen communicator.
                    var trans = transaltorCreator?.Invoke(curCommunicator);
                    if (trans == null)
                    {
                        trans = new CORETranslator(curCommunicator, null) { IsCOREDebug = true };
                    }
                    CORETranslatorResponse temp = trans.Translate(request);
                    if (temp != null)
                    {
                        // Records whether the rerun used paramCommunicator instead of the
                        // original; a null result from Translate returns the earlier ret.
                        temp.OverridedByAlterCommunicator = bOverridedByAlterCommunicator;
                        return temp;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns orgCommunicator only when it is non-null and reports XAAS support; in every
        /// other case returns paramCommunicator, even null, and sets the flag to true.
        /// </summary>
        private static ICommunicator ChooseCommunicator(ICommunicator orgCommunicator, ICommunicator paramCommunicator, out bool bOverridedByAlterCommunicator)
        {
            ICommunicator curCommunicator = null;
            if (orgCommunicator != null && orgCommunicator.SupportXAAS())
            {
                curCommunicator = orgCommunicator;
                bOverridedByAlterCommunicator = false;
            }
            else
            {
                curCommunicator = paramCommunicator;
                bOverridedByAlterCommunicator = true;
            }

            return curCommunicator;
        }
    }
}
