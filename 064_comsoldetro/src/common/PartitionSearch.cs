/*
 * Partitions the working graph's nodes into groups under node-group constraints by handing a
 * condensed graph to a ComponentPacker and expanding its answer. Compute first takes the nodes of
 * mode-3 constraints out of the working graph. It then merges the remaining nodes that mode-1
 * constraints tie together into single group nodes, each ranked by the sum of its members' ranks,
 * and translates mode-2 constraints onto those group nodes. After the packer runs, each of its
 * groups is unfolded back into member nodes, and the removed nodes of each mode-3 constraint are
 * put back as a group of their own. Every constraint is then marked fulfilled or not against the
 * final NodeGroupIndex, and the ElementDataMap context carries the node-to-parent mapping from
 * step to step, so the call order inside Compute matters.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class PartitionSearch : EdgeNormalizer
	{
		/// <summary>
		/// Number of mode-3 constraints that had at least one node taken out of the working graph
		/// in the current run; it is subtracted from the level and limit passed to the packer,
		/// since each such constraint is later added back as one extra group.
		/// </summary>
		private int removedGroupCount;

		/// <summary>
		/// Turns the packer's groups into lists of nodes: each group holds group nodes whose user
		/// object is the list of working-graph nodes merged into them, and each of those is mapped
		/// through GetNodeAlternate. The result keeps the packer's group order, one list per group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectGroups(NodeGroupIndex groupIndex)
		{
			ElementDataMap data = (ElementDataMap)GetContext();
			ObjectLinkedList groups = new ObjectLinkedList();
			List list = groupIndex.GetGroups();
			Iterator enumerator = list.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				List group = (List)enumerator.next();
				ObjectLinkedList members = new ObjectLinkedList();
				((List)groups).add((object)members);
				Iterator groupNodeIterator = group.iterator();
				while (true)
				{
					if (!groupNodeIterator.hasNext())
					{
						break;
					}
					com.soldetro.graph.TSNode groupNode = (com.soldetro.graph.TSNode)groupNodeIterator.next();
					// This list is the user object BuildContext set; group nodes without members
					// were discarded there, so each node reached here has one.
					List memberList = (List)groupNode.getUserObject();
					Iterator memberIterator = memberList.iterator();
					while (true)
					{
						if (!memberIterator.hasNext())
						{
							break;
						}
						((List)members).add((object)data.GetNodeAlternate((com.soldetro.graph.TSNode)memberIterator.next()));
					}
				}
			}
			return groups;
		}

		/// <summary>
		/// Reports whether the grouping in the parent NodeGroupIndex meets a constraint: false if
		/// any node is outside the owner's graph, true for a null or empty node list. Modes 1 and 3
		/// need all nodes in one group; mode 3 also needs that group to hold exactly as many nodes
		/// as the constraint, so three constrained nodes in a group of four fail; mode 2 needs
		/// every node in a different group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckConstraint(NodeGroupConstraint constraint)
		{
			LayoutOptions options = (LayoutOptions)GetOwner();
			NodeGroupIndex groupIndex = (NodeGroupIndex)GetParentOwner();
			com.soldetro.graph.PrinoVan graph = options.GetGraph();
			if (!constraint.AreNodesInGraph(graph))
			{
				return false;
			}
			List list = constraint.getNodeList();
			if (list == null || list.size() == 0)
			{
				return true;
			}
			Iterator enumerator;
			com.soldetro.graph.TSNode node;
			int firstGroup;
			if (constraint.GetMode() == 3 || constraint.GetMode() == 1)
			{
				enumerator = list.iterator();
				node = (com.soldetro.graph.TSNode)enumerator.next();
				firstGroup = groupIndex.GetGroupIndex(node);
				while (enumerator.hasNext())
				{
					com.soldetro.graph.TSNode node2 = (com.soldetro.graph.TSNode)enumerator.next();
					int otherGroup = groupIndex.GetGroupIndex(node2);
					if (otherGroup != firstGroup)
					{
						return false;
					}
				}
			}
			if (constraint.GetMode() == 3)
			{
				enumerator = list.iterator();
				node = (com.soldetro.graph.TSNode)enumerator.next();
				firstGroup = groupIndex.GetGroupIndex(node);
				// Group indexes are 1-based, hence the minus one; the mode check above already
				// proved all nodes share this group.
				List group = (List)groupIndex.GetGroups().get(firstGroup - 1);
				if (group.size() != list.size())
				{
					return false;
				}
			}
			if (constraint.GetMode() == 2)
			{
				bool[] seenGroups = new bool[groupIndex.GetGroups().size()];
				for (int i = 0; i < groupIndex.GetGroups().size(); i++)
				{
					seenGroups[i] = false;
				}
				Iterator enumerator2 = list.iterator();
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					com.soldetro.graph.TSNode node3 = (com.soldetro.graph.TSNode)enumerator2.next();
					// Two nodes in the same group, or one node listed twice, hit a slot that is
					// already set and fail the check.
					int groupSlot = groupIndex.GetGroupIndex(node3) - 1;
					if (!seenGroups[groupSlot])
					{
						seenGroups[groupSlot] = true;
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Builds the packer's input graph. Working-graph nodes that end up in one connected
		/// component of the constraint graph, joined directly or through a hub, become one group
		/// node whose user object lists those nodes and whose rank is the sum of their ranks. Each
		/// working-graph edge is copied between the group nodes of its ends, with the value the
		/// owner holds for the edge's alternate; an edge inside one group passes the same group
		/// node as both ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LayoutContext BuildContext(com.soldetro.graph.PrinoVan graph)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			LayoutOptions options = (LayoutOptions)GetOwner();
			ElementDataMap data = (ElementDataMap)GetContext();
			com.soldetro.graph.PrinoVan constraintGraph = BuildConstraintGraph(graph);
			ComponentFinder finder = new ComponentFinder();
			finder.SetOwner((AlgorithmData)new BlankLabelGraph2(constraintGraph));
			finder.SetParentOwner((AlgorithmData)new ComponentIndex());
			finder.Run();
			ComponentIndex componentIndex = (ComponentIndex)finder.GetParentOwner();
			List list = componentIndex.GetComponents();
			com.soldetro.graph.PrinoVan groupGraph = new com.soldetro.graph.PrinoVan();
			// The new group graph is registered in the context's entries.
			data.GetEntries().add((object)groupGraph);
			LayoutContext context = new LayoutContext(groupGraph);
			Iterator enumerator = list.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				List component = (List)enumerator.next();
				com.soldetro.graph.TSNode groupNode = groupGraph.addNode();
				int rankSum = 0;
				com.soldetro.util.TSArrayList.InitializeStatics();
				com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList(component.size());
				Iterator enumerator2 = component.iterator();
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					com.soldetro.graph.TSNode componentNode = (com.soldetro.graph.TSNode)enumerator2.next();
					com.soldetro.graph.TSNode originalNode = (com.soldetro.graph.TSNode)componentNode.getUserObject();
					// Hub nodes from BuildConstraintGraph carry no user object and are skipped, so
					// a component holding only a hub has no members and its group node is
					// discarded below.
					if (originalNode != null)
					{
						// Overwrites the parent set in BuildConstraintGraph: from here on
						// GetParent of a working-graph node yields its group node, which the edge
						// loop below and CollectExclusiveConstraints rely on.
						data.SetParent(originalNode, groupNode);
						rankSum += options.GetNodeRank(data.GetNodeAlternate(originalNode));
						((List)members).add((object)originalNode);
					}
				}
				if (((List)members).isEmpty())
				{
					groupGraph.discard(groupNode);
				}
				else
				{
					context.SetNodeRank(groupNode, rankSum);
					groupNode.setUserObject((object)members);
				}
			}
			enumerator = graph.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)enumerator.next();
				com.soldetro.graph.TSNode sourceGroup = data.GetParent(edge.getSourceNode());
				com.soldetro.graph.TSNode targetGroup = data.GetParent(edge.getTargetNode());
				com.soldetro.graph.TSEdge groupEdge = groupGraph.addEdge(sourceGroup, targetGroup);
				((GraphAttributeMap)context).SetEdgeValue(groupEdge, ((GraphAttributeMap)options).GetEdgeValue(data.GetEdgeAlternate(edge)));
			}
			return context;
		}

		/// <summary>
		/// Puts back the nodes RemoveSoleGroupNodes took out. For each mode-3 constraint, every
		/// node whose reference is no longer owned is inserted into the working graph again and the
		/// constraint's own node is collected; a constraint that yields any such node appends one
		/// group. Compute calls this on both outcomes so the working graph is restored even when
		/// the packer fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddRemovedGroups(List groups)
		{
			LayoutOptions options = (LayoutOptions)GetOwner();
			ElementDataMap data = (ElementDataMap)GetContext();
			com.soldetro.graph.PrinoVan graph = GetGraph();
			List list = options.GetItems();
			if (list != null)
			{
				Iterator enumerator = list.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
					if (constraint.getNodeList() != null && constraint.getNodeList().size() >= 1 && constraint.GetMode() == 3)
					{
						com.soldetro.util.TSArrayList.InitializeStatics();
						com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList(constraint.getNodeList().size());
						Iterator enumerator2 = constraint.getNodeList().iterator();
						while (true)
						{
							if (!enumerator2.hasNext())
							{
								break;
							}
							com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)enumerator2.next();
							com.soldetro.graph.TSNode copy = data.GetNodeReference(node);
							if (!copy.isOwned())
							{
								graph.insert(copy);
								((List)members).add((object)node);
							}
						}
						if (((List)members).size() > 0)
						{
							groups.add((object)members);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a helper graph with one copy per working-graph node, SetParent mapping node to
		/// copy and the copy's user object pointing back. For each mode-1 constraint a new hub gets
		/// an edge to the copy of every constrained node that lies in the owner's graph and whose
		/// reference lies in the working graph, so those nodes share a component. Constraints {a,b}
		/// and {b,c} share b, so a, b and c form one component.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.graph.PrinoVan BuildConstraintGraph(com.soldetro.graph.PrinoVan graph)
		{
			LayoutOptions options = (LayoutOptions)GetOwner();
			com.soldetro.graph.PrinoVan originalGraph = options.GetGraph();
			ElementDataMap data = (ElementDataMap)GetContext();
			List list = options.GetItems();
			com.soldetro.graph.PrinoVan constraintGraph = new com.soldetro.graph.PrinoVan();
			Iterator enumerator = graph.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)enumerator.next();
				com.soldetro.graph.TSNode copy = constraintGraph.addNode();
				data.SetParent(node, copy);
				copy.setUserObject((object)node);
			}
			if (list != null)
			{
				enumerator = list.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						// The constraint graph is returned here once the constraint list is used
						// up.
						return constraintGraph;
					}
					NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
					if (constraint.getNodeList() != null && constraint.getNodeList().size() >= 1 && constraint.GetMode() == 1)
					{
						com.soldetro.graph.TSNode hub = constraintGraph.addNode();
						Iterator enumerator2 = constraint.getNodeList().iterator();
						while (true)
						{
							if (!enumerator2.hasNext())
							{
								break;
							}
							com.soldetro.graph.TSNode node2 = (com.soldetro.graph.TSNode)enumerator2.next();
							if (!node2.isOwned() || node2.getOwnerGraph() != originalGraph)
							{
								continue;
							}
							com.soldetro.graph.TSNode reference = data.GetNodeReference(node2);
							if (reference.isOwned() && reference.getOwnerGraph() == graph)
							{
								com.soldetro.graph.TSNode target = data.GetParent(reference);
								constraintGraph.addEdge(hub, target);
							}
						}
					}
				}
			}
			return constraintGraph;
		}

		private void Initialize()
		{
		}

		/// <summary>
		/// Translates each mode-2 constraint onto group nodes by replacing every constrained node
		/// that is in the owner's graph and has an owned reference with that reference's parent,
		/// which is its group node only after BuildContext has run. The no-duplicate set collapses
		/// nodes merged into one group, and a translated constraint is kept only if it spans at
		/// least two group nodes: {a,b,c} with a and b merged becomes a two-node constraint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectExclusiveConstraints()
		{
			LayoutOptions options = (LayoutOptions)GetOwner();
			ElementDataMap data = (ElementDataMap)GetContext();
			com.soldetro.graph.PrinoVan graph = options.GetGraph();
			List list = options.GetItems();
			com.soldetro.util.TSArrayList result;
			if (list != null)
			{
				com.soldetro.util.TSArrayList.InitializeStatics();
				result = new com.soldetro.util.TSArrayList(list.size());
				Iterator enumerator = list.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
					if (constraint.getNodeList() != null && constraint.getNodeList().size() >= 1 && constraint.GetMode() == 2)
					{
						com.soldetro.util.TSNoDuplicateList groupNodes = new com.soldetro.util.TSNoDuplicateList(constraint.getNodeList().size());
						Iterator enumerator2 = constraint.getNodeList().iterator();
						while (true)
						{
							if (!enumerator2.hasNext())
							{
								break;
							}
							com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)enumerator2.next();
							if (node.isOwned() && node.getOwnerGraph() == graph)
							{
								com.soldetro.graph.TSNode reference = data.GetNodeReference(node);
								if (reference.isOwned())
								{
									((Set)groupNodes).add((object)data.GetParent(reference));
								}
							}
						}
						com.soldetro.util.TSArrayList nodes = new com.soldetro.util.TSArrayList((Collection)groupNodes);
						if (((List)nodes).size() > 1)
						{
							NodeGroupConstraint groupConstraint = new NodeGroupConstraint();
							groupConstraint.SetNodes((List)nodes);
							groupConstraint.SetMode(2);
							((List)result).add((object)groupConstraint);
						}
					}
				}
			}
			else
			{
				result = new com.soldetro.util.TSArrayList(0);
			}
			return result;
		}

		/// <summary>
		/// Removes the nodes of mode-3 constraints from the working graph before grouping, each
		/// such constraint later forming a group by itself. Only nodes in the owner's graph whose
		/// reference is in the working graph are removed; the counter is reset to zero even when
		/// there are no constraints and then counts the constraints that removed at least one node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveSoleGroupNodes()
		{
			LayoutOptions options = (LayoutOptions)GetOwner();
			ElementDataMap data = (ElementDataMap)GetContext();
			com.soldetro.graph.PrinoVan originalGraph = options.GetGraph();
			com.soldetro.graph.PrinoVan graph = GetGraph();
			List list = options.GetItems();
			removedGroupCount = 0;
			if (list == null)
			{
				return;
			}
			Iterator enumerator = list.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
				if (constraint.getNodeList() != null && constraint.getNodeList().size() >= 1 && constraint.GetMode() == 3)
				{
					int removedAny = 0;
					Iterator enumerator2 = constraint.getNodeList().iterator();
					while (true)
					{
						if (!enumerator2.hasNext())
						{
							break;
						}
						com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)enumerator2.next();
						if (!node.isOwned() || node.getOwnerGraph() != originalGraph)
						{
							continue;
						}
						com.soldetro.graph.TSNode reference = data.GetNodeReference(node);
						if (reference.isOwned() && reference.getOwnerGraph() == graph)
						{
							graph.remove(reference);
							removedAny = 1;
						}
					}
					if (removedAny == 0)
					{
						continue;
					}
					removedGroupCount++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PartitionSearch()
		{
			removedGroupCount = 0;
			Initialize();
		}

		/// <summary>
		/// Validates the input and returns the first code that applies: 1 with no owner; otherwise,
		/// in order, 20 for constraint nodes outside the graph, 21 for a level above the limit or a
		/// negative limit, 22 for a default value other than 0, 1 or 2, 23 for a negative node rank
		/// and 17 for a negative edge value. If none applies, the result is 3 when the parent owner
		/// is missing and 0 otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			if (owner == null)
			{
				status = 1;
			}
			else if (parentOwner == null)
			{
				status = 3;
			}
			if (owner == null)
			{
				return status;
			}
			LayoutOptions options = (LayoutOptions)owner;
			com.soldetro.graph.PrinoVan graph = options.GetGraph();
			Iterator enumerator;
			if (options.GetItems() != null)
			{
				enumerator = options.GetItems().iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
					if (!constraint.AreNodesInGraph(graph))
					{
						return 20;
					}
				}
			}
			if (options.GetLevel2() > options.GetLimit())
			{
				return 21;
			}
			if (options.GetLimit() < 0)
			{
				return 21;
			}
			if (options.GetDefaultValue() != 0 && options.GetDefaultValue() != 1 && options.GetDefaultValue() != 2)
			{
				return 22;
			}
			enumerator = graph.nodes().iterator();
			while (enumerator.hasNext())
			{
				if (options.GetNodeRank((com.soldetro.graph.TSNode)enumerator.next()) < 0)
				{
					return 23;
				}
			}
			enumerator = graph.edges().iterator();
			while (enumerator.hasNext())
			{
				if (((GraphAttributeMap)options).GetEdgeValue((com.soldetro.graph.TSEdge)enumerator.next()) < 0)
				{
					return 17;
				}
			}
			return status;
		}

		protected internal override void Setup()
		{
		}

		protected internal override void Prepare()
		{
		}

		protected internal override void ApplyResult()
		{
		}

		protected internal override void ApplyProcessing()
		{
		}

		/// <summary>
		/// Supplies the ElementDataMap that every helper here casts GetContext() to.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			return new ElementDataMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			LayoutOptions options = (LayoutOptions)GetOwner();
			com.soldetro.graph.PrinoVan graph = GetGraph();
			// Counted before any removal, for the weight scaling below.
			int nodeCount = graph.numberOfNodes();
			RemoveSoleGroupNodes();
			ComponentPacker packer = new ComponentPacker();
			LayoutContext context = BuildContext(graph);
			context.SetDefaultValue(options.GetDefaultValue());
			context.SetScale(options.GetScale());
			int remaining = graph.numberOfNodes();
			// Scales the weight by the node count before and after removal: 10 nodes with 2
			// removed turn weight w into w*10/8. If every node was removed, the weight passes
			// unchanged and no division by zero occurs.
			context.SetWeight(remaining > 0 ? options.GetWeight() * nodeCount / remaining : options.GetWeight());
			// Each removed mode-3 group is added back after packing, so level and limit shrink by
			// that count but never below 1: level 5 with 2 removed groups gives 3, level 2 with 3
			// removed gives 1.
			context.SetLevel2(java.lang.Math.max(1, options.GetLevel2() - removedGroupCount));
			context.SetLimit(java.lang.Math.max(1, options.GetLimit() - removedGroupCount));
			context.SetEnabled(options.IsEnabled());
			// Has to follow BuildContext, which sets the group-node parents this step reads.
			context.SetItems(CollectExclusiveConstraints());
			packer.SetOwner((AlgorithmData)context);
			packer.SetParentOwner((AlgorithmData)new NodeGroupIndex());
			packer.SetSuppressed(true);
			int returnCode = packer.Run();
			if (returnCode == 0)
			{
				NodeGroupIndex resultIndex = (NodeGroupIndex)packer.GetParentOwner();
				NodeGroupIndex groupIndex = (NodeGroupIndex)GetParentOwner();
				resultIndex.GetGroups();
				List list = CollectGroups(resultIndex);
				// Removed mode-3 groups are appended after the packer's groups.
				AddRemovedGroups(list);
				groupIndex.SetGroups(list);
				// The index is rebuilt before CheckConstraint reads group indexes from it.
				groupIndex.BuildIndex();
				if (options.GetItems() != null)
				{
					Iterator enumerator = options.GetItems().iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						NodeGroupConstraint constraint = (NodeGroupConstraint)enumerator.next();
						constraint.setFulfilled(CheckConstraint(constraint));
					}
				}
			}
			else
			{
				// On failure the removed nodes still go back into the working graph, the collected
				// groups are thrown away, and every constraint is reported unfulfilled; the
				// packer's code is returned either way.
				AddRemovedGroups((List)new com.soldetro.util.TSDList());
				if (options.GetItems() != null)
				{
					Iterator enumerator2 = options.GetItems().iterator();
					while (true)
					{
						if (!enumerator2.hasNext())
						{
							break;
						}
						NodeGroupConstraint constraint2 = (NodeGroupConstraint)enumerator2.next();
						constraint2.setFulfilled(false);
					}
				}
			}
			return returnCode;
		}
	}
}
