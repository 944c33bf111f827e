/*
 * Orders graph nodes by degree, smallest first, for TSSort. ArrangeNeighborsAroundNodes sorts with
 * it and then reverses the list so it visits high-degree nodes first.
 */
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
namespace com.soldetro.common
{
    internal sealed class NodeDegreeComparer : Object, Comparator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NodeDegreeComparer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int compare(object first, object second)
        {
            TSGNode firstNode = (TSGNode)first;
            TSGNode secondNode = (TSGNode)second;
            // Degrees 4 and 6 give -2, so the first node sorts earlier.
            return firstNode.degree() - secondNode.degree();
        }

        bool Comparator.equals(object other)
        {
            return Object.instancehelper_equals(this, other);
        }
    }
}
