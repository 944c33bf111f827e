namespace UpdaterClientUI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Contract;
    using log4net;
    using UpdaterClientUI.Infra;
    using UpdaterServiceSetting;

    /// <summary>
    /// UI Info/Status view model
    /// </summary>
    public class InfoStatusVm : ViewModelBase
    {
        #region Static Members

        /// <summary>
        /// Log object
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private Members

        /// <summary>
        /// UI Status message dictionary
        /// </summary>
        private Dictionary<ServiceStatus, string> _uiStatusMsgDict;

        /// <summary>
        /// Progress Max value along
        /// </summary>
        private long _progressMaxVal = 100;
        
        /// <summary>
        /// Progress current value.
        /// </summary>
        private long _progressValue;

       /// <summary>
        /// Progress current status.
        /// </summary>
        private string _progressStatus;

        /// <summary>
        /// Progress precentage status. 
        /// </summary>
        private string _progressPercentage;

        /// <summary>
        /// Represent the file download proggress for VM.
        /// </summary>
        private string _currentDownloadedSize;

        /// <summary>
        /// Is progress is indeterminate.
        /// </summary>
        private bool _isIndeterminate;

        /// <summary>
        /// State if progress will show or not.
        /// </summary>
        private bool _statusPanelVisibilty;

        /// <summary>
        /// State if message is to inform the user, will show or not.
        /// </summary>
        private bool _userMsgVisibilty;

        /// <summary>
        /// Message to inform the user.
        /// </summary>
        private string _userMsg;

        /// <summary>
        /// Drive attention to main window.
        /// </summary>
        private bool _isUserAttentionNeeded;

       #endregion

        #region CTor

        /// <summary>
        /// Initializes a new instance of the InfoStatusVm class.
        /// </summary>
        public InfoStatusVm()
        {
            // The message table is built before recovery runs, because HandleRecovery reads it by
            // status key and would fail on a null dictionary.
            this.BuildUiStatusMsgDict();
            this.TreeListCollection = new ObservableCollection<VersionInfoVm>();
            // Design mode is detected through a fresh DependencyObject, so the designer gets three
            // sample rows while the running window starts empty.
            if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject())) 
            {
                var coll = new List<ClientVersionInfo>();
                for (int i = 1; i < 4; i++)
                {
                    var li = new LicenseInfo()
                    {
                        SerialNumber = "THIS-IS-SERIAL-255",
                        UserName = "HARD-CODED"
                    };

                    // Each sample row is marked as downloading, so the designer preview shows the
                    // status panel rather than the user message panel.
                    coll.Add(new ClientVersionInfo()
                    {
                        AppId = new Guid("8ca032c3-4888-4f9b-8358-910e7727d949"),
                        Name = "Designer Test " + i,
                        AvailableVersion = "1.2.3." + i,
                        IsDownloading = true,
                        StatusMessage = "Ready to update, please restart DesignXpert",
                        LicenseInfo = li                        
                    });
                }

                // The designer rows replace the empty collection created above, and the same list
                // is then fed to recovery so both stay in step.
                this.TreeListCollection = new ObservableCollection<VersionInfoVm>(coll.Select((x) => new VersionInfoVm(x)));
                this.HandleRecovery(coll);
            }
            else
            {
                // An empty list leaves every progress and message property at its default value.
                this.HandleRecovery(new List<ClientVersionInfo>());
            }
        }

        /// <summary>
        /// Initializes a new instance of the InfoStatusVm class.
        /// </summary>
        /// <param name="coll">Collection of Clients version info</param>
        public InfoStatusVm(List<ClientVersionInfo> coll)
        {
            this.BuildUiStatusMsgDict();
            // Each model becomes one view model in input order, and a null list throws here before
            // recovery is reached.
            this.TreeListCollection = new ObservableCollection<VersionInfoVm>(coll.Select((x) => new VersionInfoVm(x)));
            this.HandleRecovery(coll);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets TreeListCollection.
        /// Tree list collection is the date source for main window TreeList.
        /// </summary>
        public ObservableCollection<VersionInfoVm> TreeListCollection { get; }
               
        /// <summary>
        /// Gets or sets progress bar max value.
        /// </summary>
        public long MaxValue
        {
            get
            {
                return this._progressMaxVal;
            }

            set
            {
                // The value only changes and raises a notification when it differs, so bindings
                // are not refreshed on repeated updates.
                if (this._progressMaxVal != value)
                {
                    this._progressMaxVal = value;
                    this.RaisePropertyChanged(() => this.MaxValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets progress current value.
        /// </summary>
        public long ProgressValue
        {
            get
            {
                return this._progressValue;
            }

            set
            {
                if (this._progressValue != value)
                {
                    this._progressValue = value;
                    this.RaisePropertyChanged(() => this.ProgressValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets progress current status.
        /// Represent a current main action that run on background.
        /// </summary>
        public string ProgressStatus
        {
            get
            {
                return this._progressStatus;
            }

            set
            {
                if (this._progressStatus != value)
                {
                    this._progressStatus = value;
                    this.RaisePropertyChanged(() => this.ProgressStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current land downloaded size.
        /// Represent the file download proggress for VM.
        /// </summary>
        public string CurrentDownloadedSize
        {
            get
            {
                return this._currentDownloadedSize;
            }

            set
            {
                if (this._currentDownloadedSize != value)
                {
                    this._currentDownloadedSize = value;
                    this.RaisePropertyChanged(() => this.CurrentDownloadedSize);
                }
            }
        }

        /// <summary>
        /// Gets or sets if progress bar is ins indeterminate.
        /// </summary>
        public bool ProgressIsIndeterminate
        {
            get
            {
                return this._isIndeterminate;
            }

            set
            {
                if (this._isIndeterminate != value)
                {
                    this._isIndeterminate = value;
                    this.RaisePropertyChanged(() => this.ProgressIsIndeterminate);
                }
            }
        }

        /// <summary>
        /// Gets or sets progress precentage status
        /// </summary>
        public string ProgressPrecentStatus
        {
            get
            {
                return this._progressPercentage;
            }

            set
            {
                if (this._progressPercentage != value)
                {
                    this._progressPercentage = value;
                    this.RaisePropertyChanged(() => this.ProgressPrecentStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bool indicator for status panel,
        /// decide if it will visible or not.
        /// </summary>
        public bool StatusPanelVisibilty
        {
            get
            {
                return this._statusPanelVisibilty;
            }

            set
            {
                if (this._statusPanelVisibilty != value)
                {
                    this._statusPanelVisibilty = value;
                    this.RaisePropertyChanged(() => this.StatusPanelVisibilty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActionNeeded indicator for notifing the UI that the user needs to take an action.
        /// </summary>
        public bool IsUserAttentionNeeded
        {
            get
            {
                return this._isUserAttentionNeeded;
            }

            set
            {
                if (this._isUserAttentionNeeded != value)
                {
                    this._isUserAttentionNeeded = value;
                    this.RaisePropertyChanged(() => this.IsUserAttentionNeeded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the message to user.
        /// </summary>
        public string UserMessage
        {
            get
            {
                return this._userMsg;
            }

            set
            {
                if (this._userMsg != value)
                {
                    this._userMsg = value;
                    this.RaisePropertyChanged(() => this.UserMessage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bool indicator for user message panel
        /// decide if it will displayed or not.
        /// </summary>
        public bool UserMessageVisibility
        {
            get
            {
                return this._userMsgVisibilty;
            }

            set
            {
                if (this._userMsgVisibilty != value)
                {
                    this._userMsgVisibilty = value;
                    this.RaisePropertyChanged(() => this.UserMessageVisibility);
                }
            }
        }

        #endregion

        #region  Private Methods

        /// <summary>
        /// Build a dictionary with UI friendly status messages.
        /// </summary>
        private void BuildUiStatusMsgDict()
        {
            // Only statuses listed here get a fallback text when the service sends no message; any
            // other status keeps the previous ProgressStatus.
            this._uiStatusMsgDict = new Dictionary<ServiceStatus, string>
                                   {
                                       { ServiceStatus.DownloadStarted, "Downloading" },
                                       { ServiceStatus.DownloadFailed, "Download failed" },
                                       { ServiceStatus.BuildStarted, "Installing" },
                                       { ServiceStatus.BuildFailed, "Install failed" },
                                       { ServiceStatus.ConsumeStarted, "Updating" },
                                       { ServiceStatus.ConsumeFailed, "Update failed" },
                                       { ServiceStatus.BuildCancelStarted, "Canceling install..." },
                                       { ServiceStatus.DownloadCancelStarted, "Canceling download..." },
                                       { ServiceStatus.BuildCancelCompleted, "Install canceled" },
                                       { ServiceStatus.DownloadCancelCompleted, "Download canceled" }
                                   };
        }

        /// <summary>
        /// Handle main Application status recovery.
        /// This method will keep the last application status that was saved before closing.
        /// </summary>
        /// <param name="clientInfoList">List of client application version info</param>
        private void HandleRecovery(List<ClientVersionInfo> clientInfoList)
        {
            // Every item overwrites the same shared progress properties, so after the loop the
            // window shows the state of the last item in the list only.
            foreach (ClientVersionInfo version in clientInfoList)
            {
                string recoveryStatus = string.Empty;

                // Downloading wins over building, and building wins over consuming, when more than
                // one flag is set.
                if (version.IsDownloading)
                {
                    recoveryStatus = this._uiStatusMsgDict[ServiceStatus.DownloadStarted];
                }
                else if (version.IsBuilding)
                {
                    recoveryStatus = this._uiStatusMsgDict[ServiceStatus.BuildStarted];
                }
                else if (version.IsConsuming) 
                {
                    recoveryStatus = this._uiStatusMsgDict[ServiceStatus.ConsumeStarted];
                }

                // A saved status message takes precedence over the text derived from the flags.
                if (!string.IsNullOrEmpty(version.StatusMessage))
                {
                    this.ProgressStatus = version.StatusMessage;
                }
                else
                {
                    this.ProgressStatus = recoveryStatus;
                }

                // Only building and consuming are shown as indeterminate, because a download
                // reports measurable progress.
                this.ProgressIsIndeterminate = version.IsBuilding || version.IsConsuming;
                this.StatusPanelVisibilty = version.IsBuilding || version.IsConsuming || version.IsDownloading;

                /// Handle UserMessage
                this.UserMessage = version.StatusMessage;
                // The user message is shown only while no operation is running, so it never
                // overlaps the progress panel.
                this.UserMessageVisibility = !this.StatusPanelVisibilty && !string.IsNullOrEmpty(version.StatusMessage);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Event Handler for service status
        /// </summary>
        /// <param name="id">Plugin id to updates</param>
        /// <param name="status">Service status</param>
        /// <param name="statusMsg">Status message</param>
        public void OnServiceStatusEvent(Guid id, ServiceStatus status, string statusMsg)
        {
            _log.InfoFormat("Updating UI status for ID: {0} <Status: {1}> <Message: {2}>", id, status, statusMsg);

            /// Find UI item by ID
            VersionInfoVm item = this.TreeListCollection.FirstOrDefault(x => x.AppId == id);

            // Events for ids that are not in the top level of the tree are logged and otherwise
            // ignored; child items are not searched.
            if (item != null)
            {
                // Canceled and error flags are cleared on every event, so they reflect only the
                // status just received.
                item.IsCanceled = false;
                item.HasError = false;

                switch (status)
                {
                    case ServiceStatus.DownloadStarted:
                        {
                            item.IsDownloading = true;
                            break;
                        }

                    // A completed or canceled download both end the downloading state in the same
                    // way.
                    case ServiceStatus.DownloadCompleted:
                    case ServiceStatus.DownloadCancelCompleted:
                        {
                            item.IsDownloading = false;
                            break;
                        }

                    case ServiceStatus.ConsumeStarted:
                        {
                            item.IsConsuming = true;
                            break;
                        }

                    case ServiceStatus.ConsumeCompleted:
                        {
                            item.IsConsuming = false;
                            break;
                        }

                    case ServiceStatus.BuildStarted:
                        {
                            item.IsBuilding = true;
                            break;
                        }

                    case ServiceStatus.BuildCompleted:
                    case ServiceStatus.BuildCancelCompleted:
                        {
                            item.IsBuilding = false;
                            break;
                        }

                    case ServiceStatus.DownloadFailed:
                        {
                            item.HasError = true;
                            item.IsDownloading = false;
                            break;
                        }

                    case ServiceStatus.BuildFailed:
                        {
                            item.HasError = true;
                            item.IsBuilding = false;
                            break;
                        }

                    case ServiceStatus.ConsumeFailed:
                        {
                            item.IsConsuming = false;
                            item.HasError = true;
                            break;
                        }

                    // Abort and cancel requests only mark the item; the running flag stays set
                    // until the final canceled status arrives.
                    case ServiceStatus.DownloadCancelStarted:
                    case ServiceStatus.BuildCancelStarted:
                        {
                            item.IsCanceled = true;
                            break;
                        }

                    // General and user messages return early, so they change text without touching
                    // the flags, visibility or progress values.
                    case ServiceStatus.TextUpdate:
                        {
                            this.ProgressStatus = statusMsg;
                            return;
                        }

                    case ServiceStatus.UserMessageUpdate:
                        {
                            this.UserMessage = statusMsg;
                            return;
                        }


                }

                /// Handle the Status message
                if (!string.IsNullOrEmpty(statusMsg))
                {
                    // A non-empty message from the service always replaces the built-in text for
                    // the status.
                    this.ProgressStatus = statusMsg;
                }
                else
                {
                    /// Check if contains message for current status
                    if (this._uiStatusMsgDict.ContainsKey(status))
                    {
                        this.ProgressStatus = this._uiStatusMsgDict[status];
                    }
                }

                // A cancel in progress stops the indeterminate animation even though building or
                // consuming is still set.
                this.ProgressIsIndeterminate = (item.IsBuilding || item.IsConsuming) && !item.IsCanceled;
                this.StatusPanelVisibilty = item.IsBuilding || item.IsConsuming || item.IsDownloading;
    
                // Download counters are cleared whenever nothing is downloading, so a later
                // download starts at 0 of 100.
                if (!item.IsDownloading)
                {
                    this.ResetProgressStatus();
                }

                /// Handle UserMessage
                this.UserMessage = this.ProgressStatus;
                // The user message mirrors the progress text and is shown only while the status
                // panel is hidden and that text is not empty.
                this.UserMessageVisibility = !this.StatusPanelVisibilty &&  !string.IsNullOrEmpty(this.ProgressStatus);
            }
            else
            {
                _log.ErrorFormat("Could not find UI item for ID:{0}", id);
            }
        }

        /// <summary>
        /// Reset download status for UI progressbar.
        /// </summary>
        private void ResetProgressStatus()
        {
            this.ProgressPrecentStatus = string.Empty;
            this.CurrentDownloadedSize = string.Empty;
            // 100 is also the initial maximum, so a reset returns the bar to its starting range.
            this.MaxValue = 100;
            this.ProgressValue = 0;
        }

        /// <summary>
        /// Get Client Rolling Release versions for a specified plugin name.
        /// </summary>
        /// <param name="pluginName">The name of the plugin</param>
        public void GetCrVersions(string pluginName)
        {
            //// for now we have only one plugin
            try
            {
                // Only the first top-level item is searched, and the plugin is looked up among its
                // direct children by exact name.
                VersionInfoVm plugins = this.TreeListCollection.FirstOrDefault();
                if (plugins != null)
                {
                    var id = plugins.AppId;
                    var selectedPlugin = this.TreeListCollection.FirstOrDefault()?.Children.FirstOrDefault(r => r.Name == pluginName);
                    if (selectedPlugin != null)
                    {
                        selectedPlugin.IsWaitingForCrResponseFromServer = true;
                    }

                    selectedPlugin.AvailableCrs.Clear();

                    // The service call runs on a worker thread so the UI thread is not blocked
                    // while it waits; its failures are not caught by the handler below.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        ServiceContractWrapper.Instance.UIServiceProxy.GetAvailableCrsForPlugin(id, pluginName);
                    });
                }
            }
            catch (Exception e)
            {
                // Errors before the task starts are logged and not rethrown, so the caller gets no
                // signal of failure.
                _log.Error(e);
            }
        }

        #endregion
    }
}
