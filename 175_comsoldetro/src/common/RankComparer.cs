using java.util;

namespace com.soldetro.common
{
    internal sealed class RankComparer : Comparator
    {
        internal RankComparer()
        {
        }

        public int compare(object a, object b)
        {
            LinkedEdge first = (LinkedEdge)a;
            LinkedEdge second = (LinkedEdge)b;
            // Compares by the start neighbour's cross coordinate in descending order and never
            // returns 0 for two different edges, so equal values get an order that depends on
            // which edge is passed first.
            int result = 0;
            if (first != second)
            {
                if (first.GetNodeBase().GetStartNeighbor().GetCrossCoord() > second.GetNodeBase().GetStartNeighbor().GetCrossCoord())
                {
                    result = -1;
                }
                else
                {
                    result = 1;
                }
            }
            return result;
        }

        bool Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals(this, obj);
        }
    }
}
