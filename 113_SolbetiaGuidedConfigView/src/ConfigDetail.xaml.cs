/*
 * Code-behind for a detail view whose button resets the configuration held by its MainViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.Guided.Config.ViewModel.Panels;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for ConfigDetail.xaml
	/// </summary>
	public partial class ConfigDetail : UserControl
	{
        
		public ConfigDetail()
		{
			InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // When the DataContext is not a MainViewModel, the click does nothing.
            var viewModel = this.DataContext as MainViewModel;
            if (viewModel != null)
                viewModel.ResetConfiguration();
        }


    }

}
