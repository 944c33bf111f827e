/*
 * Computes horizontal coordinates for a ranked layout by merging nodes into rigid groups, building
 * a constraint network between those groups and solving it for one position per group. Run drives
 * the whole pipeline in a fixed order: chain compaction and ComputeSegmentRanges must finish
 * before SolveNetwork, and SolveNetwork must finish before bends and initial positions are
 * computed. The isConverged flag chooses between two ways of adding separation constraints and
 * between two finishing paths. Several small comparers and a bounds provider read the owner's
 * arrays through static accessors, so they depend on that state being filled first.
 */
using System;
using com.soldetro.util;
using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;


namespace com.soldetro.common
{

	public partial class CompactionLayout : LayoutStepBase
	{
		/// <summary>
		/// Each network variable stands for a group, and a node's final x is its group's solved
		/// position plus its fixed offset inside the group.
		/// </summary>
		private void SolveNetwork()
		{
			// Index space, in order: real and dummy nodes, then one index per cluster, then two
			// per chain, then four per rank per chain for auxiliary variables.
			int total = nodeCount + ClusterCount + 2 * chainCount + 4 * groupCount * chainCount;
			int[] root = new int[total];
			double[] offset = new double[total];
			for (int i = 0; i < total; i++)
			{
				root[i] = i;
				offset[i] = 0.0;
			}
			// Only node indices share roots; every cluster, chain and auxiliary index stays its
			// own one-member group.
			for (int i = 0; i < nodeCount; i++)
			{
				root[i] = GroupRoot[i];
				offset[i] = Offsets[i];
			}
			int[] groupIndex = new int[total];
			int groupTotal = 0;
			// Roots get dense group numbers in ascending index order, so consecutive root indices
			// get consecutive group numbers. The chain loop below relies on that when it uses
			// group and group + 1.
			for (int i = 0; i < total; i++)
			{
				if (i == root[i])
				{
					groupIndex[i] = groupTotal;
					groupTotal++;
				}
				else
				{
					groupIndex[i] = -1;
				}
			}
			// Non-roots copy their root's number, which requires each GroupRoot entry to point
			// directly at an index that is its own root.
			for (int i = 0; i < total; i++)
			{
				if (groupIndex[i] == -1)
				{
					groupIndex[i] = groupIndex[root[i]];
				}
			}
			PrinoVan network = new PrinoVan();
			TSNode[] networkNodes = new TSNode[groupTotal];
			double[] groupPositions = new double[groupTotal];
			int[] groupSizes = new int[groupTotal];
			for (int i = 0; i < groupTotal; i++)
			{
				networkNodes[i] = network.addNode();
				groupPositions[i] = 0.0;
				groupSizes[i] = 0;
			}
			// Seeds each node group with the mean of its members' current positions. For example,
			// members at 10 and 30 give a start of 20 after the division below.
			for (int i = 0; i < nodeCount; i++)
			{
				int group = groupIndex[i];
				groupPositions[group] += nodePositions[i];
				groupSizes[group]++;
			}
			// A cluster starts at the rightmost x of its left nodes, and its size is forced to 1
			// so the later division leaves that value unchanged.
			for (int c = 0; c < ClusterCount; c++)
			{
				int group = groupIndex[nodeCount + c];
				NodeSlot slot = Clusters[c];
				double position = nodePositions[((java.lang.Integer)nodeIndexMap.get(slot.GetLeftNodes().get(0))).intValue()];
				java.util.Iterator iter = slot.GetLeftNodes().iterator();
				while (iter.hasNext())
				{
					position = Math.Max(position, nodePositions[((java.lang.Integer)nodeIndexMap.get(iter.next())).intValue()]);
				}
				groupPositions[group] = position;
				groupSizes[group] = 1;
			}
			for (int c = 0; c < chainCount; c++)
			{
				int group = groupIndex[nodeCount + ClusterCount + 2 * c];
				groupPositions[group] = 0.0;
				groupSizes[group] = 1;
				groupPositions[group + 1] = 0.0;
				groupSizes[group + 1] = 1;
			}
			for (int i = nodeCount + ClusterCount + 2 * chainCount; i < total; i++)
			{
				int group = groupIndex[i];
				groupPositions[group] = 0.0;
				groupSizes[group] = 1;
			}
			ConstraintSolver4 solver = new ConstraintSolver4(groupTotal);
			// Every group has size at least 1 here: node roots count themselves and all other
			// groups were set to 1, so the division never divides by zero.
			for (int i = 0; i < groupTotal; i++)
			{
				groupPositions[i] /= groupSizes[i];
				solver.SetPosition(networkNodes[i], groupPositions[i]);
			}
			java.util.Map edgeLengths = new TSHashMap(nodeIndexMap.size());
			java.util.List slotEdges = new NodeList();
			// Orders each cluster slot between its left and right nodes. A left node must sit at
			// least half its width, corrected for its group offset, before the slot. A right node
			// must sit half its width plus the slot's own position after it.
			for (int c = 0; c < ClusterCount; c++)
			{
				int slotIndex = nodeCount + c;
				NodeSlot slot = Clusters[c];
				java.util.Iterator iter = slot.GetLeftNodes().iterator();
				while (iter.hasNext())
				{
					int source = ((java.lang.Integer)nodeIndexMap.get(iter.next())).intValue();
					TSEdge edge = network.addEdge(networkNodes[groupIndex[source]], networkNodes[groupIndex[slotIndex]]);
					edgeLengths.put(edge, new java.lang.Double(nodeWidths[source] / 2.0 + offset[source]));
					slotEdges.add(edge);
				}
				iter = slot.GetRightNodes().iterator();
				while (iter.hasNext())
				{
					int target = ((java.lang.Integer)nodeIndexMap.get(iter.next())).intValue();
					TSEdge edge = network.addEdge(networkNodes[groupIndex[slotIndex]], networkNodes[groupIndex[target]]);
					edgeLengths.put(edge, new java.lang.Double(nodeWidths[target] / 2.0 + slot.GetPosition() - offset[target]));
					slotEdges.add(edge);
				}
			}
			// The weight of 100 is passed with the chain index range, which lies between the
			// cluster indices and the auxiliary indices.
			double weight = 100.0;
			AddNodeEdges(solver, networkNodes, groupIndex, network, edgeLengths, slotEdges, weight, true, nodeCount + ClusterCount, nodeCount + ClusterCount + 2 * chainCount);
			if (isConverged)
			{
				// Collects vertical segments: one for each real node and for each dummy node alone
				// in its group, plus one per dummy chain spanning its first to last rank. The
				// third constructor argument is the node index that getX2 reads back below.
				java.util.List segments = new NodeList();
				for (int i = 0; i < nodeCount; i++)
				{
					if (i < RealNodeCount || groupSizes[groupIndex[i]] == 1)
					{
						double position = groupPositions[groupIndex[i]];
						TSConstSegment segment = new TSConstSegment(position, nodeRank[i], i, nodeRank[i]);
						segments.add(segment);
					}
				}
				for (int c = 0; c < ChainCount; c++)
				{
					int first = Chains[c][0];
					if (RealNodeCount <= first)
					{
						int last = Chains[c][Chains[c].Length - 1];
						double position = groupPositions[groupIndex[first]];
						TSConstSegment segment = new TSConstSegment(position, nodeRank[first], first, nodeRank[last]);
						segments.add(segment);
					}
				}
				// The sort-and-sweep step returns a graph whose edges join segments that must be
				// kept apart. Each edge becomes a separation between the two segments' groups.
				SortingTask task = new SortingTask();
				SortedPipeline pipeline = new SortedPipeline();
				pipeline.SetItems(segments);
				pipeline.SetEnabled(false);
				pipeline.SetTarget(new SegmentBoundsProvider(this));
				pipeline.SetComparator(new SegmentXComparator(this));
				task.Initialize(pipeline);
				task.RunStep();
				GraphHolder holder = (GraphHolder)task.GetOutput();
				CollectionGraph overlapGraph = holder.GetGraph();
				java.util.Iterator iter = overlapGraph.edges().iterator();
				while (iter.hasNext())
				{
					TSEdge edge = (TSEdge)iter.next();
					object sourceValue = ((DataNode)edge.getSourceNode()).GetValue();
					object targetValue = ((DataNode)edge.getTargetNode()).GetValue();
					int source = (int)((TSConstSegment)sourceValue).getX2();
					int target = (int)((TSConstSegment)targetValue).getX2();
					TSEdge overlapEdge = network.addEdge(networkNodes[groupIndex[source]], networkNodes[groupIndex[target]]);
					// The minimum gap between the two nodes is shifted by their in-group offsets,
					// because the constraint acts on group positions rather than node positions.
					edgeLengths.put(overlapEdge, new java.lang.Double(GetEdgeSeparation(source, target) + offset[source] - offset[target]));
				}
			}
			else
			{
				// Otherwise each rank is sorted by current x, and each pair of neighbours in that
				// order gets a separation edge.
				for (int g = 0; g < groupCount; g++)
				{
					quickSorter.indexSort(Rings[g].Length, Rings[g], nodePositions);
					for (int k = 0; k < Rings[g].Length - 1; k++)
					{
						int source = Rings[g][k];
						int target = Rings[g][k + 1];
						TSEdge edge = network.addEdge(networkNodes[groupIndex[source]], networkNodes[groupIndex[target]]);
						edgeLengths.put(edge, new java.lang.Double(GetEdgeSeparation(source, target) + offset[source] - offset[target]));
					}
				}
			}
			// The network edges are passed through an acyclic ordering before becoming solver
			// separations. Each edge read back must have a length in edgeLengths.
			EdgeListContext context = new EdgeListContext();
			AcyclicOrderingAlgorithm ordering = new AcyclicOrderingAlgorithm();
			context.SetGraph(network);
			context.SetEdges(slotEdges);
			ordering.Initialize(context);
			ordering.RunStep();
			ListLayoutResult ordered = (ListLayoutResult)ordering.GetOutput();
			java.util.Iterator orderedEdges = ordered.GetItemList().iterator();
			while (orderedEdges.hasNext())
			{
				TSEdge edge = (TSEdge)orderedEdges.next();
				solver.AddSeparation(edge.getSourceNode(), edge.getTargetNode(), ((java.lang.Double)edgeLengths.get(edge)).doubleValue());
			}
			AddCurvatureTerms(solver, weight, networkNodes, groupIndex);
			// Adds a soft straightening term between the groups of each edge's two ends. The
			// target difference combines both nodes' group offsets and the x offsets of the
			// lower-rank and upper-rank connectors. Edges inside one group are skipped because
			// they cannot bend relative to themselves.
			for (int e = 0; e < edgeCount; e++)
			{
				int source = edgeSourceIndex[e];
				int target = edgeTargetIndex[e];
				int sourceGroup = groupIndex[source];
				int targetGroup = groupIndex[target];
				if (sourceGroup != targetGroup)
				{
					TSDEdge drawingEdge = layoutEdges[e].DrawingEdge();
					LayoutNode sourceNode = graph2.GetNode((TSDNode)drawingEdge.getSourceNode());
					LayoutNode targetNode = graph2.GetNode((TSDNode)drawingEdge.getTargetNode());
					TSConnector lowerConnector;
					TSConnector upperConnector;
					// The lower connector is always the one on the lower-ranked end, whichever end
					// is the edge's source.
					if (sourceNode.GetRank() > targetNode.GetRank())
					{
						lowerConnector = drawingEdge.getTargetConnector();
						upperConnector = drawingEdge.getSourceConnector();
					}
					else
					{
						lowerConnector = drawingEdge.getSourceConnector();
						upperConnector = drawingEdge.getTargetConnector();
					}
					double lowerOffset = GetPortOffset(lowerConnector).getX();
					double upperOffset = GetPortOffset(upperConnector).getX();
					weight = 1.0;
					solver.AddPairWeight(networkNodes[sourceGroup], networkNodes[targetGroup], weight);
					solver.AddDifference(networkNodes[sourceGroup], networkNodes[targetGroup], weight * 2.0 * (offset[target] - offset[source] + upperOffset - lowerOffset));
				}
			}
			// edgeIndex follows graph.edges() order, so edgeEndpoints must have been filled in
			// that same order.
			int edgeIndex = -1;
			java.util.Iterator graphEdges = graph.edges().iterator();
			while (graphEdges.hasNext())
			{
				TSDEdge drawingEdge = (TSDEdge)graphEdges.next();
				edgeIndex++;
				int source = edgeEndpoints[edgeIndex][0];
				int target = edgeEndpoints[edgeIndex][1];
				// Only edges that skip more than one rank and have no chain nodes are handled
				// here.
				if (nodeRank[target] - nodeRank[source] > 1 && graph2.GetChainNodes(drawingEdge).isEmpty())
				{
					int sourceGroup = groupIndex[source];
					int targetGroup = groupIndex[target];
					if (sourceGroup != targetGroup)
					{
						LayoutNode sourceNode = graph2.GetNode((TSDNode)drawingEdge.getSourceNode());
						LayoutNode targetNode = graph2.GetNode((TSDNode)drawingEdge.getTargetNode());
						TSConnector lowerConnector;
						TSConnector upperConnector;
						if (sourceNode.GetRank() > targetNode.GetRank())
						{
							lowerConnector = drawingEdge.getTargetConnector();
							upperConnector = drawingEdge.getSourceConnector();
						}
						else
						{
							lowerConnector = drawingEdge.getSourceConnector();
							upperConnector = drawingEdge.getTargetConnector();
						}
						double lowerOffset = GetPortOffset(lowerConnector).getX();
						double upperOffset = GetPortOffset(upperConnector).getX();
						// The weight falls with the square of the rank span. A span of 3 gives
						// 1/9, so long direct edges pull far less than short ones.
						weight = 1.0 / (nodeRank[target] - nodeRank[source]) / (nodeRank[target] - nodeRank[source]);
						solver.AddPairWeight(networkNodes[sourceGroup], networkNodes[targetGroup], weight);
						solver.AddDifference(networkNodes[sourceGroup], networkNodes[targetGroup], weight * 2.0 * (offset[target] - offset[source] + upperOffset - lowerOffset));
					}
				}
			}
			// The solver step size scales with the minimum spacing, at one hundredth of it.
			solver.SetStepSize(minSpacing / 100.0);
			DifferenceConstraintSolver networkSolver = new DifferenceConstraintSolver();
			networkSolver.Initialize(solver);
			networkSolver.RunStep();
			EdgeValueLookup result = (EdgeValueLookup)networkSolver.GetOutput();
			for (int i = 0; i < groupTotal; i++)
			{
				groupPositions[i] = result.GetValue(networkNodes[i]);
			}
			for (int i = 0; i < nodeCount; i++)
			{
				nodePositions[i] = groupPositions[groupIndex[i]] + offset[i];
			}
			// The auxiliary coordinates hold the solved positions for the chain indices and the
			// indices after them, in index order starting at 0.
			auxiliaryCoords = new double[total - nodeCount - ClusterCount];
			for (int i = nodeCount + ClusterCount; i < total; i++)
			{
				auxiliaryCoords[i - nodeCount - ClusterCount] = groupPositions[groupIndex[i]];
			}
			// Shifts all nodes so the leftmost sits exactly at minSpacing. For example, a minimum
			// of 40 with minSpacing 10 subtracts 30 from every node. With no nodes, the loops do
			// nothing.
			double minimum = double.MaxValue;
			for (int i = 0; i < nodeCount; i++)
			{
				minimum = Math.Min(minimum, nodePositions[i]);
			}
			for (int i = 0; i < nodeCount; i++)
			{
				nodePositions[i] -= minimum - minSpacing;
			}
		}

