using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.lang;
using java.util;


namespace com.soldetro.common
{
	public partial class CompactionLayout : LayoutStepBase
	{
		private int chainCount;

		private FlaggedList[] chains;

		private bool IsHorizontal;

		private bool isCompacted;

		private Map indexMap;

		private Map nodeIndexMap;

		private LayoutNode[] layoutNodes;

		private int nodeCount;

		private int edgeCount;

		private double[] nodePositions;

		private double[] nodeWidths;

		private double[] heights;

		private int[] nodeDirections;

		private bool[] IsFixed2;

		private bool[] alternateOrder;

		private bool[] isAboveBendNode;

		private bool[] isBelowBendNode;

		private PortedEdge[] layoutEdges;

		private int[] edgeSourceIndex;

		private int[] edgeTargetIndex;

		private TSPoint[] leftOffsets;

		private TSPoint[] rightOffsets;

		private TSPoint[] leftCorners;

		private TSPoint[] centerPoints;

		private List[] leftNeighbors;

		private List[] rightNeighbors;

		private TSQuickSort quickSorter;

		private int[][] adjacentLeft;

		private double[][] crossingWeights;

		private int groupCount;

		private int[][] Rings;

		private int[] nodeOrder;

		private int[] centerEdgeIndex;

		private int[] LeftNeighbor;

		private int[] NextLevelNode;

		private double[] LevelHeights;

		private double[] rankHeights;

		private double[] leftSpacing;

		private double[] bottomMargins;

		private double maxSpacing;

		private int TotalNodeCount;

		private double[] positions;

		private int[] columnIndex;

		private int[] maxBounds;

		private int[] NodeRanks;

		private int[][] LayerOrders;

		private double[][] portOffsets;

		private bool[] isPinned;

		private int[] groupIds;

		private bool[] isBridge;

		private int[] firstSegment;

		private int[] lastSegment;

		private bool[] isEndpoint;

		private List[] incomingLists;

		private List[] lowerLists;

		private List[] predecessorLists;

		private List[] lowerNeighbors;

		private bool[] IsFixed;

		private bool[] IsPinned;

		private bool[] IsLowerSource;

		private bool[] IsLowerTarget;

		private bool[] hasSourcePoint;

		private bool[] hasTargetPoint;

		private bool[] edgeHasClip;

		private int[] nodeRank;

		private bool[] edgeForward;

		private int ChainCount;

		private int[][] Chains;

		private double[] Offsets;

		private int[][] inEdgeIndices;

		private int[][] outEdgeIndices;

		private bool[] IsPinned2;

		private int[] GroupRoot;

		private int[] componentSizes;

		private int[] componentRoots;

		private int[][] incomingEdges;

		private int[][] outgoingEdges;

		private int[] forwardLink;

		private int[] backwardLink;

		private TSDGraph graph;

		private double[] auxiliaryCoords;

		private LayeredGraph graph2;

		private PathFinder distanceSolver;

		private List attributeValues;

		private NodeSpacingModel sizeCalculator;

		private bool isCompactionEnabled;

		private int iterationLimit;

		private int layoutMode;

		private bool isConverged;

		private Set fixedConnectors;

		private double averageWidth;

		private double minSpacing;

		private double fixedGap;

		private int compactionPhase;

		private int[] bendSides;

		private int RealNodeCount;

		private double[][] nodeCoordinates;

		private int boxStride;

		private int[][] edgeEndpoints;

		private TSDEdge[] edges2;

		private TSPoint[][] edgeRoutes;

		private int GroupCount;

		private NodeSequence[] Groups;

		private int ClusterCount;

		private NodeSlot[] Clusters;

		private const int DirectionNone = 0;

		private const int DirectionUp = 1;

		private const int DirectionDown = 2;

		private const int DirectionBoth = 3;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetScaledSpan(CompactionLayout bh, double bq)
		{
			return bh.SignOf(bq);
		}

		internal static TSPoint[] GetCenterPoints(CompactionLayout bh)
		{
			return bh.centerPoints;
		}

		internal static TSPoint[] GetRightAnchors(CompactionLayout bh)
		{
			return bh.leftCorners;
		}

		internal static TSPoint[] GetLowerAnchors(CompactionLayout bh)
		{
			return bh.rightOffsets;
		}

		internal static TSPoint[] GetUpperAnchors(CompactionLayout bh)
		{
			return bh.leftOffsets;
		}

		internal static int[] GetSlotIndexes(CompactionLayout bh)
		{
			return bh.NodeRanks;
		}

		internal static double[] GetOffsets(CompactionLayout bh)
		{
			return bh.positions;
		}

