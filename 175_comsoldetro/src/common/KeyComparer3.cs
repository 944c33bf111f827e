/*
 * Comparator for Interval2 objects that puts smaller minimums first and breaks ties by ascending
 * sequence id; a scan node keeps one such set beside the one sorted by descending maximum.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common{

/// <summary>
/// Orders intervals by ascending minimum, then by ascending sequence id.
/// </summary>
internal class KeyComparer3 : java.lang.Object, java.util.Comparator
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal KeyComparer3(ScanNode owner)
	{
		this.owner = owner;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual int compare(object obj, object obj2)
	{
		Interval2 interval = (Interval2)obj;
		Interval2 interval2 = (Interval2)obj2;
		// For example, minimums 1 and 4 give -1; equal minimums with ids 5 and 2 give 3, so id 2
		// sorts first.
		if (interval.GetMinimum() < interval2.GetMinimum())
		{
			return -1;
		}
		if (interval.GetMinimum() > interval2.GetMinimum())
		{
			return 1;
		}
		return interval.GetSequenceId() - interval2.GetSequenceId();
	}

	internal readonly ScanNode owner;

	bool java.util.Comparator.equals(object obj)
	{
		return base.equals(obj);
	}
}

}
