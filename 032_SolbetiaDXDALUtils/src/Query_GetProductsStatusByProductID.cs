/*
 * Returns product id, catalog number, status id and status text for each listed product by joining
 * products to TBL_LO_STATUS. A product whose STATUS_ID has no row there is dropped.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductsStatusByProductID:BaseQuery
   {
	

		        private const string _sql = "SELECT DISTINCT TBL_PRODUCTS.PRODUCT_ID, TBL_PRODUCTS.CATALOG_NUM, TBL_LO_STATUS.STATUS_ID, TBL_LO_STATUS.STATUS_VALUE FROM TBL_PRODUCTS INNER JOIN TBL_LO_STATUS ON TBL_PRODUCTS.STATUS_ID = TBL_LO_STATUS.STATUS_ID WHERE TBL_PRODUCTS.PRODUCT_ID IN ({0})";

        public Query_GetProductsStatusByProductID(DbConnection db)
			: base(db)
		{
		}


			public object ProductIds { get; set; }


		public string SQL
		{
			get
			{
				return string.Format(_sql, ProductIds);
			}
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
