/*
 * Orders ranged objects by ascending extent for EdgeSpacingLayout's sort. Equal extents, and any
 * comparison involving NaN, return 0.
 */
namespace com.soldetro.common {

    #region Imports
        using global::System;
        using global::System.Collections;
    #endregion

	internal class OffsetComparer : java.lang.Object, java.util.Comparator {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal  OffsetComparer(EdgeSpacingLayout layout) {
			Owner = layout;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual   int compare(object left, object right) {
			RangedObject first = (RangedObject)left;
			RangedObject second = (RangedObject)right;
			if (first.GetExtent() < second.GetExtent()) {
				return -1;
			}
			if (first.GetExtent() > second.GetExtent()) {
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Kept as a reference to the creating layout but never read by compare.
		/// </summary>
		internal    EdgeSpacingLayout Owner;
		
		bool java.util.Comparator.equals(object other) {
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
