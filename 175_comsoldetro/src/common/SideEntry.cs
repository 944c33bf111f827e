/*
 * Represents one vertical side of a rectangle as an interval over the rectangle's bottom-to-top
 * range, plus that side's x coordinate. Entries order by that coordinate.
 */
namespace com.soldetro.common
{
	using System;

	using TSConstRect = com.soldetro.drawing.geometry.TSConstRect;

	internal class SideEntry:Interval2, java.lang.Comparable, System.IComparable
	{
		private TSConstRect rect;
		private int side;
		private double coordinate;
		public const int LeftSide = 0;
		public const int RightSide = 1;

		public SideEntry(TSConstRect rect, int type):base(rect.getBottom(), rect.getTop())
		{
			
			this.rect = rect;
			side = type;
			// Side 0 takes the left x, side 1 the right x; any other value throws.
			if (side == 0)
				this.coordinate = (double) this.rect.getLeft();
			else if (side == 1)
				this.coordinate = (double) this.rect.getRight();
			else
				throw new java.lang.IllegalArgumentException("Wrong side type specified");
		}

		public virtual TSConstRect GetRect()
		{
			return this.rect;
		}
		
		public virtual int GetSide()
		{
			return side;
		}
		
		
		public virtual int compareTo(System.Object o1)
		{

			if (Object.ReferenceEquals(o1, this))
				return 0;
			SideEntry other = (SideEntry) o1;
			if (this.coordinate < other.coordinate)
				return - 1;
			if (this.coordinate > other.coordinate)
				return 1;
			// On equal x a left side sorts before a right side, e.g. a left side at x=5 precedes a
			// right side at x=5. Two sides of the same kind at the same x compare equal.
			if (side == 0 && other.side == 1)
				return - 1;
			if (side == 1 && other.side == 0)
				return 1;
			return 0;
		}

		/// <summary>
		/// Lets .NET sorting use the same order.
		/// </summary>
		int System.IComparable.CompareTo(System.Object o1)
		{
			return compareTo(o1);
		}
	}
}
