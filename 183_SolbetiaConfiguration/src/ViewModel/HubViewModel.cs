/*
 * View model for the project repository tab, which holds hub credentials, the save-to-hub flag and
 * the login timeout. LoadCore fills the tab from the branding settings, the HubDAL singleton and
 * the XML configuration. ApplyHub checks the credentials against the hub and switches the project
 * repository on or off. ApprovalExecute writes both repository flags back to the XML configuration
 * and stores the credentials.
 */
using JalreTix;
using System;
using System.IO;
using System.Windows.Controls;
using Solbetia.Configuration.Commands;
using ZenraFen;
using Solbetia.DXHubDAL;
using System.Windows.Forms;

namespace Solbetia.Configuration.ViewModel
{
    public class HubViewModel : OptionControlBaseViewModel
    {
        /// <summary>
        /// LoadCore writes these fields directly through out parameters, which bypasses the
        /// UserName and Password change notifications.
        /// </summary>
        string _username = string.Empty;
        string _password = string.Empty;

        bool _savetohub = false;
        bool _enableRepositorySaveOption = false;
        int _savetimer;
        /// <summary>
        /// Only LoginTimeOut changes it, so it stays 0 until a value in range has been accepted.
        /// </summary>
        private int _timeout;

        private RelayCommand _applyCommand = null;
        private RelayCommand _applyTimerCommand = null;

        /// <summary>
        /// Created on first access. Its can-execute check is CanExecuteApply, so the command is
        /// disabled while exactly one of user name and password is filled.
        /// </summary>
        public RelayCommand Apply
        {
            get
            {
                if (_applyCommand == null)
                {
                    _applyCommand = new RelayCommand(
                        Param => ApplyHub(),
                        Param => CanExecuteApply());
                }
                return _applyCommand;
            }
        }

        /// <summary>
        /// Has no can-execute predicate, so it runs ApplyHub whatever state the credentials are in.
        /// </summary>
        public RelayCommand ApplyTimer
        {
            get
            {
                if (_applyTimerCommand == null)
                {
                    _applyTimerCommand = new RelayCommand(
                        Param => ApplyHub());
                }
                return _applyTimerCommand;
            }
        }

        public string UserName
        {
            get { return _username; }
            set
            {
                _username = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public int LoginTimeOut
        {
            get { return _timeout; }
            set
            {
                // Accepts 1 through 299. For example, 300 or 0 leaves the previous value in place,
                // but the notification is still raised, so the bound control re-reads and shows
                // the kept value.
                if (value > 0 && value < 300)
                    _timeout = value;
                RaisePropertyChanged(() => LoginTimeOut);
            }
        }

        public override string MainTitleImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Gear);

        public string UserDefinedImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.User_report);

        public override string TabDescription => "Project Repository settings";

