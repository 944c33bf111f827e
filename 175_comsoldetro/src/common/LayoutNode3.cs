/*
 * Abstract hierarchy node that adds position, index, rank, degree, bounds edges and a Reset hook
 * for subclasses. Its static constructor calls HierarchyNode.InitializeStatics, which forces
 * HierarchyNode's static constructor to run so the shared comparators exist first.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public abstract class LayoutNode3 : HierarchyNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void ResetCounters()
		{
		}

		public abstract double GetCenterX();

		public abstract double GetCenterY();

		public abstract int GetIndex();

		public abstract int GetRank();

		public abstract LinkedEdge GetBoundsX();

		public abstract LinkedEdge GetBoundsY();

		public abstract void Reset();

		public abstract int GetDegree();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutNode3()
		{
		}

		static LayoutNode3()
		{
			HierarchyNode.InitializeStatics();
		}
	}
}
