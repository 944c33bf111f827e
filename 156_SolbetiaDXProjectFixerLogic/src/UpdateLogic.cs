/*
 * Renumbers the project database IDs of symbols, layout views, layouts and products to the target
 * IDs held in a Delta, issuing SQL UPDATE and DELETE statements through an IConnection. Proceed()
 * runs one pass per entity type in a fixed order, and each pass goes through the generic Proceed
 * overload. That overload first moves every affected ID to a fresh temporary ID above all IDs in
 * use, then moves the temporaries to their targets, so no step renames onto an ID that is still
 * taken. Layout views and layouts share a per-pass set of IDs already written, which turns repeat
 * mappings onto one target into merges.
 */
using Solbetia.DXProject.Fixer.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.DXProject.Fixer.Logic
{
    internal class UpdateLogic
    {
        private IConnection connection;
        private Delta delta;
        private ProjectDataCache projectDataCache;
        private LibraryDataCache libDataCache;
        private Invoker invoker;

        public UpdateLogic(
            IConnection connection,
            ProjectDataCache projectDataCache,
            LibraryDataCache libDataCache,
            Delta delta,
            Invoker invoker)
        {
            this.connection = connection;
            this.delta = delta;
            this.projectDataCache = projectDataCache;
            this.invoker = invoker;
            this.libDataCache = libDataCache;
        }

        /// <summary>
        /// Each of the four passes gets its own key source, unmatched list, change map, library max
        /// lookup and per-type update routine.
        /// </summary>
        public void Proceed()
        {
            HashSet<int> layoutViews = new HashSet<int>(); // to track if LayoutView_id key is changed
            HashSet<int> layouts = new HashSet<int>(); // to track if Layout_id key is changed

            Proceed(
                 projectDataCache.symbols.Keys,
                delta.UnmatchedSymbols,
                delta.symbolIdsToChange,
                libDataCache.GetMaxTblSymbol,
                new UpdateMethod(UpdateSymbol),
                "Symbols");

            // The lambda captures layoutViews, so the first and second runs of this pass see the
            // same set of IDs already written.
            Proceed(
                 projectDataCache.layoutViewToLayout.Keys,
                delta.UnmatchedLayoutViewIds,
                delta.layoutViewIdsToChange,
                libDataCache.GetMaxTblLayoutView,
                new UpdateMethod((oldID, newID) => UpdateLayoutView(oldID, newID, layoutViews)),
                "LayoutViews");

            Proceed(
                 projectDataCache.layoutToLayoutView.Keys,
                delta.UnmatchedLayoutIds,
                delta.layoutIdsToChange,
                libDataCache.GetMaxTblProductLayout,
                new UpdateMethod((oldID, newID) => UpdateLayout(oldID, newID, layouts)),
                "Layouts");

            Proceed(
                 projectDataCache.prodIdsToName.Keys,
                delta.UnmatchedProdIds,
                delta.ProductIdsToChange,
                libDataCache.GetMaxTblProducts,
                new UpdateMethod(UpdateProduct),
                "Products");
        }

        /// <summary>
        /// Worked example: src {1,2,3,7}, unmatched {3,7}, inSet {2→4}, library max 5. Max of src
        /// without unmatched is 2. It is raised to 4 by the target and to 5 by the library.
        /// Unmatched 7 is above 5, so it is kept and the ceiling becomes 7. Unmatched 3 is moved to
        /// 8. Key 2 goes to temporary 9, then 9 goes to 4. Runs: 3→8, 2→9, then 9→4.
        /// </summary>
        public void Proceed(
            IEnumerable<int> src,
            IEnumerable<int> unmatchedList,
            Dictionary<int, int> inSet,
            Func<int?> getMaxMethod,
            UpdateMethod method,
            string typeStr)
        {
            // 1st Run Dictionary: current ID -> temporary free ID above the Max ID
            Dictionary<int, int> firstRun = new Dictionary<int, int>();

            // 2nd Run Dictionary: temporary ID -> target ID
            Dictionary<int, int> secondRun = new Dictionary<int, int>();

            // Find Max ID in src with exclusion of unmatched list (because we keep the unmatched IDs for change)
            int maxIdExcludedUnmatched = 0;

            // Without unmatched IDs, the plain maximum of src is the floor. An empty src gives 0.
            if (unmatchedList != null && unmatchedList.Count() > 0)
            {
                IEnumerable<int> list = src.Where(cur => !unmatchedList.Contains(cur));
                maxIdExcludedUnmatched = list.Count() > 0 ? list.Max() : 0;
            }
            else
            {
                maxIdExcludedUnmatched = src.Count() > 0 ? src.Max() : 0;
            }

            // the target IDs of the changes must also lie below the temporary IDs
            int maxIdIdIncludeAll = inSet.Count > 0 ? inSet.Values.Max() : 0;
            if (maxIdExcludedUnmatched < maxIdIdIncludeAll)
            {
                maxIdExcludedUnmatched = maxIdIdIncludeAll;
            }

            // unmatched IDs above the Max ID (including the library's Max ID) are kept,
            // the others are moved above the Max ID to avoid PK constraint failures
            if (unmatchedList != null && unmatchedList.Count() > 0)
            {
                // The library max is only consulted when unmatched IDs exist. A null result leaves
                // the ceiling unchanged.
                int? maxIdFromLibrary = getMaxMethod();
                if (maxIdFromLibrary.HasValue && maxIdFromLibrary.Value > maxIdExcludedUnmatched)
                {
                    maxIdExcludedUnmatched = maxIdFromLibrary.Value;
                }

                List<int> suspectStuck = new List<int>();
                int maxIdFoundToKeepUnmatched = 0;
                // Unmatched IDs above the ceiling cannot collide, so they stay. IDs at or below it
                // are collected to be moved.
                foreach (var i in unmatchedList)
                {
                    if (i > maxIdExcludedUnmatched)
                    {
                        if (i > maxIdFoundToKeepUnmatched)
                        {
                            maxIdFoundToKeepUnmatched = i;
                        }
                        invoker.LogInfo($"UpdateLogic.Proceed => {typeStr}: Keep unmatched  ID = {i}");
                        continue;
                    }
                    else
                    {
                        suspectStuck.Add(i);
                    }
                }
                // The ceiling is raised past every kept unmatched ID so that the IDs handed out
                // next are above all of them.
                if (maxIdFoundToKeepUnmatched > maxIdExcludedUnmatched)
                {
                    maxIdExcludedUnmatched = maxIdFoundToKeepUnmatched;
                }
                // Stuck unmatched IDs are only moved once and get no second-run entry. Their final
                // ID is the one assigned here.
                foreach (var i in suspectStuck)
                {
                    maxIdExcludedUnmatched++;
                    firstRun[i] = maxIdExcludedUnmatched;
                }
            }

            // Temporaries for inSet keys continue the same counter after the stuck IDs, so every
            // temporary is distinct and greater than every target value.
            foreach (var kvp in inSet)
            {
                maxIdExcludedUnmatched++;
                firstRun[kvp.Key] = maxIdExcludedUnmatched;
                secondRun[maxIdExcludedUnmatched] = kvp.Value; // keep track of new vs old, for the later remaining.
            }

            // All moves to temporaries must finish before any move to a target. Otherwise a target
            // could still be held by a row that has not moved yet.
            foreach (var kvp in firstRun)
            {
                invoker.LogInfo($"UpdateLogic.Proceed => {typeStr} First Run: Update from {kvp.Key} to {kvp.Value}");
                method(kvp.Key, kvp.Value);
            }
            foreach (var kvp in secondRun)
            {
                invoker.LogInfo($"UpdateLogic.Proceed => {typeStr} Second Run: Update from {kvp.Key} to {kvp.Value}");
                method(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Called once per mapping in each run. The callee must rewrite every table that holds the
        /// ID.
        /// </summary>
        public delegate void UpdateMethod(int oldID, int newID);

        /// <summary>
        /// Renames the symbol row and repoints the layout view and metafile rows that reference it.
        /// Each statement runs separately on the connection.
        /// </summary>
        private void UpdateSymbol(int oldID, int NewID)
        {
            string sql = $@"UPDATE TBL_SYMBOLS SET SYMBOL_ID = {NewID} WHERE SYMBOL_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_LAYOUT_VIEW SET SYMBOL_ID = {NewID} WHERE SYMBOL_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBLP_METAFILE_DATA SET SYMBOL_ID = {NewID} WHERE SYMBOL_ID = {oldID}";
            connection.ExecuteSQL(sql);
        }

        /// <summary>
        /// If an earlier call in this pass already produced NewID, the rows of oldID are deleted
        /// instead of renamed. This merges several old IDs that map to one target. For example,
        /// 10→3 and 11→3 give one LAYOUT_VIEW_ID 3, and the rows of 11 are removed.
        /// </summary>
        private void UpdateLayoutView(int oldID, int NewID, HashSet<int> alreadyAdded)
        {
            if (alreadyAdded.Contains(NewID))
            {
                string sqlRemove = $@"DELETE FROM TBL_LAYOUT_VIEW  WHERE LAYOUT_VIEW_ID = {oldID}";
                connection.ExecuteSQL(sqlRemove);

                sqlRemove = $@"DELETE FROM TBL_LAYOUT_VIEW_SLOTS  WHERE LAYOUT_VIEW_ID = {oldID}";
                connection.ExecuteSQL(sqlRemove);

                return;
            }

            string sql = $@"UPDATE TBL_LAYOUT_VIEW SET LAYOUT_VIEW_ID = {NewID} WHERE LAYOUT_VIEW_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_LAYOUT_VIEW_SLOTS SET LAYOUT_VIEW_ID = {NewID} WHERE LAYOUT_VIEW_ID = {oldID}";
            connection.ExecuteSQL(sql);

            // Temporary IDs from the first run are recorded too. They stay above every target, so
            // they never trigger the merge branch in the second run.
            alreadyAdded.Add(NewID);
        }

        /// <summary>
        /// When NewID was already produced in this pass, the product layouts and graphical objects
        /// of oldID are repointed to it. The old layout's view, detail and slot-name rows are
        /// deleted, because the surviving layout already has its own.
        /// </summary>
        private void UpdateLayout(int oldID, int NewID, HashSet<int> alreadyAdded)
        {
            if (alreadyAdded.Contains(NewID))
            {
                string sql = $@"UPDATE TBL_PRODUCT_LAYOUT SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
                connection.ExecuteSQL(sql);

                string sqlRemove = $@"DELETE FROM TBL_LAYOUT_VIEW WHERE LAYOUT_ID = {oldID}";
                connection.ExecuteSQL(sqlRemove);

                sqlRemove = $@"DELETE FROM TBL_LAYOUT_DETAILS WHERE LAYOUT_ID = {oldID}";
                connection.ExecuteSQL(sqlRemove);

                sqlRemove = $@"DELETE FROM TBL_LAYOUT_SLOT_NAME WHERE LAYOUT_ID = {oldID}";
                connection.ExecuteSQL(sqlRemove);

                sql = $@"UPDATE TBLP_GRAPHICAL_OBJECTS SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
                connection.ExecuteSQL(sql);

                return;
            }

            // First arrival at NewID: the layout ID is renamed in all five referencing tables and
            // then recorded.
            string sqlA = $@"UPDATE TBL_PRODUCT_LAYOUT SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
            connection.ExecuteSQL(sqlA);

            sqlA = $@"UPDATE TBL_LAYOUT_VIEW SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
            connection.ExecuteSQL(sqlA);

            sqlA = $@"UPDATE TBL_LAYOUT_DETAILS SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
            connection.ExecuteSQL(sqlA);

            sqlA = $@"UPDATE TBL_LAYOUT_SLOT_NAME SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
            connection.ExecuteSQL(sqlA);

            sqlA = $@"UPDATE TBLP_GRAPHICAL_OBJECTS SET LAYOUT_ID = {NewID} WHERE LAYOUT_ID = {oldID}";
            connection.ExecuteSQL(sqlA);

            alreadyAdded.Add(NewID);
        }

        /// <summary>
        /// Renames the product and repoints the five tables that reference PRODUCT_ID. This pass
        /// keeps no set of IDs already written, unlike the layout passes.
        /// </summary>
        private void UpdateProduct(int oldID, int NewID)
        {
            string sql = $@"UPDATE TBL_PRODUCTS SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_PRODUCT_LAYOUT SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_PRODUCT_INFO SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_PRODUCTS_SIZE SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBL_PRODUCT_UPDATE SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);

            sql = $@"UPDATE TBLP_DEVICE_INSTANCE SET PRODUCT_ID = {NewID} WHERE PRODUCT_ID = {oldID}";
            connection.ExecuteSQL(sql);
        }
    }
}
