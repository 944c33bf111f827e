/*
 * Orders two hierarchy nodes by the depths of the branches that lead to them from their common
 * ancestor.
 */
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	internal sealed class TreeOrderComparer : java.lang.Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TreeOrderComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object a, object b)
		{
			HierarchyNode first = (HierarchyNode)a;
			HierarchyNode second = (HierarchyNode)b;
			if (first != second)
			{
				HierarchyNode ancestor = HierarchyNode.FindCommonAncestor(first, second);
				// Returns 0 for the same node, when one node is an ancestor of the other, or when
				// the two branch nodes have equal depth. Otherwise each node climbs to the child
				// of the common ancestor on its path; with no common ancestor, both climb to their
				// roots.
				if (ancestor != first && ancestor != second)
				{
					while (first.GetParent() != ancestor)
					{
						first = first.GetParent();
					}
					while (second.GetParent() != ancestor)
					{
						second = second.GetParent();
					}
					if (first.GetDepth() < second.GetDepth())
					{
						return -1;
					}
					if (first.GetDepth() > second.GetDepth())
					{
						return 1;
					}
				}
			}
			return 0;
		}

		bool Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