		/// <summary>
		/// Derives, per rank, which nodes lie inside the span covered by a chain, and for each node
		/// the nearest chain boundary on each side. Arrays indexed by rank use groupCount as their
		/// length, and Rings[rank][k] is the node at order k in that rank.
		/// </summary>
		private void ComputeSegmentRanges()
		{
			// isBridge has one entry per gap between layers. A rank gets true when a chain
			// continues from it to the next rank.
			isBridge = new bool[graph2.GetLayerCount() - 1];
			isPinned = new bool[nodeCount];
			groupIds = new int[nodeCount];
			firstSegment = new int[nodeCount];
			lastSegment = new int[nodeCount];
			isEndpoint = new bool[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				groupIds[i] = -1;
				firstSegment[i] = -1;
				lastSegment[i] = -1;
				isEndpoint[i] = false;
			}
			int[] lowest = new int[groupCount];
			int[] highest = new int[groupCount];
			for (int g = 0; g < groupCount; g++)
			{
				lowest[g] = int.MaxValue;
				highest[g] = int.MinValue;
			}
			// For each chain, the lowest and highest order it reaches on each rank are gathered
			// first.
			for (int c = 0; c < chainCount; c++)
			{
				if (chains[c] != null)
				{
					java.util.Iterator iter = chains[c].GetEntries().iterator();
					int minRank = int.MaxValue;
					int maxRank = int.MinValue;
					while (iter.hasNext())
					{
						int node = ((java.lang.Integer)nodeIndexMap.get(iter.next())).intValue();
						lowest[nodeRank[node]] = Math.Min(lowest[nodeRank[node]], nodeOrder[node]);
						highest[nodeRank[node]] = Math.Max(highest[nodeRank[node]], nodeOrder[node]);
						minRank = Math.Min(minRank, nodeRank[node]);
						maxRank = Math.Max(maxRank, nodeRank[node]);
					}
					// The loop indexes Rings with lowest and highest, so the chain must have at
					// least one entry on every rank from minRank to maxRank.
					for (int rank = minRank; rank <= maxRank; rank++)
					{
						if (rank < maxRank)
						{
							isBridge[rank] = true;
						}
						isEndpoint[Rings[rank][lowest[rank]]] = true;
						isEndpoint[Rings[rank][highest[rank]]] = true;
						// Every node between the chain's extreme orders on a rank is pinned and
						// tagged with the chain, including foreign nodes lying between them.
						for (int k = lowest[rank]; k <= highest[rank]; k++)
						{
							isPinned[Rings[rank][k]] = true;
							groupIds[Rings[rank][k]] = c;
							if (k == lowest[rank])
							{
								firstSegment[Rings[rank][k]] = c;
							}
							if (k == highest[rank])
							{
								lastSegment[Rings[rank][k]] = c;
							}
						}
						// Resetting the per-rank extremes lets the next chain start from empty
						// bounds.
						lowest[rank] = int.MaxValue;
						highest[rank] = int.MinValue;
					}
				}
			}
			// Rewrites firstSegment from "chain starting here" to "nearest chain starting strictly
			// to the left". For nodes a, b, c where a chain starts at b, the result is a = -1, b =
			// -1, c = that chain.
			for (int rank = 0; rank < groupCount; rank++)
			{
				int previous = -1;
				for (int k = 0; k < Rings[rank].Length; k++)
				{
					int node = Rings[rank][k];
					int chain = firstSegment[node];
					firstSegment[node] = previous;
					if (chain > -1)
					{
						previous = chain;
					}
				}
				// The mirror pass makes lastSegment the nearest chain ending strictly to the
				// right, scanning from the highest order down.
				previous = -1;
				for (int k = Rings[rank].Length - 1; k >= 0; k--)
				{
					int node = Rings[rank][k];
					int chain = lastSegment[node];
					lastSegment[node] = previous;
					if (chain > -1)
					{
						previous = chain;
					}
				}
			}
		}

