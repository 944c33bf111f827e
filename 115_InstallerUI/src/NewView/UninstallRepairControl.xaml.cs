/*
 * Code-behind for the uninstall/repair page. Each of its four handlers reads an
 * UninstallRepairViewModel from DataContext and forwards one command to it: close and exit,
 * minimize, start uninstall, or start repair. When DataContext holds another type, the handler
 * only logs an error and does nothing else. Every click is logged first.
 */
using System.Windows.Controls;
using System.Windows.Input;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    public partial class UninstallRepairControl
    {
        public UninstallRepairControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This handles PreviewMouseLeftButtonUp rather than Click, so it runs on release during
        /// the tunneling pass, before child elements see the event.
        /// </summary>
        private void ButtonClose_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Close button clicked!");

            var viewModel = DataContext as UninstallRepairViewModel;

            if (viewModel != null)
            {
                viewModel.CloseUiAndExit();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        /// <summary>
        /// This follows the same tunneling mouse-up pattern as the close handler; the view model
        /// decides how the window is minimized.
        /// </summary>
        private void ButtonMinimize_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Minimize button clicked!");
            var viewModel = DataContext as UninstallRepairViewModel;

            if (viewModel != null)
            {
                viewModel.MinimizeWindow();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        /// <summary>
        /// This is a Click handler; the view model owns the whole uninstall sequence and this
        /// method only triggers it.
        /// </summary>
        private void RemoveButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Remove button clicked!");

            var viewModel = DataContext as UninstallRepairViewModel;

            if (viewModel != null)
            {
                viewModel.StartUninstallSequence();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        /// <summary>
        /// This is a Click handler; as with removal, the repair sequence itself runs in the view
        /// model.
        /// </summary>
        private void RepairButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Repair button clicked!");
            
            var viewModel = DataContext as UninstallRepairViewModel;

            if (viewModel != null)
            {
                viewModel.StartRepairSequence();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }
    }
}
