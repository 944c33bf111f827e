/*
 * Edits one Telnet/SSH credential held in a CliCredentialModel. LoadFromModel copies the model
 * into backing fields, reading the passwords through their getters, and validates User and
 * Password. Later edits go through the property setters, which re-validate those two fields.
 * SaveCommand writes the trimmed values back only when no validation errors remain, while
 * CancelCommand reloads from the model to discard edits. Both raise ItemDone, with different event
 * args. TextToDisplay summarises the saved user and enable password together with the currently
 * edited connection type.
 */
using DevExpress.Mvvm;
using NDEngine.General;
using NDEngine.Models;
using NDEngine.Utils;
using System;
using System.Collections.Generic;

namespace NDUIApp.WPF.ViewModels
{
    public class CliCredentialViewModel : ViewModelBaseWithErrorNitification, IReorderListItem
    {
        /// <summary>
        /// The model must be non-null, because LoadFromModel reads it straight away.
        /// </summary>
        public CliCredentialViewModel(CliCredentialModel cliCredentialModel)
        {
            this.CliCredentialModel = cliCredentialModel;

            LoadFromModel();

            SaveCommand = new DelegateCommand(OnSaveCommand);
            CancelCommand = new DelegateCommand(OnCancelCommand);
        }

        public CliCredentialModel CliCredentialModel { get; set; }

        /// <summary>
        /// The user and privilege marker come from the model, but the connection type comes from
        /// the edited field. Any type other than SSH is shown as Telnet. For example, user "admin"
        /// over SSH with an enable password gives "admin - SSH (Privileged)".
        /// </summary>
        public String TextToDisplay
        {
            get
            {
                string cliConnectionTypeAsText = (_cliConnectionType == CliConnectionTypeEnum.SSH ? "SSH" : "Telnet");
                String txt= CliCredentialModel.User + " - " + cliConnectionTypeAsText;

                if (!string.IsNullOrEmpty(CliCredentialModel.GetEnablePassword()))
                {
                    txt += " (Privileged)";
                }

                return txt;
            }
        }

        public override string Caption
        {
            get
            {
                return "Telnet/ SSH Credentials";
            }
        }

        /// <summary>
        /// Not validated, so any enum value is accepted.
        /// </summary>
        private CliConnectionTypeEnum _cliConnectionType;
        public CliConnectionTypeEnum CliConnectionType
        {
            get { return _cliConnectionType; }
            set
            {
                if (_cliConnectionType != value)
                {
                    _cliConnectionType = value;
                    RaisePropertyChanged("CliConnectionType");
                }
            }
        }

        private string _user;
        public string User
        {
            get
            {
                return _user;
            }

            set
            {
                if (_user != value)
                {
                    _user = value;
                    // Validation runs before the change notification, so the error state is
                    // already current when bindings re-read User.
                    ValidateProperty("User");
                    RaisePropertyChanged("User");
                }
            }
        }

