/*
 * Orders NodeCoordinates by the larger of First and Second, ascending. On equal maxima, higher
 * Rank comes first. An item whose maximum position has flag 0 counts as reversed and sorts before
 * one that does not. When both are reversed the rank order flips.
 */
namespace com.soldetro.common {

    #region Imports
        using global::System;
        using global::System.Collections;
    #endregion

	internal class NodeOrderComparer : java.lang.Object, java.util.Comparator {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal  NodeOrderComparer(TwoPassSorter sorter) {
			Owner = sorter;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual   int compare(object left, object right) {
			NodeCoordinates first = (NodeCoordinates)left;
			NodeCoordinates second = (NodeCoordinates)right;
			int firstMax = java.lang.Math.max(first.First, first.Second);
			int secondMax = java.lang.Math.max(second.First, second.Second);
			int result = 0;
			if (firstMax < secondMax) {
				result = -1;
			} else if (firstMax > secondMax) {
				result = 1;
			} else {
				if (first.Rank < second.Rank) {
					result = 1;
				} else if (first.Rank > second.Rank) {
					result = -1;
				}
				// Example: equal maxima, ranks 3 and 1, neither reversed gives -1, so rank 3 sorts
				// first; if both are reversed the result becomes 1.
				bool firstReversed = firstMax == first.Second && first.SecondFlag == 0 || firstMax == first.First && first.FirstFlag == 0;
				bool secondReversed = secondMax == second.Second && second.SecondFlag == 0 || secondMax == second.First && second.FirstFlag == 0;
				if (firstReversed != secondReversed) {
					result = firstReversed ? -1 : 1;
				} else if (firstReversed) {
					result = -result;
				}
			}
			return result;
		}

		internal   TwoPassSorter Owner;

		bool java.util.Comparator.equals(object other) {
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
