/*
 * Compares two LayoutNode objects for a SugiyamaLayout by rank: the difference of their ranks,
 * first minus second, goes to SugiyamaLayout.GetSign, and its value is the result.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.SugiyamaLayout", "D", "()V")]
	[SourceFile(null)]
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, default(Modifiers))]
	internal class MetricComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SugiyamaLayout MetricSortHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MetricComparer(SugiyamaLayout host)
			: base()
		{
			this.MetricSortHost = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			// Both arguments must be LayoutNode or the casts throw; for ranks 2 and 5 the value
			// passed is -3.
			return SugiyamaLayout.GetSign(((LayoutNode)first).GetRank() - ((LayoutNode)second).GetRank());
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
