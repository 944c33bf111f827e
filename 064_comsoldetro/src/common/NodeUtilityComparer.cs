/*
 * Sorts TSNode objects in ascending order of their utility object, which must be a
 * java.lang.Double. Ties are broken by node ID, so two nodes compare as equal only when their
 * utility and ID both match.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.EdgeFlowRouter", null, null)]
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[InnerClass(null, Modifiers.Static)]
	[SourceFile(null)]
	internal sealed class NodeUtilityComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeUtilityComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object obj, object obj1)
		{
			TSNode node = (TSNode)obj;
			TSNode other = (TSNode)obj1;
			// The cast needs the utility object to be a java.lang.Double; any other type throws
			// ClassCastException.
			double utility = (double)((java.lang.Double)node.getUtilityObject()).doubleValue();
			double otherUtility = (double)((java.lang.Double)other.getUtilityObject()).doubleValue();
			int result;
			if (utility > otherUtility)
			{
				result = 1;
			}
			else if (utility < otherUtility)
			{
				result = -1;
			}
			else if (node.getID() > other.getID())
			{
				result = 1;
			}
			else if (node.getID() < other.getID())
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		// Comparator equality is the inherited Object equality.
		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
