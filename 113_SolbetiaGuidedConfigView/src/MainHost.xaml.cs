using System.Windows.Controls;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for MainHost.xaml
	/// </summary>
	public partial class MainHost : UserControl
	{
		/// <summary>
		/// Host container; content and bindings are defined in XAML.
		/// </summary>
		public MainHost()
		{
			this.InitializeComponent();

		}
	}
}
