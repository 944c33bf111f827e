/*
 * Orders connectors by comparing a chain of keys: owner ID, then the side from
 * ConnectorOrderLayout.GetConnectorSide, then the node and node side reached through the
 * connector's user object, and finally the center coordinate along the side. The user object must
 * be a pair holding an EdgeRouting first and an edge second. The routing's first in- or out-edge
 * supplies the node and the clipping point used for the third key. When every key ties, the result
 * is 0.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;

namespace com.soldetro.common
{
    /** 
     * A comparator used to determine a canonical ordering of connectors on a node. This
     * ordering is NOT global, it is only valid for comparing connectors on the same node.
     */
    [ImplementsAttribute(new string[] { "java.util.Comparator" })]
    public class ConnectorComparer : java.lang.Object, Comparator
    {
        /** 
         * Default constructor for the ConnectorComparer class. Constructs a new comparator.
         */
        public ConnectorComparer()
         : base()
        {
        }

        /** 
         * Compares its two arguments for order.
         * Returns a negative integer, zero or a positive integer as the first
         * argument is less than, equal to, or greater than the second.
         *
         * @param  obj1  the first object to be compared.
         * @param  obj2  the second object to be compared.
         * @return a negative integer, zero, or a positive integer as the
         *         first argument is less than, equal to, or greater than the
         *         second.
         */
        public virtual int compare(object obj1, object obj2)
        {
            // Stays 0 whenever every key compared below is equal.
            int result = 0;
            TSConnector connector1 = (TSConnector)obj1;
            TSConnector connector2 = (TSConnector)obj2;
            // Example: owners with IDs 3 and 5 give -1 here, without looking at sides or
            // positions.
            if (connector1.getOwner().getID() < connector2.getOwner().getID())
            {
                result = -1;
            }
            else if (connector1.getOwner().getID() > connector2.getOwner().getID())
            {
                result = 1;
            }
            else
            {
                // Reached only when both owners have the same ID.
                int side1 = ConnectorOrderLayout.GetConnectorSide(connector1);
                int side2 = ConnectorOrderLayout.GetConnectorSide(connector2);
                if (side1 < side2)
                {
                    result = -1;
                }
                else if (side1 > side2)
                {
                    result = 1;
                }
                else
                {
                    // These casts throw if a connector's user object is not a pair, or if its
                    // first or second item has another type.
                    TSPair pair1 = (TSPair)connector1.getUserObject();
                    TSPair pair2 = (TSPair)connector2.getUserObject();
                    TSDEdge edge1 = (TSDEdge)((TSConstPair)pair1).getSecondObject();
                    TSDEdge edge2 = (TSDEdge)((TSConstPair)pair2).getSecondObject();
                    EdgeRouting routing1 = (EdgeRouting)((TSConstPair)pair1).getFirstObject();
                    EdgeRouting routing2 = (EdgeRouting)((TSConstPair)pair2).getFirstObject();
                    TSDNode node1;
                    int pointSide1;
                    // Mode 0 takes the first in-edge and the side of its target node hit by its
                    // target clipping point; any other mode uses the first out-edge, its source
                    // node and its source clipping point.
                    if (routing1.GetMode() == 0)
                    {
                        TSDEdge inEdge1 = (TSDEdge)((EdgeList)routing1.GetInEdges()).getFirst();
                        TSPoint clipPoint1 = (TSPoint)inEdge1.getTargetClippingPoint();
                        node1 = (TSDNode)inEdge1.getTargetNode();
                        pointSide1 = ConnectorOrderLayout.GetPointSide((TSConstPoint)clipPoint1, node1.getBounds());
                        edge1.getSourcePoint();
                    }
                    else
                    {
                        TSDEdge outEdge1 = (TSDEdge)((EdgeList)routing1.GetOutEdges()).getFirst();
                        TSPoint clipPoint1 = (TSPoint)outEdge1.getSourceClippingPoint();
                        node1 = (TSDNode)outEdge1.getSourceNode();
                        pointSide1 = ConnectorOrderLayout.GetPointSide((TSConstPoint)clipPoint1, node1.getBounds());
                        edge1.getTargetPoint();
                    }

                    TSDNode node2;
                    int pointSide2;
                    if (routing2.GetMode() == 0)
                    {
                        TSDEdge inEdge2 = (TSDEdge)((EdgeList)routing2.GetInEdges()).getFirst();
                        TSPoint clipPoint2 = (TSPoint)inEdge2.getTargetClippingPoint();
                        node2 = (TSDNode)inEdge2.getTargetNode();
                        pointSide2 = ConnectorOrderLayout.GetPointSide((TSConstPoint)clipPoint2, node2.getBounds());
                        edge2.getSourcePoint();
                    }
                    else
                    {
                        TSDEdge outEdge2 = (TSDEdge)((EdgeList)routing2.GetOutEdges()).getFirst();
                        TSPoint clipPoint2 = (TSPoint)outEdge2.getSourceClippingPoint();
                        node2 = (TSDNode)outEdge2.getSourceNode();
                        pointSide2 = ConnectorOrderLayout.GetPointSide((TSConstPoint)clipPoint2, node2.getBounds());
                        edge2.getTargetPoint();
                    }

                    // Both connectors lead to the same side of the same node, so only their
                    // position along their own side can separate them.
                    if (((PrinoVanObject)node1).getID() == ((PrinoVanObject)node2).getID() && pointSide1 == pointSide2)
                    {
                        // Sides 0 and 1 are compared by center Y and sides 2 and 3 by center X;
                        // any other side value, or equal centers, leaves 0. Example: centers Y 10
                        // and 40 on side 0 give -1.
                        if (side1 == 0 || side1 == 1)
                        {
                            if (connector1.getCenterY() < connector2.getCenterY())
                            {
                                result = -1;
                            }
                            else if (connector1.getCenterY() > connector2.getCenterY())
                            {
                                result = 1;
                            }
                        }
                        else if (side1 == 2 || side1 == 3)
                        {
                            if (connector1.getCenterX() < connector2.getCenterX())
                            {
                                result = -1;
                            }
                            else if (connector1.getCenterX() > connector2.getCenterX())
                            {
                                result = 1;
                            }
                        }
                    }
                    else if (((PrinoVanObject)node1).getID() < ((PrinoVanObject)node2).getID() || ((PrinoVanObject)node1).getID() == ((PrinoVanObject)node2).getID() && pointSide1 < pointSide2)
                    {
                        // Lower node ID comes first, then the lower point side on the same node;
                        // for instance node IDs 7 and 7 with point sides 1 and 2 give -1.
                        result = -1;
                    }
                    else if (((PrinoVanObject)node1).getID() > ((PrinoVanObject)node2).getID() || ((PrinoVanObject)node1).getID() == ((PrinoVanObject)node2).getID() && pointSide1 > pointSide2)
                    {
                        result = 1;
                    }
                }
            }

            // Because ties return 0, connectors that differ only in fields not read here count as
            // equal, which sorted Java collections treat as duplicates.
            return result;
        }

        // Delegates to the inherited Object equality; this class defines no equality of its own.
        [HideFromJava]
        bool Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals((object)this, obj);
        }
    }
}
