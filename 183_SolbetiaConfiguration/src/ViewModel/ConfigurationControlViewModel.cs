/*
 * View model for the device configuration options tab. Almost every bound property passes straight
 * through to a ConfigurationControlModel and raises a change notification. The constructor creates
 * that model and fills the default-location display from DxAPI, but the model's stored values are
 * only read when LoadCore runs. ApprovalExecute hands persistence to the model's Save. The design
 * template path is the one property that validates its input and also drives two dependent
 * properties.
 */
using Microsoft.Win32;
using Solbetia.Configuration.Models;
using JalreTix;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Solbetia.Configuration.ViewModel
{
    public class ConfigurationControlViewModel : OptionControlBaseViewModel
    {
        /// <summary>
        /// Created once in the constructor and used by every pass-through property; its values are
        /// only valid after LoadCore has called Load.
        /// </summary>
        private ConfigurationControlModel _model;

        /// <summary>
        /// Unlike most settings, the default location name and icon live on the view model, not in
        /// _model, and only SetDefaultLocation fills them.
        /// </summary>
        private string _defaultLocation;
        private BitmapImage _defaultLocationIcon;

        /// <summary>
        /// The icon paths are relative: a fixed folder combined with a file name taken from
        /// IconsResource.
        /// </summary>
        public override string MainTitleImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Gear);
        public override string TabDescription => "Change device configuration settings";

        public string DesignTemplateImagePath
        {
            get
            {
                return Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Design_Document);
            }
        }

        /// <summary>
        /// The setter rejects bad input and keeps the old value; accepted input also switches the
        /// "use default template" flag.
        /// </summary>
        public string DesignTemplatePath
        {
            get { return _model.DesignTemplatePath; }
            set
            {
                // Clearing the path is always accepted; it turns the flag off, and the empty value
                // is still stored below.
                if (String.IsNullOrWhiteSpace(value))
                {
                    IsUseDefaultTemplateOnNewProject = false;
                }
                else
                {
                    // The extension check ignores case, so "C:\t\a.NPT" passes if the file exists,
                    // while "a.txt", or a missing ".npst" file, is refused.
                    var extension = Path.GetExtension(value);
                    if (!(extension.Equals(".npt", StringComparison.OrdinalIgnoreCase)
                        || extension.Equals(".npst", StringComparison.OrdinalIgnoreCase))
                        || !File.Exists(value))
                    {
                        MessageBox.Show("The path you entered is either invalid, or the template file does not exist.", "Error",
                         MessageBoxButton.OK, MessageBoxImage.Error);
                        // Returning here skips the store and every notification below, so the
                        // model keeps its previous path.
                        return;
                    }

                    // Choosing a valid template switches the flag on automatically; the user can
                    // still clear it afterwards through its own setter.
                    IsUseDefaultTemplateOnNewProject = true;
                }
                _model.DesignTemplatePath = value;
                RaisePropertyChanged(() => DesignTemplatePath);
                RaisePropertyChanged(() => IsUseDefaultTemplateOnNewProject);
                // IsUseDefaultTemplateOnNewProjectEnabled has no setter and is computed from
                // DesignTemplatePath, so it must be notified here or its bound control would not
                // refresh.
                RaisePropertyChanged(() => IsUseDefaultTemplateOnNewProjectEnabled);
            }
        }

        public bool IsUseDefaultTemplateOnNewProject {
            get
            {
                return _model.IsUseDefaultTemplateOnNewProject;
            }
            set
            {
                _model.IsUseDefaultTemplateOnNewProject = value;
                RaisePropertyChanged(() => IsUseDefaultTemplateOnNewProject);
            }
        }

        /// <summary>
        /// True only while a non-blank template path is stored. For example, "" gives false, which
        /// disables the option after the path is cleared.
        /// </summary>
        public bool IsUseDefaultTemplateOnNewProjectEnabled => !String.IsNullOrWhiteSpace(DesignTemplatePath);

        //Storage
        public string DefaultLocation
        {
            // Holds the location's display name returned by DxAPI, not the location path.
            get { return _defaultLocation; }
            set
            {
                _defaultLocation = value;
                RaisePropertyChanged(() => DefaultLocation);
            }
        }

        //Storage
        public BitmapImage DefaultLocationIcon
        {
            get { return _defaultLocationIcon; }
            set
            {
                _defaultLocationIcon = value;
                RaisePropertyChanged(() => DefaultLocationIcon);
            }
        }

        //DeviceOptions
        public string DeviceConfigurationImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.ping);


        public bool PreservePortsUse
        {
            get { return _model.PreservePortsUse; }
            set
            {
                _model.PreservePortsUse = value;
                RaisePropertyChanged(() => PreservePortsUse);
            }
        }


        public bool PreserveAllPorts
        {
            get { return _model.PreserveAllPorts; }
            set
            {
                _model.PreserveAllPorts = value;
                RaisePropertyChanged(() => PreserveAllPorts);
            }
        }
        //BomOptions
        public string AssetAttributesImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.DeviceReplacement);


        public bool BomChecked
        {
            get { return _model.BomChecked; }
            set
            {
                _model.BomChecked = value;
                RaisePropertyChanged(() => BomChecked);
            }
        }
        // Turn on Drawing Country Flags
        public bool TurnOnDrawingCountryFlags
        {
            get { return _model.TurnOnDrawingCountryFlags; }
            set
            {
                _model.TurnOnDrawingCountryFlags = value;
                RaisePropertyChanged(() => TurnOnDrawingCountryFlags);
            }
        }

        public bool ReorderChecked
        {
            get { return _model.ReorderChecked; }
            set
            {
                _model.ReorderChecked = value;
                RaisePropertyChanged(() => ReorderChecked);
            }
        }
        //LibraryOptions
        public string LibraryOptionsImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.LibraryOptions);


        public string LocationsImagePath
        {
            get
            {
                return Path.Combine("db\\Icons\\Locations", IconsResource.Locations);
            }
        }
        public bool EolChecked
        {
            get { return _model.EolChecked; }
            set
            {
                _model.EolChecked = value;
                RaisePropertyChanged(() => EolChecked);
            }
        }
        /// <summary>
        /// Read-only, with no notification of its own; it reflects the model's IsUnlimitedVersion
        /// and so gates the EOL option.
        /// </summary>
        public bool IsEOLEnabled
        {
            get
            {
                return _model.IsUnlimitedVersion;
            }
        }

        //Configuration Validation
        public string ConfigurationValidationImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Yes);


        public bool DeviceValidationChecked
        {
            get { return _model.DeviceValidationChecked; }
            set
            {
                _model.DeviceValidationChecked = value;
                RaisePropertyChanged(() => DeviceValidationChecked);
            }
        }
        public bool ForceValidationChecked
        {
            get { return _model.ForceValidationChecked; }
            set
            {
                _model.ForceValidationChecked = value;
                RaisePropertyChanged(() => ForceValidationChecked);
            }
        }
        public bool VisualValidationChecked
        {
            get { return _model.VisualValidationChecked; }
            set
            {
                _model.VisualValidationChecked = value;
                RaisePropertyChanged(() => VisualValidationChecked);
            }
        }

        //Discount
        public string DiscountViewImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Set_discount);

        public bool CollatedDiscountChecked
        {
            get { return _model.CollatedDiscountChecked; }
            set
            {
                _model.CollatedDiscountChecked = value;
                RaisePropertyChanged(() => CollatedDiscountChecked);
            }
        }
        public bool HierarchicalDiscountChecked
        {
            get { return _model.HierarchicalDiscountChecked; }
            set
            {
                _model.HierarchicalDiscountChecked = value;
                RaisePropertyChanged(() => HierarchicalDiscountChecked);
            }
        }

        /// <summary>
        /// The model has to exist before SetDefaultLocation runs, because that call goes through
        /// property setters that raise notifications on this object.
        /// </summary>
        public ConfigurationControlViewModel()
        {
            _model = new ConfigurationControlModel();
            SetDefaultLocation();
        }

        /// <summary>
        /// Asks DxAPI for the default install location's name and icon through ref parameters that
        /// start out empty. new Uri needs the icon string to be a valid absolute URI; otherwise it
        /// throws, and so would the constructor.
        /// </summary>
        public void SetDefaultLocation()
        {
            string dfLocation = string.Empty;
            string dfLocationName = string.Empty;
            string dfLocationIcon = string.Empty;
            DxAPI.Application.GetDefaultInstallLocationData(ref dfLocation, ref dfLocationName, ref dfLocationIcon);

            DefaultLocation = dfLocationName;
            DefaultLocationIcon = new BitmapImage(new Uri(dfLocationIcon));
        }

        /// <summary>
        /// The model is loaded first and notifications are raised afterwards, so bindings read the
        /// fresh values. Reflection raises PropertyChanged for every public property, inherited
        /// ones included, because any of them may have changed.
        /// </summary>
        protected override void LoadCore()
        {
            _model.Load();
            foreach (var prop in typeof(ConfigurationControlViewModel).GetProperties())
            {
                RaisePropertyChanged(prop.Name);
            }
        }

        /// <summary>
        /// The tab's approval succeeds or fails with the model's Save.
        /// </summary>
        public override bool ApprovalExecute()
        {
            return _model.Save();
        }

        public override void HelpExecute()
        {
            // Opens the help topic keyed "Configuration".
            DaldeTix.HelpManager.RunHelp(@"Configuration");
        }
    }
}
