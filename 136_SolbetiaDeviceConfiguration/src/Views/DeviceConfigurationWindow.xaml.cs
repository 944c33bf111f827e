/*
 * Modal window that hosts the main control and shares one view model with it.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Solbetia.DeviceConfiguration.ViewModels;

namespace Solbetia.DeviceConfiguration.Views
{
    /// <summary>
    /// Interaction logic for DeviceConfigurationWindow.xaml
    /// </summary>
    public partial class DeviceConfigurationWindow : Window
    {
        public DeviceConfigurationWindow(DeviceConfigurationVm vm, string title = null)
        {
            // The theme is set before InitializeComponent so the controls created there use it.
            ThemeManager.ApplicationThemeName = "Office2007Black";
            InitializeComponent();
            DataContext = vm;
            mainControl.ViewModel = vm;
        }
    }
}
