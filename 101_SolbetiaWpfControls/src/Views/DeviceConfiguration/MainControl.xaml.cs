/*
 * Device configuration panel whose cancel button closes the window that hosts it;
 * DeviceConfigurationWindow assigns the ViewModel property, and this class never reads it.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.ViewModels.DeviceConfiguration;

namespace Solbetia.WpfControls.Views.DeviceConfiguration
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        public MainControl()
        {
            InitializeComponent();
        }

        public DeviceConfigurationVm ViewModel { get; set; }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            // The window is looked up from the parent element at click time. When the control is
            // not inside a Window, GetWindow returns null and nothing is closed.
            var window = Window.GetWindow(Parent);
            window?.Close();
        }
    }
}
