/*
 * Acts as the WPF view model between an IConfigurationService and the configurator screens. It
 * holds the current ConfigurationEnvelop, and most user actions pass that envelope to a service
 * call, store the returned envelope back in the field, and then rebuild the derived view state.
 * After a change the usual sequence is UpdateTreeViewItem, which rebuilds the tree view models and
 * carries over expansion and selection, then ActiveConsolidatedTreeItemChanged, which rebuilds the
 * option groups, the active group and the XAAS extended groups. The date-range properties read
 * from and write through the active group's selected service option. Commands are created lazily
 * as cached RelayCommand instances, and the download status comes from the IStatusInfo singleton.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Threading;
using System.Globalization;

using PelreVo.Commands;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Application.Contract;
using JalreTix.Analytics;

namespace PelreVo.ViewModels
{
    /// <summary>
    /// This class contain the data context that is in charge of connecting between the View and the Model
    /// </summary>
    public class ConfiguratorClientViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds a single root view model for the tree. Each tree refresh replaces the whole
        /// collection with a new one-item list instead of editing nodes in place.
        /// </summary>
        private ObservableCollection<ConsolidatedTreeItemViewModel> _consolidateItems;
        private IConfigurationService _configurationService;
        /// <summary>
        /// Current configuration state. Service calls take it and return a replacement that is
        /// stored back here, so later reads see the result of the most recent call.
        /// </summary>
        private ConfigurationEnvelop _configEnvelop;
        /// <summary>
        /// Current position in the search results. It is reset to null whenever SearchText changes,
        /// so the next search command builds a new match sequence from the tree root.
        /// </summary>
        private IEnumerator<ConsolidatedTreeItemViewModel> _matchingEnumerator;
        private ObservableCollection<OptionsGroupViewModel> _optionalGroupCollection;
        private ObservableCollection<ErrorMessageViewModel> _messagesCollection;
        private DownloadInfo _downloadServicesInfo;
        private DownloadInfo _downloadPriceInfo;
        /// <summary>
        /// Number of copies that CloneTreeItem requests in one service call. It starts at 1, and
        /// the CopiesNumber setter keeps it between 1 and 25 inclusive.
        /// </summary>
        private int _copiesNumber = 1;
        private string _searchText;
        private string _lastPriceUpdate;
        /// <summary>
        /// Root name expected after a translation. UpdateCiscoOneTranslate clears it once the
        /// translated tree's root Name equals it.
        /// </summary>
        private string _ciscoOneCandidate;
        private bool _bCiscOneCandidateCompleted;
        private bool m_IsStartEndDurationsSelected;
        /// <summary>
        /// Identifier of the extended group the user picked. When it is null,
        /// GetActiveExtendedGroup treats the first extended group in the envelope as the active
        /// one.
        /// </summary>
        private ItemIdentifier _activeExtendedGroup;

        /// <summary>
        /// Raised by UpdateCiscoOneCandidate with the parent window handle and a flag that is true
        /// when the supplied candidate is non-empty.
        /// </summary>
        public event DelegateUpdateCiscoOneTranslationState EventCiscoOneTranslationState;
        /// <summary>
        /// Host callbacks registered through SetPrograssBarDelegates. They show and hide a progress
        /// indicator around the translation service call.
        /// </summary>
        public delegate void InitProgressBar(String caption);
        public delegate void DestroyProgressBar();

        private InitProgressBar _initProgressBar;
        private DestroyProgressBar _destroyProgressBar;
        private bool _showClearSelection;
      
        #region Properties

        public IConfigurationService ConfigurationService { get { return _configurationService; } }
        public ConfigurationEnvelop ConfigEnvelop { get { return _configEnvelop; } }

        public ObservableCollection<ErrorMessageViewModel> MessagesCollection
        {
            get
            {
                return _messagesCollection;
            }

            set
            {
                if (_messagesCollection != value)
                {
                    _messagesCollection = value;
                    this.RaisePropertyChanged(() => MessagesCollection);
                }
            }
        }

        public ConsolidatedTreeItem SelectedTreeItem { get; set; }
        public ConsolidatedTreeItemViewModel SelectedTreeItemVm { get; set; }

        /// <summary>
        /// Passes straight through to the envelope and raises no change notification. It therefore
        /// needs a non-null envelope, and bound views do not see changes made elsewhere.
        /// </summary>
        public bool IsAutoApplyServicesInValidation
        {
            get
            {
                return ConfigEnvelop.IsAutoApplyServicesInValidation;
            }

            set
            {
                ConfigEnvelop.IsAutoApplyServicesInValidation = value;
            }
        }

        /// <summary>
        /// Accepts any range with an open end. When both dates are present, the start must be
        /// strictly earlier than the end. Example: two equal instants give CompareTo 0, which is
        /// not below 0, so the method returns false.
        /// </summary>
        private bool IsDurationValid(DateTime? startDate, DateTime? endDate)
        {
            if (!startDate.HasValue || !endDate.HasValue)
               return true;

            if (startDate.Value.CompareTo(endDate.Value) >= 0)
                   return false;

            return true;
        }

        /// <summary>
        /// Replaces the envelope without rebuilding the tree, the groups or the messages. UpdateVm
        /// does the same replacement and also runs the full refresh.
        /// </summary>
        internal void SetEnvelop(ConfigurationEnvelop _configEnvelop)
        {
            this._configEnvelop = _configEnvelop;
        }

        /// <summary>
        /// The checked state mirrors whether the active group has a start date. Unchecking clears
        /// both dates of the selected service option. Checking when no start exists sets the start
        /// to now plus the option's DateRangeOffset in days, and that value also becomes the
        /// earliest pickable start. Checking when a start already exists changes nothing. Without
        /// an active group or a selected option the setter does nothing.
        /// </summary>
        public bool IsStartDateChecked
        {
            get
            {
                if (_activeGroup != null)
                    return _activeGroup.StartDate.HasValue;
                
                return false;
            }
            set
            {
                var selectedOption = _activeGroup != null  ?  _activeGroup.SelectedOptionForService : null;
                if (selectedOption != null)
                {
                    if (!value)
                        SetDateRange(_configEnvelop, selectedOption.ID, null, null);
                    else
                    {
                        if (!selectedOption.StartDate.HasValue)
                        {
                            // The time of day is kept. Example: with a DateRangeOffset of 3, the
                            // start is the current moment plus exactly three days.
                            DateTime locationRange = DateTime.Now + new TimeSpan(selectedOption.DateRangeOffset, 0, 0, 0, 0);
                            StartDateStartLimitation = locationRange;                          
                            SetDateRange(_configEnvelop, selectedOption.ID, locationRange, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the end-date picker limits from a start date. The earliest end is one day after the
        /// start for service options and one year after for any other source type. The latest end
        /// is five years minus one day after the start. Example: a service starting on day D allows
        /// ends from D plus one day to D plus five years minus one day. Callers pass a date with a
        /// value, because value.Value is read directly.
        /// </summary>
        private void UpdateEndDateDuration(Nullable<DateTime> value, bool bIsService = true)
        {
            if (bIsService)
                EndDateStartLimitation = value.Value.AddDays(1);
            else
                EndDateStartLimitation = value.Value.AddYears(1);
            EndDateEndLimitation = value.Value.AddYears(5).AddDays(-1);
        }

        /// <summary>
        /// The setter copies the new state into IsStartEndDurationsSelected before anything else.
        /// Unchecking keeps the start and clears the end. Checking acts only when a start exists
        /// and no end exists: it computes a default end from the start and the option quantity
        /// through GetDefaultEndDate, updates the end limits, and stores the range.
        /// </summary>
        public bool IsEndDateChecked
        {
            get
            {
                if (_activeGroup != null)
                    return _activeGroup.EndDate.HasValue;

                return false;
            }
            set
            {
                var selectedOption = _activeGroup != null ? _activeGroup.SelectedOptionForService : null;
                if (selectedOption != null)
                {
                    this.IsStartEndDurationsSelected = value;

                    if (!value)
                        SetDateRange(_configEnvelop, selectedOption.ID, selectedOption.StartDate, null);
                    else
                    {
                        if (!selectedOption.EndDate.HasValue && selectedOption.StartDate.HasValue)
                        {
                            DateTime? defaultStartDate = selectedOption.StartDate;
                            DateTime defaultEndDate = selectedOption.StartDate.Value.GetDefaultEndDate(selectedOption.Qty);
                            UpdateEndDateDuration(defaultStartDate, selectedOption.GetSourceType.Equals(OptionSourceType.Service));
                            SetDateRange(_configEnvelop, selectedOption.ID, defaultStartDate, defaultEndDate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the change notification only when the value actually changes. IsEndDateChecked
        /// and UpdateStartEndDurations keep it in step with the end-date state.
        /// </summary>
        public bool IsStartEndDurationsSelected
        {
            get
            {
                return m_IsStartEndDurationsSelected;
            }
            set
            {
                if (this.IsStartEndDurationsSelected != value)
                {
                    m_IsStartEndDurationsSelected = value;
                    this.RaisePropertyChanged(() => this.IsStartEndDurationsSelected);
                }
            }
        }


        /// <summary>
        /// Reads the active group's start date. It is null when no group is active.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                DateTime? _date = null;
                if (_activeGroup != null)
                    return _activeGroup.StartDate;

                return _date;
            }
            set
            {
                var selectedOption = _activeGroup != null ? _activeGroup.SelectedOptionForService : null;
                if (selectedOption != null)
                {
                    // A new start that is not earlier than the existing end is dropped without any
                    // message, and the stored range stays as it was. Otherwise the end limits are
                    // recomputed from the new start, and the range is sent to the service with the
                    // current end unchanged.
                    DateTime? startDate = value;
                    DateTime? endDate = selectedOption.EndDate;

                    if (!IsDurationValid(startDate, endDate))
                        return;
                  
                    if (value.HasValue)
                        UpdateEndDateDuration(value, selectedOption.GetSourceType.Equals(OptionSourceType.Service));

                    SetDateRange(_configEnvelop, selectedOption.ID, startDate, endDate);
                }
            }
        }

        /// <summary>
        /// Limits for the date pickers. These are plain auto-properties, so the view sees new
        /// values only when RefreshDateAligment raises their change notifications.
        /// </summary>
        public DateTime? StartDateStartLimitation
        {
            get;
            set;
        }

        public DateTime? EndDateStartLimitation
        {
            get;
            set;
        }

        public DateTime? EndDateEndLimitation
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the range through the service, replaces the envelope, rebuilds the tree, and
        /// raises the totals, validation and date properties. The private overload below performs
        /// the same steps.
        /// </summary>
        public void SetDateRange(ItemIdentifier id, DateTime? startDate, DateTime? endDate)
        {
            _configEnvelop = _configurationService.SetDateRange(_configEnvelop, id, startDate, endDate);
            UpdateTreeViewItem();
            RefreshProperties();
        }

        private void SetDateRange(ConfigurationEnvelop envelop, ItemIdentifier id, DateTime? startDate, DateTime? endDate)
        {
            _configEnvelop = _configurationService.SetDateRange(_configEnvelop, id, startDate, endDate);
            UpdateTreeViewItem();
            RefreshProperties();
        }

        /// <summary>
        /// Computed from the envelope on every read. RefreshProperties raises its change so that
        /// the view reads it again after a mutation.
        /// </summary>
        public string ValidationInfo { get { return ConfigEnvelop.GetValidationInfo(); } }

        /// <summary>
        /// Unlike StartDate, the setter passes the value straight to SetDateRange together with the
        /// option's current start. It does not recompute the picker limits.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                DateTime? _date = null;
                if (_activeGroup != null)
                    return _activeGroup.EndDate;

                return _date;
            }
            set
            {
                var selectedOption = _activeGroup != null ? _activeGroup.SelectedOptionForService : null;
                if (selectedOption != null)
                    SetDateRange(_configEnvelop, selectedOption.ID, selectedOption.StartDate, value);
            }
        }

        /// <summary>
        /// Setting the same text again is ignored, so the current search position survives. Any
        /// real change drops the enumerator, so the next search restarts from the first match.
        /// </summary>
        public String SearchText
        {
            get { return _searchText; }
            set
            {
                if (value == _searchText)
                {
                    return;
                }
                _searchText = value;
                this.RaisePropertyChanged(() => SearchText);
                _matchingEnumerator = null;
            }
        }

        /// <summary>
        /// Replacing the collection also raises change notifications for the availability flags,
        /// the empty-options message and the XAAS and guided-control flags, so their bindings are
        /// read again.
        /// </summary>
        public ObservableCollection<OptionsGroupViewModel> OptionalGroupCollection
        {
            get
            {
                return _optionalGroupCollection;
            }
            set
            {
                if (OptionalGroupCollection != value)
                {
                    _optionalGroupCollection = value;
                    this.RaisePropertyChanged(() => this.OptionalGroupCollection);
                    this.RaisePropertyChanged(() => this.OptionsNotAvailable);
                    this.RaisePropertyChanged(() => this.OptionsAvailable);
                    this.RaisePropertyChanged(() => this.NoOptionsMessage);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASTermsEndPaymets);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASSubscription);
                    this.RaisePropertyChanged(() => this.IsActiveGuidedControl);
                }
            }
        }

        /// <summary>
        /// Reads Count, so the collection must not be null. The constructor seeds an empty
        /// collection, which makes this flag true until groups are built.
        /// </summary>
        public bool OptionsNotAvailable
        {
             get
            {
                return OptionalGroupCollection.Count == 0;
            }
        }

        public bool OptionsAvailable
        {
            get
            {
                return !OptionsNotAvailable;
            }
        }

        /// <summary>
        /// Returns red only for a disclaimer whose MessageType is RegularError. Any other type, or
        /// no disclaimer, gives black.
        /// </summary>
        public Brush DisclaimerMessageColor
        {
            get
            {
                if (_configEnvelop.DisclaimerMessage != null &&
                    _configEnvelop.DisclaimerMessage.MessageType == MessageType.RegularError)
                    return Brushes.Red;

                return Brushes.Black;
            }
        }
        /// <summary>
        /// Picks the empty-state text in this order. It returns null when the main extended group
        /// has a description. Next, it returns the envelope's Disclaimer text when the disclaimer
        /// message is non-empty. Next, it returns a no-options text for a non-root active tree
        /// node. The root gives null.
        /// </summary>
        public String NoOptionsMessage
        {   
            get
            {
                if(!string.IsNullOrEmpty(_configEnvelop?.MainExtededOptionGroup?.Description))
                    return null;

                if (_configEnvelop.DisclaimerMessage != null &&
                    !string.IsNullOrEmpty(_configEnvelop.DisclaimerMessage.Message))
                {
                    return _configEnvelop.Disclaimer;
                }

                var CurrNode = _configEnvelop.ConsolidatedTree.GetConsolidatedTreeItem(_configEnvelop.ActiveConsolidatedTreeItem);
                if (CurrNode.IsRoot(_configEnvelop) == false)
                {
                    if (CurrNode == null)
                        return "No configuration options";
                    else
                    {
                        // The label prefers DisplayName and falls back to Name when DisplayName is
                        // empty or the literal "N/A". Example: DisplayName "N/A" with Name
                        // "Chassis" gives "No configuration options for Chassis".
                        return "No configuration options for " + (string.IsNullOrEmpty(CurrNode.DisplayName) == true || CurrNode.DisplayName == "N/A"
                            ? CurrNode.Name : CurrNode.DisplayName);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The null-conditional chain returns null when there is no envelope or no main extended
        /// group.
        /// </summary>
        public String ExtendedOptionalGroupTitle { get { return _configEnvelop?.MainExtededOptionGroup?.Description; } }
        
        public String Currency { get { return _configEnvelop.Currency; } }
        
        /// <summary>
        /// the service data file not exist
        /// </summary>
        public bool IsServicesFileNotExist { get { return !IsPricesServicesDownloading && !_downloadServicesInfo.IsFileExist; } }

       /// <summary>
       /// the service data file exist and not expired
       /// </summary>
        public bool IsPricesServicesValid
        {
            // This flag, IsPricesServicesExpired, IsServicesFileNotExist and
            // IsPricesServicesDownloading split the service file state so that exactly one of them
            // is true. All four read _downloadServicesInfo, which is assigned only when
            // IStatusInfo.Instance exists.
            get
            {
                return !IsPricesServicesDownloading && _downloadServicesInfo.IsFileExist && !_downloadServicesInfo.IsExpired;
            }
        }

        /// <summary>
        ///  the service data file exist but expired
        /// </summary>
        public bool IsPricesServicesExpired
        {
            get
            {
                return !IsPricesServicesDownloading && _downloadServicesInfo.IsFileExist && _downloadServicesInfo.IsExpired;
            }
        }
        public bool IsPricesServicesDownloading { get { return _downloadServicesInfo.IsDownloading; } }

        /// <summary>
        /// Returns an empty string when no download time is recorded. Otherwise the day, the
        /// abbreviated month and the year are formatted with the en-US culture, followed by the
        /// short time in the current culture.
        /// </summary>
        public string DownloadServicesDate
        {
            get
            {
                if (!_downloadServicesInfo.LastDownladedTime.HasValue)
                    return string.Empty;

                var temp = _downloadServicesInfo.LastDownladedTime.Value;
                return temp.ToString("dd MMM yyyy", CultureInfo.CreateSpecificCulture("en-US")) + " " + temp.ToShortTimeString();
            }
        }

        /// <summary>
        /// Starts as the text "MSRP". The constructor changes it to the price file download time
        /// when one is known, and RefreshPricesStatus sets it to the current time after each
        /// Validate.
        /// </summary>
        public String LastPricesUpdate
        {
            get
            {
                return _lastPriceUpdate;
            }
        }

        public int TotalLeadTime
        {
            get
            {
                return _configEnvelop.TotalLeadTime;
            }
        }

        public decimal TotalPrice
        {
            get
            {
                return _configEnvelop.TotalPrice;
            }
        }

        private bool _hasErrors;
        public bool HasErrors
        {
            get
            {
                return _hasErrors;
            }

            set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    this.RaisePropertyChanged(() => this.HasErrors);
                }
            }
        }

        /// <summary>
        /// Values outside 1 to 25 are ignored, but the change notification is still raised, so a
        /// bound counter snaps back to the kept value. Example: decreasing from 1 tries 0, which is
        /// rejected, and the display stays at 1.
        /// </summary>
        public int CopiesNumber
        {
            get
            {
                return _copiesNumber;
            }

            set
            {
                if (value > 0 && value <= 25)
                {
                    _copiesNumber = value;
                }

                this.RaisePropertyChanged(() => CopiesNumber);
            }
        }

        public ObservableCollection<ConsolidatedTreeItemViewModel> ConsolidateItemsCollection
        {
            get
            {
                return _consolidateItems;
            }
            set
            {
                if (ConsolidateItemsCollection != value)
                {
                    _consolidateItems = value;
                    this.RaisePropertyChanged(() => this.ConsolidateItemsCollection);
                }

            }

        }

        private OptionsGroupViewModel _activeGroup;
        /// <summary>
        /// A change re-raises every date property through RefreshDateAligment, because all of them
        /// read _activeGroup.
        /// </summary>
        public OptionsGroupViewModel ActiveOptionalGroup
        {
            get
            {
                return _activeGroup;
            }

            set
            {
                if (_activeGroup != value)
                {
                    _activeGroup = value;
                    this.RaisePropertyChanged(() => this.ActiveOptionalGroup);
                    RefreshDateAligment();
                }
            }
        }

        private ObservableCollection<ExtendedOptionsGroupViewModel> _ActiveExtendedOptionsGroupList;
        /// <summary>
        /// Replacing the list notifies the title, the empty-options message, both XAAS groups and
        /// the mode flags that depend on the main extended group. It then refreshes the date
        /// bindings.
        /// </summary>
        public ObservableCollection<ExtendedOptionsGroupViewModel> ActiveExtendedOptionsGroupList
        {
            get
            {
                return _ActiveExtendedOptionsGroupList;
            }

            set
            {
                if (value != _ActiveExtendedOptionsGroupList)
                {
                    _ActiveExtendedOptionsGroupList = value;
                    this.RaisePropertyChanged(() => this.ActiveExtendedOptionsGroupList);
                    this.RaisePropertyChanged(() => this.ActiveOptionalGroup);
                    this.RaisePropertyChanged(() => this.ExtendedOptionalGroupTitle);
                    this.RaisePropertyChanged(() => this.NoOptionsMessage);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASTermsEndPaymets);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASSubscription);
                    this.RaisePropertyChanged(() => this.IsActiveGuidedControl);
                    this.RaisePropertyChanged(() => this.XaasExtendedGroup);
                    this.RaisePropertyChanged(() => this.XaasSubscriptionExtendedGroup);
                    RefreshDateAligment();
                }
            }
        }

        /// <summary>
        /// UpdateGroupOptionsCollection sets this group and the subscription group below from the
        /// main extended group through type tests. The three IsActive mode flags are derived from
        /// which of them is non-null.
        /// </summary>
        private XAASExtendedOptionsGroupViewModel _xaasExtendedGroup;
        public XAASExtendedOptionsGroupViewModel XaasExtendedGroup
        {
            get
            {
                return _xaasExtendedGroup;
            }

            set
            {
                if (_xaasExtendedGroup != value)
                {
                    _xaasExtendedGroup = value;
                    this.RaisePropertyChanged(() => this.XaasExtendedGroup);
                    this.RaisePropertyChanged(() => this.XaasSubscriptionExtendedGroup);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASTermsEndPaymets);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASSubscription);
                    this.RaisePropertyChanged(() => this.IsActiveGuidedControl);
                }
            }
        }

        private XAASSubscriptionExtendedOptionsGroupViewModel _xaasSubscriptionExtendedGroup;
        public XAASSubscriptionExtendedOptionsGroupViewModel XaasSubscriptionExtendedGroup
        {
            get
            {
                return _xaasSubscriptionExtendedGroup;
            }

            set
            {
                if (_xaasSubscriptionExtendedGroup != value)
                {
                    _xaasSubscriptionExtendedGroup = value;
                    this.RaisePropertyChanged(() => this.XaasExtendedGroup);
                    this.RaisePropertyChanged(() => this.XaasSubscriptionExtendedGroup);

                    // When the new subscription group has a DateTimeRange, its Invalidate is
                    // called after the group is stored and the view has been notified.
                    if (_xaasSubscriptionExtendedGroup?.DateTimeRange != null)
                        _xaasSubscriptionExtendedGroup?.DateTimeRange.Invalidate();

                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASTermsEndPaymets);
                    this.RaisePropertyChanged(() => this.IsActiveGroupXAASSubscription);
                    this.RaisePropertyChanged(() => this.IsActiveGuidedControl);
                }
            }
        }

        /// <summary>
        /// The two visibility flags are complements. The plain group panel shows when there is no
        /// envelope or no main extended group, and the extended panel shows when a main extended
        /// group exists.
        /// </summary>
        private void RefreshOptinalGroupsVisibilty()
        {
            this.RaisePropertyChanged(() => this.ActiveOptionalGroupVisibility);
            this.RaisePropertyChanged(() => this.ActiveExtendedOptionalGroupVisibility);
            this.RaisePropertyChanged(() => this.ExtendedOptionalGroupTitle);
        }

        public bool ActiveOptionalGroupVisibility
        {
            get
            {
                    return _configEnvelop == null || _configEnvelop.MainExtededOptionGroup == null;
            }
        }

        public bool ActiveExtendedOptionalGroupVisibility
        {
            get
            {
                return _configEnvelop != null && _configEnvelop.MainExtededOptionGroup != null;
            }
        }
        #endregion
        /// <summary>
        /// When true, ShowClearSelection is kept false wherever it is recomputed.
        /// </summary>
        public bool SupportStandAloneTechService { get; set; }
        /// <summary>
        /// Builds the tree from the envelope first. It then subscribes the optional
        /// translation-state handler, computes ShowClearSelection from group availability, and
        /// reads the service and price file status when the status singleton exists.
        /// </summary>
        public ConfiguratorClientViewModel(IConfigurationService configurationService,
            ConfigurationEnvelop envelop, DelegateUpdateCiscoOneTranslationState eventCiscoOneTranslationEvent = null, bool bStandAloneTechService = false)
        {
            Init(configurationService, envelop);
            if (eventCiscoOneTranslationEvent != null) { EventCiscoOneTranslationState += eventCiscoOneTranslationEvent; }
            SupportStandAloneTechService = bStandAloneTechService;
            ShowClearSelection = OptionsAvailable && !SupportStandAloneTechService;

            _lastPriceUpdate = "MSRP";

            if (IStatusInfo.Instance != null)
            {
                _downloadServicesInfo = IStatusInfo.Instance.GetServiceFileInfo();
                _downloadPriceInfo = IStatusInfo.Instance.GetPriceFileInfo();

                // Update last price update value
                if (_downloadPriceInfo.LastDownladedTime.GetValueOrDefault() != DateTime.MinValue)
                    _lastPriceUpdate = _downloadPriceInfo.LastDownladedTime.GetValueOrDefault(DateTime.Now).ToString("dd MMM yyyy HH:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
            }
        }

        /// <summary>
        /// Initialize a new instance of ConfiguratorClientViewModel
        /// </summary>
        private void Init(IConfigurationService configurationService, ConfigurationEnvelop envelop)
        {
            // Stores the service and the envelope, then creates the empty collections before
            // UpdateMessages and the tree build. UpdateMessages reads the envelope directly, so a
            // non-null envelope is expected at this point.
            _configurationService = configurationService;
            _configEnvelop = envelop;
          
            this._consolidateItems = new ObservableCollection<ConsolidatedTreeItemViewModel>();
            this._optionalGroupCollection = new ObservableCollection<OptionsGroupViewModel>();
            
            UpdateMessages();
            Init();
        }


        private void Init()
        {
            if (_configEnvelop == null)
                return;
            InitTreeViewItem(this._configEnvelop.ConsolidatedTree, true);
        }

        /// <summary>
        /// Wraps each validation message in an ErrorMessageViewModel linked to this view model, or
        /// produces an empty collection when there are none. It then sets HasErrors from the count.
        /// A new collection is assigned on every call, so MessagesCollection raises its change each
        /// time.
        /// </summary>
        private void UpdateMessages()
        {
            List<ErrorMessageViewModel> errors = null;
            if (_configEnvelop.ValidationMessages != null)
            {
                errors = _configEnvelop.ValidationMessages.Select(msg => new ErrorMessageViewModel(msg, this)).ToList();
            }

            MessagesCollection = errors != null ? new ObservableCollection<ErrorMessageViewModel>(errors) : new ObservableCollection<ErrorMessageViewModel>();
            HasErrors = MessagesCollection.Count > 0;
        }

        /// <summary>
        /// Walks one level of the old and new tree view models in parallel, matching nodes by
        /// ItemIdentifier through BaseTokenEqualityComparer. A new node whose ID equals the
        /// envelope's active item is selected and becomes SelectedTreeItem. A new node with an old
        /// match takes its IsExpanded value and recurses into both child lists. Nodes below an
        /// unmatched node are not visited. Example: if old root R was expanded and old child A was
        /// collapsed, new R is expanded and new A stays collapsed.
        /// </summary>
        private void  UpdateTreeViewSelectedItem(ObservableCollection<ConsolidatedTreeItemViewModel> currColl, ObservableCollection<ConsolidatedTreeItemViewModel> newColl)
        {
            if (currColl == null)
                return;

            Dictionary<ItemIdentifier, ConsolidatedTreeItemViewModel> curMap = new Dictionary<ItemIdentifier, ConsolidatedTreeItemViewModel>(new BaseTokenEqualityComparer());
            FillMap(currColl, curMap);

            for (int i = 0; i < newColl.Count; ++i)
            {
                if (newColl[i].ConsolidatedTreeItemID != null)
                {
                    if (newColl[i].ConsolidatedTreeItemID.EqualsTo(_configEnvelop.ActiveConsolidatedTreeItem))
                    {
                        SelectedTreeItem = _configEnvelop.ConsolidatedTree.GetConsolidatedTreeItem(newColl[i].ConsolidatedTreeItemID);
                        newColl[i].IsSelected = true;
                    }

                    ConsolidatedTreeItemViewModel oldItem;
                    if (curMap.TryGetValue(newColl[i].ConsolidatedTreeItemID, out oldItem))
                    {
                        newColl[i].IsExpanded = oldItem.IsExpanded;
                        UpdateTreeViewSelectedItem(oldItem.ChildrenCollection, newColl[i].ChildrenCollection);
                    }
                }
            }
        }

        /// <summary>
        /// IDs are the keys. Later siblings with an equal ID overwrite earlier ones, so a duplicate
        /// ID maps to the last sibling that has it.
        /// </summary>
        private static void FillMap(ObservableCollection<ConsolidatedTreeItemViewModel> currColl, Dictionary<ItemIdentifier, ConsolidatedTreeItemViewModel> curMap)
        {
            for (int i = 0; i < currColl.Count; ++i)
            {
                if (currColl[i].ConsolidatedTreeItemID != null)
                    curMap[currColl[i].ConsolidatedTreeItemID] = currColl[i];
            }
        }

        /// <summary>
        /// Builds a fresh one-root tree view model without carrying over expansion state. It
        /// selects the root and, when selectChild is true and children exist, also selects the
        /// first child. SelectedTreeItem comes from the envelope's active item, not from the root.
        /// </summary>
        private void InitTreeViewItem(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConsolidatedTreeItem consolidatedTreeItem, bool selectChild)
        {
            ObservableCollection<ConsolidatedTreeItemViewModel> vmList = new ObservableCollection<ConsolidatedTreeItemViewModel>();

            SelectedTreeItem = _configEnvelop.ConsolidatedTree.GetConsolidatedTreeItem(_configEnvelop.ActiveConsolidatedTreeItem);
            ConsolidatedTreeItemViewModel ctvm = new ConsolidatedTreeItemViewModel(consolidatedTreeItem, this);
            ctvm.IsSelected = true;
            if (ctvm.ChildrenCollection.Count > 0 && selectChild)
                ctvm.ChildrenCollection[0].IsSelected = true;
            vmList.Add(ctvm);
            ConsolidateItemsCollection = vmList;           
        }

        /// <summary>
        /// Maps each distinct optional group by OriginalItem and returns the index of the group for
        /// the envelope's active group, or 0 when no group is active. ToDictionary throws when two
        /// distinct groups share an OriginalItem, and the indexer throws when the active identifier
        /// is absent.
        /// </summary>
        private int GetActiveGroupIdx()
        {
            var groupsDict = _configEnvelop.OptionalGroups.Distinct().ToDictionary(op => op.OriginalItem, op => op);
            
            if (groupsDict == null)
                return 0;

            if (_configEnvelop.ActiveOptionalGroup == null)
                return 0;

            var activeGroup = groupsDict[_configEnvelop.ActiveOptionalGroup];

            if (activeGroup != null)
                return _configEnvelop.OptionalGroups.IndexOf(activeGroup);

            return 0;
        }

        /// <summary>
        /// Extended groups take precedence: whenever the envelope has an extended group list, the
        /// chosen extended group is returned. Otherwise the method returns the optional group keyed
        /// by the active identifier, or null when there are no groups or no active identifier.
        /// </summary>
        public OptionalGroup GetActiveOptionalGroup()
        {
            if (_configEnvelop.ExtendedOptionalGroups != null)
                    return GetActiveExtendedGroup();

            var groupsDict = _configEnvelop.OptionalGroups?.Distinct().ToDictionary(op => op.OriginalItem, op => op);

            if (groupsDict == null || _configEnvelop.ActiveOptionalGroup == null)
                return null;

            return groupsDict[_configEnvelop.ActiveOptionalGroup];
        }

        /// <summary>
        /// With no stored choice, the first extended group is returned, or null for an empty list.
        /// With a stored choice, the first group whose OriginalItem equals it is returned, or null
        /// when none matches.
        /// </summary>
        private ExtendedOptionalGroup GetActiveExtendedGroup()
        {
            if (_activeExtendedGroup == null)
                return _configEnvelop.ExtendedOptionalGroups.FirstOrDefault();

            return _configEnvelop.ExtendedOptionalGroups.FirstOrDefault(cur => cur.OriginalItem != null &&
                cur.OriginalItem.EqualsTo(_activeExtendedGroup));
        }

        /// <summary>
        /// Rebuilds the group list from the extended groups when the envelope has them, and
        /// otherwise from the optional groups. In the second case the remembered extended choice is
        /// cleared. Then, with a main extended group, it sets the XAAS view models and the children
        /// list and leaves no plain active group. Without one, it clears those and builds a
        /// selected active group from GetActiveOptionalGroup. Finally it recomputes the date limits
        /// and selects the list entry whose ID matches the active group.
        /// </summary>
        public void UpdateGroupOptionsCollection()
        {
            if (_configEnvelop == null)
                return;

            ObservableCollection<OptionsGroupViewModel> groupsCollection = new ObservableCollection<OptionsGroupViewModel>();

            if(_configEnvelop.ExtendedOptionalGroups != null)
            {
                foreach (var grp in _configEnvelop.ExtendedOptionalGroups)
                {
                    groupsCollection.Add(new OptionsGroupViewModel(grp, this));
                }
            }
            else
            {
                _activeExtendedGroup = null;
                if (_configEnvelop.OptionalGroups != null)
                {
                    foreach (var grp in _configEnvelop.OptionalGroups)
                    {
                        groupsCollection.Add(new OptionsGroupViewModel(grp, this));
                    }
                }
            }
            // The old collection is emptied before it is replaced, so views still bound to it see
            // it empty.
            OptionalGroupCollection.Clear();
            OptionalGroupCollection = groupsCollection;
            ShowClearSelection = OptionsAvailable && !SupportStandAloneTechService;

            var activeGrp = _configEnvelop?.MainExtededOptionGroup;
            if (activeGrp != null)
            {
                var xaasGrp = activeGrp as XAASExtendedOptionGroup;
                XaasExtendedGroup = xaasGrp != null ? new XAASExtendedOptionsGroupViewModel(xaasGrp, this) : null;

                var xaasSubsGrp = activeGrp as XAASSubscriptionExtendedOptionGroup;
                XaasSubscriptionExtendedGroup = xaasSubsGrp != null ? new XAASSubscriptionExtendedOptionsGroupViewModel(xaasSubsGrp, this) : null;

                ActiveExtendedOptionsGroupList = activeGrp.Children != null ? new ObservableCollection<ExtendedOptionsGroupViewModel>
                    (activeGrp.Children.Select(cur => ExtendedOptionsGroupViewModel.Create(cur, this))) : null;
         
                ActiveOptionalGroup =  null;
            }
            else
            {
                XaasExtendedGroup = null;
                XaasSubscriptionExtendedGroup = null;

                ActiveExtendedOptionsGroupList = null;
                // This branch depends only on MainExtededOptionGroup being null, so
                // GetActiveOptionalGroup can still return an extended group here when the envelope
                // lists extended groups.
                var activeGroup = new OptionsGroupViewModel(GetActiveOptionalGroup(), this);
                activeGroup.IsSelected = true;
                ActiveOptionalGroup = activeGroup;
            }
            // Must run after ActiveOptionalGroup is assigned, because it reads the selected option
            // of _activeGroup.
            UpdateStartEndDurations();

            var activeOptionVm = ActiveOptionalGroup != null ?  OptionalGroupCollection.Where(op => op.ID == ActiveOptionalGroup.ID).FirstOrDefault() : null;
            if (activeOptionVm != null)
                activeOptionVm.IsSelected = true;
        }

        /// <summary>
        /// Does nothing for null input. Otherwise the service makes the item active. The remembered
        /// extended choice is dropped when the active tree item changed or either side is null.
        /// Groups and date bindings are then rebuilt. Mutators call this after UpdateTreeViewItem,
        /// which refreshes SelectedTreeItem from the new tree.
        /// </summary>
        public void ActiveConsolidatedTreeItemChanged(ConsolidatedTreeItem consolidatedTreeItem)
        {
            if (consolidatedTreeItem != null)
            {
                var curConsilidatedItem = _configEnvelop?.ActiveConsolidatedTreeItem;
                _configEnvelop = _configurationService.ChangeActiveConsolidatedTreeItem(_configEnvelop, consolidatedTreeItem);
                
                if (_configEnvelop?.ActiveConsolidatedTreeItem == null ||
                    curConsilidatedItem == null || !_configEnvelop.ActiveConsolidatedTreeItem.EqualsTo(curConsilidatedItem))
                {
                    _activeExtendedGroup = null;
                }

                UpdateGroupOptionsCollection();
                RefreshDateAligment();
             }
        }

        /// <summary>
        /// Changes no state. It raises change notifications for every date property and limit, then
        /// for the group visibility flags and the extended title.
        /// </summary>
        private void RefreshDateAligment()
        {
            this.RaisePropertyChanged(() => this.IsDateAligmentVisible);
            this.RaisePropertyChanged(() => this.IsStartDateChecked);
            this.RaisePropertyChanged(() => this.StartDate);
            this.RaisePropertyChanged(() => this.IsEndDateChecked);
            this.RaisePropertyChanged(() => this.EndDate);
            this.RaisePropertyChanged(() => this.StartDateStartLimitation);
            this.RaisePropertyChanged(() => this.EndDateStartLimitation);
            this.RaisePropertyChanged(() => this.EndDateEndLimitation);

            RefreshOptinalGroupsVisibilty();
        }

        /// <summary>
        /// In extended mode the choice stays local and the service is not called. The group's
        /// OriginalItem is remembered when it compares equal with == to some extended group's
        /// OriginalItem, and otherwise the choice is cleared. In plain mode the service makes the
        /// group active and returns a new envelope. Messages and date bindings are refreshed in
        /// both modes, but the group list itself is not rebuilt.
        /// </summary>
        public void ActiveGroupOptinsItemChanged(OptionalGroup optionalGroup)
        {
            if (_configEnvelop != null && _configEnvelop.ExtendedOptionalGroups != null)
            {
                 _activeExtendedGroup = _configEnvelop.ExtendedOptionalGroups.Any(cur => 
                    cur.OriginalItem == optionalGroup?.OriginalItem) ?  optionalGroup?.OriginalItem : null;
            }
            else
            {
                _activeExtendedGroup = null;
                _configEnvelop = _configurationService.ChangeActiveOptionalGroup(_configEnvelop, optionalGroup);
            }

            UpdateMessages();
            RefreshDateAligment();
        }

        /// <summary>
        /// Sends the quantity already stored on the option object, then rebuilds the tree and,
        /// through the selected tree item, the groups.
        /// </summary>
        public void SetQty(Solbetia.Foundation.Configurator.ConfigurationServiceContract.Option _option)
        {
            _configEnvelop = _configurationService.SetQuantity(_configEnvelop, _option, _option.Qty);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Attaches qty units of the option, one by default. Unlike most mutators it rebuilds only
        /// the tree, not the option groups.
        /// </summary>
        public void Attach(Solbetia.Foundation.Configurator.ConfigurationServiceContract.Option _option, int qty = 1)
        {
            _configEnvelop = _configurationService.Attach(_configEnvelop, _option, qty);
            UpdateTreeViewItem();
        }

        /// <summary>
        /// A connectivity disclaimer of type RegularError is shown once in a modal message box and
        /// then removed from the envelope, so later refreshes do not show it again. The tree is
        /// then rebuilt from the envelope's consolidated tree.
        /// </summary>
        public void  UpdateTreeViewItem()
        {
            if (_configEnvelop.ConnectivityDisclaimer != null &&
                _configEnvelop.ConnectivityDisclaimer.MessageType == MessageType.RegularError)
            {
                MessageBox.Show(_configEnvelop.ConnectivityDisclaimer.Message, string.Empty,
                    MessageBoxButton.OK, MessageBoxImage.Hand);

                _configEnvelop.ConnectivityDisclaimer = null;
            }
            UpdateTreeViewItemForTree(_configEnvelop.ConsolidatedTree);
        }

        /// <summary>
        /// Builds a new one-root tree and copies expansion and selection from the current tree
        /// before replacing it. It then refreshes messages, totals and date bindings. The copy must
        /// run before the Clear below, because Clear empties the old list the copy reads.
        /// </summary>
        public void  UpdateTreeViewItemForTree(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConsolidatedTreeItem consolidatedTreeItem)
        {
            ObservableCollection<ConsolidatedTreeItemViewModel> vmList = new ObservableCollection<ConsolidatedTreeItemViewModel>();
            ConsolidatedTreeItemViewModel ctvm = new ConsolidatedTreeItemViewModel(consolidatedTreeItem, this);
            vmList.Add(ctvm);
         
            UpdateTreeViewSelectedItem(ConsolidateItemsCollection, vmList);
      
            ConsolidateItemsCollection.Clear();
            ConsolidateItemsCollection = vmList;
            UpdateMessages();
            RefreshProperties();
        }

        /// <summary>
        /// Notifies the price, lead-time and validation-text bindings, then every date-related
        /// property.
        /// </summary>
        private void RefreshProperties()
        {
            this.RaisePropertyChanged(() => TotalPrice);
            this.RaisePropertyChanged(() => TotalLeadTime);
            this.RaisePropertyChanged(() => ValidationInfo);
            RefreshDateAligment();
        }

        /// <summary>
        /// Sends the redundancy flag for the option to the service and rebuilds only the tree.
        /// </summary>
        public void SetRedundancy(Solbetia.Foundation.Configurator.ConfigurationServiceContract.Option option, bool isRedundant)
        {
            _configEnvelop = _configurationService.SetRedundancy(_configEnvelop, option, isRedundant);
            UpdateTreeViewItem();
        }

        /// <summary>
        /// Takes an envelope produced elsewhere and runs the same two-step refresh as the service
        /// mutators: first the tree, then the groups for the selected tree item.
        /// </summary>
        public void UpdateVm(ConfigurationEnvelop envelop)
        {
            _configEnvelop = envelop;
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Rebuilds the tree with InitTreeViewItem, so expansion state is not carried over and no
        /// child is auto-selected. Afterwards the price stamp becomes the current time.
        /// </summary>
        public void Validate()
        {
            _configEnvelop = _configurationService.Validate(_configEnvelop);
            InitTreeViewItem(_configEnvelop.ConsolidatedTree, false);
            UpdateMessages();
            RefreshProperties();
            RefreshPricesStatus();
        }

        /// <summary>
        /// Produces text such as "05 Mar 2024 3:10 PM": the date part in en-US and the time in the
        /// current culture's short time format.
        /// </summary>
        public void RefreshPricesStatus()
        {
            _lastPriceUpdate = DateTime.Now.ToString("dd MMM yyyy", CultureInfo.CreateSpecificCulture("en-US")) + " " + DateTime.Now.ToShortTimeString();
            this.RaisePropertyChanged(() => LastPricesUpdate);
        }

        /// <summary>
        /// Reads the service file status again; the price file info from the constructor is not
        /// refreshed. All four status flags are raised together because exactly one of them is
        /// true.
        /// </summary>
        public void RefreshDownloadServiceAndPricesObjectAndIcons()
        {
            _downloadServicesInfo = Solbetia.Application.Contract.IStatusInfo.Instance.GetServiceFileInfo();

            this.RaisePropertyChanged(() => IsPricesServicesDownloading);
            this.RaisePropertyChanged(() => IsPricesServicesValid);
            this.RaisePropertyChanged(() => IsPricesServicesExpired);
            this.RaisePropertyChanged(() => IsServicesFileNotExist);

            this.RaisePropertyChanged(() => DownloadServicesDate);
        }

        #region ICommand Interface Members
        /// <summary>
        /// The service moves the active item to the source of the given message. Rebuilding the
        /// tree then selects the node for the new active item, but the option groups are not
        /// rebuilt.
        /// </summary>
        internal void OnNevigateToError(ItemIdentifier MessageId)
        {
            _configEnvelop = _configurationService.NavigateToMessageSource(_configEnvelop, MessageId);
            UpdateTreeViewItem();
        }

        /// <summary>
        /// Removal is keyed by the tree item's OriginalItem. The groups are then rebuilt for
        /// whatever SelectedTreeItem the new tree selected.
        /// </summary>
        internal void DeleteTreeItem(ConsolidatedTreeItem ConsolidatedTreeItem)
        {
            _configEnvelop = _configurationService.RemoveConsolidatedTreeItem(_configEnvelop, ConsolidatedTreeItem.OriginalItem);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Makes CopiesNumber copies in one service call. Example: with CopiesNumber 3, the service
        /// is asked for three clones of the item.
        /// </summary>
        internal void CloneTreeItem(ConsolidatedTreeItem ConsolidatedTreeItem)
        {
            _configEnvelop = _configurationService.CloneTreeItem(_configEnvelop, ConsolidatedTreeItem.OriginalItem, CopiesNumber);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Created on first access and cached, so every read returns the same command instance.
        /// </summary>
        public System.Windows.Input.ICommand DeleteTreeItemCommand
        {
            get
            {
                if (_deleteTreeItemCommand == null)
                {
                    _deleteTreeItemCommand = new RelayCommand(
                        param => DeleteTreeItemCommandExecute(),
                        param => DeleteTreeItemCommandCanExecute()
                    );
                }
                return _deleteTreeItemCommand;
            }
        }

        /// <summary>
        /// Enabled only when a tree item view model is selected, it wraps a tree item, and that
        /// item reports IsRemoveEnabled.
        /// </summary>
        private bool DeleteTreeItemCommandCanExecute()
        {
            if (SelectedTreeItemVm == null)
                return false;

            if (SelectedTreeItemVm.ConsolidatedTreeItem == null)
                return false;

            return SelectedTreeItemVm.ConsolidatedTreeItem.IsRemoveEnabled;
        }

        private RelayCommand _deleteTreeItemCommand = null;

        /// <summary>
        /// Deleting an item marked unresolved records a usage event first, then removes it like any
        /// other item.
        /// </summary>
        private void DeleteTreeItemCommandExecute()
        {
            if (SelectedTreeItemVm != null)
            {
                if (SelectedTreeItemVm.IsUnresolved)
                {
                    UsageTrackEvent("CCW Configuration", "Delete Unresolved Items in CCW");
                }
                DeleteTreeItem(SelectedTreeItemVm.ConsolidatedTreeItem);
            }
        }

        public System.Windows.Input.ICommand CloneTreeItemCommand
        {
            get
            {
                if (_cloneTreeItemCommand == null)
                {
                    _cloneTreeItemCommand = new RelayCommand(
                        param => CloneTreeItemCommandExecute(),
                        param => CloneTreeItemCommandCanExecute()
                    );
                }
                return _cloneTreeItemCommand;
            }
        }

        /// <summary>
        /// Enabled only when a tree item view model is selected, it wraps a tree item, and that
        /// item reports IsCloneEnabled.
        /// </summary>
        private bool CloneTreeItemCommandCanExecute()
        {
            if (SelectedTreeItemVm == null)
                return false;

            if (SelectedTreeItemVm.ConsolidatedTreeItem == null)
                return false;

            return SelectedTreeItemVm.ConsolidatedTreeItem.IsCloneEnabled;
        }

        private RelayCommand _cloneTreeItemCommand = null;

        private void CloneTreeItemCommandExecute()
        {
            if (SelectedTreeItemVm != null)
            {
                CloneTreeItem(SelectedTreeItemVm.ConsolidatedTreeItem);
            }
        }

        public System.Windows.Input.ICommand ResetConfigCommand
        {
            get
            {
                if (_resetConfigCommand == null)
                {
                    _resetConfigCommand = new RelayCommand(
                        param => ResetConfigCommandExecute(),
                        param => ResetConfigCommandExecuteCanExecute()
                    );
                }
                return _resetConfigCommand;
            }
        }

        /// <summary>
        /// Always enabled. The execute method still does nothing while no tree item view model is
        /// selected.
        /// </summary>
        private bool ResetConfigCommandExecuteCanExecute()
        {
            return true;
        }


        private RelayCommand _resetConfigCommand = null;

        /// <summary>
        /// The service resets the whole configuration. The tree and groups are then rebuilt as
        /// after any other mutation.
        /// </summary>
        private void ResetConfigCommandExecute()
        {
            if (SelectedTreeItemVm != null)
            {
                    _configEnvelop = _configurationService.ResetConfiguration(_configEnvelop);
                    UpdateTreeViewItem();
                    ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
            }
        }

        /// <summary>
        /// Runs only while a tree item view model is selected. The progress callbacks are used only
        /// when both are registered: shown before the translation call and hidden after it. A null
        /// result leaves the envelope and the view untouched. Otherwise the new envelope is stored,
        /// the pending candidate is cleared when the new root's Name equals it, and the tree and
        /// groups are rebuilt.
        /// </summary>
        public void UpdateCiscoOneTranslate()
        {
            if (SelectedTreeItemVm != null)
            {
                if (_initProgressBar != null && _destroyProgressBar != null)
                    _initProgressBar("Translate to Cisco ONE");

                // The service call runs on the calling thread, so the progress indicator stays up
                // for the whole call.
                var recomputedEnvelop = _configurationService.TranslateToCiscoOne(_configEnvelop);

                if (_initProgressBar != null && _destroyProgressBar != null)
                    _destroyProgressBar();

                if (recomputedEnvelop != null)
                {
                    _configEnvelop = recomputedEnvelop;

                    if (_configEnvelop.ConsolidatedTree != null &&
                        _configEnvelop.ConsolidatedTree.Name == _ciscoOneCandidate)
                    {
                        _ciscoOneCandidate = null;
                    }

                    UpdateTreeViewItem();
                    ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
                }
            }
        }

        private RelayCommand _clearSelectionsCommand = null;

        public System.Windows.Input.ICommand ClearSelectionsCommand
        {
            get
            {
                if (_clearSelectionsCommand == null)
                {
                    _clearSelectionsCommand = new RelayCommand(
                        param => ClearSelectionCommandExecute()
                    );
                }
                return _clearSelectionsCommand;
            }
        }

        /// <summary>
        /// In extended mode only the first option with a positive quantity in the active extended
        /// group is set to 0. In plain mode the service clears all active options. Example: with
        /// quantities 0, 2 and 1, only the option at 2 is cleared. Both paths end with the full
        /// refresh.
        /// </summary>
        private void ClearSelectionCommandExecute()
        {
            if (_configEnvelop?.ExtendedOptionalGroups != null)
            {
                var group = GetActiveExtendedGroup();
                var activeOption = group?.Options?.Where(cur => cur.Qty > 0).FirstOrDefault();
                if (activeOption != null)
                    _configEnvelop = _configurationService.SetQuantityForOption(_configEnvelop, activeOption.OriginalItem, 0);
            }
            else
                _configEnvelop = _configurationService.ClearActiveOptions(_configEnvelop);
            
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        bool ClearSelectionCommandCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Zeroes each listed option and passes the envelope from one call to the next. The tree
        /// and groups are refreshed once at the end, even for an empty list.
        /// </summary>
        public void ClearSelection(IEnumerable<ItemIdentifier> ids)
        {
            foreach (ItemIdentifier id in ids)
            {
                _configEnvelop = _configurationService.SetQuantityForOption(_configEnvelop, id, 0);
            }
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Zeroes one option by identifier and then runs the full refresh.
        /// </summary>
        public void ClearSelection(ItemIdentifier id)
        {
            _configEnvelop = _configurationService.SetQuantityForOption(_configEnvelop, id, 0);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Sets an option's quantity by identifier rather than through an Option object, then runs
        /// the full refresh.
        /// </summary>
        public void SetQty(ItemIdentifier id, int qty)
        {
            _configEnvelop = _configurationService.SetQuantityForOption(_configEnvelop, id, qty);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        /// <summary>
        /// Recomputed as OptionsAvailable and not SupportStandAloneTechService whenever the group
        /// list is rebuilt. It notifies only on a real change.
        /// </summary>
        public bool ShowClearSelection
        {
            get
            {
                return _showClearSelection;
            }
            set
            {
                if (ShowClearSelection != value)
                {
                    _showClearSelection = value;
                    this.RaisePropertyChanged(() => ShowClearSelection);
                }
            }
        }

        private RelayCommand _clearServicesCommand = null;
        
        public System.Windows.Input.ICommand ClearServicesCommand
        {
            get
            {
                if (_clearServicesCommand == null)
                {
                    _clearServicesCommand = new RelayCommand(
                        param => ClearServicesCommandExecute(),
                        param => ClearServicesCommandCanExecute()
                    );
                }
                return _clearServicesCommand;
            }
        }

        /// <summary>
        /// Disabled when the tree root is an extended group item. Otherwise it is enabled when the
        /// tree contains services. It dereferences the envelope and its tree, so both are expected
        /// to exist.
        /// </summary>
        private bool ClearServicesCommandCanExecute()
        {
            if (_configEnvelop.ConsolidatedTree.TreeItemType == ConsolidatedTreeItemType.ExtendedGroupItem)
                return false;

            return _configEnvelop.ConsolidatedTree.ContainsServices();
        }

        private void ClearServicesCommandExecute()
        {
            _configEnvelop = _configurationService.ClearServices(_configEnvelop);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        private RelayCommand _clearSubscriptionsCommand = null;

        public System.Windows.Input.ICommand ClearSubscriptionsCommand
        {
            get
            {
                if (_clearSubscriptionsCommand == null)
                {
                    _clearSubscriptionsCommand = new RelayCommand(
                        param => ClearSubscriptionsCommandExecute(),
                        param => ClearSubscriptionsCommandCanExecute()
                    );
                }
                return _clearSubscriptionsCommand;
            }
        }

        /// <summary>
        /// Enabled when the consolidated tree contains subscriptions. The root item type is not
        /// checked here.
        /// </summary>
        private bool ClearSubscriptionsCommandCanExecute()
        {
            return _configEnvelop.ConsolidatedTree.ContainsSubscriptions();
        }

        private void ClearSubscriptionsCommandExecute()
        {
            _configEnvelop = _configurationService.ClearSubscriptions(_configEnvelop);
            UpdateTreeViewItem();
            ActiveConsolidatedTreeItemChanged(SelectedTreeItem);
        }

        private RelayCommand _updatePricesServicesCommand = null;

        public System.Windows.Input.ICommand UpdatePricesServicesCommand
        {
            get
            {
                if (_updatePricesServicesCommand == null)
                {
                    _updatePricesServicesCommand = new RelayCommand(
                        param => UpdatePricesServicesCommandExecute(),
                        param => UpdatePricesServicesCommandCanExecute()
                    );
                }
                return _updatePricesServicesCommand;
            }
        }

        /// <summary>
        /// Reads the cached status from construction or the last refresh, not live status, so it
        /// changes only after RefreshDownloadServiceAndPricesObjectAndIcons.
        /// </summary>
        private bool UpdatePricesServicesCommandCanExecute()
        {
            return !_downloadServicesInfo.IsDownloading;
        }

        /// <summary>
        /// Starts the service file download, blocks the calling thread for 500 ms, then reads the
        /// status again and notifies the status icons and the date.
        /// </summary>
        private void UpdatePricesServicesCommandExecute()
        {
            IStatusInfo.Instance.StartDownloadServiceFileInfo();
            Thread.Sleep(500);
            RefreshDownloadServiceAndPricesObjectAndIcons();
        }

        private RelayCommand _increaseCopiesNumber = null;

        public System.Windows.Input.ICommand IncreaseCopiesNumberCommand
        {
            get
            {
                if (_increaseCopiesNumber == null)
                {
                    _increaseCopiesNumber = new RelayCommand(
                        param => IncreaseCopiesNumberCommandExecute()
                    );
                }
                return _increaseCopiesNumber;
            }
        }

        /// <summary>
        /// Any value above 25 is rejected by the CopiesNumber setter, which still raises its
        /// notification.
        /// </summary>
        private void IncreaseCopiesNumberCommandExecute()
        {
            CopiesNumber++;
        }

        private RelayCommand _decreaseCopiesNumber = null;

        public System.Windows.Input.ICommand DecreaseCopiesNumberCommand
        {
            get
            {
                if (_decreaseCopiesNumber == null)
                {
                    _decreaseCopiesNumber = new RelayCommand(
                        param => DereaseCopiesNumberCommandExecute()
                    );
                }
                return _decreaseCopiesNumber;
            }
        }

        /// <summary>
        /// A result below 1 is rejected by the CopiesNumber setter, so the count never drops under
        /// 1.
        /// </summary>
        private void DereaseCopiesNumberCommandExecute()
        {
            CopiesNumber--;
        }

        /// <summary>
        /// Restarts the search from the first root and moves to the first match. With no match it
        /// shows a message box, and Current stays null, so the search command returns without
        /// selecting. At least one root must exist in ConsolidateItemsCollection.
        /// </summary>
        private void VerifyMatchingEnumerator()
        {
            IEnumerable<ConsolidatedTreeItemViewModel> matches = FindMatches(SearchText, ConsolidateItemsCollection[0]);
            _matchingEnumerator = matches.GetEnumerator();

            if (!_matchingEnumerator.MoveNext())
            {
                MessageBox.Show("No matching names were found.", "Try Again", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Uses the plain event call when no value is given or the value is empty, and the
        /// value-carrying call otherwise.
        /// </summary>
        private void UsageTrackEvent(string eventCategory, string eventName, string eventValue = null)
        {
            if (string.IsNullOrEmpty(eventValue))
                UsageTracker.Instance.TrackEvent(eventCategory, eventName);
            else
                UsageTracker.Instance.TrackEventValue(eventCategory, eventName, eventValue);

        }

        public System.Windows.Input.ICommand SearchTreeItemCommand
        {
            get
            {
                if (_searchTreeItemCommand == null)
                {
                    _searchTreeItemCommand = new RelayCommand(
                        param => SearchCommandExecute()
                    );
                }
                return _searchTreeItemCommand;
            }
        }
        /// <summary>
        /// Lets to search for consolidated tree items
        /// </summary>
        private RelayCommand _searchTreeItemCommand = null;
        /// <summary>
        /// Each call selects the next match in depth-first, parent-before-children order. Once the
        /// matches run out, the next call restarts from the first. Example: with matches A and B,
        /// successive calls select A, B, then A again.
        /// </summary>
        public void SearchCommandExecute()
        {
            if (_matchingEnumerator == null ||
                !_matchingEnumerator.MoveNext())
            {
                VerifyMatchingEnumerator();
            }
            var valnode = _matchingEnumerator.Current;
            if (valnode == null)
            {
                return;
            }

            valnode.IsSelected = true;
        }

        /// <summary>
        /// Yields the node itself before its descendants and recurses into each child list. It is
        /// lazy, so it walks the view model tree as it stands when MoveNext runs.
        /// </summary>
        private IEnumerable<ConsolidatedTreeItemViewModel> FindMatches(string searchText, ConsolidatedTreeItemViewModel ctvm)
        {
            if (ctvm.NameContainsText(searchText))
            {
                yield return ctvm;
            }
            foreach (ConsolidatedTreeItemViewModel child in ctvm.ChildrenCollection)
            {
                foreach (ConsolidatedTreeItemViewModel c in FindMatches(searchText, child))
                {
                    yield return c;
                }
            }
        }

       
        public bool IsActiveGroupXAASTermsEndPaymets
        {
            get
            {
                return XaasExtendedGroup != null;
            }
        }

        public bool IsActiveGroupXAASSubscription
        {
            get
            {
                return XaasSubscriptionExtendedGroup != null;
            }
        }

        /// <summary>
        /// True only for a main extended group that is neither of the two XAAS types.
        /// </summary>
        public bool IsActiveGuidedControl
        {
            get
            {
                return XaasExtendedGroup == null && XaasSubscriptionExtendedGroup == null && _configEnvelop.MainExtededOptionGroup != null;
            }
        }

        /// <summary>
        /// Collapsed when no group is active; otherwise the active group decides.
        /// </summary>
        public Visibility IsDateAligmentVisible
        {
            get
            {
                if (_activeGroup == null) return System.Windows.Visibility.Collapsed;
                return _activeGroup.IsDateAligmentVisible;
            }
        }

        /// <summary>
        /// Resets the picker limits for the active group's selected service option. The earliest
        /// start is now plus DateRangeOffset days, and the end limits are derived from that moment
        /// rather than from the option's stored start. It then syncs IsStartEndDurationsSelected
        /// with whether an end date exists.
        /// </summary>
        private void UpdateStartEndDurations()
        {
            if (_activeGroup == null)
                return;

            var selectedOption = _activeGroup.SelectedOptionForService;
            if(selectedOption == null)
                return;

            DateTime startLimits = DateTime.Now + new TimeSpan(selectedOption.DateRangeOffset, 0, 0, 0, 0);

            StartDateStartLimitation = startLimits;
            UpdateEndDateDuration(startLimits, selectedOption.GetSourceType.Equals(OptionSourceType.Service));
            this.IsStartEndDurationsSelected = IsEndDateChecked;
        }

        /// <summary>
        /// Stores the candidate, marks it as received, and raises the translation-state event with
        /// the window handle and whether the candidate is non-empty. Nothing is raised when no
        /// handler is subscribed.
        /// </summary>
        public void UpdateCiscoOneCandidate(string candidate, IntPtr parentWnd)
        {
            this._ciscoOneCandidate = candidate;
            this._bCiscOneCandidateCompleted = true;
            this.EventCiscoOneTranslationState?.Invoke(parentWnd, !string.IsNullOrEmpty(this._ciscoOneCandidate));
        }

        /// <summary>
        /// Both delegates must be non-null for UpdateCiscoOneTranslate to call either of them.
        /// </summary>
        public void SetPrograssBarDelegates(InitProgressBar initProgressBar, DestroyProgressBar destroyProgressBar)
        {
            this._initProgressBar = initProgressBar;
            this._destroyProgressBar = destroyProgressBar;
        }
        #endregion
    }
}
