/*
 * Orders the nodes inside each layer of a layered graph and gives each node a horizontal weight,
 * comparing crossing counts as it goes while keeping slot, weighted-list, group and sequence
 * constraints. ExecuteLayout reads the options, computes port positions on node boundaries,
 * records which nodes each constraint touches, and builds a global orderer and one orderer per
 * layer; the strategy value then picks a pipeline. The pipelines mix an initial order (optionally
 * from a whole-component placement), barycenter sweeps, adjacent-swap passes, chain untangling and
 * a final swap pass. Node weights are the shared state: every pass rewrites them, and SortLayer or
 * SortLayerWeights keeps each layer's list and its weights ascending together. Constraint solvers
 * turn the constraints into separations, equalities and pull terms between weights.
 */
#pragma warning disable 109

namespace com.soldetro.common
{
	public partial class SugiyamaLayout : LayoutStepBase
	{
		/// <summary>
		/// Running sum of node weights per group, keyed by the FlaggedList.
		/// AccumulateGroupPositions fills it, and GroupDeviationDelta and GroupDeviation read it.
		/// The map is created once in the constructor, and new calls add onto the totals already
		/// stored.
		/// </summary>
		private java.util.Map groupPositionSums;

		/// <summary>
		/// Number of weights added into groupPositionSums for each group; an entry exists exactly
		/// when the matching sum entry does, because both are created together.
		/// </summary>
		private java.util.Map groupPositionCounts;

		/// <summary>
		/// One flag per layer, true when the layer holds a node named by a slot, weighted list or
		/// sequence, or a node that belongs to a group. ApplyLayerConstraints runs a layer's
		/// orderer only on flagged layers.
		/// </summary>
		private bool[] constrainedLayers;

		/// <summary>
		/// Indices of the flagged layers as Integer objects in ascending order.
		/// ApplyOrderConstraints and SolveConstrainedPositions walk it, and PlaceInitialOrder swaps
		/// in a wider list while it runs.
		/// </summary>
		private java.util.List constrainedLayerIndices;

		/// <summary>
		/// Total size of all constrained layers, counting every node in them and not only
		/// constrained ones; it sizes the solver in SolveConstrainedPositions.
		/// </summary>
		private int constrainedNodeCount;

		/// <summary>
		/// Slot constraints in input order, filled by BuildOrderers; each one adds an anchor
		/// variable to both position solvers.
		/// </summary>
		private java.util.List slotConstraints;

		/// <summary>
		/// Weighted-list constraints; their consecutive nodes get scaled separations in the
		/// position solvers.
		/// </summary>
		private java.util.List weightedListConstraints;

		/// <summary>
		/// Sequence constraints; the solvers tie every node of a sequence to that sequence's first
		/// node.
		/// </summary>
		private java.util.List sequenceConstraints;

		/// <summary>
		/// Group constraints; each adds a low and a high bracket variable in
		/// SolveConstrainedPositions.
		/// </summary>
		private java.util.List groupConstraints;

		/// <summary>
		/// Receives every non-group constraint plus the per-layer parts of each group, and orders
		/// all constrained layers together in ApplyOrderConstraints.
		/// </summary>
		private LayerOrderer globalOrderer;

		/// <summary>
		/// One orderer per layer, fed only the parts of constraints that fall on that layer;
		/// ApplyLayerConstraints uses them one layer at a time.
		/// </summary>
		private LayerOrderer[] layerOrderers;

		/// <summary>
		/// Group members that PlaceInitialOrder switched from inactive to active; FinalSwapPass
		/// switches them back.
		/// </summary>
		private java.util.List activatedNodes;

		private readonly bool primaryFlag;

		private readonly bool secondaryFlag;

		/// <summary>
		/// Created fresh by WeightedBarycenterIterations.
		/// </summary>
		private ConstraintSolver5 spacingSolver;

		/// <summary>
		/// Orders a layer's nodes for SortLayer and ReorderMovedNodes, and sorts group members in
		/// PlaceInitialOrder.
		/// </summary>
		private java.util.Comparator positionComparator;

		/// <summary>
		/// Sorts lists of neighbor edge points; CountCrossings and MedianDistance expect those
		/// lists in ascending x.
		/// </summary>
		private java.util.Comparator pointComparator;

		/// <summary>
		/// Sorts matching neighbors in AlignLayer; sortDirection is set just before each of those
		/// sorts.
		/// </summary>
		private java.util.Comparator directionalComparator;

		/// <summary>
		/// Set to the negated direction by AlignLayer and readable from other classes through
		/// GetSortDirection.
		/// </summary>
		private int sortDirection;

		/// <summary>
		/// Sorts the summary nodes in PlaceComponents before the components are packed left to
		/// right.
		/// </summary>
		private java.util.Comparator componentComparator;

		/// <summary>
		/// Output of the component layout run inside PlaceComponents; GetLayoutResult hands it out.
		/// </summary>
		private NodeIndexMap2 layoutResult;

		private LayoutOptions4 options;

		private LayeredGraph layeredGraph;

		/// <summary>
		/// Constraints from the options after ReadOptions drops those with too few nodes;
		/// PlaceInitialOrder replaces this field with a larger working copy for its duration.
		/// </summary>
		private java.util.List constraints;

		/// <summary>
		/// Taken from the options' iteration count. ExecuteLayout maps 1 to 4 to distinct pipelines
		/// and treats every other value alike; 5 also changes the initial order in InitializeOrder.
		/// </summary>
		private int strategy;

		/// <summary>
		/// 0 or 2 selects height-based extents and swapped axes in the size and port code; any
		/// other value selects the width-based ones.
		/// </summary>
		private int levelDirection;

		/// <summary>
		/// Mean extent over all nodes; ScaledDistance divides constraint distances by it to turn
		/// them into weight units.
		/// </summary>
		private double averageNodeSize;

		/// <summary>
		/// Active nodes as of InitializeOrder; BarycenterLayer only moves members, and
		/// CollectComponents removes the cycle nodes it marks.
		/// </summary>
		private java.util.Set activeNodes;

		/// <summary>
		/// For each node in a sequence, its predecessor after sorting with MetricComparer; where
		/// sequences overlap, the candidate with the lower rank wins.
		/// </summary>
		private java.util.Map previousInSequence;

		/// <summary>
		/// For each node in a sequence, its successor; where sequences overlap, the candidate with
		/// the higher rank wins.
		/// </summary>
		private java.util.Map nextInSequence;

		/// <summary>
		/// Maps every layer node to a Boolean, true when a slot, weighted list or sequence names
		/// it. Every node gets an entry, so the unboxing casts in the swap code never meet a
		/// missing key.
		/// </summary>
		private java.util.Map constrainedNodes;

		/// <summary>
		/// Set once BuildOrderers meets any group; it selects SwapAdjacentGrouped over SwapAdjacent
		/// everywhere.
		/// </summary>
		private bool hasGroupConstraints;

		/// <summary>
		/// Layout node to its group. A node listed in several groups keeps the last one processed
		/// by MarkConstrainedNodes.
		/// </summary>
		private java.util.Map nodeGroups;

		/// <summary>
		/// The same mapping keyed by drawing node, so ExtendGroups can test the endpoints of the
		/// drawing edges behind layout edges.
		/// </summary>
		private java.util.Map drawingNodeGroups;

		public const int SideTop = 0;

		public const int SideRight = 1;

		public const int SideBottom = 2;

		public const int SideLeft = 3;

		public const int StrategyLocalOnly = 4;

		public const int StrategyInitialPlacement = 5;

		private const bool DebugOutput = false;

		private java.util.Map auxiliaryMap;

		/// <summary>
		/// Returns -1, 0 or 1 by sign; NaN gives 0 because both comparisons in ComputeSign are
		/// false for it.
		/// </summary>
		internal static int GetSign(double value)
		{
			return ComputeSign(value);
		}

		/// <summary>
		/// Lets other classes read the direction AlignLayer set before its last sort.
		/// </summary>
		internal static int GetSortDirection(SugiyamaLayout layout)
		{
			return layout.sortDirection;
		}

