/*
 * Turns the solved coordinates of a layered compaction into edge geometry in two passes.
 * SpreadEdgeSegments sweeps each layer's sorted segment columns against each ring's sorted nodes.
 * It attaches every segment that falls inside a node's horizontal extent to that node and spreads
 * those segments evenly across the node. For flagged nodes it also refines port X offsets and
 * self-loop columns with SegmentLayout solves. RouteEdges2 then combines positions, level heights
 * and those offsets into a point list per edge, consuming the offsets through cursors kept in the
 * shared count fields, which it rewrites, so it must run after the offsets are filled.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.lang;
using java.util;

#pragma warning disable 109
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;

    public partial class CompactionLayout : LayoutStepBase
    {
        /// <summary>
        /// Assigns segment columns to the nodes they touch on each side, then spaces them, changing
        /// positions, rightOffsets and leftOffsets in place. Side 0 reads the first layer of each
        /// ring and writes rightOffsets; side 1 reads the third layer and writes leftOffsets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SpreadEdgeSegments()
        {
            // Both sweeps below need ascending order: each layer's segment indices are sorted by
            // positions, and each ring's nodes by nodePositions.
            for (int layer = 0; layer < groupCount; layer++)
            {
                quickSorter.indexSort(LayerOrders[layer].Length, LayerOrders[layer], positions);
            }
            // There are groupCount/3 rings. Ring r maps to layers 3r to 3r+2, of which only 3r and
            // 3r+2 are read below.
            for (int ring = 0; ring < groupCount / 3; ring++)
            {
                quickSorter.indexSort(Rings[ring].Length, Rings[ring], nodePositions);
            }
            SegmentLayout segmentLayout = new SegmentLayout();
            SegmentOrderComparer segmentComparer = new SegmentOrderComparer(this);
            // Per-node buckets, rebuilt for each side: nodeSegments holds segment indices and
            // selfLoops holds edge indices.
            TSArrayList[] nodeSegments = new TSArrayList[nodeCount];
            List[] selfLoops = new List[nodeCount];
            for (int side = 0; side <= 1; side++)
            {
                for (int node = 0; node < nodeCount; node++)
                {
                    if (side == 0)
                    {
                        // The size is only a capacity hint: the incoming edge count for side 0 and
                        // the outgoing edge count for side 1.
                        nodeSegments[node] = new TSArrayList(incomingEdges[node].Length);
                    }
                    else
                    {
                        nodeSegments[node] = new TSArrayList(outgoingEdges[node].Length);
                    }
                }
                for (int ring = 0; ring < groupCount / 3; ring++)
                {
                    if (Rings[ring].Length != 0)
                    {
                        // Side 0 reads layer 3r and side 1 reads layer 3r+2, so ring 2 uses layers
                        // 6 and 8.
                        int layer = 3 * ring + 2 * side;
                        int cursor = 0;
                        for (int k = 0; k < LayerOrders[layer].Length; k++)
                        {
                            int segment = LayerOrders[layer][k];
                            // Segments whose columnIndex and maxBounds entries are equal are
                            // skipped and never attached to a node.
                            if (columnIndex[segment] != maxBounds[segment])
                            {
                                double x = positions[segment];
                                // Segments and ring nodes are both ascending, so the cursor never
                                // moves back. A node is passed once its right edge, plus a
                                // tolerance of minSpacing/1000, lies at or left of x.
                                while (cursor < Rings[ring].Length
                                    && nodePositions[Rings[ring][cursor]] + nodeWidths[Rings[ring][cursor]] / 2d + minSpacing / 1000d <= x)
                                {
                                    cursor++;
                                }
                                if (cursor != Rings[ring].Length)
                                {
                                    int node = Rings[ring][cursor];
                                    // A segment is attached only if x is also right of the node's
                                    // left edge minus the same tolerance. Take a node at 100 with
                                    // width 40 and minSpacing 10. A segment at 119 attaches, one
                                    // at 120.01 moves the cursor on, and one at 79 falls before
                                    // the node and is dropped.
                                    if (nodePositions[node] - nodeWidths[node] / 2d - minSpacing / 1000d < x)
                                    {
                                        nodeSegments[node].add(new Integer(segment));
                                    }
                                }
                            }
                        }
                    }
                }
                for (int node = 0; node < nodeCount; node++)
                {
                    selfLoops[node] = new NodeList();
                }
                // Self-loops are bucketed by their source node, and only on the side recorded in
                // bendSides.
                for (int edge = 0; edge < edgeCount; edge++)
                {
                    int source = edgeSourceIndex[edge];
                    int target = edgeTargetIndex[edge];
                    if (source == target && bendSides[edge] == side)
                    {
                        selfLoops[source].add(new Integer(edge));
                    }
                }
                // Only real nodes are placed here; buckets for indices at or above RealNodeCount
                // are not visited.
                for (int node = 0; node < RealNodeCount; node++)
                {
                    if (!nodeSegments[node].isEmpty())
                    {
                        TSSort.sort(nodeSegments[node], segmentComparer);
                        for (int k = 0; k < nodeSegments[node].size(); k++)
                        {
                            int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                            // Segments are spread evenly across the node: slot k of n sits at left
                            // + width/(n+1)*(k+1). With width 40, left edge 80 and three segments,
                            // this gives 90, 100 and 110.
                            positions[segment] = nodePositions[node] - nodeWidths[node] / 2d + nodeWidths[node] / (nodeSegments[node].size() + 1) * (k + 1);
                        }
                        // One constraint object per node is handed to segmentLayout with the
                        // node's left and right edges. Both solves below reuse it after replacing
                        // its two constraint lists.
                        ConstraintData constraints = new ConstraintData();
                        constraints.SetHorizontalSpacing(nodePositions[node] - nodeWidths[node] / 2d);
                        constraints.SetVerticalSpacing(nodePositions[node] + nodeWidths[node] / 2d);
                        segmentLayout.Initialize(constraints);
                        // Only nodes flagged in alternateOrder get solved port X offsets and the
                        // ApplyBoundedOffsets pass.
                        if (alternateOrder[node])
                        {
                            TSArrayList freeRanges = new TSArrayList(nodeSegments[node].size());
                            for (int k = 0; k < nodeSegments[node].size(); k++)
                            {
                                int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                                // Segments from nodeCount upward come in pairs per edge, so
                                // (segment - nodeCount)/2 recovers the edge. With nodeCount 10,
                                // segments 14 and 15 both map to edge 2.
                                int edge = (segment - nodeCount) / 2;
                                // Each segment whose edge has no fixed point on this side gets a
                                // zero-width free range at its spread position.
                                if (side == 0 && !hasTargetPoint[edge] || side == 1 && !hasSourcePoint[edge])
                                {
                                    double[] range = new double[2];
                                    range[0] = positions[segment];
                                    range[1] = positions[segment];
                                    freeRanges.add(range);
                                }
                            }
                            // Fixed ranges run from the spread position to where the edge's
                            // existing offset already places it on the node.
                            TSArrayList fixedRanges = new TSArrayList(nodeSegments[node].size());
                            for (int k = 0; k < nodeSegments[node].size(); k++)
                            {
                                int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                                int edge = (segment - nodeCount) / 2;
                                if (side == 0 && hasTargetPoint[edge])
                                {
                                    double[] range = new double[2];
                                    range[0] = positions[segment];
                                    range[1] = nodePositions[node] + rightOffsets[edge].getX();
                                    fixedRanges.add(range);
                                }
                                else if (side == 1 && hasSourcePoint[edge])
                                {
                                    double[] range = new double[2];
                                    range[0] = positions[segment];
                                    range[1] = nodePositions[node] + leftOffsets[edge].getX();
                                    fixedRanges.add(range);
                                }
                            }
                            constraints.SetHorizontalConstraints(freeRanges);
                            constraints.SetVerticalConstraints(fixedRanges);
                            segmentLayout.RunStep();
                            // The result map is keyed by the range arrays themselves, so each
                            // solved value is read back with the same array instance that was
                            // added.
                            Map solved = ((MapLayoutResult)segmentLayout.GetOutput()).GetResultMap();
                            // freeIndex walks freeRanges in insertion order. The filter below must
                            // match the one that built freeRanges, or values would land on the
                            // wrong edge.
                            int freeIndex = -1;
                            for (int k = 0; k < nodeSegments[node].size(); k++)
                            {
                                int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                                int edge = (segment - nodeCount) / 2;
                                if (side == 0 && !hasTargetPoint[edge])
                                {
                                    freeIndex++;
                                    double value = ((java.lang.Double)solved.get(freeRanges.get(freeIndex))).doubleValue();
                                    // The value is stored relative to the node center, as every
                                    // offset X in this method is.
                                    rightOffsets[edge].setX(value - nodePositions[node]);
                                }
                                else if (side == 1 && !hasSourcePoint[edge])
                                {
                                    freeIndex++;
                                    double value = ((java.lang.Double)solved.get(freeRanges.get(freeIndex))).doubleValue();
                                    leftOffsets[edge].setX(value - nodePositions[node]);
                                }
                            }
                            for (int k = 0; k < nodeSegments[node].size(); k++)
                            {
                                int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                                int edge = (segment - nodeCount) / 2;
                                // Edges that are neither pinned nor marked lower get their port on
                                // the node's top border for side 0 or its bottom border for side
                                // 1. Here nodeCoordinates[node][3] is used as the node height.
                                if (side == 0 && !IsPinned[edge] && !IsLowerTarget[edge])
                                {
                                    rightOffsets[edge].setY(-nodeCoordinates[node][3] / 2d);
                                }
                                else if (side == 1 && !IsFixed[edge] && !IsLowerSource[edge])
                                {
                                    leftOffsets[edge].setY(nodeCoordinates[node][3] / 2d);
                                }
                            }
                            TSArrayList movable = new TSArrayList(nodeSegments[node].size());
                            for (int k = 0; k < nodeSegments[node].size(); k++)
                            {
                                int segment = ((Integer)nodeSegments[node].get(k)).intValue();
                                int edge = (segment - nodeCount) / 2;
                                // This is the same condition as above, so every movable entry has
                                // just had its Y set to plus or minus half the node height.
                                if (side == 0 && !IsPinned[edge] && !IsLowerTarget[edge] || side == 1 && !IsFixed[edge] && !IsLowerSource[edge])
                                {
                                    movable.add(new TSPair(new Integer(side), new Integer(edge)));
                                }
                            }
                            int count = movable.size();
                            if (count > 0)
                            {
                                // The results array follows this sorted order, so the write-back
                                // below reads the side and edge from each pair rather than from
                                // the segment list.
                                TSSort.sort(movable, new LayerSideComparer(this));
                                double[] widths = new double[count];
                                double[] offsets = new double[count];
                                double[] weights = new double[count];
                                double[] results = new double[count];
                                // Each slot is no wider than the even-spread width and no wider
                                // than GetMinimumHeight(); a width of 40 with three movable ports
                                // gives at most 10.
                                double width = Math.min(nodeWidths[node] / (count + 1), GetMinimumHeight());
                                for (int k = 0; k < count; k++)
                                {
                                    TSPair pair = (TSPair)movable.get(k);
                                    int edge = ((Integer)pair.getSecondObject()).intValue();
                                    if (((Integer)pair.getFirstObject()).intValue() == 0)
                                    {
                                        offsets[k] = rightOffsets[edge].getX();
                                        // The weight is 1 minus the connector's port Y divided by
                                        // the offset Y: a port at Y -5 with an offset at Y -20
                                        // gives 0.75.
                                        weights[k] = 1d - GetPortOffset(SelectEdgeConnector(edge)).getY() / rightOffsets[edge].getY();
                                    }
                                    else
                                    {
                                        offsets[k] = leftOffsets[edge].getX();
                                        weights[k] = 1d - GetPortOffset(GetEndConnector(edge)).getY() / leftOffsets[edge].getY();
                                    }
                                    widths[k] = width;
                                }
                                // Takes the node width, slot widths, current offsets and weights,
                                // and fills results with the new X offsets that replace the old
                                // ones.
                                ApplyBoundedOffsets(nodeWidths[node], count, widths, offsets, weights, results);
                                for (int k = 0; k < count; k++)
                                {
                                    TSPair pair = (TSPair)movable.get(k);
                                    int edge = ((Integer)pair.getSecondObject()).intValue();
                                    if (((Integer)pair.getFirstObject()).intValue() == 0)
                                    {
                                        rightOffsets[edge].setX(results[k]);
                                    }
                                    else
                                    {
                                        leftOffsets[edge].setX(results[k]);
                                    }
                                }
                            }
                        }
                        // Self-loops are placed only for nodes that also have at least one segment
                        // on this side, because this block sits inside that check.
                        if (!selfLoops[node].isEmpty())
                        {
                            TSArrayList loopRanges = new TSArrayList(selfLoops[node].size());
                            TSHashMap rangeByLoop = new TSHashMap(selfLoops[node].size());
                            Iterator loopIterator = selfLoops[node].iterator();
                            while (loopIterator.hasNext())
                            {
                                object loop = loopIterator.next();
                                int edge = ((Integer)loop).intValue();
                                double[] range = new double[2];
                                rangeByLoop.put(loop, range);
                                // Each loop gets a range between its left and right port X in
                                // absolute coordinates; rangeByLoop keeps that array so the solved
                                // value can be looked up again.
                                range[0] = nodePositions[node] + leftOffsets[edge].getX();
                                range[1] = nodePositions[node] + rightOffsets[edge].getX();
                                loopRanges.add(range);
                            }
                            TSArrayList segmentRanges = new TSArrayList(nodeSegments[node].size());
                            Iterator segmentIterator = nodeSegments[node].iterator();
                            while (segmentIterator.hasNext())
                            {
                                int segment = ((Integer)segmentIterator.next()).intValue();
                                double[] range = new double[2];
                                // Segment ranges run from the absolute port X at the node recorded
                                // in maxBounds (side 0) or columnIndex (side 1) to the segment's
                                // current position.
                                if (side == 0)
                                {
                                    range[0] = nodePositions[maxBounds[segment]] + rightOffsets[(segment - nodeCount) / 2].getX();
                                }
                                else
                                {
                                    range[0] = nodePositions[columnIndex[segment]] + leftOffsets[(segment - nodeCount) / 2].getX();
                                }
                                range[1] = positions[segment];
                                segmentRanges.add(range);
                            }
                            // A second solve on the same segmentLayout, with loops as the
                            // horizontal constraints and segments as the vertical ones.
                            constraints.SetHorizontalConstraints(loopRanges);
                            constraints.SetVerticalConstraints(segmentRanges);
                            segmentLayout.RunStep();
                            Map solvedLoops = ((MapLayoutResult)segmentLayout.GetOutput()).GetResultMap();
                            Iterator resultIterator = selfLoops[node].iterator();
                            while (resultIterator.hasNext())
                            {
                                object loop = resultIterator.next();
                                int edge = ((Integer)loop).intValue();
                                double value = ((java.lang.Double)solvedLoops.get(rangeByLoop.get(loop))).doubleValue();
                                // Both segments of the loop edge get the same column.
                                positions[nodeCount + 2 * edge] = value;
                                positions[nodeCount + 2 * edge + 1] = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds edgeRoutes for the edges from final positions, level heights and the offsets set
        /// by SpreadEdgeSegments. nodeCount, edgeCount and TotalNodeCount are reused as cursors, so
        /// afterwards they no longer hold the counts they held before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RouteEdges2()
        {
            // Publishes the final X of each real node; the routing below reads node centers from
            // nodeCoordinates[node][0].
            for (int node = 0; node < RealNodeCount; node++)
            {
                nodeCoordinates[node][0] = positions[node];
            }
            // TotalNodeCount becomes a cursor over the segment entries that start at the old
            // nodeCount. nodeCount becomes a cursor over node indices from RealNodeCount on, and
            // edgeCount a cursor into leftOffsets, rightOffsets, leftCorners and centerPoints. All
            // three advance as edges are visited, so the edge order here must match the order in
            // which those entries were created.
            TotalNodeCount = nodeCount;
            nodeCount = RealNodeCount;
            edgeCount = 0;
            // Scratch polyline reused for every edge; only the used prefix is copied out.
            TSPoint[] route = new TSPoint[groupCount + 8];
            double[] edgeLevels = new double[boxStride];
            // The first put of a key stores false and any later put stores true. Since the map
            // keeps the last value, every edge whose key occurs more than once reads true below.
            // Two edges sharing a key both read true, while a unique key reads false.
            TSHashMap duplicateKeys = new TSHashMap(boxStride);
            for (int edge = 0; edge < boxStride; edge++)
            {
                string key = BuildEdgeKey(edge);
                duplicateKeys.put(key, new java.lang.Boolean(duplicateKeys.get(key) != null));
            }
            for (int edge = 0; edge < boxStride; edge++)
            {
                bool isDuplicate = ((java.lang.Boolean)duplicateKeys.get(BuildEdgeKey(edge))).booleanValue();
                TSDEdge drawingEdge = edges2[edge];
                int source = edgeEndpoints[edge][0];
                int target = edgeEndpoints[edge][1];
                TSConnector sourceConnector = drawingEdge.getSourceConnector();
                TSConnector targetConnector = drawingEdge.getTargetConnector();
                TSPoint sourceOffset, targetOffset;
                // For reversed edges the connectors swap roles, so source and target here follow
                // the layering direction.
                if (edgeForward[edge])
                {
                    sourceOffset = GetPortOffset(sourceConnector);
                    targetOffset = GetPortOffset(targetConnector);
                }
                else
                {
                    sourceOffset = GetPortOffset(targetConnector);
                    targetOffset = GetPortOffset(sourceConnector);
                }
                double sourceX = positions[source] + sourceOffset.getX();
                double sourceY = nodeCoordinates[source][1] + sourceOffset.getY();
                double targetX = positions[target] + targetOffset.getX();
                double targetY = nodeCoordinates[target][1] + targetOffset.getY();
                // The mean Y of the two port points, used later to order the edges around a node.
                edgeLevels[edge] = (sourceY + targetY) / 2d;
                TSPoint start = new TSPoint(sourceX, sourceY);
                TSPoint end = new TSPoint(targetX, targetY);
                // A self-loop takes the next two segment entries as its bend points.
                if (source == target)
                {
                    double firstX = positions[TotalNodeCount];
                    double firstY = LevelHeights[NodeRanks[TotalNodeCount]];
                    TotalNodeCount++;
                    double secondX = positions[TotalNodeCount];
                    double secondY = LevelHeights[NodeRanks[TotalNodeCount]];
                    TotalNodeCount++;
                    // This is a segment intersection test. cross1 and cross2 ask whether the
                    // target and the second bend lie on opposite sides of the line from the first
                    // bend to the source. cross3 and cross4 ask the same of the source and the
                    // first bend against the line from the second bend to the target. If both
                    // hold, start-to-first and second-to-end would cross, so the bends are
                    // swapped.
                    double cross1 = (sourceX - firstX) * (targetY - firstY) - (targetX - firstX) * (sourceY - firstY);
                    double cross2 = (sourceX - firstX) * (secondY - firstY) - (secondX - firstX) * (sourceY - firstY);
                    double cross3 = (targetX - secondX) * (sourceY - secondY) - (sourceX - secondX) * (targetY - secondY);
                    double cross4 = (targetX - secondX) * (firstY - secondY) - (firstX - secondX) * (targetY - secondY);
                    TSPoint firstBend, secondBend;
                    if (SignOf(cross1) * SignOf(cross2) < 0d && SignOf(cross3) * SignOf(cross4) < 0d)
                    {
                        firstBend = new TSPoint(secondX, secondY);
                        secondBend = new TSPoint(firstX, firstY);
                    }
                    else
                    {
                        firstBend = new TSPoint(firstX, firstY);
                        secondBend = new TSPoint(secondX, secondY);
                    }
                    edgeRoutes[edge] = new TSPoint[4];
                    edgeRoutes[edge][0] = start;
                    edgeRoutes[edge][1] = firstBend;
                    edgeRoutes[edge][2] = secondBend;
                    edgeRoutes[edge][3] = end;
                    // A self-loop uses one offset slot.
                    edgeCount++;
                }
                else if (nodeRank[target] - nodeRank[source] > 3 && graph2.GetChainNodes(drawingEdge).isEmpty())
                {
                    // Edges spanning more than one group (rank gap over 3) with no chain nodes
                    // become one straight segment. They use no segment entries or offset slots,
                    // and reversed ones store swapped endpoints with end first.
                    edgeRoutes[edge] = new TSPoint[2];
                    if (edgeForward[edge])
                    {
                        edgeRoutes[edge][0] = start;
                        edgeRoutes[edge][1] = end;
                    }
                    else
                    {
                        edgeEndpoints[edge][0] = target;
                        edgeEndpoints[edge][1] = source;
                        edgeRoutes[edge][0] = end;
                        edgeRoutes[edge][1] = start;
                    }
                }
                else if (nodeRank[source] != nodeRank[target])
                {
                    // A multi-rank edge runs from the start port, through an optional detour over
                    // the source top and the source offset port, then segment entries and dummy
                    // nodes per group, then the target side and the end.
                    int count = 0;
                    route[count] = start;
                    count++;
                    sourceX = nodeCoordinates[source][0] + leftOffsets[edgeCount].getX();
                    sourceY = nodeCoordinates[source][1] + leftOffsets[edgeCount].getY();
                    // An offset above the node top (Y below minus half the height) is routed
                    // around. The route adds a corner on the top border at leftCorners X, then a
                    // point halfway between that corner and the port, at the port's Y.
                    if (leftOffsets[edgeCount].getY() < -nodeCoordinates[source][3] / 2d)
                    {
                        route[count] = new TSPoint(nodeCoordinates[source][0] + leftCorners[edgeCount].getX(), nodeCoordinates[source][1] - nodeCoordinates[source][3] / 2d);
                        count++;
                        route[count] = new TSPoint((nodeCoordinates[source][0] + leftCorners[edgeCount].getX() + sourceX) / 2d, sourceY);
                        count++;
                    }
                    // In a fixed source group, the offset port and the first segment point are
                    // skipped, but the segment entry is still consumed to keep the cursor aligned.
                    if (IsGroupFixed(nodeRank[source] / 3))
                    {
                        TotalNodeCount++;
                    }
                    else
                    {
                        route[count] = new TSPoint(sourceX, sourceY);
                        count++;
                        route[count] = new TSPoint(positions[TotalNodeCount], LevelHeights[NodeRanks[TotalNodeCount++]]);
                        count++;
                    }
                    route[count] = new TSPoint(positions[TotalNodeCount], LevelHeights[NodeRanks[TotalNodeCount++]]);
                    count++;
                    // Each intermediate group, stepping ranks by 3, adds its dummy node at
                    // positions[nodeCount] and two more segment entries, and consumes one offset
                    // slot. With source rank 0 and target rank 9, this runs for ranks 3 and 6 and
                    // adds six points.
                    for (int rank = nodeRank[source] + 3; rank < nodeRank[target]; rank += 3)
                    {
                        route[count] = new TSPoint(positions[nodeCount], LevelHeights[NodeRanks[nodeCount]]);
                        count++;
                        route[count] = new TSPoint(positions[TotalNodeCount], LevelHeights[NodeRanks[TotalNodeCount++]]);
                        count++;
                        route[count] = new TSPoint(positions[TotalNodeCount], LevelHeights[NodeRanks[TotalNodeCount++]]);
                        count++;
                        nodeCount++;
                        edgeCount++;
                    }
                    targetX = nodeCoordinates[target][0] + rightOffsets[edgeCount].getX();
                    targetY = nodeCoordinates[target][1] + rightOffsets[edgeCount].getY();
                    // In a fixed target group, the last segment point is dropped instead of adding
                    // the target offset port.
                    if (IsGroupFixed(nodeRank[target] / 3))
                    {
                        count--;
                    }
                    else
                    {
                        route[count] = new TSPoint(targetX, targetY);
                        count++;
                    }
                    // This mirrors the source detour: an offset below the bottom border is routed
                    // through a halfway point and a corner at centerPoints X on the bottom border.
                    if (rightOffsets[edgeCount].getY() > nodeCoordinates[target][3] / 2d)
                    {
                        route[count] = new TSPoint((nodeCoordinates[target][0] + centerPoints[edgeCount].getX() + targetX) / 2d, targetY);
                        count++;
                        route[count] = new TSPoint(nodeCoordinates[target][0] + centerPoints[edgeCount].getX(), nodeCoordinates[target][1] + nodeCoordinates[target][3] / 2d);
                        count++;
                    }
                    route[count] = end;
                    count++;
                    edgeCount++;
                    // Duplicate edges between adjacent groups skip SimplifyPolyline. They only
                    // drop the point before the end, or the start itself, when it lies within
                    // minSpacing/100 of its neighbour in both X and Y (0.1 for minSpacing 10).
                    if (isDuplicate && nodeRank[source] + 3 == nodeRank[target])
                    {
                        double dx = route[count - 2].getX() - route[count - 1].getX();
                        double dy = route[count - 2].getY() - route[count - 1].getY();
                        if (Math.abs(dx) < minSpacing / 100d && Math.abs(dy) < minSpacing / 100d)
                        {
                            count--;
                        }
                        dx = route[0].getX() - route[1].getX();
                        dy = route[0].getY() - route[1].getY();
                        if (Math.abs(dx) < minSpacing / 100d && Math.abs(dy) < minSpacing / 100d)
                        {
                            count--;
                            // The start point is removed and the remaining points shift down one
                            // place.
                            System.Array.Copy(route, 1, route, 0, count);
                        }
                    }
                    else
                    {
                        count = SimplifyPolyline(count, route);
                    }
                    // Reversed edges get their endpoints and point order flipped back to the
                    // edge's own direction.
                    if (!edgeForward[edge])
                    {
                        edgeEndpoints[edge][0] = target;
                        edgeEndpoints[edge][1] = source;
                        for (int i = 0; i < count / 2; i++)
                        {
                            TSPoint swap = route[i];
                            route[i] = route[count - 1 - i];
                            route[count - 1 - i] = swap;
                        }
                    }
                    // Copies only the used prefix of the scratch buffer.
                    edgeRoutes[edge] = new TSPoint[count];
                    for (int i = 0; i < count; i++)
                    {
                        edgeRoutes[edge][i] = route[i];
                    }
                }
            }
            // A second pass over real nodes for the edges listed in adjacentLeft; the routes
            // assigned here replace edgeRoutes for those edges.
            for (int node = 0; node < RealNodeCount; node++)
            {
                int group = nodeRank[node] / 3;
                // When the node is its group's centerEdgeIndex entry, each edge gets a four-point
                // route at height crossingWeights[node][k], leaving each node from the side that
                // faces the other.
                if (node == centerEdgeIndex[group])
                {
                    for (int k = 0; k < adjacentLeft[node].Length; k++)
                    {
                        int edge = adjacentLeft[node][k];
                        int source = edgeEndpoints[edge][0];
                        int target = edgeEndpoints[edge][1];
                        double level = crossingWeights[node][k];
                        edgeRoutes[edge] = new TSPoint[4];
                        double sourceX = positions[source];
                        double targetX = positions[target];
                        double sourceSide, targetSide;
                        // If the source is left of the target, the route uses the source's right
                        // border and the target's left border; otherwise the reverse. Here
                        // nodeCoordinates[x][2] serves as the width.
                        if (sourceX < targetX)
                        {
                            sourceSide = sourceX + nodeCoordinates[source][2] / 2d;
                            targetSide = targetX - nodeCoordinates[target][2] / 2d;
                        }
                        else
                        {
                            sourceSide = sourceX - nodeCoordinates[source][2] / 2d;
                            targetSide = targetX + nodeCoordinates[target][2] / 2d;
                        }
                        edgeRoutes[edge][0] = new TSPoint(sourceX, nodeCoordinates[source][1]);
                        edgeRoutes[edge][1] = new TSPoint(sourceSide, level);
                        edgeRoutes[edge][2] = new TSPoint(targetSide, level);
                        edgeRoutes[edge][3] = new TSPoint(targetX, nodeCoordinates[target][1]);
                    }
                }
                else
                {
                    // Other nodes sort their edges by edgeLevels, so the fan below follows the
                    // mean port heights.
                    quickSorter.indexSort(adjacentLeft[node].Length, adjacentLeft[node], edgeLevels);
                    for (int k = 0; k < adjacentLeft[node].Length; k++)
                    {
                        int edge = adjacentLeft[node][k];
                        int source = edgeEndpoints[edge][0];
                        int target = edgeEndpoints[edge][1];
                        double sourceX = positions[source];
                        double targetX = positions[target];
                        double sourceHalfWidth = nodeCoordinates[source][2] / 2d;
                        double targetHalfWidth = nodeCoordinates[target][2] / 2d;
                        double middleX;
                        if (sourceX < targetX)
                        {
                            // The bend X lies midway between the two facing borders.
                            middleX = (sourceX + sourceHalfWidth + targetX - targetHalfWidth) / 2d;
                        }
                        else
                        {
                            middleX = (sourceX - sourceHalfWidth + targetX + targetHalfWidth) / 2d;
                        }
                        double sourceTop = nodeCoordinates[source][1] - nodeCoordinates[source][3] / 2d;
                        double sourceBottom = nodeCoordinates[source][1] + nodeCoordinates[source][3] / 2d;
                        double targetTop = nodeCoordinates[target][1] - nodeCoordinates[target][3] / 2d;
                        double targetBottom = nodeCoordinates[target][1] + nodeCoordinates[target][3] / 2d;
                        double top = Math.min(sourceTop, targetTop);
                        double bottom = Math.max(sourceBottom, targetBottom);
                        double center = (nodeCoordinates[source][1] + nodeCoordinates[target][1]) / 2d;
                        // The bends fan around the mean center Y, within the tighter of the
                        // combined top and bottom extents. With 3 edges and a step of 4, k = 0, 1
                        // and 2 give offsets of -8, 0 and 8.
                        double step = Math.min(center - top, bottom - center) / adjacentLeft[node].Length;
                        double y = center + step * (2 * k - adjacentLeft[node].Length + 1);
                        TSDEdge drawingEdge = edges2[edge];
                        TSConnector sourceConnector = drawingEdge.getSourceConnector();
                        TSConnector targetConnector = drawingEdge.getTargetConnector();
                        TSPoint sourceOffset, targetOffset;
                        if (edgeForward[edge])
                        {
                            sourceOffset = GetPortOffset(sourceConnector);
                            targetOffset = GetPortOffset(targetConnector);
                        }
                        else
                        {
                            sourceOffset = GetPortOffset(targetConnector);
                            targetOffset = GetPortOffset(sourceConnector);
                        }
                        route[0] = new TSPoint(positions[source] + sourceOffset.getX(), nodeCoordinates[source][1] + sourceOffset.getY());
                        route[1] = new TSPoint(middleX, y);
                        route[2] = new TSPoint(positions[target] + targetOffset.getX(), nodeCoordinates[target][1] + targetOffset.getY());
                        // A three-point route through the fan bend, reduced by SimplifyPolyline;
                        // only the returned count is copied.
                        int count = SimplifyPolyline(3, route);
                        edgeRoutes[edge] = new TSPoint[count];
                        for (int i = 0; i < count; i++)
                        {
                            edgeRoutes[edge][i] = route[i];
                        }
                    }
                }
            }
        }
    }
}
#pragma warning restore
