/*
 * Shows the devices in a rack and checks the sums of their heat dissipation, power consumption and
 * spaces against three limits supplied as strings. Each sum that is strictly above its parsed
 * limit sets its Exceeded flag, and any flag that is set makes the warning label visible. Removing
 * the selected device moves it into RemoveItemsList and rechecks the limits. Cancel only records a
 * flag. The caller is expected to read Cancelled, DeviceList and RemoveItemsList afterwards.
 */
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.RackConfiguration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Solbetia.WpfControls.ViewModels.RackConfiguration
{
    public class RackConfigurationVm : ViewModelBase
    {
        private ObservableCollection<RackDeviceData> _deviceList;
        private RackDeviceData _selectedDevice;
        private string _appStartPath;
        private string _btu;
        private string _pdu;
        private string _numOfSpaces;
        private bool _btuExceeded;
        private bool _pduExceeded;
        private bool _numOfSpacesExceeded;
        /// <summary>
        /// Set to Visible when any limit is exceeded. Otherwise it is set to Hidden, which keeps
        /// the label's layout space.
        /// </summary>
        private Visibility _rackExceededLabel;
        private RelayCommand _removeDeviceCommand;
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Constructor for replace rack method
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="devicesList"></param>
        /// <param name="pBtu"></param>
        /// <param name="pPdu"></param>
        /// <param name="pNumOfSpaces"></param>
        public RackConfigurationVm(long productId, IEnumerable<RackDeviceData> devicesList, string pBtu, string pPdu, string pNumOfSpaces)
        {
            RackProductId = productId;
            // DeviceList must be assigned before the limit properties, because each limit setter
            // calls CheckRackLimitations, which sums DeviceList. A null devicesList makes the
            // ObservableCollection constructor throw.
            DeviceList = new ObservableCollection<RackDeviceData>(devicesList);
            // The selection starts as a new, empty device instead of null.
            SelectedDevice = new RackDeviceData();
            // A limit of "0" becomes empty, which fails to parse and so is never exceeded.
            // NumOfSpaces is not mapped this way, so "0" there is a real limit that any device
            // with spaces exceeds. pBtu and pPdu must not be null, because Equals is called on
            // them.
            BTU = pBtu.Equals("0") ? string.Empty : pBtu;
            PDU = pPdu.Equals("0") ? string.Empty : pPdu;
            NumOfSpaces = pNumOfSpaces;

            // The warning icon is read from the Db\Icons folder under the startup path, and it
            // stays null when the file is missing.
            var path = AppStartPath + "red_warning_16.png";
            if (File.Exists(path))
                WarningMessageIcon = new BitmapImage(new System.Uri(path));

            CheckRackLimitations();
            Cancelled = false;
        }

        private void CheckRackLimitations()
        {
            // The backing fields are reset so that a limit that does not parse leaves its flag
            // false. Limits that do parse are then set again through the notifying properties.
            _btuExceeded = false;
            _pduExceeded = false;
            _numOfSpacesExceeded = false;

            int totalBtu;
            if (int.TryParse(BTU, out totalBtu))
                BtuExceeded = DeviceList.Sum(item => item.HeatDissiation).CompareTo(totalBtu) > 0;

            int totalPdu;
            if (int.TryParse(PDU, out totalPdu))
                PduExceeded = DeviceList.Sum(item => item.PowerConsumption).CompareTo(totalPdu) > 0;

            int totalNumOfSpaces;
            if (int.TryParse(NumOfSpaces, out totalNumOfSpaces))
                NumOfSpacesExceeded = DeviceList.Sum(item => item.NumOfSpaces).CompareTo(totalNumOfSpaces) > 0;

            RackExceededLabel = (BtuExceeded || PduExceeded || NumOfSpacesExceeded) ? Visibility.Visible : Visibility.Hidden;
        }

        public System.Windows.Input.ICommand RemoveDeviceCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                return _removeDeviceCommand ??
                    (_removeDeviceCommand = new RelayCommand(param => RemoveDeviceCommandExecute()));
            }
        }
        /// <summary>
        /// Removed devices are kept in RemoveItemsList. The limits are rechecked after removal.
        /// </summary>
        private void RemoveDeviceCommandExecute()
        {
            if (SelectedDevice == null)
                return;

            // The list is created lazily, so it stays null until the first removal, and callers
            // must treat null as nothing removed.
            if (RemoveItemsList == null)
                RemoveItemsList = new List<RackDeviceData>();

            // The device is recorded before it is removed from the visible list. The recheck then
            // clears flags that are no longer exceeded.
            RemoveItemsList.Add(SelectedDevice);
            DeviceList.Remove(SelectedDevice);
            CheckRackLimitations();
        }
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(param => CancelCommandExecute()));
            }
        }
        private void CancelCommandExecute()
        {
            // Nothing is closed here. The owner has to observe Cancelled itself.
            Cancelled = true;
        }

        public ObservableCollection<RackDeviceData> DeviceList
        {
            get { return _deviceList; }
            set { _deviceList = value; RaisePropertyChanged(() => DeviceList); }
        }

        public RackDeviceData SelectedDevice
        {
            get { return _selectedDevice; }
            set { _selectedDevice = value; RaisePropertyChanged(() => SelectedDevice); }
        }

        public List<RackDeviceData> RemoveItemsList { get; private set; }


        public string BTU
        {
            get { return _btu; }
            // Every limit setter rechecks all three limits before raising its own notification.
            set { _btu = value; CheckRackLimitations(); RaisePropertyChanged(() => BTU); }
        }
        public string PDU
        {
            get { return _pdu; }
            set { _pdu = value; CheckRackLimitations(); RaisePropertyChanged(() => PDU); }
        }
        public string NumOfSpaces
        {
            get { return _numOfSpaces; }
            set { _numOfSpaces = value; CheckRackLimitations(); RaisePropertyChanged(() => NumOfSpaces); }
        }
        public bool BtuExceeded
        {
            get { return _btuExceeded; }
            set { _btuExceeded = value; RaisePropertyChanged(() => BtuExceeded); }
        }
        public bool PduExceeded
        {
            get { return _pduExceeded; }
            set { _pduExceeded = value; RaisePropertyChanged(() => PduExceeded); }
        }
        public bool NumOfSpacesExceeded
        {
            get { return _numOfSpacesExceeded; }
            set { _numOfSpacesExceeded = value; RaisePropertyChanged(() => NumOfSpacesExceeded); }
        }
        public Visibility RackExceededLabel
        {
            get { return _rackExceededLabel; }
            set { _rackExceededLabel = value; RaisePropertyChanged(() => RackExceededLabel); }
        }
        public BitmapImage WarningMessageIcon { get; set; }
        private long RackProductId { get; set; }
        private string AppStartPath
        {
            get
            {
                // The path is computed once per instance and cached after that.
                if (!string.IsNullOrEmpty(_appStartPath))
                    return _appStartPath;
                _appStartPath = System.Windows.Forms.Application.StartupPath + "\\Db\\Icons\\";
                return _appStartPath;
            }
        }
        public bool Cancelled { get; private set; }
    }
}
