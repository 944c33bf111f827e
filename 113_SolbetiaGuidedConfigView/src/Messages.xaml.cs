using System.Windows.Controls;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for Messages.xaml
	/// </summary>
	public partial class Messages : UserControl
	{
		/// <summary>
		/// Message list view; behaviour comes from the XAML bindings.
		/// </summary>
		public Messages()
		{
			this.InitializeComponent();

		}


	}
}
