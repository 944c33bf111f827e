/*
 * Runs device validation and shows the results in a modal window. The optional scope dialog
 * decides whether the caller's selected devices or the whole drawing scope is validated.
 * ValidationUtils.CreateData then builds the device list, and in whole-scope mode an optional
 * callback receives the devices' graphics IDs. Any exception is shown as a message, after which
 * the method still returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.ReportScopeDialog;
using Solbetia.WpfControls.ViewModels.ValidateConfiguration;
using Solbetia.WpfControls.Views.ValidateConfiguration;
using System.Windows;
using System.Windows.Forms;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.ValidateConfiguration;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls
{
	public class ValidateConfigurationBridge
	{
		public static bool InvokeValidateConfiguration(
			long projId,
			string projectConnectionString,
			string libraryConnectionString,
			int ciscoPriceListId,
			string libVersion,
			ScopeData scopeData,
			bool bShowDcopeDialog = true,
			bool bInteractiveMode = false,
			IEnumerable<DeviceData> selectedScopeDevices = null,
			DelegateOpenConfiguration openConfigurationFunc = null,
			DelegateValidateDevices validateDevicesFunc = null,
			DelegateGetDeviceGObjIds getDevGobjIdsFunc = null)
		{
			try
			{
				List<ValidateDevice> selectedValidateDevices = null;

				// The as cast accepts only an IList; any other enumerable gives null, so selection
				// mode stays off even when it holds devices.
				IList<DeviceData> selectedDevices = selectedScopeDevices as IList<DeviceData>;
				bool bEnableSelected = selectedDevices != null && selectedDevices.Any();

				if (bShowDcopeDialog)
				{
					// The scope dialog offers no filter, and offers a selection option only when
					// selected devices exist.
					scopeData.IsSupportFilter = false;
					scopeData.IsSupportSelections = bEnableSelected;

					bool bResult = ScopeDialogBridge.InvokeDocScopeDialog(scopeData);
					if (!bResult)
						return false;

					// Selected devices are used only if the user chose USER_SELECTIONS in the
					// dialog.
					bEnableSelected = bEnableSelected && scopeData.ScopeRange.Equals(ScopeOption.USER_SELECTIONS);
				}

				if (bEnableSelected)
				{
					selectedValidateDevices = new List<ValidateDevice>();
					// Each device is cast to BaseDevice; one that is not a BaseDevice throws, and
					// the catch below reports the error.
					selectedScopeDevices.ToList().ForEach(dev =>
						selectedValidateDevices.Add(new ValidateDevice((BaseDevice)dev)));
				}

				Dictionary<long, string> drawingSelectedIdToNameMap = scopeData.DrawingSelectedIdToNameMap;

				List<ValidateDevice> validateDevicesList = null;

				// CreateData fills validateDevicesList by ref; on failure, the method returns
				// whatever ErrMessage returns.
				if (!ValidationUtils.CreateData(
					    projId,
					    projectConnectionString,
					    libraryConnectionString,
					    ciscoPriceListId,
					    libVersion,
					    drawingSelectedIdToNameMap,
					    selectedValidateDevices,
					    ref validateDevicesList))
				{
					return Utils.Utils.ErrMessage(Resource.IDS_VALIDATE_FAILED_CREATE_DEVICES_MSG);
				}

				// The callback runs only in whole-scope mode and gets the graphics IDs of every
				// created device. A false answer shows the no-devices message.
				if (getDevGobjIdsFunc != null && !bEnableSelected &&
				    !getDevGobjIdsFunc(validateDevicesList.Select(dev => dev.GraphicsID).ToList()))
				{
					return Utils.Utils.ErrMessage(Resource.IDS_VALIDATE_NO_DEVICES_MSG, true);
				}

				ValidateConfigurationVm validateConfigurationVm = new ValidateConfigurationVm(
					validateDevicesList,
					bInteractiveMode,
					openConfigurationFunc,
					validateDevicesFunc);

				ValidateWindow validateWindow = new ValidateWindow(validateConfigurationVm, Resource.IDS_VALIDATE_CAPTION);
				Cursor.Current = Cursors.Default;

				validateWindow.ShowDialog();
			}
			catch (Exception e)
			{
				// Only the message is shown; execution then falls through to return true.
				Utils.Utils.ErrMessage(e.Message);
			}

			// Also reached after the validate window closes, however it was closed.
			return true;
		}

	}
}
