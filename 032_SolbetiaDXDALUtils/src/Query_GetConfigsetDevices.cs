/*
 * Returns one row for each device attribute value whose attribute name is in AttrFilterNames, on
 * any drawing. Graphical objects, device instances, attributes, shared strings, attribute data,
 * products and net objects are all joined to produce it. Binding is turned off through
 * ContainsOnlyProperties, and a non-empty connection string routes Load_p2 through Invoker.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetConfigsetDevices:BaseQuery
   {
	

		        /// <summary>
		        /// Every join is INNER, so a device with no attribute, data or net object row
		        /// yields no row.
		        /// </summary>
		        private const string _sql = "SELECT P.PRODUCT_ID, O.DRAWING_ID, P.PRODUCT_NAME, D.DEVICE_INSTANCE_ID, P.CATALOG_NUM, P.DESCRIPTION, O.GOBJ_ID, AD.DATA, S.STRING_VALUE, TBLP_NET_OBJECTS.NAME, D.QUANTITY FROM (((((((TBLP_GOBJ_NOBJ AS G INNER JOIN TBLP_GRAPHICAL_OBJECTS AS O ON G.GOBJ_ID = O.GOBJ_ID) INNER JOIN TBLP_DEVICE_INSTANCE AS D ON G.NOBJ_ID = D.DEVICE_INSTANCE_ID) INNER JOIN TBLP_NET_OBJ_ATTR AS A ON D.DEVICE_INSTANCE_ID = A.NOBJ_ID) INNER JOIN TBLP_SHARED_STRINGS AS S ON A.ATTR_NAME_ID = S.STRING_ID) INNER JOIN TBLP_NET_OBJ_ATTR_DATA AS AD ON A.NOBJ_ATTR_ID = AD.NOBJ_ATTR_ID) INNER JOIN TBL_PRODUCTS AS P ON D.PRODUCT_ID = P.PRODUCT_ID) INNER JOIN TBLP_NET_OBJECTS ON A.NOBJ_ID = TBLP_NET_OBJECTS.NOBJ_ID) WHERE S.STRING_VALUE IN ({0})";

        public Query_GetConfigsetDevices(DbConnection db, string connectionString)
			: base(db, connectionString)
		{
		}


			/// <summary>
			/// The template adds no quotes, so text names carry their own: "'A','B'" gives
			/// STRING_VALUE IN ('A','B').
			/// </summary>
			public object AttrFilterNames { get; set; }

		public string SQL
		{
			get
			{
				return string.Format(_sql, AttrFilterNames);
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
