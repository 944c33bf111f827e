/*
 * Groups of config items, each a product tree whose root has ParentID 0, are screened for optional
 * bundles that carry a bundle discount and then tried as bundles. Init seeds the ID counter from
 * the highest curID, stores the price list and routes each group either to AddToAnalyze or to
 * nonUsed. GenerateBundle asks the translator to place the group roots under a bundle part,
 * re-parents those roots under a new bundle root item, validates the whole tree with a
 * config-error check and copies extended prices back. Any failure undoes the root changes through
 * SetBack and yields null. Partitioning enumerates every set partition of an array.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using ProductType = BeldeTia.ProductType;

namespace Solbetia.CCWCrossContractTranslator
{
    public abstract class BundleOptimizerBase
    {
        /// <summary>
        /// Bundle configs cached by bundle ID; a null value marks a bundle already fetched that has
        /// no item with a positive BundleDiscount, so it is not fetched again.
        /// </summary>
        protected Dictionary<string, BundleInfoConfig> bundleInfoConfigs = new Dictionary<string, BundleInfoConfig>();
        protected abstract void AddToAnalyze(IEnumerable<ConfigItem> list);

        /// <summary>
        /// Highest curID seen so far; GenerateNewID increments it, so new items get IDs above every
        /// existing one.
        /// </summary>
        protected decimal currentID;
        protected readonly Dictionary<string, List<string>> partNumberToOptionalBundle;
        protected int priceListID;
        /// <summary>
        /// Groups whose root part number maps to no bundle that qualifies.
        /// </summary>
        protected List<IEnumerable<ConfigItem>> nonUsed = new List<IEnumerable<ConfigItem>>();
        protected ICommunicator communicator;
        protected IApplicationLogger logger;
        protected CORETranslator translator;

        public BundleOptimizerBase(Dictionary<string, List<string>> partNumberToOptinalBundle,ICommunicator incommunicator, IApplicationLogger logger)
        {
            this.partNumberToOptionalBundle = partNumberToOptinalBundle;
            this.communicator = incommunicator;
            this.logger = logger;
            translator = new CORETranslator(incommunicator,logger);
        }
        protected void Init(IEnumerable<IEnumerable<ConfigItem>> inList, int priceListID)
        {
            // Enumerable.Max throws on an empty outer sequence or on any empty group. priceListID
            // must be set before ColectBundleInfo because that method passes it to
            // GetBundleInfoConfig.
            currentID = inList.Max(cur => cur.Max(cur1 => cur1.curID));
            this.priceListID = priceListID;
            ColectBundleInfo(inList);
        }

        protected decimal GenerateNewID()
        {
            currentID++;
            return currentID;
        }
        protected IEnumerable<ConfigItem> GenerateBundle(IEnumerable<IEnumerable<ConfigItem>> inList, BundleInfoConfig bic, Func<decimal> incrementor)
        {
            // Maps each part number to all bundle items with that part number across categories;
            // categories with null Items are skipped.
            var bi = bic.Categories.Where(cur => cur.Items != null).SelectMany(cur => cur.Items).GroupBy(cur => cur.PartNumber).ToDictionary(cur => cur.Key, cur => cur);
            ConfigTreeItem root = new ConfigTreeItem() {
                Children = new ConfigTreeItemLinkedList(),
                ProductName = bic.PartNumber,
                Quantity = 1
            };
            // Roots collected here are changed in place later, which is why their old paths are
            // recorded and restored through SetBack.
            List<ConfigItem> subsToReplace = new List < ConfigItem>();
            foreach (var cur in inList)
            {
                // Each group contributes only its root, and one missing or non-member root
                // abandons the whole bundle before anything has been changed.
                var retRoot = GetRoot(cur);
                if (retRoot == null)
                    return null;
                IGrouping<string, BundleInfoConfigCoreItem> bunleProduct = null;
                if (!bi.TryGetValue(retRoot.PartNumber, out bunleProduct))
                    return null;
                var firstProduct = bunleProduct.FirstOrDefault();
                if (firstProduct == null)
                    return null;
                subsToReplace.Add(retRoot);
                root.Children.AddLast(new ConfigTreeItem() {
                    ProductName = retRoot.PartNumber,
                    Quantity = Convert.ToInt32(retRoot.Qty),
                    IPToCPInfo = new IPToCPInfo() { ItemPath = firstProduct.ConfigPath },
                    SyncKey = firstProduct.ProductModel
                });
            }
            IEnumerable<ConfigCoreItem> translated = translator.FastBundle(root, priceListID);
            if (translated == null)
                return null;
            var newRootTreeItem = translated.FirstOrDefault(cur => cur.PartNumber == bic.PartNumber);
            if (newRootTreeItem == null)
                return null;
            // The bundle's direct children, held in a linked list so that each matched child is
            // removed; two roots with the same part number and quantity therefore take distinct
            // children.
            var node = new LinkedList<ConfigCoreItem>(translated.Where(BunleChildrenCondition(newRootTreeItem)));
            //setup new path in cur items
            Dictionary<ConfigItem, string> oldPathMap = new Dictionary<ConfigItem, string>();
            bool failed = false;
            // The new root gets a fresh ID from incrementor and ParentID 0, and the replaced roots
            // take its curID as their ParentID below.
            ConfigItem newRootConfigItem = new ConfigItem() { curID = incrementor(), ConfigPath = newRootTreeItem.ConfigPath, Qty = 1,ParentID = 0, PartNumber = bic.PartNumber, ProductType = ProductType.Product };

            foreach (var cur in subsToReplace)
            {
                // Part number and quantity must both match, so a root with Qty 2 pairs only with a
                // child whose Qty is 2.
                var newItem = node.FirstOrDefault(cur1 => (cur1.PartNumber == cur.PartNumber && cur1.Qty == cur.Qty));
                if (newItem == null)
                {
                    failed = true;
                    break;
                }
                oldPathMap[cur] = cur.ConfigPath;
                cur.ConfigPath = newItem.ConfigPath;
                cur.PathMapping = newItem.PathMapping;
                cur.ParentID = newRootConfigItem.curID;
                node.Remove(newItem);
            }

            // Roots already moved before the break are listed in oldPathMap and are restored; the
            // root that found no match was never changed.
            if (failed)
            {
                SetBack(oldPathMap);
                return null;
            }
            //bundle
            var retList = new[] { newRootConfigItem }.Union(inList.SelectMany(cur => cur));
            var baseTree = Translator.ToBasicCoreTreeEx(retList, false);
            //validate
            if (baseTree != null)
            {
                var createRequest = new CORETranslatorRequest
                {
                    PriceListId = priceListID,
                    Root = baseTree,
                    CheckConfigErrors = true
                };
                var reponse = translator.Translate(createRequest);
                // Success needs HasConfigErrorsSpecified to be true and HasConfigErrors to be
                // false; a response without the flag counts as a failure.
                if (reponse != null && reponse.Items != null && reponse.HasConfigErrorsSpecified && !reponse.HasConfigErrors)
                {
                    //substitites were correct
                    //apply new discounts                        
                    var retChild = reponse.Items.FirstOrDefault(cur => cur.PartNumber == bic.PartNumber);
                    // The validated bundle must have exactly as many direct children as roots were
                    // replaced, otherwise the change is reverted.
                    if (reponse.Items.Where(BunleChildrenCondition(retChild)).Count() == subsToReplace.Count())
                    {
                        // Both sides are grouped by parent: response items by
                        // ContainerSequencePerIndex and request items by ParentID, with key 0
                        // meaning top level. Prices are then copied down two levels, matching
                        // items by ConfigPath.
                        var tetGroup = reponse.Items.GroupBy(cur => cur.ContainerSequencePerIndex).ToDictionary(cur => cur.Key, cur => cur);
                        var cpDic = retList.GroupBy(cur => cur.ParentID).ToDictionary(cur => cur.Key, cur => cur);
                        if (tetGroup.ContainsKey(0) && cpDic.ContainsKey(0))
                        {
                            //both dics has correct keys
                            var firstFormResponse = tetGroup[0].FirstOrDefault();
                            var firstFromRequest = cpDic[0].FirstOrDefault();
                            // The first top-level item on each side is paired, and its children
                            // are then looked up under its own sequence or curID.
                            if (firstFormResponse != null && firstFromRequest != null && tetGroup.ContainsKey(firstFormResponse.SequencePerIndex) && cpDic.ContainsKey(firstFromRequest.curID))
                            {
                                var groupByCorespondingSequenceFromResponse = tetGroup[firstFormResponse.SequencePerIndex];
                                foreach (var cur in cpDic[firstFromRequest.curID])
                                {
                                    //extended are already correct for these items
                                    var responseItem = groupByCorespondingSequenceFromResponse.FirstOrDefault(cur1 => cur1.ConfigPath == cur.ConfigPath);
                                    if (responseItem != null)
                                    {
                                        cur.ExtendedPrice = responseItem.ExtendedPrice;
                                        if (tetGroup.ContainsKey(responseItem.SequencePerIndex) && cpDic.ContainsKey(cur.curID))
                                        {
                                            var groupByCorespondingSequenceFromResponseChildren = tetGroup[responseItem.SequencePerIndex];
                                            // Grandchildren with an empty path, system-selected
                                            // ones and stack components keep their prices;
                                            // included response items are not matched.
                                            foreach (var child in cpDic[cur.curID].Where(cur1 => !string.IsNullOrEmpty(cur1.ConfigPath)
                                                    && !cur1.IsSystemSelected && cur1.ProductType != ProductType.StackComponent))
                                            {
                                                var childResponseItem = groupByCorespondingSequenceFromResponseChildren.FirstOrDefault(cur1 => cur1.ConfigPath == child.ConfigPath && !cur1.IsIncluded);
                                                if (childResponseItem != null)
                                                {
                                                    child.ExtendedPrice = childResponseItem.ExtendedPrice;                                                    
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        
                        // The bundle is returned even when a key check above skips the price copy;
                        // the roots stay re-parented in that case.
                        return retList;

                    }
                }
            }
            //revert all at the end
            SetBack(oldPathMap);
            return null;
        }
        /// <summary>
        /// Restores each root's old ConfigPath, clears PathMapping and resets ParentID to 0, which
        /// makes it a top-level item again.
        /// </summary>
        protected void SetBack(Dictionary<ConfigItem, string> oldPathMap)
        {
            foreach (var cur in oldPathMap)
            {
                cur.Key.ParentID = 0;
                cur.Key.ConfigPath = cur.Value;
                cur.Key.PathMapping = null;
            }
        }
        private void ColectBundleInfo(IEnumerable<IEnumerable<ConfigItem>> inList)
        {

            foreach (var cur in inList)
            {
                // Each group must contain an item with ParentID 0, because its PartNumber is read
                // without a check.
                var root = cur.FirstOrDefault(cur1 => cur1.ParentID == 0);
                List<string> bundleIDS = null;

                bool found = false;
                if (partNumberToOptionalBundle.TryGetValue(root.PartNumber, out bundleIDS))
                    foreach (var retBundleID in bundleIDS)
                    {
                        BundleInfoConfig bbic = null;
                        if (!bundleInfoConfigs.TryGetValue(retBundleID, out bbic))
                        {
                            bbic = translator.GetBundleInfoConfig(retBundleID, priceListID);
                            // A fetched bundle is kept only when some category has an item with
                            // BundleDiscount above zero; otherwise null is cached.
                            bundleInfoConfigs[retBundleID] = bbic = bbic.Categories == null || !bbic.Categories.Any(cur1 => cur1.Items != null && cur1.Items.Any(cur2 => cur2.BundleDiscount > 0)) ? null : bbic;
                        }
                        // One qualifying bundle among the root's optional bundles is enough to
                        // send the group to analysis.
                        if (bbic != null)
                            found = true;
                    }
                if (found)
                    this.AddToAnalyze(cur);                
                else
                    nonUsed.Add(cur);
            }

        }

        /// <summary>
        /// Returns the first top-level item, or null when the list has none.
        /// </summary>
        internal static ConfigItem GetRoot(IEnumerable<ConfigItem> list) => list.FirstOrDefault(cur => cur.ParentID == 0);
        
        /// <summary>
        /// Selects the items whose container is retRoot, i.e. its direct children.
        /// </summary>
        internal static Func<ConfigCoreItem, bool> BunleChildrenCondition(ConfigCoreItem retRoot) => (cur) => cur.ContainerSequencePerIndex == retRoot.SequencePerIndex;
    }

    public static class Partitioning
    {
        /// <summary>
        /// Order within each block is kept. For [a,b,c] the five results are [abc], [ac][b],
        /// [ab][c], [a][bc] and [a][b][c].
        /// </summary>
        public static IEnumerable<T[][]> GetAllPartitions<T>(T[] elements)
        {
            return GetAllPartitions(new T[][] { }, elements);
        }

        static IEnumerable<T[][]> GetAllPartitions<T>(T[][] fixedParts, T[] suffixElements)
        {
            // ReSharper disable once PossibleMultipleEnumeration
            yield return fixedParts.Concat(new[] { suffixElements }).ToArray();

            // ReSharper disable once PossibleMultipleEnumeration
            foreach (var suffixPart in GetTuplePartitions(suffixElements))
            {
                // The first remaining element always stays in the fixed block, so recursing only
                // on the second part yields each partition exactly once.
                foreach (var x in GetAllPartitions(fixedParts.Concat(new[] { suffixPart.Item1 }).ToArray(), suffixPart.Item2))
                {
                    yield return x;
                }
            }
        }

        static IEnumerable<Tuple<T[], T[]>> GetTuplePartitions<T>(T[] elements)
        {
            // Fewer than two elements cannot be split into two non-empty parts.
            if (elements.Length < 2)
                yield break;

            // Bit index-1 of pattern places element index; element 0 always goes to the first
            // part. Pattern 0 is skipped because it would leave the second part empty, so
            // 2^(n-1)-1 splits result, e.g. three for n=3.
            for (var pattern = 1; pattern < (1 << (elements.Length - 1)); pattern++)
            {
                var parts = new[] { new List<T> { elements[0] }, new List<T>() };
                for (var index = 1; index < elements.Length; index++)
                {
                    parts[(pattern >> (index - 1)) & 1].Add(elements[index]);
                }

                yield return Tuple.Create(parts[0].ToArray(), parts[1].ToArray());
            }
        }
    }
}
