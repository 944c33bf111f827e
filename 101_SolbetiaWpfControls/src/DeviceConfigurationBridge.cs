/*
 * Shows the component-range and device-configuration dialogs modally, passing the caller's data
 * into new view models; only the range dialog hands a value back, through its ref quantity.
 */
using System.Collections.Generic;
using System.Windows;
using Solbetia.WpfControls.Model.ComponentRangeConfiguration;
using Solbetia.WpfControls.ViewModels.ComponentRangeConfiguration;
using Solbetia.WpfControls.ViewModels.DeviceConfiguration;
using Solbetia.WpfControls.Views.ComponentRangeConfiguration;
using Solbetia.WpfControls.Views.DeviceConfiguration;

namespace Solbetia.WpfControls
{
    public class DeviceConfigurationBridge
    {
        public static bool InvokeComponentRangeWindow(IEnumerable<ComponentDevice> rangeList, ComponentRangeVm.RangesType rangesType, bool bPriceRuleProjectLevel, ref int qtySelected, string caption = null, bool isRO = false)
        {
            ComponentRangeVm crVm = new ComponentRangeVm(rangeList, rangesType, bPriceRuleProjectLevel, qtySelected, isRO);
            ComponentRangeWindow crWindow = new ComponentRangeWindow(crVm, caption);

            // Resets the host's WinForms cursor so a wait cursor does not stay up during the modal
            // dialog.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            crWindow.ShowDialog();

            // qtySelected is both the starting quantity and, unless the window was cancelled, the
            // result; a cancel keeps the caller's value.
            if (!crVm.Cancelled)
                qtySelected = crVm.Quantity;

            // Reports true whether or not the window was cancelled.
            return true;
        }

        public static bool InvokeDeviceConfiguration(string text)
        {
            DeviceConfigurationVm crVm = new DeviceConfigurationVm();
            DeviceConfigurationWindow crWindow = new DeviceConfigurationWindow(crVm, text);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            crWindow.ShowDialog();

            return true;
        }
    }
}
