/*
 * Code-behind for a WPF window whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;


namespace Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager
{
	/// <summary>
	/// Interaction logic for ImportCiscoConfigSetControl.xaml
	/// </summary>
	public partial class ImportCiscoConfigSetControl : Window
	{
		public ImportCiscoConfigSetControl()
		{
			this.InitializeComponent();
		}
	}
}
