/*
 * Orders OrientedSegment objects for sorting, ascending by cross coordinate. Ties are broken by
 * order, with the higher order first. That tie-break is reversed when any previous or next
 * neighbour of either segment is at most 0.01 long. Both arguments are cast to OrientedSegment, so
 * any other type fails with a cast exception.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.util.Comparator" })]
	[SourceFile(null)]
	public class SortKeyComparator : global::java.lang.Object, global::java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortKeyComparator()
			: base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			int num = 0;
			OrientedSegment first = (OrientedSegment)obj1;
			OrientedSegment second = (OrientedSegment)obj2;
			if (first.GetCrossCoord() != second.GetCrossCoord())
			{
				if (first.GetCrossCoord() < second.GetCrossCoord())
				{
					num = -1;
				}
				else
				{
					num = 1;
				}
			}
			else if (first.GetOrder() != second.GetOrder())
			{
				// Equal cross coordinates: a smaller order on the first segment returns 1, so the
				// higher order sorts earlier. Equal cross coordinates and equal orders return 0.
				if (first.GetOrder() < second.GetOrder())
				{
					num = 1;
				}
				else
				{
					num = -1;
				}
				// Finds the shortest length among up to four neighbours, with 10000 as the cap
				// when neighbours are missing. For example, orders 2 and 5 give 1, but a neighbour
				// of length 0.005 flips the result to -1.
				double shortestNeighbour = 10000.0;
				if (first.GetPreviousSegment() != null)
				{
					shortestNeighbour = global::System.Math.Min(shortestNeighbour, first.GetPreviousSegment().GetLength());
				}
				if (first.GetNextSegment() != null)
				{
					shortestNeighbour = global::System.Math.Min(shortestNeighbour, first.GetNextSegment().GetLength());
				}
				if (second.GetPreviousSegment() != null)
				{
					shortestNeighbour = global::System.Math.Min(shortestNeighbour, second.GetPreviousSegment().GetLength());
				}
				if (second.GetNextSegment() != null)
				{
					shortestNeighbour = global::System.Math.Min(shortestNeighbour, second.GetNextSegment().GetLength());
				}
				double reverseLimit = 0.01;
				if (shortestNeighbour <= reverseLimit)
				{
					num = -num;
				}
				if (num == 1)
				{
					int order = first.GetOrder();
					first.Order = second.GetOrder();
					first.Order = order;
				}
			}
			return num;
		}

		[HideFromJava]
		bool global::java.util.Comparator.equals(object obj)
		{
			return global::java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
