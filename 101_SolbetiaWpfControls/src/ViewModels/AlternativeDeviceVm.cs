/*
 * Lets the user swap devices of a plan for alternatives. Selecting a device loads its
 * alternatives, and the replace command records the original-to-alternative pairing in
 * ReplaceDevicesMap. It also puts a new replaced DeviceData in place of the original in
 * DeviceList. The pricing values given to the constructor feed the alternatives lookup on every
 * selection, and the demo and up-to-date checks gate each replacement.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Utils;
using JalreTix;

namespace Solbetia.WpfControls.ViewModels
{
	/// <summary>
	/// Provides all required functions/commands and data for replace device in a plan.
	/// </summary>
	public class AlternativeDeviceVm : ViewModelBase
	{
		private DeviceData _selectDevice;

		private AlternativeDevice _selectAlternativeDevice;

		private ObservableCollection<AlternativeDevice> _alternativeDevices;

		private RelayCommand _replaceDeviceCommand;

		private ObservableCollection<DeviceData> _deviceList;

		private string _statusLabel;

		private string _title;

		private bool _isAlternatesSelected;

		/// <summary>
		/// Ctor()
		/// </summary>
		public AlternativeDeviceVm(string projectName, IEnumerable<DeviceData> deviceList, string libConnectionString, int priceListId, long plId, string pricelistDbFilePath)
		{
			Title = projectName ?? "";

			// With a null or empty list the constructor stops here. DeviceList, ReplaceDevicesMap,
			// the pricing values and LibraryConnectionString stay unset, and SelectDevice stays
			// null, so the replace command does nothing.
			if (deviceList == null || !deviceList.Any())
				return;

			DeviceList = new ObservableCollection<DeviceData>(deviceList);
			ReplaceDevicesMap = new Dictionary<BaseDevice, BaseDevice>();

			IsVipUpToDate = VxPUtils.IsVIPUpToDate();
			IsDemoUser = VxPUtils.IsDemoUser();
			// The price list id, plan id and database path must be set before SelectDevice below,
			// because its setter uses them to load the alternatives of the first device.
			PriceListId = priceListId;
			PlId = plId;
			PricelistDbFilePath = pricelistDbFilePath;
			ShowRebate = false;
			IsAlternatesSelected = false;

			if (DeviceList != null)
				SelectDevice = DeviceList[0];

			LibraryConnectionString = libConnectionString;
		}

		public string StatusLabel
		{
			get
			{
				return _statusLabel;
			}
			set
			{
				_statusLabel = value;
				RaisePropertyChanged(() => StatusLabel);
			}
		}

		public ObservableCollection<DeviceData> DeviceList
		{
			get
			{
				return _deviceList;
			}
			set
			{
				_deviceList = value;
				RaisePropertyChanged(() => DeviceList);
			}
		}

		public DeviceData SelectDevice
		{
			get
			{
				return _selectDevice;
			}
			set
			{
				_selectDevice = value;
				if (_selectDevice != null)
				{
					AlternativeDevices = value.GetAlternativesDevices(PriceListId, PlId, PricelistDbFilePath);
					IsAlternatesSelected = false;
					// When exactly one alternative exists it is checked and selected
					// automatically. With zero or several, IsAlternatesSelected stays false.
					if (AlternativeDevices.Count == 1)
					{
						AlternativeDevices[0].IsChecked = true;
						IsAlternatesSelected = true;
						SelectAlternativeDevice = AlternativeDevices[0];
					}
				}
				RaisePropertyChanged(() => SelectDevice);
			}
		}

		public ObservableCollection<AlternativeDevice> AlternativeDevices
		{
			get
			{
				return _alternativeDevices;
			}
			set
			{
				_alternativeDevices = value;
				RaisePropertyChanged(() => AlternativeDevices);
			}
		}

		public AlternativeDevice SelectAlternativeDevice
		{
			get
			{
				return _selectAlternativeDevice;
			}
			set
			{
				_selectAlternativeDevice = value;
				RaisePropertyChanged(() => SelectAlternativeDevice);
			}
		}

		#region extern functions

		/// <summary>
		/// Keys are the original devices as first selected and values the alternatives chosen for
		/// them. It is filled only by the replace command.
		/// </summary>
		public Dictionary<BaseDevice, BaseDevice> ReplaceDevicesMap { get; private set; }

		#endregion

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
				RaisePropertyChanged(() => DeviceList);
			}
		}

		public bool IsAlternatesSelected
		{
			get
			{
				return _isAlternatesSelected;
			}
			set
			{
				_isAlternatesSelected = value;
				RaisePropertyChanged(() => IsAlternatesSelected);
			}
		}

		public bool IsVipUpToDate { get; set; }

		public bool IsDemoUser { get; set; }

		public Int32 PriceListId { get; set; }

		public long PlId { get; set; }

		public string PricelistDbFilePath { get; set; }

		public bool ShowRebate { get; set; }

		private string LibraryConnectionString { get; }

		/// <summary>
		/// replace device command for mvvm
		/// </summary>
		public ICommand ReplaceDeviceCommand => _replaceDeviceCommand ?? (_replaceDeviceCommand = new RelayCommand(param => ReplaceDeviceCommandExecute()));

		/// <summary>
		/// replace device execute function
		/// </summary>
		private void ReplaceDeviceCommandExecute()
		{
			if (SelectDevice == null || SelectAlternativeDevice == null)
				return;

			// Demo users only see the demo dialog, and nothing is replaced.
			if (IsDemoUser)
			{
				VxPUtils.showDemoUserDialog();
			}
			else
			{
				// The up-to-date dialog is shown only when IsVipUpToDate is false. Any answer
				// other than No lets the replacement go on.
				if (!IsVipUpToDate && (VxPUtils.ShowUpToDateDialog().Equals(System.Windows.Forms.DialogResult.No))) // don't replace if the main product is out of update
					return;

				bool bExist = false;
				// The loop runs over a copy, so entries of ReplaceDevicesMap can be overwritten
				// inside it. Matching is by GraphicsID, not key identity. For example, if
				// GraphicsID 7 is replaced by A and then by B, the second pass finds the original
				// key by its GraphicsID and overwrites A with B instead of adding an entry.
				Dictionary<BaseDevice, BaseDevice> tmpMap = new Dictionary<BaseDevice, BaseDevice>();
				ReplaceDevicesMap.ForEach(dev => tmpMap.Add(dev.Key, dev.Value));
				tmpMap.Keys.ForEach(key =>
				{
					if (key.GraphicsID == SelectDevice.GraphicsID)
					{
						ReplaceDevicesMap[key] = SelectAlternativeDevice;
						bExist = true;
					}
				});
				tmpMap.Clear();
				tmpMap = null;

				if (!bExist)
					ReplaceDevicesMap.Add(SelectDevice, SelectAlternativeDevice);

				StatusLabel = "Device " + SelectDevice.Name + " replaced successfully by device " + SelectAlternativeDevice.PartNumber + ".";
				ElterixLogger.Instance.DefaultLogger.WriteInfo(StatusLabel);

				// Create a new device into DeviceList to display into the view.
				DeviceData devData = new DeviceData(LibraryConnectionString)
				{
					Description = SelectAlternativeDevice.Description,
					CatalogNum = SelectAlternativeDevice.CatalogNum,
					PartNumber = SelectAlternativeDevice.PartNumber,
					ProductID = SelectAlternativeDevice.ProductID,
					Price = SelectAlternativeDevice.Price,
					Name = SelectDevice.Name,
				};
				devData.ProductID = SelectAlternativeDevice.ProductID;
				devData.Vendor = SelectAlternativeDevice.Vendor;
				// Name, location and GraphicsID come from the original device and the product data
				// from the alternative. The kept GraphicsID is what lets a later replacement of
				// this entry be found in ReplaceDevicesMap.
				devData.Location = SelectDevice.Location;
				devData.GraphicsID = SelectDevice.GraphicsID;
				devData.Enabled = false; // don't compute its price after replacement
				devData.IsReplaced = true;

				// The replaced device is removed and the new one appended, so it moves to the end
				// of the list.
				DeviceList.Remove(SelectDevice);
				DeviceList.Add(devData);

				var replaceDeviceVM = AlternativeDevices;
				// ToList copies the alternatives first, because the collection being enumerated is
				// the one being emptied.
				replaceDeviceVM?.ToList().ForEach(dev => AlternativeDevices.Remove(dev));

				// This runs the SelectDevice setter again, which loads the alternatives of the new
				// entry and replaces AlternativeDevices.
				SelectDevice = devData; //New DeviceData as selected
			}
		}
	}
}
