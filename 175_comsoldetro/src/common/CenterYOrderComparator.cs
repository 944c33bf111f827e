/*
 * Sorts TSDNode objects by local center y in ascending order, with the same sign rules as the
 * ascending y comparator in this package.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterYOrderComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterYOrderComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)first;
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)second;
			// y 8.0 against 1.0 returns 1, which moves the first node after the second. Arguments
			// that are not TSDNode instances throw an InvalidCastException at the casts above.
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
