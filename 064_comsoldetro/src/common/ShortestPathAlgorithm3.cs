/*
 * Computes single-source shortest distances and predecessor edges on a working graph, then hands
 * them to PathLabels. Setup copies the start node, the undirected option, edge costs and
 * undirected flags out of PathSettings. Apply removes every node that is not reachable from the
 * start and remembers those nodes so Commit can reinsert them. Compute tries three methods in
 * turn, each starting from cleared distances: a topological pass for acyclic, fully directed
 * graphs, then Dijkstra when no cost is negative, then Bellman-Ford. Finish maps each node and
 * edge back through the context when writing the labels.
 */
using ikvm.@internal;
using IKVM.Attributes;

using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ShortestPathAlgorithm3 : EdgeNormalizer
	{
		/// <summary>
		/// Works in rounds. currentNodes holds the nodes whose distance dropped in the previous
		/// round, and each round relaxes their outgoing edges, plus their incoming edges where
		/// those are undirected. The loop ends when no distance changed or after numberOfNodes
		/// rounds. If nodes are still pending at that point, the method returns 18
		/// (StatusNegativeCycle). Example: with start A and an undirected edge A–B of cost -1, B
		/// drops to -1, then A to -2, then B to -3, so the list never empties and 18 is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ComputeBellmanFord()
		{
			int result = 0;
			ObjectLinkedList currentNodes = new ObjectLinkedList();
			ObjectLinkedList nextNodes = new ObjectLinkedList();
			ObjectHashSet queuedNodes = new ObjectHashSet();

			this.SetDistance(this.startNode, 0);

			currentNodes.add(this.startNode);
			int round = 1;

			while (!currentNodes.isEmpty() && round <= this.GetGraph().numberOfNodes())
			{
				nextNodes.clear();
				// queuedNodes keeps a node whose distance drops several times within one round
				// from entering nextNodes more than once.
				queuedNodes.clear();

				java.util.Iterator iterator = currentNodes.iterator();
				while (iterator.hasNext())
				{
					TSNode tsn = (TSNode)iterator.next();
					int ti = this.GetDistance(tsn);

					java.util.Iterator iterator2 = tsn.outEdges().iterator();

					while (iterator2.hasNext())
					{
						TSEdge tse = (TSEdge)iterator2.next();
						int ti2 = this.GetEdgeCost(tse);
						TSNode targetNode = tse.getTargetNode();
						// ti is finite here, because only nodes that were given a distance are
						// ever queued.
						if (ti + ti2 < this.GetDistance(targetNode))
						{
							this.SetDistance(targetNode, ti + ti2);
							this.SetPredecessorEdge(targetNode, tse);
							if (queuedNodes.add(targetNode))
							{
								nextNodes.add(targetNode);
							}
						}
					} 
					// Incoming edges are walked backwards only when the whole graph is undirected
					// or that edge is flagged. The walk relaxes the edge's source node using the
					// same cost.
					iterator2 = tsn.inEdges().iterator();
					while (iterator2.hasNext())
					{
						TSEdge tse2 = (TSEdge)iterator2.next();
						if (this.undirected || this.IsEdgeUndirected(tse2))
						{
							int ti2 = this.GetEdgeCost(tse2);
							TSNode sourceNode = tse2.getSourceNode();
							if (ti + ti2 < this.GetDistance(sourceNode))
							{

								this.SetDistance(sourceNode, ti + ti2);
								this.SetPredecessorEdge(sourceNode, tse2);
								if (queuedNodes.add(sourceNode) == true)
								{
									nextNodes.add(sourceNode);
								}
							}
						}
					} 
				}
				// The lists are swapped rather than reallocated; the old list is cleared at the
				// top of the next round.
				ObjectLinkedList swap = currentNodes;
				currentNodes = nextNodes;
				nextNodes = swap;
				round++;
			} 
			// A non-empty list here means the loop stopped on the round limit before the distances
			// settled.
			if (!currentNodes.isEmpty())
			{
				result = 18;
			} 
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetEdgeCost(TSEdge tse, int i)
		{
			this.edgeCosts.put(tse, new java.lang.Integer(i));
		}

		/// <summary>
		/// Gives int.MaxValue for a node that has not been reached. NodeDistanceComparer reads
		/// distances through this method as well.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetDistance(TSNode tsn)
		{
			int result = 2147483647;
			java.lang.Integer integer = (java.lang.Integer)this.distances.get(tsn);
			if (integer != null)
			{
				result = integer.intValue();
			} 
			return result;
		}

		/// <summary>
		/// The node leaves nodeQueue while it still sorts by its old distance and is added back
		/// after the change. This keeps the queue's order in step with current distances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateDistance(TSNode tsn, int i)
		{
			this.nodeQueue.remove(tsn);
			this.SetDistance(tsn, i);
			this.nodeQueue.add(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPredecessorEdge(TSNode tsn, TSEdge tse)
		{
			this.predecessorEdges.put(tsn, tse);
		}

		/// <summary>
		/// Removes from the graph every node that is not in the given list and records each one in
		/// removedNodes. The graph's nodes are copied first so the iteration does not run over the
		/// collection being changed. The list becomes a hash set so that each membership test is a
		/// lookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveUnreachableNodes(java.util.List list)
		{
			PrinoVan prinoVan = this.GetGraph();
			TSArrayList.InitializeStatics();
			TSArrayList nodesCopy = new TSArrayList(prinoVan.nodes());
			ObjectHashSet set = new ObjectHashSet(list);

			java.util.Iterator iterator = nodesCopy.iterator();
			while (iterator.hasNext())
			{
				TSNode tsn = (TSNode)iterator.next();
				if (!set.contains(tsn))
				{
					prinoVan.remove(tsn);
					this.removedNodes.add(tsn);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetEdgeUndirected(TSEdge tse, bool flag)
		{
			int num = flag ? 1 : 0;
			if (num != 0)
			{
				this.undirectedEdges.add(tse);
				return;
			}
			this.undirectedEdges.remove(tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSEdge GetPredecessorEdge(TSNode tsn)
		{
			return (TSEdge)this.predecessorEdges.get(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetDistance(TSNode tsn, int i)
		{
			this.distances.put(tsn, new java.lang.Integer(i));
		}

		/// <summary>
		/// Setup stores a cost for every edge in the graph, so the default of 1 applies only to
		/// edges it did not see.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetEdgeCost(TSEdge tse)
		{
			int result = 1;
			java.lang.Integer integer = (java.lang.Integer)this.edgeCosts.get(tse);
			if (integer != null)
			{
				result = integer.intValue();
			} 
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEdgeUndirected(TSEdge tse)
		{
			return this.undirectedEdges.contains(tse);
		}

		/// <summary>
		/// Runs only when no edge is undirected. It returns 99 (StatusUnsupported) in that case or
		/// when the topological sort finds a cycle, and on both failures it sets no distance. On
		/// success, nodes are visited in topological order, so each source's distance is final
		/// before the incoming edges of its targets are examined; negative costs need no special
		/// care.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ComputeAcyclic()
		{
			int result = 0;

			if (this.HasUndirectedEdges())
			{
				result = 99;
			} 
			else {
				PrinoVan prinoVan = this.GetGraph();
				TopologicalSortAlgorithm topologicalSort = new TopologicalSortAlgorithm();
				TopologicalOrderSettings orderSettings = new TopologicalOrderSettings(prinoVan);
				AcyclicCheck acyclicCheck = new AcyclicCheck(prinoVan.numberOfNodes());
				topologicalSort.SetOwner(orderSettings);
				topologicalSort.SetParentOwner(acyclicCheck);

				topologicalSort.Run();

				if (acyclicCheck.IsAcyclic())
				{
					this.SetDistance(this.startNode, 0);
					java.util.Iterator iterator = acyclicCheck.GetNodeList().iterator();

					while (iterator.hasNext())
					{
						TSNode tsn = (TSNode)iterator.next();
						java.util.Iterator iterator2 = tsn.inEdges().iterator();

						while (iterator2.hasNext())
						{
							TSEdge tse = (TSEdge)iterator2.next();
							int ti = this.GetEdgeCost(tse);
							TSNode sourceNode = tse.getSourceNode();
							int ti2 = this.GetDistance(sourceNode);
							// Sources still at int.MaxValue are unreached, and skipping them also
							// prevents overflow. For example, int.MaxValue + 5 would wrap to
							// -2147483644 and wrongly win.
							if (ti2 != 2147483647 && ti2 + ti < this.GetDistance(tsn))
							{
								this.SetDistance(tsn, ti2 + ti);
								this.SetPredecessorEdge(tsn, tse);
							}
						}
					}
				} 
				else {
					result = 99;
				}
				// The temporary sort settings and result are cleared on both the acyclic and the
				// cyclic path.
				orderSettings.Clear();
				acyclicCheck.Clear();
			}
			return result;
		}

		/// <summary>
		/// Returns true at once when the whole graph is undirected. Otherwise it scans the edges
		/// and stops at the first flagged one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasUndirectedEdges()
		{
			int hasUndirected = this.undirected ? 1 : 0;
			if (hasUndirected == 0)
			{
				java.util.Iterator iterator = this.GetGraph().edges().iterator();

				while (iterator.hasNext() && hasUndirected == 0)
				{
					TSEdge edge = (TSEdge)iterator.next();
					if (this.IsEdgeUndirected(edge))
					{
						hasUndirected = 1;
					}
				}
			}
			return hasUndirected != 0;
		}

		/// <summary>
		/// Returns 17 (StatusNegativeCost) without setting any distance if any edge cost is
		/// negative, which leaves the work to Bellman-Ford. Otherwise it repeatedly takes the node
		/// with the smallest distance from nodeQueue and relaxes its outgoing edges, plus its
		/// incoming edges where those are undirected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ComputeDijkstra()
		{
			int result = 0;

			if (this.HasNegativeCosts())
			{
				result = 17;
			} 
			else {
				this.nodeQueue.clear();
				this.UpdateDistance(this.startNode, 0);
				while (!this.nodeQueue.isEmpty())
				{
					// first() is the lowest node under NodeDistanceComparer: the smallest
					// distance, then the smallest ID.
					TSNode tsn = (TSNode)this.nodeQueue.first();
					this.nodeQueue.remove(tsn);
					int ti = this.GetDistance(tsn);
					java.util.Iterator iterator = tsn.outEdges().iterator();

					while (iterator.hasNext())
					{
						TSEdge tse = (TSEdge)iterator.next();
						int ti2 = this.GetEdgeCost(tse);
						TSNode targetNode = tse.getTargetNode();
						if (ti + ti2 < this.GetDistance(targetNode))
						{
							this.UpdateDistance(targetNode, ti + ti2);
							this.SetPredecessorEdge(targetNode, tse);
						}
					} 
					iterator = tsn.inEdges().iterator();
					while (iterator.hasNext())
					{
						TSEdge tse2 = (TSEdge)iterator.next();
						if (this.undirected || this.IsEdgeUndirected(tse2))
						{
							int ti2 = this.GetEdgeCost(tse2);
							TSNode sourceNode = tse2.getSourceNode();
							if (ti + ti2 < this.GetDistance(sourceNode))
							{
								this.UpdateDistance(sourceNode, ti + ti2);
								this.SetPredecessorEdge(sourceNode, tse2);
							}
						}
					} 
				} 
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasNegativeCosts()
		{
			int negativeFound = 0;
			java.util.Iterator iterator = this.GetGraph().edges().iterator();

			while (iterator.hasNext() && negativeFound == 0)
			{
				TSEdge edge = (TSEdge)iterator.next();
				int cost = this.GetEdgeCost(edge);
				if (cost < 0)
				{
					negativeFound = 1;
				}
			}
			return negativeFound != 0;
		}

		/// <summary>
		/// The queue's comparer holds this instance, so it can read distances while ordering nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPathAlgorithm3()
		{
			this.edgeCosts = new TSHashMap();
			this.undirectedEdges = new ObjectHashSet();
			this.predecessorEdges = new TSHashMap();
			this.distances = new TSHashMap();
			this.nodeQueue = new TSTreeSet(new NodeDistanceComparer(this));
		}

		/// <summary>
		/// Checks run in order and the first failure wins. It returns 1 when there is no owner, 3
		/// when there is no parent owner, 8 when there is no start node, and 5 when the start node
		/// belongs to another graph or is not owned. Otherwise it returns 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int result = 0;
			PathSettings settings = (PathSettings)this.GetOwner();
			PathLabels labels = (PathLabels)this.GetParentOwner();
			if (settings == null)
			{
				result = 1;
			} 
			else if (labels == null)
			{
				result = 3;
			} 
			else if (settings.GetStartNode() == null)
			{
				result = 8;
			} 
			else if (settings.GetStartNode().getOwnerGraph() != settings.GetGraph() || !settings.GetStartNode().isOwned())
			{
				result = 5;
			} 
			return result;
		}

		/// <summary>
		/// Clears the labels first, so results from an earlier run do not remain on nodes this run
		/// leaves unlabelled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			((PathLabels)this.GetParentOwner()).ClearLabels();
		}

		/// <summary>
		/// Settings are keyed by the edges that the context maps each working edge to, while costs
		/// and flags here are keyed by the working edges themselves; the start node is likewise
		/// mapped into the working graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Setup()
		{
			PrinoVan prinoVan = this.GetGraph();
			PathSettings settings = (PathSettings)this.GetOwner();
			DisconnectedGraphData context = this.GetContext();
			this.startNode = context.GetNodeReference(settings.GetStartNode());
			this.undirected = settings.IsUndirected();
			// Clearing both collections keeps costs and flags from an earlier run from carrying
			// over.
			this.edgeCosts.clear();
			this.undirectedEdges.clear();
			java.util.Iterator iterator = prinoVan.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tse = (TSEdge)iterator.next();
				TSEdge originalEdge = context.GetEdgeAlternate(tse);
				if (settings.GetEdgeFlag(originalEdge))
				{
					this.SetEdgeUndirected(tse, true); 
				}
				this.SetEdgeCost(tse, settings.GetEdgeValue(originalEdge));
			}
		}

		/// <summary>
		/// Runs a breadth-first traversal from startNode that honours the same undirected option
		/// and flags, which yields the reachable nodes. Every other node is removed from the graph,
		/// so later passes over its nodes and edges see only reachable ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Apply()
		{
			PrinoVan prinoVan = this.GetGraph();
			BreadthFirstTraversal traversal = new BreadthFirstTraversal();
			TraversalGraph traversalGraph = new TraversalGraph(prinoVan);
			NodeLabelTable labels = new NodeLabelTable(prinoVan.numberOfNodes());
			traversal.SetOwner(traversalGraph);
			traversal.SetParentOwner(labels);
			traversalGraph.SetUndirected(this.undirected);

			java.util.Iterator iterator = prinoVan.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tse = (TSEdge)iterator.next();
				traversalGraph.SetEdgeFlag(tse, this.IsEdgeUndirected(tse));
			}
			// removedNodes is created fresh here; Commit reads it.
			this.removedNodes = new TSDList();
			traversalGraph.SetStartNode(this.startNode);
			traversal.Run();

			this.RemoveUnreachableNodes(labels.NodeList());
			traversalGraph.Clear();
			labels.Clear();
		}

		/// <summary>
		/// Reinserts the nodes that Apply removed; removedNodes stays null until Apply has run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Commit()
		{
			PrinoVan prinoVan = this.GetGraph();
			java.util.Iterator iterator = this.removedNodes.iterator();
			while (iterator.hasNext())
			{
				TSNode tsn = (TSNode)iterator.next();
				prinoVan.insert(tsn);
			}
		}

		/// <summary>
		/// Each fallback runs only when the previous method returned a non-zero value, and the last
		/// result is returned. Example: a cycle with all costs positive gives 99 from the
		/// topological pass, then 0 from Dijkstra. A cycle that also has a negative cost gives 99,
		/// then 17, then 0 or 18 from Bellman-Ford.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			this.predecessorEdges.clear();
			this.distances.clear();
			int num = this.ComputeAcyclic();
			if (num != 0)
			{
				num = this.ComputeDijkstra();
			}
			if (num != 0)
			{
				num = this.ComputeBellmanFord();
			}
			return num;
		}

		/// <summary>
		/// Writes a distance for every node in the working graph, int.MaxValue where none was set.
		/// A predecessor is written only where one was recorded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			DisconnectedGraphData context = this.GetContext();
			PathLabels labels = (PathLabels)this.GetParentOwner();
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode tsn = (TSNode)iterator.next();
				TSNode originalNode = context.GetNodeAlternate(tsn);
				TSEdge tse = this.GetPredecessorEdge(tsn);
				labels.SetDistance(originalNode, this.GetDistance(tsn));
				if (tse != null)
				{
					labels.SetPredecessorEdge(originalNode, context.GetEdgeAlternate(tse));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			return new DisconnectedGraphData();
		}
		
		/// <summary>
		/// Static accessor that lets NodeDistanceComparer read the private distances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)][Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static int DistanceOf(ShortestPathAlgorithm3 algorithm, TSNode node)
		{
			return algorithm.GetDistance(node);
		}

		/// <summary>
		/// Copied from the settings in Setup; when true, every edge is relaxed in both directions.
		/// </summary>
		private bool undirected;

		private TSNode startNode;

		private java.util.Map edgeCosts;

		/// <summary>
		/// Holds the working edges whose original edges were flagged in the settings.
		/// </summary>
		private java.util.Set undirectedEdges;

		private java.util.List removedNodes;

		private java.util.Map predecessorEdges;

		private java.util.Map distances;

		private TSTreeSet nodeQueue;
	}
}
