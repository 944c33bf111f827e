/*
 * Holds the options of a settings page and moves them between two stores: an XML configuration
 * read and written through XmlConfigurationManager, and string or DWORD values under the current
 * user's 32-bit registry view. Load fills the properties in a fixed order and Save writes them
 * back. Both log any exception and return false instead of throwing. EolChecked and
 * TurnOnDrawingCountryFlags track whether they changed since their first assignment, which Load
 * makes, and Save uses that state to tell the application to refresh EOL devices or country flags.
 * Two options are radio-style pairs, and the load steps only ever set one side of each pair to
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Diagnostics;
using ZenraFen;
using JalreTix;
using DxAPI;
using Solbetia.Common.Utils;

namespace Solbetia.Configuration.Models
{
    public class ConfigurationControlModel 
    {
        /// <summary>
        /// Gets or Sets the DesignTemplatePath
        /// </summary>
        public string DesignTemplatePath { get; set; }

        /// <summary>
        /// Gets or Sets the IsUseDefaultTemplateOnNewProject.
        /// </summary>
        public bool IsUseDefaultTemplateOnNewProject { get; set; }

        /// <summary>
        /// Gets or sets the Preserve Ports Use.
        /// </summary>
        public bool PreservePortsUse { get; set; }

        /// <summary>
        /// Gets or sets the Preserve All Ports.
        /// </summary>
        public bool PreserveAllPorts { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the BomChecked
        /// </summary>
        public bool BomChecked { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the ReorderChecked
        /// </summary>
        public bool ReorderChecked { get; set; }

        /// <summary>
        /// Backing value for EolChecked; it starts false, so reading EolChecked before Load returns
        /// false.
        /// </summary>
        private bool _eol = false;
        /// <summary>
        /// Change tracker. It is null until EolChecked is first assigned and false after that
        /// assignment, then flips on every later assignment, even when the value is unchanged.
        /// Trace: LoadEOL sets it to false, a user check makes it true, and unchecking again makes
        /// it false, so Save sees no change.
        /// </summary>
        private bool? _eolchanged = null;
        /// <summary>
        /// Gets or Sets the condition of the EolChecked
        /// </summary>
        public bool EolChecked 
        {
            get => _eol;
            // Assigning the current value still flips _eolchanged, so a second Load on the same
            // instance marks EOL as changed.
            set
            {
                _eol = value;
                if (!_eolchanged.HasValue)
                    _eolchanged = false;
                else
                   _eolchanged = !_eolchanged;
            }
        }

        /// <summary>
        /// Gets or Sets the condition of the DeviceValidationChecked
        /// </summary>
        public bool DeviceValidationChecked { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the ForceValidationChecked
        /// </summary>
        public bool ForceValidationChecked { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the VisualValidationChecked
        /// </summary>
        public bool VisualValidationChecked { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the CollatedDiscountChecked
        /// </summary>
        public bool CollatedDiscountChecked { get; set; }

        /// <summary>
        /// Gets or Sets the condition of the HierarchicalDiscountChecked
        /// </summary>
        public bool HierarchicalDiscountChecked { get; set; }

        /// <summary>
        /// Gets or Sets the DefaultLocation
        /// </summary>
        public string DefaultLocation { get; set; }

        private bool _TurnOnDrawingCountryFlags = false;
        /// <summary>
        /// Unlike _eolchanged, this flips only when the new value differs from the current one. The
        /// first assignment sets it to false whether or not the value differs. Trace: Load reads
        /// true (tracker false), the user clears it (true), and the user sets it again (false).
        /// </summary>
        private bool? _TurnOnDrawingCountryFlagsChanged = null;
        /// <summary>
        /// Gets or Sets the property for TurnOnDrawingCountryFlags
        /// </summary>
        public bool TurnOnDrawingCountryFlags
        {
            get => _TurnOnDrawingCountryFlags;
            set
            {
                // Equal writes are ignored after the first one, so repeating Load with an
                // unchanged stored value leaves the tracker as it was.
                if (value != _TurnOnDrawingCountryFlags)
                {
                    _TurnOnDrawingCountryFlags = value;
                    if (!_TurnOnDrawingCountryFlagsChanged.HasValue)
                        _TurnOnDrawingCountryFlagsChanged = false;
                    else
                        _TurnOnDrawingCountryFlagsChanged = !_TurnOnDrawingCountryFlagsChanged;
                }
                else if (!_TurnOnDrawingCountryFlagsChanged.HasValue)
                    _TurnOnDrawingCountryFlagsChanged = false;
            }
        }
        /// <summary>
        /// Returns false only when the active application's runtime ID equals one of the two listed
        /// IDs, compared case-insensitively; any other ID returns true.
        /// </summary>
        public bool IsUnlimitedVersion
        {
            get
            {
                string runtimeID = Application.ActiveApplication.RunTimeID;

                if (runtimeID.Equals("NND", StringComparison.InvariantCultureIgnoreCase) || runtimeID.Equals("N2AStandard", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                return true;
            }
        }

        #region Functions
        /// <summary>
        /// Initialize a new instance of the <see cref="ConfigurationControlModel" /> class.
        /// </summary>
        #region Constructors
        public ConfigurationControlModel()
        {
        }
        #endregion

        /// <summary>
        /// Writes every setting in sequence and returns false on the first failure, leaving the
        /// values already written in place.
        /// </summary>
        public bool Save()
        {
            // One helper and one base key serve all Replace Device writes. Force Validate goes
            // through SetRegistryIntValue instead, which opens its own key and writes a DWORD
            // rather than a string.
            RegistryHelper r = new RegistryHelper();
            RegistryKey regCurrentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            try
            {
                // The path is written as-is, so a path that Load derived from branding data
                // becomes an explicit setting after the first Save.
                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.DefaultProjectTemplate, DesignTemplatePath);
                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.DefaultProjectTemplateEnable, IsUseDefaultTemplateOnNewProject.ToString());
                // The branding flag is always written as False, so on the next load only
                // DefaultProjectTemplateEnable decides IsUseDefaultTemplateOnNewProject.
                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.ForceDefaultProjectTemplate, "False");

                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.TurnOnDrawingCountryFlags, TurnOnDrawingCountryFlags.ToString());
                // Fires only when the flag's value has changed an odd number of times since Load;
                // turning it off and back on leaves the tracker false and skips the notification.
                if(_TurnOnDrawingCountryFlagsChanged.GetValueOrDefault())
                    Application.DrawingCountryFlagsChanged();

                // Connectivity stores only PreservePortsUse; LoadPorts reads a stored 0 back as
                // PreserveAllPorts.
                r.SetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Connectivity", PreservePortsUse ? @"1" : @"0");
                r.SetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "BOM", BomChecked ? @"1" : @"0");
                r.SetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Work Order", ReorderChecked ? @"1" : @"0");

                // The EOL tracker counts every assignment after Load, not only real changes, so an
                // even number of assignments skips the refresh.
                if (_eolchanged.GetValueOrDefault())
                    Application.ShowHideLibraryEOLDevices();

                // A failure here returns false before the discount mode and the two validation
                // options are written.
                if (!SetRegistryIntValue("Force Validate", ForceValidationChecked ? 1 : 0))
                    return false;

                // Only the hierarchical side is stored; LoadDiscountMode reads a stored 0 back as
                // CollatedDiscountChecked.
                r.SetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Set Discount Mode", HierarchicalDiscountChecked ? @"1" : @"0");
                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.DisplayVisualValidationState, VisualValidationChecked.ToString());
                XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.ValidationInteractiveMode, DeviceValidationChecked.ToString());
            }
            catch (Exception ex)
            {
                // Logs the message, stack trace and inner exception; the caller only sees false.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException?.ToString());
                return false;
            }

            return true;
        }
        /// <summary>
        /// Writes registryVal as a DWORD named registryKey under the Validate All key of the
        /// current user's 32-bit view, creating the key when OpenSubKey returns null. Returns
        /// false, after logging, if opening, creating or writing throws.
        /// </summary>
        public bool SetRegistryIntValue(string registryKey, int registryVal)
        {
            try
            {
                using (RegistryKey regCurrentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    // Opened writable because SetValue on a key opened read-only throws.
                    RegistryKey regSoftware = regCurrentUser.OpenSubKey(@"SOFTWARE\Solbetia\Solbetia DesignXpert\Validate All", true);

                    if (regSoftware == null)
                    {
                        regSoftware = regCurrentUser.CreateSubKey(@"SOFTWARE\Solbetia\Solbetia DesignXpert\Validate All");
                    }

                    regSoftware.SetValue(registryKey, registryVal, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException?.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Step order matters: LoadDefaultLocation sets the drawing flag before anything reads it,
        /// and LoadVisualValidationMode runs last so the ValidationInteractiveMode value overrides the
        /// migrated registry value.
        /// </summary>
        public bool Load()
        {
            // Shared by the registry-based steps. LoadEOL, LoadDefaultTemplate and
            // LoadDefaultLocation read from elsewhere, and LoadVisualValidationMode opens its own
            // key.
            RegistryHelper registryHelper = new RegistryHelper();
            RegistryKey regCurrentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            try
            {
                // An exception in any step skips all later steps. Properties set by earlier steps
                // keep their values, and Load returns false.
                LoadDefaultTemplate();
                LoadPorts(registryHelper, regCurrentUser);
                LoadBOM(registryHelper, regCurrentUser);
                LoadWorkOrder(registryHelper, regCurrentUser);
                // These first assignments of EolChecked, and later of TurnOnDrawingCountryFlags,
                // set the change baselines, so Load must run before the user edits those options.
                LoadEOL();
                LoadValidation(registryHelper, regCurrentUser);
                LoadDiscountMode(registryHelper, regCurrentUser);
                LoadDefaultLocation();
                LoadVisualValidationMode();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException?.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets only TurnOnDrawingCountryFlags. A missing or empty value turns the flags on;
        /// otherwise bool.TryParse decides.
        /// </summary>
        private void LoadDefaultLocation()
        {
            string theValue;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.TurnOnDrawingCountryFlags, out theValue);

            if (string.IsNullOrEmpty(theValue))
                TurnOnDrawingCountryFlags = true;
            else
            {
                bool b = true;
                // The initial true does not survive a failed parse: TryParse writes false to b, so
                // a value such as "yes" turns the flags off.
                bool.TryParse(theValue, out b);
                TurnOnDrawingCountryFlags = b;
            }
        }
        private void LoadVisualValidationMode()
        {
            string theValue;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.DisplayVisualValidationState, out theValue);
            // A missing or unparsable DisplayVisualValidationState gives false, because TryParse
            // overwrites the initial true with false on failure.
            bool b = true;
            bool.TryParse(theValue, out b);
            VisualValidationChecked = b;

            // make sure interactive mode is gone
            try
            {
                // One-time migration: a registry Interactive Mode value, if present, seeds
                // DeviceValidationChecked and is then deleted, so later loads skip this step.
                // Errors are logged with the message only and do not stop the XML read below.
                using (RegistryKey regCurrentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    RegistryKey regSoftware = regCurrentUser.OpenSubKey(@"SOFTWARE\Solbetia\Solbetia DesignXpert\Validate All", true);
                    var val = regSoftware?.GetValue("Interactive Mode");
                    if (val != null)
                    {
                        // val is the boxed registry data, so this is true only for a string value
                        // of "1"; a DWORD 1 is boxed as an int and compares false.
                        DeviceValidationChecked = val.Equals("1");
                        regSoftware.DeleteValue("Interactive Mode");
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message);
            }


            // A value in the XML overrides the migrated registry value; without one,
            // DeviceValidationChecked keeps the migrated value.
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.GENERAL, CONFIGURATION_PARAMS.ValidationInteractiveMode, out theValue);
            bool validationInteractiveMode = true;
            // Assigned only when parsing succeeds, so the initial true is never used as a value.
            if (bool.TryParse(theValue, out validationInteractiveMode))
                DeviceValidationChecked = validationInteractiveMode;
        }
        private void LoadDefaultTemplate()
        {
            string theValue;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.DefaultProjectTemplate, out theValue);
            DesignTemplatePath = theValue;

            // Branding fallback: an empty configured path takes the branding entry and makes it
            // absolute against the application path. Path.Combine returns the branding entry
            // unchanged if it is already rooted.
            if (string.IsNullOrEmpty(theValue))
            {
                // if configuration is empty, read from branding
                DesignTemplatePath = Application.GetBrandingInfo("DefultProjectTemplate");
                if(!string.IsNullOrEmpty(DesignTemplatePath))
                    DesignTemplatePath = Path.Combine(Application.ActiveApplication.AppPath, DesignTemplatePath);
            }

            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.DefaultProjectTemplateEnable, out theValue);
            // Only a case-insensitive "true" enables the option. The "True" that Save writes
            // matches; any other text leaves the option off.
            IsUseDefaultTemplateOnNewProject = theValue.Equals("true", StringComparison.OrdinalIgnoreCase);

            // Read only when the enable value isn't true, so a true ForceDefaultProjectTemplate
            // turns the option on even when the enable value says false.
            if (!IsUseDefaultTemplateOnNewProject)
            {
                XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.DXProject, CONFIGURATION_PARAMS.ForceDefaultProjectTemplate, out theValue);
                IsUseDefaultTemplateOnNewProject = theValue.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Maps Connectivity onto the pair: "1" or an empty string selects PreservePortsUse, "0"
        /// selects PreserveAllPorts, and any other value, including null, selects neither. Only
        /// true is ever assigned, so the other side keeps its prior value.
        /// </summary>
        private void LoadPorts(RegistryHelper registryHelper, RegistryKey regCurrentUser)
        {
            string theValue = registryHelper.GetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Connectivity");
            if (theValue == @"1" || theValue == string.Empty)
            {
                PreservePortsUse = true;
            }
            else if (theValue == @"0")
            {
                PreserveAllPorts = true;
            }
        }

        private void LoadBOM(RegistryHelper registryHelper, RegistryKey regCurrentUser)
        {
            string theValue = registryHelper.GetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "BOM");
            // "1" or an empty string gives true; any other value, including null or "0", gives
            // false.
            BomChecked = theValue == @"1" || theValue == string.Empty;
        }

        private void LoadWorkOrder(RegistryHelper registryHelper, RegistryKey regCurrentUser)
        {
            string theValue = registryHelper.GetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Work Order");
            // Same rule as BOM: "1" or an empty string means on, and anything else means off.
            ReorderChecked = theValue == @"1" || theValue == string.Empty;
        }

        private void LoadEOL()
        {
            // First assignment of EolChecked, which sets _eolchanged to false as the baseline that
            // Save compares against.
            EolChecked = Application.ActiveApplication.ShowEol;
        }

        private void LoadValidation(RegistryHelper registryHelper, RegistryKey regCurrentUser)
        {
            // Save stores this value as a DWORD through SetRegistryIntValue, while RegistryHelper
            // returns it here as a string; "1" or an empty string counts as on.
            string theValue = registryHelper.GetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Validate All", "Force Validate");
            ForceValidationChecked = theValue == @"1" || theValue == string.Empty;
        }

        private void LoadDiscountMode(RegistryHelper registryHelper, RegistryKey regCurrentUser)
        {
            string theValue = registryHelper.GetValue(regCurrentUser, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Replace Device", "Set Discount Mode");
            // "1" selects hierarchical; "0" or an empty string selects collated; other values,
            // including null, select neither.
            if (theValue == @"1")
            {
                HierarchicalDiscountChecked = true;
            }
            else if (theValue == @"0" || theValue == string.Empty)
            {
                CollatedDiscountChecked = true;
            }
        }
        #endregion Functions
    }
}
