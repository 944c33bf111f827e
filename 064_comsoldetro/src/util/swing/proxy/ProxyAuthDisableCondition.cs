/*
 * Disable rule for the proxy user name and password controls: they are disabled unless both the
 * use-proxy and the requires-authentication check boxes are ticked. Both boxes are reported as
 * triggers, so TSUIBindings.disableIf re-evaluates the rule when either one changes.
 */
using System;

namespace com.soldetro.util.swing.proxy
{
    internal class ProxyAuthDisableCondition : global::java.lang.Object, global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition
    {
        internal global::com.soldetro.util.swing.proxy.TSProxySettingsPanel Panel;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ProxyAuthDisableCondition(global::com.soldetro.util.swing.proxy.TSProxySettingsPanel A_1) : base()
        {
            this.Panel = A_1;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool ShouldDisable()
        {
            // E.g. proxy on and authentication off gives true, so the credentials stay disabled.
            return (!this.Panel.useProxyCheckBox.isSelected() || !this.Panel.passwordCheckBox.isSelected() ? 1 : 0) != 0;
        }

        public virtual global::javax.swing.JComponent[] Triggers()
        {
            return new global::javax.swing.JComponent[]
            {
                this.Panel.useProxyCheckBox, 
                this.Panel.passwordCheckBox
            };
        }
    }
}
