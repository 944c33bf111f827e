/*
 * A panel that stacks its children in a single column of equal-sized cells. The vertical spacing
 * between cells is the gap reported by TSUIFactory.getHorizontalGap. The panel's border is
 * cleared.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	public class TSActionColumnPanel : global::javax.swing.JPanel
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		/// <summary>
		/// A GridLayout with 0 rows and 1 column adds a row per child. Each cell takes the full
		/// width, and every cell is sized to the largest child.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSActionColumnPanel() : base((global::java.awt.LayoutManager) new global::java.awt.GridLayout(0, 1, 0, global::com.soldetro.util.swing.ui.TSUIFactory.getHorizontalGap()))
		{
			// Clears any border on the panel so that only the grid cells take up space.
			this.setBorder((global::javax.swing.border.Border) null);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSActionColumnPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}

#pragma warning restore 1591
