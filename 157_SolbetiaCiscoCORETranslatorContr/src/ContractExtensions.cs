/*
 * Extension helpers that link a requested configuration tree (ConfigTreeItem) to the translator's
 * flat results (ConfigCoreItem) and hierarchical results (ConfigCoreItemHierarchical).
 * UpdateResponse first compares per-part quantity totals and service sync keys between the request
 * and the response in both directions, and records shortfalls and surpluses in an
 * UnmatchTranslatorError. It then substitutes a single placeholder item when the response came
 * back empty. Other helpers prune result sync keys down to request parent-child links, locate
 * items by config and container path, merge service items and their sync keys, write fixed
 * quantities as XML, and rebuild a request tree from a hierarchical result with quantities made
 * relative to each parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.CiscoCORE.Translator.Contracts.Extensions
{
    public static class ContractExtensions
    {
        public static ConfigCoreItemKey GetConfigCoreItemKey(this ConfigCoreItem obj)
        {
            // When SequencePerIndex is positive the selection part is zeroed, so items that share
            // a per-index sequence get the same key. For example, (selection 5, per-index 3) and
            // (selection 7, per-index 3) both become (0, 3).
            return new ConfigCoreItemKey() { SelectionSequense = obj.SequencePerIndex > 0 ? 0 : obj.SelectionSequense, SequencePerIndex = obj.SequencePerIndex };
        }

        public static ConfigCoreItemKey GetContainerConfigCoreItemKey(this ConfigCoreItem obj)
        {
            // Built from the container sequences, so it can be matched against the item key of the
            // containing item.
            return new ConfigCoreItemKey() { SelectionSequense = obj.ContainerSequence, SequencePerIndex = obj.ContainerSequencePerIndex };
        }

        public static void FillErrorInfo(this CORETranslatorResponse ret, ConfigTreeItem item)
        {
            // Request totals come from the tree, with quantities multiplied down the hierarchy;
            // response totals come from the flat items. Both are keyed by product name or part
            // number.
            Dictionary<string, decimal> src = GenerateCheckMap(item);
            Dictionary<string, decimal> check = GenerateCheckMap(ret.Items);
            // Parts whose requested total exceeds the response total, or null when there are none.
            Dictionary<string, decimal> missingPartsResult = CheckMissingParts(src, check);
            LinkedList<string> missingServices = GetMissingServices(ret, item);
            // The error is raised on missing parts or missing services alone, so either field of
            // the info can be null. A pre-existing error of another type is replaced by a new
            // UnmatchTranslatorError.
            if (missingPartsResult != null || missingServices != null)
            {
                UnmatchTranslatorError err = ret.Error as UnmatchTranslatorError;
                if (err == null)
                {
                    ret.Error = err = new UnmatchTranslatorError();
                }
                if (err == null)
                {
                    return;
                }
                err.UnresolvedPartsInfo = new UnresolvedPartsTranslatorInfo() { QtyMap = missingPartsResult, MissingServices = missingServices };
            }
            // The same comparison reversed gives the parts the response has beyond what was
            // requested.
            missingPartsResult = CheckMissingParts(check, src);
            if (missingPartsResult != null)
            {
                UnmatchTranslatorError err = ret.Error as UnmatchTranslatorError;
                if (err == null)
                {
                    ret.Error = err = new UnmatchTranslatorError();
                }
                if (err == null)
                {
                    return;
                }
                err.ExtraPartsInfo = new ExtraPartsTranslatorInfo() { QtyMap = missingPartsResult };
            }

            // Set whenever any error exists, including one that was already present before this
            // call and is not a mismatch.
            if (ret.Error != null)
            {
                ret.Error.Item = item;
            }
        }

        private static Dictionary<string, decimal> GenerateCheckMap(ConfigTreeItem item)
        {
            Dictionary<string, decimal> ret = new Dictionary<string, decimal>();
            if (item != null)
            {
                // The root starts with a multiplier of 1.
                FillCheckMap(item, ret, 1);
            }
            return ret;
        }

        private static void FillCheckMap(ConfigTreeItem item, Dictionary<string, decimal> map, int qty)
        {
            if (item == null || map == null)
            {
                return;
            }
            // q is the product of this node's quantity and those of all its ancestors. For
            // example, a root with quantity 2 and a child with quantity 3 count the child as 6.
            int q = qty * item.Quantity;
            // Included items add nothing themselves, but their children are still visited with the
            // multiplied quantity.
            if (!item.IsIncluded)
            {
                decimal cnt;
                cnt = 0;
                if (!map.TryGetValue(item.ProductName, out cnt))
                {
                    cnt = 0;
                }
                cnt += q;
                map[item.ProductName] = cnt;
            }
            if (item.Children == null)
            {
                return;
            }

            foreach (var c in item.Children)
            {
                FillCheckMap(c, map, q);
            }
        }

        private static Dictionary<string, decimal> GenerateCheckMap(IEnumerable<ConfigCoreItem> col)
        {
            //Sum up all products by names, exclude DISTI
            Dictionary<string, decimal> checkMap = new Dictionary<string, decimal>();
            if (col == null)
            {
                return checkMap;
            }
            foreach (ConfigCoreItem ci in col)
            {
                if (ci.ProductType == ProductType.DISTI)
                {
                    continue;
                }

                decimal j;
                j = 0;
                // Quantities of repeated part numbers are summed into one entry.
                if (!checkMap.TryGetValue(ci.PartNumber, out j))
                {
                    j = 0;
                }
                j += ci.Qty;
                checkMap[ci.PartNumber] = j;
            }
            return checkMap;
        }

        /// <summary>
        /// Records, for each child sync key, the sync key of its parent. A node without a sync key
        /// stops the walk, so nothing under it is recorded. When a child key appears twice, the
        /// last parent seen wins.
        /// </summary>
        private static void CollectSynkKeysRelation(ConfigTreeItem treeItem, Dictionary<string, string> idchildparentMap)
        {
            if (treeItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(treeItem.SyncKey))
            {
                return;
            }
            if (treeItem.Children == null || !treeItem.Children.Any())
            {
                return;
            }
            foreach (ConfigTreeItem ts in treeItem.Children)
            {
                if (!string.IsNullOrEmpty(ts.SyncKey))
                {
                    idchildparentMap[ts.SyncKey] = treeItem.SyncKey;
                    CollectSynkKeysRelation(ts, idchildparentMap);
                }
            }
        }

        /// <summary>
        /// On each child in the result tree, keeps only the sync keys whose request parent key is
        /// present on that child's result parent. For example, with request A("1") → B("2") and a
        /// result child holding {"2","9"} under a parent holding {"1"}, "2" stays and "9" is
        /// removed. The root's own keys are never changed.
        /// </summary>
        public static void UpdateSyncKeys(ConfigTreeItem srcItem, ConfigCoreItemHierarchical resTree)
        {
            Dictionary<string, string> idchildparentMap = new Dictionary<string, string>();
            CollectSynkKeysRelation(srcItem, idchildparentMap);
            UpdateSyncKeys(idchildparentMap, resTree);
        }

        public static void UpdateSyncKeys(Dictionary<string, string> idchildparentMap, ConfigCoreItemHierarchical resTree)
        {
            if (resTree.ChildrenList == null)
            {
                return;
            }

            foreach (ConfigCoreItemHierarchical t in resTree.ChildrenList)
            {
                if (t.SyncKeys != null)
                {
                    List<string> nonParentSyncKeys = new List<string>();
                    foreach (string ts in t.SyncKeys)
                    {
                        string parentSyncKey = null;
                        // A key is dropped when it has no recorded parent, when the result parent
                        // has no keys, or when the parent key is missing from the result parent.
                        if (!idchildparentMap.TryGetValue(ts, out parentSyncKey)
                            || resTree.SyncKeys == null
                            || !resTree.SyncKeys.Contains(parentSyncKey))
                        {
                            nonParentSyncKeys.Add(ts);
                        }
                    }

                    // Removal runs after the scan, because changing SyncKeys while enumerating it
                    // would throw.
                    foreach (string ts in nonParentSyncKeys)
                    {
                        t.SyncKeys.Remove(ts);
                    }
                    // An emptied list is stored as null rather than left empty.
                    if (!t.SyncKeys.Any())
                    {
                        t.SyncKeys = null;
                    }
                }
                // Recursion runs after this child is pruned, so its remaining keys are the parent
                // set its own children are checked against.
                UpdateSyncKeys(idchildparentMap, t);
            }
        }

        /// <summary>
        /// Gathers every service and subscription sync key in the response, then walks the request
        /// tree depth-first and lists each request service or subscription key that is not among
        /// them. Returns null instead of an empty list, which lets FillErrorInfo tell that nothing
        /// is missing.
        /// </summary>
        private static LinkedList<string> GetMissingServices(CORETranslatorResponse ret, ConfigTreeItem item)
        {
            if (ret == null)
            {
                return null;
            }

            HashSet<string> destServices = new HashSet<string>();
            if (ret.Items != null)
            {
                foreach (ConfigCoreItem t in ret.Items)
                {
                    AddSeviceSynkKey(destServices, t.ServiceItem);
                    AddSeviceSynkKey(destServices, t.SubscriptionItem);
                }
            }
            LinkedList<string> list = new LinkedList<string>();
            FillSyncKey(list, destServices, item);
            if (list.Count == 0)
            {
                return null;
            }
            return list;
        }

        private static void FillSyncKey(LinkedList<string> list, HashSet<string> destServices, ConfigTreeItem item)
        {
            if (item == null)
            {
                return;
            }
            // Service and subscription keys of one node come before those of its children, and a
            // key that is missing several times is listed each time.
            UpdateListByServiceItem(list, destServices, item.ServiceItem);
            UpdateListByServiceItem(list, destServices, item.SubscriptionItem);
            if (item.Children != null)
            {
                foreach (ConfigTreeItem ci in item.Children)
                {
                    FillSyncKey(list, destServices, ci);
                }
            }
        }

        private static void UpdateListByServiceItem(LinkedList<string> list, HashSet<string> destServices, ServiceItem item)
        {
            if (item != null && item.SyncKeys != null)
            {
                foreach (string ts in item.SyncKeys)
                {
                    if (!destServices.Contains(ts))
                    {
                        list.AddLast(ts);
                    }
                }
            }
        }

        private static void AddSeviceSynkKey(HashSet<string> destServices, ServiceItem cur)
        {
            if (cur != null && cur.SyncKeys != null)
            {
                foreach (string ts in cur.SyncKeys)
                {
                    if (!destServices.Contains(ts))
                    {
                        destServices.Add(ts);
                    }
                }
            }
        }

        /// <summary>
        /// Returns, for each key in map1, how much its value exceeds the value in map2, with a
        /// missing map2 entry counted as 0. For example, map1 {A:5, B:2} against map2 {A:3, B:4}
        /// gives {A:2}. Returns null rather than an empty map when no key exceeds.
        /// </summary>
        private static Dictionary<string, decimal> CheckMissingParts(Dictionary<string, decimal> map1, Dictionary<string, decimal> map2)
        {
            Dictionary<string, decimal> ret = null;
            foreach (var entry in map1)
            {
                decimal diff;
                diff = 0;
                decimal qty;
                qty = 0;
                if (!map2.TryGetValue(entry.Key, out qty))
                {
                    diff = entry.Value;
                }
                else if (qty < entry.Value)
                {
                    diff = entry.Value - qty;
                }
                // Entries that are equal or smaller, and non-positive values absent from map2, are
                // skipped.
                if (diff <= 0)
                {
                    continue;
                }

                if (ret == null)
                {
                    ret = new Dictionary<string, decimal>();
                }
                ret[entry.Key] = diff;
            }
            return ret;
        }

        /// <summary>
        /// ConfigPath is always taken from the item. ContainerPath is filled only when the
        /// response's first item is a bundle root: it is the ConfigPath of the first response item
        /// whose SequencePerIndex equals the item's ContainerSequencePerIndex, and otherwise stays
        /// empty.
        /// </summary>
        public static CCWLocationKey GetLocationKey(this CORETranslatorResponse response, ConfigCoreItem item)
        {
            CCWLocationKey ret = new CCWLocationKey();
            if (response == null || response.Items == null || response.Items.Count == 0 || item == null)
            {
                // Returns null, not an empty key, when there is no response, no items, or no item.
                return null;
            }
            ConfigCoreItem cur = response.Items.First();
            ret.ConfigPath = item.ConfigPath;
            ret.ContainerPath = string.Empty;
            ret.CCWFlags = item.CCWFlags;
            if (cur.IsBundleRoot)
            {
                var list = response.Items.Where(q => { return q.SequencePerIndex == item.ContainerSequencePerIndex; });
                if (list != null && list.Count() > 0)
                {
                    ConfigCoreItem container = list.First();
                    if (container == cur)
                    {
                        // When the container is the bundle root itself, the item's own path is
                        // used as the container path.
                        ret.ContainerPath = item.ConfigPath;
                    }
                    else
                    {
                        ret.ContainerPath = container.ConfigPath;
                    }

                }
            }
            return ret;
        }

        public static void AddSyncKeys(this ServiceItem dest, ServiceItem src)
        {
            // Appends every source key, even ones already in dest.
            AddSyncKeys(dest, src, false);
        }

        /// <summary>
        /// Acts only when both items name the same product. It merges sync keys without duplicates,
        /// then pairs each secondary service in dest with the first source secondary of the same
        /// product name and merges those recursively.
        /// </summary>
        public static void UpdateSyncKeys(this ServiceItem dest, ServiceItem src)
        {
            if (dest == null || src == null)
            {
                return;
            }

            if (dest.ProductName != src.ProductName)
            {
                return;
            }

            AddSyncKeys(dest, src, true);

            if (dest.SecondaryServices != null && src.SecondaryServices != null)
            {
                foreach (var d in dest.SecondaryServices)
                {
                    var cur = src.SecondaryServices.FirstOrDefault(q => q.ProductName == d.ProductName);
                    if (cur != null)
                    {
                        UpdateSyncKeys(d, cur);
                    }
                }
            }
        }

        /// <summary>
        /// src must not be null. dest.SyncKeys is created on demand, and duplicates are skipped
        /// only when noDuplication is true.
        /// </summary>
        public static void AddSyncKeys(this ServiceItem dest, ServiceItem src, bool noDuplication)
        {
            if (src.SyncKeys == null)
            {
                return;
            }
            if (dest.SyncKeys == null)
            {
                dest.SyncKeys = new LinkedList<string>();
            }
            foreach (string ts in src.SyncKeys)
            {
                if (!noDuplication || !dest.SyncKeys.Contains(ts))
                {
                    dest.SyncKeys.AddLast(ts);
                }
            }
        }

        /// <summary>
        /// Collects all sync keys found on response items and on their service and subscription
        /// items, then lists the request tree keys that are absent from them, in depth-first order.
        /// Both request and resp must be non-null; a null response Items just means every request
        /// key is unmatched.
        /// </summary>
        public static IEnumerable<string> GetUnmatchedKeys(CORETranslatorRequest request, CORETranslatorResponse resp)
        {
            HashSet<string> col = new HashSet<string>();
            if (resp.Items != null)
            {
                foreach (ConfigCoreItem citem in resp.Items)
                {
                    if (citem.SyncKeys != null)
                    {
                        foreach (string csk in citem.SyncKeys)
                        {
                            if (!col.Contains(csk))
                            {
                                col.Add(csk);
                            }
                        }
                    }
                    if (citem.ServiceItem != null && citem.ServiceItem.SyncKeys != null)
                    {
                        foreach (string csk in citem.ServiceItem.SyncKeys)
                        {
                            if (!col.Contains(csk))
                            {
                                col.Add(csk);
                            }
                        }
                    }
                    if (citem.SubscriptionItem != null && citem.SubscriptionItem.SyncKeys != null)
                    {
                        foreach (string csk in citem.SubscriptionItem.SyncKeys)
                        {
                            if (!col.Contains(csk))
                            {
                                col.Add(csk);
                            }
                        }
                    }
                }
            }
            List<string> ret = new List<string>();
            if (request.Root != null)
            {
                Fill(request.Root, col, ret);
            }
            return ret;
        }

        private static void Fill(ConfigTreeItem treeItem, HashSet<string> col, List<string> ret)
        {
            // Only non-included nodes report their own key. When that key is unmatched, the node's
            // services and its whole subtree are skipped, so keys below it are not reported
            // separately.
            if (!string.IsNullOrEmpty(treeItem.SyncKey) && !treeItem.IsIncluded)
            {
                if (!col.Contains(treeItem.SyncKey))
                {
                    ret.Add(treeItem.SyncKey);
                    return;
                }
            }
            if (treeItem.ServiceItem != null && treeItem.ServiceItem.SyncKeys != null)
            {
                foreach (string s in treeItem.ServiceItem.SyncKeys)
                {
                    if (!col.Contains(s))
                    {
                        ret.Add(s);
                    }
                }
            }
            if (treeItem.SubscriptionItem != null && treeItem.SubscriptionItem.SyncKeys != null)
            {
                foreach (string s in treeItem.SubscriptionItem.SyncKeys)
                {
                    if (!col.Contains(s))
                    {
                        ret.Add(s);
                    }
                }
            }
            if (treeItem.Children != null)
            {
                foreach (ConfigTreeItem ci in treeItem.Children)
                {
                    Fill(ci, col, ret);
                }
            }
        }

        /// <summary>
        /// Keys that Convert.ToInt32 rejects are dropped silently, and a null entry becomes 0. For
        /// example, {"12","x","7"} gives [12, 7]; a null sequence gives an empty list.
        /// </summary>
        public static IEnumerable<int> ToIntList(this IEnumerable<string> SyncKeys)
        {
            List<int> list = new List<int>();
            if (SyncKeys == null)
            {
                return list;
            }
            foreach (string sk in SyncKeys)
            {
                try
                {
                    list.Add(System.Convert.ToInt32(sk));
                }
                catch
                {
                    //do nothing
                }
            }
            return list;
        }

        public static int TotalDurationMonth(this ServiceItem si)
        {
            if (si == null)
            {
                return 0;
            }
            // For example, 2 years and 3 months give 27.
            return si.SericeDurationYears * 12 + si.ServiceDurationMonth;
        }

        /// <summary>
        /// Depth-first search that returns the first node, in pre-order, whose ConfigPath matches.
        /// root must not be null.
        /// </summary>
        private static ConfigCoreItemHierarchical Find(ConfigCoreItemHierarchical root, string configPath)
        {
            if (root.ConfigPath == configPath)
            {
                return root;
            }

            if (root.ChildrenList == null)
            {
                return null;
            }

            foreach (ConfigCoreItemHierarchical kid in root.ChildrenList)
            {
                var ret = Find(kid, configPath);
                if (ret != null)
                {
                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// Below a bundle root, only the root and its direct children are compared with ConfigPath.
        /// The first child whose path equals ContainerPath ends the scan, and its subtree is
        /// searched for ConfigPath, returning null if it is not there. Non-bundle roots are
        /// searched in full. key must not be null.
        /// </summary>
        public static ConfigCoreItemHierarchical Find(this ConfigCoreItemHierarchical root, CCWLocationKey key)
        {
            if (root == null)
            {
                return null;
            }
            if (root.IsBundleRoot)
            {
                if (root.ConfigPath == key.ConfigPath)
                {
                    return root;
                }
                if (root.ChildrenList == null)
                {
                    return null;
                }
                foreach (ConfigCoreItemHierarchical kid in root.ChildrenList)
                {
                    if (kid.ConfigPath == key.ConfigPath)
                    {
                        return kid;
                    }
                    if (kid.ConfigPath == key.ContainerPath)
                    {
                        return Find(kid, key.ConfigPath);
                    }
                }
                return null;
            }
            else
            {
                return Find(root, key.ConfigPath);
            }
        }

        /// <summary>
        /// Produces a fixedItems element carrying a bundleName attribute, with one item element per
        /// entry in dictionary enumeration order. Each item holds configPath and compoundPath (from
        /// ContainerPath) only when those are non-empty, plus qty. For example, it yields
        /// &lt;fixedItems
        /// bundleName="B"&gt;&lt;item&gt;&lt;configPath&gt;p&lt;/configPath&gt;&lt;qty&gt;2&lt;/qty&gt;&lt;/item&gt;&lt;/fixedItems&gt;.
        /// A null or empty map gives an empty string.
        /// </summary>
        public static string FixedItemsToXML(this Dictionary<CCWLocationKey, int> map, string bundleName)
        {
            if (map == null || map.Count == 0)
            {
                return string.Empty;
            }
            if (bundleName == null)
            {
                bundleName = string.Empty;
            }
            XElement rootNode = new XElement("fixedItems", new XAttribute("bundleName", bundleName));
            foreach (var entry in map)
            {
                XElement node = new XElement("item");
                rootNode.Add(node);
                if (!string.IsNullOrEmpty(entry.Key.ConfigPath))
                {
                    node.Add(new XElement("configPath") { Value = entry.Key.ConfigPath });
                }
                if (!string.IsNullOrEmpty(entry.Key.ContainerPath))
                {
                    node.Add(new XElement("compoundPath") { Value = entry.Key.ContainerPath });
                }
                node.Add(new XElement("qty") { Value = entry.Value.ToString() });
            }
            return rootNode.ToString();
        }

        public static void FillNonCoreInfo(this CORETranslatorResponse ret, ConfigTreeItem item)
        {
            //remove information and use only default productname/qty from item
            if (ret.Items == null || ret.Items.Count == 0)
            {
                // Applies only to an empty response and only when the request item allows it. The
                // response then holds a single UNKNOWN item built from the request's ProductName
                // and Quantity, the request sync key is copied, and debug data is cleared. item
                // must not be null here.
                if (item.CouldProceedNonCoreLogic)
                {
                    ConfigCoreItem map = new ConfigCoreItem()
                    {
                        ParentID = 0,
                        PartNumber = item.ProductName,
                        Qty = item.Quantity,
                        ProductType = ProductType.UNKNOWN,
                    };
                    if (item.SyncKey != null)
                    {
                        map.SyncKeys = new LinkedList<string>();
                        map.SyncKeys.AddLast(item.SyncKey);
                    }
                    ret.Items = new LinkedList<ConfigCoreItem>();
                    ret.Items.AddLast(map);
                    ret.SyncKey = item.SyncKey;
                    ret.DebugOptionTree = null;
                    ret.DebugSelections = null;
                }
            }
        }

        public static void UpdateResponse(this CORETranslatorResponse ret, ConfigTreeItem item)
        {
            // The mismatch check must run first. Otherwise an empty response would be compared
            // against the placeholder item that FillNonCoreInfo inserts.
            FillErrorInfo(ret, item);
            FillNonCoreInfo(ret, item);
        }

        /// <summary>
        /// The first non-secondary item becomes the root, and every secondary item is appended to
        /// its SecondaryServices, which changes that instance, so a repeated call appends the
        /// secondaries again. Other primaries after the first are ignored. When there is no
        /// primary, the result is null and the secondaries are dropped.
        /// </summary>
        public static ServiceItem ToServiceTree(this IEnumerable<ServiceItem> list)
        {
            if (list == null)
            {
                return null;
            }
            ServiceItem st = list.Where(cur => { return !cur.IsSecondary; }).FirstOrDefault();
            if (st != null)
            {
                var lst = list.Where(cur => { return cur.IsSecondary; });
                foreach (ServiceItem s in lst)
                {
                    if (st.SecondaryServices == null)
                    {
                        st.SecondaryServices = new LinkedList<ServiceItem>();
                    }
                    st.SecondaryServices.AddLast(s);
                }
            }
            return st;
        }

        public static bool AddServiceItem(this ConfigTreeItem treeItem, ServiceItem si)
        {
            if (treeItem == null || si == null)
            {
                return false;
            }
            if (treeItem.ServiceItem != null)
            {
                // An existing service is kept against a new primary that carries a level code or
                // product name; a primary with both empty replaces it.
                if (!string.IsNullOrEmpty(si.ServiceLevelCode) || !string.IsNullOrEmpty(si.ProductName))
                {
                    if (!si.IsSecondary)
                    {
                        return false;
                    }
                }
            }
            ServiceItem si1 = treeItem.ServiceItem;
            if (!si.IsSecondary)
            {
                treeItem.ServiceItem = si;
                // When a primary replaces an earlier one, the earlier secondaries move to the new
                // primary and the old list is cleared. Comparing si1 with si avoids enumerating
                // and appending to the same list and then clearing it.
                if (si1 != null && si1 != si && si1.SecondaryServices != null)
                {
                    foreach (ServiceItem s in si1.SecondaryServices)
                    {
                        if (treeItem.ServiceItem.SecondaryServices == null)
                        {
                            treeItem.ServiceItem.SecondaryServices = new LinkedList<ServiceItem>();
                        }
                        treeItem.ServiceItem.SecondaryServices.AddLast(s);
                    }
                    si1.SecondaryServices.Clear();
                }
            }
            else
            {
                // A secondary with no primary yet gets an empty placeholder primary to hang from.
                if (treeItem.ServiceItem == null)
                {
                    treeItem.ServiceItem = new ServiceItem();
                }
                if (treeItem.ServiceItem.SecondaryServices == null)
                {
                    treeItem.ServiceItem.SecondaryServices = new LinkedList<ServiceItem>();
                }
                treeItem.ServiceItem.SecondaryServices.AddLast(si);
            }
            return true;
        }

        /// <summary>
        /// Maps each part number listed in any bundle category to the part numbers of the bundles
        /// that contain it. A part that appears more than once adds its bundle more than once.
        /// inList must not be null.
        /// </summary>
        public static Dictionary<string, List<string>> GetChildParentRelations(this IEnumerable<BundleInfoConfig> inList)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            foreach (BundleInfoConfig bc in inList)
            {
                if (bc.Categories != null)
                {
                    foreach (BundleInfoConfigCoreItem bi in bc.Categories.Where(cur => cur.Items != null).SelectMany(cur => cur.Items))
                    {
                        List<string> parents = null;
                        if (!dict.TryGetValue(bi.PartNumber, out parents))
                        {
                            parents = new List<string>();
                            dict[bi.PartNumber] = parents;
                        }
                        parents.Add(bc.PartNumber);
                    }
                }
            }
            return dict;
        }

        public static bool HasXAASReq(this ConfigTreeItem ti)
        {
            // True when this node or any descendant carries XAAS data. The search stops at the
            // first hit.
            if (!string.IsNullOrEmpty(ti.XAASJson) || !string.IsNullOrEmpty(ti.XAASRequest))
            {
                return true;
            }
            if (ti.Children != null)
            {
                foreach (ConfigTreeItem cti in ti.Children)
                {
                    if (HasXAASReq(cti))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static ConfigTreeItem ToConfigTreeItem(this ConfigCoreItemHierarchical src)
        {
            // The root keeps its absolute quantity, truncated toward zero by decimal.ToInt32.
            var root = CrerateTreeNodeSingle(src);
            root.Quantity = decimal.ToInt32(src.Qty);
            if (src.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in src.ChildrenList)
                {
                    // Children whose subtree has quantities that are not whole multiples of their
                    // parents' are expanded with the root quantity as the divisor. All other
                    // children get quantities relative to their parent.
                    if (ShouldBeSplitted(child))
                    {
                        BuildNodeReqAddAllToLast(root, child, root.Quantity);
                    }
                    else
                    {
                        var node = BuildNodeReq(src, child);
                        if (node != null)
                        {
                            if (root.Children == null)
                            {
                                root.Children = new ConfigTreeItemLinkedList();
                            }
                            root.Children.Add(node);
                        }
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// qty is the source quantity per unit of qtyFactor, and every level below uses the same
        /// qtyFactor, not the parent's quantity. A leaf becomes one node with that quantity. A node
        /// with children yields a childless node with qty - 1 when qty exceeds 1, plus a node of
        /// quantity 1 that holds all the children. For example, with factor 2 and a source Qty of 6
        /// that has children, qty is 3, giving a childless node of 2 and a node of 1 with children.
        /// </summary>
        public static void BuildNodeReqAddAllToLast(ConfigTreeItem parent, ConfigCoreItemHierarchical src, decimal qtyFactor)
        {
            decimal qty = src.Qty / qtyFactor;
            bool noChildren = src.ChildrenList == null || !src.ChildrenList.Any();
            if (qty > 1 || noChildren)
            {
                ConfigTreeItem t = CrerateTreeNodeSingle(src);
                // The int cast truncates, so a leaf quantity of 1.5 becomes 1.
                t.Quantity = (int)(noChildren ? qty : (qty - 1));
                if (parent.Children == null)
                {
                    parent.Children = new ConfigTreeItemLinkedList();
                }
                parent.Children.Add(t);

                if (noChildren)
                {
                    return;
                }

            }

            ConfigTreeItem node = CrerateTreeNodeSingle(src);
            node.Quantity = 1;

            if (src.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in src.ChildrenList)
                {
                    BuildNodeReqAddAllToLast(node, child, qtyFactor);
                }
            }
            if (parent.Children == null)
            {
                parent.Children = new ConfigTreeItemLinkedList();
            }
            parent.Children.Add(node);
        }


        public static ConfigTreeItem BuildNodeReq(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical src)
        {
            ConfigTreeItem node = CrerateTreeNodeSingle(src);
            // The quantity is per unit of the parent, truncated; for example, a parent of 2 and a
            // child of 6 give 3. parent.Qty must be nonzero.
            node.Quantity = decimal.ToInt32(src.Qty / parent.Qty);
            if (src.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical scur in src.ChildrenList)
                {
                    ConfigTreeItem ncur = BuildNodeReq(src, scur);
                    if (ncur != null)
                    {
                        if (node.Children == null)
                        {
                            node.Children = new ConfigTreeItemLinkedList();
                        }
                        node.Children.Add(ncur);
                    }
                }
            }
            return node;
        }

        private static bool ShouldBeSplitted(ConfigCoreItemHierarchical src)
        {
            // True when any descendant's quantity is not a whole multiple of its own parent's. For
            // example, a parent of 2 with a child of 3 leaves a remainder of 1. Because of the
            // recursion, a deep mismatch marks the top-level child. A node with children must have
            // a nonzero Qty.
            return src.ChildrenList != null
                && src.ChildrenList.Any(cur => ((cur.Qty % src.Qty) != 0) || ShouldBeSplitted(cur));
        }


        private static ConfigTreeItem CrerateTreeNodeSingle(ConfigCoreItemHierarchical src)
        {

            // Copies the per-node fields and puts ConfigPath into both IPToCPInfo paths. Quantity
            // and Children are left for the caller to set.
            return new ConfigTreeItem()
            {
                CCWFlags = src.CCWFlags,
                IsIncluded = src.IsIncluded,
                ServiceItem = src.ServiceItem,
                SubscriptionItem = src.SubscriptionItem,
                ProductName = src.PartNumber,
                IPToCPInfo = new IPToCPInfo() { ItemPath = src.ConfigPath, StoredConfigPath = src.ConfigPath },
                XAASRequest = src.XAASRequest
            };
        }
    }
}
