/*
 * Collects login credentials for ConnectorManager and fills them in from its stored credentials
 * when any exist. Login passes the credentials to ConnectorManager.QueueLogin and returns at once.
 * The connection state is read live from ConnectorManager.TokenInfo, so the owner must call
 * NotifyChange when that state changes; this refreshes Status and closes the window on the first
 * Connected state. Both commands report themselves disabled while the state is Connecting.
 */
using DevExpress.Mvvm;
using NDUIApp.WPF.Utils.Connectors;
using SyriVo.Auth;
using System;

namespace NDUIApp.WPF.ViewModels
{
    public class ElterixConnectViewModel : NDEngine.ViewModels.ViewModelBase
    {
        private string _userName;
        private string _password;
        private bool _isCisco;
        /// <summary>
        /// Set to false on the first NotifyChange that sees Connected, so CloseEvent fires at most
        /// once per instance.
        /// </summary>
        private bool _justLoaded = true;

        public ElterixConnectViewModel()
        {
            // A null result means nothing is stored: the fields stay null, and Login stays
            // disabled until a user name and a password are entered.
            var cridentials = ConnectorManager.GetEncryptedCridentials();
            if (cridentials != null)
            {
                _userName = cridentials.UserName;
                _password = cridentials.Password;
                _isCisco = cridentials.IsCisco;
            }

            ChangeIsCiscoModeCommand = new DelegateCommand(OnChangeIsCiscoMode, CanExecuteChangeIsCiscoMode);
            LoginCommand = new DelegateCommand(OnLoginCommand, CanExecuteLoginCommand);
        }

        public DelegateCommand ChangeIsCiscoModeCommand { get; private set; }
        public DelegateCommand LoginCommand { get; private set; }
        public Action CloseEvent { get; set; }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                if (value != _userName)
                {
                    _userName = value;
                    RaisePropertiesChanged(nameof(UserName));
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (value != _password)
                {
                    _password = value;
                    RaisePropertiesChanged(nameof(Password));
                }
            }
        }

        public bool IsCisco
        {
            get
            {
                return _isCisco;
            }
            set
            {
                if (value != _isCisco)
                {
                    _isCisco = value;
                    RaisePropertiesChanged(nameof(IsCisco));
                }
            }
        }

        /// <summary>
        /// Computed on each read rather than stored, so it only refreshes in the view when
        /// NotifyChange raises its change. Returns None when there is no token info yet.
        /// </summary>
        public AuthStatus Status
        {
            get
            {
                var tokenInfo = ConnectorManager.TokenInfo;
                return tokenInfo != null ? tokenInfo.Status : AuthStatus.None;
            }
        }

        public void OnChangeIsCiscoMode()
        {
            IsCisco = !IsCisco;
        }

        private bool CanExecuteChangeIsCiscoMode()
        {
            return !IsConnecting();
        }

        public void NotifyChange()
        {
            // Raised on every call, even when the window is not closed, so the displayed status
            // always follows ConnectorManager.
            RaisePropertiesChanged(nameof(Status));
            var tokenInfo = ConnectorManager.TokenInfo;
            if (tokenInfo != null && tokenInfo.Status == AuthStatus.Connected && _justLoaded)
            {
                _justLoaded = false;
                CloseEvent?.Invoke();
            }
        }

        private void OnLoginCommand()
        {
            // An empty user name or password is ignored without any message, even if the command
            // runs without its CanExecute check.
            if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password))
                ConnectorManager.QueueLogin(_userName, _password, _isCisco);
        }

        private bool CanExecuteLoginCommand()
        {
            return !IsConnecting() && !string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password);
        }

        /// <summary>
        /// Static because it reads only ConnectorManager's shared token state. A missing token
        /// counts as not connecting.
        /// </summary>
        private static bool IsConnecting()
        {
            var tokenInfo = ConnectorManager.TokenInfo;
            if (tokenInfo != null && tokenInfo.Status == AuthStatus.Connecting)
                return true;
            return false;
        }
    }
}
