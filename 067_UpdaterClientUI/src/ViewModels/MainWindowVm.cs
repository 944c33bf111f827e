/*
 * Drives the main settings window and the system-tray icon of an updater client, acting as the
 * link between the WPF views and a background service reached through ServiceContractWrapper.
 * Settings are pulled from the service into _settingData, split into ConfigurationVm and
 * InfoStatusVm for binding, and copied back and sent with SaveUiData when the user saves. The
 * service pushes status, progress and version-tree updates through CallBackContract events, which
 * refresh the tree, the animated tray icon and the tray context menu. Through the same callbacks
 * it also asks this process to download files, query the distribution web service, upload
 * projects, send statistics and launch programs, each of which uses the proxy stored in
 * _settingData. The constructor picks service data or defaults first, then subscribes to events
 * and builds the commands, icon and menu, and a reconnect repeats the reload.
 */
using Hardcodet.Wpf.TaskbarNotification;
using log4net;
using Solbetia.UploadManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Contract;
using DDS;
using DownLoadManager;
using Microsoft.CSharp.RuntimeBinder;
using DaldeTix;
using UpdaterClientUI.Infra;
using UpdaterClientUI.Views;
using UpdaterServiceSetting;
using UpdaterUtils;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace UpdaterClientUI.ViewModels
{
    /// <summary>
    /// Exposed to other code through the static Instance once a non-design instance has been
    /// constructed; Dispose removes the wrapper subscription and part of the callback handlers
    /// registered in RegisterCallBackEvent.
    /// </summary>
    public class MainWindowVm : ViewModelBase, IDisposable
    {
        #region const

        /// <summary>
        /// Format strings for the per-application tray menu entries; {0} receives the tree row's
        /// Name, so a row named "Client" yields "Start Update (Client)".
        /// </summary>
        private const string START_DOWNLOAD_ITEM = "Start Update ({0})";
        private const string CANCEL_UPDATE_ITEM = "Cancel Update ({0})";
        private const string SERVICE_NOT_RESPONSE_MSG = "Reconnecting to service...";
        private const string DEFAULT_SUBJECT = "Solbetia support request";
        private const string DEFAULT_DESCRIPTION = "Please add request description";
        private const string TRAYICON_DEFAULT_TOOLTIP_TEXT = "Solbetia Updater";
        /// <summary>
        /// Relative folder that SetIcon and AnimateChangeIcon put in front of the .ico file names
        /// from _iconsStatusDict to form IconSource.
        /// </summary>
        private const string ICON_FOLDER = "Icons/";
        /// <summary>
        /// Compared against the upper-cased CR name in CallBackContract_OnSentPluginCrsList, so a
        /// CR named "ga" or "Ga" also counts as this entry and is moved to the end of the list.
        /// </summary>
        private const string PLUGIN_NAME_GA = "GA";

        #endregion const

        #region members

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Last settings snapshot received from the service; null until ReloadSettings succeeds,
        /// and the Save* methods write the user's edits back into it before it is sent to the
        /// service again.
        /// </summary>
        private SettingData _settingData = null;
        /// <summary>
        /// Unit names indexed by the power of 1024 that FormatByteSize computes, so index 2 means
        /// the value was divided by 1024^2.
        /// </summary>
        readonly String[] _sizeSuffixes = { "Bytes", "KB", "MB", "GB" };

        private ConfigurationVm _configurationVm;
        private InfoStatusVm _infoStatusVm;
        private int _selectedIndex;
        private bool _isServiceConnected;
        private string _userMsg;
        private bool _isUserMsgVisible;
        private bool _showAvailableSelfUpdate;
        private string _strTestOperation;
        private string _iconsource;
        /// <summary>
        /// Lazily found tray icon control, looked up by name the first time a balloon is shown and
        /// reused after that.
        /// </summary>
        private TaskbarIcon _tbNotifyIcon;
        /// <summary>
        /// Frame timer for animated tray states; SetIcon starts it only when the current status has
        /// more than one icon file.
        /// </summary>
        private Timer _updateIconTimer;
        /// <summary>
        /// Position of the frame being shown within the current status's icon list; SetIcon resets
        /// it to 0 on every status change.
        /// </summary>
        private int _updateIconIndex;
        private IconStatus _curStatus;
        /// <summary>
        /// Maps each tray state to its icon frames; a single entry means a static icon, several
        /// entries are cycled by the timer.
        /// </summary>
        private Dictionary<IconStatus, List<string>> _iconsStatusDict;
        /// <summary>
        /// Set only while this process is running a download that the service requested;
        /// OnCancelUpdateCommand checks it to decide whether to cancel locally or through the
        /// service.
        /// </summary>
        IDownloadManager _downloadManager;
        private UploadManager _uploadManager;
        private StatisticsManager _statisticsManager;
        /// <summary>
        /// Set at the end of the non-design constructor path, so it stays null in the designer and
        /// until construction has finished.
        /// </summary>
        private static MainWindowVm _instance;
        /// <summary>
        /// Starts as the default caption; SetTrayIconToolTipText replaces it and raises the change
        /// only when the built text differs.
        /// </summary>
        private string _trayIconToolTipText = TRAYICON_DEFAULT_TOOLTIP_TEXT;
        private ObservableCollection<MenuItemVm> _trayMenuItemCollection;
        private string _updaterVersion;

        #endregion members

        #region Properties

        public ConfigurationVm ConfigurationVm
        {
            get { return _configurationVm; }
            set
            {
                if (_configurationVm != value)
                {
                    _configurationVm = value;
                    RaisePropertyChanged("ConfigurationVm");
                }
            }
        }

        public InfoStatusVm InfoStatusVm
        {
            get { return _infoStatusVm; }
            set
            {
                if (_infoStatusVm != value)
                {
                    _infoStatusVm = value;
                    RaisePropertyChanged("InfoStatusVm");
                }
            }
        }

        /// <summary>
        /// Selecting a tab also raises ShowBottomButtons, because that property is computed from
        /// this index and has no setter of its own to raise it.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    RaisePropertyChanged("SelectedIndex");
                    RaisePropertyChanged("ShowBottomButtons");
                }
            }
        }

        public bool ShowBottomButtons
        {
            // True only while the tab at index 2 is selected.
            get { return _selectedIndex == 2; }
        }

        /// <summary>
        /// Set by OnExitCommand just before the main window is closed, so it already holds true
        /// while the close is in progress.
        /// </summary>
        public bool ShouldExit { get; set; }

        public string UpdaterVersion
        {
            get { return _updaterVersion; }
            set
            {
                if (_updaterVersion != value)
                {
                    _updaterVersion = value;
                    RaisePropertyChanged("UpdaterVersion");
                }
            }
        }

        public string IconSource
        {
            get { return _iconsource; }
            set
            {
                if (_iconsource != value)
                {
                    _iconsource = value;
                    RaisePropertyChanged("IconSource");
                }
            }
        }

        public string TrayIconToolTipText
        {
            get
            {
                return _trayIconToolTipText;
            }
        }

        public ObservableCollection<MenuItemVm> TrayMenuItemCollection
        {
            get
            {
                return _trayMenuItemCollection;
            }
            set
            {
                if (_trayMenuItemCollection != value)
                {
                    _trayMenuItemCollection = value;
                    RaisePropertyChanged("TrayMenuItemCollection");
                }
            }
        }

        public string UserMsg
        {
            get { return _userMsg; }
            set
            {
                if (_userMsg != value)
                {
                    _userMsg = value;
                    RaisePropertyChanged("UserMsg");
                }
            }
        }

        public bool IsUserMsgVisible
        {
            get
            {
                return _isUserMsgVisible;
            }
            set
            {
                if (_isUserMsgVisible != value)
                {
                    _isUserMsgVisible = value;
                    RaisePropertyChanged("IsUserMsgVisible");
                }
            }
        }

        public bool ShowAvailableSelfUpdate
        {
            get
            {
                return _showAvailableSelfUpdate;
            }
            set
            {
                if (_showAvailableSelfUpdate != value)
                {
                    _showAvailableSelfUpdate = value;
                    RaisePropertyChanged("ShowAvailableSelfUpdate");
                }
            }
        }

        public static MainWindowVm Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Falls back to false when no settings have been loaded or they carry no OS info, which
        /// makes the tray menu show Exit and keeps the upload manager off.
        /// </summary>
        public bool IsUserAccount
        {
            get
            {
                if (_settingData == null || _settingData.OSInfo == null)
                {
                    return false;
                }

                return _settingData.OSInfo.UserAccount;
            }
        }

        public List<string> TestOptionalCommands { get; private set; }

        /// <summary>
        /// The test panel is forced on in the XAML designer and under an attached debugger;
        /// otherwise it depends on the DisplayTestPanel appSetting, matched against "True" ignoring
        /// case, with "False" when the key is missing.
        /// </summary>
        public bool ShouldDisplayTestCommand
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()) || Debugger.IsAttached)
                {
                    return true;
                }

                var displayTestPanel = Utils.GetValFromAppConfig("DisplayTestPanel", "False");
                return displayTestPanel.Equals("True", StringComparison.OrdinalIgnoreCase);
            }
        }

        public string Operation
        {
            get { return _strTestOperation; }
            set
            {
                if (_strTestOperation != value)
                {
                    _strTestOperation = value;
                    RaisePropertyChanged("Operation");
                }
            }
        }

        public bool IsServiceConnected
        {
            get
            {
                return _isServiceConnected;
            }
            private set
            {
                if (_isServiceConnected != value)
                {
                    _isServiceConnected = value;
                    RaisePropertyChanged("IsServiceConnected");
                }
            }
        }

        #endregion Properties

        #region Commands

        public ICommand SaveCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand ExitCommand { get; private set; }

        public ICommand ConfigureCommand { get; private set; }

        public ICommand StartDownloadCommand { get; private set; }

        public ICommand RunSelfUpdateCommand { get; private set; }

        public ICommand CancelUpdateCommand { get; private set; }

        public ICommand SubmitCommand { get; private set; }

        public ICommand ShowHelpCommand { get; private set; }

        public ICommand ShowAboutWindowCommand { get; private set; }

        public ICommand TestCommand { get; private set; }

        #endregion Commands

        #region Private

        private void RegisterCommands()
        {
            // The second lambda of each RelayCommand is its can-execute test: Cancel is enabled
            // only while the service is connected, Save only when CanExecuteSaveCommand allows it,
            // and the rest are always enabled.
            CancelCommand = new RelayCommand(param => OnCancelCommand(), param => IsServiceConnected);
            SaveCommand = new RelayCommand(param => OnSaveCommand(), param => CanExecuteSaveCommand());
            ExitCommand = new RelayCommand(param => OnExitCommand());
            ConfigureCommand = new RelayCommand(param => OnConfigureCommand());
            // The command parameter is unboxed to Guid, so the tray menu entries that bind these
            // commands have to supply a row's AppId; any other value throws InvalidCastException.
            StartDownloadCommand = new RelayCommand(param => OnStartDownloadCommand((Guid)param));
            CancelUpdateCommand = new RelayCommand(param => OnCancelUpdateCommand((Guid)param));
            RunSelfUpdateCommand = new RelayCommand(param => OnRunUpdaterSelfUpdateCommand());
            SubmitCommand = new RelayCommand(param => OnSubmitCaseToSupportCommand());
            ShowHelpCommand = new RelayCommand(param => OnShowHelpCommand());
            ShowAboutWindowCommand = new RelayCommand(param => OnShowAboutWindowCommand());
            TestCommand = new RelayCommand(param => OnTestOperationCommand());
        }

        /// <summary>
        /// Stops whichever stage the selected row is in: a download running in this process is
        /// cancelled here, a download run by the service or a build is cancelled through the
        /// service proxy, and a row in neither state is only logged.
        /// </summary>
        private void OnCancelUpdateCommand(Guid id)
        {
            if (!ServiceContractWrapper.Instance.IsChannelOpened)
            {
                _log.ErrorFormat("Can not execute command, the service channel is not open");
                return;
            }

            // A missing or empty tree means there is no row the Guid could match, so the method
            // stops before searching.
            if (InfoStatusVm.TreeListCollection.IsNullOrEmpty())
            {
                _log.ErrorFormat("Can not execute command, TreeListCollection is null or empty.");
                return;
            }

            try
            {
                var tree = InfoStatusVm.TreeListCollection.FirstOrDefault(x => x.AppId == id);
                if (tree == null)
                {
                    _log.ErrorFormat("Could not find data for GUID = {0}", id);
                    return;
                }

                _log.InfoFormat("Executing 'Cancel update' command <IsCanceled = {0}> <Downloading = {1}> <Building = {2}>", tree.IsCanceled, tree.IsDownloading, tree.IsBuilding);
                // Downloading is checked before building, so a row flagged as both is treated as a
                // download.
                if (tree.IsDownloading)
                {
                    if (_downloadManager != null)
                    {
                        // The status is shown as cancel-started before the download manager is
                        // told to stop, so the row reflects the cancellation at once; the
                        // service's own status events update it after that.
                        InfoStatusVm.OnServiceStatusEvent(id, ServiceStatus.DownloadCancelStarted, "Canceling download...");
                        _downloadManager.CancelDownloading();
                    }
                    else
                    {
                        ServiceContractWrapper.Instance.UIServiceProxy.CancelDownload(id);
                    }
                }
                else if (tree.IsBuilding)
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.CancelBuild(id);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("An Error has occurred while trying to cancel download from Gui. <Message {0}>", e.InnerException);
            }
        }

        /// <summary>
        /// Saving is allowed only with a configuration loaded, the service connected, no row
        /// downloading, building, consuming or canceled, and at least one settings page reporting
        /// HasChanged.
        /// </summary>
        private bool CanExecuteSaveCommand()
        {
            if (_configurationVm == null || !IsServiceConnected)
            {
                return false;
            }

            if (InfoStatusVm != null && InfoStatusVm.TreeListCollection != null)
            {
                // Any single busy row disables Save, which keeps settings such as the proxy or the
                // working folder from changing while an update is running.
                var isVersionBuilding = InfoStatusVm.TreeListCollection.Where(x => x.IsDownloading || x.IsBuilding || x.IsConsuming || x.IsCanceled).Any();
                if (isVersionBuilding)
                {
                    return false;
                }
            }

            return _configurationVm.AdvancedSettingsVm.HasChanged ||
                   _configurationVm.ProxyVm.HasChanged ||
                   _configurationVm.SchedulerVm.HasChanged ||
                   _configurationVm.AdvancedSettingsVm.HasChanged;
        }

        /// <summary>
        /// Copies the edited pages into _settingData, reacts to an account-mode change, sends
        /// everything to the service and clears the dirty flags; the ordering below is deliberate.
        /// </summary>
        private void OnSaveCommand()
        {
            SaveProxySetting();
            SaveScheduelerSetting();

            // The account switch must be detected before SaveAdvancedSetting overwrites
            // OSInfo.UserAccount; afterwards both sides would always be equal and no switch would
            // ever be seen.
            var switchedUserSystemAccounts = _settingData.OSInfo.UserAccount != ConfigurationVm.AdvancedSettingsVm.IsUserAccount;
            // Runs after SaveProxySetting, so the upload manager is created or updated with the
            // newly entered proxy rather than the old one.
            HandleUploadManagerSettingsChange(switchedUserSystemAccounts, ConfigurationVm.AdvancedSettingsVm.IsUserAccount);

            SaveAdvancedSetting();

            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.SaveUiData(_settingData);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("An Error has occurred while trying to save Ui data. <Message {0}>", e.InnerException);
                }
            }

            // The flags are cleared even when the channel is closed or SaveUiData fails, so Save
            // becomes disabled again either way.
            ConfigurationVm.AdvancedSettingsVm.HasChanged = false;
            ConfigurationVm.ProxyVm.HasChanged = false;
            ConfigurationVm.SchedulerVm.HasChanged = false;

            // The menu is rebuilt because the account mode decides whether Exit is listed.
            RefillTrayIconContextMenu();
        }


        private void OnCancelCommand()
        {
            // Rebuilding the view models from the service's data throws away any unsaved edits
            // before the window is hidden; when the channel is closed GetSettingData returns null
            // and the current edits stay.
            ReloadSettings();
            Application.Current.MainWindow.Hide();
        }

        private void OnExitCommand()
        {
            // ShouldExit is set before Close so it is already true while the window's closing
            // logic runs.
            ShouldExit = true;
            Application.Current.MainWindow.Close();
        }

        private void OnShowHelpCommand()
        {
            HelpManager.RunHelp("Welcome");
        }

        /// <summary>
        /// Display about window when the 'About' MenuItem is clicked
        /// </summary>
        private void OnShowAboutWindowCommand()
        {
            try
            {
                // The About dialog is owned by the main window if one is open, and ShowDialog
                // blocks until it is closed; any failure is only logged.
                var mainWin = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                var aboutWin = new AboutWindow(UpdaterVersion) { Owner = mainWin, ShowInTaskbar = false };
                aboutWin.ShowDialog();
            }
            catch (Exception ex)
            {
                _log.Error("ShowAboutWindow", ex);
            }
        }

        /// <summary>
        /// Opening the window from the tray also starts an update check, so the rows show current
        /// data as the window appears.
        /// </summary>
        private void OnConfigureCommand()
        {
            CheckForUpdates();

            var window = Application.Current.MainWindow;
            // Show alone does not restore a minimized window, so the state is reset to Normal
            // first, then Show, Activate and Focus bring it forward.
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            window.Show();
            window.Activate();
            window.Focus();
        }

        /// <summary>
        /// Sends one update check per row in the tree; nothing happens when the channel is closed,
        /// and an exception stops the remaining requests.
        /// </summary>
        private void CheckForUpdates()
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    // Set all rows to checking status.
                    var tree = InfoStatusVm.TreeListCollection.FirstOrDefault();
                    if (tree != null)
                    {
                        tree.SetCheckingUpdateStatus();
                    }

                    foreach (var info in InfoStatusVm.TreeListCollection)
                    {
                        ServiceContractWrapper.Instance.UIServiceProxy.CheckForUpdates(info.AppId, false, false);
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("An Error has occurred while trying to check for updates. <Message {0}>", e.InnerException);
                }
            }
        }

        /// <summary>
        /// Only forwards the request; the download itself is reported back through the service's
        /// status and progress callbacks.
        /// </summary>
        private void OnStartDownloadCommand(Guid id)
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.StartDownload(id);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("An Error has occurred while trying to start download from Gui. <Message {0}>",
                        e.InnerException);
                }
            }
        }

        /// <summary>
        /// Only asks the service to start the updater's self update; if the UI needs a restart,
        /// that arrives later as a RestartClientUiCommand status.
        /// </summary>
        private void OnRunUpdaterSelfUpdateCommand()
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.StartUpdaterSelfUpdate();
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("An Error has occurred while trying to initiate self update. <Exception = {0}>", e);
                }
            }
        }

        /// <summary>
        /// Prepares zip of logs and opens 'Submit Email' window.
        /// </summary>
        private void OnSubmitCaseToSupportCommand()
        {
            try
            {
                _log.Info("Starting to prepare log zips.");

                // Create folder path
                var updaterLogFolderPath = Path.Combine(Utils.GetUpdaterRootFolder(), @"Logs");
                // The launcher's logs live under the roaming application-data folder and go into
                // the same zip as the updater's own Logs folder.
                var launcherlogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\Runner");

                var supportEmailAddress = GetSupportEmailAddress();
                var updaterLogAttachmentFile = CompressUpdaterLogAndDataFiles(updaterLogFolderPath, launcherlogFolderPath);
                var dxLogsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\DesignXpert\log");
                var dxLogAttachmentFile = CompressDxLogFiles(dxLogsFolderPath);

                // A null from either compress method means that zip could not be created, and the
                // request is abandoned with a zip-failure dialog.
                if (String.IsNullOrEmpty(updaterLogAttachmentFile) || String.IsNullOrEmpty(dxLogAttachmentFile))
                {
                    var error = new SupportMessageError(supportEmailAddress, ErrorMsgType.CreateZipFailed);
                    error.ShowDialog();
                    return;
                }

                MailSender mailSender = new MailSender();
                mailSender.AddRecipientTo(supportEmailAddress);
                mailSender.AddAttachment(updaterLogAttachmentFile);
                mailSender.AddAttachment(dxLogAttachmentFile);

                _log.Info("Sending an email to Support.");
                if (!mailSender.SendMailPopup(DEFAULT_SUBJECT, DEFAULT_DESCRIPTION))
                {
                    // The attachment paths are handed to the error dialog so the user can still
                    // send the files by hand; that is why they are not deleted on this path.
                    var sendmailError = new SupportMessageError(supportEmailAddress, ErrorMsgType.SendMailFailed, updaterLogAttachmentFile, dxLogAttachmentFile);
                    sendmailError.ShowDialog();
                    return;
                }

                // The temporary zips are removed only after the mail popup reported success.
                Utils.DeleteFile(updaterLogAttachmentFile, true, false);
                Utils.DeleteFile(dxLogAttachmentFile, true, false);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Failed to send mail to Support. <Exception: {0}>", e);
            }
        }

        /// <summary>
        /// Gets support email address to which support request will be sent.
        /// If a TechSupportMail.txt file exists in the client's runtime folder - use its content.
        /// Otherwise if a default address was specified in UpdaterClientUI.exe.config at appSettings/Recipient - use it.
        /// In any other case use the built-in default address.
        /// </summary>
        private string GetSupportEmailAddress()
        {
            string supportEmailAddress;

            try
            {
                // The runtime folder comes from the service for the first tree row, so with no
                // rows or a closed channel this returns null and the file step is skipped.
                string runtimeFolderPath = GetRuntimeFolderPath();
                if (!String.IsNullOrEmpty(runtimeFolderPath))
                {
                    var runtimeSettingsFilePath = Path.Combine(runtimeFolderPath, "TechSupportMail.txt");                    
                    if (File.Exists(runtimeSettingsFilePath))
                    {
                        supportEmailAddress = File.ReadAllText(runtimeSettingsFilePath).Trim();
                        if (!String.IsNullOrEmpty(supportEmailAddress))
                        {
                            _log.InfoFormat("Found email in settings file. <Email = {0}>", supportEmailAddress);
                            return supportEmailAddress;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to read the runtime settings file. <Exception = {0}>", ex);
            }

            // The built-in default is used when the Recipient appSetting is missing.
            supportEmailAddress = Utils.GetValFromAppConfig("Recipient", "support@updater.example");
            return supportEmailAddress;
        }

        /// <summary>
        /// Returns the service's runtime folder for the first tree row, or null when the tree is
        /// null or empty or the service call throws.
        /// </summary>
        private string GetRuntimeFolderPath()
        {
            try
            {
                if (InfoStatusVm.TreeListCollection == null)
                {
                    _log.Warn("No clients exist in the tree - can't extract client guid.");
                }
                else
                {
                    var rootTreeItem = InfoStatusVm.TreeListCollection.FirstOrDefault();
                    if (rootTreeItem != null)
                    {
                        var clientId = rootTreeItem.AppId;
                        return ServiceContractWrapper.Instance.UIServiceProxy.GetRuntimeFolderForClient(clientId);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get the runtime folder path. <Exception = {0}>", ex);
            }

            return null;
        }

        /// <summary>
        /// Copy all updater folder logs to ZIP file and return it's file path.
        /// </summary>
        private string CompressUpdaterLogAndDataFiles(string serviceLogFolder, string launcherLogFolder)
        {
            try
            {
                // Set Zip folder name.
                _log.Info("Starting to compress Updater log files.");
                // The timestamp is down to the second, so two requests within the same second
                // would share a file name.
                var zipFolderName = Path.Combine(Path.GetTempPath(), "UpdaterLogs_" + DateTime.Now.ToString("dd'_'MM'_'yyyy'_'HH'_'mm'_'ss") + ".zip");

                // Add folders to *.Zip
                var resultFromUi = Utils.AddFolderToZip(zipFolderName, serviceLogFolder);
                var resultFromServer = Utils.AddFolderToZip(zipFolderName, launcherLogFolder);

                // The zip is kept when at least one of the two folders was added; only a double
                // failure returns null.
                if (!resultFromUi && !resultFromServer)
                {
                    _log.Error("Failed to add the Log folders to zip. ");
                    return null;
                }

                // The user-info file is extra: when the service cannot supply it the zip is still
                // returned without it.
                string userInfoFile = GetUserInfoFile();
                if (!string.IsNullOrEmpty(userInfoFile))
                {
                    Utils.AddFileToZip(zipFolderName, userInfoFile);
                }

                _log.Info("Completed to compress Updater log files.");
                return zipFolderName;
            }
            catch (Exception e)
            {
                _log.Error("Failed to compress the log files and data.", e);
                return null;
            }
        }

        /// <summary>
        /// Copy all Design Xpert folder logs written the last week to ZIP file and return it's file path.
        /// </summary>
        private string CompressDxLogFiles(string dxLogsFolder)
        {
            try
            {
                _log.Info("Starting to compress DesignXpert log files.");
                var zipFolderName = Path.Combine(Path.GetTempPath(), "DesignXpertLogs_" + DateTime.Now.ToString("dd'_'MM'_'yyyy'_'HH'_'mm'_'ss") + ".zip");

                string ccwDir = Path.Combine(dxLogsFolder, "CCW");
                // Only files written within the last 7 days are taken: a file last written 8 days
                // ago is dropped, one written yesterday is kept.
                DateTime weekAgoDateTime = DateTime.Now.AddDays(-7);
                var dir = new DirectoryInfo(dxLogsFolder);
                List<string> filesToCompress = dir.GetFiles("*", SearchOption.AllDirectories)
                    .Where(fileInfo => fileInfo.LastWriteTime > weekAgoDateTime &&
                                       !fileInfo.FullName.StartsWith(ccwDir, StringComparison.InvariantCultureIgnoreCase))
                    .Select(file => file.FullName)
                    .ToList();

                // The log folder itself is passed along with the selected file list, and a false
                // result from the helper discards the zip.
                if (!Utils.AddFilesListToZip(zipFolderName, filesToCompress, dxLogsFolder))
                {
                    _log.Error("Failed to add the Log folders to zip. ");
                    return null;
                }

                _log.Info("Completed to compress DesignXpert log files.");
                return zipFolderName;
            }
            catch (Exception e)
            {
                _log.Error("Failed to compress the log files and data.", e);
                return null;
            }
        }

        /// <summary>
        /// Get the user info text file 
        /// </summary>
        /// <returns>return the file path, null when feature wasn't succeeded</returns>
        private string GetUserInfoFile()
        {
            if (!ServiceContractWrapper.Instance.IsChannelOpened)
            {
                _log.ErrorFormat("Couldn't get the userInfo from service, the service channel is not open");
                return null;
            }

            try
            {
                var userInfoFilePath = ServiceContractWrapper.Instance.UIServiceProxy.CreateUserInfoFile();
                return userInfoFilePath;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("An Error has occurred while trying to get the user info from service. <Message {0}>", e.Message);
            }

            return null;
        }

        #endregion Private

        #region C'tors

        /// <summary>
        /// C'tors
        /// </summary>
        public MainWindowVm()
        {
            bool designMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
            if (!designMode)
            {
                _log.Debug("MainWindowVm CTOR started");
            }

            if (designMode)
            {
                IsServiceConnected = false; // Need to load some vm for designer.
            }
            else
            {
                // The initial connection state is read once here; later changes arrive through
                // ServiceConnectionChangedEvent.
                IsServiceConnected = ServiceContractWrapper.Instance.IsChannelOpened;
            }

            // Load config
            if (!IsServiceConnected)
            {
                // Without a service the window still needs bound view models, so defaults are
                // loaded and the reconnecting message is shown in place of data.
                LoadDefaultsVMsSettings();
                IsUserMsgVisible = !IsServiceConnected;
                ShowAvailableSelfUpdate = false;
                UserMsg = SERVICE_NOT_RESPONSE_MSG;
            }
            else
            {
                // Even when the channel reports open, GetSettingData can fail, and then the
                // defaults are used so the bindings never see null view models.
                if (!ReloadSettings())
                {
                    LoadDefaultsVMsSettings();
                }
            }


            // Load updater config
            if (!Utils.LoadConfigFile())
            {
                _log.ErrorFormat("Failed to load updater config file. Updater UI will use defaults.");
            }

            // Load Tray Icon
            _trayMenuItemCollection = new ObservableCollection<MenuItemVm>();
            if (!designMode)
            {
                // The next calls depend on each other's order: commands must exist before the menu
                // items that reference them are built, and the icon table and timer from
                // SetTrayIconParams must exist before SetIcon reads them.
                ServiceContractWrapper.Instance.ServiceConnectionChangedEvent += OnServiceConnectionChangedEvent;
                RegisterCallBackEvent();
                RegisterCommands();
                SetTrayIconParams();
                SetIcon();
                RefillTrayIconContextMenu();
                CheckForUpdates();
                _instance = this;

                // Only in user-account mode does this process own the upload manager and resume
                // downloads; in system mode neither is started here.
                if (IsUserAccount)
                {
                    if (_isServiceConnected)
                    {
                        InitUploadManager();  // We have a service connection - go ahead and start upload manager.
                    }

                    // A download that was running when the UI started is resumed by asking the
                    // service to continue it for the first downloading row.
                    if (IsAnyDownloadInProgress())
                    {
                        AskForResumeDownload();
                    }
                }
                // Load optional commands
                TestOptionalCommands = new List<string>();
                // Command names offered to the test panel, which sends the chosen text through
                // TestOperation; the list is sorted so the drop-down shows it alphabetically.
                TestOptionalCommands.AddRange(new[] { "Cancel Download", "DeleteZip", "StartDownload", "cfu", "sbm", "cd", "um", "SetDbWorkingVer", "sdwv", "SetFileWorkingVer", "sfwv", "SetSoftwareWorkingVer", "sswv", "SetUpdaterWorkingVer", "suwv", "SetUsername", "SetPassword", "SetSerialNumber", "SetRuntimId", "SetCfuInterval", "WaitBeforeBuild", "DeleteUnusedDbs", "ChangeDbType", "ChangeUserMode" });
                TestOptionalCommands.Sort();

                _log.Debug("MainWindowVm CTOR finished");
            }
        }

        /// <summary>
        /// Creates the upload manager from app settings and the first row's hub config path, hooks
        /// its completion event and applies the current proxy; a failure is logged and
        /// _uploadManager may stay null, which the upload callbacks then report as shut down.
        /// </summary>
        private void InitUploadManager()
        {
            try
            {
                _log.Debug("Starting upload manager...");

                // Both values come from appSettings with the defaults given here when the keys are
                // missing.
                int busyRetryIntervalInSeconds = Utils.GetValFromAppConfig("UploadManger_BusyRetryIntervalInSeconds", 60);
                int maxBusyRetries = Utils.GetValFromAppConfig("UploadManger_MaxBusyRetries", -1);

                var runtimeConfigFilePath = GetRuntimeConfigFilePath();
                _uploadManager = new UploadManager(busyRetryIntervalInSeconds, maxBusyRetries, runtimeConfigFilePath);

                _uploadManager.UploadCompleted += OnUploadProjectToHubCompleted;
                // Needs _settingData loaded; a null there throws and ends in the catch below.
                _uploadManager.SetWebProxy(_settingData.ProxyInfo.GetWebProxy());
                _log.Debug("Upload manager started!");
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to init UploadManager and register to it's UploadCompleted event. <Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Returns the hub config file path the service holds for the first tree row, or null when
        /// the tree is empty or the call throws.
        /// </summary>
        private string GetRuntimeConfigFilePath()
        {
            try
            {
                string runtimeConfigPath = null;
                var firstItem = InfoStatusVm.TreeListCollection.FirstOrDefault();
                if (firstItem != null)
                {
                    runtimeConfigPath = ServiceContractWrapper.Instance.UIServiceProxy.GetHubDalConfigFilePathForClient(firstItem.AppId);
                }
                else
                {
                    _log.Error("Failed to get item ID - UI tree is empty.");
                }

                return runtimeConfigPath;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }

            return null;
        }


        /// <summary>
        /// Relays the upload manager's result to the service, which raised the original upload
        /// request through OnUploadProjectToHubEx.
        /// </summary>
        private void OnUploadProjectToHubCompleted(bool success, string msg)
        {
            try
            {
                ServiceContractWrapper.Instance.UIServiceProxy.OnUploadProjectToHubExCompleted(success, msg);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to notify the service about upload project to hub completed. <success = {0}> <msg = {1}> <Exception = {2}>", success, msg, e);
            }
        }

        /// <summary>
        /// Stops the manager, detaches its completion handler and clears the field, so a repeated
        /// call finds null and only logs a warning.
        /// </summary>
        private void ShutdownUploadManager()
        {
            try
            {
                if (_uploadManager != null)
                {
                    _log.Debug("Shutting down upload manager...");

                    _uploadManager.Shutdown();
                    _uploadManager.UploadCompleted -= OnUploadProjectToHubCompleted;
                    _uploadManager = null;

                    _log.Debug("Upload manager shut down!");
                }
                else
                {
                    _log.Warn("Upload manager is already shut down - doing nothing...");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to init UploadManager and register to it's UploadCompleted event. <Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Turning user mode on starts a local upload manager, turning it off stops both the upload
        /// and statistics managers, and staying in user mode only refreshes the upload manager's
        /// proxy.
        /// </summary>
        private void HandleUploadManagerSettingsChange(bool switchedUserSystemAccounts, bool isUserAccount)
        {
            try
            {
                if (switchedUserSystemAccounts)
                {
                    if (isUserAccount)  // This means user wants to run upload manager in the future.
                    {
                        _log.Info("Detected that user account was turned on!");
                        InitUploadManager();  // No further actions will be executed - starting now so user account update will be notified to the server.
                    }
                    else    // This means user doesn't wants a local upload manager - shut it down now.
                    {
                        _log.Info("Detected that user account was turned off (running as system account)!");
                        ShutdownUploadManager();    // Don't start a system account upload manager - the server will start this functionality.
                        _statisticsManager?.Shutdown();
                        _statisticsManager = null;
                    }
                }
                else if (isUserAccount) // User didn't change account, so just update proxy for upload manager.
                {
                    // Reaching here means no switch happened and user mode stays on, so only the
                    // proxy from the just-saved settings needs to be pushed.
                    _uploadManager.SetWebProxy(_settingData.ProxyInfo.GetWebProxy());
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while handling upload manager changes. <Exception = {0}>", e);
            }
        }

        #endregion C'tors

        #region IDisposable

        /// <summary>
        /// Removes the connection subscription and four of the callback handlers added in
        /// RegisterCallBackEvent.
        /// </summary>
        public void Dispose()
        {
            ServiceContractWrapper.Instance.Unsubscribe();
            ServiceContractWrapper.CallBackContract.UpdateGuiEvent -= OnUpdateVersionInGuiEvent;
            ServiceContractWrapper.CallBackContract.BaloonMessageEvent -= OnBalloonMessageEvent;
            ServiceContractWrapper.CallBackContract.OnDownLoadProgreesChangeEvent -= OnDownloadProgress;
            ServiceContractWrapper.CallBackContract.NotifyOperationStatusEvent -= OnServiceStatusEvent;

        }

        #endregion IDisposable

        /// <summary>
        /// Builds the animation timer and the status-to-frames table; must run before SetIcon,
        /// which reads both.
        /// </summary>
        private void SetTrayIconParams()
        {
            // The interval is in milliseconds; System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so AnimateChangeIcon does not run on the UI thread.
            _updateIconTimer = new Timer(400);
            _updateIconTimer.Elapsed += (e, r) => { AnimateChangeIcon(); };
            _iconsStatusDict = new Dictionary<IconStatus, List<string>>
            {
                {IconStatus.Idle, new List<string> {"Updater.ico"}},
                {
                    IconStatus.Downloading,
                    new List<string> { "Downloading_1.ico", "Downloading_2.ico", "Downloading_3.ico", "Downloading_4.ico" }
                },
                {IconStatus.Building, new List<string> {"Preparing_1.ico", "Preparing_2.ico", "Preparing_3.ico"}},
                {IconStatus.Ready, new List<string> {"Ready.ico"}},
                {IconStatus.Error, new List<string> {"Error.ico"}},
            };
        }

        /// <summary>
        /// Set Icon in tray icon.
        /// </summary>
        private void SetIcon()
        {
            _curStatus = IconStatus.Idle;

            if (!IsServiceConnected)
            {
                // A lost connection always shows the error icon, whatever the rows say.
                _curStatus = IconStatus.Error;
            }
            else if (InfoStatusVm.TreeListCollection != null)
            {
                foreach (var item in InfoStatusVm.TreeListCollection)
                {
                    if (item.IsDownloading)
                    {
                        _curStatus = IconStatus.Downloading;
                    }
                    else if (item.IsBuilding || item.IsConsuming)
                    {
                        _curStatus = IconStatus.Building;
                    }
                    else if (item.HasError)
                    {
                        _curStatus = IconStatus.Error;
                    }
                    else if (item.PreparedVersion != null || (item.Children != null && item.Children.Any(x => x.PreparedVersion != null)))
                    {
                        _curStatus = IconStatus.Ready;
                    }
                }
            }

            _log.InfoFormat("Set tray icon. <Icon:{0}>", _curStatus.ToString());
            _updateIconIndex = 0;

            // Multi-frame states such as Downloading (4 frames) or Building (3 frames) start the
            // timer; single-frame states stop it and set the icon directly.
            if (_iconsStatusDict[_curStatus].Count > 1)
            {
                _updateIconTimer.Start();
            }
            else
            {
                _updateIconTimer.Stop();
                IconSource = ICON_FOLDER + _iconsStatusDict[_curStatus][0];
            }
        }

        /// <summary>
        /// Animate icon in systray
        /// </summary>
        private void AnimateChangeIcon()
        {
            _updateIconIndex = (_updateIconIndex + 1) % _iconsStatusDict[_curStatus].Count;
            IconSource = ICON_FOLDER + _iconsStatusDict[_curStatus][_updateIconIndex];
        }

        /// <summary>
        /// Shows baloon in systray
        /// </summary>
        /// <param name="title">baloon title</param>
        /// <param name="message">baloon message</param>
        /// <param name="icon">baloon icon</param>
        /// <param name="timeout">timeout for auto close in miliseconds</param>
        private void ShowBalloonTip(string title, string message, BalloonTipIcon icon, int timeout)
        {
            try
            {
                // The icon is looked up by element name in the first application window and kept
                // once found, so later balloons skip the lookup.
                _tbNotifyIcon = _tbNotifyIcon ?? Application.Current.Windows[0].FindName("_tbNotifyIcon") as TaskbarIcon; // get tray icon. once.
                if (_tbNotifyIcon != null)
                {
                    // add data to UI and add it
                    var text = new BalloonTip() { BalloonTitle = title, BalloonText = message, BalloonIcon = GetBallonIcon(icon) };
                    // The timeout is passed on as is to close the balloon after that many
                    // milliseconds.
                    _tbNotifyIcon.ShowCustomBalloon(text, System.Windows.Controls.Primitives.PopupAnimation.Slide, timeout);
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }

        /// <summary>
        /// Maps the enum member name to an image path relative to the app, so a member named
        /// Warning gives ..\Resources\Warning.jpg; None gives null, meaning no image.
        /// </summary>
        private string GetBallonIcon(BalloonTipIcon balloonIcon)
        {
            switch (balloonIcon)
            {
                case BalloonTipIcon.None:
                    return null;
                default:
                    return $"..\\Resources\\{balloonIcon.ToString()}.jpg";
            }
        }

        /// <summary>
        /// Builds the new menu in a local list and then swaps the contents on the UI thread, since
        /// callers run on service or task threads.
        /// </summary>
        private void RefillTrayIconContextMenu()
        {
            List<MenuItemVm> tempContextMenuItems = new List<MenuItemVm>();
            tempContextMenuItems.Add(new MenuItemVm("Open", ConfigureCommand, true, "/Resources/n-icon@2x.png"));
            if (InfoStatusVm.TreeListCollection != null)
            {
                foreach (var item in InfoStatusVm.TreeListCollection)
                {
                    // Rows that are canceled, consuming or have their context disabled (self
                    // update pending or disconnected) get no entry at all.
                    if (item.IsCanceled || item.IsConsuming || item.ShouldDisableContext)
                    {
                        continue;
                    }

                    // A busy row offers cancel; an idle row offers start only when it or one of
                    // its children has an available version, otherwise it gets nothing.
                    if (item.IsDownloading || item.IsBuilding)
                    {
                        tempContextMenuItems.Add(new MenuItemVm(string.Format(CANCEL_UPDATE_ITEM, item.Name), CancelUpdateCommand, item.AppId));
                    }
                    else if (item.AvailableVersion != null || (item.Children != null && item.Children.Any(x => x.AvailableVersion != null)))
                    {
                        tempContextMenuItems.Add(new MenuItemVm(string.Format(START_DOWNLOAD_ITEM, item.Name), StartDownloadCommand, item.AppId));
                    }
                }
            }

            // Null entries are added as breaks between groups of the menu.
            tempContextMenuItems.Add(null);
            tempContextMenuItems.Add(new MenuItemVm("Help", ShowHelpCommand, false, "/Resources/Help32x32.png"));
            tempContextMenuItems.Add(new MenuItemVm("Submit support request", SubmitCommand, false, "/Resources/mail-envelope-closed.png"));

            // Exit is offered only in system-account mode; in user mode the tray menu has no Exit
            // entry.
            if (!IsUserAccount)
            {
                tempContextMenuItems.Add(null);
                tempContextMenuItems.Add(new MenuItemVm("Exit", ExitCommand, false, "/Resources/Cancel-32.png"));
            }

            // Dispatcher.Invoke waits for the UI thread to finish, so the local list is fully
            // copied before it is cleared.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                TrayMenuItemCollection.Clear();
                foreach (var item in tempContextMenuItems)
                {
                    TrayMenuItemCollection.Add(item);
                }

                tempContextMenuItems.Clear();
                tempContextMenuItems = null;
            }));
        }

        /// <summary>
        /// Returns null when the channel is closed or the call throws, and an empty SettingData
        /// when the service answers with null, so callers can tell "no service" from "no settings".
        /// </summary>
        private SettingData GetSettingData()
        {
            SettingData settingData = null;
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    settingData = (ServiceContractWrapper.Instance.UIServiceProxy.GetDataSetting() ?? new SettingData());
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("An Error has occurred while trying to get data from service. <Message {0}>", e.Message);
                }
            }

            return settingData;
        }

        /// <summary>
        /// Reloads data when Gui connect to service.
        /// </summary>
        private bool ReloadSettings()
        {
            bool shouldContinue = false;
            _log.Info("Start to load data from service.");
            _settingData = GetSettingData();
            if (_settingData != null)
            {
                ConfigurationVm = new ConfigurationVm
                {
                    SchedulerVm = new SchedulerVm(_settingData.ScheduleInfo),
                    ProxyVm = new ProxyVm(_settingData.ProxyInfo),
                    AdvancedSettingsVm = new AdvancedVm(_settingData.OSInfo, _settingData.UpdaterWorkingLocation, _settingData.DisableResumeDownload)
                };
                // A new InfoStatusVm object replaces the old one, so everything reading the
                // InfoStatusVm property afterwards sees the new tree.
                InfoStatusVm = new InfoStatusVm(_settingData.InfoCollectionList);
                UpdaterVersion = _settingData.UpdaterVersion;
                ShowAvailableSelfUpdate = _settingData.SelfUpdateAvailable;

                // While a self update is offered, every row's tray context entry is disabled.
                if (ShowAvailableSelfUpdate)
                {
                    DisableContextMenu();
                }

                DisplayUpdatesPendingMessageIfNeeded();

                _log.Info("Finish to load UI data.");
                shouldContinue = true;
            }

            return shouldContinue;
        }

        /// <summary>
        /// Shows the restart prompt when the first row or any of its children has a status starting
        /// with "Ready to install - ", and removes that prompt when no longer true without touching
        /// any other message.
        /// </summary>
        private void DisplayUpdatesPendingMessageIfNeeded()
        {
            try
            {
                bool updatesArepending = false;
                InfoStatusVm.IsUserAttentionNeeded = false;
                var clientRootVersionInfo = InfoStatusVm.TreeListCollection.FirstOrDefault();

                if (clientRootVersionInfo != null)
                {
                    // Only the first tree row and its direct children are checked; for example a
                    // child whose status reads "Ready to install - x" is enough to set the prompt.
                    updatesArepending = clientRootVersionInfo.Status.StartsWith("Ready to install - ") ||
                                        clientRootVersionInfo.Children.Any(item => item.Status.StartsWith("Ready to install - "));
                }

                if (updatesArepending)
                {
                    InfoStatusVm.UserMessage = "Ready to update, please restart DesignXpert";
                    InfoStatusVm.IsUserAttentionNeeded = true;
                }
                else if (InfoStatusVm.UserMessage == "Ready to update, please restart DesignXpert")
                {
                    InfoStatusVm.UserMessage = string.Empty;
                }

                // Visibility follows the message text: empty or null hides the panel.
                InfoStatusVm.UserMessageVisibility = !string.IsNullOrEmpty(InfoStatusVm.UserMessage);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while displaying Updates Pending Message. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Setting some defaults which match the default settings.ini,
        /// used before we connect for first time to service.
        /// </summary>
        private void LoadDefaultsVMsSettings()
        {
            ConfigurationVm = new ConfigurationVm
            {
                SchedulerVm = new SchedulerVm(),
                ProxyVm = new ProxyVm(),
                AdvancedSettingsVm = new AdvancedVm()
            };
            InfoStatusVm = new InfoStatusVm();
        }

        /// <summary>
        /// Routes each service callback to a handler here; several return values to the service,
        /// which therefore waits for them, such as the web service responses and upload results.
        /// </summary>
        private void RegisterCallBackEvent()
        {
            ServiceContractWrapper.CallBackContract.UpdateGuiEvent += OnUpdateVersionInGuiEvent;
            ServiceContractWrapper.CallBackContract.BaloonMessageEvent += OnBalloonMessageEvent;
            ServiceContractWrapper.CallBackContract.OnDownLoadProgreesChangeEvent += OnDownloadProgress;
            ServiceContractWrapper.CallBackContract.NotifyOperationStatusEvent += OnServiceStatusEvent;
            ServiceContractWrapper.CallBackContract.OnInvokeRunProcessEvent += OnInvokeRunApp;
            ServiceContractWrapper.CallBackContract.OnGetUpdateResponseEvent += CallBackContract_OnGetUpdateResponseEvent;
            ServiceContractWrapper.CallBackContract.OnDownloadFilesEvent += CallBackContract_OnDownloadFilesEvent;
            ServiceContractWrapper.CallBackContract.OnValidateUserRegistrationDataEvent += CallBackContract_OnValidateUserRegistrationDataEvent;
            ServiceContractWrapper.CallBackContract.OnSendTrackingInformationEx += CallBackContract_OnSendTrackingInformationEx;
            ServiceContractWrapper.CallBackContract.OnUploadProjectToHubEx += CallBackContract_OnUploadProjectToHubEx;
            ServiceContractWrapper.CallBackContract.OnGetProjectsStatusEx += CallBackContract_OnGetProjectsStatusEx;
            ServiceContractWrapper.CallBackContract.OnSetHubDalConfigFilePathEx += CallBackContract_OnSetHubDalConfigFilePathEx;

            ServiceContractWrapper.CallBackContract.OnGetPluginCrsListEvent += CallBackContract_OnGetPluginCrsList;
            ServiceContractWrapper.CallBackContract.OnSentPluginCRsListEvent += CallBackContract_OnSentPluginCrsList;
        }

        /// <summary>
        /// Runs the plugin CR query against the web service in this process with the user's proxy
        /// and returns the answer to the service; the URL comes from appSettings with a built-in
        /// fallback.
        /// </summary>
        private DdsResponse CallBackContract_OnGetPluginCrsList(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion)
        {
            _log.InfoFormat("Get plugin DDS request was received from the service! <PluginName = {0}>", pluginName);
            IDds dds = new DdsServiceImpl(_settingData.ProxyInfo.GetWebProxy())
            {
                AvailableCrsUrl = Utils.GetValFromAppConfig("DDS_GetAvailbaleCrsUrl", "https://dds.updater.example/distributor/api/v1/get-plugin-packages")
            };
            return dds.GetAvailableCrsForPlugin(registrationInfo, pluginName, designXpertVersion);
        }

        /// <summary>
        /// Updates a plugin row's CR list on the UI thread; the plugin is located by name among the
        /// first root row's children.
        /// </summary>
        private void CallBackContract_OnSentPluginCrsList(string pluginName, List<CrInfo> crsList)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    VersionInfoVm rootTreeItem = InfoStatusVm.TreeListCollection.FirstOrDefault();
                    var pluginRow = rootTreeItem != null ? rootTreeItem.Children.FirstOrDefault(t => t.Name == pluginName) : null;

                    if (crsList != null)
                    {
                        // The list is rebuilt only if the count differs or some received CR has no
                        // IsEquals match in the current list, so an identical set arriving again
                        // leaves the bound list untouched.
                        if (crsList.Count != pluginRow.AvailableCrs.Count || crsList.Any(newItem => !(pluginRow.AvailableCrs.Any(oldItem => oldItem.IsEquals(newItem)))))
                        {
                            pluginRow.AvailableCrs.Clear();
                            // Non-GA entries are added sorted by name and the GA entry last;
                            // example: received [GA, B, A] becomes [A, B, GA]. Only the first
                            // GA-named entry is kept.
                            foreach (var cr in crsList.Where(cr => cr.Name.ToUpper() != PLUGIN_NAME_GA).OrderBy(cr => cr.Name))
                            {
                                pluginRow.AvailableCrs.Add(cr);
                            }

                            var gaCRInfo = crsList.FirstOrDefault(cr => cr.Name.ToUpper() == PLUGIN_NAME_GA);
                            if (gaCRInfo != null)
                            {
                                pluginRow.AvailableCrs.Add(gaCRInfo);
                            }
                        }
                    }

                    // The waiting flag is cleared whether or not the list changed or crsList was
                    // null.
                    pluginRow.IsWaitingForCrResponseFromServer = false;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Exception while notify about CR list. <Plugin Name = {0}> <Exception = {1}>", pluginName, ex);
                }
            }));
        }

        /// <summary>
        /// Queries the web service for available updates on behalf of the service using the current
        /// proxy; the URL is taken from appSettings with a built-in fallback.
        /// </summary>
        private DdsResponse CallBackContract_OnGetUpdateResponseEvent(DdsRequest ddsRequest)
        {
            _log.Debug("Check DDS request was received from the service!");

            IDds dds = new DdsServiceImpl(_settingData.ProxyInfo.GetWebProxy())
            {
                DxUpdatesUrl = Utils.GetValFromAppConfig("DDS_GetUpdateUrl", "https://dds.updater.example/distributor/api/v1/get-dx-updates")
            };

            return dds.GetUpdateResponse(ddsRequest);
        }

        /// <summary>
        /// Starts a download run in this process at the service's request; each request creates a
        /// new DownloadMgr, replacing any earlier one in _downloadManager.
        /// </summary>
        private void CallBackContract_OnDownloadFilesEvent(Guid id, Dictionary<string, string> downloadDict, Dictionary<string, string> hashToUrlValidatorDict)
        {
            _log.Info("Download request was received from the service!");

            var proxy = _settingData.ProxyInfo.GetWebProxy();
            // The validator is built from the hash-to-URL map the service sent along with the
            // files.
            IDownloadValidator validator = new DownloadValidator(hashToUrlValidatorDict);
            _downloadManager = new DownloadMgr(proxy, validator, true, _settingData.DisableResumeDownload);
            // The lambdas capture the request's id so the completion and failure reports name the
            // right application.
            _downloadManager.DownloadSucceded += (IEnumerable<string> downloadedFiles) => OnDownloadComplete(downloadedFiles, id);
            _downloadManager.DownloadFailed += (DownloadStatus downloadStatus, IEnumerable<string> downloadedFiles) => OnDownloadFail(downloadStatus, id, downloadedFiles);
            // Local progress goes to the same handler as progress the service reports, so the
            // progress bar looks the same either way.
            _downloadManager.ProgressChangeHandler += OnDownloadProgress;
            _downloadManager.DownloadFiles(downloadDict);
        }

        private void OnDownloadFail(DownloadStatus downloadStatus, Guid id, IEnumerable<string> downloadedFiles)
        {
            // The field is cleared before the service is told, so a cancel command arriving later
            // goes to the service rather than to a finished manager.
            _downloadManager = null;
            try
            {
                ServiceContractWrapper.Instance.UIServiceProxy.OnDownloadExFail((int)downloadStatus, id, downloadedFiles);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to notify the service about download fail. <ID = {0}> <DownloadStatus = {1}> <Exception = {2}>", id, downloadStatus, e);
            }
        }

        private void OnDownloadComplete(IEnumerable<string> downloadedFiles, Guid id)
        {
            _downloadManager = null;
            try
            {
                ServiceContractWrapper.Instance.UIServiceProxy.OnDownloadExComplete(downloadedFiles, id);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to notify the service about download success. <ID = {0}> <Exception = {1}>", id, e);
            }
        }

        /// <summary>
        /// Asks the service to resume the first row found downloading; a null tree or no
        /// downloading row does nothing.
        /// </summary>
        private void AskForResumeDownload()
        {
            if(InfoStatusVm == null || InfoStatusVm.TreeListCollection == null)
            {
                return;
            }

            try
            {
                var clientInDownload = InfoStatusVm.TreeListCollection.FirstOrDefault(item => item.IsDownloading);
                if (clientInDownload != null)
                {
                    _log.InfoFormat("Sending resume download request to service. <ClientId = {0}>", clientInDownload.AppId);
                    ServiceContractWrapper.Instance.UIServiceProxy.ResumeDownloadFromUi(clientInDownload.AppId);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to ask for resume from the service. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Send request to server to validate the user's registration data.
        /// </summary>
        private RegistrationStatus CallBackContract_OnValidateUserRegistrationDataEvent(
            RegistrationInfo reginfo,
            string validateServerUrl,
            ref string errorMessage)
        {
            _log.Debug("Validate registration request was received from the service!");
            IDds dds = new DdsServiceImpl(_settingData.ProxyInfo.GetWebProxy());
            return dds.ValidateUserRegistrationData(reginfo, validateServerUrl, ref errorMessage);
        }

        /// <summary>
        /// The statistics manager is created on the first call with that call's request and proxy;
        /// later calls reuse them and their own ddsrequest is not applied. Always answers true.
        /// </summary>
        private bool CallBackContract_OnSendTrackingInformationEx(DdsRequest ddsrequest, string name, string data, int version)
        {
            var proxy = _settingData.ProxyInfo.GetWebProxy();
            if (_statisticsManager == null)
            {
                _statisticsManager = new StatisticsManager { DdsRequestParams = ddsrequest, Proxy = proxy };
            }

            _statisticsManager.SendStatistics(name, data, version);
            return true;
        }

        /// <summary>
        /// Starts an asynchronous upload and returns the manager's answer; with no upload manager
        /// (system mode or failed init) it returns false.
        /// </summary>
        private bool CallBackContract_OnUploadProjectToHubEx(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion)
        {
            if (_uploadManager != null)
            {
                return _uploadManager.UploadProjectAsync(file, projectId, projectName, hubUserInfo, deleteUponCompletion);
            }

            _log.Error("Upload manager is shut down - can't upload project to HUB.");
            return false;
        }

        /// <summary>
        /// Copies the upload manager's statuses into the contract type; an exception part way
        /// through returns the items copied so far.
        /// </summary>
        private List<ProjectUploadStatus> CallBackContract_OnGetProjectsStatusEx()
        {
            // Create empty list to return in case of any error down the road.
            List<ProjectUploadStatus> projectsStatus = new List<ProjectUploadStatus>();
            try
            {
                if (_uploadManager != null)
                {
                    _log.Debug("Getting HUB projects statuses...");
                    foreach (var upmProjectUploadStatus in _uploadManager.GetProjectsStatus())
                    {
                        projectsStatus.Add(new ProjectUploadStatus { Name = upmProjectUploadStatus.Name, Id = upmProjectUploadStatus.ID, Status = upmProjectUploadStatus.Status, TimeStamp = upmProjectUploadStatus.TimeStamp });
                    }

                    _log.DebugFormat("Got project statuses for {0} uploaded projects.", projectsStatus.Count);
                }
                else
                {
                    _log.Error("Upload manager is shut down - can't get project statuses.");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to get HUB project statuses. <Exception = {0}>", e);
            }

            return projectsStatus;
        }

        /// <summary>
        /// Forwards a new hub config path to the upload manager; nothing is changed when it is not
        /// running.
        /// </summary>
        private void CallBackContract_OnSetHubDalConfigFilePathEx(string newConfigFilePath)
        {
            try
            {
                if (_uploadManager != null)
                {
                    _log.DebugFormat("Setting new config file path... <ConfigFilePath = {0}>", newConfigFilePath);
                    _uploadManager.SetHubDalConfigFilePath(newConfigFilePath);
                }
                else
                {
                    _log.Error("Upload manager is shut down - can't set new config file.");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Starts the requested program on a task without a shell or window and does not wait for
        /// it; a missing file is logged and skipped.
        /// </summary>
        private void OnInvokeRunApp(string appPathToRun, string args)
        {
            _log.InfoFormat("Running process: <path = {0}> <args = {1}>", appPathToRun, args);
            Task.Factory.StartNew(() =>
            {
                Process process = new Process();
                try
                {
                    if (!File.Exists(appPathToRun))
                    {
                        _log.Error("File " + appPathToRun + " does not exists!");
                        return;
                    }

                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.FileName = appPathToRun;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.Arguments = args;
                    process.Start();
                }
                catch (Exception ex)
                {
                    _log.Error(ex.Message);
                }
            });
        }

        /// <summary>
        /// Change size of download to formatted string to display in Gui.
        /// </summary>
        private string FormatByteSize(long bytes)
        {
            int order = (int)Math.Max(0, Math.Log(bytes, 1024));
            double adjustedSize = bytes / Math.Pow(1024, order);
            return String.Format("{0} {1}", adjustedSize.ToString("0.00"), _sizeSuffixes[order]);
        }

        /// <summary>
        /// Copies every proxy field, including the password, from the proxy page into the settings
        /// that will be sent to the service.
        /// </summary>
        private void SaveProxySetting()
        {
            _settingData.ProxyInfo.Mode = ConfigurationVm.ProxyVm.Mode;
            _settingData.ProxyInfo.Password = ConfigurationVm.ProxyVm.Password;
            _settingData.ProxyInfo.Port = ConfigurationVm.ProxyVm.Port;
            _settingData.ProxyInfo.UserName = ConfigurationVm.ProxyVm.UserName;
            _settingData.ProxyInfo.IsAuthentication = ConfigurationVm.ProxyVm.IsAuthentication;
            _settingData.ProxyInfo.ProxyAddress = ConfigurationVm.ProxyVm.ProxyAddress;
            _settingData.ProxyInfo.Type = ConfigurationVm.ProxyVm.Type;
        }

        private void SaveScheduelerSetting()
        {
            _settingData.ScheduleInfo.Mode = ConfigurationVm.SchedulerVm.Mode;
            _settingData.ScheduleInfo.Time = ConfigurationVm.SchedulerVm.Time;
            // Fields are copied as they stand: the page's WeeklyDay feeds the setting's WeekDaily.
            _settingData.ScheduleInfo.WeekDaily = ConfigurationVm.SchedulerVm.WeeklyDay;
        }

        private void SaveAdvancedSetting()
        {
            // SystemAccount and UserAccount are written as opposites so exactly one of them is
            // set.
            _settingData.OSInfo.SystemAccount = !ConfigurationVm.AdvancedSettingsVm.IsUserAccount;
            _settingData.OSInfo.UserAccount = ConfigurationVm.AdvancedSettingsVm.IsUserAccount;
            _settingData.UpdaterWorkingLocation = ConfigurationVm.AdvancedSettingsVm.PreparedUpdatesLocation;
            _settingData.DisableResumeDownload = ConfigurationVm.AdvancedSettingsVm.DisableResumeDownload;
        }

        /// <summary>
        /// Determine if UI is connected to service, reconnect it when connection is lost.
        /// </summary>
        /// <param name="isConnected"></param>
        private void OnServiceConnectionChangedEvent(bool isConnected)
        {
            _log.DebugFormat("isConnected = '{0}'", isConnected);

            IsServiceConnected = isConnected;
            IsUserMsgVisible = !isConnected;
            if (isConnected)
            {
                ReloadSettings();

                if (IsUserAccount)
                {
                    if (IsAnyDownloadInProgress())
                    {
                        AskForResumeDownload();
                    }

                    if (_uploadManager == null)
                    {
                        _log.Warn("Reconnected to service but detected that we are in user account and upload manager was not initialized!");
                        InitUploadManager();
                    }
                }
            }
            else
            {
                // Losing the service during a user-mode download closes the UI on the UI thread
                // and returns before the icon and menu refresh below.
                if (IsUserAccount && IsAnyDownloadInProgress())
                {
                    _log.Info("Service disconnected from the UI while in user mode - shutting down UI.");
                    Application.Current.Dispatcher.Invoke(new Action(OnExitCommand));
                    return;
                }

                UserMsg = SERVICE_NOT_RESPONSE_MSG;
                InfoStatusVm.UserMessage = string.Empty;
                InfoStatusVm.UserMessageVisibility = false;
                InfoStatusVm.StatusPanelVisibilty = false;

                if (InfoStatusVm != null && InfoStatusVm.TreeListCollection != null)
                {
                    // The tree is bound to UI controls, so it is cleared on the dispatcher thread.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                   {
                       //clear all items because we lost the connection
                       InfoStatusVm.TreeListCollection.Clear();
                   }));
                }

                ShowAvailableSelfUpdate = false;
                DisableContextMenu();
            }

            // Runs for both connect and disconnect; with no connection SetIcon picks the error
            // icon.
            SetIcon();
            RefillTrayIconContextMenu();
        }

        /// <summary>
        /// True when at least one top-level row reports IsDownloading; a missing view model or tree
        /// counts as no download.
        /// </summary>
        private bool IsAnyDownloadInProgress()
        {
            if (InfoStatusVm == null || InfoStatusVm.TreeListCollection == null)
            {
                return false;
            }

            VersionInfoVm clientInDownload = InfoStatusVm.TreeListCollection.FirstOrDefault(item => item.IsDownloading);

            return clientInDownload != null;
        }

        /// <summary>
        /// Marks every top-level row so RefillTrayIconContextMenu skips it; child rows are not
        /// touched.
        /// </summary>
        private void DisableContextMenu()
        {
            if (InfoStatusVm.TreeListCollection == null)
            {
                return;
            }

            foreach (var item in InfoStatusVm.TreeListCollection)
            {
                item.ShouldDisableContext = true;
            }
        }

        /// <summary>
        /// Call back from service.
        /// Update the client status details and Tray Icon.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <param name="statusMsg"></param>
        private void OnServiceStatusEvent(Guid id, ServiceStatus status, string statusMsg)
        {
            _log.InfoFormat("Update status event has received from service. <Status:{0}>.", status.ToString());

            if (InfoStatusVm == null)
            {
                return;
            }

            if (status == ServiceStatus.ReloadData)
            {
                // The reload runs on a background task, and the icon and menu are refreshed after
                // it, in that order, so they reflect the new data.
                Task.Factory.StartNew(() =>
                    {
                        ReloadSettings();
                        SetIcon();
                        RefillTrayIconContextMenu();
                    });
            }
            else if (status == ServiceStatus.RestartClientUiCommand)
            {
                // Restart touches the main window, so it is run on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(OnRestartCommand));
            }
            else if (status == ServiceStatus.UpdaterSelfUpdateAvailable)
            {
                ShowAvailableSelfUpdate = true;
                // While a self update is offered, the tray entries of every row are disabled so no
                // app update can be started.
                DisableContextMenu();
            }
            else if (status == ServiceStatus.UpdaterSelfUpdateNotAvailable)
            {
                ShowAvailableSelfUpdate = false;
            }
            else
            {
                InfoStatusVm.OnServiceStatusEvent(id, status, statusMsg);
                SetIcon();
                RefillTrayIconContextMenu();
            }
        }

        /// <summary>
        /// Gui will be killed when Ui arguments have changed.
        /// </summary>
        private void OnRestartCommand()
        {
            // Building the start command
            try
            {
                var args = string.Format("pending={0} UI={1} UiArg={2}", Utils.GetUpdaterSelfUpdatePendingFolder(), "UpdaterClientUI.exe", Application.Current.MainWindow.WindowState == WindowState.Minimized ? "/hide" : "");
                var updaterRunnerFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"UIRunner.exe");
                _log.DebugFormat("<UIRunnerFilePath = {0}> <Args = {1}>", updaterRunnerFilePath, args);
                var startInfo = new ProcessStartInfo
                {
                    Arguments = args,
                    FileName = updaterRunnerFilePath,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };

                // The Process object is disposed at once; the started runner keeps running on its
                // own.
                using (Process.Start(startInfo))
                {
                }

                OnExitCommand();
            }
            catch (Exception ex)
            {
                _log.Error("An Error has occurred while trying to re-start UI", ex);
            }
        }

        /// <summary>
        /// Shows percent and sizes once any progress exists; example: 512 of 2048 bytes gives "25%"
        /// and "512.00 Bytes / 2.00 KB", while 0% leaves both texts empty.
        /// </summary>
        private void OnDownloadProgress(long downloadedsize, long totalFilesSize)
        {
            if (InfoStatusVm == null)
            {
                return;
            }

            // The value is computed as a double and truncated, so 999 of 1000 bytes shows 99%.
            var progressPrecentage = (int)((double)(downloadedsize) / (double)(totalFilesSize) * 100);
            InfoStatusVm.MaxValue = totalFilesSize;
            InfoStatusVm.ProgressValue = downloadedsize;
            InfoStatusVm.ProgressPrecentStatus = progressPrecentage == 0 ? string.Empty : string.Format("{0}%", progressPrecentage);
            InfoStatusVm.CurrentDownloadedSize = progressPrecentage == 0 ? string.Empty : string.Format("{0} / {1}", FormatByteSize(downloadedsize), FormatByteSize(totalFilesSize));
        }

        /// <summary>
        /// Update Client version information received from service.
        /// </summary>
        /// <param name="versionInfoCollection"></param>
        private void OnUpdateVersionInGuiEvent(List<ClientVersionInfo> versionInfoCollection)
        {
            if (InfoStatusVm != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    InfoStatusVm.TreeListCollection.Clear();
                    foreach (var versionInfo in versionInfoCollection.Select(x => new VersionInfoVm(x)))
                    {
                        InfoStatusVm.TreeListCollection.Add(versionInfo);
                    }
                }));
            }

            RefillTrayIconContextMenu();
        }

        /// <summary>
        /// Shows a baloon in systray
        /// </summary>
        /// <param name="title">baloon title</param>
        /// <param name="msg">baloon message</param>
        /// <param name="icon">baloon icon</param>
        /// <param name="timeout">timeout for auto close in miliseconds</param>
        private void OnBalloonMessageEvent(string title, string msg, BalloonTipIcon icon, int timeout)
        {
            // The balloon touches application windows, so it is shown on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ShowBalloonTip(title, msg, icon, timeout);
            }));
        }

        /// <summary>
        /// Send optional operation
        /// </summary>
        private void OnTestOperationCommand()
        {
            // Sends the text in Operation to the service as a test command; a closed channel does
            // nothing and errors are ignored.
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try { ServiceContractWrapper.Instance.UIServiceProxy.TestOperation(Operation); }
                catch { }
            }
        }

        #region TextTrayIcon

        /// <summary>
        /// Builds the tooltip from the updater version and each row's current version, one line per
        /// entry; a child is listed only under a parent that has a version itself.
        /// </summary>
        public void SetTrayIconToolTipText()
        {
            string newToolTipText = null;
            try
            {
                List<String> strings = new List<String>();
                if (!String.IsNullOrEmpty(UpdaterVersion))
                {
                    strings.Add(String.Format("Updater Version: {0}", UpdaterVersion));
                }

                if (InfoStatusVm.TreeListCollection != null)
                {
                    foreach (VersionInfoVm versionInfoVm in InfoStatusVm.TreeListCollection)
                    {
                        if (!String.IsNullOrEmpty(versionInfoVm.CurrentVersion))
                        {
                            strings.Add(String.Format("{0}: {1}", versionInfoVm.Name, versionInfoVm.CurrentVersion));
                            if (versionInfoVm.Children != null)
                            {
                                foreach (VersionInfoVm childVm in versionInfoVm.Children)
                                {
                                    if (!String.IsNullOrEmpty(childVm.CurrentVersion))
                                    {
                                        strings.Add(String.Format("{0}: {1}", childVm.Name, childVm.CurrentVersion));
                                    }
                                }
                            }
                        }
                    }
                }

                // No lines at all falls back to the default caption; example output: "Updater
                // Version: 2.1" and "App: 5.0" joined by a line break.
                newToolTipText = strings.IsNullOrEmpty() ? TRAYICON_DEFAULT_TOOLTIP_TEXT : String.Join("\r\n", strings);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to generate text for tray icon tool tip - setting default value. <Exception = {0}>", ex);
                newToolTipText = TRAYICON_DEFAULT_TOOLTIP_TEXT;
            }

            if (newToolTipText != _trayIconToolTipText)
            {
                _trayIconToolTipText = newToolTipText;
                RaisePropertyChanged("TrayIconToolTipText");
            }
        }

        #endregion TextTrayIcon
    }
}
