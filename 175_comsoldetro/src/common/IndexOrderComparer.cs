/*
 * Orders Integer indices by the difference of their entries in offsets, which is passed through
 * CompactionLayout.GetScaledSpan to give the comparison result. The sorter and offsets are fixed
 * at construction, and each index must be within the array.
 */
namespace com.soldetro.common
{
	internal class IndexOrderComparer : global::java.lang.Object, global::java.util.Comparator
	{
		internal readonly double[] offsets;

		internal readonly com.soldetro.common.CompactionLayout sorter;

		internal IndexOrderComparer(com.soldetro.common.CompactionLayout layout, double[] values) : base()
		{
			sorter = layout;
			offsets = values;
		}

		public virtual int compare(object a, object b)
		{
			int first = ((java.lang.Integer)a).intValue();
			int second = ((java.lang.Integer)b).intValue();
			return com.soldetro.common.CompactionLayout.GetScaledSpan(sorter, offsets[first] - offsets[second]);
		}

		/// <summary>
		/// Delegates equality between comparators to the java.lang.Object helper.
		/// </summary>
		bool global::java.util.Comparator.equals(object d)
		{
			return global::java.lang.Object.instancehelper_equals(this, d);
		}
	}
}
