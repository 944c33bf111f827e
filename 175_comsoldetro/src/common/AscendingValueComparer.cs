/*
 * Orders graph nodes by the Double held as each node's user object, smallest first, and
 * LayerOrderer uses it for its source heap, so that heap's top is the lowest average position. A
 * node whose value is null sorts before any node with a value, and two null values compare equal.
 */
using IKVM.Attributes;

namespace com.soldetro.common
{
    [InnerClass(null, Modifiers.Static)]
    [SourceFile(null)]
    [EnclosingMethod("com.soldetro.common.eu", null, null)]
    [Implements(new string[] { "java.util.Comparator" })]
    internal sealed class AscendingValueComparer : 
        global::java.lang.Object,
        java.util.Comparator
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal AscendingValueComparer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int compare(object a, object b)
		{
			com.soldetro.graph.TSNode firstNode = (com.soldetro.graph.TSNode) a;
			com.soldetro.graph.TSNode secondNode = (com.soldetro.graph.TSNode) b;
			java.lang.Double firstValue = (java.lang.Double) ((com.soldetro.graph.PrinoVanObject) firstNode).getUserObject();
			java.lang.Double secondValue = (java.lang.Double) ((com.soldetro.graph.PrinoVanObject) secondNode).getUserObject();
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
			// Example: values 0.2 and 0.7 give a negative result, so the 0.2 node comes first.
			return firstValue.compareTo(secondValue);
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object a)
		{
			return java.lang.Object.instancehelper_equals(this, a);
		}
	}
}
