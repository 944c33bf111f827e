/*
 * Runs caller-supplied SQL unchanged through BaseQuery. No connection string is passed, so Load_p1
 * always reads through the DbConnection, and no parameters are bound because SQL has no setter.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_Find:BaseQuery
   {
	
		private string _sql = "";

		public Query_Find(DbConnection db,string sql)
					: base(db)
				{
					_sql=sql;
				}


		public string SQL
		{
			get
			{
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
		return	LoadDS(SQL);
		}
  }
}
