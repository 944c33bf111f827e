/*
 * Runs as a Windows service that hosts the updater inside a separate AppDomain, so that updated
 * assemblies can be swapped in without restarting the process. Each time the domain is built,
 * pending self-update files are first moved into the working folder, and any files they replace
 * are moved to a backup folder. A proxy is then created in the new domain and run. When the proxy
 * signals that a new version is needed, the domain is unloaded and rebuilt on a background task.
 * On failure the backup is moved back. The _updaterProxy and _updaterAppDomain fields are the
 * shared state that start, stop, rebuild and unload read and reset.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using log4net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace WinService
{
	public partial class SolbetiaUpdaterWinServiceHost : ServiceBase
	{
		#region Fields and consts

		/// <summary>
		/// Friendly name given to each updater AppDomain that is created.
		/// </summary>
		private const string UNIQUE_NAME_FOR_APP_DOMAIN = "SolbetiaUpdater_WinServiceHost";
		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Both fields are null before start and after a successful unload. UnloadCurrentAppDomain
		/// acts only when both are set.
		/// </summary>
		private UpdaterServiceProxy _updaterProxy = null;
		private AppDomain _updaterAppDomain = null;
		private bool _isDisposed = false;

		#endregion

		#region Overrides and dtor

		/// <summary>
		/// The proxy's event holds a cross-domain reference to this host, so an infinite remoting
		/// lease keeps the callback target reachable for the service's lifetime.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// null RLease() so that service won't be dispose when updater start to update.
			return null;
		}

		#endregion

		#region CreateAndRunAppDomain

		/// <summary>
		/// The order of steps matters. The old domain is unloaded first, then pending files are
		/// applied, and only then is the new domain created, so that it loads the updated
		/// assemblies. If the update fails, the backup is restored before the proxy is created, so
		/// the domain loads the restored files instead. If the proxy is still null after that, the
		/// method returns without subscribing to it or running it.
		/// </summary>
		private void CreateAndRunAppDomain()
		{
			_log.Info("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() started.");

			UnloadCurrentAppDomain();

			bool useProxyToNewVersion = ApplyPendingSelfUpdate(); // true if there's no previous exceptions.

			try
			{
				var setup = new AppDomainSetup
				{
					ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
					ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
					ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName,
					LoaderOptimization = LoaderOptimization.MultiDomainHost,
					ShadowCopyFiles = "true" // without this dll's are locked
				};

				// reset to null...
				_updaterAppDomain = null;

				// Using the current domain's evidence and setup information gives the updater the
				// same base folder and config file as the service.
				_updaterAppDomain = AppDomain.CreateDomain(UNIQUE_NAME_FOR_APP_DOMAIN, AppDomain.CurrentDomain.Evidence, setup);

				_updaterAppDomain.UnhandledException += _updaterAppDomain_UnhandledException;

				if (useProxyToNewVersion)
				{
					// The "as" cast yields null instead of throwing when the unwrapped object is
					// not an UpdaterServiceProxy, which sends control to the restore branch below.
					_updaterProxy = _updaterAppDomain.CreateInstanceAndUnwrap(typeof(UpdaterServiceProxy).Assembly.FullName, typeof(UpdaterServiceProxy).FullName) as UpdaterServiceProxy;
				}
				else
				{
					_updaterProxy = null; // use self update backup
				}

				if (_updaterProxy == null)
				{
					_log.Error("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() failed in CreateInstanceAndUnwrap - _updaterProxy is null.");

					// self update proxy attempt failed. - use old proxy.
					RestoreSelfUpdateBackup();

					_updaterProxy = _updaterAppDomain.CreateInstanceAndUnwrap(typeof(UpdaterServiceProxy).Assembly.FullName, typeof(UpdaterServiceProxy).FullName) as UpdaterServiceProxy;

					if (_updaterProxy == null)
					{
						_log.Error("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() failed in restoring from self-update-backup - _updaterProxy is still null");
						return;
					}
					else
					{
						_log.InfoFormat("is proxy? {0}", System.Runtime.Remoting.RemotingServices.IsTransparentProxy(_updaterProxy));
					}
				}

				// The handler is subscribed before Run, so a request for a new version raised
				// while the host is open is not missed.
				_updaterProxy.OnProxyNewVersionIsNeededToBeLoaded += UpdaterServiceProxy_OnProxyNewVersionIsNeededToBeLoaded;

				_log.Info("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() new AppDomain is created.");

				_log.Info("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() new AppDomain Run() is starting...");

				_updaterProxy.Run();

				_log.Info("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() finished.");
			}
			catch (Exception e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost CreateAndRunAppDomain() failed.", e);
				RestoreSelfUpdateBackup();
			}
		}

		private void _updaterAppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			_log.ErrorFormat("App domain unhandled exception caught! <Exception details = {0}>", e.ExceptionObject);
		}

		/// <summary>
		/// Returns true when no pending folder exists. The pending folder is deleted whatever the
		/// copy result. Executables are run only if copying succeeded and the RunExecutables
		/// setting is exactly "1". The success marker is written only if every step succeeded.
		/// </summary>
		private static bool ApplyPendingSelfUpdate()
		{
			bool bLoadExecutables = true;

			try
			{
				string pendingDir = Program.GetUpdaterSelfUpdatePendingFolder();

				if (Directory.Exists(pendingDir))
				{
					_log.Info("Pending updates found! Starting self update...");

					var workingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

					string backupDir = Program.GetUpdaterSelfUpdateBackupFolder();

					bLoadExecutables = ConsumeSelfUpdateFiles(pendingDir, workingDir, backupDir);

					Program.DeleteDirectory(pendingDir);

					if (bLoadExecutables && Program.GetSettingFromAppConfig("RunExecutables", "0") == "1")
					{
						_log.Info("Executables flag was enabled - starting to check if executables exist.");

						bLoadExecutables = Program.RunExecutablesInFolder(workingDir);
					}

					if (bLoadExecutables)
					{
						Program.CreateSelfUpdateSucceededFile();
					}
				}
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Exception while applying self update - Self update failed! <Exception = {0}>", e);
				bLoadExecutables = false;
			}

			return bLoadExecutables;
		}

		/// <summary>
		/// Each path is mapped by replacing the pending folder prefix. For example,
		/// pending\sub\a.dll goes to working\sub\a.dll, and an existing working\sub\a.dll is first
		/// moved to backup\sub\a.dll. The old backup is cleared first, so the backup holds only
		/// files replaced in this round. The loop stops at the first exception, and files already
		/// moved stay moved.
		/// </summary>
		private static bool ConsumeSelfUpdateFiles(string pendingDir, string workingDir, string backupDir)
		{
			bool bResult = true;
			try
			{
				// remove previous backup first.
				Program.DeleteDirectory(backupDir);

				// iterate pending folder and move/copy all dll's to working folder
				foreach (var pendingFile in Directory.GetFiles(pendingDir, "*", SearchOption.AllDirectories))
				{
					var updaterFile = pendingFile.Replace(pendingDir, workingDir);

					if (File.Exists(updaterFile))
					{
						var backupFile = pendingFile.Replace(pendingDir, backupDir);
						var backupFolder = Path.GetDirectoryName(backupFile);
						Directory.CreateDirectory(backupFolder);
						_log.InfoFormat("Backing up updater file: <UpdaterFile = {0}> <PathInBackup = {1}>", updaterFile, backupFile);
						File.Move(updaterFile, backupFile);
					}

					var updaterFileFolder = Path.GetDirectoryName(updaterFile);
					Directory.CreateDirectory(updaterFileFolder);
					_log.InfoFormat("Moving file from pending folder: <PendingFile = {0}> <UpdaterFile = {1}>", pendingFile, updaterFile);
					File.Move(pendingFile, updaterFile);
				}

				_log.Info("Consuming self update files succeeded!");
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Exception while consuming self update files. <Exception = {0}>", e);
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// The marker is removed first so a restored install is not reported as updated. A missing
		/// or empty backup counts as success. Each file goes back to the same relative path under
		/// the working folder. RestoreFile only logs its errors, so a failed file restore still
		/// ends with a true result.
		/// </summary>
		private static bool RestoreSelfUpdateBackup()
		{
			try
			{
				Program.DeleteSelfUpdateSucceededFile(true);

				var workingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string backupDir = Program.GetUpdaterSelfUpdateBackupFolder();
				if (!Directory.Exists(backupDir))
				{
					_log.InfoFormat("No backup folder exists. <BackupFolder = {0}>", backupDir);
					return true;
				}

				var filesToRestore = Directory.GetFiles(backupDir, "*", SearchOption.AllDirectories);

				if (filesToRestore.Length == 0)
				{
					_log.Info("NO backup files in SelfUpdate-backup folder.");
					return true;
				}

				_log.Info("Restore self update started...");

				foreach (var fileInBackup in filesToRestore)
				{
					var updaterFile = fileInBackup.Replace(backupDir, workingDir);
					Program.RestoreFile(fileInBackup, updaterFile);
				}

				Program.DeleteDirectory(backupDir);

				_log.InfoFormat("Restoring self update finished successfully!");

				return true;
			}
			catch (Exception e)
			{
				_log.ErrorFormat("Exception while trying to restore after self update failure. restore failed! <Exception = {0}>", e);
				return false;
			}
		}

		/// <summary>
		/// Does nothing unless both fields are set and the domain is not already unloading.
		/// Handlers are removed before the proxy is disposed so the dying domain cannot call back
		/// into the host. The fields are cleared only after a successful unload; on an exception
		/// they keep their old values.
		/// </summary>
		private void UnloadCurrentAppDomain()
		{
			try
			{
				if (_updaterAppDomain == null || _updaterProxy == null || _updaterAppDomain.IsFinalizingForUnload())
				{
					return;
				}

				_updaterProxy.OnProxyNewVersionIsNeededToBeLoaded -= UpdaterServiceProxy_OnProxyNewVersionIsNeededToBeLoaded;
				_updaterAppDomain.UnhandledException -= _updaterAppDomain_UnhandledException;

				try
				{
					_updaterProxy.Dispose();

					_log.Info("Unloading updaterAppDomain...");
					AppDomain.Unload(_updaterAppDomain);

					// set both _updaterProxy and _updaterAppDomain to null so stop/start code *WON'T* use them.
					_updaterProxy = null;
					_updaterAppDomain = null;
				}
				catch (AppDomainUnloadedException e)
				{
					_log.Warn("SolbetiaUpdaterWinServiceHost UnloadCurrentAppDomain() AppDomain already unloaded.", e);
				}
				catch (ThreadAbortException e)
				{
					_log.Warn("SolbetiaUpdaterWinServiceHost UnloadCurrentAppDomain() Thread Abort Exception.", e);
					// Cancels the abort so the calling thread continues after logging.
					Thread.ResetAbort();
				}
				catch (Exception e)
				{
					_log.Error("SolbetiaUpdaterWinServiceHost UnloadCurrentAppDomain() Failed to unload previous AppDomain:" + e.Message, e);
				}
			}
			catch (AppDomainUnloadedException e)
			{
				_log.Warn("SolbetiaUpdaterWinServiceHost UnloadCurrentAppDomain() AppDomain already unloaded.", e);
			}
			catch (Exception e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost UnloadCurrentAppDomain() error.", e);
			}
		}

		/// <summary>
		/// The proxy raises this from a task in its own domain and disposes itself once the call
		/// returns. Starting the rebuild on a new task lets the call return at once.
		/// </summary>
		private void UpdaterServiceProxy_OnProxyNewVersionIsNeededToBeLoaded()
		{
			// New threads are not blocking stop/start code till they are finished.
			Task.Factory.StartNew(CreateAndRunAppDomain);
		}

		#endregion

		#region Stop and Start

		/// <summary>
		/// The domain is built synchronously, so service start waits for the self-update steps and
		/// for the WCF host to open.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			_log.Info("SolbetiaUpdaterWinServiceHost OnStart() started.");

			CreateAndRunAppDomain();

			_log.Info("SolbetiaUpdaterWinServiceHost OnStart() finished.");
		}

		protected override void OnStop()
		{
			_log.Info("SolbetiaUpdaterWinServiceHost OnStop() started.");
			try
			{
				if (_updaterProxy != null)
				{
					// Passing true makes the proxy close its WCF host and dispose itself. The
					// later unload then finds it already disposed.
					_updaterProxy.Stop(true);
				}
			}
			catch (AppDomainUnloadedException e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost OnStop() AppDomain already unloaded.", e);
			}
			catch (Exception e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost OnStop() error.", e);
			}
			finally
			{
				// New threads are not blocking stop/start code till they are finished.
				Task.Factory.StartNew(UnloadCurrentAppDomain);
			}

			_log.Info("SolbetiaUpdaterWinServiceHost OnStop() finished.");
		}

		/// <summary>
		/// The _isDisposed flag makes repeated calls no-ops. The proxy handler is removed only
		/// while its domain is alive, because touching a proxy in an unloaded domain throws
		/// AppDomainUnloadedException.
		/// </summary>
		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			try
			{
				if (_updaterAppDomain != null && !_updaterAppDomain.IsFinalizingForUnload())
				{
					_updaterProxy.OnProxyNewVersionIsNeededToBeLoaded -= UpdaterServiceProxy_OnProxyNewVersionIsNeededToBeLoaded;
				}
			}
			catch (AppDomainUnloadedException e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost dtor AppDomain already unloaded.", e);
			}
			catch (Exception e)
			{
				_log.Error("SolbetiaUpdaterWinServiceHost dtor error.", e);
			}

			base.Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
