/*
 * Window hosting device configuration: the constructor passes the optional title to the base,
 * builds the XAML, then gives one view model to DataContext and to MainControl.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.DeviceConfiguration;

namespace Solbetia.WpfControls.Views.DeviceConfiguration
{
	/// <summary>
	/// Interaction logic for ConfigurationWindow.xaml
	/// </summary>
	public partial class DeviceConfigurationWindow : ElterixWindow
	{
		public DeviceConfigurationWindow(DeviceConfigurationVm vm, string title = null) : base(title)
		{
			// This has to run first, because MainControl is a named XAML element and stays null
			// until the XAML is loaded.
			InitializeComponent();
			DataContext = vm;
			MainControl.ViewModel = vm;
		}
	}
}
