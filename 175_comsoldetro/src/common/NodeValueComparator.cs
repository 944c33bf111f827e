/*
 * Orders keys by a value looked up in two steps. Each key is mapped to a TSDNode through the
 * owner's component-node map, and the owner's sub-layout then scores that node.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class NodeValueComparator : java.lang.Object, java.util.Comparator
	{
		internal ConstraintLayout4 owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NodeValueComparator(ConstraintLayout4 owner)
		{
			this.owner = owner;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)ConstraintLayout4.GetComponentNodes(owner).get(first);
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)ConstraintLayout4.GetComponentNodes(owner).get(second);
			// GetValue takes a TSNode, so the TSDNode is cast up first. Values 2.5 and 4.0 return
			// -1, and equal values or a NaN return 0.
			double firstValue = ConstraintLayout4.GetSubLayout(owner).GetValue((com.soldetro.graph.TSNode)firstNode);
			double secondValue = ConstraintLayout4.GetSubLayout(owner).GetValue((com.soldetro.graph.TSNode)secondNode);
			if (firstValue < secondValue)
			{
				return -1;
			}
			if (firstValue > secondValue)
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
