/*
 * Compares two nodes for a SugiyamaLayout by the value that the host's layout result holds for
 * each. Both values are looked up through SugiyamaLayout.GetLayoutResult on the stored host, and
 * their difference goes to GetSign.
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
	internal class NodeDistanceComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SugiyamaLayout NodeSortHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeDistanceComparer(SugiyamaLayout host)
			: base()
		{
			this.NodeSortHost = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			// Each argument is cast to TSDNode and then viewed as TSNode for the lookup, so an
			// argument that is not a TSDNode throws.
			double firstDistance = SugiyamaLayout.GetLayoutResult(this.NodeSortHost).GetValue((com.soldetro.graph.TSNode)(com.soldetro.drawing.TSDNode)first);
			double secondDistance = SugiyamaLayout.GetLayoutResult(this.NodeSortHost).GetValue((com.soldetro.graph.TSNode)(com.soldetro.drawing.TSDNode)second);
			// Values 1.5 and 4.0 pass -2.5 to GetSign.
			return SugiyamaLayout.GetSign(firstDistance - secondDistance);
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
