/*
 * Main content of the configuration window; on first load it registers itself and its error panel
 * with the view model and hides that panel.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.DeviceConfiguration.ViewModels;

namespace Solbetia.DeviceConfiguration.Views
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl
    {
        public DeviceConfigurationVm ViewModel { get; set; }

        public MainControl()
        {
            InitializeComponent();
            Loaded += MainControl_Loaded;
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means this setup runs only once, even if the control is loaded
            // again.
            Loaded -= MainControl_Loaded;
            ViewModel.Control = this;
            MyErrorControl.Show(0d, false);
            ViewModel.ErrorControl = MyErrorControl;
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            // The window is found from the parent; nothing is closed if no window is found.
            var window = Window.GetWindow(Parent);
            window?.Close();
        }
    }
}
