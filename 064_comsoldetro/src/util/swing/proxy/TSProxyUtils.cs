/*
 * Startup check of proxy and license state. If the license manager reports that the proxy needs
 * authentication that is not yet set up, a modal login dialog is shown first. Then the BASE
 * feature license is checked. If that check does not succeed for any reason, the connection
 * settings dialog is shown and the process exits once it closes, so the caller only continues past
 * this method when licensed.
 */
using System;
using System.Runtime;

namespace com.soldetro.util.swing.proxy
{
    public class TSProxyUtils : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void allowLocalProxyConfiguration()
        {
            if (global::com.soldetro.licensing.TSLicenseManager.isProxyUseAuthentication() && !global::com.soldetro.licensing.TSLicenseManager.isProxyAuthenticationInitialized())
            {
                global::com.soldetro.util.swing.proxy.TSProxyLoginDialog tsplda = new global::com.soldetro.util.swing.proxy.TSProxyLoginDialog();
                TSSoldeTroApplications.setIcon(tsplda);
                tsplda.setVisible(true);
            }
            bool licensed = false;
            try
            {
                global::com.soldetro.licensing.TSLicenseManager.checkLicenseException(new global::com.soldetro.licensing.TSFeatureID("BASE"), true);
                licensed = true;
            }
            catch (global::System.Exception _ex)
            {
                // A mapped Java exception produces an error box; anything that does not map is
                // rethrown, but the finally block still shows the settings dialog and exits first.
                global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(_ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                global::com.soldetro.util.swing.ui.TSUIFactory.showErrorMessage(null, ex.getMessage() + "\n" + "Check the web connection settings, and run the application again.", "Cannot Reach License Server");
            }
            finally
            {
                if (!licensed)
                {
                    global::com.soldetro.util.swing.proxy.TSProxySettingsDialog tspsd = new global::com.soldetro.util.swing.proxy.TSProxySettingsDialog();
                    TSSoldeTroApplications.setIcon(tspsd);
                    tspsd.setModal(true);
                    tspsd.setVisible(true);
                    // The process stops after the dialog closes, whatever was entered; the error
                    // text above tells the user to run the application again.
                    global::java.lang.System.exit(0);
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxyUtils() : base()
        {
        }
    }
}
