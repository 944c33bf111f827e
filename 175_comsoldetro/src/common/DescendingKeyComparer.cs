/*
 * Comparator for Interval2 objects that puts larger maximums first and breaks ties by ascending
 * sequence id; a scan node keeps one tree set ordered this way.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common{

/// <summary>
/// Orders intervals by descending maximum, then by ascending sequence id.
/// </summary>
internal class DescendingKeyComparer : java.lang.Object, java.util.Comparator
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal DescendingKeyComparer(ScanNode owner)
    {
        this.owner = owner;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int compare(object obj, object obj2)
    {
        Interval2 interval = (Interval2)obj;
        Interval2 interval2 = (Interval2)obj2;
        // For example, maximums 8 and 5 give -1, so the interval with 8 sorts first.
        if (interval.GetMaximum() > interval2.GetMaximum())
        {
            return -1;
        }
        if (interval.GetMaximum() < interval2.GetMaximum())
        {
            return 1;
        }
		// With equal maximums the sign of the id difference decides; for example, ids 3 and 7 give
		// 3 - 7 = -4.
		return interval.GetSequenceId() - interval2.GetSequenceId();
    }

    internal readonly ScanNode owner;

    bool java.util.Comparator.equals(object obj)
	{
		return base.equals(obj);
	}
}
}
