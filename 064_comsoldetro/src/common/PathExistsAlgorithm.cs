/*
 * Computes a flow from the network's source to its sink by repeated path augmentation over a
 * residual copy of the graph. Compute builds a subgraph of nodes with positive distance and edges
 * with positive flow that are reachable from the source. It then splits labeled nodes, pairs every
 * edge with a hidden reverse edge and seeds the edge bounds. Next it loops: a solver supplied by a
 * subclass finds a path, and the path's bottleneck amount is pushed along it. On each edge,
 * capacity holds the amount pushed so far and the edge flow amount acts as its bound. At the end
 * the totals are written back to the original edges through their residual links.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public abstract class PathExistsAlgorithm : EdgeNormalizer
	{
		/// <summary>
		/// Holds the reverse edges made by CreateReverseEdges; IsOriginalEdge tests membership
		/// here, so any edge not in this set counts as a forward edge.
		/// </summary>
		private Set reverseEdges;

		/// <summary>
		/// Maps each forward edge to its reverse and each reverse back to its forward edge, which
		/// is why it is sized at twice the edge count.
		/// </summary>
		private Map edgeCopies;

		/// <summary>
		/// Compute calls this after every solver run, and returning false ends the loop; the path
		/// from that last run is still augmented by its bottleneck.
		/// </summary>
		internal abstract bool CanAugment(DescribedBase path);

		internal abstract void SetSource(AbstractGraphObject labeler, TSNode node);

		/// <summary>
		/// The returned edges must be graph edges or their reverses from CreateReverseEdges,
		/// because GetBottleneck and Augment look each one up in edgeCopies.
		/// </summary>
		internal abstract TSDList GetPathEdges(DescribedBase path);

		internal abstract void SetTarget(AbstractGraphObject labeler, TSNode node);

		/// <summary>
		/// Compute creates a new solver and a new path on every iteration but only one labeler per
		/// run.
		/// </summary>
		internal abstract GraphProcessor CreateSolver();

		internal abstract AbstractGraphObject CreateLabeler();

		internal abstract DescribedBase CreatePath();

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PathExistsAlgorithm(int capacity)
		{
			this.reverseEdges = new ObjectHashSet(capacity);
			this.edgeCopies = new TSHashMap(capacity * 2);
		}

		/// <summary>
		/// Copies only nodes with positive distance and only edges that have positive flow between
		/// such nodes. Each copy is cross-linked with its original: SetNodeLink points from copy to
		/// original, and SetNodeParent points from original to copy. The copy is then pruned to
		/// what the source can reach.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void BuildSubgraph()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			PrinoVan graph = this.GetGraph();
			TSNode sinkNode = network.GetSinkNode();
			PrinoVan subgraph = new PrinoVan();
			network.GetEntries().add(subgraph);

			Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				// Nodes at distance 0 or below get no copy, so any edge touching them is skipped
				// below.
				if (network.GetNodeDistance(node) > 0)
				{
					TSNode nodeCopy = subgraph.addNode();
					if (TSSystem.isDebugLevelOn(3))
					{
						nodeCopy.setName(node.getName());
					}
					network.SetNodeLink(nodeCopy, node);
					network.SetNodeParent(node, nodeCopy);
				}
			}

			Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge)edgeIterator.next();
				TSNode source = edge.getSourceNode();
				TSNode target = edge.getTargetNode();
				if (network.GetEdgeFlowAmount(edge) > 0
					&& network.GetNodeDistance(source) > 0
					&& network.GetNodeDistance(target) > 0)
				{
					TSEdge edgeCopy = subgraph.addEdge(network.GetNodeParent(source), network.GetNodeParent(target));
					// This residual link is how InitializeEdgeFlows reads the original's bound and
					// how TransferFlows writes the result back.
					network.SetResidualEdge(edgeCopy, edge);
				}
			}

			ShortestPathRunner runner = new ShortestPathRunner();
			SearchSettings settings = new SearchSettings(subgraph);
			NodeListResult reachable = new NodeListResult();
			runner.SetOwner(settings);
			runner.SetParentOwner(reachable);
			settings.SetStartNode(network.GetNodeParent(network.GetSourceNode()));
			int returnCode = runner.Run();
			settings.Clear();
			if (returnCode != 0)
			{
				network.SetReturnCode(99);
				TSSystem.println("Error in Reachable Nodes. Return code = " + returnCode, 1);
			}

			// If the sink's copy is unreachable, the whole subgraph is emptied and the parent
			// links are cleared, so nothing can be augmented.
			if (!reachable.GetNodeList().contains(network.GetNodeParent(sinkNode)))
			{
				TSArrayList.InitializeStatics();
				// Snapshots are taken because discarding edges and nodes changes the live
				// collections being iterated.
				TSArrayList subgraphEdges = new TSArrayList(subgraph.edges());
				TSArrayList.InitializeStatics();
				TSArrayList subgraphNodes = new TSArrayList(subgraph.nodes());

				Iterator iterator = subgraphEdges.iterator();
				while (iterator.hasNext())
				{
					subgraph.discard((TSEdge)iterator.next());
				}

				iterator = subgraphNodes.iterator();
				while (iterator.hasNext())
				{
					TSNode node = (TSNode)iterator.next();
					network.SetNodeParent(network.GetNodeLink(node), null);
					subgraph.discard(node);
				}
			}
			else
			{
				ObjectHashSet.InitializeClass();
				ObjectHashSet reachableNodes = new ObjectHashSet(reachable.GetNodeList());
				ObjectLinkedList unreachableNodes = new ObjectLinkedList(subgraph.nodes());
				unreachableNodes.removeAll(reachableNodes);

				Iterator iterator = unreachableNodes.iterator();
				while (iterator.hasNext())
				{
					TSNode node = (TSNode)iterator.next();
					TSArrayList.InitializeStatics();
					TSArrayList incidentEdges = new TSArrayList(node.outEdges());

					Iterator inEdgeIterator = node.inEdges().iterator();
					while (inEdgeIterator.hasNext())
					{
						TSEdge edge = (TSEdge)inEdgeIterator.next();
						// A self-loop is already in the out-edge list, so adding it again here
						// would discard the same edge twice.
						if (edge.getSourceNode() != edge.getTargetNode())
						{
							incidentEdges.add(edge);
						}
					}

					Iterator discardIterator = incidentEdges.iterator();
					while (discardIterator.hasNext())
					{
						subgraph.discard((TSEdge)discardIterator.next());
					}

					network.SetNodeParent(network.GetNodeLink(node), null);
					subgraph.discard(node);
				}
			}

			TSNode sourceNode = network.GetSourceNode();
			// When source and sink coincide, a dummy start node takes over every out-edge of the
			// source's copy, leaving that copy with only incoming edges.
			if (sourceNode == sinkNode)
			{
				TSNode sourceParent = network.GetNodeParent(sourceNode);
				TSNode dummyNode = subgraph.addNode();
				if (TSSystem.isDebugLevelOn(3))
				{
					dummyNode.setName(sourceParent.getName());
				}
				network.SetNodeLink(dummyNode, sourceNode);
				network.SetDummyStartNode(dummyNode);
				TSArrayList.InitializeStatics();
				TSArrayList outEdges = new TSArrayList(sourceParent.outEdges());

				Iterator iterator = outEdges.iterator();
				while (iterator.hasNext())
				{
					TSEdge edge = (TSEdge)iterator.next();
					edge.setSourceNode(dummyNode);
				}
			}

			network.SetGraph2(subgraph);
			reachable.Clear();
			// Runs on GetGraph3, so the split applies to whatever graph the network exposes there.
			this.SplitLabeledNodes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SplitLabeledNodes()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			PrinoVan graph = network.GetGraph3();
			TSArrayList.InitializeStatics();
			TSArrayList nodeList = new TSArrayList(graph.nodes());
			Iterator iterator = nodeList.iterator();
			while (iterator.hasNext())
			{
				TSNode node = (TSNode)iterator.next();
				if (this.IsLabeled(node))
				{
					TSNode entryNode = graph.addNode();
					TSArrayList.InitializeStatics();
					TSArrayList inEdges = new TSArrayList(node.inEdges());
					Iterator edgeIterator = inEdges.iterator();
					while (edgeIterator.hasNext())
					{
						TSEdge edge = (TSEdge)edgeIterator.next();
						edge.setTargetNode(entryNode);
					}
					graph.addEdge(entryNode, node);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateReverseEdges()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			PrinoVan graph = network.GetGraph3();
			TSArrayList.InitializeStatics();
			TSArrayList edgeList = new TSArrayList(graph.edges());
			ObjectHashSet.InitializeClass();
			this.reverseEdges = new ObjectHashSet(graph.numberOfEdges());
			this.edgeCopies = new TSHashMap(graph.numberOfEdges() * 2);
			Iterator iterator = edgeList.iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				TSEdge reverseEdge = graph.addEdge(edge.getTargetNode(), edge.getSourceNode());
				this.PutEdgeCopy(edge, reverseEdge);
				this.PutEdgeCopy(reverseEdge, edge);
				this.reverseEdges.add(reverseEdge);
				graph.remove(reverseEdge);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeEdgeFlows()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			PrinoVan graph = network.GetGraph3();
			Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				TSEdge residualEdge = network.GetResidualEdge(edge);
				if (residualEdge != null)
				{
					network.SetEdgeFlow(edge, network.GetEdgeFlowAmount(residualEdge));
				}
				else
				{
					TSNode targetLink = network.GetNodeLink(edge.getTargetNode());
					network.SetEdgeFlow(edge, network.GetNodeDistance(targetLink));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TransferFlows()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			PrinoVan graph = network.GetGraph3();
			Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				if (!this.IsOriginalEdge(edge))
				{
					edge = this.GetEdgeCopy(edge);
				}
				TSEdge residualEdge = network.GetResidualEdge(edge);
				if (residualEdge != null)
				{
					network.SetEdgeCapacity(residualEdge, network.GetEdgeCapacity(edge));
				}
			}
		}

		/// <summary>
		/// Hook that Compute calls once the labeler exists and before any search runs; it does
		/// nothing by default.
		/// </summary>
		internal virtual void Prepare(AbstractGraphObject labeler)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void Augment(AbstractGraphObject labeler, DescribedBase path, int amount)
		{
			TSDList pathEdges = this.GetPathEdges(path);
			FlowNetwork network = (FlowNetwork)this.GetContext();
			Iterator iterator = pathEdges.iterator();
			PrinoVan graph = network.GetGraph3();
			network.SetFlowValue(network.GetFlowValue() + amount);
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				if (this.IsOriginalEdge(edge))
				{
					if (network.GetEdgeCapacity(edge) == 0)
					{
						graph.insert(this.GetEdgeCopy(edge));
					}
					network.SetEdgeCapacity(edge, network.GetEdgeCapacity(edge) + amount);
					if (network.GetEdgeCapacity(edge) == network.GetEdgeFlowAmount(edge))
					{
						graph.remove(edge);
					}
				}
				else
				{
					TSEdge originalEdge = this.GetEdgeCopy(edge);
					if (network.GetEdgeCapacity(originalEdge) == network.GetEdgeFlowAmount(originalEdge))
					{
						graph.insert(originalEdge);
					}
					network.SetEdgeCapacity(originalEdge, network.GetEdgeCapacity(originalEdge) - amount);
					if (network.GetEdgeCapacity(originalEdge) == 0)
					{
						graph.remove(edge);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CopyEdgeFlow(TSEdge sourceEdge, TSEdge targetEdge, bool first)
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			network.SetEdgeFlow(targetEdge, network.GetEdgeFlowAmount(sourceEdge));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool IsLabeled(TSNode node)
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			// int.MaxValue marks a node that was never reached, so only reached nodes count as
			// labeled.
			return network.GetNodeDistance(network.GetNodeLink(node)) < int.MaxValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PutEdgeCopy(TSEdge edge, TSEdge copy)
		{
			this.edgeCopies.put(edge, copy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetBottleneck(DescribedBase path)
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			TSDList pathEdges = this.GetPathEdges(path);
			int bottleneck = 0;
			if (pathEdges.size() > 0)
			{
				Iterator iterator = pathEdges.iterator();
				bottleneck = int.MaxValue;
				while (iterator.hasNext())
				{
					TSEdge edge = (TSEdge)iterator.next();
					int residual = (this.IsOriginalEdge(edge)
						? (network.GetEdgeFlowAmount(edge) - network.GetEdgeCapacity(edge))
						: network.GetEdgeCapacity(this.GetEdgeCopy(edge)));
					if (residual < bottleneck)
					{
						bottleneck = residual;
					}
				}
			}
			return bottleneck;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSEdge GetEdgeCopy(TSEdge edge)
		{
			return (TSEdge)this.edgeCopies.get(edge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsOriginalEdge(TSEdge edge)
		{
			return !this.reverseEdges.contains(edge);
		}

		/// <summary>
		/// Compute's loop tests this alongside CanAugment; by default it never stops the loop
		/// early.
		/// </summary>
		internal virtual bool ShouldStop()
		{
			return false;
		}

		/// <summary>
		/// A default capacity of 32; CreateReverseEdges later replaces both collections with ones
		/// sized to the graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PathExistsAlgorithm()
			: this(32)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			FlowNetwork network = (FlowNetwork)this.GetContext();
			TSNode sourceNode = network.GetSourceNode();
			TSNode sinkNode = network.GetSinkNode();
			TSDList disconnectedNodes = network.GetDisconnectedNodes();
			if (!disconnectedNodes.contains(sourceNode) && !disconnectedNodes.contains(sinkNode))
			{
				this.BuildSubgraph();
				this.CreateReverseEdges();
				this.InitializeEdgeFlows();
				network.SetVisitor(this.CreateLabeler());
				this.Prepare(network.GetVisitor());
				if (network.GetGraph3().numberOfNodes() > 0)
				{
					bool augmenting = true;
					AbstractGraphObject labeler = network.GetVisitor();
					this.SetSource(labeler, network.GetNodeParent(sourceNode));
					this.SetTarget(labeler, network.GetNodeParent(sinkNode));
					// Only a PointToPointSettings labeler gets enabled; other labelers are used as
					// created.
					if (labeler is PointToPointSettings)
					{
						((PointToPointSettings)labeler).SetEnabled(true);
					}
					while (augmenting && !this.ShouldStop())
					{
						GraphProcessor solver = this.CreateSolver();
						DescribedBase path = this.CreatePath();
						solver.SetOwner(labeler);
						solver.SetParentOwner(path);
						int returnCode = solver.Run();
						if (returnCode == 18)
						{
							network.SetReturnCode(18);
						}
						else if (returnCode != 0)
						{
							network.SetReturnCode(99);
							if (TSSystem.isDebugLevelOn(1))
							{
								TSSystem.println("Error in path exists algorithm", 1);
								TSSystem.println("return code = " + returnCode, 1);
							}
						}
						augmenting = this.CanAugment(path);
						int bottleneck = this.GetBottleneck(path);
						this.Augment(labeler, path, bottleneck);
						path.Clear();
					}
					this.TransferFlows();
					labeler.Clear();
				}
			}
			return network.GetReturnCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void OnEdgesCollected(TSEdge edge, List edges)
		{
			base.OnEdgesCollected(edge, edges);
			FlowNetwork network = (FlowNetwork)this.GetContext();
			Iterator iterator = edges.iterator();
			PrinoVan graph = this.GetGraph();
			while (iterator.hasNext())
			{
				TSEdge collectedEdge = (TSEdge)iterator.next();
				TSNode sourceNode = collectedEdge.getSourceNode();
				TSNode targetNode = collectedEdge.getTargetNode();
				TSNode middleNode = graph.addNode();
				TSEdge firstEdge = graph.addEdge(sourceNode, middleNode);
				TSEdge secondEdge = graph.addEdge(middleNode, targetNode);
				network.SetReverseEdge(collectedEdge, firstEdge);
				this.CopyEdgeFlow(collectedEdge, firstEdge, true);
				this.CopyEdgeFlow(collectedEdge, secondEdge, false);
			}
		}

		internal override bool IsFlagSet()
		{
			return false;
		}

		internal override bool ShouldReverse()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			return new FlowNetwork();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Cleanup()
		{
			if (this.reverseEdges != null)
			{
				this.reverseEdges.clear();
			}
			if (this.edgeCopies != null)
			{
				this.edgeCopies.clear();
			}
			base.Cleanup();
		}
	}
}
