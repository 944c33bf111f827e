/*
 * Turns an ApplyServicesItem tree into a bindable tree of row view models: each node copies the
 * item's identifiers, states and display text, with numbers formatted as strings, and holds child
 * nodes built recursively from the item's children. Changes to IsChecked, ApplyState or ValidState
 * raise UpdateSelectedDevices, and CreateDeviceEntity hands each new child whatever handlers its
 * parent holds at that moment. OpenConfiguratorClick raises OpenConfigurator, and NameContainsText
 * supports filtering rows by part number.
 */
using CCWMediator;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CcwServices.ViewModels
{
    public class DeviceEntityViewModel : ViewModelBase
    {
        private string _deviceId;
        private ObservableCollection<DeviceEntityViewModel> _children;
        
        private bool _isChecked;
        private bool _isRoot;
        private bool _isSelcted;

        private string _onsiteFieldEngineer;
        private string _productFamily;
        private string _softwareUpdate;
        private string _programDescription;
        private string _productCategory;
        private string _platformType;
        private string _physicalLocation;
        private string _description;
       
        private string _durationPrice;
        private string _advHardwareReplacement;

        private string _hardwareAndSoftware;
        private string _path;
        private string _duration;
        private string _unitListPrice;
        private string _quantity;
        private string _total;
        private string _partNumber;
        bool _isExpanded;

        private ApplyServicesItemActionStatus _applyState;
        private ApplyServicesItemStatus _validState;

        /// <summary>
        /// Raised when IsChecked, ApplyState or ValidState actually changes; the sender is the node
        /// whose value changed, which can be a child that received its parent's handlers.
        /// </summary>
        public event EventHandler UpdateSelectedDevices;
        /// <summary>
        /// Raised only from OpenConfiguratorClick, and never copied onto children.
        /// </summary>
        public event EventHandler OpenConfigurator;

        /// <summary>
        /// Leaves ChildrenCollection null; only the other constructor creates it.
        /// </summary>
        public DeviceEntityViewModel()
        { }

        /// <summary>
        /// Builds only the child subtree; this node's own fields are filled by the caller's object
        /// initializer, which runs after this constructor, so descendants are built depth-first
        /// before their parent's properties are set.
        /// </summary>
        public DeviceEntityViewModel(ApplyServicesItem source)
        {
            _children = new ObservableCollection<DeviceEntityViewModel>();
            // Both a null and an empty child list stop here, leaving an empty, non-null
            // collection.
            if (source.Children == null || source.Children.Count() == 0) return;
            source.Children.ToList().ForEach(x => ChildrenCollection.Add(CreateDeviceEntity(x)));
            // Assigns the field directly, so no HasItems notification is raised during
            // construction.
            _hasItems = true;
        }

        /// <summary>
        /// Maps one ApplyServicesItem onto a new node. DurationInMonth and Qty become strings
        /// through ToString, while UnitPrice and DurationPrice use the N2 format in the current
        /// culture, e.g. 1234.5 becomes "1,234.50" under an English culture. Total is copied from
        /// TotalPriceStr unchanged.
        /// </summary>
        private DeviceEntityViewModel CreateDeviceEntity(ApplyServicesItem item)
        {
            // These assignments run before any handler is attached to the new node, so setting
            // ApplyState and ValidState here raises no UpdateSelectedDevices.
            var newItem=  new DeviceEntityViewModel(item){ApplyState= item.ActionStatus, ValidState=item.Status, IsRoot= item.IsRoot, DeviceId= item.ID, Path= item.Path, PartNumber= item.PartNumber, Source = item,Duration=item.DurationInMonth.ToString(), Quantity = item.Qty.ToString(), UnitListPrice= string.Format("{0:N2}",item.UnitPrice), HardwareAndSoftware= item.InstanceName, Total= item.TotalPriceStr, AdvHardwareReplacement = item.AdvHardwareReplacement, DurationPrice= string.Format("{0:N2}",item.DurationPrice), Description= item.Description,PhysicalLocation=item.PhysicalLocation,PlatformType=item.PlatformType, ProductCategory=item.ProductCategory, ProgramDescription=item.ProgramDescription, SoftwareUpdate=item.SoftwareUpdate, ProductFamily=item.ProductFamily, OnsiteFieldEngineer=item.OnsiteFieldEngineer };
            
            // Copies the handlers this node holds right now into the child's event; handlers added
            // to this node later are not forwarded to the child.
            newItem.UpdateSelectedDevices += UpdateSelectedDevices;

            return newItem;
        }

        /// <summary>
        /// Lets the view forward a button press; the event carries no data beyond this node as
        /// sender.
        /// </summary>
        public void OpenConfiguratorClick()
        {
            if (this.OpenConfigurator != null)
                this.OpenConfigurator(this, EventArgs.Empty);
        }

        /// <summary>
        /// The item this node was built from; CreateDeviceEntity sets it, and neither constructor
        /// does.
        /// </summary>
        public ApplyServicesItem Source { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    this.RaisePropertyChanged(() => this.IsChecked);

                    // Raised after PropertyChanged, so a handler that reads IsChecked sees the new
                    // value.
                    if (this.UpdateSelectedDevices != null)
                        UpdateSelectedDevices(this, EventArgs.Empty);
                    
                }
            }
        }

        public bool IsRoot
        {
            get { return _isRoot; }
            set
            {
                if (_isRoot != value)
                {
                    _isRoot = value;
                    this.RaisePropertyChanged(() => this.IsRoot);
                }
            }
        }

        /// <summary>
        /// Only notifies bindings; unlike IsChecked it does not raise UpdateSelectedDevices.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelcted; }
            set
            {
                if (_isSelcted != value)
                {
                    _isSelcted = value;
                    this.RaisePropertyChanged(() => this.IsSelected);
                }
            }
        }

        /// <summary>
        /// This and the string properties below share one pattern: store and notify only when the
        /// value differs by string equality, so null and an empty string count as different values.
        /// </summary>
        public string OnsiteFieldEngineer
        {
            get { return _onsiteFieldEngineer; }
            set
            {
                if (_onsiteFieldEngineer != value)
                {
                    _onsiteFieldEngineer = value;
                    this.RaisePropertyChanged(() => this.OnsiteFieldEngineer);
                }
            }
        }

        public string ProductFamily
        {
            get { return _productFamily; }
            set
            {
                if (_productFamily != value)
                {
                    _productFamily = value;
                    this.RaisePropertyChanged(() => this.ProductFamily);
                }
            }
        }

        public string SoftwareUpdate
        {
            get { return _softwareUpdate; }
            set
            {
                if (_softwareUpdate != value)
                {
                    _softwareUpdate = value;
                    this.RaisePropertyChanged(() => this.SoftwareUpdate);
                }
            }
        }

        public string ProgramDescription
        {
            get { return _programDescription; }
            set
            {
                if (_programDescription != value)
                {
                    _programDescription = value;
                    this.RaisePropertyChanged(() => this.ProgramDescription);
                }
            }
        }

        public string ProductCategory
        {
            get { return _productCategory; }
            set
            {
                if (_productCategory != value)
                {
                    _productCategory = value;
                    this.RaisePropertyChanged(() => this.ProductCategory);
                }
            }
        }

        public string PlatformType
        {
            get { return _platformType; }
            set
            {
                if (_platformType != value)
                {
                    _platformType = value;
                    this.RaisePropertyChanged(() => this.PlatformType);
                }
            }
        }

        public string PhysicalLocation
        {
            get { return _physicalLocation; }
            set
            {
                if (_physicalLocation != value)
                {
                    _physicalLocation = value;
                    this.RaisePropertyChanged(() => this.PhysicalLocation);
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string DurationPrice
        {
            get { return _durationPrice; }
            set
            {
                if (_durationPrice != value)
                {
                    _durationPrice = value;
                    this.RaisePropertyChanged(() => this.DurationPrice);
                }
            }
        }

        public string AdvHardwareReplacement
        {
            get { return _advHardwareReplacement; }
            set
            {
                if (_advHardwareReplacement != value)
                {
                    _advHardwareReplacement = value;
                    this.RaisePropertyChanged(() => this.AdvHardwareReplacement);
                }
            }
        }

        public string HardwareAndSoftware
        {
            get { return _hardwareAndSoftware; }
            set
            {
                if (_hardwareAndSoftware != value)
                {
                    _hardwareAndSoftware = value;
                    this.RaisePropertyChanged(() => this.HardwareAndSoftware);
                }
            }
        }

        public string Path
        {
            get { return _path; }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    this.RaisePropertyChanged(() => this.Path);
                }
            }
        }

        public string Duration
        {
            get { return _duration; }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    this.RaisePropertyChanged(() => this.Duration);
                }
            }
        }

        public string UnitListPrice
        {
            get { return _unitListPrice; }
            set
            {
                if (_unitListPrice != value)
                {
                    _unitListPrice = value;
                    this.RaisePropertyChanged(() => this.UnitListPrice);
                }
            }
        }

        public string Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    this.RaisePropertyChanged(() => this.Quantity);
                }
            }
        }

        public string Total
        {
            get { return _total; }
            set
            {
                if (_total != value)
                {
                    _total = value;
                    this.RaisePropertyChanged(() => this.Total);
                }
            }
        }

        public string PartNumber
        {
            get { return _partNumber; }
            set
            {
                if (_partNumber != value)
                {
                    _partNumber = value;
                    this.RaisePropertyChanged(() => this.PartNumber);
                }
            }
        }

        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                if (_deviceId != value)
                {
                    _deviceId = value;
                    this.RaisePropertyChanged(() => this.DeviceId);
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    this.RaisePropertyChanged(() => this.IsExpanded);
                }
            }
        }

        /// <summary>
        /// A change of action status counts as a selection change for listeners, just like
        /// IsChecked.
        /// </summary>
        public ApplyServicesItemActionStatus ApplyState
        {
            get { return _applyState; }
            set
            {
                if (_applyState != value)
                {
                    _applyState = value;
                    this.RaisePropertyChanged(() => this.ApplyState);

                    if (this.UpdateSelectedDevices != null)
                        this.UpdateSelectedDevices(this, EventArgs.Empty);
                }
            }
        }

        public ApplyServicesItemStatus ValidState
        {
            get { return _validState; }
            set
            {
                if (_validState != value)
                {
                    _validState = value;
                    this.RaisePropertyChanged(() => this.ValidState);

                    if (this.UpdateSelectedDevices != null)
                        this.UpdateSelectedDevices(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts true; only the HasItems setter can make it false.
        /// </summary>
        private bool _hasItems = true;
        public bool HasItems
        {
            get { return _hasItems; }
            set
            {
                if (_hasItems != value)
                {
                    _hasItems = value;
                    this.RaisePropertyChanged(() => this.HasItems);
                }
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings, but children in the new collection are not
        /// given this node's UpdateSelectedDevices handlers.
        /// </summary>
        public ObservableCollection<DeviceEntityViewModel> ChildrenCollection
        {
            get { return _children; }
            set
            {
                if(this.ChildrenCollection != value)
                {
                    _children = value;
                    this.RaisePropertyChanged(() => this.ChildrenCollection);
                }
            }
        }

        /// <summary>
        /// Case-insensitive substring test on PartNumber only; e.g. PartNumber "ABC-123" with text
        /// "c-1" finds index 2, so true. An empty search text or an empty PartNumber always yields
        /// false, so an empty filter matches nothing.
        /// </summary>
        public bool NameContainsText(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(PartNumber))
                return false;
            return this.PartNumber.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1;
        }
    }
}
