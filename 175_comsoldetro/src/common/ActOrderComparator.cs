/*
 * Sorts LabelBox objects in ascending order of GetRatio and breaks ties by ascending GetIndex.
 * Boxes with ratios 0.5 and 0.8 therefore put the 0.5 box first, whatever their indices.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {
	internal class ActOrderComparator : global::java.lang.Object, global::java.util.Comparator {
		internal global::com.soldetro.common.LabelPlacer2 owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ActOrderComparator(global::com.soldetro.common.LabelPlacer2 placer)
		{
			this.owner = placer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object o1, object o2)
		{
			global::com.soldetro.common.LabelBox labelBox = (global::com.soldetro.common.LabelBox)o1;
			global::com.soldetro.common.LabelBox labelBox2 = (global::com.soldetro.common.LabelBox)o2;
			if (labelBox.GetRatio() < labelBox2.GetRatio())
			{
				return -1;
			}
			if (labelBox.GetRatio() > labelBox2.GetRatio())
			{
				return 1;
			}
			// The ratios are equal at this point, so the index decides. The result is 0 only when
			// both ratio and index match.
			if (labelBox.GetIndex() < labelBox2.GetIndex())
			{
				return -1;
			}
			if (labelBox.GetIndex() > labelBox2.GetIndex())
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Comparator equality falls back to the java.lang.Object equality helper.
		/// </summary>
		bool global::java.util.Comparator.equals(object obj)
		{
			return global::java.lang.Object.instancehelper_equals((object)this, obj);
		}
	}
}
