/*
 * Builds a tree of configured items from the current selection-response XML, then enriches it with
 * data from an earlier response and an optional base tree. GeneratateCoreItemHierarchical drives
 * the whole sequence. It indexes the base tree into basicTreeMap and the initial response into
 * configPathMap, reads the price list ID, and walks the major line element recursively to attach
 * selected elements as children. It then runs UpdateSyncKeys and UpdateChildrentForSplitedItems.
 * Both lookup maps are keyed by container path, then config path, then the included flag, so
 * UpdateSyncKeys must derive container paths the same way FillBasicTreeMap does for its lookups to
 * hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation.Constants;
using Solbetia.CiscoCORE.Translator.Implementation.Extension;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    internal class TranslatorStateHierarchical : TranslatorState
    {
        /// <summary>
        /// Earlier response that supplies the price list ID, the root product type, prior sync keys
        /// and service and subscription nodes. Every reader tolerates it being null.
        /// </summary>
        private CORETranslatorResponse _intialResponse = null;

        internal TranslatorStateHierarchical(ICommunicator comunicator, CORETranslatorResponse intialResponse) : base(comunicator)
        {
            _intialResponse = intialResponse;
        }

        /// <summary>
        /// Reads the price list ID from the debug selections XML of the initial response. Returns 0
        /// when there are no debug selections, no header carries a price ID, the value is -1 or
        /// missing, or parsing throws.
        /// </summary>
        protected override int GetPLID()
        {
            if (_intialResponse?.DebugSelections != null)
            {
                try
                {
                    XDocument xml = XDocument.Parse(_intialResponse.DebugSelections);
                    if (xml != null)
                    {
                        // Only the first header that actually has a price ID child is used, so
                        // headers without one are passed over rather than ending the search.
                        XElement header = xml.Descendants(CoreTags.HEADER).Where(cur => cur.Element(CoreTags.PRICE_ID) != null).FirstOrDefault();
                        int? nullable = header?.GetIntNamedValue(CoreTags.PRICE_ID);
                        int priceListID;
                        if (nullable.HasValue && ((priceListID = nullable.GetValueOrDefault()) != -1))
                        {
                            return priceListID;
                        }
                    }
                }
                catch { }
            }

            return 0;
        }

        /// <summary>
        /// Three-level index of the base tree: container path, then stored config path, then
        /// included flag. It is rebuilt only when GeneratateCoreItemHierarchical receives a
        /// non-null base tree; otherwise the previous contents are kept.
        /// </summary>
        internal Dictionary<string, Dictionary<string, Dictionary<bool, ConfigTreeItem>>> basicTreeMap = null;

        /// <summary>
        /// Walks the three levels of basicTreeMap and returns null as soon as any level has no
        /// entry, or when the map was never built.
        /// </summary>
        private ConfigTreeItem GetBaseTreeItem(string containerPath, string configPath,  bool Included)
        {
            if (basicTreeMap == null)
            {
                return null;
            }
            Dictionary<string, Dictionary<bool, ConfigTreeItem>> byConfigPath = null;
            if (!basicTreeMap.TryGetValue(containerPath, out byConfigPath))
            {
                return null;
            }
            Dictionary<bool, ConfigTreeItem> byIsIncluded = null;
            if (!byConfigPath.TryGetValue(configPath, out byIsIncluded))
            {
                return null;
            }
            ConfigTreeItem item = null;
            if (!byIsIncluded.TryGetValue(Included, out item))
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// Recursively indexes a base tree node and its descendants into the map. A node with no
        /// stored config path is skipped together with its whole subtree, because the method
        /// returns before visiting children. When several nodes share the same container path,
        /// config path and included flag, the first one visited is kept.
        /// </summary>
        internal void FillBasicTreeMap(Dictionary<string, Dictionary<string, Dictionary<bool, ConfigTreeItem>>> map, ConfigTreeItem tree, bool isBundle, string containerPath)
        {
            if (tree == null)
            {
                return;
            }
            string configPath = tree.IPToCPInfo != null ? tree.IPToCPInfo.StoredConfigPath : null;
            if (string.IsNullOrEmpty(configPath))
            {
                return;
            }

            // Despite its name, this variable holds the config-path level for the given container
            // path; the included-flag level is the item variable below.
            Dictionary<string, Dictionary<bool, ConfigTreeItem>> byIsIncluded = null;
            if (!map.TryGetValue(containerPath, out byIsIncluded))
            {
                byIsIncluded = new Dictionary<string, Dictionary<bool, ConfigTreeItem>>();
                map[containerPath] = byIsIncluded;
            }
            Dictionary<bool, ConfigTreeItem> item = null;
            if (!byIsIncluded.TryGetValue(configPath, out item))
            {
                item = new Dictionary<bool, ConfigTreeItem>();
                byIsIncluded[configPath] = item;
            }

            if (!item.ContainsKey(tree.IsIncluded))
            {
                item[tree.IsIncluded] = tree;
            }
            if (tree.Children == null)
            {
                return;
            }

            // Only the top-level call may pass isBundle true, since the recursion always passes
            // false. In a bundle, each direct child of the root becomes its own container: a child
            // with path B is stored under container B, and its children also land under B. Outside
            // a bundle, every node inherits the caller's container path.
            foreach (var row in tree.Children)
            {
                // Bundle children without a config path are skipped here, because their own path
                // is needed as the container key on the next line.
                if (isBundle && (row.IPToCPInfo == null || string.IsNullOrEmpty(row.IPToCPInfo.StoredConfigPath)))
                {
                    continue;
                }
                string container = isBundle ? row.IPToCPInfo.StoredConfigPath : containerPath;
                FillBasicTreeMap(map, row, false, container);
            }

        }

        /// <summary>
        /// Takes the root product type from the first item of the initial response. It leaves the
        /// current value unchanged when there are no items.
        /// </summary>
        internal void UpdateRootProductType()
        {
            if (_intialResponse != null && _intialResponse.Items != null && _intialResponse.Items.Count > 0)
            {
                _rootProductType = _intialResponse.Items.First().ProductType;
            }
        }

        /// <summary>
        /// Index of the initial response's items, shaped like basicTreeMap, used by UpdateSyncKeys
        /// to copy prior sync keys onto matching new items.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>> configPathMap = new Dictionary<string, Dictionary<string, Dictionary<bool,ConfigCoreItem>>>();

        /// <summary>
        /// Fills configPathMap through the base class's FillConfigPathMap. It adds into the
        /// existing dictionary rather than a fresh one.
        /// </summary>
        private void InitConfigPathMap()
        {
            if (_intialResponse != null && _intialResponse.Items != null)
            {
                FillConfigPathMap(_intialResponse.Items, configPathMap);
            }
        }

        internal ConfigCoreItemHierarchical GeneratateCoreItemHierarchical(ConfigTreeItem basicTree)
        {

            // A selections-group root resets the product type before the tree is built.
            if (_selection != null && _selection.Root != null && _selection.Root.Name == CoreTags.SELECTIONSGROUP)
                _rootProductType = ProductType.NotAssigned;

            if (basicTree != null)
            {
                // A base tree without IPToCPInfo still yields a new, empty map, so all later
                // base-tree lookups miss.
                basicTreeMap = new Dictionary<string, Dictionary<string, Dictionary<bool, ConfigTreeItem>>>();
                if (basicTree.IPToCPInfo != null)
                {
                    FillBasicTreeMap(basicTreeMap, basicTree, IsBundle, basicTree.IPToCPInfo.StoredConfigPath);
                }

            }

            InitConfigPathMap();
            if (_selection != null)
            {
                // Only the first price ID element in document order is taken.
                foreach (var elem in _selection.Descendants(CoreTags.PRICE_ID))
                {
                    _priceListID = elem.Value;
                    break;
                }

            }

            Dictionary<ConfigCoreItem, string> mapConfigItemToString = new Dictionary<ConfigCoreItem, string>();
            // Assumes the current tree has a selection response element. A missing major line
            // gives a null result instead of a tree.
            XElement elemMajorLine = _currentTree.Element(CoreTags.SELECTION_RESPONSE).Element(CoreTags.MAJORLINE);
            if (elemMajorLine == null)
                return null;
            // The major line itself becomes the root; the first flag is passed only for this call.
            ConfigCoreItemHierarchical root = CreateHierarchicalCollection(elemMajorLine, true).First();
            if (root != null)
            {
                root.IsBundleRoot = IsBundle;
            }
            GeneratateCoreItemHierarchicalReq(root, elemMajorLine, mapConfigItemToString);
            // The helper map filled during recursion is handed to UpdateContainerSequense. That
            // step runs before UpdateSyncKeys, which resolves parents through
            // ContainerSequencePerIndex.
            UpdateContainerSequense(mapConfigItemToString);

            UpdateSyncKeys(root);

            // After sync keys are resolved, bundle children that still name themselves as their
            // container are repointed to the root. UpdateSyncKeys therefore saw the
            // self-reference, which is what makes such a child use its own config path as
            // container.
            if (IsBundle && root.ChildrenList != null)
            {
                foreach (var item in root.ChildrenList)
                {
                    if (item.ContainerSequencePerIndex == item.SequencePerIndex)
                    {
                        item.ContainerSequencePerIndex = root.SequencePerIndex;
                    }
                }
            }

            // Runs last so that quantities are adjusted on the fully enriched tree.
            UpdateChildrentForSplitedItems();

            return root;
        }

        /// <summary>
        /// For each split pair in _splitedItems (discount item as key, current item as value),
        /// matches descendants of the two subtrees by config path. A discount-side descendant is
        /// either removed or has its quantity split against the current item's quantity.
        /// </summary>
        private void UpdateChildrentForSplitedItems()
        {
            Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical> itemsToRemove = new Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical>();
            foreach (var row in _splitedItems)
            {
                var discountItem = row.Key;
                var currentItem = row.Value;
                decimal qty = currentItem.Qty;
                var discountItemTreePath = new Dictionary<string, ConfigCoreItemHierarchical>();
                var currentItemTreePath = new Dictionary<string, ConfigCoreItemHierarchical>();
                var parentChildMap = new Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical>();
                CollectSplitedItems(discountItem as ConfigCoreItemHierarchical, discountItemTreePath,parentChildMap);
                CollectSplitedItems(currentItem as ConfigCoreItemHierarchical, currentItemTreePath,parentChildMap);
                foreach (var child in discountItemTreePath)
                {
                    var currentChild = child.Value;
                    ConfigCoreItemHierarchical parentDiscuntItem = null;
                    ConfigCoreItemHierarchical currentChildItem = null;
                    // Although named currentChild, this is the discount-side descendant;
                    // currentChildItem is its counterpart under the current item, and
                    // parentChildMap gives the discount child's parent.
                    if (currentItemTreePath.TryGetValue(currentChild.ConfigPath, out currentChildItem) && parentChildMap.TryGetValue(currentChild, out parentDiscuntItem))
                    {
                        // Example with qty 2: a counterpart with quantity 5 leaves the discount
                        // child 3 and the counterpart 2, while a counterpart with quantity 2 or
                        // less causes the discount child to be dropped.
                        if (currentChildItem.Qty <= qty)
                        {
                            itemsToRemove[currentChild] = parentDiscuntItem;

                        }
                        else
                        {
                            currentChild.Qty = currentChildItem.Qty - qty;
                            currentChildItem.Qty = qty;
                        }
                    }
                }
            }

            // Removals are deferred until all pairs are processed, so no ChildrenList is changed
            // while the subtrees are still being compared.
            foreach (var row in itemsToRemove)
            {
                var parentDiscuntItem = row.Value;
                if (parentDiscuntItem.ChildrenList != null && parentDiscuntItem.ChildrenList.Contains(row.Key))
                {
                    parentDiscuntItem.ChildrenList.Remove(row.Key);
                }
            }
        }

        /// <summary>
        /// Recursively maps every descendant of root (root itself excluded) by config path and
        /// records each child's parent. Children with an empty config path are skipped along with
        /// their subtrees, and a repeated config path keeps the last one visited.
        /// </summary>
        private void CollectSplitedItems(ConfigCoreItemHierarchical root, Dictionary<string, ConfigCoreItemHierarchical> map, Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical> parentChildMap)
        {
            if (root == null)
            {
                return;
            }
            if (root.ChildrenList == null)
            {
                return;
            }
            foreach (var row in root.ChildrenList)
            {
                if (!string.IsNullOrEmpty(row.ConfigPath))
                {
                    map[row.ConfigPath] = row;
                    parentChildMap[row] = root;
                    CollectSplitedItems(row, map, parentChildMap);
                }

            }
        }


        /// <summary>
        /// Keeps only the hierarchical items produced by the base Create for this element. Every
        /// kept item receives the subscription described by the element's service children.
        /// </summary>
        private ICollection<ConfigCoreItemHierarchical> CreateHierarchicalCollection(XElement curElement, bool bFfirst)
        {
            ICollection<ConfigCoreItem> collection = base.Create(curElement, bFfirst);
            List<ConfigCoreItemHierarchical> retColection = new List<ConfigCoreItemHierarchical>();
            foreach (ConfigCoreItem item in collection)
            {
                if (item is ConfigCoreItemHierarchical)
                {
                    retColection.Add((ConfigCoreItemHierarchical)item);
                    // A service qualifies only with a level name, a selected SKU with a name, and
                    // a positive year or month duration. With several qualifying services, the
                    // last one overwrites the earlier ones.
                    foreach (XElement serviceElement in curElement.Elements("service"))
                    {
                        string levelCode = serviceElement.GetNamedValue("servicelevelname");
                        if (!string.IsNullOrEmpty(levelCode))
                        {
                            XElement sku = serviceElement.Element("selectedServiceSKU");
                            if (sku != null)
                            {
                                string name = sku.GetNamedValue("name");
                                int durationYear = sku.GetDurationYear();
                                int durationMonth = sku.GetDurationMonth();
                                if (!string.IsNullOrEmpty(name))
                                {
                                    if (durationYear > 0 || durationMonth > 0)
                                    {
                                        item.SubscriptionItem =
                                            new ServiceItem()
                                            {
                                                ProductName = name,
                                                SericeDurationYears = durationYear,
                                                ServiceDurationMonth = durationMonth,
                                                ServiceLevelCode = levelCode,
                                                Description = sku.GetNamedValue("description")
                                            };
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return retColection;
        }

        /// <summary>
        /// Walks the XML below elem, attaching each selected element's items as children of parent.
        /// Question elements and everything under them are ignored.
        /// </summary>
        internal void GeneratateCoreItemHierarchicalReq(ConfigCoreItemHierarchical parent, XElement elem, Dictionary<ConfigCoreItem, string> mapConfigItemToString)
        {
            if (elem.Name == "question")
                return;
            foreach (XElement curElement in elem.Elements())
            {
                if (curElement.GetIsSelected())
                {
                    ICollection<ConfigCoreItemHierarchical> items = CreateHierarchicalCollection(curElement, false);
                    if (items != null)
                    {
                        // Each created item recurses into the same element, so when one element
                        // yields several items, each item receives its own copy of the selected
                        // descendants.
                        foreach (ConfigCoreItemHierarchical item in items)
                        {
                            if (parent.ChildrenList == null)
                            {
                                parent.ChildrenList = new LinkedList<ConfigCoreItemHierarchical>();
                            }
                            parent.ChildrenList.AddLast(item);
                            // Records the item against its element for the later container
                            // sequence update.
                            UpdateHelperMapAndItem(mapConfigItemToString, item, curElement);
                            GeneratateCoreItemHierarchicalReq(item, curElement, mapConfigItemToString);
                        }
                    }
                }
                else
                {
                    // An unselected element is transparent: its selected descendants attach to the
                    // nearest selected ancestor instead.
                    GeneratateCoreItemHierarchicalReq(parent, curElement, mapConfigItemToString);
                }
            }
        }

        /// <summary>
        /// Factory override so that the base class produces hierarchical items, which
        /// CreateHierarchicalCollection then keeps.
        /// </summary>
        public override ConfigCoreItem GenerateConfigCoreItem()
        {
            return new ConfigCoreItemHierarchical();
        }

        /// <summary>
        /// Indexes the tree by sequence and resolves each item's container path, which is used to
        /// copy the discount, sync keys and subscription data from the base tree and the initial
        /// response. It also applies service and date-aligned subscription nodes from the initial
        /// response.
        /// </summary>
        private void UpdateSyncKeys(ConfigCoreItemHierarchical root)
        {
            var firstItem = _intialResponse != null && _intialResponse.Items != null ? _intialResponse.Items.FirstOrDefault() : null;
            string razorRootKey = null;
            // When the initial response's first item has a different config path from the new
            // root, lookups for the root container use that old path as key instead.
            if (firstItem != null && !string.IsNullOrEmpty(firstItem.ConfigPath) && root.ConfigPath != firstItem.ConfigPath)
            {
                razorRootKey = firstItem.ConfigPath;
            }
            Dictionary<decimal, ConfigCoreItemHierarchical> tmpMap = new Dictionary<decimal, ConfigCoreItemHierarchical>();
            Fill(root, tmpMap);

            foreach (KeyValuePair<decimal, ConfigCoreItemHierarchical> row in tmpMap)
            {
                var currenHerarchicalItem = row.Value;
                string containerPath = string.Empty;
                ConfigCoreItemHierarchical parent = null;
                if (root != currenHerarchicalItem)
                {
                    // An item whose container sequence is not in the map, or whose container has
                    // no config path, keeps an empty container path.
                    if (tmpMap.TryGetValue(currenHerarchicalItem.ContainerSequencePerIndex, out parent))
                    {
                        if (!string.IsNullOrEmpty(parent.ConfigPath))
                        {
                            // Bundle children of the root use their own config path as container,
                            // matching the key FillBasicTreeMap assigns them.
                            containerPath = parent == root && IsBundle ? currenHerarchicalItem.ConfigPath : parent.ConfigPath;
                        }
                    }
                }
                else
                {
                    containerPath = root.ConfigPath;
                }


                Dictionary<string, Dictionary<bool, ConfigCoreItem>> byConfigPath = null;
                Dictionary<bool, ConfigCoreItem> bySeqIncluded = null;
                ConfigCoreItem item = null;
                ConfigTreeItem configTreeItem = GetBaseTreeItem(containerPath, currenHerarchicalItem.ConfigPath, currenHerarchicalItem.IsIncluded);
                if (configTreeItem != null)
                {
                    currenHerarchicalItem.DiscountPercent = configTreeItem.DiscountPercent;
                }
                // Sync keys are appended to any the item already has, whereas subscription sync
                // keys below replace the list outright.
                if (configPathMap.TryGetValue(razorRootKey != null && containerPath == root.ConfigPath ? razorRootKey : containerPath, out byConfigPath))
                {
                    if (byConfigPath.TryGetValue(currenHerarchicalItem.ConfigPath, out bySeqIncluded))
                    {
                        if (bySeqIncluded != null && bySeqIncluded.TryGetValue(currenHerarchicalItem.IsIncluded, out item))
                        {
                            if (item != null && item.SyncKeys != null)
                            {
                                foreach (var key in item.SyncKeys)
                                {
                                    if (currenHerarchicalItem.SyncKeys == null)
                                    {
                                        currenHerarchicalItem.SyncKeys = new LinkedList<string>();
                                    }
                                    currenHerarchicalItem.SyncKeys.AddLast(key);
                                }
                                // Subscription data is only carried over when the old and new
                                // subscriptions name the same product. The base tree's
                                // subscription discount then takes precedence over the item
                                // discount set above.
                                if (item.SubscriptionItem != null && currenHerarchicalItem.SubscriptionItem != null && item.SubscriptionItem.ProductName == currenHerarchicalItem.SubscriptionItem.ProductName)
                                {
                                    if (configTreeItem != null && configTreeItem.SubscriptionItem != null && configTreeItem.SubscriptionItem.ProductName == currenHerarchicalItem.SubscriptionItem.ProductName)
                                    {
                                        currenHerarchicalItem.DiscountPercent = configTreeItem.SubscriptionItem.DiscountPercent;
                                    }

                                    if (item.SubscriptionItem.SyncKeys != null)
                                    {
                                        currenHerarchicalItem.SubscriptionItem.SyncKeys = new LinkedList<string>();

                                        foreach (var key in item.SubscriptionItem.SyncKeys)
                                        {
                                            currenHerarchicalItem.SubscriptionItem.SyncKeys.AddLast(key);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Like the earlier steps, this one tolerates a null _intialResponse.
                if (_intialResponse?.ServiceNodesList != null && currenHerarchicalItem!= null)
                {
                    // Service nodes record an empty container for the root and for any non-bundle
                    // item; only bundle children are matched by their real container path.
                    string containerPathToTest = currenHerarchicalItem == root || !IsBundle ? string.Empty : containerPath;
                    foreach (var node in _intialResponse.ServiceNodesList.Where(tmp => tmp.ContainerPath == containerPathToTest && tmp.ConfigPath == currenHerarchicalItem.ConfigPath))
                    {
                        // With several matching services, the last one becomes the item's service.
                        foreach (var service in node.ServiceList)
                        {
                            currenHerarchicalItem.ServiceItem = new ServiceItem(service);
                        }
                    }
                }

                if (_intialResponse?.DateAlignedSubscriptionNodesList != null && currenHerarchicalItem != null && currenHerarchicalItem.SubscriptionItem != null)
                {
                    string containerPathToTest = currenHerarchicalItem == root || !IsBundle ? string.Empty : containerPath;
                    foreach (var node in _intialResponse.DateAlignedSubscriptionNodesList.Where(tmp => tmp.ContainerPath == containerPathToTest && tmp.ConfigPath == currenHerarchicalItem.ConfigPath))
                    {
                        foreach (var service in node.ServiceList)
                        {

                            // A node without a date range clears the subscription's range; its
                            // pricing storage is updated only when a range is present, and the
                            // last matching service wins.
                            if (service.DateRange == null)
                            {
                                currenHerarchicalItem.SubscriptionItem.DateRange = null;
                            }
                            else
                            {
                                currenHerarchicalItem.SubscriptionItem.DateRange = new DateRangeInfo()
                                {
                                    StartDate = service.DateRange.StartDate,
                                    EndDate = service.DateRange.EndDate,
                                    EndDateSupported = service.DateRange.EndDateSupported
                                };

                                currenHerarchicalItem.SubscriptionItem.PricingStorage = service.PricingStorage == null ? null : new PricingStorageInfo()
                                {
                                    CountryCode = service.PricingStorage.CountryCode,
                                    PLID = service.PricingStorage.PLID,
                                    Price = service.PricingStorage.Price,
                                };
                            }
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Pre-order walk keyed by SequencePerIndex. A repeated sequence value keeps the item
        /// visited last.
        /// </summary>
        private void Fill(ConfigCoreItemHierarchical item, Dictionary<decimal, ConfigCoreItemHierarchical> tmpMap)
        {
            tmpMap[item.SequencePerIndex] = item;
            if (item.ChildrenList != null)
            {
                foreach (var child in item.ChildrenList)
                {
                    Fill(child, tmpMap);
                }
            }
        }
    }
}
