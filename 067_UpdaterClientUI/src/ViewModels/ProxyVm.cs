using UpdaterServiceSetting;

namespace UpdaterClientUI.ViewModels
{
    /// <summary>
    /// Proxy view model
    /// </summary>
    public class ProxyVm : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Every setter raises PropertyChanged, which sets HasChanged only when the view model was
        /// built from a ProxyInfo.
        /// </summary>
        private ProxyType _type;

        private string _userName;

        private string _password;

        private string _proxyAddress;

        private int _port;

        private bool _isAuthentication;

        private ProxyMode _mode;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyVm"/> class.
        /// </summary>
        public ProxyVm()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyVm"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        public ProxyVm(ProxyInfo info)
        {
            Mode = info.Mode;
            UserName = info.UserName;
            Password = info.Password;
            ProxyAddress = info.ProxyAddress;
            Port = info.Port;
            // Type is always set to Http here and is not taken from info.
            Type = ProxyType.Http;
            IsAuthentication = info.IsAuthentication;

            // Subscribed only after all values are copied from info, so loading does not set
            // HasChanged. Any later notification does, including the derived EnableCustomSettings
            // one.
            PropertyChanged += (sender, e) => HasChanged = true;
        }

        #endregion

        #region Properties

        public bool IsAuthentication
        {
            get { return _isAuthentication; }
            // No equality check here, unlike most setters, so assigning the same value still
            // notifies and marks the view model changed.
            set
            {
                _isAuthentication = value;
                RaisePropertyChanged("IsAuthentication");
            }
        }

        /// <summary>
        /// Derived from Mode with no setter of its own. The Mode setter raises its notification.
        /// False only for UseIeSettings.
        /// </summary>
        public bool EnableCustomSettings
        {
            get { return Mode != ProxyMode.DefaultIE; }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public ProxyMode Mode
        {
            get { return _mode; }
            set
            {
                // Raises both names on every assignment, even the same mode, because
                // EnableCustomSettings depends on Mode.
                _mode = value;
                RaisePropertyChanged("Mode");
                RaisePropertyChanged("EnableCustomSettings");
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public ProxyType Type
        {
            get { return _type; }
            set
            {
                // Notifies only on a real change. Strings compare by value, and null equals null.
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// Gets or sets the proxy address.
        /// </summary>
        /// <value>
        /// The proxy address.
        /// </value>
        public string ProxyAddress
        {
            get { return _proxyAddress; }
            set
            {
                if (_proxyAddress != value)
                {
                    _proxyAddress = value;
                    RaisePropertyChanged("ProxyAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port
        {
            get { return _port; }
            set
            {
                if (_port != value)
                {
                    _port = value;
                    RaisePropertyChanged("Port");
                }
            }
        }

        #endregion
    }
}
