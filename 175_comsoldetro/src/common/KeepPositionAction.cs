/*
 * Adds bounds that hold selected segments at their current cross coordinates with a fixed weight.
 * Supports walks every node of the ConstraintSystem not in the excluded set. It takes connectors
 * when includeConnectors is set and polygons only when they are locked. It bounds each child
 * segment that is x-dominant or flipped according to the two flags. Segments owned by a connector
 * skip that path's first and last child.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
    /** 
     * This option keeps nodes and connectors at their current position by
     * bounding the cross coordinates of their segments.
     */
    [ImplementsAttribute(new string[] { "com.soldetro.common.ILayoutOption" })]
    public class KeepPositionAction : java.lang.Object, ILayoutOption
    {
        private double weight;
        // Nodes skipped by Supports; a null argument becomes an empty NodeSet, so contains can be
        // called without a null check.
        private Set excludedNodes;
        // Segment filters: a segment is bounded when it matches any enabled flag, so with both
        // false nodes are visited but nothing is bounded.
        private bool keepFlippedSegments;
        private bool keepXDominantSegments;
        private bool includeConnectors;

        public KeepPositionAction(double weight, Set excludedNodes, bool keepFlippedSegments, bool keepXDominantSegments, bool includeConnectors)
        {
            this.weight = weight;
            this.excludedNodes = excludedNodes;
            this.keepFlippedSegments = keepFlippedSegments;
            this.keepXDominantSegments = keepXDominantSegments;
            this.includeConnectors = includeConnectors;
            if (this.excludedNodes == null)
            {
                this.excludedNodes = new NodeSet(0);
            }
        }

        /** 
         * This method returns the name of this option.
         *
         * @return  the name of this option object.
         */
        public virtual string GetName()
        {
            return "Keep position";
        }

        /** 
         * This method bounds the segments of the nodes in the constraint system.
         *
         * @param    system    the constraint system on which to
         *                     apply the option
         * @return   true.
         */
        public virtual bool Supports(ConstraintSystem system)
        {
            java.util.Iterator nodeIterator = system.Nodes().iterator();
            while (true)
            {
                if (!nodeIterator.hasNext())
                {
                    break;
                }

                PathShape node = (PathShape)nodeIterator.next();
                if (!this.excludedNodes.contains(node))
                {
                    // Connectors are gated by includeConnectors alone, while polygons also need a
                    // locked state; other node kinds are skipped.
                    if (node.IsConnector() && this.includeConnectors || node.IsPolygon() && ((TBox)(object)node).IsLocked())
                    {
                        java.util.Iterator segmentIterator = node.GetChildren().iterator();
                        while (true)
                        {
                            if (!segmentIterator.hasNext())
                            {
                                break;
                            }

                            EditableSegment segment = (EditableSegment)segmentIterator.next();
                            if (segment.IsXDominant() && this.keepXDominantSegments || segment.IsFlipped() && this.keepFlippedSegments)
                            {
                                // For a connector, the path's first and last child are skipped, so
                                // those end segments get no bound and stay free to follow their
                                // ends.
                                if (segment.GetEndpointPair().IsConnector())
                                {
                                    RoutedPath path = (RoutedPath)(object)segment.GetEndpointPair();
                                    if ((object)segment != (object)path.GetFirstChild() && (object)segment != (object)path.GetLastChild())
                                    {
                                        // The target is the current cross coordinate, so a segment
                                        // at cross coordinate 40 is bounded toward 40 with the
                                        // given weight.
                                        system.AddBound(segment, segment.GetCrossCoord(), this.weight);
                                    }
                                }
                                else
                                {
                                    system.AddBound(segment, segment.GetCrossCoord(), this.weight);
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
