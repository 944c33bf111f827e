/*
 * Groups the price lookups. Each is a query class whose _p1 methods pass its SQL text to the
 * inherited execute and load calls. A caller can read the pricing date and a price-list id from
 * the info and price tables. It can then pass that id as PriceListID to fetch one product's price,
 * or the prices for a set of product ids.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
    #region GetPricingInfo
    public class Query_GetPricingDate : BaseQuery
    {
        #region Privates
        /// <summary>
        /// Reads the Value column of the TBL_INFO row named Date and returns it under the column
        /// alias Date.
        /// </summary>
        private const string _sql =
            @"SELECT [Value] as [Date] FROM TBL_INFO WHERE NAME='Date'";

        #endregion

        #region Constructors
        public Query_GetPricingDate(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties

        public string SQL { get { return _sql; } }
        #endregion

        #region Methods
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
        #endregion
    }
    #endregion

    #region GetCurrentPricelist
    public class Query_GetCurrentPricelist : BaseQuery
    {
        #region Privates
        /// <summary>
        /// LIMIT 1 keeps at most one PL_ID row, and an empty TBL_PRICES yields no row at all.
        /// </summary>
        private const string _sql =
            @"SELECT PL_ID FROM TBL_PRICES LIMIT 1";

        #endregion

        #region Constructors
        public Query_GetCurrentPricelist(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties

        public string SQL { get { return _sql; } }
        #endregion

        #region Methods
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
        #endregion
    }
    #endregion

    #region GetPrice
    public class Query_GetServicePrice : BaseQuery
    {
        #region Privates
        private const string _sql =
            @"SELECT PRICE FROM TBL_PRICES WHERE PRODUCT_ID = @PorductID AND PL_ID = @PriceListID";

        /// <summary>
        /// Both inputs start as DBNull.Value until the caller sets them.
        /// </summary>
        private object _porductID = System.DBNull.Value;
        private object _priceListID = System.DBNull.Value;
        #endregion

        #region Constructors
        public Query_GetServicePrice(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties
        public object PorductID { get { return _porductID; } set { _porductID = value; } }
        public object PriceListID { get { return _priceListID; } set { _priceListID = value; } }
        public string SQL { get { return _sql; } }
        #endregion

        #region Methods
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
        #endregion
    }
    #endregion

    #region GetPricesById
    public class Query_GetPriceForList : BaseQuery
    {
        #region Privates
        private const string _sql =
            @"SELECT PRODUCT_ID,PRICE FROM TBL_PRICES WHERE PRODUCT_ID in ({0}) AND PL_ID = @PriceListID";

        private object _priceListID = System.DBNull.Value;
        #endregion

        #region Constructors
        public Query_GetPriceForList(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties

        public object PorductIDs { get; set; }
        public object PriceListID { get { return _priceListID; } set { _priceListID = value; } }
        /// <summary>
        /// Rebuilt on every read from the current PorductIDs, so that property must be set before
        /// any _p1 call. For example, PorductIDs "12,15" gives PRODUCT_ID in (12,15), and null
        /// gives in ().
        /// </summary>
        public string SQL { get => string.Format(_sql, PorductIDs); }
        #endregion

        #region Methods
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
        #endregion
    }

    #endregion
}
