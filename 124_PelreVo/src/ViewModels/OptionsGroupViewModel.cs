/*
 * Serves as the base view model for one option group. It keeps the group, the client view model,
 * and the envelope and service taken from that client at construction. When IsSelected turns true,
 * the client is told about the active group and the option collection is rebuilt from the client's
 * current envelope. Date, service and visibility values all come from the first option with a
 * positive Qty. RootQty sends a new root quantity through the configuration service and hands the
 * returned envelope back to the client.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using PelreVo.Commands;

namespace PelreVo.ViewModels
{
    public class OptionsGroupViewModel : ViewModelBase
    {
        private OptionalGroup _optionalGroup;
        private int _rootQty;
        /// <summary>
        /// Holds the client's envelope as of construction and is replaced only by the RootQty
        /// setter. IsRootQtyVisible and GetRootQty read this local copy, while
        /// UpdateOptionsCollection reads the client's current envelope.
        /// </summary>
        private ConfigurationEnvelop _configEnvelop;
        private IConfigurationService _configurationService;
        private ObservableCollection<double> _columnsWidth;
        protected ConfiguratorClientViewModel _configuratorClientViewModel;
        private bool _isSingleSelection;
        private bool _isSelected;
        protected ObservableCollection<OptionsViewModel> _optionsCollection;
        public OptionalGroup OptionalGroup => _optionalGroup;

        public OptionsGroupViewModel(OptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel)
        {
            _optionalGroup = group;
            _configuratorClientViewModel = configuratorClientViewModel;
            // The client view model is dereferenced here, so a null argument throws
            // NullReferenceException.
            _configEnvelop = configuratorClientViewModel.ConfigEnvelop;
            _configurationService = configuratorClientViewModel.ConfigurationService;
            RefreshCommand = new RelayCommand(param => this.OnRefresh());
            InitColumnsWidth();
        }

        public string LicenseQuantityText
        {
            get
            {
                // The label depends on the client's stand-alone tech service flag.
                if (!_configuratorClientViewModel.SupportStandAloneTechService)
                    return "License Quantity";
                else
                    return "Service Quantity";
            }
        }

        private void InitColumnsWidth()
        {
            // Each instance gets its own collection, so width changes made through one group do
            // not affect another.
            _columnsWidth = new ObservableCollection<double>();
            _columnsWidth.Add(0);
            _columnsWidth.Add(0);
            _columnsWidth.Add(120);
            _columnsWidth.Add(250);
            _columnsWidth.Add(0);
            _columnsWidth.Add(130);
        }

        public double VerticalScrollOffset { get; set; }
        public ObservableCollection<double> ColumnsWidth
        {
            get => _columnsWidth;
            set
            {
                if (ColumnsWidth != value)
                {
                    _columnsWidth = value;

                    this.RaisePropertyChanged(() => ColumnsWidth);
                }
            }
        }

        public bool IsSingleSelection
        {
            get => _isSingleSelection;
            set
            {
                if (IsSingleSelection != value)
                {
                    _isSingleSelection = value;
                    this.RaisePropertyChanged(() => IsSingleSelection);
                }
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true whenever the client supports
        /// stand-alone tech service, even when there is no group.
        /// </summary>
        public bool IsDurationMonth =>
            (_optionalGroup != null && _optionalGroup.IsDurationMonth() || _configuratorClientViewModel.SupportStandAloneTechService);

        public bool ShowLeadTime
        {
            get
            {
                if (_optionalGroup == null)
                {
                    // With no group, lead time is shown by default.
                    return true;
                }

                return !_optionalGroup.LeadTimeNotRelevant();
            }
        }

        public ItemIdentifier ID => _optionalGroup?.OriginalItem;

        public string GroupName
        {
            get
            {
                // There is no null check here, so a view model built with a null group throws on
                // both get and set. The setter writes into the shared group object itself.
                return _optionalGroup.Description;
            }
            set
            {
                if (_optionalGroup.Description != value)
                {
                    _optionalGroup.Description = value;
                    this.RaisePropertyChanged(() => GroupName);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                // Reads from the first option with Qty above zero. The result is null when the
                // collection is null, no option qualifies, or that option has no start date.
                DateTime? reslt = null;
                if (OptionsCollection != null)
                {
                    OptionsViewModel opVm = OptionsCollection.FirstOrDefault(cur => cur.Qty > 0);
                    if (opVm != null)
                    {
                        DateTime? startDate = opVm.StartDate;
                        return startDate.HasValue ? startDate.Value : reslt;
                    }
                }

                return reslt;
            }
        }
        public DateTime? EndDate
        {
            get
            {
                // Uses the same selection rule as StartDate, but returns that option's EndDate.
                DateTime? reslt = null;
                if (OptionsCollection != null)
                {
                    OptionsViewModel opVm = OptionsCollection.FirstOrDefault(cur => cur.Qty > 0);
                    if (opVm != null)
                    {
                        DateTime? endDate = opVm.EndDate;
                        return endDate.HasValue ? endDate.Value : reslt;
                    }
                }

                return reslt;
            }
        }

        public OptionsViewModel SelectedOptionForService => OptionsCollection?.FirstOrDefault(cur => cur.Qty > 0);

        public Visibility IsDateAligmentVisible
        {
            get
            {
                // Visible only when the first option with positive Qty supports date ranges.
                Visibility result = Visibility.Collapsed;
                if (OptionsCollection != null)
                {
                    OptionsViewModel opVm = OptionsCollection.FirstOrDefault(cur => cur.Qty > 0);
                    if (opVm != null && opVm.DateRangeSupported)
                    {
                        return Visibility.Visible;
                    }
                }

                return result;
            }
        }



        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Only a false-to-true change runs OnSelected. Deselecting just raises the
                // notification.
                if (IsSelected != value)
                {
                    _isSelected = value;
                    this.RaisePropertyChanged(() => IsSelected);
                    if (value)
                    {
                       OnSelected();
                    }
                }
            }
        }

        public ObservableCollection<OptionsViewModel> OptionsCollection
        {
            get => _optionsCollection; set
            {
                if (OptionsCollection != value)
                {
                    _optionsCollection = value;
                    this.RaisePropertyChanged(() => OptionsCollection);
                }
            }
        }

        public bool ShowRedundancy
        {
            get
            {
                    // True when at least one option reports RedundancyAvailable.
                    if (OptionsCollection == null) return false;
                    var result = OptionsCollection.Where(op => op.RedundancyAvailable);
                    if (result != null && result.Count() > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
            }
        }

        public int RootQty
        {
            get
            {
                // Each read refreshes the cached _rootQty from the local envelope.
                _rootQty = GetRootQty();
                return _rootQty;
            }
            set
            {
                // This compares against the value cached at the last read, not the tree's current
                // quantity. For example, if the tree's UserQty is 3 and the getter was never read,
                // setting 0 matches the initial cache of 0 and does nothing. If there is no tree
                // or tree item, the set is silently ignored.
                if (_rootQty != value)
                {
                    if (_configEnvelop.ConsolidatedTree != null && _configEnvelop.ConsolidatedTree.OriginalItem != null)
                    {
                        // The service returns a new envelope. It is stored locally, then handed to
                        // the client before the tree view refresh, so the client holds the updated
                        // envelope during that refresh.
                        _configEnvelop = _configurationService.SetQuantityForTreeItem(_configEnvelop, _configEnvelop.ConsolidatedTree.OriginalItem, value);
                        _configuratorClientViewModel.SetEnvelop(_configEnvelop);
                        _configuratorClientViewModel.UpdateTreeViewItem();
                        this.RaisePropertyChanged(() => RootQty);
                    }
                }
            }
        }
        public bool IsRootQtyVisible { get { return _configEnvelop.RootModifyQuantityEnabled; } }
        private int GetRootQty()
        {
            // Returns 0 when the envelope has no consolidated tree.
            if (_configEnvelop.ConsolidatedTree == null) return 0;
            return _configEnvelop.ConsolidatedTree.UserQty;
        }

        public void UpdateOptionsCollection()
        {
            var envelop = _configuratorClientViewModel.ConfigEnvelop;
            // If the envelope has no extended groups, the envelope-wide option list is used.
            // Otherwise the options come from the extended group whose item compares equal to this
            // group's ID.
            List<Option> options = envelop?.ExtendedOptionalGroups == null
                ? envelop?.Options
                : envelop.ExtendedOptionalGroups.FirstOrDefault(cur => cur.OriginalItem == ID)?.Options;
            if (options == null)
            {
                // With no options source, the collection is set to null and a notification is
                // raised.
                OptionsCollection = null;
                return;
            }

            // An existing collection is reused, so bound views keep the same instance. In that
            // case the assignment raises no notification, and only a newly created collection
            // does.
            OptionsCollection = _optionsCollection ?? new ObservableCollection<OptionsViewModel>();
            OptionsCollection.Clear();

            if (_optionalGroup != null)
                _isSingleSelection = _optionalGroup.IsSingleSelection;

            
            options.Select(option =>
                    new OptionsViewModel(option, _configuratorClientViewModel, this)).ToList()
                    .ForEach(optionvm => OptionsCollection.Add(optionvm));
        }


        private void OnSelected()
        {
            // The client is told about the active group before the options are rebuilt from its
            // envelope.
            _configuratorClientViewModel.ActiveGroupOptinsItemChanged(_optionalGroup);

            UpdateOptionsCollection();
        }

        public ICommand RefreshCommand { get; private set; }
        private void OnRefresh()
        {

        }

        public BehaviorType Behavior
        {
            // Falls back to BehaviorType.None when there is no group.
            get { return _optionalGroup?.Behavior ?? BehaviorType.None; }

        }
    }
}
