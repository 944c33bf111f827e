/*
 * Builds the constraint data for a compaction pass and decides a direction for each node. Real
 * nodes are numbered first, then two dummies per edge at nodeCount + 2 * edge and the next index,
 * then cluster nodes after those. BuildLayerIndex groups nodes by layer, BuildAdjacencyLists
 * groups same-rank edges by owner, and CountConstraintEdges hands ComponentLabeler a graph of edge
 * chains, groups, chains and shared clusters. CollectSpacingEdges and the two pair-constraint
 * methods emit constraints only between nodes or components with different labels, while
 * AddSeparationEdges adds gap edges around each edge's dummies into a graph. ChooseOrientation,
 * driven by UpdateOrientations in passes 1 and 2, marks fan-out and fan-in nodes; it,
 * IsMergeableAdjacent and FindNearestNeighbour reorder shared lists in place by position.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;

using ikvm.runtime;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public partial class CompactionLayout : LayoutStepBase
    {
        /// <summary>
        /// Appends constraint edges into the parallel arrays sources, targets and lengths from
        /// index 0 and returns how many were written. Nothing checks bounds, so the caller must
        /// size the arrays for the worst case. Each edge joins two nodes with different labels.
        /// Three kinds are produced: layer neighbours, dummy-to-neighbour edges at label changes,
        /// and cluster membership edges.
        /// </summary>
        private int CollectSpacingEdges(int[] labels, int[] sources, int[] targets, double[] lengths)
        {
            int count = 0;
            // Consecutive entries of each layer order get an edge weighted by GetPairCost; e.g.
            // order [4, 9, 2] with labels 0, 1, 1 yields only 4→9.
            for (int layer = 0; layer < groupCount; layer++)
            {
                int[] order = LayerOrders[layer];
                for (int i = 0; i < order.Length - 1; i++)
                {
                    int left = order[i];
                    int right = order[i + 1];
                    if (labels[left] != labels[right])
                    {
                        sources[count] = left;
                        targets[count] = right;
                        lengths[count] = this.GetPairCost(left, right);
                        count++;
                    }
                }
            }
            for (int layer = 0; layer < groupCount; layer++)
            {
                // Only layers at 0 or 2 modulo 3 are scanned, and their entries are treated as
                // dummies, so (node - nodeCount) / 2 recovers the edge index; e.g. node nodeCount
                // + 7 gives edge 3.
                if (layer % 3 != 1)
                {
                    int[] order = LayerOrders[layer];
                    // -1 means no run seen yet, so the first node always starts a run while labels
                    // are non-negative. A node is handled only where the label changes from the
                    // one before it in the scan.
                    int lastLabel = -1;
                    for (int i = 0; i < order.Length; i++)
                    {
                        int node = order[i];
                        int label = labels[node];
                        if (label != lastLabel)
                        {
                            lastLabel = label;
                            int neighbor;
                            // Layers at 0 mod 3 look up the left neighbour of the edge's target,
                            // and layers at 2 mod 3 that of its source.
                            if (layer % 3 == 0)
                            {
                                neighbor = LeftNeighbor[edgeTargetIndex[(node - nodeCount) / 2]];
                            }
                            else
                            {
                                neighbor = LeftNeighbor[edgeSourceIndex[(node - nodeCount) / 2]];
                            }
                            // -1 marks a missing neighbour; the edge neighbour→node has length
                            // half the neighbour's width.
                            if (neighbor != -1 && labels[neighbor] != label)
                            {
                                sources[count] = neighbor;
                                targets[count] = node;
                                lengths[count] = nodeWidths[neighbor] / 2d;
                                count++;
                            }
                        }
                    }
                    // Reset before the right-to-left scan, which handles each label change read
                    // from the right and links that node to the next node beside the endpoint.
                    lastLabel = -1;
                    for (int i = order.Length - 1; i > -1; i--)
                    {
                        int node = order[i];
                        int label = labels[node];
                        if (label != lastLabel)
                        {
                            lastLabel = label;
                            int neighbor;
                            if (layer % 3 == 0)
                            {
                                neighbor = NextLevelNode[edgeTargetIndex[(node - nodeCount) / 2]];
                            }
                            else
                            {
                                neighbor = NextLevelNode[edgeSourceIndex[(node - nodeCount) / 2]];
                            }
                            if (neighbor != -1 && label != labels[neighbor])
                            {
                                sources[count] = node;
                                targets[count] = neighbor;
                                lengths[count] = nodeWidths[neighbor] / 2d;
                                count++;
                            }
                        }
                    }
                }
            }
            for (int cluster = 0; cluster < ClusterCount; cluster++)
            {
                // Cluster nodes follow the real nodes and the two dummies per edge.
                int clusterNode = nodeCount + 2 * edgeCount + cluster;
                int clusterLabel = labels[clusterNode];
                NodeSlot slot = Clusters[cluster];
                // Left members point into the cluster node, with a length of half their width.
                Iterator it = slot.GetLeftNodes().iterator();
                while (it.hasNext())
                {
                    int node = ((Integer)nodeIndexMap.get(it.next())).intValue();
                    if (labels[node] != clusterLabel)
                    {
                        sources[count] = node;
                        targets[count] = clusterNode;
                        lengths[count] = nodeWidths[node] / 2d;
                        count++;
                    }
                }
                // Right members are reached from the cluster node with half their width plus the
                // slot position; e.g. width 20 and position 30 give 40.
                it = slot.GetRightNodes().iterator();
                while (it.hasNext())
                {
                    int node = ((Integer)nodeIndexMap.get(it.next())).intValue();
                    if (labels[node] != clusterLabel)
                    {
                        sources[count] = clusterNode;
                        targets[count] = node;
                        lengths[count] = nodeWidths[node] / 2d + slot.GetPosition();
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// For each end of each edge, adds up to two edges around that end's dummy: one from the
        /// end node's left neighbour into the dummy, and one from the dummy to its right neighbour.
        /// Each edge's length goes into edgeLengths and the edge is appended to createdEdges. Graph
        /// nodes are found through nodeMap. No label check is made here.
        /// </summary>
        private void AddSeparationEdges(TSNode[] graphNodes, int[] nodeMap, double[] offsets, PrinoVan graph, Map edgeLengths, List createdEdges)
        {
            for (int edge = 0; edge < edgeCount; edge++)
            {
                // A self-loop has the same node at both ends, so its two dummies are both placed
                // around that one node.
                bool selfLoop = edgeSourceIndex[edge] == edgeTargetIndex[edge];
                for (int end = 0; end < 2; end++)
                {
                    int node, dummy;
                    if (end == 0)
                    {
                        node = edgeSourceIndex[edge];
                        // End 0 uses the edge's first dummy and end 1 the second, matching the
                        // numbering used in CountConstraintEdges.
                        dummy = nodeCount + 2 * edge;
                    }
                    else
                    {
                        node = edgeTargetIndex[edge];
                        dummy = nodeCount + 2 * edge + 1;
                    }
                    int direction;
                    double leftGap, rightGap;
                    // The target end of a normal edge, or either end of a self-loop whose
                    // bendSides value is 0, faces direction -1 and takes port offsets 0 and 1. All
                    // other ends face +1 and take offsets 2 and 3.
                    if (!selfLoop && end == 1 || selfLoop && bendSides[edge] == 0)
                    {
                        direction = -1;
                        leftGap = portOffsets[node][0];
                        rightGap = portOffsets[node][1];
                    }
                    else
                    {
                        direction = 1;
                        leftGap = portOffsets[node][2];
                        rightGap = portOffsets[node][3];
                    }
                    int left = LeftNeighbor[node];
                    int right = NextLevelNode[node];
                    // For a self-loop the gaps become half of each neighbour's width, with the
                    // right one negated so right gaps stay negative.
                    if (selfLoop)
                    {
                        if (left > -1)
                        {
                            leftGap = nodeWidths[left] / 2d;
                        }
                        if (right > -1)
                        {
                            rightGap = -nodeWidths[right] / 2d;
                        }
                    }
                    else if (end == 0 && (leftOffsets[edge].getX() != 0f || leftOffsets[edge].getY() != 0f) || end == 1 && (rightOffsets[edge].getX() != 0f || rightOffsets[edge].getY() != 0f))
                    {
                        // Reached only when this end has a non-zero port offset; the port point is
                        // the node centre moved by that offset.
                        double portX = nodePositions[node];
                        double portY = nodeCoordinates[node][1];
                        if (end == 0)
                        {
                            portX = portX + leftOffsets[edge].getX();
                            portY = portY + leftOffsets[edge].getY();
                        }
                        else if (end == 1)
                        {
                            portX = portX + rightOffsets[edge].getX();
                            portY = portY + rightOffsets[edge].getY();
                        }
                        // levelY is the LevelHeights entry of the next rank in the facing
                        // direction. The gap is measured where the line from the port past a
                        // neighbour's corner meets that level.
                        double levelY = LevelHeights[nodeRank[node] + direction];
                        if (left > -1)
                        {
                            double halfSpacing = this.GetNodeSpacing(layoutNodes[left].GetDrawingNode()) / 2d;
                            // cornerX is the left neighbour's right side, placed GetPairCost to
                            // the left of the node, plus half its spacing; cornerY is the
                            // neighbour's side facing the direction.
                            double cornerX = nodePositions[node] - this.GetPairCost(node, left) + nodeWidths[left] / 2d + halfSpacing;
                            double cornerY = nodeCoordinates[left][1] + direction * heights[left] / 2d;
                            // Only a port still short of the corner in the facing direction gets
                            // the projected crossing; otherwise the gap falls back to minus half
                            // the neighbour's width.
                            if (direction == 1 && portY < cornerY || direction == -1 && portY > cornerY)
                            {
                                // E.g. a node at 100, pair cost 50, left width 20 and spacing 10
                                // give cornerX 65. With the port at (70, 0), cornerY 20 and levelY
                                // 40, crossX is 60, so leftGap = max(-10, 60 - 50) = 10.
                                double crossX = portX + (cornerX - portX) * (levelY - portY) / (cornerY - portY);
                                leftGap = Math.max(-nodeWidths[left] / 2d, crossX - (nodePositions[node] - this.GetPairCost(node, left)));
                            }
                            else
                            {
                                leftGap = -nodeWidths[left] / 2d;
                            }
                        }
                        if (right > -1)
                        {
                            double halfSpacing = this.GetNodeSpacing(layoutNodes[right].GetDrawingNode()) / 2d;
                            // Mirror of the left case: cornerX is the right neighbour's left side
                            // less half its spacing, and Math.min caps the gap at half that
                            // neighbour's width.
                            double cornerX = nodePositions[node] + this.GetPairCost(node, right) - nodeWidths[right] / 2d - halfSpacing;
                            double cornerY = nodeCoordinates[right][1] + direction * heights[right] / 2d;
                            if (direction == 1 && portY < cornerY || direction == -1 && portY > cornerY)
                            {
                                double crossX = portX + (cornerX - portX) * (levelY - portY) / (cornerY - portY);
                                rightGap = Math.min(nodeWidths[right] / 2d, crossX - (nodePositions[node] + this.GetPairCost(node, right)));
                            }
                            else
                            {
                                rightGap = nodeWidths[right] / 2d;
                            }
                        }
                    }
                    // Clamps the left gap to at least 0.01 and the right gap to at most -0.01.
                    // Infinite values take the same bound, so neither gap is ever zero or
                    // infinite.
                    if (Double.isInfinite(leftGap) || leftGap < 0.01)
                    {
                        leftGap = 0.01;
                    }
                    if (Double.isInfinite(rightGap) || rightGap > -0.01)
                    {
                        rightGap = -0.01;
                    }
                    TSEdge graphEdge;
                    if (left > -1)
                    {
                        graphEdge = graph.addEdge(graphNodes[nodeMap[left]], graphNodes[nodeMap[dummy]]);
                        // Length from the left neighbour to the dummy is leftGap plus that
                        // neighbour's offset; e.g. gap 10 and offset 5 give 15.
                        edgeLengths.put(graphEdge, new Double(leftGap + offsets[left]));
                        createdEdges.add(graphEdge);
                    }
                    if (right > -1)
                    {
                        graphEdge = graph.addEdge(graphNodes[nodeMap[dummy]], graphNodes[nodeMap[right]]);
                        // Length from the dummy to the right neighbour is the negated rightGap
                        // minus that neighbour's offset, so a gap of -0.01 with offset 0 gives
                        // 0.01.
                        edgeLengths.put(graphEdge, new Double(-rightGap - offsets[right]));
                        createdEdges.add(graphEdge);
                    }
                }
            }
        }

        /// <summary>
        /// For each non-empty layer, records the slack between the layer's outer nodes and the
        /// bounds. Component indices componentTotal - 2 and componentTotal - 1 stand for the lower
        /// and upper bound, and labels is indexed by component here. Pairs whose components share a
        /// label are skipped, and AccumulateWeight merges the weights per pair.
        /// </summary>
        private void AddBoundaryPairConstraints(Integer[] componentNodes, Map pairWeights, int componentTotal, int[] componentOf, int[] labels, double lowerBound, double upperBound)
        {
            for (int layer = 0; layer < groupCount; layer++)
            {
                int[] order = LayerOrders[layer];
                if (order.Length > 0)
                {
                    int first = order[0];
                    int from = componentTotal - 2;
                    int to = componentOf[first];
                    if (labels[from] != labels[to])
                    {
                        TSPair pair = new TSPair(componentNodes[from], componentNodes[to]);
                        // Slack from the lower bound to the first node's near side; e.g. position
                        // 30, half width 10 and lowerBound 0 give 20.
                        double weight = positions[first] - lowerBound - this.GetHalfWidth(first);
                        this.AccumulateWeight(pairWeights, pair, weight);
                    }
                    int last = order[order.Length - 1];
                    from = componentOf[last];
                    to = componentTotal - 1;
                    if (labels[from] != labels[to])
                    {
                        TSPair pair = new TSPair(componentNodes[from], componentNodes[to]);
                        // Slack from the last node's far side to the upper bound; e.g. upperBound
                        // 200, position 170 and half width 10 give 20.
                        double weight = upperBound - positions[last] - this.GetHalfWidth(last);
                        this.AccumulateWeight(pairWeights, pair, weight);
                    }
                }
            }
        }

        /// <summary>
        /// For each consecutive pair of nodes in a layer, records the free space between their
        /// facing sides under the pair of their components. Components with the same label are
        /// skipped, and AccumulateWeight merges pairs that repeat across layers.
        /// </summary>
        private void AddInterPairConstraints(Integer[] componentNodes, Map pairWeights, int[] componentOf, int[] labels)
        {
            for (int layer = 0; layer < groupCount; layer++)
            {
                int[] order = LayerOrders[layer];
                if (order.Length > 0)
                {
                    for (int i = 0; i < order.Length - 1; i++)
                    {
                        int left = order[i];
                        int right = order[i + 1];
                        int leftComponent = componentOf[left];
                        int rightComponent = componentOf[right];
                        if (labels[leftComponent] != labels[rightComponent])
                        {
                            TSPair pair = new TSPair(componentNodes[leftComponent], componentNodes[rightComponent]);
                            // E.g. left at 10 and right at 40, each with half width 5, give 40 -
                            // 10 - 5 - 5 = 20.
                            double weight = positions[right] - positions[left] - this.GetHalfWidth(right) - this.GetHalfWidth(left);
                            this.AccumulateWeight(pairWeights, pair, weight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Files each same-rank edge with an index below boxStride under one owner node in
        /// adjacentLeft. It works in passes: count per owner, allocate exact arrays, then fill. The
        /// owner rule must match in both passes, or the fill would overrun or fall short of the
        /// counted lengths.
        /// </summary>
        private void BuildAdjacencyLists()
        {
            adjacentLeft = new int[RealNodeCount][];
            crossingWeights = new double[RealNodeCount][];
            int[] counts = new int[RealNodeCount];
            for (int i = 0; i < RealNodeCount; i++)
            {
                counts[i] = 0;
            }
            for (int edge = 0; edge < boxStride; edge++)
            {
                int source = edgeEndpoints[edge][0];
                int target = edgeEndpoints[edge][1];
                // Self-loops and edges between different ranks are ignored.
                if (source != target && nodeRank[source] == nodeRank[target])
                {
                    int owner;
                    // An edge between order-adjacent nodes belongs to the one on the left; e.g.
                    // orders 3 and 4 give the node at 3. Any other same-rank edge goes to
                    // centerEdgeIndex of that rank.
                    if (nodeOrder[source] == nodeOrder[target] - 1)
                    {
                        owner = source;
                    }
                    else if (nodeOrder[target] == nodeOrder[source] - 1)
                    {
                        owner = target;
                    }
                    else
                    {
                        owner = centerEdgeIndex[nodeRank[source]];
                    }
                    counts[owner]++;
                }
            }
            for (int i = 0; i < RealNodeCount; i++)
            {
                adjacentLeft[i] = new int[counts[i]];
                // crossingWeights gets the same length per owner, but nothing is written into it
                // here.
                crossingWeights[i] = new double[counts[i]];
            }
            for (int i = 0; i < RealNodeCount; i++)
            {
                counts[i] = 0;
            }
            for (int edge = 0; edge < boxStride; edge++)
            {
                int source = edgeEndpoints[edge][0];
                int target = edgeEndpoints[edge][1];
                if (source != target && nodeRank[source] == nodeRank[target])
                {
                    int owner;
                    if (nodeOrder[source] == nodeOrder[target] - 1)
                    {
                        owner = source;
                    }
                    else if (nodeOrder[target] == nodeOrder[source] - 1)
                    {
                        owner = target;
                    }
                    else
                    {
                        owner = centerEdgeIndex[nodeRank[source]];
                    }
                    adjacentLeft[owner][counts[owner]] = edge;
                    counts[owner]++;
                }
            }
        }

        /// <summary>
        /// Buckets the real nodes and two dummies per edge into LayerOrders by NodeRanks, using the
        /// same count-allocate-fill scheme. Within each layer, nodes appear in ascending index, not
        /// by position, and cluster nodes are not included. CollectSpacingEdges and the
        /// pair-constraint methods read LayerOrders afterwards.
        /// </summary>
        private void BuildLayerIndex()
        {
            int[] counts = new int[groupCount];
            for (int layer = 0; layer < groupCount; layer++)
            {
                counts[layer] = 0;
            }
            for (int node = 0; node < nodeCount + 2 * edgeCount; node++)
            {
                counts[NodeRanks[node]]++;
            }
            LayerOrders = new int[groupCount][];
            for (int layer = 0; layer < groupCount; layer++)
            {
                LayerOrders[layer] = new int[counts[layer]];
            }
            for (int layer = 0; layer < groupCount; layer++)
            {
                counts[layer] = 0;
            }
            for (int node = 0; node < nodeCount + 2 * edgeCount; node++)
            {
                int layer = NodeRanks[node];
                LayerOrders[layer][counts[layer]] = node;
                counts[layer]++;
            }
        }

        /// <summary>
        /// Returns the connector at the edge end whose node has the higher rank in graph2; on equal
        /// ranks it picks the target connector.
        /// </summary>
        private TSConnector SelectEdgeConnector(int edgeIndex)
        {
            TSDEdge edge = layoutEdges[edgeIndex].DrawingEdge();
            LayoutNode source = graph2.GetNode((TSDNode)edge.getSourceNode());
            LayoutNode target = graph2.GetNode((TSDNode)edge.getTargetNode());
            TSConnector connector;
            if (source.GetRank() > target.GetRank())
            {
                connector = edge.getSourceConnector();
            }
            else
            {
                connector = edge.getTargetConnector();
            }
            return connector;
        }

        /// <summary>
        /// Returns 1 for a node that fans out to its children, -1 for one that fans in from its
        /// parents, and otherwise its current direction. Pass 1 detects fans, and pass 2 may cancel
        /// a direction when NeedsDetour holds. Entries of incomingEdges and outgoingEdges are used
        /// as node indices.
        /// </summary>
        private int ChooseOrientation(int node, int pass)
        {
            int inCount = this.incomingEdges[node].Length;
            int outCount = this.outgoingEdges[node].Length;
            int orientation = nodeDirections[node];
            int first, last;
            if (inCount <= 1 && outCount > 1 && pass == 1)
            {
                // Sorting rearranges the shared outgoing list in place by position; pass 2 and
                // IsMergeableAdjacent then see that order.
                quickSorter.indexSort(outCount, this.outgoingEdges[node], nodePositions);
                first = this.outgoingEdges[node][0];
                last = this.outgoingEdges[node][outCount - 1];
                // Children count as a fan when the node is not fixed and their order span is below
                // their count, meaning they sit side by side. E.g. three children at orders 4, 5,
                // 6 span 2 and qualify; at 4, 5, 7 they span 3 and do not.
                bool fans = !(IsFixed2[node] || nodeOrder[last] - nodeOrder[first] >= outCount);
                for (int i = 0; i < outCount && fans; i++)
                {
                    int child = this.outgoingEdges[node][i];
                    // Each child must also be unfixed and have this node as its only parent; the
                    // loop stops at the first failure.
                    fans = !(IsFixed2[child] || this.incomingEdges[child].Length != 1 || this.incomingEdges[child][0] != node);
                }
                if (fans)
                {
                    orientation = 1;
                }
            }
            else if (outCount <= 1 && inCount > 1 && pass == 1)
            {
                quickSorter.indexSort(inCount, this.incomingEdges[node], nodePositions);
                first = this.incomingEdges[node][0];
                last = this.incomingEdges[node][inCount - 1];
                // The same test, mirrored for a node with several parents and at most one child.
                bool fans = !(IsFixed2[node] || nodeOrder[last] - nodeOrder[first] >= inCount);
                for (int i = 0; i < inCount && fans; i++)
                {
                    int parent = this.incomingEdges[node][i];
                    fans = !(IsFixed2[parent] || this.outgoingEdges[parent].Length != 1 || this.outgoingEdges[parent][0] != node);
                }
                if (fans)
                {
                    orientation = -1;
                }
            }
            else if (nodeDirections[node] != 0 && pass == 2)
            {
                // Pass 2 takes the first and last entries in the order the lists were left in by
                // the earlier sort.
                if (nodeDirections[node] == 1)
                {
                    first = this.outgoingEdges[node][0];
                    last = this.outgoingEdges[node][outCount - 1];
                }
                else
                {
                    first = this.incomingEdges[node][0];
                    last = this.incomingEdges[node][inCount - 1];
                }
                if (this.NeedsDetour(node, first, last))
                {
                    orientation = 0;
                }
            }
            // A pinned node, or a pinned parent for -1 or pinned child for 1, always yields 0,
            // overriding both passes.
            if (isPinned[node])
            {
                orientation = 0;
            }
            if (orientation == -1)
            {
                for (int i = 0; i < inCount; i++)
                {
                    if (isPinned[this.incomingEdges[node][i]])
                    {
                        orientation = 0;
                    }
                }
            }
            else if (orientation == 1)
            {
                for (int i = 0; i < outCount; i++)
                {
                    if (isPinned[this.outgoingEdges[node][i]])
                    {
                        orientation = 0;
                    }
                }
            }
            return orientation;
        }

        /// <summary>
        /// Decides under mode -1, 0 or 1 whether upper and its child lower are median neighbours of
        /// each other, then rejects pairs that are too far apart. Both neighbour lists are first
        /// sorted in place by position.
        /// </summary>
        private bool IsMergeableAdjacent(int upper, int lower, int mode)
        {
            bool mergeable = false;
            int outCount = this.outgoingEdges[upper].Length;
            quickSorter.indexSort(this.outgoingEdges[upper].Length, this.outgoingEdges[upper], nodePositions);
            // Median indices: an odd count gives the middle twice, e.g. 5 gives 2 and 2; an even
            // count gives the two middle entries, e.g. 4 gives 1 and 2.
            int outMedianLow = outCount / 2 - 1 + outCount % 2;
            int outMedianHigh = outCount / 2;
            int inCount = this.incomingEdges[lower].Length;
            quickSorter.indexSort(this.incomingEdges[lower].Length, this.incomingEdges[lower], nodePositions);
            int inMedianLow = inCount / 2 - 1 + inCount % 2;
            int inMedianHigh = inCount / 2;
            if (mode == -1)
            {
                // Mode -1 needs odd counts on both sides, since only then is the product odd, and
                // each node must be the other's exact median.
                if (outCount * inCount % 2 == 1 && this.outgoingEdges[upper][outCount / 2] == lower && this.incomingEdges[lower][inCount / 2] == upper)
                {
                    mergeable = true;
                }
            }
            if (mode == 0 && outCount > 0)
            {
                int[] outgoing = this.outgoingEdges[upper];
                if (outgoing[outMedianLow] == lower || outgoing[outMedianHigh] == lower)
                {
                    // Mode 0 accepts lower when it is a simple median of upper's children and the
                    // other median is not simple. With an odd count both medians are the same
                    // entry, so this can never hold.
                    if (outgoing[outMedianLow] == lower && !this.IsSimpleNode(outgoing[outMedianHigh]) && this.IsSimpleNode(outgoing[outMedianLow]) || outgoing[outMedianHigh] == lower && !this.IsSimpleNode(outgoing[outMedianLow]) && this.IsSimpleNode(outgoing[outMedianHigh]))
                    {
                        mergeable = true;
                    }
                }
            }
            // Mode 1 applies the same rule to lower's parents.
            if (mode == 1 && inCount > 0)
            {
                int[] incoming = this.incomingEdges[lower];
                if (incoming[inMedianLow] == upper || incoming[inMedianHigh] == upper)
                {
                    if (incoming[inMedianLow] == upper && !this.IsSimpleNode(incoming[inMedianHigh]) && this.IsSimpleNode(incoming[inMedianLow]) || incoming[inMedianHigh] == upper && !this.IsSimpleNode(incoming[inMedianLow]) && this.IsSimpleNode(incoming[inMedianHigh]))
                    {
                        mergeable = true;
                    }
                }
            }
            // The allowed distance is the sum of both widths times 3, less 1 for each non-simple
            // node; e.g. two simple nodes of widths 10 and 20 may be up to 90 apart.
            int tolerance = 3;
            if (!this.IsSimpleNode(upper))
            {
                tolerance--;
            }
            if (!this.IsSimpleNode(lower))
            {
                tolerance--;
            }
            if (Math.abs(nodePositions[upper] - nodePositions[lower]) > tolerance * (nodeWidths[upper] + nodeWidths[lower]))
            {
                mergeable = false;
            }
            return mergeable;
        }

        /// <summary>
        /// Returns the candidate closest to node by position, or -1 if none qualifies. candidates
        /// is sorted in place. Node itself is skipped, and so is any entry that sits next to an
        /// equal entry after sorting; all such copies are dropped.
        /// </summary>
        private int FindNearestNeighbour(int node, int[] candidates)
        {
            quickSorter.indexSort(candidates.Length, candidates, nodePositions);
            int below = -1;
            int above = -1;
            double position = nodePositions[node];
            for (int i = 0; i < candidates.Length; i++)
            {
                int candidate = candidates[i];
                if (i == 0 || i > 0 && candidate != candidates[i - 1])
                {
                    if (i == candidates.Length - 1 || i < candidates.Length - 1 && candidate != candidates[i + 1])
                    {
                        if (candidate != node)
                        {
                            // below ends as the last candidate at or left of the node, and above
                            // as the first one at or right of it; a candidate at the same position
                            // can be both.
                            if (nodePositions[candidate] <= position)
                            {
                                below = candidate;
                            }
                            if (above == -1 && position <= nodePositions[candidate])
                            {
                                above = candidate;
                            }
                        }
                    }
                }
            }
            int nearest = -1;
            if (below == -1)
            {
                nearest = above;
            }
            else if (above == -1)
            {
                nearest = below;
            }
            else
            {
                double belowGap = position - nodePositions[below];
                double aboveGap = nodePositions[above] - position;
                // A side wins when its gap is at most half the other's; e.g. gaps 10 and 25 pick
                // below.
                if (2d * belowGap <= aboveGap)
                {
                    nearest = below;
                }
                else if (2d * aboveGap <= belowGap)
                {
                    nearest = above;
                }
                else if (below < RealNodeCount && RealNodeCount <= above)
                {
                    nearest = below;
                }
                else if (above < RealNodeCount && RealNodeCount <= below)
                {
                    nearest = above;
                }
            }
            return nearest;
        }

        /// <summary>
        /// A quarter of minSpacing plus a quarter of maxSpacing per adjacent counted by
        /// CountAdjacent; e.g. minSpacing 8, maxSpacing 20 and 2 adjacent give 2 + 10 = 12.
        /// </summary>
        private double ComputeNodeOffset2(LayoutNode node)
        {
            int index = ((Integer)nodeIndexMap.get(node)).intValue();
            return minSpacing / 4d + maxSpacing / 4d * this.CountAdjacent(index);
        }

        /// <summary>
        /// Picks the second value of the pair once isCompacted is set, and the first value before
        /// that.
        /// </summary>
        private object GetBoundValue(WeightedPair pair)
        {
            object value;
            if (isCompacted)
            {
                value = pair.GetSecond();
            }
            else
            {
                value = pair.GetFirst();
            }
            return value;
        }

        /// <summary>
        /// Half the node size plus its spacing across the layout direction, with that spacing never
        /// below a hundredth of minSpacing; e.g. size 40, spacing 0 and minSpacing 20 give 20.2.
        /// </summary>
        private double ComputeHalfExtent(TSDNode node)
        {
            double spacing;
            if (IsHorizontal)
            {
                spacing = sizeCalculator.GetNodeVerticalSpace(node);
            }
            else
            {
                spacing = sizeCalculator.GetNodeHorizontalSpace(node);
            }
            return this.GetNodeSize(node) / 2d + Math.max(spacing, minSpacing / 100d);
        }

        /// <summary>
        /// For each rank whose centre node owns same-rank edges, maps each edge to an interval of
        /// compressed x ranks and stores RunLayoutSolver's result for that rank; other ranks keep
        /// -1. Only edges owned by the centre node count. It reads adjacentLeft, so
        /// BuildAdjacencyLists must have run first.
        /// </summary>
        private void ComputeCrossingWeights(double[] layerWeights)
        {
            for (int layer = 0; layer < groupCount; layer++)
            {
                layerWeights[layer] = -1d;
            }
            for (int node = 0; node < RealNodeCount; node++)
            {
                int rank = nodeRank[node];
                int count = adjacentLeft[node].Length;
                if (node == centerEdgeIndex[rank] && count > 0)
                {
                    object[] sourceValues = new object[count];
                    object[] targetValues = new object[count];
                    List sortedValues = new TSArrayList(2 * count);
                    for (int i = 0; i < count; i++)
                    {
                        int edge = adjacentLeft[node][i];
                        int source = edgeEndpoints[edge][0];
                        int target = edgeEndpoints[edge][1];
                        TSDEdge drawingEdge = edges2[edge];
                        TSConnector sourceConnector = drawingEdge.getSourceConnector();
                        TSConnector targetConnector = drawingEdge.getTargetConnector();
                        // The x of each end is the node position plus its connector's port offset
                        // x.
                        Double sourceX = new Double(nodePositions[source] + this.GetPortOffset(sourceConnector).getX());
                        Double targetX = new Double(nodePositions[target] + this.GetPortOffset(targetConnector).getX());
                        sourceValues[i] = sourceX;
                        targetValues[i] = targetX;
                        sortedValues.add(sourceX);
                        sortedValues.add(targetX);
                    }
                    TSSort.sort(sortedValues, new DoubleValueComparator(this));
                    // Rank compression: walking the sorted values, the rank rises only when the
                    // value grows. E.g. 10, 20, 20, 30 map to 0, 1, 1, 2, and boxed Double keys
                    // compare by value, so equal x values share one rank.
                    Map rankByValue = new TSHashMap(count * 2);
                    int valueRank = 0;
                    double current = ((Double)sortedValues.get(0)).doubleValue();
                    for (int i = 0; i < 2 * count; i++)
                    {
                        object value = sortedValues.get(i);
                        double x = ((Double)value).doubleValue();
                        if (current < x)
                        {
                            current = x;
                            valueRank++;
                        }
                        rankByValue.put(value, new Integer(valueRank));
                    }
                    int[] lows = new int[count];
                    int[] highs = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        int sourceRank = ((Integer)rankByValue.get(sourceValues[i])).intValue();
                        int targetRank = ((Integer)rankByValue.get(targetValues[i])).intValue();
                        // Each interval is stored low to high whatever the edge direction; e.g.
                        // source rank 2 and target rank 0 give [0, 2].
                        if (sourceRank <= targetRank)
                        {
                            lows[i] = sourceRank;
                            highs[i] = targetRank;
                        }
                        else
                        {
                            lows[i] = targetRank;
                            highs[i] = sourceRank;
                        }
                    }
                    layerWeights[rank] = this.RunLayoutSolver(lows, highs, crossingWeights[node]);
                }
            }
        }

        /// <summary>
        /// Builds the edge list of a connectivity graph and returns what
        /// ComponentLabeler.LabelComponents gives for it, with labels passed along. The first part
        /// counts the edges exactly so the arrays can be sized. The fill part must produce the same
        /// edges in the same cases.
        /// </summary>
        private int CountConstraintEdges(int[] labels)
        {
            // Three edges per edge, for source, two dummies and target, plus size minus one per
            // group and per chain for their consecutive members.
            int edgeTotal = 3 * edgeCount;
            for (int group = 0; group < GroupCount; group++)
            {
                edgeTotal += Groups[group].GetNodes().size() - 1;
            }
            for (int chain = 0; chain < chainCount; chain++)
            {
                edgeTotal += chains[chain].GetEntries().size() - 1;
            }
            for (int edge = 0; edge < boxStride; edge++)
            {
                int source = edgeEndpoints[edge][0];
                int target = edgeEndpoints[edge][1];
                if (nodeRank[source] != nodeRank[target])
                {
                    int i = 0;
                    int j = 0;
                    // A merge-style walk over two lists taken as sorted ascending, counting two
                    // edges for each index they share.
                    while (i < this.inEdgeIndices[source].Length && j < outEdgeIndices[target].Length)
                    {
                        int inIndex = this.inEdgeIndices[source][i];
                        int outIndex = outEdgeIndices[target][j];
                        if (inIndex < outIndex)
                        {
                            i++;
                        }
                        else if (outIndex < inIndex)
                        {
                            j++;
                        }
                        else
                        {
                            edgeTotal += 2;
                            i++;
                            j++;
                        }
                    }
                }
            }
            int[] sources = new int[edgeTotal];
            int[] targets = new int[edgeTotal];
            int count = 0;
            for (int edge = 0; edge < edgeCount; edge++)
            {
                int source = edgeSourceIndex[edge];
                int firstDummy = nodeCount + 2 * edge;
                int secondDummy = firstDummy + 1;
                int target = edgeTargetIndex[edge];
                // Each edge becomes the chain source → first dummy → second dummy → target, which
                // ties both dummies to their endpoints' component.
                sources[count] = source;
                targets[count] = firstDummy;
                count++;
                sources[count] = firstDummy;
                targets[count] = secondDummy;
                count++;
                sources[count] = secondDummy;
                targets[count] = target;
                count++;
            }
            TSNode[] members;
            for (int group = 0; group < GroupCount; group++)
            {
                NodeSequence sequence = Groups[group];
                members = new TSNode[sequence.GetNodes().size()];
                sequence.GetNodes().toArray(members);
                for (int i = 0; i < members.Length - 1; i++)
                {
                    sources[count] = ((Integer)nodeIndexMap.get(members[i])).intValue();
                    targets[count] = ((Integer)nodeIndexMap.get(members[i + 1])).intValue();
                    count++;
                }
            }
            for (int chain = 0; chain < chainCount; chain++)
            {
                FlaggedList list = chains[chain];
                members = new TSNode[list.GetEntries().size()];
                list.GetEntries().toArray(members);
                for (int i = 0; i < members.Length - 1; i++)
                {
                    sources[count] = ((Integer)nodeIndexMap.get(members[i])).intValue();
                    targets[count] = ((Integer)nodeIndexMap.get(members[i + 1])).intValue();
                    count++;
                }
            }
            for (int edge = 0; edge < boxStride; edge++)
            {
                int source = edgeEndpoints[edge][0];
                int target = edgeEndpoints[edge][1];
                if (nodeRank[source] != nodeRank[target])
                {
                    int i = 0;
                    int j = 0;
                    while (i < this.inEdgeIndices[source].Length && j < outEdgeIndices[target].Length)
                    {
                        int inIndex = this.inEdgeIndices[source][i];
                        int outIndex = outEdgeIndices[target][j];
                        if (inIndex < outIndex)
                        {
                            i++;
                        }
                        else if (outIndex < inIndex)
                        {
                            j++;
                        }
                        else
                        {
                            // A shared index k links both source and target to cluster node
                            // nodeCount + 2 * edgeCount + k, which puts them in one component.
                            int clusterNode = nodeCount + 2 * edgeCount + inIndex;
                            sources[count] = source;
                            targets[count] = clusterNode;
                            count++;
                            sources[count] = target;
                            targets[count] = clusterNode;
                            count++;
                            i++;
                            j++;
                        }
                    }
                }
            }
            // TotalNodeCount must cover the real nodes, the dummies and the cluster nodes, because
            // cluster indices reach past nodeCount + 2 * edgeCount.
            return ComponentLabeler.LabelComponents(TotalNodeCount, count, sources, targets, labels);
        }

        /// <summary>
        /// Pass 1 replaces nodeDirections with zeros, so ChooseOrientation starts each node from no
        /// direction. Each real node then gets its direction unless isConverged is set. In that
        /// case pass 1 leaves all zeros and other passes leave directions unchanged.
        /// </summary>
        private void UpdateOrientations(int pass)
        {
            if (pass == 1)
            {
                nodeDirections = new int[nodeCount];
            }
            if (!isConverged)
            {
                for (int node = 0; node < RealNodeCount; node++)
                {
                    nodeDirections[node] = this.ChooseOrientation(node, pass);
                }
            }
        }
    }
}
