using System.IO;

namespace NreAPI
{
	public partial class DBLibManager
	{
		/// <summary>The connection string of the host's library database (Library.sqlite beside the host).</summary>
		public static string GetDefaultConnectionString()
		{
			string folder = Path.GetDirectoryName(typeof(Host.NativeHost).Assembly.Location);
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
