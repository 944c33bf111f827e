/*
 * Orders points lexicographically, first by x and then by y.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public class PointXYComparator : global::java.lang.Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			TSConstPoint tSConstPoint = (TSConstPoint)obj1;
			TSConstPoint tSConstPoint2 = (TSConstPoint)obj2;
			// Example: (1,5) comes before (2,0) because x decides first. (1,2) comes before (1,3)
			// because equal x values fall through to y.
			if (tSConstPoint.getX() < tSConstPoint2.getX() || (tSConstPoint.getX() == tSConstPoint2.getX() && tSConstPoint.getY() < tSConstPoint2.getY()))
			{
				return -1;
			}
			if (tSConstPoint.getX() == tSConstPoint2.getX() && tSConstPoint.getY() == tSConstPoint2.getY())
			{
				return 0;
			}
			return 1;
		}

		bool Comparator.equals(object a)
		{
			return global::java.lang.Object.instancehelper_equals(this, a);
		}
	}
}
