/*
 * Collects leaf nodes, precedence constraints and position-keyed member groups for one hierarchy
 * node, then turns them into an ordered list of children with depths. Prepare must run first: it
 * copies the nodes into the children list, merges each batch of group entries that share a
 * position into composite nodes, and resets every child. Solve then refreshes the children, folds
 * unconstrained look-alike children into edge groups, derives depths from sorted port placements,
 * pushes constraint targets below their sources and renumbers the children. The children list, the
 * constraints and lastChildCount are shared state that these steps read and rewrite in place.
 */
namespace com.soldetro.common
{
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using TSNode = com.soldetro.graph.TSNode;
	using TSArrayList = com.soldetro.util.TSArrayList;
	using TSHashMap = com.soldetro.util.TSHashMap;
	using TSNoDuplicateList = com.soldetro.util.TSNoDuplicateList;
	using TSSort = com.soldetro.util.TSSort;
	using Comparator = global::java.util.Comparator;
	using Iterator = global::java.util.Iterator;
	using List = global::java.util.List;

	/// <summary>
	/// Arranges the child nodes of a hierarchy node in ranked order, honoring
	/// the precedence constraints and the groups that were registered.
	/// </summary>
	public sealed class ConstraintLayout2 : HierarchyNode
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void EnsureLoaded() { }

		/// <summary>
		/// Together with weight, decides which nodes MatchesWeightAndOwner counts as belonging to
		/// this layout; GetGroup returns it.
		/// </summary>
		private readonly Orientation orientation;

		private readonly double weight;

		/// <summary>
		/// Nodes handed in through AddNode, kept as given; Prepare copies them into children and
		/// AssignPositions sorts this list in place.
		/// </summary>
		private readonly List nodes;

		/// <summary>
		/// Working list of this layout's children; null until Prepare runs, then rewritten by
		/// merges, grouping, ExpandGroup and the depth sorts.
		/// </summary>
		private List children;

		/// <summary>
		/// Size of children when the constraint ends were last lifted; UpdateConstraintEndpoints
		/// redoes the lifting only when the current size differs.
		/// </summary>
		private int lastChildCount;

		/// <summary>
		/// Precedence constraints from AddConstraint; their ends are later replaced by children of
		/// this layout, and constraints whose ends meet are removed.
		/// </summary>
		private readonly EdgeList constraints;

		/// <summary>
		/// GroupEntry objects from AddGroup, consumed by Prepare.
		/// </summary>
		private readonly List groups;

		/// <summary>
		/// The four comparators are built once in the static constructor and shared by all
		/// instances.
		/// </summary>
		private static readonly Comparator groupComparer;

		private static readonly Comparator constraintComparer;

		private static readonly Comparator headComparer;

		private static readonly Comparator tailComparer;

		/// <summary>
		/// Starts with empty node, constraint and group lists; children stays null until Prepare.
		/// </summary>
		public ConstraintLayout2(Orientation orientation, double weight)
		{
			nodes = new NodeList();
			constraints = new NodeList();
			groups = new TSArrayList();
			this.orientation = orientation;
			this.weight = weight;
		}

		static ConstraintLayout2()
		{
			groupComparer = new GroupOrderComparer();
			constraintComparer = new PointOrderComparer();
			headComparer = new SegmentOrderComparer2();
			tailComparer = new ReverseSegmentComparer();
		}

		/// <summary>
		/// Returns whether the given node has the weight and the orientation of
		/// this layout.
		/// </summary>
		public bool MatchesWeightAndOwner(BinaryNode node)
		{
			// Weight is compared with exact double equality, so a node matches only if its weight
			// is the identical value.
			return weight == node.GetWeight() && orientation == node.GetGroup();
		}

		public bool BothInside(BinaryNode first, BinaryNode second)
		{
			return MatchesWeightAndOwner(first) && MatchesWeightAndOwner(second);
		}

		public bool SidesDiffer(BinaryNode first, BinaryNode second)
		{
			// True when exactly one of the two nodes belongs to this layout, like an exclusive or.
			return MatchesWeightAndOwner(first) != MatchesWeightAndOwner(second);
		}

