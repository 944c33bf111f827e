/*
 * Builds SQL that reads the price of one catalog number in one price list from
 * TBL_PRICES_BY_CATALOG and runs it through BaseQuery's executors; ExecuteScalar_p1 gives the
 * first row's PRICE.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
    /// <summary>
    /// Service price by catalog number
    /// </summary>
    public class Query_GetServicePriceByCatalog : BaseQuery
    {
        public Query_GetServicePriceByCatalog(DbConnection db)
            : base(db)
        {
        }

        private const string _sql =
            @"SELECT PRICE FROM TBL_PRICES_BY_CATALOG WHERE CATALOG_NUM = '{0}' AND PL_ID = {1}";

        public object CatalogNum { get; set; }

        public object PriceListID { get; set; }

        public string SQL
        {
            // Apostrophes are doubled inside the quoted literal, e.g. O'B becomes 'O''B'; a null
            // CatalogNum formats as '' and PriceListID goes in unquoted.
            get { return string.Format(_sql, CatalogNum == null ? null : CatalogNum.ToString().Replace("'", "''"), PriceListID); }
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
