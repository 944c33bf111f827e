/*
 * Builds, for one start and finish node, a structure from which start-to-finish routes can be
 * listed by cost. It finds shortest distances to the finish node and the extra cost (delta) of
 * leaving that route through each edge. It then builds a separate heap graph in which each node
 * stands for one working-graph edge, and counts start-to-finish paths. Setup loads edge costs and
 * resolves the endpoints. Apply prunes nodes off every start-to-finish route and folds node costs
 * into edge weights, Compute builds the tree, heaps and links, and Finish hands them to the
 * parent-owner state. Commit reinserts pruned nodes, and the map fields carry state between these
 * steps.
 */
namespace com.soldetro.common
{
	public class ShortestPathTree : EdgeNormalizer
	{
		/// <summary>
		/// Working-graph counterparts of the owner's start and finish nodes, resolved through the
		/// context in Setup; finishNode is the source of the reversed shortest-path run.
		/// </summary>
		private com.soldetro.graph.TSNode startNode;

		private com.soldetro.graph.TSNode finishNode;

		/// <summary>
		/// Nodes pruned by RemoveNodesNotIn; created fresh in Apply and reinserted by Commit, so
		/// Commit depends on Apply having run.
		/// </summary>
		private java.util.List removedNodes;

		/// <summary>
		/// True only after the shortest path tree succeeded; Finish publishes the heap graph only
		/// then.
		/// </summary>
		private bool treeBuilt = false;

		/// <summary>
		/// Number of start-to-finish paths from CountPaths, pinned at int.MaxValue on overflow or
		/// when the graph has a cycle; cyclic marks the latter case.
		/// </summary>
		private int pathCount = 0;

		private bool cyclic = false;

		/// <summary>
		/// Distances to finishNode and, per node, the tree edge leaving it toward finishNode.
		/// </summary>
		private PathLabels pathLabels;

		/// <summary>
		/// One node per heap entry, each carrying a working-graph edge as utility object, plus
		/// heapRoot, which carries none.
		/// </summary>
		private com.soldetro.graph.PrinoVan heapGraph;

		private com.soldetro.graph.TSNode heapRoot;

		/// <summary>
		/// Keyed by both working-graph edges and heap-graph edges.
		/// </summary>
		private java.util.Map edgeWeights;

		/// <summary>
		/// Maps a working-graph node to the top of its heap: first its out-heap, then its tree heap
		/// root from BuildTreeHeaps. The value may be null when neither the node nor any tree
		/// ancestor has a heap.
		/// </summary>
		private java.util.Map nodeHeaps;

		/// <summary>
		/// Kind per heap-graph edge: 1 for links inside heaps, 2 for links into another node's tree
		/// heap, 0 for the root link; Finish passes it on as the edge value.
		/// </summary>
		private java.util.Map edgeKinds;

		/// <summary>
		/// Predecessor edges of the shortest path tree; they have delta 0 and are kept out of the
		/// out-heaps.
		/// </summary>
		private java.util.Set treeEdges;

		/// <summary>
		/// Per edge, weight + dist(target) - dist(source), filled by ComputeDeltas and used to
		/// order every heap.
		/// </summary>
		private java.util.Map edgeDeltas;

		/// <summary>
		/// Only edgeWeights gets an initial capacity; Setup replaces that map with one sized to the
		/// working graph's edges.
		/// </summary>
		public ShortestPathTree(int nodeCapacity, int edgeCapacity)
		{
			this.edgeWeights = (java.util.Map)new com.soldetro.util.TSHashMap(nodeCapacity + edgeCapacity);
			this.nodeHeaps = (java.util.Map)new com.soldetro.util.TSHashMap();
			this.edgeKinds = (java.util.Map)new com.soldetro.util.TSHashMap();
			this.treeEdges = (java.util.Set)new ObjectHashSet();
			this.edgeDeltas = (java.util.Map)new com.soldetro.util.TSHashMap();
		}

		/// <summary>
		/// Delta is the extra cost of leaving the shortest route through an edge. Example: weight
		/// 3, dist(target) 2, dist(source) 4 gives delta 1; a tree edge gives 0. This must run
		/// after ComputeShortestPathTree and before any heap is built.
		/// </summary>
		private void ComputeDeltas()
		{
			java.util.Iterator iterator = this.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				this.SetDelta(edge, this.GetEdgeWeight(edge) + this.pathLabels.GetDistance(edge.getTargetNode()) - this.pathLabels.GetDistance(edge.getSourceNode()));
			}
		}