		internal void AddNode(BinaryNode node)
		{
			// The parent is set as the node is listed, so IsDescendant's walk up the parents from
			// this node reaches this layout.
			node.SetParent(this);
			nodes.add(node);
		}

		internal void AddConstraint(BinaryNode source, BinaryNode target)
		{
			// Reference comparison: a constraint from a node to itself is dropped.
			if (source != target)
			{
				constraints.add(new EdgeConstraint(source, target));
			}
		}

		public void AddGroup(List members, int position)
		{
			// Entries with equal position are merged together later in Prepare; the member list is
			// stored, not copied.
			groups.add(new GroupEntry(members, position));
		}

		/// <summary>
		/// Orders the children by depth.
		/// </summary>
		public void Solve()
		{
			// Children must have been built by Prepare; each is refreshed before grouping reads
			// its state.
			Iterator iter = children.iterator();

			while (iter.hasNext())
			{
				((LinkedEdge) iter.next()).Refresh();
			}

			// Grouping needs at least two children to find anything alike.
			if (children.size() > 1)
			{
				GroupEquivalentChildren();
			}

			// Checked again because grouping can fold every child into one edge group, leaving a
			// single child, which then gets depth 1.
			if (children.size() > 1)
			{
				NormalizeDepths();
				AssignChildDepths();
			}
			else
			{
				((LayoutNode3) children.get(0)).SetDepth(1);
			}
		}

		/// <summary>
		/// Builds the list of children and merges the registered groups.
		/// </summary>
		public void Prepare()
		{
			// The copy drops duplicate nodes; lastChildCount records this starting size so the
			// first UpdateConstraintEndpoints call after merging notices the change.
			children = new TSNoDuplicateList(nodes);
			lastChildCount = children.size();

			Iterator iter;

			if (groups.size() > 0)
			{
				// Sorting makes entries with equal position adjacent, so one pass can cut them
				// into batches; for positions 1, 1, 2 the batches are the first two entries, then
				// the third.
				TSSort.sort(groups, groupComparer);

				iter = groups.iterator();

				GroupEntry entry = (GroupEntry) iter.next();
				int position = entry.GetPosition();

				List batch = new NodeList();
				batch.add(entry);

				while (iter.hasNext())
				{
					entry = (GroupEntry) iter.next();

					if (entry.GetPosition() != position)
					{
						ProcessGroups(batch);

						batch = new NodeList();
						position = entry.GetPosition();
					}

					batch.add(entry);
				}

				// The last batch is never followed by a change of position, so it is processed
				// here.
				ProcessGroups(batch);
			}

			// Every child, merged or not, is reset after merging.
			iter = children.iterator();

			while (iter.hasNext())
			{
				LinkedEdge child = (LinkedEdge) iter.next();

				child.Reset();
			}
		}

		/// <summary>
		/// Adds the edge groups among the children to the given list.
		/// </summary>
		public void CollectGroups(List result)
		{
			Iterator iter = children.iterator();

			while (iter.hasNext())
			{
				LayoutNode3 child = (LayoutNode3) iter.next();

				// Only edge groups are added; other children are skipped and the children list is
				// not changed.
				if (child is EdgeGroup)
				{
					result.add(child);
				}
			}
		}

		/// <summary>
		/// Replaces the given group by its items.
		/// </summary>
		internal List ExpandGroup(EdgeGroup group, bool reversed)
		{
			List items;

			// Either call may return null, which leaves the group in children unchanged and is
			// passed back to the caller.
			if (reversed)
			{
				items = group.ReindexReversed();
			}
			else
			{
				items = group.GroupEqualItems();
			}

			if (items != null)
			{
				// The group's place is taken by its items, appended at the end of children; the
				// group is then emptied and each item is reparented to this layout.
				children.remove(group);
				children.addAll(items);

				group.ClearItems();

				Iterator iter = items.iterator();

				while (iter.hasNext())
				{
					LayoutNode3 item = (LayoutNode3) iter.next();

					item.SetParent(this);
				}
			}

			return items;
		}

