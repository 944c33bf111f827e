/*
 * Presents the vendor settings kept in a VendorSpecificCiscoModel as bindable properties, most of
 * them thin pass-throughs that write to the model and notify their own name. The service settings
 * form a chain: ServicesProgram, AdvancedHW, OnsiteFieldEngineer and SoftwareApplicationUpgrade
 * each have an option list. Setting one value rebuilds the next list, which may fill an empty
 * value and so rebuild the list after it. InitCCWOptions either loads those lists from the model
 * or, without a valid services connection, shows only the stored values. InitCCWServices, the
 * OverrideCCW setter and ApplyCisco end by re-raising the service notifications so the view
 * rereads what they changed.
 */
using DaldeTix;
using System;
using System.Collections.ObjectModel;
using Solbetia.Configuration.Models;
using Solbetia.Configuration.Commands;
using static Solbetia.Configuration.Core.consts;
using System.Windows.Forms;
using System.IO;
using System.Windows.Threading;
using Solbetia.Configuration.Properties;


namespace Solbetia.Configuration.ViewModel
{
    public class VendorSpecificCiscoViewModel : OptionControlBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and shared by every property; all the option lists below are
        /// filled from it.
        /// </summary>
        private VendorSpecificCiscoModel _model;

        /// <summary>
        /// Created on the first read of Apply and reused afterwards.
        /// </summary>
        private RelayCommand _applyCommand;

        /// <summary>
        /// The country and message level lists are filled once, on first read. The four service
        /// lists are replaced whole by the Init methods, which is why their properties have
        /// notifying setters.
        /// </summary>
        private ObservableCollection<string> _countryOptions, _messageLevelOptions, _servicesProgramOptions,
            _advancedHWOptions, _onsiteFieldEngineerOptions, _softwareApplicationUpgradeOptions;

        #endregion

