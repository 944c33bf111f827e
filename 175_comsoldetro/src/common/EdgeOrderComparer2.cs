/*
 * Orders crossing records along an edge for sorting. Crossings at the same point put the start
 * record first; otherwise the one that comes earlier going from source to target comes first,
 * comparing Y on vertical edges and X on all others.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
namespace com.soldetro.common
{
    internal sealed class EdgeOrderComparer2 : java.lang.Object, java.util.Comparator
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EdgeOrderComparer2()
        {
        }

        /// <summary>
        /// Only the first record's edge sets the direction, and 0 is never returned. Example:
        /// vertical edge from y 0 to y 10 with crossings at y 2 and 5 gives -1; with the edge
        /// running from 10 to 0 it gives 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int compare(object a, object b)
        {
            BundleRouteLayout.EdgeCrossing first = (BundleRouteLayout.EdgeCrossing)a;
            BundleRouteLayout.EdgeCrossing second = (BundleRouteLayout.EdgeCrossing)b;
            TSPEdge edge = first.GetEdge();
            TSConstPoint source = edge.getSourcePoint();
            TSConstPoint target = edge.getTargetPoint();
            if (first.GetPoint().equals(second.GetPoint()))
            {
                if (first.IsStart())
                    return -1;
                return 1;
            }
            if (BundleRouteLayout.IsVerticalEdge(edge))
            {
                if ((source.getY() < target.getY() && first.GetPointY() < second.GetPointY()) || (source.getY() > target.getY() && first.GetPointY() > second.GetPointY()))
                    return -1;
                return 1;
            }
            if ((source.getX() < target.getX() && first.GetPointX() < second.GetPointX()) || (source.getX() > target.getX() && first.GetPointX() > second.GetPointX()))
                return -1;
            return 1;
        }

        /// <summary>
        /// Comparator equality falls back to the base object equality helper.
        /// </summary>
        bool java.util.Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals(this, obj);
        }
    }
}
