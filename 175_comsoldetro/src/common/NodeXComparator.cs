/*
 * Orders LayoutNode objects by the x value of what GetEndpointEdge returns for the owning
 * SugiyamaLayout's sort direction. When the two x values are nearly equal, node weights decide
 * instead. Both arguments are cast to LayoutNode, and SugiyamaLayout.GetSign of the difference is
 * the result.
 */
using System;
namespace com.soldetro.common
{
    internal class NodeXComparator : global::java.lang.Object, global::java.util.Comparator
    {
        internal global::com.soldetro.common.SugiyamaLayout owner;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NodeXComparator(global::com.soldetro.common.SugiyamaLayout layout)
        {
            owner = layout;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
            global::com.soldetro.common.LayoutNode firstNode = (global::com.soldetro.common.LayoutNode)first;
            global::com.soldetro.common.LayoutNode secondNode = (global::com.soldetro.common.LayoutNode)second;
            double firstValue;
            firstValue = ((double)firstNode.GetEndpointEdge(global::com.soldetro.common.SugiyamaLayout.GetSortDirection(owner)).getX());
            double secondValue;
            secondValue = ((double)secondNode.GetEndpointEdge(global::com.soldetro.common.SugiyamaLayout.GetSortDirection(owner)).getX());
            // x values closer than 0.0001 count as equal. For example, 10.00005 against 10 falls
            // back to the weights, and weights 2 and 3 give GetSign(2 - 3).
            if (global::System.Math.Abs(((double)(firstValue - secondValue))) < 0.0001d)
            {
                firstValue = ((double)firstNode.GetWeight());
                secondValue = ((double)secondNode.GetWeight());
            }

            return global::com.soldetro.common.SugiyamaLayout.GetSign(firstValue - secondValue);
        }

        /// <summary>
        /// Uses the base Java object equality.
        /// </summary>
        bool global::java.util.Comparator.equals(object other)
        {
            return global::java.lang.Object.instancehelper_equals(this, other);
        }
    }
}
