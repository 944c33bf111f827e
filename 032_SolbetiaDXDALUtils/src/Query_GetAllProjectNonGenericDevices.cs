/*
 * Finds top-level device instances, those with PARENT_ID = 0, that are linked to a graphical
 * object. It returns the graphical object id with the product's name and catalog number, and each
 * _p1 method runs the fixed statement through BaseQuery.
 */
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetAllProjectNonGenericDevices : BaseQuery
    {
        /// <summary>
        /// The joins run from graphical object through TBLP_GOBJ_NOBJ to device instance to
        /// product, and all are inner joins. A device missing any link is dropped, and one
        /// graphical object linked to two top-level instances yields two rows.
        /// </summary>
        private const string _sql = "SELECT GO.GOBJ_ID, P.PRODUCT_NAME, P.CATALOG_NUM FROM TBLP_GRAPHICAL_OBJECTS GO INNER JOIN TBLP_GOBJ_NOBJ GN ON(GO.GOBJ_ID = GN.GOBJ_ID) INNER JOIN  TBLP_DEVICE_INSTANCE DI ON(DI.DEVICE_INSTANCE_ID = GN.NOBJ_ID) INNER JOIN TBL_PRODUCTS P ON P.PRODUCT_ID = DI.PRODUCT_ID WHERE DI.PARENT_ID = 0";
        public Query_GetAllProjectNonGenericDevices(DbConnection db)
            : base(db, null)
        {
        }
        public object DevInsts { get; set; }
        public string SQL { get { return _sql; } }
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
            return LoadDS(SQL);
        }
    }
}
