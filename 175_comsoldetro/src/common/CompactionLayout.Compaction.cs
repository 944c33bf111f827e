/*
 * Computes spacing costs and node measures for a layered layout and groups nodes for compaction.
 * GetPairCost and its helpers turn node widths, spacing from sizeCalculator and the layout mode
 * into the minimum gap between two neighbours. RunCompaction builds chain segments through dummy
 * nodes and picks graph edges by mode, setting IsPinned2 for each edge it keeps. It then labels
 * connected components and drops kept edges whose group lies on a cycle of ring or cluster
 * ordering links. Last, it writes each node's GroupRoot.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public partial class CompactionLayout : LayoutStepBase
	{
		/// <summary>
		/// Returns the minimum distance between neighbours first and second. Indices below
		/// RealNodeCount are drawn nodes, indices below nodeCount are other nodes, and higher
		/// indices are treated in pairs. In a fixed group (NodeRanks/3) the cost is fixedGap for
		/// rank remainder 1 and 0 otherwise. If both indices are below nodeCount, half of each
		/// width is added after the floor. For example, widths 10 and 20 add 15.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetPairCost(int first, int second)
		{
			double result;
			if (IsGroupFixed(NodeRanks[first] / 3))
			{
				if (NodeRanks[first] % 3 == 1)
				{
					result = fixedGap;
				}
				else
				{
					result = 0;
				}
			}
			else
			{
				// With layoutMode 1, each drawn endpoint adds averageWidth of padding: twice
				// between two drawn nodes, 1.5 times next to one drawn node.
				double padding = 0;
				if (layoutMode == 1)
				{
					padding = averageWidth;
				}
				double cost;
				if (first < RealNodeCount && second < RealNodeCount)
				{
					com.soldetro.drawing.TSDNode firstNode = layoutNodes[first].GetDrawingNode();
					com.soldetro.drawing.TSDNode secondNode = layoutNodes[second].GetDrawingNode();
					cost = GetNodeSeparation(firstNode, secondNode) + 2 * padding;
				}
				else if (RealNodeCount <= first && second < RealNodeCount)
				{
					com.soldetro.drawing.TSDNode node = layoutNodes[second].GetDrawingNode();
					cost = GetNodeSpacing(node) + 1.5 * padding;
				}
				else if (first < RealNodeCount && RealNodeCount <= second)
				{
					com.soldetro.drawing.TSDNode node = layoutNodes[first].GetDrawingNode();
					cost = GetNodeSpacing(node) + 1.5 * padding;
				}
				else if (first < nodeCount && second < nodeCount)
				{
					if (columnIndex[first] != columnIndex[second] || maxBounds[first] != maxBounds[second])
					{
						cost = GetSpacing();
					}
					else
					{
						cost = GetSpan();
					}
				}
				else
				{
					// At least one index is nodeCount or above. The start is the smaller of the
					// spacing and the axis separation for zero sizes.
					double separation;
					if (IsHorizontal)
					{
						separation = sizeCalculator.GetHorizontalSeparation(0.0, 0.0);
					}
					else
					{
						separation = sizeCalculator.GetVerticalSeparation(0.0, 0.0);
					}
					cost = java.lang.Math.min(GetSpacing(), separation);
					// Indices from nodeCount up are paired two by two, so nodeCount and
					// nodeCount+1 share pair 0. The cost is only reduced between different pairs.
					int firstPair = (first - nodeCount) / 2;
					int secondPair = (second - nodeCount) / 2;
					if (firstPair != secondPair)
					{
						int firstColumn = columnIndex[first];
						int firstBound = maxBounds[first];
						int secondColumn = columnIndex[second];
						int secondBound = maxBounds[second];
						if (firstColumn != secondColumn && firstBound != secondBound)
						{
							cost = cost / 2;
						}
						else if (firstColumn == secondColumn && firstBound == secondBound)
						{
							cost = java.lang.Math.min(GetSpan(), separation) / 2;
						}
						else
						{
							// A value of 3 means there is no match on that side. Otherwise the
							// distance is the rank gap to the shared column or bound node. Any
							// value other than 3 or 2 quarters the cost. For example, a rank gap
							// of 1 gives cost/4.
							int columnDistance = 3;
							int boundDistance = 3;
							if (firstColumn == secondColumn)
							{
								columnDistance = NodeRanks[first] - NodeRanks[firstColumn];
							}
							if (firstBound == secondBound)
							{
								boundDistance = NodeRanks[firstBound] - NodeRanks[first];
							}
							int distance = java.lang.Math.min(columnDistance, boundDistance);
							if (distance == 3)
							{
								cost = cost / 2;
							}
							else if (distance == 2)
							{
								cost = cost / 2;
							}
							else
							{
								cost = cost / 4;
							}
						}
					}
				}
				// Floor keeps every non-fixed cost at least minSpacing/100 before widths are
				// added.
				cost = java.lang.Math.max(cost, minSpacing / 100);
				if (first < nodeCount && second < nodeCount)
				{
					cost = cost + (nodeWidths[first] + nodeWidths[second]) / 2;
				}
				result = cost;
			}
			return result;
		}

		/// <summary>
		/// Extent along the layout axis for nodes not yet placed: width when horizontal, height
		/// otherwise. Placed nodes give 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetNodeExtent(LayoutNode node)
		{
			double extent = 0;
			if (!node.IsPlaced())
			{
				extent = node.GetDrawingNode().getLocalWidth();
				if (!IsHorizontal)
				{
					extent = node.GetDrawingNode().getLocalHeight();
				}
			}
			return extent;
		}

		/// <summary>
		/// Measures the cross axis, which is the opposite of GetNodeExtent: height when horizontal,
		/// width otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetNodeSize(com.soldetro.drawing.TSDNode node)
		{
			double size = node.getLocalHeight();
			if (!IsHorizontal)
			{
				size = node.getLocalWidth();
			}
			return size;
		}

		/// <summary>
		/// Takes the larger size of the two lower lists for this index, not their sum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountNeighbours(int index)
		{
			return java.lang.Math.max(lowerLists[index].size(), lowerNeighbors[index].size());
		}

		/// <summary>
		/// Spacing on the current axis for one drawn node; GetPairCost uses it when only one
		/// endpoint is drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetNodeSpacing(com.soldetro.drawing.TSDNode node)
		{
			double spacing;
			if (IsHorizontal)
			{
				spacing = sizeCalculator.GetNodeHorizontalSpace(node);
			}
			else
			{
				spacing = sizeCalculator.GetNodeVerticalSpace(node);
			}
			return spacing;
		}

		/// <summary>
		/// Takes the larger size of the incoming and predecessor lists for this index.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountAdjacent(int index)
		{
			return java.lang.Math.max(incomingLists[index].size(), predecessorLists[index].size());
		}

		/// <summary>
		/// Stops at the first unplaced node. An empty layer gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllNodesFixed(int layer)
		{
			bool allFixed = true;
			java.util.Iterator iterator = graph2.GetLayer(layer).iterator();
			while (iterator.hasNext() && allFixed)
			{
				LayoutNode node = (LayoutNode)iterator.next();
				if (!node.IsPlaced())
				{
					allFixed = false;
				}
			}
			return allFixed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object GetAttributeAt(int index)
		{
			return attributeValues.get(index);
		}

		/// <summary>
		/// Builds a key for the edge's endpoint pair that does not depend on direction. Each end is
		/// "c" plus the connector ID, or the endpoint index if there is no connector. The two parts
		/// are ordered by string comparison, so "c7" and "3" give "3 c7" either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string BuildEdgeKey(int index)
		{
			com.soldetro.drawing.TSDEdge edge = edges2[index];
			string sourceKey;
			if (edge.getSourceConnector() == null)
			{
				sourceKey = new java.lang.StringBuilder().append("").append(edgeEndpoints[index][0]).toString();
			}
			else
			{
				sourceKey = new java.lang.StringBuilder().append("c").append(edge.getSourceConnector().getID()).toString();
			}
			string targetKey;
			if (edge.getTargetConnector() == null)
			{
				targetKey = new java.lang.StringBuilder().append("").append(edgeEndpoints[index][1]).toString();
			}
			else
			{
				targetKey = new java.lang.StringBuilder().append("c").append(edge.getTargetConnector().getID()).toString();
			}
			// Capacity covers both parts plus the single separating space.
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(java.lang.String.instancehelper_length(sourceKey) + java.lang.String.instancehelper_length(targetKey) + 1);
			if (java.lang.String.instancehelper_compareTo(sourceKey, targetKey) <= 0)
			{
				stringBuffer.append(sourceKey);
				stringBuffer.append(' ');
				stringBuffer.append(targetKey);
			}
			else
			{
				stringBuffer.append(targetKey);
				stringBuffer.append(' ');
				stringBuffer.append(sourceKey);
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Side 0 gives directions (-1, 1), side 1 gives (-1, -1), side 2 gives (1, 1) and any
		/// other value gives (1, -1), as (first, second). Each group is then offset twice, first
		/// with false and then with true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessSide(int side)
		{
			bool firstFlag = side == 0 || side == 1;
			bool secondFlag = side == 0 || side == 2;
			int secondDirection;
			if (secondFlag)
			{
				secondDirection = 1;
			}
			else
			{
				secondDirection = -1;
			}
			int firstDirection;
			if (firstFlag)
			{
				firstDirection = -1;
			}
			else
			{
				firstDirection = 1;
			}
			for (int i = 0; i < groupCount / 3; i++)
			{
				AssignPortOffsets(side, i, firstFlag, secondFlag, secondDirection, firstDirection, false);
				AssignPortOffsets(side, i, firstFlag, secondFlag, secondDirection, firstDirection, true);
			}
		}

		/// <summary>
		/// Half width for drawn nodes only; any index at or above RealNodeCount counts as zero
		/// width.
		/// </summary>
		private double GetHalfWidth(int index)
		{
			double halfWidth;
			if (index < RealNodeCount)
			{
				halfWidth = nodeWidths[index] / 2;
			}
			else
			{
				halfWidth = 0;
			}
			return halfWidth;
		}

		/// <summary>
		/// Chooses which edges to keep straight and sets IsPinned2 for them. The mode picks the
		/// rule: 1 uses degree-limited zero-weight edges, 2 uses mutually linked edges chosen
		/// greedily, and 3 uses direct or centred edges, then simple ones. Any other mode keeps
		/// every candidate. The results are the component grouping in GroupRoot and the pin flags.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunCompaction(int mode)
		{
			// Clears all pin flags first, so only edges accepted in this call end up pinned.
			for (int i = 0; i < edgeCount; i++)
			{
				IsPinned2[i] = false;
			}
			int capacity = edgeCount;
			int dummyCount = 0;
			// Each chain adds one segment per rank it crosses, and each skipped rank needs a
			// dummy. For example, members at ranks 2 and 5 give span 3, 3 segments and 3+1-2 = 2
			// dummies (ranks 3 and 4). The arrays hold these segments plus at most edgeCount graph
			// edges.
			for (int chain = 0; chain < ChainCount; chain++)
			{
				int[] members = Chains[chain];
				int firstRank = nodeRank[members[0]];
				int lastRank = nodeRank[members[members.Length - 1]];
				int span = lastRank - firstRank;
				capacity += span;
				dummyCount += span + 1 - members.Length;
			}
			int[] sources = new int[capacity];
			int[] targets = new int[capacity];
			int[] edgeIds = new int[capacity];
			int count = 0;
			double[] dummyPositions = new double[dummyCount];
			int[] dummyRanks = new int[dummyCount];
			int dummyIndex = 0;
			// Splits each chain link into single-rank segments through dummies numbered from
			// nodeCount. Every dummy takes the chain head's position. An edge id of -1 marks a
			// chain segment.
			for (int chain = 0; chain < ChainCount; chain++)
			{
				double position = nodePositions[Chains[chain][0]];
				for (int i = 0; i < Chains[chain].Length - 1; i++)
				{
					int from = Chains[chain][i];
					int to = Chains[chain][i + 1];
					int fromRank = nodeRank[from];
					int toRank = nodeRank[to];
					sources[count] = from;
					for (int rank = fromRank + 1; rank < toRank; rank++)
					{
						dummyPositions[dummyIndex] = position;
						dummyRanks[dummyIndex] = rank;
						targets[count] = nodeCount + dummyIndex;
						edgeIds[count] = -1;
						count++;
						sources[count] = nodeCount + dummyIndex;
						dummyIndex++;
					}
					targets[count] = to;
					edgeIds[count] = -1;
					count++;
				}
			}
			// Entries before chainEdgeCount are chain segments. Every filter below starts at this
			// index, so segments are never dropped.
			int chainEdgeCount = count;
			// Only the presence of this attribute is tested, not its value.
			bool horizontalCompaction = graph.getAttributeValue("horizontalCompaction") != null;
			// Graph edges become candidates only in phase 1. Otherwise count equals chainEdgeCount
			// and the mode branches have nothing to accept.
			if (compactionPhase == 1)
			{
				for (int edge = 0; edge < edgeCount; edge++)
				{
					int from = edgeSourceIndex[edge];
					int to = edgeTargetIndex[edge];
					bool chained = !(isPinned[from] && isPinned[to]) && ((firstSegment[from] != -1 && firstSegment[from] == lastSegment[to]) || (lastSegment[from] != -1 && lastSegment[from] == firstSegment[to]));
					// With widths 30 and 30, near means a distance of at most 20 and veryNear a
					// distance of at most 6.
					bool near = java.lang.Math.abs(nodePositions[from] - nodePositions[to]) <= (nodeWidths[from] + nodeWidths[to]) / 3;
					bool veryNear = java.lang.Math.abs(nodePositions[from] - nodePositions[to]) <= (nodeWidths[from] + nodeWidths[to]) / 10;
					if (from != to && !chained)
					{
						if (near || (!isPinned[from] && !isPinned[to] && !horizontalCompaction))
						{
							if ((!isEndpoint[from] && !isEndpoint[to]) || groupIds[from] == groupIds[to] || veryNear)
							{
								bool inChain = false;
								// Skips edges that run from a chain head no further than its tail
								// rank, or into a chain tail from its head rank or later. It also
								// skips any edge that touches an inner chain member.
								for (int chain = 0; !inChain && chain < ChainCount; chain++)
								{
									int[] members = Chains[chain];
									int head = members[0];
									int tail = members[members.Length - 1];
									int headRank = nodeRank[head];
									int tailRank = nodeRank[tail];
									if ((from == head && nodeRank[to] <= tailRank) || (to == tail && headRank <= nodeRank[from]))
									{
										inChain = true;
									}
									else
									{
										for (int k = 1; !inChain && k < members.Length - 1; k++)
										{
											if (from == members[k] || to == members[k])
											{
												inChain = true;
											}
										}
									}
								}
								if (IsEdgeBlocked(edge) && !inChain && Offsets[from] == 0 && Offsets[to] == 0)
								{
									sources[count] = from;
									targets[count] = to;
									edgeIds[count] = edge;
									count++;
								}
							}
						}
					}
				}
			}
			// Mode 1 first keeps candidates between simple nodes. It accepts a zero-weight
			// candidate only if no other zero-weight candidate shares its source or its target.
			if (mode == 1)
			{
				int[] weights = new int[capacity];
				int kept = chainEdgeCount;
				int[] keptSources = new int[capacity];
				int[] keptTargets = new int[capacity];
				int[] keptEdges = new int[capacity];
				for (int e = 0; e < kept; e++)
				{
					keptSources[e] = sources[e];
					keptTargets[e] = targets[e];
					keptEdges[e] = edgeIds[e];
				}
				for (int e = chainEdgeCount; e < count; e++)
				{
					int from = edgeSourceIndex[edgeIds[e]];
					int to = edgeTargetIndex[edgeIds[e]];
					if (IsSimpleNode(from) && IsSimpleNode(to))
					{
						keptSources[kept] = sources[e];
						keptTargets[kept] = targets[e];
						keptEdges[kept] = edgeIds[e];
						kept++;
					}
				}
				int accepted = chainEdgeCount;
				ComputeSegmentWeights(kept, keptSources, keptTargets, dummyPositions, dummyRanks, weights);
				// Degrees count every zero-weight candidate, so two such edges from one node
				// reject each other.
				int[] inDegree = new int[nodeCount];
				int[] outDegree = new int[nodeCount];
				for (int e = chainEdgeCount; e < kept; e++)
				{
					if (weights[e] == 0)
					{
						outDegree[keptSources[e]]++;
						inDegree[keptTargets[e]]++;
					}
				}
				for (int e = chainEdgeCount; e < kept; e++)
				{
					if (weights[e] == 0 && outDegree[keptSources[e]] < 2 && inDegree[keptTargets[e]] < 2)
					{
						keptSources[accepted] = keptSources[e];
						keptTargets[accepted] = keptTargets[e];
						keptEdges[accepted] = keptEdges[e];
						accepted++;
					}
				}
				kept = accepted;
				int start = accepted;
				// Runs exactly once, with pass -1. It adds candidates that have a non-simple
				// endpoint and recomputes weights over the whole kept list. Degrees carry over, so
				// a new edge that shares an end with an earlier zero-weight edge is rejected.
				for (int pass = -1; pass < 0; pass++)
				{
					for (int e = chainEdgeCount; e < count; e++)
					{
						int from = edgeSourceIndex[edgeIds[e]];
						int to = edgeTargetIndex[edgeIds[e]];
						if (!IsSimpleNode(from) || !IsSimpleNode(to))
						{
							if (IsMergeableAdjacent(from, to, pass) && from != to)
							{
								keptSources[kept] = sources[e];
								keptTargets[kept] = targets[e];
								keptEdges[kept] = edgeIds[e];
								kept++;
							}
						}
					}
					ComputeSegmentWeights(kept, keptSources, keptTargets, dummyPositions, dummyRanks, weights);
					for (int e = start; e < kept; e++)
					{
						if (weights[e] == 0 || e < chainEdgeCount)
						{
							if (keptSources[e] != keptTargets[e])
							{
								outDegree[keptSources[e]]++;
								inDegree[keptTargets[e]]++;
							}
						}
					}
					for (int e = start; e < kept; e++)
					{
						if (weights[e] == 0 && outDegree[keptSources[e]] < 2 && inDegree[keptTargets[e]] < 2)
						{
							keptSources[accepted] = keptSources[e];
							keptTargets[accepted] = keptTargets[e];
							keptEdges[accepted] = keptEdges[e];
							accepted++;
						}
					}
					kept = accepted;
					start = accepted;
				}
				// After the loop, kept equals acceptedLimit, so every entry from chainEdgeCount up
				// is copied back and pinned.
				int acceptedLimit = accepted;
				accepted = chainEdgeCount;
				for (int e = chainEdgeCount; e < kept; e++)
				{
					if ((weights[e] == 0 && outDegree[keptSources[e]] < 2 && inDegree[keptTargets[e]] < 2) || e < acceptedLimit)
					{
						sources[accepted] = keptSources[e];
						targets[accepted] = keptTargets[e];
						edgeIds[accepted] = keptEdges[e];
						IsPinned2[keptEdges[e]] = true;
						accepted++;
					}
				}
				count = accepted;
			}
			else if (mode == 2)
			{
				int[] weights = new int[capacity];
				ComputeSegmentWeights(count, sources, targets, dummyPositions, dummyRanks, weights);
				bool[] hasIncoming = new bool[nodeCount];
				bool[] hasOutgoing = new bool[nodeCount];
				int accepted = chainEdgeCount;
				for (int e = chainEdgeCount; e < count; e++)
				{
					int from = edgeSourceIndex[edgeIds[e]];
					int to = edgeTargetIndex[edgeIds[e]];
					bool aligned = !hasIncoming[to] && !hasOutgoing[from] && forwardLink[to] == from && backwardLink[from] == to && java.lang.Math.abs(nodePositions[from] - nodePositions[to]) <= nodeWidths[from] / 2 && java.lang.Math.abs(nodePositions[from] - nodePositions[to]) <= nodeWidths[to] / 2;
					bool straight = weights[e] == 0 && ((!hasOutgoing[from] && !IsSimpleNode(from) && backwardLink[from] == to && IsSimpleNode(to)) || (!hasOutgoing[from] && !IsSimpleNode(to) && forwardLink[to] == from && IsSimpleNode(from)));
					if (aligned || straight)
					{
						hasIncoming[to] = true;
						hasOutgoing[from] = true;
						sources[accepted] = sources[e];
						targets[accepted] = targets[e];
						edgeIds[accepted] = edgeIds[e];
						IsPinned2[edgeIds[e]] = true;
						accepted++;
					}
				}
				count = accepted;
			}
			else if (mode == 3)
			{
				int[] weights = new int[capacity];
				int[] secondWeights = new int[capacity];
				ComputeSegmentWeights(count, sources, targets, dummyPositions, dummyRanks, weights);
				int accepted = chainEdgeCount;
				for (int e = chainEdgeCount; e < count; e++)
				{
					int from = edgeSourceIndex[edgeIds[e]];
					int to = edgeTargetIndex[edgeIds[e]];
					double distance = java.lang.Math.abs(nodePositions[from] - nodePositions[to]);
					bool direct = nodeDirections[from] < 1 && nodeDirections[to] > -1 && weights[e] == 0 && forwardLink[to] == from && backwardLink[from] == to && (((distance <= nodeWidths[from] / 2 || IsSimpleNode(from)) && (distance <= nodeWidths[to] / 2 || IsSimpleNode(to))) || (incomingEdges[to].Length == 1 && outgoingEdges[from].Length == 1));
					// With direction 1, the target must be a median of at least three outgoing
					// edges: index 1 of 3, or index 1 or 2 of 4. The same rule applies with
					// direction -1 to incoming edges.
					bool centered = forwardLink[to] == from && backwardLink[from] == to && distance <= (nodeWidths[from] + nodeWidths[to]) / 3 && (nodeDirections[from] != 1 || (outgoingEdges[from].Length > 2 && (to == outgoingEdges[from][(outgoingEdges[from].Length - 1) / 2] || to == outgoingEdges[from][outgoingEdges[from].Length / 2]))) && (nodeDirections[to] != -1 || (incomingEdges[to].Length > 2 && (from == incomingEdges[to][(incomingEdges[to].Length - 1) / 2] || from == incomingEdges[to][incomingEdges[to].Length / 2])));
					if (direct || centered)
					{
						int swap = sources[accepted];
						sources[accepted] = sources[e];
						sources[e] = swap;
						swap = targets[accepted];
						targets[accepted] = targets[e];
						targets[e] = swap;
						swap = edgeIds[accepted];
						edgeIds[accepted] = edgeIds[e];
						edgeIds[e] = swap;
						IsPinned2[edgeIds[accepted]] = true;
						accepted++;
					}
				}
				int firstSimple = accepted;
				for (int e = firstSimple; e < count; e++)
				{
					int from = edgeSourceIndex[edgeIds[e]];
					int to = edgeTargetIndex[edgeIds[e]];
					if (IsSimpleNode(from) && IsSimpleNode(to))
					{
						int swap = sources[accepted];
						sources[accepted] = sources[e];
						sources[e] = swap;
						swap = targets[accepted];
						targets[accepted] = targets[e];
						targets[e] = swap;
						swap = edgeIds[accepted];
						edgeIds[accepted] = edgeIds[e];
						edgeIds[e] = swap;
						accepted++;
					}
				}
				// Weights are recomputed only over the prefix: segments, accepted edges and simple
				// candidates. Of these, zero-weight edges shorter than 3*averageWidth are
				// accepted.
				ComputeSegmentWeights(accepted, sources, targets, dummyPositions, dummyRanks, secondWeights);
				int simpleEnd = accepted;
				accepted = firstSimple;
				for (int e = firstSimple; e < simpleEnd; e++)
				{
					int from = edgeSourceIndex[edgeIds[e]];
					int to = edgeTargetIndex[edgeIds[e]];
					if (secondWeights[e] == 0 && java.lang.Math.abs(nodePositions[from] - nodePositions[to]) < 3 * averageWidth)
					{
						int swap = sources[accepted];
						sources[accepted] = sources[e];
						sources[e] = swap;
						swap = targets[accepted];
						targets[accepted] = targets[e];
						targets[e] = swap;
						swap = edgeIds[accepted];
						edgeIds[accepted] = edgeIds[e];
						edgeIds[e] = swap;
						IsPinned2[edgeIds[accepted]] = true;
						accepted++;
					}
				}
				count = accepted;
			}
			// Connected components over nodes and dummies become the group ids. Clusters get ids
			// after them: with 3 components and 2 clusters, the clusters are 3 and 4.
			int[] components = new int[nodeCount + dummyIndex];
			int componentCount = ComponentLabeler.LabelComponents(nodeCount + dummyIndex, count, sources, targets, components);
			int[] groups = new int[nodeCount + ClusterCount];
			for (int i = 0; i < nodeCount; i++)
			{
				groups[i] = components[i];
			}
			int groupTotal = componentCount;
			for (int i = nodeCount; i < nodeCount + ClusterCount; i++)
			{
				groups[i] = groupTotal++;
			}
			// Sorting each ring by position makes consecutive entries neighbours, and they are
			// linked group to group below.
			for (int ring = 0; ring < groupCount; ring++)
			{
				quickSorter.indexSort(Rings[ring].Length, Rings[ring], nodePositions);
			}
			// The count must match the fill loops: one link per adjacent ring pair, plus one per
			// left and right cluster node.
			int linkCount = 0;
			for (int ring = 0; ring < groupCount; ring++)
			{
				linkCount += java.lang.Math.max(Rings[ring].Length - 1, 0);
			}
			for (int cluster = 0; cluster < ClusterCount; cluster++)
			{
				NodeSlot slot = Clusters[cluster];
				linkCount += slot.GetLeftNodes().size() + slot.GetRightNodes().size();
			}
			int[] linkSources = new int[linkCount];
			int[] linkTargets = new int[linkCount];
			int link = 0;
			for (int ring = 0; ring < groupCount; ring++)
			{
				for (int i = 0; i < Rings[ring].Length - 1; i++)
				{
					linkSources[link] = groups[Rings[ring][i]];
					linkTargets[link] = groups[Rings[ring][i + 1]];
					link++;
				}
			}
			// Left nodes link into their cluster's group, and the cluster links out to its right
			// nodes.
			for (int cluster = 0; cluster < ClusterCount; cluster++)
			{
				NodeSlot slot = Clusters[cluster];
				java.util.Iterator iterator = slot.GetLeftNodes().iterator();
				while (iterator.hasNext())
				{
					int node = ((java.lang.Integer)nodeIndexMap.get(iterator.next())).intValue();
					linkSources[link] = groups[node];
					linkTargets[link] = groups[nodeCount + cluster];
					link++;
				}
				iterator = slot.GetRightNodes().iterator();
				while (iterator.hasNext())
				{
					int node = ((java.lang.Integer)nodeIndexMap.get(iterator.next())).intValue();
					linkSources[link] = groups[nodeCount + cluster];
					linkTargets[link] = groups[node];
					link++;
				}
			}
			// Strongly connected components of the group links. A component with more than one
			// group means those groups sit on an ordering cycle.
			int[] componentIds = new int[groupTotal];
			StronglyConnectedComponents2 finder = new StronglyConnectedComponents2();
			int sccCount = finder.FindComponents(groupTotal, linkCount, linkSources, linkTargets, componentIds);
			int[] componentSizes = new int[sccCount];
			for (int i = 0; i < sccCount; i++)
			{
				componentSizes[i] = 0;
			}
			for (int i = 0; i < groupTotal; i++)
			{
				componentSizes[componentIds[i]]++;
			}
			// Drops and unpins accepted edges that have a clip, or whose endpoints share a group
			// that lies on such a cycle. Chain segments are kept.
			int kept2 = chainEdgeCount;
			for (int e = kept2; e < count; e++)
			{
				int edge = edgeIds[e];
				int from = edgeSourceIndex[edge];
				int to = edgeTargetIndex[edge];
				int fromGroup = groups[from];
				int toGroup = groups[to];
				if (edgeHasClip[edge] || (fromGroup == toGroup && componentSizes[componentIds[fromGroup]] > 1))
				{
					IsPinned2[edge] = false;
				}
				else
				{
					sources[kept2] = sources[e];
					targets[kept2] = targets[e];
					edgeIds[kept2] = edge;
					kept2++;
				}
			}
			count = kept2;
			// Relabels with the remaining edges. Only real nodes are put in the member lists, not
			// dummies.
			componentCount = ComponentLabeler.LabelComponents(nodeCount + dummyIndex, count, sources, targets, components);
			int[] memberCounts = new int[componentCount];
			int[][] componentMembers = new int[componentCount][];
			for (int i = 0; i < componentCount; i++)
			{
				memberCounts[i] = 0;
			}
			for (int i = 0; i < nodeCount; i++)
			{
				memberCounts[components[i]]++;
			}
			for (int i = 0; i < componentCount; i++)
			{
				componentMembers[i] = new int[memberCounts[i]];
			}
			for (int i = 0; i < componentCount; i++)
			{
				memberCounts[i] = 0;
			}
			for (int i = 0; i < nodeCount; i++)
			{
				componentMembers[components[i]][memberCounts[components[i]]] = i;
				memberCounts[components[i]]++;
			}
			// Members are filled in increasing index order, so each node's root is the lowest node
			// index in its component.
			for (int i = 0; i < nodeCount; i++)
			{
				GroupRoot[i] = componentMembers[components[i]][0];
			}
		}

		/// <summary>
		/// Looks up alternateOrder through nodeIndexMap for the drawn endpoints, but takes widths
		/// and positions through the edge index arrays. It is true only when neither endpoint has
		/// alternateOrder and both widths are under 3*averageWidth. At least one endpoint must also
		/// be simple, or the two must lie closer than 3*averageWidth (60 when averageWidth is 20).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEdgeBlocked(int index)
		{
			com.soldetro.drawing.TSDEdge edge = layoutEdges[index].DrawingEdge();
			int source = ((java.lang.Integer)nodeIndexMap.get(graph2.GetNode((com.soldetro.drawing.TSDNode)edge.getSourceNode()))).intValue();
			int target = ((java.lang.Integer)nodeIndexMap.get(graph2.GetNode((com.soldetro.drawing.TSDNode)edge.getTargetNode()))).intValue();
			int from = edgeSourceIndex[index];
			int to = edgeTargetIndex[index];
			return !alternateOrder[source] && !alternateOrder[target] && nodeWidths[from] < 3 * averageWidth && nodeWidths[to] < 3 * averageWidth && (IsSimpleNode(from) || IsSimpleNode(to) || java.lang.Math.abs(nodePositions[to] - nodePositions[from]) < 3 * averageWidth);
		}

		/// <summary>
		/// A node with at most one incoming and one outgoing edge. The mode rules in RunCompaction
		/// treat these more loosely.
		/// </summary>
		private bool IsSimpleNode(int index)
		{
			return incomingEdges[index].Length <= 1 && outgoingEdges[index].Length <= 1;
		}
	}
}
