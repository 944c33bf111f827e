/*
 * Turns ranked nodes into horizontal bands and edge-anchor slots for a later compaction pass.
 * ComputeSlotSpans measures each rank's vertical band and the margins above and below it.
 * PlaceVerticalAnchors uses those margins to stack edge anchors under and over each real node.
 * BuildSlotGeometry then splits every rank into three slots, fills NodeRanks and positions with
 * node, edge-end, cluster and chain entries, and derives per-entry bounds through
 * BuildBoundIndexes. Each step reads arrays the previous one fills, and BuildSlotGeometry rewrites
 * nodeRank and triples groupCount, so the first two steps expect the untripled values.
 */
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
		/// <summary>
		/// Number of chains; each one adds 2 + 4 * (rank count before tripling) entries, with
		/// positions taken from auxiliaryCoords.
		/// </summary>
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

		/// <summary>
		/// Node heights; half of each is the distance from a node's centre to where its anchors
		/// start.
		/// </summary>
		private double[] heights;

		private int[] nodeDirections;

		private bool[] IsFixed2;

		private bool[] alternateOrder;

		private bool[] isAboveBendNode;

		private bool[] isBelowBendNode;

		private PortedEdge[] layoutEdges;

		private int[] edgeSourceIndex;

		private int[] edgeTargetIndex;

		/// <summary>
		/// Per-edge offset of the source-end anchor from the source node's centre;
		/// PlaceVerticalAnchors gives it a negative Y, below the node.
		/// </summary>
		private TSPoint[] leftOffsets;

		/// <summary>
		/// Per-edge offset of the target-end anchor from the target node's centre, with a positive
		/// Y above the node.
		/// </summary>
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

		/// <summary>
		/// Centre Y of each rank band, until BuildSlotGeometry swaps in three slot boundaries per
		/// rank.
		/// </summary>
		private double[] LevelHeights;

		/// <summary>
		/// Vertical extent of each rank band; zero for ranks where AllNodesFixed holds.
		/// </summary>
		private double[] rankHeights;

		/// <summary>
		/// Margin kept above each rank band, as filled by ComputeSlotSpans.
		/// </summary>
		private double[] leftSpacing;

		/// <summary>
		/// Margin kept below each rank band.
		/// </summary>
		private double[] bottomMargins;

		/// <summary>
		/// Room reserved per edge when the gap between two bands is shared out.
		/// </summary>
		private double maxSpacing;

		/// <summary>
		/// First the capacity of NodeRanks and positions, then the count of entries filled so far.
		/// </summary>
		private int TotalNodeCount;

		private double[] positions;

		/// <summary>
		/// For each entry, the real node that bounds it on the source side.
		/// </summary>
		private int[] columnIndex;

		/// <summary>
		/// For each entry, the real node that bounds it on the target side.
		/// </summary>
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

		/// <summary>
		/// Per-node lists of boxed edge indices whose source anchors go under the node, the first
		/// sorted entry nearest the node.
		/// </summary>
		private List[] incomingLists;

		/// <summary>
		/// Per-node lists of edge indices whose target anchors go above the node, the first sorted
		/// entry nearest the node.
		/// </summary>
		private List[] lowerLists;

		/// <summary>
		/// Like incomingLists but stacked in reverse, so the last sorted entry is nearest the node.
		/// </summary>
		private List[] predecessorLists;

		/// <summary>
		/// Like lowerLists but stacked in reverse, so the last sorted entry is nearest the node.
		/// </summary>
		private List[] lowerNeighbors;

		private bool[] IsFixed;

		private bool[] IsPinned;

		private bool[] IsLowerSource;

		private bool[] IsLowerTarget;

		private bool[] hasSourcePoint;

		private bool[] hasTargetPoint;

		private bool[] edgeHasClip;

		/// <summary>
		/// Rank of each node; BuildSlotGeometry rewrites rank r as 3r+1, the centre slot.
		/// </summary>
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

		/// <summary>
		/// Per-node neighbour arrays; BuildBoundIndexes reads only element 0, as a node index.
		/// </summary>
		private int[][] incomingEdges;

		private int[][] outgoingEdges;

		private int[] forwardLink;

		private int[] backwardLink;

		private TSDGraph graph;

		/// <summary>
		/// Positions for the chain entries appended at the end of BuildSlotGeometry.
		/// </summary>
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

		/// <summary>
		/// Base spacing: divided by 1000 it is the tolerance for side anchors, divided by 4 a lower
		/// bound for margins.
		/// </summary>
		private double minSpacing;

		private double fixedGap;

		private int compactionPhase;

		/// <summary>
		/// Per self-loop: 0 puts the loop's two entries in the slot under its node, any other value
		/// in the slot above.
		/// </summary>
		private int[] bendSides;

		/// <summary>
		/// Nodes below this index are real; those from here up to nodeCount are handled as runs of
		/// inserted nodes.
		/// </summary>
		private int RealNodeCount;

		/// <summary>
		/// Per-node geometry; index 1 is read as centre Y and index 3 as height.
		/// </summary>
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
		internal static int GetScaledSpan(CompactionLayout layout, double value)
		{
			return layout.SignOf(value);
		}

		/// <summary>
		/// These static getters hand out the live arrays, not copies, so writes through them change
		/// this layout's state.
		/// </summary>
		internal static TSPoint[] GetCenterPoints(CompactionLayout layout)
		{
			return layout.centerPoints;
		}

		internal static TSPoint[] GetLeftCorners(CompactionLayout layout)
		{
			return layout.leftCorners;
		}

		internal static TSPoint[] GetRightOffsets(CompactionLayout layout)
		{
			return layout.rightOffsets;
		}

		internal static TSPoint[] GetLeftOffsets(CompactionLayout layout)
		{
			return layout.leftOffsets;
		}

		internal static int[] GetNodeRanks(CompactionLayout layout)
		{
			return layout.NodeRanks;
		}

		internal static double[] GetPositions(CompactionLayout layout)
		{
			return layout.positions;
		}

		internal static int GetNodeCount(CompactionLayout layout)
		{
			return layout.nodeCount;
		}

		internal static bool[] GetPinnedFlags(CompactionLayout layout)
		{
			return layout.IsPinned;
		}

		internal static bool[] GetLowerTargetFlags(CompactionLayout layout)
		{
			return layout.IsLowerTarget;
		}

		internal static double[] GetNodeWidths(CompactionLayout layout)
		{
			return layout.nodeWidths;
		}

		internal static int[] GetEdgeTargets(CompactionLayout layout)
		{
			return layout.edgeTargetIndex;
		}

		internal static bool[] GetTargetPointFlags(CompactionLayout layout)
		{
			return layout.hasTargetPoint;
		}

		internal static bool[] GetFixedFlags(CompactionLayout layout)
		{
			return layout.IsFixed;
		}

		internal static bool[] GetLowerSourceFlags(CompactionLayout layout)
		{
			return layout.IsLowerSource;
		}

		internal static int[] GetEdgeSources(CompactionLayout layout)
		{
			return layout.edgeSourceIndex;
		}

		internal static bool[] GetSourcePointFlags(CompactionLayout layout)
		{
			return layout.hasSourcePoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyOffsets(CompactionLayout layout, object entry, double[] row)
		{
			layout.FillVariableRow(entry, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyIndexedOffsets(CompactionLayout layout, int sign, object pair, double[] output)
		{
			layout.FillEdgeEndpoint(sign, pair, output);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetLayoutItems()
		{
			return distanceSolver.GetCostEdges();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeSlotSpans()
		{
			rankHeights = new double[groupCount];
			// Lowest bottom and highest top per rank, seeded with the extremes so the first node
			// replaces them.
			double[] rankLow = new double[groupCount];
			double[] rankHigh = new double[groupCount];
			int i = 0;
			while (i < groupCount)
			{
				rankLow[i] = double.MaxValue;
				rankHigh[i] = double.MinValue;
				i++;
			}
			i = 0;
			while (i < RealNodeCount)
			{
				int rank = nodeRank[i];
				rankLow[rank] = Math.min(rankLow[rank], nodeCoordinates[i][1] - nodeCoordinates[i][3] / 2.0);
				rankHigh[rank] = Math.max(rankHigh[rank], nodeCoordinates[i][1] + nodeCoordinates[i][3] / 2.0);
				i++;
			}
			i = 0;
			while (i < groupCount)
			{
				// A rank whose nodes are all fixed keeps its existing centre and gets zero height,
				// so its band collapses to a line.
				if (AllNodesFixed(i))
				{
					rankHeights[i] = 0.0f;
				}
				else
				{
					LevelHeights[i] = (double)((rankLow[i] + rankHigh[i]) / 2.0);
					rankHeights[i] = (double)(rankHigh[i] - rankLow[i]);
				}
				i++;
			}
			leftSpacing = new double[groupCount];
			bottomMargins = new double[groupCount];
			int j = 0;
			while (j < groupCount)
			{
				leftSpacing[j] = 0.0f;
				bottomMargins[j] = 0.0f;
				j++;
			}
			j = 0;
			while (j < RealNodeCount)
			{
				int rank = nodeRank[j];
				double bandTop = LevelHeights[rank] + rankHeights[rank] / 2.0;
				double bandBottom = LevelHeights[rank] - rankHeights[rank] / 2.0;
				double nodeTop = nodeCoordinates[j][1] + nodeCoordinates[j][3] / 2.0 + ComputeNodeOffset(layoutNodes[j]);
				double nodeBottom = nodeCoordinates[j][1] - nodeCoordinates[j][3] / 2.0 - ComputeNodeOffset2(layoutNodes[j]);
				// How far a node plus its ComputeNodeOffset padding sticks out above the band;
				// starting from zero keeps margins non-negative.
				leftSpacing[rank] = Math.max(leftSpacing[rank], nodeTop - bandTop);
				bottomMargins[rank] = Math.max(bottomMargins[rank], bandBottom - nodeBottom);
				j++;
			}
			j = 0;
			// Only facing margins are balanced; the top margin of the last rank and the bottom
			// margin of the first keep their measured values.
			while (j < groupCount - 1)
			{
				double upperMargin = leftSpacing[j];
				double lowerMargin = bottomMargins[j + 1];
				// Room for edges between the two ranks: maxSpacing for each entry in adjacentLeft
				// of this rank's centre edge, plus one more.
				double edgeRoom = maxSpacing * (adjacentLeft[centerEdgeIndex[j]].Length + 1);
				// Free space between the top of band j and the bottom of band j+1.
				double gap = LevelHeights[j + 1] - rankHeights[j + 1] / 2.0 - LevelHeights[j] - rankHeights[j] / 2.0;
				// Margins shrink only when they do not fit; gap 40, margins 30 and 20 and edge
				// room 30 give scale 0.5, so the margins become 15 and 10.
				double scale = gap / (upperMargin + lowerMargin + edgeRoom);
				// With minSpacing 20 and gap 40 the floor is 5, so 15 and 10 stand; the floor
				// keeps a margin from vanishing when scaling is harsh.
				double floor = Math.min(minSpacing, gap) / 4.0;
				if (scale < 1.0)
				{
					upperMargin = upperMargin * scale;
					lowerMargin = lowerMargin * scale;
				}
				leftSpacing[j] = Math.max(upperMargin, floor);
				bottomMargins[j + 1] = Math.max(lowerMargin, floor);
				j++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceVerticalAnchors()
		{
			SecondaryXComparer secondaryComparer = new SecondaryXComparer(this);
			PrimaryXComparer primaryComparer = new PrimaryXComparer(this);
			int node = 0;
			while (node < RealNodeCount)
			{
				double halfHeight = heights[node] / 2.0;
				int rank = nodeRank[node];
				double bandBottom = LevelHeights[rank] - rankHeights[rank] / 2.0;
				double bandTop = LevelHeights[rank] + rankHeights[rank] / 2.0;
				double nodeBottom = nodeCoordinates[node][1] - halfHeight;
				double nodeTop = nodeCoordinates[node][1] + halfHeight;
				// Room below is capped by both the ComputeNodeOffset2 padding and the distance to
				// the band bottom plus margin, then split into CountAdjacent(node)+1 equal steps.
				double lowerRoom = Math.min(ComputeNodeOffset2(layoutNodes[node]), nodeBottom - bandBottom + bottomMargins[rank]);
				double step = lowerRoom / (CountAdjacent(node) + 1);
				TSSort.sort(incomingLists[node], secondaryComparer);
				int lowerSlot = 0;
				while (lowerSlot < incomingLists[node].size())
				{
					// Sorted order sets depth: with half height 10 and step 4, two edges get Y -14
					// and -18.
					leftOffsets[((Integer)incomingLists[node].get(lowerSlot)).intValue()].setY(-halfHeight - step * (lowerSlot + 1));
					lowerSlot++;
				}
				TSSort.sort(this.predecessorLists[node], secondaryComparer);
				lowerSlot = 0;
				while (lowerSlot < this.predecessorLists[node].size())
				{
					// Reversed depth: the same two edges get -18 and -14.
					leftOffsets[((Integer)this.predecessorLists[node].get(lowerSlot)).intValue()].setY(-halfHeight - step * (this.predecessorLists[node].size() - lowerSlot));
					lowerSlot++;
				}
				// Same scheme above the node, with CountNeighbours splitting the room and positive
				// offsets.
				double upperRoom = Math.min(ComputeNodeOffset(layoutNodes[node]), bandTop - nodeTop + leftSpacing[rank]);
				step = upperRoom / (CountNeighbours(node) + 1);
				TSSort.sort(lowerLists[node], primaryComparer);
				int upperSlot = 0;
				while (upperSlot < lowerLists[node].size())
				{
					rightOffsets[((Integer)lowerLists[node].get(upperSlot)).intValue()].setY(halfHeight + step * (upperSlot + 1));
					upperSlot++;
				}
				TSSort.sort(this.lowerNeighbors[node], primaryComparer);
				upperSlot = 0;
				while (upperSlot < this.lowerNeighbors[node].size())
				{
					rightOffsets[((Integer)this.lowerNeighbors[node].get(upperSlot)).intValue()].setY(halfHeight + step * (this.lowerNeighbors[node].size() - upperSlot));
					upperSlot++;
				}
				node++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildSlotGeometry()
		{
			int i = 0;
			while (i < nodeCount)
			{
				// Rank r becomes slot 3r+1, leaving 3r for the space under the band and 3r+2 for
				// the space above; inserted nodes are included.
				nodeRank[i] = 3 * nodeRank[i] + 1;
				i++;
			}
			// Per rank r: 3r is band bottom minus bottom margin, 3r+1 the centre, 3r+2 band top
			// plus top margin.
			double[] slotBounds = new double[3 * groupCount];
			slotBounds[0] = (double)(LevelHeights[0] - rankHeights[0] / 2.0 - bottomMargins[0]);
			slotBounds[1] = LevelHeights[0];
			i = 1;
			while (i < groupCount)
			{
				slotBounds[3 * i - 1] = LevelHeights[i - 1] + rankHeights[i - 1] / 2.0 + leftSpacing[i - 1];
				slotBounds[3 * i] = LevelHeights[i] - rankHeights[i] / 2.0 - bottomMargins[i];
				slotBounds[3 * i + 1] = LevelHeights[i];
				i++;
			}
			slotBounds[3 * groupCount - 1] = LevelHeights[groupCount - 1] + rankHeights[groupCount - 1] / 2.0 + leftSpacing[groupCount - 1];
			// A fixed first or last rank gets no outer room: its outer boundary is set to its
			// centre.
			if (IsGroupFixed(0))
			{
				slotBounds[2] = slotBounds[1];
			}
			if (IsGroupFixed(groupCount - 1))
			{
				slotBounds[3 * groupCount - 3] = slotBounds[3 * groupCount - 2];
			}
			LevelHeights = slotBounds;
			// From here groupCount counts slots, so groupCount / 3 below is the original rank
			// count.
			groupCount *= 3;
			// Capacity: nodes, two entries per edge, one per cluster, and 2 + 4 per original rank
			// for each chain, matching the fill loops below.
			TotalNodeCount = nodeCount + 2 * edgeCount + ClusterCount + 2 * chainCount + chainCount * 4 * groupCount / 3;
			NodeRanks = new int[TotalNodeCount];
			positions = new double[TotalNodeCount];
			i = 0;
			while (i < nodeCount)
			{
				NodeRanks[i] = nodeRank[i];
				positions[i] = nodePositions[i];
				i++;
			}
			// Reused as the write cursor; node entries already fill the first nodeCount places.
			TotalNodeCount = nodeCount;
			double[] sourceReach = new double[RealNodeCount];
			double[] targetReach = new double[RealNodeCount];
			i = 0;
			while (i < RealNodeCount)
			{
				sourceReach[i] = 0.0f;
				targetReach[i] = 0.0f;
				i++;
			}
			int edge = 0;
			while (edge < edgeCount)
			{
				int source = edgeSourceIndex[edge];
				int target = edgeTargetIndex[edge];
				if (source != target)
				{
					if (source < RealNodeCount)
					{
						// Lowest source anchor Y per real node, skipping self-loops; it starts at
						// zero.
						sourceReach[source] = Math.min(sourceReach[source], leftOffsets[edge].getY());
					}
					if (target < RealNodeCount)
					{
						targetReach[target] = Math.max(targetReach[target], rightOffsets[edge].getY());
					}
				}
				edge++;
			}
			i = 0;
			while (i < RealNodeCount)
			{
				// Turned into reach: half height minus the lowest source anchor, so height 20 and
				// lowest anchor -18 give 28.
				sourceReach[i] = heights[i] / 2.0 - sourceReach[i];
				targetReach[i] = heights[i] / 2.0 + targetReach[i];
				i++;
			}
			edge = 0;
			while (edge < edgeCount)
			{
				int source = edgeSourceIndex[edge];
				int target = edgeTargetIndex[edge];
				int rank = nodeRank[source];
				double sourceOffset;
				// A self-loop adds two entries at the node's position shifted by the mean X of its
				// two anchors, both in the slot below or above the node.
				if (source == target)
				{
					sourceOffset = nodePositions[source] + (leftOffsets[edge].getX() + rightOffsets[edge].getX()) / 2.0;
					if (bendSides[edge] == 0)
					{
						NodeRanks[TotalNodeCount] = rank - 1;
						positions[TotalNodeCount] = sourceOffset;
						TotalNodeCount++;
						NodeRanks[TotalNodeCount] = rank - 1;
						positions[TotalNodeCount] = sourceOffset;
						TotalNodeCount++;
					}
					else
					{
						NodeRanks[TotalNodeCount] = rank + 1;
						positions[TotalNodeCount] = sourceOffset;
						TotalNodeCount++;
						NodeRanks[TotalNodeCount] = rank + 1;
						positions[TotalNodeCount] = sourceOffset;
						TotalNodeCount++;
					}
				}
				else
				{
					sourceOffset = 0.0;
					if (source < RealNodeCount)
					{
						// An anchor within minSpacing/1000 of the left side is moved past the left
						// end to -(width + height) / 2 plus its Y.
						if (leftOffsets[edge].getX() < -nodeWidths[source] / 2.0 + minSpacing / 1000.0)
						{
							sourceOffset = -((nodeWidths[source] + heights[source]) / 2.0) + leftOffsets[edge].getY();
						}
						else if (leftOffsets[edge].getX() > nodeWidths[source] / 2.0 - minSpacing / 1000.0)
						{
							sourceOffset = (nodeWidths[source] + heights[source]) / 2.0 - leftOffsets[edge].getY();
						}
						else
						{
							sourceOffset = leftOffsets[edge].getX();
						}
						if (nodeWidths[source] / 2.0 > minSpacing / 1000.0)
						{
							// Pulled back by half width over half width plus reach: width 40,
							// height 20, anchor at x -20 and y -14, reach 28 gives -44 times
							// 20/48, about -18.3.
							sourceOffset = sourceOffset * (nodeWidths[source] / 2.0 / (nodeWidths[source] / 2.0 + sourceReach[source]));
						}
					}
					double targetOffset = 0.0;
					if (target < RealNodeCount)
					{
						if (rightOffsets[edge].getX() < -nodeWidths[target] / 2.0 + minSpacing / 1000.0)
						{
							targetOffset = -((nodeWidths[target] + heights[target]) / 2.0) - rightOffsets[edge].getY();
						}
						else if (rightOffsets[edge].getX() > nodeWidths[target] / 2.0 - minSpacing / 1000.0)
						{
							targetOffset = (nodeWidths[target] + heights[target]) / 2.0 + rightOffsets[edge].getY();
						}
						else
						{
							targetOffset = rightOffsets[edge].getX();
						}
						if (nodeWidths[target] / 2.0 > minSpacing / 1000.0)
						{
							targetOffset *= nodeWidths[target] / 2.0 / (nodeWidths[target] / 2.0 + targetReach[target]);
						}
					}
					// The source end goes in the slot above the source rank and the target end in
					// the slot below the next rank, both counted from the source's rank.
					NodeRanks[TotalNodeCount] = rank + 1;
					positions[TotalNodeCount] = nodePositions[source] + sourceOffset;
					TotalNodeCount++;
					NodeRanks[TotalNodeCount] = rank + 2;
					positions[TotalNodeCount] = nodePositions[target] + targetOffset;
					TotalNodeCount++;
				}
				edge++;
			}
			// Runs while the cursor is nodeCount + 2 * edgeCount; every edge, loop or not, added
			// exactly two entries, which BuildBoundIndexes relies on.
			BuildBoundIndexes();
			i = 0;
			while (i < ClusterCount)
			{
				// Cluster and chain entries get rank groupCount, one past the last slot.
				NodeRanks[TotalNodeCount] = groupCount;
				positions[TotalNodeCount] = 0.0;
				TotalNodeCount++;
				i++;
			}
			i = 0;
			while (i < (2 + 4 * groupCount / 3) * chainCount)
			{
				NodeRanks[TotalNodeCount] = groupCount;
				positions[TotalNodeCount] = (double)this.auxiliaryCoords[i];
				TotalNodeCount++;
				i++;
			}
			BuildLayerIndex();
			SpreadEdgeSegments();
		}

		private void BuildBoundIndexes()
		{
			columnIndex = new int[TotalNodeCount];
			maxBounds = new int[TotalNodeCount];
			// Inserted nodes are walked as consecutive runs; a run ends at a node whose first
			// outgoing entry is a real node.
			if (RealNodeCount < nodeCount)
			{
				int leftBound = incomingEdges[RealNodeCount][0];
				int forwardNode = RealNodeCount;
				while (forwardNode < nodeCount)
				{
					// Every node of a run gets the first incoming entry of the run's first node as
					// its source-side bound.
					columnIndex[forwardNode] = leftBound;
					if (outgoingEdges[forwardNode][0] < RealNodeCount && forwardNode + 1 < nodeCount)
					{
						leftBound = incomingEdges[forwardNode + 1][0];
					}
					forwardNode++;
				}
				// Walking backwards, each run shares the first outgoing entry of its last node as
				// its target-side bound.
				int rightBound = outgoingEdges[nodeCount - 1][0];
				int backwardNode = nodeCount - 1;
				while (RealNodeCount <= backwardNode)
				{
					maxBounds[backwardNode] = rightBound;
					if (incomingEdges[backwardNode][0] < RealNodeCount && RealNodeCount <= backwardNode - 1)
					{
						rightBound = outgoingEdges[backwardNode - 1][0];
					}
					backwardNode--;
				}
			}
			int entry = nodeCount;
			while (entry < TotalNodeCount)
			{
				// Entries nodeCount + 2e and nodeCount + 2e + 1 both belong to edge e, so they get
				// the same bounds.
				int edge = (entry - nodeCount) / 2;
				int source = edgeSourceIndex[edge];
				int target = edgeTargetIndex[edge];
				if (source < RealNodeCount)
				{
					columnIndex[entry] = source;
				}
				else
				{
					// An endpoint on an inserted node takes over the bound already found for that
					// node.
					columnIndex[entry] = columnIndex[source];
				}
				if (target < RealNodeCount)
				{
					maxBounds[entry] = target;
				}
				else
				{
					maxBounds[entry] = maxBounds[target];
				}
				entry++;
			}
		}
	}
}
