/*
 * Reads ATTRIBUTE_VALUE for one attribute name across a set of product ids, joining item
 * attributes to products and attribute definitions. There is no DISTINCT, so every matching item
 * attribute row comes back. AttributeName and ProductIds are also bound as parameters.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetProductsAttrValueByName:BaseQuery
   {
	

		        private const string _sql = "SELECT TBL_ITEM_ATTRIBUTES.ATTRIBUTE_VALUE FROM (TBL_ITEM_ATTRIBUTES INNER JOIN TBL_PRODUCTS ON TBL_ITEM_ATTRIBUTES.PRODUCT_ID = TBL_PRODUCTS.PRODUCT_ID) INNER JOIN TBL_ATTRIBUTES ON TBL_ITEM_ATTRIBUTES.ATTRIBUTE_ID = TBL_ATTRIBUTES.ATTRIBUTE_ID WHERE TBL_ATTRIBUTES.ATTRIBUTE_NAME IN ('{0}') AND (TBL_ITEM_ATTRIBUTES.PRODUCT_ID IN ({1}))";

        public Query_GetProductsAttrValueByName(DbConnection db)
			: base(db)
		{
		}


			public object ProductIds { get; set; }
			public object AttributeName { get; set; }


		public string SQL
		{
			get
			{
				// AttributeName fills {0} inside quotes and ProductIds fills {1}, so "Weight" and
				// "4,5" give IN ('Weight') AND (... IN (4,5)).
				return string.Format(_sql,AttributeName, ProductIds);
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
