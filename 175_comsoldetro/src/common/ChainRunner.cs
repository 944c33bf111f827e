namespace com.soldetro.common
{
	/// <summary>
	/// A depth-first search: the graph library's DepthFirstSearch driven as a LayoutPipeline, with
	/// an OrderingVisitor as input and a NodeOffsetMap as result.
	/// </summary>
	public class ChainRunner : DepthFirstSearch, LayoutPipeline
	{
		public void SetSource(IStepInput input) { LayoutPipelineSupport.SetInput(this, input); }
		public void SetSink(IStepInput output) { LayoutPipelineSupport.SetResult(this, output); }
	}

	/// <summary>The graph a ChainRunner searches: SetPath(nodes) gives the order of start nodes, SetStartNode(node) one start node, SetUndirected(bool) whether edges count both ways.</summary>
	public class OrderingVisitor : SearchContext, IStepInput
	{
		public OrderingVisitor(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}
	}

	/// <summary>What a ChainRunner found: GetEdgeWeight(edge) gives the edge's kind (1 tree, 2 back, 3 forward, 4 cross), GetNodeIndex(node) the node's visiting number, GetNodeList() the nodes in finishing order.</summary>
	public class NodeOffsetMap : GraphLabelMap, IStepInput
	{
		public NodeOffsetMap(int nodeCapacity, int edgeCapacity) : base(nodeCapacity, edgeCapacity)
		{
		}
	}
}
