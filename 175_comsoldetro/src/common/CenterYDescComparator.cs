/*
 * Sorts TSDNode objects by local center y, largest first, by giving the opposite signs to an
 * ascending comparison.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterYDescComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterYDescComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)first;
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)second;
			// A larger first y returns -1, so y 5.0 against 2.0 gives -1 and the node at 5.0 comes
			// first. Equal centers, or a NaN on either side, return 0.
			if (firstNode.getLocalCenterY() > secondNode.getLocalCenterY())
			{
				return -1;
			}
			if (firstNode.getLocalCenterY() < secondNode.getLocalCenterY())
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
