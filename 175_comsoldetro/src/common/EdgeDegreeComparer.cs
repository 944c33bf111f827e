/*
 * Orders edges by the lower of their two endpoint degrees, smallest first, for TSSort;
 * ApplyEdgeConstraints uses it to handle edges with a low-degree endpoint first.
 */
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using com.soldetro.graph;
namespace com.soldetro.common
{
    internal sealed class EdgeDegreeComparer : Object, Comparator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdgeDegreeComparer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int compare(object first, object second)
        {
            TSEdge firstEdge = (TSEdge)first;
            TSEdge secondEdge = (TSEdge)second;
            // Endpoint degrees 3 and 5 give 3, and 2 and 7 give 2; comparing the first edge with
            // the second returns 1, so the second edge sorts earlier.
            return Math.min(firstEdge.getSourceNode().degree(), firstEdge.getTargetNode().degree()) - Math.min(secondEdge.getSourceNode().degree(), secondEdge.getTargetNode().degree());
        }

        bool Comparator.equals(object other)
        {
            return Object.instancehelper_equals(this, other);
        }
    }
}