		/// <summary>
		/// Undoes the temporary activations made by PlaceInitialOrder, then, only when no edge
		/// spans more than one layer, runs constrained-only swap passes in direction 3 that walk
		/// back one layer after each layer whose crossings dropped and forward otherwise.
		/// </summary>
		private void FinalSwapPass()
		{
			java.util.Iterator iterator = activatedNodes.iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetActive(false);
			}
			// Scanning stops at the first edge whose target rank lies more than one below its
			// source rank.
			bool hasLongEdge = false;
			java.util.Iterator edgeIterator = layeredGraph.edges().iterator();
			while (!hasLongEdge && edgeIterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) edgeIterator.next();
				int sourceRank = ((LayoutNode) edge.getSourceNode()).GetRank();
				int targetRank = ((LayoutNode) edge.getTargetNode()).GetRank();
				hasLongEdge = targetRank - sourceRank > 1;
			}
			if (!hasLongEdge)
			{
				int layer = 0;
				while (layer < layeredGraph.GetLayerCount())
				{
					bool changed;
					if (hasGroupConstraints)
					{
						changed = SwapAdjacentGrouped(layer, 3, true);
					}
					else
					{
						changed = SwapAdjacent(layer, 3, true);
					}
					// A crossing reduction in one layer can change the best order of the layer
					// before it, so that layer is revisited; layer 0 is simply run again.
					if (changed)
					{
						if (layer > 0)
						{
							layer--;
						}
					}
					else
					{
						layer++;
					}
				}
			}
		}

		/// <summary>
		/// Swaps whole crossing chains of single-in, single-out nodes. The pass limit is the square
		/// root of the chain start count: 10 chain starts give passes 0 to 3. The loop also stops
		/// after any pass with no swap.
		/// </summary>
		private void UntangleChains()
		{
			int layerCount = layeredGraph.GetLayerCount();
			com.soldetro.util.TSHashMap nodeIndex = new com.soldetro.util.TSHashMap(layeredGraph.numberOfNodes());
			bool changed = true;
			// CountChainStarts runs again before every pass, since RefineOrder may have moved
			// nodes, though the chain structure itself does not change.
			for (int pass = 0; pass < java.lang.Math.sqrt((double) CountChainStarts()) && changed; pass++)
			{
				changed = false;
				for (int layer = 0; layer < layerCount; layer++)
				{
					// Index maps are rebuilt each pass because SwapChains and RefineOrder reorder
					// layers; SwapChains reads these indices and keeps them current as it swaps.
					int index = 0;
					java.util.Iterator iterator = layeredGraph.GetLayer(layer).iterator();
					while (iterator.hasNext())
					{
						nodeIndex.put(iterator.next(), new java.lang.Integer(index++));
					}
				}
				// The first and last layers are skipped because a chain middle needs ranks both
				// above and below it; the forward sweep uses direction 2, the backward one -2.
				for (int layer = 1; layer < layerCount - 1; layer++)
				{
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
					for (int k = 0; k < nodes.size() - 1; k++)
					{
						LayoutNode left = (LayoutNode) nodes.@get(k);
						LayoutNode right = (LayoutNode) nodes.@get(k + 1);
						if (IsChainMiddle(left) && IsChainMiddle(right) && SwapChains(left, right, 2, nodeIndex))
						{
							changed = true;
						}
					}
				}
				for (int layer = layerCount - 2; layer > 0; layer--)
				{
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
					for (int k = 0; k < nodes.size() - 1; k++)
					{
						LayoutNode left = (LayoutNode) nodes.@get(k);
						LayoutNode right = (LayoutNode) nodes.@get(k + 1);
						if (IsChainMiddle(left) && IsChainMiddle(right) && SwapChains(left, right, -2, nodeIndex))
						{
							changed = true;
						}
					}
				}
				// After any chain swap, RefineOrder reapplies the constraints and runs two-sided
				// swap passes before the next pass.
				if (changed)
				{
					RefineOrder();
				}
			}
		}

		/// <summary>
		/// Counts edges from a node that is not a chain middle to a neighbor on the 2 side that is
		/// one, that is, the places where a chain begins.
		/// </summary>
		private int CountChainStarts()
		{
			int count = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (!IsChainMiddle(node))
				{
					java.util.Iterator neighbors = node.GetNeighbors(2).iterator();
					while (neighbors.hasNext())
					{
						if (IsChainMiddle((LayoutNode) neighbors.next()))
						{
							count++;
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// For each sequence constraint, sorts a copy of its nodes with MetricComparer and links
		/// each node to the next in both maps.
		/// </summary>
		private void BuildSequenceNeighbors()
		{
			previousInSequence = new com.soldetro.util.TSHashMap();
			nextInSequence = new com.soldetro.util.TSHashMap();
			MetricComparer comparator = new MetricComparer(this);
			java.util.Iterator iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				if (constraint is NodeSequence)
				{
					NodeSequence sequence = (NodeSequence) constraint;
					com.soldetro.util.TSArrayList sorted = new com.soldetro.util.TSArrayList((java.util.Collection) sequence.GetNodes());
					com.soldetro.util.TSSort.sort(sorted, comparator);
					for (int k = 0; k < sorted.size() - 1; k++)
					{
						LayoutNode current = (LayoutNode) sorted.@get(k);
						LayoutNode next = (LayoutNode) sorted.@get(k + 1);
						LayoutNode previousOfNext = (LayoutNode) previousInSequence.@get(next);
						LayoutNode nextOfCurrent = (LayoutNode) nextInSequence.@get(current);
						// Example: if next already has a predecessor of rank 3 and current has
						// rank 1, current replaces it; equal ranks keep the one seen first.
						if (previousOfNext == null || previousOfNext.GetRank() > current.GetRank())
						{
							previousInSequence.put(next, current);
						}
						if (nextOfCurrent == null || nextOfCurrent.GetRank() < next.GetRank())
						{
							nextInSequence.put(current, next);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds constrainedNodes, nodeGroups and drawingNodeGroups from the filtered
		/// constraints. Slots, weighted lists and sequences set the constrained flag; groups only
		/// fill the two group maps.
		/// </summary>
		private void MarkConstrainedNodes()
		{
			constrainedNodes = new com.soldetro.util.TSHashMap(layeredGraph.numberOfNodes());
			nodeGroups = new com.soldetro.util.TSHashMap();
			drawingNodeGroups = new com.soldetro.util.TSHashMap();
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				constrainedNodes.put(node, java.lang.Boolean.FALSE);
			}
			iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				java.util.Iterator nodes;
				if (constraint is NodeSlot)
				{
					NodeSlot slot = (NodeSlot) constraint;
					nodes = slot.GetLeftNodes().iterator();
					while (nodes.hasNext())
					{
						constrainedNodes.put(nodes.next(), java.lang.Boolean.TRUE);
					}
					nodes = slot.GetRightNodes().iterator();
					while (nodes.hasNext())
					{
						constrainedNodes.put(nodes.next(), java.lang.Boolean.TRUE);
					}
				}
				if (constraint is WeightedNodeList)
				{
					WeightedNodeList list = (WeightedNodeList) constraint;
					nodes = list.GetNodes().iterator();
					while (nodes.hasNext())
					{
						constrainedNodes.put(nodes.next(), java.lang.Boolean.TRUE);
					}
				}
				if (constraint is FlaggedList)
				{
					FlaggedList group = (FlaggedList) constraint;
					nodes = group.GetEntries().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						nodeGroups.put(node, group);
						drawingNodeGroups.put(node.GetDrawingNode(), group);
					}
				}
				if (constraint is NodeSequence)
				{
					NodeSequence sequence = (NodeSequence) constraint;
					nodes = sequence.GetNodes().iterator();
					while (nodes.hasNext())
					{
						constrainedNodes.put(nodes.next(), java.lang.Boolean.TRUE);
					}
				}
			}
		}

		/// <summary>
		/// For every layout edge whose drawing edge joins two members of the same flagged group,
		/// adds the layout edge's own endpoints to that group, appending them to the list
		/// GetEntries returns so later steps treat them as members.
		/// </summary>
		private void ExtendGroups()
		{
			java.util.Iterator iterator = layeredGraph.edges().iterator();
			while (iterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) iterator.next();
				com.soldetro.drawing.TSDEdge drawingEdge = edge.DrawingEdge();
				com.soldetro.graph.TSNode sourceNode = drawingEdge.getSourceNode();
				com.soldetro.graph.TSNode targetNode = drawingEdge.getTargetNode();
				object sourceGroup = drawingNodeGroups.@get(sourceNode);
				object targetGroup = drawingNodeGroups.@get(targetNode);
				// The reference comparison means both drawing endpoints must map to the very same
				// group object; edges with an ungrouped end are skipped.
				if (sourceGroup != null && sourceGroup == targetGroup)
				{
					LayoutNode source = (LayoutNode) edge.getSourceNode();
					LayoutNode target = (LayoutNode) edge.getTargetNode();
					// Only nodes not yet in any group are added, so a node keeps its first group;
					// the flag is read from the shared group because both ends belong to it.
					if (nodeGroups.@get(source) == null && ((FlaggedList) sourceGroup).IsFlagged())
					{
						nodeGroups.put(source, sourceGroup);
						((FlaggedList) sourceGroup).GetEntries().@add(source);
					}
					if (nodeGroups.@get(target) == null && ((FlaggedList) sourceGroup).IsFlagged())
					{
						nodeGroups.put(target, sourceGroup);
						((FlaggedList) sourceGroup).GetEntries().@add(target);
					}
				}
			}
		}

		private void FindConstrainedLayers()
		{
			// Marks every layer that holds a constrained or grouped node. It must run after
			// ExtendGroups so that the members added there count.
			int layerCount = layeredGraph.GetLayerCount();
			constrainedLayers = new bool[layerCount];
			for (int layer = 0; layer < layerCount; layer++)
			{
				constrainedLayers[layer] = false;
			}
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (((java.lang.Boolean) constrainedNodes.@get(node)).booleanValue() || nodeGroups.@get(node) != null)
				{
					constrainedLayers[node.GetRank()] = true;
				}
			}
			// Indices are collected in ascending order, and the layer sizes are summed for the
			// solver.
			constrainedLayerIndices = new NodeList();
			constrainedNodeCount = 0;
			for (int layer = 0; layer < layerCount; layer++)
			{
				if (constrainedLayers[layer])
				{
					constrainedLayerIndices.@add(new java.lang.Integer(layer));
					constrainedNodeCount += layeredGraph.GetLayer(layer).size();
				}
			}
		}

		/// <summary>
		/// Splits the constraints by kind and gives each layer's orderer the part of every
		/// constraint that falls on its layer; the global orderer gets whole slot, weighted-list
		/// and sequence constraints plus each group's per-layer parts.
		/// </summary>
		private void BuildOrderers()
		{
			slotConstraints = new NodeList();
			weightedListConstraints = new NodeList();
			sequenceConstraints = new NodeList();
			groupConstraints = new NodeList();
			hasGroupConstraints = false;
			// Groups are left out here because the global orderer gets them below, cut into
			// per-layer pieces.
			globalOrderer = new LevelIndexKey();
			java.util.Iterator iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				if (!(constraint is FlaggedList))
				{
					globalOrderer.ProcessItem(constraint);
				}
			}
			int layerCount = layeredGraph.GetLayerCount();
			layerOrderers = new LayerOrderer[layerCount];
			object[] layerConstraint = new object[layerCount];
			// Per-layer scratch state: 0 untouched, 1 holds a left node of the current slot, 2
			// also holds a right node. layerConstraint holds the piece being built for that layer.
			int[] layerState = new int[layerCount];
			for (int layer = 0; layer < layerCount; layer++)
			{
				layerOrderers[layer] = new LevelIndexKey();
				layerConstraint[layer] = null;
				layerState[layer] = 0;
			}
			java.util.Iterator constraintIterator = constraints.iterator();
			while (constraintIterator.hasNext())
			{
				object constraint = constraintIterator.next();
				java.util.Iterator nodes;
				if (constraint is NodeSlot)
				{
					NodeSlot slot = (NodeSlot) constraint;
					slotConstraints.@add(slot);
					nodes = slot.GetLeftNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						layerState[node.GetRank()] = 1;
					}
					nodes = slot.GetRightNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						// A layer gets a slot piece only when the slot has nodes on both sides in
						// it. Example: left nodes on ranks 2 and 3 and right nodes on rank 3 give
						// a piece for rank 3 only.
						if (layerState[rank] == 1)
						{
							layerState[rank] = 2;
							layerConstraint[rank] = new NodeSlot();
						}
					}
					nodes = slot.GetLeftNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						if (layerState[rank] == 2)
						{
							((NodeSlot) layerConstraint[rank]).AddLeftNode(node);
						}
					}
					nodes = slot.GetRightNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						if (layerState[rank] == 2)
						{
							((NodeSlot) layerConstraint[rank]).AddRightNode(node);
						}
					}
					nodes = slot.GetLeftNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						// The piece goes to the layer orderer at the first left node of its rank;
						// the reset below keeps later left nodes of the same rank from handing it
						// over again.
						if (layerState[rank] == 2)
						{
							layerOrderers[rank].ProcessItem(layerConstraint[rank]);
							layerConstraint[rank] = null;
						}
						layerState[node.GetRank()] = 0;
					}
					// Right nodes are reset too, so the next slot starts from zeros on every layer
					// it touches.
					nodes = slot.GetRightNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						layerState[node.GetRank()] = 0;
					}
				}
				if (constraint is WeightedNodeList)
				{
					WeightedNodeList list = (WeightedNodeList) constraint;
					weightedListConstraints.@add(list);
					nodes = list.GetNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						// Splits the list by rank into one new list per layer, keeping the list's
						// own node order within each layer.
						if (layerConstraint[rank] == null)
						{
							layerConstraint[rank] = new WeightedNodeList();
						}
						((WeightedNodeList) layerConstraint[rank]).AddNode(node);
					}
					nodes = list.GetNodes().iterator();
					while (nodes.hasNext())
					{
						LayoutNode node = (LayoutNode) nodes.next();
						int rank = node.GetRank();
						// Only pieces with at least two nodes reach the layer orderer; clearing
						// the slot after the first node of each rank hands each piece over once.
						if (layerConstraint[rank] != null && ((WeightedNodeList) layerConstraint[rank]).GetNodes().size() > 1)
						{
							layerOrderers[rank].ProcessItem(layerConstraint[rank]);
						}
						layerConstraint[rank] = null;
					}
				}
				if (constraint is FlaggedList)
				{
					FlaggedList group = (FlaggedList) constraint;
					hasGroupConstraints = true;
					groupConstraints.@add(group);
					// Groups kept by ReadOptions have at least two entries, so entry 0 exists; the
					// min and max start from its rank.
					int minRank = ((LayoutNode) group.GetEntries().@get(0)).GetRank();
					int maxRank = minRank;
					java.util.Iterator entries = group.GetEntries().iterator();
					while (entries.hasNext())
					{
						int rank = ((LayoutNode) entries.next()).GetRank();
						if (rank < minRank)
						{
							minRank = rank;
						}
						if (rank > maxRank)
						{
							maxRank = rank;
						}
					}
					// Every rank between the group's lowest and highest is scanned; the members
					// found there, in current layer order, form a per-layer group that goes to
					// both orderers when it has two or more nodes.
					for (int rank = minRank; rank <= maxRank; rank++)
					{
						com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList(10);
						FlaggedList layerGroup = new FlaggedList();
						com.soldetro.util.TSArrayList layerNodes = layeredGraph.GetLayer(rank);
						for (int k = 0; k < layerNodes.size(); k++)
						{
							LayoutNode node = (LayoutNode) layerNodes.@get(k);
							if (nodeGroups.@get(node) == group)
							{
								members.@add(node);
							}
						}
						if (members.size() > 1)
						{
							layerGroup.SetEntries(members);
							layerOrderers[rank].ProcessItem(layerGroup);
							globalOrderer.ProcessItem(layerGroup);
						}
					}
				}
				if (constraint is NodeSequence)
				{
					NodeSequence sequence = (NodeSequence) constraint;
					sequenceConstraints.@add(sequence);
				}
			}
		}

		/// <summary>
		/// Runs the global orderer on all constrained layers at once and writes the reordered lists
		/// back into the graph.
		/// </summary>
		private void ApplyOrderConstraints()
		{
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				double offset = 0;
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					// Adds 1e-05 times the list index to each weight so equal weights become
					// ordered by current position; three nodes at 2 become 2, 2.00001 and 2.00002.
					node.SetWeight(node.GetWeight() + offset);
					offset = offset + 1e-05;
				}
			}
			NodeList layers = new NodeList();
			java.util.Iterator iterator = constrainedLayerIndices.iterator();
			while (iterator.hasNext())
			{
				layers.@add(layeredGraph.GetLayer(((java.lang.Integer) iterator.next()).intValue()));
			}
			// The orderer works on the gathered lists; then every layer's weights are re-spread
			// ascending along the list order, and each list is put back at the index it came from,
			// read in step with constrainedLayerIndices.
			globalOrderer.OrderLayers(layers);
			SortLayerWeights();
			java.util.Iterator layerIterator = layers.iterator();
			java.util.Iterator indexIterator = constrainedLayerIndices.iterator();
			while (indexIterator.hasNext())
			{
				layeredGraph.SetLayer(((java.lang.Integer) indexIterator.next()).intValue(), (com.soldetro.util.TSArrayList) layerIterator.next());
			}
		}

		/// <summary>
		/// Keeps each layer's set of weight values but hands them out in ascending order along the
		/// current list, so a reordered layer again has increasing weights. Example: order B, A
		/// with B at 3 and A at 1 becomes B at 1 and A at 3.
		/// </summary>
		private void SortLayerWeights()
		{
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				double[] weights = new double[layeredGraph.GetLayer(layer).size()];
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					weights[k] = node.GetWeight();
				}
				java.util.Arrays.sort(weights);
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					node.SetWeight(weights[k]);
				}
			}
		}

		/// <summary>
		/// Builds one position problem over every node plus one anchor per slot, solves it with
		/// DifferenceConstraintSolver and rewrites every weight from the result.
		/// </summary>
		private void SolveGlobalPositions()
		{
			ConstraintSolver4.InitializeClass();
			// Capacity is one variable per node plus one per slot anchor.
			ConstraintSolver4 problem = new ConstraintSolver4(layeredGraph.numberOfNodes() + slotConstraints.size());
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				problem.SetPosition(node, node.GetWeight());
			}
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				// Each node gets a separation of 1.0 from the one before it in the layer list, so
				// the list order carries into the result.
				if (nodes.size() > 1)
				{
					LayoutNode previous = (LayoutNode) nodes.@get(0);
					java.util.Iterator nodeIterator = nodes.listIterator(1);
					while (nodeIterator.hasNext())
					{
						LayoutNode node = (LayoutNode) nodeIterator.next();
						problem.AddSeparation(previous, node, 1.0);
						previous = node;
					}
				}
			}
			iterator = slotConstraints.iterator();
			while (iterator.hasNext())
			{
				NodeSlot slot = (NodeSlot) iterator.next();
				// A fresh object serves as an extra solver variable for the slot, started at the
				// largest left-node weight; left nodes get separation 0 toward it and right nodes
				// the scaled slot position away from it.
				object anchor = new java.lang.Object();
				double maxPosition = double.MinValue;
				java.util.Iterator nodeIterator = slot.GetLeftNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					maxPosition = java.lang.Math.max(maxPosition, node.GetWeight());
				}
				problem.SetPosition(anchor, maxPosition);
				nodeIterator = slot.GetLeftNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(node, anchor, 0.0);
				}
				nodeIterator = slot.GetRightNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(anchor, node, ScaledDistance(slot.GetPosition()));
				}
			}
			// Consecutive nodes of a weighted list are separated by the list weight passed through
			// ScaledDistance, which never goes below 1.
			iterator = weightedListConstraints.iterator();
			while (iterator.hasNext())
			{
				WeightedNodeList list = (WeightedNodeList) iterator.next();
				java.util.List nodes = list.GetNodes();
				LayoutNode previous = (LayoutNode) nodes.@get(0);
				java.util.Iterator nodeIterator = nodes.listIterator(1);
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(previous, node, ScaledDistance(list.GetWeight()));
					previous = node;
				}
			}
			// Every node of a sequence is tied by equality with offset 0 to the sequence's first
			// node.
			iterator = sequenceConstraints.iterator();
			while (iterator.hasNext())
			{
				NodeSequence sequence = (NodeSequence) iterator.next();
				java.util.List nodes = sequence.GetNodes();
				LayoutNode first = (LayoutNode) nodes.@get(0);
				java.util.Iterator nodeIterator = nodes.listIterator(1);
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddEquality(first, node, 0.0);
				}
			}
			// Each edge adds a pair weight of 1.0 between its two endpoints.
			iterator = layeredGraph.edges().iterator();
			while (iterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) iterator.next();
				problem.AddPairWeight(edge.getSourceNode(), edge.getTargetNode(), 1.0);
			}
			problem.SetStepSize(0.01);
			DifferenceConstraintSolver differenceSolver = new DifferenceConstraintSolver();
			((AlgorithmBase) differenceSolver).Initialize((GraphObjectBase) problem);
			differenceSolver.RunStep();
			EdgeValueLookup result = (EdgeValueLookup) differenceSolver.GetOutput();
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetWeight(result.GetValue(node));
			}
			// Shifts every weight so the smallest becomes 1.0; a minimum of -3.5 adds 4.5 to every
			// weight.
			double minPosition = double.MaxValue;
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				minPosition = java.lang.Math.min(minPosition, node.GetWeight());
			}
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetWeight(node.GetWeight() - minPosition + 1.0);
			}
		}

		/// <summary>
		/// Runs the top alignment before the bottom one; each does nothing unless its end layer is
		/// entirely fixed.
		/// </summary>
		private void AlignFixedLayers()
		{
			AlignFromTop();
			AlignFromBottom();
		}

		/// <summary>
		/// Uses the chains that start in an all-fixed layer 0 and, from the last layer upward,
		/// reorders each layer's chain nodes to follow the order of their chain neighbors in the
		/// layer below.
		/// </summary>
		private void AlignFromTop()
		{
			java.util.Set chainNodes = CollectFixedChains(0);
			if (chainNodes != null)
			{
				for (int layer = layeredGraph.GetLayerCount() - 1; layer > 0; layer--)
				{
					AlignLayer(layeredGraph.GetLayer(layer - 1), layeredGraph.GetLayer(layer), chainNodes, -2);
				}
			}
		}

		/// <summary>
		/// Uses the chains that start in an all-fixed last layer and, from layer 0 downward,
		/// reorders each layer's chain nodes to follow the order of their chain neighbors in the
		/// layer above.
		/// </summary>
		private void AlignFromBottom()
		{
			java.util.Set chainNodes = CollectFixedChains(layeredGraph.GetLayerCount() - 1);
			if (chainNodes != null)
			{
				for (int layer = 0; layer < layeredGraph.GetLayerCount() - 1; layer++)
				{
					AlignLayer(layeredGraph.GetLayer(layer + 1), layeredGraph.GetLayer(layer), chainNodes, 2);
				}
			}
		}

		private void SortLayer(int layer)
		{
			com.soldetro.util.TSSort.sort(layeredGraph.GetLayer(layer), positionComparator);
		}

		/// <summary>
		/// Passes the layer's current weights as targets, with one spacing value for every node, to
		/// ConstraintSolver5 and writes the returned positions back in list order.
		/// </summary>
		private void SpreadLayer(int layer, double spacing)
		{
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			int size = nodes.size();
			double[] spacings = new double[size];
			double[] targets = new double[size];
			double[] positions = new double[size];
			for (int k = 0; k < nodes.size(); k++)
			{
				spacings[k] = spacing;
				targets[k] = ((LayoutNode) nodes.@get(k)).GetWeight();
			}
			ConstraintSolver5.SolveWithUnitWeights(size, spacings, targets, positions);
			for (int k = 0; k < nodes.size(); k++)
			{
				((LayoutNode) nodes.@get(k)).SetWeight(positions[k]);
			}
		}

		/// <summary>
		/// Measures how much closer second lies than first to the group's mean weight; a positive
		/// result means second is closer. It returns 0 when the group has no accumulated sum.
		/// </summary>
		private double GroupDeviationDelta(int mode, double first, double second, FlaggedList group)
		{
			double result = 0;
			object sum = groupPositionSums.@get(group);
			if (sum != null)
			{
				double total = ((java.lang.Double) sum).doubleValue();
				int count = ((java.lang.Integer) groupPositionCounts.@get(group)).intValue();
				// Modes 2 and -2 accumulate layers that exclude the current one, so the plain mean
				// is used: total 10, count 4, first 1, second 3 give 1.5 - 0.5 = 1.0.
				if (mode == 2 || mode == -2)
				{
					result = java.lang.Math.abs(total / count - first) - java.lang.Math.abs(total / count - second);
				}
				else if (count > 1)
				{
					// Other modes include the current layer, so first's own weight is taken out of
					// the mean: the same numbers give a mean of 3 and a result of 2 - 0 = 2; a
					// count of 1 leaves 0.
					result = java.lang.Math.abs((total - first) / (count - 1) - first) - java.lang.Math.abs((total - first) / (count - 1) - second);
				}
			}
			return result;
		}

		/// <summary>
		/// Moves each active node of the layer to the mean weight of its neighbors on the given
		/// side, then reorders the moved nodes, swaps adjacent pairs, applies the layer constraints
		/// and spreads the layer.
		/// </summary>
		private void BarycenterLayer(int layer, int direction)
		{
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			com.soldetro.util.TSHashMap moved = new com.soldetro.util.TSHashMap(nodes.size());
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				double sum = 0;
				double count = 0;
				if (activeNodes.contains(node))
				{
					moved.put(node, node);
					// A chain middle also counts its own weight once, damping its move: at 4 with
					// one neighbor at 6 it goes to 5.
					if (IsChainMiddle(node))
					{
						sum = node.GetWeight();
						count = 1;
					}
					java.util.Iterator iterator = node.GetNeighbors(direction).iterator();
					while (iterator.hasNext())
					{
						LayoutNode neighbor = (LayoutNode) iterator.next();
						sum = sum + neighbor.GetWeight();
						count = count + 1;
					}
				}
				// Nodes outside activeNodes, and nodes with no neighbors on that side that are not
				// chain middles, keep their weight.
				if (count > 0)
				{
					node.SetWeight(sum / count);
				}
			}
			// Each later step fetches the layer again, because ReorderMovedNodes installs a new
			// list object.
			ReorderMovedNodes(layer, moved);
			SwapLayer(layer, direction);
			ApplyLayerConstraints(layer);
			SpreadLayer(layer, 1.0);
		}

		/// <summary>
		/// Like BarycenterLayer, but each node's own weight and each neighbor's pull are weighted
		/// by degree powers, and ApplyBarycenter decides how far active nodes move.
		/// </summary>
		private void WeightedBarycenterLayer(int layer, int direction, double factor)
		{
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			com.soldetro.util.TSHashMap moved = new com.soldetro.util.TSHashMap(nodes.size());
			double nodeExponent = 1.5;
			double neighborExponent = 3.0;
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				// The node's own pull is (neighbor count × factor) to the power 1.5: two neighbors
				// with factor 0.5 give 1.
				double totalWeight = java.lang.Math.pow(node.CountNeighbors(direction) * factor, nodeExponent);
				double position = node.GetWeight();
				double weightedSum = position * totalWeight;
				if (node.IsActive())
				{
					java.util.Iterator iterator = node.GetNeighbors(direction).iterator();
					while (iterator.hasNext())
					{
						LayoutNode neighbor = (LayoutNode) iterator.next();
						// A neighbor pulls with its degree toward this layer cubed, times 8 to the
						// power (1 − rank gap): a neighbor two layers away pulls 0.125 times as
						// hard as an adjacent one.
						double neighborWeight = java.lang.Math.pow((double) neighbor.CountNeighbors(layeredGraph.FlipSide(direction)), neighborExponent) * java.lang.Math.pow(8.0, (double) (1 - java.lang.Math.abs(neighbor.GetRank() - layer)));
						weightedSum = weightedSum + neighbor.GetWeight() * neighborWeight;
						totalWeight = totalWeight + neighborWeight;
					}
				}
				ApplyBarycenter(node, weightedSum, totalWeight, moved);
			}
			// Unlike BarycenterLayer, spreading runs here before the swap pass.
			ReorderMovedNodes(layer, moved);
			SpreadLayer(layer, 1.0);
			SwapLayer(layer, direction);
			ApplyLayerConstraints(layer);
		}

		/// <summary>
		/// Bubble-swaps adjacent nodes whenever swapping gives fewer crossings against the sides
		/// chosen by direction, and reports whether any swap strictly reduced crossings.
		/// </summary>
		private bool SwapAdjacent(int layer, int direction, bool constrainedOnly)
		{
			bool reduced = false;
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				// Each node's neighbor point lists for the sides this direction uses are sorted
				// first, since CountCrossings and MedianDistance assume sorted lists.
				if (direction == -2 || direction == -1)
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(-2), pointComparator);
				}
				else if (direction == 2 || direction == 1)
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(2), pointComparator);
				}
				else
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(-2), pointComparator);
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(2), pointComparator);
				}
			}
			bool swapped = true;
			// At most one pass per node, ending early after a pass with no swap.
			for (int pass = 0; pass < nodes.size() && swapped; pass++)
			{
				swapped = false;
				int last = nodes.size() - 1;
				for (int k = 0; k < last; k++)
				{
					LayoutNode left = (LayoutNode) nodes.@get(k);
					LayoutNode right = (LayoutNode) nodes.@get(k + 1);
					bool allowed;
					// With constrainedOnly, two constrained nodes never trade places; CanSwap
					// further needs both unfixed and at least one active.
					if (constrainedOnly)
					{
						bool leftConstrained = ((java.lang.Boolean) constrainedNodes.@get(left)).booleanValue();
						bool rightConstrained = ((java.lang.Boolean) constrainedNodes.@get(right)).booleanValue();
						allowed = !(leftConstrained && rightConstrained);
					}
					else
					{
						allowed = true;
					}
					if (allowed && CanSwap(left, right))
					{
						com.soldetro.util.TSArrayList leftPoints = left.GetNeighborEdges(0);
						com.soldetro.util.TSArrayList rightPoints = right.GetNeighborEdges(0);
						com.soldetro.util.TSSort.sort(leftPoints, pointComparator);
						com.soldetro.util.TSSort.sort(rightPoints, pointComparator);
						com.soldetro.util.TSArrayList leftBefore;
						com.soldetro.util.TSArrayList leftAfter;
						int leftBeforeCount;
						int leftAfterCount;
						if (!leftPoints.isEmpty())
						{
							leftBefore = new com.soldetro.util.TSArrayList(leftPoints.size());
							leftAfter = new com.soldetro.util.TSArrayList(leftPoints.size());
							// Only points lying more than 0.5 left of the left node or more than
							// 0.5 right of the right node go into before and after; points between
							// the two nodes are ignored.
							SplitOutside(leftPoints, leftBefore, leftAfter, left.GetWeight() - 0.5, right.GetWeight() + 0.5);
							leftBeforeCount = leftBefore.size();
							leftAfterCount = leftAfter.size();
						}
						else
						{
							leftBefore = null;
							leftAfter = null;
							leftBeforeCount = 0;
							leftAfterCount = 0;
						}
						com.soldetro.util.TSArrayList rightBefore;
						com.soldetro.util.TSArrayList rightAfter;
						int rightBeforeCount;
						int rightAfterCount;
						if (!rightPoints.isEmpty())
						{
							rightBefore = new com.soldetro.util.TSArrayList(rightPoints.size());
							rightAfter = new com.soldetro.util.TSArrayList(rightPoints.size());
							SplitOutside(rightPoints, rightBefore, rightAfter, left.GetWeight() - 0.5, right.GetWeight() + 0.5);
							rightBeforeCount = rightBefore.size();
							rightAfterCount = rightAfter.size();
						}
						else
						{
							rightBefore = null;
							rightAfter = null;
							rightBeforeCount = 0;
							rightAfterCount = 0;
						}
						double keepDistance = 0;
						double swapDistance = 0;
						int keepNeighbors = 0;
						int swapNeighbors = 0;
						int keepCrossings;
						int swapCrossings;
						if (direction == -2 || direction == -1)
						{
							com.soldetro.util.TSArrayList leftUpper = left.GetNeighborEdges(-2);
							com.soldetro.util.TSArrayList rightUpper = right.GetNeighborEdges(-2);
							// Direction -2 or -1 compares upper neighbors only. The product term
							// counts pairs of an after point of left and a before point of right,
							// which always cross in the kept order.
							keepCrossings = CountCrossings(leftUpper, rightUpper) + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightUpper, leftUpper) + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
						}
						else if (direction == 2 || direction == 1)
						{
							com.soldetro.util.TSArrayList leftLower = left.GetNeighborEdges(2);
							com.soldetro.util.TSArrayList rightLower = right.GetNeighborEdges(2);
							// Direction 2 or 1 compares lower neighbors and also charges each
							// outside point against the other node's whole lower list.
							keepCrossings = CountCrossings(leftLower, rightLower) + leftAfterCount * rightLower.size() + rightBeforeCount * leftLower.size() + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightLower, leftLower) + rightAfterCount * leftLower.size() + leftBeforeCount * rightLower.size() + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
						}
						else
						{
							com.soldetro.util.TSArrayList leftUpper = left.GetNeighborEdges(-2);
							com.soldetro.util.TSArrayList rightUpper = right.GetNeighborEdges(-2);
							com.soldetro.util.TSArrayList leftLower = left.GetNeighborEdges(2);
							com.soldetro.util.TSArrayList rightLower = right.GetNeighborEdges(2);
							keepCrossings = CountCrossings(leftUpper, rightUpper) + CountCrossings(leftLower, rightLower) + leftAfterCount * rightLower.size() + rightBeforeCount * leftLower.size() + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightUpper, leftUpper) + CountCrossings(rightLower, leftLower) + rightAfterCount * leftLower.size() + leftBeforeCount * rightLower.size() + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
							// Only in the two-sided case are median distances and
							// sequence-neighbor counts computed, so they act as tie-breakers there
							// alone.
							double leftPosition = left.GetWeight();
							double rightPosition = right.GetWeight();
							keepDistance = MedianDistance(leftUpper, leftPosition) + MedianDistance(rightUpper, rightPosition) + MedianDistance(leftLower, leftPosition) + MedianDistance(rightLower, rightPosition);
							swapDistance = MedianDistance(leftUpper, rightPosition) + MedianDistance(rightUpper, leftPosition) + MedianDistance(leftLower, rightPosition) + MedianDistance(rightLower, leftPosition);
							object leftPrevious = previousInSequence.@get(left);
							object leftNext = nextInSequence.@get(left);
							object rightPrevious = previousInSequence.@get(right);
							object rightNext = nextInSequence.@get(right);
							// Counts points of each node that fall on the wrong side of the other
							// node's sequence predecessor or successor, for the kept and the
							// swapped order.
							keepNeighbors = CountLeftOf(rightUpper, leftPrevious) + CountRightOf(leftUpper, rightPrevious) + CountLeftOf(rightLower, leftNext) + CountRightOf(leftLower, rightNext);
							swapNeighbors = CountRightOf(rightUpper, leftPrevious) + CountLeftOf(leftUpper, rightPrevious) + CountRightOf(rightLower, leftNext) + CountLeftOf(leftLower, rightNext);
						}
						// Swaps on fewer crossings; on a tie, on fewer sequence conflicts; on a
						// second tie, on a smaller total median distance. Strict comparisons leave
						// equal pairs alone.
						if (keepCrossings > swapCrossings || (keepCrossings == swapCrossings && keepNeighbors > swapNeighbors) || (keepCrossings == swapCrossings && keepNeighbors == swapNeighbors && keepDistance > swapDistance))
						{
							swapped = true;
							// List positions and weights are exchanged together, so weights stay
							// ascending along the list; the layer list is changed in place.
							nodes.@set(k, right);
							nodes.@set(k + 1, left);
							double position = left.GetWeight();
							left.SetWeight(right.GetWeight());
							right.SetWeight(position);
							// Only a strict crossing reduction sets the result; swaps made on a
							// tie-break do not.
							if (keepCrossings > swapCrossings)
							{
								reduced = true;
							}
						}
					}
				}
			}
			return reduced;
		}

		/// <summary>
		/// Re-sorts only the nodes listed in moved, putting them back into the slots that moved
		/// nodes held while every other node keeps its index. Example: A and C moved in [A, B, C]
		/// with C lighter than A gives [C, B, A].
		/// </summary>
		private void ReorderMovedNodes(int layer, java.util.Map moved)
		{
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			NodeList movedNodes = new NodeList();
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				if (moved.@get(node) != null)
				{
					movedNodes.@add(node);
				}
			}
			com.soldetro.util.TSSort.sort(movedNodes, positionComparator);
			com.soldetro.util.TSArrayList reordered = new com.soldetro.util.TSArrayList(nodes.size());
			java.util.Iterator iterator = movedNodes.iterator();
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				if (moved.@get(node) != null)
				{
					reordered.@add(iterator.next());
				}
				else
				{
					reordered.@add(node);
				}
			}
			layeredGraph.SetLayer(layer, reordered);
		}

		/// <summary>
		/// Counts the node's neighbor points on the chosen sides that lie left of the group's first
		/// member or right of its last member on the adjacent layer, returned as a pair of left and
		/// right counts.
		/// </summary>
		private com.soldetro.util.TSPair CountOutsideNeighbors(FlaggedList group, LayoutNode node, int direction)
		{
			int leftCount = 0;
			int rightCount = 0;
			int rank = node.GetRank();
			// Directions 2, 1 and 3 look at the layer below (rank + 1), skipped for the last
			// layer; directions -2, -1 and 3 look at the layer above.
			if (direction == 2 || direction == 1 || direction == 3)
			{
				if (rank != layeredGraph.GetLayerCount() - 1)
				{
					double first = 0;
					double last = 0;
					bool notFound = true;
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(rank + 1);
					for (int k = 0; k < nodes.size(); k++)
					{
						if (nodeGroups.@get(nodes.@get(k)) == group)
						{
							// first and last are the weights of the group's first and last members
							// in list order on that layer.
							last = ((LayoutNode) nodes.@get(k)).GetWeight();
							if (notFound)
							{
								first = last;
								notFound = false;
							}
						}
					}
					// When the group has no member on that layer, nothing is counted for that
					// side.
					if (!notFound)
					{
						node.UpdateNeighborEdgeLists();
						java.util.Iterator iterator = node.GetNeighborEdges(2).iterator();
						while (iterator.hasNext())
						{
							AnchorPoint point = (AnchorPoint) iterator.next();
							double x = point.getX();
							if (x < first)
							{
								leftCount++;
							}
							else if (x > last)
							{
								rightCount++;
							}
						}
					}
				}
			}
			if (direction == -2 || direction == -1 || direction == 3)
			{
				if (rank != 0)
				{
					double first = 0;
					double last = 0;
					bool notFound = true;
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(rank - 1);
					for (int k = 0; k < nodes.size(); k++)
					{
						if (nodeGroups.@get(nodes.@get(k)) == group)
						{
							last = ((LayoutNode) nodes.@get(k)).GetWeight();
							if (notFound)
							{
								first = last;
								notFound = false;
							}
						}
					}
					if (!notFound)
					{
						node.UpdateNeighborEdgeLists();
						java.util.Iterator iterator = node.GetNeighborEdges(-2).iterator();
						while (iterator.hasNext())
						{
							AnchorPoint point = (AnchorPoint) iterator.next();
							double x = point.getX();
							if (x < first)
							{
								leftCount++;
							}
							else if (x > last)
							{
								rightCount++;
							}
						}
					}
				}
			}
			return new com.soldetro.util.TSPair(new java.lang.Integer(leftCount), new java.lang.Integer(rightCount));
		}

		/// <summary>
		/// Extent of a fixed node along the layer: height plus the top margin when levelDirection
		/// is 0 or 2, otherwise width plus the bottom margin.
		/// </summary>
		private double FixedNodeExtent(LayoutNode node)
		{
			if (levelDirection == 0 || levelDirection == 2)
			{
				return node.GetDrawingNode().getLocalHeight() + options.TopMargin();
			}
			return node.GetDrawingNode().getLocalWidth() + options.BottomMargin();
		}

		/// <summary>
		/// Moves an active node with positive total weight to its weighted mean and records it as
		/// moved; a constrained node only goes halfway, so at 2 with a mean of 6 it ends at 4.
		/// </summary>
		private void ApplyBarycenter(LayoutNode node, double weightedSum, double totalWeight, java.util.Map moved)
		{
			if (node.IsActive() && totalWeight > 0)
			{
				moved.put(node, node);
				double position = node.GetWeight();
				if (((java.lang.Boolean) constrainedNodes.@get(node)).booleanValue())
				{
					position = (position + weightedSum / totalWeight) / 2.0;
				}
				else
				{
					position = weightedSum / totalWeight;
				}
				node.SetWeight(position);
			}
		}

		/// <summary>
		/// A pair may trade places only when neither node is fixed and at least one is active.
		/// </summary>
		private bool CanSwap(LayoutNode first, LayoutNode second)
		{
			return !first.IsFixed() && !second.IsFixed() && (first.IsActive() || second.IsActive());
		}

		/// <summary>
		/// Swaps two neighboring chains rank by rank when they cross, using nodeIndex to find and
		/// update layer positions, and reports whether it swapped.
		/// </summary>
		private bool SwapChains(LayoutNode first, LayoutNode second, int direction, java.util.Map nodeIndex)
		{
			bool swapped = false;
			// Starts only when, on the side opposite to direction, the second node's endpoint edge
			// lies left of the first's.
			if (second.GetEndpointEdge(layeredGraph.FlipSide(direction)).getX() < first.GetEndpointEdge(layeredGraph.FlipSide(direction)).getX())
			{
				LayoutNode left = first;
				LayoutNode right = second;
				bool allowed;
				double leftX;
				double rightX;
				// Walks both chains in direction while every step is swappable and the chains stay
				// in left-to-right order; it stops where they reverse, meet, or one chain ends.
				do
				{
					allowed = CanSwapRange(left, right, nodeIndex);
					leftX = left.GetEndpointEdge(direction).getX();
					rightX = right.GetEndpointEdge(direction).getX();
					left = left.GetEndpointNode(direction);
					right = right.GetEndpointNode(direction);
				}
				while (allowed && left != right && IsChainMiddle(left) && IsChainMiddle(right) && leftX < rightX);
				// Swaps only if the walk ended at a reversal with every range allowed; the second
				// walk then trades the two nodes of each rank up to that point.
				if (allowed && rightX <= leftX)
				{
					swapped = true;
					left = first;
					right = second;
					do
					{
						double position = left.GetWeight();
						left.SetWeight(right.GetWeight());
						right.SetWeight(position);
						com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(left.GetRank());
						// nodeIndex must match the current layer lists; it is updated after each
						// trade so later calls in the same pass stay correct.
						int leftIndex = ((java.lang.Integer) nodeIndex.@get(left)).intValue();
						int rightIndex = ((java.lang.Integer) nodeIndex.@get(right)).intValue();
						nodes.@set(leftIndex, right);
						nodes.@set(rightIndex, left);
						nodeIndex.put(left, new java.lang.Integer(rightIndex));
						nodeIndex.put(right, new java.lang.Integer(leftIndex));
						leftX = left.GetEndpointEdge(direction).getX();
						rightX = right.GetEndpointEdge(direction).getX();
						left = left.GetEndpointNode(direction);
						right = right.GetEndpointNode(direction);
					}
					while (left != right && IsChainMiddle(left) && IsChainMiddle(right) && leftX < rightX);
				}
			}
			return swapped;
		}

		/// <summary>
		/// Two nodes on the same rank may trade places when CanSwap allows the pair and each node
		/// between them can trade with both.
		/// </summary>
		private bool CanSwapRange(LayoutNode first, LayoutNode second, java.util.Map nodeIndex)
		{
			if (first.GetRank() != second.GetRank())
			{
				return false;
			}
			bool allowed = CanSwap(first, second);
			if (allowed)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(first.GetRank());
				int firstIndex = ((java.lang.Integer) nodeIndex.@get(first)).intValue();
				int secondIndex = ((java.lang.Integer) nodeIndex.@get(second)).intValue();
				// When second lies before first the loop body never runs, so only the pair itself
				// is checked.
				for (int k = firstIndex + 1; k < secondIndex && allowed; k++)
				{
					LayoutNode between = (LayoutNode) nodes.@get(k);
					allowed = CanSwap(first, between) && CanSwap(between, second);
				}
			}
			return allowed;
		}

		/// <summary>
		/// Turns a connector's constant and proportional offsets into a point in layout
		/// orientation. For x 2 and y 5, direction 3 gives (2, −5), 1 gives (2, 5), 2 gives (5, −2)
		/// and 0 gives (5, 2); a null connector gives a default point.
		/// </summary>
		public virtual com.soldetro.drawing.geometry.TSConstPoint GetConnectorOffset(LayoutNode node, com.soldetro.drawing.TSConnector connector, int direction)
		{
			if (connector != null)
			{
				com.soldetro.drawing.TSDNode drawingNode = node.GetDrawingNode();
				double x = connector.getConstantXOffset() + drawingNode.getLocalWidth() * connector.getProportionalXOffset();
				double y = connector.getConstantYOffset() + drawingNode.getLocalHeight() * connector.getProportionalYOffset();
				double offsetX = x;
				double offsetY = -y;
				if (direction == 0 || direction == 2)
				{
					offsetX = y;
					offsetY = -x;
				}
				if (direction == 1 || direction == 0)
				{
					offsetY = -offsetY;
				}
				return new com.soldetro.drawing.geometry.TSConstPoint(offsetX, offsetY);
			}
			return new com.soldetro.drawing.geometry.TSConstPoint();
		}

		/// <summary>
		/// Places each connected component of the anchor graph with TreeCenterer on a scratch copy,
		/// then builds a summary graph of components and slot links, runs ConstraintLayout4 on it
		/// and packs the components left to right.
		/// </summary>
		private void PlaceComponents(com.soldetro.drawing.TSDGraph graph)
		{
			com.soldetro.util.TSArrayList components = new com.soldetro.util.TSArrayList((java.util.Collection) GetConnectedComponents(graph));
			com.soldetro.util.TSArrayList componentEdges = new com.soldetro.util.TSArrayList(components.size());
			// Maps each anchor node to its component index; each edge is filed under its source's
			// component.
			com.soldetro.util.TSHashMap componentOf = new com.soldetro.util.TSHashMap(CollectionUtil.CountElements((java.util.List) components));
			for (int k = 0; k < components.size(); k++)
			{
				java.util.List component = (java.util.List) components.@get(k);
				java.util.Iterator iterator = component.iterator();
				while (iterator.hasNext())
				{
					componentOf.put(iterator.next(), new java.lang.Integer(k));
				}
				componentEdges.@add(new NodeList());
			}
			java.util.Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge) edgeIterator.next();
				int index = ((java.lang.Integer) componentOf.@get(edge.getSourceNode())).intValue();
				((java.util.List) componentEdges.@get(index)).@add(edge);
			}
			for (int k = 0; k < components.size(); k++)
			{
				com.soldetro.drawing.TSDGraphManager manager = new com.soldetro.drawing.TSDGraphManager();
				com.soldetro.drawing.TSDGraph componentGraph = manager.getAnchorGraph();
				// Geometry notifications, events and bounds updates are switched off on the
				// scratch graph.
				componentGraph.setGeometryChangeNotified(false);
				((com.soldetro.util.events.TSBaseEventManager) manager.getEventManager()).setFireEvents(false);
				manager.setBoundsUpdatingEnabled(false);
				java.util.List componentNodes = (java.util.List) components.@get(k);
				java.util.List edges = (java.util.List) componentEdges.@get(k);
				java.util.Iterator iterator = componentNodes.iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode original = (com.soldetro.drawing.TSDNode) iterator.next();
					com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) componentGraph.addNode();
					// User objects link original and copy both ways so edges and results can be
					// carried across; the link on the original is cleared afterward.
					original.setUserObject(copy);
					copy.setUserObject(original);
					// Copies have zero width and keep the original's bottom and top, which
					// BuildComponentGraph set to a rank span.
					copy.setLocalBoundsInternal(0.0, original.getLocalBottom(), 0.0, original.getLocalTop());
				}
				iterator = edges.iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iterator.next();
					com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
					com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
					componentGraph.addEdge((com.soldetro.graph.TSNode) source.getUserObject(), (com.soldetro.graph.TSNode) target.getUserObject());
				}
				// TreeCenterer gets the copy graph, the layer graph and the constraint list; only
				// each copy's center x is read back.
				TreeCenterer centerer = new TreeCenterer();
				DefaultLayoutOptions centererOptions = new DefaultLayoutOptions();
				((LayoutSettings2) centererOptions).Graph(componentGraph);
				centererOptions.SetLayoutRoot(layeredGraph);
				centererOptions.SetNodeList(constraints);
				((AlgorithmBase) centerer).Initialize((GraphObjectBase) centererOptions);
				centerer.RunStep();
				iterator = componentNodes.iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode original = (com.soldetro.drawing.TSDNode) iterator.next();
					com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) original.getUserObject();
					original.setUserObject(null);
					original.setLocalCenterX(copy.getLocalCenterX());
				}
			}
			com.soldetro.drawing.TSDGraphManager summaryManager = new com.soldetro.drawing.TSDGraphManager();
			com.soldetro.drawing.TSDGraph summaryGraph = summaryManager.getAnchorGraph();
			summaryGraph.setGeometryChangeNotified(false);
			((com.soldetro.util.events.TSBaseEventManager) summaryManager.getEventManager()).setFireEvents(false);
			summaryManager.setBoundsUpdatingEnabled(false);
			// Only slots with nodes on both sides get a summary node, matching the count used to
			// size summaryNodes.
			int slotCount = 0;
			java.util.Iterator slotIterator = constraints.iterator();
			while (slotIterator.hasNext())
			{
				object constraint = slotIterator.next();
				if (constraint is NodeSlot && ((NodeSlot) constraint).GetLeftNodes().size() > 0 && ((NodeSlot) constraint).GetRightNodes().size() > 0)
				{
					slotCount++;
				}
			}
			com.soldetro.drawing.TSDNode[] summaryNodes = new com.soldetro.drawing.TSDNode[components.size() + slotCount];
			for (int k = 0; k < components.size(); k++)
			{
				summaryNodes[k] = (com.soldetro.drawing.TSDNode) summaryGraph.addNode();
				summaryNodes[k].setUserObject(components.@get(k));
			}
			int next = components.size();
			java.util.Iterator constraintIterator = constraints.iterator();
			while (constraintIterator.hasNext())
			{
				object constraint = constraintIterator.next();
				if (constraint is NodeSlot)
				{
					NodeSlot slot = (NodeSlot) constraint;
					java.util.List leftNodes = slot.GetLeftNodes();
					java.util.List rightNodes = slot.GetRightNodes();
					if (leftNodes.size() > 0 && rightNodes.size() > 0)
					{
						// A slot node has edges in from the components of its left nodes and out
						// to the components of its right nodes.
						com.soldetro.drawing.TSDNode slotNode = (com.soldetro.drawing.TSDNode) summaryGraph.addNode();
						summaryNodes[next++] = slotNode;
						java.util.Iterator iterator = leftNodes.iterator();
						while (iterator.hasNext())
						{
							LayoutNode node = (LayoutNode) iterator.next();
							// The layout node's user object is the anchor node BuildComponentGraph
							// gave it, which componentOf maps to a component index.
							int index = ((java.lang.Integer) componentOf.@get(node.getUserObject())).intValue();
							summaryGraph.addEdge(summaryNodes[index], slotNode);
						}
						iterator = rightNodes.iterator();
						while (iterator.hasNext())
						{
							LayoutNode node = (LayoutNode) iterator.next();
							int index = ((java.lang.Integer) componentOf.@get(node.getUserObject())).intValue();
							summaryGraph.addEdge(slotNode, summaryNodes[index]);
						}
					}
				}
				// Consecutive members of a weighted list join their components with an edge, from
				// earlier to later member.
				if (constraint is WeightedNodeList)
				{
					WeightedNodeList list = (WeightedNodeList) constraint;
					java.util.List nodes = list.GetNodes();
					if (nodes.size() > 1)
					{
						LayoutNode previous = (LayoutNode) nodes.@get(0);
						java.util.Iterator iterator = nodes.listIterator(1);
						while (iterator.hasNext())
						{
							LayoutNode node = (LayoutNode) iterator.next();
							int previousIndex = ((java.lang.Integer) componentOf.@get(previous.getUserObject())).intValue();
							int index = ((java.lang.Integer) componentOf.@get(node.getUserObject())).intValue();
							summaryGraph.addEdge(summaryNodes[previousIndex], summaryNodes[index]);
							previous = node;
						}
					}
				}
			}
			ConstraintLayout4 componentLayout = new ConstraintLayout4();
			IntegerHolder componentOptions = new IntegerHolder();
			((LayoutSettings2) componentOptions).Graph(summaryGraph);
			((LayoutSpecification) componentOptions).SetNodeList(new NodeList());
			((LayoutSpecification) componentOptions).SetSpacing(((LayoutSpecification) options).GetSpacing());
			((AlgorithmBase) componentLayout).Initialize((GraphObjectBase) componentOptions);
			componentLayout.RunStep();
			layoutResult = (NodeIndexMap2) componentLayout.GetOutput();
			com.soldetro.util.TSSort.sort((object[]) summaryNodes, componentComparator);
			// Components are packed in sorted order: each is shifted so its leftmost center x
			// lands on offset, and offset advances by its width plus 1, so centers 3 to 7 move to
			// 0 to 4 and the next starts at 5. Slot nodes carry no user object and are skipped.
			double offset = 0;
			for (int k = 0; k < summaryGraph.numberOfNodes(); k++)
			{
				if (summaryNodes[k].getUserObject() != null)
				{
					java.util.List componentNodes = (java.util.List) summaryNodes[k].getUserObject();
					double minX = double.MaxValue;
					double maxX = double.MinValue;
					java.util.Iterator iterator = componentNodes.iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
						minX = java.lang.Math.min(minX, node.getLocalCenterX());
						maxX = java.lang.Math.max(maxX, node.getLocalCenterX());
					}
					iterator = componentNodes.iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
						node.setLocalCenterX(offset + node.getLocalCenterX() - minX);
					}
					offset = offset + (1.0 + maxX - minX);
				}
			}
		}

		/// <summary>
		/// Turns the groups from CollectComponents into nodes of graph. Every group except a pair
		/// of two marked nodes becomes one node spanning its members' ranks; edges follow layer
		/// edges between unmarked nodes, marked members link to their group's node, and a marked
		/// pair becomes a direct edge.
		/// </summary>
		private void BuildComponentGraph(com.soldetro.drawing.TSDGraph graph, com.soldetro.util.TSArrayList groups)
		{
			com.soldetro.drawing.TSDNode[] groupNodes = new com.soldetro.drawing.TSDNode[groups.size()];
			for (int k = 0; k < groups.size(); k++)
			{
				java.util.List group = (java.util.List) groups.@get(k);
				if (group.size() != 2 || !((LayoutNode) group.@get(0)).IsMarked() || !((LayoutNode) group.@get(1)).IsMarked())
				{
					groupNodes[k] = (com.soldetro.drawing.TSDNode) graph.addNode();
					double bottom = double.MaxValue;
					double top = double.MinValue;
					java.util.Iterator iterator = group.iterator();
					while (iterator.hasNext())
					{
						LayoutNode node = (LayoutNode) iterator.next();
						// In a group of several, marked members do not take the group node as user
						// object; a lone member always does, even when marked, which is how marked
						// nodes get their own node.
						if (!node.IsMarked() || group.size() == 1)
						{
							node.setUserObject(groupNodes[k]);
							bottom = java.lang.Math.min(bottom, (double) node.GetRank());
							top = java.lang.Math.max(top, (double) node.GetRank());
						}
					}
					// Width 0, with bottom and top set to the lowest and highest member rank.
					groupNodes[k].setLocalBoundsInternal(0.0, bottom, 0.0, top);
				}
			}
			java.util.Iterator edgeIterator = layeredGraph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) edgeIterator.next();
				com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode) edge.getSourceNode().getUserObject();
				com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode) edge.getTargetNode().getUserObject();
				// Edges inside one group node, and edges touching a marked node, are left out
				// here.
				if (source != target && !((LayoutNode) edge.getSourceNode()).IsMarked() && !((LayoutNode) edge.getTargetNode()).IsMarked())
				{
					graph.addEdge(source, target);
				}
			}
			for (int k = 0; k < groups.size(); k++)
			{
				java.util.List group = (java.util.List) groups.@get(k);
				if (group.size() == 2 && ((LayoutNode) group.@get(0)).IsMarked() && ((LayoutNode) group.@get(1)).IsMarked())
				{
					// Both members' user objects were set through their singleton groups in the
					// first loop, which finished before this one.
					graph.addEdge((com.soldetro.graph.TSNode) ((LayoutNode) group.@get(0)).getUserObject(), (com.soldetro.graph.TSNode) ((LayoutNode) group.@get(1)).getUserObject());
				}
				else if (group.size() > 1)
				{
					java.util.Iterator iterator = group.iterator();
					while (iterator.hasNext())
					{
						LayoutNode node = (LayoutNode) iterator.next();
						if (node.IsMarked())
						{
							graph.addEdge((com.soldetro.graph.TSNode) node.getUserObject(), groupNodes[k]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps a point relative to a rectangle's center to a signed position around its border,
		/// scaled into about −0.25 to 0.25. For a square of half-size 1 centered at the origin, the
		/// top center gives 0, the right middle 0.125, the left middle −0.125 and the bottom middle
		/// 0.25.
		/// </summary>
		public virtual double ComputeBoundaryDistance(com.soldetro.drawing.geometry.TSConstPoint tscp, com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			double centerX = tscr.getCenterX();
			double centerY = tscr.getCenterY();
			double halfWidth = tscr.getRight() - centerX;
			double halfHeight = tscr.getTop() - centerY;
			double dx = tscp.getX() - centerX;
			double dy = tscp.getY() - centerY;
			double result = dx;
			double cornerX;
			double cornerY;
			if (halfHeight <= halfWidth)
			{
				// Corner zones are a fifth of the shorter half-extent, plus the excess length on
				// the longer axis.
				cornerX = halfWidth - halfHeight + halfHeight / 5.0;
				cornerY = halfHeight / 5.0;
			}
			else
			{
				cornerX = halfWidth / 5.0;
				cornerY = halfHeight - halfWidth + halfWidth / 5.0;
			}
			// Right side: measured from the top along the right edge, so (1, 0) in the square
			// gives 2 before scaling.
			if (cornerX < dx && dx - dy > halfWidth - halfHeight && halfWidth - halfHeight <= dx + dy)
			{
				result = halfWidth + halfHeight - dy;
			}
			else if (0 <= dx && dy < -cornerY && dx + dy < halfWidth - halfHeight)
			{
				result = 2.0 * (halfWidth + halfHeight) - dx;
			}
			else if (dx < -cornerX && dx + dy < halfHeight - halfWidth && halfWidth - halfHeight <= dy - dx)
			{
				result = -halfWidth - halfHeight + dy;
			}
			else if (dx < 0 && dy < -cornerY && dy - dx < halfWidth - halfHeight)
			{
				result = -2.0 * (halfWidth + halfHeight) - dx;
			}
			// Dividing by width plus height and then by 4 maps 4 to 0.25 in the square example.
			return result / (tscr.getWidth() + tscr.getHeight()) / 4.0;
		}

		/// <summary>
		/// Numbers the nodes in iteration order, lets ComponentLabeler assign a component to each,
		/// and returns one list per component with nodes in that same order.
		/// </summary>
		private com.soldetro.util.TSArrayList GetConnectedComponents(com.soldetro.graph.PrinoVan graph)
		{
			int[] sources = new int[graph.numberOfEdges()];
			int[] targets = new int[graph.numberOfEdges()];
			int[] componentOfNode = new int[graph.numberOfNodes()];
			com.soldetro.util.TSHashMap nodeIndex = new com.soldetro.util.TSHashMap(graph.numberOfNodes());
			int index = 0;
			java.util.Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				nodeIndex.put(iterator.next(), new java.lang.Integer(index++));
			}
			int edgeIndex = 0;
			iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge) iterator.next();
				sources[edgeIndex] = ((java.lang.Integer) nodeIndex.@get(edge.getSourceNode())).intValue();
				targets[edgeIndex++] = ((java.lang.Integer) nodeIndex.@get(edge.getTargetNode())).intValue();
			}
			int componentCount = ComponentLabeler.LabelComponents(graph.numberOfNodes(), graph.numberOfEdges(), sources, targets, componentOfNode);
			com.soldetro.util.TSArrayList components = new com.soldetro.util.TSArrayList(componentCount);
			for (int k = 0; k < componentCount; k++)
			{
				components.@add(new NodeList());
			}
			index = 0;
			iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode) iterator.next();
				((java.util.List) components.@get(componentOfNode[index++])).@add(node);
			}
			return components;
		}

		/// <summary>
		/// Splits the layer graph's nodes into placement groups: a singleton per node without a
		/// non-loop edge, per node in a component mostly covered by one cycle, and per other cycle
		/// node, which is also marked and dropped from activeNodes; then one group per cycle of its
		/// non-dominated nodes. A node can land in more than one group.
		/// </summary>
		private void CollectComponents(com.soldetro.util.TSArrayList result)
		{
			int nodeCount = layeredGraph.numberOfNodes();
			int edgeCount = layeredGraph.numberOfEdges();
			int[] sources = new int[edgeCount];
			int[] targets = new int[edgeCount];
			bool[] inCycle = new bool[nodeCount];
			bool[] hasEdge = new bool[nodeCount];
			com.soldetro.util.TSHashMap nodeIndex = new com.soldetro.util.TSHashMap(nodeCount);
			int index = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				nodeIndex.put(node, new java.lang.Integer(index++));
			}
			int edgeIndex = 0;
			iterator = layeredGraph.edges().iterator();
			while (iterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) iterator.next();
				int source = ((java.lang.Integer) nodeIndex.@get(edge.getSourceNode())).intValue();
				int target = ((java.lang.Integer) nodeIndex.@get(edge.getTargetNode())).intValue();
				sources[edgeIndex] = source;
				targets[edgeIndex++] = target;
				// Self-loops do not count as having an edge.
				if (source != target)
				{
					hasEdge[source] = true;
					hasEdge[target] = true;
				}
			}
			int[] componentOfNode = new int[nodeCount];
			int[] cycleOfEdge = new int[edgeCount];
			int componentCount = ComponentLabeler.LabelComponents(nodeCount, edgeCount, sources, targets, componentOfNode);
			StronglyConnectedComponents3 cycleFinder = new StronglyConnectedComponents3();
			// cycleOfEdge is read below as a cycle index per edge, with negative values meaning
			// the edge is on no cycle.
			int cycleCount = cycleFinder.FindComponents(nodeCount, edgeCount, sources, targets, inCycle, cycleOfEdge);
			com.soldetro.util.TSHashMap componentByNode = new com.soldetro.util.TSHashMap(nodeCount);
			index = 0;
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				componentByNode.put(node, new java.lang.Integer(componentOfNode[index++]));
			}
			int[] cycleComponent = new int[cycleCount];
			NodeSet[] cycleNodes = new NodeSet[cycleCount];
			for (int cycle = 0; cycle < cycleCount; cycle++)
			{
				cycleNodes[cycle] = new NodeSet();
			}
			edgeIndex = 0;
			iterator = layeredGraph.edges().iterator();
			while (iterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) iterator.next();
				int cycle = cycleOfEdge[edgeIndex++];
				if (cycle > -1)
				{
					// Each cycle records the component of its edges' source and the set of its
					// nodes.
					cycleComponent[cycle] = ((java.lang.Integer) componentByNode.@get(edge.getSourceNode())).intValue();
					cycleNodes[cycle].@add(edge.getSourceNode());
					cycleNodes[cycle].@add(edge.getTargetNode());
				}
			}
			int[] componentSize = new int[componentCount];
			int[] largestCycle = new int[componentCount];
			for (int component = 0; component < componentCount; component++)
			{
				componentSize[component] = 0;
				largestCycle[component] = 0;
			}
			for (index = 0; index < nodeCount; index++)
			{
				componentSize[componentOfNode[index]]++;
			}
			for (int cycle = 0; cycle < cycleCount; cycle++)
			{
				int component = cycleComponent[cycle];
				largestCycle[component] = java.lang.Math.max(largestCycle[component], cycleNodes[cycle].size());
			}
			NodeSet dominated = new NodeSet();
			index = 0;
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				int component = componentOfNode[index++];
				// A component counts as dominated when its largest cycle holds more than half its
				// nodes, using integer halving: in a 7-node component a 4-node cycle qualifies (4
				// > 3).
				if (largestCycle[component] > componentSize[component] / 2)
				{
					dominated.@add(node);
				}
			}
			index = 0;
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (!hasEdge[index])
				{
					NodeList single = new NodeList();
					single.@add(node);
					result.@add(single);
				}
				if (dominated.contains(node))
				{
					NodeList single = new NodeList();
					single.@add(node);
					result.@add(single);
				}
				if (!dominated.contains(node) && inCycle[index])
				{
					NodeList single = new NodeList();
					single.@add(node);
					result.@add(single);
					// Marked nodes leave activeNodes, so barycenter passes stop moving them.
					node.SetMarked(true);
					activeNodes.remove(node);
				}
				index++;
			}
			NodeList[] cycleGroups = new NodeList[cycleCount];
			for (int cycle = 0; cycle < cycleCount; cycle++)
			{
				cycleNodes[cycle].clear();
				cycleGroups[cycle] = new NodeList();
			}
			edgeIndex = 0;
			iterator = layeredGraph.edges().iterator();
			while (iterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) iterator.next();
				int cycle = cycleOfEdge[edgeIndex++];
				if (cycle > -1)
				{
					LayoutNode node = (LayoutNode) edge.getSourceNode();
					// cycleNodes is cleared and reused to skip duplicates, since a cycle node sits
					// on several of the cycle's edges; the group keeps first-seen order.
					if (!dominated.contains(node) && cycleNodes[cycle].@add(node))
					{
						cycleGroups[cycle].@add(node);
					}
					node = (LayoutNode) edge.getTargetNode();
					if (!dominated.contains(node) && cycleNodes[cycle].@add(node))
					{
						cycleGroups[cycle].@add(node);
					}
				}
			}
			for (int cycle = 0; cycle < cycleCount; cycle++)
			{
				// Cycles whose nodes all belong to dominated components add no group.
				if (!cycleNodes[cycle].isEmpty())
				{
					result.@add(cycleGroups[cycle]);
				}
			}
		}

		/// <summary>
		/// Distance from position to the median x of a sorted point list, averaging the two middle
		/// points for even sizes: xs 1, 4, 6, 9 give a median of 5, so position 2 gives 3. An empty
		/// list gives 0.
		/// </summary>
		private double MedianDistance(com.soldetro.util.TSArrayList points, double position)
		{
			int size = points.size();
			if (size > 0)
			{
				int middle = size / 2;
				if (size % 2 == 0)
				{
					return java.lang.Math.abs((((com.soldetro.drawing.geometry.TSPoint) points.@get(middle - 1)).getX() + ((com.soldetro.drawing.geometry.TSPoint) points.@get(middle)).getX()) / 2.0 - position);
				}
				return java.lang.Math.abs(((com.soldetro.drawing.geometry.TSPoint) points.@get(middle)).getX() - position);
			}
			return 0;
		}

		/// <summary>
		/// Counts pairs of a point in first and a point in second where the first point lies
		/// strictly right, by merging two lists sorted by x. Example: first [1, 5] and second [3]
		/// give 1, for the pair 5 and 3; equal x counts as no crossing. A null or empty list gives
		/// 0.
		/// </summary>
		private int CountCrossings(com.soldetro.util.TSArrayList first, com.soldetro.util.TSArrayList second)
		{
			if (first == null || second == null || first.isEmpty() || second.isEmpty())
			{
				return 0;
			}
			int crossings = 0;
			int firstSize = first.size();
			int secondSize = second.size();
			int remaining = firstSize;
			int firstIndex = 0;
			int secondIndex = 0;
			com.soldetro.drawing.geometry.TSPoint firstPoint = (com.soldetro.drawing.geometry.TSPoint) first.@get(firstIndex);
			com.soldetro.drawing.geometry.TSPoint secondPoint = (com.soldetro.drawing.geometry.TSPoint) second.@get(secondIndex);
			while (true)
			{
				if (firstPoint.getX() <= secondPoint.getX())
				{
					remaining--;
					if (firstIndex >= firstSize - 1)
					{
						break;
					}
					firstPoint = (com.soldetro.drawing.geometry.TSPoint) first.@get(++firstIndex);
				}
				else
				{
					// The second point lies left of every remaining first point, so each of them
					// crosses it.
					crossings += remaining;
					if (secondIndex >= secondSize - 1)
					{
						break;
					}
					secondPoint = (com.soldetro.drawing.geometry.TSPoint) second.@get(++secondIndex);
				}
			}
			return crossings;
		}

		/// <summary>
		/// Sorts points below low into before and above high into after; points equal to a bound or
		/// between the bounds go into neither list.
		/// </summary>
		private void SplitOutside(com.soldetro.util.TSArrayList points, com.soldetro.util.TSArrayList before, com.soldetro.util.TSArrayList after, double low, double high)
		{
			java.util.Iterator iterator = points.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.geometry.TSPoint point = (com.soldetro.drawing.geometry.TSPoint) iterator.next();
				if (point.getX() < low)
				{
					before.@add(point);
				}
				else if (point.getX() > high)
				{
					after.@add(point);
				}
			}
		}

		/// <summary>
		/// Counts points strictly left of the reference node's weight; a null reference gives 0.
		/// </summary>
		private int CountLeftOf(com.soldetro.util.TSArrayList points, object reference)
		{
			if (reference != null)
			{
				int count = 0;
				double position = ((LayoutNode) reference).GetWeight();
				for (int k = 0; k < points.size(); k++)
				{
					if (((com.soldetro.drawing.geometry.TSPoint) points.@get(k)).getX() < position)
					{
						count++;
					}
				}
				return count;
			}
			return 0;
		}

		private void Trace(string message)
		{
		}

		/// <summary>
		/// Pools both-side neighbor points of all nodes in a block and sorts them, for the before
		/// and after split in SwapAdjacentGrouped.
		/// </summary>
		private com.soldetro.util.TSArrayList CollectNeighborPoints(java.util.List nodes)
		{
			com.soldetro.util.TSArrayList points = new com.soldetro.util.TSArrayList(5 * nodes.size());
			java.util.Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				points.addAll((java.util.Collection) node.GetNeighborEdges(0));
			}
			com.soldetro.util.TSSort.sort(points, pointComparator);
			return points;
		}

		/// <summary>
		/// Pools one side's neighbor points; a single node's list keeps the order that the per-node
		/// sort at the start of SwapAdjacentGrouped gave it.
		/// </summary>
		private com.soldetro.util.TSArrayList CollectNeighborPoints(java.util.List nodes, int direction)
		{
			com.soldetro.util.TSArrayList points = new com.soldetro.util.TSArrayList(nodes.size() * 5);
			java.util.Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				points.addAll((java.util.Collection) node.GetNeighborEdges(direction));
			}
			if (nodes.size() > 1)
			{
				com.soldetro.util.TSSort.sort(points, pointComparator);
			}
			return points;
		}

		/// <summary>
		/// Two blocks may trade places when neither holds a fixed node and they do not both hold an
		/// inactive node.
		/// </summary>
		private bool CanSwapBlocks(java.util.List first, java.util.List second)
		{
			bool allowed = true;
			bool firstHasInactive = false;
			bool secondHasInactive = false;
			java.util.Iterator iterator = first.iterator();
			while (allowed && iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (node.IsFixed())
				{
					allowed = false;
				}
				if (!node.IsActive())
				{
					firstHasInactive = true;
				}
			}
			iterator = second.iterator();
			while (allowed && iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (node.IsFixed())
				{
					allowed = false;
				}
				if (!node.IsActive())
				{
					secondHasInactive = true;
				}
			}
			if (firstHasInactive && secondHasInactive)
			{
				allowed = false;
			}
			return allowed;
		}

		/// <summary>
		/// Rewrites the positions in target held by chain neighbors so they follow the order of
		/// their chain partners in source; other target nodes keep their slots. Example: target [a,
		/// X, b, Y] with collected order [Y, X] becomes [a, Y, b, X].
		/// </summary>
		private void AlignLayer(java.util.List target, java.util.List source, java.util.Set chainNodes, int direction)
		{
			com.soldetro.util.TSArrayList ordered = new com.soldetro.util.TSArrayList(source.size());
			for (int k = 0; k < source.size(); k++)
			{
				LayoutNode node = (LayoutNode) source.@get(k);
				if (chainNodes.contains(node))
				{
					com.soldetro.util.TSArrayList neighbors = node.GetNeighbors(direction);
					com.soldetro.util.TSArrayList matching = new com.soldetro.util.TSArrayList(10);
					for (int n = 0; n < neighbors.size(); n++)
					{
						LayoutNode neighbor = (LayoutNode) neighbors.@get(n);
						// Only neighbors that are placed or fixed and lie on one of the collected
						// chains are moved.
						if ((neighbor.IsPlaced() || neighbor.IsFixed()) && chainNodes.contains(neighbor))
						{
							matching.@add(neighbor);
						}
					}
					sortDirection = -direction;
					com.soldetro.util.TSSort.sort(matching, directionalComparator);
					ordered.addAll((java.util.Collection) matching);
				}
			}
			NodeSet placed = new NodeSet((java.util.Collection) ordered);
			int next = 0;
			for (int k = 0; k < target.size(); k++)
			{
				if (placed.contains(target.@get(k)))
				{
					target.@set(k, ordered.@get(next++));
				}
			}
		}

		/// <summary>
		/// Sum of absolute weight changes since saved was filled; saved must hold an entry for
		/// every node.
		/// </summary>
		private double PositionDelta(java.util.Map saved)
		{
			double delta = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				delta = delta + java.lang.Math.abs(node.GetWeight() - ((java.lang.Double) saved.@get(node)).doubleValue());
			}
			return delta;
		}

		/// <summary>
		/// Sets the starting order and weights for every pipeline, then runs SolveGlobalPositions
		/// and BarycenterSweeps. localOnly skips the inactive-first grouping and the component
		/// placement.
		/// </summary>
		private void InitializeOrder(bool localOnly)
		{
			int layerCount = layeredGraph.GetLayerCount();
			for (int layer = 0; layer < layerCount; layer++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				if (!localOnly)
				{
					// Moves inactive nodes to the front in their relative order, swapping each
					// with the slot after the last one moved; active nodes may change order. [A,
					// i1, B, i2] becomes [i1, i2, B, A].
					int last = -1;
					for (int k = 0; k < nodes.size(); k++)
					{
						LayoutNode node = (LayoutNode) nodes.@get(k);
						if (!node.IsActive())
						{
							last++;
							if (last < k)
							{
								LayoutNode other = (LayoutNode) nodes.@get(last);
								nodes.@set(last, node);
								nodes.@set(k, other);
							}
						}
					}
				}
			}
			ApplyOrderConstraints();
			activeNodes = new NodeSet();
			for (int layer = 0; layer < layerCount; layer++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				int lockedIndex = -1;
				int hiddenIndex = -1;
				LayoutNode locked = null;
				LayoutNode hidden = null;
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					if (node.IsLocked())
					{
						lockedIndex = k;
						locked = node;
					}
					if (node.IsHidden())
					{
						hiddenIndex = k;
						hidden = node;
					}
				}
				// Of several locked nodes only the last one found moves to the front, and likewise
				// only the last hidden node moves to the end.
				if (lockedIndex > -1)
				{
					nodes.remove(lockedIndex);
					nodes.@add(0, locked);
				}
				if (hiddenIndex > -1)
				{
					nodes.remove((object) hidden);
					nodes.@add(hidden);
				}
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					// Weights restart as list indices 0, 1, 2 and so on, and activeNodes is
					// rebuilt from scratch.
					node.SetWeight((double) k);
					if (node.IsActive())
					{
						activeNodes.@add(node);
					}
				}
			}
			// localOnly solves constrained positions only; strategy 5 sorts locked nodes first and
			// hidden nodes last by giving them weights −1 and 1 against 0 for the rest; every
			// other case places whole components.
			if (localOnly)
			{
				SolveConstrainedPositions(1.0);
			}
			else if (strategy == 5)
			{
				SolveConstrainedPositions(1.0);
				for (int layer = 0; layer < layerCount; layer++)
				{
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
					for (int k = 0; k < nodes.size(); k++)
					{
						LayoutNode node = (LayoutNode) nodes.@get(k);
						if (node.IsLocked())
						{
							node.SetWeight(-1.0);
						}
						else if (node.IsHidden())
						{
							node.SetWeight(1.0);
						}
						else
						{
							node.SetWeight(0.0);
						}
					}
					SortLayer(layer);
				}
			}
			else
			{
				PlaceInitialOrder();
			}
			SolveGlobalPositions();
			BarycenterSweeps();
		}

		/// <summary>
		/// Sums crossing counts over all layers, using one (lower weight, upper weight) pair per
		/// edge to the layer above, and halves the total. The three arrays are scratch space sized
		/// by edge count.
		/// </summary>
		private int CountAllCrossings(double[] lowerPositions, double[] upperPositions, int[] crossCount)
		{
			int total = 0;
			InversionCounter counter = new InversionCounter();
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				int count = 0;
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					java.util.Iterator iterator = node.GetNeighbors(-2).iterator();
					while (iterator.hasNext())
					{
						LayoutNode neighbor = (LayoutNode) iterator.next();
						lowerPositions[count] = node.GetWeight();
						upperPositions[count++] = neighbor.GetWeight();
					}
				}
				counter.CountInversions(count, lowerPositions, upperPositions, crossCount);
				for (int k = 0; k < count; k++)
				{
					total += crossCount[k];
				}
			}
			return total / 2;
		}

		/// <summary>
		/// Like SolveGlobalPositions but limited to constrained layers, with bracket variables per
		/// group and a squared pull of each node toward its current weight; only weights in
		/// constrained layers are rewritten.
		/// </summary>
		private void SolveConstrainedPositions(double spacing)
		{
			ConstraintSolver4.InitializeClass();
			// Capacity is the constrained-layer nodes, one anchor per slot and two bracket
			// variables per group.
			ConstraintSolver4 problem = new ConstraintSolver4(constrainedNodeCount + slotConstraints.size() + 2 * groupConstraints.size());
			java.util.Iterator iterator = constrainedLayerIndices.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(((java.lang.Integer) iterator.next()).intValue());
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					problem.SetPosition(node, node.GetWeight());
				}
			}
			iterator = constrainedLayerIndices.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(((java.lang.Integer) iterator.next()).intValue());
				if (nodes.size() > 1)
				{
					LayoutNode previous = (LayoutNode) nodes.@get(0);
					for (int k = 1; k < nodes.size(); k++)
					{
						LayoutNode node = (LayoutNode) nodes.@get(k);
						problem.AddSeparation(previous, node, 1.0);
						previous = node;
					}
				}
			}
			iterator = slotConstraints.iterator();
			while (iterator.hasNext())
			{
				NodeSlot slot = (NodeSlot) iterator.next();
				object anchor = new java.lang.Object();
				double maxPosition = double.MinValue;
				java.util.Iterator nodeIterator = slot.GetLeftNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					maxPosition = java.lang.Math.max(maxPosition, node.GetWeight());
				}
				problem.SetPosition(anchor, maxPosition);
				nodeIterator = slot.GetLeftNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(node, anchor, 0.0);
				}
				nodeIterator = slot.GetRightNodes().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(anchor, node, ScaledDistance(slot.GetPosition()));
				}
			}
			iterator = weightedListConstraints.iterator();
			while (iterator.hasNext())
			{
				WeightedNodeList list = (WeightedNodeList) iterator.next();
				java.util.List nodes = list.GetNodes();
				LayoutNode previous = (LayoutNode) nodes.@get(0);
				java.util.Iterator nodeIterator = nodes.listIterator(1);
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(previous, node, ScaledDistance(list.GetWeight()));
					previous = node;
				}
			}
			iterator = sequenceConstraints.iterator();
			while (iterator.hasNext())
			{
				NodeSequence sequence = (NodeSequence) iterator.next();
				java.util.List nodes = sequence.GetNodes();
				LayoutNode first = (LayoutNode) nodes.@get(0);
				java.util.Iterator nodeIterator = nodes.listIterator(1);
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddEquality(first, node, 0.0);
				}
			}
			// Two fresh objects act as solver variables bracketing each group: every member must
			// lie between them, and a pair weight between them pulls the group together.
			iterator = groupConstraints.iterator();
			while (iterator.hasNext())
			{
				FlaggedList group = (FlaggedList) iterator.next();
				object low = new java.lang.Object();
				object high = new java.lang.Object();
				double minPosition = double.MaxValue;
				double maxPosition = double.Epsilon;
				java.util.Iterator nodeIterator = group.GetEntries().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					minPosition = java.lang.Math.min(minPosition, node.GetWeight());
					maxPosition = java.lang.Math.max(maxPosition, node.GetWeight());
				}
				problem.SetPosition(low, minPosition);
				problem.SetPosition(high, maxPosition);
				nodeIterator = group.GetEntries().iterator();
				while (nodeIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) nodeIterator.next();
					problem.AddSeparation(low, node, 0.0);
					problem.AddSeparation(node, high, 0.0);
				}
				problem.AddPairWeight(low, high, 1.0);
			}
			// Each node gets a squared term toward its current weight with factor 1.0, which keeps
			// it near where it was.
			iterator = constrainedLayerIndices.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(((java.lang.Integer) iterator.next()).intValue());
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					problem.AddSquaredTerm(node, node.GetWeight(), 1.0);
				}
			}
			problem.SetStepSize(0.01);
			DifferenceConstraintSolver differenceSolver = new DifferenceConstraintSolver();
			((AlgorithmBase) differenceSolver).Initialize((GraphObjectBase) problem);
			differenceSolver.RunStep();
			EdgeValueLookup result = (EdgeValueLookup) differenceSolver.GetOutput();
			java.util.Iterator layerIterator = constrainedLayerIndices.iterator();
			while (layerIterator.hasNext())
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(((java.lang.Integer) layerIterator.next()).intValue());
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					node.SetWeight(result.GetValue(node));
				}
			}
		}

		/// <summary>
		/// Runs a flagged layer through its own orderer and installs the returned list;
		/// SortLayerWeights then makes weights ascending in every layer.
		/// </summary>
		private void ApplyLayerConstraints(int layer)
		{
			if (constrainedLayers[layer])
			{
				com.soldetro.util.TSArrayList wrapper = new com.soldetro.util.TSArrayList(1);
				wrapper.@add(layeredGraph.GetLayer(layer));
				layerOrderers[layer].OrderLayers(wrapper);
				layeredGraph.SetLayer(layer, (com.soldetro.util.TSArrayList) wrapper.@get(0));
				SortLayerWeights();
			}
		}

		/// <summary>
		/// Adds the weights of grouped nodes in a range of layers chosen by mode: 3 all layers, 1
		/// from layer on, 2 after layer, −1 up to and including layer, −2 before layer. Example:
		/// mode 2 at layer 3 of 6 covers layers 4 and 5; any other mode adds nothing.
		/// </summary>
		private void AccumulateGroupPositions(int mode, int layer)
		{
			int layerCount = layeredGraph.GetLayerCount();
			int start = 0;
			int end = 0;
			if (mode == 3)
			{
				start = 0;
				end = layerCount;
			}
			else if (mode == 1)
			{
				start = layer;
				end = layerCount;
			}
			else if (mode == 2)
			{
				start = layer + 1;
				end = layerCount;
			}
			else if (mode == -1)
			{
				start = 0;
				end = layer + 1;
			}
			else if (mode == -2)
			{
				start = 0;
				end = layer;
			}
			for (int current = start; current < end; current++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(current);
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					object group = nodeGroups.@get(node);
					if (group != null)
					{
						if (groupPositionSums.@get(group) == null)
						{
							groupPositionSums.put(group, new java.lang.Double(0.0));
							groupPositionCounts.put(group, new java.lang.Integer(0));
						}
						java.lang.Double sum = (java.lang.Double) groupPositionSums.@get(group);
						groupPositionSums.put(group, new java.lang.Double(sum.doubleValue() + node.GetWeight()));
						java.lang.Integer count = (java.lang.Integer) groupPositionCounts.@get(group);
						groupPositionCounts.put(group, new java.lang.Integer(count.intValue() + 1));
					}
				}
			}
		}

		/// <summary>
		/// Group-aware version of SwapAdjacent that may trade whole runs of a group's nodes at
		/// once, using the blocks' pooled points; SwapBlocks makes the final choice and the move.
		/// </summary>
		private bool SwapAdjacentGrouped(int layer, int direction, bool constrainedOnly)
		{
			bool reduced = false;
			// Group sums are accumulated first for the layers this direction covers.
			AccumulateGroupPositions(direction, layer);
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			for (int k = 0; k < nodes.size(); k++)
			{
				LayoutNode node = (LayoutNode) nodes.@get(k);
				if (direction == -2 || direction == -1)
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(-2), pointComparator);
				}
				else if (direction == 2 || direction == 1)
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(2), pointComparator);
				}
				else
				{
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(-2), pointComparator);
					com.soldetro.util.TSSort.sort(node.GetNeighborEdges(2), pointComparator);
				}
			}
			bool swapped = true;
			for (int pass = 0; pass < nodes.size() && swapped; pass++)
			{
				swapped = false;
				for (int k = 0; k < nodes.size() - 1; k++)
				{
					LayoutNode left = (LayoutNode) nodes.@get(k);
					LayoutNode right = (LayoutNode) nodes.@get(k + 1);
					FlaggedList leftGroup = (FlaggedList) nodeGroups.@get(left);
					FlaggedList rightGroup = (FlaggedList) nodeGroups.@get(right);
					bool allowed;
					if (constrainedOnly)
					{
						bool leftConstrained = ((java.lang.Boolean) constrainedNodes.@get(left)).booleanValue();
						bool rightConstrained = ((java.lang.Boolean) constrainedNodes.@get(right)).booleanValue();
						// With constrainedOnly, a pair is blocked when one of them is grouped or
						// both are constrained, and also one of them is constrained, or each is
						// unplaced or grouped while their groups differ.
						allowed = !((leftGroup != null || rightGroup != null || (leftConstrained && rightConstrained)) && (leftConstrained || rightConstrained || ((!left.IsPlaced() || leftGroup != null) && (!right.IsPlaced() || rightGroup != null) && leftGroup != rightGroup)));
					}
					else
					{
						allowed = true;
					}
					bool expandLeft = false;
					bool expandRight = false;
					// A grouped node next to an unplaced ungrouped node expands its own side; two
					// different groups expand both sides.
					if (leftGroup != null && rightGroup == null && !right.IsPlaced())
					{
						expandLeft = true;
					}
					else if (rightGroup != null && leftGroup == null && !left.IsPlaced())
					{
						expandRight = true;
					}
					else if (leftGroup != rightGroup && leftGroup != null && rightGroup != null)
					{
						expandLeft = true;
						expandRight = true;
					}
					NodeList leftBlock = new NodeList();
					NodeList rightBlock = new NodeList();
					if (expandLeft)
					{
						// Walks left over members of the same group and placed ungrouped nodes,
						// then steps forward to the first grouped node; the block runs from k down
						// to there, in reverse order. It always ends by k, because left is
						// grouped.
						int start = k - 1;
						while (start >= 0 && (nodeGroups.@get(nodes.@get(start)) == leftGroup || (((LayoutNode) nodes.@get(start)).IsPlaced() && nodeGroups.@get(nodes.@get(start)) == null)))
						{
							start--;
						}
						do
						{
							start++;
						}
						while (nodeGroups.@get(nodes.@get(start)) == null);
						for (int m = k; m >= start; m--)
						{
							leftBlock.@add(nodes.@get(m));
						}
					}
					else
					{
						leftBlock.@add(left);
					}
					if (expandRight)
					{
						// The same walk to the right; the block runs from k + 1 up to the last
						// grouped node reached, and ends at k + 1 or later, because right is
						// grouped.
						int end = k + 2;
						while (end < nodes.size() && (nodeGroups.@get(nodes.@get(end)) == rightGroup || (((LayoutNode) nodes.@get(end)).IsPlaced() && nodeGroups.@get(nodes.@get(end)) == null)))
						{
							end++;
						}
						do
						{
							end--;
						}
						while (nodeGroups.@get(nodes.@get(end)) == null);
						for (int m = k + 1; m <= end; m++)
						{
							rightBlock.@add(nodes.@get(m));
						}
					}
					else
					{
						rightBlock.@add(right);
					}
					if (allowed && CanSwapBlocks(leftBlock, rightBlock))
					{
						// Crossing counts use the blocks' pooled points, while the before and
						// after thresholds still come from the two adjacent nodes' weights.
						com.soldetro.util.TSArrayList leftPoints = CollectNeighborPoints(leftBlock);
						com.soldetro.util.TSArrayList rightPoints = CollectNeighborPoints(rightBlock);
						com.soldetro.util.TSArrayList leftBefore;
						com.soldetro.util.TSArrayList leftAfter;
						int leftBeforeCount;
						int leftAfterCount;
						if (!leftPoints.isEmpty())
						{
							leftBefore = new com.soldetro.util.TSArrayList(leftPoints.size());
							leftAfter = new com.soldetro.util.TSArrayList(leftPoints.size());
							SplitOutside(leftPoints, leftBefore, leftAfter, left.GetWeight() - 0.5, right.GetWeight() + 0.5);
							leftBeforeCount = leftBefore.size();
							leftAfterCount = leftAfter.size();
						}
						else
						{
							leftBefore = null;
							leftAfter = null;
							leftBeforeCount = 0;
							leftAfterCount = 0;
						}
						com.soldetro.util.TSArrayList rightBefore;
						com.soldetro.util.TSArrayList rightAfter;
						int rightBeforeCount;
						int rightAfterCount;
						if (!rightPoints.isEmpty())
						{
							rightBefore = new com.soldetro.util.TSArrayList(rightPoints.size());
							rightAfter = new com.soldetro.util.TSArrayList(rightPoints.size());
							SplitOutside(rightPoints, rightBefore, rightAfter, left.GetWeight() - 0.5, right.GetWeight() + 0.5);
							rightBeforeCount = rightBefore.size();
							rightAfterCount = rightAfter.size();
						}
						else
						{
							rightBefore = null;
							rightAfter = null;
							rightBeforeCount = 0;
							rightAfterCount = 0;
						}
						double keepDistance = 0;
						double swapDistance = 0;
						int keepNeighbors = 0;
						int swapNeighbors = 0;
						int keepCrossings;
						int swapCrossings;
						if (direction == -2 || direction == -1)
						{
							com.soldetro.util.TSArrayList leftUpper = CollectNeighborPoints(leftBlock, -2);
							com.soldetro.util.TSArrayList rightUpper = CollectNeighborPoints(rightBlock, -2);
							keepCrossings = CountCrossings(leftUpper, rightUpper) + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightUpper, leftUpper) + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
						}
						else if (direction == 2 || direction == 1)
						{
							com.soldetro.util.TSArrayList leftLower = CollectNeighborPoints(leftBlock, 2);
							com.soldetro.util.TSArrayList rightLower = CollectNeighborPoints(rightBlock, 2);
							keepCrossings = CountCrossings(leftLower, rightLower) + leftAfterCount * rightLower.size() + rightBeforeCount * leftLower.size() + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightLower, leftLower) + rightAfterCount * leftLower.size() + leftBeforeCount * rightLower.size() + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
						}
						else
						{
							com.soldetro.util.TSArrayList leftUpper = CollectNeighborPoints(leftBlock, -2);
							com.soldetro.util.TSArrayList rightUpper = CollectNeighborPoints(rightBlock, -2);
							com.soldetro.util.TSArrayList leftLower = CollectNeighborPoints(leftBlock, 2);
							com.soldetro.util.TSArrayList rightLower = CollectNeighborPoints(rightBlock, 2);
							keepCrossings = CountCrossings(leftUpper, rightUpper) + CountCrossings(leftLower, rightLower) + leftAfterCount * rightLower.size() + rightBeforeCount * leftLower.size() + CountCrossings(rightBefore, leftBefore) + CountCrossings(rightAfter, leftAfter) + leftAfterCount * rightBeforeCount;
							swapCrossings = CountCrossings(rightUpper, leftUpper) + CountCrossings(rightLower, leftLower) + rightAfterCount * leftLower.size() + leftBeforeCount * rightLower.size() + CountCrossings(leftBefore, rightBefore) + CountCrossings(leftAfter, rightAfter) + rightAfterCount * leftBeforeCount;
							keepDistance = MedianDistance(leftUpper, left.GetWeight()) + MedianDistance(rightUpper, right.GetWeight()) + MedianDistance(leftLower, left.GetWeight()) + MedianDistance(rightLower, right.GetWeight());
							swapDistance = MedianDistance(leftUpper, right.GetWeight()) + MedianDistance(rightUpper, left.GetWeight()) + MedianDistance(leftLower, right.GetWeight()) + MedianDistance(rightLower, left.GetWeight());
							object leftPrevious = previousInSequence.@get(left);
							object leftNext = nextInSequence.@get(left);
							object rightPrevious = previousInSequence.@get(right);
							object rightNext = nextInSequence.@get(right);
							keepNeighbors = CountLeftOf(rightUpper, leftPrevious) + CountRightOf(leftUpper, rightPrevious) + CountLeftOf(rightLower, leftNext) + CountRightOf(leftLower, rightNext);
							swapNeighbors = CountRightOf(rightUpper, leftPrevious) + CountLeftOf(leftUpper, rightPrevious) + CountRightOf(rightLower, leftNext) + CountLeftOf(leftLower, rightNext);
						}
						// SwapBlocks receives every total and reports whether it swapped; only a
						// strict crossing reduction sets the result.
						if (SwapBlocks((java.util.List) nodes, k, (java.util.List) leftBlock, (java.util.List) rightBlock, keepCrossings, swapCrossings, keepDistance, swapDistance, keepNeighbors, swapNeighbors))
						{
							swapped = true;
							if (keepCrossings > swapCrossings)
							{
								reduced = true;
							}
						}
					}
				}
			}
			return reduced;
		}

		/// <summary>
		/// Extent of a movable node along the layer: its height or width, by levelDirection, plus
		/// the spacing the options give between two copies of that node.
		/// </summary>
		private double NodeExtent(LayoutNode node)
		{
			if (levelDirection == 0 || levelDirection == 2)
			{
				return node.GetDrawingNode().getLocalHeight() + ((LayoutSpecification) options).GetSpacing().GetNodePairVerticalSpace(node.GetDrawingNode(), node.GetDrawingNode());
			}
			return node.GetDrawingNode().getLocalWidth() + ((LayoutSpecification) options).GetSpacing().GetNodePairHorizontalSpace(node.GetDrawingNode(), node.GetDrawingNode());
		}

		/// <summary>
		/// Mirrors y before measuring, so the target end counts from the opposite side; in the
		/// square example the bottom point now gives 0 and the top gives 0.25.
		/// </summary>
		public virtual double ComputeBoundaryDistanceNegated(com.soldetro.drawing.geometry.TSConstPoint tscp, com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			com.soldetro.drawing.geometry.TSConstPoint.NoOp();
			com.soldetro.drawing.geometry.TSConstPoint point = new com.soldetro.drawing.geometry.TSConstPoint(tscp.getX(), -tscp.getY());
			return ComputeBoundaryDistance(point, tscr);
		}

		/// <summary>
		/// Counts points strictly right of the reference node's weight; a null reference gives 0.
		/// </summary>
		private int CountRightOf(com.soldetro.util.TSArrayList points, object reference)
		{
			int count = 0;
			if (reference != null)
			{
				double position = ((LayoutNode) reference).GetWeight();
				java.util.Iterator iterator = points.iterator();
				while (iterator.hasNext())
				{
					if (((com.soldetro.drawing.geometry.TSPoint) iterator.next()).getX() > position)
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Records every node's current weight as a Double, for PositionDelta and RestorePositions.
		/// </summary>
		private void SavePositions(java.util.Map positions)
		{
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				positions.put(node, new java.lang.Double(node.GetWeight()));
			}
		}

		/// <summary>
		/// Converts a distance to weight units with a floor of 1: 120 over an average size of 40
		/// gives 3, and 20 gives 1.
		/// </summary>
		private double ScaledDistance(double distance)
		{
			return java.lang.Math.max(1.0, distance / averageNodeSize);
		}

		/// <summary>
		/// When every node of an end layer is fixed, collects each node and the nodes reached by
		/// following endpoint nodes inward while they are placed, plus the first one that is not;
		/// otherwise returns null.
		/// </summary>
		private java.util.Set CollectFixedChains(int layer)
		{
			bool allFixed = true;
			com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
			for (int k = 0; k < nodes.size() && allFixed; k++)
			{
				allFixed = ((LayoutNode) nodes.@get(k)).IsFixed();
			}
			if (allFixed)
			{
				int direction;
				if (layer == 0)
				{
					direction = 2;
				}
				else
				{
					direction = -2;
				}
				int size = nodes.size();
				NodeSet chainNodes = new NodeSet(size);
				for (int k = 0; k < size; k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					do
					{
						chainNodes.@add(node);
						node = node.GetEndpointNode(direction);
					}
					while (node.IsPlaced());
					chainNodes.@add(node);
				}
				return chainNodes;
			}
			return null;
		}

		/// <summary>
		/// Runs the grouped or plain swap pass, without the constrained-only restriction.
		/// </summary>
		private void SwapLayer(int layer, int direction)
		{
			if (hasGroupConstraints)
			{
				SwapAdjacentGrouped(layer, direction, false);
			}
			else
			{
				SwapAdjacent(layer, direction, false);
			}
		}

		/// <summary>
		/// A chain middle has exactly one in-edge and one out-edge, with its -2 endpoint on a lower
		/// rank and its 2 endpoint on a higher rank.
		/// </summary>
		private bool IsChainMiddle(LayoutNode node)
		{
			if (node.inEdges().size() == 1 && node.outEdges().size() == 1)
			{
				int rank = node.GetRank();
				int upperRank = node.GetEndpointNode(-2).GetRank();
				int lowerRank = node.GetEndpointNode(2).GetRank();
				return upperRank < rank && rank < lowerRank;
			}
			return false;
		}

		/// <summary>
		/// Puts saved weights back, re-sorts every layer by them and reapplies the global order
		/// constraints.
		/// </summary>
		private void RestorePositions(java.util.Map positions)
		{
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetWeight(((java.lang.Double) positions.@get(node)).doubleValue());
			}
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				SortLayer(layer);
			}
			ApplyOrderConstraints();
		}

		private static int ComputeSign(double value)
		{
			if (value < 0)
			{
				return -1;
			}
			if (value > 0)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Reads the options and keeps only constraints that can bind: slots with nodes on both
		/// sides, and weighted lists, groups and sequences with at least two nodes; other object
		/// kinds are dropped.
		/// </summary>
		private void ReadOptions()
		{
			options = (LayoutOptions4) GetInput();
			strategy = options.GetIterations();
			levelDirection = options.GetLevelDirection();
			constraints = new NodeList();
			java.util.Iterator iterator = options.GetNodeList().iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				if (constraint is NodeSlot)
				{
					NodeSlot slot = (NodeSlot) constraint;
					if (slot.GetLeftNodes().size() > 0 && slot.GetRightNodes().size() > 0)
					{
						constraints.@add(slot);
					}
				}
				if (constraint is WeightedNodeList)
				{
					WeightedNodeList list = (WeightedNodeList) constraint;
					if (list.GetNodes().size() > 1)
					{
						constraints.@add(list);
					}
				}
				if (constraint is FlaggedList)
				{
					FlaggedList group = (FlaggedList) constraint;
					if (group.GetEntries().size() > 1)
					{
						constraints.@add(group);
					}
				}
				if (constraint is NodeSequence)
				{
					NodeSequence sequence = (NodeSequence) constraint;
					if (sequence.GetNodes().size() > 1)
					{
						constraints.@add(sequence);
					}
				}
			}
			layeredGraph = options.GetLayoutRoot();
		}

		/// <summary>
		/// Averages extents over all nodes: fixed nodes use FixedNodeExtent, placed nodes the
		/// default separation, and all others NodeExtent.
		/// </summary>
		private void ComputeAverageNodeSize()
		{
			averageNodeSize = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (node.IsFixed())
				{
					averageNodeSize = averageNodeSize + FixedNodeExtent(node);
				}
				else if (node.IsPlaced())
				{
					averageNodeSize = averageNodeSize + DefaultSpacing();
				}
				else
				{
					averageNodeSize = averageNodeSize + NodeExtent(node);
				}
			}
			averageNodeSize = averageNodeSize / layeredGraph.numberOfNodes();
		}

		/// <summary>
		/// Vertical separation when levelDirection is 0 or 2, horizontal otherwise.
		/// </summary>
		private double DefaultSpacing()
		{
			if (levelDirection == 0 || levelDirection == 2)
			{
				return ((LayoutSpecification) options).GetSpacing().GetVerticalSeparation();
			}
			return ((LayoutSpecification) options).GetSpacing().GetHorizontalSeparation();
		}

		/// <summary>
		/// Sets each edge's source and target port values from its connectors' places on the node
		/// borders, then rebuilds every node's neighbor lists once all ports have values.
		/// </summary>
		private void ComputePortOffsets()
		{
			double minWidth = double.MaxValue;
			double minHeight = double.MaxValue;
			double totalWidth = 0;
			double totalHeight = 0;
			int count = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (!node.IsPlaced())
				{
					com.soldetro.drawing.TSDNode drawingNode = node.GetDrawingNode();
					double width = drawingNode.getLocalWidth();
					double height = drawingNode.getLocalHeight();
					minWidth = java.lang.Math.min(minWidth, width);
					minHeight = java.lang.Math.min(minHeight, height);
					totalWidth = totalWidth + width;
					totalHeight = totalHeight + height;
					count++;
				}
			}
			totalWidth = totalWidth / count;
			totalHeight = totalHeight / count;
			// typicalSize averages the smallest side of any node with the smaller mean side: min
			// width 20, min height 10, mean width 40 and mean height 30 give (10 + 30) / 2 = 20.
			double typicalSize = (java.lang.Math.min(minWidth, minHeight) + java.lang.Math.min(totalWidth, totalHeight)) / 2.0;
			double epsilon = 1.0;
			while (1.0 - epsilon / 2.0 >= 1.0)
			{
				epsilon = epsilon / 2.0;
			}
			if (typicalSize < 100.0 * epsilon)
			{
				typicalSize = 1.0;
			}
			com.soldetro.util.TSHashMap bounds = new com.soldetro.util.TSHashMap(layeredGraph.numberOfNodes());
			java.util.Iterator nodeIterator = layeredGraph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				LayoutNode node = (LayoutNode) nodeIterator.next();
				if (!node.IsPlaced())
				{
					com.soldetro.drawing.TSDNode drawingNode = node.GetDrawingNode();
					double left;
					double bottom;
					double right;
					double top;
					// Directions 3 and 1 use width across and height along; other directions swap
					// the two.
					if (levelDirection == 3 || levelDirection == 1)
					{
						left = -drawingNode.getLocalWidth() / 2.0;
						bottom = -drawingNode.getLocalHeight() / 2.0;
						right = drawingNode.getLocalWidth() / 2.0;
						top = drawingNode.getLocalHeight() / 2.0;
					}
					else
					{
						left = -drawingNode.getLocalHeight() / 2.0;
						bottom = -drawingNode.getLocalWidth() / 2.0;
						right = drawingNode.getLocalHeight() / 2.0;
						top = drawingNode.getLocalWidth() / 2.0;
					}
					// Bounds grow to include every connector offset, and right and top get a small
					// positive floor taken from typicalSize.
					java.util.Iterator connectors = drawingNode.connectors().iterator();
					while (connectors.hasNext())
					{
						com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector) connectors.next();
						double x = GetConnectorOffset(node, connector, levelDirection).getX();
						double y = GetConnectorOffset(node, connector, levelDirection).getY();
						left = java.lang.Math.min(left, x);
						bottom = java.lang.Math.min(bottom, y);
						right = java.lang.Math.max(right, x);
						top = java.lang.Math.max(top, y);
					}
					right = java.lang.Math.max(right, typicalSize / 100.0);
					top = java.lang.Math.max(top, typicalSize / 100.0);
					bounds.put(node, new com.soldetro.drawing.geometry.TSConstRect(left, bottom, right, top));
				}
			}
			nodeIterator = layeredGraph.edges().iterator();
			while (nodeIterator.hasNext())
			{
				PortedEdge edge = (PortedEdge) nodeIterator.next();
				com.soldetro.drawing.TSDEdge drawingEdge = edge.DrawingEdge();
				LayoutNode source = (LayoutNode) edge.getSourceNode();
				LayoutNode target = (LayoutNode) edge.getTargetNode();
				double distance = 0;
				com.soldetro.drawing.TSConnector connector;
				// Nodes that are placed get port value 0; for a marked edge the layout source
				// reads the drawing edge's target connector, and the layout target reads its
				// source connector.
				if (!source.IsPlaced())
				{
					if (edge.IsMarked())
					{
						connector = drawingEdge.getTargetConnector();
					}
					else
					{
						connector = drawingEdge.getSourceConnector();
					}
					distance = ComputeBoundaryDistance(GetConnectorOffset(source, connector, levelDirection), (com.soldetro.drawing.geometry.TSConstRect) bounds.@get(source));
				}
				edge.SourcePort().SetX(distance);
				edge.SourcePort().SetOwner(source);
				distance = 0;
				if (!target.IsPlaced())
				{
					if (edge.IsMarked())
					{
						connector = drawingEdge.getSourceConnector();
					}
					else
					{
						connector = drawingEdge.getTargetConnector();
					}
					// Target ports use the mirrored measure, so the two ends of an edge count from
					// opposite sides.
					distance = ComputeBoundaryDistanceNegated(GetConnectorOffset(target, connector, levelDirection), (com.soldetro.drawing.geometry.TSConstRect) bounds.@get(target));
				}
				edge.TargetPort().SetX(distance);
				edge.TargetPort().SetOwner(target);
			}
			nodeIterator = layeredGraph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				LayoutNode node = (LayoutNode) nodeIterator.next();
				// Neighbor edge lists are refreshed before neighbor lists for each node.
				node.UpdateNeighborEdgeLists();
				node.UpdateNeighborLists();
			}
		}

		/// <summary>
		/// Builds an initial order by placing whole components: adds temporary constraints for
		/// group members, inactive nodes and locked or hidden nodes, lays out a component graph,
		/// reads each node's x back as its weight and restores the kept state.
		/// </summary>
		private void PlaceInitialOrder()
		{
			// The kept constraint list, orderer and layer indices are saved and restored at the
			// end, while the working copies absorb temporary constraints.
			java.util.List savedConstraints = constraints;
			LayerOrderer savedOrderer = globalOrderer;
			java.util.List savedLayerIndices = constrainedLayerIndices;
			globalOrderer = BuildWorkingOrderer();
			constraints = new NodeList((java.util.Collection) savedConstraints);
			NodeSet layerIndices = new NodeSet((java.util.Collection) constrainedLayerIndices);
			java.util.Iterator iterator = groupConstraints.iterator();
			while (iterator.hasNext())
			{
				FlaggedList group = (FlaggedList) iterator.next();
				java.util.List entries = group.GetEntries();
				com.soldetro.util.TSHashMap byRank = new com.soldetro.util.TSHashMap();
				java.util.Iterator entryIterator = entries.iterator();
				while (entryIterator.hasNext())
				{
					LayoutNode node = (LayoutNode) entryIterator.next();
					// Inactive group members are activated and recorded so FinalSwapPass can undo
					// it; per rank they are collected for a weighted list.
					if (!node.IsActive())
					{
						java.lang.Integer key = new java.lang.Integer(node.GetRank());
						java.util.List rankNodes = (java.util.List) byRank.@get(key);
						if (rankNodes == null)
						{
							rankNodes = new com.soldetro.util.TSArrayList(10);
							byRank.put(key, rankNodes);
						}
						rankNodes.@add(node);
						node.SetActive(true);
						activatedNodes.@add(node);
					}
				}
				entryIterator = byRank.keySet().iterator();
				while (entryIterator.hasNext())
				{
					object key = entryIterator.next();
					java.util.List rankNodes = (java.util.List) byRank.@get(key);
					if (rankNodes.size() > 1)
					{
						com.soldetro.util.TSSort.sort(rankNodes, positionComparator);
						WeightedNodeList list = new WeightedNodeList();
						list.SetNodes(rankNodes);
						list.SetWeight(1.0);
						constraints.@add(list);
						((NodeGroupReducer) globalOrderer).ProcessItemWithFlag(list, true);
						// These lists also go into the kept list and the kept orderer, so they
						// outlive this method; savedConstraints is the same list object the field
						// held.
						savedConstraints.@add(list);
						((NodeGroupReducer) savedOrderer).ProcessItemWithFlag(list, true);
						layerIndices.@add(key);
					}
				}
			}
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				// Two or more inactive nodes in a layer become a weighted list with weight 1, in
				// the working state only.
				WeightedNodeList inactiveList = new WeightedNodeList();
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					if (!node.IsActive())
					{
						inactiveList.AddNode(node);
					}
				}
				if (inactiveList.GetNodes().size() > 1)
				{
					inactiveList.SetWeight(1.0);
					constraints.@add(inactiveList);
					((NodeGroupReducer) globalOrderer).ProcessItemWithFlag(inactiveList, true);
					layerIndices.@add(new java.lang.Integer(layer));
				}
				LayoutNode locked = null;
				LayoutNode hidden = null;
				for (int k = 0; k < nodes.size(); k++)
				{
					LayoutNode node = (LayoutNode) nodes.@get(k);
					if (node.IsLocked())
					{
						locked = node;
					}
					if (node.IsHidden())
					{
						hidden = node;
					}
				}
				// A locked node is kept before the other nodes and a hidden node after them by
				// slots of position 1; with no other nodes, one slot puts the locked node before
				// the hidden one.
				if (locked != null || hidden != null)
				{
					NodeList others = new NodeList();
					for (int k = 0; k < nodes.size(); k++)
					{
						LayoutNode node = (LayoutNode) nodes.@get(k);
						if (!node.IsLocked() && !node.IsHidden())
						{
							others.@add(node);
						}
					}
					if (others.size() == 0 && locked != null && hidden != null)
					{
						NodeSlot slot = new NodeSlot();
						slot.AddLeftNode(locked);
						slot.AddRightNode(hidden);
						slot.SetPosition(1.0);
						constraints.@add(slot);
						((NodeGroupReducer) globalOrderer).ProcessItemWithFlag(slot, true);
						layerIndices.@add(new java.lang.Integer(layer));
					}
					else if (others.size() > 0)
					{
						if (locked != null)
						{
							NodeSlot slot = new NodeSlot();
							slot.AddLeftNode(locked);
							slot.SetRightNodes(others);
							slot.SetPosition(1.0);
							constraints.@add(slot);
							((NodeGroupReducer) globalOrderer).ProcessItemWithFlag(slot, true);
							layerIndices.@add(new java.lang.Integer(layer));
						}
						if (hidden != null)
						{
							NodeSlot slot = new NodeSlot();
							slot.SetLeftNodes(others);
							slot.AddRightNode(hidden);
							slot.SetPosition(1.0);
							constraints.@add(slot);
							((NodeGroupReducer) globalOrderer).ProcessItemWithFlag(slot, true);
							layerIndices.@add(new java.lang.Integer(layer));
						}
					}
				}
			}
			// The new index list follows the set's iteration order, and ApplyOrderConstraints
			// reads it in that same order for taking and putting back layers.
			constrainedLayerIndices = new NodeList((java.util.Collection) layerIndices);
			com.soldetro.util.TSArrayList components = new com.soldetro.util.TSArrayList(10);
			// CollectComponents must run after activeNodes exists, since it removes marked cycle
			// nodes from it.
			CollectComponents(components);
			com.soldetro.drawing.TSDGraphManager manager = new com.soldetro.drawing.TSDGraphManager();
			com.soldetro.drawing.TSDGraph anchorGraph = manager.getAnchorGraph();
			anchorGraph.setGeometryChangeNotified(false);
			((com.soldetro.util.events.TSBaseEventManager) manager.getEventManager()).setFireEvents(false);
			manager.setBoundsUpdatingEnabled(false);
			BuildComponentGraph(anchorGraph, components);
			PlaceComponents(anchorGraph);
			ReadComponentPositions();
			constraints = savedConstraints;
			globalOrderer = savedOrderer;
			constrainedLayerIndices = savedLayerIndices;
		}

		/// <summary>
		/// A separate global orderer with the same content that BuildOrderers gives it, so
		/// temporary constraints can be added without touching the kept one.
		/// </summary>
		private LayerOrderer BuildWorkingOrderer()
		{
			// Unlike BuildOrderers, every rank is scanned rather than only each group's span,
			// using the current layer orders.
			LayerOrderer orderer = new LevelIndexKey();
			java.util.Iterator iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				if (!(constraint is FlaggedList))
				{
					orderer.ProcessItem(constraint);
				}
			}
			iterator = groupConstraints.iterator();
			while (iterator.hasNext())
			{
				object constraint = iterator.next();
				for (int rank = 0; rank < layeredGraph.GetLayerCount(); rank++)
				{
					com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList(10);
					com.soldetro.util.TSArrayList layerNodes = layeredGraph.GetLayer(rank);
					for (int k = 0; k < layerNodes.size(); k++)
					{
						if (nodeGroups.@get(layerNodes.@get(k)) == constraint)
						{
							members.@add(layerNodes.@get(k));
						}
					}
					if (members.size() > 1)
					{
						FlaggedList layerGroup = new FlaggedList();
						layerGroup.SetEntries(members);
						orderer.ProcessItem(layerGroup);
					}
				}
			}
			return orderer;
		}

		/// <summary>
		/// Takes each node's weight from the center x of the anchor node held as its user object,
		/// re-sorts the layers and reapplies the global order constraints.
		/// </summary>
		private void ReadComponentPositions()
		{
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetWeight(((com.soldetro.drawing.TSDNode) node.getUserObject()).getLocalCenterX());
			}
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				SortLayer(layer);
			}
			ApplyOrderConstraints();
		}

		/// <summary>
		/// Runs barycenter sweeps down and up the layers, followed by RefineOrder each time. The
		/// pass count is 1 + ln(1 + ln(1 + active nodes)), so 100 active nodes give about 2.7 and
		/// three passes.
		/// </summary>
		private void BarycenterSweeps()
		{
			int layerCount = layeredGraph.GetLayerCount();
			int activeCount = 0;
			int sourceCount = 0;
			int sinkCount = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (activeNodes.contains(node))
				{
					activeCount++;
				}
				if (node.CountNeighbors(-2) == 0)
				{
					sourceCount++;
				}
				if (node.CountNeighbors(2) == 0)
				{
					sinkCount++;
				}
			}
			double passes = 1.0 + java.lang.Math.log(1.0 + java.lang.Math.log((double) (1 + activeCount)));
			for (int pass = 0; pass < passes; pass++)
			{
				// When sources are not more than sinks, the sweep toward upper neighbors runs
				// first; otherwise it runs after the upward sweep.
				if (sourceCount <= sinkCount)
				{
					for (int layer = 0; layer < layerCount; layer++)
					{
						BarycenterLayer(layer, -2);
					}
				}
				for (int layer = layerCount - 1; layer > -1; layer--)
				{
					BarycenterLayer(layer, 2);
				}
				if (sourceCount > sinkCount)
				{
					for (int layer = 0; layer < layerCount; layer++)
					{
						BarycenterLayer(layer, -2);
					}
				}
				RefineOrder();
			}
		}

		/// <summary>
		/// Repeats weighted barycenter sweeps, keeps the positions with the lowest group deviation,
		/// ties broken by crossings, and stops after enough worse or stable iterations; the best
		/// positions are restored at the end.
		/// </summary>
		private void WeightedBarycenterIterations()
		{
			spacingSolver = new ConstraintSolver5();
			int nodeCount = layeredGraph.numberOfNodes();
			int layerCount = layeredGraph.GetLayerCount();
			int activeCount = 0;
			int boundaryCount = 0;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				if (node.IsActive())
				{
					activeCount++;
				}
				if (node.CountNeighbors(-2) == 0 || node.CountNeighbors(2) == 0)
				{
					boundaryCount++;
				}
			}
			// With no active node nothing moves and no positions are restored.
			if (activeCount != 0)
			{
				int activeLayerCount = 0;
				for (int layer = 0; layer < layerCount; layer++)
				{
					bool hasActive = false;
					com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
					for (int k = 0; k < nodes.size() && !hasActive; k++)
					{
						LayoutNode node = (LayoutNode) nodes.@get(k);
						if (node.IsActive())
						{
							hasActive = true;
						}
					}
					if (hasActive)
					{
						activeLayerCount++;
					}
				}
				// Integer division: 10 nodes with 4 boundary nodes give an exponent of 2.
				double exponent = nodeCount / boundaryCount;
				int edgeCount = layeredGraph.numberOfEdges();
				double[] lowerPositions = new double[edgeCount];
				double[] upperPositions = new double[edgeCount];
				int[] crossCount = new int[edgeCount];
				int bestCrossings = CountAllCrossings(lowerPositions, upperPositions, crossCount);
				double bestDeviation = GroupDeviation();
				com.soldetro.util.TSHashMap bestPositions = new com.soldetro.util.TSHashMap(nodeCount);
				SavePositions(bestPositions);
				int lastCrossings = bestCrossings;
				int worseCount = 0;
				com.soldetro.util.TSHashMap lastPositions = new com.soldetro.util.TSHashMap(nodeCount);
				SavePositions(lastPositions);
				int stableCount = 0;
				// Iterations are active nodes per active layer in integer division: 30 active
				// nodes over 4 layers give 7.
				int iterations = activeCount / activeLayerCount;
				int widestLayer = 0;
				int widestSize = 0;
				// Checks layers from both ends toward the middle, and later ties win, so equal
				// widths favour the central layer from the lower half: four layers of size 3 pick
				// layer 2.
				for (int k = 0; k <= (layerCount - 1) / 2; k++)
				{
					int size = layeredGraph.GetLayer(k).size();
					if (widestSize <= size)
					{
						widestSize = size;
						widestLayer = k;
					}
					size = layeredGraph.GetLayer(layerCount - 1 - k).size();
					if (widestSize <= size)
					{
						widestSize = size;
						widestLayer = layerCount - 1 - k;
					}
				}
				bool done = false;
				for (int iteration = 0; iteration < iterations && !done; iteration++)
				{
					CompactGroups();
					for (int layer = 0; layer < layerCount; layer++)
					{
						// The downward factor shrinks with depth: with 4 layers, layer 0 gets 1
						// and layer 2 gets 0.5 to the exponent.
						double factor = java.lang.Math.pow(1.0 - (double) layer / (double) layerCount, exponent);
						WeightedBarycenterLayer(layer, -1, factor);
					}
					CompactGroups();
					for (int layer = layerCount - 1; layer > -1; layer--)
					{
						double factor = java.lang.Math.pow((double) (layer + 1) / (double) layerCount, exponent);
						WeightedBarycenterLayer(layer, 1, factor);
					}
					CompactGroups();
					for (int layer = widestLayer; layer < layerCount; layer++)
					{
						// The last sweep starts at the widest layer with factor 1 and shrinks
						// toward the last layer.
						double factor = java.lang.Math.pow((double) (layerCount - layer) / (double) (layerCount - widestLayer), exponent);
						WeightedBarycenterLayer(layer, -1, factor);
					}
					RefineOrder();
					NormalizePositions();
					int crossings = CountAllCrossings(lowerPositions, upperPositions, crossCount);
					double deviation = GroupDeviation();
					// Lower deviation wins; at equal deviation, equal or fewer crossings also win,
					// so later equal results replace earlier ones.
					if (deviation < bestDeviation || (deviation == bestDeviation && crossings <= bestCrossings))
					{
						bestDeviation = deviation;
						bestCrossings = crossings;
						SavePositions(bestPositions);
					}
					// A rise in crossings counts toward three total, not consecutive, worse
					// iterations; otherwise a total move under 0.5 counts toward three stable
					// ones; only other iterations update the comparison point.
					if (iteration > 0 && crossings > lastCrossings)
					{
						worseCount++;
						if (worseCount == 3)
						{
							done = true;
						}
					}
					else if (iteration > 0 && PositionDelta(lastPositions) < 0.5)
					{
						stableCount++;
						if (stableCount == 3)
						{
							done = true;
						}
					}
					else
					{
						lastCrossings = crossings;
						SavePositions(lastPositions);
					}
				}
				RestorePositions(bestPositions);
			}
			Trace("At the end of barycentric");
		}

		/// <summary>
		/// Re-spaces each run of adjacent nodes of the same group at unit distance, centered on the
		/// midpoint of the run's first and last weights. Weights 2, 3 and 8 give 4, 5 and 6,
		/// keeping the midpoint 5.
		/// </summary>
		private void CompactGroups()
		{
			for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
			{
				com.soldetro.util.TSArrayList nodes = layeredGraph.GetLayer(layer);
				int index = 0;
				int size = nodes.size();
				java.util.Iterator iterator = nodes.iterator();
				while (index < size)
				{
					while (iterator.hasNext() && nodeGroups.@get(iterator.next()) == null)
					{
						index++;
					}
					if (index < size)
					{
						object group = nodeGroups.@get(nodes.@get(index));
						if (group != null)
						{
							int end = index + 1;
							while (end < size && nodeGroups.@get(nodes.@get(end)) == group)
							{
								end++;
							}
							double first = ((LayoutNode) nodes.@get(index)).GetWeight();
							double last = ((LayoutNode) nodes.@get(end - 1)).GetWeight();
							double position = first + (last - first - (end - index - 1)) / 2.0;
							for (int k = index; k < end; k++)
							{
								((LayoutNode) nodes.@get(k)).SetWeight(position);
								position = position + 1.0;
							}
							index = end;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sums squared distances of each group member from its group's mean, where the mean
		/// divides the accumulated sum by the current entry count.
		/// </summary>
		private double GroupDeviation()
		{
			double deviation = 0;
			java.util.Iterator iterator = groupPositionSums.keySet().iterator();
			while (iterator.hasNext())
			{
				FlaggedList group = (FlaggedList) iterator.next();
				double mean = ((java.lang.Double) groupPositionSums.@get(group)).doubleValue() / group.GetEntries().size();
				java.util.Iterator entries = group.GetEntries().iterator();
				while (entries.hasNext())
				{
					LayoutNode node = (LayoutNode) entries.next();
					double position = node.GetWeight();
					deviation = deviation + (mean - position) * (mean - position);
				}
			}
			return deviation;
		}

		/// <summary>
		/// Shifts all weights so the smallest becomes 0.
		/// </summary>
		private void NormalizePositions()
		{
			double minPosition = double.MaxValue;
			java.util.Iterator iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				minPosition = java.lang.Math.min(minPosition, node.GetWeight());
			}
			iterator = layeredGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode node = (LayoutNode) iterator.next();
				node.SetWeight(node.GetWeight() - minPosition);
			}
		}

		/// <summary>
		/// One pass of swap sweeps down with direction -1 and up with direction 1, each layer
		/// followed by its constraints and spreading, then RefineOrder.
		/// </summary>
		private void SwapSweeps()
		{
			int layerCount = layeredGraph.GetLayerCount();
			int passes = 1;
			for (int pass = 0; pass < passes; pass++)
			{
				for (int layer = 0; layer < layerCount; layer++)
				{
					SwapLayer(layer, -1);
					ApplyLayerConstraints(layer);
					SpreadLayer(layer, 1.0);
				}
				for (int layer = layerCount - 1; layer > -1; layer--)
				{
					SwapLayer(layer, 1);
					ApplyLayerConstraints(layer);
					SpreadLayer(layer, 1.0);
				}
				RefineOrder();
			}
		}

		/// <summary>
		/// Reapplies the global order, solves constrained positions, runs two-sided swaps over all
		/// layers down and then up with layer constraints after each, and reapplies the global
		/// order at the end.
		/// </summary>
		private void RefineOrder()
		{
			int layerCount = layeredGraph.GetLayerCount();
			ApplyOrderConstraints();
			SolveConstrainedPositions(1.0);
			for (int layer = 0; layer < layerCount; layer++)
			{
				SwapLayer(layer, 3);
				ApplyLayerConstraints(layer);
			}
			for (int layer = layerCount - 1; layer > -1; layer--)
			{
				SwapLayer(layer, 3);
				ApplyLayerConstraints(layer);
			}
			ApplyOrderConstraints();
		}

		/// <summary>
		/// Each comparator is given this layout instance; the group maps and the activation list
		/// are created once here.
		/// </summary>
		public SugiyamaLayout()
		{
			positionComparator = new ValueOrderComparer(this);
			pointComparator = new PointXComparer(this);
			directionalComparator = new NodeXComparator(this);
			componentComparator = new NodeDistanceComparer(this);
			groupPositionSums = new com.soldetro.util.TSHashMap();
			groupPositionCounts = new com.soldetro.util.TSHashMap();
			activatedNodes = new NodeList();
			primaryFlag = true;
			secondaryFlag = false;
		}

		/// <summary>
		/// Does nothing for graphs with at most one node. The setup order matters: options come
		/// first, ports before any crossing count, constrained-node marking before ExtendGroups,
		/// and both before FindConstrainedLayers and BuildOrderers.
		/// </summary>
		protected internal override void ExecuteLayout()
		{
			if (GetGraph().numberOfNodes() > 1)
			{
				ReadOptions();
				ComputeAverageNodeSize();
				ComputePortOffsets();
				BuildSequenceNeighbors();
				MarkConstrainedNodes();
				ExtendGroups();
				FindConstrainedLayers();
				BuildOrderers();
				PrintLayers();
				// Strategy 1 adds weighted iterations, chain untangling and a final swap pass; 2
				// and 3 use swap sweeps and untangling, 3 starting from a local order; 4 only sets
				// the local order; every other value sets the full initial order.
				if (strategy == 1)
				{
					InitializeOrder(false);
					WeightedBarycenterIterations();
					UntangleChains();
					FinalSwapPass();
				}
				else if (strategy == 2)
				{
					InitializeOrder(false);
					SwapSweeps();
					UntangleChains();
				}
				else if (strategy == 3)
				{
					InitializeOrder(true);
					SwapSweeps();
					UntangleChains();
				}
				else if (strategy == 4)
				{
					InitializeOrder(true);
				}
				else
				{
					InitializeOrder(false);
				}
				// Fixed-layer alignment runs after every strategy.
				AlignFixedLayers();
			}
		}

		/// <summary>
		/// Returns the result stored by PlaceComponents for the given layout.
		/// </summary>
		internal static NodeIndexMap2 GetLayoutResult(SugiyamaLayout layout)
		{
			return layout.layoutResult;
		}

		/// <summary>
		/// Orderer that keys each node by its rank.
		/// </summary>
		internal class LevelIndexKey : LayerOrderer
		{
			public static void InitializeStatics2()
			{
			}

			public LevelIndexKey()
			{
			}

			internal override int ComputeNodeKey(com.soldetro.graph.TSNode node)
			{
				return ((LayoutNode) node).GetRank();
			}

			/// <summary>
			/// Runs LayerOrderer's static setup before this class is first used.
			/// </summary>
			static LevelIndexKey()
			{
				LayerOrderer.InitializeStatics();
			}
		}
	}
}
