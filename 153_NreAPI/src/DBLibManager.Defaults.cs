using System.IO;

namespace NreAPI
{
	public partial class DBLibManager
	{
		/// <summary>
		/// The connection string of the host's library database (Library.sqlite beside the host), made
		/// from its SQL text (Library.sql beside the host) when there is none yet.
		/// </summary>
		public static string GetDefaultConnectionString()
		{
			string folder = Path.GetDirectoryName(typeof(Host.NativeHost).Assembly.Location);
			string sql = Path.Combine(folder, "Library.sql");
			if (!File.Exists(Path.Combine(folder, "Library.sqlite")) && File.Exists(sql))
			{
				using (var c = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(folder, "Library.sqlite")))
				using (var cmd = new System.Data.SQLite.SQLiteCommand(File.ReadAllText(sql), c))
				{
					c.Open();
					cmd.ExecuteNonQuery();
				}
			}
			return "Data Source=" + Path.Combine(folder, "Library.sqlite") + ";Version=3;FailIfMissing=True;";
		}
	}

	public partial class ApplicationUtils
	{
		/// <summary>Alternates are offered unless the host's settings disable them: they do not here.</summary>
		public static bool GetDisableAlternatesByDefault()
		{
			return false;
		}
	}
}
