using System.Windows;

namespace Forms.ConfiguratorCCWManager.UnResolvedDevices
{
	/// <summary>
	/// Window listing the devices with their CCW conversion status.
	/// </summary>
	public partial class UnResolvedDeviceControl : Window
	{
		public UnResolvedDeviceControl()
		{
			this.InitializeComponent();
		}
	}
}
