/*
 * Node of the analyzer device tree: a device base with child nodes, a root flag, and a replaced
 * flag and alternate SKU string that both notify on change. The module filter given at
 * construction fixes the Support flags once.
 */
using System.Collections.ObjectModel;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    #region Constractors

    public class AnalyzerTreeItem : AnalyzerDeviceBase
    {
        private bool _isReplaced;
        private string _alternateSku;

        public AnalyzerTreeItem(string catalogNum, ModuleType moduleFilter = ModuleType.None, bool isRoot = false)
            : base(catalogNum)
        {
            // Starts empty so children can be added without a null check.
            ChildrenCollection = new ObservableCollection<AnalyzerTreeItem>();
            IsRootDevice = isRoot;
            // Already the field default, so the setter returns without notifying.
            IsReplaced = false;
            ModuleFilter = moduleFilter;
            // Runs only here; assigning ModuleFilter later leaves the Support flags as they were.
            SetModuleSupport(ModuleFilter);
        }

        #endregion

        #region Properties

        public ObservableCollection<AnalyzerTreeItem> ChildrenCollection { get; set; }
        public bool IsRootDevice { get; set; }

        public bool IsReplaced
        {
            get { return _isReplaced; }
            set
            {
                if (IsReplaced == value) return;
                _isReplaced = value;
                RaisePropertyChanged("IsReplaced");
            }
        }

        public string AlternateSku
        {
            get { return _alternateSku; }
            set
            {
                if (AlternateSku == value) return;
                _alternateSku = value;
                RaisePropertyChanged("AlternateSku");
            }
        }

    public ModuleType ModuleFilter { get; set; }

    #endregion
}
}
