/*
 * Models a drawn edge as a chain of path segments (TSPEdge) joined by bend nodes (TSPNode),
 * running from SourceEdge to TargetEdge, with PathEdgeCount kept in step by RegisterPathEdge and
 * UnregisterPathEdge. Each end stores a clipping offset relative to its node's or connector's
 * local bounds, and caches the resulting end point until something invalidates it. Mutators such
 * as setSourceNode, setSourceConnector, InsertPathNode and discard call recomputeClippingPoints or
 * the discard helpers to mark offsets stale. getLocalSourcePoint and getLocalTargetPoint later
 * rebuild the offsets lazily by intersecting node shapes. Global-coordinate methods map rectangles
 * and points through the transform graph's expanded transform and then defer to their local
 * counterparts. Bounds changes are pushed to the owning graph only while the edge is owned and
 * that graph notifies geometry changes.
 */
namespace com.soldetro.drawing {

/**
 * An edge object used for visual representation within a {@link com.soldetro.drawing.TSDGraph}.
 */
[System.Serializable]
[IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.drawing.TSDTopologyObject" })]
[IKVM.Attributes.SourceFileAttribute((string)null)]
public class TSDEdge : TSGEdge, TSLabelContainer, TSDTopologyObject, com.soldetro.graph.TSAbstractGraphObject {
    // Cached local target end point built by getLocalTargetPoint from targetClipping. Null means
    // it must be rebuilt; every change to the target offset, node or connector sets it back to
    // null.
    private com.soldetro.drawing.geometry.TSConstPoint cachedLocalTargetPoint;
    // First segment of the path chain. setSourceNode keeps its source node equal to this edge's
    // source node. It is the same object as TargetEdge while the edge has no bends.
    internal TSPEdge SourceEdge;
    // Last segment of the path chain; its target node follows this edge's target node.
    // InsertPathNode and discard move this reference as segments are split or merged.
    internal TSPEdge TargetEdge;
    // Optional source connector. When set, it replaces the source node as the shape, bounds and
    // center used for clipping and for center lookups.
    internal TSConnector SourceConnector;
    // Optional target connector, used in place of the target node for clipping and centers when
    // non-null.
    internal TSConnector TargetConnector;
    // Labels of this edge, in insertion order. The bounds, hit-test and bulk marking methods walk
    // this list cell by cell.
    internal com.soldetro.util.TSDLList LabelList;
    // Number of path segments, so the bend count is this value minus one. resetMembersToDefault
    // starts it at 1, RegisterPathEdge adds one and UnregisterPathEdge subtracts one.
    internal int PathEdgeCount;
    // While true, UpdateBoundsOnRemove does not shrink the graph bounds. It is toggled through
    // isBuildingEdge(bool).
    private bool buildingEdge;
    // Source end offset relative to the source node's or connector's local bounds. It carries a
    // calculated flag and an up-to-date flag that the update, adjust and discard methods read and
    // set.
    private TSClippingOffset sourceClipping;
    // Target end offset, kept with the same calculated and up-to-date flags as sourceClipping.
    private TSClippingOffset targetClipping;
    // Cached local source end point; null until getLocalSourcePoint rebuilds it from
    // sourceClipping.
    private com.soldetro.drawing.geometry.TSConstPoint cachedLocalSourcePoint;
    // Bit in the inherited flags word that marks a meta edge; read by isMetaEdge and set or
    // cleared by setMetaEdge.
    internal const int MetaEdgeFlag = 32;
    private const long serialVersionUID = 1L;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getLocalSourceCenter() {
        TSConnector i = getSourceConnector();
        TSDNode j = (TSDNode)getSourceNode();
        if ((object)i != null) {
            return new com.soldetro.drawing.geometry.TSConstPoint((double)i.getLocalCenterX(), (double)i.getLocalCenterY());
        }
        if ((object)j != null) {
            return new com.soldetro.drawing.geometry.TSConstPoint((double)j.getLocalCenterX(), (double)j.getLocalCenterY());
        }
        return new com.soldetro.drawing.geometry.TSConstPoint();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getLocalTargetCenter() {
        TSConnector i = getTargetConnector();
        TSDNode j = (TSDNode)getTargetNode();
        if ((object)i != null) {
            return new com.soldetro.drawing.geometry.TSConstPoint((double)i.getLocalCenterX(), (double)i.getLocalCenterY());
        }
        if ((object)j != null) {
            return new com.soldetro.drawing.geometry.TSConstPoint((double)j.getLocalCenterX(), (double)j.getLocalCenterY());
        }
        return new com.soldetro.drawing.geometry.TSConstPoint();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getSourceCenter() {
        if ((object)getSourceConnector() != null) {
            return getSourceConnector().getCenter();
        }
        return ((TSDNode)getSourceNode()).getCenter();
    }

    /**
     * @return The source {@link com.soldetro.drawing.TSConnector connector} or
     * <code>null</code> if this edge does not have a source connector.
     */
    public virtual TSConnector getSourceConnector() {
        return SourceConnector;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getTargetCenter() {
        if ((object)getTargetConnector() != null) {
            return getTargetConnector().getCenter();
        }
        return ((TSDNode)getTargetNode()).getCenter();
    }

    /**
     * @return The target {@link com.soldetro.drawing.TSConnector connector} or
     * <code>null</code> if this edge does not have a target connector.
     */
    public virtual TSConnector getTargetConnector() {
        return TargetConnector;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool reroute(java.util.List l, bool b) {
        int i = b ? 1 : 0;
        if ((object)l == null) {
            return false;
        }
        // Existing bends are dropped first, so the result holds only the listed points and k
        // starts on the single remaining segment.
        discardAllPathNodes();
        java.util.Iterator j = l.iterator();
        TSPEdge k = getSourceEdge();
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            object m = j.next();
            if (m is com.soldetro.drawing.geometry.TSConstPoint) {
                TSPNode n;
                if (i != 0) {
                    n = addLocalPathNode(k, (com.soldetro.drawing.geometry.TSConstPoint)m);
                } else {
                    n = addPathNode(k, (com.soldetro.drawing.geometry.TSConstPoint)m);
                }
                // Moves the insertion cursor to the segment that now follows the new bend, so the
                // next point lands after it and the list order is kept.
                k = n.getOutEdge();
            }
            // Runs for every list entry, including skipped non-point entries, and marks the
            // non-calculated end offsets stale after each change.
            recomputeClippingPoints();
        }
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool isUnderAnchorGraph() {
        TSDNode i = (TSDNode)getSourceNode();
        TSDNode j = (TSDNode)getTargetNode();
        return (!isValid() || !i.isUnderAnchorGraph() || !j.isUnderAnchorGraph() ? 0 : 1) != 0;
    }

    public virtual TSPEdge getSourceEdge() {
        return SourceEdge;
    }

    public virtual TSPEdge getTargetEdge() {
        return TargetEdge;
    }

    // Returns the internal label list itself, not a copy. Adding or removing through it bypasses
    // insert and remove, so label counts and graph bounds are not updated.
    public virtual java.util.List labels() {
        return LabelList;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual int numberOfLabels() {
        // Counts labels through the list's own size, so it stays in step with labels() and
        // hasLabels.
        return ((com.soldetro.util.TSDList)LabelList).size();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getSourceClippingPoint() {
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            // Copies the local point before transforming it in place, because
            // getLocalSourceClippingPoint may hand back the cached source point, which must stay
            // in local coordinates.
            com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(getLocalSourceClippingPoint());
            i.expandedTransformPoint(j);
            return j;
        }
        return getLocalSourceClippingPoint();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getTargetClippingPoint() {
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(getLocalTargetClippingPoint());
            i.expandedTransformPoint(j);
            return j;
        }
        return getLocalTargetClippingPoint();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setSourceClipping(com.soldetro.drawing.geometry.TSConstPoint tscp, bool b) {
        int i = b ? 1 : 0;
        if ((object)getSourceNode() != null) {
            com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(tscp);
            TSDGraph k = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)k != null) {
                k.inverseExpandedTransformPoint(j);
            }
            setLocalSourceClipping(j, i != 0);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setTargetClipping(com.soldetro.drawing.geometry.TSConstPoint tscp, bool b) {
        int i = b ? 1 : 0;
        if ((object)getTargetNode() != null) {
            com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(tscp);
            TSDGraph k = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)k != null) {
                k.inverseExpandedTransformPoint(j);
            }
            setLocalTargetClipping(j, i != 0);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discard(TSPNode tspn) {
        TSPEdge i = tspn.getInEdge();
        TSPEdge j = tspn.getOutEdge();
        // The following node is read before the out-segment is removed, because that segment's
        // discard may clear its own end references.
        TSGNode k = (TSGNode)j.getTargetNode();
        RemovePathEdge(j);
        i.setTargetNode((com.soldetro.graph.TSNode)k);
        // Only true when the removed segment was the last one; the surviving in-segment then
        // becomes the chain's tail.
        if ((object)getTargetEdge() == null) {
            setTargetEdge(i);
        }
        RemovePathNode(tspn);
        // Labels are re-anchored and clipping invalidated only when the owning graph notifies
        // geometry changes; otherwise the caller refreshes them later.
        if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
            RefreshLabelBounds();
            recomputeClippingPoints();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List pathEdges() {
        com.soldetro.util.TSArrayList i = new com.soldetro.util.TSArrayList(numberOfPathEdges());
        if ((object)getSourceEdge() != null) {
            TSPEdge j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                ((java.util.List)i).add((object)j);
                j = (TSPEdge)((TSPNode)j.getTargetNode()).getOutEdge();
            }
            ((java.util.List)i).add((object)getTargetEdge());
        }
        return i;
    }

    /**
     * Sets the source {@link com.soldetro.drawing.TSConnector connector}.
     *
     * @param tsc The new {@link TSConnector source connector}
     * for this edge, or <code>null</code>.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setSourceConnector(TSConnector tsc) {
        // Setting the same connector again does nothing and fires no event. The old connector is
        // captured before the field changes so that the event can report the old and new values.
        if ((object)tsc != (object)getSourceConnector()) {
            TSConnector i = getSourceConnector();
            SourceConnector = tsc;
            // Discards only an offset flagged as calculated, since that offset was measured
            // against the old connector's bounds and would put the end in the wrong place.
            discardCalculatedSourceClipping();
            if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
                RefreshLabelBounds();
                recomputeClippingPoints();
            }
            // Fires even when the edge is not owned; fireEndConnectorChangedEvent itself returns
            // early when there is no graph manager.
            fireEndConnectorChangedEvent(i, tsc);
        }
    }

    /**
     * Sets the target {@link com.soldetro.drawing.TSConnector connector}.
     *
     * @param tsc The new {@link TSConnector target connector}
     * for this edge, or <code>null</code>.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setTargetConnector(TSConnector tsc) {
        // Target-end mirror of setSourceConnector: no-op for the same reference, otherwise the
        // calculated offset is discarded, bounds are refreshed when notified, and an event carries
        // the old and new connectors.
        if ((object)tsc != (object)getTargetConnector()) {
            TSConnector i = getTargetConnector();
            TargetConnector = tsc;
            discardCalculatedTargetClipping();
            if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
                RefreshLabelBounds();
                recomputeClippingPoints();
            }
            fireEndConnectorChangedEvent(i, tsc);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List pathNodes() {
        // Presizes to PathEdgeCount, one slot more than the bend count, and lets pathNodes(List)
        // fill it.
        return pathNodes((java.util.List)new com.soldetro.util.TSArrayList(numberOfPathEdges()));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List bendPoints() {
        if (numberOfPathEdges() > 1) {
            com.soldetro.util.TSArrayList i = new com.soldetro.util.TSArrayList(numberOfPathEdges() - 1);
            TSPEdge j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                TSPNode k = (TSPNode)j.getTargetNode();
                com.soldetro.util.TSArrayList l = i;
                ((java.util.List)l).add((object)new com.soldetro.drawing.geometry.TSConstPoint((com.soldetro.drawing.geometry.TSConstPoint)k.getCenter()));
                j = (TSPEdge)k.getOutEdge();
            }
            return i;
        }
        return (java.util.List)new com.soldetro.util.TSArrayList(0);
    }

    public virtual TSClippingOffset getSourceClipping() {
        return sourceClipping;
    }

    public virtual TSClippingOffset getTargetClipping() {
        return targetClipping;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool reroute(java.util.List l) {
        return reroute(l, false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setSourceClipping(TSClippingOffset tsco) {
        sourceClipping.copy((object)tsco);
        cachedLocalSourcePoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void setSourceNode(com.soldetro.graph.TSNode tsn) {
        if ((object)getSourceNode() != (object)tsn) {
            base.setSourceNode(tsn);
            if ((object)getSourceNode() != null) {
                if ((object)getSourceEdge() != null) {
                    getSourceEdge().setSourceNode(getSourceNode());
                }
                discardCalculatedSourceClipping();
                recomputeClippingPoints();
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setTargetClipping(TSClippingOffset tsco) {
        targetClipping.copy((object)tsco);
        cachedLocalTargetPoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void setTargetNode(com.soldetro.graph.TSNode tsn) {
        if ((object)getTargetNode() != (object)tsn) {
            base.setTargetNode(tsn);
            if ((object)getTargetNode() != null) {
                if ((object)getTargetEdge() != null) {
                    getTargetEdge().setTargetNode(getTargetNode());
                }
                discardCalculatedTargetClipping();
                recomputeClippingPoints();
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPNode addPathNode(TSPEdge tspe, com.soldetro.drawing.geometry.TSConstPoint tscp) {
        return InsertPathNode(tspe, tscp, false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discardAllPathNodes() {
        if ((object)SourceEdge != null) {
            while (true) {
                if (PathEdgeCount <= 1) {
                    break;
                }
                discard((TSPNode)SourceEdge.getTargetNode());
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setLocalSourceClipping(com.soldetro.drawing.geometry.TSConstPoint tscp, bool b) {
        int i = b ? 1 : 0;
        TSDNode j = (TSDNode)getSourceNode();
        TSConnector k = getSourceConnector();
        com.soldetro.drawing.geometry.TSConstRect l;
        if ((object)k != null) {
            l = k.getLocalBounds();
        } else {
            l = j.getLocalBounds();
        }
        com.soldetro.drawing.geometry.TSPoint m = new com.soldetro.drawing.geometry.TSPoint(tscp);
        // For an edge between graphs the point is in the edge's transform-graph space. It is
        // mapped into the source node's owner graph, because the offset is measured against bounds
        // in that graph.
        if (isIntergraphEdge()) {
            TSDGraph n = (TSDGraph)((TSGEdge)this).getTransformGraph();
            TSDGraph o = (TSDGraph)j.getOwnerGraph();
            if ((object)n != null && (object)o != null) {
                o.inverseExpandedTransformPoint(n, m);
            }
        }
        sourceClipping.setOffsets((com.soldetro.drawing.geometry.TSConstPoint)m, l);
        sourceClipping.setCalculated(i != 0);
        sourceClipping.setUpToDate(true);
        cachedLocalSourcePoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setLocalTargetClipping(com.soldetro.drawing.geometry.TSConstPoint tscp, bool b) {
        int i = b ? 1 : 0;
        TSDNode j = (TSDNode)getTargetNode();
        TSConnector k = getTargetConnector();
        com.soldetro.drawing.geometry.TSConstRect l;
        if ((object)k != null) {
            l = k.getLocalBounds();
        } else {
            l = j.getLocalBounds();
        }
        com.soldetro.drawing.geometry.TSPoint m = new com.soldetro.drawing.geometry.TSPoint(tscp);
        if (isIntergraphEdge()) {
            TSDGraph n = (TSDGraph)((TSGEdge)this).getTransformGraph();
            TSDGraph o = (TSDGraph)j.getOwnerGraph();
            if ((object)n != null && (object)o != null) {
                o.inverseExpandedTransformPoint(n, m);
            }
        }
        targetClipping.setOffsets((com.soldetro.drawing.geometry.TSConstPoint)m, l);
        targetClipping.setCalculated(i != 0);
        targetClipping.setUpToDate(true);
        cachedLocalTargetPoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.Iterator bendIterator() {
        return (java.util.Iterator)new TSPathNodeIterator(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPNode getPathNodeAt(int i) {
        com.soldetro.graph.TSNode j = null;
        if (i > 0 && i <= numberOfPathNodes()) {
            j = SourceEdge.getTargetNode();
            while (true) {
                if (i <= 1) {
                    break;
                }
                j = (com.soldetro.graph.TSNode)j.outEdge().getTargetNode();
                i = i - 1;
            }
        }
        return (TSPNode)j;
    }

    public virtual int numberOfPathNodes() {
        // Zero for a straight edge, because one segment has no bends.
        return PathEdgeCount - 1;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setSourceClipping(double d1, double d2, bool b) {
        int i = b ? 1 : 0;
        sourceClipping.setOffsets((double)d1, (double)d2);
        sourceClipping.setCalculated(i != 0);
        sourceClipping.setUpToDate(true);
        cachedLocalSourcePoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setTargetClipping(double d1, double d2, bool b) {
        int i = b ? 1 : 0;
        targetClipping.setOffsets((double)d1, (double)d2);
        targetClipping.setCalculated(i != 0);
        targetClipping.setUpToDate(true);
        cachedLocalTargetPoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discardCalculatedSourceClipping() {
        if (sourceClipping.isCalculated()) {
            sourceClipping.setCalculated(false);
            sourceClipping.setUpToDate(false);
        }
        cachedLocalSourcePoint = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discardCalculatedTargetClipping() {
        if (targetClipping.isCalculated()) {
            targetClipping.setCalculated(false);
            targetClipping.setUpToDate(false);
        }
        cachedLocalTargetPoint = null;
    }

    public virtual int numberOfPathEdges() {
        return PathEdgeCount;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPNode addLocalPathNode(TSPEdge tspe, com.soldetro.drawing.geometry.TSConstPoint tscp) {
        return InsertPathNode(tspe, tscp, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double length() {
        TSPEdge i = getSourceEdge();
        TSGNode j = (TSGNode)i.getTargetNode();
        com.soldetro.graph.TSNode k = getTargetNode();
        double l = (double)i.length();
        while (true) {
            if ((object)j == (object)k || !j.isPathNode()) {
                break;
            }
            i = ((TSPNode)j).getOutEdge();
            j = (TSGNode)i.getTargetNode();
            l = l + (double)i.length();
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.Iterator pathIterator() {
        return (java.util.Iterator)new TSPathEdgeIterator(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discardCalculatedClippings() {
        discardCalculatedSourceClipping();
        discardCalculatedTargetClipping();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void insert(TSEdgeLabel tsel) {
        ((com.soldetro.util.TSDList)LabelList).add((object)tsel);
        com.soldetro.graph.PrinoVanObject i = base.getOwner();
        if (this.isOwned()) {
            if (isConnected() || isIntergraphEdge()) {
                ((TSDGraph)i).edgeLabelCount++;
            }
        }
        ((TSLabel)tsel).onInsert((com.soldetro.graph.PrinoVanObject)this);
        tsel.ltShiftBounds();
        if (this.isOwned() && ((TSDGraph)i).isGeometryChangeNotified()) {
            UpdateGraphBoundsOnInsert(tsel.getLocalBounds());
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List localBendPoints() {
        if (numberOfPathEdges() > 1) {
            com.soldetro.util.TSArrayList i = new com.soldetro.util.TSArrayList(numberOfPathEdges() - 1);
            TSPEdge j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                TSPNode k = (TSPNode)j.getTargetNode();
                com.soldetro.util.TSArrayList l = i;
                ((java.util.List)l).add((object)new com.soldetro.drawing.geometry.TSConstPoint((com.soldetro.drawing.geometry.TSConstPoint)k.getLocalCenter()));
                j = (TSPEdge)k.getOutEdge();
            }
            return i;
        }
        return (java.util.List)new com.soldetro.util.TSArrayList(0);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void remove(TSLabel tsl) {
        com.soldetro.drawing.geometry.TSConstRect i = tsl.getLocalBounds();
        ((com.soldetro.util.TSDList)LabelList).remove((object)tsl);
        tsl.onRemove((com.soldetro.graph.PrinoVanObject)this);
        com.soldetro.graph.PrinoVanObject j = base.getOwner();
        if (this.isOwned()) {
            if (isConnected() || isIntergraphEdge()) {
                ((TSDGraph)j).edgeLabelCount--;
            }
        }
        if (this.isOwned() && ((TSDGraph)j).isGeometryChangeNotified()) {
            UpdateBoundsOnRemove(i);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void recomputeClippingPoints() {
        if (!sourceClipping.isCalculated()) {
            sourceClipping.setUpToDate(false);
        }
        if (!targetClipping.isCalculated()) {
            targetClipping.setUpToDate(false);
        }
        if ((object)cachedLocalSourcePoint != null) {
            cachedLocalSourcePoint = null;
        }
        if ((object)cachedLocalTargetPoint != null) {
            cachedLocalTargetPoint = null;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSEdgeLabel addLabel() {
        TSEdgeLabel i = newLabel();
        insert(i);
        moveToDefaultPosition(i);
        return i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void adjustClipping(bool b) {
        int i = b ? 1 : 0;
        TSDNode j;
        TSConnector k;
        com.soldetro.drawing.geometry.TSPoint l;
        com.soldetro.drawing.geometry.TSShape m;
        com.soldetro.drawing.geometry.TSConstRect n, o;
        TSGNode p;
        com.soldetro.drawing.geometry.TSPoint aa;
        TSDGraph ab;
        com.soldetro.drawing.geometry.TSConstPoint ac;
        double ad, ae;
        if (i != 0 && getSourceClipping().isCalculated()) {
            j = (TSDNode)getSourceNode();
            k = getSourceConnector();
            l = new com.soldetro.drawing.geometry.TSPoint(getSourcePoint());
            if ((object)k != null) {
                m = k.getShape();
                n = k.getBounds();
                o = k.getLocalBounds();
            } else {
                m = j.getShape();
                n = j.getBounds();
                o = j.getLocalBounds();
            }
            // The neighbor is the first bend if there is one, otherwise the opposite end point.
            p = (TSGNode)getSourceEdge().getTargetNode();
            if (p.isPathNode()) {
                aa = new com.soldetro.drawing.geometry.TSPoint(p.getCenter());
            } else {
                aa = new com.soldetro.drawing.geometry.TSPoint(getTargetPoint());
            }
            // A segment within 0.01 of horizontal puts the point on the bounds side facing away
            // from the neighbor. Example: end (10, 5), neighbor (0, 5.005): Δy is 0.005, and 10 >
            // 0 puts x on the right side.
            if ((double)java.lang.Math.abs(l.getY() - aa.getY()) < 0.01) {
                if ((double)l.getX() > aa.getX()) {
                    l.setX(n.getRight());
                } else {
                    l.setX(n.getLeft());
                }
            } else if ((double)java.lang.Math.abs(l.getX() - aa.getX()) < 0.01) {
                if ((double)l.getY() > aa.getY()) {
                    l.setY(n.getTop());
                } else {
                    l.setY(n.getBottom());
                }
            }
            // Both points are in global coordinates; the inverse transform of the node's owner
            // graph brings them into the local space of the bounds o used for the intersection.
            ab = (TSDGraph)((com.soldetro.graph.PrinoVanObject)j).getOwner();
            if ((object)ab != null) {
                ab.inverseExpandedTransformPoint(l);
                ab.inverseExpandedTransformPoint(aa);
            }
            // Intersects the segment from the snapped end point toward the neighbor with the shape
            // placed at o's center and size.
            ac = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), o.getCenterX(), o.getCenterY(), o.getWidth(), o.getHeight());
            if ((object)ac != null) {
                if ((object)k != null) {
                    // Offsets are relative to the connector's local center and size. Example:
                    // center x 100, width 20, intersection x 110 gives 0.5.
                    ad = (double)((ac.getX() - k.getLocalCenterX()) / k.getLocalWidth());
                    ae = (double)((ac.getY() - k.getLocalCenterY()) / k.getLocalHeight());
                } else {
                    ad = (double)((ac.getX() - j.getLocalCenterX()) / j.getLocalWidth());
                    ae = (double)((ac.getY() - j.getLocalCenterY()) / j.getLocalHeight());
                }
                // Stored with calculated set to true, so recomputeClippingPoints leaves this
                // offset alone until it is discarded.
                setSourceClipping(ad, ae, true);
            } else {
                // No intersection leaves no usable point, so the calculated offset is dropped and
                // the automatic clipping takes over again.
                discardCalculatedSourceClipping();
            }
        } else if (i == 0 && getTargetClipping().isCalculated()) {
            j = (TSDNode)getTargetNode();
            k = getTargetConnector();
            l = new com.soldetro.drawing.geometry.TSPoint(getTargetPoint());
            if ((object)k != null) {
                m = k.getShape();
                n = k.getBounds();
                o = k.getLocalBounds();
            } else {
                m = j.getShape();
                n = j.getBounds();
                o = j.getLocalBounds();
            }
            // The neighbor is the bend before the last segment, or the source point when the edge
            // has no bends.
            p = (TSGNode)getTargetEdge().getSourceNode();
            if (p.isPathNode()) {
                aa = new com.soldetro.drawing.geometry.TSPoint(p.getCenter());
            } else {
                aa = new com.soldetro.drawing.geometry.TSPoint(getSourcePoint());
            }
            if ((double)java.lang.Math.abs(l.getY() - aa.getY()) < 0.01) {
                if ((double)l.getX() > aa.getX()) {
                    l.setX(n.getRight());
                } else {
                    l.setX(n.getLeft());
                }
            } else if ((double)java.lang.Math.abs(l.getX() - aa.getX()) < 0.01) {
                if ((double)l.getY() > aa.getY()) {
                    l.setY(n.getTop());
                } else {
                    l.setY(n.getBottom());
                }
            }
            ab = (TSDGraph)((com.soldetro.graph.PrinoVanObject)j).getOwner();
            if ((object)ab != null) {
                ab.inverseExpandedTransformPoint(l);
                ab.inverseExpandedTransformPoint(aa);
            }
            ac = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), o.getCenterX(), o.getCenterY(), o.getWidth(), o.getHeight());
            if ((object)ac != null) {
                if ((object)k != null) {
                    ad = (double)((ac.getX() - k.getLocalCenterX()) / k.getLocalWidth());
                    ae = (double)((ac.getY() - k.getLocalCenterY()) / k.getLocalHeight());
                } else {
                    ad = (double)((ac.getX() - j.getLocalCenterX()) / j.getLocalWidth());
                    ae = (double)((ac.getY() - j.getLocalCenterY()) / j.getLocalHeight());
                }
                setTargetClipping(ad, ae, true);
            } else {
                discardCalculatedTargetClipping();
            }
        }
    }

    /**
     * Tests whether this edge is a meta edge. A meta edge denotes a relationship
     * between two node complexes, as opposed to a relationship between two nodes.
     *
     * @return <code>true</code> if this edge is a meta edge.
     */
    public override bool isMetaEdge() {
        // Reads bit 32 of the inherited flags word set by setMetaEdge.
        return ((flags & MetaEdgeFlag) == 0 ? 0 : 1) != 0;
    }

    /**
     * @return <code>true</code> if the owner graph of this edge is reachable
     * and both its source node and target node are reachable.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isReachable() {
        // False when there is no owner graph, when it is a hide graph, or when it is not owned;
        // otherwise both end nodes must be reachable. The end nodes are cast and queried without
        // null checks.
        TSDGraph i = (TSDGraph)base.getOwner();
        if ((object)i == null || i.isHideGraph() || !((com.soldetro.graph.PrinoVanObject)i).isOwned()) {
            return false;
        }
        return (!((TSDNode)getSourceNode()).isReachable() || !((TSDNode)getTargetNode()).isReachable() ? 0 : 1) != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool isViewable() {
        TSDNode i = (TSDNode)getSourceNode();
        TSDNode j = (TSDNode)getTargetNode();
        return (!isValid() || !i.isViewable() || !j.isViewable() ? 0 : 1) != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discard(TSLabel tsl) {
        if ((object)getOwnerGraph() != null && getOwnerGraph().isFiringEvents()) {
            getOwnerGraph().setFireEvents(false);
            remove(tsl);
            getOwnerGraph().setFireEvents(true);
        } else {
            remove(tsl);
        }
        tsl.onDiscard((com.soldetro.graph.PrinoVanObject)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void CopyPathNodesFrom(TSDEdge i) {
        discardAllPathNodes();
        TSPEdge j = getSourceEdge();
        if (i.numberOfPathNodes() > 0) {
            com.soldetro.drawing.geometry.TSPoint k = new com.soldetro.drawing.geometry.TSPoint();
            java.util.Iterator l = i.bendIterator();
            while (true) {
                if (!l.hasNext()) {
                    break;
                }
                TSPNode m = (TSPNode)l.next();
                m.getLocalCenter(k);
                addLocalPathNode(j, (com.soldetro.drawing.geometry.TSConstPoint)k);
                j = getTargetEdge();
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual TSPEdge CreatePathEdge(TSGNode i, TSGNode j) {
        TSPEdge k = newPathEdge();
        k.setSourceNode((com.soldetro.graph.TSNode)i);
        k.setTargetNode((com.soldetro.graph.TSNode)j);
        RegisterPathEdge(k);
        return k;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void RemovePathEdge(TSPEdge i) {
        UnregisterPathEdge(i);
        i.onDiscard((com.soldetro.graph.PrinoVanObject)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual TSPNode InsertPathNode(TSPEdge i, com.soldetro.drawing.geometry.TSConstPoint j, bool k) {
        int l = k ? 1 : 0;
        TSPNode m = newPathNode();
        RegisterPathNode(m);
        if (l != 0) {
            m.setLocalCenter((double)j.getX(), (double)j.getY());
        } else {
            m.setCenter((double)j.getX(), (double)j.getY());
        }
        TSGNode n = (TSGNode)i.getTargetNode();
        i.setTargetNode((com.soldetro.graph.TSNode)m);
        // Clearing TargetEdge when i was the tail lets RegisterPathEdge, called from
        // CreatePathEdge, adopt the new segment as TargetEdge.
        if ((object)i == (object)getTargetEdge()) {
            setTargetEdge(null);
        }
        CreatePathEdge((TSGNode)m, n);
        if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
            RefreshLabelBounds();
            recomputeClippingPoints();
        }
        // The insertion event is fired after the geometry update, with the new bend and this edge
        // as its data.
        if ((object)getOwnerGraph() != null) {
            com.soldetro.graph.PrinoVan o = getOwnerGraph();
            o.fireEvent((com.soldetro.util.events.TSEvent)new com.soldetro.drawing.events.TSDrawingChangeEvent((long)4, new com.soldetro.drawing.events.TSDrawingChangeEventData((object)m, null, (object)this)));
        }
        return m;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void RemovePathNode(TSPNode i) {
        if ((object)getOwnerGraph() != null && getOwnerGraph().isFiringEvents()) {
            getOwnerGraph().setFireEvents(false);
            UnregisterPathNode(i);
            getOwnerGraph().setFireEvents(true);
        } else {
            UnregisterPathNode(i);
        }
        i.onDiscard((com.soldetro.graph.PrinoVanObject)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual bool AreEndpointsOwned() {
        int i = (object)getSourceNode() == null || (object)getTargetNode() == null || !((com.soldetro.graph.PrinoVanObject)getSourceNode()).isOwned() || !((com.soldetro.graph.PrinoVanObject)getTargetNode()).isOwned() ? 0 : 1;
        if (i != 0) {
            if (isIntergraphEdge()) {
                TSDGraphManager j = (TSDGraphManager)this.getOwnerGraphManager();
                if ((object)j != null) {
                    if ((object)j.GetEdgeCommonGraph(this) != null) {
                        i = 1;
                    } else {
                        i = 0;
                    }
                }
            } else {
                i = 1;
            }
        }
        return i != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void RegisterPathEdge(TSPEdge i) {
        i.onInsert((com.soldetro.graph.PrinoVanObject)this);
        if ((object)getSourceEdge() == null) {
            setSourceEdge(i);
        }
        if ((object)getTargetEdge() == null) {
            setTargetEdge(i);
        }
        PathEdgeCount++;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void RegisterPathNode(TSPNode i) {
        i.onInsert((com.soldetro.graph.PrinoVanObject)this);
        com.soldetro.graph.PrinoVanObject j = base.getOwner();
        if (this.isOwned() && ((TSDGraph)j).isGeometryChangeNotified()) {
            UpdateGraphBoundsOnInsert(getLocalBounds(7));
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UpdateGraphBoundsOnInsert(com.soldetro.drawing.geometry.TSConstRect i) {
        if (this.isOwned()) {
            TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)j != null && AreEndpointsOwned()) {
                j.updateGraphBoundsOnInsert(i);
            }
            recomputeClippingPoints();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void RefreshLabelBounds() {
        com.soldetro.util.TSDListCell i = LabelList.firstCell();
        while (true) {
            if ((object)i == null) {
                break;
            }
            TSEdgeLabel j = (TSEdgeLabel)i.getObject();
            j.UpdateCenterFromAttachment();
            i = i.getNext();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UnregisterPathEdge(TSPEdge i) {
        i.onRemove((com.soldetro.graph.PrinoVanObject)this);
        if ((object)i == (object)getSourceEdge()) {
            setSourceEdge(null);
        }
        if ((object)i == (object)getTargetEdge()) {
            setTargetEdge(null);
        }
        PathEdgeCount--;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UnregisterPathNode(TSPNode i) {
        i.onRemove((com.soldetro.graph.PrinoVanObject)this);
        com.soldetro.graph.PrinoVanObject j = base.getOwner();
        if (this.isOwned() && ((TSDGraph)j).isGeometryChangeNotified()) {
            UpdateBoundsOnRemove(i.getLocalBounds());
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UpdateBoundsOnRemove(com.soldetro.drawing.geometry.TSConstRect i) {
        if (this.isOwned()) {
            TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)j != null && AreEndpointsOwned() && !isBuildingEdge()) {
                j.updateGraphBoundsOnRemove(i);
            }
        }
        recomputeClippingPoints();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void UpdateSourceClipping() {
        TSPEdge i = getSourceEdge();
        if ((object)i == null || sourceClipping.isUpToDate() || (object)getSourceNode() == null || (object)getTargetNode() == null) {
            return;
        }
        cachedLocalSourcePoint = null;
        TSDNode j = (TSDNode)getSourceNode();
        TSConnector k = getSourceConnector();
        com.soldetro.drawing.geometry.TSPoint l = new com.soldetro.drawing.geometry.TSPoint(getLocalSourceCenter());
        // When the source node, or a set connector, is not owned, the shape is skipped and the
        // center itself becomes the stored end point.
        if (((com.soldetro.graph.PrinoVanObject)j).isOwned()) {
            if ((object)k == null || k.isOwned()) {
                com.soldetro.drawing.geometry.TSShape m;
                com.soldetro.drawing.geometry.TSConstRect n;
                if ((object)k != null) {
                    m = k.getShape();
                    n = k.getLocalBounds();
                } else {
                    m = j.getShape();
                    n = j.getLocalBounds();
                }
                TSGNode o = (TSGNode)i.getTargetNode();
                int p = 0;
                com.soldetro.drawing.geometry.TSPoint aa;
                // Aim point priority: first bend center, then the target end point if its offset
                // is already up to date, otherwise the target center. The up-to-date check means
                // getLocalTargetPoint is only called when it will not run UpdateTargetClipping, so
                // the two updates never call each other.
                if (o.isPathNode()) {
                    aa = new com.soldetro.drawing.geometry.TSPoint(o.getLocalCenterX(), o.getLocalCenterY());
                } else if (targetClipping.isUpToDate()) {
                    aa = new com.soldetro.drawing.geometry.TSPoint(getLocalTargetPoint());
                    p = 1;
                } else {
                    aa = new com.soldetro.drawing.geometry.TSPoint(getLocalTargetCenter());
                }
                TSDGraph ab;
                TSDGraph ac;
                TSDGraph ad;
                com.soldetro.drawing.geometry.TSConstPoint ae;
                // An edge between graphs that is reachable is clipped in the source node's own
                // graph space; a missing transform graph aborts without storing anything.
                if (isIntergraphEdge() && isReachable()) {
                    ab = (TSDGraph)((TSGEdge)this).getTransformGraph();
                    if ((object)ab == null) {
                        return;
                    }
                    ac = (TSDGraph)o.getTransformGraph();
                    ad = (TSDGraph)((TSGNode)j).getTransformGraph();
                    // p is 0 when the aim point came from the neighbor's own graph, so it is first
                    // lifted into the edge's transform graph. A target point from
                    // getLocalTargetPoint is already there.
                    if (p == 0) {
                        ac.expandedTransformPoint(ab, aa);
                    }
                    // The aim point is brought into the source node's graph space, where the shape
                    // and bounds n and the center l are expressed.
                    ad.inverseExpandedTransformPoint(ab, aa);
                    ae = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), n.getCenterX(), n.getCenterY(), n.getWidth(), n.getHeight());
                    if ((object)ae != null) {
                        l.setLocation(ae.getX(), ae.getY());
                    }
                    // The clipped point goes back to the edge's transform-graph space before it is
                    // stored, because setLocalSourceClipping maps it into the node graph again
                    // itself.
                    ad.expandedTransformPoint(ab, l);
                    setLocalSourceClipping((com.soldetro.drawing.geometry.TSConstPoint)l, false);
                    return;
                }
                // Same-graph case: intersect directly in local coordinates. With no intersection,
                // l keeps the center.
                ae = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), n.getCenterX(), n.getCenterY(), n.getWidth(), n.getHeight());
                if ((object)ae != null) {
                    l.setLocation(ae.getX(), ae.getY());
                }
            }
        }
        // Reached for a same-graph edge or when the shape step was skipped; an edge between graphs
        // still needs its point lifted into the transform graph before storage.
        if (isIntergraphEdge()) {
            TSDGraph af = (TSDGraph)((TSGEdge)this).getTransformGraph();
            TSDGraph ag = (TSDGraph)j.getOwnerGraph();
            ag.expandedTransformPoint(af, l);
        }
        setLocalSourceClipping((com.soldetro.drawing.geometry.TSConstPoint)l, false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void discardAllLabels() {
        com.soldetro.util.TSDListCell i = LabelList.firstCell();
        while (true) {
            if ((object)i == null) {
                break;
            }
            com.soldetro.util.TSDListCell j = i.getNext();
            discard((TSLabel)(TSEdgeLabel)i.getObject());
            i = j;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void UpdateTargetClipping() {
        TSPEdge i = getTargetEdge();
        if ((object)i == null || targetClipping.isUpToDate() || (object)getSourceNode() == null || (object)getTargetNode() == null) {
            return;
        }
        cachedLocalTargetPoint = null;
        TSDNode j = (TSDNode)getTargetNode();
        TSConnector k = getTargetConnector();
        com.soldetro.drawing.geometry.TSPoint l = new com.soldetro.drawing.geometry.TSPoint(getLocalTargetCenter());
        if (((com.soldetro.graph.PrinoVanObject)j).isOwned()) {
            if ((object)k == null || k.isOwned()) {
                com.soldetro.drawing.geometry.TSShape m;
                com.soldetro.drawing.geometry.TSConstRect n;
                if ((object)k != null) {
                    m = k.getShape();
                    n = k.getLocalBounds();
                } else {
                    m = j.getShape();
                    n = j.getLocalBounds();
                }
                TSGNode o = (TSGNode)i.getSourceNode();
                int p = 0;
                com.soldetro.drawing.geometry.TSPoint aa;
                if (o.isPathNode()) {
                    aa = new com.soldetro.drawing.geometry.TSPoint(o.getLocalCenterX(), o.getLocalCenterY());
                } else if (sourceClipping.isUpToDate()) {
                    aa = new com.soldetro.drawing.geometry.TSPoint(getLocalSourcePoint());
                    p = 1;
                } else {
                    aa = new com.soldetro.drawing.geometry.TSPoint(getLocalSourceCenter());
                }
                TSDGraph ab;
                TSDGraph ac;
                TSDGraph ad;
                com.soldetro.drawing.geometry.TSConstPoint ae;
                if (isIntergraphEdge()) {
                    ab = (TSDGraph)((TSGEdge)this).getTransformGraph();
                    if ((object)ab == null) {
                        return;
                    }
                    ac = (TSDGraph)((TSGNode)j).getTransformGraph();
                    ad = (TSDGraph)o.getTransformGraph();
                    if (p == 0) {
                        ad.expandedTransformPoint(ab, aa);
                    }
                    ac.inverseExpandedTransformPoint(ab, aa);
                    ae = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), n.getCenterX(), n.getCenterY(), n.getWidth(), n.getHeight());
                    if ((object)ae != null) {
                        l.setLocation(ae);
                    }
                    ac.expandedTransformPoint(ab, l);
                    setLocalTargetClipping((com.soldetro.drawing.geometry.TSConstPoint)l, false);
                    return;
                }
                ae = m.intersection(l.getX(), l.getY(), aa.getX(), aa.getY(), n.getCenterX(), n.getCenterY(), n.getWidth(), n.getHeight());
                if ((object)ae != null) {
                    l.setLocation(ae.getX(), ae.getY());
                }
            }
        }
        if (isIntergraphEdge()) {
            TSDGraph af = (TSDGraph)((TSGEdge)this).getTransformGraph();
            TSDGraph ag = (TSDGraph)j.getOwnerGraph();
            ag.expandedTransformPoint(af, l);
        }
        setLocalTargetClipping((com.soldetro.drawing.geometry.TSConstPoint)l, false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool IsStraightBetweenDisjointNodes() {
        TSDNode i = (TSDNode)getSourceNode();
        TSDNode j = (TSDNode)getTargetNode();
        if ((object)j != null && (object)i != null && isStraight()) {
            if (!isIntergraphEdge()) {
                return (i.getLocalBounds().intersects(j.getLocalBounds()) ? 0 : 1) != 0;
            }
            return (i.getBounds().intersects(j.getBounds()) ? 0 : 1) != 0;
        }
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void fireEndConnectorChangedEvent(object obj1, object obj2) {
        if ((object)this.getOwnerGraphManager() == null) {
            return;
        }
        com.soldetro.graph.PrinoVanObject i = getSourceConnector();
        if ((object)(TSConnector)i == null) {
            i = getTargetConnector();
        }
        if ((object)(TSConnector)i == null) {
            i = (com.soldetro.graph.PrinoVanObject)this;
        }
        com.soldetro.graph.PrinoVan j = i.getOwnerGraph();
        j.fireEvent((com.soldetro.util.events.TSEvent)new com.soldetro.drawing.events.TSDrawingChangeEvent((long)2097152, new com.soldetro.drawing.events.TSDrawingChangeEventData((object)this, obj1, obj2)));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPEdge getFirstDrawablePEdge() {
        TSPEdge i = getSourceEdge();
        if (IsStraightBetweenDisjointNodes()) {
            return i;
        }
        TSDNode j = (TSDNode)getSourceNode();
        TSDNode k = (TSDNode)getTargetNode();
        TSConnector l = getSourceConnector();
        TSConnector m = getTargetConnector();
        TSDGraph n = (TSDGraph)j.getOwnerGraph();
        TSDGraph o = (TSDGraph)k.getOwnerGraph();
        TSDGraph p = (TSDGraph)((TSGEdge)this).getTransformGraph();
        // Tests the end of the first segment; for an edge between graphs it is first brought into
        // the source node's graph space so that internalLocallyContains compares like coordinates.
        com.soldetro.drawing.geometry.TSPoint aa = new com.soldetro.drawing.geometry.TSPoint(i.getLocalTargetPoint());
        if (isIntergraphEdge()) {
            n.inverseExpandedTransformPoint(p, aa);
        }
        int ab;
        if ((object)l != null) {
            ab = l.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
        } else {
            ab = j.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
        }
        // Keeps advancing while the current segment ends inside the source. A segment that ends at
        // a real node while still inside turns i into null, so the method returns null.
        while (true) {
            if ((object)i == null || ab == 0) {
                break;
            }
            if (i.getTargetNode().isPathNode()) {
                i = (TSPEdge)i.getTargetNode().outEdge();
                if ((object)i == null) {
                    continue;
                }
                aa.setLocation(i.getLocalTargetPoint());
                if (isIntergraphEdge()) {
                    n.inverseExpandedTransformPoint(p, aa);
                }
                if ((object)l != null) {
                    ab = l.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
                } else {
                    ab = j.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
                }
            } else {
                i = null;
            }
        }
        if ((object)i == null) {
            return null;
        }
        // Scans forward from i while the segment ends stay inside the target, without testing the
        // last segment's end. ad stays 1 only if every tested end is inside. When i is already the
        // target edge the scan is skipped and ad stays 1.
        TSPEdge ac = i;
        int ad = 1;
        com.soldetro.graph.TSEdge ae;
        while (true) {
            if (ad == 0 || (object)ac == (object)getTargetEdge()) {
                break;
            }
            aa.setLocation(ac.getLocalTargetPoint());
            if (isIntergraphEdge()) {
                o.inverseExpandedTransformPoint(p, aa);
            }
            if ((object)m != null) {
                ad = m.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
            } else {
                ad = k.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
            }
            ae = ac.getTargetNode().outEdge();
            if (!(ae is TSPEdge)) {
                break;
            }
            ac = (TSPEdge)ae;
        }
        // Some segment end lies outside the target shape, so segment i is visible between the two
        // ends and is returned.
        if (ad == 0) {
            return i;
        }
        // Chooses the connector's or node's global bounds, local bounds and shape for each end; a
        // null shape falls back to plain rectangle containment.
        com.soldetro.drawing.geometry.TSConstRect af, ag;
        com.soldetro.drawing.geometry.TSShape ah;
        if ((object)l != null) {
            af = l.getBounds();
            ag = l.getLocalBounds();
            ah = l.getShape();
        } else {
            af = j.getBounds();
            ag = j.getLocalBounds();
            ah = j.getShape();
        }
        com.soldetro.drawing.geometry.TSConstRect ai, aj;
        com.soldetro.drawing.geometry.TSShape ak;
        if ((object)m != null) {
            ai = m.getBounds();
            aj = m.getLocalBounds();
            ak = m.getShape();
        } else {
            ai = k.getBounds();
            aj = k.getLocalBounds();
            ak = k.getShape();
        }
        int al = 0;
        int am = 0;
        // Containment is checked in local bounds for same-graph edges and in global bounds for
        // edges between graphs. If either end encloses the other, no segment is drawable and null
        // is returned.
        if (!isIntergraphEdge()) {
            if (ah == null) {
                if (ag.contains(aj)) {
                    al = 1;
                }
            } else if (ah.contains(aj, ag.getCenterX(), ag.getCenterY(), ag.getWidth(), ag.getHeight())) {
                al = 1;
            }
            if (ak == null) {
                if (aj.contains(ag)) {
                    am = 1;
                }
            } else if (ak.contains(ag, aj.getCenterX(), aj.getCenterY(), aj.getWidth(), aj.getHeight())) {
                am = 1;
            }
            if (al != 0 || am != 0) {
                return null;
            }
        } else {
            if (ah == null) {
                if (af.contains(ai)) {
                    al = 1;
                }
            } else if (ah.contains(ai, af.getCenterX(), af.getCenterY(), af.getWidth(), af.getHeight())) {
                al = 1;
            }
            if (ak == null) {
                if (ai.contains(af)) {
                    am = 1;
                }
            } else if (ak.contains(af, ai.getCenterX(), ai.getCenterY(), ai.getWidth(), ai.getHeight())) {
                am = 1;
            }
            if (al != 0 || am != 0) {
                return null;
            }
        }
        // When the two ends overlap without containment, the point where segment i leaves the
        // source shape is computed. If that point lies inside the target, nothing visible remains
        // and null is returned.
        int an;
        if (!isIntergraphEdge()) {
            an = ag.intersects(aj) ? 1 : 0;
        } else {
            an = af.intersects(ai) ? 1 : 0;
        }
        if (an != 0) {
            com.soldetro.drawing.geometry.TSPoint ao = new com.soldetro.drawing.geometry.TSPoint(i.getLocalSourcePoint());
            aa.setLocation(i.getLocalTargetPoint());
            if (isIntergraphEdge()) {
                n.inverseExpandedTransformPoint(p, ao);
                n.inverseExpandedTransformPoint(p, aa);
            }
            if ((object)l != null) {
                ah = l.getShape();
            } else {
                ah = j.getShape();
            }
            com.soldetro.drawing.geometry.TSConstPoint ap = ah.intersection(ao.getX(), ao.getY(), aa.getX(), aa.getY(), ag.getCenterX(), ag.getCenterY(), ag.getWidth(), ag.getHeight());
            if ((object)ap != null) {
                com.soldetro.drawing.geometry.TSPoint aq = new com.soldetro.drawing.geometry.TSPoint(ap);
                if (isIntergraphEdge()) {
                    // For an edge between graphs, the clip point moves from the source node's
                    // graph into the target node's graph before the containment test.
                    n.expandedTransformPoint(p, aq);
                    o.inverseExpandedTransformPoint(p, aq);
                }
                if ((object)m != null) {
                    if (m.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aq)) {
                        return null;
                    }
                } else if (k.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aq)) {
                    return null;
                }
            }
        }
        return i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPEdge getLastDrawablePEdge() {
        TSPEdge i = getTargetEdge();
        if (IsStraightBetweenDisjointNodes()) {
            return i;
        }
        // An edge with no tail segment has nothing to examine and returns null directly.
        if ((object)i == null) {
            return i;
        }
        TSDNode j = (TSDNode)getSourceNode();
        TSDNode k = (TSDNode)getTargetNode();
        TSConnector l = getSourceConnector();
        TSConnector m = getTargetConnector();
        TSDGraph n = (TSDGraph)j.getOwnerGraph();
        TSDGraph o = (TSDGraph)k.getOwnerGraph();
        TSDGraph p = (TSDGraph)((TSGEdge)this).getTransformGraph();
        com.soldetro.drawing.geometry.TSPoint aa = new com.soldetro.drawing.geometry.TSPoint(i.getLocalSourcePoint());
        if (isIntergraphEdge()) {
            o.inverseExpandedTransformPoint(p, aa);
        }
        int ab;
        if ((object)m != null) {
            ab = m.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
        } else {
            ab = k.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
        }
        while (true) {
            if ((object)i == null || ab == 0) {
                break;
            }
            if (i.getSourceNode().isPathNode()) {
                i = (TSPEdge)i.getSourceNode().inEdge();
                if ((object)i == null) {
                    break;
                }
                aa.setLocation(i.getLocalSourcePoint());
                if (isIntergraphEdge()) {
                    o.inverseExpandedTransformPoint(p, aa);
                }
                if ((object)m != null) {
                    ab = m.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
                } else {
                    ab = k.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
                }
            } else {
                i = null;
            }
        }
        if ((object)i == null) {
            return null;
        }
        // Scans backward, testing segment starts against the source shape and stopping at
        // SourceEdge without testing it. ad stays 1 only if every tested start is inside the
        // source.
        TSPEdge ac = i;
        int ad = 1;
        while (true) {
            if (ad == 0 || (object)ac == (object)getSourceEdge()) {
                break;
            }
            aa.setLocation(ac.getLocalSourcePoint());
            if (isIntergraphEdge()) {
                n.inverseExpandedTransformPoint(p, aa);
            }
            if ((object)l != null) {
                ad = l.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
            } else {
                ad = j.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aa) ? 1 : 0;
            }
            ac = (TSPEdge)ac.getSourceNode().inEdge();
        }
        if (ad == 0) {
            return i;
        }
        com.soldetro.drawing.geometry.TSConstRect ae, af;
        com.soldetro.drawing.geometry.TSShape ag;
        if ((object)l != null) {
            ae = l.getBounds();
            af = l.getLocalBounds();
            ag = l.getShape();
        } else {
            ae = j.getBounds();
            af = j.getLocalBounds();
            ag = j.getShape();
        }
        com.soldetro.drawing.geometry.TSConstRect ah, ai;
        com.soldetro.drawing.geometry.TSShape aj;
        if ((object)m != null) {
            ah = m.getBounds();
            ai = m.getLocalBounds();
            aj = m.getShape();
        } else {
            ah = k.getBounds();
            ai = k.getLocalBounds();
            aj = k.getShape();
        }
        int ak = 0;
        int al = 0;
        if (!isIntergraphEdge()) {
            if (ag == null) {
                if (af.contains(ai)) {
                    ak = 1;
                }
            } else if (ag.contains(ai, af.getCenterX(), af.getCenterY(), af.getWidth(), af.getHeight())) {
                ak = 1;
            }
            if (aj == null) {
                if (ai.contains(af)) {
                    al = 1;
                }
            } else if (aj.contains(af, ai.getCenterX(), ai.getCenterY(), ai.getWidth(), ai.getHeight())) {
                al = 1;
            }
            if (ak != 0 || al != 0) {
                return null;
            }
        } else {
            if (ag == null) {
                if (ae.contains(ah)) {
                    ak = 1;
                }
            } else if (ag.contains(ah, ae.getCenterX(), ae.getCenterY(), ae.getWidth(), ae.getHeight())) {
                ak = 1;
            }
            if (aj == null) {
                if (ah.contains(ae)) {
                    al = 1;
                }
            } else if (aj.contains(ae, ah.getCenterX(), ah.getCenterY(), ah.getWidth(), ah.getHeight())) {
                al = 1;
            }
            if (ak != 0 || al != 0) {
                return null;
            }
        }
        int am;
        if (!isIntergraphEdge()) {
            am = af.intersects(ai) ? 1 : 0;
        } else {
            am = ae.intersects(ah) ? 1 : 0;
        }
        // Overlapping ends: the point where segment i enters the target shape is computed, and
        // null is returned when it lies inside the source.
        if (am != 0) {
            com.soldetro.drawing.geometry.TSPoint an = new com.soldetro.drawing.geometry.TSPoint(i.getLocalTargetPoint());
            aa.setLocation(i.getLocalSourcePoint());
            if (isIntergraphEdge()) {
                o.inverseExpandedTransformPoint(p, an);
                o.inverseExpandedTransformPoint(p, aa);
            }
            com.soldetro.drawing.geometry.TSConstRect ao;
            if ((object)m != null) {
                aj = m.getShape();
                ao = m.getLocalBounds();
            } else {
                aj = k.getShape();
                ao = k.getLocalBounds();
            }
            com.soldetro.drawing.geometry.TSConstPoint ap = aj.intersection(aa.getX(), aa.getY(), an.getX(), an.getY(), ao.getCenterX(), ao.getCenterY(), ao.getWidth(), ao.getHeight());
            if ((object)ap != null) {
                com.soldetro.drawing.geometry.TSPoint aq = new com.soldetro.drawing.geometry.TSPoint(ap);
                if (isIntergraphEdge()) {
                    o.expandedTransformPoint(p, aq);
                    n.inverseExpandedTransformPoint(p, aq);
                }
                if ((object)l != null) {
                    if (l.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aq)) {
                        return null;
                    }
                } else if (j.internalLocallyContains((com.soldetro.drawing.geometry.TSConstPoint)aq)) {
                    return null;
                }
            }
        }
        return i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getLocalBottom() {
        return getLocalBottom(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getLocalBottom(int i) {
        double j = (double)getLocalSourceY();
        double k = (double)getLocalTargetY();
        double l = (double)java.lang.Math.min(j, k);
        TSPEdge m = SourceEdge;
        TSPNode n;
        double o;
        if ((i & 1) != 0) {
            while (true) {
                if ((object)m == (object)TargetEdge) {
                    break;
                }
                n = (TSPNode)m.getTargetNode();
                o = (double)n.getLocalBottom();
                if (o < l) {
                    l = o;
                }
                m = (TSPEdge)n.getOutEdge();
            }
        }
        if ((i & 2) != 0) {
            com.soldetro.util.TSDListCell p = LabelList.firstCell();
            while (true) {
                if ((object)p == null) {
                    break;
                }
                o = (double)((TSEdgeLabel)p.getObject()).getLocalBottom();
                if (o < l) {
                    l = o;
                }
                p = p.getNext();
            }
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstRect getLocalBounds() {
        return getLocalBounds(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstRect getLocalBounds(int i) {
        com.soldetro.graph.TSNode j = getSourceNode();
        com.soldetro.graph.TSNode k = getTargetNode();
        if ((object)j != null && (object)k != null) {
            com.soldetro.drawing.geometry.TSConstPoint l = getLocalSourcePoint();
            com.soldetro.drawing.geometry.TSRect m = (object)l != null ? new com.soldetro.drawing.geometry.TSRect(l, (com.soldetro.drawing.geometry.TSConstPoint)l) : new com.soldetro.drawing.geometry.TSRect();
            m.merge((com.soldetro.drawing.geometry.TSConstPoint)getLocalTargetPoint());
            if ((i & 1) != 0) {
                TSPEdge n = SourceEdge;
                while (true) {
                    if ((object)n == (object)TargetEdge) {
                        break;
                    }
                    try {
                        TSPNode o = (TSPNode)n.getTargetNode();
                        m.merge(o.getLocalLeft(), o.getLocalBottom(), o.getLocalRight(), o.getLocalTop());
                        n = (TSPEdge)o.getOutEdge();
                    } catch (java.util.NoSuchElementException) {
                        break;
                    }
                }
            }
            if ((i & 2) != 0) {
                com.soldetro.util.TSDListCell p = LabelList.firstCell();
                while (true) {
                    if ((object)p == null) {
                        break;
                    }
                    ((TSLabel)p.getObject()).mergeLocalBounds(m);
                    p = p.getNext();
                }
            }
            return m;
        }
        return (com.soldetro.drawing.geometry.TSConstRect)new com.soldetro.drawing.geometry.TSRect();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSEdgeLabel getLocalFirstLabelTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        com.soldetro.util.TSDListCell j = LabelList.firstCell();
        while (true) {
            if ((object)j == null) {
                break;
            }
            TSEdgeLabel k = (TSEdgeLabel)j.getObject();
            if (((TSLabel)k).isVisible() && k.locallyIntersects(tscr)) {
                if (i != 0) {
                    return k;
                }
                i = java.lang.Object.instancehelper_equals((object)k, obj) ? 1 : 0;
            }
            j = j.getNext();
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPEdge getLocalFirstPathEdgeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        TSPEdge j = getSourceEdge();
        while (true) {
            if ((object)j == null) {
                break;
            }
            if (j.isVisible() && j.locallyIntersects(tscr)) {
                if (i != 0) {
                    return j;
                }
                i = java.lang.Object.instancehelper_equals((object)j, obj) ? 1 : 0;
            }
            if ((object)j != (object)getTargetEdge()) {
                j = (TSPEdge)((TSPNode)j.getTargetNode()).getOutEdge();
            } else {
                j = null;
            }
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPNode getLocalFirstPathNodeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        TSPEdge j = getSourceEdge();
        while (true) {
            if ((object)j == null || (object)j == (object)getTargetEdge()) {
                break;
            }
            TSPNode k = (TSPNode)j.getTargetNode();
            if (k.isVisible() && k.locallyIntersects(tscr)) {
                if (i != 0) {
                    return k;
                }
                i = java.lang.Object.instancehelper_equals((object)k, obj) ? 1 : 0;
            }
            j = (TSPEdge)k.getOutEdge();
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalLabelsInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        com.soldetro.util.TSDListCell j = LabelList.firstCell();
        TSEdgeLabel k;
        object m;
        int n;
        object o;
        while (true) {
            if ((object)j == null) {
                break;
            }
            k = (TSEdgeLabel)j.getObject();
            if (((TSLabel)k).isVisible() && k.locallyInside(tscr)) {
                object aa = i;
                int ab = 0;
                m = (object)k;
                n = ab;
                o = aa;
                java.util.List ac = o as java.util.List;
                if (!(o is java.util.List) && o != null) {
                    throw new java.lang.IncompatibleClassChangeError();
                }
                ac.add(n, m);
            }
            j = j.getNext();
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalLabelsTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        com.soldetro.util.TSDListCell j = LabelList.firstCell();
        TSEdgeLabel k;
        object m;
        int n;
        object o;
        while (true) {
            if ((object)j == null) {
                break;
            }
            k = (TSEdgeLabel)j.getObject();
            if (((TSLabel)k).isVisible() && k.locallyIntersects(tscr)) {
                object aa = i;
                int ab = 0;
                m = (object)k;
                n = ab;
                o = aa;
                java.util.List ac = o as java.util.List;
                if (!(o is java.util.List) && o != null) {
                    throw new java.lang.IncompatibleClassChangeError();
                }
                ac.add(n, m);
            }
            j = j.getNext();
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSEdgeLabel getLocalLastLabelTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        com.soldetro.util.TSDListCell j = LabelList.lastCell();
        while (true) {
            if ((object)j == null) {
                break;
            }
            TSEdgeLabel k = (TSEdgeLabel)j.getObject();
            if (((TSLabel)k).isVisible() && k.locallyIntersects(tscr)) {
                if (i != 0) {
                    return k;
                }
                i = java.lang.Object.instancehelper_equals((object)k, obj) ? 1 : 0;
            }
            j = j.getPrevious();
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPEdge getLocalLastPathEdgeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        TSPEdge j = getTargetEdge();
        while (true) {
            if ((object)j == null) {
                break;
            }
            if (j.isVisible() && j.locallyIntersects(tscr)) {
                if (i != 0) {
                    return j;
                }
                i = java.lang.Object.instancehelper_equals((object)j, obj) ? 1 : 0;
            }
            if ((object)j != (object)getSourceEdge()) {
                j = (TSPEdge)((TSPNode)j.getSourceNode()).getInEdge();
            } else {
                j = null;
            }
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPNode getLocalLastPathNodeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        int i = obj != null ? 0 : 1;
        TSPEdge j = getTargetEdge();
        while (true) {
            if ((object)j == null || (object)j == (object)getSourceEdge()) {
                break;
            }
            TSPNode k = (TSPNode)j.getSourceNode();
            if (k.isVisible() && k.locallyIntersects(tscr)) {
                if (i != 0) {
                    return k;
                }
                i = java.lang.Object.instancehelper_equals((object)k, obj) ? 1 : 0;
            }
            j = (TSPEdge)k.getInEdge();
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getLocalLeft() {
        return getLocalLeft(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getLocalLeft(int i) {
        double j = (double)getLocalSourceX();
        double k = (double)getLocalTargetX();
        double l = (double)java.lang.Math.min(j, k);
        TSPEdge m = SourceEdge;
        TSPNode n;
        double o;
        if ((i & 1) != 0) {
            while (true) {
                if ((object)m == (object)TargetEdge) {
                    break;
                }
                n = (TSPNode)m.getTargetNode();
                o = (double)n.getLocalLeft();
                if (o < l) {
                    l = o;
                }
                m = (TSPEdge)n.getOutEdge();
            }
        }
        if ((i & 2) != 0) {
            com.soldetro.util.TSDListCell p = LabelList.firstCell();
            while (true) {
                if ((object)p == null) {
                    break;
                }
                o = (double)((TSEdgeLabel)p.getObject()).getLocalLeft();
                if (o < l) {
                    l = o;
                }
                p = p.getNext();
            }
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalPathEdgesInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        TSPathEdgeIterator j = new TSPathEdgeIterator(this);
        TSPEdge k;
        object m;
        int n;
        object o;
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            k = (TSPEdge)j.next();
            if (k.isVisible() && k.locallyInside(tscr)) {
                object aa = i;
                int ab = 0;
                m = (object)k;
                n = ab;
                o = aa;
                java.util.List ac = o as java.util.List;
                if (!(o is java.util.List) && o != null) {
                    throw new java.lang.IncompatibleClassChangeError();
                }
                ac.add(n, m);
            }
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalPathEdgesTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        TSPathEdgeIterator j = new TSPathEdgeIterator(this);
        TSPEdge k;
        object m;
        int n;
        object o;
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            k = (TSPEdge)j.next();
            if (k.isVisible() && k.locallyIntersects(tscr)) {
                object aa = i;
                int ab = 0;
                m = (object)k;
                n = ab;
                o = aa;
                java.util.List ac = o as java.util.List;
                if (!(o is java.util.List) && o != null) {
                    throw new java.lang.IncompatibleClassChangeError();
                }
                ac.add(n, m);
            }
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalPathNodesInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        TSPEdge j;
        TSPNode k;
        object m;
        int n;
        object o;
        if ((object)getSourceEdge() != null) {
            j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                k = (TSPNode)j.getTargetNode();
                if (k.isVisible() && k.locallyInside(tscr)) {
                    object aa = i;
                    int ab = 0;
                    m = (object)k;
                    n = ab;
                    o = aa;
                    java.util.List ac = o as java.util.List;
                    if (!(o is java.util.List) && o != null) {
                        throw new java.lang.IncompatibleClassChangeError();
                    }
                    ac.add(n, m);
                }
                j = (TSPEdge)k.getOutEdge();
            }
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLocalPathNodesTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        object i = l;
        if ((object)(java.util.List)i == null) {
            i = new com.soldetro.common.NodeList();
        }
        TSPEdge j;
        TSPNode k;
        object m;
        int n;
        object o;
        if ((object)getSourceEdge() != null) {
            j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                k = (TSPNode)j.getTargetNode();
                if (k.isVisible() && k.locallyIntersects(tscr)) {
                    object aa = i;
                    int ab = 0;
                    m = (object)k;
                    n = ab;
                    o = aa;
                    java.util.List ac = o as java.util.List;
                    if (!(o is java.util.List) && o != null) {
                        throw new java.lang.IncompatibleClassChangeError();
                    }
                    ac.add(n, m);
                }
                j = (TSPEdge)k.getOutEdge();
            }
        }
        object p = i;
        java.util.List ad = p as java.util.List;
        if (!(p is java.util.List) && p != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstPoint getLocalPointOnEdge(double d) {
        com.soldetro.drawing.geometry.TSConstPoint i = new com.soldetro.drawing.geometry.TSConstPoint();
        if ((double)d <= 0f || (double)d >= 1f) {
            TSDNode j;
            if ((double)d <= 0f) {
                j = (TSDNode)getSourceNode();
            } else {
                j = (TSDNode)getTargetNode();
            }
            i = j.getLocalCenter();
            // A center from an edge between graphs is in the node's own graph, so it is copied and
            // lifted into the edge's transform graph.
            if (isIntergraphEdge()) {
                i = new com.soldetro.drawing.geometry.TSPoint(i);
                ((TSDGraph)j.getOwnerGraph()).expandedTransformPoint((TSDGraph)((TSGEdge)this).getTransformGraph(), (com.soldetro.drawing.geometry.TSPoint)i);
            }
        } else if (numberOfPathEdges() <= 1) {
            i = new com.soldetro.drawing.geometry.TSConstPoint((com.soldetro.drawing.geometry.TSConstPoint)getSourceEdge().getLocalPointOnEdge((double)d));
        } else {
            double k = 0f;
            double l = (double)length();
            java.util.Iterator m = pathEdges().iterator();
            while (true) {
                if (!m.hasNext()) {
                    break;
                }
                TSPEdge n = (TSPEdge)m.next();
                double o = (double)(n.length() / l + k);
                if (o <= (double)d) {
                    k = o;
                } else {
                    double p = (double)(((double)d - k) * l / n.length());
                    i = new com.soldetro.drawing.geometry.TSConstPoint((com.soldetro.drawing.geometry.TSConstPoint)n.getLocalPointOnEdge(p));
                    break;
                }
            }
        }
        return i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getLocalRight() {
        return getLocalRight(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getLocalRight(int i) {
        double j = (double)getLocalSourceX();
        double k = (double)getLocalTargetX();
        double l = (double)java.lang.Math.max(j, k);
        TSPEdge m = SourceEdge;
        TSPNode n;
        double o;
        if ((i & 1) != 0) {
            while (true) {
                if ((object)m == (object)TargetEdge) {
                    break;
                }
                n = (TSPNode)m.getTargetNode();
                o = (double)n.getLocalRight();
                if (o > l) {
                    l = o;
                }
                m = (TSPEdge)n.getOutEdge();
            }
        }
        if ((i & 2) != 0) {
            com.soldetro.util.TSDListCell p = LabelList.firstCell();
            while (true) {
                if ((object)p == null) {
                    break;
                }
                o = (double)((TSEdgeLabel)p.getObject()).getLocalRight();
                if (o > l) {
                    l = o;
                }
                p = p.getNext();
            }
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getLocalSourceClippingPoint() {
        TSPEdge i = getFirstDrawablePEdge();
        if ((object)i == null || (object)i == (object)getSourceEdge() && !getSourceClipping().isCalculated()) {
            return getLocalSourcePoint();
        }
        com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(i.getLocalSourcePoint());
        com.soldetro.drawing.geometry.TSPoint k = new com.soldetro.drawing.geometry.TSPoint(i.getLocalTargetPoint());
        com.soldetro.drawing.geometry.TSShape l;
        com.soldetro.drawing.geometry.TSConstRect m;
        if ((object)getSourceConnector() != null) {
            l = getSourceConnector().getShape();
            m = getSourceConnector().getLocalBounds();
        } else {
            l = ((TSDNode)getSourceNode()).getShape();
            m = ((TSDNode)getSourceNode()).getLocalBounds();
        }
        TSDGraph n = (TSDGraph)((TSGEdge)this).getTransformGraph();
        TSDGraph o = (TSDGraph)getSourceNode().getOwnerGraph();
        com.soldetro.drawing.geometry.TSConstPoint p;
        // For an edge between graphs, both segment ends go into the source node's graph for the
        // intersection, and the result is lifted back out into a new point.
        if (isIntergraphEdge()) {
            o.inverseExpandedTransformPoint(n, j);
            o.inverseExpandedTransformPoint(n, k);
            p = l.intersection(j.getX(), j.getY(), k.getX(), k.getY(), m.getCenterX(), m.getCenterY(), m.getWidth(), m.getHeight());
            if ((object)p != null) {
                j.setLocation(p.getX(), p.getY());
            }
            com.soldetro.drawing.geometry.TSPoint aa = new com.soldetro.drawing.geometry.TSPoint((com.soldetro.drawing.geometry.TSConstPoint)j);
            o.expandedTransformPoint(n, aa);
            return aa;
        }
        // Same-graph case: the segment start is replaced by the intersection when one exists, or
        // kept as is.
        p = l.intersection(j.getX(), j.getY(), k.getX(), k.getY(), m.getCenterX(), m.getCenterY(), m.getWidth(), m.getHeight());
        if ((object)p != null) {
            j.setLocation(p.getX(), p.getY());
        }
        return j;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstPoint getLocalSourcePoint() {
        if (!sourceClipping.isUpToDate()) {
            UpdateSourceClipping();
        }
        if ((object)cachedLocalSourcePoint == null) {
            TSDNode i = (TSDNode)getSourceNode();
            TSConnector j = getSourceConnector();
            com.soldetro.drawing.geometry.TSPoint k = new com.soldetro.drawing.geometry.TSPoint();
            if ((object)i != null) {
                com.soldetro.drawing.geometry.TSConstRect l;
                if ((object)j != null) {
                    l = j.getLocalBounds();
                } else {
                    l = i.getLocalBounds();
                }
                sourceClipping.getPoint(l, k);
                if (isIntergraphEdge()) {
                    TSDGraph m = (TSDGraph)((TSGEdge)this).getTransformGraph();
                    TSDGraph n = (TSDGraph)i.getOwnerGraph();
                    n.expandedTransformPoint(m, k);
                }
            }
            cachedLocalSourcePoint = (com.soldetro.drawing.geometry.TSConstPoint)k;
        }
        return cachedLocalSourcePoint;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstPoint getLocalTargetClippingPoint() {
        TSPEdge i = getLastDrawablePEdge();
        if ((object)i == null || (object)i == (object)getTargetEdge() && !getTargetClipping().isCalculated()) {
            return getLocalTargetPoint();
        }
        com.soldetro.drawing.geometry.TSPoint j = new com.soldetro.drawing.geometry.TSPoint(i.getLocalTargetPoint());
        com.soldetro.drawing.geometry.TSPoint k = new com.soldetro.drawing.geometry.TSPoint(i.getLocalSourcePoint());
        com.soldetro.drawing.geometry.TSShape l;
        com.soldetro.drawing.geometry.TSConstRect m;
        if ((object)getTargetConnector() != null) {
            l = getTargetConnector().getShape();
            m = getTargetConnector().getLocalBounds();
        } else {
            l = ((TSDNode)getTargetNode()).getShape();
            m = ((TSDNode)getTargetNode()).getLocalBounds();
        }
        TSDGraph n = (TSDGraph)((TSGEdge)this).getTransformGraph();
        TSDGraph o = (TSDGraph)getTargetNode().getOwnerGraph();
        com.soldetro.drawing.geometry.TSConstPoint p;
        if (isIntergraphEdge()) {
            o.inverseExpandedTransformPoint(n, j);
            o.inverseExpandedTransformPoint(n, k);
            p = l.intersection(j.getX(), j.getY(), k.getX(), k.getY(), m.getCenterX(), m.getCenterY(), m.getWidth(), m.getHeight());
            if ((object)p != null) {
                j.setLocation(p.getX(), p.getY());
            }
            com.soldetro.drawing.geometry.TSPoint aa = new com.soldetro.drawing.geometry.TSPoint((com.soldetro.drawing.geometry.TSConstPoint)j);
            o.expandedTransformPoint(n, aa);
            return aa;
        }
        p = l.intersection(j.getX(), j.getY(), k.getX(), k.getY(), m.getCenterX(), m.getCenterY(), m.getWidth(), m.getHeight());
        if ((object)p != null) {
            j.setLocation(p.getX(), p.getY());
        }
        return j;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstPoint getLocalTargetPoint() {
        if (!targetClipping.isUpToDate()) {
            UpdateTargetClipping();
        }
        if ((object)cachedLocalTargetPoint == null) {
            TSDNode i = (TSDNode)getTargetNode();
            TSConnector j = getTargetConnector();
            com.soldetro.drawing.geometry.TSPoint k = new com.soldetro.drawing.geometry.TSPoint();
            if ((object)i != null) {
                com.soldetro.drawing.geometry.TSConstRect l;
                if ((object)j != null) {
                    l = j.getLocalBounds();
                } else {
                    l = i.getLocalBounds();
                }
                targetClipping.getPoint(l, k);
                if (isIntergraphEdge()) {
                    TSDGraph m = (TSDGraph)((TSGEdge)this).getTransformGraph();
                    TSDGraph n = (TSDGraph)i.getOwnerGraph();
                    n.expandedTransformPoint(m, k);
                }
            }
            cachedLocalTargetPoint = (com.soldetro.drawing.geometry.TSConstPoint)k;
        }
        return cachedLocalTargetPoint;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getLocalTop() {
        return getLocalTop(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getLocalTop(int i) {
        double j = (double)getLocalSourceY();
        double k = (double)getLocalTargetY();
        double l = (double)java.lang.Math.max(j, k);
        TSPEdge m = SourceEdge;
        TSPNode n;
        double o;
        if ((i & 1) != 0) {
            while (true) {
                if ((object)m == (object)TargetEdge) {
                    break;
                }
                n = (TSPNode)m.getTargetNode();
                o = (double)n.getLocalTop();
                if (o > l) {
                    l = o;
                }
                m = (TSPEdge)n.getOutEdge();
            }
        }
        if ((i & 2) != 0) {
            com.soldetro.util.TSDListCell p = LabelList.firstCell();
            while (true) {
                if ((object)p == null) {
                    break;
                }
                o = (double)((TSEdgeLabel)p.getObject()).getLocalTop();
                if (o > l) {
                    l = o;
                }
                p = p.getNext();
            }
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool intersects(double d1, double d2, double d3, double d4) {
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSRect j = new com.soldetro.drawing.geometry.TSRect((double)d1, (double)d2, (double)d3, (double)d4);
            i.inverseExpandedTransformRect(j);
            return locallyIntersects((com.soldetro.drawing.geometry.TSConstRect)j);
        }
        return locallyIntersects((double)d1, (double)d2, (double)d3, (double)d4);
    }

    public virtual bool isBuildingEdge() {
        return buildingEdge;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isLocallyOverLabel(com.soldetro.drawing.geometry.TSConstPoint tscp) {
        com.soldetro.util.TSDListCell i = LabelList.firstCell();
        while (true) {
            if ((object)i == null) {
                break;
            }
            TSEdgeLabel j = (TSEdgeLabel)i.getObject();
            if (((TSLabel)j).isVisible() && j.locallyContains(tscp)) {
                return true;
            }
            i = i.getNext();
        }
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isLocallyOverPathEdge(com.soldetro.drawing.geometry.TSConstRect tscr) {
        TSPEdge i = getSourceEdge();
        while (true) {
            if ((object)i == (object)getTargetEdge()) {
                break;
            }
            if (i.isVisible() && i.locallyIntersects(tscr)) {
                return true;
            }
            i = (TSPEdge)((TSPNode)i.getTargetNode()).getOutEdge();
        }
        if (i.isVisible() && i.locallyIntersects(tscr)) {
            return true;
        }
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isLocallyOverPathNode(com.soldetro.drawing.geometry.TSConstPoint tscp) {
        if (numberOfPathEdges() > 1) {
            TSPEdge i = getSourceEdge();
            while (true) {
                if ((object)i == (object)getTargetEdge()) {
                    break;
                }
                TSPNode j = (TSPNode)i.getTargetNode();
                if (j.isVisible() && j.locallyContains(tscp)) {
                    return true;
                }
                i = (TSPEdge)j.getOutEdge();
            }
        }
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isStraight() {
        return (object)getSourceEdge() == (object)getTargetEdge();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double localDistanceTo(double d1, double d2, double d3, double d4) {
        if ((object)getSourceEdge() == null) {
            return double.NaN;
        }
        double i = double.PositiveInfinity;
        TSPEdge j = getSourceEdge();
        while (true) {
            if ((object)j == null) {
                break;
            }
            i = (double)java.lang.Math.min(i, j.localDistanceTo((double)d1, (double)d2, (double)d3, (double)d4));
            if ((object)j.getTargetNode() == (object)getTargetNode()) {
                j = null;
            } else {
                j = (TSPEdge)((TSPNode)j.getTargetNode()).getOutEdge();
            }
        }
        return i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool locallyInside(com.soldetro.drawing.geometry.TSConstRect tscr) {
        java.util.Iterator i = pathEdges().iterator();
        while (true) {
            if (!i.hasNext()) {
                break;
            }
            TSPEdge j = (TSPEdge)i.next();
            if (!tscr.contains(j.getLocalBounds())) {
                return false;
            }
        }
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool locallyIntersects(double d1, double d2, double d3, double d4) {
        if ((object)getSourceEdge() == null) {
            return false;
        }
        TSPEdge i = getSourceEdge();
        while (true) {
            if ((object)i == (object)getTargetEdge()) {
                break;
            }
            if (i.locallyIntersects((double)d1, (double)d2, (double)d3, (double)d4)) {
                return true;
            }
            i = (TSPEdge)((TSPNode)i.getTargetNode()).getOutEdge();
        }
        return i.locallyIntersects((double)d1, (double)d2, (double)d3, (double)d4);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool locallyIntersects(com.soldetro.drawing.geometry.TSConstRect tscr) {
        return locallyIntersects((double)tscr.getLeft(), (double)tscr.getBottom(), (double)tscr.getRight(), (double)tscr.getTop());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void ltUpdateBoundsOfLabels(bool b) {
        int i = b ? 1 : 0;
        if (i != 0) {
            com.soldetro.graph.PrinoVan j = getOwnerGraph();
            int k = (object)j == null || !j.isFiringEvents() ? 0 : 1;
            com.soldetro.util.TSDListCell l = LabelList.firstCell();
            while (true) {
                if ((object)l == null) {
                    break;
                }
                TSLabel m = (TSLabel)l.getObject();
                com.soldetro.drawing.geometry.TSConstPoint n = m.getLocalCenter();
                m.ltShiftBounds();
                if (k != 0) {
                    com.soldetro.graph.PrinoVan aa = j;
                    long ab = 8192L;
                    aa.fireEvent((com.soldetro.util.events.TSEvent)new com.soldetro.drawing.events.TSDrawingChangeEvent((long)ab, new com.soldetro.drawing.events.TSDrawingChangeEventData((object)m, (object)n, (object)m.getLocalCenter())));
                }
                l = l.getNext();
            }
        } else {
            com.soldetro.util.TSDListCell o = LabelList.firstCell();
            while (true) {
                if ((object)o == null) {
                    break;
                }
                ((TSLabel)o.getObject()).ltShiftBounds();
                o = o.getNext();
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal virtual void moveToDefaultPosition(TSEdgeLabel tsel) {
        double i = (double)(length() * tsel.getDistanceFromSource());
        TSPEdge j = getSourceEdge();
        double k = (double)j.length();
        while (true) {
            if ((object)j == (object)getTargetEdge()) {
                break;
            }
            if (k >= i) {
                break;
            }
            i = (double)(i - k);
            j = (TSPEdge)((TSPNode)j.getTargetNode()).getOutEdge();
            k = (double)j.length();
        }
        double l = (double)(tsel.getLocalWidth() / 2f);
        com.soldetro.drawing.geometry.TSConstPoint m = j.getLocalSourcePoint();
        com.soldetro.drawing.geometry.TSConstPoint n = j.getLocalTargetPoint();
        double o;
        // Leftward segments get −h/2 when they run down or flat and +h/2 when rising. Rightward or
        // vertical segments get −h/2 when rising or flat and +h/2 otherwise. Example: a 40×10
        // label on (0,0)→(50,20) gets offset (20, −5).
        if (m.getX() > n.getX()) {
            if (m.getY() >= n.getY()) {
                o = (double)(-tsel.getLocalHeight() / 2f);
            } else {
                o = (double)(tsel.getLocalHeight() / 2f);
            }
        } else if (m.getY() <= n.getY()) {
            o = (double)(-tsel.getLocalHeight() / 2f);
        } else {
            o = (double)(tsel.getLocalHeight() / 2f);
        }
        tsel.setLocalOffset((double)l, (double)o);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal virtual TSEdgeLabel newLabel() {
        return (TSEdgeLabel)new TSEdgeLabel((com.soldetro.graph.PrinoVanObject)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal virtual TSPEdge newPathEdge() {
        return (TSPEdge)new TSPEdge();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal virtual TSPNode newPathNode() {
        return (TSPNode)new TSPNode((com.soldetro.graph.PrinoVanObject)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List pathNodes(java.util.List l) {
        object i = l;
        TSPEdge j;
        TSPNode k;
        object m, n;
        if (numberOfPathEdges() > 1) {
            // A ICapacityList is given room up front. A null list is replaced with a new one, and
            // any other list is appended to.
            if ((object)(java.util.List)i is com.soldetro.common.ICapacityList) {
                ((com.soldetro.common.ICapacityList)(java.util.List)i).ensureCapacity(numberOfPathEdges() - 1);
            } else if ((object)(java.util.List)i == null) {
                i = new com.soldetro.util.TSArrayList(numberOfPathEdges() - 1);
            }
            j = getSourceEdge();
            while (true) {
                if ((object)j == (object)getTargetEdge()) {
                    break;
                }
                k = (TSPNode)j.getTargetNode();
                object p = i;
                m = (object)k;
                n = p;
                java.util.List aa = n as java.util.List;
                if (!(n is java.util.List) && n != null) {
                    throw new java.lang.IncompatibleClassChangeError();
                }
                aa.add(m);
                j = (TSPEdge)k.getOutEdge();
            }
        }
        object o = i;
        java.util.List ab = o as java.util.List;
        if (!(o is java.util.List) && o != null) {
            throw new java.lang.IncompatibleClassChangeError();
        }
        return ab;
    }

    /**
     * Marks this edge as a meta edge. A meta edge denotes a relationship
     * between two node complexes, as opposed to a relationship between two nodes.
     *
     * @param b <code>true</code> to mark this edge as a meta edge.
     */
    public virtual void setMetaEdge(bool b) {
        int i = b ? 1 : 0;
        if (i != 0) {
            flags |= MetaEdgeFlag;
        } else {
            // −33 is the bitwise complement of 32, so this clears only the meta-edge bit.
            flags &= -33;
        }
    }

    // Only swaps the reference; PathEdgeCount and the segment's node links are left to the caller.
    protected internal virtual void setSourceEdge(TSPEdge tspe) {
        SourceEdge = tspe;
    }

    // Only swaps the tail reference; the count and segment links are not touched.
    protected internal virtual void setTargetEdge(TSPEdge tspe) {
        TargetEdge = tspe;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal TSDEdge() {
        buildingEdge = false;
        System.GC.KeepAlive((object)this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void resetNullifableMembers() {
        base.resetNullifableMembers();
        SourceConnector = null;
        TargetConnector = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void resetMembersToDefault() {
        base.resetMembersToDefault();
        sourceClipping = new TSClippingOffset(0f, 0f);
        targetClipping = new TSClippingOffset(0f, 0f);
        LabelList = new com.soldetro.util.TSDLList();
        TSPEdge i = newPathEdge();
        TargetEdge = i;
        SourceEdge = i;
        ((com.soldetro.graph.PrinoVanObject)SourceEdge).setOwner((com.soldetro.graph.PrinoVanObject)this);
        ((com.soldetro.graph.PrinoVanObject)SourceEdge).setOwned(true);
        PathEdgeCount = 1;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void copy(object obj, bool b) {
        int i = b ? 1 : 0;
        base.copy(obj, i != 0);
        if (obj is TSDEdge) {
            TSDEdge j = (TSDEdge)obj;
            TSConnector k = j.getSourceConnector();
            TSConnector l = j.getTargetConnector();
            TSConnector m;
            if ((object)k != null) {
                m = (TSConnector)k.getUtilityObject();
                if ((object)m == null) {
                    setSourceConnector(k);
                } else {
                    setSourceConnector(m);
                }
            }
            TSConnector n;
            if ((object)l != null) {
                n = (TSConnector)l.getUtilityObject();
                if ((object)n == null) {
                    setTargetConnector(l);
                } else {
                    setTargetConnector(n);
                }
            }
            // The first segment is connected before the bends are copied, so the inserts work on a
            // connected chain.
            getSourceEdge().connect();
            CopyPathNodesFrom(j);
            com.soldetro.util.TSDListCell o = j.LabelList.firstCell();
            while (true) {
                if ((object)o == null) {
                    break;
                }
                TSEdgeLabel p = (TSEdgeLabel)o.getObject();
                TSEdgeLabel aa;
                if (i == 0) {
                    aa = newLabel();
                    p.setUtilityObject((object)aa);
                } else {
                    aa = (TSEdgeLabel)p.clone(true);
                }
                insert(aa);
                aa.copy((object)p, i != 0);
                o = o.getNext();
            }
            PathEdgeCount = j.PathEdgeCount;
            setMetaEdge(j.isMetaEdge());
            // Offsets are copied after the bends and connectors, so the connector setters'
            // discards cannot erase the copied values.
            sourceClipping.copy((object)j.sourceClipping);
            targetClipping.copy((object)j.targetClipping);
        }
        recomputeClippingPoints();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void createMapping(java.util.Map m1, java.util.Map m2) {
        base.createMapping(m1, m2);
        java.util.Iterator i;
        if (numberOfLabels() > 0) {
            i = labels().iterator();
            while (true) {
                if (!i.hasNext()) {
                    break;
                }
                TSEdgeLabel j = (TSEdgeLabel)i.next();
                if (j.getUtilityObject() is TSEdgeLabel) {
                    TSEdgeLabel k = (TSEdgeLabel)j.getUtilityObject();
                    com.soldetro.graph.PrinoVan.map((com.soldetro.graph.PrinoVanObject)j, (com.soldetro.graph.PrinoVanObject)k, m1, m2);
                }
            }
        }
        if (numberOfPathNodes() > 0) {
            i = bendIterator();
            while (true) {
                if (!i.hasNext()) {
                    break;
                }
                TSPNode l = (TSPNode)i.next();
                if (((com.soldetro.graph.PrinoVanObject)l).getUtilityObject() is TSPNode) {
                    TSPNode m = (TSPNode)((com.soldetro.graph.PrinoVanObject)l).getUtilityObject();
                    com.soldetro.graph.PrinoVan.map((com.soldetro.graph.PrinoVanObject)l, (com.soldetro.graph.PrinoVanObject)m, m1, m2);
                }
            }
        }
    }

    /**
     * <p>
     * Removes the given segment of the path of this edge.
     * </p>
     * <p>
     * This method removes the given path node and its out edge from this
     * edge and joins the in edge of the path node to the following node.
     * </p>
     *
     * @param tspn The {@link TSPNode path node} corresponding to the
     * redundant outEdge that is to be removed.
     * @return The removed out edge of the given path node.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPEdge removePathSegment(TSPNode tspn) {
        TSPEdge i;
        try {
            i = tspn.getInEdge();
        } catch (java.util.NoSuchElementException) {
            i = null;
        }
        TSPEdge j;
        try {
            j = tspn.getOutEdge();
        } catch (java.lang.Exception) {
            j = null;
        }
        UnregisterPathEdge(j);
        // When the removed out-segment was the tail, the in-segment becomes the new tail.
        if ((object)getTargetEdge() == null) {
            setTargetEdge(i);
        }
        i.setTargetNode((com.soldetro.graph.TSNode)j.getTargetNode());
        UnregisterPathNode(tspn);
        if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
            RefreshLabelBounds();
            recomputeClippingPoints();
        }
        return j;
    }

    /**
     * <p>
     * Inserts a path node into the path of this edge.
     * </p>
     *
     * @param tspn The {@link TSPNode path node} that is to be inserted.
     * @param tspe The {@link TSPEdge} that comes after the given path node.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void insertPathSegment(TSPNode tspn, TSPEdge tspe) {
        TSGNode i = (TSGNode)tspe.getTargetNode();
        TSPEdge j;
        if (i.isPathNode()) {
            j = ((TSPNode)i).getInEdge();
        } else {
            j = getTargetEdge();
        }
        RegisterPathNode(tspn);
        j.setTargetNode((com.soldetro.graph.TSNode)tspn);
        RegisterPathEdge(tspe);
        // RegisterPathEdge only fills a null TargetEdge, so the tail has to be handed to tspe
        // explicitly when the redirected segment was the tail.
        if ((object)j == (object)getTargetEdge()) {
            setTargetEdge(tspe);
        }
        if (this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
            RefreshLabelBounds();
            recomputeClippingPoints();
            UpdateGraphBoundsOnInsert(getLocalBounds(7));
        }
        if ((object)getOwnerGraph() != null) {
            com.soldetro.graph.PrinoVan k = getOwnerGraph();
            k.fireEvent((com.soldetro.util.events.TSEvent)new com.soldetro.drawing.events.TSDrawingChangeEvent((long)4, new com.soldetro.drawing.events.TSDrawingChangeEventData((object)tspn, null, (object)this)));
        }
    }

    /**
     * @param tspn The {@link TSPNode path node} for which to find the position
     *             index.
     * @return The position index of the given path node (one-based), or
     * <code>zero</code> if the path node does not occur in this edge's path.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual int getPathNodeIndex(TSPNode tspn) {
        int i = 0;
        if (((com.soldetro.graph.PrinoVanObject)tspn).isOwned() && (object)((com.soldetro.graph.PrinoVanObject)tspn).getOwner() == (object)this) {
            int j = 0;
            java.util.Iterator k = bendIterator();
            while (true) {
                if (!k.hasNext() || j != 0) {
                    break;
                }
                i++;
                if ((object)k.next() == (object)tspn) {
                    j = 1;
                }
            }
            if (j == 0) {
                i = 0;
            }
        }
        return i;
    }

    /**
     * @param i The position index.
     * @return The {@link TSPEdge path edge} at position <code>i</code>. The
     * first path edge corresponds to an index of <code>1</code>.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual TSPEdge getPathEdgeAtIndex(int i) {
        TSPEdge j = null;
        if (i > 0 && i <= numberOfPathEdges()) {
            j = SourceEdge;
            while (true) {
                if (i <= 1) {
                    break;
                }
                j = (TSPEdge)j.getTargetNode().outEdge();
                i = i - 1;
            }
        }
        return j;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void setAllPathNodesVisited(bool b) {
        int i = b ? 1 : 0;
        TSPEdge j = getSourceEdge();
        while (true) {
            if ((object)j == (object)getTargetEdge()) {
                break;
            }
            TSPNode k = (TSPNode)j.getTargetNode();
            k.setVisited(i != 0);
            j = (TSPEdge)k.getOutEdge();
        }
    }

    // Setter for the flag that makes UpdateBoundsOnRemove skip shrinking graph bounds.
    public virtual void isBuildingEdge(bool b) {
        int i = b ? 1 : 0;
        buildingEdge = i != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void setChildGraph(com.soldetro.graph.PrinoVan tsg) {
        com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.DRILL_DOWN);
        if ((object)this.getChildGraph() != (object)tsg) {
            TSDGraph i = (TSDGraph)base.getOwner();
            if ((object)tsg != null) {
                if ((object)tsg.getParent() != null || ((object)i != null && (object)((com.soldetro.graph.PrinoVanObject)tsg).getOwner() != (object)((com.soldetro.graph.PrinoVanObject)i).getOwner() && tsg.isHideGraph() || tsg.isIntergraph())) {
                    throw new java.lang.IllegalStateException();
                }
            }
            base.setChildGraph(tsg);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void setIntergraphEdge(bool b) {
        int i = b ? 1 : 0;
        base.setIntergraphEdge(i != 0);
        recomputeClippingPoints();
    }

    /**
     * @return A list of all {@link TSEdgeLabel edge labels} for this edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual java.util.List getLabels() {
        return labels();
    }

    /**
     * Tests whether this edge has at least one {@link TSEdgeLabel label}.
     *
     * @return <code>true</code> if this edge has at least one label.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool hasLabels() {
        // True when the internal label list is not empty.
        return (labels().isEmpty() ? 0 : 1) != 0;
    }

    /**
     * Inserts a given {@link com.soldetro.drawing.TSLabel label} into this object.
     *
     * @param tsl The label to be inserted.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void insertLabel(TSLabel tsl) {
        // A label that is not a TSEdgeLabel fails the cast with InvalidCastException.
        insert((TSEdgeLabel)tsl);
    }

    /**
     * Removes a given {@link com.soldetro.drawing.TSLabel label} from this object.
     * This method does not dispose of the label.
     *
     * @param tsl The label to remove.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void removeLabel(TSLabel tsl) {
        remove(tsl);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSEdgeLabel edge labels} occurring in
     * this object that touch the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLabelsTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Maps the rectangle into local coordinates whenever a transform graph exists, not only
        // when an expanded transform is required, then delegates.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalLabelsTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, l);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSPEdge path edge}s occurring in
     * this edge that touch the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getPathEdgesTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Maps the global rectangle to local coordinates when a transform graph exists, then
        // delegates to the local segment search.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalPathEdgesTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, l);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSPNode path node}s occurring in
     * this edge that touch the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getPathNodesTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Maps the global rectangle to local coordinates when a transform graph exists, then
        // collects touching bends.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalPathNodesTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, l);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The first {@link TSEdgeLabel edge label} occurring in
     * this object that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSEdgeLabel getFirstLabelTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        // The rectangle is copied before the inverse transform so the caller's rectangle is not
        // changed; then the local first-label search runs.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalFirstLabelTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The last {@link TSEdgeLabel edge label} occurring in
     * this object that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSEdgeLabel getLastLabelTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalLastLabelTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The first {@link TSPEdge path edge} occurring in
     * this edge that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPEdge getFirstPathEdgeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalFirstPathEdgeTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The last {@link TSPEdge path edge} occurring in
     * this edge that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPEdge getLastPathEdgeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalLastPathEdgeTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The first {@link TSPNode path node} occurring in
     * this edge that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPNode getFirstPathNodeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalFirstPathNodeTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return The last {@link TSPNode path node} occurring in
     * this edge that touches the given rectangle, <code>null</code> if not found.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual TSPNode getLastPathNodeTouchingBounds(com.soldetro.drawing.geometry.TSConstRect tscr, object obj) {
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalLastPathNodeTouchingBounds((com.soldetro.drawing.geometry.TSConstRect)i, obj);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSEdgeLabel edge labels} occurring in
     * this edge contained inside the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getLabelsInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Edges between graphs test each label directly against the global rectangle with
        // inside(), since their labels are not in one local space. Other edges map the rectangle
        // and delegate, with labels still inserted at the front.
        object i = l;
        com.soldetro.util.TSDListCell j;
        TSEdgeLabel k;
        object m;
        int n;
        object o, p;
        if (isIntergraphEdge()) {
            if ((object)(java.util.List)i == null) {
                i = new com.soldetro.common.NodeList();
            }
            j = LabelList.firstCell();
            while (true) {
                if ((object)j == null) {
                    break;
                }
                k = (TSEdgeLabel)j.getObject();
                if (((TSLabel)k).isVisible() && k.inside(tscr)) {
                    object ac = i;
                    int ad = 0;
                    m = (object)k;
                    n = ad;
                    o = ac;
                    java.util.List ae = o as java.util.List;
                    if (!(o is java.util.List) && o != null) {
                        throw new java.lang.IncompatibleClassChangeError();
                    }
                    ae.add(n, m);
                }
                j = j.getNext();
            }
            p = i;
            java.util.List af = p as java.util.List;
            if (!(p is java.util.List) && p != null) {
                throw new java.lang.IncompatibleClassChangeError();
            }
            return af;
        }
        com.soldetro.drawing.geometry.TSRect aa = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph ab = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)ab != null) {
            ab.inverseExpandedTransformRect(aa);
        }
        return getLocalLabelsInsideBounds((com.soldetro.drawing.geometry.TSConstRect)aa, (java.util.List)i);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSPEdge path edge}s occurring in
     * this edge contained inside the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getPathEdgesInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Maps the global rectangle to local coordinates when a transform graph exists, then
        // collects segments wholly inside it.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalPathEdgesInsideBounds((com.soldetro.drawing.geometry.TSConstRect)i, l);
    }

    /**
     * @param tscr The rectangle in global coordinates.
     * @return An iterator over {@link TSPNode path node}s occurring in this
     * edge contained inside the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Obsolete]
    public virtual java.util.List getPathNodesInsideBounds(com.soldetro.drawing.geometry.TSConstRect tscr, java.util.List l) {
        // Maps the global rectangle to local coordinates when a transform graph exists, then
        // collects bends wholly inside it.
        com.soldetro.drawing.geometry.TSRect i = new com.soldetro.drawing.geometry.TSRect(tscr);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformRect(i);
        }
        return getLocalPathNodesInsideBounds((com.soldetro.drawing.geometry.TSConstRect)i, l);
    }

    /**
     * Gets the {@link TSExpTransform <code>TSExpTransform</code>} that transforms
     * the local coordinates of this edge to anchor graph coordinates.
     *
     * @return The {@link TSExpTransform <code>TSExpTransform</code>} that transforms
     *         local coordinates to anchor graph coordinates.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSExpTransform getLocalToAnchorGraphTransform() {
        // Read from the transform graph with no null check, so the edge must have a transform
        // graph.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        return i.getLocalToAnchorGraphTransform();
    }

    /**
     * Gets the {@link TSExpTransform <code>TSExpTransform</code>} that transforms
     * the local coordinates of this edge to anchor graph coordinates.
     *
     * @param tset The {@link TSExpTransform <code>TSExpTransform</code>} to assign the
     *             local to anchor graph transform to.
     * @return The {@link TSExpTransform <code>TSExpTransform</code>} that transforms
     *         local coordinates to anchor graph coordinates.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSExpTransform getLocalToAnchorGraphTransform(com.soldetro.drawing.geometry.TSExpTransform tset) {
        // Same as the parameterless form, but the graph writes the result into tset.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        return i.getLocalToAnchorGraphTransform(tset);
    }

    /**
     * Determines whether any path edge of this edge is over the given rectangle.
     *
     * @param tscr The rectangle in global coordinates.
     * @return <code>true</code> if the given rectangle is over any path edge of this edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isOverPathEdge(com.soldetro.drawing.geometry.TSConstRect tscr) {
        // Maps the rectangle only when an expanded transform is required, then defers to
        // isLocallyOverPathEdge, which tests every segment.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSRect j = new com.soldetro.drawing.geometry.TSRect(tscr);
            i.inverseExpandedTransformRect(j);
            return isLocallyOverPathEdge((com.soldetro.drawing.geometry.TSConstRect)j);
        }
        return isLocallyOverPathEdge(tscr);
    }

    /**
     * Determines whether this edge is over the given point.
     *
     * @param tscp The point in global coordinates.
     * @return <code>true</code> if the given point is over the label of this
     * edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isOverLabel(com.soldetro.drawing.geometry.TSConstPoint tscp) {
        // Maps the point whenever a transform graph exists, then tests only visible labels.
        com.soldetro.drawing.geometry.TSPoint i = new com.soldetro.drawing.geometry.TSPoint(tscp);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformPoint(i);
        }
        return isLocallyOverLabel((com.soldetro.drawing.geometry.TSConstPoint)i);
    }

    /**
     * Determines whether this edge is over the given point.
     *
     * @param tscp The point in global coordinates.
     * @return <code>true</code> if the given point is over the path node of this
     * edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool isOverPathNode(com.soldetro.drawing.geometry.TSConstPoint tscp) {
        // Maps the point into local coordinates when a transform graph exists, then tests only
        // visible bends.
        com.soldetro.drawing.geometry.TSPoint i = new com.soldetro.drawing.geometry.TSPoint(tscp);
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            j.inverseExpandedTransformPoint(i);
        }
        return isLocallyOverPathNode((com.soldetro.drawing.geometry.TSConstPoint)i);
    }

    /**
     * @return The path length squared of this object.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double lengthSquared() {
        // Squares the summed path length: a length of 7 gives 49.
        double i = (double)length();
        return i * i;
    }

    /**
     * Gets the global y-coordinate of the bottom of the bounding box of this edge.
     * This includes the bends of this edge.
     *
     * @return The global y-coordinate of the bottom of this object's bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getBottom() {
        // Anchor-graph coordinates are already global, so only edges under other graphs transform
        // the local bottom y.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && !i.isAnchorGraph()) {
            return (double)i.expandedTransformY(getLocalBottom());
        }
        return getLocalBottom();
    }

    /**
     * Gets the global x-coordinate of the left of the bounding box of this
     * edge. This includes the bends of this edge.
     *
     * @return The global x-coordinate of the left of this object's bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getLeft() {
        // Transforms the local left x unless the transform graph is missing or is the anchor
        // graph.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && !i.isAnchorGraph()) {
            return (double)i.expandedTransformX(getLocalLeft());
        }
        return getLocalLeft();
    }

    /**
     * Gets the global x-coordinate of the right of the bounding box of this
     * edge. This includes the bends of this edge.
     *
     * @return The global x-coordinate of the right of this object's bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getRight() {
        // Transforms the local right x unless the transform graph is missing or is the anchor
        // graph.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && !i.isAnchorGraph()) {
            return (double)i.expandedTransformX(getLocalRight());
        }
        return getLocalRight();
    }

    /**
     * Gets the global y-coordinate of the top of the bounding box of this edge.
     * This includes the bends of this edge.
     *
     * @return The global y-coordinate of the top of this object's bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double getTop() {
        // Transforms the local top y unless the transform graph is missing or is the anchor graph.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && !i.isAnchorGraph()) {
            return (double)i.expandedTransformY(getLocalTop());
        }
        return getLocalTop();
    }

    /**
     * Gets the global y-coordinate of the bottom of the bounding box of this edge.
     * The given bit mask indicates which {@link TSDTopologyObject
     * topology object}s of this edge to include in the edge bounds.
     * See {@link #getLocalBounds(int)}.
     *
     * @param i The object bit mask.
     * @return The global y-coordinate of the bottom of this object's
     * bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getBottom(int i) {
        // Same as getBottom() but with the caller's mask selecting bends (bit 1) and labels (bit
        // 2).
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null && !j.isAnchorGraph()) {
            return (double)j.expandedTransformY(getLocalBottom(i));
        }
        return getLocalBottom(i);
    }

    /**
     * Gets the global x-coordinate of the left of the bounding box of this
     * edge. The given bit mask indicates which {@link TSDTopologyObject
     * topology object}s of this edge to include in the edge bounds.
     * See {@link #getLocalBounds(int)}.
     *
     * @param i The object bit mask.
     * @return The global x-coordinate of the left of this object's
     * bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getLeft(int i) {
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null && !j.isAnchorGraph()) {
            return (double)j.expandedTransformX(getLocalLeft(i));
        }
        return getLocalLeft(i);
    }

    /**
     * Gets the global x-coordinate of the right of the bounding box of this
     * edge. The given bit mask indicates which {@link TSDTopologyObject
     * topology object}s of this edge to include in the edge bounds.
     * See {@link #getLocalBounds(int)}.
     *
     * @param i The object bit mask.
     * @return The global x-coordinate of the right of this object's
     * bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getRight(int i) {
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null && !j.isAnchorGraph()) {
            return (double)j.expandedTransformX(getLocalRight(i));
        }
        return getLocalRight(i);
    }

    /**
     * Gets the global y-coordinate of the top of the bounding box of this edge.
     * The given bit mask indicates which {@link TSDTopologyObject
     * topology object}s of this edge to include in the edge bounds.
     * See {@link #getLocalBounds(int)}.
     *
     * @param i The object bit mask.
     * @return The global y-coordinate of the top of this object's bounding box.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual double getTop(int i) {
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null && !j.isAnchorGraph()) {
            return (double)j.expandedTransformY(getLocalTop(i));
        }
        return getLocalTop(i);
    }

    /**
     * Gets the bounding box of this edge in global coordinates.
     *
     * @return A {@link TSConstRect bounding box} in global coordinates.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstRect getBounds() {
        // Returns a new rectangle in both branches, so callers may change it without touching the
        // edge's bounds.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSRect j = new com.soldetro.drawing.geometry.TSRect(getLocalBounds());
            i.expandedTransformRect(j);
            return (com.soldetro.drawing.geometry.TSConstRect)j;
        }
        return (com.soldetro.drawing.geometry.TSConstRect)new com.soldetro.drawing.geometry.TSRect(getLocalBounds());
    }

    /**
     * Gets the bounding box of this edge for the given parts in global coordinates.
     * The given bit mask indicates which {@link TSDTopologyObject
     * topology object}s of this edge to include in the edge bounds.
     * See {@link #getLocalBounds(int)}.
     *
     * @param i The object bit mask.
     * @return The {@link TSConstRect bounding box} in global coordinates.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual com.soldetro.drawing.geometry.TSConstRect getBounds(int i) {
        // Transforms whenever a transform graph exists; without one the local bounds are returned
        // as they are.
        TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)j != null) {
            com.soldetro.drawing.geometry.TSRect k = new com.soldetro.drawing.geometry.TSRect(getLocalBounds(i));
            j.expandedTransformRect(k);
            return (com.soldetro.drawing.geometry.TSConstRect)k;
        }
        return getLocalBounds(i);
    }

    /**
     * Merges the parts of this edge, that are specified by the given bit
     * mask, into the given {@link TSRect local rectangle}.
     *
     * @param tsr The local rectangle to merge this edge's local bounds into.
     * @param i   The object bit mask.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void mergeLocalBounds(com.soldetro.drawing.geometry.TSRect tsr, int i) {
        // Grows tsr in place with the end points, bends (bit 1) and labels (bit 2); an edge
        // missing either end node leaves tsr unchanged.
        TSDNode j = (TSDNode)getSourceNode();
        TSDNode k = (TSDNode)getTargetNode();
        if ((object)j != null && (object)k != null) {
            tsr.merge((com.soldetro.drawing.geometry.TSConstPoint)getLocalSourcePoint());
            tsr.merge((com.soldetro.drawing.geometry.TSConstPoint)getLocalTargetPoint());
            if ((i & 1) != 0) {
                TSPEdge l = SourceEdge;
                while (true) {
                    if ((object)l == (object)TargetEdge) {
                        break;
                    }
                    TSPNode m = (TSPNode)l.getTargetNode();
                    tsr.merge(m.getLocalLeft(), m.getLocalBottom(), m.getLocalRight(), m.getLocalTop());
                    l = (TSPEdge)m.getOutEdge();
                }
            }
            if ((i & 2) != 0) {
                com.soldetro.util.TSDListCell n = LabelList.firstCell();
                while (true) {
                    if ((object)n == null) {
                        break;
                    }
                    ((TSLabel)n.getObject()).mergeLocalBounds(tsr);
                    n = n.getNext();
                }
            }
        }
    }

    /**
     * Tests whether any part of this edge intersects the given rectangle.
     *
     * @param tscr The rectangle in global coordinates.
     * @return <code>true</code> if the given rectangle intersects this edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool intersects(com.soldetro.drawing.geometry.TSConstRect tscr) {
        // Unpacks the rectangle into left, bottom, right, top for the four-number overload, which
        // does the coordinate mapping.
        return intersects((double)tscr.getLeft(), (double)tscr.getBottom(), (double)tscr.getRight(), (double)tscr.getTop());
    }

    /**
     * Tests whether all of this edge is contained by the given rectangle.
     *
     * @param tscr The rectangle in global coordinates.
     * @return <code>true</code> if this edge is contained by the given rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool inside(com.soldetro.drawing.geometry.TSConstRect tscr) {
        // Maps the rectangle only when an expanded transform is required, then checks that every
        // segment's bounds fit inside.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSRect j = new com.soldetro.drawing.geometry.TSRect(tscr);
            i.inverseExpandedTransformRect(j);
            return locallyInside((com.soldetro.drawing.geometry.TSConstRect)j);
        }
        return locallyInside(tscr);
    }

    /**
     * @return The global distance from this edge to the given bounds rectangle.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override double distanceTo(double d1, double d2, double d3, double d4) {
        // Maps the rectangle into local space when required and measures against each segment; the
        // result is in local units.
        TSDGraph i = (TSDGraph)((TSGEdge)this).getTransformGraph();
        if ((object)i != null && i.isExpandedTransformRequired()) {
            com.soldetro.drawing.geometry.TSRect j = new com.soldetro.drawing.geometry.TSRect((double)d1, (double)d2, (double)d3, (double)d4);
            i.inverseExpandedTransformRect(j);
            return localDistanceTo((double)j.getLeft(), (double)j.getBottom(), (double)j.getRight(), (double)j.getTop());
        }
        return localDistanceTo((double)d1, (double)d2, (double)d3, (double)d4);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UpdateBoundsOnResizeFromCurrent(com.soldetro.drawing.geometry.TSConstRect i) {
        if (this.isOwned()) {
            TSDGraph j = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)j != null && AreEndpointsOwned()) {
                j.updateGraphBoundsOnResize(i, getLocalBounds(7));
            }
            recomputeClippingPoints();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UpdateBoundsOnMove(com.soldetro.drawing.geometry.TSConstRect i, com.soldetro.drawing.geometry.TSConstRect j) {
        if (this.isOwned()) {
            TSDGraph k = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)k != null && AreEndpointsOwned()) {
                k.updateGraphBoundsOnMove(i, j);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void UpdateBoundsOnResize(com.soldetro.drawing.geometry.TSConstRect i, com.soldetro.drawing.geometry.TSConstRect j) {
        if (this.isOwned()) {
            TSDGraph k = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)k != null && AreEndpointsOwned()) {
                k.updateGraphBoundsOnResize(i, j);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal virtual void MoveBoundsAndRefreshLabels(com.soldetro.drawing.geometry.TSConstRect i, com.soldetro.drawing.geometry.TSConstRect j) {
        if (this.isOwned()) {
            TSDGraph k = (TSDGraph)((TSGEdge)this).getTransformGraph();
            if ((object)k != null && AreEndpointsOwned()) {
                k.updateGraphBoundsOnMove(i, j);
            }
        }
        RefreshLabelBounds();
        recomputeClippingPoints();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void ltUpdateBoundsOfLabels() {
        ltUpdateBoundsOfLabels(false);
    }

    /**
     * Computes and returns the global point at the given relative position
     * along the edge path. A value of 0 or less gives the center of the source
     * node, a value of 1 or more the center of the target node, and a value
     * of 0.5 the point half way along the path.
     *
     * @param d this value should be >= 0.0 and &lt;= 1.0
     * @return  The new global point at the relative position d.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override com.soldetro.drawing.geometry.TSConstPoint getPointOnEdge(double d) {
        // Always applies the expanded transform, so a transform graph must exist.
        com.soldetro.drawing.geometry.TSPoint i = new com.soldetro.drawing.geometry.TSPoint(getLocalPointOnEdge((double)d));
        ((TSDGraph)((TSGEdge)this).getTransformGraph()).expandedTransformPoint(i);
        return (com.soldetro.drawing.geometry.TSConstPoint)i;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void onDiscard(com.soldetro.graph.PrinoVanObject tsgo) {
        getSourceEdge().setSourceNode((com.soldetro.graph.TSNode)null);
        getTargetEdge().setTargetNode((com.soldetro.graph.TSNode)null);
        setSourceConnector(null);
        setTargetConnector(null);
        base.onDiscard(tsgo);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void onInsert(com.soldetro.graph.PrinoVanObject tsgo) {
        base.onInsert(tsgo);
        RefreshLabelBounds();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void onRemove(com.soldetro.graph.PrinoVanObject tsgo) {
        base.onRemove(tsgo);
        recomputeClippingPoints();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void emptyTopology() {
        discardAllLabels();
        discardAllPathNodes();
        base.emptyTopology();
    }

    /**
     * @return a textual representation of the attributes of this edge.
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override string getAttributeString() {
        return new java.lang.StringBuilder().append(base.getAttributeString()).append(com.soldetro.util.TSSystem.eol).append("\tpathSegments = ").append(numberOfPathEdges()).append(com.soldetro.util.TSSystem.eol).append("\tlabels = ").append(numberOfLabels()).toString();
    }

    /**
     * @see TSAbstractGraphObject#disconnect
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void disconnect() {
        if (isConnected() || isIntergraphEdge()) {
            com.soldetro.drawing.geometry.TSConstRect i;
            if ((object)((TSGEdge)this).getTransformGraph() != null) {
                i = getLocalBounds(7);
            } else {
                i = null;
            }
            if ((object)getSourceEdge() != null) {
                getSourceEdge().disconnect();
            }
            if ((object)getTargetEdge() != null) {
                getTargetEdge().disconnect();
            }
            base.disconnect();
            if ((object)((TSGEdge)this).getTransformGraph() != null && (object)i != null && this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
                UpdateBoundsOnRemove(i);
            }
        }
    }

    /**
     * @see TSAbstractGraphObject#connect
     */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal override void connect() {
        if (!isConnected()) {
            if ((object)getSourceEdge() != null) {
                getSourceEdge().connect();
            }
            if ((object)getTargetEdge() != null) {
                getTargetEdge().connect();
            }
            base.connect();
            TSDGraph i = (TSDGraph)getSourceNode().getOwnerGraph();
            if (!i.isHideGraph()) {
                TSDGraphManager j = (TSDGraphManager)i.getOwnerGraphManager();
                if ((object)j != null && (object)j.GetEdgeCommonGraph(this) != null && this.isOwned() && ((TSDGraph)base.getOwner()).isGeometryChangeNotified()) {
                    UpdateGraphBoundsOnInsert(getLocalBounds(7));
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool userObjectInUse() {
        int i = base.userObjectInUse() ? 1 : 0;
        if (i == 0) {
            java.util.Iterator j = bendIterator();
            while (true) {
                if (i != 0 || !j.hasNext()) {
                    break;
                }
                i = ((com.soldetro.graph.PrinoVanObject)(TSPNode)j.next()).userObjectInUse() ? 1 : 0;
            }
            java.util.Iterator k = pathIterator();
            while (true) {
                if (i != 0 || !k.hasNext()) {
                    break;
                }
                i = ((com.soldetro.graph.PrinoVanObject)(TSPEdge)k.next()).userObjectInUse() ? 1 : 0;
            }
            java.util.Iterator l = labels().iterator();
            while (true) {
                if (i != 0 || !l.hasNext()) {
                    break;
                }
                i = ((TSEdgeLabel)l.next()).userObjectInUse() ? 1 : 0;
            }
        }
        return i != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void nullifyUserObject() {
        base.nullifyUserObject();
        java.util.Iterator i = bendIterator();
        while (true) {
            if (!i.hasNext()) {
                break;
            }
            ((com.soldetro.graph.PrinoVanObject)(TSPNode)i.next()).nullifyUserObject();
        }
        java.util.Iterator j = pathIterator();
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            ((com.soldetro.graph.PrinoVanObject)(TSPEdge)j.next()).nullifyUserObject();
        }
        java.util.Iterator k = labels().iterator();
        while (true) {
            if (!k.hasNext()) {
                break;
            }
            ((TSEdgeLabel)k.next()).nullifyUserObject();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override long assignIDs(com.soldetro.graph.PrinoVanObjectTable tsgot, long l) {
        if (l >= 0L) {
            tsgot.put(l++, (com.soldetro.graph.PrinoVanObject)this);
        } else {
            tsgot.put(this.getID(), (com.soldetro.graph.PrinoVanObject)this);
        }
        java.util.Iterator i = bendIterator();
        TSPNode j;
        while (true) {
            if (!i.hasNext()) {
                break;
            }
            j = (TSPNode)i.next();
            l = j.assignIDs(tsgot, l);
        }
        java.util.Iterator k = pathIterator();
        TSPEdge m;
        while (true) {
            if (!k.hasNext()) {
                break;
            }
            m = (TSPEdge)k.next();
            l = m.assignIDs(tsgot, l);
        }
        com.soldetro.util.TSDListCell n = LabelList.firstCell();
        while (true) {
            if ((object)n == null) {
                break;
            }
            TSEdgeLabel o = (TSEdgeLabel)n.getObject();
            l = o.assignIDs(tsgot, l);
            n = n.getNext();
        }
        return l;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool utilityObjectInUse() {
        int i = base.utilityObjectInUse() ? 1 : 0;
        java.util.Iterator j = bendIterator();
        while (true) {
            if (i != 0 || !j.hasNext()) {
                break;
            }
            i = ((com.soldetro.graph.PrinoVanObject)(TSPNode)j.next()).utilityObjectInUse() ? 1 : 0;
        }
        j = pathIterator();
        while (true) {
            if (i != 0 || !j.hasNext()) {
                break;
            }
            i = ((com.soldetro.graph.PrinoVanObject)(TSPEdge)j.next()).utilityObjectInUse() ? 1 : 0;
        }
        j = labels().iterator();
        while (true) {
            if (i != 0 || !j.hasNext()) {
                break;
            }
            i = ((TSEdgeLabel)j.next()).utilityObjectInUse() ? 1 : 0;
        }
        return i != 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void nullifyUtilityObject() {
        base.nullifyUtilityObject();
        java.util.Iterator i = bendIterator();
        while (true) {
            if (!i.hasNext()) {
                break;
            }
            ((com.soldetro.graph.PrinoVanObject)i.next()).nullifyUtilityObject();
        }
        java.util.Iterator j = pathIterator();
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            ((com.soldetro.graph.PrinoVanObject)j.next()).nullifyUtilityObject();
        }
        com.soldetro.util.TSDListCell k = LabelList.firstCell();
        while (true) {
            if ((object)k == null) {
                break;
            }
            ((com.soldetro.graph.PrinoVanObject)k.getObject()).nullifyUtilityObject();
            k = k.getNext();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void setAllMarked(bool b) {
        int i = b ? 1 : 0;
        base.setAllMarked(i != 0);
        java.util.Iterator j = bendIterator();
        TSPNode k;
        while (true) {
            if (!j.hasNext()) {
                break;
            }
            k = (TSPNode)j.next();
            ((com.soldetro.graph.PrinoVanObject)k).setMarked(i != 0);
        }
        java.util.Iterator l = pathIterator();
        TSPEdge m;
        while (true) {
            if (!l.hasNext()) {
                break;
            }
            m = (TSPEdge)l.next();
            ((com.soldetro.graph.PrinoVanObject)m).setMarked(i != 0);
        }
        com.soldetro.util.TSDListCell n = LabelList.firstCell();
        while (true) {
            if ((object)n == null) {
                break;
            }
            TSEdgeLabel o = (TSEdgeLabel)n.getObject();
            o.setMarked(i != 0);
            n = n.getNext();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool hasMarkedObject() {
        if (base.hasMarkedObject()) {
            return true;
        }
        java.util.Iterator i = bendIterator();
        TSPNode j;
        while (true) {
            if (!i.hasNext()) {
                break;
            }
            j = (TSPNode)i.next();
            if (((com.soldetro.graph.PrinoVanObject)j).isMarked()) {
                return true;
            }
        }
        java.util.Iterator k = pathIterator();
        TSPEdge l;
        while (true) {
            if (!k.hasNext()) {
                break;
            }
            l = (TSPEdge)k.next();
            if (((com.soldetro.graph.PrinoVanObject)l).isMarked()) {
                return true;
            }
        }
        com.soldetro.util.TSDListCell m = LabelList.firstCell();
        while (true) {
            if ((object)m == null) {
                break;
            }
            TSEdgeLabel n = (TSEdgeLabel)m.getObject();
            if (n.isMarked()) {
                return true;
            }
            m = m.getNext();
        }
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool isVisible() {
        return base.isVisible();
    }

    [IKVM.Attributes.HideFromJava]
    long com.soldetro.graph.TSAbstractGraphObject.getID() {
        return this.getID();
    }

    [IKVM.Attributes.HideFromJava]
    bool com.soldetro.graph.TSAbstractGraphObject.isOwned() {
        return this.isOwned();
    }

    [IKVM.Attributes.HideFromJava]
    com.soldetro.graph.PrinoVan com.soldetro.graph.TSAbstractGraphObject.getOwnerGraph() {
        return this.getOwnerGraph();
    }

    [IKVM.Attributes.HideFromJava]
    com.soldetro.graph.PrinoVanObject com.soldetro.graph.TSAbstractGraphObject.getOwner() {
        return this.getOwner();
    }

    [IKVM.Attributes.HideFromJava]
    com.soldetro.graph.PrinoVanManager com.soldetro.graph.TSAbstractGraphObject.getOwnerGraphManager() {
        return this.getOwnerGraphManager();
    }

    [IKVM.Attributes.HideFromJava]
    object com.soldetro.graph.TSAbstractGraphObject.getName() {
        return this.getName();
    }

    [IKVM.Attributes.HideFromJava]
    object com.soldetro.graph.TSAbstractGraphObject.getTag() {
        return this.getTag();
    }

    [IKVM.Attributes.HideFromJava]
    void com.soldetro.graph.TSAbstractGraphObject.setName(object i) {
        this.setName(i);
    }

    [IKVM.Attributes.HideFromJava]
    void com.soldetro.graph.TSAbstractGraphObject.setTag(object i) {
        this.setTag(i);
    }

    [IKVM.Attributes.HideFromJava]
    string com.soldetro.graph.TSAbstractGraphObject.getText() {
        return this.getText();
    }

    [IKVM.Attributes.HideFromJava]
    object com.soldetro.graph.TSAbstractGraphObject.getUserObject() {
        return this.getUserObject();
    }

    [IKVM.Attributes.HideFromJava]
    void com.soldetro.graph.TSAbstractGraphObject.setUserObject(object i) {
        this.setUserObject(i);
    }

    [IKVM.Attributes.HideFromJava]
    void com.soldetro.graph.TSAbstractGraphObject.setVisible(bool i) {
        this.setVisible(i);
    }

    // Deserialization constructor; all state is restored by the base class.
    [IKVM.Attributes.HideFromJava]
    protected TSDEdge(System.Runtime.Serialization.SerializationInfo i, System.Runtime.Serialization.StreamingContext j) : base(i, j) {
    }
}

}
