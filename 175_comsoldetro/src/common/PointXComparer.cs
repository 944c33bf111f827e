/*
 * Compares two TSPoint objects for a SugiyamaLayout by x coordinate alone, passing the difference
 * of the x values, first minus second, to SugiyamaLayout.GetSign.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.SugiyamaLayout", null, null)]
	[SourceFile(null)]
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, default(Modifiers))]
	internal class PointXComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SugiyamaLayout SortHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointXComparer(SugiyamaLayout host)
			: base()
		{
			this.SortHost = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			// Points with equal x but different y give a zero difference, so y never affects the
			// result; x values 7 and 3 pass 4.
			return SugiyamaLayout.GetSign(((com.soldetro.drawing.geometry.TSPoint)first).getX() - ((com.soldetro.drawing.geometry.TSPoint)second).getX());
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
