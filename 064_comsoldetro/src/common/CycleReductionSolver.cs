/*
 * Chooses a set of edges to reverse so that a weighted directed graph loses its cycles, and
 * reports them as backward edges. Compute works on copies: per strongly connected component, or on
 * one copy of every edge. Each copy may be shrunk by merging parallel edges, cancelling opposite
 * pairs and splicing out degree-two nodes, with every step pushed as an action on the shared
 * NetworkState stack. The shrunk graph is then made acyclic, by topological ordering or by a
 * nested solver, and the actions are popped in reverse order to carry each reversal back to the
 * original edges. Finish maps the chosen edges into the EdgeLists parent owner.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Relies on the owner being a ProcessingOptions, the parent owner an EdgeLists and the context
	/// the NetworkState made by CreateContext; every GetContext and GetOwner cast below assumes
	/// this.
	/// </summary>
	public class CycleReductionSolver : EdgeNormalizer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CycleReductionSolver() => InitializeState();

		/// <summary>
		/// Appends each endpoint of the edge that now has exactly one in-edge and one out-edge, and
		/// returns how many were added (0 to 2) so the caller can adjust its pending count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int AddDegreeTwoEndpoints(TSEdge edge, TSDList degreeTwoNodes)
		{
			var source = edge.getSourceNode();
			var target = edge.getTargetNode();
			int added = 0;
			// A node whose in-neighbour equals its out-neighbour is skipped, because splicing it
			// out would join that neighbour to itself and create a self-loop.
			if (((source.inDegree() == 1 && source.outDegree() == 1) && ((source.inEdge().getSourceNode() != source.outEdge().getTargetNode()))))
			{
				degreeTwoNodes.add(source);
				added++;
			}

			if (((target.inDegree() == 1 && target.outDegree() == 1) && ((target.outEdge().getTargetNode() != target.inEdge().getSourceNode()))))
			{
				degreeTwoNodes.add(target);
				added++;
			}

			return added;
		}

		/// <summary>
		/// Runs reduce, break and restore in that order; the restore must come last because it
		/// relies on the reversal flags BreakCycles set on the merged edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReduceGraph(PrinoVan graph)
		{
			// CountEnabledSteps of 0 disables reductions, so nothing is pushed and
			// RestoreReductions would have nothing to pop.
			var options = (ProcessingOptions)GetOwner();
			if (options.CountEnabledSteps() > 0)
			{
				graph = ApplyReductions(graph);
			}

			// The reductions change the graph in place, so BreakCycles sees the shrunk graph.
			BreakCycles(graph);
			if (options.CountEnabledSteps() > 0)
			{
				RestoreReductions(graph);
			}
		}

		/// <summary>
		/// Debug dump at level 3 only; nodes are printed by the name of the node GetLinkedNode maps
		/// them to.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrintGraph(PrinoVan graph, int operation)
		{
			if (TSSystem.isDebugLevelOn(3))
			{
				var state = (NetworkState)GetContext();
				TSSystem.println("Graph after operation number " + operation, 3);
				var iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					var node = (TSNode)iterator.next();
					TSSystem.println("node: " + state.GetLinkedNode(node).getName(), 3);
				}

				var iterator2 = graph.edges().iterator();
				while (iterator2.hasNext())
				{
					var edge = (TSEdge)iterator2.next();
					TSSystem.println("edge: " + state.GetLinkedNode(edge.getSourceNode()).getName() + ", " + state.GetLinkedNode(edge.getTargetNode()).getName(), 3);
				}
			}
		}

		/// <summary>
		/// Counts edges whose source sorts strictly before their target; used only for the debug
		/// line in ReverseByTopologicalOrder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountForwardEdges(PrinoVan graph, AcyclicSortData sortData)
		{
			int forwardEdges = 0;
			var iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				var edge = (TSEdge)iterator.next();
				if (sortData.GetSortOrder(edge.getSourceNode()) < sortData.GetSortOrder(edge.getTargetNode()))
				{
					forwardEdges++;
				}
			}

			return forwardEdges;
		}

		/// <summary>
		/// Dispatches on the kind code each Reduce method sets: 1 multi-edge, 2 opposite pair, 3
		/// degree-two node. Any other kind is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreAction(PrinoVan graph, NetworkAction action)
		{
			if (action.GetKind() == 1)
			{
				TSSystem.println("restore multi edges:", 3);
				RestoreMultiEdges(graph, action);
			}
			else if (action.GetKind() == 2)
			{
				TSSystem.println("restore opposite edges:", 3);
				RestoreOppositeEdges(graph, action);
			}
			else if (action.GetKind() == 3)
			{
				TSSystem.println("restore degree two nodes:", 3);
				RestoreDegreeTwoNode(graph, action);
			}
		}

		/// <summary>
		/// Fills the three candidate lists in one scan of the graph. Each list holds one
		/// representative per bundle or pair, found by marking the other members as touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindReductions(PrinoVan graph, TSDList multiEdges, TSDList oppositeEdges, TSDList degreeTwoNodes)
		{
			var state = (NetworkState)GetContext();
			var iterator = graph.edges().iterator();
			TSEdge edge;
			while (iterator.hasNext())
			{
				edge = (TSEdge)iterator.next();
				// An edge already marked as a parallel of an earlier edge is skipped, so a bundle
				// of three u->v edges gives one list entry, not three.
				if (!state.IsTouched(edge))
				{
					TSNode sourceNode = edge.getSourceNode();
					TSNode targetNode = edge.getTargetNode();
					var iterator2 = sourceNode.outEdges().iterator();
					int hasParallel = 0;
					while (iterator2.hasNext())
					{
						var otherEdge = (TSEdge)iterator2.next();
						if (otherEdge != edge && otherEdge.getTargetNode() == targetNode)
						{
							state.SetTouched(otherEdge, true);
							hasParallel = 1;
						}
					}

					if (hasParallel != 0)
					{
						multiEdges.add(edge);
					}
				}
			}

			// The touched flags are cleared between passes, so the multi-edge marks don't hide
			// edges from the opposite-pair pass.
			iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				edge = (TSEdge)iterator.next();
				state.SetTouched(edge, false);
			}

			iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				edge = (TSEdge)iterator.next();
				if (!state.IsTouched(edge))
				{
					var iterator3 = edge.getTargetNode().outEdges().iterator();
					int hasOpposite = 0;
					while (iterator3.hasNext())
					{
						var outEdge = (TSEdge)iterator3.next();
						// Marking the v->u edge as touched keeps the pair from being listed a
						// second time when the scan reaches it.
						if (outEdge.getTargetNode() == edge.getSourceNode())
						{
							hasOpposite = 1;
							state.SetTouched(outEdge, true);
						}
					}

					if (hasOpposite != 0)
					{
						oppositeEdges.add(edge);
					}
				}
			}

			var nodeIterator = graph.nodes().iterator();
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}

				var node = (TSNode)nodeIterator.next();
				// The same degree-two test as AddDegreeTwoEndpoints, applied to every node.
				if (node.inDegree() == 1 && node.outDegree() == 1 && node.inEdge().getSourceNode() != node.outEdge().getTargetNode())
				{
					degreeTwoNodes.add(node);
				}
			}
		}

		/// <summary>
		/// Replaces the chain a-&gt;node-&gt;b by one edge a-&gt;b weighted with the smaller of the
		/// two weights, since reversing either edge breaks the chain. Example: in-weight 4 and
		/// out-weight 7 give a merged weight of 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReduceDegreeTwoNode(TSNode node)
		{
			if (TSSystem.isDebugLevelOn(3))
			{
				TSSystem.println("degree two node reduction: " + node.getName(), 3);
			}

			var state = (NetworkState)GetContext();
			var action = new NetworkAction();
			var removedEdges = action.GetEdges();
			var inEdge = node.inEdge();
			var outEdge = node.outEdge();
			// The in-edge is stored first and the out-edge second; RestoreDegreeTwoNode reads them
			// back by index 0 and 1.
			removedEdges.add(inEdge);
			removedEdges.add(outEdge);
			var ownerGraph = node.getOwnerGraph();
			int inWeight = state.GetWeight(inEdge);
			int outWeight = state.GetWeight(outEdge);
			int weight = outWeight;
			if (inWeight < outWeight)
			{
				weight = inWeight;
			}

			// The endpoints are read from the stored edges after the node is removed, so the edge
			// objects keep their endpoint references.
			ownerGraph.remove(node);
			var sourceNode = inEdge.getSourceNode();
			var targetNode = outEdge.getTargetNode();
			var mergedEdge = ownerGraph.addEdge(sourceNode, targetNode);
			state.SetWeight(mergedEdge, weight);
			// The node and merged edge are recorded so the restore can put the node back and drop
			// the merged edge.
			action.SetNode(node);
			action.SetEdge(mergedEdge);
			action.SetKind(3);
			state.PushAction(action);
		}

		/// <summary>
		/// Applies one reduction from the head of the first non-empty list, in the order
		/// multi-edges, then opposite pairs, then degree-two nodes. UpdateReductionLists removes
		/// index 0 of the list that matches the pushed kind, so both must keep this same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyNextReduction(TSDList multiEdges, TSDList oppositeEdges, TSDList degreeTwoNodes)
		{
			if (multiEdges.size() > 0)
			{
				ReduceMultiEdge((TSEdge)multiEdges.get(0));
			}
			else if (oppositeEdges.size() > 0)
			{
				ReduceOppositeEdge((TSEdge)oppositeEdges.get(0));
			}
			else if (degreeTwoNodes.size() > 0)
			{
				ReduceDegreeTwoNode((TSNode)degreeTwoNodes.get(0));
			}
		}

		/// <summary>
		/// Copies the given edges into a new PrinoVan registered in the state's entries, creating
		/// one replacement node per distinct original node. Returns null for an empty list, so
		/// callers must check for it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private PrinoVan BuildSubgraph(List edges)
		{
			var state = (NetworkState)GetContext();
			var iterator = edges.iterator();
			PrinoVan prinoVan = null;
			if (edges.size() > 0)
			{
				prinoVan = new PrinoVan();
				state.GetEntries().add(prinoVan);
			}

			while (iterator.hasNext())
			{
				var edge = (TSEdge)iterator.next();
				var sourceNode = edge.getSourceNode();
				var targetNode = edge.getTargetNode();
				// A node already mapped by an earlier edge reuses its replacement, so shared
				// endpoints stay shared in the copy.
				if (state.GetReplacementNode(sourceNode) == null)
				{
					var replacement = prinoVan.addNode();
					if (TSSystem.isDebugLevelOn(3))
					{
						replacement.setName(sourceNode.getName());
					}

					state.SetLinkedNode(replacement, sourceNode);
					state.SetReplacementNode(sourceNode, replacement);
				}

				if (state.GetReplacementNode(targetNode) == null)
				{
					var replacement = prinoVan.addNode();
					if (TSSystem.isDebugLevelOn(3))
					{
						replacement.setName(targetNode.getName());
					}

					state.SetLinkedNode(replacement, targetNode);
					state.SetReplacementNode(targetNode, replacement);
				}

				var copy = prinoVan.addEdge(state.GetReplacementNode(sourceNode), state.GetReplacementNode(targetNode));
				// Both directions of the mapping are stored; TransferReversals follows GetNextEdge
				// from each copy back to the original edge.
				state.SetNextEdge(copy, edge);
				state.SetReversedEdge(edge, copy);
			}

			return prinoVan;
		}

		/// <summary>
		/// Repeats single reductions until no candidates remain, keeping pending equal to the total
		/// number of list entries. The graph is changed in place and returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private PrinoVan ApplyReductions(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			var multiEdges = new TSDList();
			var oppositeEdges = new TSDList();
			var degreeTwoNodes = new TSDList();
			FindReductions(graph, multiEdges, oppositeEdges, degreeTwoNodes);
			// Example: two multi-edges, one opposite pair and no degree-two nodes start pending at
			// 3.
			int pending = ((multiEdges.size() + oppositeEdges.size()) + degreeTwoNodes.size());
			int step = 0;
			if (TSSystem.isDebugLevelOn(3))
			{
				PrintGraph(graph, step);
			}

			while (true)
			{
				if (pending <= 0)
				{
					break;
				}

				// Marks the state as changed; BreakCycles then uses the recursive solver instead
				// of the topological ordering.
				state.SetChanged(true);
				ApplyNextReduction(multiEdges, oppositeEdges, degreeTwoNodes);
				if (TSSystem.isDebugLevelOn(3))
				{
					step++;
					PrintGraph(graph, step);
				}

				// One entry was consumed; the update adds or subtracts the candidates that the
				// reduction created or removed.
				pending--;
				pending += UpdateReductionLists(multiEdges, oppositeEdges, degreeTwoNodes);
			}

			return graph;
		}

		/// <summary>
		/// Reinserts every edge of a collapsed bundle and drops the merged edge. If the merged edge
		/// was reversed, each original edge is flipped and flagged too, since all of them ran in
		/// the merged direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreMultiEdges(PrinoVan graph, NetworkAction action)
		{
			var state = (NetworkState)GetContext();
			var mergedEdge = action.GetEdge();
			bool reversed = state.IsReversed(mergedEdge);
			var parallelEdges = action.GetEdges();
			var iterator = parallelEdges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var parallelEdge = (TSEdge)iterator.next();
				if (reversed)
				{
					var sourceNode = parallelEdge.getSourceNode();
					parallelEdge.setSourceNode(parallelEdge.getTargetNode());
					parallelEdge.setTargetNode(sourceNode);
					state.SetReversed(parallelEdge, true);
				}

				graph.insert(parallelEdge);
			}

			// The merged edge is discarded after the originals are back, so the endpoints keep
			// their connections throughout.
			graph.discard(mergedEdge);
		}

		/// <summary>
		/// Adjusts the candidate lists after the action just pushed and returns the net change in
		/// the number of entries. Edges that vanished are dropped from the other lists, and new
		/// edges or newly degree-two endpoints are added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int UpdateReductionLists(TSDList multiEdges, TSDList oppositeEdges, TSDList degreeTwoNodes)
		{
			var state = (NetworkState)GetContext();
			var action = state.PeekAction();
			int change = 0;
			if (action.GetKind() == 1)
			{
				multiEdges.remove(0);
				var removedEdges = action.GetEdges();
				var iterator = removedEdges.iterator();
				int droppedOpposites = 0;
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}

					var removedEdge = (TSEdge)iterator.next();
					// A collapsed parallel edge may also have been the representative of an
					// opposite pair; it no longer exists, so its entry is removed.
					if (oppositeEdges.remove(removedEdge))
					{
						change += -1;
						droppedOpposites++;
					}
				}

				// The opposite edge is still present, so the merged edge takes over as the one
				// representative. Example: two dropped entries give change -2 then +1.
				if (droppedOpposites > 0)
				{
					oppositeEdges.add(action.GetEdge());
					change++;
				}

				// Collapsing a bundle lowers the endpoints' degrees, which may make them
				// degree-two nodes now.
				change += AddDegreeTwoEndpoints(action.GetEdge(), degreeTwoNodes);
			}
			else if (action.GetKind() == 2)
			{
				oppositeEdges.remove(0);
				var iterator2 = action.GetEdges().iterator();
				TSEdge removedEdge = null;
				while (true)
				{
					if (!iterator2.hasNext())
					{
						break;
					}

					removedEdge = (TSEdge)iterator2.next();
					if (multiEdges.remove(removedEdge))
					{
						change += -1;
					}
				}

				// After the loop removedEdge holds the last edge of the pair, so its endpoints,
				// the pair's two nodes, are tested for degree two.
				change += AddDegreeTwoEndpoints(removedEdge, degreeTwoNodes);
			}
			else if (action.GetKind() == 3)
			{
				degreeTwoNodes.remove(0);
				var mergedEdge = action.GetEdge();
				var sourceNode = mergedEdge.getSourceNode();
				var targetNode = mergedEdge.getTargetNode();
				var iterator2 = sourceNode.outEdges().iterator();
				int parallelCount = 0;
				TSEdge oppositeEdge = null;
				TSEdge candidate;
				while (true)
				{
					// The count stops at 2 because only the cases 0 and exactly 1 lead to an
					// action below.
					if (!iterator2.hasNext() || parallelCount >= 2)
					{
						break;
					}

					candidate = (TSEdge)iterator2.next();
					if (candidate != mergedEdge && candidate.getSourceNode() == sourceNode && candidate.getTargetNode() == targetNode)
					{
						parallelCount++;
					}
				}

				// Searches the source's in-edges for an edge from the target, the reverse of the
				// merged edge.
				iterator2 = sourceNode.inEdges().iterator();
				while (true)
				{
					if (!iterator2.hasNext() || oppositeEdge != null)
					{
						break;
					}

					candidate = (TSEdge)iterator2.next();
					if (candidate.getTargetNode() == sourceNode && candidate.getSourceNode() == targetNode)
					{
						oppositeEdge = candidate;
					}
				}

				// Exactly one existing a->b edge means the merged edge has now formed a new
				// bundle.
				if (parallelCount == 1)
				{
					multiEdges.add(mergedEdge);
					change++;
				}

				// The opposite pair is added only when there is no bundle, because multi-edges are
				// handled first.
				if (parallelCount == 0 && oppositeEdge != null)
				{
					oppositeEdges.add(mergedEdge);
					change++;
				}

				// The endpoints' degrees changed with the splice, so any stale entries are dropped
				// before they are tested again below.
				if (degreeTwoNodes.remove(sourceNode))
				{
					change += -1;
				}

				if (degreeTwoNodes.remove(targetNode))
				{
					change += -1;
				}

				change += AddDegreeTwoEndpoints(mergedEdge, degreeTwoNodes);
			}

			return change;
		}

		/// <summary>
		/// Replaces every source-&gt;target edge, the given one included, by one edge carrying
		/// their summed weight. Example: weights 2, 3 and 5 give a merged edge of weight 10. The
		/// removed edges are kept in the action for RestoreMultiEdges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReduceMultiEdge(TSEdge edge)
		{
			if (TSSystem.isDebugLevelOn(3))
			{
				TSSystem.println("multi edge reduction: " + edge.getSourceNode().getName() + ", " + edge.getTargetNode().getName(), 3);
			}

			var state = (NetworkState)GetContext();
			var action = new NetworkAction();
			var sourceNode = edge.getSourceNode();
			var targetNode = edge.getTargetNode();
			var iterator = sourceNode.outEdges().iterator();
			int totalWeight = 0;
			var parallelEdges = action.GetEdges();
			var ownerGraph = edge.getOwnerGraph();
			TSEdge parallelEdge;
			while (iterator.hasNext())
			{
				parallelEdge = (TSEdge)iterator.next();
				if (parallelEdge.getTargetNode() == targetNode)
				{
					parallelEdges.add(parallelEdge);
					totalWeight += state.GetWeight(parallelEdge);
				}
			}

			iterator = parallelEdges.iterator();
			while (iterator.hasNext())
			{
				parallelEdge = (TSEdge)iterator.next();
				ownerGraph.remove(parallelEdge);
			}

			var mergedEdge = ownerGraph.addEdge(sourceNode, targetNode);
			state.SetWeight(mergedEdge, totalWeight);
			action.SetKind(1);
			action.SetEdge(mergedEdge);
			state.PushAction(action);
		}

		/// <summary>
		/// With no reduction applied, the graph is ordered directly; otherwise the shrunk graph is
		/// handed to a fresh solver.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BreakCycles(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			if (!state.IsChanged())
			{
				ReverseByTopologicalOrder(graph);
			}
			else
			{
				ReverseByRecursion(graph);
			}
		}

		/// <summary>
		/// Puts an opposite pair back and reverses exactly one of its two edges, chosen by whether
		/// the rest of the graph already reaches from the lighter edge's source to its target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreOppositeEdges(PrinoVan graph, NetworkAction action)
		{
			var state = (NetworkState)GetContext();
			var pair = action.GetEdges();
			var lighterEdge = (TSEdge)pair.get(0);
			var heavierEdge = (TSEdge)pair.get(1);
			var residualEdge = action.GetEdge();
			var sourceNode = lighterEdge.getSourceNode();
			var targetNode = lighterEdge.getTargetNode();
			TSNode swapNode;
			TSEdge swapEdge;
			// The pair is ordered so that lighterEdge really is the lighter edge and
			// sourceNode/targetNode are its endpoints.
			if (state.GetWeight(heavierEdge) < state.GetWeight(lighterEdge))
			{
				swapNode = sourceNode;
				sourceNode = targetNode;
				targetNode = swapNode;
				swapEdge = heavierEdge;
				heavierEdge = lighterEdge;
				lighterEdge = swapEdge;
			}

			if (residualEdge != null)
			{
				graph.discard(residualEdge);
			}

			// A directed search (SetUndirected(false)) from the lighter edge's source to its
			// target over the graph, which at this point contains neither edge of the pair.
			var pathSearch = new ShortestPathAlgorithm();
			var searchState = new UndirectedSearchState(graph);
			var searchResult = new SearchResult();
			pathSearch.SetOwner(searchState);
			pathSearch.SetParentOwner(searchResult);
			searchState.SetUndirected(false);
			searchState.SetStartNode(sourceNode);
			searchState.SetFinishNode(targetNode);
			int returnCode = pathSearch.Run();
			searchState.Clear();
			// A failing sub-algorithm sets the return code to 99 but does not stop the restore;
			// Compute returns this code at the end.
			if (returnCode != 0)
			{
				((DisconnectedGraphData)state).SetReturnCode(99);
				if (TSSystem.isDebugLevelOn(1))
				{
					TSSystem.println("Error in path exists alg. Return code = " + returnCode, 1);
				}
			}

			// With no such path, turning the lighter edge around to match the heavier one creates
			// no cycle at the lower cost. With a path, keeping the heavier edge would close a
			// cycle through it, so the heavier edge is turned instead.
			if (!searchResult.IsFound())
			{
				swapNode = lighterEdge.getSourceNode();
				lighterEdge.setSourceNode(lighterEdge.getTargetNode());
				lighterEdge.setTargetNode(swapNode);
				state.SetReversed(lighterEdge, true);
			}
			else
			{
				swapNode = heavierEdge.getSourceNode();
				heavierEdge.setSourceNode(heavierEdge.getTargetNode());
				heavierEdge.setTargetNode(swapNode);
				state.SetReversed(heavierEdge, true);
			}

			searchResult.Clear();
			// Both edges are reinserted whichever one was reversed.
			graph.insert(lighterEdge);
			graph.insert(heavierEdge);
		}

		/// <summary>
		/// Cancels an edge u-&gt;v against its reverse v-&gt;u. Both are removed and, if their
		/// weights differ, one residual edge is added in the heavier direction carrying the
		/// difference. Example: weight 5 against 3 leaves u-&gt;v with weight 2; equal weights
		/// leave no residual.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReduceOppositeEdge(TSEdge edge)
		{
			if (TSSystem.isDebugLevelOn(3))
			{
				TSSystem.println("opposite edge reduction: " + edge.getSourceNode().getName() + ", " + edge.getTargetNode().getName(), 3);
			}

			var state = (NetworkState)GetContext();
			var action = new NetworkAction();
			var ownerGraph = edge.getOwnerGraph();
			var reverseEdge = EdgeNormalizer.FindEdge(edge.getTargetNode(), edge.getSourceNode());
			int weight = state.GetWeight(edge);
			int reverseWeight = state.GetWeight(reverseEdge);
			var removedEdges = action.GetEdges();
			// The given edge is stored first and its reverse second; RestoreOppositeEdges reads
			// them by index and swaps them if needed.
			removedEdges.add(edge);
			removedEdges.add(reverseEdge);
			var sourceNode = edge.getSourceNode();
			var targetNode = edge.getTargetNode();
			TSEdge residualEdge;
			if (weight < reverseWeight)
			{
				residualEdge = ownerGraph.addEdge(targetNode, sourceNode);
				state.SetWeight(residualEdge, reverseWeight - weight);
				action.SetEdge(residualEdge);
			}
			else if (weight > reverseWeight)
			{
				residualEdge = ownerGraph.addEdge(sourceNode, targetNode);
				state.SetWeight(residualEdge, weight - reverseWeight);
				action.SetEdge(residualEdge);
			}

			ownerGraph.remove(edge);
			ownerGraph.remove(reverseEdge);
			action.SetKind(2);
			state.PushAction(action);
		}

		/// <summary>
		/// Orders the nodes with a weighted topological heuristic and reverses every edge whose
		/// source sorts after its target, so all edges point forward in the order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReverseByTopologicalOrder(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			var sorter = new TopologicalSorter();
			var edgeValues = new EdgeValueStore(graph);
			var sortData = new AcyclicSortData();
			sorter.SetSuppressed(true);
			sorter.SetOwner(edgeValues);
			sorter.SetParentOwner(sortData);
			var iterator = graph.edges().iterator();
			TSEdge item;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				item = (TSEdge)iterator.next();
				// Each edge's weight is passed to the sorter as its edge value.
				edgeValues.SetEdgeValue2(item, state.GetWeight(item));
			}

			int returnCode = sorter.Run();
			if (returnCode != 0)
			{
				((DisconnectedGraphData)state).SetReturnCode(99);
				if (TSSystem.isDebugLevelOn(1))
				{
					TSSystem.println("Error in topological heuristic alg. Return code = " + returnCode, 1);
				}
			}

			edgeValues.Clear();
			if (TSSystem.isDebugLevelOn(3))
			{
				TSSystem.println("out degree first: " + CountForwardEdges(graph, sortData) + " edges", 3);
			}

			iterator = graph.edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					sortData.Clear();
					return;
				}

				var edge = (TSEdge)iterator.next();
				// Edges whose ends sort equally or in order keep their direction; only backward
				// edges are flipped and flagged.
				if (sortData.GetSortOrder(edge.getSourceNode()) > sortData.GetSortOrder(edge.getTargetNode()))
				{
					state.SetReversed(edge, true);
					var sourceNode = edge.getSourceNode();
					var targetNode = edge.getTargetNode();
					edge.setSourceNode(targetNode);
					edge.setTargetNode(sourceNode);
				}
			}
		}

		/// <summary>
		/// Puts a spliced-out node back and removes the merged edge. If the merged edge was
		/// reversed, only the lighter of the two chain edges is flipped, since that alone breaks
		/// the path. On equal weights the second, outgoing edge is flipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreDegreeTwoNode(PrinoVan graph, NetworkAction action)
		{
			var state = (NetworkState)GetContext();
			var mergedEdge = action.GetEdge();
			bool reversed = state.IsReversed(mergedEdge);
			var chainNode = action.GetNode();
			var chainEdges = action.GetEdges();
			var firstEdge = (TSEdge)chainEdges.get(0);
			var secondEdge = (TSEdge)chainEdges.get(1);
			if (reversed)
			{
				TSNode swapNode;
				if (state.GetWeight(firstEdge) < state.GetWeight(secondEdge))
				{
					swapNode = firstEdge.getSourceNode();
					firstEdge.setSourceNode(firstEdge.getTargetNode());
					firstEdge.setTargetNode(swapNode);
					state.SetReversed(firstEdge, true);
				}
				else
				{
					swapNode = secondEdge.getSourceNode();
					secondEdge.setSourceNode(secondEdge.getTargetNode());
					secondEdge.setTargetNode(swapNode);
					state.SetReversed(secondEdge, true);
				}
			}

			// The node is reinserted before the merged edge is discarded.
			graph.insert(chainNode);
			graph.discard(mergedEdge);
		}

		/// <summary>
		/// Runs a new solver on the shrunk graph with the same step count, then flips and flags
		/// every edge the nested run reports as backward. A failing nested run sets the return code
		/// to 99.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReverseByRecursion(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			var options = (ProcessingOptions)GetOwner();
			var solver = new CycleReductionSolver();
			var subOptions = new ProcessingOptions(graph);
			var edgeLists = new EdgeLists();
			solver.SetSuppressed(true);
			solver.SetOwner(subOptions);
			solver.SetParentOwner(edgeLists);
			subOptions.SetLevel3(options.CountEnabledSteps());
			int returnCode = solver.Run();
			subOptions.Clear();
			if (returnCode != 0)
			{
				((DisconnectedGraphData)state).SetReturnCode(99);
				if (TSSystem.isDebugLevelOn(1))
				{
					TSSystem.println("Error in recursive call. Return code = " + returnCode, 1);
				}
			}

			var iterator = edgeLists.GetEdges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					edgeLists.Clear();
					return;
				}

				var edge = (TSEdge)iterator.next();
				state.SetReversed(edge, true);
				var sourceNode = edge.getSourceNode();
				var targetNode = edge.getTargetNode();
				edge.setSourceNode(targetNode);
				edge.setTargetNode(sourceNode);
			}
		}

		/// <summary>
		/// Pops actions until the stack is empty, so the last reduction is undone first and each
		/// restore sees the graph exactly as it was when its reduction ran.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreReductions(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			// Debug step numbers start at 1000 so restore dumps stand apart from reduction dumps,
			// which count up from 0.
			int step = 1000;
			if (TSSystem.isDebugLevelOn(3))
			{
				PrintGraph(graph, step);
			}

			while (true)
			{
				if (state.IsActionStackEmpty())
				{
					break;
				}

				var action = state.PopAction();
				RestoreAction(graph, action);
				if (TSSystem.isDebugLevelOn(3))
				{
					step++;
					PrintGraph(graph, step);
				}
			}
		}

		/// <summary>
		/// Flips back any reversed edge whose original direction would close no cycle, repeating
		/// whole passes until one pass changes nothing. Each un-reversal clears the flag and
		/// removes the edge from the output list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveUnnecessaryReversals(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			var edges = new TSDList();
			edges.addAll(graph.edges());
			var outputEdges = state.GetOutputEdges();
			int changed = 1;
			TSEdge lastChanged = null;
			while (true)
			{
				if (changed == 0)
				{
					break;
				}

				changed = 0;
				var iterator = edges.iterator();
				int reachedLast = 0;
				while (true)
				{
					if (!iterator.hasNext() || reachedLast != 0)
					{
						break;
					}

					var edge = (TSEdge)iterator.next();
					// A pass stops right after the edge flipped back last in the previous pass if
					// nothing changed before it, because every edge after it was already tested
					// with the graph in its present state.
					if (edge == lastChanged)
					{
						reachedLast = 1;
					}

					if (!state.IsReversed(edge))
					{
						continue;
					}

					var sourceNode = edge.getSourceNode();
					var targetNode = edge.getTargetNode();
					// The edge is taken out during the test so it can't itself be part of the
					// cycle being looked for.
					graph.remove(edge);
					var cycleDriver = new NewCycleDriver();
					cycleDriver.SetSuppressed(true);
					var endpoints = new EdgeEndpoints(graph);
					cycleDriver.SetOwner(endpoints);
					var cycleFlag = new CreatesCycleFlag();
					cycleDriver.SetParentOwner(cycleFlag);
					// The endpoints are swapped to ask whether the edge in its original direction,
					// target to source, would close a cycle.
					endpoints.SetSourceNode(targetNode);
					endpoints.SetTargetNode(sourceNode);
					int returnCode = cycleDriver.Run();
					endpoints.Clear();
					// The edge is reinserted before its direction is changed below.
					graph.insert(edge);
					if (returnCode != 0)
					{
						((DisconnectedGraphData)state).SetReturnCode(99);
						TSSystem.println("error in new cycles test algorithm.", 1);
					}

					if (!cycleFlag.IsCreatesCycle())
					{
						if (TSSystem.isDebugLevelOn(3))
						{
							TSSystem.println("edge " + edge.getSourceNode().getName() + ", " + edge.getTargetNode().getName() + " not necessary", 3);
						}

						lastChanged = edge;
						changed = 1;
						state.SetReversed(edge, false);
						outputEdges.remove(edge);
						var originalSource = edge.getSourceNode();
						edge.setSourceNode(edge.getTargetNode());
						edge.setTargetNode(originalSource);
					}

					cycleFlag.Clear();
				}
			}
		}

		/// <summary>
		/// Copies each copy edge's reversal flag to its original through GetNextEdge and adds
		/// reversed originals to the output edges Finish reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TransferReversals(PrinoVan graph)
		{
			var state = (NetworkState)GetContext();
			var iterator = graph.edges().iterator();
			var outputEdges = state.GetOutputEdges();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var edge = (TSEdge)iterator.next();
				state.SetReversed(state.GetNextEdge(edge), state.IsReversed(edge));
				if (state.IsReversed(edge))
				{
					outputEdges.add(state.GetNextEdge(edge));
				}
			}
		}

		private void InitializeState()
		{
		}

		/// <summary>
		/// Splits the graph with a strongly connected component search and solves each non-empty
		/// edge component on its own copy. Unnecessary reversals are pruned only when
		/// CountEnabledSteps exceeds 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReduceComponents()
		{
			var prinoVan = GetGraph();
			var state = (NetworkState)GetContext();
			var options = (ProcessingOptions)GetOwner();
			var componentSearch = new ComponentSearchTask();
			var graphState = new DefaultGraphState(prinoVan);
			componentSearch.SetOwner(graphState);
			var componentGroups = new ComponentGroups();
			componentSearch.SetParentOwner(componentGroups);
			int returnCode = componentSearch.Run();
			if (returnCode != 0)
			{
				((DisconnectedGraphData)state).SetReturnCode(99);
				TSSystem.println("Error in SCC alg. Return code = " + returnCode, 1);
			}

			// The component list is read before the groups are cleared, and the iteration
			// continues on that list.
			var edgeComponents = (TSDList)componentGroups.GetEdgeComponents();
			var iterator = edgeComponents.iterator();
			graphState.Clear();
			componentGroups.Clear();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var component = (List)iterator.next();
				if (component.size() <= 0)
				{
					continue;
				}

				PrinoVan subgraph = BuildSubgraph(component);
				ReduceGraph(subgraph);
				if (options.CountEnabledSteps() > 1)
				{
					RemoveUnnecessaryReversals(subgraph);
				}

				TransferReversals(subgraph);
			}
		}

		/// <summary>
		/// Returns 1 when there is no owner, 3 when there is no parent owner, and 0 when both are
		/// set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			if (GetOwner() == null)
			{
				return 1;
			}

			if (GetParentOwner() == null)
			{
				return 3;
			}

			return 0;
		}

		/// <summary>
		/// Empties both output lists and marks every edge of the parent owner's graph as not
		/// backward before a run. A null graph skips the marking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			var edgeLists = (EdgeLists)GetParentOwner();
			var prinoVan = edgeLists.GetGraph();
			edgeLists.GetEdges().clear();
			edgeLists.GetReflexiveEdges().clear();
			if (prinoVan != null)
			{
				var iterator = prinoVan.edges().iterator();
				while (iterator.hasNext())
				{
					var edge = (TSEdge)iterator.next();
					edgeLists.SetBackwardEdge(edge, false);
				}
			}
		}

		protected internal override void Setup()
		{
		}

		/// <summary>
		/// Self-loops are removed first. With reductions enabled the work is split by component;
		/// otherwise one copy of all edges is solved without pruning. The result is the state's
		/// return code, 0 or 99 after any failed sub-algorithm.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			var prinoVan = GetGraph();
			var state = (NetworkState)GetContext();
			var options = (ProcessingOptions)GetOwner();
			RemoveSelfLoops();
			if (options.CountEnabledSteps() > 0)
			{
				ReduceComponents();
			}
			else
			{
				var allEdges = new TSDList();
				allEdges.addAll(prinoVan.edges());
				var graphToReduce = BuildSubgraph(allEdges);
				// An empty graph gives no copy, so there is nothing to reduce or transfer.
				if (graphToReduce != null)
				{
					ReduceGraph(graphToReduce);
					TransferReversals(graphToReduce);
				}
			}

			return state.GetReturnCode();
		}

		/// <summary>
		/// Fills the parent owner for the state's graph: every output edge, mapped through
		/// GetEdgeAlternate, is added to the edge list and marked backward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			var edgeLists = (EdgeLists)GetParentOwner();
			var state = (NetworkState)GetContext();
			edgeLists.Initialize(state.GetGraph2());
			var iterator = state.GetOutputEdges().iterator();
			List edges = edgeLists.GetEdges();
			List reflexiveEdges = edgeLists.GetReflexiveEdges();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var outputEdge = (TSEdge)iterator.next();
				edges.add(state.GetEdgeAlternate(outputEdge));
				edgeLists.SetBackwardEdge(state.GetEdgeAlternate(outputEdge), true);
			}

			// For each node, the edges the state keeps in that node's list are mapped the same way
			// into the reflexive-edge list.
			iterator = GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var node = (TSNode)iterator.next();
				var iterator2 = state.GetNodeList(node).iterator();
				while (iterator2.hasNext())
				{
					var reflexiveEdge = (TSEdge)iterator2.next();
					reflexiveEdges.add(state.GetEdgeAlternate(reflexiveEdge));
				}
			}
		}

		internal override void ProcessEdges()
		{
		}

		/// <summary>
		/// Supplies the NetworkState that every GetContext cast in this class expects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			return new NetworkState();
		}
	}
}
