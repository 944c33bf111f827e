/*
 * Drives the apply step of the analysis. ApplyCommand collects the current-to-replacement device
 * pairs held by the tree view model's replacement service, resolves each replacement's product ID
 * from its catalog number, and raises EventReplaceDevices with the result. ApplyStatus is exposed
 * for binding and set through UpdateStatus. Dispose detaches DelegateReplaceDevices from the
 * event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Solbetia.WpfControls.Base.MVVM;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;


namespace Solbetia.WpfControls.ViewModels.BomAnalyzer
{
    public class BomAnalysisVm : Solbetia.WpfControls.Base.MVVM.ViewModelBase
    {
        private bool _applyStatus;
        private readonly string _libraryConnectionString;
        private ICommand _applyCommand;

        #region Event Params

        public event DelegateReplaceDevices EventReplaceDevices;

        #endregion

        public BomAnalysisVm(BomAnalyzerData data, string libraryConnectionString1, DelegateReplaceDevices replaceDevicesFunc = null)
        {
            CurrenctMsg = "test3"; 
		
        }


        #region Properties

        public DelegateReplaceDevices DelegateReplaceDevices { get; set; }
        public BomSummaryVm SummaryViewModel { get; set; }
        public BomAnalyzerDeviceVm DevicesViewModel { get; set; }
        public BomAnalysisTreeVm TreeViewModel { get; set; }
        public bool Cancelled { get; set; }
        public IBomReplacementService BomReplacementService { get; set; }
        public bool ApplyStatus { get { return _applyStatus; } set { if (ApplyStatus == value) return; _applyStatus = value; RaisePropertyChanged("ApplyStatus"); } }
        public string CurrenctMsg { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first access and reused; its parameter is ignored.
        /// </summary>
        public ICommand ApplyCommand { get { return _applyCommand ?? (_applyCommand = new RelayCommand(param => ApplyCommandExecute())); } }

        #endregion

        #region Functions

        public void ApplyCommandExecute()
        {
            var servicemap = TreeViewModel.BomReplacementService.GetAllItems();
            // Nothing is raised when the service holds no items.
            if (servicemap == null || servicemap.Count <= 0) return;
            var bomReplaceDevices = new Dictionary<BaseDevice, BaseDevice>();
            foreach (var item in servicemap.Values)
            {
                var currentDevice = item.Key;
                var replaceDevice = item.Value;
                // Pairs missing either device are skipped.
                if (currentDevice == null || replaceDevice == null) continue;
                // The catalog number loses its semicolons, has its apostrophes doubled and is
                // wrapped in apostrophes for the lookup, which strips apostrophes again before
                // matching names. For example, AB;12 becomes 'AB12' and matches a product named
                // AB12.
                replaceDevice.ProductID = AnalyzerUtils.GetDeviceProductId(_libraryConnectionString, "'" + replaceDevice.CatalogNum.Replace(";", "").Replace("'", "''") + "'");
                // A second pair for the same current device makes Dictionary.Add throw.
                bomReplaceDevices.Add(currentDevice, replaceDevice);
            }

            EventReplaceDevices?.Invoke(bomReplaceDevices);
        }

        public void UpdateStatus(string sku, bool bEnable = true)
        {
            ApplyStatus = bEnable;
        }

 
        public bool Disposed { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before the disposing check, so a later Dispose(true) does nothing.
            if (Disposed) return;
            Disposed = true;
            if (!disposing) return;
            if (DelegateReplaceDevices != null) EventReplaceDevices -= DelegateReplaceDevices;

            GC.SuppressFinalize(this);
        }

        public void Dispose() { Dispose(true); }

        #endregion
    }
}
