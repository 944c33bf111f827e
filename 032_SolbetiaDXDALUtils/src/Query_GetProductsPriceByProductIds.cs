/*
 * Returns distinct price and product id pairs for the listed products, taken from price lists
 * whose PL_ID_VENDOR equals PriceListID. Parameter binding is disabled.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductsPriceByProductIds:BaseQuery
   {
	

		        private const string _sql = "SELECT DISTINCT TBL_PRICES.PRICE, TBL_PRICES.PRODUCT_ID FROM TBL_PRICE_LISTS INNER JOIN TBL_PRICES ON TBL_PRICE_LISTS.PL_ID = TBL_PRICES.PL_ID WHERE TBL_PRICES.PRODUCT_ID IN ({0}) AND TBL_PRICE_LISTS.PL_ID_VENDOR = {1}";


        public Query_GetProductsPriceByProductIds(DbConnection db)
			: base(db)
		{
		}


			public object ProductIds { get; set; }
			public object PriceListID { get; set; }


		public string SQL
		{
			get
			{
				// A null ProductIds formats as an empty list, but PriceListID is dereferenced by
				// ToString and must be set. "4,5" and 3 give IN (4,5) AND ... PL_ID_VENDOR = 3.
				return string.Format(_sql, ProductIds,PriceListID.ToString());
			}
		}


        protected override bool ContainsOnlyProperties()
        {
			return true;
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
		return	LoadDS(SQL);
		}
  }
}