        protected override void LoadCore()
        {
            // Both options default to visible and enabled; branding overrides them only when the
            // lookup returns true.
            ShowRepositorySaveOption = true;
            EnableRepositorySaveOption = true;
            bool hideOption = false;
            bool hideOptionDueToSheduled = false;
            if (DxAPI.Application.GetBrandingInfoProjectRepositoryMode(ref hideOption, ref hideOptionDueToSheduled))
            {
                ShowRepositorySaveOption = !hideOptionDueToSheduled;
                EnableRepositorySaveOption = !hideOption;
            }

            var model = HubDAL.GetInstance();
            bool bGet = model.GetHubCredentials(out _username, out _password);
            string _autoSaveStr = "";
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.Hub, CONFIGURATION_PARAMS.SaveProjectToHub, out _autoSaveStr);
            // An empty value, or "false" in any case with surrounding spaces, turns saving off.
            // Anything else goes to bool.TryParse, which gives false on text it cannot parse:
            // "True" becomes true, "yes" becomes false.
            if (string.IsNullOrEmpty(_autoSaveStr) || _autoSaveStr.Trim().ToLower().Equals(false.ToString().ToLower()))
            {
                _savetohub = false;
            }
            else
            {
                bool.TryParse(_autoSaveStr, out _savetohub);
            }
            string _hubTimeoutStr = "";
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.Hub, CONFIGURATION_PARAMS.SaveProjectToHubEnable, out _hubTimeoutStr);
            // This stored value can only disable the option, never enable it. A stored "false"
            // overrides an enabled branding result, and any other value keeps that result.
            if (!string.IsNullOrEmpty(_hubTimeoutStr) && _hubTimeoutStr.Trim().ToLower().Equals(false.ToString().ToLower())) EnableRepositorySaveOption = false;
            // Goes through the LoginTimeOut setter, so a timeout outside 1 to 299 leaves _timeout
            // unchanged.
            LoginTimeOut = DxAPI.Application.LoginTimeout;
        }

        public override bool ApprovalExecute()
        {
            var hub = HubDAL.GetInstance();
            // The project source is set from the flag before the check below can clear it.
            DxAPI.Application.ExternalProjectSource = _savetohub;
            // Incomplete credentials, meaning either one empty, turn off saving to the hub and
            // disable the repository, passing 0.
            if (!CanExecuteApply() || String.IsNullOrEmpty(_username) || String.IsNullOrEmpty(_password))
            {
                SetSaveToHubMode(false);
                DxAPI.Application.EnableProjectRepository(0);
            }
            // Both flags are written as bool.ToString text, "True" or "False", which LoadCore's
            // parsing reads back.
            XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.Hub, CONFIGURATION_PARAMS.SaveProjectToHub, this._savetohub.ToString());
            XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.Hub, CONFIGURATION_PARAMS.SaveProjectToHubEnable, this._enableRepositorySaveOption.ToString());
            if (_username == null) _username = string.Empty;
            if (_password == null) _password = string.Empty;
            // Stores the credentials with false as the third argument, unlike ApplyHub, which
            // passes true when it checks them. The return value is the tab's approval result.
            var res = hub.SetHubCredentials(UserName, Password, false);
            return res;
        }

        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("Hub");
        }

        /// <summary>
        /// True when both fields are empty or both are filled. For example, user "a" with an empty
        /// password gives false.
        /// </summary>
        public bool CanExecuteApply()
        {
            if (string.IsNullOrEmpty(UserName))
                return string.IsNullOrEmpty(Password);
            else if (String.IsNullOrEmpty(Password))
                return string.IsNullOrEmpty(UserName);
            return true;
        }

        public string CredentialsImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.User_login);


        public string SaveSettingsImagePath
        {
            get
            {
                return Path.Combine("db\\Icons\\Options Window Icons", IconsResource.SaveSettings);
            }
        }

        public string AutoSaveImagePath
        {
            get
            {
                return Path.Combine("db\\Icons\\Options Window Icons", IconsResource.AutoSave);
            }
        }

        /// <summary>
        /// An invalid result clears SaveToHub and disables the option. A valid result only enables
        /// the option and leaves SaveToHub as the user set it.
        /// </summary>
        private void SetSaveToHubMode(bool bValid)
        {
            if (!bValid)
            {
                SaveToHub = false;
                EnableRepositorySaveOption = false;
            }
            else
            {
                EnableRepositorySaveOption = true;
            }
        }

        /// <summary>
        /// Exceptions from the hub call are not caught, but the cursor is reset in every case.
        /// </summary>
        public void ApplyHub()
        {
            try
            {
                bool bValid = true;

                var hub = HubDAL.GetInstance();
                // Rejected credentials clear Password through its property, so the bound field is
                // emptied too.
                if (!hub.SetHubCredentials(_username, _password, true))
                {
                    MessageBox.Show(Solbetia.Configuration.Properties.Resources.HubViewModel_ApplyHub_credentials_invalidated, Solbetia.Configuration.Properties.Resources.HubViewModel_ApplyHub_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Password = string.Empty;
                    bValid = false;
                }
                else if (String.IsNullOrEmpty(_username) || String.IsNullOrEmpty(_password))
                    bValid = false;
                else
                    MessageBox.Show(Solbetia.Configuration.Properties.Resources.HubViewModel_ApplyHub_credentials_validated, Solbetia.Configuration.Properties.Resources.HubViewModel_ApplyHub_Caption, MessageBoxButtons.OK, MessageBoxIcon.None);
                SetSaveToHubMode(bValid);

                // Passes 1 when the credentials are valid, otherwise 0.
                DxAPI.Application.EnableProjectRepository(bValid ? 0X1 : 0X0);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public bool SaveToHub
        {
            get { return _savetohub; }
            set
            {
                _savetohub = value;
                RaisePropertyChanged(() => SaveToHub);
            }
        }

        public int SaveTimer
        {
            get { return _savetimer; }
            set
            {
                _savetimer = value;
                RaisePropertyChanged(() => SaveTimer);
            }
        }

        /// <summary>
        /// Has no change notification; its value is set in LoadCore, and later changes would not
        /// reach the view.
        /// </summary>
        public bool ShowRepositorySaveOption { get; set; }

        public bool EnableRepositorySaveOption
        {
            get
            {
                return this._enableRepositorySaveOption;
            }

            set
            {
                this._enableRepositorySaveOption = value;
                RaisePropertyChanged(() => EnableRepositorySaveOption);
            }
        }
    }
}
