/*
 * Orders LinkedEdge objects by their end nodes, using HierarchyNode's tree order on the sources
 * and on the targets. The sides stored on the first edge's ends decide whether each of those
 * orders is kept or reversed. When neither sided step decides, the plain source order is used, and
 * after it the plain target order.
 */
using java.util;

namespace com.soldetro.common
{
    internal sealed class EndpointComparer : Comparator
    {
        internal EndpointComparer()
        {
        }

        public int compare(object a, object b)
        {
            LinkedEdge first = (LinkedEdge)a;
            LinkedEdge second = (LinkedEdge)b;
            int result = 0;
            if (first != second)
            {
                LayoutNode3 firstSource = first.GetSourceEnd().a;
                LayoutNode3 firstTarget = first.GetTargetEnd().a;
                LayoutNode3 secondSource = second.GetSourceEnd().a;
                LayoutNode3 secondTarget = second.GetTargetEnd().a;
                // Two edges with the same source node and the same target node compare as 0, as
                // does an edge compared with itself.
                if (firstSource != secondSource || firstTarget != secondTarget)
                {
                    Comparator order = HierarchyNode.TreeOrder;
                    int sourceOrder = order.compare(firstSource, secondSource);
                    int targetOrder = order.compare(firstTarget, secondTarget);
                    // Only the first edge's sides are read. A negative source side reverses the
                    // source order, while a positive target side reverses the target order, so the
                    // two ends use opposite senses.
                    int sourceSide = first.GetSourceEnd().side;
                    int targetSide = first.GetTargetEnd().side;
                    if (sourceOrder != 0)
                    {
                        if (sourceSide < 0)
                        {
                            result = -sourceOrder;
                        }
                        else if (sourceSide > 0)
                        {
                            result = sourceOrder;
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    if (result == 0 && targetOrder != 0)
                    {
                        if (targetSide < 0)
                        {
                            result = targetOrder;
                        }
                        else if (targetSide > 0)
                        {
                            result = -targetOrder;
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    // Fallback example: with both sides 0 and sourceOrder 1, the two sided steps
                    // leave 0, so the result is 1. If sourceOrder is 0, the result takes
                    // targetOrder.
                    if (result == 0)
                    {
                        if (sourceOrder != 0)
                        {
                            result = sourceOrder;
                        }
                        else if (targetOrder != 0)
                        {
                            result = targetOrder;
                        }
                    }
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
