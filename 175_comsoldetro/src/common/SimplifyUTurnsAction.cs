/*
 * Adds fixed-offset constraints that collapse U-turns in routed edges. Supports slides a
 * five-segment window along each edge, padded with the start and end ports. It ties the middle
 * segment to its outer neighbors when the segments on either side of it differ in orientation
 * sign. With simplifyEnds it also ties the first and last segments to a neighbor of their port.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
    /** 
     * This option simplifies polyline edges with U-turns in them.
     */
    [ImplementsAttribute(new string[] { "com.soldetro.common.ILayoutOption" })]
    public class SimplifyUTurnsAction : java.lang.Object, ILayoutOption
    {
        private double weight;
        // When set, end segments are also tied to their ports' neighbors for any edge with at
        // least two children.
        private bool simplifyEnds;

        public SimplifyUTurnsAction(double weight, bool simplifyEnds)
        {
            this.simplifyEnds = simplifyEnds;
            this.weight = weight;
        }

        /** 
         * This method returns the name of this option.
         *
         * @return  the name of this option object.
         */
        public virtual string GetName()
        {
            return "Simplify U-turns";
        }

        /** 
         * This method adds the constraints that remove U-turns from the
         * edges of the specified constraint system.
         *
         * @param    system       the constraint system on which to
         *                        apply the option
         * @return   true.
         */
        public virtual bool Supports(ConstraintSystem system)
        {
            com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
            java.util.Iterator edgeIterator = system.Edges().iterator();
            while (true)
            {
                if (!edgeIterator.hasNext())
                {
                    break;
                }

                RoutedPath edge = (RoutedPath)edgeIterator.next();
                // At least three children are needed because three are read at once below; the
                // start port pads the window on the left.
                if (edge.GetChildCount() > 2)
                {
                    java.util.Iterator segmentIterator = edge.GetChildren().iterator();
                    EditableSegment start = (EditableSegment)(object)edge.GetStartPort();
                    EditableSegment middle = (EditableSegment)segmentIterator.next();
                    EditableSegment end = (EditableSegment)segmentIterator.next();
                    EditableSegment outerEnd = (EditableSegment)segmentIterator.next();
                    EditableSegment outerStart;
                    // Example with children s1 to s4: the loop runs once with middle s2, then the
                    // step after it uses middle s3 with the end port as outerEnd, so every child
                    // from the second to the second-last is tested once.
                    while (true)
                    {
                        if (!segmentIterator.hasNext())
                        {
                            break;
                        }

                        outerStart = start;
                        start = middle;
                        middle = end;
                        end = outerEnd;
                        outerEnd = (EditableSegment)segmentIterator.next();
                        // A U-turn is detected when the segments before and after middle differ in
                        // orientation sign.
                        if (start.GetOrientation().IsPositive() != end.GetOrientation().IsPositive())
                        {
                            system.AddFixedOffset((OrientedSegment)outerStart, (OrientedSegment)middle, this.weight);
                            system.AddFixedOffset((OrientedSegment)middle, (OrientedSegment)outerEnd, this.weight);
                        }
                    }

                    outerStart = start;
                    start = middle;
                    middle = end;
                    end = outerEnd;
                    // The last window closes on the end port, which the loop never reaches.
                    outerEnd = (EditableSegment)(object)edge.GetEndPort();
                    if (start.GetOrientation().IsPositive() != end.GetOrientation().IsPositive())
                    {
                        system.AddFixedOffset((OrientedSegment)outerStart, (OrientedSegment)middle, this.weight);
                        system.AddFixedOffset((OrientedSegment)middle, (OrientedSegment)outerEnd, this.weight);
                    }
                }

                // Runs independently of the U-turn pass, so edges with exactly two children get
                // only these end constraints.
                if (this.simplifyEnds && edge.GetChildCount() > 1)
                {
                    EditableSegment firstSegment = edge.GetFirstChild();
                    OrientedSegment nextSegment = firstSegment.GetNextSegment();
                    // The port neighbor depends on the sign of the second segment: positive uses
                    // the reverse neighbor, otherwise the start-side neighbor.
                    if (nextSegment.GetOrientation().IsPositive())
                    {
                        system.AddFixedOffset((OrientedSegment)firstSegment, edge.GetStartPort().GetReverseNeighbor(), this.weight);
                    }
                    else
                    {
                        system.AddFixedOffset((OrientedSegment)firstSegment, edge.GetStartPort().GetStartSideNeighbor(), this.weight);
                    }

                    EditableSegment lastSegment = edge.GetLastChild();
                    OrientedSegment previousSegment = lastSegment.GetPreviousSegment();
                    // The test is mirrored at the end: a negative previous segment picks the
                    // reverse neighbor of the end port.
                    if (previousSegment.GetOrientation().IsNegative())
                    {
                        system.AddFixedOffset((OrientedSegment)lastSegment, edge.GetEndPort().GetReverseNeighbor(), this.weight);
                    }
                    else
                    {
                        system.AddFixedOffset((OrientedSegment)lastSegment, edge.GetEndPort().GetStartSideNeighbor(), this.weight);
                    }
                }
            }

            return true;
        }
    }
}
