/*
 * Builds a query pairing device instance IDs with graphical object IDs for products whose vendor
 * ID is 88, limited to an IN list, and runs it through the base class's load and execute methods.
 * Each _p2 method reformats the SQL from PorductInstanceID at call time.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetGraphicsID:BaseQuery
   {
	

		        /// <summary>
		        /// The {0} placeholder receives the property's text unchanged, so it must already
		        /// be a comma-separated list: "5,7" yields IN (5,7).
		        /// </summary>
		        private const string _sql = "SELECT DISTINCT TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID, TBLP_GRAPHICAL_OBJECTS.GOBJ_ID FROM TBL_PRODUCTS, TBLP_DEVICE_INSTANCE, TBLP_GOBJ_NOBJ, TBLP_GRAPHICAL_OBJECTS, TBLP_NET_OBJECTS WHERE TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID=TBLP_GOBJ_NOBJ.NOBJ_ID AND TBLP_GOBJ_NOBJ.GOBJ_ID=TBLP_GRAPHICAL_OBJECTS.GOBJ_ID AND TBL_PRODUCTS.PRODUCT_ID=TBLP_DEVICE_INSTANCE.PRODUCT_ID AND TBLP_NET_OBJECTS.NOBJ_ID=TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID AND TBL_PRODUCTS.VENDOR_ID=88 AND TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID IN ({0})";

        public Query_GetGraphicsID(DbConnection db, string connectionString)
			: base(db, connectionString)
		{
		}


			public object PorductInstanceID { get; set; }

		public string SQL
		{
			get
			{
				return string.Format(_sql, PorductInstanceID);
			}
		}


        protected override bool ContainsOnlyProperties()
        {
			return true;
        }

		/// <summary>
		/// Set PorductInstanceID before calling any _p2 method, since each reads SQL at that
		/// moment.
		/// </summary>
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
