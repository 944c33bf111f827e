/*
 * Orders items by the midpoint of their start and end values, leaving the sign of the difference
 * to the owning layout.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class MidpointComparer : Object, Comparator
	{
		internal SegmentLayout Owner;

		internal MidpointComparer(SegmentLayout layout)
		{
			Owner = layout;
		}

		public virtual int compare(object first, object second)
		{
			// Example: start 0 and end 4 give 2, start 1 and end 5 give 3, so ComputeSign receives
			// -1.
			double midpoint = (double)(SegmentLayout.GetStart(Owner, first) + SegmentLayout.GetEnd(Owner, first)) / 2.0;
			double midpoint2 = (double)(SegmentLayout.GetStart(Owner, second) + SegmentLayout.GetEnd(Owner, second)) / 2.0;
			return SegmentLayout.ComputeSign(Owner, midpoint - midpoint2);
		}

		bool Comparator.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
