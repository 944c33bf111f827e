/*
 * Code-behind that starts the install or uninstall work when the progress page appears. It locks
 * the wizard's Back, Next and Close buttons, then calls StartProgressAction on its
 * ProgressControlViewModel. When the page is hidden, only Close is re-enabled and Back and Next
 * stay as they were. A missing view model and any exception are logged, not thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    public partial class ProgressControl
    {
        public ProgressControl()
        {
            InitializeComponent();
        }

        private void ProgressControl_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var viewModel = DataContext as ProgressControlViewModel;

                // Without a view model nothing starts and the buttons keep their current state.
                if (viewModel == null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model - cant start install or uninstall action and disable/enable buttons!");
                    return;
                }

                if ((bool)e.NewValue)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Progress control is now visible! (disabling buttons + starting engine action)");

                    // The buttons are switched off before the action starts so the user cannot
                    // leave or close the wizard while it runs.
                    viewModel.BackButtonEnabled = false;
                    viewModel.NextButtonEnabled = false;
                    viewModel.CloseButtonEnabled = false;

                    viewModel.StartProgressAction();
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Progress control is now NOT visible! (Restoring close button enable state)");
                    viewModel.CloseButtonEnabled = true;
                }
            }
            catch (Exception exp)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to start install/uninstall process. <Exception = {0}>", exp);
            }
        }
    }
}