		internal static int GetNodeCount(CompactionLayout bh)
		{
			return bh.nodeCount;
		}

		internal static bool[] GetRightEdgeFlags(CompactionLayout bh)
		{
			return bh.IsPinned;
		}

		internal static bool[] GetBottomBlockedFlags(CompactionLayout bh)
		{
			return bh.IsLowerTarget;
		}

		internal static double[] GetNodeWidths(CompactionLayout bh)
		{
			return bh.nodeWidths;
		}

		internal static int[] GetEdgeTargets(CompactionLayout bh)
		{
			return bh.edgeTargetIndex;
		}

		internal static bool[] GetRightBlockedFlags(CompactionLayout bh)
		{
			return bh.hasTargetPoint;
		}

		internal static bool[] GetLeftEdgeFlags(CompactionLayout bh)
		{
			return bh.IsFixed;
		}

		internal static bool[] GetTopBlockedFlags(CompactionLayout bh)
		{
			return bh.IsLowerSource;
		}

		internal static int[] GetEdgeSources(CompactionLayout bh)
		{
			return bh.edgeSourceIndex;
		}

		internal static bool[] GetLeftBlockedFlags(CompactionLayout bh)
		{
			return bh.hasSourcePoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyOffsets(CompactionLayout bh, object bq, double[] bu)
		{
			bh.FillVariableRow(bq, bu);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyIndexedOffsets(CompactionLayout bh, int bq, object bu, double[] bx)
		{
			bh.FillEdgeEndpoint(bq, bu, bx);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetLayoutItems()
		{
			return distanceSolver.GetCostEdges();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeSlotSpans()
		{
			// Per rank: the vertical span its real nodes occupy, from each node's centre
			// (coordinate 1) plus or minus half its extent (coordinate 3).
			rankHeights = new double[groupCount];
			double[] array = new double[groupCount];
			double[] array2 = new double[groupCount];
			int num = 0;
			while (num < groupCount)
			{
				array[num] = double.MaxValue;
				array2[num] = double.MinValue;
				num++;
			}
			num = 0;
			while (num < RealNodeCount)
			{
				int num2 = nodeRank[num];
				array[num2] = Math.min(array[num2], nodeCoordinates[num][1] - nodeCoordinates[num][3] / 2.0);
				array2[num2] = Math.max(array2[num2], nodeCoordinates[num][1] + nodeCoordinates[num][3] / 2.0);
				num++;
			}
			num = 0;
			while (num < groupCount)
			{
				// A rank whose nodes are all fixed gets zero height and keeps its existing
				// LevelHeights centre.
				if (AllNodesFixed(num))
				{
					rankHeights[num] = 0.0f;
				}
				else
				{
					// Recentres the rank on the midpoint of its span. Example: node bands 10..30
					// and 20..50 give a centre of 30 and a height of 40.
					LevelHeights[num] = (double)((array[num] + array2[num]) / 2.0);
					rankHeights[num] = (double)(array2[num] - array[num]);
				}
				num++;
			}
			leftSpacing = new double[groupCount];
			bottomMargins = new double[groupCount];
			int num3 = 0;
			while (num3 < groupCount)
			{
				leftSpacing[num3] = 0.0f;
				bottomMargins[num3] = 0.0f;
				num3++;
			}
			num3 = 0;
			while (num3 < RealNodeCount)
			{
				int num4 = nodeRank[num3];
				// Overshoot of each node's top and bottom offsets past the rank band, kept as the
				// largest per rank. leftSpacing is the room needed above the band and
				// bottomMargins the room needed below it.
				double num5 = LevelHeights[num4] + rankHeights[num4] / 2.0;
				double num6 = LevelHeights[num4] - rankHeights[num4] / 2.0;
				double num7 = nodeCoordinates[num3][1] + nodeCoordinates[num3][3] / 2.0 + ComputeNodeOffset(layoutNodes[num3]);
				double num8 = nodeCoordinates[num3][1] - nodeCoordinates[num3][3] / 2.0 - ComputeNodeOffset2(layoutNodes[num3]);
				leftSpacing[num4] = Math.max(leftSpacing[num4], num7 - num5);
				bottomMargins[num4] = Math.max(bottomMargins[num4], num6 - num8);
				num3++;
			}
			num3 = 0;
			// Stops at groupCount-1, so the top margin of rank 0 and the bottom margin of the last
			// rank are never scaled or floored here.
			while (num3 < groupCount - 1)
			{
				double num9 = leftSpacing[num3];
				double num10 = bottomMargins[num3 + 1];
				// Gap needed between ranks i and i+1: the overshoots plus maxSpacing for each edge
				// listed at this rank's centre edge, plus one more.
				double num11 = maxSpacing * (adjacentLeft[centerEdgeIndex[num3]].Length + 1);
				double num12 = LevelHeights[num3 + 1] - rankHeights[num3 + 1] / 2.0 - LevelHeights[num3] - rankHeights[num3] / 2.0;
				// Ratio of the free gap to the needed gap. Below 1, both overshoots shrink by the
				// same factor so that they fit. Example: a gap of 30 against a need of 60 halves
				// both.
				double num13 = num12 / (num9 + num10 + num11);
				// Floor on each margin: a quarter of the smaller of minSpacing and the gap, so a
				// margin is never left at zero. A negative gap (overlapping ranks) gives a
				// negative floor.
				double num14 = Math.min(minSpacing, num12) / 4.0;
				if (num13 < 1.0)
				{
					num9 = num9 * num13;
					num10 = num10 * num13;
				}
				leftSpacing[num3] = Math.max(num9, num14);
				bottomMargins[num3 + 1] = Math.max(num10, num14);
				num3++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceVerticalAnchors()
		{
			SecondaryXComparer secondaryComparer = new SecondaryXComparer(this);
			PrimaryXComparer primaryComparer = new PrimaryXComparer(this);
			int num = 0;
			while (num < RealNodeCount)
			{
				double num2 = heights[num] / 2.0;
				int num3 = nodeRank[num];
				double num4 = LevelHeights[num3] - rankHeights[num3] / 2.0;
				double num5 = LevelHeights[num3] + rankHeights[num3] / 2.0;
				double num6 = nodeCoordinates[num][1] - num2;
				double num7 = nodeCoordinates[num][1] + num2;
				// The room below a node is capped by both its own offset and the distance to the
				// rank edge plus that rank's margin. It is split into CountAdjacent+1 equal steps,
				// so n attachments never reach the cap.
				double num8 = Math.min(ComputeNodeOffset2(layoutNodes[num]), num6 - num4 + bottomMargins[num3]);
				double num9 = num8 / (CountAdjacent(num) + 1);
				TSSort.sort(incomingLists[num], secondaryComparer);
				int num10 = 0;
				while (num10 < incomingLists[num].size())
				{
					// incomingLists fill outward from the node side in sort order (step 1
					// nearest), while predecessorLists fill in reverse (last item nearest). Both
					// share the same steps, so their levels can coincide.
					leftOffsets[((Integer)incomingLists[num].get(num10)).intValue()].setY(-num2 - num9 * (num10 + 1));
					num10++;
				}
				TSSort.sort(this.predecessorLists[num], secondaryComparer);
				num10 = 0;
				while (num10 < this.predecessorLists[num].size())
				{
					leftOffsets[((Integer)this.predecessorLists[num].get(num10)).intValue()].setY(-num2 - num9 * (this.predecessorLists[num].size() - num10));
					num10++;
				}
				// Mirror of the lower-side computation, for the opposite side with positive Y and
				// the neighbour count.
				double num11 = Math.min(ComputeNodeOffset(layoutNodes[num]), num5 - num7 + leftSpacing[num3]);
				num9 = num11 / (CountNeighbours(num) + 1);
				TSSort.sort(lowerLists[num], primaryComparer);
				int num12 = 0;
				while (num12 < lowerLists[num].size())
				{
					rightOffsets[((Integer)lowerLists[num].get(num12)).intValue()].setY(num2 + num9 * (num12 + 1));
					num12++;
				}
				TSSort.sort(this.lowerNeighbors[num], primaryComparer);
				num12 = 0;
				while (num12 < this.lowerNeighbors[num].size())
				{
					rightOffsets[((Integer)this.lowerNeighbors[num].get(num12)).intValue()].setY(num2 + num9 * (this.lowerNeighbors[num].size() - num12));
					num12++;
				}
				num++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildSlotGeometry()
		{
			int num = 0;
			while (num < nodeCount)
			{
				// Rank r becomes 3r+1, the centre slot of a triple. Slots 3r and 3r+2 hold the
				// lower and upper boundaries, where edge bends go. This step must run only once,
				// because it is not idempotent.
				nodeRank[num] = 3 * nodeRank[num] + 1;
				num++;
			}
			// Boundary table per expanded slot. Example: for 2 ranks the slots are [bottom0,
			// centre0, top0, bottom1, centre1, top1].
			double[] array = new double[3 * groupCount];
			array[0] = (double)(LevelHeights[0] - rankHeights[0] / 2.0 - bottomMargins[0]);
			array[1] = LevelHeights[0];
			num = 1;
			while (num < groupCount)
			{
				array[3 * num - 1] = LevelHeights[num - 1] + rankHeights[num - 1] / 2.0 + leftSpacing[num - 1];
				array[3 * num] = LevelHeights[num] - rankHeights[num] / 2.0 - bottomMargins[num];
				array[3 * num + 1] = LevelHeights[num];
				num++;
			}
			array[3 * groupCount - 1] = LevelHeights[groupCount - 1] + rankHeights[groupCount - 1] / 2.0 + leftSpacing[groupCount - 1];
			// When the outermost rank is fixed, its outer boundary collapses onto its centre.
			if (IsGroupFixed(0))
			{
				array[2] = array[1];
			}
			if (IsGroupFixed(groupCount - 1))
			{
				array[3 * groupCount - 3] = array[3 * groupCount - 2];
			}
			LevelHeights = array;
			groupCount *= 3;
			// Capacity upper bound: nodes, two bend points per edge, clusters, and per chain 2
			// plus 4 per original rank (groupCount is already tripled, hence /3). Reset below to
			// nodeCount as the fill cursor.
			TotalNodeCount = nodeCount + 2 * edgeCount + ClusterCount + 2 * chainCount + chainCount * 4 * groupCount / 3;
			NodeRanks = new int[TotalNodeCount];
			positions = new double[TotalNodeCount];
			num = 0;
			while (num < nodeCount)
			{
				NodeRanks[num] = nodeRank[num];
				positions[num] = nodePositions[num];
				num++;
			}
			TotalNodeCount = nodeCount;
			double[] array2 = new double[RealNodeCount];
			double[] array3 = new double[RealNodeCount];
			num = 0;
			while (num < RealNodeCount)
			{
				array2[num] = 0.0f;
				array3[num] = 0.0f;
				num++;
			}
			int num2 = 0;
			while (num2 < edgeCount)
			{
				int num3 = edgeSourceIndex[num2];
				int num4 = edgeTargetIndex[num2];
				if (num3 != num4)
				{
					if (num3 < RealNodeCount)
					{
						array2[num3] = Math.min(array2[num3], leftOffsets[num2].getY());
					}
					if (num4 < RealNodeCount)
					{
						array3[num4] = Math.max(array3[num4], rightOffsets[num2].getY());
					}
				}
				num2++;
			}
			num = 0;
			while (num < RealNodeCount)
			{
				// Converts the extreme attachment Y into how far beyond half the node height the
				// attachments reach, per side. It is used to scale the side offsets.
				array2[num] = heights[num] / 2.0 - array2[num];
				array3[num] = heights[num] / 2.0 + array3[num];
				num++;
			}
			num2 = 0;
			while (num2 < edgeCount)
			{
				int num5 = edgeSourceIndex[num2];
				int num6 = edgeTargetIndex[num2];
				int num7 = nodeRank[num5];
				double num8;
				// Self-loop: both bend points sit at the mean X of its two ends, on the boundary
				// slot below (bendSide 0) or above the node's centre slot.
				if (num5 == num6)
				{
					num8 = nodePositions[num5] + (leftOffsets[num2].getX() + rightOffsets[num2].getX()) / 2.0;
					if (bendSides[num2] == 0)
					{
						NodeRanks[TotalNodeCount] = num7 - 1;
						positions[TotalNodeCount] = num8;
						TotalNodeCount++;
						NodeRanks[TotalNodeCount] = num7 - 1;
						positions[TotalNodeCount] = num8;
						TotalNodeCount++;
					}
					else
					{
						NodeRanks[TotalNodeCount] = num7 + 1;
						positions[TotalNodeCount] = num8;
						TotalNodeCount++;
						NodeRanks[TotalNodeCount] = num7 + 1;
						positions[TotalNodeCount] = num8;
						TotalNodeCount++;
					}
				}
				else
				{
					num8 = 0.0;
					if (num5 < RealNodeCount)
					{
						// An attachment within minSpacing/1000 of a side edge is unrolled around
						// the corner: X becomes half-width plus half-height, adjusted by the Y
						// offset, so ports on the side keep their order along the perimeter.
						if (leftOffsets[num2].getX() < -nodeWidths[num5] / 2.0 + minSpacing / 1000.0)
						{
							num8 = -((nodeWidths[num5] + heights[num5]) / 2.0) + leftOffsets[num2].getY();
						}
						else if (leftOffsets[num2].getX() > nodeWidths[num5] / 2.0 - minSpacing / 1000.0)
						{
							num8 = (nodeWidths[num5] + heights[num5]) / 2.0 - leftOffsets[num2].getY();
						}
						else
						{
							num8 = leftOffsets[num2].getX();
						}
						// Compresses the unrolled offset into the half-width, in proportion to the
						// reach beyond the node. It is skipped for near-zero-width nodes to avoid
						// dividing by nearly nothing.
						if (nodeWidths[num5] / 2.0 > minSpacing / 1000.0)
						{
							num8 = num8 * (nodeWidths[num5] / 2.0 / (nodeWidths[num5] / 2.0 + array2[num5]));
						}
					}
					double num9 = 0.0;
					if (num6 < RealNodeCount)
					{
						if (rightOffsets[num2].getX() < -nodeWidths[num6] / 2.0 + minSpacing / 1000.0)
						{
							num9 = -((nodeWidths[num6] + heights[num6]) / 2.0) - rightOffsets[num2].getY();
						}
						else if (rightOffsets[num2].getX() > nodeWidths[num6] / 2.0 - minSpacing / 1000.0)
						{
							num9 = (nodeWidths[num6] + heights[num6]) / 2.0 + rightOffsets[num2].getY();
						}
						else
						{
							num9 = rightOffsets[num2].getX();
						}
						if (nodeWidths[num6] / 2.0 > minSpacing / 1000.0)
						{
							num9 *= nodeWidths[num6] / 2.0 / (nodeWidths[num6] / 2.0 + array3[num6]);
						}
					}
					// Each edge appends exactly two entries: source-side bend at rank+1 and
					// target-side bend at rank+2. BuildBoundIndexes relies on this pairing,
					// recovering the edge as (i-nodeCount)/2.
					NodeRanks[TotalNodeCount] = num7 + 1;
					positions[TotalNodeCount] = nodePositions[num5] + num8;
					TotalNodeCount++;
					NodeRanks[TotalNodeCount] = num7 + 2;
					positions[TotalNodeCount] = nodePositions[num6] + num9;
					TotalNodeCount++;
				}
				num2++;
			}
			// Must run before clusters and chains are appended, since it sizes its tables by the
			// current TotalNodeCount and decodes every entry past nodeCount as an edge bend.
			BuildBoundIndexes();
			num = 0;
			while (num < ClusterCount)
			{
				// Clusters and chain entries are parked at rank groupCount, one past the last
				// expanded slot.
				NodeRanks[TotalNodeCount] = groupCount;
				positions[TotalNodeCount] = 0.0;
				TotalNodeCount++;
				num++;
			}
			num = 0;
			while (num < (2 + 4 * groupCount / 3) * chainCount)
			{
				NodeRanks[TotalNodeCount] = groupCount;
				positions[TotalNodeCount] = (double)this.auxiliaryCoords[num];
				TotalNodeCount++;
				num++;
			}
			BuildLayerIndex();
			SpreadEdgeSegments();
		}

		private void BuildBoundIndexes()
		{
			columnIndex = new int[TotalNodeCount];
			maxBounds = new int[TotalNodeCount];
			if (RealNodeCount < nodeCount)
			{
				// Dummy nodes (indices from RealNodeCount) lie in runs. Each takes its left bound
				// from the first incoming edge of the run's head, and the run ends when its
				// outgoing edge reaches a real node.
				int num = incomingEdges[RealNodeCount][0];
				int num2 = RealNodeCount;
				while (num2 < nodeCount)
				{
					columnIndex[num2] = num;
					if (outgoingEdges[num2][0] < RealNodeCount && num2 + 1 < nodeCount)
					{
						num = incomingEdges[num2 + 1][0];
					}
					num2++;
				}
				// Same walk backwards for right bounds, restarting when a dummy's incoming edge
				// comes from a real node.
				int num3 = outgoingEdges[nodeCount - 1][0];
				int num4 = nodeCount - 1;
				while (RealNodeCount <= num4)
				{
					maxBounds[num4] = num3;
					if (incomingEdges[num4][0] < RealNodeCount && RealNodeCount <= num4 - 1)
					{
						num3 = outgoingEdges[num4 - 1][0];
					}
					num4--;
				}
			}
			int num5 = nodeCount;
			while (num5 < TotalNodeCount)
			{
				int num6 = (num5 - nodeCount) / 2;
				int num7 = edgeSourceIndex[num6];
				int num8 = edgeTargetIndex[num6];
				if (num7 < RealNodeCount)
				{
					columnIndex[num5] = num7;
				}
				else
				{
					// A bend point inherits its bound from the real endpoint, or from that dummy's
					// bound computed above.
					columnIndex[num5] = columnIndex[num7];
				}
				if (num8 < RealNodeCount)
				{
					maxBounds[num5] = num8;
				}
				else
				{
					maxBounds[num5] = maxBounds[num8];
				}
				num5++;
			}
		}
	}
}
