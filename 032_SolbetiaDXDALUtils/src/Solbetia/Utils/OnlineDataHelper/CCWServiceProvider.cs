using System;
using System.IO;

namespace Solbetia.Utils.OnlineDataHelper
{
	/// <summary>The services package last downloaded: when its file was written.</summary>
	public class ServicesPackageDownloadInfo
	{
		public DateTime LatModifiedDate { get; set; }
	}

	/// <summary>
	/// The Cisco services package (service levels, options and prices of Cisco products) kept as a
	/// SQLite database in the user's application data, which SqlLiteDbServices reads: where it is,
	/// when it was downloaded, and the notice given when a download finishes.
	/// </summary>
	public static class CCWServiceProvider
	{
		private static Action<bool> _downloadFinished;
		private static bool _loading;

		/// <summary>The package is kept as a SQLite database.</summary>
		public static bool IsSQLite
		{
			get { return true; }
		}

		/// <summary>Days after its download that a package counts as expired.</summary>
		public static int ExpiresIn
		{
			get { return 30; }
		}

		/// <summary>The package's database file; false when no package has been downloaded.</summary>
		public static bool GetFilePath(out string filePath)
		{
			filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "DesignXpert", "CCWDownloadedData", "services.db");
			return File.Exists(filePath);
		}

		public static bool IsLoading()
		{
			return _loading;
		}

		/// <summary>The downloaded package's file time, or null when there is none.</summary>
		public static ServicesPackageDownloadInfo GetLastDownloadedFileInfo()
		{
			string filePath;
			if (!GetFilePath(out filePath))
			{
				return null;
			}
			return new ServicesPackageDownloadInfo { LatModifiedDate = File.GetLastWriteTime(filePath) };
		}

		/// <summary>The handler told whether a package is there each time a download run ends.</summary>
		public static void SetDownloadFinishedEvent(Action<bool> onFinished)
		{
			_downloadFinished = onFinished;
		}

		/// <summary>
		/// Checks for the package at start: no download source is configured on this machine, so the
		/// run ends at once, telling the handler whether a downloaded package is present.
		/// </summary>
		public static void Init()
		{
			_loading = true;
			string filePath;
			bool present = GetFilePath(out filePath);
			_loading = false;
			_downloadFinished?.Invoke(present);
		}
	}
}
