using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;

namespace Solbetia.Project.DAL.Wrapper
{
	/// <summary>
	/// Runs a query on the project database named by its connection string, on a connection of its
	/// own, and returns the rows. A project kept in SQLite (its ODBC string names the SQLite driver
	/// and the file as Database) is read through the SQLite provider; any other goes through ODBC.
	/// </summary>
	public static class Invoker
	{
		public static DataTable GetDataTable(string connectionString, string sql)
		{
			using (DbConnection connection = CreateConnection(connectionString))
			{
				connection.Open();
				using (DbCommand cmd = connection.CreateCommand())
				{
					cmd.CommandText = sql;
					using (DbDataReader reader = cmd.ExecuteReader())
					{
						DataTable table = new DataTable();
						table.Load(reader);
						return table;
					}
				}
			}
		}

		private static DbConnection CreateConnection(string connectionString)
		{
			if (connectionString.IndexOf("sqlite", StringComparison.OrdinalIgnoreCase) < 0)
				return new OdbcConnection(connectionString);

			DbConnectionStringBuilder odbc = new DbConnectionStringBuilder { ConnectionString = connectionString };
			object file;
			if (!odbc.TryGetValue("Database", out file) && !odbc.TryGetValue("Data Source", out file))
				throw new ArgumentException("No project database file in the connection string");
			return new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = (string)file, Version = 3, FailIfMissing = true }.ToString());
		}
	}
}