		/// <summary>
		/// Assigns consecutive positions to the nodes, starting at the given one.
		/// </summary>
		/// <returns> The position after the last assigned one. </returns>
		public int AssignPositions(int position)
		{
			// Sorts the pending node list itself, not the children, so the list returned by
			// GetPendingNodes is reordered too.
			TSSort.sort(nodes, HierarchyNode.TreeOrder);

			Iterator iter = nodes.iterator();

			while (iter.hasNext())
			{
				BinaryNode node = (BinaryNode) iter.next();

				// The order goes to each node's source; starting at 5 with three nodes, they get
				// 5, 6 and 7, and 8 is returned.
				node.GetSource().SetOrder(position);

				position++;
			}

			return position;
		}

		/// <summary>
		/// Whether both ends of every constraint are nodes of this layout.
		/// </summary>
		public bool AllNodesConstrained()
		{
			// A set gives fast membership tests; the loop stops at the first constraint end that
			// is not a listed node, and with no constraints the result is true.
			NodeSet members = new NodeSet(nodes);

			bool contained = true;

			Iterator iter = constraints.iterator();

			while (iter.hasNext() && contained)
			{
				EdgeConstraint constraint = (EdgeConstraint) iter.next();

				contained &= members.contains(constraint.GetSource());
				contained &= members.contains(constraint.GetTarget());
			}

			return contained;
		}

		/// <summary>
		/// Both overrides return the values given to the constructor.
		/// </summary>
		protected internal sealed override double GetWeight()
		{
			return weight;
		}

