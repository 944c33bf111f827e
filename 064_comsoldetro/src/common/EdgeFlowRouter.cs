/*
 * Finds many distinct routes from the owner's start node to its finish node, and hands a filtered,
 * ranked selection to the parent results collection. Compute copies the owner's graph into a
 * private working graph and adds opposite-direction twins for edges that may be walked both ways.
 * It then prunes edges that cannot lie on a route within the step limit. Four rounds of repeated
 * shortest-path searches follow; each found path is recorded and its edges are made heavier, so
 * later searches drift to other routes. Edge weights and node distances live in the working
 * graph's utility objects and predecessor edges in node user objects, so each search resets them
 * first. StoreResults groups the recorded paths by edge count, keeps a limited number per count,
 * maps them back to the owner's edges and adds them to the results.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.util;
using Math = java.lang.Math;

namespace com.soldetro.common
{
    /// <summary>
    /// Compute casts GetOwner to EdgeWeights and GetParentOwner to ItemCollection without checking;
    /// GetStatus reports when either is missing.
    /// </summary>
    public class EdgeFlowRouter : EdgeNormalizer
    {
        /// <summary>
        /// Working-graph copy of the owner's start node; every search begins here, and
        /// PruneWorkingGraph never removes it.
        /// </summary>
        private TSNode _leftBuffer;
        /// <summary>
        /// Working-graph copy of the owner's finish node; searches stop once it is next in the
        /// queue, and paths are traced back from it.
        /// </summary>
        private TSNode _rightBuffer;
        /// <summary>
        /// The owner, cast to EdgeWeights at the start of Compute; it supplies node costs, edge
        /// values, edge limits and the tuning parameters read throughout.
        /// </summary>
        private EdgeWeights _orthoDirectNonPlanarLayout;
        /// <summary>
        /// Distinct paths recorded by AddPath; they keep working-graph edges until StoreResults
        /// maps the selected ones back.
        /// </summary>
        private List _chosenPaths;

        /// <summary>
        /// Keys of the recorded paths, so an edge sequence that several searches return is stored
        /// once.
        /// </summary>
        private Set _pathSet;

        /// <summary>
        /// Created fresh in each Compute; the twins, pruning and weight changes all happen here
        /// rather than on the owner's graph.
        /// </summary>
        private PrinoVan _graph;

        private Map _edgeMap; // key: edge of the working graph, value: original edge

        private Map _nodeMap; // key: node of the working graph, value: original node

        private Map _invNodeMap; // key: original node, value: node of the working graph

        private Map _edgeMapInv; // key: original edge, value: edge of the working graph

        /// <summary>
        /// Filled only by CreateReverseEdges, so an edge without a twin has no entry.
        /// </summary>
        private Map _edgeMapReverse; // key: edge of the working graph, value: its reverse edge, stored both ways

        /// <summary>
        /// Root mean square of the current edge weights, or 1.0 when that is almost zero; offsets,
        /// penalties and random jitter are all scaled by it so they stay in proportion to the
        /// weights.
        /// </summary>
        private double _referenceLength;

        /// <summary>
        /// Edges whose shortest start-to-finish route through them is short, as decided in
        /// PruneWorkingGraph; they get an extra penalty in every round.
        /// </summary>
        private List _backEdges;

        /// <summary>
        /// Orders _chosenPaths in StoreResults; the grouping there walks one iterator and expects
        /// equal edge counts to be adjacent and counts to rise.
        /// </summary>
        private static Comparator _pathComparer;

        /// <summary>
        /// Orders the search queues; FindShortestPath and PruneWorkingGraph take first() as the
        /// next node to settle, so it has to order nodes by the distance stored in their utility
        /// object.
        /// </summary>
        private static Comparator _nodeComparer;

        internal const double DefaultWeight = 1.0;
        internal const double GrowthFactor = 1.5;
        internal const double HalfStep = 0.5;
        internal const double UnitWeight = 1.0;
        internal const double TripleWeight = 3.0;
        internal const double LogBase = 1.2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Squares and averages all edge weights, then takes the root. Example: weights 1, 2 and 2
        /// give (1+4+4)/3 = 3 and a reference length of about 1.73. A mean below 1e-9, as when
        /// every weight is zero, gives 1.0, so scaling by it still adds something.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeReferenceLength()
        {
            double sumOfSquares = 0.0;

            Iterator edge_iter = _graph.edges().iterator();

            while (edge_iter.hasNext())
            {
                TSEdge edge = (TSEdge)edge_iter.next();
                double weight = (double)GetEdgeWeight(edge);
                sumOfSquares = (double)(sumOfSquares + weight * weight);
            }

            sumOfSquares = (double)(sumOfSquares / (double)_graph.edges().size());

            if (sumOfSquares < 1.0E-09)
            {
                _referenceLength = 1.0;
            }
            else
            {
                _referenceLength = Math.sqrt(sumOfSquares);
            }

            return;
        }

        /// <summary>
        /// Adds one reference length to every edge, so a zero weight becomes positive and each
        /// extra edge on a path costs at least that much; weights 0 and 4 with reference 2.83
        /// become 2.83 and 6.83.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OffsetEdgeWeights()
        {
            Iterator iter = _graph.edges().iterator();

            while (iter.hasNext())
            {
                TSEdge edge = (TSEdge)iter.next();
                SetEdgeWeight(edge, GetEdgeWeight(edge) + 1.0 * _referenceLength);
            }
            return;
        }

        /// <summary>
        /// Resets every edge weight according to the owner's GetMinCost mode, which also discards
        /// the penalties of the previous round. Mode 0 uses the larger edge value of the twin pair
        /// plus the cost of the edge's target node. Mode 2 uses the larger edge limit of the pair,
        /// and any other mode gives each edge 1.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeEdgeWeights(int i)
        {
            Iterator iterator;

            switch (i)
            {
                case 0:
                    iterator = _graph.edges().iterator();

                    while (iterator.hasNext())
                    {
                        TSEdge graphEdge = (TSEdge)iterator.next();
                        SetEdgeWeight(graphEdge, GetMaxEdgeValue(graphEdge) + GetNodeCost(graphEdge.getTargetNode()));
                        // The twin is set here and again when the loop reaches it, with the same
                        // result: GetMaxEdgeValue gives one value for both edges of a pair, and
                        // the node cost is taken at each edge's own target. For owner value 2 on
                        // a→b and cost 3 at b, a→b gets 5 and b→a gets 2 plus the cost of a.
                        TSEdge reverseGraphEdge = (TSEdge)_edgeMapReverse.get(graphEdge);

                        if (reverseGraphEdge != null)
                        {
                            SetEdgeWeight(reverseGraphEdge, GetMaxEdgeValue(graphEdge) + GetNodeCost(reverseGraphEdge.getTargetNode()));
                        }
                    }
                    break;
                case 2:
                    iterator = _graph.edges().iterator();

                    while (iterator.hasNext())
                    {
                        TSEdge graphEdge = (TSEdge)iterator.next();
                        SetEdgeWeight(graphEdge, GetMaxEdgeLimit(graphEdge));
                        TSEdge reverseGraphEdge = (TSEdge)_edgeMapReverse.get(graphEdge);

                        if (reverseGraphEdge != null)
                        {
                            SetEdgeWeight(reverseGraphEdge, GetMaxEdgeLimit(graphEdge));
                        }
                    }
                    break;
                default:
                    iterator = _graph.edges().iterator();

                    while (iterator.hasNext())
                    {
                        TSEdge graphEdge = (TSEdge)iterator.next();
                        SetEdgeWeight(graphEdge, 1.0);
                        TSEdge reverseGraphEdge = (TSEdge)_edgeMapReverse.get(graphEdge);

                        if (reverseGraphEdge != null)
                        {
                            SetEdgeWeight(reverseGraphEdge, 1.0);
                        }
                    }
                    break;
            }

            return;
        }

        /// <summary>
        /// Records the path only when no path with the same edges in the same order was recorded
        /// before, and reports whether it did; Compute counts these successes to decide whether
        /// another batch of searches should run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddPath(PathSearchState path)
        {
            EdgeSetKey key = new EdgeSetKey(path);
            int result = ((!_pathSet.contains(key)) ? 1 : 0);

            if (result != 0)
            {
                _pathSet.add(key);
                _chosenPaths.add(path);
            }
            return result != 0;
        }

        /// <summary>
        /// Raises the weight of every edge on the path so the next search is pushed toward other
        /// routes; the round number i picks the formula. Rounds 0 and 1 use w*1.5 + 0.5*ref, so w=2
        /// with ref=1 becomes 3.5. Later rounds compute e^(ln(1.2w)), which equals 1.2w, and add
        /// ref, so the same edge becomes 3.4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PenalizePath(PathSearchState path, int i)
        {
            List edges = path.Entries();

            if (i < 2)
            {
                Iterator iter = edges.iterator();

                while (iter.hasNext())
                {
                    TSEdge edge = (TSEdge)iter.next();
                    SetEdgeWeight(edge, GetEdgeWeight(edge) * 1.5 + _referenceLength * 0.5);
                }
            }
            else
            {
                Iterator iter = edges.iterator();

                while (iter.hasNext())
                {
                    TSEdge edge = (TSEdge)iter.next();
                    SetEdgeWeight(edge, Math.pow(Math.E, Math.log(GetEdgeWeight(edge) * 1.2)) + _referenceLength);
                }
            }
            return;
        }

        /// <summary>
        /// Edge weights are stored as boxed doubles in the edge's utility object, and GetEdgeWeight
        /// casts them back, so that slot holds nothing else on working-graph edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetEdgeWeight(TSEdge edge, double d)
        {
            edge.setUtilityObject(new java.lang.Double((double)d));
        }

        /// <summary>
        /// Returns the end of edge that is not node: the source when node is not the source,
        /// otherwise the target. A null edge yields null, which ends the backtracking in
        /// FindShortestPath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSNode GetOppositeNode(TSEdge edge, TSNode node)
        {
            if (edge != null)
            {
                return (edge.getSourceNode() != node) ? edge.getSourceNode() : edge.getTargetNode();
            }
            return null;
        }

        /// <summary>
        /// Maps the working node to the owner's node through _nodeMap and returns the owner's node
        /// value for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNodeCost(TSNode node)
        {
            return _orthoDirectNonPlanarLayout.GetNodeValue((TSNode)_nodeMap.get(node));
        }

        /// <summary>
        /// Uses the same utility-object slot as edge weights, but on nodes; it holds the tentative
        /// distance during searches and the hop distance during pruning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetNodeDistance(TSNode node, double d)
        {
            node.setUtilityObject(new java.lang.Double((double)d));
        }

        /// <summary>
        /// Mode 0 sorts with RankComparer2 and mode 2 with RankComparer; mode 1, the only other
        /// mode GetStatus accepts, leaves the list in its current order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortPaths(List rlist, int i)
        {
            if (i == 0)
            {
                TSSort.sort(rlist, new RankComparer2(this));
            }
            else
            {
                if (i == 2)
                {
                    TSSort.sort(rlist, new RankComparer(this));
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces the path's working-graph edges with the owner's edges, keeping their order. A
        /// twin added by CreateReverseEdges has no _edgeMap entry, so it is first swapped for its
        /// partner and then reported as the owner edge it mirrors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapPathToOriginal(PathSearchState path)
        {
            TSArrayList.InitializeStatics();
            List ts = new TSArrayList(path.EntryCount());
            Iterator iter = path.Entries().iterator();

            while (iter.hasNext())
            {
                TSEdge graphEdge = (TSEdge)iter.next();
                TSEdge orthoDirectFlowEdge = (TSEdge)_edgeMap.get(graphEdge);

                if (orthoDirectFlowEdge == null)
                {
                    graphEdge = (TSEdge)_edgeMapReverse.get(graphEdge);
                    orthoDirectFlowEdge = (TSEdge)_edgeMap.get(graphEdge);
                }
                ts.add(orthoDirectFlowEdge);
            }

            path.Entries(ts);
            return;
        }

        /// <summary>
        /// Reads back the boxed distance written by SetNodeDistance; every node gets one at the
        /// start of each search, so the cast finds a Double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetNodeDistance(TSNode node)
        {
            return ((java.lang.Double)node.getUtilityObject()).doubleValue();
        }

        /// <summary>
        /// Builds the final result set from _chosenPaths. Paths with fewer than GetMaxRounds edges
        /// are skipped. For each edge count from GetMaxRounds to GetStepLimit, the paths of that
        /// count are sorted by the cost mode, and at most GetThreshold of them are mapped to owner
        /// edges and kept. The kept paths are sorted again and added to the results; b, true once
        /// any round found a path, goes to SetDirty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreResults(bool b)
        {
            int bit = ((!b) ? 0 : 1);
            // cutting_lvl holds GetMaxRounds, the smallest edge count kept; minCyckle holds
            // GetStepLimit, the largest count examined; maxCycle holds GetThreshold, the most
            // paths kept per count.
            int cutting_lvl = _orthoDirectNonPlanarLayout.GetMaxRounds();
            int minCyckle = _orthoDirectNonPlanarLayout.GetStepLimit();
            int maxCycle = _orthoDirectNonPlanarLayout.GetThreshold();
            ItemCollection results = (ItemCollection)GetParentOwner();
            results.SetDirty(bit != 0);

            // With no recorded paths, only the dirty flag is set.
            if (_chosenPaths.size() > 0)
            {
                TSSort.sort(_chosenPaths, _pathComparer);
                Iterator iterator = _chosenPaths.iterator();
                PathSearchState path = (PathSearchState)iterator.next();

                // Skips paths with fewer edges than cutting_lvl; path ends as the first path that
                // is long enough, or null when there is none.
                for (; ; )
                {
                    if (path != null)
                    {
                        if (path.EntryCount() < cutting_lvl)
                        {
                            if (!iterator.hasNext())
                            {
                                path = null;
                                break;
                            }
                            path = (PathSearchState)iterator.next();
                            continue;
                        }
                        break;
                    }
                    break;
                }

                List selectedPaths = new ObjectLinkedList();
                int level = cutting_lvl;

                // Example with cutting_lvl 3, minCyckle 5, maxCycle 2 and edge counts 2, 3, 3, 3,
                // 4, 6: the 2 is skipped and level 3 takes two of its three paths. Level 4 takes
                // one, level 5 finds none, and the loop ends at level 6 with the 6-edge path left
                // out.
                while (path != null && level <= minCyckle)
                {
                    // A path whose count differs from the level stays current while level
                    // advances, so a later level can take it.
                    if (path.EntryCount() == level)
                    {
                        List levelPaths = new ObjectLinkedList();

                        while (path != null && path.EntryCount() == level)
                        {
                            levelPaths.add(path);
                            if (iterator.hasNext())
                            {
                                path = (PathSearchState)iterator.next();
                            }
                            else
                            {
                                path = null;
                            }
                        }

                        // Only the first maxCycle paths after this sort are mapped and kept; the
                        // rest of this count are dropped.
                        int taken = 0;
                        SortPaths(levelPaths, _orthoDirectNonPlanarLayout.GetMinCost());

                        Iterator iterator2 = levelPaths.iterator();

                        while (iterator2.hasNext() && taken < maxCycle)
                        {
                            PathSearchState levelPath = (PathSearchState)iterator2.next();
                            MapPathToOriginal(levelPath);
                            selectedPaths.add(levelPath);
                            taken++;
                        }
                    }
                    level++;
                }

                // Kept paths from all levels are sorted together again by the same mode before
                // they are added to the results.
                SortPaths(selectedPaths, _orthoDirectNonPlanarLayout.GetMinCost());
                iterator = selectedPaths.iterator();

                while (iterator.hasNext())
                {
                    PathSearchState selectedPath = (PathSearchState)iterator.next();
                    results.AddItem(selectedPath);
                }
            }
            return;
        }

        /// <summary>
        /// Returns the larger of the owner's edge values for this edge and for its twin, starting
        /// from 0, so the result is 0 when neither maps to an owner edge. Checking both lets a
        /// twin, which has no owner edge of its own, take the value of the edge it mirrors; for
        /// owner value 4, both edges of the pair yield 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetMaxEdgeValue(TSEdge edge)
        {
            if (edge != null)
            {
                int result = 0;
                TSEdge originalEdge = (TSEdge)_edgeMap.get(edge);

                if (originalEdge != null)
                {
                    result = Math.max(result, _orthoDirectNonPlanarLayout.GetEdgeValue(originalEdge));
                }
                edge = (TSEdge)_edgeMapReverse.get(edge);
                originalEdge = (TSEdge)_edgeMap.get(edge);

                if (originalEdge != null)
                {
                    result = Math.max(result, _orthoDirectNonPlanarLayout.GetEdgeValue(originalEdge));
                }
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Works like GetMaxEdgeValue but with the owner's edge limits; it feeds the mode 2 weights
        /// and the first value stored on each path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetMaxEdgeLimit(TSEdge edge)
        {
            if (edge != null)
            {
                int result = 0;
                TSEdge originalEdge = (TSEdge)_edgeMap.get(edge);

                if (originalEdge != null)
                {
                    result = Math.max(result, _orthoDirectNonPlanarLayout.GetEdgeLimit(originalEdge));
                }
                edge = (TSEdge)_edgeMapReverse.get(edge);
                originalEdge = (TSEdge)_edgeMap.get(edge);

                if (originalEdge != null)
                {
                    result = Math.max(result, _orthoDirectNonPlanarLayout.GetEdgeLimit(originalEdge));
                }
                return result;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetEdgeWeight(TSEdge edge)
        {
            return ((java.lang.Double)edge.getUtilityObject()).doubleValue();
        }

        /// <summary>
        /// Dijkstra search over out-edges from _leftBuffer using the current edge weights. Each
        /// node starts at double.MaxValue and the start at 0. The edge that last improved a node is
        /// stored as its user object. The search stops once the finish is first in the set or the
        /// set is empty, then walks the stored edges back from the finish. It returns the edges in
        /// start-to-finish order, or null when that walk does not reach the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List FindShortestPath()
        {
            TSTreeSet set = new TSTreeSet(_nodeComparer);

            Iterator iterator = _graph.nodes().iterator();

            while (iterator.hasNext())
            {
                SetNodeDistance((TSNode)iterator.next(), double.MaxValue);
            }

            SetNodeDistance(_leftBuffer, 0.0);
            set.add((object)_leftBuffer);

            // Once the finish is first in the set its distance is final, so the rest of the graph
            // is not explored.
            while (!set.isEmpty() && set.first() != (object)_rightBuffer)
            {
                TSNode node = (TSNode)set.first();
                set.remove(node);
                iterator = node.outEdges().iterator();

                while (iterator.hasNext())
                {
                    TSEdge edge = (TSEdge)iterator.next();
                    TSNode target = edge.getTargetNode();

                    if (GetNodeDistance(node) + GetEdgeWeight(edge) < GetNodeDistance(target))
                    {
                        target.setUserObject(edge);

                        // A finite distance means the node may still be in the set; it is removed
                        // before its distance changes, because the sorted set would otherwise keep
                        // it at its old position.
                        if (GetNodeDistance(target) < double.MaxValue)
                        {
                            set.remove(target);
                        }
                        SetNodeDistance(target, GetNodeDistance(node) + GetEdgeWeight(edge));
                        set.add(target);
                    }
                }
            }

            TSNode current = _rightBuffer;
            List pathEdges = new ObjectLinkedList();

            // Backtracking: GetOppositeNode steps across each node's stored edge, and the loop
            // stops at the start or at a node without a stored edge.
            while (true)
            {
                TSEdge edge = (TSEdge)current.getUserObject();

                if (edge != null)
                {
                    pathEdges.add(edge);
                }
                current = GetOppositeNode(edge, current);

                if (!(edge != null && current != _leftBuffer))
                {
                    break;
                }
            }
            // Edges were collected finish-first, so they are reversed to run from start to finish.
            Collections.reverse(pathEdges);
            return current != _leftBuffer ? null : pathEdges;
        }

        /// <summary>
        /// Adds an opposite-direction twin to the working graph for each edge the owner flags, or
        /// for all edges when the owner reports itself undirected, and links each pair both ways in
        /// _edgeMapReverse. Twins are collected first and added afterwards, so the edge list is not
        /// changed while it is iterated. Twins get no _edgeMap entry; lookups reach the owner edge
        /// through the partner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateReverseEdges()
        {
            EdgeWeights weights = (EdgeWeights)GetOwner();
            List reversibleEdges = new ObjectLinkedList();
            Iterator iterator = _graph.edges().iterator();

            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                TSEdge originalEdge = (TSEdge)_edgeMap.get(edge);

                if (weights.GetEdgeFlag(originalEdge) || weights.IsUndirected())
                {
                    reversibleEdges.add(edge);
                }
            }

            iterator = reversibleEdges.iterator();

            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                TSEdge value = _graph.addEdge(edge.getTargetNode(), edge.getSourceNode());
                _edgeMapReverse.put(edge, value);
                _edgeMapReverse.put(value, edge);
            }

            return;
        }

        /// <summary>
        /// Shrinks the working graph to edges that can lie on a start-to-finish route of at most
        /// GetStepLimit hops. With unit weights it runs a bounded search forward from the start and
        /// another backward over in-edges from the finish, giving hop distances from the start and
        /// to the finish. An edge u→v is dropped when dist(start,u) + dist(v,finish) reaches
        /// GetStepLimit, since the shortest route through it has one more edge than that sum. Edges
        /// whose sum is below GetMaxRounds are marked in _backEdges, and nodes left with fewer than
        /// two edges are removed, except the start and finish.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PruneWorkingGraph()
        {
            TSTreeSet ts = new TSTreeSet(_nodeComparer);
            Iterator iterator = _graph.nodes().iterator();

            while (iterator.hasNext())
            {
                SetNodeDistance((TSNode)iterator.next(), double.MaxValue);
            }

            iterator = _graph.edges().iterator();

            while (iterator.hasNext())
            {
                // Unit weights turn the distances below into hop counts.
                SetEdgeWeight((TSEdge)iterator.next(), 1.0);
            }

            SetNodeDistance(_leftBuffer, 0.0);
            ts.add(_leftBuffer);
            double doubleValue = 0.0;

            // The test uses the distance of the node settled last, so expansion stops soon after
            // the frontier passes GetStepLimit hops; nodes never reached keep double.MaxValue, and
            // any edge touching one is dropped below.
            while (!ts.isEmpty() && doubleValue < _orthoDirectNonPlanarLayout.GetStepLimit() + 0.5)
            {
                TSNode v = (TSNode)ts.first();
                doubleValue = ((java.lang.Double)v.getUtilityObject()).doubleValue();
                ts.remove(v);
                Iterator iterator2 = v.outEdges().iterator();

                while (iterator2.hasNext())
                {
                    TSEdge edge = (TSEdge)iterator2.next();
                    TSNode target = edge.getTargetNode();

                    if (GetNodeDistance(v) + GetEdgeWeight(edge) < GetNodeDistance(target))
                    {
                        if (GetNodeDistance(target) < double.MaxValue)
                        {
                            ts.remove(target);
                        }
                        SetNodeDistance(target, GetNodeDistance(v) + GetEdgeWeight(edge));
                        ts.add(target);
                    }
                }
            }

            // Forward distances are copied out because the backward search reuses the same utility
            // slots.
            Map distancesFromStart = new TSHashMap();
            Iterator iterator3 = _graph.nodes().iterator();

            while (iterator3.hasNext())
            {
                TSNode node = (TSNode)iterator3.next();
                distancesFromStart.put(node, new java.lang.Double(GetNodeDistance(node)));
            }

            ts = new TSTreeSet(_nodeComparer);
            iterator3 = _graph.nodes().iterator();

            while (iterator3.hasNext())
            {
                SetNodeDistance((TSNode)iterator3.next(), double.MaxValue);
            }
            SetNodeDistance(_rightBuffer, 0.0);
            ts.add(_rightBuffer);
            doubleValue = 0.0;

            // Same bounded search, starting from the finish and following in-edges, so each node's
            // utility object ends up holding its hop distance to the finish.
            while (!ts.isEmpty() && doubleValue < _orthoDirectNonPlanarLayout.GetStepLimit() + 0.5)
            {
                TSNode node = (TSNode)ts.first();
                doubleValue = ((java.lang.Double)node.getUtilityObject()).doubleValue();
                ts.remove(node);
                iterator3 = node.inEdges().iterator();

                while (iterator3.hasNext())
                {
                    TSEdge edge = (TSEdge)iterator3.next();
                    TSNode sourceNode = edge.getSourceNode();

                    if (GetNodeDistance(node) + GetEdgeWeight(edge) < GetNodeDistance(sourceNode))
                    {
                        if (GetNodeDistance(sourceNode) < double.MaxValue)
                        {
                            ts.remove(sourceNode);
                        }
                        SetNodeDistance(sourceNode, GetNodeDistance(node) + GetEdgeWeight(edge));
                        ts.add(sourceNode);
                    }
                }
            }

            List edgesToRemove = new ObjectLinkedList();
            Iterator edgeIterator = _graph.edges().iterator();

            while (edgeIterator.hasNext())
            {
                TSEdge edge = (TSEdge)edgeIterator.next();

                // Example with GetStepLimit 4: an edge from a node 1 hop from the start to a node
                // 2 hops from the finish has sum 3 and stays, as part of a 4-edge route. A sum of
                // 4 would mean at least 5 edges, so that edge goes.
                if (((java.lang.Double)distancesFromStart.get(edge.getSourceNode())).doubleValue() + ((java.lang.Double)edge.getTargetNode().getUtilityObject()).doubleValue() >= _orthoDirectNonPlanarLayout.GetStepLimit())
                {
                    edgesToRemove.add(edge);
                }
                else
                {
                    // With GetMaxRounds 3, an edge with sum 2 lies on a 3-edge route and is
                    // marked; an edge with sum 3 is not.
                    if (((java.lang.Double)distancesFromStart.get(edge.getSourceNode())).doubleValue() + ((java.lang.Double)edge.getTargetNode().getUtilityObject()).doubleValue() < _orthoDirectNonPlanarLayout.GetMaxRounds())
                    {
                        _backEdges.add(edge);
                    }
                }
            }

            // Edges are removed after the scan, so the edge list is not changed while it is
            // iterated.
            edgeIterator = edgesToRemove.iterator();

            while (edgeIterator.hasNext())
            {
                TSEdge edge = (TSEdge)edgeIterator.next();
                _graph.remove(edge);
            }

            List nodesToRemove = new TSArrayList();
            Iterator nodeIterator = _graph.nodes().iterator();

            while (nodeIterator.hasNext())
            {
                TSNode node = (TSNode)nodeIterator.next();
                // One pass: degrees are read before any of these node removals take place.
                if (node.degree() < 2 && node != _leftBuffer && node != _rightBuffer)
                {
                    nodesToRemove.add(node);
                }
            }

            nodeIterator = nodesToRemove.iterator();

            while (nodeIterator.hasNext())
            {
                TSNode node = (TSNode)nodeIterator.next();
                _graph.remove(node);
            }
            return;
        }

        /// <summary>
        /// Adds three reference lengths to each edge marked in PruneWorkingGraph; weight 2 with ref
        /// 1.5 gives 6.5. An edge can be marked and still lose an end node in the node pruning
        /// step, so edges that are no longer connected are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PenalizeBackEdges()
        {
            Iterator iterator = _backEdges.iterator();

            while (iterator.hasNext())
            {
                TSEdge edge = (TSEdge)iterator.next();
                if (edge.isConnected())
                {
                    SetEdgeWeight(edge, GetEdgeWeight(edge) * 1.0 + _referenceLength * 3.0);
                }
            }
            return;
        }

        /// <summary>
        /// Creates the maps and the marked-edge list; Compute replaces the maps only when they are
        /// null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EdgeFlowRouter()
        {
            _edgeMap = (Map)new TSHashMap();
            _invNodeMap = (Map)new TSHashMap();
            _nodeMap = (Map)new TSHashMap();
            _edgeMapInv = (Map)new TSHashMap();
            _edgeMapReverse = (Map)new TSHashMap();
            _backEdges = (List)new ObjectLinkedList();
        }

        /// <summary>
        /// Checks the owner's setup and returns 0 when every check passes, otherwise the code of
        /// the first check that fails. It needs an owner and a parent owner, and start and finish
        /// nodes that belong to the owner's graph. It also needs 0 &lt;= GetMaxRounds &lt;=
        /// GetStepLimit, a non-negative GetThreshold and a GetMinCost of 0, 1 or 2. Node values,
        /// edge values and edge limits must all be non-negative, and negative node values and
        /// negative edge values share one code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int GetStatus()
        {
            int status = 0;
            EdgeWeights weights = (EdgeWeights)GetOwner();
            ItemCollection results = (ItemCollection)GetParentOwner();
            PrinoVan prinovan = (weights != null) ? weights.GetGraph() : null;

            if (weights == null)
            {
                status = 1;
            }
            else
            {
                if (results == null)
                {
                    status = 3;
                }
                else
                {
                    if (weights.GetStartNode() == null)
                    {
                        status = 8;
                    }
                    else
                    {
                        if (weights.GetFinishNode() == null)
                        {
                            status = 9;
                        }
                        else
                        {
                            if (weights.GetStartNode().getOwnerGraph() != prinovan)
                            {
                                status = 5;
                            }
                            else
                            {
                                if (weights.GetFinishNode().getOwnerGraph() != prinovan)
                                {
                                    status = 6;
                                }
                                else
                                {
                                    if (weights.GetMaxRounds() < 0)
                                    {
                                        status = 31;
                                    }
                                    else
                                    {
                                        if (weights.GetMaxRounds() > weights.GetStepLimit())
                                        {
                                            status = 32;
                                        }
                                        else
                                        {
                                            if (weights.GetThreshold() < 0)
                                            {
                                                status = 33;
                                            }
                                            else
                                            {
                                                if (weights.GetMinCost() != 0 && weights.GetMinCost() != 1 && weights.GetMinCost() != 2)
                                                {
                                                    status = 34;
                                                }
                                                else
                                                {
                                                    if (status == 0)
                                                    {
                                                        Iterator iterat_for_node = prinovan.nodes().iterator();

                                                        TSNode node;
                                                        int node_deg;
                                                        while (iterat_for_node.hasNext())
                                                        {
                                                            node = (TSNode)iterat_for_node.next();
                                                            node_deg = weights.GetNodeValue(node);

                                                            if (node_deg < 0)
                                                            {
                                                                status = 17;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    if (status == 0)
                                                    {
                                                        Iterator iterat_for_edge = prinovan.edges().iterator();

                                                        while (iterat_for_edge.hasNext())
                                                        {
                                                            TSEdge edge = (TSEdge)iterat_for_edge.next();
                                                            int edge_deg = weights.GetEdgeValue(edge);

                                                            if (edge_deg < 0)
                                                            {
                                                                status = 17;
                                                                break;
                                                            }
                                                            int edge_wt = weights.GetEdgeLimit(edge);

                                                            if (edge_wt < 0)
                                                            {
                                                                status = 29;
                                                                break;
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
            }
            return status;
        }

        /// <summary>
        /// Empties the results collection, so a run reports only the paths it finds itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Prepare()
        {
            ((ItemCollection)GetParentOwner()).ClearItems();
        }

        /// <summary>
        /// Builds and prunes the working graph, runs four search rounds and stores the results; it
        /// always returns 0. Owner nodes and edges are copied one for one, and both directions of
        /// each copy are recorded in the maps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int Compute()
        {
            _orthoDirectNonPlanarLayout = (EdgeWeights)GetOwner();
            _graph = new PrinoVan();

            // A map is replaced only when it is null or empty; otherwise the new entries are added
            // to it.
            if (_nodeMap == null || _nodeMap.isEmpty())
            {
                _nodeMap = (Map)new TSHashMap(GetGraph().numberOfNodes());
            }

            if (_invNodeMap == null || _invNodeMap.isEmpty())
            {
                _invNodeMap = (Map)new TSHashMap(GetGraph().numberOfNodes());
            }
            Iterator iterator1 = _orthoDirectNonPlanarLayout.GetGraph().nodes().iterator();

            while (iterator1.hasNext())
            {
                TSNode node1 = (TSNode)iterator1.next();
                TSNode node2 = _graph.addNode();
                _nodeMap.put(node2, node1);
                _invNodeMap.put(node1, node2);
            }

            if (_edgeMap == null || _edgeMap.isEmpty())
            {
                _edgeMap = (Map)new TSHashMap(GetGraph().numberOfEdges());
            }

            if (_edgeMapInv == null || _edgeMapInv.isEmpty())
            {
                _edgeMapInv = (Map)new TSHashMap(GetGraph().numberOfEdges());
            }
            Iterator iterator2 = _orthoDirectNonPlanarLayout.GetGraph().edges().iterator();

            while (iterator2.hasNext())
            {
                TSEdge edge = (TSEdge)iterator2.next();
                // Endpoints are found through _invNodeMap, so the node copies have to exist before
                // the edge copies are made.
                TSEdge edge2 = _graph.addEdge((TSNode)_invNodeMap.get(edge.getSourceNode()), (TSNode)_invNodeMap.get(edge.getTargetNode()));
                _edgeMap.put(edge2, edge);
                _edgeMapInv.put(edge, edge2);
            }

            _leftBuffer = (TSNode)_invNodeMap.get(_orthoDirectNonPlanarLayout.GetStartNode());
            _rightBuffer = (TSNode)_invNodeMap.get(_orthoDirectNonPlanarLayout.GetFinishNode());
            // Twins must exist before pruning so the hop searches can use them, and the rounds
            // below then work only on the pruned graph.
            CreateReverseEdges();
            PruneWorkingGraph();

            TSArrayList.InitializeStatics();
            _chosenPaths = (List)new TSArrayList(_orthoDirectNonPlanarLayout.GetThreshold());

            ObjectHashSet.InitializeClass();
            _pathSet = (Set)new ObjectHashSet(_orthoDirectNonPlanarLayout.GetThreshold());

            // Becomes 1 once any round has found a path and then stays 1; it is passed to
            // StoreResults as the dirty flag.
            int cuttingLevel = 0;
            int noRuns = 4;

            // Each of the four rounds starts from freshly reset weights and its own seed, so the
            // rounds differ from each other while each one repeats exactly across runs.
            int currentRun;
            for (currentRun = 0; currentRun < noRuns; currentRun++)
            {
                // Order matters: the reset weights define the reference length, which then scales
                // the offset, the marked-edge penalty and the jitter.
                InitializeEdgeWeights(_orthoDirectNonPlanarLayout.GetMinCost());

                ComputeReferenceLength();
                OffsetEdgeWeights();
                PenalizeBackEdges();

                Random rand = new Random(currentRun);

                Iterator iterator5 = _graph.edges().iterator();

                while (iterator5.hasNext())
                {
                    TSEdge edge = (TSEdge)iterator5.next();
                    // Jitter of up to 1.5 reference lengths per edge makes equally weighted routes
                    // differ between rounds; with ref 2, an edge gains between 0 and 3.
                    SetEdgeWeight(edge, GetEdgeWeight(edge) + _referenceLength * 1.5 * rand.nextDouble());
                }

                // Search budget for this round: 100 plus the smaller of
                // GetThreshold*(GetStepLimit-GetMaxRounds+1) and edges*sqrt(edges); the integer
                // 3*x/3 equals x. Example: threshold 5, step limit 6, max rounds 3 and 16 edges
                // give min(20, 64) = 20, so num is 120.
                int num = IKVM.Runtime.ByteCodeHelper.d2i(100.0 + Math.min((double)(3 * _orthoDirectNonPlanarLayout.GetThreshold() * (_orthoDirectNonPlanarLayout.GetStepLimit() - _orthoDirectNonPlanarLayout.GetMaxRounds() + 1) / 3), _graph.numberOfEdges() * Math.sqrt((double)_graph.edges().size())));

                int numsucc = 0;
                int run = 0;

                // Searches run in batches of 250, and a new batch starts only if enough paths in
                // the last one were new.
                int attemptLimit = 250;
                int attempts = 0;
                List pathEdges = FindShortestPath();

                cuttingLevel = ((cuttingLevel != 0 || (pathEdges != null)) ? 1 : 0);

                if (cuttingLevel != 0)
                {
                    int phase = 1;

                    for (; ; )
                    {
                        // Checked only between batches: a batch always makes all its attempts, so
                        // run can pass num by up to 249. A path longer than GetStepLimit only ends
                        // the round at the next check.
                        if (pathEdges.size() <= _orthoDirectNonPlanarLayout.GetStepLimit() && run < num)
                        {
                            if (phase == 0)
                            {
                                break;
                            }
                            while (attemptLimit > attempts)
                            {
                                PathSearchState path = new PathSearchState();
                                path.Entries(pathEdges);

                                // The first value sums the pair-wise largest edge limits. The
                                // second sums the pair-wise largest edge values plus the cost of
                                // each node entered, except the finish. Example: two edges with
                                // values 2 and 3 through a middle node of cost 4 give 2+4+3 = 9.
                                int paths_nesting_degree = 0;
                                int paths_cycle_degree = 0;

                                Iterator edge_iter = pathEdges.iterator();

                                while (edge_iter.hasNext())
                                {
                                    TSEdge graphEdge = (TSEdge)edge_iter.next();
                                    paths_nesting_degree += GetMaxEdgeLimit(graphEdge);
                                    paths_cycle_degree += GetMaxEdgeValue(graphEdge);

                                    if (graphEdge.getTargetNode() != _rightBuffer)
                                    {
                                        paths_cycle_degree += GetNodeCost(graphEdge.getTargetNode());
                                    }
                                }
                                path.FirstValue(paths_nesting_degree);
                                path.SecondValue(paths_cycle_degree);

                                if (AddPath(path))
                                {
                                    numsucc++;
                                }
                                // Duplicates are penalised and counted as attempts too, so finding
                                // a path again still pushes the next search elsewhere; the penalty
                                // works on working-graph edges, which is why mapping waits until
                                // StoreResults.
                                PenalizePath(path, currentRun);
                                pathEdges = FindShortestPath();
                                run++;
                                attempts++;
                            }
                            double acceptDestQuota;
                            if (currentRun == 0)
                            {
                                acceptDestQuota = 0.25;
                            }
                            else
                            {
                                acceptDestQuota = 0.4;
                            }

                            // A batch continues only with at least 63 new paths in round 0
                            // (250*0.25 = 62.5) or at least 100 in later rounds (250*0.4);
                            // otherwise phase 0 ends the round at the next check.
                            if (attemptLimit * acceptDestQuota > numsucc)
                            {
                                phase = 0;
                            }
                            else
                            {
                                attempts = 0;
                                numsucc = 0;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // Results are stored once, after all four rounds.
            StoreResults(cuttingLevel != 0);
            return 0;
        }

        /// <summary>
        /// Returns a new DisconnectedGraphData on every call; nothing else in this class reads it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override DisconnectedGraphData CreateContext()
        {
            return new DisconnectedGraphData();
        }

        /// <summary>
        /// Both comparers are created once and shared by every instance.
        /// </summary>
        static EdgeFlowRouter()
        {
            _pathComparer = new ItemWeightComparer();
            _nodeComparer = new NodeUtilityComparer();
        }

        /// <summary>
        /// Set key under which two paths are equal when they list the same edge objects in the same
        /// order. The hash is computed once, from the edges the path holds when the key is built.
        /// </summary>
        internal class EdgeSetKey : java.lang.Object
        {
            private int _hashcode;
            private PathSearchState _path;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public EdgeSetKey(PathSearchState path)
            {
                _path = path;
                _hashcode = ComputeHashCode();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private int ComputeHashCode()
            {
                // Starts from the edge count and XORs in each edge's hash. XOR ignores order, so
                // reordered paths share a hash but equals still tells them apart. Example: a count
                // of 2 and edge hashes 5 and 3 give 2^5^3 = 4.
                int hash = _path.EntryCount();
                Iterator iterator = _path.Entries().iterator();

                while (iterator.hasNext())
                {
                    TSEdge obj = (TSEdge)iterator.next();
                    hash ^= java.lang.Object.instancehelper_hashCode((object)obj);
                }

                return hash;
            }

            public override int hashCode()
            {
                return _hashcode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool equals(object obj)
            {
                bool result;

                if (obj is EdgeSetKey)
                {
                    EdgeSetKey other = (EdgeSetKey)obj;
                    int same = 1;

                    // Paths of different length are unequal at once; otherwise edges are compared
                    // pairwise by reference, and the loop stops at the first mismatch.
                    if (_path.EntryCount() != other._path.EntryCount())
                    {
                        same = 0;
                    }
                    else
                    {
                        Iterator iterator = _path.Entries().iterator();
                        Iterator iterator2 = other._path.Entries().iterator();

                        while (same != 0 && iterator.hasNext())
                        {
                            TSEdge edge = (TSEdge)iterator.next();
                            TSEdge otherEdge = (TSEdge)iterator2.next();
                            same = ((edge == otherEdge) ? 1 : 0);
                        }
                    }
                    result = (same != 0);
                }
                else
                {
                    result = false;
                }

                return result;
            }
        }
    }
}
