/*
 * Searches for the cheapest way to regroup configuration item lists into bundles. Proceed creates
 * an instance and calls the base Init. ProceedInternal then walks every partition of inputList
 * from Partitioning.GetAllPartitions and asks LookForBundle and CheckBundle which bundle
 * definitions fit each subset. Each OptimizerState branch splits into an unbundled and a bundled
 * variant, and the bundled arrangements collect in outList. Proceed returns the arrangement with
 * the lowest summed ExtendedPrice, or the unchanged input when none was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;

namespace Solbetia.CCWCrossContractTranslator
{
    public class BundleOptimizerComplete : BundleOptimizerBase
    {
        /// <summary>
        /// Input groups as received through AddToAnalyze; Proceed returns them unchanged when no
        /// bundled arrangement is found.
        /// </summary>
        List<IEnumerable<ConfigItem>> inputList = new List<IEnumerable<ConfigItem>>();       
        List<OptimizerState> candidates = new List<OptimizerState>();
        /// <summary>
        /// Candidate arrangements, each a list of item groups in which at least one subset was
        /// replaced by a generated bundle.
        /// </summary>
        List<List<IEnumerable<ConfigItem>>> outList = new List<List<IEnumerable<ConfigItem>>>();

        private BundleOptimizerComplete(Dictionary<string, List<string>> partNumberToOptinalBundle, ICommunicator incommunicator, IApplicationLogger logger) 
            : base(partNumberToOptinalBundle, incommunicator, logger)
        { }

        /// <summary>
        /// Builds the power set recursively: the subsets of the tail are reused, first with the
        /// head element prepended and then without it. For {a,b} this yields [a,b], [a], [b], []; n
        /// elements give 2^n subsets. Evaluation is lazy, so the source is enumerated again on each
        /// iteration.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> SubSetsOf<T>(IEnumerable<T> source)
        {
            // The empty input has exactly one subset, the empty one, which ends the recursion.
            if (!source.Any())
                return Enumerable.Repeat(Enumerable.Empty<T>(), 1);

            var element = source.Take(1);

            var haveNots = SubSetsOf(source.Skip(1));
            var haves = haveNots.Select(set => element.Concat(set));

            return haves.Concat(haveNots);
        }

        protected override void AddToAnalyze(IEnumerable<ConfigItem> list)
        {
            inputList.Add(list);
        }

        /// <summary>
        /// Static entry point; the constructor is private, so an optimizer is only created here.
        /// </summary>
        public static IEnumerable<IEnumerable<ConfigItem>> Proceed(IEnumerable<IEnumerable<ConfigItem>> inList, int priceListID, Dictionary<string, List<string>> partNumberToOptinalBundle, ICommunicator incommunicator, IApplicationLogger logger)
        {
            BundleOptimizerComplete bop = new BundleOptimizerComplete(partNumberToOptinalBundle, incommunicator, logger);
            bop.Init(inList, priceListID);
            bop.ProceedInternal();

            if (bop.outList.Any())
            {
                IEnumerable<IEnumerable<ConfigItem>> res = null;
                decimal resPrice = 0;
                bool isFirst = true;
                // Keeps the arrangement with the lowest total ExtendedPrice over all items of all
                // groups. Because the comparison is <=, a tie goes to the later candidate: totals
                // 120, 100, 100 select the third.
                foreach (var i in bop.outList)
                {                    
                    var cur = i.SelectMany(cur1 => cur1).Sum(cur2 => cur2.ExtendedPrice);
                    if (isFirst)
                    {
                        resPrice = cur;
                        isFirst = false;
                        res = i;
                    }
                    else
                    {
                        if (cur <= resPrice)
                        {
                            resPrice = cur;
                            res = i;
                        }
                    }
                }

                if (res != null)
                {
                    return res;
                }
            }           

            // No bundled arrangement was recorded, so the original groups are returned.
            return bop.inputList;
        }

        private void ProceedInternal()
        {
            // Each partition splits the input groups into subsets, and every subset is a candidate
            // for one bundle.
            foreach (var partition in Partitioning.GetAllPartitions(inputList.ToArray()))
            {
                List<OptimizerState> states = new List<OptimizerState>();
                // The seed state only ever receives unbundled subsets, so it stays first and
                // stands for the arrangement without bundles.
                states.Add(new OptimizerState(this));

                foreach (var subset in partition)
                {
                    List<OptimizerState> bundleStates = new List<OptimizerState>();
                    var bundles = LookForBundle(subset);

                    // A copy of each state is taken before the subset is appended unbundled, so
                    // the bundled alternative branches from the same point.
                    foreach (var state in states)
                    {
                        if (bundles != null)
                        {
                            bundleStates.Add(new OptimizerState(state));
                        }

                        state.Add(subset, null);
                    }

                    if (bundles != null)
                    {
                        foreach (var bundle in bundles)
                        {
                            // Each matching bundle is generated from a fresh clone so the attempt
                            // cannot alter the subset other states hold; a null result adds no
                            // branch.
                            var generated = GenerateBundle(Clone(subset), bundle, GenerateNewID);
                            if (generated != null)
                            {
                                foreach (var bundleState in bundleStates)
                                {
                                    OptimizerState newState = new OptimizerState(bundleState);
                                    // The generated bundle becomes a single group that replaces
                                    // the whole subset.
                                    IEnumerable<ConfigItem>[] bundled = new IEnumerable<ConfigItem>[] { generated };
                                    newState.Add(bundled, null);
                                    states.Add(newState);
                                }
                            }
                        }
                    }
                }

                // A single state means no subset of this partition matched a bundle.
                if (states.Count > 1)
                {
                    var first = states.FirstOrDefault();
                    foreach (var state in states)
                    {
                        if (state != first)
                        {
                            // The first bundled arrangement is always kept; later ones only when
                            // they have fewer groups than the input, that is, when bundling
                            // actually merged groups.
                            if (!outList.Any())
                            {
                                outList.Add(state.outList);
                            }
                            else if (state.outList.Count < inputList.Count)
                            {
                                outList.Add(state.outList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One branch of the search: a working list of groups plus its own ID counter, so bundle
        /// IDs generated in one branch do not advance another's.
        /// </summary>
        private class OptimizerState
        {
            private decimal currentID;
            private BundleOptimizerComplete container;
            /// <summary>
            /// Pre-increments, so the first ID handed out is the seed plus one.
            /// </summary>
            protected decimal GenerateNewID()
            {
                currentID++;
                return currentID;
            }

            internal List<IEnumerable<ConfigItem>> outList = new List<IEnumerable<ConfigItem>>();

            public OptimizerState(BundleOptimizerComplete container)
            {                
                this.container = container;   
                this.currentID = container.currentID;
            }

            /// <summary>
            /// Clones every group of the source branch, so adding to the copy leaves the source
            /// unchanged; the ID counter is reseeded from the container.
            /// </summary>
            public OptimizerState(OptimizerState state)
            {
                this.container = state.container;
                this.currentID = state.container.currentID;
                this.outList = new List<IEnumerable<ConfigItem>>();
                this.outList.AddRange(BundleOptimizerComplete.Clone(state.outList));
            }

            /// <summary>
            /// Clones the incoming groups. With a bundle definition it tries to merge them and
            /// returns the bundle. Without one, or when generation returns null, it appends the
            /// clones unchanged and returns null.
            /// </summary>
            public IEnumerable<ConfigItem> Add(IEnumerable<IEnumerable<ConfigItem>> list, BundleInfoConfig bi)
            {
                List<List<ConfigItem>> lists = BundleOptimizerComplete.Clone(list);
                if (bi != null)
                {
                    var res2 = container.GenerateBundle(lists, bi, GenerateNewID);
                    if (res2 != null)
                    {
                        outList.Add(res2);
                        return res2;
                    }
                    else
                    {
                        outList.AddRange(lists);
                    }
                }
                else
                {
                    outList.AddRange(lists);
                }

                return null;
            }
        }

        /// <summary>
        /// Copies the outer and inner lists and each item through the ConfigItem copy constructor,
        /// so the result shares no list or item instances with the source.
        /// </summary>
        private static List<List<ConfigItem>> Clone(IEnumerable<IEnumerable<ConfigItem>> list)
        {
            List<List<ConfigItem>> ret = new List<List<ConfigItem>>();
            foreach (var i in list)
            {
                List<ConfigItem> cur = new List<ConfigItem>();
                foreach (var k in i)
                {
                    cur.Add(new ConfigItem(k));
                }                
                ret.Add(cur);
            }

            return ret;
        }

        /// <summary>
        /// Groups the lists by their root part number and looks up optional bundles for the first
        /// group's root. Returns null when that root is missing or empty. Otherwise it returns the
        /// definitions found in bundleInfoConfigs that pass CheckBundle, which may be an empty
        /// list.
        /// </summary>
        IEnumerable<BundleInfoConfig> LookForBundle(IEnumerable<IEnumerable<ConfigItem>> subset)
        {
            var groupBy = subset.GroupBy(cur => BundleOptimizerBase.GetRoot(cur)?.PartNumber, cur => cur);
            var root = groupBy.FirstOrDefault().Key;

            if (string.IsNullOrEmpty(root))
                return null;

            List<BundleInfoConfig> res = new List<BundleInfoConfig>();

            List<string> lst = null;
            if (partNumberToOptionalBundle.TryGetValue(root, out lst))
            {
                foreach (var bundleName in lst)
                {
                    BundleInfoConfig bi = null;
                    if (bundleInfoConfigs.TryGetValue(bundleName, out bi))
                    {
                        if (bi != null && CheckBundle(groupBy, bi))
                        {
                            res.Add(bi);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Every root part number in the subset must be claimed by some category. dic maps each
        /// root part number to the summed root Qty of its lists. Item and category limits apply
        /// only when MinInBundle is positive, and a MaxInBundle of zero means no upper limit.
        /// Example: A=2, B=1, one category with items A (min 1, max 3) and B, category min 2: the
        /// counter reaches 3, limits hold, dic ends empty, so true.
        /// </summary>
        static bool CheckBundle(IEnumerable<IGrouping<string, IEnumerable<ConfigItem>>> groupBy, BundleInfoConfig bi)
        {
            // A group without a root part cannot belong to any bundle category.
            if (groupBy.Any(cur => cur.Key == null))
                return false;

            var dic = groupBy.ToDictionary(cur => cur.Key, cur => cur.Sum(cur1 => BundleOptimizerBase.GetRoot(cur1)?.Qty ?? 0));            

            if (bi.Categories == null)
                return false;

            foreach (var cat in bi.Categories.Where(cur => cur.Items != null))
            {
                decimal catCounter = 0;
                foreach (var item in cat.Items)
                {
                    decimal cur;
                    if (dic.TryGetValue(item.PartNumber, out cur))
                    {
                        if (item.MinInBundle > 0)
                        {
                            if (item.MinInBundle > cur)
                                return false;

                            if ((item.MaxInBundle > 0) && (item.MaxInBundle < cur))
                                return false;
                        }

                        // Removing the part number lets it count toward only the first category
                        // that lists it.
                        dic.Remove(item.PartNumber);
                        catCounter = catCounter + cur;
                    }
                }

                if (cat.MinInBundle > 0)
                {
                    if (cat.MinInBundle > catCounter)
                        return false;

                    if ((cat.MaxInBundle > 0) && (cat.MaxInBundle < catCounter))
                        return false;
                }
            }

            return dic.Count == 0;
        }
    }
}
