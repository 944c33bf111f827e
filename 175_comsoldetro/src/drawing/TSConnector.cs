/*
 * Places a connector on a node and keeps the connector, its labels and the edges that end at it
 * consistent. A connector has no stored center. Its local center comes from the owning node's
 * center, plus a constant offset, plus a proportional ratio times the node's size. Public
 * coordinates pass through the owner graph's expanded transform, and the "Local" members work in
 * the graph's own space. Setters capture the old bounds, change the offsets or the size, and then
 * call NotifyMoved or NotifyResized, which shift the labels, update graph bounds, refresh the
 * node's incident edges and fire change events. Most setters that reposition the connector do
 * nothing until it is owned by a node.
 */
using com.soldetro.drawing.events;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util;
using java.util;
using System.Runtime.Serialization;

namespace com.soldetro.drawing
{
    /// <summary>
    /// A TSConnector is a local object that coordinates connections for a node.
    /// </summary>
    [System.Serializable]
    public class TSConnector : PrinoVanObject, TSLabelContainer, TSDTopologyObject, TSHasShape, TSGeometricObject, TSSolidGeometricObject, TSAbstractGraphObject
    {
        /// <summary>
        /// Direction names assigned in the static constructor; getDefaultLabelDirection returns
        /// CONNECTOR_BOTTOM.
        /// </summary>
        public static string CONNECTOR_BOTTOM;
        public static string CONNECTOR_LEFT;
        public static string CONNECTOR_RIGHT;
        public static string CONNECTOR_TOP;

        /// <summary>
        /// Multiplied by the owning node's local width and added to the node's center X.
        /// assignCenter uses 0.5 for the right edge and -0.5 for the left edge, so values in
        /// between place the connector inside the node.
        /// </summary>
        internal double ProportionalXRatio;

        internal double ProportionalYRatio;

        /// <summary>
        /// Constant X distance added after the proportional part. assignCenter makes it nonzero
        /// only when the target point lies on or beyond a vertical side of the node, and it then
        /// measures how far beyond.
        /// </summary>
        internal double OuterXOffset;

        /// <summary>
        /// resetMembersToDefault sets an oval, and setShape replaces null with an oval, so those
        /// two paths never leave this null.
        /// </summary>
        public TSAbstractShape connectorShape;

        /// <summary>
        /// The connector width and height.
        /// </summary>
        protected internal TSSize connectorSize;

        /// <summary>
        /// Constant Y distance added after the proportional Y part, set by assignCenter only when
        /// the point lies on or beyond the node's top or bottom.
        /// </summary>
        internal double OuterYOffset;

        /// <summary>
        /// Ordered labels of this connector. Insertion appends, and every label walk below goes
        /// first to last except getLocalLastLabelTouchingBounds.
        /// </summary>
        internal TSDLList LabelList;

        /// <summary>
        /// Traversal flag read and written only through isVisited and setVisited.
        /// </summary>
        internal bool Visited;

        private const long serialVersionUID = 1L;

        /// <summary>
        /// The direction strings are assigned by the static constructor, so nothing further is
        /// needed here.
        /// </summary>
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Derives X from the node rather than from stored coordinates. Example: node center 50,
        /// node width 100, constant offset 20, ratio 0.5 gives 50 + 20 + 0.5 * 100 = 120, which is
        /// 20 to the right of the node's right edge.
        /// </summary>
        public virtual double getLocalCenterX()
        {
            TSDNode node = (TSDNode)base.getOwner();
            if (node != null)
            {
                return node.getLocalCenterX() + this.getLocalConstantXOffset() + this.getProportionalXOffset() * node.getLocalWidth();
            }
            // A connector without a node reports X 0, so the local geometry of a detached
            // connector centers on the origin.
            return 0.0;
        }

        /// <summary>
        /// Same derivation as X, using the constant Y offset, the proportional Y ratio and the
        /// node's local height. Y grows toward the top, as getLocalTop adds half the height.
        /// </summary>
        public virtual double getLocalCenterY()
        {
            TSDNode node = (TSDNode)base.getOwner();
            if (node != null)
            {
                return node.getLocalCenterY() + this.getLocalConstantYOffset() + this.getProportionalYOffset() * node.getLocalHeight();
            }
            return 0.0;
        }

        /// <summary>
        /// Gets the center point of this connector.
        /// </summary>
        /// <returns> the center point of this connector. </returns>
        public virtual TSConstPoint getCenter()
        {
            // Copies the local center into a mutable point only when the graph asks for an
            // expanded transform. Otherwise the new point from getLocalCenter is returned as it
            // is.
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSPoint center = new TSPoint(this.getLocalCenter());
                graph.expandedTransformPoint(center);
                return center;
            }
            return this.getLocalCenter();
        }

