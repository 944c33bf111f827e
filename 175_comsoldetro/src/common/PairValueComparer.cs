/*
 * Orders TSPair objects in descending order of their first object. That object must be a
 * java.lang.Double; any other type makes the cast throw.
 */
using java.util;
using com.soldetro.util;

namespace com.soldetro.common
{
    internal class PairValueComparer : Comparator
    {
        internal ConstrainedNodeLayout owner;

        internal PairValueComparer(ConstrainedNodeLayout owner)
        {
            this.owner = owner;
        }

        public virtual int compare(object a, object b)
        {
            TSPair first = (TSPair)a;
            TSPair second = (TSPair)b;
            double firstValue = ((java.lang.Double)first.getFirstObject()).doubleValue();
            double secondValue = ((java.lang.Double)second.getFirstObject()).doubleValue();
            // Larger values come first: 2.5 against 1.0 returns -1, and equal values return 0.
            if (firstValue > secondValue)
            {
                return -1;
            }
            if (firstValue < secondValue)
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
