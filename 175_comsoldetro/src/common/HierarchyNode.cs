/*
 * Base node of a parent-linked tree that stores a depth set by callers and a mark flag used only
 * while searching for a common ancestor. Depth is never derived from the parent links, and
 * SetParent leaves it unchanged. The static constructor creates the three shared comparators:
 * Ascending and Descending by depth, and TreeOrder by branch under a common ancestor.
 */
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	public abstract class HierarchyNode : java.lang.Object
	{
		private int depth;

		private bool marked;

		internal HierarchyNode parent;

		internal static Comparator Ascending;

		public static Comparator Descending;

		public static Comparator TreeOrder;

		internal object Tag;

		internal int GetDepth()
		{
			return depth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static HierarchyNode FindCommonAncestor(HierarchyNode first, HierarchyNode second)
		{
			return first.CommonAncestorWith(second);
		}

		protected internal abstract double GetWeight();

		protected internal abstract Orientation GetGroup();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		public HierarchyNode GetParent()
		{
			return parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetMarkOnPath(bool value)
		{
			for (HierarchyNode node = this; node != null; node = node.GetParent())
			{
				node.marked = value;
			}
		}

		/// <summary>
		/// Marks every node from other up to its root, climbs from this node to the first marked
		/// one and then clears those marks, so marks are false between calls. Returns null when the
		/// two nodes share no root, and returns this when it is an ancestor of other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private HierarchyNode CommonAncestorWith(HierarchyNode other)
		{
			HierarchyNode node = this;
			other.SetMarkOnPath(true);
			while (node != null && !node.marked)
			{
				node = node.GetParent();
			}
			other.SetMarkOnPath(false);
			return node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal HierarchyNode()
		{
		}

		/// <summary>
		/// Returns the node on this node's path, this included, whose parent is ancestor. It
		/// returns null when ancestor is not above this, and returns the root when ancestor is
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HierarchyNode FindNextAlongPath(HierarchyNode ancestor)
		{
			HierarchyNode node = this;
			while (node != null && node.GetParent() != ancestor)
			{
				node = node.GetParent();
			}
			return node;
		}

		internal void SetParent(HierarchyNode node)
		{
			this.parent = node;
		}

		public void SetDepth(int i)
		{
			depth = i;
		}

		public void IncrementDepth()
		{
			depth++;
		}

		public void DecrementDepth()
		{
			depth--;
		}

		static HierarchyNode()
		{
			Ascending = new AscendingLevelComparer();
			Descending = new DescendingLevelComparer();
			TreeOrder = new TreeOrderComparer();
		}
	}
}