        /// <summary>
        /// Gets the bottom of the connector.
        /// </summary>
        /// <returns> the bottom of the connector. </returns>
        public virtual double getBottom()
        {
            // Applies expandedTransformY whenever an owner graph exists, without first asking
            // isExpandedTransformRequired as getCenter and getBounds do. getLeft, getRight and
            // getTop follow the same pattern.
            double bottom = this.getLocalBottom();
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                bottom = graph.expandedTransformY(bottom);
            }
            return bottom;
        }

        /// <summary>
        /// Gets the left side of the connector.
        /// </summary>
        /// <returns> the left side of the connector. </returns>
        public virtual double getLeft()
        {
            double left = this.getLocalLeft();
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                left = graph.expandedTransformX(left);
            }
            return left;
        }

        /// <summary>
        /// Gets the right side of the connector.
        /// </summary>
        /// <returns> the right side of the connector. </returns>
        public virtual double getRight()
        {
            double right = this.getLocalRight();
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                right = graph.expandedTransformX(right);
            }
            return right;
        }

        /// <summary>
        /// Gets the top of the connector.
        /// </summary>
        /// <returns> the top of the connector. </returns>
        public virtual double getTop()
        {
            double top = this.getLocalTop();
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                top = graph.expandedTransformY(top);
            }
            return top;
        }

        /// <summary>
        /// Filters this connector's edges by bit flags in i. Each set bit keeps only edges that
        /// pass its test, and a clear bit does not filter. Bits 1/2 select
        /// non-intergraph/intergraph, 4/8 meta/non-meta, 16/32 viewable/non-viewable, 64/128
        /// reachable/unreachable, and 4096/8192 under/not under an anchor graph. Setting both bits
        /// of one pair yields an empty list. Example: i = 5 keeps non-intergraph meta edges.
        /// </summary>
        public virtual List buildIncidentEdges(int i)
        {
            TSDLList result = new TSDLList();
            TSDNode node = (TSDNode)base.getOwner();
            if (node != null)
            {
                // Works on a copy of incidentEdges, so adding intergraph edges below does not
                // touch the lists it came from.
                TSArrayList candidates = new TSArrayList(this.incidentEdges());
                PrinoVanManager manager = this.getOwnerGraph().getOwnerGraphManager();
                Iterator iter;
                // Intergraph edges are read from the graph manager, not from the node, and are
                // matched here by source or target connector identity. The scan runs only when the
                // manager reports an intergraph.
                if (manager != null && manager.queryIntergraph() != null)
                {
                    iter = manager.intergraphEdges().iterator();
                    while (iter.hasNext())
                    {
                        TSDEdge edge = (TSDEdge)iter.next();
                        if (edge.getSourceConnector() == this || edge.getTargetConnector() == this)
                        {
                            ((List)candidates).add(edge);
                        }
                    }
                }
                iter = ((List)candidates).iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    // Each nested condition is "bit set and edge passes, or bit clear". An edge
                    // reaches the result only if it passes every enabled test.
                    if ((i & 1) != 0 && !edge.isIntergraphEdge() || (i & 1) == 0)
                    {
                        if ((i & 2) != 0 && edge.isIntergraphEdge() || (i & 2) == 0)
                        {
                            if ((i & 4) != 0 && edge.isMetaEdge() || (i & 4) == 0)
                            {
                                if ((i & 8) != 0 && !edge.isMetaEdge() || (i & 8) == 0)
                                {
                                    if ((i & 16) != 0 && edge.isViewable() || (i & 16) == 0)
                                    {
                                        if ((i & 32) != 0 && !edge.isViewable() || (i & 32) == 0)
                                        {
                                            if ((i & 64) != 0 && edge.isReachable() || (i & 64) == 0)
                                            {
                                                if ((i & 128) != 0 && !edge.isReachable() || (i & 128) == 0)
                                                {
                                                    if ((i & 4096) != 0 && edge.isUnderAnchorGraph() || (i & 4096) == 0)
                                                    {
                                                        if ((i & 8192) != 0 && !edge.isUnderAnchorGraph() || (i & 8192) == 0)
                                                        {
                                                            ((List)result).add(edge);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Returns an empty list when the connector has no node.
            return result;
        }

        /// <summary>
        /// Gets the bounds of this connector.
        /// </summary>
        /// <returns> the bounds of this connector. </returns>
        public virtual TSConstRect getBounds()
        {
            // Both branches return a fresh TSRect, so callers may change the result without
            // affecting the connector.
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect bounds = new TSRect(this.getLocalBounds());
                graph.expandedTransformRect(bounds);
                return bounds;
            }
            return new TSRect(this.getLocalBounds());
        }

        /// <summary>
        /// Gets the x-coordinate of the center of this connector.
        /// </summary>
        /// <returns> the x-coordinate of the center of this connector. </returns>
        public virtual double getCenterX()
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                return graph.expandedTransformX(this.getLocalCenterX());
            }
            return this.getLocalCenterX();
        }

        /// <summary>
        /// Gets the y-coordinate of the center of this connector.
        /// </summary>
        /// <returns> the y-coordinate of the center of this connector. </returns>
        public virtual double getCenterY()
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                return graph.expandedTransformY(this.getLocalCenterY());
            }
            return this.getLocalCenterY();
        }

        /// <summary>
        /// Gets the height of the connector.
        /// </summary>
        /// <returns> the height of the connector. </returns>
        public virtual double getHeight()
        {
            // Returns the local height with no transform, unlike the side and center getters.
            // getWidth works the same way.
            return this.getLocalHeight();
        }

        /// <summary>
        /// Gets the local bounds of this connector.
        /// </summary>
        /// <returns> the local bounds of this connector. </returns>
        public virtual TSConstRect getLocalBounds()
        {
            // Builds a rectangle centered on the derived center. Example: center (120, 40), width
            // 10, height 6 gives left 115, bottom 37, right 125, top 43.
            double centerX = this.getLocalCenterX();
            double centerY = this.getLocalCenterY();
            return new TSConstRect(centerX - this.getLocalWidth() / 2.0, centerY - this.getLocalHeight() / 2.0, centerX + this.getLocalWidth() / 2.0, centerY + this.getLocalHeight() / 2.0);
        }

        public virtual TSShape getShape()
        {
            return this.connectorShape;
        }

        /// <summary>
        /// Gets the width of the connector.
        /// </summary>
        /// <returns> the width of the connector. </returns>
        public virtual double getWidth()
        {
            return this.getLocalWidth();
        }

        /// <summary>
        /// Sets the center point of this connector.
        /// </summary>
        /// <param name="tscp"> the new center point of this connector. </param>
        public virtual void setCenter(TSConstPoint tscp)
        {
            // Copies the argument before transforming it in place, so the caller's point is not
            // modified. It then maps the point to local space and delegates to setLocalCenter,
            // which ignores the call when there is no node.
            TSPoint point = new TSPoint(tscp);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                graph.inverseExpandedTransformPoint(point);
            }
            this.setLocalCenter(point.getX(), point.getY());
        }

        /// <summary>
        /// Overridden to return the owner graph of the connector.  If the
        /// connector is owned by a node, the node's owner graph is returned.
        /// </summary>
        /// <returns> the graph that owns this connector's node. </returns>
        public override PrinoVan getOwnerGraph()
        {
            // A connector is owned by a node, so its graph is the node's graph. Without a node
            // there is no graph, and every graph-dependent path then uses its untransformed or
            // silent branch.
            if (base.getOwner() != null)
            {
                return (TSDGraph)base.getOwner().getOwnerGraph();
            }
            return null;
        }

        /// <summary>
        /// Gets the proportional x offset of this connector from the center of its node's bounding box.
        /// </summary>
        /// <returns> the x offset. </returns>
        public virtual double getProportionalXOffset()
        {
            return this.ProportionalXRatio;
        }

        /// <summary>
        /// Gets the proportional y offset of this connector from the center of its node's bounding box.
        /// </summary>
        /// <returns> the y offset. </returns>
        public virtual double getProportionalYOffset()
        {
            return this.ProportionalYRatio;
        }

        /// <summary>
        /// Sets the center of the connector.
        /// </summary>
        /// <param name="tscp"> the new center of the connector. </param>
        public virtual void setLocalCenter(TSConstPoint tscp)
        {
            // A null point is ignored rather than treated as an error.
            if (tscp != null)
            {
                this.setLocalCenter(tscp.getX(), tscp.getY());
            }
        }

        /// <summary>
        /// Gets the degree of this connector.  The degree is the number of edges
        /// connected to this connector.
        /// </summary>
        /// <returns>  the degree of this connector. </returns>
        public virtual int degree()
        {
            // Counts in-edges of the node whose target connector is this one, plus out-edges whose
            // source connector is this one. Edges attached to the node but to other connectors are
            // not counted.
            TSDNode node = (TSDNode)base.getOwner();
            int count = 0;
            if (node != null)
            {
                Iterator inIter = node.inEdges().iterator();
                while (inIter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)inIter.next();
                    if (edge.getTargetConnector() == this)
                    {
                        count++;
                    }
                }
                Iterator outIter = node.outEdges().iterator();
                while (outIter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)outIter.next();
                    if (edge.getSourceConnector() == this)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Gets the constant x offset of this connector.
        /// </summary>
        /// <returns> the constant x offset. </returns>
        public virtual double getConstantXOffset()
        {
            return this.getLocalConstantXOffset();
        }

        /// <summary>
        /// Gets the constant y offset of this connector.
        /// </summary>
        /// <returns> the constant y offset. </returns>
        public virtual double getConstantYOffset()
        {
            return this.getLocalConstantYOffset();
        }

        /// <summary>
        /// Overridden to return <seealso cref="getOwnerGraph()"/>.
        /// </summary>
        /// <returns> the owner graph of this connector. </returns>
        public override PrinoVan getTransformGraph()
        {
            // Transforms are taken from the owner graph, so a connector's coordinates follow its
            // node's graph.
            return this.getOwnerGraph();
        }

        /// <summary>
        /// Gets the center point of this connector.
        /// </summary>
        /// <returns> the center point of this connector. </returns>
        public virtual TSConstPoint getLocalCenter()
        {
            // Combines the two derived coordinates into a new immutable point on each call.
            TSConstPoint center = new TSConstPoint(this.getLocalCenterX(), this.getLocalCenterY());
            return center;
        }

        /// <summary>
        /// Sets the constant x offset for this connector.  This constant offset together
        /// with the proportional offsets determine the x-coordinate of the location
        /// of this connector.
        /// </summary>
        /// <param name="d"> the new constant x offset. </param>
        public virtual void setConstantXOffset(double d)
        {
            // Forwards to the local setter; no transform is applied to an offset.
            this.setLocalConstantXOffset(d);
        }

        /// <summary>
        /// Sets the constant y offset for this connector. This constant offset together
        /// with the proportional offsets determine the y-coordinate of the location
        /// of this connector.
        /// </summary>
        /// <param name="d"> the new constant y offset. </param>
        public virtual void setConstantYOffset(double d)
        {
            this.setLocalConstantYOffset(d);
        }

        /// <summary>
        /// Sets the proportional x offset for this connector.  This proportional offset
        /// together with the constant offsets determine the x-coordinate of the location
        /// of this connector.
        /// </summary>
        /// <param name="d"> the new proportional x offset. </param>
        public virtual void setProportionalXOffset(double d)
        {
            // Changes only when the value differs, which avoids a spurious move notification. The
            // old bounds are read with mask 7, which has bit 2 set, so they include the labels,
            // and they are taken before the field changes so NotifyMoved can compare old and new
            // positions.
            if (this.getProportionalXOffset() != d)
            {
                TSConstRect oldBounds = this.getLocalBounds(7);
                this.ProportionalXRatio = d;
                this.NotifyMoved(oldBounds);
            }
        }

        /// <summary>
        /// Sets the proportional y offset for this connector. This proportional offset
        /// together with the constant offsets determine the y-coordinate of the location
        /// of this connector.
        /// </summary>
        /// <param name="d"> the new proportional y offset. </param>
        public virtual void setProportionalYOffset(double d)
        {
            // Same change check and ordering as setProportionalXOffset, for the vertical ratio.
            if (this.getProportionalYOffset() != d)
            {
                TSConstRect oldBounds = this.getLocalBounds(7);
                this.ProportionalYRatio = d;
                this.NotifyMoved(oldBounds);
            }
        }

        /// <summary>
        /// Gets the local constant x offset.
        /// </summary>
        /// <returns> the constant x offset. </returns>
        public virtual double getLocalConstantXOffset()
        {
            return this.OuterXOffset;
        }

        /// <summary>
        /// Gets the local constant y offset.
        /// </summary>
        /// <returns> the constant y offset. </returns>
        public virtual double getLocalConstantYOffset()
        {
            return this.OuterYOffset;
        }

        /// <summary>
        /// Gets this connector's label list.  The returned list is the ordered
        /// list of labels.  Do not modify this list.  To add or delete a label from
        /// this connector, use the insertLabel and removeLabel methods.
        /// </summary>
        /// <returns> this connector's label list. </returns>
        public virtual List labels()
        {
            return this.LabelList;
        }

        /// <summary>
        /// Sets the local constant x offset for this connector. This constant offset
        /// together with the proportional offsets determine the x-coordinate of the
        /// location of this connector.
        /// </summary>
        /// <param name="d"> the new constant x offset. </param>
        public virtual void setLocalConstantXOffset(double d)
        {
            // Unlike the proportional setters, it notifies even when the value does not change.
            // The old bounds, including labels, are still captured before the assignment.
            TSConstRect oldBounds = this.getLocalBounds(7);
            this.OuterXOffset = d;
            this.NotifyMoved(oldBounds);
        }

        /// <summary>
        /// Sets the local constant y offset for this connector. This constant offset
        /// together with the proportional offsets determine the y-coordinate of the
        /// location of this connector.
        /// </summary>
        /// <param name="d"> the new constant y offset. </param>
        public virtual void setLocalConstantYOffset(double d)
        {
            // Same ordering as the X version: capture the old bounds with labels, assign, then
            // notify.
            TSConstRect oldBounds = this.getLocalBounds(7);
            this.OuterYOffset = d;
            this.NotifyMoved(oldBounds);
        }

        /// <summary>
        /// Creates the label through the overridable newLabel factory, so a subclass can supply its
        /// own label type, then appends it through insert so that counting and notification happen.
        /// </summary>
        public virtual TSConnectorLabel addLabel()
        {
            TSConnectorLabel label = this.newLabel();
            this.insert(label);
            return label;
        }

        /// <summary>
        /// Gets the local size of this connector.
        /// </summary>
        /// <returns> the local size of this connector. </returns>
        public virtual TSConstSize getLocalSize()
        {
            return this.connectorSize;
        }

        /// <summary>
        /// Sets the local size of this connector.
        /// </summary>
        /// <param name="tscs"> the local size of this connector. </param>
        public virtual void setLocalSize(TSConstSize tscs)
        {
            // Splits the size into width and height so that the change and notification logic
            // lives only in setLocalSizeInternal.
            this.setLocalSize(tscs.getWidth(), tscs.getHeight());
        }

        /// <summary>
        /// Sets the shape of the connector.
        /// </summary>
        /// <param name="tss"> the shape of the connector. </param>
        public virtual void setShape(TSShape tss)
        {
            // Compares references through object casts, so any overloaded equality on the shape
            // types is bypassed and only a different instance counts as a change.
            TSAbstractShape oldShape = this.connectorShape;
            if ((object)tss != (object)oldShape)
            {
                TSAbstractShape newShape = (TSAbstractShape)tss;
                if (newShape == null)
                {
                    // A null shape falls back to the shared oval instance, which keeps getShape
                    // non-null for the containment and distance tests.
                    newShape = TSOvalShape.getInstance();
                }
                this.connectorShape = newShape;
                // Edge clipping depends on the connector's outline, so every incident and
                // disconnected edge is clipped again after the shape changes.
                this.recomputeClippingPoints();
                // The event fires only when the connector's node is itself owned. The old and new
                // shapes travel in the event data.
                if (this.isOwned() && base.getOwner().isOwned())
                {
                    PrinoVan graph = this.getOwnerGraph();
                    if (graph.isFiringEvents())
                    {
                        graph.fireEvent(new TSDrawingChangeEvent(1048576L, new TSDrawingChangeEventData(this, oldShape, newShape)));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the label list for this connector.  The returned list is the ordered
        /// list of labels.  The label list should not be modified.  To add to or
        /// remove from this connector, use the methods <seealso cref="insert(TSConnectorLabel)"/>
        /// and <seealso cref="remove(TSLabel)"/>.
        /// </summary>
        /// <returns> the label list for this connector. </returns>
        public virtual List getLabels()
        {
            return this.labels();
        }

        /// <summary>
        /// Gets the size of this connector.
        /// </summary>
        /// <returns> the size of this connector. </returns>
        public virtual TSConstSize getSize()
        {
            return this.getLocalSize();
        }

        /// <summary>
        /// Inserts the specified label to the end of the label list of this
        /// connector.
        /// </summary>
        /// <param name="tscl"> the object to be inserted. </param>
        public virtual void insert(TSConnectorLabel tscl)
        {
            ((TSDList)this.LabelList).add(tscl);
            // Appends first, then counts the label in the graph, then calls onInsert, then
            // ltShiftBounds. The label is placed relative to the connector before the graph learns
            // its bounds.
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (this.isOwned() && base.getOwner() != null && base.getOwner().isOwned())
            {
                // The per-graph connector label count is raised only for a connector on an owned
                // node. remove lowers it under the same condition, which keeps the count balanced.
                graph.connectorLabelCount++;
            }
            ((TSLabel)tscl).onInsert(this);
            ((TSRectangularObjectLabel)tscl).ltShiftBounds();
            // Bounds notification goes through the owning node, using the label's already shifted
            // local bounds.
            if (this.isOwned() && graph != null && graph.isGeometryChangeNotified())
            {
                ((TSDNode)base.getOwner()).NotifyGraphBoundsInserted(tscl.getLocalBounds());
            }
        }

        /// <summary>
        /// Removes the specified label.
        /// </summary>
        /// <param name="tsl"> the label to remove. </param>
        public virtual void remove(TSLabel tsl)
        {
            // The bounds are read before the label leaves the list, so the graph is told the area
            // the label used to occupy.
            TSConstRect oldBounds = tsl.getLocalBounds();
            ((TSDList)this.LabelList).remove(tsl);
            tsl.onRemove(this);
            if (this.isOwned() && base.getOwner() != null && base.getOwner().isOwned())
            {
                // The graph is reached as the node's owner, and is used for the label count and
                // for the geometry notification.
                TSDGraph graph = (TSDGraph)base.getOwner().getOwner();
                graph.connectorLabelCount--;
                if (graph.isGeometryChangeNotified())
                {
                    ((TSDNode)base.getOwner()).NotifyGraphBoundsRemoved(oldBounds);
                }
            }
        }

        /// <summary>
        /// Sets the size of this connector.
        /// </summary>
        /// <param name="tscs"> the size of this connector. </param>
        public virtual void setSize(TSConstSize tscs)
        {
            this.setLocalSize(tscs);
        }

        /// <summary>
        /// Callers must capture oldBounds before changing geometry. It runs only when the
        /// connector, its node and the node's graph all take part in geometry-change notification,
        /// and then shifts the labels, updates graph bounds, refreshes the node's incident edges
        /// and fires a move event.
        /// </summary>
        internal virtual void NotifyMoved(TSConstRect oldBounds)
        {
            TSDNode node = (TSDNode)base.getOwner();
            if (this.isOwned() && node.isOwned() && ((TSDGraph)node.getOwner()).isGeometryChangeNotified())
            {
                // Labels follow the connector, so they are shifted before the node reports new
                // graph bounds.
                this.ltUpdateBoundsOfLabels();
                node.NotifyGraphBoundsMoved(oldBounds);
                node.UpdateIncidentEdges();
                // The move event is fired only when the transformed connector center differs from
                // the center of the old bounds passed in.
                if (node != null && node.isOwned() && node.getOwnerGraph() != null && !this.getCenter().equals(oldBounds.getCenter()))
                {
                    PrinoVan graph = node.getOwnerGraph();
                    graph.fireEvent(new TSDrawingChangeEvent(32768L, new TSDrawingChangeEventData(this, oldBounds, this.getLocalBounds())));
                }
            }
        }

        /// <summary>
        /// Returns the first visible label intersecting bounds that comes after the label equal to
        /// after. With after null it returns the first match. Example: labels A, B, C all
        /// intersect, after = A gives B. If after is not among the matches, it returns null.
        /// </summary>
        [System.Obsolete]
        internal virtual TSConnectorLabel FindLabelTouchingBounds(TSConstRect bounds, object after)
        {
            bool found = after == null;
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                if (((TSLabel)label).isVisible() && label.locallyIntersects(bounds))
                {
                    if (found)
                    {
                        return label;
                    }
                    // Once the label equal to after is seen, the next matching label is returned.
                    found = label.Equals(after);
                }
                cell = cell.getNext();
            }
            return null;
        }

        /// <summary>
        /// Converts a local point into offsets against the node's local bounds without sending any
        /// notification; setLocalCenter handles notification. Each axis clamps the ratio to an edge
        /// when the point is on or past that edge and stores the overshoot as the constant offset.
        /// Example: node left 0, right 100, d1 = 120 gives ratio 0.5 and offset 20.
        /// </summary>
        public virtual void assignCenter(double d1, double d2)
        {
            TSConstRect nodeBounds = ((TSDNode)base.getOwner()).getLocalBounds();
            // On or past the right edge, the ratio is pinned to 0.5 and the excess goes into the
            // constant offset.
            if (d1 >= nodeBounds.getRight())
            {
                this.ProportionalXRatio = 0.5;
                this.OuterXOffset = d1 - nodeBounds.getRight();
            }
            else if (d1 <= nodeBounds.getLeft())
            {
                this.ProportionalXRatio = -0.5;
                this.OuterXOffset = d1 - nodeBounds.getLeft();
            }
            else
            {
                // Inside the node the position is purely proportional. Example: node center 50,
                // width 100, d1 = 75 gives ratio 0.25 and offset 0. A zero width never reaches
                // this division, because left equals right and one of the earlier branches always
                // matches.
                this.ProportionalXRatio = (d1 - nodeBounds.getCenterX()) / nodeBounds.getWidth();
                this.OuterXOffset = 0.0;
            }
            // Top is the larger Y value, so a point at or above the top pins the ratio to 0.5.
            if (d2 >= nodeBounds.getTop())
            {
                this.ProportionalYRatio = 0.5;
                this.OuterYOffset = d2 - nodeBounds.getTop();
            }
            else if (d2 <= nodeBounds.getBottom())
            {
                this.ProportionalYRatio = -0.5;
                this.OuterYOffset = d2 - nodeBounds.getBottom();
            }
            else
            {
                // Vertical counterpart of the proportional case. A zero height likewise never
                // reaches this division.
                this.ProportionalYRatio = (d2 - nodeBounds.getCenterY()) / nodeBounds.getHeight();
                this.OuterYOffset = 0.0;
            }
            // Edges are clipped again immediately, because their end points depend on the
            // connector position.
            this.recomputeClippingPoints();
        }

        /// <summary>
        /// Assigns the size and clips the edges again with no change notification.
        /// setLocalSizeInternal wraps it with notification when the connector is owned.
        /// </summary>
        public virtual void assignSize(double d1, double d2)
        {
            this.connectorSize.setSize(d1, d2);
            this.recomputeClippingPoints();
        }

        /// <summary>
        /// Resize counterpart of NotifyMoved. It uses notifyGraphOnResize, and the event fires only
        /// if the center differs from the old bounds' center.
        /// </summary>
        internal virtual void NotifyResized(TSConstRect oldBounds)
        {
            TSDNode node = (TSDNode)base.getOwner();
            if (this.isOwned() && node.isOwned() && ((TSDGraph)node.getOwner()).isGeometryChangeNotified())
            {
                this.ltUpdateBoundsOfLabels();
                node.notifyGraphOnResize(oldBounds);
                node.UpdateIncidentEdges();
                if (node != null && node.isOwned() && node.getOwnerGraph() != null && !this.getCenter().equals(oldBounds.getCenter()))
                {
                    PrinoVan graph = node.getOwnerGraph();
                    graph.fireEvent(new TSDrawingChangeEvent(262144L, new TSDrawingChangeEventData(this, oldBounds, this.getLocalBounds())));
                }
            }
        }

        /// <summary>
        /// Maps the point back into local space instead of transforming the connector, then applies
        /// the local shape test.
        /// </summary>
        public virtual bool contains(double d1, double d2)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSPoint point = new TSPoint(d1, d2);
                graph.inverseExpandedTransformPoint(point);
                return this.locallyContains(point.getX(), point.getY());
            }
            return this.locallyContains(d1, d2);
        }

        /// <summary>
        /// The rectangle is inverse-transformed and then read back through its corners, so a
        /// transform that swaps sides still gives a well-ordered local rectangle.
        /// </summary>
        public virtual bool contains(double d1, double d2, double d3, double d4)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect rect = new TSRect(d1, d2, d3, d4);
                graph.inverseExpandedTransformRect(rect);
                return this.locallyContains(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
            }
            return this.locallyContains(d1, d2, d3, d4);
        }

        /// <summary>
        /// When the graph is firing events, events are turned off during remove and back on
        /// afterward, so the removal itself fires nothing. onDiscard then runs in either branch.
        /// </summary>
        public virtual void discard(TSLabel tsl)
        {
            if (this.getOwnerGraph() != null && this.getOwnerGraph().isFiringEvents())
            {
                this.getOwnerGraph().setFireEvents(false);
                this.remove(tsl);
                this.getOwnerGraph().setFireEvents(true);
            }
            else
            {
                this.remove(tsl);
            }
            tsl.onDiscard(this);
        }

        public virtual void discardAllLabels()
        {
            // The next cell is taken before discarding, because discard removes the current cell
            // from the list.
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSDListCell next = cell.getNext();
                this.discard((TSConnectorLabel)cell.getObject());
                cell = next;
            }
        }

        /// <summary>
        /// Keeps only those of the node's disconnected edges that name this connector as source or
        /// target. The result is empty when there is no node.
        /// </summary>
        public virtual List disconnectedEdges()
        {
            TSDList result = new TSDList();
            TSDNode node = (TSDNode)base.getOwner();
            if (node != null)
            {
                Iterator iter = node.disconnectedEdges().iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    if (edge.getTargetConnector() == this || edge.getSourceConnector() == this)
                    {
                        ((List)result).add(edge);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the local attachment point and maps it with the expanded transform when an owner
        /// graph exists.
        /// </summary>
        public virtual TSConstPoint getAttachmentPoint()
        {
            TSPoint point = new TSPoint(this.getLocalAttachmentPoint());
            if (this.getOwnerGraph() != null)
            {
                ((TSDGraph)this.getOwnerGraph()).expandedTransformPoint(point);
            }
            return point;
        }

        /// <summary>
        /// Chooses where an edge meets the node, in three cases: the node's center when the
        /// connector center is inside the node shape, a clamped point when the node has zero width
        /// or height, and otherwise the node shape's intersection with the line from the node
        /// center toward the connector center.
        /// </summary>
        public virtual TSConstPoint getLocalAttachmentPoint()
        {
            TSDNode node = (TSDNode)base.getOwner();
            // A connector inside the node's outline attaches at the node's center.
            if (node.getShape().contains(this.getLocalCenter(), node.getLocalCenterX(), node.getLocalCenterY(), node.getLocalWidth(), node.getLocalHeight()))
            {
                return node.getLocalBounds().getCenter();
            }
            // A flat node has no outline to intersect, so each coordinate is clamped to the node's
            // extent. Example: width 0, node center X 50, height 40 from bottom 10 to top 50,
            // connector Y 70 gives (50, 50).
            if (node.getLocalWidth() == 0.0 || node.getLocalHeight() == 0.0)
            {
                double x;
                if (node.getLocalWidth() == 0.0)
                {
                    x = node.getLocalCenterX();
                }
                else if (this.getLocalCenterX() - node.getLocalLeft() <= 0.0)
                {
                    x = node.getLocalLeft();
                }
                else if (this.getLocalCenterX() - node.getLocalRight() >= 0.0)
                {
                    x = node.getLocalRight();
                }
                else
                {
                    x = this.getLocalCenterX();
                }
                double y;
                if (node.getLocalHeight() == 0.0)
                {
                    y = node.getLocalCenterY();
                }
                else if (this.getLocalCenterY() - node.getLocalBottom() <= 0.0)
                {
                    y = node.getLocalBottom();
                }
                else if (this.getLocalCenterY() - node.getLocalTop() >= 0.0)
                {
                    y = node.getLocalTop();
                }
                else
                {
                    y = this.getLocalCenterY();
                }
                return new TSConstPoint(x, y);
            }
            // Example: node centered at (0, 0) with a rectangular shape 100 wide, connector at
            // (200, 0); the intersection would be the right side at (50, 0), depending on the
            // shape's intersection method.
            return node.getShape().intersection(node.getLocalCenterX(), node.getLocalCenterY(), this.getLocalCenterX(), this.getLocalCenterY(), node.getLocalCenterX(), node.getLocalCenterY(), node.getLocalWidth(), node.getLocalHeight());
        }

        /// <summary>
        /// Half the height is taken off the center, because Y grows toward the top.
        /// </summary>
        public virtual double getLocalBottom()
        {
            return this.getLocalCenterY() - this.getLocalHeight() / 2.0;
        }

        /// <summary>
        /// With bit 2 of i set, returns the lowest bottom among the connector and all its labels.
        /// Otherwise it returns the connector's own bottom.
        /// </summary>
        public virtual double getLocalBottom(int i)
        {
            double bottom = this.getLocalBottom();
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    double labelBottom = label.getLocalBottom();
                    if (labelBottom < bottom)
                    {
                        bottom = labelBottom;
                    }
                    cell = cell.getNext();
                }
            }
            return bottom;
        }

        /// <summary>
        /// With bit 2 set, each label's bounds are merged into a copy of the connector bounds. Mask
        /// 7, used by the setters, takes this path.
        /// </summary>
        public virtual TSConstRect getLocalBounds(int i)
        {
            TSRect bounds = new TSRect(this.getLocalBounds());
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    label.mergeLocalBounds(bounds);
                    cell = cell.getNext();
                }
            }
            return bounds;
        }

        /// <summary>
        /// Size is stored, not derived, so width and height do not depend on the node.
        /// </summary>
        public virtual double getLocalHeight()
        {
            return this.connectorSize.getHeight();
        }

        /// <summary>
        /// Prepends each visible label fully inside tscr, so the result lists matches last to
        /// first. When l is given, matches are added to the front of the caller's list and that
        /// same list is returned.
        /// </summary>
        [System.Obsolete]
        public virtual List getLocalLabelsInsideBounds(TSConstRect tscr, List l)
        {
            List result = l;
            if (result == null)
            {
                result = new TSArrayList();
            }
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                if (((TSLabel)label).isVisible() && label.locallyInside(tscr))
                {
                    result.add(0, label);
                }
                cell = cell.getNext();
            }
            return result;
        }

        /// <summary>
        /// Same as the inside variant but uses intersection, again prepending to l or to a new
        /// list.
        /// </summary>
        [System.Obsolete]
        public virtual List getLocalLabelsTouchingBounds(TSConstRect tscr, List l)
        {
            List result = l;
            if (result == null)
            {
                result = new TSArrayList();
            }
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                if (((TSLabel)label).isVisible() && label.locallyIntersects(tscr))
                {
                    result.add(0, label);
                }
                cell = cell.getNext();
            }
            return result;
        }

        /// <summary>
        /// Walks from the last label backward and returns the first visible intersecting label
        /// found after passing the one equal to obj. With obj null it returns the last such label
        /// in list order.
        /// </summary>
        [System.Obsolete]
        public virtual TSConnectorLabel getLocalLastLabelTouchingBounds(TSConstRect tscr, object obj)
        {
            bool found = obj == null;
            TSDListCell cell = this.LabelList.lastCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                if (((TSLabel)label).isVisible() && label.locallyIntersects(tscr))
                {
                    if (found)
                    {
                        return label;
                    }
                    found = label.Equals(obj);
                }
                cell = cell.getPrevious();
            }
            return null;
        }

        public virtual double getLocalLeft()
        {
            return this.getLocalCenterX() - this.getLocalWidth() / 2.0;
        }

        /// <summary>
        /// With bit 2 set, extends the left side to the leftmost label.
        /// </summary>
        public virtual double getLocalLeft(int i)
        {
            double left = this.getLocalLeft();
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    double labelLeft = label.getLocalLeft();
                    if (labelLeft < left)
                    {
                        left = labelLeft;
                    }
                    cell = cell.getNext();
                }
            }
            return left;
        }

        public virtual double getLocalRight()
        {
            return this.getLocalCenterX() + this.getLocalWidth() / 2.0;
        }

        /// <summary>
        /// With bit 2 set, extends the right side to the rightmost label edge.
        /// </summary>
        public virtual double getLocalRight(int i)
        {
            double right = this.getLocalRight();
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    double labelRight = label.getLocalRight();
                    if (labelRight > right)
                    {
                        right = labelRight;
                    }
                    cell = cell.getNext();
                }
            }
            return right;
        }

        public virtual double getLocalTop()
        {
            return this.getLocalCenterY() + this.getLocalHeight() / 2.0;
        }

        /// <summary>
        /// With bit 2 set, raises the top to the highest label top.
        /// </summary>
        public virtual double getLocalTop(int i)
        {
            double top = this.getLocalTop();
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    double labelTop = label.getLocalTop();
                    if (labelTop > top)
                    {
                        top = labelTop;
                    }
                    cell = cell.getNext();
                }
            }
            return top;
        }

        public virtual double getLocalWidth()
        {
            return this.connectorSize.getWidth();
        }

        /// <summary>
        /// Target matches come first, then source matches. Capacity is the node's degree, the most
        /// this can hold. A connector without a node gets the shared empty list from
        /// java.util.Collections, which must not be changed.
        /// </summary>
        public virtual List incidentEdges()
        {
            TSDNode node = (TSDNode)base.getOwner();
            List result;
            if (node != null)
            {
                result = new TSArrayList(node.degree());
                Iterator inIter = node.inEdges().iterator();
                while (inIter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)inIter.next();
                    if (edge.getTargetConnector() == this)
                    {
                        result.add(edge);
                    }
                }
                Iterator outIter = node.outEdges().iterator();
                while (outIter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)outIter.next();
                    if (edge.getSourceConnector() == this)
                    {
                        result.add(edge);
                    }
                }
            }
            else
            {
                result = java.util.Collections.EMPTY_LIST;
            }
            return result;
        }

        /// <summary>
        /// The rectangle test runs first and the shape test only after it passes, so a point in a
        /// bounding box corner outside an oval is rejected.
        /// </summary>
        public virtual bool internalLocallyContains(double d1, double d2)
        {
            return this.getLocalBounds().contains(d1, d2) && this.getShape().contains(d1, d2, this.getLocalCenterX(), this.getLocalCenterY(), this.getLocalWidth(), this.getLocalHeight());
        }

        public virtual bool intersects(double d1, double d2, double d3, double d4)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect rect = new TSRect(d1, d2, d3, d4);
                graph.inverseExpandedTransformRect(rect);
                return this.locallyIntersects(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
            }
            return this.locallyIntersects(d1, d2, d3, d4);
        }

        /// <summary>
        /// Stops at the first visible label containing the local point, in list order.
        /// </summary>
        public virtual bool isLocallyOverLabel(TSConstPoint tscp)
        {
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                if (((TSLabel)label).isVisible() && label.locallyContains(tscp))
                {
                    return true;
                }
                cell = cell.getNext();
            }
            return false;
        }

        /// <summary>
        /// Distance is measured from the connector's shape, not from its bounding rectangle.
        /// </summary>
        public virtual double localDistanceTo(double d1, double d2, double d3, double d4)
        {
            return this.getShape().distanceToRect(d1, d2, d3, d4, this.getLocalCenterX(), this.getLocalCenterY(), this.getLocalWidth(), this.getLocalHeight());
        }

        public virtual bool locallyContains(double d1, double d2)
        {
            return this.internalLocallyContains(d1, d2);
        }

        /// <summary>
        /// Same two-stage check as the point version: the rectangle must lie within the bounds
        /// before the shape decides.
        /// </summary>
        public virtual bool locallyContains(double d1, double d2, double d3, double d4)
        {
            bool result = false;
            if (this.getLocalBounds().contains(d1, d2, d3, d4))
            {
                result = this.getShape().contains(d1, d2, d3, d4, this.getLocalCenterX(), this.getLocalCenterY(), this.getLocalWidth(), this.getLocalHeight());
            }
            return result;
        }

        public virtual bool locallyInside(TSConstRect tscr)
        {
            return tscr.contains(this.getLocalBounds());
        }

        public virtual bool locallyIntersects(double d1, double d2, double d3, double d4)
        {
            // A zero-size rectangle, with both corners equal, is tested as a point.
            if (d1 == d3 && d4 == d2)
            {
                return this.locallyContains(d1, d2);
            }
            // Requires both bounding-box overlap and shape overlap.
            return this.getLocalBounds().intersects(d1, d2, d3, d4) && this.getShape().intersects(d1, d2, d3, d4, this.getLocalCenterX(), this.getLocalCenterY(), this.getLocalWidth(), this.getLocalHeight());
        }

        public virtual void ltUpdateBoundsOfLabels()
        {
            this.ltUpdateBoundsOfLabels(false);
        }

        /// <summary>
        /// Shifts every label to follow the connector. When b is true and the connector is on an
        /// owned node in a graph, a label move event is fired per label with its old and new
        /// centers, each captured around the shift.
        /// </summary>
        public virtual void ltUpdateBoundsOfLabels(bool b)
        {
            TSDNode node = (TSDNode)base.getOwner();
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                TSConstPoint oldCenter = label.getLocalCenter();
                ((TSRectangularObjectLabel)label).ltShiftBounds();
                if (b && node != null && node.isOwned() && this.getOwnerGraph() != null)
                {
                    PrinoVan graph = this.getOwnerGraph();
                    graph.fireEvent(new TSDrawingChangeEvent(8192L, new TSDrawingChangeEventData(label, oldCenter, label.getLocalCenter())));
                }
                cell = cell.getNext();
            }
        }

        /// <summary>
        /// Merges the connector's own rectangle into tsr without allocating an intermediate
        /// rectangle; labels are left out.
        /// </summary>
        public virtual void mergeLocalBounds(TSRect tsr)
        {
            double centerX = this.getLocalCenterX();
            double centerY = this.getLocalCenterY();
            tsr.merge(centerX - this.getLocalWidth() / 2.0, centerY - this.getLocalHeight() / 2.0, centerX + this.getLocalWidth() / 2.0, centerY + this.getLocalHeight() / 2.0);
        }

        /// <summary>
        /// The delta is applied in local space with no transform, unlike setCenter.
        /// </summary>
        public virtual void moveBy(double d1, double d2)
        {
            this.moveByLocal(d1, d2);
        }

        public virtual void moveByLocal(double d1, double d2)
        {
            // Goes through setLocalCenter, so offsets are recomputed and notification fires only
            // when the connector has a node and the center actually changes.
            this.setLocalCenter(this.getLocalCenterX() + d1, this.getLocalCenterY() + d2);
        }

        protected internal virtual TSConnectorLabel newLabel()
        {
            return new TSConnectorLabel();
        }

        /// <summary>
        /// The discard event fires before the base class handles the discard, and only when the
        /// connector's node is owned.
        /// </summary>
        protected internal override void onDiscard(PrinoVanObject tsgo)
        {
            PrinoVan graph = this.getOwnerGraph();
            if (graph != null && graph.isFiringEvents() && this.isOwned() && base.getOwner().isOwned())
            {
                graph.fireEvent(new TSDrawingChangeEvent(512L, new TSDrawingChangeEventData(this, tsgo, null)));
            }
            base.onDiscard(tsgo);
        }

        /// <summary>
        /// Both lists are refreshed because an edge detached from its node can still name this
        /// connector.
        /// </summary>
        public virtual void recomputeClippingPoints()
        {
            Iterator iter = this.incidentEdges().iterator();
            while (iter.hasNext())
            {
                ((TSDEdge)iter.next()).recomputeClippingPoints();
            }
            iter = this.disconnectedEdges().iterator();
            while (iter.hasNext())
            {
                ((TSDEdge)iter.next()).recomputeClippingPoints();
            }
        }

        /// <summary>
        /// Absolute differences make corner order irrelevant. Size is set before center. Example:
        /// (10, 20, 0, 0) gives size 10 x 20 and center (5, 10).
        /// </summary>
        public virtual void setLocalBounds(double d1, double d2, double d3, double d4)
        {
            this.setLocalSize(java.lang.Math.abs(d3 - d1), java.lang.Math.abs(d4 - d2));
            this.setLocalCenter((d1 + d3) / 2.0, (d2 + d4) / 2.0);
        }

        public virtual void setLocalBounds(TSConstRect tscr)
        {
            this.setLocalBounds(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
        }

        /// <summary>
        /// Does nothing when unowned or when the point equals the current center. Otherwise it
        /// captures the old bounds with labels, converts the point into offsets and notifies.
        /// </summary>
        public virtual void setLocalCenter(double d1, double d2)
        {
            TSDNode node = (TSDNode)base.getOwner();
            double oldCenterX = this.getLocalCenterX();
            double oldCenterY = this.getLocalCenterY();
            if (node != null)
            {
                if (d1 != oldCenterX || d2 != oldCenterY)
                {
                    TSConstRect oldBounds = this.getLocalBounds(7);
                    this.assignCenter(d1, d2);
                    this.NotifyMoved(oldBounds);
                }
            }
        }

        public virtual void setLocalCenterX(double d)
        {
            this.setLocalCenter(d, this.getLocalCenterY());
        }

        public virtual void setLocalCenterY(double d)
        {
            this.setLocalCenter(this.getLocalCenterX(), d);
        }

        public virtual void setLocalHeight(double d)
        {
            // Keeps the current width and changes only the height, through the shared size path.
            this.setLocalSize(this.getLocalWidth(), d);
        }

        public virtual void setLocalSize(double d1, double d2)
        {
            this.setLocalSizeInternal(d1, d2);
        }

        /// <summary>
        /// Returns early when the size is the same. Without a graph, or when not owned, it just
        /// assigns the size. Otherwise the old bounds are captured before the assignment, the
        /// labels follow, NotifyResized runs, and then a resize event is fired.
        /// </summary>
        public virtual void setLocalSizeInternal(double d1, double d2)
        {
            if (this.connectorSize.getWidth() == d1 && this.connectorSize.getHeight() == d2)
            {
                return;
            }
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph == null || !this.isOwned())
            {
                this.assignSize(d1, d2);
                return;
            }
            // The bounds are computed only if either notification or events will consume them;
            // otherwise both stay null.
            bool needsBounds = graph.isFiringEvents() || graph.isGeometryChangeNotified();
            TSConstRect oldFullBounds;
            TSConstRect oldBounds;
            if (needsBounds)
            {
                oldFullBounds = this.getLocalBounds(7);
                oldBounds = new TSConstRect(this.getLocalBounds());
            }
            else
            {
                oldFullBounds = null;
                oldBounds = null;
            }
            this.assignSize(d1, d2);
            if (graph.isGeometryChangeNotified())
            {
                this.ltUpdateBoundsOfLabels();
                this.NotifyResized(oldFullBounds);
            }
            if (graph.isFiringEvents())
            {
                graph.fireEvent(new TSDrawingChangeEvent(262144L, new TSDrawingChangeEventData(this, oldBounds, this.getLocalBounds())));
            }
        }

        public virtual void setLocalWidth(double d)
        {
            this.setLocalSize(d, this.getLocalHeight());
        }

        /// <summary>
        /// Construction sets no geometry here; resetMembersToDefault provides the initial shape,
        /// zero size, zero offsets and an empty label list.
        /// </summary>
        protected internal TSConnector()
        {
            System.GC.KeepAlive(this);
        }

        protected internal override void resetNullifableMembers()
        {
            base.resetNullifableMembers();
        }

        /// <summary>
        /// Defaults: oval shape, zero size, zero offsets and an empty label list. A connector on a
        /// node therefore starts at the node's center with no extent.
        /// </summary>
        protected internal override void resetMembersToDefault()
        {
            base.resetMembersToDefault();
            this.connectorShape = TSOvalShape.getInstance();
            this.connectorSize = new TSSize(0.0, 0.0);
            this.ProportionalXRatio = 0.0;
            this.ProportionalYRatio = 0.0;
            this.OuterXOffset = 0.0;
            this.OuterYOffset = 0.0;
            this.LabelList = new TSDLList();
            this.Visited = false;
        }

        /// <summary>
        /// Viewable only while owned and only if the node is viewable; a detached connector is
        /// never viewable.
        /// </summary>
        public override bool isViewable()
        {
            return this.isOwned() && base.getOwner().isViewable();
        }

        /// <summary>
        /// Like isViewable, this depends on the owning node and reports false when the connector is
        /// not owned.
        /// </summary>
        public override bool isUnderAnchorGraph()
        {
            return this.isOwned() && base.getOwner().isUnderAnchorGraph();
        }

        public virtual bool isVisited()
        {
            return this.Visited;
        }

        public virtual void setVisited(bool b)
        {
            this.Visited = b;
        }

        public virtual double getAttachmentX()
        {
            return this.getAttachmentPoint().getX();
        }

        public virtual double getLocalAttachmentX()
        {
            return this.getLocalAttachmentPoint().getX();
        }

        public virtual double getAttachmentY()
        {
            return this.getAttachmentPoint().getY();
        }

        public virtual double getLocalAttachmentY()
        {
            return this.getLocalAttachmentPoint().getY();
        }

        public virtual TSConstPoint getDrawableAttachmentPoint()
        {
            return this.getLocalAttachmentPoint();
        }

        public virtual string getDefaultLabelDirection()
        {
            return TSConnector.CONNECTOR_BOTTOM;
        }

        public virtual double getDefaultLabelDistance()
        {
            return 10.0;
        }

        /// <summary>
        /// Guards against a null list, which the other label members do not.
        /// </summary>
        public virtual int numberOfLabels()
        {
            if (this.LabelList == null)
            {
                return 0;
            }
            return ((TSDList)this.LabelList).size();
        }

        public virtual bool hasLabels()
        {
            return !this.labels().isEmpty();
        }

        /// <summary>
        /// Casts to TSConnectorLabel, so inserting any other label type raises
        /// InvalidCastException.
        /// </summary>
        public virtual void insertLabel(TSLabel tsl)
        {
            this.insert((TSConnectorLabel)tsl);
        }

        public virtual void removeLabel(TSLabel tsl)
        {
            this.remove(tsl);
        }

        /// <summary>
        /// Emptying the topology here only discards the labels; edges are not touched.
        /// </summary>
        public override void emptyTopology()
        {
            this.discardAllLabels();
        }

        /// <summary>
        /// Obsolete wrapper: copies tscr, maps it to local space through the node's graph, and
        /// delegates to the local variant.
        /// </summary>
        [System.Obsolete]
        public virtual List getLabelsTouchingBounds(TSConstRect tscr, List l)
        {
            TSRect rect = new TSRect(tscr);
            TSDNode node = (TSDNode)base.getOwner();
            TSDGraph graph;
            if (node != null)
            {
                graph = (TSDGraph)node.getOwner();
            }
            else
            {
                graph = null;
            }
            if (graph != null)
            {
                graph.inverseExpandedTransformRect(rect);
            }
            return this.getLocalLabelsTouchingBounds(rect, l);
        }

        /// <summary>
        /// Same transform-then-delegate pattern, finding the first visible label touching the
        /// bounds after obj.
        /// </summary>
        [System.Obsolete]
        public virtual TSConnectorLabel getFirstLabelTouchingBounds(TSConstRect tscr, object obj)
        {
            TSRect rect = new TSRect(tscr);
            TSDNode node = (TSDNode)base.getOwner();
            TSDGraph graph;
            if (node != null)
            {
                graph = (TSDGraph)node.getOwner();
            }
            else
            {
                graph = null;
            }
            if (graph != null)
            {
                graph.inverseExpandedTransformRect(rect);
            }
            return this.FindLabelTouchingBounds(rect, obj);
        }

        /// <summary>
        /// Same pattern as the other wrappers, delegating to the backward search.
        /// </summary>
        [System.Obsolete]
        public virtual TSConnectorLabel getLastLabelTouchingBounds(TSConstRect tscr, object obj)
        {
            TSRect rect = new TSRect(tscr);
            TSDNode node = (TSDNode)base.getOwner();
            TSDGraph graph;
            if (node != null)
            {
                graph = (TSDGraph)node.getOwner();
            }
            else
            {
                graph = null;
            }
            if (graph != null)
            {
                graph.inverseExpandedTransformRect(rect);
            }
            return this.getLocalLastLabelTouchingBounds(rect, obj);
        }

        /// <summary>
        /// Same pattern, delegating to the local inside test.
        /// </summary>
        [System.Obsolete]
        public virtual List getLabelsInsideBounds(TSConstRect tscr, List l)
        {
            TSRect rect = new TSRect(tscr);
            TSDNode node = (TSDNode)base.getOwner();
            TSDGraph graph;
            if (node != null)
            {
                graph = (TSDGraph)node.getOwner();
            }
            else
            {
                graph = null;
            }
            if (graph != null)
            {
                graph.inverseExpandedTransformRect(rect);
            }
            return this.getLocalLabelsInsideBounds(rect, l);
        }

        /// <summary>
        /// Lets each label recompute its center from its stored offsets; no events or bounds
        /// updates are sent.
        /// </summary>
        internal virtual void UpdateLabelGeometry()
        {
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                label.UpdateCenterFromOffsets();
                cell = cell.getNext();
            }
        }

        /// <summary>
        /// Passes a bounds change on to the graph, only when the connector and its node are both
        /// owned.
        /// </summary>
        internal virtual void NotifyGraphBoundsMoved(TSConstRect oldBounds, TSConstRect newBounds)
        {
            if (this.isOwned())
            {
                TSDNode node = (TSDNode)base.getOwner();
                if (node != null && node.isOwned())
                {
                    TSDGraph graph = (TSDGraph)node.getOwner();
                    graph.updateGraphBoundsOnMove(oldBounds, newBounds);
                }
            }
        }

        /// <summary>
        /// Resize counterpart of NotifyGraphBoundsMoved, with the same ownership checks.
        /// </summary>
        internal virtual void NotifyGraphBoundsResized(TSConstRect oldBounds, TSConstRect newBounds)
        {
            if (this.isOwned())
            {
                TSDNode node = (TSDNode)base.getOwner();
                if (node != null && node.isOwned())
                {
                    TSDGraph graph = (TSDGraph)node.getOwner();
                    graph.updateGraphBoundsOnResize(oldBounds, newBounds);
                }
            }
        }

        /// <summary>
        /// Maps the point into local space through the owner graph, then checks the labels.
        /// </summary>
        public virtual bool isOverLabel(TSConstPoint tscp)
        {
            TSPoint point = new TSPoint(tscp);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                graph.inverseExpandedTransformPoint(point);
            }
            return this.isLocallyOverLabel(point);
        }

        /// <summary>
        /// With l &gt;= 0, IDs are handed out in sequence, the connector first and then each label.
        /// With a negative l, the connector is stored under its existing ID. Example: l = 5 with
        /// two labels stores the connector as 5, gives the labels 6 and 7 if they number themselves
        /// the same way, and returns 8.
        /// </summary>
        public virtual long assignIDs(PrinoVanObjectTable tsgot, long l)
        {
            if (l >= 0L)
            {
                tsgot.put(l++, this);
            }
            else
            {
                tsgot.put(this.getID(), this);
            }
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                l = label.assignIDs(tsgot, l);
                cell = cell.getNext();
            }
            return l;
        }

        /// <summary>
        /// Short-circuits on the first label that reports a user object in use.
        /// </summary>
        public override bool userObjectInUse()
        {
            bool inUse = base.userObjectInUse();
            Iterator iter = this.labels().iterator();
            while (!inUse && iter.hasNext())
            {
                inUse = ((TSConnectorLabel)iter.next()).userObjectInUse();
            }
            return inUse;
        }

        /// <summary>
        /// Clears the user object on the connector and every label.
        /// </summary>
        public override void nullifyUserObject()
        {
            base.nullifyUserObject();
            Iterator iter = this.labels().iterator();
            while (iter.hasNext())
            {
                ((TSConnectorLabel)iter.next()).nullifyUserObject();
            }
        }

        /// <summary>
        /// Same short-circuit pattern as userObjectInUse, for utility objects.
        /// </summary>
        public override bool utilityObjectInUse()
        {
            bool inUse = base.utilityObjectInUse();
            Iterator iter = this.labels().iterator();
            while (!inUse && iter.hasNext())
            {
                inUse = ((TSConnectorLabel)iter.next()).utilityObjectInUse();
            }
            return inUse;
        }

        public override void nullifyUtilityObject()
        {
            base.nullifyUtilityObject();
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                label.nullifyUtilityObject();
                cell = cell.getNext();
            }
        }

        /// <summary>
        /// Marks or unmarks the labels along with the connector.
        /// </summary>
        public override void setAllMarked(bool b)
        {
            base.setAllMarked(b);
            TSDListCell cell = this.LabelList.firstCell();
            while (cell != null)
            {
                ((PrinoVanObject)cell.getObject()).setMarked(b);
                cell = cell.getNext();
            }
        }

        /// <summary>
        /// True if the connector or any label is marked; stops at the first marked one.
        /// </summary>
        public virtual bool hasMarkedObject()
        {
            bool marked = this.isMarked();
            Iterator iter = ((TSDList)this.LabelList).iterator();
            while (!marked && iter.hasNext())
            {
                marked = ((PrinoVanObject)iter.next()).isMarked();
            }
            return marked;
        }

        public virtual void setCenterX(double d)
        {
            TSPoint point = new TSPoint(d, d);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                graph.inverseExpandedTransformPoint(point);
            }
            this.setLocalCenterX(point.getX());
        }

        public virtual void setCenterY(double d)
        {
            TSPoint point = new TSPoint(d, d);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                graph.inverseExpandedTransformPoint(point);
            }
            this.setLocalCenterY(point.getY());
        }

        /// <summary>
        /// Maps the point from graph space into local space before positioning, so the connector
        /// lands where the caller sees it.
        /// </summary>
        public virtual void setCenter(double d1, double d2)
        {
            TSPoint point = new TSPoint(d1, d2);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null)
            {
                graph.inverseExpandedTransformPoint(point);
            }
            this.setLocalCenter(point.getX(), point.getY());
        }

        public virtual bool contains(TSConstPoint tscp)
        {
            return this.contains(tscp.getX(), tscp.getY());
        }

        public virtual bool locallyContains(TSConstPoint tscp)
        {
            return this.locallyContains(tscp.getX(), tscp.getY());
        }

        public virtual bool internalLocallyContains(TSConstPoint tscp)
        {
            return this.internalLocallyContains(tscp.getX(), tscp.getY());
        }

        public virtual bool contains(TSConstRect tscr)
        {
            return this.contains(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
        }

        public virtual bool locallyContains(TSConstRect tscr)
        {
            return this.locallyContains(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
        }

        public virtual void setSize(double d1, double d2)
        {
            this.setLocalSize(d1, d2);
        }

        public virtual void setWidth(double d)
        {
            this.setLocalWidth(d);
        }

        public virtual void setHeight(double d)
        {
            this.setLocalHeight(d);
        }

        /// <summary>
        /// Inverse-transforms a copy of the rectangle only when the graph needs a transform;
        /// otherwise the rectangle is used as it is.
        /// </summary>
        public virtual void setBounds(TSConstRect tscr)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect rect = new TSRect(tscr);
                graph.inverseExpandedTransformRect(rect);
                this.setLocalBounds((TSConstRect)rect);
            }
            else
            {
                this.setLocalBounds(tscr);
            }
        }

        public virtual void setBounds(double d1, double d2, double d3, double d4)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect rect = new TSRect(d1, d2, d3, d4);
                graph.inverseExpandedTransformRect(rect);
                this.setLocalBounds(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
            }
            else
            {
                this.setLocalBounds(d1, d2, d3, d4);
            }
        }

        public virtual void moveBy(TSConstSize tscs)
        {
            this.moveBy(tscs.getWidth(), tscs.getHeight());
        }

        /// <summary>
        /// Adds the size's width and height to the local center, like moveByLocal(double, double).
        /// </summary>
        public virtual void moveByLocal(TSConstSize tscs)
        {
            this.setLocalCenter(this.getLocalCenterX() + tscs.getWidth(), this.getLocalCenterY() + tscs.getHeight());
        }

        public virtual bool intersects(TSConstRect tscr)
        {
            return this.intersects(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
        }

        public virtual bool locallyIntersects(TSConstRect tscr)
        {
            return this.locallyIntersects(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
        }

        /// <summary>
        /// Tests whether the connector's own bounds, without labels, lie within the rectangle after
        /// it is mapped to local space.
        /// </summary>
        public virtual bool inside(TSConstRect tscr)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect rect = new TSRect(tscr);
                graph.inverseExpandedTransformRect(rect);
                return this.locallyInside(rect);
            }
            return this.locallyInside(tscr);
        }

        /// <summary>
        /// The rectangle is inverse-transformed only when the connector's node is owned, and then
        /// the shape distance is measured in local space.
        /// </summary>
        public virtual double distanceTo(double d1, double d2, double d3, double d4)
        {
            TSRect rect = new TSRect(d1, d2, d3, d4);
            if (this.isOwned() && base.getOwner().isOwned())
            {
                ((TSDGraph)this.getTransformGraph()).inverseExpandedTransformRect(rect);
            }
            return this.localDistanceTo(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
        }

        /// <summary>
        /// Passes the label mask i through to getLocalBounds(i), then applies the expanded
        /// transform to a copy when required.
        /// </summary>
        public virtual TSConstRect getBounds(int i)
        {
            TSDGraph graph = (TSDGraph)this.getTransformGraph();
            if (graph != null && graph.isExpandedTransformRequired())
            {
                TSRect bounds = new TSRect(this.getLocalBounds(i));
                graph.expandedTransformRect(bounds);
                return bounds;
            }
            return this.getLocalBounds(i);
        }

        /// <summary>
        /// Merges the connector first, then, with bit 2 of i set, each label.
        /// </summary>
        public virtual void mergeLocalBounds(TSRect tsr, int i)
        {
            this.mergeLocalBounds(tsr);
            if ((i & 2) != 0)
            {
                TSDListCell cell = this.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel label = (TSConnectorLabel)cell.getObject();
                    label.mergeLocalBounds(tsr);
                    cell = cell.getNext();
                }
            }
        }

        /// <summary>
        /// Unlike getBottom(), it skips the transform when the owner graph is an anchor graph.
        /// getLeft(i), getRight(i) and getTop(i) apply the same rule.
        /// </summary>
        public virtual double getBottom(int i)
        {
            double bottom = this.getLocalBottom(i);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null && !graph.isAnchorGraph())
            {
                bottom = graph.expandedTransformY(bottom);
            }
            return bottom;
        }

        public virtual double getLeft(int i)
        {
            double left = this.getLocalLeft(i);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null && !graph.isAnchorGraph())
            {
                left = graph.expandedTransformX(left);
            }
            return left;
        }

        public virtual double getRight(int i)
        {
            double right = this.getLocalRight(i);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null && !graph.isAnchorGraph())
            {
                right = graph.expandedTransformX(right);
            }
            return right;
        }

        public virtual double getTop(int i)
        {
            double top = this.getLocalTop(i);
            TSDGraph graph = (TSDGraph)this.getOwnerGraph();
            if (graph != null && !graph.isAnchorGraph())
            {
                top = graph.expandedTransformY(top);
            }
            return top;
        }

        /// <summary>
        /// A mask of 0 disables every filter and returns all incident and matching intergraph
        /// edges.
        /// </summary>
        public virtual List buildIncidentEdges()
        {
            return this.buildIncidentEdges(0);
        }

        /// <summary>
        /// Counts only the node's in-edges that end at this connector.
        /// </summary>
        public virtual int inDegree()
        {
            TSDNode node = (TSDNode)base.getOwner();
            int count = 0;
            if (node != null)
            {
                Iterator iter = node.inEdges().iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    if (edge.getTargetConnector() == this)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Counts only the node's out-edges that leave from this connector.
        /// </summary>
        public virtual int outDegree()
        {
            TSDNode node = (TSDNode)base.getOwner();
            int count = 0;
            if (node != null)
            {
                Iterator iter = node.outEdges().iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    if (edge.getSourceConnector() == this)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Capacity is the node's in-degree; without a node the shared immutable empty list is
        /// returned.
        /// </summary>
        public virtual List inEdges()
        {
            TSDNode node = (TSDNode)base.getOwner();
            List result;
            if (node != null)
            {
                result = new TSArrayList(node.inDegree());
                Iterator iter = node.inEdges().iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    if (edge.getTargetConnector() == this)
                    {
                        result.add(edge);
                    }
                }
            }
            else
            {
                result = java.util.Collections.EMPTY_LIST;
            }
            return result;
        }

        public virtual List outEdges()
        {
            TSDNode node = (TSDNode)base.getOwner();
            List result;
            if (node != null)
            {
                result = new TSArrayList(node.outDegree());
                Iterator iter = node.outEdges().iterator();
                while (iter.hasNext())
                {
                    TSDEdge edge = (TSDEdge)iter.next();
                    if (edge.getSourceConnector() == this)
                    {
                        result.add(edge);
                    }
                }
            }
            else
            {
                result = java.util.Collections.EMPTY_LIST;
            }
            return result;
        }

        public override bool isVisible()
        {
            return base.isVisible();
        }

        public override void setVisible(bool b)
        {
            base.setVisible(b);
        }

        /// <summary>
        /// The owner is assumed to be a node; it collects this connector's labels and an insert
        /// event fires if the node sits in a graph that fires events.
        /// </summary>
        protected internal override void onInsert(PrinoVanObject tsgo)
        {
            base.onInsert(tsgo);
            TSDNode node = (TSDNode)tsgo;
            node.AccumulateConnectorLabels(this);
            if (tsgo.isOwned())
            {
                PrinoVan graph = tsgo.getOwnerGraph();
                if (graph != null && graph.isFiringEvents())
                {
                    tsgo.getOwnerGraph().fireEvent(new TSDrawingChangeEvent(8L, new TSDrawingChangeEventData(this, null, tsgo)));
                }
            }
        }

        /// <summary>
        /// Every edge, incident or disconnected, that still names this connector loses that end
        /// before the node forgets the connector's labels. The node's clipping is then recomputed,
        /// because those edges now end on the node itself.
        /// </summary>
        protected internal override void onRemove(PrinoVanObject tsgo)
        {
            Iterator incidentIter = this.incidentEdges().iterator();
            while (incidentIter.hasNext())
            {
                TSDEdge edge = (TSDEdge)incidentIter.next();
                if (edge.getTargetConnector() == this)
                {
                    edge.setTargetConnector(null);
                }
                if (edge.getSourceConnector() == this)
                {
                    edge.setSourceConnector(null);
                }
            }
            Iterator disconnectedIter = this.disconnectedEdges().iterator();
            while (disconnectedIter.hasNext())
            {
                TSDEdge edge = (TSDEdge)disconnectedIter.next();
                if (edge.getTargetConnector() == this)
                {
                    edge.setTargetConnector(null);
                }
                if (edge.getSourceConnector() == this)
                {
                    edge.setSourceConnector(null);
                }
            }
            TSDNode node = (TSDNode)tsgo;
            node.SubtractConnectorLabels(this);
            if (tsgo.isOwned() && tsgo.getOwner() != null && tsgo.getOwnerGraph().isFiringEvents())
            {
                tsgo.getOwnerGraph().fireEvent(new TSDrawingChangeEvent(64L, new TSDrawingChangeEventData(this, tsgo, null)));
            }
            base.onRemove(tsgo);
            ((TSDNode)tsgo).recomputeClippingPoints();
        }

        /// <summary>
        /// Stores the value and fires an event only when the new value differs from the old one, as
        /// judged by TSSystem.equals.
        /// </summary>
        public override void setAttribute(string str, object obj)
        {
            object oldValue = base.getAttributeValue(str);
            if (!TSSystem.equals(oldValue, obj))
            {
                base.setAttribute(str, obj);
                PrinoVan graph = this.getOwnerGraph();
                if (graph != null && graph.isFiringEvents())
                {
                    graph.fireEvent(new TSDrawingChangeEvent(67108864L, new TSDrawingChangeEventData(this, new TSNameValuePair(str, oldValue), new TSNameValuePair(str, obj))));
                }
            }
        }

        /// <summary>
        /// The event is fired only when there was a value to remove; the old value is returned
        /// either way.
        /// </summary>
        public override object removeAttribute(string str)
        {
            PrinoVan graph = this.getOwnerGraph();
            if (graph != null && graph.isFiringEvents())
            {
                object oldValue = base.removeAttribute(str);
                if (oldValue != null)
                {
                    graph.fireEvent(new TSDrawingChangeEvent(67108864L, new TSDrawingChangeEventData(this, new TSNameValuePair(str, oldValue), new TSNameValuePair(str, null))));
                }
                return oldValue;
            }
            return base.removeAttribute(str);
        }

        /// <summary>
        /// Copies shape, size and all four offsets, then rebuilds the labels. With b true each
        /// label is cloned. With b false a new label is created and recorded as the source label's
        /// utility object so that createMapping can later pair them.
        /// </summary>
        public override void copy(object obj, bool b)
        {
            base.copy(obj, b);
            if (obj is TSConnector)
            {
                TSConnector source = (TSConnector)obj;
                this.setShape(source.getShape());
                this.setLocalSize(source.getLocalSize());
                this.setLocalConstantXOffset(source.getLocalConstantXOffset());
                this.setLocalConstantYOffset(source.getLocalConstantYOffset());
                // The offset setters run after setLocalSize, and each notifies when the connector
                // is owned.
                this.setProportionalXOffset(source.getProportionalXOffset());
                this.setProportionalYOffset(source.getProportionalYOffset());
                TSDListCell cell = source.LabelList.firstCell();
                while (cell != null)
                {
                    TSConnectorLabel sourceLabel = (TSConnectorLabel)cell.getObject();
                    TSConnectorLabel targetLabel;
                    if (!b)
                    {
                        targetLabel = this.newLabel();
                        sourceLabel.setUtilityObject(targetLabel);
                    }
                    else
                    {
                        targetLabel = (TSConnectorLabel)sourceLabel.clone(true);
                    }
                    // The target label is inserted before its contents are copied, so it already
                    // has this connector as owner during the copy.
                    this.insert(targetLabel);
                    ((TSRectangularObjectLabel)targetLabel).copy(sourceLabel, b);
                    cell = cell.getNext();
                }
            }
        }

        /// <summary>
        /// Relies on utility objects left by copy with b false, and records the connector and each
        /// label against their copies in both maps.
        /// </summary>
        protected internal virtual void createMapping(java.util.Map m1, java.util.Map m2)
        {
            if (this.getUtilityObject() is TSConnector)
            {
                TSConnector mapped = (TSConnector)this.getUtilityObject();
                PrinoVan.map(this, mapped, m1, m2);
            }
            Iterator iter = this.labels().iterator();
            while (iter.hasNext())
            {
                TSConnectorLabel label = (TSConnectorLabel)iter.next();
                if (label.getUtilityObject() is TSConnectorLabel)
                {
                    TSConnectorLabel mappedLabel = (TSConnectorLabel)label.getUtilityObject();
                    PrinoVan.map(label, mappedLabel, m1, m2);
                }
            }
        }

        /// <summary>
        /// An owned connector is discarded through its node. An unowned one that has not been
        /// discarded yet gets onDiscard directly.
        /// </summary>
        public virtual void dispose()
        {
            if (this.isOwned())
            {
                ((TSDNode)base.getOwner()).discard(this);
            }
            else if (!this.isDiscarded())
            {
                this.onDiscard(base.getOwner());
            }
        }

        /// <summary>
        /// Passes true for an edge's source end and false for its target end.
        /// </summary>
        public virtual void adjustIncidentClippings()
        {
            Iterator iter = this.incidentEdges().iterator();
            TSDEdge edge;
            while (iter.hasNext())
            {
                edge = (TSDEdge)iter.next();
                if (edge.getSourceConnector() == this)
                {
                    edge.adjustClipping(true);
                }
                else if (edge.getTargetConnector() == this)
                {
                    edge.adjustClipping(false);
                }
            }
            // A disconnected edge is clipped only if it is an intergraph edge that is viewable.
            // Otherwise its calculated clipping on that end is dropped.
            iter = this.disconnectedEdges().iterator();
            while (iter.hasNext())
            {
                edge = (TSDEdge)iter.next();
                if (edge.getSourceConnector() == this)
                {
                    if (edge.isIntergraphEdge() && edge.isViewable())
                    {
                        edge.adjustClipping(true);
                    }
                    else
                    {
                        edge.discardCalculatedSourceClipping();
                    }
                }
                else if (edge.getTargetConnector() == this)
                {
                    if (edge.isIntergraphEdge() && edge.isViewable())
                    {
                        edge.adjustClipping(false);
                    }
                    else
                    {
                        edge.discardCalculatedTargetClipping();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the old name first, so the event reports the change and fires only when the name
        /// differs.
        /// </summary>
        public override void setName(object obj)
        {
            object oldName = this.getName();
            base.setName(obj);
            PrinoVan graph = this.getOwnerGraph();
            if (graph != null && graph.isFiringEvents() && !TSSystem.equals(oldName, obj))
            {
                graph.fireEvent(new TSDrawingChangeEvent(2048L, new TSDrawingChangeEventData(this, oldName, obj)));
            }
        }

        public override string getTypeObjectKey()
        {
            return "connector";
        }

        /// <summary>
        /// Fills the direction constants when the class is first used, before any instance member
        /// can read them.
        /// </summary>
        static TSConnector()
        {
            TSConnector.CONNECTOR_LEFT = "left";
            TSConnector.CONNECTOR_RIGHT = "right";
            TSConnector.CONNECTOR_TOP = "top";
            TSConnector.CONNECTOR_BOTTOM = "bottom";
        }

        /// <summary>
        /// Explicit interface members below forward to the class's own methods.
        /// </summary>
        long com.soldetro.graph.TSAbstractGraphObject.getID()
        {
            return this.getID();
        }

        bool com.soldetro.graph.TSAbstractGraphObject.isOwned()
        {
            return this.isOwned();
        }

        PrinoVanObject com.soldetro.graph.TSAbstractGraphObject.getOwner()
        {
            return this.getOwner();
        }

        PrinoVanManager com.soldetro.graph.TSAbstractGraphObject.getOwnerGraphManager()
        {
            return this.getOwnerGraphManager();
        }

        object com.soldetro.graph.TSAbstractGraphObject.getName()
        {
            return this.getName();
        }

        object com.soldetro.graph.TSAbstractGraphObject.getTag()
        {
            return this.getTag();
        }

        void com.soldetro.graph.TSAbstractGraphObject.setTag(object obj)
        {
            this.setTag(obj);
        }

        string com.soldetro.graph.TSAbstractGraphObject.getText()
        {
            return this.getText();
        }

        object com.soldetro.graph.TSAbstractGraphObject.getUserObject()
        {
            return this.getUserObject();
        }

        void com.soldetro.graph.TSAbstractGraphObject.setUserObject(object obj)
        {
            this.setUserObject(obj);
        }

        /// <summary>
        /// Used by .NET serialization; the base class restores the state.
        /// </summary>
        protected TSConnector(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