        public override string MainTitleImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.ciscoLogo); }
        }

        public override string TabDescription
        {
            get { return string.Empty; }
        }

        public string CredentialsImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.User_login); }
        }

        public string UserName
        {
            get { return _model.UserName; }
            set
            {
                _model.UserName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Password
        {
            get { return _model.Password; }
            set
            {
                _model.Password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public int LoginTimeOut
        {
            get { return _model.LoginTimeOut; }
            set
            {
                _model.LoginTimeOut = value;
                RaisePropertyChanged(() => LoginTimeOut);
            }
        }

        /// <summary>
        /// Read-only, with no notification of its own; the view learns its value only through the
        /// sweep in LoadCore.
        /// </summary>
        public bool ShowCommerseSection { get { return _model.ShowCommerseSection; } }

        public string CCWOrderingSystemImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.ciscoLogo); }
        }

        public bool UploadEstimateChecked
        {
            get { return _model.UploadEstimateChecked; }
            set
            {
                _model.UploadEstimateChecked = value;
                // if upload is checked also check upgrade to flex
                // it will be enabled at this point
                IsCheckOrderingSystemFlex = value;
                IsEnableOrderingSystemFlex = value;
                RaisePropertyChanged(() => UploadEstimateChecked);
            }
        }

        public bool UploadConfigSetChecked
        {
            get { return _model.UploadConfigSetChecked; }
            set
            {
                _model.UploadConfigSetChecked = value;
                RaisePropertyChanged(() => UploadConfigSetChecked);
            }
        }

        public string ProjectPreferencesImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.preferences); }
        }

        public bool EnableLearningCreditsCalculations
        {
            get { return _model.EnableELEarning; }
            set
            {
                _model.EnableELEarning = value;
                RaisePropertyChanged(() => EnableLearningCreditsCalculations);
            }
        }

        public bool EnableEDeliveryReplacement
        {
            get { return _model.EnableEDelivery; }
            set
            {
                _model.EnableEDelivery = value;
                RaisePropertyChanged(() => EnableEDeliveryReplacement);
            }
        }

        public bool ExplodeBundle
        {
            get { return _model.ExplodeBundle; }
            set
            {
                _model.ExplodeBundle = value;
                RaisePropertyChanged(() => ExplodeBundle);
            }
        }

        /// <summary>
        /// DefaultAssemblyView and DefaultCOREView are two faces of one model flag, one the
        /// negation of the other. Each setter raises both names so a pair of radio buttons stays in
        /// step. For example, setting DefaultCOREView to true stores false in DefaultAssemblyView
        /// and refreshes both buttons.
        /// </summary>
        public bool DefaultAssemblyView
        {
            get { return _model.DefaultAssemblyView; }
            set
            {
                _model.DefaultAssemblyView = value;
                RaisePropertyChanged(() => DefaultAssemblyView);
                RaisePropertyChanged(() => DefaultCOREView);
            }
        }
        public bool DefaultCOREView
        {
            get { return !_model.DefaultAssemblyView; }
            set
            {
                _model.DefaultAssemblyView = !value;
                RaisePropertyChanged(() => DefaultAssemblyView);
                RaisePropertyChanged(() => DefaultCOREView);
            }
        }

        public bool EnableLMS
        {
            get { return _model.EnableLMS; }
            set
            {
                _model.EnableLMS = value;
                RaisePropertyChanged(() => EnableLMS);
            }
        }

        public string PricesAndServicesUpdatesImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.pricing); }
        }

        public int ExpirationNotification
        {
            get { return _model.ExpirationNotification; }
            set
            {
                _model.ExpirationNotification = value;
                RaisePropertyChanged(() => ExpirationNotification);
            }
        }

        public string InstallCountryImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Languages); }
        }

        /// <summary>
        /// Built from the model on first read and then cached. A later Load does not rebuild it,
        /// because the field is only filled while it is null.
        /// </summary>
        public ObservableCollection<string> CountryOptions
        {
            get
            {
                if (_countryOptions == null)
                {
                    _countryOptions = new ObservableCollection<string>(_model.GetInstallCountryOptionsList());
                }

                return _countryOptions;
            }
        }

        public string InstallCountry
        {
            get { return _model.InstallCountry; }
            set
            {
                _model.InstallCountry = value;
                RaisePropertyChanged(() => InstallCountry);
            }
        }

        public string AutoAttachImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Connect); }
        }

        public bool AutoAttachChecked
        {
            get
            {
                return _model.AutoAttachChecked;
            }
            set
            {
                _model.AutoAttachChecked = value;
                RaisePropertyChanged(() => AutoAttachChecked);
            }
        }

        public string MessageLevelImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Red_flag); }
        }

        /// <summary>
        /// Cached the same way as CountryOptions, so it is fetched from the model only once.
        /// </summary>
        public ObservableCollection<string> MessageLevelOptions
        {
            get
            {
                if (_messageLevelOptions == null)
                {
                    _messageLevelOptions = new ObservableCollection<string>(_model.GetMessagesLevelOptionsList());
                }

                return _messageLevelOptions;
            }
        }

        public string MessageLevel
        {
            get { return _model.MessageLevel; }
            set
            {
                _model.MessageLevel = value;
                RaisePropertyChanged(() => MessageLevel);
            }
        }

        public string OverrideCCWImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.VendorCCW); }
        }

        public bool OverrideCCW
        {
            get { return _model.OverrideCCW; }
            set
            {

                // Only switching the override on asks for confirmation; switching it off goes
                // straight through. On Cancel the setter returns before touching the model, so no
                // reload, list rebuild or notification takes place.
                if (value)
                {
                    // give the config user a chance to step back (it may overwrite any values)
                    if (MessageBox.Show(MSG_WARNING_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS,
                                        "Solbetia DesignXpert",
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        return;
                }

                // The order matters. The flag is stored first, then the service data is reloaded
                // under it, then the option lists are rebuilt from the reloaded data. Last, every
                // service property is re-notified, including OverrideCCW itself.
                _model.SetOverrideCCW(value);
                _model.ReloadCCWData();

                InitCCWOptions();

                RaiseCCWPropertiesChanged();
            }

        }

        /// <summary>
        /// Replaced as a whole by InitCCWOptions and InitServicesProgramOptions. The setter
        /// notifies so the bound list control picks up the new collection object.
        /// </summary>
        public ObservableCollection<string> ServicesProgramOptions
        {
            get { return _servicesProgramOptions; }
            set
            {
                _servicesProgramOptions = value;
                RaisePropertyChanged(() => ServicesProgramOptions);
            }
        }

        public string ServicesProgram
        {
            get { return _model.ServicesProgram; }
            set
            {
                _model.ServicesProgram = value;
                // Rebuilds the next list in the chain before notifying. By the time the view
                // rereads ServicesProgram, the AdvancedHW options already match it.
                InitAdvancedHWOptions();
                RaisePropertyChanged(() => ServicesProgram);
            }
        }


        public ObservableCollection<string> AdvancedHWOptions
        {
            get { return _advancedHWOptions; }
            set
            {
                _advancedHWOptions = value;
                RaisePropertyChanged(() => AdvancedHWOptions);
            }
        }

        public string AdvancedHW
        {
            get { return _model.AdvancedHW; }
            set
            {
                // Same pattern one step down: the AdvancedHW value drives the onsite engineer
                // option list.
                _model.AdvancedHW = value;
                InitOnsiteFieldEngineerOptions();
                RaisePropertyChanged(() => AdvancedHW);
            }
        }


        public ObservableCollection<string> OnsiteFieldEngineerOptions
        {
            get { return _onsiteFieldEngineerOptions; }
            set
            {
                _onsiteFieldEngineerOptions = value;
                RaisePropertyChanged(() => OnsiteFieldEngineerOptions);
            }
        }

        public string OnsiteFieldEngineer
        {
            get { return _model.OnsiteFieldEngineer; }
            set
            {
                _model.OnsiteFieldEngineer = value;
                // The last link that rebuilds a list; the SoftwareApplicationUpgrade setter
                // rebuilds nothing further.
                InitSoftwareApplicationUpgradeOptions();
                RaisePropertyChanged(() => OnsiteFieldEngineer);
            }
        }

        public ObservableCollection<string> SoftwareApplicationUpgradeOptions
        {
            get { return _softwareApplicationUpgradeOptions; }
            set
            {
                _softwareApplicationUpgradeOptions = value;
                RaisePropertyChanged(() => SoftwareApplicationUpgradeOptions);
            }
        }

        public string SoftwareApplicationUpgrade
        {
            get { return _model.SoftwareApplicationUpgrade; }
            set
            {
                _model.SoftwareApplicationUpgrade = value;
                RaisePropertyChanged(() => SoftwareApplicationUpgrade);
            }
        }

        public int Duration
        {
            get { return _model.Duration; }
            set
            {
                _model.Duration = value;
                RaisePropertyChanged(() => Duration);
            }
        }

        public bool IsCheckOrderingSystemFlex
        {
            get { return _model.IsCheckOrderingSystemFlex; }
            set
            {
                _model.IsCheckOrderingSystemFlex = value;
                // Unchecking raises any Duration below 12 to 12: a Duration of 3 becomes 12, while
                // 24 stays 24. Checking leaves Duration alone. The Duration setter notifies before
                // this property does.
                if (!value && Duration < 12) Duration = 12;
                RaisePropertyChanged(() => IsCheckOrderingSystemFlex);
            }
        }

        public bool IsEnableOrderingSystemFlex
        {
            get { return _model.IsEnableOrderingSystemFlex; }
            set
            {
                _model.IsEnableOrderingSystemFlex = value;
                RaisePropertyChanged(() => IsEnableOrderingSystemFlex);
            }
        }

        public RelayCommand Apply
        {
            get
            {
                if (_applyCommand == null)
                {
                    // The command is enabled only while CanExecuteApplyCisco finds both a user
                    // name and a password.
                    _applyCommand = new RelayCommand(param => this.ApplyCisco(), param => this.CanExecuteApplyCisco());
                }

                return _applyCommand;
            }
        }

        public VendorSpecificCiscoViewModel()
        {
            _model = new VendorSpecificCiscoModel();
        }

        protected override void LoadCore()
        {
            // Fills the model, then notifies every public property, inherited ones included, so
            // the view rereads all values. The four service option lists are not built here;
            // InitCCWServices or the OverrideCCW setter builds them.
            _model.Load();

            foreach (var p in typeof(VendorSpecificCiscoViewModel).GetProperties())
            {
                this.RaisePropertyChanged(p.Name);
            }
        }

        /// <summary>
        /// Public entry point for setting up the service lists. The model prepares its service data
        /// first, then the lists are built from that data and the service properties are
        /// re-notified.
        /// </summary>
        public void InitCCWServices()
        {
            _model.InitCCWServices();
            InitCCWOptions();

            RaiseCCWPropertiesChanged();
        }

        public override bool ApprovalExecute()
        {
            // Returns the model's Save result unchanged.
            bool saved = _model.Save();

            return saved;
        }

        public override bool CancelExecute()
        {
            // Hands undo to the model and passes back its result.
            return _model.Cancel();
        }

        public void ApplyCisco()
        {
            // After the model applies, only the service-related properties and Duration are
            // re-notified, not the whole property set.
            _model.Apply();

            RaiseCCWPropertiesChanged();
        }

        private void InitCCWOptions()
        {
            // Without a valid connection, each list holds just the value already stored. A stored
            // value therefore gives a one-item list containing only it, so the combo box still
            // shows the saved choice. The values themselves are not changed.
            if (!_model.ValidCiscoCCWServicesConnection)
            {
                ServicesProgramOptions = new ObservableCollection<string>();
                ServicesProgramOptions.Add(_model.ServicesProgram);

                AdvancedHWOptions = new ObservableCollection<string>();
                AdvancedHWOptions.Add(_model.AdvancedHW);

                OnsiteFieldEngineerOptions = new ObservableCollection<string>();
                OnsiteFieldEngineerOptions.Add(_model.OnsiteFieldEngineer);

                SoftwareApplicationUpgradeOptions = new ObservableCollection<string>();
                SoftwareApplicationUpgradeOptions.Add(_model.SoftwareApplicationUpgrade);
            }
            else
            {
                // With a valid connection, the lists are filled from the model in chain order.
                InitCCWOptionsValues();
            }
        }


        /// <summary>
        /// Runs from the top of the chain down. Each value setter may itself rebuild the next list,
        /// so one list can be built twice in one pass. For example, with ServicesProgram empty,
        /// InitServicesProgramOptions sets it, that setter rebuilds AdvancedHWOptions, and the next
        /// line here rebuilds it again.
        /// </summary>
        private void InitCCWOptionsValues()
        {
            InitServicesProgramOptions();

            InitAdvancedHWOptions();

            InitOnsiteFieldEngineerOptions();

            InitSoftwareApplicationUpgradeOptions();
        }

        private void InitSoftwareApplicationUpgradeOptions()
        {
            // Needs the model to return at least one option, since an empty value is filled from
            // index 0. A non-empty value is kept as it is, whether or not the new list contains
            // it.
            SoftwareApplicationUpgradeOptions = new ObservableCollection<string>(_model.GetSoftwareAppUpgradeOptionsList());
            if (String.IsNullOrEmpty(SoftwareApplicationUpgrade))
            {
                SoftwareApplicationUpgrade = SoftwareApplicationUpgradeOptions[0];
            }
        }

        private void InitOnsiteFieldEngineerOptions()
        {
            OnsiteFieldEngineerOptions = new ObservableCollection<string>(_model.GetOnsiteFieldEngineerOptionsList());
            // An empty value takes the first option and, through the OnsiteFieldEngineer setter,
            // rebuilds the software upgrade list. A value that is already filled stops the chain
            // here.
            if (String.IsNullOrEmpty(OnsiteFieldEngineer))
            {
                OnsiteFieldEngineer = OnsiteFieldEngineerOptions[0];
            }
        }

        private void InitAdvancedHWOptions()
        {
            AdvancedHWOptions = new ObservableCollection<string>(_model.GetAdvancedHWOptionsList());
            // An empty AdvancedHW takes the first option, which rebuilds the onsite engineer list
            // through its setter. A filled value leaves the lower lists as they were.
            if (String.IsNullOrEmpty(AdvancedHW))
            {
                AdvancedHW = AdvancedHWOptions[0];
            }
        }

        private void InitServicesProgramOptions()
        {
            ServicesProgramOptions = new ObservableCollection<string>(_model.GetServicesProgramOptionsList());
            // An empty ServicesProgram takes the first option, which through its setter rebuilds
            // the AdvancedHW list and may continue down the chain.
            if (String.IsNullOrEmpty(ServicesProgram))
            {
                ServicesProgram = ServicesProgramOptions[0];
            }
        }

        public bool CanExecuteApplyCisco()
        {
            // A user name or password made only of whitespace counts as missing.
            return !string.IsNullOrWhiteSpace(UserName) && !string.IsNullOrWhiteSpace(Password);
        }

        /// <summary>
        /// Raises only the override flag, the four service values with their option lists, and
        /// Duration; the other properties are not re-notified.
        /// </summary>
        private void RaiseCCWPropertiesChanged()
        {
            RaisePropertyChanged(() => OverrideCCW);
            RaisePropertyChanged(() => ServicesProgram);
            RaisePropertyChanged(() => ServicesProgramOptions);
            RaisePropertyChanged(() => AdvancedHW);
            RaisePropertyChanged(() => AdvancedHWOptions);
            RaisePropertyChanged(() => OnsiteFieldEngineer);
            RaisePropertyChanged(() => OnsiteFieldEngineerOptions);
            RaisePropertyChanged(() => SoftwareApplicationUpgrade);
            RaisePropertyChanged(() => SoftwareApplicationUpgradeOptions);
            RaisePropertyChanged(() => Duration);
        }

        public override void HelpExecute()
        {
            HelpManager.RunHelp("Vendor Specific");
        }
    }
}
