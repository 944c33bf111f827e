/*
 * Returns catalog number and icon file for products whose catalog number matches CatalogNums,
 * joining products to icons by ICON_ID. Products without a matching icon drop out of the inner
 * join.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductsIconsByCatalogNum:BaseQuery
   {
	

		        private const string _sql = "SELECT DISTINCT TBL_PRODUCTS.CATALOG_NUM, TBL_ICONS.ICON_FILE FROM TBL_ICONS INNER JOIN TBL_PRODUCTS ON TBL_ICONS.ICON_ID = TBL_PRODUCTS.ICON_ID WHERE CATALOG_NUM IN ('{0}')";


        public Query_GetProductsIconsByCatalogNum(DbConnection db)
			: base(db)
		{
		}


			public object CatalogNums { get; set; }


		public string SQL
		{
			get
			{
				// The outer quotes come from the template, so "X1','X2" becomes IN ('X1','X2');
				// CatalogNums is also bound as "@catalogNums".
				return string.Format(_sql, CatalogNums);
			}
		}



		public int ExecuteNonQuery_p0()
        {
			return ExecuteNonQuery(SQL);
        }
		public object ExecuteScalar_p0()
		{
			return ExecuteScalar(SQL);
		}
		public DataTable Load_p0()
		{
		return Load(SQL);
		}
		public DataSet LoadDS_p0()
		{
		return	LoadDS(SQL);
		}
  }
}
