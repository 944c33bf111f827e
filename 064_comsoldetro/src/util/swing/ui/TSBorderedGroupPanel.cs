/*
 * A panel with a BorderLayout and a titled border. The constructor argument is treated as a key
 * for TSMessage.getString, not as display text.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	public class TSBorderedGroupPanel : global::javax.swing.JPanel
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSBorderedGroupPanel(string str) : base((global::java.awt.LayoutManager) new global::java.awt.BorderLayout())
		{
			// The caption is looked up once here, and the border keeps that resolved string
			// afterwards.
			global::javax.swing.border.TitledBorder titledBorder = global::javax.swing.BorderFactory.createTitledBorder(global::com.soldetro.util.swing.locale.TSMessage.getString(str));
			this.setBorder((global::javax.swing.border.Border) titledBorder);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSBorderedGroupPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}

#pragma warning restore 1591
