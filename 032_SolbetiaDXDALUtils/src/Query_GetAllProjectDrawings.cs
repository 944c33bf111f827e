/*
 * Lists every row of TBLP_DRAWINGS with its parent id and drawing order. It adds the NAME of the
 * TBLP_NET_OBJECTS row whose NOBJ_ID equals the drawing id, and each _p1 method runs that fixed
 * text through BaseQuery.
 */
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetAllProjectDrawings : BaseQuery
    {
        /// <summary>
        /// Because this is a LEFT JOIN, a drawing with no matching net object is still returned,
        /// with a null NAME, rather than dropped.
        /// </summary>
        private const string _sql = "SELECT o.NAME,d.DRAWING_ID, d.PARENT_ID, d.DRAWING_ORDER FROM TBLP_DRAWINGS d LEFT JOIN TBLP_NET_OBJECTS o on d.DRAWING_ID==o.NOBJ_ID";
        public Query_GetAllProjectDrawings(DbConnection db)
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
