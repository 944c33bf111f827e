/*
 * Execute takes a SweepValueStore as input and returns the adjusted EdgeNodeValues. Node values
 * start from the store's node values and edge values from its left edge values. The graph is split
 * into strongly connected groups, and the edges between groups are temporarily removed from the
 * input graph. Inside each group, a separate layout graph grows a tree that fixes each node's
 * value as its parent's value plus the edge value. A violated edge is repaired either by
 * reparenting its target or, when the edge closes a cycle, by lowering edge values toward the
 * right edge values. Afterwards the removed edges are reinserted and whole groups are shifted
 * forward.
 */
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    /// <summary>
    /// Balances the node and edge values of a graph so that every edge value
    /// stays within its limit, spreading any surplus along the tree paths of
    /// each strongly connected group and shifting the groups apart afterwards.
    /// </summary>
    public class SlackBalancer : GraphOwnerBase
    {

        #region Public methods

        public SlackBalancer()
        {
        }

        #endregion

        #region Private  methods

        #region Pack components

        /// <summary>
        /// Builds an auxiliary graph with one node per group and one edge per
        /// edge that connects two different groups.
        /// </summary>
        private PrinoVan buildGroupGraph()
        {
            TSServiceInterruptHelper.isInterrupted();
            PrinoVan graphCopy = new PrinoVan();
            // Sized by the node count because every graph node becomes a key, mapped to the node
            // that stands for its group.
            TSHashMap groupToGroupCopy = new TSHashMap(GetGraph().numberOfNodes());
            // This countdown is shared by both loops. The interrupt helper is polled once it drops
            // below zero, which is roughly every thousand steps.
            int count = 1000;
            //Create a new node for each group and maps it to the group
            Iterator groupIter = components.GetGroups().iterator();
            while (groupIter.hasNext())
            {
                List group = (List)groupIter.next();
                TSNode groupCopy = graphCopy.addNode();
                // The group's node list becomes the user object, so that shiftGroups can reach the
                // members from the group node.
                groupCopy.setUserObject(group);
                Iterator nodeIter = group.iterator();
                while (nodeIter.hasNext())
                {
                    //Map every node in the group to the same copy node
                    groupToGroupCopy.put(nodeIter.next(), groupCopy);
                    if (count < 0)
                    {
                        TSServiceInterruptHelper.isInterrupted();
                        count = 1000;
                    }
                    count--;
                }
            }

            // Only the edges between groups are copied, so the group graph has no self loops. It
            // can have parallel edges when several edges join the same two groups.
            Iterator edgeIter = removedEdges.iterator();
            while (edgeIter.hasNext())
            {
                TSEdge edge = (TSEdge)edgeIter.next();
                // copy edge from one group to another
                graphCopy.addEdge((TSNode)groupToGroupCopy.get(edge.getSourceNode()), (TSNode)groupToGroupCopy.get(edge.getTargetNode()));
                if (count < 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    count = 1000;
                }
                count--;
            }
            return graphCopy;
        }

        /// <summary>
        /// Shifts the nodes of every group, in the order given by the group graph,
        /// so that no incoming edge ends before its source value plus its edge value.
        /// </summary>
        private void shiftGroups()
        {
            // This depends on removedEdges having been filled by removeInterGroupEdges. Those
            // edges must also be back in the graph, because the gap loop below reads
            // node.inEdges().
            PrinoVan groupGraph = buildGroupGraph();
            LayoutPipeline2 traversal = new LayoutPipeline2();
            GraphNodeSource source = new GraphNodeSource(groupGraph);
            NodeOrdering ordering = new NodeOrdering(groupGraph.numberOfNodes());
            traversal.SetSource(source);
            traversal.SetSink(ordering);
            traversal.Run();
            // Groups are visited in the order NodeOrdering produced. Each shift reads source
            // values as they stand at that moment, so a source group that is shifted later is not
            // reflected here.
            Iterator groupIter = ordering.GetNodeList().iterator();
            while (groupIter.hasNext())
            {
                TSNode groupNode = (TSNode)groupIter.next();
                List group = (List)groupNode.getUserObject();
                // The shift is the largest gap over all in-edges and never goes below 0, so groups
                // only move forward. Example: a source at 5 with edge value 3 into a node at 6
                // gives a gap of 2.
                double shift = 0;
                Iterator nodeIter = group.iterator();
                while (nodeIter.hasNext())
                {
                    TSNode node = (TSNode)nodeIter.next();
                    Iterator edgeIter = node.inEdges().iterator();
                    while (edgeIter.hasNext())
                    {
                        TSEdge inEdge = (TSEdge)edgeIter.next();
                        double gap = widths.GetNodeValue(inEdge.getSourceNode()) + widths.GetEdgeValue(inEdge) - widths.GetNodeValue(node);
                        if (gap > shift)
                        {
                            shift = gap;
                        }
                    }
                }
                // The whole group moves by one amount, so the value differences inside the group
                // stay as balancing left them.
                nodeIter = group.iterator();
                while (nodeIter.hasNext())
                {
                    TSNode node = (TSNode)nodeIter.next();
                    widths.SetNodeValue(node, widths.GetNodeValue(node) + shift);
                }
            }
        }

        /// <summary>
        /// Returns the node followed by all nodes reachable from it in the layout graph,
        /// or null when the target node is the source node or is reachable from it.
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="targetNode"></param>
        private List calculateNodeLevel(TSNode sourceNode, TSNode targetNode)
        {
            // A node counts as reachable from itself, so a self loop is handled as a cycle.
            if (targetNode == sourceNode)
            {
                return null;
            }
            // Breadth-first walk of the layout tree below sourceNode. nodesMap maps each graph
            // node to its layout node, and each layout edge's target carries the graph node as its
            // user object.
            List stack = ((TSNode)nodesMap.get(sourceNode)).outEdges();
            TSArrayList newOutEdges;
            if (!stack.isEmpty())
            {
                newOutEdges = new TSArrayList();
                Iterator it = stack.iterator();
                newOutEdges.add(sourceNode);
                while (it.hasNext())
                {
                    TSEdge edge = (TSEdge)it.next();
                    TSNode newTarget = (TSNode)edge.getTargetNode().getUserObject();
                    if (newTarget == targetNode)
                    {
                        return null;
                    }
                    newOutEdges.add(newTarget);
                }
                // Index 0 is sourceNode, whose children were just added, so the scan starts at 1.
                // The list grows while it is scanned, so it keeps parents ahead of their children.
                for (int index = 1; index < newOutEdges.size(); index++)
                {
                    TSNode currNode = (TSNode)newOutEdges.get(index);
                    TSNode layoutNode = (TSNode)nodesMap.get(currNode);
                    List list = layoutNode.outEdges();
                    if (!list.isEmpty())
                    {
                        it = list.iterator();
                        while (it.hasNext())
                        {
                            TSEdge edge = (TSEdge)it.next();
                            TSNode newTarget = (TSNode)edge.getTargetNode().getUserObject();
                            if (newTarget == targetNode)
                            {
                                return null;
                            }
                            newOutEdges.add(newTarget);
                        }
                    }
                }
            }
            else
            {
                // A node with no tree children yields a list holding only itself.
                newOutEdges = new TSArrayList(1);
                newOutEdges.add(sourceNode);
            }
            return newOutEdges;
        }

        /// <summary>
        /// Returns the node followed by all its descendants in the layout graph.
        /// </summary>
        private List collectDescendants(TSNode root)
        {
            TSArrayList result = new TSArrayList();
            result.add(root);
            // The list is also the breadth-first queue, so parents always come before their
            // children. updateBabies depends on this when it recomputes values in list order.
            for (int index = 0; index < result.size(); index++)
            {
                TSNode currNode = (TSNode)result.get(index);
                TSNode layoutNode = (TSNode)nodesMap.get(currNode);
                if (layoutNode.outDegree() > 0)
                {
                    Iterator it = layoutNode.outEdges().iterator();
                    while (it.hasNext())
                    {
                        TSEdge edge = (TSEdge)it.next();
                        result.add(edge.getTargetNode().getUserObject());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For every edge whose target lies before its source plus the edge value,
        /// either moves the target subtree under the source or balances the path
        /// between both ends.
        /// </summary>
        /// <param name="babies"></param>
        private void addBabyEdges(List babies)
        {
            Iterator it = babies.iterator();
            while (it.hasNext())
            {
                TSEdge edge = (TSEdge)it.next();
                double currSize = widths.GetEdgeValue(edge);
                double sourceLocalCenterX = widths.GetNodeValue(edge.getSourceNode());
                double targetLocalCenterX = widths.GetNodeValue(edge.getTargetNode());
                // Example: a source at 10 with edge value 4 against a target at 12 gives 14 > 12,
                // so the edge is violated. Equality counts as satisfied.
                if (sourceLocalCenterX + currSize > targetLocalCenterX)
                {
                    // The arguments are swapped on purpose: this asks whether the edge's source
                    // lies in the tree below its target. If it does, the result is null and the
                    // edge closes a cycle. Otherwise, store holds the target and its subtree,
                    // ready to move.
                    List store = calculateNodeLevel(edge.getTargetNode(), edge.getSourceNode());
                    if (store == null)
                    {
                        updateBabies(edge);
                    }
                    else
                    {
                        updateBabies(edge, store);
                    }
                }

            }
        }

        /// <summary>
        /// Makes the edge the tree edge of its target in the layout graph and
        /// recomputes the values of the moved nodes.
        /// </summary>
        private void updateBabies(TSEdge edge, List store)
        {
            TSNode source = (TSNode)nodesMap.get(edge.getSourceNode());
            TSNode target = (TSNode)nodesMap.get(edge.getTargetNode());
            // The old tree edge is dropped first so that each layout node keeps at most one
            // in-edge, which the single-edge inEdge() lookups depend on.
            if (target.inDegree() != 0)
            {
                layoutGraph.remove(target.inEdge());
            }
            TSEdge newEdge = layoutGraph.addEdge(source, target);
            // The layout edge keeps the graph edge, so that the edge's value can later be read
            // through it.
            newEdge.setUserObject(edge);
            // store lists the target before its descendants, so each parent is updated before its
            // children. Example: a parent at 14 with tree edge value 2 puts the child at 16.
            Iterator it = store.iterator();
            while (it.hasNext())
            {
                TSNode node = (TSNode)it.next();
                TSNode n = (TSNode)nodesMap.get(node);
                TSEdge e = (TSEdge)n.inEdge().getUserObject();
                TSNode source1 = e.getSourceNode();
                double currSize = widths.GetNodeValue(source1);
                double currWidth = widths.GetEdgeValue(e);
                widths.SetNodeValue(node, currSize + currWidth);
            }
            // Moved nodes are queued again so that balanceEdges re-checks their out-edges.
            pendingNodes.EnqueueAll(store);
        }

        /// <summary>
        /// The edge closes a cycle in the layout graph: shortens the edges on the
        /// tree path between its ends toward their limits and moves the affected subtree.
        /// </summary>
        private void updateBabies(TSEdge edge)
        {
            TSServiceInterruptHelper.isInterrupted();
            TSNode source = (TSNode)nodesMap.get(edge.getSourceNode());
            TSNode target = (TSNode)nodesMap.get(edge.getTargetNode());
            // slack sums the right edge values and length sums the current edge values around the
            // cycle. The cycle is the closing edge plus the tree path from the target down to the
            // source.
            double slack = sweepValues.GetRightEdgeValue(edge);
            double length = widths.GetEdgeValue(edge);
            NodeList path = new NodeList();
            path.add(edge);
            TSNode current = source;
            // The target is an ancestor of the source here, because calculateNodeLevel found the
            // source below it. Walking up the single in-edges therefore reaches it. For a self
            // loop, the walk does not run at all.
            while (current != target)
            {
                TSEdge pathEdge = (TSEdge)current.inEdge().getUserObject();
                slack += sweepValues.GetRightEdgeValue(pathEdge);
                length += widths.GetEdgeValue(pathEdge);
                // addFirst builds the path from the target downward, leaving the closing edge
                // last.
                path.addFirst(pathEdge);
                current = current.inEdge().getSourceNode();
            }
            TSNode shiftRoot = null;
            // Tolerance is -0.01, so a slack sum of -0.005 still takes this branch. This branch
            // only clamps edges that are above their right value down to that value.
            if (slack >= Tolerance)
            {
                Iterator it = path.iterator();
                while (it.hasNext())
                {
                    TSEdge pathEdge = (TSEdge)it.next();
                    double currWidth = widths.GetEdgeValue(pathEdge);
                    double limit = sweepValues.GetRightEdgeValue(pathEdge);
                    if (limit < currWidth)
                    {
                        widths.SetEdgeValue(pathEdge, limit);
                        // The closing edge is not a tree edge, so only a clamped tree edge can set
                        // the subtree to recompute. The first clamped edge is the highest on the
                        // path, and its subtree contains those of the later ones.
                        if (shiftRoot == null && pathEdge != path.getLast())
                        {
                            shiftRoot = pathEdge.getTargetNode();
                        }
                    }
                }
            }
            else if (length > 0)
            {
                // The length check skips cycles whose current edge values sum to 0 or less.
                distributeSlack(path, length, slack);
                // A path of size 1 holds only the closing edge, which means a self loop, so there
                // is no subtree to move.
                if (path.size() > 1)
                {
                    shiftRoot = ((TSEdge)path.getFirst()).getTargetNode();
                }
            }
            if (shiftRoot != null)
            {
                // Values are recomputed top-down as the parent's value plus the tree edge value.
                // The nodes are then queued so that their in-edges are checked again.
                List descendants = collectDescendants(shiftRoot);
                Iterator it = descendants.iterator();
                while (it.hasNext())
                {
                    TSNode node = (TSNode)it.next();
                    current = (TSNode)nodesMap.get(node);
                    TSEdge inEdge = (TSEdge)current.inEdge().getUserObject();
                    widths.SetNodeValue(node, widths.GetNodeValue(inEdge.getSourceNode()) + widths.GetEdgeValue(inEdge));
                }
                shiftedNodes.EnqueueAll(descendants);
            }
        }

        /// <summary>
        /// Lowers the edges with the largest excess over their limit first, until
        /// the requested amount is covered, and spreads the rest evenly among them.
        /// </summary>
        private void distributeSlack(List path, double demand, double slack)
        {
            // Excess is the current edge value minus the right edge value. It can be negative.
            TSHashMap excess = new TSHashMap(path.size());
            Iterator it = path.iterator();
            while (it.hasNext())
            {
                TSEdge edge = (TSEdge)it.next();
                double limit = sweepValues.GetRightEdgeValue(edge);
                double currWidth = widths.GetEdgeValue(edge);
                excess.put(edge, new java.lang.Double(currWidth - limit));
            }
            TSArrayList sorted = new TSArrayList(path);
            TSSort.sort(sorted, new DescendingWeightComparer(this, excess));
            // demand starts as the summed current values minus one thirtieth of the summed right
            // values. It is the total amount to take off the adjusted edges.
            demand -= slack / 30d;
            Iterator sortedIter = sorted.iterator();
            TSEdge candidate = (TSEdge)sortedIter.next();
            int count = 0;
            double total = 0;
            // Example in sorted order, with excesses 6 and 5 and demand 4. After the first edge,
            // total is 6 and share is 2, which is below 5, so the second edge joins. total becomes
            // 11 and share 3.5, and both edges are set to their right value plus 3.5, cutting 2.5
            // and 1.5, which together make 4.
            while (candidate != null)
            {
                count++;
                total += ((java.lang.Double)excess.get(candidate)).doubleValue();
                if (total >= demand)
                {
                    double share = (total - demand) / count;
                    TSEdge next = null;
                    double nextExcess = 0;
                    if (sortedIter.hasNext())
                    {
                        next = (TSEdge)sortedIter.next();
                        nextExcess = ((java.lang.Double)excess.get(next)).doubleValue();
                    }
                    // An edge whose excess is still above the shared level joins the set.
                    // Otherwise every edge up to the candidate is set to its right value plus
                    // share, and the loop ends.
                    if (next != null && share < nextExcess)
                    {
                        candidate = next;
                    }
                    else
                    {
                        Iterator adjustIter = sorted.iterator();
                        TSEdge edge;
                        do
                        {
                            edge = (TSEdge)adjustIter.next();
                            widths.SetEdgeValue(edge, sweepValues.GetRightEdgeValue(edge) + share);
                        } while (edge != candidate);
                        candidate = null;
                    }
                }
                else
                {
                    candidate = (TSEdge)sortedIter.next();
                }
            }
        }

        private void initializeValues()
        {
            TSServiceInterruptHelper.isInterrupted();
            // This must run before balancing, which reads and overwrites these starting values.
            Iterator it = GetGraph().nodes().iterator();
            while (it.hasNext())
            {
                TSNode node = (TSNode)it.next();
                widths.SetNodeValue(node, sweepValues.GetNodeValue(node));
            }
            it = GetGraph().edges().iterator();
            while (it.hasNext())
            {
                TSEdge edge = (TSEdge)it.next();
                widths.SetEdgeValue(edge, sweepValues.GetLeftEdgeValue(edge));
            }
        }

        private void computeGroup()
        {
            // The groups are the strongly connected components. The output is read as a
            // GroupIndexMap, which gives both the group index of each node and the group lists.
            StronglyConnectedComponents scc = new StronglyConnectedComponents();
            GraphHolder2 holder = new GraphHolder2();
            holder.SetGraph(GetGraph());
            scc.Initialize(holder);
            scc.RunStep();
            components = (GroupIndexMap)scc.GetOutput();
        }

        /// <summary>
        /// Removes every edge that connects two different groups and keeps it
        /// in <see cref="removedEdges"/>.
        /// </summary>
        private void removeInterGroupEdges()
        {
            TSServiceInterruptHelper.isInterrupted();
            removedEdges = new NodeList();
            // The loop works on a copy of the edge list, because edges are removed from the graph
            // inside it.
            NodeList edges = new NodeList(GetGraph().edges());
            Iterator it = edges.iterator();
            while (it.hasNext())
            {
                TSEdge edge = (TSEdge)it.next();
                if (components.GetGroupIndex(edge.getSourceNode()) != components.GetGroupIndex(edge.getTargetNode()))
                {
                    // The edges are taken out of the input graph itself, so during balancing every
                    // remaining edge lies within one group.
                    GetGraph().remove(edge);
                    removedEdges.add(edge);
                }
            }
        }

        private void restoreInterGroupEdges()
        {
            TSServiceInterruptHelper.isInterrupted();
            Iterator it = removedEdges.iterator();
            while (it.hasNext())
            {
                GetGraph().insert((TSEdge)it.next());
            }
        }

        private void balanceEdges()
        {
            createLayoutGraph();
            // Every node starts as pending. The layout graph has no edges yet, so each node is a
            // one-node tree.
            pendingNodes = new UniqueQueue(GetGraph().nodes());
            shiftedNodes = new UniqueQueue();
            // Out-edges of pending nodes are checked first. In-edges of shifted nodes, whose
            // values were recomputed after a cycle was cut, are checked only when no pending node
            // remains. The loop ends when both queues are empty.
            while (!(pendingNodes.IsEmpty() && shiftedNodes.IsEmpty()))
            {
                List edges;
                if (!pendingNodes.IsEmpty())
                {
                    edges = ((TSNode)pendingNodes.Dequeue()).outEdges();
                }
                else
                {
                    edges = ((TSNode)shiftedNodes.Dequeue()).inEdges();
                }
                addBabyEdges(edges);
            }
        }

        /// <summary>
        /// Creates the layout graph with one node per graph node; its edges form the
        /// tree along which node values are derived.
        /// </summary>
        private void createLayoutGraph()
        {
            // Each layout node carries its graph node as its user object, and nodesMap gives the
            // reverse lookup.
            layoutGraph = new PrinoVan();
            nodesMap = new TSHashMap(GetGraph().numberOfNodes());
            Iterator it = GetGraph().nodes().iterator();
            while (it.hasNext())
            {
                TSNode node = (TSNode)it.next();
                TSNode layoutNode = layoutGraph.addNode();
                layoutNode.setUserObject(node);
                nodesMap.put(node, layoutNode);
            }
        }

        #endregion
        #endregion

        protected internal override void Execute()
        {
            TSServiceInterruptHelper.isInterrupted();
            // The input must be a SweepValueStore. Its node values, left edge values and right
            // edge values are all read.
            sweepValues = (SweepValueStore)GetInput();
            widths = new EdgeNodeValues(GetGraph().numberOfNodes(), GetGraph().numberOfEdges());
            initializeValues();
            computeGroup();
            // The order matters: groups are computed before edges are removed, balancing sees only
            // the edges within groups, and the edges are reinserted before shiftGroups reads
            // in-edges.
            removeInterGroupEdges();
            balanceEdges();
            restoreInterGroupEdges();
            shiftGroups();
            SetOutput(widths);
        }

        #region PrivateFields
        /// <summary>
        /// Node values seed the output, left edge values seed the edge values, and right edge
        /// values serve as the limits that cuts aim for.
        /// </summary>
        private SweepValueStore sweepValues;
        private EdgeNodeValues widths;
        /// <summary>
        /// Strongly connected groups, as set by computeGroup.
        /// </summary>
        private GroupIndexMap components;
        /// <summary>
        /// Edges between groups, kept out of the graph from removeInterGroupEdges until
        /// restoreInterGroupEdges.
        /// </summary>
        private List removedEdges;
        /// <summary>
        /// A tree over the graph's nodes, in which each node has at most one in-edge. That edge's
        /// user object is the graph edge that defines the node's value.
        /// </summary>
        private PrinoVan layoutGraph;
        private Map nodesMap;
        /// <summary>
        /// Nodes whose out-edges still need checking.
        /// </summary>
        private UniqueQueue pendingNodes;
        /// <summary>
        /// Nodes recomputed after a cycle cut, whose in-edges still need checking.
        /// </summary>
        private UniqueQueue shiftedNodes;
        private const double Tolerance = -0.01;
        #endregion
    }
}
