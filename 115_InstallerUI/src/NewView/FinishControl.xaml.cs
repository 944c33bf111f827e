/*
 * Last wizard page, with close, finish and minimize buttons that forward to the
 * FinishControlViewModel found in the DataContext. Close and Finish both go through CloseUiAnExit,
 * so they end the UI in the same way, while minimize calls MinimizeWindow. When the DataContext is
 * not a FinishControlViewModel, each handler only logs an error. Close and minimize react to the
 * preview left-button-up event, whereas Finish uses Click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    /// <summary>
    /// Interaction logic for FinishControl.xaml
    /// </summary>
    public partial class FinishControl : UserControl
    {
        public FinishControl()
        {
            InitializeComponent();
        }

        private void ButtonClose_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Close button clicked!");
            CloseUiAnExit();
        }

        private void ButtonMinimize_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Minimize button clicked!");
            var viewModel = DataContext as FinishControlViewModel;
            if (viewModel != null)
            {
                viewModel.MinimizeWindow();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
        }

        /// <summary>
        /// Shared by the Close and Finish handlers. It looks up the view model again on each call
        /// rather than caching it, so a DataContext swapped at runtime is picked up.
        /// </summary>
        private void CloseUiAnExit()
        {
            var viewModel = DataContext as FinishControlViewModel;
            if (viewModel != null)
            {
                viewModel.CloseUiAndExit();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
        }

        private void FinishButton_OnClick(object sender, RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Finish button clicked!");
            
            CloseUiAnExit();
        }
    }
}
