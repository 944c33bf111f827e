/*
 * Opens the device configuration window as a modal dialog over a given device tree and blocks
 * until the user closes it.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Solbetia.DeviceConfiguration.Models;
using Solbetia.DeviceConfiguration.ViewModels;
using Solbetia.DeviceConfiguration.Views;

namespace Solbetia.DeviceConfiguration
{
    public class DeviceConfigurationBridge
    {
        public static bool InvokeDeviceConfiguration(ObservableCollection<DeviceTreeItem> list)
        {
            var vm = new DeviceConfigurationVm(list);
            var dcw = new DeviceConfigurationWindow(vm, "CatalogNumberFromNzdddThatNeedEndServiceOrProxyServiceAdministrator");
            // The cursor is set back to default before ShowDialog starts blocking.
            Cursor.Current = Cursors.Default;
            dcw.ShowDialog();
            return true;
        }
    }
}
