/*
 * Adds a VipInfo row from the Name, StartDate and EndDate properties, which feed @name, @startDate
 * and @endDate and start as DBNull.Value. Id is not in the column list, so the new row's Id comes
 * from the table rather than from this class.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_InsertVIPData : BaseQuery
    {
        private const string _sql = "INSERT INTO VipInfo([Name], [StartDate], [EndDate]) VALUES (@name, @startDate, @endDate) ";
        private object _name = DBNull.Value;
        private object _startDate = DBNull.Value;
        private object _endDate = DBNull.Value;
        public Query_InsertVIPData(DbConnection db)
            : base(db, null)
        {
        }
        public object Name { get { return _name; } set { _name = value; } }
        public object StartDate { get { return _startDate; } set { _startDate = value; } }
        public object EndDate { get { return _endDate; } set { _endDate = value; } }
        public string SQL { get { return _sql; } }
        /// <summary>
        /// The insert returns no Id, so Query_GetVIPInfoIdByName can look the new row up by the
        /// same name afterwards.
        /// </summary>
        public int ExecuteNonQuery_p3()
        {
            return ExecuteNonQuery(SQL);
        }
        public object ExecuteScalar_p3()
        {
            return ExecuteScalar(SQL);
        }
        public DataTable Load_p3()
        {
            return Load(SQL);
        }
        public DataSet LoadDS_p3()
        {
            return LoadDS(SQL);
        }
    }
}
