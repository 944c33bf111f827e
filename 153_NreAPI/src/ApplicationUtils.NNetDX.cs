namespace NreAPI
{
	public partial class ApplicationUtils
	{
		/// <summary>Writes a query the module ran, and how long it took, to the host's log.</summary>
		public static void LogSQLs(string module, string sql, int time)
		{
			Host.NativeHost.Log(module + " (" + time + " ms): " + sql);
		}
	}
}
