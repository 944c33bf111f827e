/*
 * A borderless panel that places its children in a single row of equal-width cells, with any
 * number of columns separated by TSUIFactory's horizontal gap.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using javax.swing;
using java.lang;
using java.awt;

namespace com.soldetro.util.swing.ui
{
	[Serializable]
	public class TSActionRowPanel : JPanel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureClassInitialized()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSActionRowPanel()
			: base(new GridLayout(1, 0, TSUIFactory.getHorizontalGap(), 0))
		{
			setBorder(null);
		}
	}
}
