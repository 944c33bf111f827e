using System.Windows;
using Solbetia.Guided.Config.ViewModel.Panels;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Window shell; its layout and bindings come entirely from the XAML.
		/// </summary>
		public MainWindow()
		{
			this.InitializeComponent();

		}

    }

	
}
