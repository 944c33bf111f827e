/*
 * Orders objects by ascending weight, both read through the owning ordering's source target; lower
 * weights come first and equal weights compare as zero.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class AltKeyComparer : Object, Comparator
	{
		internal NodeOrdering2 Owner;

		internal AltKeyComparer(NodeOrdering2 ordering)
		{
			Owner = ordering;
		}

		/// <summary>
		/// Weights are read anew on every call rather than cached.
		/// </summary>
		public virtual int compare(object first, object second)
		{
			double value = NodeOrdering2.GetSource(Owner).GetTarget().GetWeight(first);
			double value2 = NodeOrdering2.GetSource(Owner).GetTarget().GetWeight(second);
			if (value < value2)
			{
				return -1;
			}
			if (value > value2)
			{
				return 1;
			}
			return 0;
		}

		bool Comparator.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
