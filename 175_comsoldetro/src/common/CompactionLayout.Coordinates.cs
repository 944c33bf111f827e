/*
 * Computes final one-dimensional node positions for groups arranged in threes. Groups at index 1
 * mod 3 hold real nodes, and the other groups hold nodes derived from edges. ComputeCoordinates
 * sorts every group by position and links neighbours in the middle groups. It then passes runs of
 * edge nodes that share an end node to DistributeNodeSlots, places cluster nodes, runs
 * ApplyOrdering and shifts everything so the smallest position equals minSpacing. AllocateExtents
 * builds per-node, four-side port offsets, and SortLayers re-sorts the groups.
 */
using System;

using java.util;
using com.soldetro.service.layout;
namespace com.soldetro.common
{
	public partial class CompactionLayout : LayoutStepBase
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeCoordinates()
		{
			int i;
			for (i = 0; i < groupCount; i++)
			{
				// Orders each group's node indices by their entries in positions, so the scans
				// below visit nodes in position order.
				quickSorter.indexSort(LayerOrders[i].Length, LayerOrders[i], positions);
			}
			LeftNeighbor = new int[nodeCount];
			NextLevelNode = new int[nodeCount];
			int[] previousInLayer = new int[nodeCount];
			int[] nextInLayer = new int[nodeCount];
			// -1 means "no neighbour" and stays for any node not placed in a middle group.
			for (i = 0; i < nodeCount; i++)
			{
				LeftNeighbor[i] = -1;
				NextLevelNode[i] = -1;
				previousInLayer[i] = -1;
				nextInLayer[i] = -1;
			}
			// Only the middle groups (1, 4, 7, …) are linked. LeftNeighbor gets the nearest real
			// node (index below RealNodeCount) to the left and NextLevelNode the nearest to the
			// right, skipping non-real nodes. For example, order [3, 9, 5] with RealNodeCount 8
			// gives node 5 a LeftNeighbor of 3.
			for (i = 1; i < groupCount; i += 3)
			{
				int lastRealNode = -1;
				int j;
				for (j = 0; j < LayerOrders[i].Length; j++)
				{
					int node = LayerOrders[i][j];
					LeftNeighbor[node] = lastRealNode;
					if (node < RealNodeCount)
					{
						lastRealNode = node;
					}
					if (j > 0)
					{
						previousInLayer[node] = LayerOrders[i][j - 1];
					}
					else
					{
						previousInLayer[node] = -1;
					}
				}
				lastRealNode = -1;
				for (j = LayerOrders[i].Length - 1; j > -1; --j)
				{
					int node = LayerOrders[i][j];
					NextLevelNode[node] = lastRealNode;
					if (node < RealNodeCount)
					{
						lastRealNode = node;
					}
					if (j < LayerOrders[i].Length - 1)
					{
						nextInLayer[node] = LayerOrders[i][j + 1];
					}
					else
					{
						nextInLayer[node] = -1;
					}
				}
			}
			int[] groupNodes = new int[TotalNodeCount];
			int[] groupSides = new int[TotalNodeCount];
			for (i = 0; i < groupCount; i++)
			{
				// Middle groups were handled above, and empty groups are skipped because the seed
				// below reads entry 0.
				if (i % 3 == 1 || LayerOrders[i].Length == 0)
				{
					continue;
				}
				int groupSize = 0;
				int currentEnd = -1;
				// currentEnd is seeded from the first entry's end, so a run starting at entry 0 is
				// not preceded by an empty flush.
				if (i % 3 == 0)
				{
					currentEnd = edgeTargetIndex[(LayerOrders[i][0] - nodeCount) / 2];
				}
				else if (i % 3 == 2)
				{
					currentEnd = edgeSourceIndex[(LayerOrders[i][0] - nodeCount) / 2];
				}
				for (int j = 0; j < LayerOrders[i].Length; j++)
				{
					int node = LayerOrders[i][j];
					// Each edge owns two consecutive indices after nodeCount, so node nodeCount+5
					// maps to edge 2.
					int edgeIndex = (node - nodeCount) / 2;
					int endNode = -1;
					if (i % 3 == 0)
					{
						endNode = edgeTargetIndex[edgeIndex];
					}
					else if (i % 3 == 2)
					{
						endNode = edgeSourceIndex[edgeIndex];
					}
					// An entry is left out of every run if its end is not a real node and the
					// end's first incoming edge (target side) or first outgoing edge (source side)
					// is also not below RealNodeCount.
					if (endNode >= RealNodeCount && (i % 3 != 0 || incomingEdges[endNode][0] >= RealNodeCount) && (i % 3 != 2 || outgoingEdges[endNode][0] >= RealNodeCount))
					{
						continue;
					}
					// A change of end node closes the current run, so an end that reappears after
					// a gap starts a new run.
					if (endNode != currentEnd)
					{
						DistributeNodeSlots(currentEnd, groupSize, groupNodes, groupSides, previousInLayer, nextInLayer);
						currentEnd = endNode;
						groupSize = 0;
					}
					// Side codes are -1 for pinned or fixed edges, 1 for lower ones and 0
					// otherwise; -1 wins when both flags are set.
					if (i % 3 == 0 && IsPinned[edgeIndex])
					{
						groupSides[groupSize] = -1;
					}
					else if (i % 3 == 2 && IsFixed[edgeIndex])
					{
						groupSides[groupSize] = -1;
					}
					else if (i % 3 == 0 && IsLowerTarget[edgeIndex])
					{
						groupSides[groupSize] = 1;
					}
					else if (i % 3 == 2 && IsLowerSource[edgeIndex])
					{
						groupSides[groupSize] = 1;
					}
					else
					{
						groupSides[groupSize] = 0;
					}
					groupNodes[groupSize] = node;
					groupSize++;
				}
				// Flushes the group's last run.
				DistributeNodeSlots(currentEnd, groupSize, groupNodes, groupSides, previousInLayer, nextInLayer);
			}
			for (i = 0; i < ClusterCount; i++)
			{
				double maxExtent = double.MinValue;
				// Cluster nodes sit just before the last 2*chainCount indices. Each cluster's
				// position is the rightmost edge (centre plus half width) of its left nodes, and
				// it stays double.MinValue if there are none.
				int clusterNode = TotalNodeCount - 2 * chainCount - ClusterCount + i;
				NodeSlot cluster = Clusters[i];
				global::java.util.Iterator iterator = cluster.GetLeftNodes().iterator();
				while (iterator.hasNext())
				{
					int index = ((global::java.lang.Integer)nodeIndexMap.get(iterator.next())).intValue();
					maxExtent = (double)global::java.lang.Math.max(maxExtent, positions[index] + nodeWidths[index] / 2d);
				}
				positions[clusterNode] = maxExtent;
			}
			ApplyOrdering();
			double minPosition = double.MaxValue;
			for (i = 0; i < TotalNodeCount; i++)
			{
				minPosition = (double)global::java.lang.Math.min(minPosition, positions[i]);
			}
			// Moves every position so the minimum lands at minSpacing: with a minimum of -30 and
			// minSpacing 10, each value shifts by +40.
			for (i = 0; i < TotalNodeCount; i++)
			{
				positions[i] = positions[i] - (minPosition - minSpacing);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AllocateExtents()
		{
			// One row of four offsets per node, one entry per side, filled by the four ProcessSide
			// calls in side order 0 to 3.
			portOffsets = (double[][]) global::IKVM.Runtime.ByteCodeHelper.multianewarray(typeof(double[][]).TypeHandle, new int[2]
			{
				nodeCount,
				4
			});
			ProcessSide(0);
			ProcessSide(1);
			ProcessSide(2);
			ProcessSide(3);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SortLayers()
		{
			// Same sort as the start of ComputeCoordinates, applied to whatever positions
			// currently hold.
			for (int i = 0; i < groupCount; i++)
			{
				quickSorter.indexSort(LayerOrders[i].Length, LayerOrders[i], positions);
			}
		}
	}
}
