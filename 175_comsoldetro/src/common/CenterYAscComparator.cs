/*
 * Sorts TSDNode objects by local center y, smallest first. The y getter is called again in each
 * test instead of being kept in a local.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CenterYAscComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CenterYAscComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)first;
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)second;
			// A larger first y returns 1, so y 2.0 against 5.0 returns -1 and the first node sorts
			// earlier. Equal centers, or a NaN on either side, return 0.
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
