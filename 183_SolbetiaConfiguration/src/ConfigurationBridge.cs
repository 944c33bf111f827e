/*
 * Shows the configuration window as a modal dialog owned by the host process's main window, and
 * reads and enforces the discovery engine defaults. Each engine method loads its own
 * SolbetiaDiscoveryModel through GetSolbetiaDiscoveryModel. When the static IsNextGenOnly flag is
 * set, they switch the defaults to the next-gen engine before saving. VerifyNDEngine saves on
 * every call, while VerifyNDEngineOnLoad saves only after warning the user.
 */
using System.Windows.Forms;

namespace Solbetia.Configuration
{
    using System.Windows.Interop;

    using DxAPI;
    using global::Solbetia.Configuration.Models;
    using global::Solbetia.Configuration.View;
    using global::Solbetia.Configuration.ViewModel;
    using JalreTix;

    public class ConfigurationBridge
    {
        /// <summary>
        /// Returns OK only when ShowDialog returns true. A false or null result, or any exception,
        /// which is logged with its message, stack trace and inner exception, yields Cancel.
        /// </summary>
        public static DialogResult InvokeConfigurationDialog()
        {
            var vm = new MainWindowVm();
            var window = new MainWindow();
            try
            {
                var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                // A WPF Window cannot take a Win32 handle as its Owner, so WindowInteropHelper
                // attaches the host's main window handle as owner.
                new WindowInteropHelper(window).Owner = currentProcess.MainWindowHandle;

                var showDialog = window.ShowDialog();
                if (showDialog == true)
                {
                    return DialogResult.OK;
                }
            }
            catch (System.Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
            }            
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Each call builds and loads a new model, so callers never share an instance, and changes
        /// persist only through Save.
        /// </summary>
        public static SolbetiaDiscoveryModel GetSolbetiaDiscoveryModel()
        {
            SolbetiaDiscoveryModel model = new SolbetiaDiscoveryModel();
            model.Load();

            return model;
        }

        /// <summary>
        /// checks Engines available
        /// </summary>
        /// <returns>True if Legacy Engine is Available</returns>
        public static bool IsLegacyAllowed()
        {
            return !SolbetiaDiscoveryModel.IsNextGenOnly;
        }

        /// <summary>
        /// verifies that either Next gen or Legacy engine is available if not will default to Next Gen
        /// </summary>
        public static bool VerifyNDEngine(ref int engineType)
        {
            engineType = 0;

            var model = GetSolbetiaDiscoveryModel();

            // In next-gen-only mode the defaults are forced before saving, so the saved state
            // never names legacy as the default there.
            if (SolbetiaDiscoveryModel.IsNextGenOnly)
            {
                model.IsNextGenEngineDefault = true;
                model.IsLegacyEngineDefault = false;
            }

            model.Save();

            // Legacy default with IsNextGenOnly false gives 1. Every other case, including
            // next-gen-only mode, gives 2.
            if (model.IsLegacyEngineDefault)
                engineType = 1;
            else
                engineType = 2;

            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// verifies that LE engine is not selected, if see and if NextGen not selected it forces a change to selected NextGenEngine
        /// </summary>
        public static void VerifyNDEngineOnLoad()
        {
            var model = GetSolbetiaDiscoveryModel();

            // Warns and resets only when next-gen-only mode is on and legacy is still the saved
            // default; otherwise nothing is shown or saved.
            if (SolbetiaDiscoveryModel.IsNextGenOnly && model.IsLegacyEngineDefault)
            {
                string message = "Please note that the Solbetia Legacy Discovery engine has reached End-of-Life. However, you can import any legacy-based network walk file (ending in .ndr) into a new DesignXpert Project. Click OK to close this message.";

                var hWnd = Application.ActiveApplication.MainWindowHandle;

                System.Windows.Forms.MessageBox.Show(System.Windows.Forms.NativeWindow.FromHandle(hWnd), message, "Solbetia DesignXpert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                model.IsNextGenEngineDefault = true;
                model.IsLegacyEngineDefault = false;
                model.Save();
            }
        }
    }
}
