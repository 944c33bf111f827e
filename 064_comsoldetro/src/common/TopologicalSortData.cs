using ikvm.runtime;

namespace com.soldetro.common
{
	
	using TSNode = com.soldetro.graph.TSNode;
	using TSDList = com.soldetro.util.TSDList;
	
	// This class holds the state of the topological sorter. It stores all the temporary data needed for the algorithm to run to completion.
	internal class TopologicalSortData:DisconnectedGraphData
	{
		
		// Stores the nodes in sorted order.
		private TSDList sortedNodes;
		
		// Stores the nodes that are ready to be sorted.
		private TSDList sourceNodes;
		
		// Stores the nodes that still have unsorted predecessors.
		private TSDList candidateNodes;
		
		// Constructs the state.
		internal TopologicalSortData()
		{
			// The lists are created at construction so the sorter can add to them without null
			// checks.
			InitializeLists();
		}
		
		// Below are internal methods for manipulating the node data.
		internal virtual void SetRemainingInDegree(TSNode node, int value)
		{
			((DegreeCountingNode) GetWrapper(node)).inDegree = value;
		}
		internal virtual TSDList GetSortedNodes()
		{
			return sortedNodes;
		}
		internal virtual int GetRemainingInDegree(TSNode node)
		{
			return ((DegreeCountingNode) GetWrapper(node)).inDegree;
		}
		internal virtual void SetOutDegree(TSNode node, int value)
		{
			GraphOwnedObject wrapper = GetWrapper(node);
			((DegreeCountingNode) wrapper).outDegree = value;
		}
		internal virtual int GetOutDegree(TSNode node)
		{
			GraphOwnedObject wrapper = GetWrapper(node);
			return ((DegreeCountingNode) wrapper).outDegree;
		}
		internal virtual TSDList GetSourceNodes()
		{
			return sourceNodes;
		}
		internal virtual TSDList GetCandidateNodes()
		{
			return candidateNodes;
		}
		
		// Creates the lists used by the sorting algorithm.
		private void InitializeLists()
		{
			sortedNodes = new TSDList();
			sourceNodes = new TSDList();
			candidateNodes = new TSDList();
		}
		// Used to construct an instance of the subclass associated with this state.
		internal override NodeBackedObject CreateNodeWrapper(TSNode node)
		{
			// Each node wrapper keeps its own remaining in-degree and out-degree counters.
			return new DegreeCountingNode(node, this);
		}
		
		// Returns a description of the lists held by this state, for debugging purposes.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override System.String GetDataName()
		{
			int sortedCount;
			// Each list may be null, so the description counts a missing list as 0 nodes.
			if (sortedNodes != null)
			{
				sortedCount = sortedNodes.size();
			}
			else
			{
				sortedCount = 0;
			}
			int sourceCount;
			if (sourceNodes != null)
			{
				sourceCount = sourceNodes.size();
			}
			else
			{
				sourceCount = 0;
			}
			
			int candidateCount;
			if (candidateNodes != null)
			{
				candidateCount = candidateNodes.size();
			}
			else
			{
				candidateCount = 0;
			}
			
			return new java.lang.StringBuilder().append("\tsorted node list has ").append(sortedCount).append(" nodes").append(com.soldetro.util.TSSystem.eol).append("\tsource list has ").append(sourceCount).append(" nodes").append(com.soldetro.util.TSSystem.eol).append("\tcandidate list has ").append(candidateCount).append(" nodes").toString();
		}
	}
}
