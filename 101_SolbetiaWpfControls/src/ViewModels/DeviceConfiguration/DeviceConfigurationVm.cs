
/*
 * Empty view model for device configuration, with only a default constructor.
 */
namespace Solbetia.WpfControls.ViewModels.DeviceConfiguration
{
    public class DeviceConfigurationVm : ViewModelBase
    {
        public DeviceConfigurationVm() { }
 
    }
}
