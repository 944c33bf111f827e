/*
 * Returns id, name, description and catalog number for products whose names appear in
 * ProductNames, with parameter binding disabled.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductsDetailsByProductNames:BaseQuery
   {
	

		        private const string _sql = "SELECT DISTINCT TBL_PRODUCTS.PRODUCT_ID, PRODUCT_NAME AS [NAME], [DESCRIPTION], TBL_PRODUCTS.CATALOG_NUM AS CATALOG_NUM FROM TBL_PRODUCTS WHERE PRODUCT_NAME IN('{0}') ";

        public Query_GetProductsDetailsByProductNames(DbConnection db)
			: base(db)
		{
		}


			public object ProductNames { get; set; }


		public string SQL
		{
			get
			{
				// The template supplies the outer quotes, so several names are passed as A','B to
				// form IN('A','B').
				return string.Format(_sql, ProductNames);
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
