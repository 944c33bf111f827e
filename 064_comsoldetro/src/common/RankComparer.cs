/*
 * Compares PathSearchState objects as a java.util.Comparator, ordering them ascending by
 * FirstValue. The router given at construction is kept in owner.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	internal class RankComparer : java.lang.Object, Comparator
	{
		internal EdgeFlowRouter owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RankComparer(EdgeFlowRouter router)
		{
			this.owner = router;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object b, object c)
		{
			// Both arguments must be PathSearchState, or the cast throws. Values 3 and 7 give -1,
			// 7 and 3 give 1, and equal values give 0. Comparing explicitly, unlike subtracting,
			// cannot overflow.
			int value = ((PathSearchState)b).FirstValue();
			int otherValue = ((PathSearchState)c).FirstValue();
			int result;
			if (value > otherValue)
			{
				result = 1;
			}
			else if (value < otherValue)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		[HideFromJava]
		bool Comparator.equals(object b)
		{
			return java.lang.Object.instancehelper_equals(this, b);
		}
	}
}
