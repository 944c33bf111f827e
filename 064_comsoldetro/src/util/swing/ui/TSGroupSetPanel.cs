/*
 * Panel that lays out its children with TSGroupSetLayoutManager inside an empty border, one
 * horizontal gap wide on the left, bottom and right and 0 on top. addBreak appends a horizontal
 * glue component as an ordinary child.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using javax.swing;
using javax.swing.border;

namespace com.soldetro.util.swing.@ui
{
	[Serializable]
	public class TSGroupSetPanel : JPanel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGroupSetPanel()
			: base((LayoutManager)new TSGroupSetLayoutManager())
		{
			int horizontalGap = TSUIFactory.getHorizontalGap();
			setBorder(BorderFactory.createEmptyBorder(0, horizontalGap, horizontalGap, horizontalGap));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addBreak()
		{
			add(Box.createHorizontalGlue());
		}

		[HideFromJava]
		protected TSGroupSetPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
