using Forms.Common;
using Forms.Common.ViewModel;
using Forms.ConfiguratorCCWManager.UnResolvedDevices.Model;
using System.Windows;
using System.Windows.Input;

namespace Forms.ConfiguratorCCWManager.UnResolvedDevices.ViewModel
{
	/// <summary>
	/// The unresolved-devices list; OK raises OKButtonCommand for the hosting wrapper.
	/// </summary>
	public class ViewModel : ViewModelBase<UnResolvedDeviceEntity>
	{
		public event RoutedEventHandler OKButtonCommand;

		public ICommand OKCommand => new CommandEx(t => OKButtonCommand(this, new RoutedEventArgs()));
	}
}
