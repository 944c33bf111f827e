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

	/// <summary>The graph a ChainRunner searches: a(nodes) gives the order of start nodes, a_(node) one start node, a(bool) whether edges count both ways.</summary>
	public class OrderingVisitor : SearchContext, IStepInput
	{
		public OrderingVisitor(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}

		public void a(java.util.List startNodes) { this.SetPath(startNodes); }
		public void a_(com.soldetro.graph.TSNode start) { this.SetStartNode(start); }
		public void a(bool undirected) { this.SetUndirected(undirected); }
	}

	/// <summary>What a ChainRunner found: b(edge) gives the edge's kind (1 tree, 2 back, 3 forward, 4 cross), b(node) the node's visiting number, d() the nodes in finishing order.</summary>
	public class NodeOffsetMap : GraphLabelMap, IStepInput
	{
		public NodeOffsetMap(int nodeCapacity, int edgeCapacity) : base(nodeCapacity, edgeCapacity)
		{
		}

		public int b(com.soldetro.graph.TSEdge edge) { return this.GetEdgeWeight(edge); }
		public int b(com.soldetro.graph.TSNode node) { return this.GetNodeIndex(node); }
		public java.util.List d() { return this.GetNodeList(); }
	}
}
