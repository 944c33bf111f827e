using ikvm.runtime;

namespace com.soldetro.common
{
	
	using TSEdge = com.soldetro.graph.TSEdge;
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using TSNode = com.soldetro.graph.TSNode;
	using TSDList = com.soldetro.util.TSDList;
	
	// This class implements the Topological Sorting algorithm that is used in the acyclic hierarchical layout algorithm.
	internal class TopologicalSorter:EdgeNormalizer
	{
		// Returns the next node to sort: a source node if there is one, otherwise the
		// candidate with the smallest remaining in-degree, preferring the larger out-degree.
		// @return The selected node.
		private TSNode SelectNextNode()
		{
			TopologicalSortData state = (TopologicalSortData) GetContext();
			TSDList sources = state.GetSourceNodes();
			
			TSNode selected;
			if (sources.size() > 0)
			{
				// Sources are taken first in, first out from the head of the list.
				selected = (TSNode) sources.remove(0);
			}
			else
			{
				TSDList candidates = state.GetCandidateNodes();
				java.util.Iterator candidateIterator = candidates.iterator();
				
				// The candidate list is not empty here as long as some node is still unsorted,
				// since every node starts in either the source or the candidate list; next() would
				// throw on an empty list.
				selected = (TSNode) candidateIterator.next();
				int bestRank = state.GetRemainingInDegree(selected);
				int bestOutDegree = state.GetOutDegree(selected);
				while (true)
				{
					if (!candidateIterator.hasNext())
					{
						break;
					}
					
					TSNode candidate = (TSNode) candidateIterator.next();
					int rank = state.GetRemainingInDegree(candidate);
					int outDegree = state.GetOutDegree(candidate);
					// Lower remaining in-degree wins; on a tie, the node with more unspent out
					// edges wins. Equal nodes keep the first one found, so list order breaks the
					// remaining ties.
					if (rank < bestRank || (rank == bestRank && outDegree > bestOutDegree))
					{
						selected = candidate;
						bestRank = state.GetRemainingInDegree(selected);
						bestOutDegree = state.GetOutDegree(selected);
					}
				}
				// The chosen candidate is taken out so it cannot be selected a second time.
				candidates.remove(selected);
			}
			return selected;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TopologicalSorter()
		{
		}
		
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			// Status 1 means no owner and 3 means an owner without a parent owner; 0 means both
			// are present.
			if (owner == null)
			{
				status = 1;
			}
			else if (parentOwner == null)
			{
				status = 3;
			}
			return status;
		}
		
		// The implementation for the reset procedure.
		protected internal override void Prepare()
		{
			AcyclicSortData sortData = (AcyclicSortData) GetParentOwner();
			PrinoVan graph = sortData.GetGraph();
			// The node list is cleared and every order set to 0, because Compute treats order 0 as
			// not yet sorted.
			sortData.GetNodeList().clear();
			if (graph != null)
			{
				java.util.Iterator nodeIterator = graph.nodes().iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					
					TSNode node = (TSNode) nodeIterator.next();
					sortData.SetSortOrder(node, 0);
				}
			}
		}
		
		protected internal override void Setup()
		{
		}
		
		// Sorts the nodes of the graph topologically. Each step takes the next node from the
		// source list, or else the best candidate, adds it to the sorted list, assigns its order
		// and updates the remaining degrees of its neighbors.
		protected internal override int Compute()
		{
			PrinoVan graph = GetGraph();
			TopologicalSortData state = (TopologicalSortData) GetContext();
			TSDList sources = state.GetSourceNodes();
			TSDList candidates = state.GetCandidateNodes();
			
			// Add all the nodes with indegree=0 to the source list.
			java.util.Iterator nodeIterator = graph.nodes().iterator();
			AcyclicSortData sortData = (AcyclicSortData) GetParentOwner();
			int nodeCount = graph.numberOfNodes();
			TSNode node;
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				node = (TSNode) nodeIterator.next();
				state.SetRemainingInDegree(node, node.inDegree());
				state.SetOutDegree(node, node.outDegree());
				if (node.inDegree() == 0)
				{
					sources.add(node);
				}
				else
				{
					candidates.add(node);
				}
			}
			
			// This visits all of the nodes of the graph.
			TSDList sorted = state.GetSortedNodes();
			// Orders start at 1 so that 0 stays free to mean unsorted.
			int order = 1;
			
			for (int t = 0; t < nodeCount; t++)
			{
				node = SelectNextNode();
				// The source list is fetched again after selection so later additions use the list
				// the state holds now.
				sources = state.GetSourceNodes();
				sorted.add(node);
				// The order is stored on the alternate node, which is also where the unsorted
				// check below reads it.
				sortData.SetSortOrder(state.GetNodeAlternate(node), order);
				++order;
				
				// This reduces the remaining in-degree of the targets of all its out edges.
				java.util.Iterator outIterator = node.outEdges().iterator();
				while (true)
				{
					if (!outIterator.hasNext())
					{
						break;
					}
					
					TSEdge edge = (TSEdge) outIterator.next();
					TSNode target = edge.getTargetNode();
					// When a cycle forced a candidate out early, a target can reach 0 here after
					// it is already sorted; the order check keeps it out of the source list.
					state.SetRemainingInDegree(target, state.GetRemainingInDegree(target) - 1);
					
					// If the target has no more unsorted predecessors and no order yet, it is moved to the source list.
					if (state.GetRemainingInDegree(target) == 0)
					{
						if (sortData.GetSortOrder(state.GetNodeAlternate(target)) == 0)
						{
							candidates.remove(target);
							sources.add(target);
						}
					}
				}
				
				// For all incoming edges of node, decrease the number of unspent out edges of the source node by one.
				java.util.Iterator inIterator = node.inEdges().iterator();
				while (true)
				{
					if (!inIterator.hasNext())
					{
						break;
					}
					
					TSEdge edge = (TSEdge) inIterator.next();
					TSNode source = edge.getSourceNode();
					// Out-degrees only fall, so the tie break in SelectNextNode favors nodes that
					// still have many unsorted successors.
					state.SetOutDegree(source, state.GetOutDegree(source) - 1);
				}
			}
			
			// The result code comes from the state, not from this loop.
			return state.GetReturnCode();
		}
		
		// Copies the sorted nodes and then the disconnected nodes into the algorithm data.
		protected internal override void Finish()
		{
			AcyclicSortData sortData = (AcyclicSortData) GetParentOwner();
			TopologicalSortData state = (TopologicalSortData) GetContext();
			PrinoVan graph = GetGraph();
			sortData.Initialize(state.GetGraph2());
			int nodeCount = graph.numberOfNodes();
			TSDList nodeList = (TSDList) sortData.GetNodeList();
			java.util.Iterator iterator = state.GetSortedNodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				
				TSNode node = (TSNode) iterator.next();
				nodeList.add(state.GetNodeAlternate(node));
			}
			// Disconnected nodes are numbered after all sorted nodes: with 5 nodes they get 6, 7
			// and so on.
			int order = nodeCount;
			iterator = state.GetDisconnectedNodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				
				TSNode node = (TSNode) iterator.next();
				nodeList.add(state.GetNodeAlternate(node));
				// The counter goes up before it is stored, so the first disconnected node gets
				// nodeCount + 1.
				++order;
				sortData.SetSortOrder(state.GetNodeAlternate(node), order);
			}
		}
		
		internal override void RemoveSelfLoops()
		{
		}
		
		// Creates the state used by this algorithm.
		internal override DisconnectedGraphData CreateContext()
		{
			return new TopologicalSortData();
		}
	}
}
