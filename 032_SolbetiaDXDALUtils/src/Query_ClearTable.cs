/*
 * Wraps a DELETE with no WHERE clause, so running it empties every row of the table named by
 * TableName. Each _p1 method passes the formatted text to the matching BaseQuery call.
 */
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_ClearTable : BaseQuery
    {
        private const string _sql = "DELETE FROM {0} ";
        public Query_ClearTable(DbConnection db)
            : base(db, null)
        {
        }
        public object TableName { get; set; }
        /// <summary>
        /// The text is rebuilt on every read. For example, with TableName set to VipInfo it yields
        /// "DELETE FROM VipInfo ", so TableName must be set before any _p1 call.
        /// </summary>
        public string SQL { get { return string.Format(_sql, TableName); } }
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
