/*
 * Supplies constant values through IWeightProvider: every item gets weight -1 and penalty 1,
 * whatever the argument is, null included.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class FixedScoreSource : java.lang.Object, IWeightProvider
	{
		internal TreeCenterer owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal FixedScoreSource(TreeCenterer owner)
		{
			this.owner = owner;
		}

        public virtual double GetWeight(object item)
        {
            return -1d;
        }

        public virtual double GetPenalty(object item)
        {
            // The float literal 1f widens to the double 1.0 on return.
            return 1f;
        }
    }
}
