/*
 * Orders items by start value alone, ignoring end values, and lets the owning layout's ComputeSign
 * turn the difference into the result.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class ValueComparer : Object, Comparator
	{
		internal SegmentLayout Owner;

		internal ValueComparer(SegmentLayout layout)
		{
			Owner = layout;
		}

		public virtual int compare(object first, object second)
		{
			double value = SegmentLayout.GetStart(Owner, first);
			double value2 = SegmentLayout.GetStart(Owner, second);
			return SegmentLayout.ComputeSign(Owner, value - value2);
		}

		bool Comparator.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
