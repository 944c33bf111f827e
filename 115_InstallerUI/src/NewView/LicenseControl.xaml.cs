/*
 * License page that drives the view model's NextButtonEnabled from the agree radio button. The
 * Checked handler enables Next only when the radio button that raised the event is
 * RadioButtonAgree, so any other radio button wired to this handler disables it. When a new
 * LicenseControlViewModel arrives as DataContext, its NextButtonEnabled is synced to the agree
 * button's current state, so the new view model does not keep a stale value. Exceptions from
 * either handler are logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    /// <summary>
    /// Interaction logic for LicenseControl.xaml
    /// </summary>
    public partial class LicenseControl : UserControl
    {
        public LicenseControl()
        {
            InitializeComponent();
        }

        private void RadioButtonAgree_OnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var radioButton = sender as RadioButton;
                if (radioButton == null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                        "RadioButtonAgree_OnChecked unknown radion button!");
                    return;
                }

                var viewModel = DataContext as LicenseControlViewModel;
                if (viewModel == null)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                        "Could not get view model!");
                    return;
                }

                // Buttons are matched by their Name. For example, checking the agree button gives
                // true and enables Next, while checking a sibling button such as a decline option
                // gives false and disables it.
                var curValue = radioButton.Name == RadioButtonAgree.Name;
                viewModel.NextButtonEnabled = curValue;
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to set Next button enables state. <Exception = {0}>", ex);
            }
        }

        private void LicenseControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // A null new value means the DataContext was cleared, so there is no view model to
                // update.
                if (e.NewValue != null)
                {
                    var licenseControlViewModel = e.NewValue as LicenseControlViewModel;
                    if (licenseControlViewModel == null) return;
                    // IsChecked is a nullable bool; in the indeterminate null state, the view
                    // model's flag is left as it was.
                    if (RadioButtonAgree.IsChecked != null)
                        licenseControlViewModel.NextButtonEnabled =
                            (bool)RadioButtonAgree.IsChecked;
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception on datacontext change. <Exception = {0}>", 
                    ex);
            }
            
        }

        
    }
}
