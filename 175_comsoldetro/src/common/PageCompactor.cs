/*
 * Compacts the inequalities of a ConstraintSystem into a ConstraintSet. Edges whose ends have a
 * group or a recorded representative are rewritten onto those representatives, with limit and
 * tolerance shifted by the cross-coordinate difference. Compact then builds a graph from the
 * collected constraints and finds its strongly connected components. For each component that is a
 * single cycle whose limits nearly cancel, it maps all the cycle's segments to one representative
 * and sets cross coordinates along the cycle. The constructor runs Compact and then collects
 * pinned segments, and IsPinned relies on that second step.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class PageCompactor : Object
    {
        private ConstraintSet constraints;
        private Map representatives;
        private double scale;
        private ConstraintSystem constraintSystem;
        private List inequalities;
        private Set pinned;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPinned(OrientedSegment segment)
        {
            // A segment fixed in the constraint system counts as pinned; otherwise the segment
            // itself or its endpoint pair must be in the pinned set.
            int result = this.IsLocked(segment) ? 1 : 0;
            if (result == 0)
            {
                Set set = this.pinned;
                // The pinned set is filled only by CollectPinnedSegments at the end of the
                // constructor.
                result = !set.contains(segment) && !set.contains(segment.GetEndpointPair()) ? 0 : 1;
            }
            return result != 0;
        }

        public virtual ConstraintSet GetConstraints()
        {
            return this.constraints;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsUnanchored(OrientedSegment segment)
        {
            // Returns true when the segment has a group or has its own entry in representatives.
            // Keys in that map are groups for grouped segments and the segments themselves
            // otherwise.
            return (segment.GetGroup() == null && !this.representatives.containsKey(segment) ? 0 : 1) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsSeparated(OrientedSegment segment, OrientedSegment other)
        {
            // True only when the first segment has a group or entry and both segments resolve to
            // the same representative. CollectConstraints uses this to drop edges whose two ends
            // collapse onto one segment.
            var separated = this.IsUnanchored(segment) && this.GetRepresentative(segment) == this.GetRepresentative(other);
            return (separated ? 1 : 0) != 0;
        }

        public virtual List GetNodeList()
        {
            return this.inequalities;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsLocked(OrientedSegment segment)
        {
            ConstraintSystem system = this.constraintSystem;
            return system.IsFixed(segment);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EditableSegment GetRepresentative(OrientedSegment segment)
        {
            // Stays null for a segment with neither a group nor its own entry.
            var representative = (EditableSegment)null;
            if (this.IsUnanchored(segment))
            {
                if (segment.GetGroup() != null)
                {
                    Map map = this.representatives;
                    var group = segment.GetGroup();
                    if (map.get(group) != null)
                    {
                        representative = (EditableSegment)this.representatives.get(segment.GetGroup());
                    }
                    else
                    {
                        // A group with no recorded representative falls back to the segment
                        // returned by its own GetFirstMember().
                        representative = segment.GetGroup().GetFirstMember();
                    }
                }
                else
                {
                    // A segment without a group is looked up by itself.
                    representative = (EditableSegment)this.representatives.get(segment);
                }
            }
            EditableSegment result = representative;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List GroupEdgesByComponent(PrinoVan graph, GroupIndexMap groups)
        {
            // One empty list per component, so list positions match the indices from
            // GetGroupIndex.
            TSArrayList tSArrayList = new TSArrayList(groups.GetGroups().size());
            var num = 0;
            while (true)
            {
                int size = groups.GetGroups().size();
                if (num >= size)
                {
                    break;
                }
                tSArrayList.add(new NodeList());
                num++;
            }
            Iterator iterator = graph.edges().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSEdge tSEdge = (TSEdge)iterator.next();
                // Only edges with both ends in the same component are kept; edges between
                // components are dropped.
                if (groups.GetGroupIndex(tSEdge.getSourceNode()) == groups.GetGroupIndex(tSEdge.getTargetNode()))
                {
                    ((List)((List)tSArrayList).get(groups.GetGroupIndex(tSEdge.getSourceNode()))).add(tSEdge);
                }
            }
            return tSArrayList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Compact(List list)
        {
            TSServiceInterruptHelper.isInterrupted();
            // The graph is built from the merged ConstraintSet, not directly from list.
            this.CollectConstraints(list);
            PrinoVan prinoVan = new PrinoVan();
            // The initial map capacity is 2.5 times the constraint count, truncated: 10
            // constraints give 25.
            TSHashMap tSHashMap = new TSHashMap(ByteCodeHelper.d2i((double)this.constraints.Count() * 2.5));
            Iterator iterator = this.constraints.Iterate();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                // The one map holds three kinds of keys: segment to graph node, graph node back to
                // segment, and graph edge to its constraint.
                EndpointPair3 pair = (EndpointPair3)iterator.next();
                EditableSegment source = pair.GetSource();
                EditableSegment target = pair.GetTarget();
                TSNode tSNode;
                if (tSHashMap.containsKey(source))
                {
                    tSNode = (TSNode)tSHashMap.get(source);
                }
                else
                {
                    tSNode = prinoVan.addNode();
                    tSHashMap.put(source, tSNode);
                    tSHashMap.put(tSNode, source);
                }
                TSNode targetNode;
                if (tSHashMap.containsKey(target))
                {
                    targetNode = (TSNode)tSHashMap.get(target);
                }
                else
                {
                    targetNode = prinoVan.addNode();
                    tSHashMap.put(target, targetNode);
                    tSHashMap.put(targetNode, target);
                }
                if (tSNode != null && targetNode != null)
                {
                    TSEdge tSEdge = prinoVan.addEdge(tSNode, targetNode);
                    tSHashMap.put(tSEdge, pair);
                }
            }
            TSServiceInterruptHelper.isInterrupted();
            StronglyConnectedComponents components = new StronglyConnectedComponents();
            GraphHolder2 holder = new GraphHolder2();
            holder.SetGraph(prinoVan);
            ((AlgorithmBase)components).Initialize((GraphObjectBase)holder);
            components.RunStep();
            GroupIndexMap groupIndexMap = (GroupIndexMap)components.GetOutput();
            List componentEdges = this.GroupEdgesByComponent(prinoVan, groupIndexMap);
            TSServiceInterruptHelper.isInterrupted();
            Iterator iterator2 = componentEdges.iterator();
            // Edge lists and node groups are walked in parallel; both follow the order of
            // groupIndexMap.GetGroups().
            Iterator iterator3 = groupIndexMap.GetGroups().iterator();
            while (true)
            {
                if (!iterator2.hasNext() || !iterator3.hasNext())
                {
                    break;
                }
                List edges = (List)iterator2.next();
                List nodes = (List)iterator3.next();
                // A strongly connected component with n nodes and exactly n internal edges, n > 1,
                // is a single directed cycle. Single nodes and components with extra edges are
                // skipped.
                if (edges.size() > 1 && edges.size() == nodes.size())
                {
                    double num = 0.0;
                    Iterator iterator4 = edges.iterator();
                    while (true)
                    {
                        if (!iterator4.hasNext())
                        {
                            break;
                        }
                        // Each stored constraint is cast to BoundedSpanEdge, the only type
                        // CollectConstraints and AddConstraint add.
                        num += ((BoundedSpanEdge)tSHashMap.get(iterator4.next())).GetLimit();
                    }
                    // A cycle is merged only when its limits sum to less than scale in magnitude;
                    // for example, limits 3, -1 and -2 sum to 0.
                    if (Math.abs(num) < this.scale)
                    {
                        iterator4 = edges.iterator();
                        BoundedSpanEdge edge = (BoundedSpanEdge)tSHashMap.get(iterator4.next());
                        EditableSegment segment = edge.GetSource();
                        TSArrayList tSArrayList = new TSArrayList(edges.size());
                        tSArrayList.add(segment);
                        // The first edge's source is the default representative; any later source
                        // fixed in the system replaces it, and the last one in edge order wins.
                        EditableSegment representative = segment;
                        while (iterator4.hasNext())
                        {
                            edge = (BoundedSpanEdge)tSHashMap.get(iterator4.next());
                            segment = edge.GetSource();
                            tSArrayList.add(segment);
                            if (this.IsLocked(segment))
                            {
                                representative = segment;
                            }
                        }
                        // If the chosen segment already resolves elsewhere, it is redirected one
                        // level to that representative.
                        if (this.IsUnanchored(representative))
                        {
                            representative = this.GetRepresentative(representative);
                        }
                        Iterator iterator5 = ((List)tSArrayList).iterator();
                        while (true)
                        {
                            if (!iterator5.hasNext())
                            {
                                break;
                            }
                            EditableSegment member = (EditableSegment)iterator5.next();
                            if (member.GetGroup() != null)
                            {
                                // Grouped members are keyed by their group, so every member of
                                // that group later resolves to this representative.
                                this.representatives.put(member.GetGroup(), representative);
                            }
                            else
                            {
                                this.representatives.put(member, representative);
                            }
                        }
                        iterator5 = edges.iterator();
                        BoundedSpanEdge current = (BoundedSpanEdge)tSHashMap.get(iterator5.next());
                        // This skips forward to the first edge whose source is not an anchor in
                        // the system.
                        while (iterator5.hasNext() && this.constraintSystem.ContainsAnchor(current.GetSource()))
                        {
                            current = (BoundedSpanEdge)tSHashMap.get(iterator5.next());
                        }
                        // If every source is an anchor, no coordinates are changed.
                        if (!this.constraintSystem.ContainsAnchor(current.GetSource()))
                        {
                            EditableSegment start = current.GetSource();
                            // The walk steps through the edges in list order, restarting at the
                            // first when the iterator runs out, and stops at the first edge whose
                            // target is start.
                            while (current.GetTarget() != start)
                            {
                                EditableSegment next = current.GetTarget();
                                if (this.constraintSystem.ContainsAnchor(next))
                                {
                                    // An anchored target is placed at its source's cross
                                    // coordinate plus the edge limit: source at 10 with limit 4
                                    // gives 14.
                                    next.SetCrossCoord(current.GetSource().GetCrossCoord() + current.GetLimit());
                                }
                                if (!iterator5.hasNext())
                                {
                                    iterator5 = edges.iterator();
                                }
                                current = (BoundedSpanEdge)tSHashMap.get(iterator5.next());
                            }
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectConstraints(List list)
        {
            Iterator iterator = list.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                object obj = iterator.next();
                // Only BoundedSpanEdge items are collected, and only when their ends do not
                // collapse onto one representative; other objects are ignored.
                if (obj is BoundedSpanEdge && !this.IsSeparated(((EndpointPair3)obj).GetSource(), ((EndpointPair3)obj).GetTarget()))
                {
                    BoundedSpanEdge edge = (BoundedSpanEdge)obj;
                    if (this.IsUnanchored(edge.GetSource()) || this.IsUnanchored(edge.GetTarget()))
                    {
                        EditableSegment source = edge.GetSource();
                        EditableSegment target = edge.GetTarget();
                        double num = 0.0;
                        if (this.IsUnanchored(source))
                        {
                            source = this.GetRepresentative(source);
                            // Example: source at cross 12 with representative at 10 gives num 2; a
                            // target at 20 with representative at 15 then makes num 2 - 5 = -3, so
                            // a limit of 6 becomes 3, and tolerance shifts by the same amount.
                            num = edge.GetSource().GetCrossCoord() - source.GetCrossCoord();
                        }
                        if (this.IsUnanchored(target))
                        {
                            target = this.GetRepresentative(target);
                            num -= edge.GetTarget().GetCrossCoord() - target.GetCrossCoord();
                        }
                        // A new edge is built, and the original inequality object is left
                        // unchanged.
                        edge = new BoundedSpanEdge(source, target, edge.GetLimit() + num, edge.GetTolerance() + num);
                    }
                    this.constraints.AddOrMerge(edge);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectPinnedSegments()
        {
            // Starts from the system's pinned vertices, then adds the items of every component.
            Set set = new NodeSet((Collection)constraintSystem.PinnedVertices());
            pinned = set;
            Iterator iterator = constraintSystem.Components().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SortedGroup group = (SortedGroup)iterator.next();
                pinned.addAll((Collection)group.GetItems());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PageCompactor(ConstraintSystem system)
        {
            this.constraintSystem = system;
            // scale is the threshold Compact uses to decide whether a cycle's limits cancel.
            scale = (double)constraintSystem.Scale();
            representatives = new TSHashMap();
            // The same list is returned by GetNodeList.
            this.inequalities = system.AllInequalities();
            this.constraints = new ConstraintSet(true, this.inequalities.size() / 2);
            // Compact runs while representatives is still empty, so on this pass only grouped
            // segments are redirected. Pinned segments are collected afterwards, so IsPinned only
            // sees a filled set once construction finishes.
            this.Compact(this.inequalities);
            this.CollectPinnedSegments();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddConstraint(BoundedSpanEdge edge)
        {
            // Applies the same rewriting as CollectConstraints, but without the IsSeparated check,
            // so an edge whose ends share a representative is still added.
            if (this.IsUnanchored(edge.GetSource()) || this.IsUnanchored(edge.GetTarget()))
            {
                EditableSegment source = edge.GetSource();
                EditableSegment target = edge.GetTarget();
                double num = 0.0;
                if (this.IsUnanchored(source))
                {
                    source = this.GetRepresentative(source);
                    num = edge.GetSource().GetCrossCoord() - source.GetCrossCoord();
                }
                // Like the source, the target is redirected when it belongs to a group or has its
                // own representative.
                if (this.IsUnanchored(target))
                {
                    target = this.GetRepresentative(target);
                    num -= edge.GetTarget().GetCrossCoord() - target.GetCrossCoord();
                }
                edge = new BoundedSpanEdge(source, target, edge.GetLimit() + num, edge.GetTolerance() + num);
            }
            this.constraints.AddOrMerge(edge);
        }
    }
}
