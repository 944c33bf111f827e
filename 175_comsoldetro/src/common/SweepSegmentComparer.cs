/*
 * Orders sweep segments by their y at the sweep line's lower x bound and, on ties, by their y at
 * the upper bound. The two bounds passed in are stored with the comparer.
 */
namespace com.soldetro.common
{
	public class SweepSegmentComparer : object, global::java.util.Comparator
	{
		private double lowerX;
		
		private double upperX;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SweepSegmentComparer(double d1, double d2)
			: base()
		{
			this.lowerX = d1;
			this.upperX = d2;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			global::com.soldetro.common.SweepSegment d = (global::com.soldetro.common.SweepSegment)obj1;
			global::com.soldetro.common.SweepSegment e = (global::com.soldetro.common.SweepSegment)obj2;
			double f = d.GetStartY();
			double h = e.GetStartY();
			if (f < h)
			{
				return -1;
			}
			if (f > h)
			{
				return 1;
			}
			// Equal start values are ordered by end y. If either start is NaN, none of the tests
			// pass and the pair counts as equal.
			if (f == h)
			{
				if (d.GetEndY() < e.GetEndY())
				{
					return -1;
				}
				if (d.GetEndY() > e.GetEndY())
				{
					return 1;
				}
			}
			return 0;
		}
		
		bool global::java.util.Comparator.equals(object d)
		{
			return ((object)this).Equals(d);
		}
	}
}
