/*
 * Writes the Date property into the localTimeUpdate entry of PartnerCentralInfo, the key
 * Query_GetVxPUpdateLocalDate reads. The key is fixed in the SQL, and only @date varies.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_UpdateVxPLocalDateUpdate : BaseQuery
    {
        /// <summary>
        /// As with last_update, the row must already exist, because an UPDATE adds nothing when no
        /// key matches.
        /// </summary>
        private const string _sql = "UPDATE PartnerCentralInfo SET [Value] = @date WHERE [Key] = 'localTimeUpdate' ";
        private object _date = DBNull.Value;
        public Query_UpdateVxPLocalDateUpdate(DbConnection db)
            : base(db, null)
        {
        }
        public object Date { get { return _date; } set { _date = value; } }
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
            return Load(SQL);
        }
        public DataSet LoadDS_p1()
        {
            return LoadDS(SQL);
        }
    }
}
