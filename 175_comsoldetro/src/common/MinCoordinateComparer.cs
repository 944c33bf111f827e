/*
 * Orders NodeCoordinates ascending by the smaller of First and Second, for the first sort in
 * TwoPassSorter.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	internal class MinCoordinateComparer : global::java.lang.Object, global::java.util.Comparator
	{
		internal TwoPassSorter owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MinCoordinateComparer(TwoPassSorter owner)
		{
			this.owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			NodeCoordinates left = (NodeCoordinates)first;
			NodeCoordinates right = (NodeCoordinates)second;
			// Example: (5, 2) has key 2 and sorts before (3, 4) with key 3, while (2, 9) and (7,
			// 2) compare equal.
			int leftMin = global::java.lang.Math.min(left.First, left.Second);
			int rightMin = global::java.lang.Math.min(right.First, right.Second);
			if (leftMin < rightMin)
			{
				return -1;
			}
			if (leftMin > rightMin)
			{
				return 1;
			}
			return 0;
		}

		[HideFromJava]
		bool global::java.util.Comparator.equals(object obj)
		{
			return base.equals(obj);
		}
	}
}
