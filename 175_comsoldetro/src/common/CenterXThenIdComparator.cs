/*
 * Orders geometric objects left to right by the center X of their local bounds. Ties are broken by
 * ascending ID, so objects with the same center still get a fixed order.
 */
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
    internal class CenterXThenIdComparator : java.lang.Object, Comparator
    {
		internal BandSweepLine owner;

		internal CenterXThenIdComparator(BandSweepLine sweepLine)
		{
			owner = sweepLine;
		}

		public virtual int compare(object o1, object o2)
		{
			TSGeometricObject tsgeometricObject = (TSGeometricObject)o1;
			TSGeometricObject tsgeometricObject2 = (TSGeometricObject)o2;
			double centerX = tsgeometricObject.getLocalBounds().getCenterX();
			double centerX2 = tsgeometricObject2.getLocalBounds().getCenterX();
			if (centerX < centerX2)
			{
				return -1;
			}
			if (centerX > centerX2)
			{
				return 1;
			}
			// When centers are equal the ID decides. For example, two objects centered at x=5 with
			// IDs 3 and 7 compare as -1.
			if (tsgeometricObject.getID() < tsgeometricObject2.getID())
			{
				return -1;
			}
			if (tsgeometricObject.getID() > tsgeometricObject2.getID())
			{
				return 1;
			}
			// Returns 0 only when both the center X and the ID match.
			return 0;
		}

		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
