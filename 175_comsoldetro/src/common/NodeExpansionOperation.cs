/*
 * Writes solved geometry from a ConstraintSystem back onto a drawing graph and its nested graphs.
 * Supports binds the system, takes the graph held by the root PathShape, calls UpdateGraph and
 * unbinds the system. UpdateGraph moves a graph to fit its frame; for locked frames it also
 * updates nodes, which recurse into expanded nested graphs, then edges, intergraph edges and
 * labels. Each update looks up the element's counterpart with system.FindNode and falls back when
 * there is none. Edges in the rerouted set have their paths cleared instead of taking the router's
 * result.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.complexity;
using com.soldetro.service.layout;
namespace com.soldetro.common
{
    public class NodeExpansionOperation : java.lang.Object, ILayoutOption
    {
        /// <summary>
        /// Bound only while Supports runs and null otherwise; every update method reads it.
        /// </summary>
        private ConstraintSystem system;

        /// <summary>
        /// Edges whose path nodes and computed clippings are discarded rather than set from their
        /// router.
        /// </summary>
        private java.util.Set reroutedEdges;

        private LayoutSettings4 settings;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateConnector(TSConnector connector)
        {
            // Connectors without a ConnectorBounds2 counterpart are left unchanged.
            ConnectorBounds2 bounds = (ConnectorBounds2)system.FindNode(connector);
            if (bounds != null)
                bounds.UpdateGeometry();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateEdge(TSDEdge edge)
        {
            // Three outcomes: with a router and the edge not rerouted, the router's result is
            // applied; with a router and the edge rerouted, path nodes and computed clippings are
            // discarded; with no router, only clipping points are recomputed.
            OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)system.FindNode(edge);
            if (router != null)
            {
                if (!reroutedEdges.contains(edge))
                {
                    router.ApplyToEdge();
                    return;
                }
                edge.discardAllPathNodes();
                edge.discardCalculatedClippings();
            }
            else
                edge.recomputeClippingPoints();
        }

        /// <summary>
        /// offsetX and offsetY carry the shifts of enclosing graphs and are handed on to nested
        /// graphs with this graph's own shift added.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateGraph(TSDGraph graph, double offsetX, double offsetY)
        {
            MarginFrameNode frame = (MarginFrameNode)system.FindNode(graph);
            if (frame != null)
            {
                // Both shifts stay zero when the frame has no owner, so such a graph is not moved.
                double shiftX = 0.0;
                double shiftY = 0.0;
                if (frame.GetOwner2() != null)
                {
                    // Empty graphs and unlocked fixed-size frames are centered: shift is
                    // content-rect center minus graph center, e.g. (100, 50) minus (80, 50) gives
                    // (20, 0). Otherwise the guides' cross coordinates become the new position of
                    // the graph's local origin.
                    if (graph.nodes().isEmpty() || (frame.HasFixedSize && !frame.IsLocked2()))
                    {
                        double centerX = frame.GetContentRect().getCenterX();
                        double centerY = frame.GetContentRect().getCenterY();
                        shiftX = centerX - graph.getCenterX();
                        shiftY = centerY - graph.getCenterY();
                    }
                    else
                    {
                        shiftX = frame.XGuide.GetCrossCoord() - graph.expandedTransformX(0.0);
                        shiftY = frame.YGuide.GetCrossCoord() - graph.expandedTransformY(0.0);
                    }
                    // An empty graph is moved by moving the node it is nested in; a nonempty one
                    // by shifting a cloned transform and installing it.
                    if (graph.numberOfNodes() == 0)
                    {
                        TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
                        parentNode.moveBy(shiftX, shiftY);
                    }
                    else
                    {
                        TSExpTransform transform = graph.getClonedTransform();
                        transform.shiftX(shiftX);
                        transform.shiftY(shiftY);
                        graph.updateTransform(transform);
                    }
                }
                TSRect contentRect = frame.GetContentRect();
                // Only locked frames push geometry into their contents, in this order: nodes
                // (recursing into nested graphs), edges, owned intergraph edges, labels, then the
                // graph's bounds.
                if (frame.IsLocked2())
                {
                    java.util.Iterator nodeIterator = graph.nodes().iterator();
                    while (nodeIterator.hasNext())
                    {
                        TSDNode node = (TSDNode)nodeIterator.next();
                        UpdateNode(node, offsetX + shiftX, offsetY + shiftY);
                    }

                    java.util.Iterator edgeIterator = graph.edges().iterator();
                    while (edgeIterator.hasNext())
                    {
                        TSDEdge edge = (TSDEdge)edgeIterator.next();
                        UpdateEdge(edge);
                    }

                    java.util.Iterator intergraphIterator = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph).iterator();
                    while (intergraphIterator.hasNext())
                    {
                        TSDEdge edge = (TSDEdge)intergraphIterator.next();
                        UpdateEdge(edge);
                    }

                    java.util.List labels = TSCommonGraphLayoutHelper.getGraphLabels(graph);
                    java.util.Iterator labelIterator = labels.iterator();
                    while (labelIterator.hasNext())
                    {
                        TSLabel label = (TSLabel)labelIterator.next();
                        UpdateLabel(label, contentRect);
                    }

                    graph.updateBounds();
                }
                // Margins are clamped for every frame, locked or not.
                frame.ClampMargins();
                // For owned frames, compares the frame with the graph's frame bounds and the
                // owner's rectangle with the expanded node's bounds at twice the system tolerance,
                // labelling mismatches with the frame id; the nesting manager is updated in
                // between so the node bounds reflect the nested graph.
                if (frame.GetOwner2() != null)
                {
                    TSConstRect frameBounds = graph.getFrameBounds();
                    LayoutMath.ReportRectDifference(frame.ToRect(), frameBounds, system.Tolerance() * 2.0D, "Expanded node frame not right." + frame.GetId(), false);
                    TSDNode expandedNode = TSNestingManager.nestedWithinNode(graph);
                    TSNestingManager nestingManager = (TSNestingManager)TSNestingManager.getManager((TSDGraphManager)graph.getOwnerGraphManager());
                    nestingManager.updateOnNestedGraphBoundsChange(expandedNode);
                    TSConstRect nodeBounds = expandedNode.getBounds();
                    TSRect expectedBounds = frame.GetOwner2().ToRect();
                    LayoutMath.ReportRectDifference(expectedBounds, nodeBounds, system.Tolerance() * 2.0D, "Expanded node size not right." + frame.GetId(), false);
                }
            }
        }

        /// <summary>
        /// An expanded node's nested graph is updated before UpdateNodeBounds; connectors are
        /// updated for every node, including one without an ExpandableNodeBounds counterpart.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateNode(TSDNode node, double offsetX, double offsetY)
        {
            ExpandableNodeBounds bounds = (ExpandableNodeBounds)system.FindNode(node);
            if (bounds != null)
            {
                if (node.isExpanded())
                {
                    TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
                    UpdateGraph(nestedGraph, offsetX, offsetY);
                }
                bounds.UpdateNodeBounds();
            }

            java.util.Iterator connectorIterator = node.connectors().iterator();
            while (connectorIterator.hasNext())
            {
                TSConnector connector = (TSConnector)connectorIterator.next();
                UpdateConnector(connector);
            }
        }

        /// <summary>
        /// A label with a LabelNode is placed by it inside the content rectangle. Any other label
        /// gets its default position and, unless it is owned by the settings graph while that graph
        /// is routed, is moved by the overhang: (3, -2) adds 3 to x and -2 to y, and a zero
        /// overhang leaves it in place.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateLabel(TSLabel label, TSConstRect contentRect)
        {
            LabelNode labelNode = (LabelNode)system.FindNode(label);
            if (labelNode != null)
            {
                labelNode.PlaceLabel(contentRect);
            }
            else
            {
                bool keepInside = true;
                if (label.getOwnerGraph() == settings.Graph() && settings.IsGraphRouted(settings.Graph()))
                    keepInside = false;
                TSCommonGraphLayoutHelper.updateLabelPosition(label);
                TSConstRect labelBounds = label.getBounds();
                if (keepInside)
                {
                    TSPoint overhang = LayoutMath.ComputeOverhang(contentRect, labelBounds);
                    if (overhang.distanceSquared(0.0, 0.0) > 0.0)
                        label.setCenter(label.getCenterX() + overhang.getX(), label.getCenterY() + overhang.getY());
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NodeExpansionOperation(LayoutSettings4 settings, java.util.Set edges)
        {
            this.settings = settings;
            this.system = null;
            this.reroutedEdges = edges;
        }
        
        public virtual string GetName()
        {
            return "Default operation";
        }
        
        /// <summary>
        /// Casts the root's Payload to TSDGraph, updates it with zero offsets, unbinds the system
        /// and returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem b)
        {
            this.system = b;
            TSDGraph graph = (TSDGraph)((PathShape)this.system.Root()).Payload;
            UpdateGraph(graph, 0.0, 0.0);
            this.system = null;
            return true;
        }
    }
}
