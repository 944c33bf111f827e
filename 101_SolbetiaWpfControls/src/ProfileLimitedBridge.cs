/*
 * Shows a notice about a limited license and uses the existence of a data file as the marker that
 * the user chose not to see it again.
 */
using System.Diagnostics;
using Solbetia.WpfControls.ViewModels.ProfileLimited;
using Solbetia.WpfControls.Views.ProfileLimited;
using System.Windows.Interop;
using System.IO;
using Newtonsoft.Json;

namespace Solbetia.WpfControls
{
    public class ProfileLimitedBridge
    {
        public static bool InvokeMsgDlg(string dataFileName, string msg)
        {
            // While the marker file exists nothing is shown; the method returns true in every
            // case.
            if (!File.Exists(dataFileName))
            {
                // A null or empty msg is replaced by a built-in default text.
                if (string.IsNullOrEmpty(msg))
                {
                    msg = "Your license supports only Discovery features. As such other features that you might have used in DesignXpert are now disabled. In case you need to open those features please contact support@vendor.example.";
                }

                ProfileLimitedMsgVm vm = new ProfileLimitedMsgVm()
                {
                    MessageText = msg,
                };

                var view = new ProfileLimitedMsgView { DataContext = vm };

                var helper = new WindowInteropHelper(view);
                // The dialog is owned by the process's main window handle, so it stays in front of
                // the host.
                helper.Owner = Process.GetCurrentProcess().MainWindowHandle;
                view.ShowDialog();

                if (vm.NotShowAgain)
                {
                    // The whole view model is written as JSON; after that, the file's presence
                    // alone suppresses later calls.
                    string serializedData = JsonConvert.SerializeObject(vm);
                    File.WriteAllText(dataFileName, serializedData);
                }
            }

            return true;
        }
    }
}
