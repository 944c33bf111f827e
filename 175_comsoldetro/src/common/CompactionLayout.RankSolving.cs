using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using Double = java.lang.Double;
using Integer = java.lang.Integer;
using Iterator = java.util.Iterator;
using List = java.util.List;
using Map = java.util.Map;

namespace com.soldetro.common
{
	public partial class CompactionLayout : LayoutStepBase
	{
		/// <summary>
		/// Adds for each rank the constraints between the two boundary variables
		/// and the groups of the first and last node of the rank.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddBoundaryPairConstraints(ConstraintSolver4 solver, Integer[] variables, int variableCount, int[] groupOf, double lowerBound, double upperBound)
		{
			// Each rank's first and last node in LayerOrders bind the rank to the two boundary
			// variables, which sit in the last two variable slots (variableCount - 2 is the lower
			// bound, variableCount - 1 the upper bound).
			int layer = 0;
			for (;layer < groupCount; layer++)
			{
				// An empty rank has no first or last node, so it adds no boundary constraints.
				if (LayerOrders[layer].Length > 0)
				{
					int first = LayerOrders[layer][0];
					int last = LayerOrders[layer][LayerOrders[layer].Length - 1];
					// The gap is measured from the node centre. Because the constraint is on the
					// whole group, the node's position is subtracted, and its half width is added
					// so the node's edge, not its centre, keeps to the lower bound.
					solver.AddSeparation(variables[variableCount - 2], variables[groupOf[first]], lowerBound - positions[first] + GetHalfWidth(first));
					// This mirrors the lower bound: the last node's right edge, its position plus
					// half width, must stay at or below upperBound, measured relative to its
					// group.
					solver.AddSeparation(variables[groupOf[last]], variables[variableCount - 1], positions[last] - upperBound + GetHalfWidth(last));
				}
			}
		}

		/// <summary>
		/// Adds a separation constraint for each edge whose end nodes lie in different groups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddEdgeConstraints(ConstraintSolver4 solver, Integer[] variables, List edges, Map edgeLengths, int[] groupOf, double[] offsets)
		{
			Iterator iter = edges.iterator();
			for (;iter.hasNext();)
			{
				TSEdge edge = (TSEdge)iter.next();
				int source = (int)((PrinoVanObject)edge.getSourceNode()).getID();
				int target = (int)((PrinoVanObject)edge.getTargetNode()).getID();
				int sourceGroup = groupOf[source];
				int targetGroup = groupOf[target];
				// Edges inside one group are skipped, because the group moves as a unit and such
				// an edge cannot change the distance between its ends.
				if (sourceGroup != targetGroup)
				{
					double sourceOffset = offsets[source];
					double targetOffset = offsets[target];
					// The required separation is the edge length corrected by where each end sits
					// inside its group. For example, length 10, source offset 3 and target offset
					// 5 give a separation of 8 between the group variables.
					solver.AddSeparation(variables[sourceGroup], variables[targetGroup], ((Double)edgeLengths.get(edge)).doubleValue() + sourceOffset - targetOffset);
				}
			}
		}

		/// <summary>
		/// Adds a spacing constraint for each pair of groups in the given map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddPairConstraints(ConstraintSolver4 solver, Integer[] variables, Map pairs)
		{
			Iterator iter = pairs.keySet().iterator();
			for (;iter.hasNext();)
			{
				TSPair pair = (TSPair)iter.next();
				// Keys are group index pairs. Values, built by AccumulateWeight, hold the number
				// of constraints for the pair and the smallest gap found.
				int first = ((Integer)pair.getFirstObject()).intValue();
				int second = ((Integer)pair.getSecondObject()).intValue();
				TSPair entry = (TSPair)pairs.get(pair);
				int count = ((Integer)entry.getFirstObject()).intValue();
				double weight = ((Double)entry.getSecondObject()).doubleValue();
				AddSpacingConstraint(solver, variables[first], variables[second], weight, count);
			}
		}

		/// <summary>
		/// Runs the given solver and stores the value of each variable in the given array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CopySolvedValues(DifferenceConstraintSolver solver, Integer[] variables, double[] values)
		{
			// The solver has to run before d() is read, because the lookup only holds values once
			// it has been solved.
			solver.RunStep();
			EdgeValueLookup lookup = (EdgeValueLookup)solver.GetOutput();
			int index = 0;
			for (;index < variables.Length; index++)
			{
				// The values array is filled by variable index, so it must be at least as long as
				// variables.
				values[index] = lookup.GetValue(variables[index]);
			}
		}

