/*
 * Orders TSDNode objects by local center x in ascending order, as a java.util.Comparator created
 * with a ConstraintLayout4 instance.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterXComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterXComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			double firstX = (double)((com.soldetro.drawing.TSDNode)first).getLocalCenterX();
			double secondX = (double)((com.soldetro.drawing.TSDNode)second).getLocalCenterX();
			// Centers of 10 and 4 give 1, which places the second node first. Equal centers, or a
			// NaN on either side, give 0.
			if (firstX < secondX)
			{
				return -1;
			}
			if (firstX > secondX)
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
