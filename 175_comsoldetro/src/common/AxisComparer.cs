/*
 * Orders LayoutNode objects ascending by the center of their drawing node along one axis. The axis
 * is chosen on each call from the owner layout's orientation: 0 selects the local center X and any
 * other value the local center Y.
 */
using java.util;

namespace com.soldetro.common
{
    internal class AxisComparer : Comparator
    {
        internal ConstrainedNodeLayout owner;

        internal AxisComparer(ConstrainedNodeLayout owner)
        {
            this.owner = owner;
        }

        public virtual int compare(object a, object b)
        {
            LayoutNode first = (LayoutNode)a;
            LayoutNode second = (LayoutNode)b;
            double firstValue, secondValue;
            // The orientation is read on every comparison, so it has to stay fixed for the length
            // of one sort or the ordering becomes inconsistent.
            if (ConstrainedNodeLayout.GetOrientation(owner) == 0)
            {
                firstValue = first.GetDrawingNode().getLocalCenterX();
                secondValue = second.GetDrawingNode().getLocalCenterX();
            }
            else
            {
                firstValue = first.GetDrawingNode().getLocalCenterY();
                secondValue = second.GetDrawingNode().getLocalCenterY();
            }
            // Equal centers compare as 0, and a NaN center fails both tests, so it also compares
            // as 0.
            if (firstValue < secondValue)
            {
                return -1;
            }
            if (firstValue > secondValue)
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
