/*
 * Maps product names to ids, returning PRODUCT_NAME and PRODUCT_ID for each product named in
 * ProductsNames. Only a DbConnection is stored, so Load_p1 reads through it. ProductsNames is also
 * bound as "@productsNames".
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductId:BaseQuery
   {
	

		        private const string _sql = "SELECT TBL_PRODUCTS.PRODUCT_NAME, TBL_PRODUCTS.PRODUCT_ID FROM TBL_PRODUCTS WHERE TBL_PRODUCTS.PRODUCT_NAME IN ({0})";

        public Query_GetProductId(DbConnection db)
			: base(db)
		{
		}


			/// <summary>
			/// Inserted bare into IN (...), so names carry their own quotes.
			/// </summary>
			public object ProductsNames { get; set; }


		public string SQL
		{
			get
			{
				return string.Format(_sql, ProductsNames);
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
