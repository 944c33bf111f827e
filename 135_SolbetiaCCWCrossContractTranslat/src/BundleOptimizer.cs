/*
 * Builds bundles out of groups of configuration items. Input groups are indexed by their root part
 * number and quantity. Each bundle definition is ranked once, before any input is used: first by
 * the share of its items that have input, then by the average discount of its items. Bundles are
 * then served best-first, and groups are drawn for each one within the category and item quantity
 * limits until a draw comes back empty. Each draw goes to GenerateBundle; a built bundle becomes
 * new output, a refused draw is set aside, and groups that no draw took are returned unchanged
 * alongside both.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.CCWCrossContractTranslator
{
    public class BundleOptimizer : BundleOptimizerBase
    {
        /// <summary>
        /// Bundles that GenerateBundle built from a draw; they form the first part of the result of
        /// Proceed.
        /// </summary>
        List<IEnumerable<ConfigItem>> updated = new List<IEnumerable<ConfigItem>>();

        /// <summary>
        /// Scores every non-null bundle definition against the input as it stands before any draw,
        /// so later draws do not change the order in which bundles are served.
        /// </summary>
        private void RateBundles()
        {
            foreach (var bi in (from cur in bundleInfoConfigs.Values where cur != null select cur))
            {
                decimal max = collector.Rate(bi);
                // Flattens the item lists of all categories and skips null item lists; items is
                // null only when Categories itself is null.
                var items = bi.Categories != null ? (from cur in bi.Categories where cur.Items != null select cur.Items).SelectMany(cur => cur) : null;
                // With no items the average discount is zero, so such a bundle sorts after one
                // with the same rate and a positive average.
                decimal avg = items != null && items.Any() ? items.Average(cur => cur.BundleDiscount) : decimal.Zero;
                bundleCollector.Add(max, avg, bi);
            }
        }

        /// <summary>
        /// Shared by rating, drawing and the final result, so its contents shrink as
        /// ProceedInternal runs.
        /// </summary>
        InputCollector collector = new InputCollector();
        BundleCollector bundleCollector = new BundleCollector();
        /// <summary>
        /// The constructor is private, so instances only come from Proceed, which runs Init before
        /// ProceedInternal.
        /// </summary>
        private BundleOptimizer(Dictionary<string, List<string>> partNumberToOptinalBundle, ICommunicator incommunicator, IApplicationLogger logger) : base(partNumberToOptinalBundle, incommunicator, logger)
        {
        }

        /// <summary>
        /// Builds a fresh optimizer on every call, so the collectors never carry state from one run
        /// to the next.
        /// </summary>
        public static IEnumerable<IEnumerable<ConfigItem>> Proceed(IEnumerable<IEnumerable<ConfigItem>> inList, int priceListID, Dictionary<string, List<string>> partNumberToOptinalBundle, ICommunicator incommunicator, IApplicationLogger logger)
        {
            BundleOptimizer o = new BundleOptimizer(partNumberToOptinalBundle, incommunicator, logger);
            o.Init(inList, priceListID);
            o.ProceedInternal();
            // Union lists built bundles first, then refused draws, then never-drawn groups, and
            // drops any group equal to one already listed under the default equality comparer.
            return o.updated.Union(o.nonUsed).Union(o.collector.GetAllContent());
        }

        private bool ProceedInternal()
        {
            RateBundles();

            // Each pass serves the highest-ranked remaining bundle; a null result from Retrive is
            // skipped.
            while (!bundleCollector.IsEmpty())
            {
                BundleInfoConfig bic = bundleCollector.Retrive();
                if (bic != null)
                {
                    // The same bundle is drawn again and again until a draw comes back empty,
                    // either because a category with a minimum could not be served or because no
                    // matching group is left.
                    while (true)
                    {
                        var variant = collector.RetrivForBundleInfo(bic);
                        if (variant != null && variant.Count > 0)
                        {
                            // A non-empty draw has already been removed from the collector and
                            // neither branch puts it back, so every pass shrinks the input and the
                            // loop ends.
                            var newItem = GenerateBundle(variant, bic, GenerateNewID);
                            if (newItem != null)
                                updated.Add(newItem);
                            else
                                nonUsed.AddRange(variant);
                        }
                        else break;
                    };
                }
            }
            return false;
        }

        /// <summary>
        /// Queues each group at the tail of its bucket, so draws take groups in the order they
        /// arrived.
        /// </summary>
        protected override void AddToAnalyze(IEnumerable<ConfigItem> list)
        {
            collector.Add(list, true);
        }

        /// <summary>
        /// Holds the undrawn input, keyed first by the part number of a group's root and then by
        /// root quantity in ascending order, with each key holding a queue of groups. Draws remove
        /// groups from here, and what is left at the end is returned untouched.
        /// </summary>
        class InputCollector
        {
            private Dictionary<string, SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>>> rootNameToListMap 
                = new Dictionary<string, SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>>>();
            /// <summary>
            /// addTail is true for new input and false when a cancelled draw puts groups back, so
            /// the returned groups are served first again.
            /// </summary>
            public bool Add(IEnumerable<ConfigItem> inList, bool addTail)
            {
                var root = GetRoot(inList);
                // A group whose root cannot be found is not stored; AddToAnalyze ignores the false
                // result.
                if (root == null) return false;
                SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>> rootMap = null;
                if (!rootNameToListMap.TryGetValue(root.PartNumber, out rootMap))
                {
                    rootMap = new SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>>();
                    rootNameToListMap[root.PartNumber] = rootMap;
                }
                LinkedList<IEnumerable<ConfigItem>> list = null;
                if (!rootMap.TryGetValue(root.Qty, out list))
                {
                    list = new LinkedList<IEnumerable<ConfigItem>>();
                    rootMap[root.Qty] = list;
                }
                if (addTail) list.AddLast(inList);
                else list.AddFirst(inList);
                return true;
            }

            /// <summary>
            /// Draws one bundle's worth of groups category by category; total is the quantity drawn
            /// within the current category and restarts at zero for each one.
            /// </summary>
            public LinkedList<IEnumerable<ConfigItem>> RetrivForBundleInfo(BundleInfoConfig bic)
            {
                LinkedList<IEnumerable<ConfigItem>> ret = new LinkedList<IEnumerable<BeldeTia.ConfigItem>>();
                if (bic.Categories != null)
                {
                    foreach (BundleCategoryInfo bi in bic.Categories.Where(cur => cur.Items != null))
                    {
                        decimal total = decimal.Zero;
                        bool has = false;
                        foreach (var cur in bi.Items)
                        {
                            if (Retrive(bi, cur, ref total, ret) == true)
                                has = true;
                        }
                        // has is set when any item of the category returned true, including an
                        // item with no minimum that took nothing while its part number still had
                        // input.
                        if (!has && bi.MinInBundle > 0)
                        {
                            // Undoes the whole draw, including groups from earlier categories.
                            // Adding each group to the front, from the last drawn to the first,
                            // restores every bucket's order: if A then B came from one bucket, B
                            // goes in front first and then A, giving A, B again. The empty list
                            // returned then ends this bundle in ProceedInternal.
                            while (ret.Count > 0)
                            {
                                this.Add(ret.LastOrDefault(), false);
                                ret.RemoveLast();
                            }
                            return ret;
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// Draws groups whose root matches one item of a category, smallest root quantity
            /// first, appending them to ret and adding their quantity to the category total.
            /// </summary>
            private bool Retrive(BundleCategoryInfo cci, BundleInfoConfigCoreItem bi, ref decimal total, LinkedList<IEnumerable<ConfigItem>> ret)
            {
                bool ok = false;
                SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>> innerMap = null;
                // Nothing is left for this part number, so the item counts as failed even when its
                // minimum is zero.
                if (!rootNameToListMap.TryGetValue(bi.PartNumber, out innerMap)) return false;
                // A zero or negative maximum on the category or the item means no limit: every
                // group of the part number is taken, and total is not increased.
                if (cci.MaxInBundle <= 0 || bi.MaxInBundle <= 0)
                {
                    foreach (IEnumerable<ConfigItem> i in innerMap.Values.SelectMany(cur => cur))
                        ret.AddLast(i);
                    rootNameToListMap.Remove(bi.PartNumber);
                    ok = true;
                }
                else
                {
                    decimal minValue = decimal.Zero;
                    bool needToExit = false;
                    List<IEnumerable<ConfigItem>> minList = new List<IEnumerable<ConfigItem>>();
                    Dictionary<IEnumerable<ConfigItem>, KeyValuePair<decimal, LinkedList<IEnumerable<ConfigItem>>>> itemToMapListMap = new Dictionary<IEnumerable<ConfigItem>, KeyValuePair<decimal, LinkedList<IEnumerable<ConfigItem>>>>();
                    // Every path that removes a bucket from innerMap then leaves this loop, so the
                    // enumeration never continues after the dictionary changes.
                    foreach (var pair in innerMap)
                    {
                        decimal current = pair.Key;
                        // minValue is the quantity gathered for this item; the draw stops once one
                        // more group of this size would push the category past its maximum.
                        if (total + minValue + current > cci.MaxInBundle) break;
                        LinkedList<IEnumerable<ConfigItem>> list = pair.Value;
                        // While below the item minimum, groups of this size are gathered one at a
                        // time; if the bucket runs out first, the loop moves on to the next larger
                        // size and keeps gathering.
                        if (minValue + current < bi.MinInBundle)
                        {
                            // should proceed with minimum
                            foreach (var item in list)
                            {
                                minList.Add(item);
                                itemToMapListMap[item] = new KeyValuePair<decimal, LinkedList<IEnumerable<ConfigItem>>>(current, list);
                                minValue += current;
                                if (minValue >= bi.MinInBundle) break;
                            }
                            if (minValue < bi.MinInBundle) continue;
                        }
                        if (minList != null)
                        {
                            // Groups gathered at this level already count in minValue; when none
                            // were, one group of this level must still fit to reach the minimum.
                            decimal next = minValue < bi.MinInBundle ? current : decimal.Zero;
                            if (total + minValue + next > cci.MaxInBundle) break;
                            if (minValue + next > bi.MaxInBundle) break;
                            // Example: category max 10, item min 3 and max 5, with a size-1 bucket
                            // holding A and B and a size-2 bucket holding C. A and B are gathered
                            // to 2, the size-2 pass gives next = 2, and both checks pass. A and B
                            // are committed and total becomes 2, then C is taken below, leaving
                            // total and minValue at 4 and returning true.
                            foreach (var item in minList)
                            {
                                var innerList = itemToMapListMap[item].Value;
                                ok = true;
                                ret.AddLast(item);
                                // A gathered group is removed from the bucket it came from, which
                                // may be an earlier bucket than the current one.
                                innerList.Remove(item);
                                CheckAndCleanIfNeed(bi, innerMap, itemToMapListMap[item].Key, innerList);
                            }
                            // Committed quantity counts toward the category total, while minValue
                            // keeps counting this item's quantity for the maximum checks below.
                            total += minValue;
                            minList = null;
                        }

                        // Takes further groups of the current size from the front while both
                        // maxima allow; needToExit records that a limit was hit.
                        while (list.Count > 0)
                        {
                            if (total + current > cci.MaxInBundle)
                            {
                                needToExit = true;
                                break;
                            }
                            if (minValue + current > bi.MaxInBundle)
                            {
                                needToExit = true;
                                break;
                            }
                            total += current;
                            minValue += current;
                            ok = true;
                            ret.AddLast(list.FirstOrDefault());
                            list.RemoveFirst();
                        };

                        // Only the current bucket is topped up this way: the method returns or
                        // leaves the loop here, so larger sizes are never reached once the minimum
                        // is met.
                        CheckAndCleanIfNeed(bi, innerMap, current, list);
                        if (needToExit) break;
                        return ok || bi.MinInBundle == 0;
                    }
                }
                // The method returns false when the part number has no input left, and true after
                // a successful take or, when nothing was taken, only if the item has no minimum; a
                // category needs at least one true result or the whole attempt is undone.
                if (!ok) return bi.MinInBundle == 0; 
                return true;
            }

            /// <summary>
            /// Drops an emptied bucket and, once no bucket is left, the part number itself, so
            /// Rate, later draws and GetAllContent no longer see it.
            /// </summary>
            private void CheckAndCleanIfNeed(BundleInfoConfigCoreItem bi, SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>> innerMap, decimal key, LinkedList<IEnumerable<ConfigItem>> list)
            {
                if (list.Count == 0)
                {
                    innerMap.Remove(key);
                }
                if (innerMap.Count == 0)
                {
                    rootNameToListMap.Remove(bi.PartNumber);
                }
            }

            /// <summary>
            /// Flattens whatever the draws left behind, across all part numbers and sizes.
            /// </summary>
            public IEnumerable<IEnumerable<ConfigItem>> GetAllContent()
            {
                return rootNameToListMap.Values.SelectMany(cur=>cur.Values).SelectMany(cur => cur);
            }

            /// <summary>
            /// Divides the number of bundle items whose part number still has input by the number
            /// of categories; items are counted rather than categories, so two categories with
            /// three available items give 1.5.
            /// </summary>
            public decimal Rate(BundleInfoConfig bic)
            {
                decimal ret = decimal.Zero;
                if (bic.Categories != null)
                {
                    decimal cetCount = decimal.Zero;
                    foreach (BundleCategoryInfo bi in bic.Categories.Where(cur => cur.Items != null))
                    {
                        foreach (var subBi in bi.Items)
                        {
                            SortedDictionary<decimal, LinkedList<IEnumerable<ConfigItem>>> innerMap = null;
                            if (rootNameToListMap.TryGetValue(subBi.PartNumber, out innerMap))
                            {
                                // An item counts when the sum over its buckets of size times group
                                // count is above zero.
                                decimal countCat = innerMap.Count > 0 ? innerMap.Sum(cur => cur.Key * (decimal)cur.Value.Count) : decimal.Zero;
                                if (countCat > decimal.Zero)
                                    cetCount += decimal.One;
                            }
                        }
                    }
                    // Categories with null item lists add nothing but still count in the divisor;
                    // an empty category list rates zero.
                    ret = bic.Categories.Count > 0 ? cetCount / bic.Categories.Count : decimal.Zero;
                }

                return ret;
            }
        }

        /// <summary>
        /// Orders bundle definitions for serving: highest rate first, then highest average
        /// discount, and first added first among equal pairs.
        /// </summary>
        class BundleCollector
        {
            SortedDictionary<decimal, SortedDictionary<decimal, LinkedList<BundleInfoConfig>>> map = 
                new SortedDictionary<decimal, SortedDictionary<decimal, LinkedList<BundleInfoConfig>>>();

            public void Add(decimal rate, decimal rate1, BundleInfoConfig bic)
            {
                SortedDictionary<decimal, LinkedList<BundleInfoConfig>> innerMap = null;
                // Keys are negated because SortedDictionary iterates in ascending order; a rate of
                // 0.5 is stored under -0.5 and comes before a rate of 0.25 stored under -0.25.
                decimal key = decimal.MinusOne * rate;
                if (!map.TryGetValue(key, out innerMap))
                {
                    innerMap = new SortedDictionary<decimal, LinkedList<BundleInfoConfig>>();
                    map[key] = innerMap;
                }
                key = decimal.MinusOne * rate1;
                LinkedList<BundleInfoConfig> list = null;
                if (!innerMap.TryGetValue(key, out list))
                {
                    list = new LinkedList<BundleInfoConfig>();
                    innerMap[key] = list;
                }
                list.AddLast(bic);
            }

            /// <summary>
            /// Removes and returns the front bundle, deleting a list and its rate level as soon as
            /// they empty, so IsEmpty turns true once nothing is left to serve.
            /// </summary>
            public BundleInfoConfig Retrive()
            {
                if (map.Count == 0) return null;
                BundleInfoConfig ret = null;
                var innerMap = map.FirstOrDefault().Value;
                if (innerMap.Count > 0)
                {
                    var list = innerMap.FirstOrDefault().Value;
                    ret = list.FirstOrDefault();
                    if (list.Count > 0) list.RemoveFirst();
                    if (list.Count == 0) innerMap.Remove(innerMap.FirstOrDefault().Key);
                }
                if (innerMap.Count == 0) map.Remove(map.FirstOrDefault().Key);
                return ret;

            }

            public bool IsEmpty()
            {
                return map.Count == 0;
            }
        }
    }
}
