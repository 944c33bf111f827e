/*
 * Modal window for editing web connection settings. The constructor fills the given properties
 * first from the license manager and then from locally saved proxy settings. initGUI then wraps
 * them in a PersistingProxySettingsPanel that writes them back on OK, and a subclass can supply a
 * different panel by overriding newProxySettingsPanel. main runs a password encoding self-test,
 * sets the licensing user, starts licensing and then runs the proxy and license check in
 * TSProxyUtils.
 */
using System;
using System.ComponentModel;

namespace com.soldetro.util.swing.proxy
{
    [Serializable]
    public class TSProxySettingsDialog : global::javax.swing.JDialog
    {
        internal global::java.util.Properties settings;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxySettingsDialog(global::java.util.Properties p) : base((global::java.awt.Frame)null)
        {
            this.settings = p;
            // Local settings are read second, after the license manager's values, and both happen
            // before initGUI builds the panel from p.
            global::com.soldetro.licensing.TSILicenseManager.setPropertiesFromLicenseManager(p);
            global::com.soldetro.licensing.TSILicenseManager.readLocalProxySettings(p);
            this.initGUI();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void initGUI()
        {
            this.setTitle("Web Connection Settings");
            this.setModal(true);
            // Goes through the virtual factory method, so an override decides which panel is
            // shown.
            this.add(this.newProxySettingsPanel());
            this.pack();
            this.setMinimumSize(this.getSize());
            this.setLocationRelativeTo((global::java.awt.Component)null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual global::javax.swing.JPanel newProxySettingsPanel()
        {
            PersistingProxySettingsPanel.InitializeStatics4();
            return new global::com.soldetro.util.swing.proxy.PersistingProxySettingsPanel(this, this.settings);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxySettingsDialog() : this(new global::java.util.Properties())
        {
        }

        public virtual global::java.util.Properties getProperties()
        {
            return this.settings;
        }

        public virtual void setProperties(global::java.util.Properties p)
        {
            this.settings = p;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void main(string[] strarr)
        {
            global::java.lang.System.err.println(new global::java.lang.StringBuilder().append("Test that password encoding works: ").append(global::com.soldetro.licensing.TSILicenseManager.testPasswordEncDec()).toString());
            // Sets the licensing user from the JVM user.name property, then initialises licensing,
            // before the check that may show the login and settings dialogs.
            global::com.soldetro.licensing.TSLicenseManager.setUserName(global::java.lang.System.getProperty("user.name"));
            global::com.soldetro.licensing.TSLicenseManager.initTSSLicensing();
            global::com.soldetro.util.swing.proxy.TSProxyUtils.allowLocalProxyConfiguration();
        }

        protected TSProxySettingsDialog(global::System.Runtime.Serialization.SerializationInfo A_1, global::System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
        {
        }
    }
}
