namespace com.soldetro.common
{
	/// <summary>
	/// Sorts the nodes of a graph topologically: the graph library's TopologicalSortAlgorithm
	/// driven as a LayoutPipeline, with a GraphNodeSource as input and a NodeOrdering as result.
	/// </summary>
	public class LayoutPipeline2 : TopologicalSortAlgorithm, LayoutPipeline
	{
		public void SetSource(IStepInput input) { LayoutPipelineSupport.SetInput(this, input); }
		public void SetSink(IStepInput output) { LayoutPipelineSupport.SetResult(this, output); }
	}

	/// <summary>The graph a LayoutPipeline2 sorts.</summary>
	public class GraphNodeSource : TopologicalOrderSettings, IStepInput
	{
		public GraphNodeSource(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}
	}

	/// <summary>
	/// The order a LayoutPipeline2 found: IsAcyclic() tells whether the graph was acyclic,
	/// GetNodeList() lists the nodes in order, GetNodeNumber(node) gives a node's number in it.
	/// </summary>
	public class NodeOrdering : AcyclicCheck, IStepInput
	{
		public NodeOrdering(int capacity) : base(capacity)
		{
		}
	}

	/// <summary>A LayoutPipeline2 as the constraint graph drives it, with pre- and post-node steps.</summary>
	public class ComponentTraversal : LayoutPipeline2
	{
	}

	/// <summary>The order a ComponentTraversal found.</summary>
	public class NodeIndexAssigner : NodeOrdering
	{
		public NodeIndexAssigner(int capacity) : base(capacity)
		{
		}
	}
}
