using System;
using System.Windows;

namespace Forms.ConfiguratorCCWManager.UnResolvedDevices
{
	/// <summary>
	/// Window showing the CCW conversion notes page the infolog names.
	/// </summary>
	public partial class CCWConversionNotesControl : Window
	{
		public CCWConversionNotesControl(string filePath)
		{
			this.InitializeComponent();
			browser.Navigate(new Uri(filePath));
		}
	}
}
