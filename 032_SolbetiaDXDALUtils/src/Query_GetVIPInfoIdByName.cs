/*
 * Looks up the ID of a VipInfo row whose Name matches @name using LIKE, so the Name value may
 * carry wildcards such as %. ExecuteScalar_p1 returns the first match's ID as an int.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetVIPInfoIdByName : BaseQuery
    {
        private const string _sql = "SELECT ID FROM VipInfo WHERE Name like @name ";
        private object _name = DBNull.Value;
        public Query_GetVIPInfoIdByName(DbConnection db)
            : base(db, null)
        {
        }
        public object Name { get { return _name; } set { _name = value; } }
        public string SQL { get { return _sql; } }
        public int ExecuteNonQuery_p1()
        {
            return ExecuteNonQuery(SQL);
        }
        public object ExecuteScalar_p1()
        {
            object r = ExecuteScalar(SQL);
            // A real result is converted to int; for example, a 64-bit 7 becomes int 7. Null or
            // DBNull.Value passes through unchanged, and a value beyond the int range makes
            // Convert.ToInt32 throw OverflowException.
            return (r != null && r != DBNull.Value) ? Convert.ToInt32(r) : r;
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
