/*
 * Modal dialog that asks for proxy credentials. The constructor stores the given properties, lets
 * the license manager fill them in, and then builds the window around a RememberingProxyLoginPanel
 * that receives that same properties object. Because the panel gets the reference held at
 * construction, a later setProperties changes only what getProperties returns, not the object the
 * panel was given.
 */
using System;
using System.ComponentModel;

namespace com.soldetro.util.swing.proxy
{
    [Serializable]
    public class TSProxyLoginDialog : global::javax.swing.JDialog
    {
        internal global::java.util.Properties settings;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxyLoginDialog(global::java.util.Properties p) : base()
        {
            this.settings = p;
            // Runs before initGUI, so p already holds the license manager's values when the panel
            // is created from it.
            global::com.soldetro.licensing.TSILicenseManager.setPropertiesFromLicenseManager(p);
            this.initGUI();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void initGUI()
        {
            this.setTitle("Web Proxy Server Login");
            this.setModal(true);
            RememberingProxyLoginPanel.EnsureClassInitialized3();
            this.add((global::java.awt.Component)new RememberingProxyLoginPanel(this, this.settings));
            this.pack();
            // Pins the packed size as the minimum so the dialog cannot shrink below its laid-out
            // contents; a null relative component centres it on screen.
            this.setMinimumSize(this.getSize());
            this.setLocationRelativeTo((global::java.awt.Component)null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxyLoginDialog() : this(new global::java.util.Properties())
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

        protected TSProxyLoginDialog(global::System.Runtime.Serialization.SerializationInfo A_1, global::System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
        {
        }
    }
}
