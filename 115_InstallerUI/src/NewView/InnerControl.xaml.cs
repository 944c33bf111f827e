/*
 * Frame around the inner wizard pages, holding the refresh, back, next, close and minimize
 * buttons. Each handler casts the DataContext to InnerControlViewModel and calls the matching
 * method: RefreshButtonPresses, GoToPreviousUserControl, GoToNextUserControl, CloseUiAndExit or
 * MinimizeWindow. If the cast fails, the handler logs an error and does nothing else. The two
 * public methods let other code switch the Back and Next buttons on and off directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    /// <summary>
    /// Interaction logic for InnerControl.xaml
    /// </summary>
    public partial class InnerControl : UserControl
	{
        public InnerControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Asks the view model to refresh its button state through RefreshButtonPresses. Like the
        /// other handlers here, it has no try block, so an exception from the view model propagates
        /// out of the event.
        /// </summary>
        private void ButtonRefresh_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Back button clicked!");
            var viewModel = DataContext as InnerControlViewModel;
            if (viewModel != null)
            {
                viewModel.RefreshButtonPresses();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            
        }

        /// <summary>
        /// Navigation is left to the view model; this handler only moves to the previous page
        /// through GoToPreviousUserControl.
        /// </summary>
        private void ButtonBack_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Back button clicked!");
            var viewModel = DataContext as InnerControlViewModel;
            if (viewModel != null)
            {
                viewModel.GoToPreviousUserControl();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            
        }

        /// <summary>
        /// Moves forward through GoToNextUserControl; whether the move is allowed is decided in the
        /// view model, not here.
        /// </summary>
        private void ButtonNext_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Next button clicked!");
            var viewModel = DataContext as InnerControlViewModel;
            if (viewModel != null)
            {
                viewModel.GoToNextUserControl();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
        }

        /// <summary>
        /// Both window handlers use the same view model as the page buttons; "parent windows" in
        /// the log text refers to that view model being unavailable.
        /// </summary>
        private void ButtonClose_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Close button clicked!");
            var mainViewModel = DataContext as InnerControlViewModel;
            if (mainViewModel != null)
            {
                mainViewModel.CloseUiAndExit();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get parent windows!");
        }

        private void ButtonMinimize_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Minimize button clicked!");
            var mainViewModel = DataContext as InnerControlViewModel;
            if (mainViewModel != null)
            {
                mainViewModel.MinimizeWindow();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get parent windows!");
        }

        /// <summary>
        /// Sets IsEnabled on the XAML-named BackButton directly; passing false greys the button out
        /// and stops it taking input.
        /// </summary>
        public void BackButtonEnabled(bool enabled)
        {
            BackButton.IsEnabled = enabled;
        }

        /// <summary>
        /// Same as BackButtonEnabled, but for NextButton.
        /// </summary>
        public void NextButtonEnabled(bool enabled)
        {
            NextButton.IsEnabled = enabled;
        }
	}
}