		protected internal sealed override Orientation GetGroup()
		{
			return orientation;
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers see the sort done by AssignPositions.
		/// </summary>
		public List GetPendingNodes()
		{
			return nodes;
		}

		/// <summary>
		/// Builds the placement of one child from its index and rank, then flips each flag when the
		/// matching bounds node lies inside this layout.
		/// </summary>
		private PortPlacement CreatePortPlacement(LayoutNode3 child)
		{
			// index and rank are matched against -1, 0 and 1 to pick two 0/1 flags; index -1 with
			// rank 0 gives 1 and 1, index 1 with rank 1 gives 0 and 0, equal values other than -1
			// and 1 give 1 and 0, and unequal values with no -1 or 1 give 0 and 0.
			int index = child.GetIndex();
			int rank = child.GetRank();
			int first, second;

			if (index == rank)
			{
				if (index == -1)
				{
					first = 1;
					second = 1;
				}
				else if (index == 1)
				{
					first = 0;
					second = 0;
				}
				else
				{
					first = 1;
					second = 0;
				}
			}
			else if (index == -1)
			{
				first = 1;

				if (rank == 0)
				{
					second = 1;
				}
				else
				{
					second = 0;
				}
			}
			else if (index == 1)
			{
				first = 0;

				if (rank == 0)
				{
					second = 0;
				}
				else
				{
					second = 1;
				}
			}
			else if (rank == 1)
			{
				second = 0;

				if (index == 0)
				{
					first = 0;
				}
				else
				{
					first = 1;
				}
			}
			else if (rank == -1)
			{
				second = 1;

				if (index == 0)
				{
					first = 1;
				}
				else
				{
					first = 0;
				}
			}
			else
			{
				first = 0;
				second = 0;
			}

			if (IsDescendant((LayoutNode3) child.GetBoundsX()))
			{
				first = NodeCoordinates.Invert(first);
			}

			if (IsDescendant((LayoutNode3) child.GetBoundsY()))
			{
				second = NodeCoordinates.Invert(second);
			}

			PortPlacement placement = new PortPlacement(this);
			placement.SetFirstFlag(first);
			placement.SetSecondFlag(second);
			// The child is stored so AdjustDepths can write the computed depth back to it.
			placement.node = child;

			return placement;
		}

		/// <summary>
		/// Returns whether this layout is an ancestor of the given node.
		/// </summary>
		private bool IsDescendant(LayoutNode3 node)
		{
			// Walks parents until it meets this layout or runs out; a node equal to this layout
			// itself counts as inside.
			HierarchyNode current = node;

			while (current != null && current != this)
			{
				current = current.GetParent();
			}

			return current == this;
		}

		/// <summary>
		/// Merges the members of the group entries that share a position.
		/// </summary>
		private void ProcessGroups(List entries)
		{
			// Several entries at one position need ranking; a single entry just has its members
			// lifted to children of this layout and merged.
			if (entries.size() > 1)
			{
				RankGroups(entries);
			}
			else
			{
				GroupEntry entry = (GroupEntry) entries.get(0);

				TSArrayList members = new TSArrayList(entry.GetMembers().size());
				Iterator iter = entry.GetMembers().iterator();

				while (iter.hasNext())
				{
					LinkedEdge member = (LinkedEdge) iter.next();

					member = (LinkedEdge) member.FindNextAlongPath(this);

					members.add(member);
				}

				MergeIntoComposite(members);
			}
		}

		/// <summary>
		/// Ranks the members of several group entries and merges each rank.
		/// </summary>
		private void RankGroups(List entries)
		{
			// Each entry's members, lifted to children of this layout, become a chain of edges
			// from each member to the next, and a child seen in several entries maps to one graph
			// node; entries [a, b, c] and [d, e] give five nodes and edges a-b, b-c, d-e.
			PrinoVan graph = new PrinoVan();

			// The map holds both directions, child to graph node and graph node to child, so one
			// table serves the lookup while building and the lookup back afterwards.
			TSHashMap mapping = new TSHashMap(entries.size() * 2);

			Iterator entryIter = entries.iterator();

			while (entryIter.hasNext())
			{
				GroupEntry entry = (GroupEntry) entryIter.next();

				LinkedEdge previous = null;
				Iterator memberIter = entry.GetMembers().iterator();

				while (memberIter.hasNext())
				{
					LinkedEdge member = (LinkedEdge) memberIter.next();

					member = (LinkedEdge) member.FindNextAlongPath(this);

					// Nodes are created only for pairs, so an entry with a single member adds
					// nothing to the graph.
					if (previous != null)
					{
						TSNode previousNode = (TSNode) mapping.get(previous);

						if (previousNode == null)
						{
							previousNode = graph.addNode();

							mapping.put(previousNode, previous);
							mapping.put(previous, previousNode);
						}

						TSNode memberNode = (TSNode) mapping.get(member);

						if (memberNode == null)
						{
							memberNode = graph.addNode();

							mapping.put(memberNode, member);
							mapping.put(member, memberNode);
						}

						graph.addEdge(previousNode, memberNode);
					}

					previous = member;
				}
			}

			// The first pipeline yields the node order used below, so members within each bucket
			// follow it.
			LayoutPipeline2 orderPipeline = new LayoutPipeline2();

			GraphNodeSource source = new GraphNodeSource(graph);

			NodeOrdering ordering = new NodeOrdering(graph.numberOfNodes());

			orderPipeline.SetSource(source);

			orderPipeline.SetSink(ordering);

			orderPipeline.Run();

			// The second pass feeds the collector, whose component count sets the number of
			// buckets.
			ClusterLayoutPass rankPass = new ClusterLayoutPass();

			GraphWrapper wrapper = new GraphWrapper(graph);

			CollectorStage collector = new CollectorStage();

			rankPass.SetSource(wrapper);

			rankPass.SetSink(collector);

			rankPass.Run();

			int rankCount = collector.GetComponents().size();
			List[] ranks = new List[rankCount];

			for (int index = 0; index < rankCount; index++)
			{
				ranks[index] = new NodeList();
			}

			Iterator nodeIter = ordering.GetNodeList().iterator();

			while (nodeIter.hasNext())
			{
				TSNode node = (TSNode) nodeIter.next();

				LinkedEdge child = (LinkedEdge) mapping.get(node);

				// GetNodeValue is treated as 1-based, so value 1 fills the first bucket; every
				// bucket is then merged into one composite.
				ranks[collector.GetNodeValue(node) - 1].add(child);
			}

			for (int index = 0; index < rankCount; index++)
			{
				MergeIntoComposite(ranks[index]);
			}
		}

		/// <summary>
		/// Replaces the given children by one composite node.
		/// </summary>
		private void MergeIntoComposite(List members)
		{
			// A single member needs no composite.
			if (members.size() > 1)
			{
				TSNoDuplicateList parts = new TSNoDuplicateList();

				TSNoDuplicateList expanded = new TSNoDuplicateList();

				Iterator iter = members.iterator();

				while (iter.hasNext())
				{
					LinkedEdge member = (LinkedEdge) iter.next();

					// Binary nodes join as they are; any other member contributes its segments
					// once, tracked in expanded so a repeated member is not expanded twice.
					if (member is BinaryNode)
					{
						parts.add(member);
					}
					else
					{
						if (expanded.contains(member))
						{
							continue;
						}

						parts.addAll(member.GetSegments());

						expanded.add(member);
					}
				}

				// The parts and the expanded members both leave children before the composite is
				// added; with only one part nothing changes.
				if (parts.size() > 1)
				{
					CompositeNode composite = new CompositeNode(parts);

					composite.SetParent(this);

					children.removeAll(parts);
					children.removeAll(expanded);

					children.add(composite);
				}
			}
		}

		/// <summary>
		/// Puts unconstrained children that are alike into edge groups.
		/// </summary>
		private void GroupEquivalentChildren()
		{
			// Constraint ends must be current children before they are matched against children
			// here.
			UpdateConstraintEndpoints();

			NodeSet constrained = new NodeSet(constraints.size() * 2);

			Iterator iter = constraints.iterator();

			while (iter.hasNext())
			{
				EdgeConstraint constraint = (EdgeConstraint) iter.next();

				constrained.add(constraint.GetSource());
				constrained.add(constraint.GetTarget());
			}

			// groupLists keeps the order in which keys first appear, so new groups are appended in
			// that order rather than in hash-map order.
			TSArrayList groupLists = new TSArrayList(children.size());

			// Max keeps the capacity from going negative.
			TSHashMap groupsByKey = new TSHashMap(System.Math.Max(children.size() - constrained.size(), 0));
			Iterator childIter = children.iterator();

			while (childIter.hasNext())
			{
				LinkedEdge child = (LinkedEdge) childIter.next();

				// Constrained children are never grouped; the rest share a group when GroupKey
				// calls them equal.
				if (!constrained.contains(child))
				{
					GroupKey key = new GroupKey(this, child);

					List members = (List) groupsByKey.get(key);

					if (members == null)
					{
						members = new NodeList();

						groupsByKey.put(key, members);
						groupLists.add(members);
					}

					members.add(child);
				}
			}

			childIter = groupLists.iterator();

			while (childIter.hasNext())
			{
				List members = (List) childIter.next();

				// A key held by one child leaves that child in place.
				if (members.size() > 1)
				{
					EdgeGroup group = new EdgeGroup(members);

					group.SetParent(this);

					children.removeAll(members);
					children.add(group);
				}
			}
		}

		/// <summary>
		/// Numbers the children in order, leaving room for the items of groups.
		/// </summary>
		private void AssignChildDepths()
		{
			// An edge group reserves one depth for itself and one per item; a group of three items
			// at depth 2 makes the next child depth 6.
			int depth = 0;

			Iterator iter = children.iterator();

			while (iter.hasNext())
			{
				LayoutNode3 child = (LayoutNode3) iter.next();

				child.SetDepth(depth);

				if (child is EdgeGroup)
				{
					depth += ((EdgeGroup) child).GetItems().size() + 1;
				}
				else
				{
					depth++;
				}
			}
		}

		private void NormalizeDepths()
		{
			// Depths from port placements come first; backward constraints are then corrected on
			// top of them.
			AdjustDepths();

			ResolveBackwardConstraints();
		}

		/// <summary>
		/// Sets the depths of the children from their sorted port placements and
		/// sorts the children by depth.
		/// </summary>
		private void AdjustDepths()
		{
			List placements = BuildPortPlacements();

			TwoPassSorter sorter = new TwoPassSorter();

			ItemListHolder2 input = new ItemListHolder2();

			input.SetItems(placements);

			sorter.Initialize(input);

			// After one RunStep the placements are read back for their ranks.
			sorter.RunStep();

			Iterator iter = placements.iterator();

			while (iter.hasNext())
			{
				PortPlacement placement = (PortPlacement) iter.next();

				// Depth is the negated rank, so a higher rank yields a smaller depth and sorts
				// earlier; rank 3 becomes depth -3.
				placement.node.SetDepth(-placement.GetRank());
			}

			// Children are re-sorted with HierarchyNode.Ascending after their depths change.
			TSSort.sort(children, HierarchyNode.Ascending);
		}

		/// <summary>
		/// Creates a port placement for each child and numbers the heads and the
		/// tails in the order of their coordinates.
		/// </summary>
		/// <returns> A list of port placements. </returns>
		private List BuildPortPlacements()
		{
			// Solve calls this only with two or more children; the first next calls below need at
			// least one.
			int count = children.size();
			TSArrayList byHead = new TSArrayList(count);

			Iterator iter = children.iterator();

			while (iter.hasNext())
			{
				LayoutNode3 child = (LayoutNode3) iter.next();

				PortPlacement placement = CreatePortPlacement(child);

				byHead.add(placement);
			}

			// The same placements are sorted twice: byHead with headComparer, byTail with
			// tailComparer.
			TSArrayList byTail = new TSArrayList(byHead);

			TSSort.sort(byHead, headComparer);
			TSSort.sort(byTail, tailComparer);

			Iterator headIter = byHead.iterator();
			Iterator tailIter = byTail.iterator();

			PortPlacement head = (PortPlacement) headIter.next();
			PortPlacement tail = (PortPlacement) tailIter.next();

			// Both lists are merged by coordinate, heads keyed by the child's center X and tails
			// by its center Y; at each position heads take the next numbers before tails, then the
			// position moves to the smaller of the next head X and next tail Y. With head X values
			// 1, 3 and tail Y values 2, 3 the numbers go head 0, tail 1, head 2, tail 3.
			double position = head.node.GetCenterX();

			int order = 0;

			// The loop ends when the tails run out.
			while (tail != null)
			{
				// Coordinates are compared with exact equality.
				while (head != null && position == head.node.GetCenterX())
				{
					head.SetFirst(order);

					order++;

					if (headIter.hasNext())
					{
						head = (PortPlacement) headIter.next();
					}
					else
					{
						head = null;
					}
				}

				while (tail != null && position == tail.node.GetCenterY())
				{
					tail.SetSecond(order);

					order++;

					if (tailIter.hasNext())
					{
						tail = (PortPlacement) tailIter.next();
					}
					else
					{
						tail = null;
					}
				}

				if (head != null && tail != null && head.node.GetCenterX() < tail.node.GetCenterY())
				{
					position = head.node.GetCenterX();
				}
				else if (tail != null)
				{
					position = tail.node.GetCenterY();
				}
			}

			// The placements are returned in head order, carrying the numbers set through SetFirst
			// and SetSecond.
			return byHead;
		}

		/// <summary>
		/// Moves the targets of constraints that do not lie below their sources.
		/// </summary>
		private void ResolveBackwardConstraints()
		{
			if (GetConstraints().size() <= 0)
			{
				return;
			}

			bool hasBackward = false;

			Iterator iter = constraints.iterator();
			while (!hasBackward && iter.hasNext())
			{
				EdgeConstraint constraint = (EdgeConstraint) iter.next();

				// A constraint is backward when its source is not strictly shallower than its
				// target; finding one is enough to redo the depths.
				hasBackward = constraint.GetSource().GetDepth() >= constraint.GetTarget().GetDepth();
			}

			if (!hasBackward)
			{
				return;
			}

			OrderConstraintsTopologically();

			// Children get depths 0, n, 2n and so on in their current order, n being the
			// constraint count; with three constraints children get 0, 3, 6, and a target at 0
			// under a source at 3 becomes 4.
			int step = constraints.size();

			int depth = 0;

			Iterator childIter = children.iterator();
			while (childIter.hasNext())
			{
				LayoutNode3 child = (LayoutNode3) childIter.next();

				child.SetDepth(depth);

				depth += step;
			}

			childIter = constraints.iterator();
			while (childIter.hasNext())
			{
				EdgeConstraint constraint = (EdgeConstraint) childIter.next();

				// Each push reads the source's current depth, so a target moved by an earlier
				// constraint passes the move on to later constraints leaving it.
				if (constraint.GetSource().GetDepth() >= constraint.GetTarget().GetDepth())
				{
					constraint.GetTarget().SetDepth(constraint.GetSource().GetDepth() + 1);
				}
			}

			TSSort.sort(children, HierarchyNode.Ascending);
		}

		/// <summary>
		/// Numbers the ends of the constraints in topological order and sorts the
		/// constraints.
		/// </summary>
		private void OrderConstraintsTopologically()
		{
			// Ends are lifted to children first.
			UpdateConstraintEndpoints();

			int constraintCount = constraints.size();

			// With one constraint or at most two children nothing is renumbered or sorted.
			if (constraintCount > 1 && children.size() > 2)
			{
				// Kahn's algorithm: depth first serves as each end's count of incoming
				// constraints, and Tag holds the list of constraints leaving it.
				TSNoDuplicateList endpoints = new TSNoDuplicateList(constraints.size());

				Iterator iter = constraints.iterator();

				while (iter.hasNext())
				{
					EdgeConstraint constraint = (EdgeConstraint) iter.next();

					// add returns false for an end seen before; a new source starts at count 0, a
					// new target at 1, and a target seen before gets one more. Every end gets a
					// list in Tag when first seen, so a later source always finds one.
					if (endpoints.add(constraint.GetSource()))
					{
						constraint.GetSource().SetDepth(0);

						TSArrayList outgoing = new TSArrayList(2);

						outgoing.add(constraint);

						constraint.GetSource().Tag = outgoing;
					}
					else
					{
						((List) constraint.GetSource().Tag).add(constraint);
					}

					if (endpoints.add(constraint.GetTarget()))
					{
						constraint.GetTarget().SetDepth(1);
						constraint.GetTarget().Tag = new TSArrayList(2);
					}
					else
					{
						constraint.GetTarget().IncrementDepth();
					}
				}

				// Ends with count 0 start the ready queue; the array doubles as the queue,
				// readyCount marking its end.
				LayoutNode3[] ready = new LayoutNode3[endpoints.size()];

				int readyCount = 0;

				Iterator endpointIter = endpoints.iterator();
				while (endpointIter.hasNext())
				{
					LayoutNode3 endpoint = (LayoutNode3) endpointIter.next();

					if (endpoint.GetDepth() == 0)
					{
						ready[readyCount] = endpoint;
						readyCount++;
					}
				}

				for (int index = 0; index < readyCount; index++)
				{
					LayoutNode3 endpoint = ready[index];

					// A ready end takes its queue position as depth, and each constraint leaving
					// it lowers its target's count; a target reaching 0 joins the queue. For a-b,
					// a-c, b-c the counts are 0, 1, 2 and the depths end as 0, 1, 2.
					endpoint.SetDepth(index);

					if (endpoint.Tag != null)
					{
						List outgoing = (List) endpoint.Tag;

						for (int edgeIndex = 0; edgeIndex < outgoing.size(); edgeIndex++)
						{
							EdgeConstraint constraint = (EdgeConstraint) outgoing.get(edgeIndex);
							LayoutNode3 target = constraint.GetTarget();

							target.DecrementDepth();

							if (target.GetDepth() == 0)
							{
								ready[readyCount] = target;
								readyCount++;
							}
						}
					}
				}

				// Constraints are sorted by constraintComparer once the ends carry these numbers.
				TSSort.sort(constraints, constraintComparer);
			}
		}

		/// <summary>
		/// Moves the ends of the constraints to the children of this layout and
		/// drops constraints whose ends fall together.
		/// </summary>
		private void UpdateConstraintEndpoints()
		{
			// The size comparison is the signal that merging or grouping has replaced children
			// since the last lifting.
			if (lastChildCount != children.size())
			{
				Iterator iter = constraints.iterator();

				while (iter.hasNext())
				{
					EdgeConstraint constraint = (EdgeConstraint) iter.next();

					HierarchyNode source = constraint.GetSource().FindNextAlongPath(this);
					HierarchyNode target = constraint.GetTarget().FindNextAlongPath(this);

					// Ends that land on the same child would constrain that child against itself,
					// so the constraint is removed through the iterator.
					if (source == target)
					{
						iter.remove();
					}
					else
					{
						constraint.SetSource((LayoutNode3) source);
						constraint.SetTarget((LayoutNode3) target);
					}
				}

				lastChildCount = children.size();
			}
		}

		private List GetConstraints()
		{
			return constraints;
		}

		/// <summary>
		/// Members that are to be merged, with the position of their group.
		/// </summary>
		internal sealed class GroupEntry
		{
			private readonly List members;

			private readonly int position;

			public GroupEntry(List members, int position)
			{
				this.members = members;
				this.position = position;
			}

			public List GetMembers()
			{
				return members;
			}

			public int GetPosition()
			{
				return position;
			}

			/// <summary>
			/// Adds to the stored list, which is the same list the caller passed to AddGroup.
			/// </summary>
			public void AddMember(LayoutNode3 member)
			{
				members.add(member);
			}
		}

		/// <summary>
		/// A constraint that places its target below its source.
		/// </summary>
		internal sealed class EdgeConstraint
		{
			/// <summary>
			/// Ends are replaced by UpdateConstraintEndpoints and read as depths by the ordering
			/// steps.
			/// </summary>
			private LayoutNode3 source;

			private LayoutNode3 target;

			public EdgeConstraint(LayoutNode3 source, LayoutNode3 target)
			{
				this.source = source;
				this.target = target;
			}

			public LayoutNode3 GetSource()
			{
				return source;
			}

			public void SetSource(LayoutNode3 source)
			{
				this.source = source;
			}

			public LayoutNode3 GetTarget()
			{
				return target;
			}

			public void SetTarget(LayoutNode3 target)
			{
				this.target = target;
			}
		}

		/// <summary>
		/// Key under which children that are alike fall together.
		/// </summary>
		internal sealed class GroupKey
		{
			internal ConstraintLayout2 owner;

			private readonly LinkedEdge node;

			public GroupKey(ConstraintLayout2 owner, LinkedEdge node)
			{
				this.owner = owner;
				this.node = node;
			}

			public override int GetHashCode()
			{
				// Equal keys must come from nodes with equal contentHash, or the hash map in
				// GroupEquivalentChildren will not bring them together.
				return node.contentHash;
			}

			public override bool Equals(object other)
			{
				if (other == this)
				{
					return true;
				}

				if (!(other is GroupKey))
				{
					return false;
				}

				GroupKey key = (GroupKey) other;

				// Keys are equal when the nodes share weight and group and their endpoint sets
				// hold the same elements, checked by containment both ways.
				bool equal = node.GetWeight() == key.node.GetWeight() && node.GetGroup() == key.node.GetGroup();

				if (equal)
				{
					equal = node.endpointSet.containsAll(key.node.endpointSet);

					if (equal)
					{
						equal = key.node.endpointSet.containsAll(node.endpointSet);
					}
				}

				return equal;
			}
		}

		/// <summary>
		/// The port coordinates of one child.
		/// </summary>
		internal sealed class PortPlacement : NodeCoordinates
		{
			/// <summary>
			/// Set by CreatePortPlacement; AdjustDepths writes the depth back through it.
			/// </summary>
			internal LayoutNode3 node;

			internal ConstraintLayout2 layout;

			internal PortPlacement(ConstraintLayout2 layout)
			{
				this.layout = layout;
			}
		}
	}
}
