using System;
using System.Data.SQLite;
using System.Globalization;

namespace NreAPI
{
	/// <summary>The library's products the configuration service (081) looks up to choose between CCW and the engine.</summary>
	public partial class ApplicationUtils
	{
		/// <summary>The vendor id of a library product; 0 when the library has no such product.</summary>
		public static int GetVendorIDByProductId(int productID)
		{
			object id = ProductScalar("SELECT VENDOR_ID FROM TBL_PRODUCTS WHERE PRODUCT_ID = @p", productID);
			return id == null ? 0 : Convert.ToInt32(id, CultureInfo.InvariantCulture);
		}

		/// <summary>The vendor id of a library product named by name or catalog number; 0 when none.</summary>
		public static int GetVendorIDByProductName(string productName)
		{
			object id = ProductScalar("SELECT VENDOR_ID FROM TBL_PRODUCTS WHERE PRODUCT_NAME = @p OR CATALOG_NUM = @p", productName);
			return id == null ? 0 : Convert.ToInt32(id, CultureInfo.InvariantCulture);
		}

		/// <summary>The name of a library product; null when the library has no such product.</summary>
		public static string GetProductNameByID(int productID)
		{
			object name = ProductScalar("SELECT PRODUCT_NAME FROM TBL_PRODUCTS WHERE PRODUCT_ID = @p", productID);
			return name == null ? null : Convert.ToString(name, CultureInfo.InvariantCulture);
		}

		// The first value the query gives, or null for none or when the library can't be read.
		private static object ProductScalar(string sql, object value)
		{
			try
			{
				using (SQLiteConnection connection = new SQLiteConnection(DBLibManager.GetDefaultConnectionString()))
				using (SQLiteCommand command = new SQLiteCommand(sql, connection))
				{
					command.Parameters.AddWithValue("@p", value);
					connection.Open();
					object result = command.ExecuteScalar();
					return (result == null || result is DBNull) ? null : result;
				}
			}
			catch (Exception e)
			{
				Host.NativeHost.Log("DBLibManager: " + e.Message);
				return null;
			}
		}
	}
}
