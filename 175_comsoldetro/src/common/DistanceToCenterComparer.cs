/*
 * Sorts TSDNode objects from farthest to nearest relative to a fixed center. It compares squared
 * distances of the nodes' local centers, so no square root is needed.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	internal class DistanceToCenterComparer : java.lang.Object, java.util.Comparator
	{
		internal NodeLayoutInfo Center;

		internal RadialLayout Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DistanceToCenterComparer(RadialLayout owner, NodeLayoutInfo center)
		{
			this.Owner = owner;
			this.Center = center;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			TSDNode node1 = (TSDNode)first;
			TSDNode node2 = (TSDNode)second;
			double dx = node1.getLocalCenterX() - Center.GetX();
			double dy = node1.getLocalCenterY() - Center.GetY();
			double dx2 = node2.getLocalCenterX() - Center.GetX();
			double dy2 = node2.getLocalCenterY() - Center.GetY();
			double size = dx * dx + dy * dy;
			double size2 = dx2 * dx2 + dy2 * dy2;
			// A nearer first node returns 1 and sorts after: squared distances 4 and 9 give 1, and
			// equal distances give 0.
			if (size < size2)
			{
				return 1;
			}
			if (size > size2)
			{
				return -1;
			}
			return 0;
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
