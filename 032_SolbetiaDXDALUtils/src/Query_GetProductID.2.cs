/*
 * Maps catalog numbers to product ids, returning CATALOG_NUM and PRODUCT_ID for each product whose
 * catalog number is in CatalogNum. Binding is off through ContainsOnlyProperties, and a non-empty
 * connection string sends Load_p2 through Invoker.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductID:BaseQuery
   {
	

		        private const string _sql = "SELECT TBL_PRODUCTS.CATALOG_NUM, TBL_PRODUCTS.PRODUCT_ID FROM TBL_PRODUCTS WHERE TBL_PRODUCTS.CATALOG_NUM IN ({0})";

        public Query_GetProductID(DbConnection db, string connectionString)
			: base(db, connectionString)
		{
		}


			/// <summary>
			/// Inserted bare into IN (...), so text catalog numbers need their own quotes, as in
			/// "'A1','B2'".
			/// </summary>
			public object CatalogNum { get; set; }

		public string SQL
		{
			get
			{
				return string.Format(_sql, CatalogNum);
			}
		}


        protected override bool ContainsOnlyProperties()
        {
			return true;
        }

		public int ExecuteNonQuery_p2()
        {
			return ExecuteNonQuery(SQL);
        }
		public object ExecuteScalar_p2()
		{
			return ExecuteScalar(SQL);
		}
		public DataTable Load_p2()
		{
		return Load(SQL);
		}
		public DataSet LoadDS_p2()
		{
		return	LoadDS(SQL);
		}
  }
}
