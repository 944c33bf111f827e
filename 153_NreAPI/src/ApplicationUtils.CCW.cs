using System.IO;

namespace NreAPI
{
	public partial class ApplicationUtils
	{
		/// <summary>The folder of the host's data files (the host program's folder).</summary>
		public static string DataRootPath
		{
			get { return Path.GetDirectoryName(typeof(Host.NativeHost).Assembly.Location); }
		}

		/// <summary>Sets whether the engine skips parse/attach error reports; returns the previous setting.</summary>
		public static bool SetAvoidParseAttachErrors(bool flag)
		{
			bool previous = NativeApplicationFlags.AvoidParseAttachErrors;
			NativeApplicationFlags.AvoidParseAttachErrors = flag;
			return previous;
		}

		public static bool IsGenerateInitialCCWBundle()
		{
			return NativeApplicationFlags.GenerateInitialCCWBundle;
		}
	}
}
