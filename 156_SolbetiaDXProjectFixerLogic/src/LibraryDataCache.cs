/*
 * Loads from the library only what relates to the project. Each step builds its queries from the
 * ids the previous step stored, narrowing from project product names to library products, then
 * their layouts, those layouts' views and finally the symbols those views reference. Values are
 * sent in IN lists of at most 500 per query, so one step may run several queries whose rows all
 * feed the same maps.
 */
using Solbetia.DXProject.Fixer.Interface;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.DXProject.Fixer.Logic
{
    internal class LibraryDataCache : DataCache
    {
        IEnumerable<string> productNamesInProject;
        IEnumerable<int> symbolsInProject;

        public LibraryDataCache(IConnection connection, Invoker invoker, IEnumerable<string> productNames) : base(connection, invoker)
        {
            productNamesInProject = productNames;
        }

        protected override IEnumerable<string> GetProductSQLs()
        {
            if (productNamesInProject == null)
            {
                return null;
            }
            // Split builds its chunks now, while the Select below produces each query text only
            // when InvokeSQLs iterates over it.
            IEnumerable<IEnumerable<string>> products = productNamesInProject.Split(500);
            if (products == null)
            {
                return null;
            }
            return products.Select((cur) =>
            {
                return string.Format("SELECT PRODUCT_ID, PRODUCT_NAME FROM TBL_PRODUCTS WHERE PRODUCT_NAME IN ({0})", cur.GenerateWhereClause());
            });
        }

        /// <summary>
        /// Uses the ids just loaded by CollectProducts, which are library product ids whose names
        /// occur in the project.
        /// </summary>
        protected override IEnumerable<string> GetProductLayoutSQLs()
        {
            Dictionary<int, string>.KeyCollection keyCol = this.prodIdsToName.Keys;
            if (keyCol == null)
            {
                return null;
            }
            IEnumerable<IEnumerable<int>> prodIDs = keyCol.Split(500);
            if (prodIDs == null)
            {
                return null;
            }
            return prodIDs.Select((cur) =>
            {
                return string.Format("SELECT PRODUCT_ID, LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN ({0})", cur.GenerateWhereClause());
            });
        }

        /// <summary>
        /// These are the layouts reached from the loaded products.
        /// </summary>
        protected override IEnumerable<string> GetLayoutViewSQLs()
        {
            Dictionary<int, List<int>>.KeyCollection keyCol = this.layoutToProduct.Keys;
            if (keyCol == null)
            {
                return null;
            }
            IEnumerable<IEnumerable<int>> layoutIDs = keyCol.Split(500);
            if (layoutIDs == null)
            {
                return null;
            }
            return layoutIDs.Select((cur) =>
            {
                return string.Format("SELECT LAYOUT_ID, VIEW_TYPE_ID, LAYOUT_VIEW_ID, SYMBOL_ID FROM TBL_LAYOUT_VIEW " +
                    " WHERE LAYOUT_ID IN ({0})", cur.GenerateWhereClause());
            });
        }

        /// <summary>
        /// Joins symbols with the layout views of every layout that has views, so a symbol used by
        /// several views comes back repeatedly; CollectSymbols keeps the first copy.
        /// </summary>
        protected override IEnumerable<string> GetSymbolSQLs()
        {
            Dictionary<int, Dictionary<int, LayotView>>.KeyCollection keyCol = this.layoutToLayoutView.Keys;
            if (keyCol == null)
            {
                return null;
            }
            IEnumerable<IEnumerable<int>> layoutIDs = keyCol.Split(500);
            if (layoutIDs == null)
            {
                return null;
            }
            return layoutIDs.Select((cur) =>
            {
                return string.Format("SELECT TBL_SYMBOLS.SYMBOL_ID, TBL_SYMBOLS.SYMBOL_NAME, TBL_SYMBOLS.FILE_UPDATE_DATE" +
                                    " FROM TBL_SYMBOLS, TBL_LAYOUT_VIEW" +
                                    " WHERE  LAYOUT_ID IN ({0})" +
                                    " AND TBL_SYMBOLS.SYMBOL_ID = TBL_LAYOUT_VIEW.SYMBOL_ID"
                    , cur.GenerateWhereClause());
            });
        }
    }
}
