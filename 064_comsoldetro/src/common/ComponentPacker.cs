/*
 * Splits a graph into node groups when the graph falls apart into several connected components.
 * Compute finds the components and, with at most one, hands the whole graph to a GraphPartitioner.
 * Otherwise PackComponents copies each component into its own graph and partitions each with a
 * share of the group budget. It then optionally bundles isolated nodes and merges the lightest
 * pieces until the group count fits the limit. The ElementDataMap context links copies to
 * originals: SetPartner points a copy at its original node, SetParent points a node at its newest
 * copy, and the copying steps keep both links current.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	internal class ComponentPacker : EdgeNormalizer
	{
		/// <summary>
		/// Nodes named by any mode-2 constraint; filled by CollectConstrainedNodes and read by
		/// IsSingleFreeNode.
		/// </summary>
		private Set constrainedNodes;
		
		/// <summary>
		/// Graphs built by GroupSingletons; MergeGraphs without force emits these unchanged instead
		/// of merging them.
		/// </summary>
		private Set groupedGraphs;
		
		#region Constructors
		
		public ComponentPacker()
		  : base()
		{
			constrainedNodes = new ObjectHashSet();
			groupedGraphs = new ObjectHashSet();
			InitializeState();
		}
		
		#endregion
	
		#region Methods
		
		/// <summary>
		/// Copies node ranks and edge values from the original graph onto a component copy, finding
		/// each original through the partner node or edge mate recorded while copying.
		/// </summary>
		private void CopyAttributes(LayoutContext componentContext)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			LayoutContext context = (LayoutContext)GetOwner();
			Iterator nodeIterator = componentContext.GetGraph().nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				componentContext.SetNodeRank(node, context.GetNodeRank(map.GetPartner(node)));
			}
			Iterator edgeIterator = componentContext.GetGraph().edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge)edgeIterator.next();
				componentContext.SetEdgeValue(edge, context.GetEdgeValue(map.GetEdgeMate(edge)));
			}
		}
		
		/// <summary>
		/// True only for a graph of one node and no edges whose original is not in a mode-2
		/// constraint and whose user object, if set, is a list of exactly one entry.
		/// CollectConstrainedNodes must run first, or constrained nodes pass as free.
		/// </summary>
		private bool IsSingleFreeNode(PrinoVan graph)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			bool single = graph.numberOfNodes() == 1 && graph.numberOfEdges() == 0;
			if (single)
			{
				TSNode original = map.GetPartner((TSNode)graph.nodes().get(0));
				if (original.getUserObject() != null && ((List)original.getUserObject()).size() != 1)
				{
					single = false;
				}
			}
			if (single)
			{
				Iterator nodeIterator = graph.nodes().iterator();
				while (nodeIterator.hasNext() && single)
				{
					TSNode original = map.GetPartner((TSNode)nodeIterator.next());
					if (constrainedNodes.contains(original))
					{
						single = false;
					}
				}
			}
			return single;
		}
		
		/// <summary>
		/// Returns false when some mode-2 constraint has a node whose current copy lies in second
		/// and a node whose current copy lies in first, so such graphs are never combined;
		/// otherwise true. Copies are found through GetParent, so the parent links must point at
		/// the graphs being compared.
		/// </summary>
		private bool CanMerge(PrinoVan first, PrinoVan second)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			LayoutContext context = (LayoutContext)GetOwner();
			List constraints = context.GetItems();
			if (constraints != null)
			{
				Iterator constraintIterator = constraints.iterator();
				while (constraintIterator.hasNext())
				{
					NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
					if (constraint.GetMode() == 2 && constraint.getNodeList() != null)
					{
						bool inSecond = false;
						Iterator nodeIterator = constraint.getNodeList().iterator();
						while (nodeIterator.hasNext())
						{
							TSNode copy = map.GetParent((TSNode)nodeIterator.next());
							if ((object)copy.getOwnerGraph() == (object)second)
							{
								inSecond = true;
								break;
							}
						}
						if (inSecond)
						{
							nodeIterator = constraint.getNodeList().iterator();
							while (nodeIterator.hasNext())
							{
								TSNode copy = map.GetParent((TSNode)nodeIterator.next());
								if ((object)copy.getOwnerGraph() == (object)first)
								{
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// The steps run in a fixed order: copy components, copy edges, weigh and order them,
		/// partition each, group singletons, merge, then translate back to original nodes for the
		/// parent owner's NodeGroupIndex. Returns the status of the last partitioner run.
		/// </summary>
		private int PackComponents(List components)
		{
			int result = 0;
			ElementDataMap map = (ElementDataMap)GetContext();
			LayoutContext context = (LayoutContext)GetOwner();
			PrinoVan graph = context.GetGraph();
			TSArrayList.InitializeStatics();
			List componentGraphs = new TSArrayList(components.size());
			TSArrayList.InitializeStatics();
			List groups = new TSArrayList(components.size());
			Iterator componentIterator = components.iterator();
			while (componentIterator.hasNext())
			{
				List component = (List)componentIterator.next();
				PrinoVan componentGraph = new PrinoVan();
				Iterator nodeIterator = component.iterator();
				while (nodeIterator.hasNext())
				{
					TSNode node = (TSNode)nodeIterator.next();
					TSNode copy = componentGraph.addNode();
					// The original now points at its component copy; FilterConstraints and the
					// edge copy below rely on this link.
					map.SetParent(node, copy);
					map.SetPartner(copy, node);
				}
				if (componentGraph.numberOfNodes() > 0)
				{
					componentGraphs.add(componentGraph);
				}
			}
			Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge)edgeIterator.next();
				TSNode source = map.GetParent(edge.getSourceNode());
				TSNode target = map.GetParent(edge.getTargetNode());
				// Both endpoints lie in one component because components were found ignoring
				// direction, so the source copy's graph also holds the target copy.
				TSEdge copy = source.getOwnerGraph().addEdge(source, target);
				map.SetEdgeMate(copy, edge);
			}
			AssignWeights(componentGraphs);
			SortByWeight(componentGraphs);
			// Must precede the singleton count below, since IsSingleFreeNode consults
			// constrainedNodes.
			CollectConstrainedNodes();
			// SortByWeight orders the heaviest first, so reversing processes components from
			// lightest to heaviest.
			Collections.reverse(componentGraphs);
			// expectedGroups counts one group per unprocessed component plus every part already
			// produced; each component is subtracted before partitioning and each part it yields
			// is added back.
			int expectedGroups = componentGraphs.size();
			int remaining = componentGraphs.size();
			List packed = new ObjectLinkedList();
			int singleCount = 0;
			Iterator graphIterator = componentGraphs.iterator();
			while (graphIterator.hasNext())
			{
				if (IsSingleFreeNode((PrinoVan)graphIterator.next()))
				{
					singleCount++;
				}
			}
			graphIterator = componentGraphs.iterator();
			while (graphIterator.hasNext())
			{
				PrinoVan componentGraph = (PrinoVan)graphIterator.next();
				LayoutContext componentContext = new LayoutContext(componentGraph);
				CopyAttributes(componentContext);
				componentContext.SetItems(FilterConstraints(context.GetItems(), componentGraph));
				// The component gets an even share of the spare group budget. With level 6, no
				// singletons and three components, the first gets round(3/3)=1; if it yields one
				// part, the second gets round(3/2)=2. The result is kept at least 1.
				int level = (int)java.lang.Math.round(((double)(context.GetLevel2() + singleCount - 1 - expectedGroups) + 1.0) / remaining);
				// Limit plus singleCount, minus parts already packed and minus components still to
				// process (this one included). With limit 5, no singletons, nothing packed and
				// three remaining, it is 2; it is floored at 1.
				int limit = context.GetLimit() + singleCount - 1 - packed.size() - remaining + 1;
				componentContext.SetLevel2(java.lang.Math.max(1, level));
				componentContext.SetLimit(java.lang.Math.max(1, limit));
				componentContext.SetDefaultValue(context.GetDefaultValue());
				componentContext.SetScale(context.GetScale());
				componentContext.SetWeight(context.GetWeight());
				GraphPartitioner partitioner = new GraphPartitioner();
				partitioner.SetOwner(componentContext);
				partitioner.SetParentOwner(new NodeGroupIndex());
				result = partitioner.Run();
				NodeGroupIndex partition = (NodeGroupIndex)partitioner.GetParentOwner();
				List parts = partition.GetGroups();
				expectedGroups--;
				Iterator partIterator = parts.iterator();
				while (partIterator.hasNext())
				{
					List part = (List)partIterator.next();
					PrinoVan partGraph = new PrinoVan();
					Iterator nodeIterator = part.iterator();
					while (nodeIterator.hasNext())
					{
						TSNode node = (TSNode)nodeIterator.next();
						TSNode copy = partGraph.addNode();
						TSNode original = map.GetPartner(node);
						// Three links change: the component node and its original both point at
						// the part copy, and the part copy points at the original, so later edge
						// copies, constraint checks and merges find the part graph.
						map.SetParent(node, copy);
						map.SetPartner(copy, original);
						map.SetParent(original, copy);
					}
					packed.add(partGraph);
					expectedGroups++;
				}
				Iterator componentEdges = componentGraph.edges().iterator();
				while (componentEdges.hasNext())
				{
					TSEdge edge = (TSEdge)componentEdges.next();
					TSNode source = map.GetParent(edge.getSourceNode());
					TSNode target = map.GetParent(edge.getTargetNode());
					PrinoVan owner = source.getOwnerGraph();
					// Only edges inside one part are kept; edges the partitioner split across
					// parts are not copied into the packed graphs.
					if ((object)owner == (object)target.getOwnerGraph())
					{
						TSEdge copy = owner.addEdge(source, target);
						map.SetEdgeMate(copy, map.GetEdgeMate(edge));
					}
				}
				remaining--;
			}
			if (context.IsEnabled())
			{
				// Done before merging so the singleton bundles are recorded in groupedGraphs,
				// which the first merge pass leaves untouched.
				packed = GroupSingletons(packed, context.GetLevel2());
			}
			List merged = MergeGraphs(packed, context.GetLimit(), false);
			// The first pass could not reach the limit. Relink every original to its node in the
			// packed graphs, replacing the links the first pass set, and merge again with the
			// bundles also open to merging.
			if (merged.size() > context.GetLimit())
			{
				Iterator packedIterator = packed.iterator();
				while (packedIterator.hasNext())
				{
					Iterator packedNodes = ((PrinoVan)packedIterator.next()).nodes().iterator();
					while (packedNodes.hasNext())
					{
						TSNode node = (TSNode)packedNodes.next();
						map.SetParent(map.GetPartner(node), node);
					}
				}
				merged = MergeGraphs(packed, context.GetLimit(), true);
			}
			Iterator mergedIterator = merged.iterator();
			while (mergedIterator.hasNext())
			{
				groups.add(MapToOriginalNodes((List)mergedIterator.next()));
			}
			NodeGroupIndex index = (NodeGroupIndex)GetParentOwner();
			index.SetGroups(groups);
			return result;
		}
		
		/// <summary>
		/// Bundles single free nodes of degree 0 in the original graph into about level minus the
		/// count of other graphs bundles, at least one. A running fill closes a bundle once it
		/// reaches the fractional share: 5 singles, level 4 and 2 other graphs give a share of 2.5,
		/// so bundles of 3 then 2.
		/// </summary>
		private List GroupSingletons(List graphs, int level)
		{
			List result = new ObjectLinkedList();
			List singles = new ObjectLinkedList();
			int otherCount = 0;
			ElementDataMap map = (ElementDataMap)GetContext();
			Iterator graphIterator = graphs.iterator();
			while (graphIterator.hasNext())
			{
				PrinoVan graph = (PrinoVan)graphIterator.next();
				if (IsSingleFreeNode(graph) && map.GetPartner((TSNode)graph.nodes().get(0)).degree() == 0)
				{
					singles.add(graph);
				}
				else
				{
					result.add(graph);
					otherCount++;
				}
			}
			int slots = java.lang.Math.max(level - otherCount, 1);
			int singleCount = singles.size();
			double perGroup = (double)singleCount / (double)slots;
			PrinoVan group = new PrinoVan();
			double filled = 0.0;
			Iterator singleIterator = singles.iterator();
			while (singleIterator.hasNext())
			{
				filled = filled + 1.0;
				PrinoVan single = (PrinoVan)singleIterator.next();
				Iterator nodeIterator = single.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSNode node = (TSNode)nodeIterator.next();
					TSNode copy = group.addNode();
					TSNode original = map.GetPartner(node);
					map.SetParent(node, copy);
					map.SetPartner(copy, original);
					map.SetParent(original, copy);
				}
				// Subtracting instead of resetting carries the fraction into the next bundle,
				// spreading sizes evenly.
				if (filled >= perGroup)
				{
					filled = filled - perGroup;
					result.add(group);
					groupedGraphs.add(group);
					group = new PrinoVan();
				}
			}
			// A trailing partial bundle is kept; an empty one is not.
			if (group.numberOfNodes() > 0)
			{
				result.add(group);
				groupedGraphs.add(group);
			}
			return result;
		}
		
		/// <summary>
		/// Repeatedly takes the first candidate in AscendingGraphComparer order and combines it
		/// with the first other candidate that CanMerge allows, until the count drops to limit or
		/// candidates run out. Weights are recomputed and stored as each graph's user object, and
		/// an index as its utility object; a combined graph gets the summed weight and the next
		/// index.
		/// </summary>
		private List MergeGraphs(List graphs, int limit, bool force)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			AssignWeights(graphs);
			int nextIndex = 0;
			Iterator graphIterator = graphs.iterator();
			while (graphIterator.hasNext())
			{
				PrinoVan graph = (PrinoVan)graphIterator.next();
				graph.setUtilityObject(new java.lang.Integer(nextIndex));
				nextIndex++;
			}
			TSTreeSet candidates = new TSTreeSet((Comparator)new AscendingGraphComparer(this));
			List result;
			if (force)
			{
				result = new ObjectLinkedList();
				candidates.addAll(graphs);
			}
			else
			{
				TSArrayList.InitializeStatics();
				result = new TSArrayList(groupedGraphs.size());
				Iterator candidateSource = graphs.iterator();
				while (candidateSource.hasNext())
				{
					PrinoVan graph = (PrinoVan)candidateSource.next();
					if (groupedGraphs.contains(graph))
					{
						TSArrayList.InitializeStatics();
						result.add(new TSArrayList(graph.nodes()));
					}
					else
					{
						candidates.add(graph);
					}
				}
			}
			int count = graphs.size();
			while (count > limit && !candidates.isEmpty())
			{
				PrinoVan smallest = (PrinoVan)candidates.first();
				candidates.remove(smallest);
				// Only a merge lowers the count; an emitted graph still counts as one group.
				double smallestWeight = ((java.lang.Double)smallest.getUserObject()).doubleValue();
				bool found = false;
				Iterator candidateIterator = candidates.iterator();
				while (candidateIterator.hasNext())
				{
					PrinoVan other = (PrinoVan)candidateIterator.next();
					if (CanMerge(smallest, other))
					{
						candidateIterator.remove();
						double otherWeight = ((java.lang.Double)other.getUserObject()).doubleValue();
						PrinoVan combined = new PrinoVan();
						combined.setUserObject(new java.lang.Double(smallestWeight + otherWeight));
						combined.setUtilityObject(new java.lang.Integer(nextIndex));
						nextIndex++;
						Iterator nodeIterator = other.nodes().iterator();
						while (nodeIterator.hasNext())
						{
							TSNode node = (TSNode)nodeIterator.next();
							TSNode copy = combined.addNode();
							TSNode original = map.GetPartner(node);
							map.SetParent(node, copy);
							map.SetPartner(copy, original);
							map.SetParent(original, copy);
						}
						nodeIterator = smallest.nodes().iterator();
						while (nodeIterator.hasNext())
						{
							TSNode node = (TSNode)nodeIterator.next();
							TSNode copy = combined.addNode();
							TSNode original = map.GetPartner(node);
							map.SetParent(node, copy);
							map.SetPartner(copy, original);
							map.SetParent(original, copy);
						}
						// The combined graph goes back into the candidate set and can merge again;
						// other's nodes are copied before smallest's.
						candidates.add(combined);
						count--;
						found = true;
						break;
					}
				}
				// A graph that no candidate can join is emitted alone and not retried.
				if (!found)
				{
					TSArrayList.InitializeStatics();
					result.add(new TSArrayList(smallest.nodes()));
				}
			}
			Iterator rest = candidates.iterator();
			while (rest.hasNext())
			{
				PrinoVan graph = (PrinoVan)rest.next();
				TSArrayList.InitializeStatics();
				result.add(new TSArrayList(graph.nodes()));
			}
			return result;
		}
		
		/// <summary>
		/// Restricts each constraint to the copies of its nodes that lie in graph, keeping it only
		/// if at least two remain; a null constraint list gives an empty list.
		/// </summary>
		private List FilterConstraints(List constraints, PrinoVan graph)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			List result;
			if (constraints != null)
			{
				TSArrayList.InitializeStatics();
				result = new TSArrayList(constraints.size());
				Iterator constraintIterator = constraints.iterator();
				while (constraintIterator.hasNext())
				{
					NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
					if (constraint.getNodeList() != null)
					{
						TSArrayList.InitializeStatics();
						List nodes = new TSArrayList(constraint.getNodeList().size());
						Iterator nodeIterator = constraint.getNodeList().iterator();
						while (nodeIterator.hasNext())
						{
							TSNode copy = map.GetParent((TSNode)nodeIterator.next());
							if ((object)copy.getOwnerGraph() == (object)graph)
							{
								nodes.add(copy);
							}
						}
						if (nodes.size() > 1)
						{
							NodeGroupConstraint filtered = new NodeGroupConstraint();
							filtered.SetNodes(nodes);
							filtered.SetMode(constraint.GetMode());
							result.add(filtered);
						}
					}
				}
			}
			else
			{
				result = new ObjectLinkedList();
			}
			return result;
		}
		
		/// <summary>
		/// Sums the original nodes' ranks, so a merged graph's weight equals the sum of its parts'
		/// weights.
		/// </summary>
		private double ComputeWeight(PrinoVan graph)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			LayoutContext context = (LayoutContext)GetOwner();
			double weight = 0.0;
			Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				weight = weight + context.GetNodeRank(map.GetPartner((TSNode)nodeIterator.next()));
			}
			return weight;
		}
		
		private void AssignWeights(List graphs)
		{
			Iterator graphIterator = graphs.iterator();
			while (graphIterator.hasNext())
			{
				PrinoVan graph = (PrinoVan)graphIterator.next();
				double weight = ComputeWeight(graph);
				graph.setUserObject(new java.lang.Double(weight));
			}
		}
		
		private void SortByWeight(List graphs)
		{
			TSSort.sort(graphs, (Comparator)new DescendingGraphComparer(this));
		}
		
		/// <summary>
		/// Turns a group of copy nodes back into the original nodes through their partners.
		/// </summary>
		private List MapToOriginalNodes(List nodes)
		{
			ElementDataMap map = (ElementDataMap)GetContext();
			TSArrayList.InitializeStatics();
			List result = new TSArrayList(nodes.size());
			Iterator nodeIterator = nodes.iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				result.add(map.GetPartner(node));
			}
			return result;
		}
		
		private void InitializeState()
		{
		}
		
		private void CollectConstrainedNodes()
		{
			LayoutContext context = (LayoutContext)GetOwner();
			List constraints = context.GetItems();
			if (constraints != null)
			{
				Iterator constraintIterator = constraints.iterator();
				while (constraintIterator.hasNext())
				{
					NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
					if (constraint.GetMode() == 2 && constraint.getNodeList() != null)
					{
						Iterator nodeIterator = constraint.getNodeList().iterator();
						while (nodeIterator.hasNext())
						{
							TSNode node = (TSNode)nodeIterator.next();
							constrainedNodes.add(node);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns 1 without an owner. A missing parent owner sets 3, but the checks that follow
		/// still run, and any failure code from them takes precedence: constraint nodes outside the
		/// graph, a default value other than 0, 1 or 2, a negative node rank, or a negative edge
		/// value.
		/// </summary>
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			if (owner == null)
			{
				return 1;
			}
			if (parentOwner == null)
			{
				status = 3;
			}
			LayoutContext context = (LayoutContext)owner;
			PrinoVan graph = context.GetGraph();
			if (context.GetItems() != null)
			{
				Iterator constraintIterator = context.GetItems().iterator();
				while (constraintIterator.hasNext())
				{
					NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
					if (!constraint.AreNodesInGraph(graph))
					{
						return 20;
					}
				}
			}
			if (context.GetDefaultValue() != 0 && context.GetDefaultValue() != 1 && context.GetDefaultValue() != 2)
			{
				return 22;
			}
			Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				if (context.GetNodeRank(node) < 0)
				{
					return 23;
				}
			}
			Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge)edgeIterator.next();
				if (context.GetEdgeValue(edge) < 0)
				{
					return 17;
				}
			}
			return status;
		}
		
		protected internal override void Prepare()
		{
		}
		
		protected internal override void Setup()
		{
		}
		
		protected internal override void ApplyProcessing()
		{
		}
		
		protected internal override void ApplyResult()
		{
		}
		
		/// <summary>
		/// Supplies the ElementDataMap that every GetContext call here casts to.
		/// </summary>
		internal override DisconnectedGraphData CreateContext()
		{
			return new ElementDataMap();
		}
		
		protected internal override int Compute()
		{
			TSServiceInterruptHelper.isInterrupted();
			LayoutContext context = (LayoutContext)GetOwner();
			PrinoVan graph = context.GetGraph();
			ComponentFinder finder = new ComponentFinder();
			finder.SetOwner(new BlankLabelGraph2(graph));
			finder.SetParentOwner(new ComponentIndex());
			finder.Run();
			ComponentIndex componentIndex = (ComponentIndex)finder.GetParentOwner();
			List components = componentIndex.GetComponents();
			int status;
			// Zero or one component needs no packing; the whole graph is partitioned directly with
			// the same settings.
			if (components.size() <= 1)
			{
				LayoutContext partitionContext = new LayoutContext(graph);
				partitionContext.CopyFrom(context);
				partitionContext.SetItems(context.GetItems());
				partitionContext.SetLevel2(context.GetLevel2());
				partitionContext.SetLimit(context.GetLimit());
				partitionContext.SetDefaultValue(context.GetDefaultValue());
				partitionContext.SetScale(context.GetScale());
				partitionContext.SetWeight(context.GetWeight());
				GraphPartitioner partitioner = new GraphPartitioner();
				partitioner.SetOwner(partitionContext);
				partitioner.SetParentOwner(new NodeGroupIndex());
				partitioner.SetSuppressed(true);
				status = partitioner.Run();
				// Groups are copied to the parent owner only on success; otherwise only the status
				// is returned.
				if (status == 0)
				{
					NodeGroupIndex partition = (NodeGroupIndex)partitioner.GetParentOwner();
					NodeGroupIndex result = (NodeGroupIndex)GetParentOwner();
					List groups = partition.GetGroups();
					result.SetGroups(groups);
				}
			}
			else
			{
				status = PackComponents(components);
			}
			return status;
		}
		#endregion
	}
}