		/// <summary>
		/// The lower and upper arrays start at zero and are shared by SolveNodePositions and
		/// ComputeRankBounds. LevelHeights must exist before SolveNodePositions runs.
		/// </summary>
		private void ComputeInitialPositions()
		{
			double[] spacing = new double[groupCount];
			ComputeRankSpacing(spacing);
			BuildAdjacencyLists();
			double[] weights = new double[groupCount];
			double[] lower = new double[groupCount];
			double[] upper = new double[groupCount];
			ComputeCrossingWeights(weights);
			LevelHeights = new double[groupCount];
			SolveNodePositions(spacing, weights, lower, upper);
			ComputeSlotSpans();
			ComputeRankBounds(weights, lower, upper);
			PlaceVerticalAnchors();
		}

		private java.util.List GetLayerList()
		{
			return distanceSolver.GetNodeObjects();
		}

		public CompactionLayout()
		{
		}

		/// <summary>
		/// The steps depend on one another, and each one reads arrays filled by the steps before
		/// it. The orientation is changed at the start and restored last.
		/// </summary>
		protected internal override void Run()
		{
			quickSorter = new com.soldetro.service.layout.TSQuickSort();
			InitializeLayout();
			SetOrientationFlags();
			ComputeUnitSize();
			MarkFixedNodes();
			ComputeComponents();
			BuildIncidenceLists();
			BuildRankMembers();
			BuildIncomingEdges();
			BuildOutgoingEdges();
			MarkSingleEdges();
			CompactChains();
			ComputeSegmentRanges();
			UpdateOrientations(1);
			InitializeGroups();
			SolveNetwork();
			AssignBendSides();
			ClassifyBends();
			ComputeInitialPositions();
			// isConverged selects the same branch that SolveNetwork used for its separations. The
			// other path runs a second orientation update and compaction pass before building slot
			// geometry.
			if (isConverged)
			{
				BuildSlotGeometry();
				ComputeCoordinates();
			}
			else
			{
				UpdateOrientations(2);
				ComputeEdgeSpans();
				RunCompaction(3);
				BuildSlotGeometry();
				ComputeLayout();
			}
			RouteEdges2();
			RestoreOrientation();
		}

