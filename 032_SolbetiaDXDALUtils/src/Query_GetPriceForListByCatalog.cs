/*
 * Builds SQL that reads catalog numbers and prices from TBL_PRICES_BY_CATALOG for a set of catalog
 * numbers and one price list, formatting both values straight into the text; the _p1 methods pass
 * that text to BaseQuery's executors.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
    /// <summary>
    /// Service price by catalog number
    /// </summary>
    public class Query_GetPriceForListByCatalog : BaseQuery
    {
        public Query_GetPriceForListByCatalog(DbConnection db) : base(db) { }

        private const string _sql =
            @"SELECT CATALOG_NUM,PRICE FROM TBL_PRICES_BY_CATALOG WHERE CATALOG_NUM in ({0}) AND PL_ID = {1}";

        /// <summary>
        /// Inserted verbatim into the IN list, so it must already be quoted and comma-separated,
        /// e.g. 'A1','B2' gives CATALOG_NUM in ('A1','B2').
        /// </summary>
        public object CatalogNums { get; set; }

        public object PriceListID { get; set; }

        public string SQL
        {
            get { return string.Format(_sql, CatalogNums, PriceListID); }
        }

        public int ExecuteNonQuery_p1()
        {
            return ExecuteNonQuery(SQL);
        }

        public object ExecuteScalar_p1()
        {
            return ExecuteScalar(SQL);
        }

        public DataTable Load_p1()
        {
            return Load(SQL);
        }

        public DataSet LoadDS_p1()
        {
            return LoadDS(SQL);
        }
    }
}
