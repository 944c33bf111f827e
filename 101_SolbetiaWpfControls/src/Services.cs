/*
 * Shows a modal validation-error dialog for a URL, owned by the host's main window, and can record
 * the user's opt-out in the XML configuration.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using Solbetia.WpfControls.ViewModels.Services;
using Solbetia.WpfControls.Views.Services;
using ZenraFen;

namespace Solbetia.WpfControls
{
    public class Services
    {
        public static void InvokeValidationErrorDialog(string url, bool bDontShowAgain = true)
        {
            // The view model receives the negated flag, so a call with the default true passes
            // false.
            ValidationErrorVm validationError = new ValidationErrorVm(url, !bDontShowAgain); 
            ValidationErrorWindow validationWindow = new ValidationErrorWindow(validationError);

            var helper = new WindowInteropHelper(validationWindow);
            helper.Owner = Process.GetCurrentProcess().MainWindowHandle;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            validationWindow.ShowDialog();

            // Only when the caller passed false and the user then set DontShowAgain is
            // PARAM_SHOW_SERVICE_VALIDATION_ERROR written as "true" in the main configuration
            // group.
            if(!bDontShowAgain)
            {
                if (validationError.DontShowAgain)
                    XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.XML_CONFIG_GROUP_MAIN, CONFIGURATION_PARAMS.PARAM_SHOW_SERVICE_VALIDATION_ERROR, "true");
            }
        }
    }
}
