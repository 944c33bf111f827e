/*
 * Orders LayoutNode objects ascending by their GetWeight value, returning -1, 1 or 0.
 */
using java.util;

namespace com.soldetro.common
{
    internal class ValueComparer2 : Comparator
    {
        internal ConstrainedNodeLayout owner;

        internal ValueComparer2(ConstrainedNodeLayout owner)
        {
            this.owner = owner;
        }

        public virtual int compare(object a, object b)
        {
            double firstWeight = ((LayoutNode)a).GetWeight();
            double secondWeight = ((LayoutNode)b).GetWeight();
            // Example: weights 1.5 and 2 give -1. A NaN weight fails both tests and compares as 0.
            if (firstWeight < secondWeight)
            {
                return -1;
            }
            if (firstWeight > secondWeight)
            {
                return 1;
            }
            return 0;
        }

        bool Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals(this, obj);
        }
    }
}
