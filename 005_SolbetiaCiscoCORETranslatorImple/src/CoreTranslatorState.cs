/*
 * Turns a tree of ConfigTreeItem objects into an XML selection request, sends it through the
 * communicator, and checks the reply against what was asked for. Proceed drives the flow. It may
 * first index XAAS items from the previous reply. It then collects the tree into
 * ConfigCoreItemHierarchical nodes, merging items with the same path and multiplying quantities
 * down the tree. It writes SELECT elements into the inherited _selection document, posts that
 * document to SelectURL, keeps the parsed reply as _currentTree and cross-validates it. Most
 * problems are recorded by setting IsVialated rather than by a false return. The per-prefix
 * counters, the XAAS maps and shouldBeGenerated persist across calls, and this class never resets
 * them.
 */
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation.Constants;
using Solbetia.CiscoCORE.Translator.Implementation.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    #region CoreTranslatorState
    /// <summary>
    /// Holds the state for one translation session: the inherited selection document, the last
    /// reply tree, and the flags and maps that Proceed and its helpers share.
    /// </summary>
    internal class CoreTranslatorState : TranslatorState
    {
        /// <summary>
        /// Service and subscription items, which must be written as selections even when they are
        /// system-included. Entries are added during collection and nothing in this class removes
        /// them.
        /// </summary>
        HashSet<ConfigCoreItemHierarchical> shouldBeGenerated = new HashSet<ConfigCoreItemHierarchical>();
        /// <summary>
        /// Counter for each XAAS path prefix, used by FixXAASPath to number repeated prefixes. It
        /// is not reset here, so numbering continues across Proceed calls on the same instance.
        /// </summary>
        private Dictionary<string, int> xaasBundlePrefix = new Dictionary<string, int>();
        /// <summary>
        /// Links each collected node that carries a XAAS request to its source tree item, so that a
        /// rewritten path can be copied back into the tree.
        /// </summary>
        private Dictionary<ConfigCoreItemHierarchical, ConfigTreeItem> _xaasOldToNewMap = new Dictionary<ConfigCoreItemHierarchical, ConfigTreeItem>();
        /// <summary>
        /// Maps item names from the previous reply to the path of the first item with that name
        /// that carries xaasterms. It is rebuilt only when Proceed sees bundle children with XAAS
        /// requests, and otherwise keeps its last value, which may be null.
        /// </summary>
        Dictionary<string, string> xaasItems;
        /// <summary>
        /// Set to true on any missing mapping, duplicate path, missing reply part or failed
        /// quantity check. Nothing in this class sets it back to false.
        /// </summary>
        public bool IsVialated;
        /// <summary>
        /// When true, FixXAASPath rewrites XAAS paths, and selections that cannot be found in the
        /// reply are skipped instead of flagged.
        /// </summary>
        public bool IsImportMode;
        /// <summary>
        /// Passed to CreateXAASNode only for the bundle-level XAAS node placed in the header.
        /// Select-level XAAS nodes get null.
        /// </summary>
        internal string installCountry;

        internal CoreTranslatorState(ICommunicator comunicator):base(comunicator)
        {

        }

        #region Selection Generation
        /// <summary>
        /// Writes a SELECT for each direct child of item into parent. The tree is already flattened
        /// under each top-level item, so this method does not need to recurse.
        /// </summary>
        private void GenerateSelectionSection(XElement parent, ConfigCoreItemHierarchical item)
        {
            if (item.ChildrenList != null)
            {
                // Groups children by ContainerSequencePerIndex. The SortedDictionary yields keys
                // in ascending order, and children that share a key keep the order of
                // ChildrenList.
                SortedDictionary<decimal, List<ConfigCoreItemHierarchical>> sortedD = new SortedDictionary<decimal, List<ConfigCoreItemHierarchical>>();
                foreach (var child in item.ChildrenList)
                {
                    List<ConfigCoreItemHierarchical> children = null;
                    if (!sortedD.TryGetValue(child.ContainerSequencePerIndex, out children) || children == null)
                    {
                        children = new List<ConfigCoreItemHierarchical>();
                        sortedD[child.ContainerSequencePerIndex] = children;
                    }
                    children.Add(child);
                }

                foreach (decimal key in sortedD.Keys)
                {
                    foreach (ConfigCoreItemHierarchical child in sortedD[key])
                    {
                        // A child is written when it was user-chosen (not included), when it is
                        // defaulted or carries redundancy, or when it is a service or subscription
                        // item. Other included children are left for the configurator to derive.
                        if (!child.IsIncluded || (child.CCWFlags != null && (child.CCWFlags.Defaulted || child.CCWFlags.HasRedundancy)) || shouldBeGenerated.Contains(child))
                        {
                            // GenerateSelectNode returns null for redundant items, and
                            // XContainer.Add ignores null content, so such children add nothing.
                            parent.Add(GenerateSelectNode(child));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one SELECT element with the path, the summed quantity and the selection type. It
        /// returns null for a null item or one flagged Redundant.
        /// </summary>
        private XElement GenerateSelectNode(ConfigCoreItemHierarchical item)
        {
            //If Item has redundancy add the redundancy flag in the request
            if (item == null || (item.CCWFlags != null && item.CCWFlags.Redundant))
            {
                return null;
            }

            // Included items are sent as SYSTEM selections and all others as USER.
            // VerifySelectionsSection later checks quantities only for USER selections.
            XElement selectNode = new XElement(CoreTags.SELECT,
                    new XElement(CoreTags.PATH, item.ConfigPath),
                    new XElement(CoreTags.QUANTITY, item.Qty.ToString()),
                    new XElement(CoreTags.SELECTION_TYPE, item.IsIncluded ? CoreValues.SYSTEM : CoreValues.USER));

            if (item.CCWFlags != null && item.CCWFlags.HasRedundancy)
            {
                selectNode.Add(new XElement(CoreTags.REDUNDANCY, CoreValues.TRUE));
            }
            if (!String.IsNullOrEmpty(item.XAASRequest) && _communicator != null && _communicator.SupportXAAS())
            {
                // XDocument.Parse throws on malformed XML, so a bad XAASRequest string stops the
                // whole translation with an exception rather than setting IsVialated.
                XDocument request = XDocument.Parse(item.XAASRequest);
                if (request != null)
                {
                    // Passes null for the country here, unlike the bundle header node built in
                    // AddToSelection, which passes installCountry.
                    XElement newNode = request.CreateXAASNode(null);
                    if (newNode != null)
                    {
                        selectNode.Add(newNode);
                    }
                }
            }
            return selectNode;

        }
        #endregion

        #region Map and Fo create

        /// <summary>
        /// Copies path, sequence, inclusion, flags and XAAS request from a tree item into a new
        /// node. Qty starts at 0 because internal_CollectItems adds the quantities.
        /// </summary>
        private ConfigCoreItemHierarchical CreateItem(ConfigTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return null;
            }

            ConfigCoreItemHierarchical result = new ConfigCoreItemHierarchical()
            {
                PartNumber = treeItem.ProductName,
                ConfigPath = treeItem.IPToCPInfo.StoredConfigPath,
                SequencePerIndex = (decimal)treeItem.IPToCPInfo.StoredSequence,
                Qty = 0,
                IsIncluded = treeItem.IsIncluded,
                CCWFlags = treeItem.CCWFlags,
                XAASRequest = treeItem.XAASRequest
            };
            // The map is read in FixXAASPath after the node's path has been replaced.
            if (!string.IsNullOrEmpty(treeItem.XAASRequest))
            {
                //This was done to handle, when a bundle / Model is changed due to XAAS, which is then delivered as new selection inputs and not replacement / addition
                _xaasOldToNewMap.Add(result, treeItem);
            }
            return result;
        }

        /// <summary>
        /// Walks a subtree depth-first, merging items keyed first by stored path and then by
        /// IsIncluded. An included and a non-included item on the same path therefore stay separate
        /// nodes. Quantities multiply down the tree: a parent of quantity 2 holding a child of
        /// quantity 3 yields a child total of 6. It returns the node for configItem, or null when
        /// the item is null or unmapped.
        /// </summary>
        private ConfigCoreItemHierarchical internal_CollectItems(Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>> dict, SortedSet<int> sorted, ConfigTreeItem configItem, int qty, ConfigCoreItemHierarchical parent, bool bUnderRoot, string containerPath)
        {
            if (configItem == null)
            {
                return null;
            }
            int totalQty = qty * configItem.Quantity;

            // An item without mapping info makes the whole request invalid, and its subtree is
            // skipped.
            if (configItem.IPToCPInfo == null)
            {
                IsVialated = true;
                return null;
            }

            string path = configItem.IPToCPInfo.StoredConfigPath;
            if (String.IsNullOrEmpty(path))
            {
                // An empty path is accepted silently only when the item is explicitly marked
                // unresolved. Either way the subtree is not collected.
                if (!configItem.IPToCPInfo.MarkedAsUnresolved)
                {
                    IsVialated = true;
                }
                return null;
            }

            // Called for every mapped item, including ones about to be merged into an existing
            // node, and before any duplicate check.
            FillSyncMap(containerPath, configItem, configItem.IPToCPInfo.StoredConfigPath);

            // Records each distinct stored sequence. AddToSelection uses only the presence of the
            // resulting set, not its contents.
            if (!sorted.Contains(configItem.IPToCPInfo.StoredSequence))
            {
                sorted.Add(configItem.IPToCPInfo.StoredSequence);
            }

            Dictionary<bool, ConfigCoreItemHierarchical> configItemList = null;
            if (!dict.TryGetValue(path, out configItemList))
            {
                configItemList = new Dictionary<bool, ConfigCoreItemHierarchical>();
                dict[path] = configItemList;
            }

            ConfigCoreItemHierarchical configItem1 = null;
            // The first item seen for a path and inclusion state creates the node and links it
            // under parent. Later duplicates only add to its quantity. For example, two included
            // items on one path with totals 2 and 3 give one node with Qty 5.
            if (!configItemList.TryGetValue(configItem.IsIncluded, out configItem1))
            {
                configItemList[configItem.IsIncluded] = CreateItem(configItem);

                if (parent != null)
                {
                    if (parent.ChildrenList == null)
                    {
                        parent.ChildrenList = new LinkedList<ConfigCoreItemHierarchical>();
                    }
                    parent.ChildrenList.AddLast(configItemList[configItem.IsIncluded]);
                }
            }

            ConfigCoreItemHierarchical result = configItemList[configItem.IsIncluded];
            configItemList[configItem.IsIncluded].Qty += totalQty;


            //Item is preserved, business logic that the item must be written as selection
            if (configItem.ServiceItem != null || configItem.SubscriptionItem != null)
            {
                if (!shouldBeGenerated.Contains(result))
                {
                    shouldBeGenerated.Add(result);
                }
            }

            if (configItem.Children == null)
            {
                return result;
            }
            ConfigCoreItemHierarchical newParent = parent;
            // Only the top-level item of a subtree becomes a parent. Its children and all deeper
            // descendants are then attached directly to it, because newParent is not changed again
            // on deeper calls. This flattens the subtree to two levels.
            if (bUnderRoot)
            {
                bUnderRoot = false;
                newParent = configItemList[configItem.IsIncluded];
            }

            foreach (var cur in configItem.Children)
            {
                internal_CollectItems(dict, sorted, cur, totalQty, newParent, false, containerPath);
            }

            return result;
        }

        /// <summary>
        /// Collects one top-level subtree into its own path dictionary and sequence set, then
        /// registers both under the item's stored path. A second subtree with the same base path
        /// marks the request invalid and returns null without registering.
        /// </summary>
        private ConfigCoreItemHierarchical AddItemToMap(Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>>> mapBundels, Dictionary<string, SortedSet<int>> mapSorted, ConfigTreeItem item, int qty, ConfigCoreItemHierarchical parent, string containerPath)
        {
            if (item == null)
            {
                return null;
            }

            if (item.IPToCPInfo == null)
            {
                IsVialated = true;
                return null;
            }

            string basePath = item.IPToCPInfo.StoredConfigPath;
            if (String.IsNullOrEmpty(basePath))
            {
                if (!item.IPToCPInfo.MarkedAsUnresolved)
                {
                    IsVialated = true;
                }
                return null;
            }

            Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>> fakeDict = new Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>>();
            SortedSet<int> sorted = new SortedSet<int>();

            ConfigCoreItemHierarchical result = internal_CollectItems(fakeDict, sorted, item, qty, parent, true, containerPath);
            if (result != null)
            {
                // By this point internal_CollectItems has already linked the node under parent, so
                // the rejected subtree's node stays in the parent's ChildrenList.
                if (mapBundels.ContainsKey(basePath) || mapSorted.ContainsKey(basePath))
                {
                    IsVialated = true;
                    return null;
                }
                mapBundels.Add(basePath, fakeDict);
                mapSorted.Add(basePath, sorted);
            }

            return result;
        }

        /// <summary>
        /// Builds the node tree for root. A bundle with children gets a root node of quantity 0,
        /// with each child collected as its own top-level subtree. Anything else, including a
        /// bundle whose Children is null, is collected as a single subtree with quantity 1 and no
        /// parent.
        /// </summary>
        private ConfigCoreItemHierarchical CollectItems(Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>>> mapBundels, Dictionary<string, SortedSet<int>> mapSorted, ConfigTreeItem root)
        {
            if (root == null)
            {
                return null;
            }

            ConfigCoreItemHierarchical result = null;
            if (IsBundle && root.Children != null)
            {
                result = CreateItem(root);
                if (result != null)
                {
                    foreach (var cur in root.Children)
                    {
                        // Unlike AddItemToMap, a bundle child without mapping info or path aborts
                        // the whole collection, even when it is marked unresolved.
                        if (cur.IPToCPInfo == null)
                        {
                            IsVialated = true;
                            return null;
                        }

                        if (string.IsNullOrEmpty(cur.IPToCPInfo.StoredConfigPath))
                        {
                            IsVialated = true;
                            return null;
                        }
                        // Each child's own path serves as the container path handed to FillSyncMap
                        // for its whole subtree. The bundle quantity multiplies into every child
                        // total.
                        AddItemToMap(mapBundels, mapSorted, cur, root.Quantity, result, cur.IPToCPInfo.StoredConfigPath);
                    }
                }
            }
            else
            {
                result = AddItemToMap(mapBundels, mapSorted, root, 1, result, string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Builds the node tree again and writes it into _selection. It returns false only when no
        /// root node could be built, and true otherwise.
        /// </summary>
        private bool AddToSelection(ConfigTreeItem root)
        {
            Dictionary<string, SortedSet<int>> mapSorted = new Dictionary<string, SortedSet<int>>();
            ConfigCoreItemHierarchical fo = PrepareFoSelect(root, mapSorted);
            if (fo == null)
            {
                return false;
            }

            if (!IsBundle)
            {
                SortedSet<int> outValue = null;

                // For a non-bundle, AddItemToMap registered the sequence set under the root's
                // stored path, which is also fo.ConfigPath. The empty key is tried as a fallback.
                if (!mapSorted.TryGetValue(fo.ConfigPath, out outValue))
                {
                    mapSorted.TryGetValue(string.Empty, out outValue);
                }

                if (outValue != null)
                {
                    // A supported XAAS request replaces the whole selection document with the
                    // parsed request, and no SELECT elements are generated from the tree.
                    if (!string.IsNullOrEmpty(fo.XAASRequest) && _communicator != null && _communicator.SupportXAAS())
                    {
                        XDocument request = XDocument.Parse(fo.XAASRequest);
                        if (request != null)
                        {
                            _selection = request;
                            return true;
                        }
                    }

                    // For a non-bundle, fo is the single top-level node, and all its descendants
                    // are its direct children after flattening.
                    GenerateSelectionSection(_selection.Root, fo);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(fo.XAASRequest) && _communicator != null && _communicator.SupportXAAS())
                {
                    XDocument request = XDocument.Parse(fo.XAASRequest);
                    if (request != null)
                    {
                        XElement newNode = request.CreateXAASNode(installCountry);
                        if (newNode != null)
                        {
                            // Any existing xaasterms element under the header is removed first, so
                            // the header holds only the latest bundle XAAS node. The lookup uses
                            // the name with no namespace.
                            XElement header = _selection.Descendants(CoreTags.HEADER)?.FirstOrDefault();
                            if (header != null)
                            {
                                XElement existingXAAS = header.Element("xaasterms");
                                if (existingXAAS != null)
                                {
                                    existingXAAS.Remove();
                                }
                                header.Add(newNode);
                            }
                        }
                    }
                }


                if (fo.ChildrenList != null)
                {
                    // Numbers only the children that got their own SELECTIONS block. Children
                    // handled through their XAAS request skip the increment.
                    int loop = 0;
                    foreach (var child in fo.ChildrenList)
                    {
                        if (!string.IsNullOrEmpty(child.XAASRequest) && _communicator != null && _communicator.SupportXAAS())
                        {
                            XDocument request = XDocument.Parse(child.XAASRequest);
                            if (request != null)
                            {
                                // A child whose XAAS request has a SELECTIONS element contributes
                                // that block, moved into the first SELECTIONSGROUP, instead of a
                                // generated SELECT. If the request has no SELECTIONS, the child
                                // falls through to normal generation.
                                XElement innerSel = request.Descendants(CoreTags.SELECTIONS).FirstOrDefault();
                                if (innerSel != null)
                                {
                                    if (IsImportMode)
                                    {
                                        FixXAASPath(innerSel, child);
                                    }
                                    XElement selectionGroup = _selection.Descendants(CoreTags.SELECTIONSGROUP).FirstOrDefault();
                                    if (selectionGroup != null)
                                    {
                                        selectionGroup.Add(innerSel);
                                    }
                                    continue;
                                }
                            }
                        }
                        XElement select = GenerateSelectNode(child);
                        if (select != null)
                        {
                            string modelName = string.Empty;
                            // The model name is the text after the last '#', provided '#' is
                            // neither first nor last. For example, "A|B#M1" gives "M1", and with
                            // loop 0 the mapping becomes "M1:0".
                            int pos = child.ConfigPath.LastIndexOf("#");
                            if (pos > 0 && (pos < child.ConfigPath.Length - 1))
                            {
                                modelName = child.ConfigPath.Substring(pos + 1);
                            }
                            if (!string.IsNullOrEmpty(modelName))
                            {
                                select.Element(CoreTags.PATH).Add(new XAttribute(CoreAttributes.MAPPING, modelName + ":" + loop.ToString()));
                            }

                            // Each bundle child gets its own SELECTIONS block, headed by its model
                            // header or by a header with no product model when no name was found.
                            // Its SELECT comes first.
                            XElement node = new XElement(CoreTags.SELECTIONS, new object[]
                            {
                            (!string.IsNullOrEmpty(modelName) ? CreateHeader(modelName) : CreateNoProductModelHeader())
                            ,select});
                            ++loop;
                            _selection.Root.Add(node);
                            // Appends the child's own flattened descendants into the same block
                            // after its SELECT.
                            GenerateSelectionSection(node, child);
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// In import mode, rewrites the path of the first SELECT in a XAAS SELECTIONS block so that
        /// it matches a path seen in the previous reply. The new path is also stored on the node
        /// and on its source tree item.
        /// </summary>
        private void FixXAASPath(XElement selectionsNode, ConfigCoreItemHierarchical ci)
        {
            XElement selectNode = selectionsNode.Elements(CoreTags.SELECT).FirstOrDefault();
            string path = ci.ConfigPath;
            if (selectNode != null)
            {
                XElement pathNode = selectNode.Element(CoreTags.PATH);
                if (pathNode != null)
                {
                    string selectPath = pathNode.Value;
                    // A node path containing ':' after its first character is taken as already
                    // final and copied over unchanged.
                    if (!string.IsNullOrEmpty(path) && path.IndexOf(":") > 0)
                    {
                        pathNode.Value = path;
                        return;
                    }

                    if (!string.IsNullOrEmpty(selectPath))
                    {
                        // The lookup key is the text after the last '|' in the request's path. A
                        // '|' at position 0 or at the end leaves the path untouched.
                        int locationId = selectPath.LastIndexOf("|");
                        if (locationId > 0 && locationId < selectPath.Length - 1)
                        {
                            string model = selectPath.Substring(locationId + 1);
                            if (xaasItems != null)
                            {
                                string newPath = null;
                                if (xaasItems.TryGetValue(model, out newPath) && newPath != null)
                                {
                                    // Paths with a '|' after position 0 are numbered per prefix,
                                    // meaning the text before the last '|'. The first use of a
                                    // prefix turns ":-1:" into ":0:" and the next into ":1:". For
                                    // example, "B:-1:|M" becomes "B:0:|M" and then "B:1:|M".
                                    int len = newPath.LastIndexOf("|");
                                    if (len > 0)
                                    {
                                        string prefix = newPath.Substring(0, len);

                                        int count = -1;
                                        if (!xaasBundlePrefix.TryGetValue(prefix, out count))
                                        {
                                            count = -1;
                                        }
                                        count++;
                                        newPath = newPath.Replace(":-1:", string.Format(":{0}:", count));
                                        xaasBundlePrefix[prefix] = count;
                                    }

                                    pathNode.Value = newPath;
                                    ci.ConfigPath = newPath;

                                    ConfigTreeItem item = null;
                                    // Creates mapping info when the tree item has none, so that
                                    // the rewritten path is not lost.
                                    if (_xaasOldToNewMap.TryGetValue(ci, out item))
                                    {
                                        if (item.IPToCPInfo == null)
                                        {
                                            item.IPToCPInfo = new IPToCPInfo();
                                        }
                                        item.IPToCPInfo.StoredConfigPath = newPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Starts each collection with a fresh path map. Only the sequence sets are returned to the
        /// caller, through mapSorted.
        /// </summary>
        private ConfigCoreItemHierarchical PrepareFoSelect(ConfigTreeItem root, Dictionary<string, SortedSet<int>> mapSorted)
        {
            Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>>> mapBundels = new Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItemHierarchical>>>();
            return CollectItems(mapBundels, mapSorted, root);
        }

        #endregion

        #region Cross Validation
        /// <summary>
        /// Checks every SELECTIONS block of the request against the reply. A reply without a major
        /// line marks the request invalid at once.
        /// </summary>
        private void VerifySelections(XDocument request, XDocument response)
        {
            XElement majorLine = response.Descendants(CoreTags.MAJORLINE).FirstOrDefault();
            if (majorLine == null)
            {
                IsVialated = true;
                return;
            }

            // ToList takes a snapshot because VerifySelectionsSection may remove a block from the
            // request while iterating.
            foreach (var cur in request.Descendants(CoreTags.SELECTIONS).ToList())
            {
                VerifySelectionsSection(cur, response, majorLine);
            }
        }
        /// <summary>
        /// Checks each SELECT of one block in order and stops at the first failure. The first
        /// SELECT that is found fixes the category, matching either the major line or any reply
        /// item with the same path. Later SELECTs are looked up only beneath that category.
        /// </summary>
        void VerifySelectionsSection(XElement elem, XDocument response, XElement majorLine)
        {
            XElement currentCategory = null;
            foreach (var selectItem in elem.Elements(CoreTags.SELECT))
            {
                string path = selectItem.GetPath();
                if (string.IsNullOrEmpty(path))
                {
                    IsVialated = true;
                    return;
                }

                XElement element = null;
                if (currentCategory == null)
                {
                    //Checks need to be done in the case of bundles
                    if (majorLine.GetPath() == path)
                    {
                        currentCategory = majorLine;
                    }
                    else
                    {
                        currentCategory = response.Descendants(CoreTags.ITEM)
                                    .Where(e => e.GetPath() == path).FirstOrDefault();
                    }
                    element = currentCategory;
                }
                else
                {
                    element = currentCategory.Descendants(CoreTags.ITEM)
                                    .Where(e => e.GetPath() == path).FirstOrDefault();
                }

                if (element == null)
                {
                    // In import mode a missing item is skipped. While currentCategory is still
                    // null, the next SELECT is treated as the first again.
                    if (IsImportMode)
                    {
                        continue;
                    }

                    //This code added to handle Bundles files
                    if (currentCategory == null && IsBundle && majorLine != null && path != null)
                    {
                        // The name is the text between the last '|' and the last '#'. For example,
                        // "R|ABC#1" gives "ABC". It is looked up among major-line items, reached
                        // through CLASS and CATEGORY.
                        int baseEnd = path.LastIndexOf("#");
                        int baseStart = path.LastIndexOf("|");
                        if (baseEnd > (baseStart + 1) && baseStart >= 0)
                        {
                            string name = path.Substring(baseStart + 1, baseEnd - baseStart - 1);
                            XElement fo = majorLine.Elements(CoreTags.CLASS)
                                .SelectMany(cur => cur.Elements(CoreTags.CATEGORY).SelectMany(cur1 => cur1.Elements(CoreTags.ITEM)))
                                .Where(cur => cur.GetName() == name).FirstOrDefault();
                            if (fo != null)
                            {
                                // A bundle item that carries xaasterms, matched by local name in
                                // any namespace, is not checked. The whole block is removed from
                                // the request instead of being flagged.
                                if (fo.Elements().FirstOrDefault(cur => cur.Name.LocalName == "xaasterms") != null)
                                {
                                    elem.Remove();
                                    return;
                                }
                            }
                        }
                    }

                    IsVialated = true;
                    return;
                }

                // A USER selection fails when it asks for more than the reply grants as user
                // quantity. For example, a request for 4 against a reply of 3 fails, while 3
                // against 3 passes.
                if (selectItem.GetNamedValue(CoreTags.SELECTION_TYPE) == CoreValues.USER &&
                    (selectItem.GetIntNamedValue(CoreTags.QUANTITY) > element.GetUserQty()))
                {
                    IsVialated = true;
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs one full round trip for root. It returns false only for a null root or a failed
        /// request. A true result may still carry IsVialated, which the caller must check.
        /// </summary>
        public bool Proceed(ConfigTreeItem root)
        {
            if (root == null)
            {
                return false;
            }

            #region XAAS Transformation Code
            // _currentTree still holds the previous reply here, because it is replaced only after
            // the new request returns.
            if (_currentTree != null)
            {
                if (IsBundle && root != null && root.Children != null)
                {
                    //This is required as selection may have change the selection, like memory card, adaptor card etc. This code is required to Generate selction , fetch the XAAS Request for same and FIX the path to handle it.
                    if (root.Children.Any(cur => !string.IsNullOrEmpty(cur.XAASRequest)))
                    {
                        XNamespace ns = "urn:q1fy16";
                        // Indexes the previous reply's items that carry namespaced xaasterms by
                        // name, keeping the path of the first item of each name. FixXAASPath reads
                        // this index to rewrite paths in import mode.
                        xaasItems = _currentTree.Descendants(CoreTags.ITEM)
                                .Where(cur => cur.Element(ns + "xaasterms") != null)
                                .GroupBy(cur => cur.GetName())
                                .ToDictionary(cur => cur.Key, cur => {
                                    XElement item = cur.FirstOrDefault();
                                    if (item == null)
                                    {
                                        return null;
                                    }
                                    return item.GetPath();
                                });
                    }
                }
            }
            #endregion

            //Apply selections as per rules
            Dictionary<string, SortedSet<int>> mapSorted = new Dictionary<string, SortedSet<int>>();
            PrepareFoSelect(root, mapSorted);
            // Rebuilds the node tree and fills _selection, which is the document sent next. The
            // maps and flags filled during collection stay in the instance.
            AddToSelection(root);
            string requestStr = new XDocument(_selection).ToUTF8String();
            string outStr = "";
            // A failed call returns false and leaves _currentTree holding the previous reply.
            if (!GetResponse(SelectURL, requestStr, out outStr))
            {
                return false;
            }
            XDocument result = XDocument.Parse(outStr);
            _currentTree = result;
            // Verification may remove blocks from _selection and may set IsVialated. FillRetList
            // then runs whatever the verification outcome.
            VerifySelections(_selection, _currentTree);
            FillRetList(root);

            if (!IsVialated)
            {
                if (IsBundle && root != null)
                {
                    // The initial bundle is generated only for a valid bundle that has no children
                    // yet.
                    if (root.Children == null || root.Children.Count == 0)
                    {
                        GenerateIntialBundle(root);
                    }
                }
            }
            return true;
        }
    }

    #endregion
}
