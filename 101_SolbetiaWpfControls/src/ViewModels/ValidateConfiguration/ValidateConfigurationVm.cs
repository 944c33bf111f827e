/*
 * Drives a validation view over two lists of the same devices. One is an expanded list sorted by
 * drawing path and part number, and the other a consolidated list that ValidationUtils collapses
 * from it. Devices exposes one list according to ModeAggregate, and selection is copied across
 * when the mode is set. The two commands pass the selection, or the single selected device, to
 * delegates given to the constructor, write the returned validity into the expanded list and then
 * rebuild the consolidated list from it. Dispose removes the delegates the constructor subscribed.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.Mvvm.Native;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.Model.ValidateConfiguration;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;

namespace Solbetia.WpfControls.ViewModels.ValidateConfiguration
{
	public class ValidateConfigurationVm : ViewModelBase, IDisposable
	{
		private ObservableCollection<ValidateDevice> _devices;

		private ObservableCollection<ValidateDevice> _consolidateDevices;

		private ObservableCollection<ValidateDevice> _expandedDevices;

		private ValidateDevice _selectedValidateDevice;

		private ICommand _openConfigurationCommand;

		private ICommand _validateAllCommand;

		private bool _modeAggregate;

		private bool _selectAll;

		private bool _interactiveMode;

		private bool _isAnyDeviceSelected;

		#region externs

		/// <summary>
		/// Their signatures follow from how they are used. Validation returns a map from GraphicsID
		/// to validity. Opening a configuration returns whether it succeeded, plus an out validity
		/// flag.
		/// </summary>
		protected event DelegateOpenConfiguration OpenConfigurationEvent;
		protected event DelegateValidateDevices ValidateDevicesEvent;

		#endregion

		public ValidateConfigurationVm(IEnumerable<ValidateDevice> pExpandedDevices, bool bInteractiveMode = false, DelegateOpenConfiguration pOpenConfigurationEvent = null, DelegateValidateDevices pValidateDevicesEvent = null)
		{
			//Sort expanded devices by drawing path, then by part number
			ExpandedDevices = new ObservableCollection<ValidateDevice>(pExpandedDevices.OrderBy(dev => dev.DrawingPath).ThenBy(dev => dev.PartNumber));
			// Both lists and Devices must exist before the setters below run. ModeAggregate
			// iterates both lists, and SelectAll calls RefreshDeviceSelection, which reads
			// Devices.
			ConsolidateDevices = new ObservableCollection<ValidateDevice>(ValidationUtils.CreateCollapsedDevList(ExpandedDevices.ToList()));

			Devices = ExpandedDevices;
			InteractiveMode = bInteractiveMode;
			ModeAggregate = false;
			SelectAll = false;
			RefreshDeviceSelection();

			if(pOpenConfigurationEvent != null)
				OpenConfigurationEvent += OpenConfigurationHandler = pOpenConfigurationEvent;
			if (pValidateDevicesEvent != null)
				ValidateDevicesEvent += ValidateDevicesHandler = pValidateDevicesEvent;
		}

		public ObservableCollection<ValidateDevice> Devices
		{
			get
			{
				return _devices;
			}
			set
			{
				_devices = value;
				RaisePropertyChanged(() => Devices);
			}
		}

		protected ObservableCollection<ValidateDevice> ConsolidateDevices
		{
			get
			{
				return _consolidateDevices;
			}
			set
			{
				_consolidateDevices = value;
				RaisePropertyChanged(() => ConsolidateDevices);
			}
		}

		protected ObservableCollection<ValidateDevice> ExpandedDevices
		{
			get
			{
				return _expandedDevices;
			}
			set
			{
				_expandedDevices = value;
				RaisePropertyChanged(() => ExpandedDevices);
			}
		}

		public ValidateDevice SelectedValidateDevice
		{
			get
			{
				return _selectedValidateDevice;
			}
			set
			{
				_selectedValidateDevice = value;
				RaisePropertyChanged(() => SelectedValidateDevice);
			}
		}

		protected DelegateOpenConfiguration OpenConfigurationHandler { get; set; }

		protected DelegateValidateDevices ValidateDevicesHandler { get; set; }

		/// <summary>
		/// Mode agregate or expanded bound to checkbox UI on validation view
		/// </summary>
		public bool ModeAggregate
		{
			get
			{
				return _modeAggregate;
			}
			set
			{
				// Before switching, selection is copied from the list being left to the list about
				// to be shown. This also runs when the value does not change.
				_modeAggregate = value;
				if (_modeAggregate)
					UpdateCollapsedListSelection();
				else
					UpdateExpandedListSelection();
				Devices = (_modeAggregate ? ConsolidateDevices : ExpandedDevices);
				RaisePropertyChanged(() => ModeAggregate);
			}
		}

		public bool SelectAll
		{
			get
			{
				return _selectAll;
			}
			set
			{
				_selectAll = value;
				// Both lists are set, not just the one shown.
				ExpandedDevices.ForEach(dev => dev.IsSelected = _selectAll);
				ConsolidateDevices.ForEach(dev => dev.IsSelected = _selectAll);
				RefreshDeviceSelection();
				RaisePropertyChanged(() => SelectAll);
			}
		}

		public bool InteractiveMode
		{
			get
			{
				return _interactiveMode;
			}
			set
			{
				_interactiveMode = value;
				RaisePropertyChanged(() => InteractiveMode);
			}
		}

		public void SelectValidatedDevices(bool bSelect)
		{
			ExpandedDevices.ForEach(dev =>
			{
				// Only devices whose status is Valid change. The others keep their selection.
				if (dev.Status.Equals(ValidationStatus.Valid))
					dev.IsSelected = bSelect;
			}
			);
			ConsolidateDevices.ForEach(dev =>
			{
				if (dev.Status.Equals(ValidationStatus.Valid))
					dev.IsSelected = bSelect;
			}
			);
			RefreshDeviceSelection();
		}

		public void RefreshDeviceSelection()
		{
			// Only the list currently shown is checked, so this needs to run again after Devices
			// or its selection changes.
			IsAnyDeviceSelected = Devices.Any(dev => dev.IsSelected);
		}

		public bool IsAnyDeviceSelected
		{
			get
			{
				return _isAnyDeviceSelected;
			}
			set
			{
				_isAnyDeviceSelected = value;
				RaisePropertyChanged(() => IsAnyDeviceSelected);
			}
		}

		protected void UpdateCollapsedListSelection()
		{
			// Each expanded device copies its selection to every consolidated device with the same
			// ProductInstanceID, and when several share one, the last in expanded order wins. For
			// example, a selected A and then an unselected B, both instance 5, leave consolidated
			// instance 5 unselected.
			ExpandedDevices.ForEach(dev =>
			{
				// Check the attached device in ConsolidateDevices list
				List<ValidateDevice> consolidateList = ConsolidateDevices.Where(ex => ex.ProductInstanceID.Equals(dev.ProductInstanceID)).ToList();
				consolidateList.ForEach(dev2 => dev2.IsSelected = dev.IsSelected);
			});
		}

		protected void UpdateExpandedListSelection()
		{
			// Copies in the other direction. First it matches by ProductInstanceID, then it
			// updates each expanded device whose GraphicsID is in ConsolidateObjIds. A later
			// consolidated entry overwrites an earlier one where both reach the same expanded
			// device.
			ConsolidateDevices.ForEach(dev =>
			{
				// Check attached device in the same product
				List<ValidateDevice> expandedList = ExpandedDevices.Where(ex => ex.ProductInstanceID.Equals(dev.ProductInstanceID)).ToList();
				expandedList.ForEach(dev2 => dev2.IsSelected = dev.IsSelected);

				// Check attached devices
				if (dev.ConsolidateObjIds != null && dev.ConsolidateObjIds.Count > 0)
					dev.ConsolidateObjIds.ForEach(item =>
					{
						List<ValidateDevice> consolidateList = ExpandedDevices.Where(ex => ex.GraphicsID.Equals(item)).ToList();
						consolidateList.ForEach(d => d.IsSelected = dev.IsSelected);
					}
					);
			}
			);
		}

		protected void UpdateRefreshList()
		{
			// The consolidated list is rebuilt from the expanded one, which holds the fresh
			// statuses. The wait cursor set by the commands is restored here.
			ConsolidateDevices = new ObservableCollection<ValidateDevice>(ValidationUtils.CreateCollapsedDevList(ExpandedDevices.ToList()));
			Devices = (ModeAggregate ? ConsolidateDevices : ExpandedDevices);
			RefreshDeviceSelection();
			Cursor.Current = Cursors.Default;
		}

		public ICommand OpenConfigurationCommand => _openConfigurationCommand ?? (_openConfigurationCommand = new RelayCommand(param => OpenConfigurationCommandExecute()));

		public ICommand ValidateAllCommand => _validateAllCommand ?? (_validateAllCommand = new RelayCommand(param => ValidateAllCommandExecute()));

		protected virtual void ValidateAllCommandExecute()
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only devices selected in the current view are sent, together with the mode and the
			// inverse of InteractiveMode. With no subscriber the result is null.
			Dictionary<int, bool> devValidMapping = ValidateDevicesEvent?.Invoke(Devices.Where(dev => dev.IsSelected).ToList(), ModeAggregate, !InteractiveMode);

			if (devValidMapping == null || devValidMapping.Count == 0)
				return;
			
			ExpandedDevices.ForEach(dev =>
			{
				// Results are keyed by GraphicsID and applied to the expanded list only, and
				// devices absent from the map keep their state. A valid device is deselected and
				// stamped with the current time in invariant culture. An invalid one stays
				// selected with an empty date.
				if (!devValidMapping.ContainsKey(dev.GraphicsID)) return;
				dev.Status = devValidMapping[dev.GraphicsID] ? ValidationStatus.Valid : ValidationStatus.NotValid;
				dev.IsSelected = !dev.Status.Equals(ValidationStatus.Valid);
				dev.LastValidationDate = dev.Status.Equals(ValidationStatus.Valid) ? DateTime.Now.ToString(CultureInfo.InvariantCulture) : string.Empty;
			}
			);

			UpdateRefreshList();
		}

		protected virtual void OpenConfigurationCommandExecute()
		{
			if (SelectedValidateDevice == null)
				return;

			Cursor.Current = Cursors.WaitCursor;
			bool bValid = false;
			// With no subscriber or a false result, nothing is updated. Otherwise bValid goes to
			// every expanded device sharing the selected device's GraphicsID, which may have been
			// picked in the consolidated view.
			if (!(OpenConfigurationEvent?.Invoke(SelectedValidateDevice.GraphicsID, out bValid) ?? false))
				return;
			ExpandedDevices.ForEach(dev =>
			{
				if (!dev.GraphicsID.Equals(SelectedValidateDevice.GraphicsID))
					return;
				dev.Status = bValid ? ValidationStatus.Valid : ValidationStatus.NotValid;
				dev.IsSelected = !dev.Status.Equals(ValidationStatus.Valid);
				dev.LastValidationDate = dev.Status.Equals(ValidationStatus.Valid) ? DateTime.Now.ToString(CultureInfo.InvariantCulture) : string.Empty;
			}
			);
			UpdateRefreshList();
		}

		public bool Disposed { get; set; }

		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated calls do nothing. Handlers are removed only when disposing
			// is true.
			if (Disposed) return;
			Disposed = true;
			if (!disposing) return;
			if (OpenConfigurationEvent != null)
				OpenConfigurationEvent -= OpenConfigurationHandler;
			if (ValidateDevicesEvent != null)
				ValidateDevicesEvent -= ValidateDevicesHandler;
			GC.SuppressFinalize(this);
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