		/// <summary>
		/// Gives each edge two slot indices, nodeCount + 2e for the source side and nodeCount + 2e
		/// + 1 for the target side. Each slot is placed between its node's left neighbour and the
		/// node returned by NextLevelNode. A missing neighbour (-1) adds no edge.
		/// </summary>
		private void AddPairEdges(TSNode[] networkNodes, int[] groupIndex, double[] offset, PrinoVan network, java.util.Map edgeLengths, java.util.List edges)
		{
			for (int e = 0; e < edgeCount; e++)
			{
				for (int side = 0; side < 2; side++)
				{
					int node;
					int slot;
					if (side == 0)
					{
						node = edgeSourceIndex[e];
						slot = nodeCount + 2 * e;
					}
					else
					{
						node = edgeTargetIndex[e];
						slot = nodeCount + 2 * e + 1;
					}
					int left = LeftNeighbor[node];
					int right = NextLevelNode[node];
					TSEdge edge;
					if (left > -1)
					{
						edge = network.addEdge(networkNodes[groupIndex[left]], networkNodes[groupIndex[slot]]);
						edgeLengths.put(edge, new java.lang.Double(nodeWidths[left] / 2.0 + offset[left]));
						edges.add(edge);
					}
					if (right > -1)
					{
						edge = network.addEdge(networkNodes[groupIndex[slot]], networkNodes[groupIndex[right]]);
						// On the right side the offset is subtracted, while on the left side it is
						// added, because the constraint points from the slot into the neighbour's
						// group.
						edgeLengths.put(edge, new java.lang.Double(nodeWidths[right] / 2.0 - offset[right]));
						edges.add(edge);
					}
				}
			}
		}
	}

