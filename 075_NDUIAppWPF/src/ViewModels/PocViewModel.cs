/*
 * Backs the main discovery window: it builds a list of pages (an optional startup page, the plan
 * editor and the progress page), moves between them, and enables buttons from the current page's
 * PageParams and the discovery state. Start, pause and stop commands drive a state machine over
 * DiscoveryState and call DiscoveryManager.Inst, which reports back through OnPauseCompleted,
 * OnFinish and a phase callback, all handled on the UI dispatcher captured in the constructor. A
 * stopwatch and a dispatcher timer feed the elapsed-time text. Projects are created or opened
 * through NDEngine.Discovery, settings are saved to and loaded from JSON files, and results are
 * exported to zip or Excel or uploaded after a token check, with the long work run on a background
 * task while the window is disabled.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using NDEngine;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.Utils;
using NDEngine.ViewModels;
using NDUIApp.WPF.Utils;
using NDUIApp.WPF.Utils.Connectors;
using NDUIApp.WPF.Views;
using SyriVo.Auth;
using SyriVo.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;

namespace NDUIApp.WPF.ViewModels {
    public class PocViewModel : ViewModelContainerBase {
        /// <summary>
        /// One record of the usage-statistics log; WriteStatistics serializes each instance as a
        /// single JSON object on its own line.
        /// </summary>
        public class StatisticsData {
            public StatisticsData() {
                // Stamps the creation time using the current culture's default date and time
                // format, so the stored text depends on the machine's regional settings.
                Date = DateTime.Now.ToString();
            }

            #region Properties

            public string Date { get; set; }

            public string EventName { get; set; }

            public string Desc { get; set; }

            #endregion Properties
        }

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string CONFIG_FILE_EXTENSION = "json";

        /// <summary>
        /// Formats elapsed time as days.hours:minutes:seconds, with backslashes escaping the
        /// literal separators as TimeSpan custom formats require; for example 1 day, 2 hours, 3
        /// minutes and 4 seconds prints as 01.02:03:04.
        /// </summary>
        private const string ELAPSED_TIME_FORMAT = @"dd\.hh\:mm\:ss";

        /// <summary>
        /// Measures the running time of the current discovery; StartUiTimer resumes it when the
        /// state is Paused and restarts it from zero otherwise, and OnPauseCompleted and
        /// StopUiTimer stop it.
        /// </summary>
        private readonly Stopwatch _sw;
        /// <summary>
        /// Only refreshes TimeElapsedStr from _sw; StartUiTimer replaces it with a new instance
        /// each time and StopUiTimer sets it back to null.
        /// </summary>
        private DispatcherTimer _uiTimer;
        private string _timeElapsedStr;
        private string _discoveryStatusStr;
        #region pagefields
        private string _discoveryFileName;

        private StartupView _startupView;
        private DiscoveryPlanEditorView _planEditorView;
        /// <summary>
        /// Internal, so the rest of the assembly can reach the plan editor; its DiscoveryConfig is
        /// read by most of the can-execute checks and written when the profile or scope list
        /// changes.
        /// </summary>
        internal DiscoveryPlanEditorViewModel _planEditorViewModel;

        private DiscoveryProgressView _discoveryProgressView;
        private DiscoveryProgressViewModel _discoveryProgressViewModel;
        #endregion
        /// <summary>
        /// Captured in the constructor from the thread that creates the view model; engine
        /// callbacks are posted through it. In design mode it stays null.
        /// </summary>
        private readonly Dispatcher _uiDispatcher;

        private string _windowsTitle;

        private Profiles _selectedProfile;

        #region pstity

        private string _nextButtonText;

        private string _backButtonText;


        private bool _canGoToNextPage;

        private bool _canGoBackPage;

        /// <summary>
        /// Builds the commands and, outside design mode, the pages and their view models, selects
        /// the first page and hooks the engine's phase callback; the order matters because
        /// UpdateUiAccordingToSelectedPage needs SelectedPage already set.
        /// </summary>
        public PocViewModel() {
            _sw = new Stopwatch();
            _timeElapsedStr = TimeSpan.Zero.ToString(ELAPSED_TIME_FORMAT);
            _discoveryStatusStr = "";

            _windowsTitle = "Solbetia Discovery";
            _pageTitle = string.Empty;
            _isWindowEnabled = true;

            PagesList = new List<UserControl>();

            #region Comnamds

            // The full scan passes true so that a plan with cloud parameters but no IP scope still
            // enables the button; the IP-only variant passes false and gets no such allowance.
            StartScanCommand = new DelegateCommand(() => OnStartScanCommand(DiscoveryManager.DiscoveryMode.Full),
                () => CanExecuteStartScanCommand(true));

            StartScanIPDiscoveryCommand = new DelegateCommand(
                () => OnStartScanCommand(DiscoveryManager.DiscoveryMode.IP),
                () => CanExecuteStartScanCommand(false));

            // Enabled only while the loaded configuration reports cloud parameters.
            StartScanCloudDiscoveryCommand = new DelegateCommand(
                () => OnStartScanCommand(DiscoveryManager.DiscoveryMode.Cloud), CanExecuteStartCloudDiscovery);

            StopScanCommand = new DelegateCommand(OnStopScanCommand, CanExecuteStopScanCommand);
            PauseScanCommand = new DelegateCommand(OnPauseScanCommand, CanExecutePauseScanCommand);
            OpenReDiscoveryPanel = new DelegateCommand(OnOpenReDiscoveryPanelCommand, CanExecuteOpenReDiscoveryPanelCommand);
            // Back and next share OnGoOnePageCommand; the bound command parameter gives the step
            // (negative for back, positive for next), and the back command adds a state check on
            // top of the common one.
            GoBackOnePageCommand = new DelegateCommand<int>(OnGoOnePageCommand, CanExecuteGoBackOnePageCommand);
            GoNextOnePageCommand = new DelegateCommand<int>(OnGoOnePageCommand, CanExecuteGoOnePageCommand);
            ExportResultToExcelCommand = new DelegateCommand(OnExportResultToExcelCommand, CanExecuteExportResultToExcelCommand);
            UploadResultToAXCommand = new DelegateCommand(OnExecuteUploadToAXCommand, CanExecuteUploadToAXCommand);
            ExportResultToZipFileCommand = new DelegateCommand(OnExportResultToZipFileCommand, CanExportResultToZipFileCommand);
            SaveProjectCommand = new DelegateCommand(OnSaveProjectCommand, CanExecuteSaveProjectCommand);
            // Saving and loading settings share one can-execute check, which needs an idle-like
            // state and an open project.
            SaveSettingsCommand = new DelegateCommand(OnSaveSettingsCommand, CanExecuteLoadSaveSettingsCommand);
            LoadSettingsCommand = new DelegateCommand(OnLoadSettingsCommand, CanExecuteLoadSaveSettingsCommand);
            ElterixConnectCommand = new DelegateCommand(OnElterixConnectCommand, CanExecuteElterixConnectCommand);

            #endregion

            // Offers every Profiles value except None, which marks a project whose profile has not
            // been chosen yet.
            ProfilesList = Enum.GetValues(typeof(Profiles)).Cast<Profiles>().Where(item => item != Profiles.None)
                .ToList();

            
            // In the designer no engine objects or pages are created; fixed values just make every
            // control visible for layout.
            if (IsInDesignMode) {
                WindowsTitle = GetWindowTitle();
                PageTitle = "Dummy page title";
                CanImportExportSettings = true;
                CanChangeProfile = true;
                CanGoToNextPage = true;
                CanGoBackPage = true;
                NextButtonText = "next";
                BackButtonText = "back";
                CanOpenDiscoveryPanel = true;
            } else {
                _uiDispatcher = Dispatcher.CurrentDispatcher;

                _planEditorViewModel = new DiscoveryPlanEditorViewModel {
                    ContainerVM = this
                };

                // LocalAppSetting.NoStartapPage drops the startup page, so the list then starts at
                // the plan editor and every page index shifts down by one.
                _startupView = LocalAppSetting.NoStartapPage ? null : new StartupView() {
                    DataContext = new StartupViewModel(this)
                };
                _planEditorView = new DiscoveryPlanEditorView() {
                    DataContext = _planEditorViewModel
                };
                _planEditorView.InitVm(_planEditorViewModel);

                _discoveryProgressView = new DiscoveryProgressView {
                    DataContext = (_discoveryProgressViewModel = new DiscoveryProgressViewModel())
                };
                _discoveryProgressView.InitVm(_discoveryProgressViewModel);

                // Pages are added in wizard order; navigation works on indexes into PagesList, so
                // the progress page must stay last for GoToLastPage and the start-scan path.
                if (_startupView!=null) {
                    PagesList.Add(_startupView);
                }
                
                PagesList.Add(_planEditorView);
                PagesList.Add(_discoveryProgressView);

                // Selects the first page before UpdateUiAccordingToSelectedPage, which reads
                // SelectedPage.DataContext and would fail on null.
                SelectedPage = PagesList.FirstOrDefault();

                UpdateUiAccordingToSelectedPage();

                // The engine may raise this from another thread, so the update is posted to the UI
                // dispatcher at Send priority. The progress view model is told only when the phase
                // actually differs, and _discoveryPhase is what the pause and stop can-execute
                // checks read.
                DiscoveryManager.Inst.ChangeDiscoveryPhaseEvent = phase => {
                    _uiDispatcher.BeginInvoke(new Action(() => {
                        DiscoveryManager.DiscoveryPhase oldValue = _discoveryPhase;
                        _discoveryPhase = phase;
                        if (oldValue != _discoveryPhase) {
                            _discoveryProgressViewModel.OnPhaseChanged(phase, oldValue);
                        }
                    }), DispatcherPriority.Send);
                };
                
            }
        }
        /// <summary>
        /// Appends one JSON line per event, e.g. {"Date":"…","EventName":"Discovery
        /// Started","Desc":""}. Nothing is written while _statisticsFilePath is null or empty, and
        /// serialization or file errors are only logged, so they do not reach the caller.
        /// </summary>
        private void WriteStatistics(string eventName, string desc = "") {
            if (string.IsNullOrEmpty(_statisticsFilePath)) {
                return;
            }

            var data = new StatisticsData() {
                EventName = eventName,
                Desc = desc
            };

            try {
                var json = JsonConvert.SerializeObject(data,Formatting.None);
                File.AppendAllText(_statisticsFilePath, json + Environment.NewLine);
            } catch (Exception ex) {
                _log.Error(ex.Message);
            }
        }
        #endregion Properties

        #region properties

        /// <summary>
        /// Cleared by InvokeMethodInTaskAndFreezeUI while background work runs and then restored to
        /// whatever value it had before.
        /// </summary>
        public bool IsWindowEnabled {
            get => _isWindowEnabled;
            set {
                if (_isWindowEnabled != value) {
                    _isWindowEnabled = value;
                    RaisePropertyChanged(nameof(IsWindowEnabled));
                }
            }
        }

        public string ForcedVersionNumber { get; set; }

        /// <summary>
        /// A forced value replaces the setting entirely; otherwise the setting gets a "v" prefix,
        /// e.g. "2.1" shows as "v2.1".
        /// </summary>
        public string VersionNumber => ForcedVersionNumber != null ? ForcedVersionNumber : "v" + LocalAppSetting.VersionNumber;

        /// <summary>
        /// Computed from ConnectorManager.TokenInfo on each read and has no backing field, so
        /// NotifyTokenChange must be called for bindings to see a new token state.
        /// </summary>
        public bool IsElterixConnected {
            get {
                var t = ConnectorManager.TokenInfo;
                return t != null && t.Status == AuthStatus.Connected;
            }
        }

        /// <summary>
        /// Raises a change only when the string differs, so timer ticks within the same second
        /// cause no binding update.
        /// </summary>
        public string TimeElapsedStr {
            get => _timeElapsedStr;

            set {
                if (_timeElapsedStr != value) {
                    _timeElapsedStr = value;
                    RaisePropertyChanged(nameof(TimeElapsedStr));
                }
            }
        }

        public string DiscoveryStatusStr {
            get => _discoveryStatusStr;

            set {
                if (_discoveryStatusStr != value) {
                    _discoveryStatusStr = value;
                    RaisePropertyChanged(nameof(DiscoveryStatusStr));
                }
            }
        }

        /// <summary>
        /// Read through to LocalAppSetting on each access; when true, zip export first requires a
        /// connected token.
        /// </summary>
        public bool IsLicenseLimited
        {
            get { return LocalAppSetting.IsLicenseLimited; }
        }

        /// <summary>
        /// Static, so shared by every instance: set true when the profile or scope list changes,
        /// and cleared after the configuration is saved to the project, a discovery starts, or a
        /// project is opened.
        /// </summary>
        public static bool ConfigChanged {
            get; set;
        }

        /// <summary>
        /// Outside design mode this holds, in order, the optional startup view, the plan editor
        /// view and the progress view.
        /// </summary>
        public List<UserControl> PagesList { get; set; }

        /// <summary>
        /// Has no change notification of its own; page moves are reported through
        /// OnPageIndexChanged and through the per-page properties set by
        /// UpdateUiAccordingToSelectedPage.
        /// </summary>
        public UserControl SelectedPage { get; set; }

        public DelegateCommand StartScanCommand { get; private set; }
        public DelegateCommand StartScanIPDiscoveryCommand { get; private set; }

        public DelegateCommand StartScanCloudDiscoveryCommand { get; private set; }

        public DelegateCommand StopScanCommand { get; private set; }
        public DelegateCommand PauseScanCommand { get; private set; }

        public DelegateCommand OpenReDiscoveryPanel { get; private set; }

        public DelegateCommand ExportResultToExcelCommand { get; private set; }
        public DelegateCommand UploadResultToAXCommand { get; private set; }

        public DelegateCommand ExportResultToZipFileCommand { get; private set; }

        public DelegateCommand<int> GoNextOnePageCommand { get; private set; }

        public DelegateCommand<int> GoBackOnePageCommand { get; private set; }

        public DelegateCommand SaveProjectCommand { get; private set; }

        public DelegateCommand SaveSettingsCommand { get; private set; }

        public DelegateCommand LoadSettingsCommand { get; private set; }

        public DelegateCommand ElterixConnectCommand { get; private set; }

        /// <summary>
        /// Call this after ConnectorManager's token changes so the computed IsElterixConnected is
        /// read again by bindings.
        /// </summary>
        public void NotifyTokenChange() {
            RaisePropertyChanged(nameof(IsElterixConnected));
        }

        /// <summary>
        /// Raised after a page move with true for forward and false for backward; GoToLastPage
        /// always passes true.
        /// </summary>
        public delegate void PageIndexChanged(bool isIndexMovedForward);
        public event PageIndexChanged OnPageIndexChanged;

        /// <summary>
        /// Null or empty keeps the next button and settings load and save disabled; it is reset to
        /// null when opening or creating a project fails, and GetWindowTitle appends it to the
        /// title.
        /// </summary>
        public string DiscoveryFileName {
            get => _discoveryFileName;
            set {
                if (_discoveryFileName != value) {
                    _discoveryFileName = value;
                    RaisePropertiesChanged(nameof(DiscoveryFileName));
                }
            }
        }
        /// <summary>
        /// Checks on every read whether a marker file named ShowAreaDiscoveryButton.txt sits in the
        /// application's base directory; nothing caches the result.
        /// </summary>
        public bool ShowAreaDiscoveryButton
        {
            get {
                return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShowAreaDiscoveryButton.txt"));
            }
        }
        public string NextButtonText {
            get => _nextButtonText;
            set {
                if (_nextButtonText != value) {
                    _nextButtonText = value;
                    RaisePropertyChanged(nameof(NextButtonText));
                }
            }
        }

        public string BackButtonText {
            get => _backButtonText;
            set {
                if (_backButtonText != value) {
                    _backButtonText = value;
                    RaisePropertyChanged(nameof(BackButtonText));
                }
            }
        }

        #region Buttons Props
        private string _pageTitle;
        private bool _canImportExportSettings;
        private bool _canChangeProfile;
        private bool _canOpenDiscoveryPanel;
        private bool _canExportToExcel;
        private bool _canExportToAX;
        private bool _canExportToZipFile;
        private bool _isWindowEnabled;
        private DiscoveryState _discoveryState;
        private DiscoveryManager.DiscoveryPhase _discoveryPhase;

        public string PageTitle {
            get => _pageTitle;

            set {
                if (_pageTitle != value) {
                    _pageTitle = value;
                    RaisePropertyChanged(nameof(PageTitle));
                }
            }
        }

        public bool CanImportExportSettings {
            get => _canImportExportSettings;

            set {
                if (_canImportExportSettings != value) {
                    _canImportExportSettings = value;
                    RaisePropertyChanged(nameof(CanImportExportSettings));
                }
            }
        }

        public bool CanExportToExcel {
            get => _canExportToExcel;

            set {
                if (_canExportToExcel != value) {
                    _canExportToExcel = value;
                    RaisePropertyChanged(nameof(CanExportToExcel));
                }
            }
        }

        public bool CanExportToAX {
            get => _canExportToAX;

            set {
                if (_canExportToAX != value) {
                    _canExportToAX = value;
                    RaisePropertyChanged(nameof(CanExportToAX));
                }
            }
        }

        public bool CanExportToZipFile {
            get => _canExportToZipFile;

            set {
                if (_canExportToZipFile != value) {
                    _canExportToZipFile = value;
                    RaisePropertiesChanged(nameof(CanExportToZipFile));
                }
            }
        }

        public bool CanGoToNextPage {
            get => _canGoToNextPage;

            set {
                if (_canGoToNextPage != value) {
                    _canGoToNextPage = value;
                    RaisePropertyChanged(nameof(CanGoToNextPage));
                }
            }
        }

        public bool CanGoBackPage {
            get => _canGoBackPage;

            set {
                if (_canGoBackPage != value) {
                    _canGoBackPage = value;
                    RaisePropertyChanged(nameof(CanGoBackPage));
                }
            }
        }

        public List<Profiles> ProfilesList { get; set; }

        /// <summary>
        /// Besides notifying, a new profile is copied into the plan editor's DiscoveryConfig when
        /// one exists, marks the configuration as changed, and re-evaluates the next button, which
        /// stays off while the profile is None.
        /// </summary>
        public Profiles SelectedProfile {
            get => _selectedProfile;

            set {
                if (_selectedProfile != value) {
                    _selectedProfile = value;
                    RaisePropertyChanged(nameof(SelectedProfile));

                    if (_planEditorViewModel != null && _planEditorViewModel.DiscoveryConfig != null) {
                        _planEditorViewModel.DiscoveryConfig.Profile = value;
                        ConfigChanged = true;
                    }
                    UpdateCanGoToNextPage();
                }
            }
        }

        public bool CanChangeProfile {
            get => _canChangeProfile;

            set {
                if (_canChangeProfile != value) {
                    _canChangeProfile = value;
                    RaisePropertyChanged(nameof(CanChangeProfile));
                }
            }
        }

        /// <summary>
        /// Also notifies CanOpenDiscoveryPanelEx, which is derived from this flag.
        /// </summary>
        public bool CanOpenDiscoveryPanel {
            get => _canOpenDiscoveryPanel;

            set {
                if (_canOpenDiscoveryPanel != value) {
                    _canOpenDiscoveryPanel = value;
                    RaisePropertyChanged(nameof(CanOpenDiscoveryPanel));

                    RaisePropertyChanged(nameof(CanOpenDiscoveryPanelEx));
                }
            }
        }
        /// <summary>
        /// True only when the panel may be opened and the progress view's IP result tab is active;
        /// the tab state is not observed here, so NotifyCanOpenDiscoveryPanelEx must be called when
        /// it changes.
        /// </summary>
        public bool CanOpenDiscoveryPanelEx {
            get {
                return CanOpenDiscoveryPanel && _discoveryProgressViewModel.IsIPResultTabActive;
            }
        }
        public void NotifyCanOpenDiscoveryPanelEx()
        {
            RaisePropertyChanged(nameof(CanOpenDiscoveryPanelEx));
        }

        public string WindowsTitle {
            get => _windowsTitle;

            set {
                if (_windowsTitle != value) {
                    _windowsTitle = value;
                    RaisePropertyChanged(nameof(WindowsTitle));
                }
            }
        }

        /// <summary>
        /// A new state re-queries StartScanCommand and recomputes ShowProgressBar; setting the same
        /// state again does neither.
        /// </summary>
        public DiscoveryState CurrentDiscoveryState {
            get => _discoveryState;

            set {
                if (_discoveryState != value) {
                    _discoveryState = value;
                    RaisePropertyChanged(nameof(CurrentDiscoveryState));

                    StartScanCommand?.RaiseCanExecuteChanged();

                    UpdateShowProgressBar();
                }
            }
        }
        /// <summary>
        /// The bar shows while work is in flight: Running, Pausing or Stopping. Paused, Stopped,
        /// Completed, Idle and Recovered hide it.
        /// </summary>
        void UpdateShowProgressBar() {
            bool discoveryRunning = (_discoveryState == DiscoveryState.Running || _discoveryState == DiscoveryState.Pausing || _discoveryState == DiscoveryState.Stopping);
            ShowProgressBar = discoveryRunning;
        }
        private bool _showProgressBar;
        public bool ShowProgressBar {
            get => _showProgressBar;

            set {
                if (_showProgressBar != value) {
                    _showProgressBar = value;
                    RaisePropertyChanged(nameof(ShowProgressBar));
                }
            }
        }

        /// <summary>
        /// Null when the base class's shared instance is absent or is not a PocViewModel.
        /// </summary>
        public static PocViewModel Instance => ViewModelContainerBase.BaseInstance as PocViewModel;

        #endregion Properties
        #endregion

        #region Methods
        /// <summary>
        /// When set, a discovery that ends as Completed closes CurWindow instead of showing the
        /// summary message; a stopped run still shows it.
        /// </summary>
        internal bool _closeAfterFinish;

        /// <summary>
        /// Owner for the dialogs and message boxes opened here, and the window
        /// HandleFinishDiscovery closes when _closeAfterFinish applies.
        /// </summary>
        internal Window CurWindow;
        /// <summary>
        /// Called when the engine ends a run; stopped says whether it ended by request. The final
        /// state change and message are done on the UI dispatcher, directly when already on its
        /// thread and otherwise posted at Send priority.
        /// </summary>
        public override void OnFinish(bool stopped) {
            StopUiTimer();

            // One tick is run by hand after stopping so the displayed time matches the final
            // stopwatch value.
            OnUiTimerTick(this, null);

            DiscoveryStatusStr = stopped ? "Stopped" : "Completed";

            if (_uiDispatcher.CheckAccess()) {
                HandleFinishDiscovery();
            } else {
                _uiDispatcher.BeginInvoke(new Action(() => {
                    HandleFinishDiscovery();
                }), DispatcherPriority.Send);
            }

        }

        /// <summary>
        /// Stops the stopwatch at once, then moves to Paused on the UI dispatcher; the next start
        /// sees Paused, so StartUiTimer resumes _sw instead of restarting it and OnStartScanCommand
        /// resumes the engine.
        /// </summary>
        public override void OnPauseCompleted() {
            _sw.Stop();
            _uiDispatcher.BeginInvoke(new Action(() => {
                CurrentDiscoveryState = DiscoveryState.Paused;
                DiscoveryStatusStr = "Paused";
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Target of WriteStatistics; while null or empty no statistics are written.
        /// </summary>
        internal string _statisticsFilePath;
        /// <summary>
        /// With queueLogin, queues a login and blocks the calling thread under a wait cursor,
        /// polling every 100 ms until ConnectorManager stops reporting a connection in progress. If
        /// there is still no connected token, the modal connect dialog opens. TokenInfo is read
        /// again afterwards, so callers get the dialog's outcome and must still check Status
        /// themselves.
        /// </summary>
        public static TokenInfo CheckLicense(bool queueLogin) {
            if (queueLogin) {
                ConnectorManager.QueueLogin(false);
                bool isConnecting = ConnectorManager.IsConnecting();
                if (isConnecting) {
                    var oldCA = System.Windows.Forms.Cursor.Current;
                    // The "Wait" cursor is set only for the current thread.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    while (isConnecting) {
                        Thread.Sleep(100);
                        isConnecting = ConnectorManager.IsConnecting();
                    }
                    System.Windows.Forms.Cursor.Current = oldCA;
                }
            }
            var t = ConnectorManager.TokenInfo;
            if(t == null || t.Status != AuthStatus.Connected) {
                OnElterixConnectCommand();
            }
            return ConnectorManager.TokenInfo;
        }

        private void HandleFinishDiscovery() {
            // Stopping turns into Stopped; any other state, such as Running or Pausing, turns into
            // Completed.
            CurrentDiscoveryState = CurrentDiscoveryState == DiscoveryState.Stopping ? DiscoveryState.Stopped : DiscoveryState.Completed;

            _log.InfoFormat("Discovery Finished - Total Time: {0}", _sw.Elapsed);

            string finishStr = CurrentDiscoveryState == DiscoveryState.Completed ? "Finished" : "Stopped";

            WriteStatistics("Discovery "+finishStr, "");

            // A normally completed run with _closeAfterFinish set closes the window and skips the
            // summary, but the statistics line above is still written first.
            if (CurrentDiscoveryState == DiscoveryState.Completed && _closeAfterFinish) {
                CurWindow.Close();
                return;
            }

            string finalMsg = "Discovery " + finishStr + " - please review the results" +
                              Environment.NewLine + Environment.NewLine +
                              "Total discovery time: " + _sw.Elapsed.ToString(ELAPSED_TIME_FORMAT);
            // The project database is saved before the modal message box, which blocks until the
            // user dismisses it.
            Discovery.DbDal?.Save();
            MessageBox.Show(CurWindow, finalMsg, "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Replaces the plan's scopes with the chosen devices, empties the re-discovery list, marks
        /// the configuration changed and steps one page back, from the progress page to the plan
        /// editor.
        /// </summary>
        public void ApplyDevicesToScope(ObservableCollection<Device> reDiscoveryDevicesList) {
            _planEditorViewModel.ReplaceScopesList(reDiscoveryDevicesList);
            _discoveryProgressViewModel.ReDiscoveryDevicesList.Clear();
            PocViewModel.ConfigChanged = true;
            OnGoOnePageCommand(-1);
        }
        /// <summary>
        /// A paused run keeps its accumulated time; any other state starts timing from zero. Any
        /// previous timer is stopped and unhooked first, so ticks never reach OnUiTimerTick twice.
        /// </summary>
        public void StartUiTimer() {
            if (CurrentDiscoveryState == DiscoveryState.Paused) {
                _sw.Start();
            } else {
                _sw.Restart();
            }

            if (_uiTimer != null) {
                _uiTimer.Stop();
                _uiTimer.Tick -= OnUiTimerTick;
            }
            _uiTimer = new DispatcherTimer();
            _uiTimer.Tick += OnUiTimerTick;
            // One-millisecond interval; ticks run as the dispatcher gets to them, and
            // TimeElapsedStr only raises a change when the shown second differs.
            _uiTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            _uiTimer.Start();
        }

        /// <summary>
        /// Stops timing and detaches the timer; safe to call when no timer exists because of the
        /// null check.
        /// </summary>
        public void StopUiTimer() {
            _sw.Stop();
            if (_uiTimer != null) {
                _uiTimer.Stop();
                _uiTimer.Tick -= OnUiTimerTick;
                _uiTimer = null;
            }
        }

        void OnUiTimerTick(object sender, EventArgs e) {

            TimeElapsedStr = _sw.Elapsed.ToString(ELAPSED_TIME_FORMAT);
        }

        /// <summary>
        /// Appends " - " and the project file name to the fixed title when a project file is set.
        /// </summary>
        private string GetWindowTitle() {
            string title = "Solbetia Discovery";
            if (!string.IsNullOrEmpty(DiscoveryFileName)) {
                title += " - " + DiscoveryFileName;
            }
            return title;
        }

        /// <summary>
        /// Moves SelectedPage by pagesToForward positions and does nothing when the target falls
        /// outside the list, e.g. a step of -1 from index 0. With no page selected it falls back to
        /// the first page whatever the step.
        /// </summary>
        private void GoForwardXPages(int pagesToForward) {
            // extra gard
            if (SelectedPage == null) {
                SelectedPage = this.PagesList.FirstOrDefault();
                UpdateUiAccordingToSelectedPage();
                return;
            }

            int selectedPageIndex = PagesList.IndexOf(SelectedPage);

            int newPageIndex = selectedPageIndex + pagesToForward;

            if (newPageIndex >= 0 && newPageIndex < PagesList.Count) {
                SelectedPage = PagesList[newPageIndex];
                UpdateUiAccordingToSelectedPage();
            }
        }

        /// <summary>
        /// Copies the page's PageParams into the bindable properties for title, button texts and
        /// button enablement; a page whose DataContext is not an IDiscoveryPage leaves all of them
        /// unchanged.
        /// </summary>
        private void UpdateUiAccordingToSelectedPage() {
            var discoveryPage = SelectedPage.DataContext as IDiscoveryPage;
            if (discoveryPage != null) {

                var discoveryPageParams = discoveryPage.PageParams;
                PageTitle = discoveryPageParams.Title;

                CanGoBackPage = discoveryPageParams.CanGoToPreviousPage;

                UpdateCanGoToNextPage();

                BackButtonText = discoveryPageParams.BackButtonText;
                NextButtonText = discoveryPageParams.NextButtonText;
                CanImportExportSettings = discoveryPageParams.CanImportExportSettings;
                
                CanExportToExcel = discoveryPageParams.CanExportToExcel;
                CanExportToAX = discoveryPageParams.CanExportToAX;
                CanExportToZipFile = discoveryPageParams.CanExportToZipFile;

                CanChangeProfile = discoveryPageParams.CanChangeProfile;
                CanOpenDiscoveryPanel = discoveryPageParams.CanOpenDiscoveryPanel;
            }
        }

        #region Command Methods

        /// <summary>
        /// Next is enabled only when the page allows it, a project file name is set and a profile
        /// is chosen; right after InitNewDiscoveryFile the profile is None, so Next stays off until
        /// the user picks one.
        /// </summary>
        internal void UpdateCanGoToNextPage() {
            var discoveryPage = SelectedPage.DataContext as IDiscoveryPage;
            if (discoveryPage != null) {
                CanGoToNextPage = discoveryPage.PageParams.CanGoToNextPage
                    && !string.IsNullOrEmpty(DiscoveryFileName)
                    && SelectedProfile != Profiles.None;
            }
        }

        /// <summary>
        /// Returns false to cancel the start: when the plan collects the data guarded by CollectCsa
        /// but has no Telnet or SSH credentials, the user is asked, and Yes cancels so credentials
        /// can be added, while No lets the run start anyway.
        /// </summary>
        bool PreTestStartScanCommand() {

            if (_planEditorViewModel.DiscoveryConfig != null && _planEditorViewModel.DiscoveryConfig.CollectCsa) {
                if (_planEditorViewModel.DiscoveryConfig.CliCredentials == null ||
                    !_planEditorViewModel.DiscoveryConfig.CliCredentials.Any()) {
                    string less = CliState.HasCLIDiData ? "CALTEVEX" : "CSA";
                    string askUser = "Collection " + less +
                                     " info is selected, but there no any Telnet\\ SSH credentials are set. As a result, required Telnet\\ SSH " + less +
                                     " info will missing and then " + less +
                                     " will analyse discovery results partially. Do you wish to set Telnet\\ SSH credentials before discovery start?. Press Yes if you wish to set them, or No if you wish to start discovery run anyway?";

                    if (MessageBox.Show(CurWindow,
                            askUser,
                            "Solbetia Discovery", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                        MessageBoxResult.Yes) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles start and resume. From Idle, Recovered, Completed or Stopped it saves the plan,
        /// obtains a run number and starts a new engine run in the given mode; from Paused it
        /// resumes the engine; any other state is logged and ignored. Any exception resets the
        /// state to Idle and shows its message.
        /// </summary>
        void OnStartScanCommand(DiscoveryManager.DiscoveryMode discoveryMode) {
            try {
                if(!PreTestStartScanCommand()) {
                    return;
                }

                _log.InfoFormat("Start scan clicked...");

                WriteStatistics("Discovery Started","");
                // The timer is started before the state check, and because the state is still
                // Paused here when resuming, the stopwatch continues from its earlier value.
                StartUiTimer();
                DiscoveryStatusStr = "Running...";

                if (CurrentDiscoveryState == DiscoveryState.Idle || CurrentDiscoveryState == DiscoveryState.Recovered
                    || CurrentDiscoveryState == DiscoveryState.Completed || CurrentDiscoveryState == DiscoveryState.Stopped) {
                    // Jumps to the progress page before the run begins, so results appear where
                    // they are produced.
                    GoToLastPage();

                    _planEditorViewModel.DiscoveryConfig.SaveConfigToDb();

                    var jsonConfig = _planEditorViewModel.DiscoveryConfig.ToJsonString();

                    // A recovered run skips writing a new configuration summary, so the latest run
                    // number read below is the one already stored in the project.
                    if (CurrentDiscoveryState != DiscoveryState.Recovered)
                        Discovery.DbDal.SaveConfigurationSummary(jsonConfig);

                    // Running is set before the run number is read so the commands already reflect
                    // the start; the -1 branch below sets Idle again.
                    CurrentDiscoveryState = DiscoveryState.Running;

                    int w = Discovery.DbDal.GetLatestRunNumber();

                    // -1 means no run number could be obtained; the run is abandoned before any
                    // engine call and the user is told to check file permissions.
                    if (w == -1) {
                        _log.Error("Unable to get run number from SaveConfigurationSummary");
                        CurrentDiscoveryState = DiscoveryState.Idle;
                        MessageBox.Show("Unable to start discovery. make sure you have sufficient privileges to modify files", "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Marks the run as started in the project; OpenExistingDiscoveryFile treats
                    // any RunStatus other than Completed as an interrupted run and offers
                    // recovery.
                    Discovery.DbDal.SaveGlobalAttribute("RunStatus", "Started", w);
                    PocViewModel.ConfigChanged = false;

                    // Order matters: the run id and configuration are given to the engine and the
                    // database is saved before StartDiscovery begins the run.
                    var dm = DiscoveryManager.Inst;
                    dm.CurrentRunId = w;
                    dm.Init(_planEditorViewModel.DiscoveryConfig);
                    Discovery.DbDal?.Save();
                    dm.StartDiscovery(discoveryMode);
                }
                else if (CurrentDiscoveryState == DiscoveryState.Paused) {
                    // Resume goes back to Running; the engine continues the paused run rather than
                    // starting a new one.
                    CurrentDiscoveryState = DiscoveryState.Running;
                    DiscoveryManager.Inst.ResumeDiscovery();
                } else {
                    _log.DebugFormat("CurrentDiscoveryState = {0}, ignoring Start command", CurrentDiscoveryState);
                }

            }
            catch (Exception ex) {
                CurrentDiscoveryState = DiscoveryState.Idle;
                _log.Error(ex);
                MessageBox.Show(ex.Message, "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Running or Paused asks the engine to stop and waits for OnFinish to turn Stopping into
        /// Stopped. A Recovered project has no live run, so it becomes Stopped at once and its
        /// RunStatus is written as Completed, which stops a later open from offering recovery
        /// again. Errors are only logged.
        /// </summary>
        public void OnStopScanCommand() {
            try {
                _log.InfoFormat("Stop scan clicked...");
                if (CurrentDiscoveryState == DiscoveryState.Running || CurrentDiscoveryState == DiscoveryState.Paused) {
                    CurrentDiscoveryState = DiscoveryState.Stopping;
                    DiscoveryStatusStr = "Stopping...";
                    DiscoveryManager.Inst.StopDiscovery();
                }
                else if (CurrentDiscoveryState == DiscoveryState.Recovered)
                {
                    CurrentDiscoveryState = DiscoveryState.Stopped;
                    Discovery.DbDal.SaveGlobalAttribute("RunStatus", "Completed", DiscoveryManager.Inst.CurrentRunId);  
                }
                else {
                    _log.DebugFormat("CurrentDiscoveryState = {0}, ignoring Stop command", CurrentDiscoveryState);
                }
            }
            catch (Exception ex) {

                _log.Error(ex);
            }
        }

        /// <summary>
        /// Only a Running discovery can be paused; the state becomes Pausing until the engine calls
        /// OnPauseCompleted. Errors are only logged.
        /// </summary>
        public void OnPauseScanCommand() {
            try {
                _log.InfoFormat("Pause scan clicked...");
                if (CurrentDiscoveryState == DiscoveryState.Running) {
                    CurrentDiscoveryState = DiscoveryState.Pausing;
                    DiscoveryStatusStr = "Pausing...";
                    DiscoveryManager.Inst.PauseDiscovery();

                } else {
                    _log.ErrorFormat("CurrentDiscoveryState = {0}, ignoring Pause command", CurrentDiscoveryState);
                }
            }
            catch (Exception ex) {

                _log.Error(ex);
            }
        }
        /// <summary>
        /// Acts only while the progress page is selected, because the panel flag lives on its
        /// DiscoveryProgressViewModel.
        /// </summary>
        public void OnOpenReDiscoveryPanelCommand() {
            try {
                if(SelectedPage?.DataContext is DiscoveryProgressViewModel pV) {
                    pV.ReDiscoveryPanelVisible = true;
                }
            }
            catch (Exception ex) {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
        }


        /// <summary>
        /// Start needs an idle-like state, the plan editor or progress page, at least one seed or
        /// IP range, and either SNMP credentials or CLI credentials with ForceCLI. For example, one
        /// seed and one SNMP credential on the plan editor while Idle gives true; the same plan
        /// without SNMP credentials and ForceCLI off gives false. Any exception counts as false.
        /// </summary>
        private bool CanExecuteStartScanCommand(bool bTestCloud) {
            if (IsInDesignMode) {
                return true;
            }

            try {
               
                bool bScope = (CurrentDiscoveryState == DiscoveryState.Paused
                               || CurrentDiscoveryState == DiscoveryState.Recovered
                               || CurrentDiscoveryState == DiscoveryState.Stopped
                               || CurrentDiscoveryState == DiscoveryState.Completed
                               || CurrentDiscoveryState == DiscoveryState.Idle)

                              && (SelectedPage == _discoveryProgressView || SelectedPage == _planEditorView)
                              && ((_planEditorViewModel.DiscoveryConfig?.SeedInfos != null
                                   && _planEditorViewModel.DiscoveryConfig.SeedInfos.Count > 0)
                                  ||
                                  (_planEditorViewModel.DiscoveryConfig?.RangeIps != null &&
                                   _planEditorViewModel.DiscoveryConfig.RangeIps.Count > 0))
                              &&
                              ((_planEditorViewModel.DiscoveryConfig?.SnmpCredentials != null &&
                                _planEditorViewModel.DiscoveryConfig.SnmpCredentials.Count > 0) ||
                               ((_planEditorViewModel.DiscoveryConfig.CliCredentials != null
                                 && _planEditorViewModel.DiscoveryConfig.CliCredentials.Count > 0)
                                && _planEditorViewModel.DiscoveryConfig.ForceCLI==true)
                              );


                // For the Csa profile, or Custom with CollectCsa on, the result is replaced: CLI
                // credentials become required, and when CliState.HasCLIDiData is false SNMP
                // credentials are required as well.
                if (bScope) {
                    // profile CSA or both modes (sma1 and csa)
                    if ((SelectedProfile == Profiles.Csa 
                        || (SelectedProfile == Profiles.Custom && _planEditorViewModel.DiscoveryConfig.CollectCsa ))) {
                            
                        bScope = _planEditorViewModel.DiscoveryConfig.CliCredentials != null &&
                                 _planEditorViewModel.DiscoveryConfig.CliCredentials.Count > 0;
                        if (bScope && CliState.HasCLIDiData==false) { 

                             bScope = _planEditorViewModel.DiscoveryConfig?.SnmpCredentials != null &&
                                     _planEditorViewModel.DiscoveryConfig.SnmpCredentials.Count > 0;
                        }
                    }
                }
                // The full-scan variant is also allowed when the plan has cloud parameters but no
                // scope parameters, so a cloud-only plan can start through the main button.
                if(bTestCloud) {
                    bScope = bScope||(CanExecuteStartCloudDiscovery() && !_planEditorViewModel.DiscoveryConfig.HasScopeParams());
                }
                return bScope ;
            } catch (Exception ex) {

                _log.ErrorFormat("<Exception = {0}>", ex);

                return false;
            }
        }

        /// <summary>
        /// False while the plan editor or its configuration is missing.
        /// </summary>
        private bool CanExecuteStartCloudDiscovery()
        {
            return _planEditorViewModel?.DiscoveryConfig != null && _planEditorViewModel.DiscoveryConfig.HasCloudParams();
        }

        /// <summary>
        /// Removes every scope whose ItemGroupIndex equals the number in key; a key that does not
        /// parse as an int removes nothing.
        /// </summary>
        public void ClearScopeModelByIndex(string key)
        {
            int index = 0;
            if (int.TryParse(key, out index))
            {
                // The matches are copied into a list first so the collection is not changed while
                // it is being enumerated.
                List<GenericScopeViewModel> scopes = _planEditorViewModel.Scopes.Where(cur => cur.ItemGroupIndex == index).ToList();
                foreach (var scope in scopes)
                {
                    _planEditorViewModel.Scopes.Remove(scope);
                }
            }
        }


        /// <summary>
        /// Stop is allowed while Paused, Recovered or Running, unless the engine reports that the
        /// current phase disables pause and stop.
        /// </summary>
        public bool CanExecuteStopScanCommand() {

            return (CurrentDiscoveryState == DiscoveryState.Paused 
                || CurrentDiscoveryState == DiscoveryState.Recovered
                || CurrentDiscoveryState == DiscoveryState.Running)
                && !DiscoveryManager.PauseOrStopDisabled(_discoveryPhase);
        }

        /// <summary>
        /// Pause needs Running and a phase that does not disable pause and stop.
        /// </summary>
        private bool CanExecutePauseScanCommand() {

            return CurrentDiscoveryState == DiscoveryState.Running
                && !DiscoveryManager.PauseOrStopDisabled(_discoveryPhase);
        }
        /// <summary>
        /// Forwards to the plan editor, which refreshes the text shown when no CLI credentials are
        /// listed.
        /// </summary>
        public void NotifyCLMissingText() {
            _planEditorViewModel?.NotifyNoItemsCLICredentialText();
        }
        /// <summary>
        /// Re-discovery needs an idle-like state and at least one result; with no progress view
        /// model the lifted comparison is false.
        /// </summary>
        private bool CanExecuteOpenReDiscoveryPanelCommand() {

            if (CurrentDiscoveryState == DiscoveryState.Completed || CurrentDiscoveryState == DiscoveryState.Idle || CurrentDiscoveryState == DiscoveryState.Stopped) {
                return _discoveryProgressViewModel?.ResultList.Count > 0 ;
            }
            return false;
        }
        #region Main menu command handling

        /// <summary>
        /// Opens a project: lists are cleared before the engine prepares the file, the
        /// configuration is loaded from its database, the result tab is chosen, and an interrupted
        /// run puts the window into Recovered. Returns false and clears DiscoveryFileName when
        /// preparing fails or an exception occurs; a configuration load failure shows its own
        /// message but still returns true.
        /// </summary>
        public bool OpenExistingDiscoveryFile(string discoveryFileName) {
            bool success = true;

            try {
                _log.InfoFormat("Opening existing project - {0}", discoveryFileName);

                DiscoveryFileName = discoveryFileName;
                _discoveryProgressViewModel.ClearResultLists();
                NDEngine.Discovery.ClearDeviceLists();
                success = NDEngine.Discovery.PrepareForExistingDiscovery(DiscoveryFileName, false);

                if (success) {
                    bool successfulLoadingConfiguration = _planEditorViewModel.LoadAndSetConfigFromDb();
                    if (successfulLoadingConfiguration) {

                        // -1 is passed as the run argument here, while the start path writes
                        // RunStatus with the real run number.
                        string lastRunStatus = Discovery.DbDal.GetGlobalAttribute("RunStatus", -1);

                        // Opens on the second result tab only when the project holds cloud devices
                        // and no other devices; otherwise the first tab.
                        if (!CloudManagedDeviceList.Inst.IsEmpty() && DeviceList.Inst.IsEmpty())
                        {
                            _discoveryProgressViewModel.SelectedResultIndex = 1;
                        }
                        else
                        {
                            _discoveryProgressViewModel.SelectedResultIndex = 0;
                        }    

                        // A non-empty status other than Completed, such as the "Started" written
                        // when a run begins, means the last run did not finish, so Run resumes it
                        // and Stop closes it out.
                        if (!string.IsNullOrEmpty(lastRunStatus) && lastRunStatus != "Completed") {
                            CurrentDiscoveryState = DiscoveryState.Recovered;

                            _log.InfoFormat("Detected that the last discovery session did not complete - entering resume/recovery mode.");

                            GoToLastPage();

                            MessageBox.Show("Discovery process has terminated unexpectedly \n"
                                           + "Click 'Run' to continue Discovery.\n"
                                           + "Click 'Stop' to reconfigure and restart Discovery."
                                            , "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else if (!DeviceList.Inst.IsEmpty() || !CloudManagedDeviceList.Inst.IsEmpty()) {
                            GoToLastPage();
                        }
                    } else {
                        MessageBox.Show("An error occurred while loading the project configuration.\n" + "For more information please check the log."
                                            , "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    PocViewModel.ConfigChanged = false;
                }
            }

            catch (Exception ex) {
                success = false;
                _log.Error(ex);
            }

            if (!success) {
                DiscoveryFileName = null;
                MessageBox.Show("Failed to open discovery project", "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            WindowsTitle = GetWindowTitle();

            // The startup page, when present, is told which file is open and that it is not new.
            if (success) {
                var sv = _startupView?.DataContext as StartupViewModel;
                if(sv!=null) {
                    sv.FileName = discoveryFileName;
                    sv.IsNewFile = false;
                }

            }
            return success;
        }

        private void GoToLastPage() {
            if (PagesList != null && PagesList.Count > 0 && SelectedPage != PagesList.LastOrDefault()) {
                SelectedPage = PagesList.LastOrDefault();
                UpdateUiAccordingToSelectedPage();

                if (OnPageIndexChanged != null) {
                    OnPageIndexChanged(true);
                }
            }
        }

        /// <summary>
        /// Creates a project: the profile is reset to None, result and device lists are cleared,
        /// the engine prepares the new file, and the plan editor loads its default configuration
        /// only if that succeeded. On failure or exception DiscoveryFileName is cleared and an
        /// error box is shown.
        /// </summary>
        public bool InitNewDiscoveryFile(string discoveryFileName) {
            bool success = true;

            try {
                _log.InfoFormat("Creating new project - {0}", discoveryFileName);
                
                DiscoveryFileName = discoveryFileName;
                SelectedProfile = Profiles.None;
                _discoveryProgressViewModel.ClearResultLists();
                NDEngine.Discovery.ClearDeviceLists();
                success = NDEngine.Discovery.PrepareForNewDiscovery(DiscoveryFileName);

                if (success)
                {
                    _planEditorViewModel.InitDefaultConfig(true);
                }
            }

            catch (Exception ex) {
                success = false;
                _log.ErrorFormat("Failed to create new discovery project. <DiscoveryFileName = {0}> <Exception = {1}>", discoveryFileName, ex);
            }

            if (!success) {
                DiscoveryFileName = null;
                MessageBox.Show("Failed to create new discovery project.", "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            WindowsTitle = GetWindowTitle();

            if (success) {
                var sv = _startupView?.DataContext as StartupViewModel;
                if (sv != null) {
                    sv.FileName = discoveryFileName;
                    sv.IsNewFile = true;
                }

            }
            return success;
        }
        #endregion

        #region Page control buttons

        /// <summary>
        /// Back is refused in Recovered and Paused and otherwise follows the common page check.
        /// </summary>
        bool CanExecuteGoBackOnePageCommand(int pagesToForward) {
            return CurrentDiscoveryState != DiscoveryState.Recovered
                && CurrentDiscoveryState != DiscoveryState.Paused
                && CanExecuteGoOnePageCommand(pagesToForward);
        }

        /// <summary>
        /// With no page selected only forward steps pass. Otherwise the target index must not be
        /// negative and the state must be Completed, Idle or Stopped; the upper bound is left open
        /// because stepping past the last page starts a scan.
        /// </summary>
        bool CanExecuteGoOnePageCommand(int pagesToForward) {
            if (SelectedPage == null) {
                if(pagesToForward > 0) {
                    return true;
                }
            } else if (PagesList.IndexOf(SelectedPage) + pagesToForward >= 0) {
                if (CurrentDiscoveryState == DiscoveryState.Completed
                    || CurrentDiscoveryState == DiscoveryState.Idle
                    || CurrentDiscoveryState == DiscoveryState.Stopped) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With pages [startup, editor, progress], a step of +1 from the editor (index 1) moves to
        /// progress (index 2), while +1 from progress gives 3, past the last index 2, so a scan is
        /// started instead if StartScanCommand allows it.
        /// </summary>
        private void OnGoOnePageCommand(int pagesToForward) {
            if (PagesList.IndexOf(SelectedPage) + pagesToForward > PagesList.Count - 1) {
                if (StartScanCommand.CanExecute(null)) {
                    StartScanCommand.Execute(null);
                }
            } else {
                GoForwardXPages(pagesToForward);

                if (OnPageIndexChanged != null) {
                    OnPageIndexChanged(pagesToForward > 0);
                }
            }
        }

        #endregion

        #region Export Results

        /// <summary>
        /// Exports results to a zip file chosen by the user, named by default after the project's
        /// source file. When the license is limited, a connected token is required first.
        /// Serialization runs in the background while the window is frozen, then either the error
        /// text or the exported node count is shown.
        /// </summary>
        private void OnExportResultToZipFileCommand() {
            if(IsLicenseLimited) { 
                var t = CheckLicense(false);
                if(t == null || t.Status != AuthStatus.Connected) {
                    return;
                }
            }
            try {

                SaveFileDialog sfd = new SaveFileDialog {
                    DefaultExt = ".zip",
                    CheckFileExists = false,
                    OverwritePrompt = true,
                    Filter = "Zip Files|*.zip",
                    InitialDirectory = LocalAppSetting.InitialExportZipDirectory
                };

                var discoveryFileName = Discovery.DbDal?.GetSrcFilePath();
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(discoveryFileName);

                if (!string.IsNullOrEmpty(fileNameWithoutExt)) {
                    sfd.FileName = fileNameWithoutExt + ".zip";
                }

                if (sfd.ShowDialog(CurWindow).GetValueOrDefault(false)) {
                    int count = 0;
                    string err = null;
                    bool bTmp = false;

                    // A local function, so the serializer can fill err and count by reference
                    // while running on the background task.
                    void Serialize()
                    {
                        NDSerializeHelper.SerializeAndZipDiscoveryList(sfd.FileName, null, ref err, ref count, ref bTmp);
                    }
                    InvokeMethodInTaskAndFreezeUI(Serialize);

                    // Exceptions thrown inside the background action are only logged by
                    // InvokeMethodInTaskAndFreezeUI, so in that case err stays null and the
                    // success branch is taken with count as left at that point.
                    if (!string.IsNullOrEmpty(err)) {
                        MessageBox.Show(CurWindow, err, "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
                    } else {
                        // The chosen folder is remembered only after a successful export, for the
                        // next dialog's InitialDirectory.
                        LocalAppSetting.InitialExportZipDirectory = Path.GetDirectoryName(sfd.FileName);

                        MessageBox.Show(CurWindow, string.Format("{0} discovered nodes have been exported to {1} file.", count, sfd.FileName), "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }

            } catch (Exception ex) {
                _log.Error(ex);
                MessageBox.Show(CurWindow, "Failed to export discovery results.", "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Needs a connected token every time, unlike zip export. An Excel file named after the
        /// project's source file is written to the temporary folder from NDFHelper, then handed
        /// with the token to the modal upload dialog, whose CloseEvent closes it.
        /// </summary>
        private void OnExecuteUploadToAXCommand() {

            var t = CheckLicense(false);
            if(t == null || t.Status != AuthStatus.Connected) {
                return;
            }
            string fileNameWithoutExt = Discovery.DbDal?.GetSrcFilePath();
            fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileNameWithoutExt);
            string outPath = Path.Combine(NDFHelper.GetAndCreateNDTemDir(), fileNameWithoutExt + ".xlsx");
            NDExcellCreator.CreateFile(outPath);

            ElterixUploadFileView view = new ElterixUploadFileView {
                Owner = CurWindow,
                DataContext = new ElterixUploadViewModel(outPath, t, null)
            };

            (view.DataContext as ElterixUploadViewModel).CloseEvent = () => {
                view.Close();
            };

            view.ShowDialog();
        }

        /// <summary>
        /// Uses the same conditions as Excel export.
        /// </summary>
        bool CanExecuteUploadToAXCommand() {
            return CanExecuteExportResultToExcelCommand();
        }

        bool CanExportResultToZipFileCommand() {
            return CanExecuteExportResultToExcelCommand();
        }
        /// <summary>
        /// Runs action on a thread-pool task and pumps UI events through WinHelpers.DoEventAndSleep
        /// until it completes, so the window keeps repainting while disabled. The progress bar and
        /// window-enabled flags are set for the duration and then restored to their earlier values;
        /// exceptions from action are logged and not rethrown.
        /// </summary>
        void InvokeMethodInTaskAndFreezeUI(Action action) {
            bool oldProgessbarValue = ShowProgressBar;
            ShowProgressBar = true;
            bool oldIsWindowEnabledValue = IsWindowEnabled;
            IsWindowEnabled = false;
            
            var task = Task.Run(() => {
                try {
                    action();
                } catch (Exception ex) {
                    _log.Error(ex.ToString());
                }
            });
            while (!task.IsCompleted) {
                WinHelpers.DoEventAndSleep();
            }
            ShowProgressBar = oldProgessbarValue;
            IsWindowEnabled = oldIsWindowEnabledValue;
        }
        /// <summary>
        /// Exports results to an Excel file chosen by the user, optionally with an extra worksheet
        /// of log messages, then offers to open it. Exceptions are only logged.
        /// </summary>
        private void OnExportResultToExcelCommand() {
            try {
                SaveFileDialog sfd = new SaveFileDialog {
                    DefaultExt = ".xlsx",
                    CheckFileExists = false,
                    OverwritePrompt = true,
                    Filter = "Excel Files|*.xlsx",
                    InitialDirectory = LocalAppSetting.InitalExportExcelDirectory
                };

                var discoveryFileName = Discovery.DbDal?.GetSrcFilePath();
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(discoveryFileName);

                if (!string.IsNullOrEmpty(fileNameWithoutExt)) {
                    sfd.FileName = fileNameWithoutExt + ".xlsx";
                }

                if (sfd.ShowDialog(CurWindow).GetValueOrDefault(false)) {
                    string err = null;
                    bool result = false;
                    NDExcellCreator.WorksheetInfo<DiscoveryProgressViewModel.ProgressMessageInfo> worksheetInfo = null;
                    // The log worksheet is offered only when progress messages exist; declining or
                    // having none leaves worksheetInfo null.
                    if (_discoveryProgressViewModel?.ProgressMessages!=null && _discoveryProgressViewModel.ProgressMessages.Any()) {
                        if (MessageBox.Show(CurWindow, "Do you wish to include log messages?", "Solbetia Discovery", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                             worksheetInfo = new NDExcellCreator.WorksheetInfo<DiscoveryProgressViewModel.ProgressMessageInfo>() {
                                    SheetName = "Log Messages",
                                    Data = _discoveryProgressViewModel?.ProgressMessages,
                                
                                 Headers = new List<string> {
                                    "Message Timestamp",
                                    "Message Type",
                                    "Area",
                                    "Protocol",
                                    "Applied On",
                                    "Message"
                                },
                                 
                                    GetDataMethod = c => {
                                        // Six values per message, in the same order as the six
                                        // headers above.
                                        var li = new List<string> {
                                            c.TimeStamp,
                                            c.MessageTypeStr,
                                            c.MessageArea,
                                            c.ProtocolStr,
                                            c.AppliedOn,
                                            c.Message
                                        };
                                        return li;
                                    },
                                 ProgressMsg = (i =>  $"Proceeding {i} log messages...")
                             };
                        }
                    }
                    // A local function so the result flag and error text set on the background
                    // task are visible here after the wait.
                    void CreateExcel()
                    {
                        result = NDExcellCreator.CreateFileEx(sfd.FileName, worksheetInfo, out err);
                    }
                    InvokeMethodInTaskAndFreezeUI(CreateExcel);

                    if (result) {
                        LocalAppSetting.InitalExportExcelDirectory = Path.GetDirectoryName(sfd.FileName);
                        if (MessageBox.Show(CurWindow, sfd.FileName + " has been created. Do you wish to open it?", "Solbetia Discovery", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                            // When Process.Start returns null, Explorer is opened with the new
                            // file selected instead.
                            if (System.Diagnostics.Process.Start(sfd.FileName) == null) {
                                System.Diagnostics.Process.Start("explorer", "/select,\""+ sfd.FileName+ "\"");
                            }
                        }
                    } else {
                        // The error text is appended only when the creator returned one.
                        MessageBox.Show(CurWindow, (!string.IsNullOrEmpty(err) ? "Failed to create " + sfd.FileName + ". " + err : "Failed to create " + sfd.FileName + "."), "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

            } catch (Exception ex) {
                _log.Error(ex);
            }
        }
        /// <summary>
        /// Forwards to the plan editor so it refreshes its list of available areas.
        /// </summary>
        public void NotifyAvailableAreas() {
            _planEditorViewModel?.NotifyAvailableAreas();
        }

        #endregion

        /// <summary>
        /// Gets a token through CheckLicense and uploads the file with it to the URL from
        /// ConnectorManager.GetAXUploadFileURL, taking CustomerTargetId from the token and asking
        /// for a timestamp to be added.
        /// </summary>
        private static void TestUploadFile(string fileName) {

            var tk = CheckLicense(false);

            var res = FileUploaderService.Upload(new SyriVo.Contracts.FileUploaderRequest {
                APIURL = ConnectorManager.GetAXUploadFileURL(),
                FilePath = fileName,
                CustomerTargetId = tk.CiscoEndCustomerGU,
                Token = tk.Token,
                AddTimeStamp = true });
        }

        /// <summary>
        /// Shared by Excel, zip and upload: the progress page must be selected, there must be
        /// results, and no run may be in flight or paused.
        /// </summary>
        bool CanExecuteExportResultToExcelCommand() {
            return SelectedPage == _discoveryProgressView
                && _discoveryProgressViewModel != null
                && _discoveryProgressViewModel.ResultList != null
                && _discoveryProgressViewModel.ResultList.Count > 0
                && (CurrentDiscoveryState == DiscoveryState.Completed
                 || CurrentDiscoveryState == DiscoveryState.Idle
                 || CurrentDiscoveryState == DiscoveryState.Stopped);
        }

        #endregion

        #region Load / Save settings

        /// <summary>
        /// Saves the plan configuration into the project database; ConfigChanged is cleared only
        /// when that save did not throw, and errors are only logged.
        /// </summary>
        private void OnSaveProjectCommand() {
            try {
                _log.DebugFormat("Saving settings to project...");

                _planEditorViewModel.DiscoveryConfig.SaveConfigToDb();

            PocViewModel.ConfigChanged = false;
            }
            catch (Exception ex) {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Writes the plan as JSON to a user-chosen .json file, suggesting the project's file name
        /// without extension. Errors are only logged, with no message to the user.
        /// </summary>
        private void OnSaveSettingsCommand() {
            string selectedConfigFile = null;
            try {
                SaveFileDialog sfd = new SaveFileDialog{
                    Filter = "Discovery Configuration Files|*.json",
                    CheckFileExists = false,
                    Title = "Save Discovery Configuration file",
                    InitialDirectory = LocalAppSetting.InitalSettingDirectory,
                    FileName = !string.IsNullOrEmpty(_discoveryFileName)? Path.GetFileNameWithoutExtension(_discoveryFileName):null,
                    AddExtension = true
                };
                bool? ans = sfd.ShowDialog(CurWindow);
                if (ans != null && (bool)ans) {
                    selectedConfigFile = sfd.FileName;
                    var serializedStr = _planEditorViewModel.DiscoveryConfig.ToJsonString();
                    LocalAppSetting.InitalSettingDirectory = Path.GetDirectoryName(selectedConfigFile);
                    File.WriteAllText(selectedConfigFile, serializedStr);
                }
            } catch (Exception ex) {
                _log.ErrorFormat("Exception while trying to save configuration file. <SelectedConfigFile = {0}> <Exception = {1}>", selectedConfigFile, ex);
            }
        }

        /// <summary>
        /// Loads a plan configuration from a user-chosen JSON file into the plan editor; the chosen
        /// folder is remembered even if loading then fails.
        /// </summary>
        private void OnLoadSettingsCommand() {
            bool success = false;
            string selectedConfigFile = null;
            try {
                OpenFileDialog ofd = new OpenFileDialog {
                    Filter = "Discovery Configuration Files|*.json",
                    Title = "Load Discovery Configuration File",
                    CheckFileExists = true,
                    InitialDirectory = LocalAppSetting.InitalSettingDirectory
                };
                bool? ans = ofd.ShowDialog(CurWindow);
                if (ans != null && (bool)ans) {
                    selectedConfigFile = ofd.FileName;
                    LocalAppSetting.InitalSettingDirectory = Path.GetDirectoryName(selectedConfigFile);
                    // If the file is gone between the dialog and the read, null is passed on and
                    // the plan editor's result decides success.
                    string serializedStr = File.Exists(selectedConfigFile) ? File.ReadAllText(selectedConfigFile) : null;

                    success = _planEditorViewModel.InitFromConfigString(serializedStr);
                }
                else {
                    // Cancelling the dialog counts as success so no error box appears.
                    success = true;
                }
            } catch (Exception ex) {
                _log.ErrorFormat("Exception while trying to load configuration file. <SelectedConfigFile = {0}> <Exception = {1}>", selectedConfigFile, ex);
            }

            if (!success) {
                MessageBox.Show("Failed to load configuration from file.", "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private bool CanExecuteSaveProjectCommand() {
            return true;
        }
        /// <summary>
        /// Needs Completed, Idle or Stopped and an open project file name.
        /// </summary>
        private bool CanExecuteLoadSaveSettingsCommand() {
            return (CurrentDiscoveryState == DiscoveryState.Completed || CurrentDiscoveryState == DiscoveryState.Idle || CurrentDiscoveryState == DiscoveryState.Stopped)
                && !string.IsNullOrEmpty(DiscoveryFileName);
        }

        #endregion

        #region Connect

        /// <summary>
        /// Connecting is refused only while a discovery is Running.
        /// </summary>
        bool CanExecuteElterixConnectCommand() {
            return CurrentDiscoveryState != DiscoveryState.Running;
        }

        /// <summary>
        /// Static so CheckLicense can open it too; the dialog is owned by the application's main
        /// window and closes through its view model's CloseEvent.
        /// </summary>
        static void OnElterixConnectCommand() {
            ElterixConnectView view = new ElterixConnectView() {
                Owner = System.Windows.Application.Current.MainWindow,
                DataContext = new ElterixConnectViewModel()
            };

            (view.DataContext as ElterixConnectViewModel).CloseEvent = () => {
                view.Close();
            };


            // Token notifications reach the view only while the modal dialog is open; the handler
            // is removed as soon as ShowDialog returns.
            ConnectorManager.TokenInfoNotify += view.NotifyChange;
            view.ShowDialog();
            ConnectorManager.TokenInfoNotify -= view.NotifyChange;
        }

        #endregion

        #endregion
    }
}