		/// <summary>
		/// Utility method used to create a point corresponding to 
		/// the given connector's location on its owner node.
		/// </summary>
		/// <param name="connector">
		/// The connector to calculate the point of.
		/// </param>
		/// <returns> 
		/// A new point corresponding to the given connector's location on its owner node.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSPoint GetPortOffset(TSConnector connector)
		{
			TSPoint point = new TSPoint(0, 0);
			// A null connector stands for the node centre, so the offset stays (0, 0).
			if (connector != null)
			{
				TSDNode owner = (TSDNode)connector.getOwner();
				// A connector offset is a constant part plus a fraction of the owner's local size.
				// For example, width 40 with proportional offset 0.25 and constant 2 gives x = 12.
				double x = connector.getConstantXOffset() + owner.getLocalWidth() * connector.getProportionalXOffset();
				double y = connector.getConstantYOffset() + owner.getLocalHeight() * connector.getProportionalYOffset();
				double resultX = x;
				double resultY = -y;
				// Values 0 and 2 of iterationLimit swap the axes, and values 0 and 1 mirror the
				// resulting y. The mapping depends only on this value, so callers must set it
				// before asking for offsets.
				if ((iterationLimit == 0) || (iterationLimit == 2))
				{
					resultX = y;
					resultY = -x;
				}
				if (iterationLimit == 1 || iterationLimit == 0)
				{
					resultY = -resultY;
				}
				point.setLocation(resultX, resultY);
			}
			return point;
		}

		/// <summary>
		/// Returns half the size of the given node plus the minimum gap that
		/// is required next to it.
		/// </summary>
		/// <param name="node">
		/// The node to consider for minimum gaps.
		/// </param>
		/// <returns> 
		/// The calculated extent for the given node.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetNodeHalfExtent(TSDNode node)
		{
			double gap;
			if (IsHorizontal)
			{
				// Half of the separation for a zero-size node is taken away, because the neighbour
				// on the other side adds its own half.
				gap = sizeCalculator.GetVerticalSeparation(node.getLocalHeight(), 0) - (sizeCalculator.GetVerticalSeparation(0, 0) / 2);
			}
			else
			{
				gap = sizeCalculator.GetHorizontalSeparation(node.getLocalWidth(), 0) - (sizeCalculator.GetHorizontalSeparation(0, 0) / 2);
			}
			// The gap never drops below one hundredth of minSpacing, so even nodes of zero size
			// stay apart.
			return GetNodeSize(node) / 2 + java.lang.Math.max(gap, this.minSpacing / 100);
		}

		/// <summary>
		/// Returns the minimum gap between the given nodes.
		/// </summary>
		/// <param name="from">
		/// The first node to consider for the minimum gap.
		/// </param>
		/// <param name="to">
		/// The second node to consider for the minimum gap.
		/// </param>
		/// <returns> 
		/// The calculated minimum gap between the given nodes.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetNodeSeparation(TSDNode from, TSDNode to)
		{
			double gap;
			if (IsHorizontal)
			{
				gap = sizeCalculator.GetNodePairHorizontalSpace(from, to);
			}
			else
			{
				gap = sizeCalculator.GetNodePairVerticalSpace(from, to);
			}
			return gap;
		}

		/// <summary>
		/// Determines whether the cross product of the vectors pr and pq is positive.
		/// </summary>
		/// <param name="p">
		/// The point p.
		/// </param>
		/// <param name="q">
		/// The point q.
		/// </param>
		/// <param name="r">
		/// The point r.
		/// </param>
		/// <returns> 
		/// <code>true</code> if the cross product is positive; otherwise <code>false</code>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsLeftOfLine(TSConstPoint p, TSConstPoint q, TSConstPoint r)
		{
			TSConstPoint.NoOp();
			TSConstPoint toR = new TSConstPoint(r.getX() - p.getX(), r.getY() - p.getY());
			TSConstPoint.NoOp();
			TSConstPoint toQ = new TSConstPoint(q.getX() - p.getX(), q.getY() - p.getY());
			// The result is strictly positive only, so collinear points give false.
			int positive = toR.getX() * toQ.getY() - toR.getY() * toQ.getX() > 0 ? 1 : 0;
			return positive != 0;
		}

