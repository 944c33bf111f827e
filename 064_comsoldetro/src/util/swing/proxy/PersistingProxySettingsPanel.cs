/*
 * Extends the proxy settings panel so that confirming the form also saves the settings locally. ok
 * first lets the base class copy the field values into ProxySettings and hide the dialog. It then
 * prints a copy of the properties, without the password, to standard error and hands the full set
 * to the license manager for saving. An IOException from saving is printed and otherwise
 * swallowed, so the dialog still closes.
 */
using System;

namespace com.soldetro.util.swing.proxy
{
    [Serializable]
    internal class PersistingProxySettingsPanel : TSProxySettingsPanel
    {
        /// <summary>
        /// Dialog passed in at construction; the code here only stores it.
        /// </summary>
        internal TSProxySettingsDialog Owner;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics4()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PersistingProxySettingsPanel(TSProxySettingsDialog A_1, global::java.util.Properties A_2) : base(A_2)
        {
            this.Owner = A_1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void ok()
        {
            base.ok();
            // Clone so that removing the password changes only the printed copy, not the
            // properties saved right after.
            global::java.util.Properties printable = (global::java.util.Properties)this.ProxySettings.clone();
            printable.remove("proxyPassword");
            global::java.lang.System.err.println(printable);
            try
            {
                global::com.soldetro.licensing.TSILicenseManager.saveLocalProxySettings(this.ProxySettings);
            }
            catch (global::java.io.IOException ioe)
            {
                global::java.lang.Throwable.instancehelper_printStackTrace(ioe);
            }
        }

        static PersistingProxySettingsPanel()
        {
            TSProxySettingsPanel.InitializeStatics();
        }

        protected PersistingProxySettingsPanel(global::System.Runtime.Serialization.SerializationInfo A_1, global::System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
        {
        }
    }
}
