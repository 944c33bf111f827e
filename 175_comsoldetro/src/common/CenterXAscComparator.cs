/*
 * Orders TSDNode objects by local center x, smallest first, as a java.util.Comparator created with
 * a TreeCenterer.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterXAscComparator : java.lang.Object, java.util.Comparator
	{
		internal TreeCenterer owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterXAscComparator(TreeCenterer owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			// Both arguments must be TSDNode instances, or the casts throw an
			// InvalidCastException. Centers of 3.0 and 7.5 give -1. A NaN center fails both tests
			// below and yields 0.
			double firstX = (double)((com.soldetro.drawing.TSDNode)first).getLocalCenterX();
			double secondX = (double)((com.soldetro.drawing.TSDNode)second).getLocalCenterX();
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
