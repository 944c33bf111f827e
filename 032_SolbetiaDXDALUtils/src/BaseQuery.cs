/*
 * Runs SQL text for query subclasses as a non-query, a scalar, a DataTable or a DataSet. Each run
 * builds its command through GetDbCommnad. That method binds every public writable property of the
 * concrete subclass as an "@"-prefixed parameter, unless the subclass overrides
 * ContainsOnlyProperties to return true. Load takes a separate route through Invoker whenever a
 * connection string was supplied. ExecuteScalar, Load and LoadDS log the SQL when a default logger
 * exists.
 */
using Solbetia.Project.DAL.Wrapper;
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace Solbetia.DX.DAL.Utils
{
	//Base class for all generated queries
	public class BaseQuery
	{
		/// <summary>
		/// Every command comes from this connection, and its runtime type also decides which data
		/// adapter class LoadDS uses.
		/// </summary>
		private DbConnection _db;

		/// <summary>
		/// When non-empty, Load hands the query to Invoker with this string instead of using _db.
		/// </summary>
		private string _connectionString;

		/// <summary>
		/// connectionString defaults to null, which keeps Load on the DbConnection path.
		/// </summary>
		public BaseQuery(DbConnection db, string connectionString = null)
		{
			_db = db;
			_connectionString = connectionString;
		}

		protected DbConnection DB { get => _db; }

		/// <summary>
		/// Defaults to false, so parameters are bound; subclasses that splice their values into the
		/// SQL text return true to skip binding.
		/// </summary>
		protected virtual bool ContainsOnlyProperties()
		{
			return false;
		}

		//Generate DataAdapter specific source
		protected DbDataAdapter GetDbDataAdapter(DbCommand cmd)
		{
			// Matches on the exact runtime type name, so a connection class derived from one of
			// these falls to the default case and throws.
			switch(_db.GetType().Name)
			{
				case "OleDbConnection":
					return new System.Data.OleDb.OleDbDataAdapter(	cmd as System.Data.OleDb.OleDbCommand);		
				case "OdbcConnection":
					return new System.Data.Odbc.OdbcDataAdapter( cmd as System.Data.Odbc.OdbcCommand );  		
				case  "SQLiteConnection":
					return new System.Data.SQLite.SQLiteDataAdapter(cmd as System.Data.SQLite.SQLiteCommand);	
				default :
					throw new Exception("Unknown type");
			}
		}

		//Generate parameters
		private void GenerateParams(DbCommand cmd)
		{
			cmd.Parameters.Clear();
			PropertyInfo[] properties = GetType().GetProperties();
			foreach (PropertyInfo prop in properties)
			{
				if(prop.CanWrite) //Some property can have ineditableattribute - we will not go readonly property
				{
					// Only the first letter is lowered: FolderType becomes "@folderType" and
					// WithEOL becomes "@withEOL".
					char[] ch = prop.Name.ToCharArray();
					ch[0] = char.ToLower(ch[0]);
					DbParameter param = cmd.CreateParameter();
					param.ParameterName = "@"+new String(ch);
					param.Value = prop.GetValue(this, null);
					cmd.Parameters.Add(param);
				}
			}

		}

		//Generate Cmd.
		protected DbCommand GetDbCommnad(string sqlQuery)
		{
			DbCommand cmd = _db.CreateCommand();
			cmd.CommandText = sqlQuery;
			// Binding happens when the command is built, so property values must be set before any
			// Execute or Load call.
			if(!ContainsOnlyProperties())
				GenerateParams(cmd);
			return cmd;
		}


		//Execute ExecuteNonQuery
		protected int ExecuteNonQuery(string sqlQuery)
		{
			using (var cmd = GetDbCommnad(sqlQuery))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		protected object ExecuteScalar(string sqlQuery)
		{
			// Logging is skipped entirely when there is no logger instance or default logger.
			if (JalreTix.ElterixLogger.Instance?.DefaultLogger != null)
			{
				JalreTix.ElterixLogger.Instance?.DefaultLogger.WriteInfo("ExecuteScalar SQL: " + sqlQuery);
			}

			using (var cmd = GetDbCommnad(sqlQuery))
			{
				return   cmd.ExecuteScalar();
			}
		}

		//Load Table
		protected DataTable Load(string sqlQuery)
		{
			// With a connection string, the query skips _db, logging and parameter binding.
			if (!String.IsNullOrEmpty(_connectionString))
            {
				return Invoker.GetDataTable(_connectionString, sqlQuery);
			}
				if (JalreTix.ElterixLogger.Instance?.DefaultLogger != null)
				{
					JalreTix.ElterixLogger.Instance?.DefaultLogger.WriteInfo("Load SQL: " + sqlQuery);
				}

				using (var reader = GetDbCommnad(sqlQuery).ExecuteReader())
				{
					var table = new DataTable();
					// DataTable.Load reads every row before the reader is disposed at the end of
					// the using block.
					table.Load(reader);
					return table;
				}
		

		}

		/// <summary>
		/// Unlike Load, this always uses _db, even when a connection string is set.
		/// </summary>
		protected DataSet LoadDS(string sqlQuery)
		{
			if (JalreTix.ElterixLogger.Instance?.DefaultLogger != null)
			{
				JalreTix.ElterixLogger.Instance?.DefaultLogger.WriteInfo("LoadDS SQL: " + sqlQuery);
			}

			using (var cmd = GetDbCommnad(sqlQuery))
			{
				DataSet ds = new DataSet();
				// If the connection type is unsupported, GetDbDataAdapter throws before Fill runs.
				using (var loader = GetDbDataAdapter(cmd))
				{
					loader.Fill(ds);
					return ds;
				}
			}

		}
	}

}
