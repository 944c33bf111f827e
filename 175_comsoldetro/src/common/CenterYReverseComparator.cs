/*
 * Sorts TSDNode objects by local center y with the smaller y first: a greater first y returns 1
 * and a smaller one returns -1.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterYReverseComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterYReverseComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)first;
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)second;
			// For y values -3.0 and 0.5 the result is -1. Equal values, or a NaN on either side,
			// fail both tests and give 0.
			if (firstNode.getLocalCenterY() > secondNode.getLocalCenterY())
			{
				return 1;
			}
			if (firstNode.getLocalCenterY() < secondNode.getLocalCenterY())
			{
				return -1;
			}
			return 0;
		}

        bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
