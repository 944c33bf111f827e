/*
 * Loads the whole project tables with one fixed query per step, keeping only rows whose id is
 * above zero, so unlike the library cache no step depends on an earlier step's results.
 */
using Solbetia.DXProject.Fixer.Interface;
using System.Collections.Generic;

namespace Solbetia.DXProject.Fixer.Logic
{
    internal class ProjectDataCache : DataCache
    {

        public ProjectDataCache(IConnection connection, Invoker invoker) : base(connection, invoker)
        {
        }

        protected override IEnumerable<string> GetProductSQLs()
        {
            return new string[] { "SELECT PRODUCT_ID, PRODUCT_NAME FROM TBL_PRODUCTS WHERE PRODUCT_ID > 0" };
        }

        protected override IEnumerable<string> GetProductLayoutSQLs()
        {
            return new string[] { "SELECT PRODUCT_ID, LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID >0" };
        }

        protected override IEnumerable<string> GetLayoutViewSQLs()
        {
            // Views are filtered by layout id only, so every view row of a positive layout is
            // loaded.
            return new string[] { "SELECT LAYOUT_ID, VIEW_TYPE_ID, LAYOUT_VIEW_ID, SYMBOL_ID FROM TBL_LAYOUT_VIEW WHERE LAYOUT_ID > 0" };
        }

        protected override IEnumerable<string> GetSymbolSQLs()
        {
            return new string[] { "SELECT SYMBOL_ID, SYMBOL_NAME, FILE_UPDATE_DATE FROM TBL_SYMBOLS WHERE SYMBOL_ID > 0" };
        }
    }
}
