/*
 * Turns on the Next and Back buttons of the CloseDx page's view model once the control becomes
 * visible. The visibility handler reads the DataContext as a CloseDxViewModel, logs an error and
 * returns if it is not one, and catches any exception so that a failure only produces a log entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    /// <summary>
    /// Interaction logic for CloseDxControl.xaml
    /// </summary>
    public partial class CloseDxControl : UserControl
    {
        public CloseDxControl()
        {
            InitializeComponent();
        }

        private void CloseDxControl_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var vm = DataContext as CloseDxViewModel;
                if (vm == null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                        "Failed to get view model - cant enable Next/Back buttons!");
                    return;
                }

                // The event's new value is the control's new IsVisible state. A false value, when
                // the control is hidden, leaves both buttons exactly as they were, since nothing
                // here disables them.
                var curState = (bool) e.NewValue;
                if (curState)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose,
                        "CloseDx control is now visible! (Enabling Next/Back buttons)");
                    vm.BackButtonEnabled = true;
                    vm.NextButtonEnabled = true;
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to enable buttons on CloseDx visibility. " +
                    "<Exception = {0}>", ex);
            }
        }
    }
}
