/*
 * Builds the index tables and port placements that a compaction layout step works from. Nodes are
 * chained through shared groups, each chain carrying per-node offsets. Per-node incidence lists
 * are made for Clusters and for edges, and node indices are grouped by rank into Rings. Port
 * offsets along node sides are spread inside a band, and edge endpoints are packed into small
 * arrays. BuildOutgoingEdges and BuildIncomingEdges must run before MarkSingleEdges and
 * ComputeEdgeSpans, and BuildRankMembers must run before NeedsDetour and AssignPortOffsets,
 * because each later method reads arrays the earlier one fills.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {
	
	public partial class CompactionLayout : LayoutStepBase
	{
		/// <summary>
		/// Walks layers in order and starts a new block at each node not yet reached. A
		/// breadth-first walk over the groups containing reached nodes pulls every member of those
		/// groups into the same block, each with a center offset relative to the node it was
		/// reached from. Blocks with two or more nodes become Chains (node indices in layer order),
		/// and each chained node's offset is stored in Offsets. ChainCount ends as the number of
		/// rows in Chains.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  ComputeComponents()
		{
			// Maps each graph node to the groups containing it, so the walk below can go from a
			// node to its groups without scanning all groups.
			com.soldetro.util.TSHashMap hashMap = new com.soldetro.util.TSHashMap(graph2.numberOfNodes());
			java.util.Iterator iter = graph2.nodes().iterator();
			while (iter.hasNext())
			{
				// Every node gets a list, even one in no group, so the lookups further down always
				// find a list for a graph node.
				hashMap.put(iter.next(), new NodeList());
			}
			for (int i = 0; i < GroupCount; i++)
			{
				java.util.List nodeList = Groups[i].GetNodes();
				java.util.Iterator iterator = nodeList.iterator();
				while (iterator.hasNext())
				{
					LayoutNode node = (LayoutNode) iterator.next();
					((java.util.List) hashMap.get(node)).add(Groups[i]);
				}
			}
			// A missing block number marks a node as unvisited. protoCenters holds each node's
			// offset from its block's root, and protoToParentNodes records, for each queued group,
			// the node it was reached from.
			com.soldetro.util.TSHashMap nodeProtosToBlockNumber = new com.soldetro.util.TSHashMap(graph2.numberOfNodes());
			com.soldetro.util.TSHashMap protoCenters = new com.soldetro.util.TSHashMap(graph2.numberOfNodes());
			com.soldetro.util.TSHashMap protoToParentNodes = new com.soldetro.util.TSHashMap();
			NodeList childProtoqueue = new NodeList();
			this.ChainCount = 0;
			for (int i = 0; i < graph2.GetLayerCount(); i++)
			{
				java.util.Iterator iterator = graph2.GetLayer(i).iterator();
				while (iterator.hasNext())
				{
					LayoutNode clusterProto = (LayoutNode) iterator.next();
					// Nodes already pulled into an earlier block by a group are skipped here, so
					// each node belongs to exactly one block.
					if (nodeProtosToBlockNumber.get(clusterProto) == null)
					{
						nodeProtosToBlockNumber.put(clusterProto, new java.lang.Integer(this.ChainCount));
						protoCenters.put(clusterProto, new java.lang.Double(0.0));
						java.util.List protos = (java.util.List) hashMap.get(clusterProto);
						java.util.Iterator protoIterator = protos.iterator();
						while (protoIterator.hasNext())
						{
							object p = protoIterator.next();
							protoToParentNodes.put(p, clusterProto);
							childProtoqueue.add(p);
						}
						while (!childProtoqueue.isEmpty())
						{
							NodeSequence currProto = (NodeSequence) childProtoqueue.removeFirst();
							LayoutNode parentNode = (LayoutNode) protoToParentNodes.get(currProto);
							// A group's members are positioned relative to the node that queued
							// it, so offsets build up along a path of groups.
							double protoCenter = (double) ((double) ((java.lang.Number) protoCenters.get(parentNode)).doubleValue());
							double protoWidth = (double) this.GetNodeExtent(parentNode);
							java.util.Iterator memberIterator = currProto.GetNodes().iterator();
							while (memberIterator.hasNext())
							{
								LayoutNode node = (LayoutNode) memberIterator.next();
								// Members already placed, including the parent itself, are left
								// alone, so the first path to reach a node fixes its offset. A
								// group queued twice does nothing the second time.
								if (nodeProtosToBlockNumber.get(node) == null)
								{
									double nodeWidth = (double) this.GetNodeExtent(node);
									double distFromParent = 0;
									// Worked case with node extent 30 and parent extent 10:
									// horizontally, group index 1 gives +10 and index 2 gives -10.
									// The vertical branch swaps the two signs, and any other index
									// keeps the centers aligned (0).
									if (IsHorizontal)
									{
										if (currProto.GetIndex() == 1)
										{
											distFromParent = (double) ((nodeWidth - protoWidth) / 2);
										}
										else if (currProto.GetIndex() == 2)
										{
											distFromParent = (double) (-(nodeWidth - protoWidth) / 2);
										}
									}
									else if (currProto.GetIndex() == 2)
									{
										distFromParent = (double) ((nodeWidth - protoWidth) / 2);
									}
									else if (currProto.GetIndex() == 1)
									{
										distFromParent = (double) (-(nodeWidth - protoWidth) / 2);
									}
									nodeProtosToBlockNumber.put(node, new java.lang.Integer(this.ChainCount));
									protoCenters.put(node, new java.lang.Double(protoCenter + distFromParent));
									protos = (java.util.List) hashMap.get(node);
									java.util.Iterator childIterator = protos.iterator();
									while (childIterator.hasNext())
									{
										object p = childIterator.next();
										protoToParentNodes.put(p, node);
										childProtoqueue.add(p);
									}
								}
							}
						}
					}
					// Runs for every layer node, including ones already placed, so block ids are
					// unique but can skip values. The skipped ids leave empty buckets below.
					this.ChainCount++;
				}
			}
			java.util.List[] interClusterRankBlocks = new java.util.List[this.ChainCount];
			for (int i = 0; i < this.ChainCount; i++)
			{
				interClusterRankBlocks[i] = new NodeList();
			}
			// Filling buckets by walking the layers in order leaves each chain listed in layer
			// order.
			for (int i = 0; i < graph2.GetLayerCount(); i++)
			{
				java.util.Iterator iterator = graph2.GetLayer(i).iterator();
				while (iterator.hasNext())
				{
					LayoutNode node = (LayoutNode) iterator.next();
					interClusterRankBlocks[((java.lang.Integer) nodeProtosToBlockNumber.get(node)).intValue()].add(node);
				}
			}
			// Single-node blocks are not chains, so only buckets of size two or more are counted
			// and kept.
			int counter = 0;
			for (int i = 0; i < this.ChainCount; i++)
			{
				if (interClusterRankBlocks[i].size() > 1)
				{
					counter++;
				}
			}
			Chains = new int[counter][];
			// Indexed by node number; nodes outside any kept chain keep offset 0.
			Offsets = new double[nodeCount];
			counter = 0;
			for (int i = 0; i < this.ChainCount; i++)
			{
				if (interClusterRankBlocks[i].size() > 1)
				{
					Chains[counter] = new int[interClusterRankBlocks[i].size()];
					int count = 0;
					java.util.Iterator blockIterator = interClusterRankBlocks[i].iterator();
					while (blockIterator.hasNext())
					{
						LayoutNode node = (LayoutNode) blockIterator.next();
						// nodeIndexMap must hold an Integer for every layer node, because its
						// result is unboxed without a check.
						int nodeNum = ((java.lang.Integer) nodeIndexMap.get(node)).intValue();
						Chains[counter][count] = nodeNum;
						Offsets[nodeNum] = (double) ((java.lang.Number) protoCenters.get(node)).doubleValue();
						count++;
					}
					counter++;
				}
			}
			this.ChainCount = counter;
		}
		/// <summary>
		/// Two-pass bucket build. The first pass counts, per node, how many Clusters list it among
		/// left nodes (in) and right nodes (out). Exact-size arrays are then allocated and a second
		/// pass fills them with cluster indices in ascending order. A node listed twice by one
		/// cluster gets that index twice.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  BuildIncidenceLists()
		{
			inEdgeIndices = new int[nodeCount][];
			outEdgeIndices = new int[nodeCount][];
			int[] inCrossEdgeCounts = new int[nodeCount];
			int[] outCrossEdgeCounts = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				inCrossEdgeCounts[i] = 0;
				outCrossEdgeCounts[i] = 0;
			}
			for (int i = 0; i < ClusterCount; i++)
			{
				NodeSlot crossEdge = Clusters[i];
				java.util.Iterator iterator = crossEdge.GetLeftNodes().iterator();
				while (iterator.hasNext())
				{
					object tail = iterator.next();
					int tailNum = ((java.lang.Integer) nodeIndexMap.get(tail)).intValue();
					inCrossEdgeCounts[tailNum]++;
				}
				iterator = crossEdge.GetRightNodes().iterator();
				while (iterator.hasNext())
				{
					object head = iterator.next();
					int headNum = ((java.lang.Integer) nodeIndexMap.get(head)).intValue();
					outCrossEdgeCounts[headNum]++;
				}
			}
			// After allocation the counters are reset and reused as write cursors for the fill
			// pass.
			for (int i = 0; i < nodeCount; i++)
			{
				inEdgeIndices[i] = new int[inCrossEdgeCounts[i]];
				outEdgeIndices[i] = new int[outCrossEdgeCounts[i]];
				inCrossEdgeCounts[i] = 0;
				outCrossEdgeCounts[i] = 0;
			}
			for (int i = 0; i < ClusterCount; i++)
			{
				NodeSlot crossEdge = Clusters[i];
				java.util.Iterator iterator = crossEdge.GetLeftNodes().iterator();
				while (iterator.hasNext())
				{
					object tail = iterator.next();
					int tailNum = ((java.lang.Integer) nodeIndexMap.get(tail)).intValue();
					inEdgeIndices[tailNum][inCrossEdgeCounts[tailNum]] = i;
					inCrossEdgeCounts[tailNum]++;
				}
				iterator = crossEdge.GetRightNodes().iterator();
				while (iterator.hasNext())
				{
					object head = iterator.next();
					int headNum = ((java.lang.Integer) nodeIndexMap.get(head)).intValue();
					outEdgeIndices[headNum][outCrossEdgeCounts[headNum]] = i;
					outCrossEdgeCounts[headNum]++;
				}
			}
		}
		
		/// <summary>
		/// Builds, per node, the target node indices (not edge indices) of its edges, using the
		/// same count-allocate-fill pattern. Self-loops are skipped, and parallel edges give
		/// repeated entries. Example: edges 0→1, 0→2, 1→1 give outgoingEdges[0] = {1, 2} and
		/// outgoingEdges[1] = {}.
		/// </summary>
		private void  BuildOutgoingEdges()
		{
			outgoingEdges = new int[nodeCount][];
			int[] counts = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < edgeCount; i++)
			{
				if (edgeSourceIndex[i] != edgeTargetIndex[i])
				{
					counts[edgeSourceIndex[i]]++;
				}
			}
			for (int i = 0; i < nodeCount; i++)
			{
				outgoingEdges[i] = new int[counts[i]];
			}
			for (int i = 0; i < nodeCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < edgeCount; i++)
			{
				if (edgeSourceIndex[i] != edgeTargetIndex[i])
				{
					outgoingEdges[edgeSourceIndex[i]][counts[edgeSourceIndex[i]]] = edgeTargetIndex[i];
					counts[edgeSourceIndex[i]]++;
				}
			}
		}
		
		/// <summary>
		/// Mirror of BuildOutgoingEdges: per target node, the source indices of its incoming edges,
		/// with self-loops skipped and parallel edges repeated.
		/// </summary>
		private void  BuildIncomingEdges()
		{
			incomingEdges = new int[nodeCount][];
			int[] counts = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < edgeCount; i++)
			{
				if (edgeSourceIndex[i] != edgeTargetIndex[i])
				{
					counts[edgeTargetIndex[i]]++;
				}
			}
			for (int i = 0; i < nodeCount; i++)
			{
				incomingEdges[i] = new int[counts[i]];
			}
			for (int i = 0; i < nodeCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < edgeCount; i++)
			{
				if (edgeSourceIndex[i] != edgeTargetIndex[i])
				{
					incomingEdges[edgeTargetIndex[i]][counts[edgeTargetIndex[i]]] = edgeSourceIndex[i];
					counts[edgeTargetIndex[i]]++;
				}
			}
		}
		
		/// <summary>
		/// Reads outgoingEdges and incomingEdges, so both builders must run first. For each edge,
		/// when its source has exactly one distinct-target entry, the edge index goes into
		/// componentRoots[source]. When its target has exactly one incoming entry, the edge index
		/// goes into componentSizes[target]. Later edges overwrite earlier ones, and entries never
		/// written stay 0.
		/// </summary>
		private void  MarkSingleEdges()
		{
			componentSizes = new int[nodeCount];
			componentRoots = new int[nodeCount];
			for (int i = 0; i < edgeCount; i++)
			{
				int srcNodeNum = edgeSourceIndex[i];
				int tgtNodeNum = edgeTargetIndex[i];
				if (outgoingEdges[srcNodeNum].Length == 1)
				{
					componentRoots[srcNodeNum] = i;
				}
				if (incomingEdges[tgtNodeNum].Length == 1)
				{
					componentSizes[tgtNodeNum] = i;
				}
			}
		}
		/// <summary>
		/// Sets groupCount to the layer count and fills Rings[r] with the node indices whose
		/// nodeRank is r, in ascending index order. Every nodeRank value must lie in [0, layer
		/// count), or the array indexing fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  BuildRankMembers()
		{
			groupCount = graph2.GetLayerCount();
			int[] counts = new int[groupCount];
			for (int i = 0; i < groupCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < nodeCount; i++)
			{
				counts[nodeRank[i]]++;
			}
			Rings = new int[groupCount][];
			for (int i = 0; i < groupCount; i++)
			{
				Rings[i] = new int[counts[i]];
			}
			for (int i = 0; i < groupCount; i++)
			{
				counts[i] = 0;
			}
			for (int i = 0; i < nodeCount; i++)
			{
				Rings[nodeRank[i]][counts[nodeRank[i]]] = i;
				counts[nodeRank[i]]++;
			}
		}
		/// <summary>
		/// Needs incomingEdges and outgoingEdges built. forwardLink comes from each node's incoming
		/// neighbours and backwardLink from its outgoing neighbours, both through
		/// FindNearestNeighbour.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  ComputeEdgeSpans()
		{
			forwardLink = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				forwardLink[i] = this.FindNearestNeighbour(i, incomingEdges[i]);
			}
			backwardLink = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				backwardLink[i] = this.FindNearestNeighbour(i, outgoingEdges[i]);
			}
		}
		
		/// <summary>
		/// Returns -1, 0 or 1. NaN fails both comparisons and yields 0.
		/// </summary>
		private int SignOf(double d)
		{
			int returnValue;
			if (d < 0.0f)
			{
				returnValue = - 1;
			}
			else if (d > 0.0f)
			{
				returnValue = 1;
			}
			else
			{
				returnValue = 0;
			}
			return returnValue;
		}
		/// <summary>
		/// Solves spacing with unit weights into recentered, then keeps the result inside a band of
		/// half-width d/2 − minSpacing/100 around 0. Example: d = 100 and minSpacing = 200 give
		/// [-48, 48]; if d/2 is below minSpacing/100, the band collapses to 0. Weights then pull
		/// entries back toward their original locations, and a final clamp enforces the band.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  ApplyBoundedOffsets(double d, int count, double[] values, double[] locations, double[] weights, double[] recentered)
		{
			ConstraintSolver5.SolveWithUnitWeights(count, values, locations, recentered);
			double min = System.Math.Min((double) 0.0f, - (double) d / 2 + minSpacing / 100);
			double max = System.Math.Max((double) 0.0f, (double) d / 2 - minSpacing / 100);
			double v0 = recentered[0];
			// Needs count of at least 1. Both callers return early on an empty list.
			double vn = recentered[count - 1];
			if (v0 < min || max < vn)
			{
				// If the solved spread is wider than the band, it is rescaled linearly onto the
				// band, starting at min. Otherwise the whole run is shifted back inside the band.
				// This step reads recentered as sorted, using its first and last entries as the
				// extremes.
				if (max - min < vn - v0)
				{
					for (int i = 0; i < count; i++)
					{
						recentered[i] = (double) (min + (recentered[i] - v0) / (vn - v0) * (max - min));
					}
				}
				else if (v0 < min)
				{
					for (int i = 0; i < count; i++)
					{
						recentered[i] += (min - v0);
					}
				}
				else if (max < vn)
				{
					for (int i = 0; i < count; i++)
					{
						recentered[i] -= (vn - max);
					}
				}
			}
			// Forward sweep over runs of entries lying below their location. The scale is the
			// running minimum of the weights clamped to [0, 1], and it resets to 1 when an entry
			// is not below. Example: location 10, solved 6, weight 0.5 gives 10 + (−4)(0.5) = 8. A
			// weight of 0 or less pins the entry at its location.
			double scale = 1;
			for (int i = 0; i < count; i++)
			{
				if (recentered[i] < locations[i])
				{
					scale = (double) System.Math.Min(scale, System.Math.Max((double) 0.0f, weights[i]));
					recentered[i] = (double) (locations[i] + (recentered[i] - locations[i]) * scale);
				}
				else
				{
					scale = 1;
				}
			}
			// Backward sweep doing the same for entries lying above their location.
			scale = 1;
			for (int i = count - 1; i > -1; i--)
			{
				if (recentered[i] > locations[i])
				{
					scale = (double) System.Math.Min(scale, System.Math.Max((double) 0.0f, weights[i]));
					recentered[i] = (double) (locations[i] + (recentered[i] - locations[i]) * scale);
				}
				else
				{
					scale = 1;
				}
			}
			for (int i = 0; i < count; i++)
			{
				recentered[i] = (double) System.Math.Max(recentered[i], min);
				recentered[i] = (double) System.Math.Min(recentered[i], max);
			}
		}
		/// <summary>
		/// Sorts list in place by comparator. Each entry pairs an edge index with a side sign: a
		/// negative sign adjusts rightOffsets and any other sign adjusts leftOffsets. Current y
		/// values are the locations, and the solved y values are written back into the same point
		/// objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void  SpreadPortsVertically(double horizontalExtent, java.util.List list, java.util.Comparator comparator)
		{
			int size = list.size();
			if (size == 0)
				return ;
			com.soldetro.util.TSSort.sort(list, comparator);
			double[] values = new double[size];
			double[] locations = new double[size];
			double[] weights = new double[size];
			double[] recentered = new double[size];
			// Target spacing for the solver. Example: extent 100 with 3 ports gives 25, capped by
			// GetMinimumWidth().
			double scale = (double) System.Math.Min((double) horizontalExtent / (size + 1), GetMinimumWidth());
			for (int i = 0; i < size; i++)
			{
				int index = ((java.lang.Integer) ((com.soldetro.util.TSPair) list.get(i)).getFirstObject()).intValue();
				if (((java.lang.Integer) ((com.soldetro.util.TSPair) list.get(i)).getSecondObject()).intValue() < 0)
				{
					locations[i] = (double) rightOffsets[index].getY();
					// Weight is 1 minus the connector's x offset over the current x offset.
					// Example: 3 over 12 gives 0.75, so that port may move three quarters of the
					// way from its location.
					weights[i] = (double) (1 - this.GetPortOffset(this.SelectEdgeConnector(index)).getX() / rightOffsets[index].getX());
				}
				else
				{
					locations[i] = (double) leftOffsets[index].getY();
					weights[i] = (double) (1 - this.GetPortOffset(this.GetEndConnector(index)).getX() / leftOffsets[index].getX());
				}
				values[i] = scale;
			}
			this.ApplyBoundedOffsets(horizontalExtent, size, values, locations, weights, recentered);
			for (int i = 0; i < size; i++)
			{
				int index = ((java.lang.Integer) ((com.soldetro.util.TSPair) list.get(i)).getFirstObject()).intValue();
				if (((java.lang.Integer) ((com.soldetro.util.TSPair) list.get(i)).getSecondObject()).intValue() < 0)
				{
					rightOffsets[index].setY(recentered[i]);
				}
				else
				{
					leftOffsets[index].setY(recentered[i]);
				}
			}
		}
		/// <summary>
		/// Same scheme as SpreadPortsVertically with x and y swapped. A single sign p picks the
		/// side for the whole list: p &lt; 0 moves leftCorners using the end connector, otherwise
		/// centerPoints using SelectEdgeConnector. The spacing cap is GetMinimumHeight().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void SpreadPortsHorizontally(int p, double horizontalExtent, java.util.List list, java.util.Comparator comparator) {
            int size = list.size();
            if (size == 0)
                return ;
            com.soldetro.util.TSSort.sort(list, comparator);
            double[] values = new double[size];
            double[] locations = new double[size];
            double[] weights = new double[size];
            double[] recentered = new double[size];
            double scale = System.Math.Min(horizontalExtent / (size + 1), GetMinimumHeight());
            for (int i = 0; i < size; i++) {
                int index = ((java.lang.Integer) ((com.soldetro.util.TSPair)
                   list.get(i)).getFirstObject()).intValue();
                if (p < 0) {
                    locations[i] = leftCorners[index].getX();
                    weights[i] = 1 - (GetPortOffset(GetEndConnector(index)).getY() / leftCorners[index].getY());
                } else {
                    locations[i] = centerPoints[index].getX();
                    weights[i] = 1 - (GetPortOffset(SelectEdgeConnector(index)).getY() / centerPoints[index].getY());
                }
                values[i] = scale;
            }
            ApplyBoundedOffsets(horizontalExtent, size, values, locations, weights, recentered);
            for (int i = 0; i < size; i++) {
                int index = ((java.lang.Integer) ((com.soldetro.util.TSPair)
                   list.get(i)).getFirstObject()).intValue();
                if (p < 0) {
                    leftCorners[index].setX(recentered[i]);
                } else
                    centerPoints[index].setX(recentered[i]);
            }
        }
        /// <summary>
        /// Returns the connector at the end attached to the node of smaller rank value, taking the
        /// source connector when the ranks are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private com.soldetro.drawing.TSConnector GetEndConnector(int edgeIndex) {
            com.soldetro.drawing.TSDEdge cotEdge = layoutEdges[edgeIndex].DrawingEdge();
            LayoutNode src = graph2.GetNode((com.soldetro.drawing.TSDNode) cotEdge.getSourceNode());
            LayoutNode tgt = graph2.GetNode((com.soldetro.drawing.TSDNode) cotEdge.getTargetNode());
            com.soldetro.drawing.TSConnector lowestConnector;
            if (src.GetRank() > tgt.GetRank()) {
                lowestConnector = cotEdge.getTargetConnector();
            } else {
                lowestConnector = cotEdge.getSourceConnector();
            }
            return lowestConnector;
        }
        /// <summary>
        /// Both arguments are node indices. The result is the center-to-center distance required
        /// between the two nodes. In a fixed group it is just fixedGap, with no widths added.
        /// Otherwise the gap depends on which of the two are real nodes (index below
        /// RealNodeCount), plus label buffers when layoutMode is 1, and half of each width is
        /// added. Example: widths 40 and 20, gap 10, minSpacing 500 give 30 + max(10, 5) = 40.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetEdgeSeparation(int ranknum, int edgenum) {
            double sep;
            if (IsGroupFixed(nodeRank[ranknum])) {
                sep = fixedGap;
            }
            else {
            double labelBuffer = 0;
            if (layoutMode == 1) {
                labelBuffer = averageWidth;
            }
            com.soldetro.drawing.TSDNode tail, head;
            if (ranknum < RealNodeCount &&
                edgenum < RealNodeCount) {
                tail = layoutNodes[ranknum].GetDrawingNode();
                head = layoutNodes[edgenum].GetDrawingNode();
                sep = GetNodeSeparation(tail, head) + 2*labelBuffer;
            }
            else if (RealNodeCount <= ranknum &&
                     edgenum < RealNodeCount) {
                head = layoutNodes[edgenum].GetDrawingNode();
                sep = GetNodeSpacing(head) + 1.5*labelBuffer;
            }
            else if (ranknum < RealNodeCount &&
                     RealNodeCount <= edgenum) {
                tail = layoutNodes[ranknum].GetDrawingNode();
                sep = GetNodeSpacing(tail) + 1.5*labelBuffer;
            }
            else {
                sep = GetSpacing();
            }
            sep = ((nodeWidths[ranknum] + nodeWidths[edgenum])/2 +
                         java.lang.Math.max(sep, minSpacing/100));
            }
            return sep;
        }
        /// <summary>
        /// Scans adjacent pairs in edgenum's ring from the ring position of edgenum up to that of
        /// reduction, keeping the largest slack (actual distance minus required separation). It
        /// returns true when that slack minus ranknum's width exceeds a quarter of the distance
        /// between edgenum and reduction. Example: slack 50, width 10, distance 120 gives 40 &gt;
        /// 30, so true. nodeOrder must give positions within Rings, and if reduction's position is
        /// not after edgenum's, the slack stays 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool NeedsDetour(int ranknum, int edgenum, int reduction) {
            int restrictedLayer = nodeRank[edgenum];
            double orgSep = 0;
            int firstIndex = nodeOrder[edgenum];
            int lastIndex = nodeOrder[reduction];
            int keep = 0;
            int temp = 0;
            for (int i = firstIndex; i < lastIndex; i++) {
                temp = Rings[restrictedLayer][i];
                keep = Rings[restrictedLayer][i + 1];
                orgSep = java.lang.Math.max(orgSep,
                   nodePositions[keep] - nodePositions[temp] - GetEdgeSeparation(temp, keep));
            }
            int value = orgSep - nodeWidths[ranknum] > (nodePositions[reduction] - nodePositions[edgenum])/4 ? 1 : 0;
            return value != 0;
        }
        /// <summary>
        /// Fills column xIndex of portOffsets for the nodes of rank metaId. In a fixed group the
        /// column is zeroed only when lowEnd is false. Otherwise the ring is walked in one
        /// direction while a stack of points (eacc) is kept as a convex chain. Each real node
        /// pushes a corner point, and each node being processed reads its offset off the chain's
        /// top point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
             private void AssignPortOffsets(
                int xIndex,
                int metaId,
                bool useAccumulatedScale,
                bool useBackward,
                int firstSign,
                int nodeSign,
                bool lowEnd
            ) {
                int cF = lowEnd ? 1 : 0;
                int cB = useBackward ? 1 : 0;
                int uA = useAccumulatedScale ? 1 : 0;
                if (IsGroupFixed(metaId)) {
                       if (cF == 0) {
                        for (int i = 0; i < Rings[metaId].Length; i++) {
                            int tmpId = Rings[metaId][i];
                            portOffsets[tmpId][xIndex] = 0;
                        }
                    }
                } else {
                    // LevelHeights holds three values per rank. The middle one is the base level,
                    // and nodeSign (±1) picks the neighbouring value as the target level.
                    double g = LevelHeights[metaId*3+1];
                    double nodeYVal = LevelHeights[metaId*3+1 + nodeSign];
                    int xStart, dir;
                    if (cB != 0) {
                        xStart = 0;
                        dir = 1;
                    } else {
                        xStart = Rings[metaId].Length - 1;
                        dir = - 1;
                    }
                    NodeList eacc = new NodeList();
                    double xValue = 0;
                    double lastOrgSep = 0;
                    for (int e = xStart; e >= 0 &&e < Rings[metaId].Length; e+= dir) {
                        int node = Rings[metaId][e];
                         double skewedBaseValue;
                         if (node < RealNodeCount) {
                            skewedBaseValue = nodeCoordinates[node][1];
                        } else {
                            skewedBaseValue = g;
                        }
                        // With lowEnd false, real nodes are processed here; with lowEnd true, only
                        // non-real nodes are. An empty chain, or a base not strictly past the top
                        // point in the direction set by useAccumulatedScale, gives
                        // NegativeInfinity.
                        if (((cF ^ (node < RealNodeCount ? 1 : 0)) != 0)) {
                             if (((java.util.List)eacc).isEmpty()) {
                                 portOffsets[node][xIndex] = double.NegativeInfinity;
                            } else {
                                 com.soldetro.drawing.geometry.TSConstPoint ptIn =
                                       new com.soldetro.drawing.geometry.TSConstPoint(xValue,
                                          skewedBaseValue);
                                   int cntr = ((java.util.List) eacc).size();
                                com.soldetro.drawing.geometry.TSConstPoint
                                threePoint = (com.soldetro.drawing.geometry.TSConstPoint) eacc.getLast();
                                // The XOR with (uA == cB) flips which turn pops a point, matching
                                // the walk direction and scale mode. These pops also permanently
                                // trim the chain for later nodes.
                                while (cntr >= 2 &&
                                   (IsLeftOfLine(ptIn, threePoint, (com.soldetro.drawing.geometry.TSConstPoint)
                                     ((java.util.List) eacc).get(cntr - 2)) ^ (uA == cB))) {
                                    eacc.removeLast();
                                    cntr--;
                                    threePoint = (com.soldetro.drawing.geometry.TSConstPoint)
                                    eacc.getLast();
                                }
                                 if (uA != 0 && skewedBaseValue <= threePoint.getY() ||
                                         uA == 0 && skewedBaseValue >= threePoint.getY()) {
                                     portOffsets[node][xIndex] = double.NegativeInfinity;
                                } else {
                                    // Interpolates along the line from (xValue, base) through the
                                    // top point to the target level. Example: xValue 0, base 0,
                                    // top (10, 20), target 5 gives 2.5. lastOrgSep, the x of the
                                    // previous real node, is subtracted.
                                    double Sep = xValue + (threePoint.getX() - xValue) *
                                       (nodeYVal - skewedBaseValue) /
                                          (threePoint.getY() - skewedBaseValue);
                                    portOffsets[node][xIndex] = Sep - lastOrgSep;
                                }
                            }
                        }
                        // Gap to the next node in walk order. At the ring's end, orgSep and sacVal
                        // stay 0, so xValue stops advancing.
                        int nextNum = e + dir;
                        double orgSep = 0;
                        double sacVal = 0;
                        if (nextNum>=0 &&
                           nextNum < Rings[metaId].Length) {
                       int nextTmp = Rings[metaId][nextNum];
                       orgSep = GetPairCost(node,nextTmp);
                       sacVal = nodeWidths[nextTmp]/2;
                        }
                        if (node < RealNodeCount) {
                            double nodeSep = GetNodeSpacing(layoutNodes[node].GetDrawingNode())/2;
                            // The corner point steps out by the smaller of half the width plus
                            // half the spacing, or the gap less the next node's half width, and
                            // rises from the base by half the height plus the side offset.
                            double nextXValue = xValue + firstSign*java.lang.Math.min(nodeWidths[node]/2 +
                                     nodeSep,orgSep-sacVal);
                            double yvall;
                            if (nodeSign == 1) {
                                yvall =  ComputeNodeOffset(layoutNodes[node]) - minSpacing/4;
                            } else {
                                yvall =  ComputeNodeOffset2(layoutNodes[node]) - minSpacing/4;
                            }
                            double nextBaseValue = skewedBaseValue +
                                  nodeSign*(heights[node]/2 + yvall);
                            com.soldetro.drawing.geometry.TSConstPoint nextPoint =
                                     new com.soldetro.drawing.geometry.TSConstPoint(nextXValue,
                                        nextBaseValue);
                            int currentSize = ((java.util.List) eacc).size();
                            if (currentSize >= 2) {
                                com.soldetro.drawing.geometry.TSConstPoint oldPoint = (com.soldetro.drawing.geometry.TSConstPoint) eacc.getLast();
                                while (currentSize >= 2 &&
                                       (IsLeftOfLine(nextPoint, oldPoint,
                                      (com.soldetro.drawing.geometry.TSConstPoint)((java.util.List) eacc).get(currentSize -
                                                                2)) ^ (uA == cB))) {
                                    eacc.removeLast();
                                    currentSize--;
                                    oldPoint = (com.soldetro.drawing.geometry.TSConstPoint) eacc.getLast();
                                }
                            }
                            // When one point is left and the new point lies further in the
                            // nodeSign direction, the old point is dropped so the new one alone
                            // bounds the chain.
                            if (currentSize == 1) {
                                if (nodeSign == - 1 &&
                                          nextPoint.getY() < ((com.soldetro.drawing.geometry.TSConstPoint) ((java.util.List) eacc).get(0)).getY() ||
                                    nodeSign == 1 && nextPoint.getY() >  ((com.soldetro.drawing.geometry.TSConstPoint) ((java.util.List) eacc).get(0)).getY()) {
                                    ((java.util.List) eacc).clear();
                                }
                            }
                            ((java.util.List)eacc).add(nextPoint);
                            lastOrgSep = xValue;
                        }
                        // xValue tracks the running position from 0 at the walk's start, signed by
                        // firstSign.
                        xValue = (double) xValue + firstSign*orgSep;
                    }
                }
            }
        /// <summary>
        /// Spaces the first currentLayer entries evenly. Negative metaIndex entries go between the
        /// left bound and node metaLayer, positive ones between the node and the right bound, and
        /// zero ones across the node's own width, each group keeping its index order. Results go to
        /// positions at crossNum[i]. Example: node at 100, width 20, left bound 60 with two left
        /// entries gives 70 and 80; two through entries give 95 and 105.
        /// </summary>
        private void DistributeNodeSlots(int metaLayer, int currentLayer, int[] crossNum,
           int[] metaIndex, int[] modMetaBuffers, int[] origMetaBuffers) {
            int metaBufferBeg = modMetaBuffers[metaLayer];
            // With no neighbour (-1) the bound sits minSpacing beyond the node's edge; otherwise
            // it is the midpoint of the gap to that neighbour.
            double prevNodeEnd = nodePositions[metaLayer]-nodeWidths[metaLayer]/2 - minSpacing;
            if (metaBufferBeg > - 1) {
                prevNodeEnd = (double) ((nodePositions[metaBufferBeg] +
                       nodeWidths[metaBufferBeg]/2 +
                          nodePositions[metaLayer] - nodeWidths[metaLayer]/2)/2);
            }
            int metaBufferEnd = origMetaBuffers[metaLayer];
            double postNodeEnd = nodePositions[metaLayer] + nodeWidths[metaLayer]/2 + minSpacing;
            if (metaBufferEnd > - 1) {
                postNodeEnd = (double) ((nodePositions[metaLayer] + nodeWidths[metaLayer]/2 +
                      nodePositions[metaBufferEnd] - nodeWidths[metaBufferEnd]/2)/2);
            }
            // we now know the x
            // boundaries, where the metanode is located; we will want to now
            // distribute the crossEdges between these boundaries
            // first we have to count the number of crossEdges that go to
            // lower and higher levels..
            int preCrossNum = 0;
            int postCrossNum = 0;
            int crossesThroughLayer = 0;
            for (int i = 0; i < currentLayer; i++) {
                if (metaIndex[i] < 0) {
                    preCrossNum++;
                } else if (metaIndex[i] > 0) {
                    postCrossNum++;
                } else {
                    crossesThroughLayer++;
                }
            }
            // we now know how many crossEdges must be placed pre and post meta
            // node..
            double preSep = (double) ((nodePositions[metaLayer] - nodeWidths[metaLayer]/2 -
                  prevNodeEnd)/(preCrossNum + 1));
            double postSep = (double) ((postNodeEnd -
                  nodePositions[metaLayer] - nodeWidths[metaLayer]/2)/(postCrossNum + 1));
            double throughSep = (double) (nodeWidths[metaLayer]/crossesThroughLayer);
            double preTempLocation = prevNodeEnd;
            double postTempLocation = nodePositions[metaLayer] + nodeWidths[metaLayer]/2;
            double throughLocation = nodePositions[metaLayer] - nodeWidths[metaLayer]/2 - throughSep/2;
            for (int i = 0; i < currentLayer; i++) {
                if (metaIndex[i] < 0) {
                    preTempLocation = (double) (preTempLocation + preSep);
                    positions[crossNum[i]] = preTempLocation;
                } else if (metaIndex[i] > 0) {
                    postTempLocation = (double) (postTempLocation + postSep);
                    positions[crossNum[i]] = postTempLocation;
                } else {
                    throughLocation = (double) (throughLocation + throughSep);
                    positions[crossNum[i]] = throughLocation;
                }
            }
        }
        /// <summary>
        /// Packs one edge end into output, which needs at least 5 slots. The pair holds an edge
        /// index and an integer stored at output[3], and the edge index is also stored at
        /// output[4]. For mySign &lt; 0, output[0..2] are the target node position plus the
        /// selected connector's x offset, the leftCorners x, and the end connector's y offset.
        /// Otherwise they are the source node position plus the end connector's x offset, the
        /// centerPoints x, and the selected connector's y offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillEdgeEndpoint(int mySign, object pair, double[] output) {
            int metaId = ((java.lang.Integer) ((com.soldetro.util.TSConstPair) ((com.soldetro.util.TSPair) pair)).getFirstObject()).intValue();
             if (mySign < 0) {
                output[0] = nodePositions[edgeTargetIndex[metaId]] +
                      GetPortOffset(SelectEdgeConnector(metaId)).getX();
                output[1] = leftCorners[metaId].getX();
                 output[2] = GetPortOffset(GetEndConnector(metaId)).getY();
            } else {
                output[0] = nodePositions[edgeSourceIndex[metaId]] + GetPortOffset(GetEndConnector(metaId)).getX();
                output[1] = centerPoints[metaId].getX();
                 output[2] = GetPortOffset(SelectEdgeConnector(metaId)).getY();
            }
            output[3] = ((java.lang.Integer) ((com.soldetro.util.TSConstPair) ((com.soldetro.util.TSPair) pair)).getSecondObject()).intValue();
            output[4] = metaId;
        }
	}
}
