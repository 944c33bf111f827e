/*
 * Lets the user revert devices of a project that were replaced. ReplaceDeviceCommandExecute takes
 * each device in DeviceList marked Revert and looks up, in the project database, the catalog
 * numbers those devices replaced. For each match it records the pair in ReplaceHistoryDevicesMap,
 * removes the device from DeviceList, and sets and logs StatusLabel. DeviceList is null unless the
 * constructor argument is a non-empty ObservableCollection of DeviceDataHistory.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using Resource = Solbetia.WpfControls.Resources.Resource;
using JalreTix;

namespace Solbetia.WpfControls.ViewModels.ReplaceMatrixHistory
{
    public class HistoryDeviceVm : ViewModelBase
    {
        private ObservableCollection<DeviceDataHistory> _deviceList;
        private DeviceDataHistory _selectDevice;
        private string _statusLabel;
        private ICommand _replaceDeviceCommand;

        public HistoryDeviceVm(IEnumerable<IBaseDevice> deviceList, string projName, string projConnectionString)
        {
            // A null or empty list returns before any property is set, so the connection string
            // and ReplaceHistoryDevicesMap stay null as well.
            if (deviceList == null || !deviceList.Any())
                return;
            DeviceList = deviceList as ObservableCollection<DeviceDataHistory>;
            ProjectConnectionString = projConnectionString;
            ReplaceHistoryDevicesMap = new Dictionary<BaseDevice, BaseDevice>();
        }

        public ObservableCollection<DeviceDataHistory> DeviceList
        {
            get { return _deviceList; }
            set
            {
                _deviceList = value;
                RaisePropertyChanged(() => DeviceList);
            }
        }

        public DeviceDataHistory SelectDevice
        {
            get { return _selectDevice; }
            set
            {
                _selectDevice = value;
                RaisePropertyChanged(() => SelectDevice);
            }
        }

        private string ProjectConnectionString { get; set; }
        public Dictionary<BaseDevice, BaseDevice> ReplaceHistoryDevicesMap { get; set; }

        public string StatusLabel
        {
            get { return _statusLabel; }
            set
            {
                _statusLabel = value;
                RaisePropertyChanged(() => StatusLabel);
            }
        }

        public ICommand ReplaceDeviceCommand
        {
            get
            {
                return _replaceDeviceCommand ?? (_replaceDeviceCommand = new RelayCommand(param => ReplaceDeviceCommandExecute()));
            }
        }

        private void ReplaceDeviceCommandExecute()
        {
            if (DeviceList == null || !DeviceList.ToList().Any())
                return;

            var productIdToReplacedCatalogNumMap = new Dictionary<int, string>();
            var productIdToDevMap = new Dictionary<int, DeviceDataHistory>();
            // Collects the reverted devices keyed by ProductInstanceID; Dictionary.Add throws if
            // two reverted devices share an ID.
            DeviceList.ToList().ForEach(dev =>
            {
                if (!dev.Revert)
                    return;

                productIdToReplacedCatalogNumMap.Add(dev.ProductInstanceID, dev.ReplacedDeviceCatalogNum);
                productIdToDevMap.Add(dev.ProductInstanceID, dev);
            });

            // With no device marked Revert, the database is not queried.
            if (productIdToReplacedCatalogNumMap.Count == 0)
                return;

            var catalogNumToDevMap = new Dictionary<string, DeviceDataHistory>();

            using (ProjectDbAccess dbAccess = new ProjectDbAccess(ProjectConnectionString))
            {
                // The replaced catalog numbers are passed to the query, and each returned row
                // becomes a DeviceDataHistory carrying only CATALOG_NUM and PRODUCT_ID.
                DataTable devices = dbAccess.GetDevicesProductID(productIdToReplacedCatalogNumMap.Values);
                devices.AsEnumerable().ToList().ForEach(row =>
                {
                    DeviceDataHistory dev = new DeviceDataHistory();
                    var cataNum = row.Field<string>("CATALOG_NUM");
                    dev.CatalogNum = cataNum;
                    dev.ProductID = row.Field<int>("PRODUCT_ID");

                    // Only the first row for each catalog number is kept; later rows with the same
                    // number are ignored.
                    if (!catalogNumToDevMap.ContainsKey(cataNum))
                        catalogNumToDevMap.Add(cataNum, dev);
                });
            }

            if (catalogNumToDevMap.Count == 0)
                return;

            // Devices whose replaced catalog number came back from the database are paired with
            // that row and dropped from DeviceList; the others stay listed.
            productIdToDevMap.Values.ToList().ForEach(dev =>
            {
                if (!catalogNumToDevMap.ContainsKey(dev.ReplacedDeviceCatalogNum))
                    return;

                var replacedDev = catalogNumToDevMap[dev.ReplacedDeviceCatalogNum];
                ReplaceHistoryDevicesMap.Add(dev, replacedDev);
                DeviceList.Remove(dev);
                // The plural message is chosen when more than one device was marked Revert, even
                // if fewer of them matched. With a single device, the message names that device
                // and the catalog number found for it. The label is overwritten and logged once
                // per matched device.
                StatusLabel = productIdToDevMap.Count > 1 ? Resource.IDS_ALTERNATES_HISTORY_REPLACE_DEVICES_MSG : 
                                string.Format(Resource.IDS_ALTERNATES_HISTORY_REPLACES_DEVICE_MSG, dev.Name, replacedDev.CatalogNum);
                ElterixLogger.Instance.DefaultLogger.WriteInfo(StatusLabel);
            });
        }
    }
}