		/// <summary>
		/// Utility method that returns a map of nodes to their longest incoming path lengths.
		/// </summary>
		/// <param name="graph">
		/// The graph to find the longest incoming paths of nodes of.
		/// </param>
		/// <returns>
		/// Map of nodes of the given graph to their longest incoming path lengths.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Map ComputeLongestPathRanks(PrinoVan graph)
		{
			// The ordering puts each node after all of its predecessors. Because of this, every
			// predecessor's rank is already in the map when a node is reached. The unboxing below
			// would fail if a predecessor were missing, for example on a cycle the ordering could
			// not resolve.
			LayoutPipeline2 pipeline = new LayoutPipeline2();
			GraphNodeSource source = new GraphNodeSource(graph);
			NodeOrdering ordering = new NodeOrdering(graph.numberOfNodes());
			pipeline.SetSource(source);
			pipeline.SetSink(ordering);
			pipeline.Run();
			Map ranks = new TSHashMap();
			Iterator nodes = ordering.GetNodeList().iterator();
			for (;nodes.hasNext();)
			{
				TSNode node = (TSNode)nodes.next();
				// Nodes with no incoming edges get rank 0. Every other node gets one more than its
				// highest-ranked predecessor.
				int rank = 0;
				Iterator inEdges = node.inEdges().iterator();
				for (;inEdges.hasNext();)
				{
					TSEdge edge = (TSEdge)inEdges.next();
					TSNode predecessor = edge.getSourceNode();
					int predecessorRank = ((Integer)ranks.get(predecessor)).intValue();
					if ((predecessorRank + 1) > rank)
					{
						rank = predecessorRank + 1;
					}
				}
				ranks.put(node, new Integer(rank));
			}
			return ranks;
		}

		/// <summary>
		/// Returns the current value of the given object in the distance solver,
		/// with the sign adjusted to the compaction direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetSolverValue(object item)
		{
			// The cost is negated, and negated back when compacted, so the values keep a single
			// sign convention in both directions.
			double value = -distanceSolver.GetCost(item);
			if (isCompacted)
			{
				value = -value;
			}
			return value;
		}

