/*
 * Reorders the nodes inside each layer by peeling the graph from both ends. OrderLayers runs the
 * steps in a fixed order. First, each graph node gets the mean relative position of its group
 * members as its user object. Next, ComputeOrder removes sources and sinks one at a time,
 * GroupNodes pulls group members together, and RebuildLayers refills the original layer lists. The
 * fields hold per-run state that each step sets for the next, and graph nodes and edges are
 * removed and inserted back along the way.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	internal abstract class LayerOrderer : NodeGroupReducer
	{
		/// <summary>
		/// The caller's layers; RebuildLayers clears and refills these same lists, so the result
		/// reaches the caller in place.
		/// </summary>
		private List layers;

		/// <summary>
		/// Each layer node maps to one copy of its layer, shared by all nodes of that layer;
		/// RemoveNode trims the copy from both ends, so its first and last entries mark the current
		/// layer ends.
		/// </summary>
		private Map layerCopies;

		private Map layerOfNode;

		/// <summary>
		/// Per graph node, the number of its members not at the front of their layer copy; a node
		/// is a ready source only when this is zero and it has no incoming edges. successorCounts
		/// does the same for the back end.
		/// </summary>
		private Map predecessorCounts;

		private Map successorCounts;

		/// <summary>
		/// Ready sources with zero count; sourceHeap holds sources whose count is still nonzero,
		/// smallest average position first.
		/// </summary>
		private EdgeList sourceQueue;

		private PriorityQueue sourceHeap;

		/// <summary>
		/// Sink counterparts: sinkQueue holds zero-count sinks, and sinkHeap holds the rest,
		/// largest average position first.
		/// </summary>
		private EdgeList sinkQueue;

		private PriorityQueue sinkHeap;

		private static Comparator ascendingComparer;

		private static Comparator descendingComparer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPredecessorCount(TSNode node, int count)
		{
			predecessorCounts.put(node, new Integer(count));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSuccessorCount(TSNode node, int count)
		{
			successorCounts.put(node, new Integer(count));
		}

		/// <summary>
		/// Runs before any other step, calling GetMappedNode for every node of every layer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapLayerNodes()
		{
			Iterator layerIterator = layers.iterator();
			while (true)
			{
				if (!layerIterator.hasNext())
				{
					break;
				}
				List layer = (List) layerIterator.next();
				Iterator nodeIterator = layer.iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					TSNode node = (TSNode) nodeIterator.next();
					((NodeGroupReducer) this).GetMappedNode(node);
				}
			}
		}

		/// <summary>
		/// Makes each node group's members contiguous in the order. Pass one walks ranks: a placed
		/// node met between two nodes of the same group at one rank is assigned to that group. Pass
		/// two numbers each node with members: ungrouped nodes become their own entries, and
		/// grouped nodes join one entry per group. Groups then get the mean position, entries are
		/// sorted, and the order is rebuilt.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GroupNodes(List order)
		{
			List entries = new NodeList();
			TSHashMap groupMembers = new TSHashMap();
			TSHashMap groupCounts = new TSHashMap();
			TSHashMap positions = new TSHashMap();
			TSHashMap assignedGroups = new TSHashMap();
			TSHashMap groupByRank = new TSHashMap();
			TSHashMap placedByRank = new TSHashMap();
			Iterator orderIterator = order.iterator();
			while (true)
			{
				if (!orderIterator.hasNext())
				{
					break;
				}
				TSNode node = (TSNode) orderIterator.next();
				List members = ((NodeGroupReducer) this).GetNodeGroupMembers(node);
				if (!(members == null))
				{
					if (members.isEmpty())
					{
						continue;
					}
					LayoutNode firstMember = (LayoutNode) members.get(0);
					Integer rank = new Integer(firstMember.GetRank());
					FlaggedList group = ((NodeGroupReducer) this).GetNodeGroup((TSNode) firstMember);
					if (group != null)
					{
						FlaggedList previousGroup = (FlaggedList) groupByRank.get(rank);
						// The same group as the last one at this rank: placed nodes collected
						// since then are pulled into it.
						if (previousGroup == group)
						{
							Iterator placedIterator = ((List) placedByRank.get(rank)).iterator();
							while (true)
							{
								if (!placedIterator.hasNext())
								{
									break;
								}
								object placed = placedIterator.next();
								assignedGroups.put(placed, group);
							}
						}
						else
						{
							groupByRank.put(rank, group);
						}
						// A fresh list starts after each group hit. Before the first group at a
						// rank there is no list, so placed nodes there are not collected.
						placedByRank.put(rank, new NodeList());
					}
					else if (firstMember.IsPlaced())
					{
						List placedNodes = (List) placedByRank.get(rank);
						if (placedNodes != null)
						{
							placedNodes.add(node);
						}
					}
				}
			}
			int position = 0;
			Iterator nodeIterator = order.iterator();
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				TSNode orderedNode = (TSNode) nodeIterator.next();
				List orderedMembers = ((NodeGroupReducer) this).GetNodeGroupMembers(orderedNode);
				if (orderedMembers != null && !orderedMembers.isEmpty())
				{
					FlaggedList nodeGroup = ((NodeGroupReducer) this).GetNodeGroup((TSNode) orderedMembers.get(0));
					if (assignedGroups.get(orderedNode) != null)
					{
						nodeGroup = (FlaggedList) assignedGroups.get(orderedNode);
					}
					if (nodeGroup == null)
					{
						entries.add(orderedNode);
						positions.put(orderedNode, new Double(position));
					}
					else
					{
						List groupList = (List) groupMembers.get(nodeGroup);
						Double positionSum = (Double) positions.get(nodeGroup);
						Integer groupCount = (Integer) groupCounts.get(nodeGroup);
						if (groupList == null)
						{
							groupList = new NodeList();
							positionSum = new Double(0.0);
							positions.put(nodeGroup, positionSum);
							groupMembers.put(nodeGroup, groupList);
							entries.add(nodeGroup);
							groupCount = new Integer(0);
							groupCounts.put(nodeGroup, groupCount);
						}
						groupList.add(orderedNode);
						if (!((LayoutNode) ((PrinoVanObject) orderedNode).getUtilityObject()).IsPlaced())
						{
							// Only unplaced members add to the sum and the count. Example:
							// positions 2, 5 and 8 give sum 15 and count 3, which averages to 5.0.
							positions.put(nodeGroup, new Double(positionSum.doubleValue() + position));
							groupCounts.put(nodeGroup, new Integer(groupCount.intValue() + 1));
						}
					}
					// Nodes with null or empty member lists get no position and no entry, so they
					// drop out of the order.
					position++;
				}
			}
			Iterator entryIterator = entries.iterator();
			while (true)
			{
				if (!entryIterator.hasNext())
				{
					break;
				}
				object entry = entryIterator.next();
				if (entry is FlaggedList)
				{
					FlaggedList entryGroup = (FlaggedList) entry;
					Double sum = (Double) positions.get(entryGroup);
					int count = ((Integer) groupCounts.get(entryGroup)).intValue();
					positions.put(entryGroup, new Double(sum.doubleValue() / count));
				}
			}
			// positions is keyed by both nodes and groups, so one comparator sorts them together.
			TSSort.sort(entries, (Comparator) new MapValueComparator(this, positions));
			order.clear();
			entryIterator = entries.iterator();
			while (true)
			{
				if (!entryIterator.hasNext())
				{
					break;
				}
				object current = entryIterator.next();
				if (current is TSNode)
				{
					order.add(current);
				}
				else
				{
					// A group expands to its members in the order they were met.
					order.addAll((List) groupMembers.get(current));
				}
			}
		}

		/// <summary>
		/// A layer node's relative position is index/(size-1): five nodes give 0, 0.25, 0.5, 0.75
		/// and 1, and a lone node gets 0.5. Each graph node's user object is cleared and then set
		/// to the mean over its members that have a position, so 0.25 and 0.75 give 0.5. If no
		/// member has a position, the value stays null, and both comparators sort null first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeAveragePositions()
		{
			TSHashMap relativePositions = new TSHashMap();
			Iterator iterator = layers.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				List layer = (List) iterator.next();
				int index = 0;
				Iterator layerIterator = layer.iterator();
				while (true)
				{
					if (!layerIterator.hasNext())
					{
						break;
					}
					TSNode node = (TSNode) layerIterator.next();
					if (layer.size() > 1)
					{
						relativePositions.put(node, new Double((double) index / (double) (layer.size() - 1)));
						index++;
					}
					else
					{
						relativePositions.put(node, new Double(0.5));
					}
				}
			}
			iterator = GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode graphNode = (TSNode) iterator.next();
				List members = ((NodeGroupReducer) this).GetNodeGroupMembers(graphNode);
				((PrinoVanObject) graphNode).setUserObject(null);
				if (members != null)
				{
					int count = 0;
					double sum = 0.0;
					Iterator memberIterator = members.iterator();
					while (true)
					{
						if (!memberIterator.hasNext())
						{
							break;
						}
						TSNode member = (TSNode) memberIterator.next();
						Double value = (Double) relativePositions.get(member);
						if (value != null)
						{
							sum += value.doubleValue();
							count++;
						}
					}
					if (count != 0)
					{
						((PrinoVanObject) graphNode).setUserObject(new Double(sum / count));
					}
				}
			}
		}

		/// <summary>
		/// Empties every layer, then appends each member to its original layer in the order's
		/// sequence. Members with no recorded layer are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RebuildLayers(List order)
		{
			Iterator iterator = layers.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				((List) iterator.next()).clear();
			}
			iterator = order.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode node = (TSNode) iterator.next();
				List members = ((NodeGroupReducer) this).GetNodeGroupMembers(node);
				if (members != null)
				{
					Iterator memberIterator = members.iterator();
					while (true)
					{
						if (!memberIterator.hasNext())
						{
							break;
						}
						TSNode member = (TSNode) memberIterator.next();
						List layer = (List) layerOfNode.get(member);
						if (layer != null)
						{
							layer.add(member);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removed sources go to the end of front, and removed sinks go to the start of back. The
		/// result is the sources in removal order, followed by the sinks in reverse removal order,
		/// without nodes that have no member list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List ComputeOrder()
		{
			BuildLayerMaps();
			ComputeCounts();
			InitializeQueues();
			NodeList front = new NodeList();
			NodeList back = new NodeList();
			// Snapshots are taken before the loop because RemoveNode deletes from the graph;
			// afterwards, anything isOwned reports false for is inserted back.
			NodeList allNodes = new NodeList(GetGraph().nodes());
			NodeList allEdges = new NodeList(GetGraph().edges());
			while (!((List) sourceQueue).isEmpty() || !sourceHeap.IsEmpty() || !((List) sinkQueue).isEmpty() || !sinkHeap.IsEmpty())
			{
				// Zero-count queues are served before either heap is consulted.
				if (!((List) sourceQueue).isEmpty())
				{
					TSNode source = (TSNode) sourceQueue.removeFirst();
					// A node can be queued twice, for example in sourceHeap and again in
					// sourceQueue once its count reaches zero, so only entries still reporting
					// isOwned are placed.
					if (((PrinoVanObject) source).isOwned())
					{
						((EdgeList) front).addLast(source);
						RemoveNode(source);
					}
					continue;
				}
				if (!((List) sinkQueue).isEmpty())
				{
					TSNode sink = (TSNode) sinkQueue.removeFirst();
					if (((PrinoVanObject) sink).isOwned())
					{
						((EdgeList) back).addFirst(sink);
						RemoveNode(sink);
					}
					continue;
				}
				TSNode sourceCandidate = null;
				TSNode sinkCandidate = null;
				if (!sourceHeap.IsEmpty())
				{
					sourceCandidate = (TSNode) sourceHeap.Peek();
				}
				if (!sinkHeap.IsEmpty())
				{
					sinkCandidate = (TSNode) sinkHeap.Peek();
				}
				// The source is taken when its value is null, when no sink is waiting, or when
				// source < 1 - sink. Example: a source of 0.2 against a sink of 0.6 tests 0.2 <
				// 0.4 and takes the source; against 0.9 it tests 0.2 < 0.1 and takes the sink. A
				// null-valued sink beats a valued source.
				if (sourceCandidate != null && (((PrinoVanObject) sourceCandidate).getUserObject() == null || sinkCandidate == null || (((PrinoVanObject) sinkCandidate).getUserObject() != null && ((Double) ((PrinoVanObject) sourceCandidate).getUserObject()).doubleValue() < 1.0 - ((Double) ((PrinoVanObject) sinkCandidate).getUserObject()).doubleValue())))
				{
					sourceHeap.Dequeue();
					if (((PrinoVanObject) sourceCandidate).isOwned())
					{
						((EdgeList) front).addLast(sourceCandidate);
						RemoveNode(sourceCandidate);
					}
				}
				else
				{
					sinkHeap.Dequeue();
					if (((PrinoVanObject) sinkCandidate).isOwned())
					{
						((EdgeList) back).addFirst(sinkCandidate);
						RemoveNode(sinkCandidate);
					}
				}
			}
			Iterator iterator = allNodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode node = (TSNode) iterator.next();
				if (!((PrinoVanObject) node).isOwned())
				{
					GetGraph().insert(node);
				}
			}
			iterator = allEdges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSEdge edge = (TSEdge) iterator.next();
				if (!((PrinoVanObject) edge).isOwned())
				{
					GetGraph().insert(edge);
				}
			}
			((List) front).addAll(back);
			iterator = ((EdgeList) front).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode orderedNode = (TSNode) iterator.next();
				if (((NodeGroupReducer) this).GetNodeGroupMembers(orderedNode) == null)
				{
					iterator.remove();
				}
			}
			return front;
		}

		/// <summary>
		/// Deletes the node's edges, then the node. A neighbour left with no incoming edges is
		/// queued as a source, and one left with no outgoing edges as a sink; it goes to the queue
		/// when its count is zero and to the heap otherwise. The node's members then shift their
		/// layer ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveNode(TSNode node)
		{
			while (true)
			{
				if (node.outDegree() <= 0)
				{
					break;
				}
				TSEdge outEdge = node.outEdge();
				TSNode targetNode = outEdge.getTargetNode();
				GetGraph().remove(outEdge);
				if (targetNode.inDegree() == 0)
				{
					if (GetPredecessorCount(targetNode) == 0)
					{
						sourceQueue.add(targetNode);
					}
					else
					{
						sourceHeap.Enqueue(targetNode);
					}
				}
			}
			while (true)
			{
				if (node.inDegree() <= 0)
				{
					break;
				}
				TSEdge inEdge = node.inEdge();
				TSNode sourceNode = inEdge.getSourceNode();
				GetGraph().remove(inEdge);
				if (sourceNode.outDegree() == 0)
				{
					if (GetSuccessorCount(sourceNode) == 0)
					{
						sinkQueue.add(sourceNode);
					}
					else
					{
						sinkHeap.Enqueue(sourceNode);
					}
				}
			}
			GetGraph().remove(node);
			List members = ((NodeGroupReducer) this).GetNodeGroupMembers(node);
			if (members == null)
			{
				return;
			}
			Iterator iterator = members.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode member = (TSNode) iterator.next();
				EdgeList copy = (EdgeList) layerCopies.get(member);
				if (!(copy == null))
				{
					// Front entries are popped while their mapped node no longer reports owned.
					// The new front's mapped node then loses one predecessor and becomes a ready
					// source once that reaches zero with no incoming edges.
					if (copy.getFirst() == member)
					{
						while (true)
						{
							if (((List) copy).isEmpty() || ((PrinoVanObject) ((NodeGroupReducer) this).GetMappedNode((TSNode) copy.getFirst())).isOwned())
							{
								break;
							}
							copy.removeFirst();
						}
						if (!((List) copy).isEmpty())
						{
							TSNode nextNode = ((NodeGroupReducer) this).GetMappedNode((TSNode) copy.getFirst());
							SetPredecessorCount(nextNode, GetPredecessorCount(nextNode) - 1);
							if (GetPredecessorCount(nextNode) == 0 && nextNode.inDegree() == 0)
							{
								sourceQueue.add(nextNode);
							}
						}
					}
					// The same trimming happens at the back end and lowers the new last entry's
					// successor count.
					if (((List) copy).isEmpty() || copy.getLast() != member)
					{
						continue;
					}
					while (true)
					{
						if (((List) copy).isEmpty() || ((PrinoVanObject) ((NodeGroupReducer) this).GetMappedNode((TSNode) copy.getLast())).isOwned())
						{
							break;
						}
						copy.removeLast();
					}
					if (!((List) copy).isEmpty())
					{
						TSNode previousNode = ((NodeGroupReducer) this).GetMappedNode((TSNode) copy.getLast());
						SetSuccessorCount(previousNode, GetSuccessorCount(previousNode) - 1);
						if (GetSuccessorCount(previousNode) == 0 && previousNode.outDegree() == 0)
						{
							sinkQueue.add(previousNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Nodes of one layer share a single copy, so trimming through any member is seen by all of
		/// them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildLayerMaps()
		{
			layerCopies = new TSHashMap();
			layerOfNode = new TSHashMap();
			Iterator iterator = layers.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				List layer = (List) iterator.next();
				List copy = new NodeList(layer);
				Iterator layerIterator = layer.iterator();
				while (true)
				{
					if (!layerIterator.hasNext())
					{
						break;
					}
					TSNode node = (TSNode) layerIterator.next();
					layerCopies.put(node, copy);
					layerOfNode.put(node, layer);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetPredecessorCount(TSNode node)
		{
			return ((Integer) predecessorCounts.get(node)).intValue();
		}

		/// <summary>
		/// Counts each node's members that are not first (before) and not last (after) in their
		/// layer copy. Example: with layers [A, X] and [Y, B, Z], members A and B give before = 1
		/// and after = 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeCounts()
		{
			predecessorCounts = new TSHashMap();
			successorCounts = new TSHashMap();
			Iterator iterator = GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode node = (TSNode) iterator.next();
				List members = ((NodeGroupReducer) this).GetNodeGroupMembers(node);
				int before = 0;
				int after = 0;
				if (members != null)
				{
					Iterator memberIterator = members.iterator();
					while (true)
					{
						if (!memberIterator.hasNext())
						{
							break;
						}
						TSNode member = (TSNode) memberIterator.next();
						EdgeList copy = (EdgeList) layerCopies.get(member);
						if (!(copy == null))
						{
							if (member != copy.getFirst())
							{
								before++;
							}
							if (member != copy.getLast())
							{
								after++;
							}
						}
					}
				}
				SetPredecessorCount(node, before);
				SetSuccessorCount(node, after);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetSuccessorCount(TSNode node)
		{
			return ((Integer) successorCounts.get(node)).intValue();
		}

		/// <summary>
		/// Both heaps get one slot per graph node. A node with no edges at all enters both a source
		/// and a sink structure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeQueues()
		{
			sourceQueue = new NodeList();
			sourceHeap = new PriorityQueue(GetGraph().numberOfNodes(), ascendingComparer);
			sinkQueue = new NodeList();
			sinkHeap = new PriorityQueue(GetGraph().numberOfNodes(), descendingComparer);
			Iterator iterator = GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode node = (TSNode) iterator.next();
				if (node.inDegree() == 0)
				{
					if (GetPredecessorCount(node) == 0)
					{
						sourceQueue.add(node);
					}
					else
					{
						sourceHeap.Enqueue(node);
					}
				}
				if (node.outDegree() != 0)
				{
					continue;
				}
				if (GetSuccessorCount(node) == 0)
				{
					sinkQueue.add(node);
					continue;
				}
				sinkHeap.Enqueue(node);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LayerOrderer()
		{
		}

		/// <summary>
		/// Entry point; each step reads state or user objects that the previous step set, so the
		/// order matters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void OrderLayers(List list)
		{
			layers = list;
			MapLayerNodes();
			ComputeAveragePositions();
			List order = ComputeOrder();
			GroupNodes(order);
			RebuildLayers(order);
		}

		static LayerOrderer()
		{
			ascendingComparer = new AscendingValueComparer();
			descendingComparer = new DescendingValueComparer();
		}
	}
}
