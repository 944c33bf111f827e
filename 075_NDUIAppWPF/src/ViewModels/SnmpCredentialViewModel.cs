/*
 * Edits one SNMP credential through a working copy of its fields. LoadFromModel copies the model
 * into private fields, the bound properties change and validate only that copy, OnSaveCommand
 * writes it back through SaveToModel, and OnCancelCommand reloads it. Validation fills the
 * inherited _errors dictionary keyed by property name, and which properties are checked depends on
 * Version. SaveToModel sets the model Id to -1 when IsChanged finds a difference, before SaveBody
 * copies the fields. HostBasedSnmpCredentialViewModel adds a host name and port through the
 * virtual LoadFromModel, SaveBody, IsChanged and validation hooks.
 */
using DevExpress.Mvvm;
using NDEngine.General;
using NDEngine.Models;
using NDEngine.Utils;
using CSAWrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace NDUIApp.WPF.ViewModels
{
    [DebuggerDisplay("SNMPv{Version} Read: {CommunityRead} UserName {Username}")]
    public class SnmpCredentialViewModel : ViewModelBaseWithErrorNitification, IReorderListItem
    {
        #region fields

        /// <summary>
        /// The model this editor reads from and writes to; it is never replaced after construction,
        /// and the derived class casts it to HostBasedSnmpCredentialModel.
        /// </summary>
        internal readonly SnmpCredentialModel _snmpCredentialModel=null;
        private int _version;

        private string _communityRead;

        private SnmpV3AuthType _snmpV3AuthType;

        private SnmpV3EncType _snmpV3EncType;

        private string _username;

        private string _authenticationPassword;

        private string _privacyPassword;
        private int _bulkSize;
        private int _retries;
        private int _timeout;
        private int _port;
        #endregion

        /// <summary>
        /// LoadFromModel runs before the commands are created, and because it is virtual the
        /// derived override already runs here, before the derived constructor body.
        /// </summary>
        public SnmpCredentialViewModel(SnmpCredentialModel snmpCredentialModel)
        {
            _snmpCredentialModel = snmpCredentialModel;
            LoadFromModel();
            SaveCommand = new DelegateCommand(OnSaveCommand);
            CancelCommand = new DelegateCommand(OnCancelCommand);
        }

        #region events

        /// <summary>
        /// Raised after a successful save with null args, and after a cancel with a CancelEventArgs
        /// whose Cancel is true, so a listener can tell the two apart.
        /// </summary>
        public event EventHandler ItemDone;
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        #endregion

        #region properties

        /// <summary>
        /// The text comes from the saved model rather than the edited fields, while the case is
        /// chosen by the edited Version; SaveToModel raises its change after writing. Example: a
        /// saved v2 credential with community public reads "V2 public".
        /// </summary>
        public string TextToDisplay
        {
            get
            {
                switch (Version)
                {
                    case 1:
                    case 2:
                        return $"V{_snmpCredentialModel.Version} {_snmpCredentialModel.CommunityRead}";
                    case 3:
                        return $"V{_snmpCredentialModel.Version} {_snmpCredentialModel.Username} {_snmpCredentialModel.SnmpV3AuthType}";
                    default:
                        return "Invalid SNMP Version";
                }
            }
        }

        public override string Caption
        {
            get
            {
                return "SNMP Credentials";
            }
        }

        /// <summary>
        /// A version change also changes which fields are required, so the three IsSnmpV flags are
        /// notified and the whole form is revalidated.
        /// </summary>
        public int Version
        {
            get => _version; set
            {
                if (_version != value)
                {
                    _version = value;
                    RaisePropertiesChanged(nameof(Version), nameof(IsSnmpV1), nameof(IsSnmpV2), nameof(IsSnmpV3));
                    ValidateAll();
                }
            }
        }
        //Add Port

        public int Port
        {
            // Port is checked only by the host-based ValidateAllLogic and written to the model
            // only by the host-based SaveBody.
            get => _port; set
            {
                if (_port != value)
                {
                    _port = value;
                    RaisePropertiesChanged(nameof(Port));
                    ValidateAll();
                }
            }
        }


        public bool IsSnmpV1
        {
            // Setting a flag to true selects that version. Setting a currently true flag to false
            // assigns the same number again, which the Version setter ignores.
            get => (Version == 1); set { if (IsSnmpV1 != value) Version = 1; }
        }

        public bool IsSnmpV2
        {
            get => (Version == 2); set { if (IsSnmpV2 != value) Version = 2; }
        }

        public bool IsSnmpV3
        {
            get => (Version == 3); set { if (IsSnmpV3 != value) Version = 3; }
        }

        public string CommunityRead
        {
            get => _communityRead; set
            {
                // The error for this field is recomputed before PropertyChanged is raised.
                if (_communityRead != value)
                {
                    _communityRead = value;
                    ValidateProperty(nameof(CommunityRead));
                    RaisePropertyChanged(nameof(CommunityRead));
                }
            }
        }

        public SnmpV3AuthType SnmpV3AuthType
        {
            get => _snmpV3AuthType; set
            {
                if (_snmpV3AuthType != value)
                {
                    // Switching the authentication type can make the authentication password
                    // required or optional, so that field is revalidated rather than this one.
                    _snmpV3AuthType = value;
                    ValidateProperty(nameof(AuthenticationPassword));
                    RaisePropertyChanged(nameof(SnmpV3AuthType));
                }
            }
        }

        public SnmpV3EncType SnmpV3EncType
        {
            get => _snmpV3EncType; set
            {
                if (_snmpV3EncType != value)
                {
                    // Switching the encryption type can make the privacy password required or
                    // optional, so that field is revalidated.
                    _snmpV3EncType = value;
                    ValidateProperty(nameof(PrivacyPassword));
                    RaisePropertyChanged(nameof(SnmpV3EncType));
                }
            }
        }

        public string Username
        {
            get => _username; set
            {
                if (_username != value)
                {
                    _username = value;
                    ValidateProperty(nameof(Username));
                    RaisePropertyChanged(nameof(Username));
                }
            }
        }

        public string AuthenticationPassword
        {
            get => _authenticationPassword; set
            {
                if (_authenticationPassword != value)
                {
                    _authenticationPassword = value;
                    ValidateProperty(nameof(AuthenticationPassword));
                    RaisePropertyChanged(nameof(AuthenticationPassword));
                }
            }
        }

        public string PrivacyPassword
        {
            get => _privacyPassword; set
            {
                if (_privacyPassword != value)
                {
                    _privacyPassword = value;
                    ValidateProperty(nameof(PrivacyPassword));
                    RaisePropertyChanged(nameof(PrivacyPassword));
                }
            }
        }

        /// <summary>
        /// BulkSize, Retries and Timeout have no validation rules and only raise notifications.
        /// </summary>
        public int BulkSize
        {
            get => _bulkSize; set { if (_bulkSize != value) { _bulkSize = value; RaisePropertyChanged(nameof(BulkSize)); } }
        }

        public int Retries
        {
            get => _retries; set {
                if (_retries != value)
                {
                    _retries = value;
                    RaisePropertyChanged(nameof(Retries));
                }
            }
        }

        public int Timeout
        {
            get => _timeout; set
            {
                if (_timeout != value)
                { _timeout = value; RaisePropertyChanged(nameof(Timeout)); }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Fields are written directly so no per-property validation runs during the copy; one
        /// batch notification and ValidateAll follow. Port is loaded only by the host-based
        /// override.
        /// </summary>
        public virtual void LoadFromModel()
        {
            _version = _snmpCredentialModel.Version;
            _communityRead = _snmpCredentialModel.CommunityRead;
            _snmpV3AuthType = _snmpCredentialModel.SnmpV3AuthType;
            _snmpV3EncType = _snmpCredentialModel.SnmpV3EncType;
            _username = _snmpCredentialModel.Username;

            _authenticationPassword = _snmpCredentialModel.GetAuthenticationPassword();
            _privacyPassword = _snmpCredentialModel.GetPrivacyPassword();

            _bulkSize = _snmpCredentialModel.BulkSize;
            _retries = _snmpCredentialModel.Retries;

            _timeout = _snmpCredentialModel.Timeout;

            RaisePropertiesChanged(
                nameof(Version), nameof(CommunityRead), nameof(SnmpV3AuthType),
                nameof(SnmpV3EncType), nameof(Username), nameof(AuthenticationPassword),
                nameof(PrivacyPassword), nameof(BulkSize), nameof(Retries), nameof(Timeout));
            ValidateAll();
        }

       /// <summary>
       /// If the model throws, the error is logged and false is returned, so ItemDone is not
       /// raised; any fields written before the exception remain written.
       /// </summary>
       public bool SaveToModel()
        {
            try
            {
                // IsChanged must run before SaveBody, because it compares the model with the
                // edited fields and would find no difference after the copy.
                if (IsChanged())
                    _snmpCredentialModel.Id = -1;//need to update DW
                SaveBody();
                RaisePropertiesChanged(nameof(TextToDisplay));
                return true;
            }
            catch (Exception e)
            {
                _log.Error("Unable to save model", e);
            }
            return false;
        }

        protected virtual void SaveBody()
        {
            _snmpCredentialModel.Version = _version;
            // The community and both passwords are trimmed when saved, matching the trimmed
            // comparisons in IsChanged, while the username is stored as typed.
            _snmpCredentialModel.CommunityRead = _communityRead?.Trim(); ;
            _snmpCredentialModel.SnmpV3AuthType = _snmpV3AuthType;
            _snmpCredentialModel.SnmpV3EncType = _snmpV3EncType;
            _snmpCredentialModel.Username = _username;

            _snmpCredentialModel.SetAuthenticationPassword(_authenticationPassword?.Trim());
            _snmpCredentialModel.SetPrivacyPassword(_privacyPassword?.Trim()); ;

            _snmpCredentialModel.BulkSize = _bulkSize;
            _snmpCredentialModel.Retries = _retries;
            _snmpCredentialModel.Timeout = _timeout;


        }

        /// <summary>
        /// Compares only the fields that matter for the current version: v1 and v2 check the
        /// community; v3 checks the username, both types and both passwords. Bulk size, retries and
        /// timeout never count. Example: changing only Timeout on a v2 credential returns false, so
        /// the Id is kept.
        /// </summary>
        protected virtual bool IsChanged()
        {
            if (_snmpCredentialModel.Version != _version)
                return true;

            if (IsSnmpV1 || IsSnmpV2)
            {
                if (_snmpCredentialModel.CommunityRead !=  _communityRead?.Trim())
                    return true;
            }
            else if (IsSnmpV3)
            {
                if ((_snmpCredentialModel.Username != _username)
                    || _snmpCredentialModel.SnmpV3AuthType != _snmpV3AuthType
                     || _snmpCredentialModel.SnmpV3EncType != _snmpV3EncType)
                {
                    return true;
                }

                if (_snmpCredentialModel.GetAuthenticationPassword() !=  _authenticationPassword?.Trim())
                    return true;

                if (_snmpCredentialModel.GetPrivacyPassword() != _privacyPassword?.Trim())
                    return true;

            }

            return false;

        }

        /// <summary>
        /// Once validation passes, the shared ConfigChanged flag is set even if the save then
        /// fails, and IsNewItem is cleared either way.
        /// </summary>
        public void OnSaveCommand()
        {
            // Nothing is saved while validation errors remain.
            if (_errors.Count > 0)
            {
                return;
            }
            PocViewModel.ConfigChanged = true;
            if (SaveToModel() && ItemDone != null)
            {
                ItemDone.Invoke(this, null);

            }

            IsNewItem = false;
        }

        /// <summary>
        /// Discards edits by reloading the model, which also recomputes the errors, then signals a
        /// cancel.
        /// </summary>
        public void OnCancelCommand()
        {
            LoadFromModel();

            if (ItemDone != null)
                ItemDone.Invoke(this, new CancelEventArgs(true));
        }


        /// <summary>
        /// The old error is removed first, so the logic only needs to add one when the value is
        /// invalid; HasErrors and ErrorsChanged then reflect the result.
        /// </summary>
        protected void ValidateProperty(string propertyName)
        {
            _errors.Remove(propertyName);

            ValidatePropertyLogic(propertyName);

            SetHasErrors();

            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Each branch records at most one message, a valid value leaves no entry, and unknown
        /// names do nothing. Text that is only whitespace trims to empty, so a community of two
        /// spaces fails.
        /// </summary>
        protected virtual void ValidatePropertyLogic(string propertyName)
        {
            if (nameof(CommunityRead) == propertyName)
            {
                if (string.IsNullOrEmpty(CommunityRead?.Trim()))
                {
                    _errors[propertyName] = new List<string> { "Community must contain at least 1 non whitespace character." };
                    return;

                }
            }
            else if (nameof(Username) == propertyName)
            {
                if (string.IsNullOrEmpty(Username?.Trim()))
                {
                    _errors[propertyName] = new List<string> { "Username must contain at least 1 non whitespace character." };
                    return;

                }
            }
            else if (nameof(AuthenticationPassword) == propertyName)
            {
                // When the authentication type is None the password is optional, so an empty value
                // records no error.
                if (SnmpV3AuthType != SnmpV3AuthType.None)
                {
                    if (string.IsNullOrEmpty(AuthenticationPassword?.Trim()))
                    {
                        _errors[propertyName] = new List<string> { "The authentication password must contain at least 1 non whitespace character." };
                        return;

                    }
                }
            }
            else if (nameof(PrivacyPassword) == propertyName)
            {
                if (SnmpV3EncType != SnmpV3EncType.None)
                {
                    if (string.IsNullOrEmpty(PrivacyPassword?.Trim()))
                    {
                        _errors[propertyName] = new List<string> { "The security phrase must contain at least 1 non whitespace characters." };
                        return;

                    }
                }
            } 
            else if (nameof(Port) == propertyName)
            {
                // Zero and negative values fail; any positive int passes.
                if (_port <= 0)
                {
                    _errors[propertyName] = new List<string> { "Port Should be psitive value." };
                    return;

                }
            }

        }


        /// <summary>
        /// Clearing first drops errors for fields that no longer apply, such as a community error
        /// left over after switching to v3.
        /// </summary>
        protected void ValidateAll()
        {
            _errors.Clear();
            ValidateAllLogic();
        }

        protected virtual void ValidateAllLogic()
        {
            // Versions other than 1, 2 or 3 validate nothing here.
            if (IsSnmpV1 || IsSnmpV2)
                ValidateProperty(nameof(CommunityRead));
            else if (IsSnmpV3)
            {
                ValidateProperty(nameof(Username));
                ValidateProperty(nameof(AuthenticationPassword));
                ValidateProperty(nameof(PrivacyPassword));

            }

        }



        #endregion


    }

    /// <summary>
    /// Adds a target host name and port to an SNMP credential; each override calls the base first
    /// and then handles the extra fields.
    /// </summary>
    public class HostBasedSnmpCredentialViewModel : SnmpCredentialViewModel
    {
        #region fields

        private string _HostName;
        #endregion
        #region constructors

        public HostBasedSnmpCredentialViewModel(HostBasedSnmpCredentialModel snmpCredentialModel) : base(snmpCredentialModel)
        {
            // Port and HostName are set through their properties, which validates and notifies
            // them; the override of LoadFromModel called from the base constructor has already
            // loaded them once.
            LoadHostBasedParams(snmpCredentialModel);
        }

        private void LoadHostBasedParams(HostBasedSnmpCredentialModel snmpCredentialModel)
        {
            Port = snmpCredentialModel.GetPort();
            HostName = snmpCredentialModel.GetHostName();
        }

        #endregion






        #region methods

        
        public string HostName
        {
            get => _HostName; set
            {
                if (value != _HostName)
                {
                    _HostName = value;
                    ValidateProperty(nameof(HostName));
                    RaisePropertiesChanged(nameof(HostName));

                }
            }
        }

        public override void  LoadFromModel()
        {
            base.LoadFromModel();

            // The cast yields null for a plain SnmpCredentialModel, in which case the host fields
            // are left as they are.
            var m = _snmpCredentialModel as HostBasedSnmpCredentialModel;
            if (m != null)
            {
                LoadHostBasedParams(m);
            }
            // This runs again because the base ValidateAll ran before the host fields were loaded.
            ValidateAll();
        }

        protected override bool IsChanged()
        {
            if (base.IsChanged())
                return true;

            var m = _snmpCredentialModel as HostBasedSnmpCredentialModel;
            // Port and host name differences count only when the model is host-based, and like the
            // base fields they make SaveToModel set the Id to -1.
            return m != null && (Port != m.GetPort() ||
                HostName != m.GetHostName());
        }

        protected override void SaveBody()
        {
            base.SaveBody();
            // Port is written through the base model type before the cast, so it is saved for any
            // model; the host name needs the host-based type.
            _snmpCredentialModel.Port = Port;
            var m = _snmpCredentialModel as HostBasedSnmpCredentialModel;
            if (m != null)
            {
                m.HostName = _HostName;
            }
        }

        protected override void ValidatePropertyLogic(string propertyName)
        {
            base.ValidatePropertyLogic( propertyName);
            if (nameof(HostName) == propertyName)
            {
                if (string.IsNullOrEmpty(HostName?.Trim()))
                {
                    _errors[propertyName] = new List<string> { "Host name could not be empty." };
                    return;

                }
            }
        }

        /// <summary>
        /// Port and HostName are validated for every version, after the version-specific checks.
        /// </summary>
        protected override void ValidateAllLogic()
        {
            base.ValidateAllLogic();
            ValidateProperty(nameof(Port));
            ValidateProperty(nameof(HostName));
        }


        #endregion
    }


}
