/*
 * Orders TSNode objects ascending by the value that the owner layout's node rank map holds for
 * each of them.
 */
using java.util;
using com.soldetro.graph;

namespace com.soldetro.common
{
    internal class NodeRankComparer : Comparator
    {
        internal ConstrainedNodeLayout owner;

        internal NodeRankComparer(ConstrainedNodeLayout owner)
        {
            this.owner = owner;
        }

        public virtual int compare(object a, object b)
        {
            TSNode first = (TSNode)a;
            TSNode second = (TSNode)b;
            int firstRank = ConstrainedNodeLayout.GetNodeRanks(owner).GetValue(first);
            int secondRank = ConstrainedNodeLayout.GetNodeRanks(owner).GetValue(second);
            // The result is the rank difference; for example, ranks 3 and 5 give -2. Only its sign
            // matters to a Comparator, and a difference beyond the int range would wrap around.
            return firstRank - secondRank;
        }

        bool Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals(this, obj);
        }
    }
}