		/// <summary>
		/// Passes the given distance between two objects to the distance solver,
		/// in the order given by the compaction direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSolverDistance(object first, object second, double distance)
		{
			if (isCompacted)
			{
				// The argument order is swapped when not compacted, so the same call describes a
				// distance in either direction.
				distanceSolver.FindMaxFeasibleValue(first, second, distance);
			}
			else
			{
				distanceSolver.FindMaxFeasibleValue(second, first, distance);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillVariableRow(object entry, double[] row)
		{
			// The entry's second value is signed, and its sign chooses which end of the edge is
			// the reference. A negative value measures from the source node and uses the right
			// offset; otherwise it measures from the target and uses the left offset. Slots 3 and
			// 4 keep the sign and the edge index.
			int edge = ((Integer)((TSPair)entry).getFirstObject()).intValue();
			row[3] = ((Integer)((TSPair)entry).getSecondObject()).intValue();
			if (row[3] < 0)
			{
				row[0] = nodePositions[edgeSourceIndex[edge]] + GetPortOffset(GetEndConnector(edge)).getX();
				row[1] = GetPortOffset(SelectEdgeConnector(edge)).getX();
				row[2] = rightOffsets[edge].getY();
			}
			else
			{
				row[0] = nodePositions[edgeTargetIndex[edge]] + GetPortOffset(SelectEdgeConnector(edge)).getX();
				row[1] = GetPortOffset(GetEndConnector(edge)).getX();
				row[2] = leftOffsets[edge].getY();
			}
			row[4] = edge;
		}

		/// <summary>
		/// This method returns whether all nodes in the given collection are 
		/// fixed.
		/// </summary>
		/// <param name="nodes">
		/// the collection of nodes to be tested
		/// </param>
		/// <returns> 
		/// <code>true</code> if all nodes in the given collection are 
		/// fixed; <code>false</code> otherwise.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllPinned(List nodes)
		{
			Iterator iter = nodes.iterator();
			for (;iter.hasNext();)
			{
				// An empty list counts as all pinned, so true is returned.
				if (!((LayoutNode)iter.next()).IsFixed())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This method updates the given constraint map by adding or modifying the given constraint.
		/// The entry counts the constraints of the pair and keeps the smallest weight.
		/// </summary>
		/// <param name="constraints">
		/// The constraint map.
		/// </param>
		/// <param name="pair">
		/// The pair of nodes of the new or modified constraint.
		/// </param>
		/// <param name="weight">
		/// The weight of the new or modified constraint.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AccumulateWeight(Map constraints, TSPair pair, double weight)
		{
			TSPair entry = (TSPair)constraints.get(pair);
			if (entry == null)
			{
				// The first constraint for a pair starts the count at 1. Later ones raise the
				// count and keep only the smaller weight. For example, weights 5 then 3 give (2,
				// 3.0).
				entry = new TSPair(new Integer(1), new Double(weight));
			}
			else
			{
				entry.setFirstObject(new Integer(((Integer)entry.getFirstObject()).intValue() + 1));
				if (((Double)entry.getSecondObject()).doubleValue() > weight)
				{
					entry.setSecondObject(new Double(weight));
				}
			}
			// put runs even when the entry was found, so a new entry is stored and an existing one
			// stays mapped.
			constraints.put(pair, entry);
		}

		/// <summary>
		/// Adds to the given constraint map the pairs of groups that are joined by 
		/// an endpoint pair on the same rank.
		/// </summary>
		/// <param name="constraints">
		/// The constraint map.
		/// </param>
		/// <param name="groupOf">
		/// The group of each node.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectPairWeights(Map constraints, int[] groupOf)
		{
			int index = 0;
			for (;index < boxStride; index++)
			{
				int lower = edgeEndpoints[index][0];
				int upper = edgeEndpoints[index][1];
				// The endpoints are swapped so that lower always has the smaller position. Without
				// this the gap below would turn negative, and the same pair could appear in both
				// orders.
				if (positions[lower] > positions[upper])
				{
					lower = upper;
					upper = edgeEndpoints[index][0];
				}
				int lowerGroup = groupOf[lower];
				int upperGroup = groupOf[upper];
				if (nodeRank[lower] == nodeRank[upper] && lowerGroup != upperGroup)
				{
					TSPair pair = new TSPair(new Integer(lowerGroup), new Integer(upperGroup));
					// The free space between the two nodes' facing edges. For example, positions 0
					// and 30 with half widths 5 and 10 give 15.
					double gap = positions[upper] - positions[lower] - GetHalfWidth(upper) - GetHalfWidth(lower);
					this.AccumulateWeight(constraints, pair, gap);
				}
			}
		}

		/// <summary>
		/// Stores the first and second index of each pair in the given map into the given arrays.
		/// </summary>
		/// <param name="constraints">
		/// The constraint map.
		/// </param>
		/// <param name="sources">
		/// the array for storing the first indices.
		/// </param>
		/// <param name="targets">
		/// the array for storing the second indices.
		/// </param>
		/// <returns> 
		/// The number of pairs in the given map.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ExtractPairs(Map constraints, int[] sources, int[] targets)
		{
			int count = 0;
			Iterator iter = constraints.keySet().iterator();
			for (;iter.hasNext();)
			{
				TSPair pair = (TSPair)iter.next();
				int source = ((Integer)pair.getFirstObject()).intValue();
				int target = ((Integer)pair.getSecondObject()).intValue();
				// The arrays must hold at least as many entries as the map has keys, and they are
				// filled in the map's iteration order.
				sources[count] = source;
				targets[count] = target;
				count++;
			}
			return count;
		}

		/// <summary>
		/// Determines the spacing of the ranks from the edges that 
		/// cross between them.
		/// </summary>
		/// <param name="spacing">
		/// Array for storing the spacing of each rank.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeRankSpacing(double[] spacing)
		{
			int index = 0;
			double averageLength;
			int[] segmentWeights;
			int[][] groups;
			int group;
			double weightLevel, stretch;
			int member, edge, source, target;
			if (isCompactionEnabled)
			{
				averageLength = 0;
				for (index = 0; index < RealNodeCount; ++index)
				{
					averageLength = averageLength + nodeWidths[index];
				}
				// If RealNodeCount is zero this division yields NaN, which then spreads into every
				// spacing value.
				averageLength = averageLength / RealNodeCount;
				averageLength = averageLength + minSpacing;
				segmentWeights = new int[edgeCount];
				ComputeSegmentWeights(edgeCount, edgeSourceIndex, edgeTargetIndex, null, null, segmentWeights);
				groups = new int[groupCount][];
				BuildGroupIndex(edgeCount, edgeSourceIndex, edgeTargetIndex, null, groups);
				for (group = 0; group < groupCount - 1; ++group)
				{
					weightLevel = 0;
					stretch = 0;
					for (member = 0; member < groups[group].Length; ++member)
					{
						edge = groups[group][member];
						weightLevel = weightLevel + segmentWeights[edge];
						source = edgeSourceIndex[edge];
						target = edgeTargetIndex[edge];
						stretch = java.lang.Math.max(stretch, java.lang.Math.abs(nodePositions[target] - nodePositions[source]) / averageLength);
					}
					// The summed segment weight is put into levels relative to the number of edges
					// in the group. For example, 4 edges with total weight 6 fall in (4, 8] and
					// give level 2. A total of 0 stays 0.
					if (weightLevel == 0)
					{
						weightLevel = 0;
					}
					else
					{
						if (weightLevel <= groups[group].Length)
						{
							weightLevel = 1;
						}
						else
						{
							if (weightLevel <= 2 * groups[group].Length)
							{
								weightLevel = 2;
							}
							else
							{
								weightLevel = 3;
							}
						}
					}
					// Stretch is the largest horizontal span of an edge, measured in average node
					// widths and rounded in steps of five. For example, a span of 12 widths gives
					// 2.
					stretch = java.lang.Math.round(stretch / 5.0);
					spacing[group] = minSpacing * (weightLevel + stretch);
				}
			}
			int rank = 0;
			for (;rank < groupCount - 1; ++rank)
			{
				// Bridge ranks get half the spacing, whether or not it was computed above.
				if (isBridge[rank])
				{
					spacing[rank] = spacing[rank] / 2;
				}
			}
			// A fixed first or last group cannot move, so the spacing next to it is set to zero.
			if (this.IsGroupFixed(0))
			{
				spacing[0] = 0;
			}
			if (this.IsGroupFixed(groupCount - 1))
			{
				spacing[groupCount - 2] = 0;
			}
		}

		/// <summary>
		/// Assigns to each rank its bounds.
		/// </summary>
		/// <param name="spacing">
		/// An array containing the spacing of the ranks.
		/// </param>
		/// <param name="minGaps">
		/// Array for maintaining for each rank a lower bound.
		/// </param>
		/// <param name="maxGaps">
		/// Array for maintaining for each rank an upper bound.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeRankBounds(double[] spacing, double[] minGaps, double[] maxGaps)
		{
			int rank = 0;
			double lower, upper, step;
			for (;rank < groupCount - 1; rank++)
			{
				// A spacing of -1 or less marks a rank without bounds, and it is skipped.
				if (spacing[rank] > -1)
				{
					lower = LevelHeights[rank] + rankHeights[rank] / 2 + leftSpacing[rank];
					upper = LevelHeights[rank + 1] - rankHeights[rank + 1] / 2 - bottomMargins[rank + 1];
					// The free band between two ranks is cut into spacing + 2 equal steps, and one
					// step is trimmed from each side. For example, a band of 40 with spacing 2
					// gives a step of 10 and bounds lower + 10 and upper - 10.
					step = (upper - lower) / (spacing[rank] + 2);
					lower = lower + step;
					upper = upper - step;
					// Existing bounds are replaced only when they reach outside the new band.
					if (minGaps[rank] < lower || upper < maxGaps[rank])
					{
						minGaps[rank] = lower;
						maxGaps[rank] = upper;
					}
				}
			}
			if (!isCompactionEnabled || layoutMode == 1)
			{
				if (spacing[groupCount - 1] > -1)
				{
					double separation;
					if (IsHorizontal)
					{
						separation = sizeCalculator.GetVerticalSeparation();
					}
					else
					{
						separation = sizeCalculator.GetHorizontalSeparation();
					}
					double start = LevelHeights[groupCount - 1] + rankHeights[groupCount - 1] / 2 + leftSpacing[groupCount - 1] + separation / 2;
					// The last rank has no following rank, so its extent comes from the separation
					// itself, but it is never smaller than a tenth of minSpacing.
					double extent = java.lang.Math.max(minSpacing / 10, separation * spacing[groupCount - 1]);
					minGaps[groupCount - 1] = start;
					maxGaps[groupCount - 1] = start + extent;
				}
			}
			int node = 0;
			for (;node < RealNodeCount; node++)
			{
				int nodeRankIndex = nodeRank[node];
				int count = adjacentLeft[node].Length;
				// Only the node recorded for its rank in centerEdgeIndex rescales its weights.
				// Each weight is taken as a number of steps above the lower bound, turning
				// fractions into coordinates. With zero divisions every weight maps to the lower
				// bound.
				if (node == centerEdgeIndex[nodeRankIndex] && count > 0)
				{
					double divisions = spacing[nodeRankIndex];
					step = 0;
					if (divisions > 0)
					{
						step = (maxGaps[nodeRankIndex] - minGaps[nodeRankIndex]) / divisions;
					}
					int slot = 0;
					for (;slot < count; slot++)
					{
						crossingWeights[node][slot] = minGaps[nodeRankIndex] + step * crossingWeights[node][slot];
					}
				}
			}
		}

		/// <summary>
		/// Solves the node positions and the bounds of the ranks.
		/// </summary>
		/// <param name="spacing">
		/// The array containing the spacing of the ranks.
		/// </param>
		/// <param name="rankGaps">
		/// The array containing for each rank its gap factor, or -1 if it has none.
		/// </param>
		/// <param name="lowerBounds">
		/// An array storing for each rank its lower bound.
		/// </param>
		/// <param name="upperBounds">
		/// An array storing for each rank its upper bound.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SolveNodePositions(double[] spacing, double[] rankGaps, double[] lowerBounds, double[] upperBounds)
		{
			indexMap = new TSHashMap(graph2.numberOfNodes());
			int layerCount = graph2.GetLayerCount();
			double baseGap;
			if (IsHorizontal)
			{
				baseGap = sizeCalculator.GetVerticalSeparation(0, 0);
			}
			else
			{
				baseGap = sizeCalculator.GetHorizontalSeparation(0, 0);
			}
			baseGap = java.lang.Math.max(baseGap, minSpacing / 100);
			if (IsHorizontal)
			{
				maxSpacing = sizeCalculator.GetVerticalSeparation();
			}
			else
			{
				maxSpacing = sizeCalculator.GetHorizontalSeparation();
			}
			maxSpacing = java.lang.Math.max(maxSpacing, minSpacing / 100);
			int layer;
			object separator;
			Iterator layerNodes;
			LayoutNode layoutNode;
			TSDNode node;
			double extent;
			// For each pair of neighbouring layers, a fresh separator object sits between them.
			// Every unplaced node of the lower layer is kept below it, and every unplaced node of
			// the upper layer is kept spacing[layer] above it.
			if (isCompactionEnabled && layoutMode != 1)
			{
				for (layer = 0; layer < layerCount - 1; ++layer)
				{
					separator = new object();
					if (this.IsGroupFixed(layer))
					{
						// A fixed group is tied to the separator by its single attribute, with
						// distance zero, instead of by its nodes.
						this.SetSolverDistance(this.GetAttributeAt(layer), separator, 0);
					}
					else
					{
						if (this.AllNodesFixed(layer))
						{
							this.SetSolverDistance(this.GetAttributeAt(layer), separator, baseGap / 2);
						}
						else
						{
							layerNodes = graph2.GetLayer(layer).iterator();
							for (; layerNodes.hasNext(); )
							{
								layoutNode = (LayoutNode)layerNodes.next();
								if (!layoutNode.IsPlaced())
								{
									node = layoutNode.GetDrawingNode();
									extent = GetNodeSize(node) / 2 + this.ComputeNodeOffset(layoutNode);
									this.SetSolverDistance(node, separator, java.lang.Math.max(extent, this.GetNodeHalfExtent(node)));
								}
							}
						}
					}
					if (this.IsGroupFixed(layer + 1))
					{
						this.SetSolverDistance(separator, this.GetAttributeAt(layer + 1), 0);
					}
					else
					{
						if (this.AllNodesFixed(layer + 1))
						{
							this.SetSolverDistance(separator, this.GetAttributeAt(layer + 1), spacing[layer] + baseGap / 2);
						}
						else
						{
							layerNodes = graph2.GetLayer(layer + 1).iterator();
							for (; layerNodes.hasNext(); )
							{
								layoutNode = (LayoutNode)layerNodes.next();
								if (!layoutNode.IsPlaced())
								{
									node = layoutNode.GetDrawingNode();
									extent = GetNodeSize(node) / 2 + this.ComputeNodeOffset2(layoutNode);
									this.SetSolverDistance(separator, node, spacing[layer] + java.lang.Math.max(extent, this.GetNodeHalfExtent(node)));
								}
							}
						}
					}
				}
			}
			object[] lowerMarkers = new object[layerCount];
			object[] upperMarkers = new object[layerCount];
			int rank = 0;
			Iterator iter;
			LayoutNode rankNode;
			TSDNode drawingNode;
			double offset;
			for (; rank < layerCount; ++rank)
			{
				if (rankGaps[rank] > -1)
				{
					if (isCompactionEnabled)
					{
						if (layoutMode != 1)
						{
							// The two markers bound the extra band of this rank. Nodes lie below
							// the lower marker, and the band is rankGaps[rank] times maxSpacing
							// wide.
							lowerMarkers[rank] = new object();
							upperMarkers[rank] = new object();
							iter = graph2.GetLayer(rank).iterator();
							for (; iter.hasNext(); )
							{
								rankNode = (LayoutNode)iter.next();
								if (!rankNode.IsPlaced())
								{
									drawingNode = rankNode.GetDrawingNode();
									offset = GetNodeSize(drawingNode) / 2 + this.ComputeNodeOffset(rankNode) + maxSpacing / 2;
									this.SetSolverDistance(drawingNode, lowerMarkers[rank], java.lang.Math.max(offset, this.ComputeHalfExtent(drawingNode)));
								}
							}
							this.SetSolverDistance(lowerMarkers[rank], upperMarkers[rank], rankGaps[rank] * maxSpacing);
							if (rank < layerCount - 1)
							{
								if (this.AllNodesFixed(rank + 1))
								{
									this.SetSolverDistance(upperMarkers[rank], this.GetAttributeAt(rank + 1), baseGap / 2 + maxSpacing / 2);
								}
								else
								{
									iter = graph2.GetLayer(rank + 1).iterator();
									for (; iter.hasNext(); )
									{
										rankNode = (LayoutNode)iter.next();
										if (!rankNode.IsPlaced())
										{
											drawingNode = rankNode.GetDrawingNode();
											offset = GetNodeSize(drawingNode) / 2 + this.ComputeNodeOffset2(rankNode) + maxSpacing / 2;
											this.SetSolverDistance(upperMarkers[rank], drawingNode, java.lang.Math.max(offset, this.ComputeHalfExtent(drawingNode)));
										}
									}
								}
							}
						}
					}
				}
			}
			ConstraintSolver4.InitializeClass();
			ConstraintSolver4 solver = new ConstraintSolver4(GetLayerList().size());
			// Solver positions start from the distance solver's current values, so the result
			// stays close to the existing drawing.
			solver.SetConverged(true);
			iter = GetLayerList().iterator();
			object item;
			for (; iter.hasNext(); )
			{
				item = iter.next();
				solver.SetPosition(item, this.GetSolverValue(item));
			}
			iter = GetLayoutItems().iterator();
			WeightedPair pair;
			for (; iter.hasNext(); )
			{
				pair = (WeightedPair)iter.next();
				solver.AddSeparation(this.SelectValue(pair), this.GetBoundValue(pair), pair.GetWeight());
			}
			iter = graph.edges().iterator();
			TSDEdge edge;
			TSDNode target;
			for (; iter.hasNext(); )
			{
				edge = (TSDEdge)iter.next();
				drawingNode = (TSDNode)edge.getSourceNode();
				target = (TSDNode)edge.getTargetNode();
				// Each edge adds a unit weight that pulls its ends together.
				solver.AddPairWeight(drawingNode, target, 1);
			}
			int layerIndex = 0;
			for (; layerIndex < layerCount; ++layerIndex)
			{
				if (rankGaps[layerIndex] > -1 && isCompactionEnabled && layoutMode != 1)
				{
					solver.AddPairWeight(this.GetAttributeAt(layerIndex), lowerMarkers[layerIndex], 1);
				}
			}
			// This loop halves step until half of it no longer changes minSpacing when subtracted.
			// That gives the smallest step that still makes a difference at this magnitude.
			double step = this.minSpacing;
			for (; this.minSpacing - step / 2 < this.minSpacing; step = step / 2)
			{ }
			iter = GetLayoutItems().iterator();
			WeightedPair boundPair;
			for (; iter.hasNext(); )
			{
				boundPair = (WeightedPair)iter.next();
				// step grows to the largest violation of any weighted pair at the starting
				// positions.
				step = java.lang.Math.max(step, this.GetSolverValue(this.SelectValue(boundPair)) - this.GetSolverValue(this.GetBoundValue(boundPair))
												+ boundPair.GetWeight());
			}
			double minWeight = double.MaxValue;
			Iterator weights = GetLayoutItems().iterator();
			WeightedPair weighted;
			double weight;
			for (; weights.hasNext(); )
			{
				weighted = (WeightedPair)weights.next();
				weight = java.lang.Math.abs(weighted.GetWeight());
				// Only weights at least 100 times step count. The step size is a hundredth of the
				// smallest such weight, or else is based on step and minSpacing.
				if (100 * step <= weight)
				{
					minWeight = java.lang.Math.min(minWeight, weight);
				}
			}
			if (minWeight < double.MaxValue)
			{
				solver.SetStepSize(java.lang.Math.max(solver.GetMaxViolation(true), minWeight / 100));
			}
			else
			{
				solver.SetStepSize(java.lang.Math.max(solver.GetMaxViolation(true), java.lang.Math.max(step, this.minSpacing / 100)));
			}
			DifferenceConstraintSolver differenceSolver = new DifferenceConstraintSolver();
			differenceSolver.Initialize(solver);
			differenceSolver.RunStep();
			EdgeValueLookup values = (EdgeValueLookup)differenceSolver.GetOutput();
			Iterator items = GetLayerList().iterator();
			object layerItem;
			for (; items.hasNext(); )
			{
				layerItem = items.next();
				if (layerItem is TSDNode)
				{
					indexMap.put(layerItem, new Double(values.GetValue(layerItem)));
				}
			}
			Iterator nodes = graph.nodes().iterator();
			// All values are shifted so the smallest node coordinate becomes 0. Rank bounds and
			// level heights are shifted by the same amount to stay consistent.
			double minValue = double.MaxValue;
			for (; nodes.hasNext(); )
			{
				TSDNode current = (TSDNode)nodes.next();
				minValue = java.lang.Math.min(minValue, ((Double)indexMap.get(current)).doubleValue());
			}
			for (nodes = graph.nodes().iterator(); nodes.hasNext(); )
			{
				TSDNode current = (TSDNode)nodes.next();
				double value = ((Double)indexMap.get(current)).doubleValue();
				indexMap.put(current, new Double(value - minValue));
			}
			for (nodes = graph2.nodes().iterator(); nodes.hasNext(); )
			{
				LayoutNode layered = (LayoutNode)nodes.next();
				if (!layered.IsPlaced())
				{
					double value = ((Double)indexMap.get(layered.GetDrawingNode())).doubleValue();
					nodeCoordinates[((Integer)nodeIndexMap.get(layered)).intValue()][1] = value;
				}
			}
			int index = 0;
			for (; index < layerCount; ++index)
			{
				if (rankGaps[index] > -1 && isCompactionEnabled && layoutMode != 1)
				{
					lowerBounds[index] = values.GetValue(lowerMarkers[index]) - minValue;
					upperBounds[index] = values.GetValue(upperMarkers[index]) - minValue;
				}
				else
				{
					lowerBounds[index] = 0;
					// A rank without a band gets the widest possible bounds.
					upperBounds[index] = double.MaxValue;
				}
				if (this.AllNodesFixed(index))
				{
					LevelHeights[index] = values.GetValue(this.GetAttributeAt(index)) - minValue;
				}
			}
		}

		/// <summary>
		/// Initializes the labels of the nodes and of the two halves of each edge.
		/// </summary>
		private void InitializeLabels(int[] labels)
		{
			int index = 0;
			for (; index < nodeCount; index++)
			{
				labels[index] = GroupRoot[index];
			}
			index = 0;
			for (; index < edgeCount; index++)
			{
				int source = edgeSourceIndex[index];
				int target = edgeTargetIndex[index];
				int label = labels[source];
				// Edge halves come after all nodes, two slots per edge, so labels must have room
				// for nodeCount + 2 * edgeCount entries.
				int first = nodeCount + 2 * index;
				int second = first + 1;
				// The two halves of an edge share a label only when the edge joins two different
				// nodes that share a label, neither end has an offset, and neither end uses the
				// alternate order. A pinned edge takes the nodes' label; otherwise the halves
				// share their own label. In every other case each half keeps its own index.
				if (source != target && labels[target] == label && Offsets[source] == 0 && Offsets[target] == 0
					&& !alternateOrder[source] && !alternateOrder[target])
				{
					if (IsPinned2[index])
					{
						labels[first] = label;
						labels[second] = label;
					}
					else
					{
						labels[first] = first;
						labels[second] = first;
					}
				}
				else
				{
					labels[first] = first;
					labels[second] = second;
				}
			}
		}

		/// <summary>
		/// Computes a rank for each index from the given value pairs.
		/// </summary>
		/// <param name="firstValues">
		/// The first value of each index.
		/// </param>
		/// <param name="secondValues">
		/// The second value of each index.
		/// </param>
		/// <param name="result">
		/// An array storing the rank of each index.
		/// </param>
		/// <returns> 
		/// The largest rank.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double RunLayoutSolver(int[] firstValues, int[] secondValues, double[] result)
		{
			int count = result.Length;
			Integer[] indexes = new Integer[count];
			NodeList indexList = new NodeList();
			int i = 0;
			for (; i < count; i++)
			{
				indexes[i] = new Integer(i);
				indexList.add(indexes[i]);
			}
			TSArrayList coordinates = new TSArrayList(count);
			i = 0;
			for (; i < count; i++)
			{
				NodeCoordinates entry = new NodeCoordinates();
				entry.SetFirst(firstValues[i]);
				entry.SetSecond(secondValues[i]);
				entry.SetFirstFlag(0);
				entry.SetSecondFlag(0);
				coordinates.add(entry);
			}
			TwoPassSorter sorter = new TwoPassSorter();
			ItemListHolder2 holder = new ItemListHolder2();
			holder.SetItems(coordinates);
			sorter.Initialize(holder);
			sorter.RunStep();
			i = 0;
			Iterator iter = coordinates.iterator();
			for (; iter.hasNext(); )
			{
				// These first ranks come from sorting the value pairs. They feed the comparator
				// below and are then overwritten for every index found in the graph.
				result[i] = ((NodeCoordinates)iter.next()).GetRank();
				i++;
			}
			SortingTask task = new SortingTask();
			SortedPipeline pipeline = new SortedPipeline();
			pipeline.SetItems(indexList);
			// The pipeline builds a graph whose edges follow the order given by the comparator.
			// The longest incoming path of each node becomes the final rank of its index.
			pipeline.SetEnabled(false);
			pipeline.SetTarget(new IndexedValueAccessor(this, firstValues, secondValues));
			pipeline.SetComparator(new IndexOrderComparer(this, result));
			task.Initialize(pipeline);
			task.RunStep();
			GraphHolder graphHolder = (GraphHolder)task.GetOutput();
			CollectionGraph collectionGraph = graphHolder.GetGraph();
			Map ranks = ComputeLongestPathRanks(collectionGraph);
			Iterator nodes = collectionGraph.nodes().iterator();
			for (; nodes.hasNext(); )
			{
				DataNode dataNode = (DataNode)nodes.next();
				i = ((Integer)dataNode.GetValue()).intValue();
				result[i] = ((Integer)ranks.get(dataNode)).intValue();
			}
			// Starting at 0 means an empty result returns 0.
			double largest = 0;
			i = 0;
			for (; i < result.Length; i++)
			{
				largest = java.lang.Math.max(largest, result[i]);
			}
			return largest;
		}
	}
}
