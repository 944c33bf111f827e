/*
 * Code-behind for a device configuration user control that only builds its XAML tree and exposes a
 * settable DeviceConfigurationVm property, which nothing in this class reads or assigns.
 */
using System.Windows.Controls;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.DeviceConfiguration;

namespace Solbetia.WpfControls.Views.DeviceConfiguration
{
    /// <summary>
    /// Interaction logic for ConfigurationControl.xaml
    /// </summary>
    public partial class DeviceConfigurationControl : UserControl
    {
        public DeviceConfigurationControl()
        {
            InitializeComponent();
        }

        public DeviceConfigurationVm ConfigurationControlViewModel { get; set; }
    }
}
