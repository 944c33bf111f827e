/*
 * Lists devices on a set of drawings by splicing DrawingIds into a fixed SQL template and running
 * it through the BaseQuery helpers. ContainsOnlyProperties returns true, so no parameters are
 * bound and the ids reach the database only as text. When the connection string is non-empty,
 * Load_p1 goes through Invoker.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class QueryGetDevicesWithoutEol:BaseQuery
   {
	

		        /// <summary>
		        /// Keeps top-level device instances (PARENT_ID = 0) on the listed drawings that
		        /// have a catalog number and a STATUS_ID other than 2. It drops any instance that
		        /// appears as NOBJ2_ID in a relation with RELATION_TYPE 1.
		        /// </summary>
		        private const string _sql = "SELECT DISTINCT TBLP_DEVICE_INSTANCE.PRODUCT_ID AS PRODUCT_ID, TBLP_GRAPHICAL_OBJECTS.DRAWING_ID, TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID, TBL_PRODUCTS.PRODUCT_NAME, TBL_PRODUCTS.CATALOG_NUM, TBL_PRODUCTS.DESCRIPTION, TBLP_GRAPHICAL_OBJECTS.GOBJ_ID, TBLP_NET_OBJECTS.NAME, TBLP_DEVICE_INSTANCE.QUANTITY, TBL_VENDORS.VENDOR_NAME, TBL_VENDORS.VENDOR_ID FROM TBLP_GOBJ_NOBJ, TBLP_GRAPHICAL_OBJECTS, TBLP_NET_OBJECTS, (TBL_PRODUCTS INNER JOIN TBLP_DEVICE_INSTANCE ON TBL_PRODUCTS.PRODUCT_ID = TBLP_DEVICE_INSTANCE.PRODUCT_ID) INNER JOIN TBL_VENDORS ON TBL_PRODUCTS.VENDOR_ID = TBL_VENDORS.VENDOR_ID WHERE ((TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID = TBLP_GOBJ_NOBJ.NOBJ_ID) AND (Not TBL_PRODUCTS.CATALOG_NUM Is Null) AND (TBLP_GOBJ_NOBJ.GOBJ_ID = TBLP_GRAPHICAL_OBJECTS.GOBJ_ID) AND (TBLP_DEVICE_INSTANCE.PARENT_ID = 0) AND (TBL_PRODUCTS.PRODUCT_ID = TBLP_DEVICE_INSTANCE.PRODUCT_ID) AND (TBLP_NET_OBJECTS.NOBJ_ID = TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID) AND (TBL_PRODUCTS.STATUS_ID<>2) AND (TBLP_GRAPHICAL_OBJECTS.DRAWING_ID In ({0})) AND (NOT TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID IN (SELECT NOBJ2_ID FROM TBLP_NET_OBJ_RELATION WHERE RELATION_TYPE = 1)))";

        public QueryGetDevicesWithoutEol(DbConnection db, string connectionString)
			: base(db, connectionString)
		{
		}


			/// <summary>
			/// Comma-separated id text placed inside In (...): "4,9" gives DRAWING_ID In (4,9), and
			/// null formats as nothing, leaving In ().
			/// </summary>
			public object DrawingIds { get; set; }

		public string SQL
		{
			get
			{
				return string.Format(_sql, DrawingIds);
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
