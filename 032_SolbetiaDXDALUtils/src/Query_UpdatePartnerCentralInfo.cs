/*
 * Overwrites the Value stored under one key in PartnerCentralInfo, taking @value from the Value
 * property and @key from the Key property. ExecuteNonQuery_p2 is the call that fits this UPDATE.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_UpdatePartnerCentralInfo : BaseQuery
    {
        /// <summary>
        /// An UPDATE changes only rows that already exist, so a key not yet in PartnerCentralInfo
        /// is neither updated nor created.
        /// </summary>
        private const string _sql = "UPDATE PartnerCentralInfo SET [Value] = @value WHERE [Key] = @key ";
        private object _value = DBNull.Value;
        private object _key = DBNull.Value;
        public Query_UpdatePartnerCentralInfo(DbConnection db)
            : base(db, null)
        {
        }
        public object Value { get { return _value; } set { _value = value; } }
        public object Key { get { return _key; } set { _key = value; } }
        public string SQL { get { return _sql; } }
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
            return LoadDS(SQL);
        }
    }
}
