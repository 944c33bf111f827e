/*
 * Merges consecutive segments of the same connector path on the current axis set of an
 * AxisPartition, which shrinks the axis graph and adds constraints tying each merged pair
 * together. Align first walks the axis order forward: FindForwardMerge finds a node to fold the
 * current one into, and MergeForward moves the edges and records the merge. It then walks the
 * order backward with FindBackwardMerge and MergeBackward. CanAlign decides whether two segments
 * may line up, given the measured gap and the tolerance. Finally the merged segments are handed to
 * the partition and the constraint system.
 */
using System;
using System.Runtime.CompilerServices;

using TSEdge = com.soldetro.graph.TSEdge;

using TSNode = com.soldetro.graph.TSNode;

namespace com.soldetro.common
{
    public class NodeAligner : java.lang.Object
    {
        /// <summary>
        /// Flags that steer CanAlign and Align. costEnabled measures gaps between segments of
        /// different connectors, forceCost measures every gap, and skipFixed keeps segments with
        /// coons out of merging. The constructor sets them to true, false and true.
        /// </summary>
        private bool costEnabled;

        private bool forceCost;

        private bool skipFixed;

        /// <summary>
        /// These lists, graph and axisGroup are rebuilt at the start of each Align, and the private
        /// merge methods depend on them, so those methods only work once Align has begun.
        /// </summary>
        private java.util.List mergedSegments;

        private java.util.List removedNodes;

        private double tolerance;

        private CollectionGraph graph;

        private AxisPartition partition;

        private AxisGroup axisGroup;

        private ConstraintSystem constraints;

        private PageCompactor compactor;

        /// <summary>
        /// Items of every SortedGroup component of the constraint system, collected once in the
        /// constructor. A segment in this set never starts a merge, stops a running chain of
        /// merges, and blocks a forward merge made through it as the connecting neighbor.
        /// </summary>
        private java.util.Set groupedItems;

        /// <summary>
        /// Returns whether target lies far enough beyond source along the cross axis. The required
        /// gap stays 0 for two segments of the same connector path unless forceCost is set;
        /// otherwise the constraint context measures it. For example, with tolerance 0.5 and a
        /// measured gap of 10, a difference of 9.6 passes (9.5 &lt;= 9.6) while 9.4 fails. With no
        /// measurement, any difference of at least -0.5 passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanAlign(OrientedSegment source, OrientedSegment target)
        {
            double requiredGap = 0f;
            int sameConnector = (!source.GetEndpointPair().IsConnector() || target.GetEndpointPair() != source.GetEndpointPair()) ? 0 : 1;
            // && binds before ||, so forceCost alone is enough to trigger a measurement.
            if (this.costEnabled && sameConnector == 0 || this.forceCost)
            {
                requiredGap = (double)this.constraints.Context().Measure(this.constraints, source, target);
            }
            double gap = (double)(target.GetCrossCoord() - source.GetCrossCoord());
            return requiredGap - this.tolerance <= gap;
        }

        /// <summary>
        /// Looks for the segment that the link's segment can be folded into going forward. Of the
        /// start neighbors of the link's backward and forward neighbors, the higher-order one is
        /// tried first, and the other only if the first is the link itself. The candidate must
        /// share the link's endpoint pair and orientation and be reached through a neighbor of that
        /// pair outside groupedItems. Every other segment on the node's incident edges must have an
        /// order no higher than the candidate and pass CanAlign toward it. Returns the candidate's
        /// graph node, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataNode FindForwardMerge(DataNode node, EditableSegment link)
        {
            OrientedSegment backward = link.GetBackwardNeighbor();
            OrientedSegment forward = link.GetForwardNeighbor();
            OrientedSegment candidate = backward.GetStartNeighbor();
            OrientedSegment alternative = forward.GetStartNeighbor();
            OrientedSegment swap;
            // Swapping both pairs keeps each candidate together with the neighbor it was reached
            // through.
            if (candidate.GetOrder() < alternative.GetOrder())
            {
                swap = candidate;
                candidate = alternative;
                alternative = swap;
                swap = backward;
                backward = forward;
                forward = swap;
            }
            if (candidate == link)
            {
                if (alternative == link)
                {
                    return null;
                }
                candidate = alternative;
                backward = forward;
            }
            DataNode result = null;
            if (candidate.GetEndpointPair() == link.GetEndpointPair() && backward.GetEndpointPair() == link.GetEndpointPair() && candidate.GetOrientation() == link.GetOrientation() && !this.groupedItems.contains(backward))
            {
                int mergeable = 1;
                java.util.Iterator iterator = node.outAndInEdgeIterator();
                while (iterator.hasNext() && mergeable != 0)
                {
                    DataNode neighbor = (DataNode)((TSEdge)iterator.next()).getSourceNode();
                    OrientedSegment segment = (OrientedSegment)neighbor.GetValue();
                    if (segment != candidate)
                    {
                        if (segment.GetOrder() > candidate.GetOrder())
                        {
                            mergeable = 0;
                            continue;
                        }
                        mergeable = this.CanAlign(segment, candidate) ? 1 : 0;
                    }
                }
                if (mergeable != 0)
                {
                    result = this.graph.GetNodeFor(candidate);
                }
            }
            return result;
        }

