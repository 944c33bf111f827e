/*
 * First wizard page, with start, minimize and close buttons that each forward to the
 * StartControlViewModel found in the DataContext. Start moves to the next page through
 * GoToNextUserControl inside a try block, so an exception thrown during navigation is logged
 * rather than escaping the event. Minimize and close call MinimizeWindow and CloseUiAndExit
 * without a try block. A missing view model only produces an error log. These buttons use Click
 * rather than the preview mouse events used on other pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{

    /// <summary>
    /// Interaction logic for StartControl.xaml
    /// </summary>
    public partial class StartControl : UserControl
    {
        public StartControl()
        {
            InitializeComponent();
        }

        private void ButtonMinimize_OnClick(object sender, RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Minimize button clicked!");
            var viewModel = DataContext as StartControlViewModel;
            if (viewModel != null)
            {
                viewModel.MinimizeWindow();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
        }

        /// <summary>
        /// The click is logged before the view model lookup, so the log shows the click even when
        /// the lookup fails.
        /// </summary>
        private void StartButton_OnClick(object sender, RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Start button clicked!");
            try
            {
                var viewModel = DataContext as StartControlViewModel;
                if (viewModel == null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                    return;
                }
                // Which page comes next is decided by the view model.
                viewModel.GoToNextUserControl();
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while clicked start button. Exception = {0}", ex);
            }
        }

        /// <summary>
        /// Ending the UI is delegated entirely to the view model's CloseUiAndExit.
        /// </summary>
        private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Close button clicked!");
            var viewModel = DataContext as StartControlViewModel;
            if (viewModel != null)
            {
                viewModel.CloseUiAndExit();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
        }
    }
}
