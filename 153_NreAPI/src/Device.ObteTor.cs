using System;
using System.Data.SQLite;
using System.Globalization;

namespace NreAPI
{
	/// <summary>
	/// Library look-ups the equipment import (134 ObteTor) makes for each spreadsheet row: the
	/// vendor by name and the product a vendor's catalog number names, in the host's library
	/// database (TBL_VENDORS, TBL_PRODUCTS).
	/// </summary>
	public partial class Device
	{
		/// <summary>The library id of the vendor of that name; false when the library has no such vendor.</summary>
		public static bool GetVendorID(string vendorName, ref int vendorID)
		{
			object id = LibraryScalar("SELECT VENDOR_ID FROM TBL_VENDORS WHERE VENDOR_NAME = @vendor", vendorName, null);
			if (id == null)
			{
				return false;
			}
			vendorID = Convert.ToInt32(id, CultureInfo.InvariantCulture);
			return true;
		}

		/// <summary>The name of the vendor's product with that catalog number; null when the library has none.</summary>
		public static string GetProductNameByCatalogAndVendor(string catalogNum, string vendorName)
		{
			object name = LibraryScalar("SELECT P.PRODUCT_NAME FROM TBL_PRODUCTS P INNER JOIN TBL_VENDORS V ON P.VENDOR_ID = V.VENDOR_ID"
				+ " WHERE P.CATALOG_NUM = @catalog AND V.VENDOR_NAME = @vendor", vendorName, catalogNum);
			return (name == null) ? null : Convert.ToString(name, CultureInfo.InvariantCulture);
		}

		// The first value the query gives, or null for none or when the library cannot be read.
		private static object LibraryScalar(string sql, string vendor, string catalog)
		{
			try
			{
				using (SQLiteConnection connection = new SQLiteConnection(DBLibManager.GetDefaultConnectionString()))
				using (SQLiteCommand command = new SQLiteCommand(sql, connection))
				{
					command.Parameters.AddWithValue("@vendor", vendor);
					if (catalog != null)
						command.Parameters.AddWithValue("@catalog", catalog);
					connection.Open();
					object value = command.ExecuteScalar();
					return (value == null || value is DBNull) ? null : value;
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
