/*
 * Code-behind for a startup user control that only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using NDUIApp.WPF.ViewModels;
using NDUIApp.WPF.Utils;

namespace NDUIApp.WPF.Views
{
	public partial class StartupView : UserControl
	{
		#region Constructors

		public StartupView()
		{
			this.InitializeComponent();
		}

		#endregion Constructors
	}
}
