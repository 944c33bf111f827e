/*
 * Loads the whole VipInfo row whose Id equals @id, supplied by the Id property. Each _p1 method
 * hands the fixed text to the matching BaseQuery call.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetVIPInfo : BaseQuery
    {
        private const string _sql = "SELECT * FROM VipInfo WHERE Id = @id ";
        private object _id = DBNull.Value;
        public Query_GetVIPInfo(DbConnection db)
            : base(db, null)
        {
        }
        public object Id { get { return _id; } set { _id = value; } }
        public string SQL { get { return _sql; } }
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
            // Query_InsertVIPData does not supply Id in its insert, so the Id used here is one the
            // table assigned to the row.
            return Load(SQL);
        }
        public DataSet LoadDS_p1()
        {
            return LoadDS(SQL);
        }
    }
}
