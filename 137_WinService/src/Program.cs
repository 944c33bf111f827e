/*
 * Provides the service entry point and the static file helpers that the self-update flow in the
 * service host depends on. Main hands one host instance to the service control manager. The host
 * then uses these helpers to find the updater root, pending and backup folders from appSettings,
 * to delete or restore files and folders with retries, to write or remove a success marker file,
 * and to run marked executables. The file helpers catch and log their own exceptions, and most of
 * them report failure by returning false instead of throwing.
 */
using System;
using System.Linq;
using System.IO;
using log4net;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration;
using System.Threading;
using System.Diagnostics;

namespace WinService
{
    internal static class Program
    {
		#region Strings and consts

		/// <summary>
		/// The logger is named after the declaring type, found by reflection, so log lines from
		/// these helpers are grouped under this class.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Empty marker file in the updater root, created after a self-update succeeds and removed
		/// when a backup is restored.
		/// </summary>
		private const string SELF_UPDATE_SUCCEEDED_FILENAME = "SelfUpdateSucceeded.txt";
		/// <summary>
		/// Any file under the scanned folder whose name contains this token is treated as an
		/// executable to run once.
		/// </summary>
		private const string EXECUTABLES_PREFIX = "@RunMe_WinService@";
		/// <summary>
		/// Quoted underscores are literal, so the output has the form dd_MM_yyyy_HH_mm_ss and
		/// contains no characters that are invalid in a file name.
		/// </summary>
		private const string DATE_FORMAT = "dd'_'MM'_'yyyy'_'HH'_'mm'_'ss";

		#endregion

		#region Ctor

		/// <summary>
		/// ServiceBase.Run blocks until the service is stopped, so the process lives as long as the
		/// service does.
		/// </summary>
		static void Main()
        {
			_log.Info("Start updater service");

			var winService = new SolbetiaUpdaterWinServiceHost();

			_log.Info("Running in normal mode (Windows service)");
			ServiceBase.Run(winService);
        }

		#endregion

		#region Helper static methods

		/// <summary>
		/// A leading %programdata% token, matched case-insensitively, is replaced with the common
		/// application data path. For example, "%ProgramData%\X" becomes that path followed by
		/// "\X". Any other value is returned unchanged.
		/// </summary>
		private static string GetUpdaterRootFolder()
		{
			var rootFolder = GetSettingFromAppConfig("UpdaterRootFolder", @"%programdata%\Solbetia\NewUpdater");
			if (rootFolder.StartsWith("%programdata%", StringComparison.InvariantCultureIgnoreCase))
			{
				string systemDrive = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				rootFolder = systemDrive + rootFolder.Substring("%programdata%".Length);
			}

			return rootFolder;
		}

		/// <summary>
		/// Falls back to the default only when the key is missing or empty. If the default is also
		/// empty, the raw lookup result is returned, which may be null for a missing key.
		/// </summary>
		internal static string GetSettingFromAppConfig(string p_strKeyName, string p_strDefaultValue = "")
		{
			var strResult = ConfigurationManager.AppSettings[p_strKeyName];

			if (String.IsNullOrEmpty(strResult))
			{
				if (!String.IsNullOrEmpty(p_strDefaultValue))
				{
					strResult = p_strDefaultValue;
				}
			}

			return strResult;
		}

