/*
 * Backs the discovery results page by keeping three tabbed lists (IP devices, cloud-managed
 * devices, progress messages) and a rediscovery list in step with the discovery engine. The
 * constructor captures the creating thread's dispatcher and hooks the DiscoveryManager progress
 * callbacks and the DeviceList and CloudManagedDeviceList update events. Collection changes from
 * those callbacks are queued through that dispatcher. SelectedResultIndex picks the active tab and
 * drives ActiveListDeviceCount, AutoScroll and IsIPResultTabActive, while OnPhaseChanged switches
 * tabs as phases change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Threading;
using DevExpress.Mvvm;
using log4net;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.General.Ranges;
using NDEngine.Utils;
using NDUIApp.WPF.Utils;

namespace NDUIApp.WPF.ViewModels
{
    public class DiscoveryProgressViewModel: ViewModelBase, IDiscoveryPage
    {
        /// <summary>
        /// One row in the progress messages tab. MessageTypeStr and MessageArea are derived on each
        /// read from MessageType and Area, while the other strings are filled once when
        /// PostSendProgressMessages builds the row.
        /// </summary>
        public class ProgressMessageInfo : ViewModelBase
        {
            public DiscoveryManager.DiscoveryProgressMessageType MessageType { get; set; }
            public string MessageTypeStr { get { return MessageType.ToString(); } }
            public string Message { get; set; }
            public string MessageArea { get { return Area.GetDisplayStr(); } }
            public DiscoveryManager.DiscoveryProgressAreaType Area { get; set; }
            public string AppliedOn { get; internal set; }
            public string ProtocolStr { get; internal set; }
            public string TimeStamp { get; internal set; }
        }

        /// <summary>
        /// Tab indices compared with SelectedResultIndex and used to index _autoScrollIndexes: 0 is
        /// the IP device list, 1 the cloud-managed list, 2 the progress messages.
        /// </summary>
        internal static readonly int IPAreaIndex = 0;
        internal static readonly int CloudAreaIndex = 1;
        internal static readonly int MessagesAreaIndex = 2;

        #region Consts

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion 

        #region Members

        private readonly Dispatcher _uiDispatcher;
        /// <summary>
        /// One auto-scroll flag per tab, indexed by the area indices above; all start false, so no
        /// Last* property moves until AutoScroll is turned on for that tab.
        /// </summary>
        private readonly bool[] _autoScrollIndexes = new bool[3];

        /// <summary>
        /// The three Last* fields hold the item most recently added while its tab's auto-scroll
        /// flag was on.
        /// </summary>
        private Device _lastDevice = null;
        private CloudManagedDevice _lastCloudManagedDevice = null;
        private ProgressMessageInfo _lastProgressMessage = null;
        private bool _reDiscoveryPanelVisible;
        private string _progressMessage;
        private int _selectedResultIndex;

        #endregion 

        #region C'Tor

        public DiscoveryProgressViewModel()
        {
            MoveToRediscoveryListCommand = new DelegateCommand<IList>(OnMoveToRediscoveryListCommand);
            // Clearing is enabled only while the message list exists and has at least one entry.
            ClearProgressMessages = new DelegateCommand(() => ProgressMessages?.Clear(), () => ProgressMessages != null && ProgressMessages.Any());

            ResultList = new ObservableCollection<Device>();
            ReDiscoveryDevicesList = new ObservableCollection<Device>();
            CloudManagedResultList = new ObservableCollection<CloudManagedDevice>();
            ProgressMessages = new ObservableCollection<ProgressMessageInfo>();

            // The AX and zip export flags are read from LocalAppSetting once here; PageParams is
            // not rebuilt anywhere else in this class.
            PageParams = new DiscoveryPageParams
            {
                Title = "Discovery Results",
                CanChangeProfile = false,
                CanOpenDiscoveryPanel = true,
                CanExportToExcel = true,
                CanExportToAX = LocalAppSetting.LicenseLimitedType == LocalAppSetting.LicenseType.AX,
                CanExportToZipFile = LocalAppSetting.CanExportToZipFile,
                CanGoToNextPage = false,
                NextButtonText = null,
                CanGoToPreviousPage = true,
                BackButtonText = "Settings"
            };

            if (IsInDesignMode)
            {
                for (int i = 100; i < 110; i++)
                {
                    ResultList.Add(new Device(IPAddress.Parse("10.11.12." + i.ToString())) { Vendor = "Vendor " + i.ToString(), Description = "Description " + i.ToString() });
                }
                for (int i = 45; i < 50; i++)
                {
                    ResultList.Add(new Device(IPAddress.Parse("192.168.1." + i.ToString())) { CurState = new PingState(), Description = "Description " + i.ToString() });
                }

                for (int i = 1; i < 10; i++)
                {
                    ReDiscoveryDevicesList.Add(new Device(IPAddress.Parse("1.2.3." + i.ToString())));
                }

                return;
            }

            // Captures the constructing thread's dispatcher, so the view model has to be created
            // on the UI thread; every Add, Remove and Post method queues its work onto it.
            _uiDispatcher = Dispatcher.CurrentDispatcher;

            // Assigned with =, so these callbacks replace whatever was set on the DiscoveryManager
            // instance before; the list events below are added with += instead.
            DiscoveryManager.Inst.ProgessEvent = PostUpdateProgressMessage;
            DiscoveryManager.Inst.ProgressMessageEventUI = PostSendProgressMessages;

            DeviceList.Inst.ListUpdateEvent += OnListUpdateEvent;
            CloudManagedDeviceList.Inst.ListUpdateEvent += OnListUpdateEvent;
        }

        /// <summary>
        /// Any action other than Add is handled as a removal; the IP count is refreshed inside the
        /// queued add or remove.
        /// </summary>
        private void OnListUpdateEvent(Device dev, DeviceList.ActionType action)
        {
            if (action == DeviceList.ActionType.Add)
            {
                AddNewDevice(dev);
            }
            else
            {
                RemoveDevice(dev);
            }
        }
        /// <summary>
        /// Same mapping for cloud-managed devices; the count is raised here at once and again when
        /// the queued change has run.
        /// </summary>
        private void OnListUpdateEvent(CloudManagedDevice dev, CloudManagedDeviceList.ActionType action)
        {
            if (action == CloudManagedDeviceList.ActionType.Add)
            {
                AddNewCloudManagedDevice(dev);
            }
            else
            {
                RemoveCloudManagedDevice(dev);
            }
            RaisePropertiesChanged(nameof(ActiveListDeviceCount));
        }

        #endregion

        #region Properties

        public ObservableCollection<Device> ResultList { get; private set; }
        public ObservableCollection<Device> ReDiscoveryDevicesList { get; private set; }
        public ObservableCollection<CloudManagedDevice> CloudManagedResultList { get; private set; }
        public ObservableCollection<ProgressMessageInfo> ProgressMessages { get; set; }

        /// <summary>
        /// Set only from AddNewDevice while the IP tab auto-scrolls; the equality check keeps a
        /// repeated value from raising PropertyChanged.
        /// </summary>
        public Device LastDevice
        {
            get => _lastDevice;
            set
            {
                if (_lastDevice != value)
                {
                    _lastDevice = value;
                    RaisePropertyChanged(nameof(LastDevice));
                }
            }
        }
        public CloudManagedDevice CloudManagedLastDevice
        {
            get => _lastCloudManagedDevice;
            set
            {
                if (_lastCloudManagedDevice != value)
                {
                    _lastCloudManagedDevice = value;
                    RaisePropertyChanged(nameof(CloudManagedLastDevice));
                }
            }
        }
        public ProgressMessageInfo LastProgressMessage
        {
            get => _lastProgressMessage;
            set
            {
                if (_lastProgressMessage != value)
                {
                    _lastProgressMessage = value;
                    RaisePropertyChanged(nameof(LastProgressMessage));
                }
            }
        }

        public string ProgressMessage
        {
            get => _progressMessage;
            set
            {
                if (value != _progressMessage)
                {
                    _progressMessage = value;
                    RaisePropertyChanged(nameof(ProgressMessage));
                }
            }
        }

        /// <summary>
        /// Reads and writes the flag of the selected tab. An index outside 0-2 reads as false and
        /// the setter ignores it, and notification fires only on a real change.
        /// </summary>
        public bool AutoScroll
        {
            get
            {
                if (_selectedResultIndex < 0 || _selectedResultIndex >= _autoScrollIndexes.Length)
                {
                    return false;
                }
                return _autoScrollIndexes[_selectedResultIndex];
            }
            set
            {
                if (_selectedResultIndex >= 0 && _selectedResultIndex < _autoScrollIndexes.Length && _autoScrollIndexes[_selectedResultIndex] != value)
                {
                    _autoScrollIndexes[_selectedResultIndex] = value;
                    RaisePropertyChanged(nameof(AutoScroll));
                }
            }
        }

        /// <summary>
        /// Index 0 counts IP devices, 1 cloud-managed devices, and 2 or any other value counts
        /// progress messages.
        /// </summary>
        public int ActiveListDeviceCount
        {
            get
            {
                switch (SelectedResultIndex)
                {
                    case 0:
                        return ResultList.Count;
                    case 1:
                        return CloudManagedResultList.Count;
                    default:
                        return ProgressMessages.Count;
                }
            }
        }
        public int SelectedResultIndex
        {
            get => _selectedResultIndex;
            set
            {
                // A tab switch changes which list is counted and which flag AutoScroll exposes, so
                // those dependents are raised too. NotifyCanOpenDiscoveryPanelEx is called only
                // when PocViewModel.Instance is set.
                if (_selectedResultIndex != value)
                {
                    _selectedResultIndex = value;
                    RaisePropertyChanged(nameof(SelectedResultIndex));
                    RaisePropertiesChanged(nameof(ActiveListDeviceCount));
                    RaisePropertiesChanged(nameof(AutoScroll));
                    RaisePropertiesChanged(nameof(IsIPResultTabActive));

                    PocViewModel.Instance?.NotifyCanOpenDiscoveryPanelEx();
                }
            }
        }
        public bool IsIPResultTabActive => SelectedResultIndex == IPAreaIndex;

        public bool ReDiscoveryPanelVisible
        {
            get => _reDiscoveryPanelVisible;
            set
            {
                if (_reDiscoveryPanelVisible != value)
                {
                    _reDiscoveryPanelVisible = value;
                    RaisePropertyChanged(nameof(ReDiscoveryPanelVisible));
                }
            }
        }

        public DelegateCommand<IList> MoveToRediscoveryListCommand { get; private set; }
        public DelegateCommand ClearProgressMessages { get; private set; }

        public DiscoveryPageParams PageParams { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Queues the add on the UI dispatcher at Send, its highest priority, and returns before it
        /// runs. LastDevice moves to the new device only when the IP tab's auto-scroll flag is on.
        /// </summary>
        public void AddNewDevice(Device dev)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                ResultList.Add(dev);
                RaisePropertiesChanged(nameof(ActiveListDeviceCount));
                if (_autoScrollIndexes[IPAreaIndex])
                {
                    LastDevice = dev;
                }
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Queued like AddNewDevice; removing a device that is not in the list leaves the list as
        /// it is but still refreshes the count.
        /// </summary>
        public void RemoveDevice(Device dev)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                ResultList.Remove(dev);
                RaisePropertiesChanged(nameof(ActiveListDeviceCount));
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Cloud counterpart of AddNewDevice, moving CloudManagedLastDevice only when the cloud tab
        /// auto-scrolls.
        /// </summary>
        public void AddNewCloudManagedDevice(CloudManagedDevice dev)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                CloudManagedResultList.Add(dev);
                RaisePropertiesChanged(nameof(ActiveListDeviceCount));
                if (_autoScrollIndexes[CloudAreaIndex])
                {
                    CloudManagedLastDevice = dev;
                }
            }), DispatcherPriority.Send);
        }

        public void RemoveCloudManagedDevice(CloudManagedDevice dev)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                CloudManagedResultList.Remove(dev);
                RaisePropertiesChanged(nameof(ActiveListDeviceCount));
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Handler assigned to ProgessEvent; each call overwrites the single status string with the
        /// latest text.
        /// </summary>
        private void PostUpdateProgressMessage(string msg)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                ProgressMessage = msg;
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Builds a message row on the UI thread. The time stamp is local time formatted yyyy-MM-dd
        /// HH:mm:ss, taken when the queued work runs rather than when the engine raised the
        /// message.
        /// </summary>
        private void PostSendProgressMessages(string message, string appliedOn, DiscoveryManager.DiscoveryProgressMessageType discoveryProgressMessageType,
            DiscoveryManager.DiscoveryProgressAreaType discoveryProgressAreaType, DiscoveryManager.DiscoveryProgressProtocolType protocol)
        {
            _uiDispatcher.BeginInvoke(new Action(() =>
            {
                var item = new ProgressMessageInfo()
                {
                    TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    Message = message,
                    MessageType = discoveryProgressMessageType,
                    Area = discoveryProgressAreaType,
                    AppliedOn = appliedOn,
                    ProtocolStr = protocol.GetDisplayStr()
                };
                ProgressMessages.Add(item);
                RaisePropertyChanged(nameof(ProgressMessages));
                RaisePropertiesChanged(nameof(ActiveListDeviceCount));

                // With the messages tab auto-scrolling, LastProgressMessage moves to the newest
                // row.
                if (_autoScrollIndexes[MessagesAreaIndex])
                {
                    LastProgressMessage = item;
                }
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Clears the three result lists on the calling thread rather than through the dispatcher.
        /// It leaves ReDiscoveryDevicesList untouched and does not raise ActiveListDeviceCount.
        /// </summary>
        public void ClearResultLists()
        {
            ResultList.Clear();
            CloudManagedResultList.Clear();
            ProgressMessages.Clear();
        }

        /// <summary>
        /// Merges the grid selection into the rediscovery list. Existing entries keep their order,
        /// each new Device is appended once (Contains uses Device equality), and non-Device items
        /// are logged and skipped; [A, B] with selection [B, C] becomes [A, B, C]. A null selection
        /// does nothing.
        /// </summary>
        private void OnMoveToRediscoveryListCommand(IList selectedDevices)
        {
            try
            {
                if (selectedDevices != null)
                {
                    List<Device> newReDiscoveryDevicesList = new List<Device>();

                    newReDiscoveryDevicesList.AddRange(ReDiscoveryDevicesList);

                    foreach (var selectedDevice in selectedDevices)
                    {
                        if (selectedDevice is Device device)
                        {
                            if (!newReDiscoveryDevicesList.Contains(device))
                            {
                                newReDiscoveryDevicesList.Add(device);
                            }
                        }
                        else
                        {
                            _log.ErrorFormat("Failed to cast selected device to Device. <SelectedDevice = {0}>", selectedDevice);
                        }
                    }
                    // The collection is replaced rather than mutated, so PropertyChanged has to be
                    // raised for bindings to pick up the new instance.
                    ReDiscoveryDevicesList = new ObservableCollection<Device>(newReDiscoveryDevicesList);
                    RaisePropertyChanged(nameof(ReDiscoveryDevicesList));
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Rebuilds the rediscovery list without any device found in devicesToRemove, keeping the
        /// remaining order; [A, B, C] minus [B] gives [A, C]. An exception is logged and leaves the
        /// list as it was.
        /// </summary>
        public void RemoveMultipleItemsFromReDiscoveryList(List<Device> devicesToRemove)
        {
            try
            {
                var newReDiscoveryDevicesList = new List<Device>(ReDiscoveryDevicesList);

                newReDiscoveryDevicesList.RemoveAll(device => devicesToRemove.Contains(device));

                ReDiscoveryDevicesList = new ObservableCollection<Device>(newReDiscoveryDevicesList);
                RaisePropertyChanged(nameof(ReDiscoveryDevicesList));
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Never switches tabs while the messages tab is shown. When a run starts (previous phase
        /// Completed or NotInitialized), Range or Expansion selects the IP tab and Cloud selects
        /// the cloud tab. During a run only entering Cloud switches to the cloud tab, and other
        /// transitions keep the current tab.
        /// </summary>
        public void OnPhaseChanged(DiscoveryManager.DiscoveryPhase phase, DiscoveryManager.DiscoveryPhase prevVal)
        {
            if (SelectedResultIndex == MessagesAreaIndex)
            {
                return;
            }

            if (prevVal == DiscoveryManager.DiscoveryPhase.Completed || prevVal == DiscoveryManager.DiscoveryPhase.NotInitialized)
            {
                if (phase == DiscoveryManager.DiscoveryPhase.Range || phase == DiscoveryManager.DiscoveryPhase.Expansion)
                {
                    SelectedResultIndex = IPAreaIndex;
                }
                else if (phase == DiscoveryManager.DiscoveryPhase.Cloud)
                {
                    SelectedResultIndex = CloudAreaIndex;
                }
            }
            else if (phase == DiscoveryManager.DiscoveryPhase.Cloud)
            {
                if (SelectedResultIndex != MessagesAreaIndex)
                {
                    SelectedResultIndex = CloudAreaIndex;
                }
            }
        }

        #endregion
    }
}
