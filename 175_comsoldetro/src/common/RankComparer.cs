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
            // Compares by the start neighbour's cross coordinate in descending order; equal values
            // compare as 0, so the stable sort keeps their order.
            int result = 0;
            if (first != second)
            {
                if (first.GetNodeBase().GetStartNeighbor().GetCrossCoord() > second.GetNodeBase().GetStartNeighbor().GetCrossCoord())
                {
                    result = -1;
                }
                else if (first.GetNodeBase().GetStartNeighbor().GetCrossCoord() < second.GetNodeBase().GetStartNeighbor().GetCrossCoord())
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
