/*
 * Orders graph nodes by the Double user object, largest first, and LayerOrderer uses it for its
 * sink heap, so that heap's top is the highest average position. Nulls are not reversed: a
 * null-valued node still sorts before any node with a value.
 */
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.eu", null, null)]
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, Modifiers.Static)]
	internal sealed class DescendingValueComparer : java.lang.Object, Comparator
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DescendingValueComparer()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int compare(object a, object b)
		{
			TSNode firstNode = (TSNode) a;
			TSNode secondNode = (TSNode) b;
			Double firstValue = (Double) ((PrinoVanObject) firstNode).getUserObject();
			Double secondValue = (Double) ((PrinoVanObject) secondNode).getUserObject();
			if (firstValue == null)
			{
				if (secondValue == null)
				{
					return 0;
				}
				return -1;
			}
			if (secondValue == null)
			{
				return 1;
			}
			// Swapping the operands reverses the order: 0.2 against 0.7 gives a positive result,
			// so the 0.7 node comes first.
			return secondValue.compareTo(firstValue);
		}

		[HideFromJava]
		bool Comparator.equals(object a)
		{
			return java.lang.Object.instancehelper_equals(this, a);
		}
	}
}
