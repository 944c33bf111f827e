/*
 * Gives a sweep the bounds of each ranged item. The item's start is read as its weight and its end
 * as its penalty. EdgeIntersectionSweep therefore treats each item as the span [start, end].
 */
namespace com.soldetro.common {

	#region Imports
		using global::System;
		using global::System.Collections;
	#endregion

	internal class DistanceSelector : java.lang.Object, IWeightProvider {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal  DistanceSelector(EdgeSpacingLayout layout) {
			Layout = layout;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual   double GetWeight(object item) {
			return ((RangedObject)item).GetStart();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual   double GetPenalty(object item) {
			return ((RangedObject)item).GetEnd();
		}

		/// <summary>
		/// Holds the layout that created this selector; neither method here reads it.
		/// </summary>
		internal   EdgeSpacingLayout Layout;
	}
}
