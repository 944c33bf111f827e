/*
 * Lists top-level device instances of VENDOR_ID 88 products that have a catalog number and sit on
 * the drawings spliced into the template. ContainsOnlyProperties returns true, so nothing is bound
 * as a parameter. A non-empty connection string sends Load_p1 through Invoker.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetCiscoDevicesForSpecificDrawings:BaseQuery
   {
	

		        /// <summary>
		        /// Unlike QueryGetDevicesWithoutEol, this has no STATUS_ID or relation filter; all
		        /// tables are comma-joined and linked in the WHERE clause.
		        /// </summary>
		        private const string _sql = "SELECT DISTINCT TBLP_DEVICE_INSTANCE.PRODUCT_ID, TBLP_GRAPHICAL_OBJECTS.DRAWING_ID, TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID, TBL_PRODUCTS.PRODUCT_NAME, TBL_PRODUCTS.CATALOG_NUM, TBL_PRODUCTS.DESCRIPTION, TBLP_GRAPHICAL_OBJECTS.GOBJ_ID, TBLP_NET_OBJECTS.NAME, TBLP_DEVICE_INSTANCE.QUANTITY, TBL_VENDORS.VENDOR_NAME, TBL_VENDORS.VENDOR_ID FROM TBL_PRODUCTS,TBLP_DEVICE_INSTANCE,TBLP_GOBJ_NOBJ,TBLP_GRAPHICAL_OBJECTS,TBLP_NET_OBJECTS,TBL_VENDORS WHERE TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID = TBLP_GOBJ_NOBJ.NOBJ_ID AND TBLP_GOBJ_NOBJ.GOBJ_ID = TBLP_GRAPHICAL_OBJECTS.GOBJ_ID AND TBLP_DEVICE_INSTANCE.PARENT_ID = 0 AND TBL_PRODUCTS.PRODUCT_ID = TBLP_DEVICE_INSTANCE.PRODUCT_ID AND TBL_PRODUCTS.VENDOR_ID = 88 AND TBL_VENDORS.VENDOR_ID = TBL_PRODUCTS.VENDOR_ID AND TBLP_NET_OBJECTS.NOBJ_ID = TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID AND (NOT TBL_PRODUCTS.CATALOG_NUM IS NULL) AND TBLP_GRAPHICAL_OBJECTS.DRAWING_ID IN ({0})";

        public Query_GetCiscoDevicesForSpecificDrawings(DbConnection db, string connectionString)
			: base(db, connectionString)
		{
		}


			/// <summary>
			/// "12,15" yields DRAWING_ID IN (12,15).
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