        private string _password;
        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged("Password");
                    ValidateProperty("Password");
                }
            }
        }

        private string _enablePassword;
        /// <summary>
        /// No validation is done here: an empty value just means the credential is not shown as
        /// privileged.
        /// </summary>
        public string EnablePassword
        {
            get
            {
                return _enablePassword;
            }

            set
            {
                if (_enablePassword != value)
                {
                    _enablePassword = value;
                    RaisePropertyChanged("EnablePassword");
                }
            }
        }

        private int _retries;
        /// <summary>
        /// Retries and Timeout have no range checks in this class.
        /// </summary>
        public int Retries
        {
            get
            {
                return _retries;
            }
            set
            {
                if (_retries != value)
                {
                    _retries = value;
                    RaisePropertyChanged("Retries");
                }
            }
        }

        private int _timeout;
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                if (_timeout != value)
                {
                    _timeout = value;
                    RaisePropertyChanged("Timeout");
                }
            }
        }

        /// <summary>
        /// The sender is this item. The args are null after a save and CancelEventArgs(true) after
        /// a cancel, which lets listeners tell the two apart.
        /// </summary>
        public event EventHandler ItemDone;

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        /// <summary>
        /// Writes the backing fields directly so the setters do not validate and notify one by one.
        /// It then raises every property at once and validates the two required fields explicitly.
        /// </summary>
        public void LoadFromModel()
        {
            _user = CliCredentialModel.User;
            _password = CliCredentialModel.GetPassword(); ;
            _enablePassword = CliCredentialModel.GetEnablePassword();
            _cliConnectionType = CliCredentialModel.CliConnectionType;
            _retries = CliCredentialModel.Retries;
            _timeout = CliCredentialModel.Timeout;

            RaisePropertiesChanged("User", "Password", "EnablePassword", "CliConnectionType", "Retries", "Timeout");

            ValidateProperty("User");
            ValidateProperty("Password");
        }

        /// <summary>
        /// Values are trimmed before they are compared and stored, so " admin " against a stored
        /// "admin" counts as unchanged. Any exception is logged and reported as false.
        /// </summary>
        public bool SaveToModel()
        {
            try
            {
                if ((CliCredentialModel.User != _user?.Trim())
                    || (CliCredentialModel.GetPassword() != _password?.Trim())
                    || (CliCredentialModel.GetEnablePassword() != _enablePassword?.Trim())
                    || (CliCredentialModel.CliConnectionType != _cliConnectionType)
                   )
                {
                    // Set only when the user, password, enable password or connection type
                    // changes. Changing only Retries or Timeout keeps the Id.
                    CliCredentialModel.Id = -1;
                }

                CliCredentialModel.User = _user?.Trim();
                CliCredentialModel.SetPassword(_password?.Trim());
                CliCredentialModel.SetEnablePassword(_enablePassword?.Trim());
                CliCredentialModel.CliConnectionType = _cliConnectionType;
                CliCredentialModel.Retries = _retries;
                CliCredentialModel.Timeout = _timeout;

                // Raised because TextToDisplay reads the model, which has only now changed.
                RaisePropertiesChanged("TextToDisplay");
                
                return true;
            }
            catch(Exception exp)
            {
                _log.Error("Unable to save model", exp);
                return false;
            }
            
        }


        public void OnSaveCommand()
        {
            // The configuration is flagged as changed even when the save fails, and IsNewItem is
            // cleared in either case. Nothing is saved while validation errors remain.
            if (_errors.Count > 0)
            {
                return;
            }
            PocViewModel.ConfigChanged = true;
            if (SaveToModel())
            {
                if (ItemDone != null)
                {
                    ItemDone(this, null);
                }
            }
            IsNewItem = false;
        }

        public void OnCancelCommand()
        {
            // Reloading overwrites every edited field with the model's values.
            LoadFromModel();

            if (ItemDone != null)
            {
                ItemDone(this, new System.ComponentModel.CancelEventArgs(true));
            }
        }

        /// <summary>
        /// The property's old entry is removed first, so a field that has become valid loses its
        /// error. Whitespace-only input such as "   " trims to empty and fails. Property names
        /// other than User and Password only have their entry cleared.
        /// </summary>
        private void ValidateProperty(string propertyName)
        {
            _errors.Remove(propertyName);

            if ((propertyName == "User"))
            {
                if (string.IsNullOrEmpty(this.User?.Trim()))
                {
                    _errors[propertyName] = new List<string>() { "Username must contain at least 1 non whitespace character." };
                }
            }
            if ((propertyName == "Password"))
            {
                if (string.IsNullOrEmpty(this.Password?.Trim()))
                {
                    _errors[propertyName] = new List<string>() { "Password must contain at least 1 non whitespace character." };
                }
            }

            SetHasErrors();

            RaiseErrorsChanged(propertyName);
        }

    }


}