        /// <summary>
        /// Folds tempNode's segment into node's segment. The path merges the two segments, and
        /// every edge of tempNode is recreated on node except those linking to node itself, which
        /// would become loops; the old edges are then discarded. tempNode is recorded as removed,
        /// and two BoundedSpanEdge constraints are added between the segments, the second carrying
        /// the negated cross-coordinate difference: with segment at 30 and target at 20, that is
        /// -10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MergeForward(DataNode node, DataNode tempNode)
        {
            EditableSegment segment = (EditableSegment)tempNode.GetValue();
            EditableSegment target = (EditableSegment)node.GetValue();
            RoutedPath path = (RoutedPath)segment.GetEndpointPair();
            EditableSegment merged = path.MergeSegments(target, segment);
            this.mergedSegments.add(merged);
            this.mergedSegments.add(segment);
            java.util.List edges = (java.util.List)(new com.soldetro.util.TSArrayList(tempNode.degree()));
            java.util.Iterator iterator = tempNode.inEdges().iterator();
            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                DataNode neighbor = (DataNode)edge.getSourceNode();
                if (neighbor != node)
                {
                    this.graph.addEdge((TSNode)neighbor, (TSNode)node);
                }
                edges.add(edge);
            }
            iterator = tempNode.outEdges().iterator();
            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                DataNode neighbor = (DataNode)edge.getTargetNode();
                if (neighbor != node)
                {
                    this.graph.addEdge((TSNode)node, (TSNode)neighbor);
                }
                edges.add(edge);
            }
            // Discarding only after both loops keeps tempNode's edge lists unchanged while they
            // are being walked.
            for (int i = 0; i < edges.size(); i++)
            {
                this.graph.discard((TSEdge)edges.get(i));
            }
            this.removedNodes.add(tempNode);
            double offset = (double)(segment.GetCrossCoord() - target.GetCrossCoord());
            this.axisGroup.AddConstraint(new BoundedSpanEdge((OrientedSegment)target, (OrientedSegment)segment, 0f, 0f));
            this.axisGroup.AddConstraint(new BoundedSpanEdge((OrientedSegment)segment, (OrientedSegment)target, -offset, 0f));
        }

        /// <summary>
        /// Mirror of FindForwardMerge using end neighbors. Here the lower-order candidate is tried
        /// first, and the connecting neighbor must not be pinned by the compactor. Other segments
        /// on the node's incident edges must have an order no lower than the candidate and pass
        /// CanAlign from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataNode FindBackwardMerge(DataNode node, EditableSegment link)
        {
            OrientedSegment backward = link.GetBackwardNeighbor();
            OrientedSegment forward = link.GetForwardNeighbor();
            OrientedSegment candidate = backward.GetEndNeighbor();
            OrientedSegment alternative = forward.GetEndNeighbor();
            OrientedSegment swap;
            if (candidate.GetOrder() > alternative.GetOrder())
            {
                swap = candidate;
                candidate = alternative;
                alternative = swap;
                swap = backward;
                backward = forward;
                forward = swap;
            }
            if (candidate == link)
            {
                if (alternative == link)
                {
                    return null;
                }
                candidate = alternative;
                backward = forward;
            }
            DataNode result = null;
            if (candidate.GetEndpointPair() == link.GetEndpointPair() && backward.GetEndpointPair() == link.GetEndpointPair() && candidate.GetOrientation() == link.GetOrientation() && !this.compactor.IsPinned(backward))
            {
                int mergeable = 1;
                java.util.Iterator iterator = node.outAndInEdgeIterator();
                while (iterator.hasNext() && mergeable != 0)
                {
                    DataNode neighbor = (DataNode)((TSEdge)iterator.next()).getTargetNode();
                    OrientedSegment segment = (OrientedSegment)neighbor.GetValue();
                    if (segment != candidate)
                    {
                        if (segment.GetOrder() < candidate.GetOrder())
                        {
                            mergeable = 0;
                            continue;
                        }
                        mergeable = this.CanAlign(candidate, segment) ? 1 : 0;
                    }
                }
                if (mergeable != 0)
                {
                    result = this.graph.GetNodeFor(candidate);
                }
            }
            return result;
        }

        /// <summary>
        /// Does the same edge transfer as MergeForward; only the direction of the two constraints
        /// is reversed, with the offset taken as target minus segment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MergeBackward(DataNode node, DataNode tempNode)
        {
            EditableSegment segment = (EditableSegment)tempNode.GetValue();
            EditableSegment target = (EditableSegment)node.GetValue();
            RoutedPath path = (RoutedPath)segment.GetEndpointPair();
            EditableSegment merged = path.MergeSegments(target, segment);
            this.mergedSegments.add(merged);
            this.mergedSegments.add(segment);
            java.util.List edges = (java.util.List)(new com.soldetro.util.TSArrayList(tempNode.degree()));
            java.util.Iterator iterator = tempNode.inEdges().iterator();
            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                DataNode neighbor = (DataNode)edge.getSourceNode();
                if (neighbor != node)
                {
                    this.graph.addEdge((TSNode)neighbor, (TSNode)node);
                }
                edges.add(edge);
            }
            iterator = tempNode.outEdges().iterator();
            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                DataNode neighbor = (DataNode)edge.getTargetNode();
                // As in MergeForward, out-edges here are reattached leading out of node, and any
                // that lead back to node itself are skipped.
                if (neighbor != node)
                {
                    this.graph.addEdge((TSNode)node, (TSNode)neighbor);
                }
                edges.add(edge);
            }
            for (int i = 0; i < edges.size(); i++)
            {
                this.graph.discard((TSEdge)edges.get(i));
            }
            this.removedNodes.add(tempNode);
            double offset = (double)(target.GetCrossCoord() - segment.GetCrossCoord());
            this.axisGroup.AddConstraint(new BoundedSpanEdge((OrientedSegment)segment, (OrientedSegment)target, 0f, 0f));
            this.axisGroup.AddConstraint(new BoundedSpanEdge((OrientedSegment)target, (OrientedSegment)segment, -offset, 0f));
        }

        /// <summary>
        /// Reads the tolerance and the grouped items from the constraint system only once, so later
        /// changes to its components are not seen by this aligner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeAligner(AxisPartition partition, ConstraintSystem constraints, PageCompactor compactor)
        {
            this.constraints = constraints;
            this.tolerance = (double)this.constraints.Tolerance();
            this.compactor = compactor;
            this.partition = partition;
            this.forceCost = false;
            this.costEnabled = true;
            this.skipFixed = true;
            this.groupedItems = (java.util.Set)(new NodeSet());
            java.util.Iterator iterator = this.constraints.Components().iterator();
            while (iterator.hasNext())
            {
                SortedGroup group = (SortedGroup)iterator.next();
                this.groupedItems.addAll((java.util.Collection)group.GetItems());
            }
        }

        public virtual bool IsCostEnabled()
        {
            return this.costEnabled;
        }

        public virtual void SetCostEnabled(bool flag)
        {
            this.costEnabled = flag;
        }

        public virtual bool IsForceCost()
        {
            return this.forceCost;
        }

        public virtual void SetForceCost(bool flag)
        {
            this.forceCost = flag;
        }

        public virtual bool IsSkipFixed()
        {
            return this.skipFixed;
        }

        public virtual void SetSkipFixed(bool flag)
        {
            this.skipFixed = flag;
        }

        /// <summary>
        /// The order list is walked forward and then backward. Each pass starts a chain of merges
        /// only at a connector segment that is not grouped and, when skipFixed is set, not fixed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Align()
        {
            this.removedNodes = (java.util.List)(new com.soldetro.util.TSArrayList());
            this.mergedSegments = (java.util.List)(new com.soldetro.util.TSArrayList());
            this.axisGroup = this.partition.GetCurrentAxisSet();
            this.graph = this.axisGroup.GetGraph();
            java.util.List list = this.axisGroup.GetOrder();
            java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                DataNode node = (DataNode)iterator.next();
                EditableSegment segment = (EditableSegment)node.GetValue();
                if (segment.GetEndpointPair() != null && segment.GetEndpointPair().IsConnector() && (!this.skipFixed || !segment.HasCoons()) && !this.groupedItems.contains(segment))
                {
                    // Each merge folds the current node into the found one and continues from it,
                    // so one start can absorb a run of segments. The chain stops once it reaches a
                    // fixed or grouped segment.
                    for (DataNode next = this.FindForwardMerge(node, segment); next != null; next = this.FindForwardMerge(next, segment))
                    {
                        this.MergeForward(next, node);
                        node = next;
                        segment = (EditableSegment)node.GetValue();
                        if (this.skipFixed && segment.HasCoons() || this.groupedItems.contains(segment))
                        {
                            break;
                        }
                    }
                }
            }
            // The list iterator starts past the last element, so previous() walks the whole order
            // in reverse.
            java.util.ListIterator listIterator = list.listIterator(list.size());
            while (listIterator.hasPrevious())
            {
                DataNode node = (DataNode)listIterator.previous();
                EditableSegment segment = (EditableSegment)node.GetValue();
                if (segment.GetEndpointPair() != null && segment.GetEndpointPair().IsConnector() && (!this.skipFixed || !segment.HasCoons()) && !this.groupedItems.contains(segment))
                {
                    for (DataNode next = this.FindBackwardMerge(node, segment); next != null; next = this.FindBackwardMerge(next, segment))
                    {
                        this.MergeBackward(next, node);
                        node = next;
                        segment = (EditableSegment)node.GetValue();
                        if (this.skipFixed && segment.HasCoons() || this.groupedItems.contains(segment))
                        {
                            break;
                        }
                    }
                }
            }
            // Both the results of MergeSegments and the absorbed segments are removed from the
            // partition, added to the constraint system as points and taken out of its groups.
            this.partition.RemoveNodes(this.mergedSegments);
            this.constraints.AddPoints(this.mergedSegments);
            this.constraints.RemoveFromGroups(this.mergedSegments);
        }
    }
}
