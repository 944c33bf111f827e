/*
 * Builds a reduced working graph from original nodes and applies batches of structural constraints
 * to it, keeping a batch only if no item was rejected and the reduced graph stays acyclic.
 * Originals map lazily to reduced nodes through nodeMap, and each reduced node's utility object
 * records the original or list of originals it stands for. Items passed to ProcessItem or
 * ProcessItemWithFlag add slot hubs, chain edges and group entry and exit terminals, or merge
 * nodes, while per-batch logs record created nodes, removed nodes and edges, chain and slot edges,
 * and new marks. The first rejected item sets a flag that makes later items do nothing until
 * ApplyChanges closes the batch, rolling back through the logs on failure or a cycle and then
 * clearing logs and flag. Two plain item holders and a comparer ordering drawing nodes by center x
 * sit alongside.
 */
namespace com.soldetro.common
{
	internal abstract class NodeGroupReducer : global::java.lang.Object
	{
		/// <summary>
		/// graph is the reduced graph and nodeMap sends each original to its reduced node;
		/// entryNodes, exitNodes and groupByNode are keyed by original and give its group's
		/// terminals and its group; slotNodes and chainedNodes mark originals already used by a
		/// slot or chain; slotHubs holds hub nodes. addedNodes, removedNodes, addedEdges,
		/// removedEdges and processedGroups log the current batch for rollback, and failed blocks
		/// further items until ApplyChanges resets it.
		/// </summary>
		private com.soldetro.graph.PrinoVan graph; private global::java.util.Map nodeMap; private global::java.util.List addedNodes; private global::java.util.List removedNodes; private global::java.util.List addedEdges; private global::java.util.List removedEdges; private global::java.util.Map entryNodes; private global::java.util.Map exitNodes; private global::java.util.Map groupByNode; private global::java.util.Set slotNodes; private global::java.util.Set chainedNodes; private global::java.util.Set slotHubs; private global::java.util.List processedGroups; private bool failed;
		/// <summary>
		/// Further batch logs: nodes that joined a group through a chain, and originals newly
		/// marked as slot or chain nodes, so rollback can undo only this batch's marks.
		/// </summary>
		private global::java.util.List adoptedNodes; private global::java.util.List addedSlotNodes; private global::java.util.List addedChainedNodes;
		/// <summary>
		/// Used by CanProcessSequence, which rejects a merge when two of the originals involved get
		/// the same key.
		/// </summary>
		internal abstract int ComputeNodeKey(com.soldetro.graph.TSNode node);

		/// <summary>
		/// Only nodes not already in target are logged, so undoing with removeAll leaves marks from
		/// earlier batches in place.
		/// </summary>
		private void MarkNodes(global::java.util.Set target, global::java.util.List nodes, global::java.util.List log)
		{
			global::java.util.Iterator it = nodes.iterator();
			while (it.hasNext())
			{
				object node = it.next();
				if (target.add(node))
				{
					log.add(node);
				}
			}
		}

		/// <summary>
		/// Terminals are created first because GetGroupEntry and GetGroupExit read them during
		/// rerouting. Rerouting must run before ConnectGroupNodes: otherwise the new
		/// entry-to-member and member-to-exit edges would cross the member boundary and be rerouted
		/// onto the terminals themselves.
		/// </summary>
		private void ProcessGroup(com.soldetro.common.FlaggedList group)
		{
			if (CanProcessGroup(group))
			{
				CreateGroupTerminals(group.GetEntries());
				com.soldetro.common.NodeList members = new com.soldetro.common.NodeList();
				global::java.util.Iterator it = group.GetEntries().iterator();
				while (it.hasNext())
				{
					com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
					// groupByNode is keyed by the original node, not by its mapped node.
					members.add(GetMappedNode(node));
					groupByNode.put(node, group);
				}
				// Slot hubs both fed by and feeding the group join the member set, so their edges
				// to members count as internal and are kept.
				members.addAll(FindSharedSlotHubs(group.GetEntries()));
				RerouteBoundaryEdges(group, members);
				ConnectGroupNodes(group.GetEntries());
				processedGroups.add(group);
			}
			else
			{
				failed = true;
			}
		}

