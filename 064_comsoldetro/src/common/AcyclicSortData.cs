using ikvm.runtime;

namespace com.soldetro.common
{
	
	using TSNode = com.soldetro.graph.TSNode;
	using TSDList = com.soldetro.util.TSDList;
	
	// This class holds the data for the topological sorter.
	internal class AcyclicSortData:DescribedBase
	{
		
		// This stores the topological order of the nodes.
		private TSDList nodeList;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void SetSortOrder(TSNode node, int value)
		{
			((OrderedNodeAttributes) GetWrapper(node)).OrderNumber = value;
		}
		internal virtual int GetSortOrder(TSNode node)
		{
			return ((OrderedNodeAttributes) GetWrapper(node)).OrderNumber;
		}
		internal virtual java.util.List GetNodeList()
		{
			return nodeList;
		}
		
		// Sets up the node list.
		private void InitializeList()
		{
			nodeList = new TSDList();
			// A new instance counts as acyclic until SetAcyclic says otherwise.
			acyclic = true;
		}
		
		// Constructs a new AcyclicSortData.
		internal AcyclicSortData()
		{
			InitializeList();
		}
		
		// Used to construct an instance of the subclass associated with this state.
		// @param node The node that has this record.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(TSNode node)
		{
			// Each node gets a record that holds its sort order number.
			return new OrderedNodeAttributes(node,this);
		}
		
		// Stores if the rooted graph or current subgraph is acyclic.
		private bool acyclic;
		internal virtual bool IsAcyclic()
		{
			return acyclic;
		}
		internal virtual void SetAcyclic(bool value)
		{
			int flag = value ? 1 : 0;
			acyclic = flag != 0;
		}
		
		// Returns a description of this data, for debugging purposes.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override System.String GetDataName()
		{
			int count;
			// A missing node list is shown as 0 nodes.
			if (nodeList != null)
			{
				count = nodeList.size();
			}
			else
			{
				count = 0;
			}
			return new java.lang.StringBuilder().append("\tnode list has ").append(count).append(" nodes").append(com.soldetro.util.TSSystem.eol).append("\tacyclic = ").append(acyclic).toString();
		}
	}
}
