/*
 * Orders objects by the integer each one maps to in the owning ConstraintLayout4's node-index map,
 * lowest index first.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class IntegerValueComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IntegerValueComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
			// Each argument needs a java.lang.Integer value in that map, and a value of any other
			// type throws at the cast. Indices 2 and 9 give -1.
			int firstIndex = ((java.lang.Integer)ConstraintLayout4.GetNodeIndexMap(owner).get(first)).intValue();
			int secondIndex = ((java.lang.Integer)ConstraintLayout4.GetNodeIndexMap(owner).get(second)).intValue();
			if (firstIndex < secondIndex)
			{
				return -1;
			}
			if (firstIndex > secondIndex)
			{
				return 1;
			}
			return 0;
		}

        bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
