/*
 * Backs the proxy settings page by forwarding each bound property to a ProxySettingsModel and
 * raising that property's change notification. LoadCore reads the stored settings into the model
 * and then refreshes every public property at once. Both the Apply command and approval write the
 * settings back through the model's Save.
 */
using Solbetia.Configuration.Commands;
using Solbetia.Configuration.Models;
using System.Reflection;
using System.Windows.Input;

namespace Solbetia.Configuration.ViewModel
{
    public class ProxySettingsViewModel : OptionControlBaseViewModel
    {
        #region Members

        /// <summary>
        /// Created in the constructor, so every getter can read it before LoadCore runs.
        /// </summary>
        ProxySettingsModel _model;
        private RelayCommand m_ApplyCommand;

        #endregion

        #region Properties

        public override string MainTitleImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.proxy_server);

        public override string TabDescription => "Change proxy server settings for online service access";

        /// <summary>
        /// These three mode setters write independently, and none of them clears the other two
        /// flags.
        /// </summary>
        public bool IsNone
        {
            get => _model.IsNone;
            set
            {
                _model.IsNone = value;
                RaisePropertyChanged(() => IsNone);
            }
        }

        public bool IsDefault
        {
            get => _model.IsDefault;
            set
            {
                _model.IsDefault = value;
                RaisePropertyChanged(() => IsDefault);
            }
        }

        public bool IsCustom
        {
            get => _model.IsCustom;
            set
            {
                _model.IsCustom = value;
                RaisePropertyChanged(() => IsCustom);
            }
        }

        public string HttpAddress
        {
            get => _model.HttpAddress;
            set
            {
                _model.HttpAddress = value;
                RaisePropertyChanged(() => HttpAddress);
            }
        }

        public int? HttpPort
        {
            get => _model.HttpPort;
            set
            {
                _model.HttpPort = value;
                RaisePropertyChanged(() => HttpPort);
            }
        }

        public string HttpsAddress
        {
            get => _model.HttpsAddress;
            set
            {
                _model.HttpsAddress = value;
                RaisePropertyChanged(() => HttpsAddress);
            }
        }

        public int? HttpsPort
        {
            get => _model.HttpsPort;
            set
            {
                _model.HttpsPort = value;
                RaisePropertyChanged(() => HttpsPort);
            }
        }

        public string FTPAddress
        {
            get => _model.FTPAddress;
            set
            {
                _model.FTPAddress = value;
                RaisePropertyChanged(() => FTPAddress);
            }
        }

        public int? FTPPort
        {
            get => _model.FTPPort;
            set
            {
                _model.FTPPort = value;
                RaisePropertyChanged(() => FTPPort);
            }
        }

        /// <summary>
        /// Besides the flag itself, the HTTPS and FTP addresses and ports are announced as changed.
        /// Bindings then reread them from the model whenever the flag is set, even to the same
        /// value.
        /// </summary>
        public bool SameProxyForAllProtocols
        {
            get => _model.SameProxyForAllProtocols;
            set
            {
                _model.SameProxyForAllProtocols = value;
                RaisePropertyChanged(() => SameProxyForAllProtocols);
                RaisePropertyChanged(() => HttpsAddress);
                RaisePropertyChanged(() => FTPAddress);
                RaisePropertyChanged(() => HttpsPort);
                RaisePropertyChanged(() => FTPPort);
            }
        }

        public string UserName
        {
            get => _model.UserName;
            set
            {
                _model.UserName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Password
        {
            get => _model.Password;
            set
            {
                _model.Password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public string ProxyImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Chat_server);

        public ICommand Apply
        {
            get
            {
                if (m_ApplyCommand == null)
                {
                    // Here the result of Save is discarded, unlike in ApprovalExecute.
                    m_ApplyCommand = new RelayCommand(Param => ApplyProxySettings());
                }
                return m_ApplyCommand;
            }
        }

        #endregion

        #region Construction

        public ProxySettingsViewModel()
        {
            _model = new ProxySettingsModel();
        }

        #endregion

        #region Methods

        protected override void LoadCore()
        {
            _model.Load();
            // Reflection covers every public property, including the command and the image paths.
            // One loop refreshes the whole page without listing names, and any new public property
            // is included automatically.
            foreach (PropertyInfo property in typeof(ProxySettingsViewModel).GetProperties())
            {
                RaisePropertyChanged(property.Name);
            }
        }

        public void ApplyProxySettings()
        {
            _model.Save();
        }

        /// <summary>
        /// A false result stops the main window's approval walk at this page.
        /// </summary>
        public override bool ApprovalExecute()
        {
            return _model.Save();
        }
        public override void HelpExecute()
        {
            // Opens help by topic name.
            DaldeTix.HelpManager.RunHelp("Proxy Settings");
        }
        #endregion
    }
}
