/*
 * Loads rows from one database connection into in-memory lookup tables of products, product
 * layouts, layout views and symbols. Subclasses supply the SQL for each step. CollectData runs
 * four collectors in a fixed order, and each collector sends its queries through InvokeSQLs, whose
 * row callback fills the shared dictionaries. A subclass may build later queries from what earlier
 * steps stored, so the order matters. The GetMaxTbl methods read a single maximum id from the same
 * connection.
 */
using Solbetia.DXProject.Fixer.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solbetia.DXProject.Fixer.Logic
{
    /// <summary>
    /// One layout view row, stored per layout and view type; Type is the view type id used as the
    /// inner key of layoutToLayoutView.
    /// </summary>
    internal class LayotView
    {
        public int LayoutViewID;
        public int Type;
        public int SymbolID;
    }
    /// <summary>
    /// Symbol details kept by symbol id; either field can stay unset when reading it fails in
    /// CollectSymbols.
    /// </summary>
    internal class Symbol
    {
        public DateTime? FileUpdateDate;
        public string SymbolName;
    }

    internal abstract class DataCache
    { 
        private IConnection connection;
        private Invoker invoker;

        /// <summary>
        /// Each returns the queries for one collection step, and null makes InvokeSQLs skip that
        /// step. The columns each query must return are fixed by the indexes the matching collector
        /// reads.
        /// </summary>
        protected abstract IEnumerable<string> GetProductSQLs();
        protected abstract IEnumerable<string> GetProductLayoutSQLs();
        protected abstract IEnumerable<string> GetLayoutViewSQLs();
        protected abstract IEnumerable<string> GetSymbolSQLs();

        /// <summary>
        /// For a name, this keeps the first id loaded, while prodIdsToName keeps the last name read
        /// for an id; see CollectProducts.
        /// </summary>
        internal Dictionary<string, int> prodNameToProdId = new Dictionary<string, int>();
        internal HashSet<string> ProdNames = new HashSet<string>();
        internal Dictionary<int, string> prodIdsToName = new Dictionary<int, string>();

        /// <summary>
        /// Maps a product id to its layout id; if a product appears with several layouts, the last
        /// row read wins.
        /// </summary>
        internal Dictionary<int, int> productToLayout = new Dictionary<int, int>();
        internal Dictionary<int, List<int>> layoutToProduct = new Dictionary<int, List<int>>(); // layout id =>List[product ids]
        internal Dictionary<int, Dictionary<int, LayotView>> layoutToLayoutView = new Dictionary<int, Dictionary<int, LayotView>>(); // layout id =(view type)=> (LayotView)
        internal Dictionary<int, List<int>> layoutViewToLayout = new Dictionary<int, List<int>>(); // layoutview => layout
        internal Dictionary<int, List<int>> symbolToLayoutView = new Dictionary<int, List<int>>(); // symbol => layoutview

        /// <summary>
        /// Keyed by symbol id; only the first row seen for an id is kept.
        /// </summary>
        internal Dictionary<int, Symbol> symbols = new Dictionary<int, Symbol>();

        public DataCache(IConnection con, Invoker invoker)
        {
            this.connection = con;
            this.invoker = invoker;
        }

        /// <summary>
        /// The order is required: the library subclass, for example, builds its layout queries from
        /// prodIdsToName and its view queries from layoutToProduct, which the earlier steps fill.
        /// </summary>
        public void CollectData()
        {
            CollectProducts();
            CollectProductLayout();
            CollectLayoutView();
            CollectSymbols();
        }

        public int? GetMaxTblProducts()
        {
            return GetMaxValue("SELECT MAX(PRODUCT_ID) FROM TBL_PRODUCTS");
        }
        public int? GetMaxTblProductLayout()
        {
            return GetMaxValue("SELECT MAX(LAYOUT_ID) FROM TBL_PRODUCT_LAYOUT");
        }
        public int? GetMaxTblLayoutView()
        {
            return GetMaxValue("SELECT MAX(LAYOUT_VIEW_ID) FROM TBL_LAYOUT_VIEW");
        }
        public int? GetMaxTblSymbol()
        {
            return GetMaxValue("SELECT MAX(SYMBOL_ID) FROM TBL_SYMBOLS");
        }

        /// <summary>
        /// Each returned row overwrites ret with column 0, so the last row's value is returned;
        /// with no row at all the result stays 0 rather than null.
        /// </summary>
        private int? GetMaxValue(string sql)
        {
            int? ret = 0;
            connection.ProceedVoidMethod(sql, (IReader cur) =>
             {
                 ret = cur.GetInt32(0);
             });
            return ret;
        }

        /// <summary>
        /// Queries run one after another on the same connection and every row of each is passed to
        /// method, so the rows of all batches accumulate in the same dictionaries.
        /// </summary>
        protected void InvokeSQLs(IEnumerable<string> sqls, ProceedRecord method)
        {
            if (sqls == null)
            {
                return;
            }
            foreach (string cur in sqls)
            {
                invoker.LogInfo(string.Format("DataCache.InvokeSQLs => Call SQL: {0}", cur));
                connection.ProceedVoidMethod(cur, method);
            }
        }

        private void CollectProducts()
        {
            IEnumerable<string> sqls = GetProductSQLs();
            InvokeSQLs(sqls, (IReader cur) =>
            {
                // Columns: 0 is the product id, 1 is the product name.
                int productID = cur.GetInt32(0);
                string productName = cur.GetString(1);
                prodIdsToName[productID] = productName;
                if (!ProdNames.Contains(productName))
                {
                    ProdNames.Add(productName);
                }
                // A name seen under two ids keeps its first id: rows (4,"A") then (9,"A") leave
                // prodNameToProdId["A"] = 4, while prodIdsToName holds both 4 and 9.
                if (!prodNameToProdId.ContainsKey(productName))
                {
                    prodNameToProdId[productName] = productID;
                }
            });
        }
        private void CollectProductLayout()
        {
            IEnumerable<string> sqls = GetProductLayoutSQLs();
            InvokeSQLs(sqls, (IReader cur) =>
            {
                int productID = cur.GetInt32(0);
                int layoutID = cur.GetInt32(1);

                // Duplicate rows for the same pair are added again; this list is not deduplicated.
                List<int> products = null;
                if (!this.layoutToProduct.TryGetValue(layoutID, out products))
                {
                    products = new List<int>();
                    this.layoutToProduct[layoutID] = products;
                }
                products.Add(productID);

                this.productToLayout[productID] = layoutID;
            });
        }
        private void CollectLayoutView()
        {
            IEnumerable<string> sqls = GetLayoutViewSQLs();
            InvokeSQLs(sqls, (IReader cur) =>
            {
                // Columns: 0 is the layout id, 1 the view type, 2 the layout view id, 3 the symbol
                // id, which is read with the extra flag true.
                int layoutID = cur.GetInt32(0);
                int layoutViewType = cur.GetInt32(1);
                int layoutViewID = cur.GetInt32(2);
                int symbolID = cur.GetInt32(3, true);

                Dictionary<int, LayotView> views = null;
                if (!this.layoutToLayoutView.TryGetValue(layoutID, out views))
                {
                    views = new Dictionary<int, LayotView>();
                    layoutToLayoutView[layoutID] = views;
                }
                // Only the first view of a type per layout is stored; later rows of the same type
                // are left out of this map but still go into the two reverse maps below.
                if (!views.ContainsKey(layoutViewType))
                {
                    LayotView view = new LayotView()
                    {
                        LayoutViewID = layoutViewID,
                        SymbolID = symbolID,
                        Type = layoutViewType
                    };
                    views[layoutViewType] = view;
                }
                // AddToMap keys by its second argument, so layoutViewToLayout[viewId] collects
                // layout ids and symbolToLayoutView[symbolId] collects view ids.
                AddToMap(layoutID, layoutViewID, layoutViewToLayout);
                AddToMap(layoutViewID, symbolID, symbolToLayoutView);

            });
        }
        private void CollectSymbols()
        {
            IEnumerable<string> sqls = GetSymbolSQLs();
            InvokeSQLs(sqls, (IReader cur) =>
            {
                int symID = cur.GetInt32(0);
                Symbol sym = new Symbol();
                // Any exception while reading the name or date is swallowed; the symbol is still
                // stored, keeping the name if it was read before the failure.
                try
                {
                    sym.SymbolName = cur.GetString(1, true);
                    sym.FileUpdateDate = cur.GetDateTime(2, true);
                }
                catch { }

                if (!symbols.ContainsKey(symID))
                {
                    symbols.Add(symID, sym);
                }

            });
        }
        internal delegate void SQlCallMethod(string sql);
        /// <summary>
        /// Appends id1 to the list stored under id2, creating the list on first use and skipping an
        /// id1 already present; for example, calling AddToMap(7, 3, m) twice leaves m[3] = [7].
        /// </summary>
        protected static void AddToMap(int id1, int id2, Dictionary<int, List<int>> map)
        {
            List<int> id1s = null;
            if (!map.TryGetValue(id2, out id1s))
            {
                id1s = new List<int>();
                map[id2] = id1s;
            }
            if (!id1s.Contains(id1))
            {
                id1s.Add(id1);
            }
        }

    }
}
