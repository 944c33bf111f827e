/*
 * Builds SQL that reads distinct product id and price pairs from TBL_PRICES for a list of product
 * ids and one price list, and runs it through BaseQuery's executors.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
    /// <summary>
    /// Gets TBL_PRICES data for the given products
    /// </summary>
    public class Query_GetProductsCurrrentPriceByProductIds : BaseQuery
    {
        public Query_GetProductsCurrrentPriceByProductIds(DbConnection db) : base(db) { }

        private const string _sql =
            @"SELECT DISTINCT TBL_PRICES.PRODUCT_ID, TBL_PRICES.PRICE FROM TBL_PRICES WHERE PRODUCT_ID IN ({0}) AND PL_ID = {1}";

        /// <summary>
        /// Inserted verbatim into the IN list, e.g. "3,7" gives PRODUCT_ID IN (3,7).
        /// </summary>
        public object ProductIds { get; set; }

        public object PriceListID { get; set; }

        public string SQL
        {
            // PriceListID.ToString() throws when PriceListID is null, while a null ProductIds
            // formats as empty text.
            get { return string.Format(_sql, ProductIds, PriceListID.ToString()); }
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
