/*
 * A node of the device tree with a catalog number, child nodes and a root flag; the first two
 * raise change notifications for bound views.
 */
using System.Collections.ObjectModel;
using Solbetia.WpfControls.Base.MVVM;

namespace Solbetia.DeviceConfiguration.Models
{
    public class DeviceTreeItem : ViewModelBase
    {
        private string _catalogNumber;
        private ObservableCollection<DeviceTreeItem> _childrenCollection;

        public DeviceTreeItem(string catalogNum, bool isRoot = false)
        {
            CatalogNumber = catalogNum;
            // Each node starts with its own empty, non-null child collection.
            ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            IsRootDevice = isRoot;
        }

        public string CatalogNumber
        {
            get { return _catalogNumber; }
            set
            {
                // The notification fires only on an actual change, so assigning the same string
                // again raises nothing.
                if (CatalogNumber != value)
                {
                    _catalogNumber = value;
                    RaisePropertyChanged("CatalogNumber");
                }
            }
        }

        public ObservableCollection<DeviceTreeItem> ChildrenCollection
        {
            get { return _childrenCollection; }
            set
            {
                if (ChildrenCollection != value)
                {
                    _childrenCollection = value;
                    RaisePropertyChanged("ChildrenCollection");
                }
            }
        }

        /// <summary>
        /// This is a plain property, so changing it after binding raises no notification.
        /// </summary>
        public bool IsRootDevice { get; set; }
    }
}
