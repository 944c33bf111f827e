using System;
using System.Data;
using System.Data.SQLite;

namespace NreAPI
{
	public partial class DBLibManager
	{
		/// <summary>Runs a select on the host's library database; null when it fails.</summary>
		public static DataTable InvokeSelectSQL(string sql)
		{
			return Select(sql, null);
		}

		internal static DataTable Select(string sql, string value)
		{
			try
			{
				using (SQLiteConnection connection = new SQLiteConnection(GetDefaultConnectionString()))
				using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, connection))
				{
					if (value != null)
						adapter.SelectCommand.Parameters.AddWithValue("@value", value);
					DataTable table = new DataTable();
					adapter.Fill(table);
					return table;
				}
			}
			catch (Exception e)
			{
				Host.NativeHost.Log("DBLibManager: " + e.Message);
				return null;
			}
		}
	}

	public partial class Device
	{
		/// <summary>A property of the library database itself (e.g. CREATED, its build date); empty when it has none.</summary>
		public static object GetLibProperty(string name)
		{
			DataTable table = DBLibManager.Select("SELECT PROPERTY_VALUE FROM TBL_DB_PROPERTIES WHERE PROPERTY_NAME = @value", name);
			return table == null || table.Rows.Count == 0 ? string.Empty : table.Rows[0][0];
		}
	}

	public partial class PriceHelper
	{
		/// <summary>The date of the online (CLR) prices the host loaded; the stand-in host loads none.</summary>
		public static string GetClrPriceInfo()
		{
			return string.Empty;
		}
	}
}
