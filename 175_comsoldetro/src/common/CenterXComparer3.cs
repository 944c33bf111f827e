/*
 * Orders TSDNode objects ascending by their local center X, returning -1, 1 or 0.
 */
using java.util;
using com.soldetro.drawing;

namespace com.soldetro.common
{
    internal class CenterXComparer3 : Comparator
    {
        internal ConstrainedNodeLayout owner;

        internal CenterXComparer3(ConstrainedNodeLayout owner)
        {
            this.owner = owner;
        }

        public virtual int compare(object a, object b)
        {
            TSDNode first = (TSDNode)a;
            TSDNode second = (TSDNode)b;
            // Example: centers 3.0 and 7.5 give -1. A NaN center fails both tests and so compares
            // as equal to anything.
            if (first.getLocalCenterX() < second.getLocalCenterX())
            {
                return -1;
            }
            if (first.getLocalCenterX() > second.getLocalCenterX())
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
