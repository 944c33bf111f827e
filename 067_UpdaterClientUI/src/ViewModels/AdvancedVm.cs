namespace UpdaterClientUI.ViewModels
{
    using System;
    using UpdaterClientUI.Infra;
    using UpdaterServiceSetting;
    using UpdaterUtils;

    /// <summary>
    /// Advanced setting screen view model
    /// </summary>
    public class AdvancedVm : ViewModelBase
    {
        #region members

        /// <summary>
        /// Copy files as local user
        /// </summary>
        private bool _userAccount;

        /// <summary>
        /// The location for the dropping process
        /// </summary>
        private string _dropLocation;

        /// <summary>
        /// Should disable resume download feature.
        /// </summary>
        private bool _disableResumeDownload;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the AdvancedVm class.
        /// </summary>
        public AdvancedVm()
        {

        }

        /// <summary>
        /// Initializes a new instance of the AdvancedVm class.
        /// </summary>
        /// <param name="info">The os info</param>
        /// <param name="updaterWorkingFolder">drop location</param>
        /// <param name="disableResumeDownload">should disable resume download feature</param>
        public AdvancedVm(OSInfo info, string updaterWorkingFolder, bool disableResumeDownload)
        {
            // The properties are set before the handler is attached, so loading initial values
            // does not mark the model as changed.
            this.IsUserAccount = info.UserAccount;
            // A null folder is stored as an empty string so bindings never receive null.
            this.PreparedUpdatesLocation = updaterWorkingFolder ?? string.Empty;
            this.DisableResumeDownload = disableResumeDownload;

            // Any later property change, including setting a value back to its original, marks the
            // settings as changed.
            this.PropertyChanged += (sender, e) => { this.HasChanged = true; };
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets a value indicating whether the the updater runs as user or system.
        /// </summary>
        public bool IsUserAccount
        {
            get
            {
                return this._userAccount;
            }

            set
            {
                if (this._userAccount != value)
                {
                    this._userAccount = value;
                    this.RaisePropertyChanged(() => this.IsUserAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the prepared updates location. 
        /// </summary>
        public string PreparedUpdatesLocation
        {
            get
            {
                return this._dropLocation;
            }

            set
            {
                if (this._dropLocation != value)
                {
                    this._dropLocation = value;
                    this.RaisePropertyChanged(() => this.PreparedUpdatesLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable resume download feature or not.
        /// </summary>
        public bool DisableResumeDownload
        {
            get
            {
                return this._disableResumeDownload;
            }

            set
            {
                if (this._disableResumeDownload != value)
                {
                    this._disableResumeDownload = value;
                    this.RaisePropertyChanged(() => this.DisableResumeDownload);
                }
            }
        }

        /// <summary>
        /// Gets or sets DisplayUserAccountModeo indicator to decided whether to display user account mode
        /// </summary>
        public bool DisplayUserAccountMode
        {
            // The setting is read from the config on every get, defaults to "False", and is true
            // only for "True" in any letter case.
            get => Utils.GetValFromAppConfig("DisplayUserAccountMode", "False", "Updater").Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
