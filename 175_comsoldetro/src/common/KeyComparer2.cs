/*
 * Orders objects by ascending penalty, with both penalties read on every call through the owning
 * ordering's source target; lower penalties come first and equal ones compare as zero.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class KeyComparer2 : Object, Comparator
	{
		internal NodeOrdering2 Owner;

		internal KeyComparer2(NodeOrdering2 ordering)
		{
			Owner = ordering;
		}

		public virtual int compare(object first, object second)
		{
			double value = NodeOrdering2.GetSource(Owner).GetTarget().GetPenalty(first);
			double value2 = NodeOrdering2.GetSource(Owner).GetTarget().GetPenalty(second);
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