		/// <summary>
		/// Each edge between a member and a non-member is replaced: for members {a', b'} and edges
		/// x→a', a'→b' and b'→y, the result is x→entry, a'→b' and exit→y. Edge lists are copied
		/// before walking because graph.remove changes them.
		/// </summary>
		private void RerouteBoundaryEdges(com.soldetro.common.FlaggedList group, global::java.util.List members)
		{
			com.soldetro.common.NodeSet memberSet = new com.soldetro.common.NodeSet(members);
			com.soldetro.graph.TSNode entry = GetGroupEntry(group);
			com.soldetro.graph.TSNode exit = GetGroupExit(group);
			global::java.util.Iterator memberIt = members.iterator();
			while (memberIt.hasNext())
			{
				com.soldetro.graph.TSNode member = (com.soldetro.graph.TSNode)memberIt.next();
				global::com.soldetro.util.TSArrayList edges = new global::com.soldetro.util.TSArrayList(member.inEdges());
				global::java.util.Iterator edgeIt = edges.iterator();
				com.soldetro.graph.TSEdge edge;
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					if (!memberSet.contains(edge.getSourceNode()))
					{
						graph.remove(edge);
						removedEdges.add(edge);
						graph.addEdge(edge.getSourceNode(), entry);
					}
				}
				edges = new global::com.soldetro.util.TSArrayList(member.outEdges());
				edgeIt = edges.iterator();
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					if (!memberSet.contains(edge.getTargetNode()))
					{
						graph.remove(edge);
						removedEdges.add(edge);
						graph.addEdge(exit, edge.getTargetNode());
					}
				}
			}
		}

		/// <summary>
		/// Stops at the first left or right node that already has a group.
		/// </summary>
		private bool CanAddSlot(com.soldetro.common.NodeSlot slot)
		{
			bool free = true;
			com.soldetro.common.NodeList nodes = new com.soldetro.common.NodeList(slot.GetLeftNodes());
			nodes.addAll(slot.GetRightNodes());
			global::java.util.Iterator it = nodes.iterator();
			while (free && it.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
				com.soldetro.common.FlaggedList group = GetNodeGroup(node);
				if (group != null)
				{
					free = false;
				}
			}
			return free;
		}

		/// <summary>
		/// A slot with an empty side is skipped without failing. Otherwise one hub gets edges from
		/// every left node and to every right node; a grouped node is reached through its group's
		/// exit or entry terminal, which with force off cannot happen because CanAddSlot would
		/// already have failed.
		/// </summary>
		private void ProcessSlot(com.soldetro.common.NodeSlot slot, bool force)
		{
			if (!slot.GetLeftNodes().isEmpty() && !slot.GetRightNodes().isEmpty())
			{
				if (force || CanAddSlot(slot))
				{
					com.soldetro.graph.TSNode hub = graph.addNode();
					addedNodes.add(hub);
					slotHubs.add(hub);
					global::java.util.Iterator it = slot.GetLeftNodes().iterator();
					com.soldetro.graph.TSNode node;
					while (it.hasNext())
					{
						node = (com.soldetro.graph.TSNode)it.next();
						addedEdges.add(graph.addEdge(GetSourceEndpoint(node), hub));
					}
					it = slot.GetRightNodes().iterator();
					while (it.hasNext())
					{
						node = (com.soldetro.graph.TSNode)it.next();
						addedEdges.add(graph.addEdge(hub, GetTargetEndpoint(node)));
					}
					MarkNodes(slotNodes, slot.GetLeftNodes(), addedSlotNodes);
					MarkNodes(slotNodes, slot.GetRightNodes(), addedSlotNodes);
				}
				else
				{
					failed = true;
				}
			}
		}

		/// <summary>
		/// Sequences of zero or one node are ignored without failing. Several originals can share
		/// one merged node, so mapped nodes are deduplicated: originals a and b both mapped to m,
		/// plus c mapped to c', give the merge list [m, c'].
		/// </summary>
		private void ProcessSequence(com.soldetro.common.NodeSequence sequence)
		{
			if (sequence.GetNodes().size() > 1)
			{
				if (CanProcessSequence(sequence))
				{
					com.soldetro.common.NodeList mapped = new com.soldetro.common.NodeList();
					com.soldetro.common.NodeSet seen = new com.soldetro.common.NodeSet(sequence.GetNodes().size());
					global::java.util.Iterator it = sequence.GetNodes().iterator();
					while (it.hasNext())
					{
						com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
						com.soldetro.graph.TSNode mappedNode = GetMappedNode(node);
						if (seen.add(mappedNode))
						{
							mapped.add(mappedNode);
						}
					}
					MergeNodes(mapped);
				}
				else
				{
					failed = true;
				}
			}
		}

		private bool CanAddWeightedList(com.soldetro.common.WeightedNodeList list)
		{
			bool free = true;
			global::java.util.Iterator it = list.GetNodes().iterator();
			while (free && it.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
				com.soldetro.common.FlaggedList group = GetNodeGroup(node);
				if (group != null)
				{
					free = false;
				}
			}
			return free;
		}

		/// <summary>
		/// The group check runs before the size check, so a short list can still fail. The first
		/// pass lets placed layout nodes without a group that lie between two nodes of one group
		/// join it: for [g1, p, q, g2] with g1 and g2 in group G and p, q placed, p and q take G's
		/// terminals and group. A grouped node from a new group restarts the run and drops pending
		/// nodes; unplaced or non-layout nodes neither join nor break it. With force off no node is
		/// grouped, so nothing is adopted.
		/// </summary>
		private void ProcessWeightedList(com.soldetro.common.WeightedNodeList list, bool force)
		{
			if (force || CanAddWeightedList(list))
			{
				if (list.GetNodes().size() >= 2)
				{
					global::java.util.Iterator it = list.GetNodes().iterator();
					com.soldetro.common.FlaggedList currentGroup = null;
					com.soldetro.common.NodeList pending = new com.soldetro.common.NodeList();
					com.soldetro.graph.TSNode node;
					while (it.hasNext())
					{
						node = (com.soldetro.graph.TSNode)it.next();
						if (currentGroup != null && GetNodeGroup(node) == currentGroup)
						{
							global::java.util.Iterator pendingIt = pending.iterator();
							while (pendingIt.hasNext())
							{
								com.soldetro.graph.TSNode pendingNode = (com.soldetro.graph.TSNode)pendingIt.next();
								entryNodes.put(pendingNode, GetEntryNode(node));
								exitNodes.put(pendingNode, GetExitNode(node));
								groupByNode.put(pendingNode, currentGroup);
								adoptedNodes.add(pendingNode);
							}
							pending.clear();
						}
						else if (GetNodeGroup(node) != null)
						{
							currentGroup = GetNodeGroup(node);
							pending.clear();
						}
						else if (node is com.soldetro.common.LayoutNode && ((com.soldetro.common.LayoutNode)node).IsPlaced())
						{
							pending.add(node);
						}
					}
					// Links consecutive pairs. Two nodes in the same group, or both in none, are
					// linked mapped to mapped; otherwise the first leaves by its exit terminal and
					// the second enters by its entry terminal, falling back to the mapped node on
					// an ungrouped side. For [a in G, b ungrouped] the edge is exit(G)→b'.
					it = list.GetNodes().iterator();
					node = (com.soldetro.graph.TSNode)it.next();
					while (it.hasNext())
					{
						com.soldetro.graph.TSNode next = (com.soldetro.graph.TSNode)it.next();
						if (GetNodeGroup(node) == GetNodeGroup(next))
						{
							addedEdges.add(graph.addEdge(GetMappedNode(node), GetMappedNode(next)));
						}
						else
						{
							addedEdges.add(graph.addEdge(GetSourceEndpoint(node), GetTargetEndpoint(next)));
						}
						node = next;
					}
					// CanProcessGroup later refuses groups containing any node marked here.
					MarkNodes(chainedNodes, list.GetNodes(), addedChainedNodes);
				}
			}
			else
			{
				failed = true;
			}
		}

		/// <summary>
		/// Validity is decided by the acyclicity test run over the target graph, with the result
		/// read from the acyclicity result.
		/// </summary>
		private bool IsGraphValid(com.soldetro.graph.PrinoVan target)
		{
			TopologicalSortAlgorithm2 pipeline = new TopologicalSortAlgorithm2();
			GraphNetwork reverser = new GraphNetwork(target);
			AcyclicityResult tracker = new AcyclicityResult();
			pipeline.SetOwner(reverser);
			pipeline.SetParentOwner(tracker);
			pipeline.Run();
			return tracker.IsAcyclic();
		}

		/// <summary>
		/// GetNodeGroupMembers reads this back as a one-element list.
		/// </summary>
		private void SetOriginal(com.soldetro.graph.TSNode node, com.soldetro.graph.TSNode original)
		{
			node.setUtilityObject(original);
		}

		/// <summary>
		/// A merged node stores the list of all originals it replaces.
		/// </summary>
		private void SetOriginals(com.soldetro.graph.TSNode node, global::java.util.List originals)
		{
			node.setUtilityObject(originals);
		}

		/// <summary>
		/// Runs with force off; unrecognised items are ignored.
		/// </summary>
		internal virtual void ProcessItem(object item)
		{
			if (!failed)
			{
				if (item is com.soldetro.common.WeightedNodeList)
				{
					ProcessWeightedList((com.soldetro.common.WeightedNodeList)item, false);
				}
				else if (item is com.soldetro.common.NodeSlot)
				{
					ProcessSlot((com.soldetro.common.NodeSlot)item, false);
				}
				else if (item is com.soldetro.common.FlaggedList)
				{
					ProcessGroup((com.soldetro.common.FlaggedList)item);
				}
				else if (item is com.soldetro.common.NodeSequence)
				{
					ProcessSequence((com.soldetro.common.NodeSequence)item);
				}
			}
		}

		/// <summary>
		/// Each entry must be ungrouped, map to a node standing for a single original, and not be
		/// used by a slot or chain. GetMappedNode can create reduced nodes here even when the check
		/// fails; they are logged and dropped on rollback.
		/// </summary>
		private bool CanProcessGroup(com.soldetro.common.FlaggedList group)
		{
			bool valid = true;
			global::java.util.Iterator it = group.GetEntries().iterator();
			while (it.hasNext() && valid)
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
				com.soldetro.graph.TSNode mapped = GetMappedNode(node);
				if (GetNodeGroup(node) != null || GetNodeGroupMembers(mapped).size() > 1 || slotNodes.contains(node) || chainedNodes.contains(node))
				{
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Rejects the sequence if any node is grouped or if the originals behind its mapped nodes
		/// repeat a key: keys 3, 5, 3 fail at the second 3. The key scan is skipped once the group
		/// scan has failed.
		/// </summary>
		private bool CanProcessSequence(com.soldetro.common.NodeSequence sequence)
		{
			bool valid = true;
			global::java.util.Iterator it = sequence.GetNodes().iterator();
			while (it.hasNext() && valid)
			{
				if (GetNodeGroup((com.soldetro.graph.TSNode)it.next()) != null)
				{
					valid = false;
				}
			}
			com.soldetro.common.NodeSet keys = new com.soldetro.common.NodeSet();
			global::java.util.Iterator originalIt = CollectOriginalNodes(sequence.GetNodes()).iterator();
			while (originalIt.hasNext() && valid)
			{
				com.soldetro.graph.TSNode original = (com.soldetro.graph.TSNode)originalIt.next();
				global::java.lang.Integer key = new global::java.lang.Integer(ComputeNodeKey(original));
				if (!keys.add(key))
				{
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Creates and logs the reduced node on first use, so even checks that only query can grow
		/// the graph within a batch.
		/// </summary>
		protected internal virtual com.soldetro.graph.TSNode GetMappedNode(com.soldetro.graph.TSNode node)
		{
			com.soldetro.graph.TSNode mapped = (com.soldetro.graph.TSNode)nodeMap.get(node);
			if (mapped == null)
			{
				mapped = graph.addNode();
				addedNodes.add(mapped);
				nodeMap.put(node, mapped);
				SetOriginal(mapped, node);
			}
			return mapped;
		}

		/// <summary>
		/// Gives each mapped node a path from the entry terminal through itself to the exit
		/// terminal.
		/// </summary>
		private void ConnectGroupNodes(global::java.util.List nodes)
		{
			global::java.util.Iterator it = nodes.iterator();
			while (it.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
				com.soldetro.graph.TSNode mapped = GetMappedNode(node);
				graph.addEdge(GetEntryNode(node), mapped);
				graph.addEdge(mapped, GetExitNode(node));
			}
		}

		/// <summary>
		/// Needs at least one entry; all entries share the terminals made by CreateGroupTerminals,
		/// so the first entry's are used.
		/// </summary>
		private com.soldetro.graph.TSNode GetGroupEntry(com.soldetro.common.FlaggedList group)
		{
			return GetEntryNode((com.soldetro.graph.TSNode)group.GetEntries().get(0));
		}

		/// <summary>
		/// Returns the stored list itself for a merged node, a new one-element list for a single
		/// original, and null when the utility object holds neither.
		/// </summary>
		protected internal virtual global::java.util.List GetNodeGroupMembers(com.soldetro.graph.TSNode node)
		{
			if (node.getUtilityObject() is global::java.util.List)
			{
				return (global::java.util.List)node.getUtilityObject();
			}
			if (node.getUtilityObject() is com.soldetro.graph.TSNode)
			{
				com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList(1);
				members.add(node.getUtilityObject());
				return members;
			}
			return null;
		}

		/// <summary>
		/// One entry and one exit terminal are shared by every node of the group.
		/// </summary>
		private void CreateGroupTerminals(global::java.util.List nodes)
		{
			com.soldetro.graph.TSNode entry = graph.addNode();
			com.soldetro.graph.TSNode exit = graph.addNode();
			addedNodes.add(entry);
			addedNodes.add(exit);
			global::java.util.Iterator it = nodes.iterator();
			while (it.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)it.next();
				entryNodes.put(node, entry);
				exitNodes.put(node, exit);
			}
		}

		private com.soldetro.graph.TSNode GetGroupExit(com.soldetro.common.FlaggedList group)
		{
			return GetExitNode((com.soldetro.graph.TSNode)group.GetEntries().get(0));
		}

		protected internal virtual com.soldetro.common.FlaggedList GetNodeGroup(com.soldetro.graph.TSNode node)
		{
			return (com.soldetro.common.FlaggedList)groupByNode.get(node);
		}

		/// <summary>
		/// Keeps slot hubs with an edge into some member and an edge out of some member: with h→a'
		/// and b'→h for entries a and b, h is kept, while a hub reached only one way is dropped by
		/// retainAll. seenSources keeps each hub once, in order of first sighting.
		/// </summary>
		private global::java.util.List FindSharedSlotHubs(global::java.util.List nodes)
		{
			com.soldetro.common.NodeList hubs = new com.soldetro.common.NodeList();
			com.soldetro.common.NodeSet seenSources = new com.soldetro.common.NodeSet();
			com.soldetro.common.NodeSet targets = new com.soldetro.common.NodeSet();
			global::java.util.Iterator it = nodes.iterator();
			while (it.hasNext())
			{
				com.soldetro.graph.TSNode mapped = GetMappedNode((com.soldetro.graph.TSNode)it.next());
				global::java.util.Iterator edgeIt = mapped.inEdges().iterator();
				com.soldetro.graph.TSEdge edge;
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					if (slotHubs.contains(edge.getSourceNode()) && seenSources.add(edge.getSourceNode()))
					{
						hubs.add(edge.getSourceNode());
					}
				}
				edgeIt = mapped.outEdges().iterator();
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					if (slotHubs.contains(edge.getTargetNode()))
					{
						targets.add(edge.getTargetNode());
					}
				}
			}
			hubs.retainAll(targets);
			return hubs;
		}

		private com.soldetro.graph.TSNode GetEntryNode(com.soldetro.graph.TSNode node)
		{
			return (com.soldetro.graph.TSNode)entryNodes.get(node);
		}

		/// <summary>
		/// Each distinct mapped node contributes its originals once: for a and b both merged into
		/// m, m's originals are added a single time.
		/// </summary>
		private global::java.util.List CollectOriginalNodes(global::java.util.List nodes)
		{
			com.soldetro.common.NodeList originals = new com.soldetro.common.NodeList();
			com.soldetro.common.NodeSet seen = new com.soldetro.common.NodeSet(nodes.size());
			global::java.util.Iterator it = nodes.iterator();
			while (it.hasNext())
			{
				com.soldetro.graph.TSNode mapped = GetMappedNode((com.soldetro.graph.TSNode)it.next());
				if (!seen.contains(mapped))
				{
					originals.addAll(GetNodeGroupMembers(mapped));
					seen.add(mapped);
				}
			}
			return originals;
		}

		private com.soldetro.graph.TSNode GetExitNode(com.soldetro.graph.TSNode node)
		{
			return (com.soldetro.graph.TSNode)exitNodes.get(node);
		}

		/// <summary>
		/// A node's group exit terminal if it has one, else its mapped node.
		/// </summary>
		private com.soldetro.graph.TSNode GetSourceEndpoint(com.soldetro.graph.TSNode node)
		{
			com.soldetro.graph.TSNode endpoint = GetExitNode(node);
			if (endpoint == null)
			{
				endpoint = GetMappedNode(node);
			}
			return endpoint;
		}

		/// <summary>
		/// Edges to or from nodes outside the set are copied onto one new node and edges within the
		/// set are dropped: merging a' and b' with x→a', a'→b' and b'→y gives x→m and m→y. Every
		/// original of every merged node is then remapped to m. Old nodes are removed last, after
		/// their edges are read, and logged so rollback can reinsert them.
		/// </summary>
		private void MergeNodes(global::java.util.List nodes)
		{
			com.soldetro.common.NodeSet nodeSet = new com.soldetro.common.NodeSet(nodes);
			com.soldetro.common.NodeList originals = new com.soldetro.common.NodeList();
			com.soldetro.graph.TSNode merged = graph.addNode();
			addedNodes.add(merged);
			global::java.util.Iterator it = nodes.iterator();
			com.soldetro.graph.TSNode node;
			while (it.hasNext())
			{
				node = (com.soldetro.graph.TSNode)it.next();
				originals.addAll(GetNodeGroupMembers(node));
				global::java.util.Iterator edgeIt = node.inEdges().iterator();
				com.soldetro.graph.TSEdge edge;
				com.soldetro.graph.TSNode other;
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					other = edge.getSourceNode();
					if (!nodeSet.contains(other))
					{
						graph.addEdge(other, merged);
					}
				}
				edgeIt = node.outEdges().iterator();
				while (edgeIt.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIt.next();
					other = edge.getTargetNode();
					if (!nodes.contains(other))
					{
						graph.addEdge(merged, other);
					}
				}
			}
			it = originals.iterator();
			while (it.hasNext())
			{
				nodeMap.put(it.next(), merged);
			}
			SetOriginals(merged, originals);
			it = nodes.iterator();
			while (it.hasNext())
			{
				node = (com.soldetro.graph.TSNode)it.next();
				removedNodes.add(node);
				graph.remove(node);
			}
		}

		/// <summary>
		/// A node's group entry terminal if it has one, else its mapped node.
		/// </summary>
		private com.soldetro.graph.TSNode GetTargetEndpoint(com.soldetro.graph.TSNode node)
		{
			com.soldetro.graph.TSNode endpoint = GetEntryNode(node);
			if (endpoint == null)
			{
				endpoint = GetMappedNode(node);
			}
			return endpoint;
		}

		internal NodeGroupReducer()
		{
			graph = new com.soldetro.graph.PrinoVan();
			nodeMap = new com.soldetro.util.TSHashMap();
			addedNodes = new com.soldetro.common.NodeList();
			removedNodes = new com.soldetro.common.NodeList();
			addedEdges = new com.soldetro.common.NodeList();
			removedEdges = new com.soldetro.common.NodeList();
			entryNodes = new com.soldetro.util.TSHashMap();
			exitNodes = new com.soldetro.util.TSHashMap();
			groupByNode = new com.soldetro.util.TSHashMap();
			slotNodes = new com.soldetro.common.NodeSet();
			chainedNodes = new com.soldetro.common.NodeSet();
			slotHubs = new com.soldetro.common.NodeSet();
			processedGroups = new com.soldetro.common.NodeList();
			adoptedNodes = new com.soldetro.common.NodeList();
			addedSlotNodes = new com.soldetro.common.NodeList();
			addedChainedNodes = new com.soldetro.common.NodeList();
			failed = false;
		}

		/// <summary>
		/// Passes force through, letting slots and chains touch grouped nodes; groups and sequences
		/// are ignored here.
		/// </summary>
		internal virtual void ProcessItemWithFlag(object item, bool force)
		{
			if (!failed)
			{
				if (item is com.soldetro.common.WeightedNodeList)
				{
					ProcessWeightedList((com.soldetro.common.WeightedNodeList)item, force);
				}
				else if (item is com.soldetro.common.NodeSlot)
				{
					ProcessSlot((com.soldetro.common.NodeSlot)item, force);
				}
			}
		}

		/// <summary>
		/// A failure skips the remaining items but does not close the batch; ApplyChanges does.
		/// </summary>
		internal virtual void ProcessAll(global::java.util.List items)
		{
			global::java.util.Iterator it = items.iterator();
			while (it.hasNext())
			{
				ProcessItem(it.next());
			}
		}

		/// <summary>
		/// Returns true when no item failed and the reduced graph is acyclic; otherwise undoes the
		/// batch and returns false.
		/// </summary>
		internal virtual bool ApplyChanges()
		{
			bool applied = true;
			if (failed || !IsGraphValid(graph))
			{
				// These sets let later steps skip nodes and edges both created and removed within
				// this batch.
				com.soldetro.common.NodeSet addedNodeSet = new com.soldetro.common.NodeSet(addedNodes);
				com.soldetro.common.NodeSet addedEdgeSet = new com.soldetro.common.NodeSet(addedEdges);
				global::java.util.Iterator it = addedNodes.iterator();
				global::java.util.Iterator memberIt;
				com.soldetro.graph.TSNode node;
				// Created nodes are unmapped before removed nodes return, so an original merged
				// this batch ends at its earlier node: if a' was merged into m, m's members are
				// unmapped, then a' is reinserted and A maps to a' again. Originals whose node was
				// also created this batch stay unmapped and are recreated on demand.
				while (it.hasNext())
				{
					node = (com.soldetro.graph.TSNode)it.next();
					if (node.isOwned())
					{
						graph.remove(node);
					}
					global::java.util.List members = GetNodeGroupMembers(node);
					if (members != null)
					{
						memberIt = members.iterator();
						while (memberIt.hasNext())
						{
							nodeMap.remove(memberIt.next());
						}
					}
				}
				it = addedEdges.iterator();
				com.soldetro.graph.TSEdge edge;
				while (it.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)it.next();
					if (edge.isOwned())
					{
						graph.remove(edge);
					}
				}
				it = removedNodes.iterator();
				com.soldetro.graph.TSNode original;
				while (it.hasNext())
				{
					node = (com.soldetro.graph.TSNode)it.next();
					if (!addedNodeSet.contains(node))
					{
						graph.insert(node);
						memberIt = GetNodeGroupMembers(node).iterator();
						while (memberIt.hasNext())
						{
							original = (com.soldetro.graph.TSNode)memberIt.next();
							nodeMap.put(original, node);
						}
					}
				}
				// Removed edges return unless they were created in this batch.
				it = removedEdges.iterator();
				while (it.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)it.next();
					if (!addedEdgeSet.contains(edge))
					{
						graph.insert(edge);
					}
				}
				// Hubs created in this batch stop counting as slot hubs, and only this batch's
				// newly added slot and chain marks are removed.
				it = addedNodes.iterator();
				while (it.hasNext())
				{
					node = (com.soldetro.graph.TSNode)it.next();
					slotHubs.remove(node);
				}
				slotNodes.removeAll(addedSlotNodes);
				chainedNodes.removeAll(addedChainedNodes);
				// Nodes that joined a group through a chain lose that membership and its
				// terminals.
				it = adoptedNodes.iterator();
				while (it.hasNext())
				{
					node = (com.soldetro.graph.TSNode)it.next();
					entryNodes.remove(node);
					exitNodes.remove(node);
					groupByNode.remove(node);
				}
				// Only groups recorded and nodes adopted in this batch are forgotten. Group terminals from earlier
				// successful calls stay in entryNodes, exitNodes and groupByNode.
				it = processedGroups.iterator();
				while (it.hasNext())
				{
					com.soldetro.common.FlaggedList group = (com.soldetro.common.FlaggedList)it.next();
					memberIt = group.GetEntries().iterator();
					while (memberIt.hasNext())
					{
						original = (com.soldetro.graph.TSNode)memberIt.next();
						entryNodes.remove(original);
						exitNodes.remove(original);
						groupByNode.remove(original);
					}
				}
				applied = false;
			}
			// Runs on both paths, so logs never carry over between batches.
			addedNodes.clear();
			removedNodes.clear();
			addedEdges.clear();
			removedEdges.clear();
			processedGroups.clear();
			adoptedNodes.clear();
			addedSlotNodes.clear();
			addedChainedNodes.clear();
			failed = false;
			return applied;
		}

		protected internal virtual com.soldetro.graph.PrinoVan GetGraph()
		{
			return graph;
		}
	}

	/// <summary>
	/// Holds a node list and an integer index; SetNodes stores the given list itself, so later
	/// changes to it show through GetNodes.
	/// </summary>
	public class NodeSequence : global::java.lang.Object
	{
		private global::java.util.List nodes; private int index;
		public virtual global::java.util.List GetNodes()
		{
			return nodes;
		}

		public NodeSequence()
		{
			nodes = new com.soldetro.common.NodeList();
		}

		public virtual void SetIndex(int value)
		{
			index = value;
		}

		public virtual void SetNodes(global::java.util.List value)
		{
			nodes = value;
		}

		public virtual int GetIndex()
		{
			return index;
		}
	}

	/// <summary>
	/// Holds a node list and a weight; after SetNodes, AddNode appends to the caller's list.
	/// </summary>
	public class WeightedNodeList : global::java.lang.Object
	{
		private global::java.util.List nodes; private double weight;
		public virtual global::java.util.List GetNodes()
		{
			return nodes;
		}

		public WeightedNodeList()
		{
			nodes = new com.soldetro.common.NodeList();
		}

		public virtual void SetWeight(double value)
		{
			weight = value;
		}

		public virtual void SetNodes(global::java.util.List value)
		{
			nodes = value;
		}

		public virtual double GetWeight()
		{
			return weight;
		}

		public virtual void AddNode(com.soldetro.graph.TSNode node)
		{
			nodes.add(node);
		}
	}

	/// <summary>
	/// Orders drawing nodes by local center x. The difference is truncated toward zero into an int,
	/// so nodes less than one unit apart compare equal: 10.4 against 10.9 gives d2i(-0.5) = 0.
	/// </summary>
	internal sealed class CenterXComparer : global::java.lang.Object, global::java.util.Comparator
	{
		internal CenterXComparer()
		{
		}

		public int compare(object first, object second)
		{
			com.soldetro.drawing.TSGNode firstNode = (com.soldetro.drawing.TSGNode)first;
			com.soldetro.drawing.TSGNode secondNode = (com.soldetro.drawing.TSGNode)second;
			return global::IKVM.Runtime.ByteCodeHelper.d2i(firstNode.getLocalCenterX() - secondNode.getLocalCenterX());
		}

		bool global::java.util.Comparator.equals(object other)
		{
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
