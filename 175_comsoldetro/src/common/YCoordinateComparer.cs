/*
 * Orders points by ascending Y, reducing the difference to -1, 0 or 1 through
 * NodeLaneAssigner.ToSign; X takes no part. BuildEndpoints uses it to sort interval endpoints
 * before their depths are counted.
 */
using java.util;


namespace com.soldetro.common
{
    internal class YCoordinateComparer : java.lang.Object, Comparator
    {
        internal NodeLaneAssigner owner;

        internal YCoordinateComparer(NodeLaneAssigner assigner)
        {
            this.owner = assigner;
        }

        public virtual int compare(object point1, object point2)
        {
            return NodeLaneAssigner.ToSign(this.owner, ((com.soldetro.drawing.geometry.TSPoint)point1).getY() - ((com.soldetro.drawing.geometry.TSPoint)point2).getY());
        }

        bool java.util.Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals((object)this, obj);
        }
    }
}
