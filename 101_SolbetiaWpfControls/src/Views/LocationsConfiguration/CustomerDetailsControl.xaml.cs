/*
 * Lets the customer details view close its hosting window, recording on the view model whether the
 * user saved (IsSaved true) or cancelled (false), and forwards clicks on the label to the view
 * model's address edit. The view model comes from CustomerDetailsWindow, not from DataContext.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    /// <summary>
    /// Interaction logic for CustomerDetailsControl.xaml
    /// </summary>
    public partial class CustomerDetailsControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Must be assigned before any handler fires, because each handler uses it without a null
        /// check.
        /// </summary>
        public CustomerDetailsVm CustomerDetailsViewModel { get; set; }
        #endregion

        #region Constructor
        public CustomerDetailsControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this.Parent);
            // The flag is set before Close so it is already in place once the window is gone.
            CustomerDetailsViewModel.IsSaved = false;
            window?.Close();
        }

        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this.Parent);
            CustomerDetailsViewModel.IsSaved = true;
            window?.Close();
        }

        private void ElterixLabel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CustomerDetailsViewModel.EditAddressCommandExecute();
        }
        #endregion
    }
}