		/// <summary>
		/// For each node, gathers its non-tree out-edges, orders them with BuildHeap and creates
		/// one heap-graph node per edge. Links go from index i/2 to i, so index 0, the minimum, has
		/// index 1 as its only child. Example with four edges: links 0→1, 1→2, 1→3. Nodes with no
		/// non-tree out-edge get no nodeHeaps entry, because the map is cleared first.
		/// </summary>
		private void BuildOutHeaps()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			com.soldetro.util.TSArrayList.InitializeStatics();
			com.soldetro.util.TSArrayList outEdges = new com.soldetro.util.TSArrayList(graph.numberOfEdges());
			// Sized to the edge count, enough for any one node's out-edges; reused per node
			// because each node's entries are used up before the next.
			com.soldetro.graph.TSNode[] heapNodes = new com.soldetro.graph.TSNode[graph.numberOfEdges()];
			this.nodeHeaps.clear();
			java.util.Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				((java.util.List)outEdges).clear();
				java.util.Iterator edgeIterator = node.outEdges().iterator();
				com.soldetro.graph.TSEdge edge;
				while (edgeIterator.hasNext())
				{
					edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
					// Tree edges are skipped.
					if (!this.treeEdges.contains((object)edge))
					{
						((java.util.List)outEdges).add((object)edge);
					}
				}
				if (!((java.util.List)outEdges).isEmpty())
				{
					this.BuildHeap((java.util.List)outEdges);
				}
				int i = 0;
				while (i < ((java.util.List)outEdges).size())
				{
					edge = (com.soldetro.graph.TSEdge)((java.util.List)outEdges).get(i);
					heapNodes[i] = this.heapGraph.addNode();
					heapNodes[i].setUtilityObject(edge);
					i++;
				}
				for (i = 1; i < ((java.util.List)outEdges).size(); i++)
				{
					edge = this.heapGraph.addEdge(heapNodes[i / 2], heapNodes[i]);
					this.SetEdgeKind(edge, 1);
				}
				if (!((java.util.List)outEdges).isEmpty())
				{
					this.SetNodeHeap(node, heapNodes[0]);
				}
			}
		}

		/// <summary>
		/// Gives each tree node a heap holding the out-heap tops of itself and all its tree
		/// ancestors, by inserting its own out-heap top into a copy of its tree parent's heap. Only
		/// nodes on the path from the root to the insert slot are copied, so the parent's heap
		/// stays as it was and untouched subtrees are shared. Child links live in leftChildren and
		/// rightChildren until the final loop turns them into edges. This relies on
		/// CollectTreeNodes listing each parent before its children.
		/// </summary>
		private void BuildTreeHeaps()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			java.util.List treeNodes = this.CollectTreeNodes();
			com.soldetro.util.TSHashMap heapSizes = new com.soldetro.util.TSHashMap(treeNodes.size());
			com.soldetro.util.TSHashMap leftChildren = new com.soldetro.util.TSHashMap();
			com.soldetro.util.TSHashMap rightChildren = new com.soldetro.util.TSHashMap();
			// One slot per heap level; a heap never holds more entries than there are nodes, so
			// the node count bounds the depth.
			int[] positions = new int[graph.numberOfNodes()];
			com.soldetro.graph.TSNode[] pathNodes = new com.soldetro.graph.TSNode[graph.numberOfNodes()];
			java.util.Iterator iterator = treeNodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				// finishNode is the tree root, so its heap is just its own out-heap top, of size
				// 1, or empty, of size 0.
				if (node == this.finishNode)
				{
					if (this.nodeHeaps.containsKey((object)node))
					{
						heapSizes.put((object)node, (object)java.lang.Integer.valueOf(1));
					}
					else
					{
						heapSizes.put((object)node, (object)java.lang.Integer.valueOf(0));
					}
				}
				else if (!this.nodeHeaps.containsKey((object)node))
				{
					// The predecessor edge points from node toward finishNode, so its target is
					// the tree parent.
					com.soldetro.graph.TSNode treeParent = this.pathLabels.GetPredecessorEdge(node).getTargetNode();
					this.SetNodeHeap(node, (com.soldetro.graph.TSNode)this.nodeHeaps.get(treeParent));
					heapSizes.put((object)node, heapSizes.get(treeParent));
				}
				else
				{
					com.soldetro.graph.TSNode treeParent = this.pathLabels.GetPredecessorEdge(node).getTargetNode();
					// size is the 1-based slot of the new entry in the parent's heap.
					int size = ((java.lang.Integer)heapSizes.get(treeParent)).intValue() + 1;
					int depth = 1;
					// Halving down to 1 lists the slots from the insert slot up to the root.
					// Example: size 6 gives positions 6, 3, 1 and depth 3, so the new entry is the
					// left child of slot 3, which is the right child of the root.
					positions[0] = size;
					while (positions[depth - 1] != 1)
					{
						positions[depth] = positions[depth - 1] >> 1;
						depth++;
					}
					// With depth 1 the parent heap was empty and the new entry forms the whole
					// heap.
					if (depth > 1)
					{
						pathNodes[depth - 1] = (com.soldetro.graph.TSNode)this.nodeHeaps.get(treeParent);
					}
					pathNodes[0] = (com.soldetro.graph.TSNode)this.nodeHeaps.get(node);
					int level;
					// Walks down from the root: a slot that is twice its parent's slot is a left
					// child, otherwise it is a right child.
					for (level = depth - 2; level >= 1; level--)
					{
						if (positions[level] == positions[level + 1] << 1)
						{
							pathNodes[level] = (com.soldetro.graph.TSNode)leftChildren.get((object)pathNodes[level + 1]);
						}
						else
						{
							pathNodes[level] = (com.soldetro.graph.TSNode)rightChildren.get((object)pathNodes[level + 1]);
						}
					}
					// Copies each path node above the insert slot, keeping its child links and its
					// link to its out-heap child; from here on only the copies and the inserted
					// node change.
					for (level = 1; level < depth; level++)
					{
						com.soldetro.graph.TSNode copy = this.heapGraph.addNode();
						copy.setUtilityObject(pathNodes[level].getUtilityObject());
						leftChildren.put((object)copy, leftChildren.get((object)pathNodes[level]));
						rightChildren.put((object)copy, rightChildren.get((object)pathNodes[level]));
						// At this point the only heap-graph edge on these nodes is the out-heap
						// link, since child links become edges only in the final loop.
						if (pathNodes[level].outDegree() > 0)
						{
							com.soldetro.graph.TSEdge edge = this.heapGraph.addEdge(copy, pathNodes[level].outEdge().getTargetNode());
							this.SetEdgeKind(edge, 1);
						}
						pathNodes[level] = copy;
					}
					// Hooks each copy to the one below it on the path, left or right by the same
					// doubling test.
					for (level = 1; level < depth; level++)
					{
						if (positions[level] << 1 == positions[level - 1])
						{
							leftChildren.put((object)pathNodes[level], (object)pathNodes[level - 1]);
						}
						else
						{
							rightChildren.put((object)pathNodes[level], (object)pathNodes[level - 1]);
						}
					}
					// Sift-up: while the inserted delta is smaller than its parent's, the two swap
					// places by exchanging their child links, and the grandparent is re-pointed.
					// Out-heap links are edges of the nodes themselves, so they move with them.
					int insertedDelta = this.GetDelta((com.soldetro.graph.TSEdge)pathNodes[0].getUtilityObject());
					int done = 0;
					int index = 1;
					while (index < depth && done == 0)
					{
						if (insertedDelta < this.GetDelta((com.soldetro.graph.TSEdge)pathNodes[index].getUtilityObject()))
						{
							com.soldetro.graph.TSNode child = pathNodes[index - 1];
							com.soldetro.graph.TSNode parentNode = pathNodes[index];
							com.soldetro.graph.TSNode childLink = (com.soldetro.graph.TSNode)leftChildren.get((object)child);
							com.soldetro.graph.TSNode parentLink = (com.soldetro.graph.TSNode)leftChildren.get((object)parentNode);
							if (childLink == null)
							{
								leftChildren.remove((object)parentNode);
							}
							else
							{
								leftChildren.put((object)parentNode, (object)childLink);
							}
							if (parentLink == null)
							{
								leftChildren.remove((object)child);
							}
							else if (parentLink == child)
							{
								leftChildren.put((object)child, (object)parentNode);
							}
							else
							{
								leftChildren.put((object)child, (object)parentLink);
							}
							childLink = (com.soldetro.graph.TSNode)rightChildren.get((object)child);
							parentLink = (com.soldetro.graph.TSNode)rightChildren.get((object)parentNode);
							if (childLink == null)
							{
								rightChildren.remove((object)parentNode);
							}
							else
							{
								rightChildren.put((object)parentNode, (object)childLink);
							}
							if (parentLink == null)
							{
								rightChildren.remove((object)child);
							}
							else if (parentLink == child)
							{
								rightChildren.put((object)child, (object)parentNode);
							}
							else
							{
								rightChildren.put((object)child, (object)parentLink);
							}
							pathNodes[index - 1] = parentNode;
							pathNodes[index] = child;
							// At the root there is no grandparent to re-point.
							if (index < depth - 1)
							{
								com.soldetro.graph.TSNode next = pathNodes[index + 1];
								if (leftChildren.get((object)next) == (object)parentNode)
								{
									leftChildren.put((object)next, (object)child);
								}
								else
								{
									rightChildren.put((object)next, (object)child);
								}
							}
						}
						else
						{
							// Higher entries are already ordered, so the first failed comparison
							// ends the sift.
							done = 1;
						}
						index++;
					}
					// After any swaps, pathNodes[depth - 1] is the new root; with depth 1 it is
					// the node's own out-heap top.
					this.SetNodeHeap(node, pathNodes[depth - 1]);
					heapSizes.put((object)node, (object)java.lang.Integer.valueOf(size));
				}
			}
			// Turns the collected child links into kind 1 heap-graph edges.
			java.util.Iterator heapIterator = this.heapGraph.nodes().iterator();
			while (heapIterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)heapIterator.next();
				com.soldetro.graph.TSNode left = (com.soldetro.graph.TSNode)leftChildren.get((object)node);
				com.soldetro.graph.TSNode right = (com.soldetro.graph.TSNode)rightChildren.get((object)node);
				if (left != null)
				{
					com.soldetro.graph.TSEdge edge = this.heapGraph.addEdge(node, left);
					this.SetEdgeKind(edge, 1);
				}
				if (right != null)
				{
					com.soldetro.graph.TSEdge edge = this.heapGraph.addEdge(node, right);
					this.SetEdgeKind(edge, 1);
				}
			}
		}

		/// <summary>
		/// Breadth-first walk from finishNode backward along tree edges only, so each node comes
		/// after its tree parent. The list grows while it is scanned. Each node has only one
		/// predecessor edge, so it is added at most once. Nodes the tree does not reach are left
		/// out.
		/// </summary>
		private java.util.List CollectTreeNodes()
		{
			com.soldetro.util.TSArrayList.InitializeStatics();
			com.soldetro.util.TSArrayList treeNodes = new com.soldetro.util.TSArrayList(this.GetGraph().numberOfNodes());
			((java.util.List)treeNodes).add((object)this.finishNode);
			int i = 0;
			while (i < ((java.util.List)treeNodes).size())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)((java.util.List)treeNodes).get(i);
				java.util.Iterator iterator = node.inEdges().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
					if (this.treeEdges.contains((object)edge))
					{
						((java.util.List)treeNodes).add((object)edge.getSourceNode());
					}
				}
				i++;
			}
			return (java.util.List)treeNodes;
		}

		/// <summary>
		/// Weights each heap link by delta(child) - delta(parent), which the heap order keeps at
		/// zero or above; a link from delta 1 to delta 4 weighs 3. Each heap node then gets a kind
		/// 2 link to the tree heap of its edge's target, weighted by that heap's top delta. Last,
		/// heapRoot gets a kind 0 link to startNode's heap.
		/// </summary>
		private void ConnectHeaps()
		{
			java.util.Iterator iterator = this.heapGraph.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge heapEdge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.graph.TSEdge sourceEdge = (com.soldetro.graph.TSEdge)heapEdge.getSourceNode().getUtilityObject();
				com.soldetro.graph.TSEdge targetEdge = (com.soldetro.graph.TSEdge)heapEdge.getTargetNode().getUtilityObject();
				this.SetEdgeWeight(heapEdge, this.GetDelta(targetEdge) - this.GetDelta(sourceEdge));
			}
			// This runs before heapRoot exists, because heapRoot carries no edge to read a target
			// from.
			java.util.Iterator nodeIterator = this.heapGraph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.graph.TSNode heapNode = (com.soldetro.graph.TSNode)nodeIterator.next();
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)heapNode.getUtilityObject();
				com.soldetro.graph.TSNode targetHeap = (com.soldetro.graph.TSNode)this.nodeHeaps.get(edge.getTargetNode());
				if (targetHeap != null)
				{
					com.soldetro.graph.TSEdge crossEdge = this.heapGraph.addEdge(heapNode, targetHeap);
					this.SetEdgeKind(crossEdge, 2);
					this.SetEdgeWeight(crossEdge, this.GetDelta((com.soldetro.graph.TSEdge)targetHeap.getUtilityObject()));
				}
			}
			this.heapRoot = this.heapGraph.addNode();
			com.soldetro.graph.TSNode startHeap = (com.soldetro.graph.TSNode)this.nodeHeaps.get(this.startNode);
			// Without a heap for startNode, heapRoot has no edges.
			if (startHeap != null)
			{
				com.soldetro.graph.TSEdge rootEdge = this.heapGraph.addEdge(this.heapRoot, startHeap);
				this.SetEdgeKind(rootEdge, 0);
				this.SetEdgeWeight(rootEdge, this.GetDelta((com.soldetro.graph.TSEdge)startHeap.getUtilityObject()));
			}
		}

		/// <summary>
		/// Copies names from the originals reached through the context so that debug output shows
		/// the caller's names; called only at debug level 3.
		/// </summary>
		private void CopyNames()
		{
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				com.soldetro.graph.TSNode original = this.GetContext().GetNodeAlternate(node);
				node.setName(original.getName());
			}
			java.util.Iterator edgeIterator = this.GetGraph().edges().iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
				com.soldetro.graph.TSEdge original = this.GetContext().GetEdgeAlternate(edge);
				edge.setName(original.getName());
			}
		}

		/// <summary>
		/// Debug output at level 3: tree edges, then each node's distance to finishNode.
		/// </summary>
		private void PrintShortestPathTree()
		{
			com.soldetro.util.TSSystem.println("Shortest Path Tree:", 3);
			java.util.Iterator iterator = this.treeEdges.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.util.TSSystem.println(edge.getName(), 3);
			}
			java.util.Iterator nodeIterator = this.GetGraph().nodes().iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
				com.soldetro.util.TSSystem.println(new java.lang.StringBuilder().append("dist(").append(node.getName()).append(") = ").append(this.pathLabels.GetDistance(node)).toString(), 3);
			}
		}

		private void PrintDeltas()
		{
			com.soldetro.util.TSSystem.println("Delta Values", 3);
			java.util.Iterator iterator = this.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.util.TSSystem.println(new java.lang.StringBuilder().append(edge.getName()).append(" -> ").append(this.GetDelta(edge)).toString(), 3);
			}
		}

		/// <summary>
		/// Prints each node's out-heap top edge, or null, then every heap-graph link as edge names.
		/// </summary>
		private void PrintOutHeaps()
		{
			com.soldetro.util.TSSystem.println("Out Heaps", 3);
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				string heapName = null;
				if (this.nodeHeaps.containsKey((object)node))
				{
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)((com.soldetro.graph.TSNode)this.nodeHeaps.get(node)).getUtilityObject();
					heapName = (string)edge.getName();
				}
				com.soldetro.util.TSSystem.println(new java.lang.StringBuilder().append("h(").append(node.getName()).append(") = ").append(heapName).toString(), 3);
			}
			java.util.Iterator edgeIterator = this.heapGraph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.graph.TSEdge heapEdge = (com.soldetro.graph.TSEdge)edgeIterator.next();
				com.soldetro.graph.TSEdge sourceEdge = (com.soldetro.graph.TSEdge)heapEdge.getSourceNode().getUtilityObject();
				com.soldetro.graph.TSEdge targetEdge = (com.soldetro.graph.TSEdge)heapEdge.getTargetNode().getUtilityObject();
				com.soldetro.util.TSSystem.println(new java.lang.StringBuilder().append(sourceEdge.getName()).append(" -> ").append(targetEdge.getName()).toString(), 3);
			}
		}

		private void SetEdgeWeight(com.soldetro.graph.TSEdge edge, int weight)
		{
			this.edgeWeights.put((object)edge, (object)java.lang.Integer.valueOf(weight));
		}

		/// <summary>
		/// Removes each working-graph node not in nodes and records it for Commit. It iterates a
		/// snapshot of the node list while removing from the graph, and it checks membership
		/// through a hash set.
		/// </summary>
		private void RemoveNodesNotIn(java.util.List nodes)
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			com.soldetro.util.TSArrayList.InitializeStatics();
			com.soldetro.util.TSArrayList allNodes = new com.soldetro.util.TSArrayList(graph.nodes());
			ObjectHashSet set = new ObjectHashSet(nodes);
			java.util.Iterator iterator = ((java.util.List)allNodes).iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				if (!set.contains((object)node))
				{
					graph.remove(node);
					this.removedNodes.add((object)node);
				}
			}
		}

		private void SetDelta(com.soldetro.graph.TSEdge edge, int delta)
		{
			this.edgeDeltas.put((object)edge, (object)java.lang.Integer.valueOf(delta));
		}

		private void SetNodeHeap(com.soldetro.graph.TSNode node, com.soldetro.graph.TSNode heapNode)
		{
			this.nodeHeaps.put((object)node, (object)heapNode);
		}

		/// <summary>
		/// The first pass moves the smallest delta to index 0 and puts the displaced entry in the
		/// minimum's old slot. The second pass sifts each index down, from the end to 1, with
		/// children 2i and 2i+1, which makes indices 1 and up a min-heap. Example: deltas 5, 2, 7,
		/// 1 become 1, 5, 7, 2, then 1, 2, 7, 5.
		/// </summary>
		private void BuildHeap(java.util.List list)
		{
			com.soldetro.graph.TSEdge minEdge = (com.soldetro.graph.TSEdge)list.get(0);
			int minDelta = this.GetDelta(minEdge);
			for (int i = 1; i < list.size(); i++)
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)list.get(i);
				int delta = this.GetDelta(edge);
				// Strict comparison: on ties the earlier entry stays minimum.
				if (delta < minDelta)
				{
					list.set(i, (object)minEdge);
					minEdge = edge;
					minDelta = delta;
				}
			}
			list.set(0, (object)minEdge);
			for (int i = list.size() - 1; i >= 1; i--)
			{
				com.soldetro.graph.TSEdge siftEdge = (com.soldetro.graph.TSEdge)list.get(i);
				int siftDelta = this.GetDelta(siftEdge);
				int done = 0;
				int position = i;
				while (position * 2 < list.size() && done == 0)
				{
					int childIndex = position * 2;
					com.soldetro.graph.TSEdge childEdge = (com.soldetro.graph.TSEdge)list.get(childIndex);
					int childDelta = this.GetDelta(childEdge);
					if (childIndex + 1 < list.size())
					{
						com.soldetro.graph.TSEdge otherEdge = (com.soldetro.graph.TSEdge)list.get(childIndex + 1);
						int otherDelta = this.GetDelta(otherEdge);
						if (otherDelta < childDelta)
						{
							childEdge = otherEdge;
							childDelta = otherDelta;
							childIndex++;
						}
					}
					if (childDelta < siftDelta)
					{
						list.set(position, (object)childEdge);
						list.set(childIndex, (object)siftEdge);
						position = childIndex;
					}
					else
					{
						done = 1;
					}
				}
			}
		}

		/// <summary>
		/// Edges with no stored weight count as 1.
		/// </summary>
		private int GetEdgeWeight(com.soldetro.graph.TSEdge edge)
		{
			java.lang.Integer integer = (java.lang.Integer)this.edgeWeights.get((object)edge);
			if (integer != null)
			{
				return integer.intValue();
			}
			return 1;
		}

		private void SetEdgeKind(com.soldetro.graph.TSEdge edge, int kind)
		{
			this.edgeKinds.put((object)edge, (object)java.lang.Integer.valueOf(kind));
		}

		/// <summary>
		/// Every edge passed here must have a delta from ComputeDeltas.
		/// </summary>
		private int GetDelta(com.soldetro.graph.TSEdge edge)
		{
			return ((java.lang.Integer)this.edgeDeltas.get((object)edge)).intValue();
		}

		private int GetEdgeKind(com.soldetro.graph.TSEdge edge)
		{
			return ((java.lang.Integer)this.edgeKinds.get((object)edge)).intValue();
		}

		/// <summary>
		/// Adds the owner's value for each edge's target node to that edge's weight, so a node's
		/// value counts once per edge entering it. This runs in Apply after pruning, on weights
		/// loaded in Setup.
		/// </summary>
		private void AddNodeCosts()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			PathCostTracker costs = (PathCostTracker)(object)this.GetOwner();
			DisconnectedGraphData context = (DisconnectedGraphData)this.GetContext();
			java.util.Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				this.SetEdgeWeight(edge, this.GetEdgeWeight(edge) + costs.GetNodeValue(context.GetNodeAlternate(edge.getTargetNode())));
			}
		}

		/// <summary>
		/// Sorts topologically. If the graph is acyclic, it counts paths from startNode in that
		/// order, giving each node the sum of its in-edge sources' counts. Example: start→a,
		/// start→b, a→f, b→f gives 1, 1, 1, 2. Overflow pins the count at int.MaxValue and stops
		/// both loops; a cyclic graph also gets int.MaxValue.
		/// </summary>
		private void CountPaths()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			TopologicalSortAlgorithm sorter = new TopologicalSortAlgorithm();
			TopologicalOrderSettings settings = new TopologicalOrderSettings(graph);
			AcyclicCheck result = new AcyclicCheck(graph.numberOfNodes());
			((GraphProcessor)sorter).SetOwner((AlgorithmData)(object)settings);
			sorter.SetParentOwner((AlgorithmData)(object)result);
			sorter.Run();
			if (result.IsAcyclic())
			{
				com.soldetro.util.TSHashMap pathCounts = new com.soldetro.util.TSHashMap(result.GetNodeList().size());
				java.util.Iterator iterator = result.GetNodeList().iterator();
				while (iterator.hasNext() && this.pathCount != int.MaxValue)
				{
					com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
					if (node == this.startNode)
					{
						pathCounts.put((object)node, (object)java.lang.Integer.valueOf(1));
					}
					else
					{
						int count = 0;
						java.util.Iterator edgeIterator = node.inEdges().iterator();
						while (edgeIterator.hasNext() && this.pathCount != int.MaxValue)
						{
							com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
							// Sources come earlier in topological order, so their counts are
							// already stored.
							int sourceCount = ((java.lang.Integer)pathCounts.get(edge.getSourceNode())).intValue();
							// Written as a subtraction so that the test itself cannot overflow.
							if (int.MaxValue - sourceCount < count)
							{
								this.pathCount = int.MaxValue;
							}
							else
							{
								count += sourceCount;
							}
						}
						pathCounts.put((object)node, (object)java.lang.Integer.valueOf(count));
					}
				}
				if (this.pathCount != int.MaxValue)
				{
					this.pathCount = ((java.lang.Integer)pathCounts.get(this.finishNode)).intValue();
				}
			}
			else
			{
				this.cyclic = true;
				this.pathCount = int.MaxValue;
			}
		}

		/// <summary>
		/// Reverses all edges so that a single-source run from finishNode yields each node's
		/// distance to finishNode, then restores them. The same edge objects are kept, so weights
		/// stay with them. On status 0 the predecessor edge of every node becomes a tree edge; any
		/// other status is returned with treeEdges untouched.
		/// </summary>
		private int ComputeShortestPathTree()
		{
			this.ReverseEdges();
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			ShortestPathAlgorithm3 pathAlgorithm = new ShortestPathAlgorithm3();
			PathSettings settings = new PathSettings(graph);
			this.pathLabels = new PathLabels();
			settings.SetStartNode(this.finishNode);
			java.util.Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				settings.SetEdgeValue(edge, this.GetEdgeWeight(edge));
			}
			((EdgeNormalizer)pathAlgorithm).SetSuppressed(true);
			((EdgeNormalizer)pathAlgorithm).SetOwner((AlgorithmData)(object)settings);
			((EdgeNormalizer)pathAlgorithm).SetParentOwner((AlgorithmData)(object)this.pathLabels);
			int status = pathAlgorithm.Run();
			// Restores the direction even when the run failed, before anything reads the graph
			// again.
			this.ReverseEdges();
			if (status == 0)
			{
				this.treeEdges.clear();
				java.util.Iterator nodeIterator = graph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
					com.soldetro.graph.TSEdge predecessor = this.pathLabels.GetPredecessorEdge(node);
					if (predecessor != null)
					{
						this.treeEdges.add((object)predecessor);
					}
				}
			}
			return status;
		}

		/// <summary>
		/// Swaps the ends of every edge in place; two calls restore the graph.
		/// </summary>
		private void ReverseEdges()
		{
			java.util.Iterator iterator = this.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.graph.TSNode sourceNode = edge.getSourceNode();
				com.soldetro.graph.TSNode targetNode = edge.getTargetNode();
				edge.setSourceNode(targetNode);
				edge.setTargetNode(sourceNode);
			}
		}

		public ShortestPathTree()
			: this(16, 16)
		{
		}

		/// <summary>
		/// Returns a distinct nonzero code for the first failed check: owner, parent owner, start
		/// node present, start node owned by the owner's graph, then the same two checks for the
		/// finish node; returns 0 when all pass.
		/// </summary>
		protected internal override int GetStatus()
		{
			AlgorithmData owner = this.GetOwner();
			AlgorithmData parentOwner = this.GetParentOwner();
			if (owner == null)
			{
				return 1;
			}
			if (parentOwner == null)
			{
				return 3;
			}
			if (((PathCostTracker)(object)owner).GetStartNode() == null)
			{
				return 8;
			}
			if (((PathCostTracker)(object)owner).GetStartNode().getOwnerGraph() != ((PathCostTracker)(object)owner).GetGraph() || !((PathCostTracker)(object)owner).GetStartNode().isOwned())
			{
				return 5;
			}
			if (((PathCostTracker)(object)owner).GetFinishNode() == null)
			{
				return 9;
			}
			if (((PathCostTracker)(object)owner).GetFinishNode().getOwnerGraph() != ((PathCostTracker)(object)owner).GetGraph() || !((PathCostTracker)(object)owner).GetFinishNode().isOwned())
			{
				return 6;
			}
			return 0;
		}

		protected internal override void Prepare()
		{
			((TraversalState)(object)this.GetParentOwner()).ClearAll();
		}

		/// <summary>
		/// Loads each working edge's weight from the owner's value for its original edge. Swapping
		/// in a fresh map drops weights left over from an earlier run.
		/// </summary>
		protected internal override void Setup()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			PathCostTracker costs = (PathCostTracker)(object)this.GetOwner();
			DisconnectedGraphData context = (DisconnectedGraphData)this.GetContext();
			this.startNode = context.GetNodeReference(costs.GetStartNode());
			this.finishNode = context.GetNodeReference(costs.GetFinishNode());
			this.edgeWeights.clear();
			this.edgeWeights = new com.soldetro.util.TSHashMap(graph.numberOfEdges());
			java.util.Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.graph.TSEdge original = context.GetEdgeAlternate(edge);
				this.SetEdgeWeight(edge, costs.GetEdgeValue(original));
			}
		}

		/// <summary>
		/// Two breadth-first runs keep only nodes on some start-to-finish route. The first drops
		/// nodes that startNode cannot reach. If finishNode survived, the second, reversed run
		/// drops nodes that cannot reach it. Node costs are then added to the remaining edges.
		/// </summary>
		protected internal override void Apply()
		{
			// A new list per run, so Commit reinserts only this run's nodes.
			this.removedNodes = (java.util.List)new com.soldetro.util.TSDList();
			BreadthFirstTraversal traversal = new BreadthFirstTraversal();
			TraversalGraph settings = new TraversalGraph(this.GetGraph());
			NodeLabelTable labels = new NodeLabelTable(this.GetGraph().numberOfNodes());
			settings.SetStartNode(this.startNode);
			traversal.SetOwner((AlgorithmData)(object)settings);
			traversal.SetParentOwner((AlgorithmData)(object)labels);
			traversal.Run();
			this.RemoveNodesNotIn(labels.NodeList());
			// finishNode is gone when startNode cannot reach it; Compute then builds nothing and
			// returns 0.
			if (this.finishNode.isOwned())
			{
				settings.SetStartNode(this.finishNode);
				settings.SetReversed(true);
				traversal.Run();
				this.RemoveNodesNotIn(labels.NodeList());
			}
			this.AddNodeCosts();
		}

		protected internal override void Commit()
		{
			com.soldetro.graph.PrinoVan graph = this.GetGraph();
			java.util.Iterator iterator = this.removedNodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				graph.insert(node);
			}
		}

		/// <summary>
		/// Resets the results, then runs the steps in dependency order. The tree gives distances
		/// and tree edges, deltas need the distances, and out-heaps need the deltas and tree edges.
		/// Tree heaps need the out-heaps, and the links need the final tree heaps. A nonzero tree
		/// status is returned and leaves treeBuilt false.
		/// </summary>
		protected internal override int Compute()
		{
			if (com.soldetro.util.TSSystem.isDebugLevelOn(3))
			{
				this.CopyNames();
			}
			int status = 0;
			this.treeBuilt = false;
			this.pathCount = 0;
			this.cyclic = false;
			if (this.finishNode.isOwned())
			{
				status = this.ComputeShortestPathTree();
				if (com.soldetro.util.TSSystem.isDebugLevelOn(3))
				{
					this.PrintShortestPathTree();
				}
				if (status == 0)
				{
					this.treeBuilt = true;
					this.ComputeDeltas();
					if (com.soldetro.util.TSSystem.isDebugLevelOn(3))
					{
						this.PrintDeltas();
					}
					this.heapGraph = new com.soldetro.graph.PrinoVan();
					this.BuildOutHeaps();
					if (com.soldetro.util.TSSystem.isDebugLevelOn(3))
					{
						this.PrintOutHeaps();
					}
					this.BuildTreeHeaps();
					this.ConnectHeaps();
					this.CountPaths();
				}
			}
			return status;
		}

		/// <summary>
		/// On success, hands the parent-owner state the heap graph, heapRoot, the start-to-finish
		/// distance and the original endpoints. It also maps each heap node to its original edge,
		/// each heap edge to its weight and kind, and each original node to its tree edge. SetFixed
		/// and SetPhase are written in every case, so without a tree they report no cycle and a
		/// count of 0.
		/// </summary>
		protected internal override void Finish()
		{
			PathCostTracker costs = (PathCostTracker)(object)this.GetOwner();
			TraversalState state = (TraversalState)(object)this.GetParentOwner();
			DisconnectedGraphData context = (DisconnectedGraphData)this.GetContext();
			if (this.treeBuilt)
			{
				state.SetMarked(true);
				state.SetGraph(this.heapGraph);
				state.SetNode(this.heapRoot);
				state.SetDepth(this.pathLabels.GetDistance(this.startNode));
				state.SetStartNode(context.GetNodeAlternate(this.startNode));
				state.SetEndNode(context.GetNodeAlternate(this.finishNode));
				state.SetCounter(costs.GetNodeValue(context.GetNodeAlternate(this.finishNode)));
				java.util.Iterator iterator = this.heapGraph.nodes().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.graph.TSNode heapNode = (com.soldetro.graph.TSNode)iterator.next();
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)heapNode.getUtilityObject();
					// heapRoot carries no edge and is skipped.
					if (edge != null)
					{
						state.SetEdgeByNode(heapNode, context.GetEdgeAlternate(edge));
					}
				}
				java.util.Iterator edgeIterator = this.heapGraph.edges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.graph.TSEdge heapEdge = (com.soldetro.graph.TSEdge)edgeIterator.next();
					state.SetEdgeIndex(heapEdge, this.GetEdgeWeight(heapEdge));
					state.SetEdgeValue(heapEdge, this.GetEdgeKind(heapEdge));
				}
				java.util.Iterator nodeIterator = this.GetGraph().nodes().iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
					com.soldetro.graph.TSEdge predecessor = this.pathLabels.GetPredecessorEdge(node);
					if (predecessor != null)
					{
						state.SetNodeEdge(context.GetNodeAlternate(node), context.GetEdgeAlternate(predecessor));
					}
				}
			}
			else
			{
				state.SetMarked(false);
			}
			state.SetFixed(!this.cyclic);
			state.SetPhase(this.pathCount);
		}

		internal override DisconnectedGraphData CreateContext()
		{
			return new DisconnectedGraphData();
		}
	}
}
