/*
 * Orders rectangles in ascending order by one edge coordinate, chosen by the side code given at
 * construction.
 */
using com.soldetro.drawing.geometry;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class RectSideComparer : Object, Comparator
	{
		internal int Side;

		internal EdgeBoundaryLayout Owner;

		internal RectSideComparer(EdgeBoundaryLayout layout, int side)
		{
			Owner = layout;
			Side = side;
		}

		public virtual int compare(object first, object second)
		{
			TSConstRect rect = (TSConstRect)first;
			TSConstRect rect2 = (TSConstRect)second;
			double value = 0.0;
			double value2 = 0.0;
			// Side 0 compares right edges, 1 left edges, 2 top edges and 3 bottom edges; any other
			// code leaves both values at zero, so every pair compares equal.
			if (Side == 0)
			{
				value = rect.getRight();
				value2 = rect2.getRight();
			}
			else if (Side == 1)
			{
				value = rect.getLeft();
				value2 = rect2.getLeft();
			}
			else if (Side == 2)
			{
				value = rect.getTop();
				value2 = rect2.getTop();
			}
			else if (Side == 3)
			{
				value = rect.getBottom();
				value2 = rect2.getBottom();
			}
			if (value < value2)
			{
				return -1;
			}
			if (value > value2)
			{
				return 1;
			}
			return 0;
		}

		bool Comparator.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
