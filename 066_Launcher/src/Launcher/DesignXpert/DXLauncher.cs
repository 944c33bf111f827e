/*
 * Decides at startup whether to hand off to an already running application process, register with
 * the updater service, or run the update-then-launch flow behind a WPF progress window. Run checks
 * the arguments on the caller's thread, starts background work (an optional restore, then
 * GetUpdates) and then blocks in the WPF message loop. The background chain asks the service for
 * update info, signals _waitForUpdateTask, and then either applies the update through the update
 * manager or goes straight to LaunchApplication. LaunchApplication starts the application process
 * and closes the window, which ends the message loop. While an update is being consumed, a marker
 * file next to the assembly exists, so a run that was cut off triggers a restore on the next
 * start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Contract;
using log4net;
using Launcher.Interfaces;
using Launcher.Utils;
using Launcher.Views;
using UpdaterUtils;

namespace Launcher.DesignXpert
{
    /// <summary>
    /// Implements the launcher contract; all window access from background tasks goes through
    /// _mainWindow.Dispatcher.
    /// </summary>
    public class DXLauncher : LauncherApplication.Interfaces.ILauncher
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private LauncherConfigData _launcherConfigData;
        private string[] _launcherArguments;
        /// <summary>
        /// Written by the GetUpdates background task and read only after _waitForUpdateTask is set.
        /// </summary>
        private UpdaterServiceSetting.UpdateInfo _updateInfo;
        private MainWindow _mainWindow;
        private IUpdateManager _updaterMgr;
        private System.Threading.CancellationTokenSource _cts;
        private bool _isDxRun;
        /// <summary>
        /// Manual-reset, so once GetUpdates' continuation sets it, every later IsHaveUpdateInfo
        /// call returns without blocking.
        /// </summary>
        private System.Threading.ManualResetEvent _waitForUpdateTask;
        /// <summary>
        /// Created in the constructor before anything can touch UpdaterMgr or IsDxRun, both of
        /// which lock on it.
        /// </summary>
        private object _lockObj;

        /// <summary>
        /// Double-checked lazy creation, so only one UpdateManager is built even if several threads
        /// ask at once.
        /// </summary>
        public IUpdateManager UpdaterMgr
        {
            get
            {
                if (_updaterMgr == null)
                {
                    lock (_lockObj)
                    {
                        if (_updaterMgr == null)
                        {
                            _updaterMgr = new UpdateManager(_launcherConfigData);
                        }
                    }
                }
                return _updaterMgr;
            }
        }

        /// <summary>
        /// Locked because LaunchApplication can be reached from more than one background
        /// continuation and uses this flag as its run-once guard.
        /// </summary>
        public bool IsDxRun
        {
            get
            {
                lock (_lockObj)
                {
                    return _isDxRun;
                }
            }
            set
            {
                lock (_lockObj)
                {
                    _isDxRun = value;
                }
            }
        }

        /// <summary>
        /// Throws if the config cannot be loaded or has no install path, so every other member may
        /// assume _launcherConfigData and AppFullPath are set.
        /// </summary>
        public DXLauncher()
        {
            _waitForUpdateTask = new System.Threading.ManualResetEvent(false);
            _lockObj = new object();
            _launcherConfigData = LauncherHelper.LoadLauncherData();
            if (_launcherConfigData == null || string.IsNullOrEmpty(_launcherConfigData.AppFullPath))
            {
                throw new Exception("Failed to load LauncherConfigData or get DX installation path.");
            }
            _mainWindow = new MainWindow(_launcherConfigData);
            _cts = new System.Threading.CancellationTokenSource();
        }

        /// <summary>
        /// Service-registration and registry-time switches are handled first and return at once,
        /// without showing any window or contacting the updater.
        /// </summary>
        public void Run(params string[] args)
        {
            _log.Debug("Start Run launcher");
            _launcherArguments = args;
            if (System.Linq.Enumerable.Any(args, a => a.Equals("/regToService", System.StringComparison.InvariantCultureIgnoreCase)))
            {
                var overrideExisting = System.Linq.Enumerable.Any(args, a => a.Equals("/override", System.StringComparison.InvariantCultureIgnoreCase));
                GetServiceInstance().RegisterApplication(_launcherConfigData, overrideExisting);
                return;
            }
            if (System.Linq.Enumerable.Any(args, a => a.Equals("/updatetime", System.StringComparison.InvariantCultureIgnoreCase)))
            {
                LauncherHelper.UpdateTimeInRegsitry(_launcherConfigData);
                return;
            }
            // Stored in a field because GetUpdates and RunApplication read it later;
            // GetWindowStateSynchronously may overwrite it.
            _runInSilentMode = System.Linq.Enumerable.Any(args, a => a.Equals("/silentMode", System.StringComparison.InvariantCultureIgnoreCase));
            System.Diagnostics.Process pro = LauncherHelper.GetRunningProcess(_launcherConfigData.ProcessName);
            // A silent (background) update is skipped entirely while the application is already
            // running.
            if (pro != null && _runInSilentMode)
            {
                _log.Debug("DX is running -> Silent mode update was not invoked. Exiting...");
                return;
            }
            // A visible running instance gets the project path forwarded to its window, or is just
            // brought to the front, and this launcher exits.
            if (pro != null && LauncherHelper.IsWindowVisible(pro.MainWindowHandle))
            {
                if (ArgsContainProjPath())
                    LauncherHelper.SendParamToClient(_launcherArguments[0], pro.MainWindowHandle);
                else
                    LauncherHelper.SetFocus(pro);
                return;
            }
            // Must run before the restore path, because RestoreAndGetUpdates uses the _updaterMgr
            // field directly and this call is what creates it through UpdaterMgr.
            RegisterUiEvents();
            if (CheckIfNeedToRestore())
                RestoreAndGetUpdates();
            else
                GetUpdates();
            // Blocks here in the WPF loop; the background chain started above ends it by closing
            // the window.
            RunApplication(args);
        }

        /// <summary>
        /// A leftover marker file means an earlier StartUpdate never reached its delete step; the
        /// /restore switch forces the same path.
        /// </summary>
        private bool CheckIfNeedToRestore()
        {
            return File.Exists(GetLauncherPersistFile())
                   || System.Linq.Enumerable.Any(_launcherArguments, a => a.Equals("/restore", System.StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Returns null if the assembly location cannot be resolved; the error is logged rather
        /// than thrown.
        /// </summary>
        private static string GetLauncherPersistFile()
        {
            string persistFile = null;
            try
            {
                persistFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LAUNCHER_CONSUME_PERSIST_FILE);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to get launcher consume file. <Exception = {0}>", ex.Message);
            }
            return persistFile;
        }

        /// <summary>
        /// Runs on a background task so the window can appear while the backup is restored.
        /// </summary>
        private void RestoreAndGetUpdates()
        {
            _log.ErrorFormat("Launcher did not finish the consume process in previous session. Restoring from latest backup...");
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The marker is deleted and _recoveryOccured set only if the restore succeeds;
                    // on failure the marker stays, so the next start tries again.
                    _updaterMgr.RestoreFromLatestBackup();
                    UpdaterUtils.Utils.DeleteFile(GetLauncherPersistFile(), true, false);
                    _recoveryOccured = true;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Restore from latest backup failed. <Exception = {0}>", ex);
                }
                // Called whether or not the restore worked, so the update check and launch still
                // happen.
                GetUpdates();
            });
        }

        /// <summary>
        /// Blocks until GetUpdates has stored its result; true only for a non-null result whose
        /// status is NewUpdate.
        /// </summary>
        private bool IsHaveUpdateInfo()
        {
            _waitForUpdateTask.WaitOne();
            bool res = (_updateInfo != null) && (_updateInfo.Status == UpdaterServiceSetting.UpdateState.NewUpdate);
            _log.InfoFormat("Update exists: '{0}'", res);
            return res;
        }

        /// <summary>
        /// Called on Run's thread, which becomes the UI thread that owns _mainWindow's dispatcher.
        /// </summary>
        private void RunApplication(string[] args)
        {
            var logoPath = BuildLogoPath();
            _mainWindow.UpdateLogo(logoPath);
            _mainWindow.Title = "DesignXpert Launcher";
            var application = new System.Windows.Application();
            _mainWindow.ShowInTaskbar = false;
            _mainWindow.Title = DX_RUNNER_TITLE;
            // In silent mode the window is kept minimized and hidden; GetWindowStateSynchronously
            // later reads Minimized as silent.
            if (_runInSilentMode)
            {
                _mainWindow.WindowState = System.Windows.WindowState.Minimized;
                _mainWindow.Visibility = System.Windows.Visibility.Hidden;
            }
            application.Run(_mainWindow);
        }

        private string BuildLogoPath()
        {
            return @"pack://application:,,,/Launcher;component/Images/" + _launcherConfigData.LogoFile;
        }

        /// <summary>
        /// Returns false when the update manager reports failure or throws; true when there was
        /// nothing new to apply.
        /// </summary>
        private bool StartUpdate()
        {
            bool result = true;
            var launcherPersistFile = GetLauncherPersistFile();
            // Creates the marker file before the update so a crash mid-update leaves it behind for
            // CheckIfNeedToRestore.
            UpdaterUtils.Utils.AppendLineToFile(launcherPersistFile, string.Empty);

            try
            {
                if (_updateInfo.Status == UpdaterServiceSetting.UpdateState.NewUpdate)
                {
                    _log.Info("Update info found, Start Update Process");
                    result = UpdaterMgr.UpdateProcess(_updateInfo);
                }
                else
                {
                    _log.InfoFormat("Update does not contain new update. <UpdateStatus = {0}>", _updateInfo.Status);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Start Update Process exception: {0}", ex);
                result = false;
            }

            // Reached on success and on a caught exception alike, so only a process that dies
            // mid-update leaves the marker.
            UpdaterUtils.Utils.DeleteFile(launcherPersistFile, true, false);
            return result;
        }

        /// <summary>
        /// Final step of every path; each branch ends by closing the window, either directly or
        /// from the task it starts.
        /// </summary>
        private void LaunchApplication()
        {
            try
            {
                //because the silent parameter could have changed while the updater ran
                GetWindowStateSynchronously();

                // A silent run only consumes the update and never starts the application.
                if (_runInSilentMode)
                {
                    _log.Info("Silent consuming completed.");
                    CloseLauncher();
                    return;
                }

                // Run-once guard: GetUpdates and ApplyUpdate both lead here, and a second arrival
                // must not start another process.
                if (IsDxRun)
                {
                    return;
                }
                IsDxRun = true;
                //if no update do not modify the ui!
                _mainWindow.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // The status text is changed only when an update was applied or a restore
                    // happened, leaving the window untouched otherwise.
                    if (IsHaveUpdateInfo() || _recoveryOccured)
                    {
                        _mainWindow.UpdateStatusMessage(string.Format("Launching {0}...", LauncherHelper.AppType.GetDescription()));
                    }
                }));

                // Runs off the UI thread because StartDxProcess and WaitForProcessToBecomeVisible
                // block; the OnlyOnFaulted continuation closes the window if this task throws.
                Task.Factory.StartNew(() =>
                {
                    if (RestartRequired())
                    {
                        var rebootMsg = "Your PC needs a restart to finish installing " + _launcherConfigData.HklmSoftwareApplicationName + " Updates";
                        _mainWindow.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            System.Windows.Forms.MessageBox.Show(rebootMsg, DX_RUNNER_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            CloseLauncher();
                        }));
                        return;
                    }
                    var pro = StartDxProcess();
                    if (pro != null)
                    {
                        WaitForProcessToBecomeVisible(pro);
                    }
                    CloseLauncher();
                }).ContinueWith(result =>
                {
                    if (result.Exception != null)
                    {
                        UpdaterUtils.Utils.PrintUnhandledAggregateException(result.Exception);
                    }
                    CloseLauncher();
                }, TaskContinuationOptions.OnlyOnFaulted);

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("An Exception was thrown while launching application <Exception = {0}>", ex);

                CloseLauncher();
            }
        }

        /// <summary>
        /// Any failure while reading or parsing the reboot file is logged and treated as no restart
        /// needed.
        /// </summary>
        private bool RestartRequired()
        {
            bool isRebootRequired = false;
            try
            {
                string rebootFile = System.IO.Path.Combine(_launcherConfigData.AppFullPath, "reboot.txt");
                if (System.IO.File.Exists(rebootFile))
                {
                    _log.InfoFormat("Reboot file found - checking if need to restart. <RebootFile = {0}>", rebootFile);
                    string rebootTimeStr = System.IO.File.ReadAllText(rebootFile);
                    // The file holds a timestamp in the form year_month_day_hour_minute_second
                    // using invariant culture; any other text throws and falls through to the
                    // catch.
                    var rebootTime = System.DateTime.ParseExact(rebootTimeStr, "yyyy'_'MM'_'dd'_'HH'_'mm'_'ss", System.Globalization.CultureInfo.InvariantCulture);
                    var sysUpTimeSpan = GetSystemUpTime();
                    var now = System.DateTime.Now;
                    // Boot time is derived as the current time minus the performance-counter
                    // uptime.
                    var machineBootTime = now - sysUpTimeSpan;
                    _log.DebugFormat("<Now= {0}> <UpTimeSpan = {1}>", now, sysUpTimeSpan);
                    var rebootGap = new System.TimeSpan(0, 0, 30);
                    // If the recorded time is within 30 seconds of the computed boot time (for
                    // example 10 s apart), the machine has not booted since then and a restart is
                    // still required; a gap of, say, 2 hours means it has, and the file is
                    // deleted.
                    var timediff = (machineBootTime - rebootTime).Duration();
                    isRebootRequired = timediff < rebootGap;
                    _log.InfoFormat("RebootRequired = {0} <TimeDiff = {1}> <RebootTimeInFile = {2}> <CalcBootTimeInTicks = {3}>", isRebootRequired, timediff, rebootTime, machineBootTime);
                    if (!isRebootRequired)
                    {
                        _log.Info("Reboot was already performed - deleting reboot file.");
                        UpdaterUtils.Utils.DeleteFile(rebootFile, true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.InfoFormat("Exception while trying to check if reboot is required. <Exception = {0}>", ex);
            }
            return isRebootRequired;
        }

        /// <summary>
        /// Builds the uptime from the counter's value in seconds; the counter is disposed after
        /// each read.
        /// </summary>
        private TimeSpan GetSystemUpTime()
        {
            using (var uptime = new System.Diagnostics.PerformanceCounter("System", "System Up Time"))
            {
                uptime.NextValue();
                //Call this an extra time before reading its value
                return TimeSpan.FromSeconds(uptime.NextValue());
            }
        }

        /// <summary>
        /// Returns null when starting fails, after showing a warning box; callers treat null as
        /// nothing to wait for.
        /// </summary>
        private System.Diagnostics.Process StartDxProcess()
        {
            string path = Path.Combine(_launcherConfigData.AppFullPath, _launcherConfigData.ProcessName);
            _log.DebugFormat("Start launch application. <Application = {0}>", path);

            System.Diagnostics.Process pro = null;
            try
            {
                string param = null;
                // A single non-switch argument is passed to the new process as /open followed by
                // the quoted path.
                if (ArgsContainProjPath())
                {
                    param = "/open \"" + _launcherArguments[0] + "\"";
                }
                pro = System.Diagnostics.Process.Start(path, param);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Launch Application failed. <AppPath = {0}> <Exception = {1}>", path, ex);
                var appName = LauncherHelper.AppType.GetDescription();
                System.Windows.Forms.MessageBox.Show("Failed to launch " + appName + ".", appName + " launcher", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            _log.DebugFormat("Finished launching application. <Process = {0}>", pro);
            return pro;
        }

        /// <summary>
        /// Polls every 250 ms until the main window is visible or the process exits, so the
        /// launcher window stays up until the application shows.
        /// </summary>
        private void WaitForProcessToBecomeVisible(System.Diagnostics.Process pro)
        {
            if (pro == null)
            {
                _log.DebugFormat("Process is null, probably because the proces could not start.");
                return;
            }

            try
            {
                do
                {
                    System.Threading.Thread.Sleep(250);
                    if (pro.HasExited)
                    {
                        _log.ErrorFormat("Netedit process has terminated before it completed it's startup. Exiting launcher...");
                        return;
                    }
                } while (!LauncherHelper.IsWindowVisible(pro.MainWindowHandle));
                _log.Debug("Netedit process statrted and visible - launcher shutdown.");
            }
            catch (Exception ex)
            {
                _log.Error("Exception while trying to launch application. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// True only for exactly one argument that does not start with '/'; for example {"C:\p.x"}
        /// is true, while {"/silentMode"} or two arguments are false.
        /// </summary>
        private bool ArgsContainProjPath()
        {
            return _launcherArguments != null && System.Linq.Enumerable.Count(_launcherArguments) == 1 && !_launcherArguments[0].StartsWith("/");
        }

        /// <summary>
        /// WindowState may only be read on the UI thread, so from a background thread the read is
        /// posted to the dispatcher and this thread waits on the event until it has run.
        /// </summary>
        private void GetWindowStateSynchronously()
        {
            if (_mainWindow.Dispatcher.CheckAccess())
            {
                _runInSilentMode = (_mainWindow.WindowState == System.Windows.WindowState.Minimized);
            }
            else
            {
                // A Minimized window counts as silent, so a user who restores the window turns
                // silent mode off, and minimizing a normal window turns it on.
                using (var mre = new System.Threading.ManualResetEvent(false))
                {
                    _mainWindow.Dispatcher.BeginInvoke(new System.Action(() =>
                     {
                         _runInSilentMode = (_mainWindow.WindowState == System.Windows.WindowState.Minimized);
                         mre.Set();
                     }));
                    mre.WaitOne();
                }
            }
        }

        /// <summary>
        /// Posted asynchronously so any thread can call it; closing the window ends application.Run
        /// in RunApplication.
        /// </summary>
        private void CloseLauncher()
        {
            _mainWindow.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                _mainWindow.Close();
            }));
        }

        private static Interfaces.IServiceManager _serviceManagerInst;
        /// <summary>
        /// Set only after a successful restore; makes LaunchApplication show the launching message
        /// even when there is no update.
        /// </summary>
        private bool _recoveryOccured;

        private const string DX_RUNNER_TITLE = "Solbetia - Runner";
        private const string LAUNCHER_CONSUME_PERSIST_FILE = "LauncherConsumeStarted.txt";

        private bool _runInSilentMode;

        /// <summary>
        /// Created on first call and reused for the rest of the process.
        /// </summary>
        public static Interfaces.IServiceManager GetServiceInstance()
        {
            if (_serviceManagerInst == null)
            {
                _serviceManagerInst = new DXServiceMgr();
            }
            return _serviceManagerInst;
        }

        /// <summary>
        /// The continuation has no options, so it runs after success, failure or cancellation alike
        /// and always sets the event.
        /// </summary>
        private void GetUpdates()
        {
            Task.Factory.StartNew(() =>
            {
                var serviceMgr = GetServiceInstance();
                // Null when the service call fails, which IsHaveUpdateInfo treats as no update.
                _updateInfo = serviceMgr.GetUpdate(_runInSilentMode);
                if (_updateInfo != null && _updateInfo.Status == UpdaterServiceSetting.UpdateState.ClientNotRegistered)
                {
                    _log.InfoFormat("Client not registered in the service. Sending recover registration request.");
                    serviceMgr.RecoverRegistration(_launcherConfigData);
                }
            }, _cts.Token).ContinueWith(ar =>
             {
                 if (ar.Exception != null)
                 {
                     UpdaterUtils.Utils.PrintUnhandledAggregateException(ar.Exception);
                 }
                 // Must come before IsHaveUpdateInfo, which waits on this event and would
                 // otherwise block forever.
                 _waitForUpdateTask.Set();
                 if (IsHaveUpdateInfo())
                 {
                     _log.InfoFormat("Detected force update flag - starting update...");
                     ApplyUpdate();
                 }
                 else
                     LaunchApplication();
             });
        }

        /// <summary>
        /// Hooks the abort button and the update manager's progress callbacks to the window, and
        /// creates the update manager as a side effect.
        /// </summary>
        private void RegisterUiEvents()
        {
            _mainWindow.AbortEvent += _mainWindow_AbortEvent;
            UpdaterMgr.UpdateStateEvent += UpdateStateEvent;
            UpdaterMgr.UpdateProgressBarEvent += UpdateProgressBarEvent;
            UpdaterMgr.DisplayAbortBtn += DisplayAbortBtn;
        }

        void _mainWindow_AbortEvent(object sender, EventArgs e)
        {
            GetServiceInstance().KillCurProcess();
        }

        /// <summary>
        /// Rechecks the update info; the background task tells the service when consuming starts
        /// and how it ended, and also records that in the launcher's own persisted state.
        /// </summary>
        private void ApplyUpdate()
        {
            if (IsHaveUpdateInfo())
            {
                var svcMgr = GetServiceInstance();
                Task.Factory.StartNew(() =>
                {
                    LauncherHelper.WriteLauncherPersistConsumeState(ConsumeStatus.StartConsuming);
                    svcMgr.NotifyUpdateStatus(ConsumeStatus.StartConsuming);
                    // StartUpdate reports failure by returning false instead of throwing, so both
                    // outcomes reach the status writes below.
                    var status = StartUpdate() ? ConsumeStatus.EndSucceeded : ConsumeStatus.EndFailed;
                    LauncherHelper.WriteLauncherPersistConsumeState(status);
                    svcMgr.NotifyUpdateStatus(status);
                }, _cts.Token).ContinueWith(ar =>
                {
                    if (ar.Exception != null)
                    {
                        UpdaterUtils.Utils.PrintUnhandledAggregateException(ar.Exception);
                        LauncherHelper.WriteLauncherPersistConsumeState(ConsumeStatus.EndFailed);
                        svcMgr.NotifyUpdateStatus(ConsumeStatus.EndFailed);
                    }
                    LaunchApplication();
                });
            }
            else
            {
                // With no update, the application is launched directly and the token shared with
                // the update tasks is then cancelled.
                LaunchApplication();
                _cts.Cancel();
            }
        }

        /// <summary>
        /// Invoke blocks the calling updater thread until the window has shown the new status.
        /// </summary>
        private void UpdateStateEvent(object sender, UpdateStatusArgs e)
        {
            if (_mainWindow != null)
            {
                _mainWindow.Dispatcher.Invoke(new System.Action(() =>
                {
                    _mainWindow.UpdateStatusMessage(e.Status);
                }));
            }
        }

        private void UpdateProgressBarEvent(int val, int maxVal)
        {
            if (_mainWindow != null)
            {
                _mainWindow.Dispatcher.Invoke(new System.Action(() =>
                {
                    _mainWindow.UpdateProgressBar(val, maxVal);
                }));
            }
        }

        private void DisplayAbortBtn(bool bShow)
        {
            if (_mainWindow != null)
            {
                _mainWindow.Dispatcher.Invoke(new System.Action(() =>
                {
                    _mainWindow.DisplayAbort(bShow);
                }));
            }
        }


    }
}