		/// <summary>
		/// A null, empty or absent path counts as already deleted. Otherwise, read-only flags are
		/// cleared on every nested entry so recursive delete does not fail on them. After a
		/// one-second pause the folder is deleted, and on failure it is retried once after another
		/// second.
		/// </summary>
		internal static bool DeleteDirectory(string dirPath)
		{
			if (String.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
			{
				return true;
			}

			bool bSucceeded = true;

			try
			{
				DirectoryInfo DirInfo = new DirectoryInfo(dirPath);

				// Clear the read-only attribute to not get exception of IOException -> File/Directory is Read-Only
				foreach (FileSystemInfo fileSystemInfo in DirInfo.GetFileSystemInfos("*", SearchOption.AllDirectories))
				{
					fileSystemInfo.Attributes &= ~FileAttributes.ReadOnly;
				}

				// sleep to let files/users/processes release their locks on the directories.
				Thread.Sleep(1000);
				Directory.Delete(dirPath, true);
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Exception while trying to delete directory in 1st attempt. <Dir path = {0}> <Message = {1}>", dirPath, e.Message);
				bSucceeded = false;
			}

			if (!bSucceeded)
			{
				try
				{
					// Second attempt with sleep interval to let files/users/processes release their locks.
					Thread.Sleep(1000);
					Directory.Delete(dirPath, true);
					_log.InfoFormat("Succeeded to delete directory in 2nd attampt. <Directory = {0}>", dirPath);
					bSucceeded = true;
				}
				catch (Exception e)
				{
					_log.ErrorFormat("Exception while trying to delete directory in 2nd attempt. Directory will not be deleted. <Dir path = {0}> <Message = {1}>", dirPath, e.Message);
				}

			}

			return bSucceeded;
		}

		/// <summary>
		/// Resolves the marker path under the updater root and delegates to DeleteFile, so a
		/// missing marker counts as success.
		/// </summary>
		internal static bool DeleteSelfUpdateSucceededFile(bool bForceDelete = true)
		{
			var filePath = Path.Combine(GetUpdaterRootFolder(), SELF_UPDATE_SUCCEEDED_FILENAME);

			_log.InfoFormat("Deleting self update success file. File path: {0}", filePath);

			return DeleteFile(filePath);
		}

		/// <summary>
		/// Makes up to three attempts with a one-second pause before each retry, which is at most
		/// about two seconds of waiting. A missing file counts as success. With bForceDelete set, a
		/// read-only flag is reset to Normal before deleting.
		/// </summary>
		internal static bool DeleteFile(string filePath, bool bForceDelete = true)
		{
			const int MAX_ATTEMPTS = 3;

			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
			{
				_log.InfoFormat("File to delete: '{0}' Does not exist. Delete considered successful.", filePath);
				return true;
			}

			int attempts = 0;
			bool bSucceeded = false;
			while (!bSucceeded && attempts < MAX_ATTEMPTS)
			{
				if (attempts > 0)
				{
					// if a retry is needed - wait 1 second
					Thread.Sleep(1000);
				}

				try
				{
					if (bForceDelete && File.GetAttributes(filePath).HasFlag(FileAttributes.ReadOnly))
					{
						File.SetAttributes(filePath, FileAttributes.Normal);
					}

					File.Delete(filePath);
					bSucceeded = true;
				}
				catch (Exception e)
				{
					attempts++;
					_log.WarnFormat("Error while trying to delete the file. <File = {0}> <Attempt = {1}/{2}> <Message = {3}>", filePath, attempts, MAX_ATTEMPTS, e.Message);
				}
			}

			if (!bSucceeded)
			{
				_log.ErrorFormat("Could not delete file. <File = {0}>", filePath);
			}

			return bSucceeded;
		}

		/// <summary>
		/// The destination is deleted first because File.Move fails when the target exists. Errors
		/// are only logged, so callers cannot tell whether the restore worked.
		/// </summary>
		internal static void RestoreFile(string backupFile, string destFile)
		{
			_log.InfoFormat("Restoring file from backup: <FileInBackup = {0}> <UpdaterFile = {1}>", backupFile, destFile);
			try
			{
				File.Delete(destFile);
				File.Move(backupFile, destFile);
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Failed to move the file: '{0}', To: '{1}'. <Exception = {2}>", backupFile, destFile, e);
			}
		}

		internal static bool CreateSelfUpdateSucceededFile()
		{
			var filePath = Path.Combine(GetUpdaterRootFolder(), SELF_UPDATE_SUCCEEDED_FILENAME);
			try
			{
				// File.Create makes or truncates the marker, and the using block closes the handle
				// at once so the file is not left locked.
				using (File.Create(filePath)) { return true; }
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Failed to create file. <File = {0}> <Exception = {1}>", filePath, e);
			}

			return false;
		}

		internal static string GetUpdaterSelfUpdatePendingFolder()
		{
			var rootFolder = GetUpdaterRootFolder();
			var pendingFolder = GetSettingFromAppConfig("UpdaterSelfUpdate_PendingSubfolder", "SelfUpdatePending");

			return Path.Combine(rootFolder, pendingFolder);
		}

		internal static string GetUpdaterSelfUpdateBackupFolder()
		{
			var rootFolder = GetUpdaterRootFolder();
			var backupFolder = GetSettingFromAppConfig("UpdaterSelfUpdate_BackupSubfolder", "SelfUpdateBackup");

			return Path.Combine(rootFolder, backupFolder);
		}

		/// <summary>
		/// Scans recursively for marked files, renames each with a timestamp in place of the token,
		/// runs it, then deletes the renamed copy whatever its result. Once any rename or run
		/// fails, bResult stays false, so later marked files are not run and are only deleted.
		/// Returns true when no marked files exist.
		/// </summary>
		public static bool RunExecutablesInFolder(string dir)
		{
			bool bResult = true;

			try
			{
				var files = Directory.GetFiles(dir, "*" + EXECUTABLES_PREFIX + "*", SearchOption.AllDirectories);
				if (files.Any())
				{
					_log.InfoFormat("Executable files were found. <Files = {0}>", String.Join(" , ", files));
					foreach (var file in files)
					{
						// For example, "setup@RunMe_WinService@.exe" becomes "setup" plus the
						// timestamp plus ".exe", so a file that was already run no longer matches
						// the search pattern.
						var tmpFileName = file.Replace(EXECUTABLES_PREFIX, DateTime.Now.ToString(DATE_FORMAT));
						if (bResult)
						{
							bResult = RenameFile(file, tmpFileName);
						}

						if (bResult)
						{
							_log.InfoFormat("Executing file... {0} ({1})", tmpFileName, Path.GetFileName(file));
							bResult = ExecuteFile(tmpFileName);

							DeleteFile(tmpFileName); // For executables we delete file in any case.
						}
						else
						{
							DeleteFile(file); // delete file which are left in folder because rename failure
						}
					}
				}
				else
				{
					_log.InfoFormat("No executables were found in the folder. <Folder = {0}>", dir);
				}
			}
			catch (Exception e)
			{
				bResult = false;
				_log.ErrorFormat("Excption while trying to run executables in folder. <Folder = {0}> <Exception = {1}>", dir, e);
			}

			return bResult;
		}

		private static bool RenameFile(string oldName, string newName)
		{
			try
			{
				File.Move(oldName, newName);
				return true;
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Excption while trying to move file. <OldName = {0}> <NewName = {1}> <Exception = {2}>", oldName, newName, e);
			}

			return false;
		}

		/// <summary>
		/// Runs the file directly, without the shell and without a window, and blocks until it
		/// exits. A nonzero exit code, or any failure to start, yields false.
		/// </summary>
		private static bool ExecuteFile(string file)
		{
			bool bResult = true;
			try
			{
				var process = new Process
				{
					StartInfo =
					{
						UseShellExecute = false,
						FileName = file,
						CreateNoWindow = true
					}
				};

				process.Start();

				// Waits for self-update exe to exit (except exe that launched it)
				process.WaitForExit();

				if (process.ExitCode != 0)
				{
					bResult = false;
				}
			}
			catch (Exception e)
			{
				bResult = false;
				_log.ErrorFormat("Exception while trying to execute file. <File = {0}> <Exception = {1}>", file, e);
			}

			return bResult;
		}

		#endregion

	}
}