	/// <summary>
	/// Orders integer pairs in descending order, first by the first element and then by the second.
	/// It returns 0 only when both elements are equal.
	/// </summary>
	internal class PairComparer : java.lang.Object, java.util.Comparator
	{
		internal CompactionLayout Owner;

		internal PairComparer(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			TSPair o1 = (TSPair)first;
			TSPair o2 = (TSPair)second;
			int i = ((java.lang.Integer)o1.getFirstObject()).intValue() - ((java.lang.Integer)o2.getFirstObject()).intValue();
			if (i < 0)
			{
				return 1;
			}
			if (i > 0)
			{
				return -1;
			}
			int j = ((java.lang.Integer)o1.getSecondObject()).intValue() - ((java.lang.Integer)o2.getSecondObject()).intValue();
			if (j < 0)
			{
				return 1;
			}
			if (j > 0)
			{
				return -1;
			}
			return 0;
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	/// <summary>
	/// Orders node indices by the x of their center points. GetScaledSpan turns the difference into
	/// the comparison result.
	/// </summary>
	internal class PrimaryXComparer : java.lang.Object, java.util.Comparator
	{
		internal CompactionLayout Owner;

		internal PrimaryXComparer(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			double x1 = CompactionLayout.GetCenterPoints(Owner)[((java.lang.Integer)first).intValue()].getX();
			double x2 = CompactionLayout.GetCenterPoints(Owner)[((java.lang.Integer)second).intValue()].getX();
			return CompactionLayout.GetScaledSpan(Owner, x1 - x2);
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	/// <summary>
	/// Same as the center comparer, but keyed on the x of each index's left corner.
	/// </summary>
	internal class SecondaryXComparer : java.lang.Object, java.util.Comparator
	{
		internal CompactionLayout Owner;

		internal SecondaryXComparer(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			double x1 = CompactionLayout.GetLeftCorners(Owner)[((java.lang.Integer)first).intValue()].getX();
			double x2 = CompactionLayout.GetLeftCorners(Owner)[((java.lang.Integer)second).intValue()].getX();
			return CompactionLayout.GetScaledSpan(Owner, x1 - x2);
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	/// <summary>
	/// Compares (side, index) pairs by x. The first pair's side picks the array for both items: 0
	/// reads the right offsets and any other value reads the left offsets.
	/// </summary>
	internal class LayerSideComparer : java.lang.Object, java.util.Comparator
	{
		internal CompactionLayout Owner;

		internal LayerSideComparer(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			TSPair o1 = (TSPair)first;
			TSPair o2 = (TSPair)second;
			int firstIndex = ((java.lang.Integer)o1.getSecondObject()).intValue();
			int secondIndex = ((java.lang.Integer)o2.getSecondObject()).intValue();
			double firstX;
			double secondX;
			if (((java.lang.Integer)o1.getFirstObject()).intValue() == 0)
			{
				firstX = CompactionLayout.GetRightOffsets(Owner)[firstIndex].getX();
				secondX = CompactionLayout.GetRightOffsets(Owner)[secondIndex].getX();
			}
			else
			{
				firstX = CompactionLayout.GetLeftOffsets(Owner)[firstIndex].getX();
				secondX = CompactionLayout.GetLeftOffsets(Owner)[secondIndex].getX();
			}
			return CompactionLayout.GetScaledSpan(Owner, firstX - secondX);
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	/// <summary>
	/// Orders edge slot indices that share a rank class. The edge number is recovered as (index -
	/// nodeCount) / 2. The rank of the first index modulo 3 picks the rule, and the remainder 1
	/// always returns 0.
	/// </summary>
	internal class SegmentOrderComparer : java.lang.Object, java.util.Comparator
	{
		internal CompactionLayout Owner;

		internal SegmentOrderComparer(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			int firstIndex = ((java.lang.Integer)first).intValue();
			int secondIndex = ((java.lang.Integer)second).intValue();
			int slot = CompactionLayout.GetNodeRanks(Owner)[firstIndex];
			double firstValue = CompactionLayout.GetPositions(Owner)[firstIndex];
			double secondValue = CompactionLayout.GetPositions(Owner)[secondIndex];
			int firstEdge = (firstIndex - CompactionLayout.GetNodeCount(Owner)) / 2;
			int secondEdge = (secondIndex - CompactionLayout.GetNodeCount(Owner)) / 2;
			int result = 0;
			if (slot % 3 == 0)
			{
				// When neither edge is pinned or lower-target flagged, near-equal slot positions
				// fall back to the positions at index - 1. The same fallback applies when either
				// edge lacks its target-point flag. The tolerance is a thousandth of the target
				// node's width, 0.05 for a width of 50.
				if (!CompactionLayout.GetPinnedFlags(Owner)[firstEdge] && !CompactionLayout.GetLowerTargetFlags(Owner)[firstEdge] && (!CompactionLayout.GetPinnedFlags(Owner)[secondEdge] && !CompactionLayout.GetLowerTargetFlags(Owner)[secondEdge]))
				{
					double tolerance = CompactionLayout.GetNodeWidths(Owner)[CompactionLayout.GetEdgeTargets(Owner)[firstEdge]] / 1000.0;
					if (Math.Abs(firstValue - secondValue) < tolerance || !CompactionLayout.GetTargetPointFlags(Owner)[firstEdge] || !CompactionLayout.GetTargetPointFlags(Owner)[secondEdge])
					{
						firstValue = CompactionLayout.GetPositions(Owner)[firstIndex - 1];
						secondValue = CompactionLayout.GetPositions(Owner)[secondIndex - 1];
					}
				}
				// Ties are broken by the right offsets' y, then by the left offsets' y.
				result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
				if (result == 0)
				{
					firstValue = CompactionLayout.GetRightOffsets(Owner)[firstEdge].getY();
					secondValue = CompactionLayout.GetRightOffsets(Owner)[secondEdge].getY();
					result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
					if (result == 0)
					{
						firstValue = CompactionLayout.GetLeftOffsets(Owner)[firstEdge].getY();
						secondValue = CompactionLayout.GetLeftOffsets(Owner)[secondEdge].getY();
						result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
					}
				}
			}
			else if (slot % 3 == 2)
			{
				// Mirrors the branch above for the source side: it reads index + 1 and checks the
				// fixed, lower-source and source-point flags. Ties check the left offsets' y
				// before the right.
				if (!CompactionLayout.GetFixedFlags(Owner)[firstEdge] && !CompactionLayout.GetLowerSourceFlags(Owner)[firstEdge] && (!CompactionLayout.GetFixedFlags(Owner)[secondEdge] && !CompactionLayout.GetLowerSourceFlags(Owner)[secondEdge]))
				{
					double tolerance = CompactionLayout.GetNodeWidths(Owner)[CompactionLayout.GetEdgeSources(Owner)[firstEdge]] / 1000.0;
					if (Math.Abs(firstValue - secondValue) < tolerance || !CompactionLayout.GetSourcePointFlags(Owner)[firstEdge] || !CompactionLayout.GetSourcePointFlags(Owner)[secondEdge])
					{
						firstValue = CompactionLayout.GetPositions(Owner)[firstIndex + 1];
						secondValue = CompactionLayout.GetPositions(Owner)[secondIndex + 1];
					}
				}
				result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
				if (result == 0)
				{
					firstValue = CompactionLayout.GetLeftOffsets(Owner)[firstEdge].getY();
					secondValue = CompactionLayout.GetLeftOffsets(Owner)[secondEdge].getY();
					result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
					if (result == 0)
					{
						firstValue = CompactionLayout.GetRightOffsets(Owner)[firstEdge].getY();
						secondValue = CompactionLayout.GetRightOffsets(Owner)[secondEdge].getY();
						result = CompactionLayout.GetScaledSpan(Owner, firstValue - secondValue);
					}
				}
			}
			return result;
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	/// <summary>
	/// Gives each segment a vertical extent widened by 0.1 at each end. A segment from 3 to 3
	/// becomes 2.9 to 3.1, so segments with equal values overlap while values 3 and 4 leave a gap.
	/// </summary>
	internal class SegmentBoundsProvider : java.lang.Object, IWeightProvider
	{
		internal CompactionLayout Owner;

		internal SegmentBoundsProvider(CompactionLayout owner)
		{
			Owner = owner;
		}

		public virtual double GetWeight(object segment)
		{
			return ((TSConstSegment)segment).getY1() - 0.1;
		}

		public virtual double GetPenalty(object segment)
		{
			return ((TSConstSegment)segment).getY2() + 0.1;
		}
	}

}
