/*
 * Shows the details of one analyzed device and lets the user mark it for replacement by an
 * alternate catalog number. Refresh picks the device from DevicesMap by id, fills DeviceAttrList
 * with it and ModuleList with its modules, and records DeviceId and DeviceGobjId for later
 * commands. ReplaceCommand and RevertReplaceCommand add or remove a replacement entry in
 * BomReplacementService under DeviceId and report the SKU to the callback stored on the first
 * Refresh. Refresh must run before either command, because both index DevicesMap with DeviceId and
 * a missing key throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.ViewModels.BomAnalyzer
{
    public class BomAnalyzerDeviceVm : ViewModelBase
    {
        private AnalyzerDevice _selectedDevice;
        private AnalyzerModuleData _selectedModule;
        private bool _supportModules;
        private bool _supportDeviceAttrList;
        private string _catalogNum;
        private string _alternateSku;
        private bool _supportReplace;
        private ICommand _replaceCommand;
        private ICommand _revertReplaceCommand;

        #region Constructors

        /// <summary>
        /// Starts with empty lists, all support flags off and an empty replacement map.
        /// </summary>
        public BomAnalyzerDeviceVm(Dictionary<long, AnalyzerDevice> devicesMap)
        {
            DevicesMap = devicesMap;
            DeviceAttrList = new ObservableCollection<AnalyzerDevice>(); 
            ModuleList = new ObservableCollection<AnalyzerModuleData>();
            SupportModules = false;
            SupportDeviceAttrList = false;
            ReplaceDevicesMap = new Dictionary<BaseDevice, BaseDevice>();
        }

        #endregion

        #region Properties

        protected Dictionary<BaseDevice, BaseDevice> ReplaceDevicesMap { get; set; }
        protected Dictionary<long, AnalyzerDevice> DevicesMap { get; }

        public AnalyzerDevice SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                if (SelectedDevice == value) return;
                _selectedDevice = value;
                RaisePropertyChanged(() => SelectedDevice);
            }
        }

        public ObservableCollection<AnalyzerDevice> DeviceAttrList { get; set; }

        public ObservableCollection<AnalyzerModuleData> ModuleList { get; set; }

        public AnalyzerModuleData SelectedModule
        {
            get { return _selectedModule; }
            set
            {
                if (SelectedModule == value) return;
                _selectedModule = value;
                RaisePropertyChanged(() => SelectedModule);
            }
        }
        public string CatalogNum
        {
            get { return _catalogNum; }
            set { if (CatalogNum == value) return; _catalogNum = value; RaisePropertyChanged(() => CatalogNum); }
        }
        public string AlternateSku
        {
            get { return _alternateSku; }
            set { if (AlternateSku == value) return; _alternateSku = value; RaisePropertyChanged(() => AlternateSku); }
        }

        public bool SupportModules
        {
            get { return _supportModules; }
            set
            {
                if (SupportModules == value) return;
                _supportModules = value;
                RaisePropertyChanged(() => SupportModules);
            }
        }

        public bool SupportReplace
        {
            get { return _supportReplace; }
            set
            {
                if (SupportReplace == value) return;
                _supportReplace = value;
                RaisePropertyChanged(() => SupportReplace);
            }
        }

        public bool SupportDeviceAttrList
        {
            get { return _supportDeviceAttrList; }
            set
            {
                if (SupportDeviceAttrList == value) return;
                _supportDeviceAttrList = value;
                RaisePropertyChanged(() => SupportDeviceAttrList);
            }
        }

        public IBomReplacementService BomReplacementService { get; set; }

        /// <summary>
        /// Set by Refresh and used by both commands to look the device up again and to key the
        /// replacement service.
        /// </summary>
        private long DeviceId { get; set; }
        protected int DeviceGobjId { get; set; }
        protected ReplaceAlternate ReplaceAlternates { get; set; }
        private event ReplaceAlternate EventReplaceAlternates;

        #endregion

        #region Commands

        public ICommand RevertReplaceCommand { get { return _revertReplaceCommand ?? (_revertReplaceCommand = new RelayCommand(param => UpdateAlternatesModuleStatusRevert())); } }
        public ICommand ReplaceCommand { get { return _replaceCommand ?? (_replaceCommand = new RelayCommand(param => UpdateAlternatesModuleStatus())); } }

        #endregion

        #region Functions

        /// <summary>
        /// Lists and flags are cleared first, so an unknown or null device leaves an empty view.
        /// </summary>
        public void Refresh(long devId, ModuleType moduleFilter, string catalogNum, bool isReplaced, string alternateSku,ReplaceAlternate replaceAlternatesFunc)
        {
            DeviceId = devId;
            DeviceAttrList.Clear();
            ModuleList.Clear();
            SupportModules = false;
            SupportDeviceAttrList = false;
            if (!DevicesMap.ContainsKey(devId)) return;
            SelectedDevice = DevicesMap[devId];
            if (SelectedDevice == null) return;
            SelectedDevice.IsReplaced = isReplaced;
            AlternateSku = alternateSku;
            // Replace support is on only for a parent device already marked as replaced.
            SupportReplace = SelectedDevice.IsParent && SelectedDevice.IsReplaced;

            // The callback is subscribed only once. While one is attached, later funcs passed here
            // are ignored.
            if (EventReplaceAlternates == null && replaceAlternatesFunc != null) EventReplaceAlternates += ReplaceAlternates = replaceAlternatesFunc;
            CatalogNum = catalogNum;
            SelectedDevice.SetModuleSupport(moduleFilter);
            SelectedDevice.Modules.ToList().ForEach(module => ModuleList.Add(module));
            

            DeviceAttrList.Add(SelectedDevice);
            // The modules flag follows the list; the attribute list always holds just the selected
            // device.
            SupportModules = ModuleList.Count > 0;
            SupportDeviceAttrList = true;
            
            SelectedModule = SelectedDevice.Modules.FirstOrDefault();

            // Get the alternate button visibility.
            if (SelectedModule == null) return;

            // A non-parent device hides the button. A parent keeps its first module's own setting,
            // which is read before RefreshAlternateButtonVisibility rewrites the list.
            var button = !SelectedDevice.IsParent ? Visibility.Hidden : SelectedDevice.Modules[0].SwitchAlternateVisible;
            RefreshAlternateButtonVisibility(visible: button);
            // This is reached only when the device has a module; otherwise the graphics id from an
            // earlier Refresh remains.
            DeviceGobjId = SelectedDevice.GraphicsId;
        }

        protected void UpdateAlternatesModuleStatus()
        {
            
            // Reloads the device by DeviceId, which throws KeyNotFoundException if Refresh has not
            // stored an id present in the map.
            SelectedDevice = DevicesMap[DeviceId];

            if (SelectedModule == null || SelectedDevice?.Modules == null) return;
            // Item3 of the module's AlternateSku is the replacement catalog number; without it
            // nothing changes.
            if (SelectedModule.AlternateSku?.Item3 == null) return;
            SupportReplace = SelectedDevice.IsParent;
            // Button states update even when no replacement service is set.
            RefreshAlternateButtonEnable();
            if (BomReplacementService == null) return;
            AlternateSku = SelectedModule.AlternateSku.Item3;
            // The key device carries only the graphics id and the replacement only the catalog
            // number. This is the current-to-replacement pair shape that ApplyCommandExecute reads
            // and completes with a product ID.
            BomReplacementService.AddItem(DeviceId, new KeyValuePair<BaseDevice, BaseDevice>(new BaseDevice { GraphicsID = DeviceGobjId }, new BaseDevice { CatalogNum = AlternateSku }));
            EventReplaceAlternates?.Invoke(SelectedModule.AlternateSku.Item3, true);
        }

        protected void UpdateAlternatesModuleStatusRevert()
        {
            SelectedDevice = DevicesMap[DeviceId];

            if (SelectedModule == null || SelectedDevice?.Modules == null) return;
            // Revert uses the first module that has an alternate SKU, not the selected module.
            var module = SelectedDevice.Modules.FirstOrDefault(module1 => module1.AlternateSku?.Item3 != null);
            if (module?.AlternateSku?.Item3 == null) return;

            SupportReplace = false;
            // Passing false re-enables the selected module's switch along with every Alternates
            // module.
            RefreshAlternateButtonEnable(false);
            if (BomReplacementService == null) return;
            AlternateSku = module.AlternateSku.Item3;
            // Removing by DeviceId drops the pair added by ReplaceCommand for this device.
            BomReplacementService.RemoveItem(DeviceId);
            EventReplaceAlternates?.Invoke(module.AlternateSku.Item3, false);
        }

        protected void RefreshAlternateButtonVisibility(Visibility visible)
        {
            // Each module's switch is first shown only for Alternates modules of a parent device;
            // the selected module then takes the passed value.
            ModuleList.ToList().ForEach(m => m.SwitchAlternateVisible = (m.ModuleType.Equals(ModuleType.Alternates) && SelectedDevice.IsParent) ? Visibility.Visible : Visibility.Hidden);
            SelectedModule.SwitchAlternateVisible = visible;
        }

        protected void RefreshAlternateButtonEnable(bool bStatus = true)
        {
            // Example: with bStatus true, all Alternates switches are enabled and then the
            // selected module's switch is disabled; with false it stays enabled. Callers check
            // SelectedModule for null first.
            ModuleList.Where(m => m.ModuleType.Equals(ModuleType.Alternates)).ToList().ForEach(m1 => m1.SwitchAlternateEnable = true);
            SelectedModule.SwitchAlternateEnable = !bStatus;
        }

        #endregion

        #region IDisposable

        public bool Disposed { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;
            Disposed = true;
            if (!disposing) return;
            // Detaches the stored callback so the event no longer references it.
            if (ReplaceAlternates != null) EventReplaceAlternates -= ReplaceAlternates;

            GC.SuppressFinalize(this);
        }

        public void Dispose() { Dispose(true); }

        /// <summary>
        /// Factory signature matching the constructor, taking the devices map.
        /// </summary>
        public delegate BomAnalyzerDeviceVm Factory(Dictionary<long, AnalyzerDevice> devicesMap);

        #endregion
    }
}
