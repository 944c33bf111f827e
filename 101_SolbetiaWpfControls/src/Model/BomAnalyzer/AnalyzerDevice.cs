using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    /// <summary>
    /// representing a single device in the "design".
    /// Since a single device can apear multiple times in a design, each unique device
    /// instance has its own unique ID that is used to distinguish each as a separate device.
    /// When analize design, the BomAnalyzer returns a list of AnalyzerDevice.
    /// </summary>
    public class AnalyzerDevice : AnalyzerDeviceBase
    {
        private bool _isReplaced;

        #region Constractors

        /// <summary>
        /// Modules is never null after either constructor, so AddModule and bindings can use it
        /// directly.
        /// </summary>
        public AnalyzerDevice() { Modules = new ObservableCollection<AnalyzerModuleData>(); }

        public AnalyzerDevice(string catalogNum, string description = null, string unitListPrice = null,
            int quantity = 1, string extendedListPrice = null, List<AnalyzerModuleData> modules = null)
            : base(catalogNum, description, unitListPrice, quantity, extendedListPrice)
        {
            // The given list is copied into a new collection, so later changes to the caller's
            // list do not reach the device.
            Modules = modules != null ? new ObservableCollection<AnalyzerModuleData>(modules) : new ObservableCollection<AnalyzerModuleData>();
        }

        #endregion

        #region Methids

        public void AddModule(AnalyzerModuleData moduleData)
        {
            // A null module is ignored rather than added.
            if (moduleData == null)
                return;
            Modules.Add(moduleData);
        }


        #endregion

        #region properties

        public bool IsParent { get; set; }

        public bool IsReplaced { 
            get { return _isReplaced; }

            set { 
                // Change notification fires only on a real change, so setting the same value again
                // does not refresh bindings.
                if (IsReplaced == value) return;
                _isReplaced = value;
                RaisePropertyChanged("IsReplaced");
            }
        }

        public ObservableCollection<AnalyzerModuleData> Modules { get; set; }

        #endregion
    }
}
