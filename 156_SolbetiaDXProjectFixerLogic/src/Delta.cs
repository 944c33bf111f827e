/*
 * Compares the project cache with the library cache and works out which library id each project id
 * should map to. It fills four remap dictionaries and collects the project ids that found no
 * counterpart. CreateData must run after both caches have collected their data. Products are
 * matched by name first, because the layout step reads the product remap and the unmatched product
 * list. Layouts are then matched through their products, view types and symbols, and symbolHandled
 * tracks the symbols a match has covered so the remaining ones can be reported as unmatched.
 */
using Solbetia.DXProject.Fixer.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.DXProject.Fixer.Logic
{
    internal class Delta
    {

        ProjectDataCache projectDataCache;
        LibraryDataCache libraryDataCache;
        Invoker invoker;

        /// <summary>
        /// Each maps a project id to the library id to use instead; ids that are equal in both are
        /// not entered.
        /// </summary>
        internal Dictionary<int, int> ProductIdsToChange = new Dictionary<int, int>();
        internal Dictionary<int, int> layoutIdsToChange = new Dictionary<int, int>();
        internal Dictionary<int, int> layoutViewIdsToChange = new Dictionary<int, int>();
        internal Dictionary<int, int> symbolIdsToChange = new Dictionary<int, int>();

        /// <summary>
        /// Project ids with no library counterpart; CollectLayout also adds the views and symbols
        /// of unmatched layouts here.
        /// </summary>
        internal List<int> UnmatchedProdIds = new List<int>();
        internal List<int> UnmatchedLayoutIds = new List<int>();
        internal HashSet<int> UnmatchedLayoutViewIds = new HashSet<int>();
        internal HashSet<int> UnmatchedSymbols = new HashSet<int>();

        /// <summary>
        /// Project symbol ids already covered by a layout match; these are never reported as
        /// unmatched.
        /// </summary>
        HashSet<int> symbolHandled = new HashSet<int>();
        /// <summary>
        /// Arguments: the project layout id, the name of the target map, the from id and the to id.
        /// </summary>
        readonly string AddLayoutFormat = "Delta.CheckLayout => Handle layout ID = {0} Add To {1} from ID = {2} to ID = {3}";
        public Delta(ProjectDataCache projectDataCache, LibraryDataCache libraryDataCache, Invoker invoker)
        {
            this.projectDataCache = projectDataCache;
            this.libraryDataCache = libraryDataCache;
            this.invoker = invoker;
        }


        public void CreateData()
        {
            CollectProdIds();
            CollectLayout();
        }

        /// <summary>
        /// The library keeps the first id per name, so a project product is matched to that id. For
        /// example, project 12 "X" against library 30 "X" records 12 -&gt; 30, while equal ids
        /// record nothing.
        /// </summary>
        private void CollectProdIds()
        {
            foreach (KeyValuePair<int, string> kvp in projectDataCache.prodIdsToName)
            {
                int prodID = 0;
                if (!libraryDataCache.prodNameToProdId.TryGetValue(kvp.Value, out prodID))
                {
                    this.invoker.LogInfo(string.Format("Delta.CollectProdIds =>Add Unmatched ProductName='{0}', ProductID={1}", kvp.Value, kvp.Key));
                    UnmatchedProdIds.Add(kvp.Key);
                    continue;
                }
                if (prodID != kvp.Key)
                {
                    ProductIdsToChange[kvp.Key] = prodID;
                    this.invoker.LogInfo(string.Format("Delta.CollectProdIds =>Add ProductIdsToChange ProductName='{0}', FromProductID={1}, ToProductID={2} ", kvp.Value, kvp.Key, prodID));
                }
            }
        }

        /// <summary>
        /// Every project layout is checked first, and only then are the unmatched layouts expanded,
        /// so that symbolHandled is complete before any symbol is reported.
        /// </summary>
        private void CollectLayout()
        {
            foreach (KeyValuePair<int, Dictionary<int, LayotView>> kvp in projectDataCache.layoutToLayoutView)
            {
                int layoutID = kvp.Key;
                Dictionary<int, LayotView> srcLayoutView = kvp.Value;
                CheckLayout(layoutID, srcLayoutView);
            }
            foreach (int layoutId in UnmatchedLayoutIds)
            {
                Dictionary<int, LayotView> sdrLayoutView = null;
                if (!projectDataCache.layoutToLayoutView.TryGetValue(layoutId, out sdrLayoutView))
                {
                    continue;
                }
                // Views of an unmatched layout are removed from the view remap even if another
                // layout's match added them, and their symbols become unmatched unless a match
                // already covered them.
                foreach (LayotView sdrView in sdrLayoutView.Values)
                {
                    if (layoutViewIdsToChange.ContainsKey(sdrView.LayoutViewID))
                    {
                        layoutViewIdsToChange.Remove(sdrView.LayoutViewID);
                    }
                    UnmatchedLayoutViewIds.Add(sdrView.LayoutViewID);
                    this.invoker.LogInfo(string.Format("Delta.CollectLayout => Layout = {0}. Add Unmatched layout View ID {1}", layoutId, sdrView.LayoutViewID));

                    if (!symbolHandled.Contains(sdrView.SymbolID) && !UnmatchedSymbols.Contains(sdrView.SymbolID))
                    {
                        UnmatchedSymbols.Add(sdrView.SymbolID);
                        this.invoker.LogInfo(string.Format("Delta.CollectLayout => Layout = {0} Add Unmatched symbol ID {1}", layoutId, sdrView.SymbolID));
                    }
                }
            }
            // This catches project symbols that no layout view led to, such as one not referenced
            // by any loaded view.
            foreach (KeyValuePair<int, Symbol> kvp in projectDataCache.symbols)
            {
                if (!symbolHandled.Contains(kvp.Key) && !UnmatchedSymbols.Contains(kvp.Key))
                {
                    UnmatchedSymbols.Add(kvp.Key);
                    this.invoker.LogInfo(string.Format("Delta.CollectLayout =>Add Unmatched symbol ID {0} out of layout", kvp.Key));
                }
            }
        }

        /// <summary>
        /// Tries each product of a project layout in turn and looks at the library layout that
        /// product, or its remapped library id, belongs to. A library layout whose views match
        /// exactly wins at once. Otherwise, a library layout with the same view types, whose
        /// differing symbols look like the same file, becomes a candidate. With neither, the
        /// project layout is unmatched.
        /// </summary>
        private void CheckLayout(int srcLayoutID, Dictionary<int, LayotView> srcLayoutViews)
        {
            List<int> prodIds = null;
            // A layout that no product points to cannot be located in the library.
            if (!projectDataCache.layoutToProduct.TryGetValue(srcLayoutID, out prodIds))
            {
                this.invoker.LogInfo(string.Format("Delta.CheckLayout =>Add Unmatched layout {0}. No product supported for layout", srcLayoutID));
                this.UnmatchedLayoutIds.Add(srcLayoutID);
                return;
            }
            Dictionary<int, Dictionary<int, LayotView>> potentialLayoutsToChange = new Dictionary<int, Dictionary<int, LayotView>>();
            bool stop = false;

            foreach (int prodID in prodIds)
            {
                if (UnmatchedProdIds.Contains(prodID))
                {
                    continue;
                }
                int prodIDToUse = 0;
                int layoutToUse = 0;
                // Remapped products are looked up under their library id; the others under the
                // project id, which CollectProdIds found to be equal in the library.
                if (!ProductIdsToChange.TryGetValue(prodID, out prodIDToUse))
                {
                    if (!libraryDataCache.productToLayout.TryGetValue(prodID, out layoutToUse))
                    {
                        this.invoker.LogWarning(string.Format("Delta.CheckLayout => Try to handle layout={0} Layout was not found for ProductID={1} in library", srcLayoutID, prodID));
                        continue;
                    }
                }
                else
                {
                    if (!libraryDataCache.productToLayout.TryGetValue(prodIDToUse, out layoutToUse))
                    {
                        this.invoker.LogWarning(string.Format("Delta.CheckLayout => Try to handle layout={0} Layout was not found for ProductID={1} in library", srcLayoutID, prodIDToUse));
                        continue;
                    }
                }
                Dictionary<int, LayotView> layoutViews = null;
                if (!libraryDataCache.layoutToLayoutView.TryGetValue(layoutToUse, out layoutViews))
                {
                    this.invoker.LogWarning(string.Format("Delta.CheckLayout => Try to handle layout={0} Layout View were not found for Layout={1} in library", srcLayoutID, layoutToUse));
                    continue;
                }
                // A layout with a different number of views is skipped without setting fail, so it
                // can never become a candidate.
                if (srcLayoutViews.Count != layoutViews.Count)
                {
                    continue;
                }
                bool fail = false;
                bool needUpdateSymbol = false;
                // fail means the layout is not an exact match; needUpdateSymbol means it cannot
                // even be a candidate.
                foreach (KeyValuePair<int, LayotView> kvp in srcLayoutViews)
                {
                    int srcType = kvp.Key;
                    LayotView srcLayoutView = kvp.Value;
                    LayotView layouts = null;
                    // A view type missing from the library layout rules this layout out entirely.
                    if (!layoutViews.TryGetValue(srcType, out layouts))
                    {
                        fail = true;
                        needUpdateSymbol = true;
                        break;
                    }
                    Symbol srcSym = null;
                    if (!this.projectDataCache.symbols.TryGetValue(srcLayoutView.SymbolID, out srcSym))
                    {
                        srcSym = null;
                    }
                    Symbol sym = null;
                    // When the library symbol is not found, the checks below are skipped for this
                    // type, and the type does not count against an exact match.
                    if (!this.libraryDataCache.symbols.TryGetValue(layouts.SymbolID, out sym))
                    {
                        sym = null;
                    }
                    else if (srcSym != null || sym != null)
                    {
                        // sym is known to be found here, so this fires only when the project
                        // symbol is missing.
                        if (srcSym == null || sym == null)
                        {
                            fail = true;
                        }
                        else if (layouts.LayoutViewID == srcLayoutView.LayoutViewID && layouts.SymbolID == srcLayoutView.SymbolID)
                        {
                            AddSymbolHandled(srcLayoutView);
                        }
                        else {
                            // The same symbol under a different view id counts as covered, but the
                            // layout is no longer exact.
                            if (layouts.SymbolID == srcLayoutView.SymbolID)
                            {
                                AddSymbolHandled(srcLayoutView);
                            }
                            
                            fail = true;
                            // Differing symbols keep the layout as a candidate only if the update
                            // dates are equal, or the names are both non-empty and equal ignoring
                            // case. For example, differing dates with names "A" and "a" still
                            // leave a candidate, while "A" and "B" reject it.
                            if (srcSym.FileUpdateDate != sym.FileUpdateDate)
                            {
                                if (
                                    string.IsNullOrEmpty(sym.SymbolName)
                                    ||
                                    string.IsNullOrEmpty(srcSym.SymbolName)
                                    ||
                                    srcSym.SymbolName.ToUpper() != sym.SymbolName.ToUpper()
                                    )
                                {
                                    needUpdateSymbol = true;
                                }
                            }
                        }
                    }
                }
                // Exact match: the layout is remapped if its id differs, any candidates are
                // dropped, and no further products are tried. No view or symbol remap is recorded
                // in this branch.
                if (!fail)
                {
                    if (srcLayoutID != layoutToUse)
                    {
                        this.layoutIdsToChange[srcLayoutID] = layoutToUse;
                        this.invoker.LogInfo(string.Format(AddLayoutFormat, srcLayoutID, "layoutIdsToChange", srcLayoutID, layoutToUse));
                    }
                    potentialLayoutsToChange.Clear();
                    stop = true;
                    break;
                }
                if (!needUpdateSymbol)
                {
                    // Keyed by library layout id, so two products on the same library layout give
                    // a single candidate.
                    potentialLayoutsToChange[layoutToUse] = layoutViews;
                }
            }
            // Candidates remain here only when no exact match was found, and the first entry the
            // dictionary enumerates is chosen.
            if (potentialLayoutsToChange.Count != 0)
            {
                stop = true;
                KeyValuePair<int, Dictionary<int, LayotView>> res = potentialLayoutsToChange.FirstOrDefault();
                int layoutToChange = res.Key;
                Dictionary<int, LayotView> layouts = res.Value;
                if (srcLayoutID != layoutToChange)
                {
                    this.layoutIdsToChange[srcLayoutID] = layoutToChange;
                    this.invoker.LogInfo(string.Format(AddLayoutFormat, srcLayoutID, "layoutIdsToChange", srcLayoutID, layoutToChange));
                }

                // Example: project layout 5 with type 1 -> view 50, symbol 500, and candidate 8
                // with type 1 -> view 80, symbol 800, give layout 5->8, view 50->80 and symbol
                // 500->800, and symbol 500 becomes handled.
                foreach(KeyValuePair<int, LayotView> kvp in srcLayoutViews)
                {
                    LayotView srcLayoutView = kvp.Value;
                    // Safe to index: a candidate is only kept after its view count equalled the
                    // project's and each project view type was found in it.
                    LayotView layLayoutView = layouts[kvp.Key];
                    if (srcLayoutView.LayoutViewID != layLayoutView.LayoutViewID)
                    {
                        this.layoutViewIdsToChange[srcLayoutView.LayoutViewID] = layLayoutView.LayoutViewID;
                        this.invoker.LogInfo(string.Format(AddLayoutFormat, srcLayoutID, "layoutViewIdsToChange", srcLayoutView.LayoutViewID, layLayoutView.LayoutViewID));
                    }
                    if (srcLayoutView.SymbolID != layLayoutView.SymbolID)
                    {
                        this.symbolIdsToChange[srcLayoutView.SymbolID] = layLayoutView.SymbolID;
                        this.invoker.LogInfo(string.Format(AddLayoutFormat, srcLayoutID, "symbolIdsToChange", srcLayoutView.SymbolID, layLayoutView.SymbolID));
                    }
                    if(!symbolHandled.Contains(srcLayoutView.SymbolID))
                    {
                        symbolHandled.Add(srcLayoutView.SymbolID);
                    }
                }

            }
            // stop stays false only when neither an exact match nor a candidate was found.
            if (!stop)
            {
                this.invoker.LogInfo(string.Format("Delta.CheckLayout =>Add Unmatched layout {0}", srcLayoutID));
                this.UnmatchedLayoutIds.Add(srcLayoutID);
            }
        }

        /// <summary>
        /// Marks the view's project symbol as covered, so CollectLayout will not report it as
        /// unmatched.
        /// </summary>
        private void AddSymbolHandled(LayotView srcView)
        {
            if (!symbolHandled.Contains(srcView.SymbolID))
            {
                symbolHandled.Add(srcView.SymbolID);
            }
        }
    }
}
