/*
 * Reduces a list of product ids to those with ITEM_TYPE_ID 2 or IS_SPARE 1, VENDOR_ID 88 and
 * STATUS_ID other than 2. Each match is returned once.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetCiscoDevicExternalValidation:BaseQuery
   {
	

		        private const string _sql = "SELECT DISTINCT PRODUCT_ID FROM TBL_PRODUCTS WHERE PRODUCT_ID IN ({0}) AND(ITEM_TYPE_ID = 2 OR IS_SPARE = 1) AND VENDOR_ID = 88 AND STATUS_ID<> 2";

        public Query_GetCiscoDevicExternalValidation(DbConnection db)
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
