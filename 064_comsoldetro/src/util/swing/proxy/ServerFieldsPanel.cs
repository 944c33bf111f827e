/*
 * Plain panel that holds the server field, a colon and the port field on one row of the proxy
 * settings form; it stores its owning panel and reports the full given height as its baseline.
 */
using System;

namespace com.soldetro.util.swing.proxy
{
    [Serializable]
    internal class ServerFieldsPanel : global::javax.swing.JPanel
    {
        internal TSProxySettingsPanel OwnerPanel;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ServerFieldsPanel(TSProxySettingsPanel A_1) : base()
        {
            this.OwnerPanel = A_1;
        }

        public override int getBaseline(int width, int height)
        {
            // The baseline is the bottom edge, for any width.
            return height;
        }

        protected ServerFieldsPanel(global::System.Runtime.Serialization.SerializationInfo A_1, global::System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
        {
        }
    }
}
