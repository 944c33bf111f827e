namespace UpdaterClientUI.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using log4net;
    using UpdaterClientUI.Infra;
    using UpdaterServiceSetting;
    using static System.Reflection.MethodBase;

    /// <summary>
    /// Client information view model.
    /// </summary>
    public class VersionInfoVm : ViewModelBase
    {
        #region Public constants
        public const string READY_TO_INSTALL = "Ready to install - ";
        public const string UP_TO_DATE = "Up to date";
        public const string UPDATE_AVAILABLE = "Update available";
        public const string CHECKING_FOR_UPDATE_STATUS = "Checking...";

        #endregion

        #region Local Contats

        private const string RESET_LIBRARY_MSG = "Are you sure you want to reset the Solbetia KnowledgeBase library?";
        private const string RESET_LIBRARY_ERROR_MSG = "Could not perform reset library. Please check that no update preparation is in process.";

        #endregion

        #region Members

        /// <summary>
        /// For logging purposes
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reference to the model.
        /// </summary>
        private readonly ClientVersionInfo _model;

        /// <summary>
        /// Holds a command for starting file download.
        /// </summary>
        private RelayCommand _startDownloadCommand;

        /// <summary>
        /// Holds a command for starting file download for a specific version.
        /// </summary>
        private RelayCommand _startDownloadSelectedVersionCommand;

        /// <summary>
        /// Holds a command for starting files reset aka refresh download.
        /// </summary>
        private RelayCommand _resetLibCommand;

        /// <summary>
        /// Holds a command for checking for updates.
        /// </summary>
        private RelayCommand _checkUpdatesCommand;

        /// <summary>
        /// Holds a command for canceling update.
        /// </summary>
        private RelayCommand _cancelUpdateCommand;

        /// <summary>
        /// Describing the application status.
        /// </summary>
        private string _status;

        /// <summary>
        /// bool indicator for sending another request for server CRs.
        /// </summary>
        private bool _isWaitingForCrResponseFromServer;

        /// <summary>
        /// the children of the selected plugin.
        /// </summary>
        private ObservableCollection<VersionInfoVm> _children;

        #endregion

        #region CTor

        /// <summary>
        /// Initializes a new instance of the VersionInfoVm class.
        /// </summary>
        public VersionInfoVm()
        {
            this.AvailableCrs = new ObservableCollection<CrInfo>();
        }

        /// <summary>
        /// Initializes a new instance of the VersionInfoVm class.
        /// </summary>
        /// <param name="model">None null ClientVersionInfo instance</param>
        public VersionInfoVm(ClientVersionInfo model)
        {
            this._model = model;
            // Child view models are created only when the model has children, otherwise Children
            // stays null.
            if (this._model.Children != null && this._model.Children.Count > 0)
            {
                this._children = new ObservableCollection<VersionInfoVm>(this._model.Children.Select((x) => new VersionInfoVm(x)));
            }

            this.RegisterCommands();
            // Commands are registered and the status computed once here; later model changes do
            // not recompute Status.
            this.Status = this.GetRelevantStatus();
            this.AvailableCrs = new ObservableCollection<CrInfo>();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Register this instance commands
        /// </summary>
        private void RegisterCommands()
        {
            this._checkUpdatesCommand = new RelayCommand((param) => this.OnCheckUpdatesCommand(), (param) => this.CanExecuteCheckForUpdatesCommand());
            // Reset library shares the check-for-updates guard, so it is blocked while any
            // download, build, consume or cancel is running.
            this._resetLibCommand = new RelayCommand((param) => this.OnResetLibraryCommand(), (param) => this.CanExecuteCheckForUpdatesCommand());
            this._startDownloadCommand = new RelayCommand((param) => this.OnStartDownloadCommand(), (param) => this.CanExecuteStartDownloadCommand());
            this._startDownloadSelectedVersionCommand = new RelayCommand((param) => this.OnStartDownloadSelectedVersionCommand(param), (param) => this.CanExecuteStartDownloadSelectedVersionCommand(param));
            this._cancelUpdateCommand = new RelayCommand((param) => this.OnCancelUpdateCommand(), (param) => this.CanExecuteCancelUpdateCommand());
        }

        /// <summary>
        /// Get this instance status
        /// </summary>
        /// <returns>The correct relevant status</returns>
        private string GetRelevantStatus()
        {
            string status = string.Empty;

            // A prepared version takes priority over available CRs and an available version.
            if (!string.IsNullOrEmpty(this._model.PreparedVersion))
            {
                status = READY_TO_INSTALL + this._model.PreparedVersion;
            }
            else if (this.HasAvailableCRs)
            {
                // This branch returns at once, while the other branches fall through to the shared
                // return.
                return "Has Available CRs";
            }
            else if (!string.IsNullOrEmpty(this._model.AvailableVersion))
            {
                // An available version of "N/A" in any letter case shows no status text at all.
                if (this._model.AvailableVersion.Equals("N/A", StringComparison.CurrentCultureIgnoreCase))
                {
                    status = string.Empty;
                }
                else
                {
                    status = UPDATE_AVAILABLE;
                }
            }
            else
            {
                // Only a null or empty available version counts as up to date.
                status = UP_TO_DATE;
            }

            return status;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the app id.
        /// </summary>
        public Guid AppId
        {
            get
            {
                return this._model.AppId;
            }
        }

        /// <summary>
        /// Gets or sets the current version name
        /// </summary>
        public string Name
        {
            get
            {
                return this._model.Name;
            }

            set
            {
                if (this._model.Name != value)
                {
                    this._model.Name = value;
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current version.
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                return this._model.CurrentVersion;
            }

            set
            {
                if (this._model.CurrentVersion != value)
                {
                    this._model.CurrentVersion = value;
                    this.RaisePropertyChanged(() => this.CurrentVersion);
                    // The description is read from the model, so it is re-raised whenever the
                    // version changes.
                    this.RaisePropertyChanged(() => this.CurrentDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current version description.
        /// </summary>
        public string CurrentDescription
        {
            get
            {
                return this._model.CurrentDescription;
            }
        }

        /// <summary>
        /// Gets or sets the available version.
        /// </summary>
        public string AvailableVersion
        {
            get
            {
                return this._model.AvailableVersion;
            }

            set
            {
                if (this._model.AvailableVersion != value)
                {
                    this._model.AvailableVersion = value;
                    this.RaisePropertyChanged(() => this.AvailableVersion);
                    this.RaisePropertyChanged(() => this.AvailableDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the available version description.
        /// </summary>
        public string AvailableDescription
        {
            get
            {
                return this._model.AvailableDescription;
            }
        }

        /// <summary>
        /// Gets or sets the available CRs.
        /// </summary>
        public ObservableCollection<CrInfo> AvailableCrs
        {
            // Both constructors set this to an empty collection, so callers can clear and add
            // without a null check.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether there are available CRs to download.
        /// </summary>
        public bool HasAvailableCRs
        {
            get
            {
                return this._model.HasAvailableCRs;
            }

            set
            {
                if (this._model.HasAvailableCRs != value)
                {
                    this._model.HasAvailableCRs = value;
                    this.RaisePropertyChanged(() => this.HasAvailableCRs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the prepared version.
        /// </summary>
        public string PreparedVersion
        {
            get
            {
                return this._model.PreparedVersion;
            }

            set
            {
                if (this._model.PreparedVersion != value)
                {
                    this._model.PreparedVersion = value;
                    this.RaisePropertyChanged(() => this.PreparedVersion);
                    this.RaisePropertyChanged(() => this.PreparedDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the prepared version description.
        /// </summary>
        public string PreparedDescription
        {
            get
            {
                return this._model.PreparedDescription;
            }
        }

        /// <summary>
        /// Gets or sets the license info.
        /// </summary>
        public LicenseInfo LicenseInfo
        {
            get
            {
                return this._model.LicenseInfo;
            }

            set
            {
                if (this._model.LicenseInfo != value)
                {
                    this._model.LicenseInfo = value;
                    this.RaisePropertyChanged(() => this.LicenseInfo);
                }
            }
        }

        /// <summary>
        /// Gets or sets a description describing the application status.
        /// </summary>
        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                if (this._status != value)
                {
                    this._status = value;
                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Children of the currently selected version.
        /// </summary>
        public ObservableCollection<VersionInfoVm> Children
        {
            get
            {
                return this._children;
            }

            set
            {
                if (this._children != value)
                {
                    this._children = value;
                    this.RaisePropertyChanged(() => this.Children);
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon to display in the UI for this application.
        /// </summary>
        public object AppIcon
        {
            get
            {
                // The icon is computed on every read from the model name and plugin flag.
                return GetApplicationIcon(this._model.Name, this._model.IsPlugin);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show context menu for the model or not.
        /// </summary>
        public bool ShowContextMenu
        {
            get
            {
                return this._model.Children != null && this._model.Children.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating weather the application download has started but not finished.
        /// </summary>
        public bool IsDownloading
        {
            get
            {
                return this._model.IsDownloading;
            }

            set
            {
                if (this._model.IsDownloading != value)
                {
                    this._model.IsDownloading = value;
                    this.RaisePropertyChanged(() => this.IsDownloading);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating weather the application is in building stage (usually installing the upadte might take a while);
        /// </summary>
        public bool IsBuilding
        {
            get
            {
                return this._model.IsBuilding;
            }

            set
            {
                if (this._model.IsBuilding != value)
                {
                    this._model.IsBuilding = value;
                    this.RaisePropertyChanged(() => this.IsBuilding);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating weither we are in consuming stage. 
        /// This is the point where we try to deliver the new files to the client local directory.
        /// </summary>
        public bool IsConsuming
        {
            get
            {
                return this._model.IsConsuming;
            }

            set
            {
                if (this._model.IsConsuming != value)
                {
                    this._model.IsConsuming = value;
                    this.RaisePropertyChanged(() => this.IsConsuming);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that an error has occured while trying to update application.
        /// </summary>
        public bool HasError
        {
            get
            {
                return this._model.HasError;
            }

            set
            {
                // No change notification is raised here, so bindings do not refresh when only this
                // flag changes.
                this._model.HasError = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating weither has update canceled by user request.
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// Gets or sets a bool indicator, if execute context menu command or not.
        /// </summary>
        public bool ShouldDisableContext { get; set; }

        /// <summary>
        /// Gets or sets a bool indicator for sending another request for server CRs.
        /// </summary>
        public bool IsWaitingForCrResponseFromServer
        {
            get
            {
                return this._isWaitingForCrResponseFromServer;
            }

            set
            {
                if (this._isWaitingForCrResponseFromServer != value)
                {
                    this._isWaitingForCrResponseFromServer = value;
                    this.RaisePropertyChanged(() => this.IsWaitingForCrResponseFromServer);
                }
            }
        }

        #region Commands

        /// <summary>
        /// Gets a command for starting file download.
        /// </summary>
        public ICommand StartDownloadCommand
        {
            get
            {
                return this._startDownloadCommand;
            }
        }

        /// <summary>
        /// Gets or sets a command object for starting file download for a specific version.
        /// </summary>
        public ICommand StartDownloadSelectedVersionCommand
        {
            get
            {
                return this._startDownloadSelectedVersionCommand;
            }
        }

        /// <summary>
        /// Gets a command for starting files reset (aka refresh).
        /// </summary>
        public ICommand ResetLibraryCommand
        {
            get
            {
                return this._resetLibCommand;
            }
        }

        /// <summary>
        /// Gets a command for checking for updates.
        /// </summary>
        public ICommand CheckForUpdatesCommand
        {
            get
            {
                return this._checkUpdatesCommand;
            }
        }

        /// <summary>
        /// Gets a command for canceling update.
        /// </summary>
        public ICommand CancelUpdateCommand
        {
            get
            {
                return this._cancelUpdateCommand;
            }
        }

        #endregion

        #endregion

        #region Private Commands

        /// <summary>
        /// Execute cancel update command.
        /// </summary>
        private void OnCancelUpdateCommand()
        {
            _log.InfoFormat("Executing 'Cancel update' command <IsCanceled = {0}> <Downloading = {1}> <Building = {2}>", this.IsCanceled, this.IsDownloading, this.IsBuilding);

            // Commands do nothing beyond logging when the service channel is closed.
            if (!ServiceContractWrapper.Instance.IsChannelOpened)
            {
                _log.ErrorFormat("Can not execute command, the service channel is not open");
                return;
            }

            try
            {
                if (this.IsDownloading)
                {
                    // A download is canceled through the main window command, while a build is
                    // canceled directly on the service proxy.
                    MainWindowVm.Instance.CancelUpdateCommand.Execute(this._model.AppId);
                }
                else if (this.IsBuilding)
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.CancelBuild(this._model.AppId);
                }
            }
            catch (Exception ex)
            {
                // Only the inner exception is logged, which is null when the exception has none.
                _log.ErrorFormat("An Error has occurred while trying to cancel update from Gui. <Message {0}>", ex.InnerException);
            }
        }

        /// <summary>
        /// Determine whether 'Cancel update' command can be executed.
        /// </summary>
        /// <returns>true if command can be executed, false otherwise.</returns>
        private bool CanExecuteCancelUpdateCommand()
        {
            // Cancel is offered once per operation: it turns off after the canceled flag is set.
            return (this.IsBuilding || this.IsDownloading) && !this.IsCanceled;
        }

        /// <summary>
        /// Determine whether 'Selected Version' command can be executed.
        /// </summary>
        /// <returns>true if command can be executed, false otherwise.</returns>
        private bool CanExecuteStartDownloadSelectedVersionCommand(object selectedVersion)
        {
            try
            {
                return selectedVersion is CrInfo;
            }
            catch (Exception ex)
            {
                _log.Error("Unable to get selected version", ex);
                return false;
            }
        }

        /// <summary>
        /// Execute start download of specific version command.
        /// </summary>
        private void OnStartDownloadSelectedVersionCommand(object selectedVersion)
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    // An empty app id stops the request before any call is made to the service.
                    if (this._model.AppId == Guid.Empty)
                    {
                        _log.Error("Plugin Guid is invalid. it must contain DX Guid.");
                        return;
                    }
                    CrInfo crInfo = selectedVersion as CrInfo;
                    if (crInfo != null)
                    {
                        // A parameter that is not a CrInfo is ignored without logging.
                        ServiceContractWrapper.Instance.UIServiceProxy.DownloadPluginCr(this._model.AppId, crInfo);
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("An Error has occurred while trying to start download selected CR version.", ex);
                }
            }
        }

        /// <summary>
        /// Execute start download command.
        /// </summary>
        private void OnStartDownloadCommand()
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    ServiceContractWrapper.Instance.UIServiceProxy.StartDownload(this._model.AppId);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("An Error has occurred while trying to start download from Gui. <Message {0}>", ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Determine whether 'Start Download' command can be executed.
        /// </summary>
        /// <returns>true if command can be executed, false otherwise.</returns>
        private bool CanExecuteStartDownloadCommand()
        {
            /// DDS Bug will not allow download when download is in progress.
            return this.CanExecuteCheckForUpdatesCommand() && this.HasAvailableUpdate();
        }

        /// <summary>
        /// Execute refresh command.
        /// </summary>
        private void OnResetLibraryCommand()
        {
            /// Ask for confirmation
            if (MessageBox.Show(RESET_LIBRARY_MSG, "Solbetia Updater", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            /// Do refresh
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    // A false result from the service means the reset was refused, which is
                    // reported to the user in a dialog.
                    if (!ServiceContractWrapper.Instance.UIServiceProxy.ResetLibrary(this._model.AppId))
                    {
                        MessageBox.Show(RESET_LIBRARY_ERROR_MSG, "Solbetia Updater", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("An Error has occurred while trying to reset library. <Exception = {0}>", ex);
                }
            }
        }

        /// <summary>
        /// Determine whether 'Check For Updates' command can be executed.
        /// </summary>
        /// <returns>true if command can be executed, false otherwise.</returns>
        private bool CanExecuteCheckForUpdatesCommand()
        {
            // Any running stage, a pending cancel or a disabled context menu blocks the command.
            return !this.IsDownloading && !this.IsBuilding && !this.IsConsuming && !this.IsCanceled && !this.ShouldDisableContext;
        }

        /// <summary>
        /// Execute check for updates command.
        /// </summary>
        private void OnCheckUpdatesCommand()
        {
            if (ServiceContractWrapper.Instance.IsChannelOpened)
            {
                try
                {
                    // The status text is set before the call, so the user sees "Checking..." even
                    // while the service call is still pending.
                    this.SetCheckingUpdateStatus();

                    ServiceContractWrapper.Instance.UIServiceProxy.CheckForUpdates(this._model.AppId, true, false);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("An Error has occurred while trying to check for updates. <Message {0}>", ex.InnerException);
                }
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Set the parent and the children to Checking for updates status
        /// </summary>
        public void SetCheckingUpdateStatus()
        {
            this.Status = CHECKING_FOR_UPDATE_STATUS;
            if (this.Children != null && this.Children.Any())
            {
                // The children are copied to a list first so ForEach can run over an
                // ObservableCollection.
                this.Children.ToList().ForEach((x) => x.Status = CHECKING_FOR_UPDATE_STATUS);
            }
        }
        #endregion

        #region Private Methds

        /// <summary>
        /// Check if update available.
        /// </summary>
        /// <returns>True if there is an update available (new version) false otherwise.</returns>
        private bool HasAvailableUpdate()
        {
            //// When this value is null is mean that there is no update available
            //// Plugin wrapper may have children.
            if (this._model.AvailableVersion == null)
            {
                // A null available version on the parent still counts as an update when any child
                // has one; only direct children are checked.
                if (this._model.Children != null)
                {
                    return this._model.Children.Any((x) => x.AvailableVersion != null);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        ///     Gets the current application icon
        /// </summary>
        /// <param name="appName">The application name</param>
        /// <param name="isPlugin">Indicate if the application is a plugin or not</param>
        /// <returns>a path to an icon</returns>
        private static object GetApplicationIcon(string appName, bool isPlugin)
        {
            // These two names get the application icon whether or not the plugin flag is set.
            if (appName == "DesignXpert" || appName == "SalesXpert+")
            {
                return "pack://application:,,,/Resources/n-icon@2x.png";
            }
            else if (isPlugin)
            {
                return "pack://application:,,,/Resources/plugin@2x.png";
            }

            // UnsetValue makes the binding fall back, so an item that matches neither case shows
            // no icon.
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
