/*
 * Wraps a configuration option for display, reading most properties from it and writing edits back
 * with change notification. The constructor builds sales-info icons and a child view model for
 * each child option, all sharing one configurator client and group. User actions end in calls to
 * the configurator client. Setting Qty, checking the option through IsSelected or IsRadioChecked,
 * and toggling IsMultiChecked end in SetQty. The add command attaches the option, and changing
 * redundancy calls SetRedundancy. Radio and multi-check state are read live from the option rather
 * than from their fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using PelreVo.Commands;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System.Windows.Media.Imaging;


namespace PelreVo.ViewModels
{
    public class OptionsViewModel : ViewModelBase
    {
        #region Data
        private ConfiguratorClientViewModel _configuatorClientViewModel;
        /// <summary>
        /// Read by derived rows, for example to reach the group's price postfixes.
        /// </summary>
        protected OptionsGroupViewModel _optionsGroupViewModel;
        private Option _option;
        ObservableCollection<SalesInfoVm> _salesInfoCollection;
        private ObservableCollection<OptionsViewModel> _children;
        private bool _isSelected;
        private bool _isRadioChecked;
        private bool _isMultiChecked;
        private bool _isSingleSelection;
        
        private bool _isExpanded = true;
        #endregion // Data
        #region Constructor
        /// <summary>
        /// Both option and optionsGroupViewModel must be non-null, because the constructor
        /// dereferences each.
        /// </summary>
        public OptionsViewModel(Option option, ConfiguratorClientViewModel configuatorClientViewModel, OptionsGroupViewModel optionsGroupViewModel)
        {
            _configuatorClientViewModel = configuatorClientViewModel;

            // Prepare Sales Info Images
            if (option.SalesInfoList != null && option.SalesInfoList.Count > 0)
            {
                // Left null when the option has no sales-info entries, so SalesInfoList can be
                // null.
                _salesInfoCollection = new ObservableCollection<SalesInfoVm>();
                foreach (var si in option.SalesInfoList)
                {
                    var toolTip = si.TooltipMessage();
                    // Each entry's Name picks a PNG in the assembly's Resources folder; for
                    // example, Name Foo loads Resources/Foo.png through a pack URI.
                    var image = new BitmapImage(new Uri(string.Format("pack://application:,,,/PelreVo;component/Resources/{0}.png", si.Name)));
                    _salesInfoCollection.Add(new SalesInfoVm(toolTip, image));
                }
            }

            _optionsGroupViewModel = optionsGroupViewModel;
            _option = option;
            // Copied once here, so later changes to the group's setting are not picked up unless
            // IsSingleSelection is set.
            _isSingleSelection = optionsGroupViewModel.IsSingleSelection;

           
            // Created before the early return, so ChildrenCollection is non-null after
            // construction, even for leaf options.
            _children = new ObservableCollection<OptionsViewModel>();
            AddOptionCommand = new RelayCommand(param => OnAddOption());
            if (option.Children == null)
                return;
            foreach (Option child in option.Children)
            {
                // Children recurse with the same client and group, so the whole option subtree is
                // built up front.
                OptionsViewModel childVM = new OptionsViewModel(child, configuatorClientViewModel, optionsGroupViewModel);
                this.ChildrenCollection.Add(childVM);
            }


        }
        #endregion // Constructor
        #region Properties

        #region Interfaces
        /// <summary>
        /// Gives the access to the modle object
        /// </summary>
        public Option Source { get { return _option; } }

        public ICommand AddOptionCommand { get; private set; }
        #endregion
        #region Admin
        public ObservableCollection<SalesInfoVm> SalesInfoList
        {
            get
            {
                return _salesInfoCollection;
            }

            set
            {
                _salesInfoCollection = value;
                RaisePropertyChanged(() => SalesInfoList);
            }
        }
        #endregion // Admin
        #region Presentation

        public ObservableCollection<OptionsViewModel> ChildrenCollection
        {
            get
            {
                return _children;
            }
            set
            {
                // Reference comparison: assigning the same collection raises no notification.
                if (ChildrenCollection != value)
                {
                    _children = value;
                    RaisePropertyChanged(() => ChildrenCollection);
                }
            }
        }

        public string Description
        {
            set
            {
                if (_option.Description != value)
                {
                    _option.Description = value;
                    RaisePropertyChanged(() => Description);
                }
            }
            get { return _option.Description; }
        }

        public virtual string ProductName
        {
            set
            {
                if (_option.ProductName != value)
                {
                    _option.ProductName = value;
                    RaisePropertyChanged(() => ProductName);
                }
            }
            get { return _option.ProductName; }
        }

        public DateTime? StartDate {
            get {
                return _option.GetStartDate();
            }
        }

        public DateTime? EndDate {
            get {
                return _option.GetEndDate();
            }
        }
        

        

        public bool DateRangeSupported
        {
            get { return _option.DateRangeSupported; }
        }

        public int DateRangeOffset
        {
            get { return _option.DateRangeOffset; }
        }

        public  ItemIdentifier ID
        {
            get { return this.Source.OriginalItem; }
        }

        public virtual int Qty
        {
            set
            {
                // Compares against the stored _option.Qty, while the getter returns
                // QuanityToPresent(). A change writes the option, notifies, and then pushes the
                // quantity to the configurator.
                if (_option.Qty != value)
                {
                    _option.Qty = value;
                    RaisePropertyChanged(() => Qty);
                    OnQtyChanged();
                }
            }
            get { return _option.QuanityToPresent(); }
        }

        public string QuantityTooltip
        {
            get
            {
                if (_option == null)
                {
                    return null;
                }
                return _option.QuantityTooltip;
            }
        }        

        public bool IsRedundent
        {
            set
            {
                // A change writes the option, notifies, and then runs OnRedundent, which may skip
                // the configurator call.
                if (_option.IsRedundent != value)
                {
                    _option.IsRedundent = value;
                    RaisePropertyChanged(() => IsRedundent);
                    OnRedundent();
                }
            }
            get { return _option.IsRedundent; }
        }

        public bool RedundancyAvailable
        {
            get { return _option.IsRedundancyEnabled(); }
        }
                
        public int LeadTime
        {
            get { return _option.LeadTime; }
        }

        public Decimal Price
        {
            get
            {
                return _option.Price;
            }
        }
        /// <summary>
        /// Only usage options with a unit of measure show a price. For example, Price 2.5 with unit
        /// Hour gives "2.5 Per Hour", formatted with the current culture.
        /// </summary>
        public string PriceForSelect
        {
            get
            {
                if (_option == null || _option.IsUsage == false || string.IsNullOrEmpty(_option.UnitOfMeasure))
                {
                    return string.Empty;
                }

                return string.Format("{0} Per {1}", _option.Price, _option.UnitOfMeasure);
            }
        }

        /// <summary>
        /// Comes from the configurator client, so all options of one client share it.
        /// </summary>
        public string Currency
        {
            get
            {
                return _configuatorClientViewModel.Currency;
            }
        }

        public bool IsQuantityEnabled
        {
            get { return _option.IsQuantityEditingEnable(); }
        }

        public int ReadOnlyQuantity
        {
            set
            {
                if (_option.ReadOnlyQuantity != value)
                {
                    _option.ReadOnlyQuantity = value;
                    RaisePropertyChanged(() => ReadOnlyQuantity);
                }
            }
            get { return _option.ReadOnlyQuantity; }
        }

        public bool IsExpanded
        {
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);   
                }
            }

            get { return _isExpanded; }
        }
        public bool IsSelected
        {
            set
            {
                if (IsSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                    // Only selecting runs OnSelect; clearing the selection just notifies.
                    if (value)
                    {
                        OnSelect();
                    }
                }
            }

            get { return _isSelected; }
        }
        public bool IsRadioChecked
        {
            set
            {
                if (IsRadioChecked != value)
                {
                    _isRadioChecked = value;
                    RaisePropertyChanged(() => IsRadioChecked);
                    if (value)
                    {
                        OnSelect();
                    }
                }
            }
            get
            {
                // The field is refreshed from the option on every read, so the setter's comparison
                // reflects the option's current selection.
                _isRadioChecked = this.Source.IsOptionSelected();
                return _isRadioChecked;
            }
        }

        public BehaviorType GroupBehavior
        {
            get
            {
                if (this._optionsGroupViewModel == null)
                {
                    // With no group, the row acts as if its group were
                    // None.
                    return BehaviorType.None;
                }
                return this._optionsGroupViewModel.Behavior;
            }
        }

        public bool IsMultiChecked
        {
            set
            {
                if (IsMultiChecked != value)
                {
                    // OnMultiCheckSelected reads this field, not the getter, to decide whether to
                    // zero the quantity.
                    _isMultiChecked = value;
                    RaisePropertyChanged(() => IsMultiChecked);
                    OnMultiCheckSelected();   
                }
            }
            // Reads the option's live selection, not _isMultiChecked.
            get
            {
                return Source.IsOptionSelected();
            }
        }
        public bool IsSingleSelection
        {
            set
            {
                if (IsSingleSelection != value)
                {
                    _isSingleSelection = value;
                    RaisePropertyChanged(() => IsSingleSelection);
                    
                }
            }
            get { return _isSingleSelection; }
        }
        
        #endregion

        #region Deduced properties
        public bool IsUsage
        {
            get { return Source != null && Source.IsUsage; }
        }

        public string UnitOfMeasure
        {
            get { return Source?.UnitOfMeasure; }
        }

        /// <summary>
        /// An unchecked row shows the quantity exactly when the option does not support add. A
        /// checked row shows it only when add is unsupported and the configurator has no start and
        /// end durations selected. For example, AddSupported false, checked, with durations
        /// selected, gives false.
        /// </summary>
        public bool IsQtyVisible
        {
            get
            {
                if (this.IsRadioChecked == false)
                {
                    return IgnoreAddSupported;
                }

                if (IgnoreAddSupported == false)
                {
                    return false;
                }

                if(_configuatorClientViewModel.IsStartEndDurationsSelected)
                {
                    return false;
                }
                
                return this.IgnoreAddSupported;
            }
        }

        public bool IsAddSupported
        {
            get { return _option.AddSupported; }    
        }

        /// <summary>
        /// Inverse of IsAddSupported; IsQtyVisible is driven by it.
        /// </summary>
        public bool IgnoreAddSupported
        {
            get { return !_option.AddSupported; }
        }
        
        /// <summary>
        /// A missing option counts as physical.
        /// </summary>
        public OptionSourceType GetSourceType
        {
            get
            {
                if (this._option == null)
                {
                    return OptionSourceType.Physical;
                }
                return this._option.SourceType;
            }
        }
        #endregion
        #endregion // Properties
        #region Commands/handlers
        /// <summary>
        /// Every quantity path in this class ends here, handing the option to the configurator
        /// client.
        /// </summary>
        private void OnQtyChanged()
        {
            this._configuatorClientViewModel.SetQty(this._option);
        }

        /// <summary>
        /// Attach option to Assembled Configuration
        /// </summary>
        private void OnAttach()
        {
            this._configuatorClientViewModel.Attach(this._option);
            // After attaching, the consolidated tree for the currently selected tree item is
            // refreshed.
            this._configuatorClientViewModel.ActiveConsolidatedTreeItemChanged(this._configuatorClientViewModel.SelectedTreeItem);
        }


        /// <summary>
        /// Multi-select options always pass the check below; a single-select option passes only
        /// while it is the checked one.
        /// </summary>
        private void OnRedundent()
        {
            // Only applicable for single selection and selected option.
            if (this.IsRadioChecked == false && this.IsSingleSelection)
            {
                return;
            }
            this._configuatorClientViewModel.SetRedundancy(this._option, this.IsRedundent);
            this._configuatorClientViewModel.ActiveConsolidatedTreeItemChanged(this._configuatorClientViewModel.SelectedTreeItem);
        }

        private void OnMultiCheckSelected()
        {
            // Trace: an editable option showing 0 becomes 1 when checked. A non-editable option
            // keeps its presented quantity, so 3 stays 3, and 0 is set to 1 and then back to 0.
            // Unchecking sets 0 whatever the start. The result is always pushed to the
            // configurator.
            int originalQty = Source.QuanityToPresent();
            if (originalQty == 0)
            {
                this._option.Qty = 1;
            }
            this._option.Qty = IsQuantityEnabled ? this._option.Qty : originalQty;
            if(_isMultiChecked == false)
            {
                this._option.Qty = 0;
            }
            OnQtyChanged();
        }

        private void OnSelect()
        {
            // A first selection starts at DefaultQty, or at 1 when that is 0 or less; for example,
            // DefaultQty 5 gives 5, and DefaultQty 0 gives 1.
            if (_option.QuanityToPresent() == 0)
            {
                _option.Qty = _option.DefaultQty > 0 ? _option.DefaultQty : 1;
            }
            // With quantity editing disabled, the raw quantity is replaced by the option's
            // presented quantity, read after the default was written.
            _option.Qty = IsQuantityEnabled ? _option.Qty : _option.QuanityToPresent();
            OnQtyChanged();
        }

        private void OnAddOption()
        {
            // Options without add support ignore the command; otherwise the option is attached and
            // its row expanded.
            if (_option.AddSupported)
            {
                OnAttach();
                IsExpanded = true;
            }
        }
        #endregion // Commands/handlers

       
    }
}
