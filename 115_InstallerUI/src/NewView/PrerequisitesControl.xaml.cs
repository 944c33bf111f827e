/*
 * Code-behind for the prerequisites page that forwards visibility changes and button clicks to the
 * PrerequisitesControlViewModel held in DataContext. Each time the page becomes visible, it shows
 * the refresh button and asks the view model to check prerequisites under a wait cursor; when the
 * page is hidden, it hides the button. Download buttons carry their target in Content and open it
 * through the shell. The handlers log failures through the wizard's static logger instead of
 * letting exceptions escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    public partial class PrerequisitesControl
    {
        public PrerequisitesControl()
        {
            InitializeComponent();
        }

        private void DownloadButton_OnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Download button pressed!");

            try
            {
                // The clicked button's Content doubles as the address to open, so the XAML must
                // put the link text there.
                var button = sender as Button;

                if (button != null && button.Content != null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Starting to open URI: {0}", button.Content);
                    // Process.Start with a single string goes through the shell, so a web address
                    // opens in the default browser.
                    System.Diagnostics.Process.Start(button.Content.ToString());
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Button or Button URI is null. <Button = {0}> <Uri = {1}>", button, button != null ? button.Content : null);
                }
            }
            catch (Exception exp)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to open link. <Exception = {0}>", exp);
            }
        }

        private void CheckPrerequisites()
        {
            // The previous override is saved so it is restored afterwards rather than cleared.
            Cursor oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                var viewModel = DataContext as PrerequisitesControlViewModel;

                if (viewModel != null)
                {
                    viewModel.CheckPrerequisitesRequested();
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get datacontext! (Can't check prerequisites)");
                }
            }
            catch (Exception exp)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying ot refresh prerequisites grid. <Exception = {0}>", exp);
            }

            // This sits after the try/catch, so the cursor is restored even when the check throws,
            // because every exception is caught above.
            Mouse.OverrideCursor = oldCursor;
        }

        private void PrerequisitesControl_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed; the null check guards the cast, and any value other than
            // true hides the button.
            if (e.NewValue != null && (bool)e.NewValue)
            {
                ShowRefreshButton(true);
                CheckPrerequisites();
            }
            else
            {
                ShowRefreshButton(false);
            }
        }

        private void ShowRefreshButton(bool showButton)
        {
            try
            {
                var viewModel = DataContext as PrerequisitesControlViewModel;

                if (viewModel != null)
                {
                    viewModel.RefreshButtonVisible = showButton;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get datacontext! (Can't turn off refresh button visibility)");
                }
            }
            catch (Exception exp)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying ot refresh prerequisites grid. <Exception = {0}>", exp);
            }
        }
    }
}
