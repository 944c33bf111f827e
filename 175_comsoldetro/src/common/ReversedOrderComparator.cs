/*
 * Orders objects opposite to the sweep line's forward comparator by negating its result. A forward
 * -1 becomes 1, and equal objects still compare as 0.
 */
using java.util;

namespace com.soldetro.common
{
    internal class ReversedOrderComparator : java.lang.Object, Comparator
    {
		internal BandSweepLine owner;

		internal ReversedOrderComparator(BandSweepLine sweepLine)
		{
			owner = sweepLine;
		}

		public virtual int compare(object o1, object o2)
		{
			return -BandSweepLine.ForwardComparerOf(owner).compare(o1, o2);
		}

		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
