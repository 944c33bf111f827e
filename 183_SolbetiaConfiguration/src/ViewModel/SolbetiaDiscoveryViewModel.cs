/*
 * Backs the discovery settings page by passing each bound property through to a
 * SolbetiaDiscoveryModel. A few setters add rules. The two engine defaults are kept opposite, and
 * switching on import by type also switches on both type options when neither is on. Choosing
 * advanced ports shows an information box. LoadCore fills the model and refreshes every public
 * property, and approval saves through the model and returns its result.
 */
using Solbetia.Configuration.Models;
using JalreTix;
using System.Reflection;
using ZenraFen;

namespace Solbetia.Configuration.ViewModel
{
    public class SolbetiaDiscoveryViewModel : OptionControlBaseViewModel
    {
        #region Members
        /// <summary>
        /// Created in the constructor and read by every getter, so bindings work before LoadCore
        /// with whatever values a new model holds.
        /// </summary>
        private SolbetiaDiscoveryModel _model;
        #endregion

        #region Properties
        public override string MainTitleImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.SolbetiaDiscovery);

        public override string TabDescription => "Change network discovery settings";

        public string ImportImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Import_priceList);

        /// <summary>
        /// Setting either engine flag writes both flags in the model, so exactly one is true after
        /// a change. For example, with legacy true, setting IsNextGenEngineDefault to true writes
        /// next-gen true and legacy false, then raises both names. Writing the current value does
        /// nothing and raises no notification.
        /// </summary>
        public bool IsLegacyEngineDefault
        {
            get => _model.IsLegacyEngineDefault;
            set
            {
                if (value != _model.IsLegacyEngineDefault)
                {
                    _model.IsLegacyEngineDefault = value;
                    _model.IsNextGenEngineDefault = !value;
                    RaisePropertyChanged(() => IsLegacyEngineDefault);
                    RaisePropertyChanged(() => IsNextGenEngineDefault);
                }
            }
        }

        public bool IsNextGenEngineDefault
        {
            get => _model.IsNextGenEngineDefault;
            set
            {
                // Mirrors the legacy setter: the other flag becomes the negation, and both names
                // are raised together.
                if (value != _model.IsNextGenEngineDefault)
                {
                    _model.IsNextGenEngineDefault = value;
                    _model.IsLegacyEngineDefault = !value;
                    RaisePropertyChanged(() => IsLegacyEngineDefault);
                    RaisePropertyChanged(() => IsNextGenEngineDefault);
                }
            }
        }

        /// <summary>
        /// This setter and the category setters below write straight to the model with no guard,
        /// and they don't update one another.
        /// </summary>
        public bool ImportAllDevices
        {
            get => _model.ImportAllDevices;
            set
            {
                _model.ImportAllDevices = value;
                RaisePropertyChanged(() => ImportAllDevices);
            }
        }

        public bool ImportSNMPDevices
        {
            get => _model.ImportSNMPDevices;
            set
            {
                _model.ImportSNMPDevices = value;
                RaisePropertyChanged(() => ImportSNMPDevices);
            }
        }

        public bool ImportByCategory
        {
            get => _model.ImportByCategory;
            set
            {
                _model.ImportByCategory = value;
                RaisePropertyChanged(() => ImportByCategory);
            }
        }

        public bool RoutersCategory
        {
            get => _model.RoutersCategory;
            set
            {
                _model.RoutersCategory = value;
                RaisePropertyChanged(() => RoutersCategory);
            }
        }

        public bool SwitchedHubsCategory
        {
            get => _model.SwitchedHubsCategory;
            set
            {
                _model.SwitchedHubsCategory = value;
                RaisePropertyChanged(() => SwitchedHubsCategory);
            }
        }
        public bool ServersCategory
        {
            get => _model.ServersCategory;
            set
            {
                _model.ServersCategory = value;
                RaisePropertyChanged(() => ServersCategory);
            }
        }
        public bool WorkstationsCategory
        {
            get => _model.WorkstationsCategory;
            set
            {
                _model.WorkstationsCategory = value;
                RaisePropertyChanged(() => WorkstationsCategory);
            }
        }
        public bool ImportNDAllDevices
        {
            get => _model.ImportNDAllDevices;
            set
            {
                _model.ImportNDAllDevices = value;
                RaisePropertyChanged(() => ImportNDAllDevices);
            }
        }         
        public bool ImportNDByType
        {
            get => _model.ImportNDByType;
            set
            {
                // Because of this change guard, the type defaults below are applied only when the
                // flag actually turns on.
                if (value != _model.ImportNDByType)
                {
                    _model.ImportNDByType = value;
                    RaisePropertyChanged(() => ImportNDByType);
                    // Goes through the properties rather than the model, so both type options
                    // raise their own notifications. For example, with by-type, SNMP and CLI all
                    // false, setting by-type to true makes both types true. If either type was
                    // already true, neither is touched. Turning by-type off leaves both as they
                    // are.
                    if (value && !ImportNDTypeSnmp && !ImportNDTypeCLI)
                    {
                        // Automatically check the snmp and CLI types when user checks import by type
                        ImportNDTypeSnmp = true;
                        ImportNDTypeCLI = true;
                    }
                }
            }
        }
        public bool ImportNDTypeSnmp
        {
            get => _model.ImportNDTypeSnmp;
            set
            {
                _model.ImportNDTypeSnmp = value;
                RaisePropertyChanged(() => ImportNDTypeSnmp);
            }
        }
        public bool ImportNDTypeCLI
        {
            get => _model.ImportNDTypeCLI;
            set
            {
                _model.ImportNDTypeCLI = value;
                RaisePropertyChanged(() => ImportNDTypeCLI);
            }
        }
        /// <summary>
        /// Uses the same icon resource as ImportImagePath.
        /// </summary>
        public string ImportOptionsImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Import_priceList);

        public bool ImportNewDevices
        {
            get => _model.ImportNewDevices;
            set
            {
                _model.ImportNewDevices = value;
                RaisePropertyChanged(() => ImportNewDevices);
            }
        }

        public bool AutoImport
        {
            get => _model.AutoImport;
            set
            {
                _model.AutoImport = value;
                RaisePropertyChanged(() => AutoImport);
            }
        }

        public bool SingleDrawingImport
        {
            get => _model.SingleDrawingImport;
            set
            {
                _model.SingleDrawingImport = value;
                RaisePropertyChanged(() => SingleDrawingImport);
            }
        }

        /// <summary>
        /// Read-only and based on a static model flag, so every instance gives the same value. The
        /// refresh in LoadCore rereads it.
        /// </summary>
        public bool AllowSwitchMode => !SolbetiaDiscoveryModel.IsNextGenOnly;

        public bool ImportAdvancedPorts
        {
            get => _model.ImportAdvancedPorts;
            set
            {
                _model.ImportAdvancedPorts = value;
                // There is no change guard here, so the box appears on every assignment of true,
                // even when the value was already true. The notification is raised only after the
                // modal box is closed.
                if (value)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "You have chosen to import full port information.\n" +
                        "This feature enables import of advanced information but may impair import duration."
                        , "Import Advance Port Settings"
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , System.Windows.Forms.MessageBoxIcon.Information);
                }
                RaisePropertyChanged(() => ImportAdvancedPorts);
            }
        }

        public string DiscoveryBehaviourImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Gear);

        public bool OverrideExistingData
        {
            get => _model.OverrideExistingData;
            set
            {
                _model.OverrideExistingData = value;
                RaisePropertyChanged(() => OverrideExistingData);
            }
        }

        public bool PromptInContradictionCase
        {
            get => _model.PromptInContradictionCase;
            set
            {
                _model.PromptInContradictionCase = value;
                RaisePropertyChanged(() => PromptInContradictionCase);
            }
        }

        public bool LocateNewDevice
        {
            get => _model.LocateNewDevice;
            set
            {
                _model.LocateNewDevice = value;
                RaisePropertyChanged(() => LocateNewDevice);
            }
        }

        public string MatchingImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Data_synchronization);

        public bool HostMacIPDevicesMatch
        {
            get => _model.HostMacIPDevicesMatch;
            set
            {
                _model.HostMacIPDevicesMatch = value;
                RaisePropertyChanged(() => HostMacIPDevicesMatch);
            }
        }

        public bool HostIPMacDevicesMatch
        {
            get => _model.HostIPMacDevicesMatch;
            set
            {
                _model.HostIPMacDevicesMatch = value;
                RaisePropertyChanged(() => HostIPMacDevicesMatch);
            }
        }
        #endregion

        #region C'tor
        public SolbetiaDiscoveryViewModel()
        {
            _model = new SolbetiaDiscoveryModel();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The model must load before the refresh, or bindings would reread the values from before
        /// loading.
        /// </summary>
        protected override void LoadCore()
        {
            _model.Load();

            // Announces every public property after the model loads, including the computed image
            // paths and AllowSwitchMode.
            foreach (PropertyInfo property in typeof(SolbetiaDiscoveryViewModel).GetProperties())
            {
                RaisePropertyChanged(property.Name);
            }
        }

        /// <summary>
        /// The result of Save decides whether the main window's approval walk continues past this
        /// page.
        /// </summary>
        public override bool ApprovalExecute()
        {
            return _model.Save();
        }

        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("Solbetia Discovery");
        }

        #endregion
    }
}
