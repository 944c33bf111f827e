/*
 * Returns the OriginalSku of each AlternatesInfo row whose SKU appears in a caller-built list,
 * which shows which SKUs of a batch have alternates. The list text is spliced into the SQL rather
 * than passed as a parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_HasAlternatesForList : BaseQuery
    {
        private const string _listSQL = "SELECT OriginalSku FROM AlternatesInfo WHERE OriginalSku in ({0})";
        private object _skus = DBNull.Value;
        public Query_HasAlternatesForList(DbConnection db)
            : base(db, null)
        {
        }
        public object Skus { get { return _skus; } set { _skus = value; } }
        public string SQL
        {
            get
            {
                // Skus is inserted verbatim between the parentheses, so it must already be a
                // comma-separated list of SQL literals. For example, Skus = "'A1','B2'" gives
                // WHERE OriginalSku in ('A1','B2'), and a SKU with several alternates appears once
                // per row.
                var _sql = string.Format(_listSQL, _skus);
                return _sql;
            }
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
