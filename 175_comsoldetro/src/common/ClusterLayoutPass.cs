namespace com.soldetro.common
{
	/// <summary>
	/// Finds the connected components of a graph: the graph library's ComponentFinder driven as a
	/// LayoutPipeline, with a GraphWrapper as input and a CollectorStage as result.
	/// </summary>
	public class ClusterLayoutPass : ComponentFinder, LayoutPipeline
	{
		public void SetSource(IStepInput input) { LayoutPipelineSupport.SetInput(this, input); }
		public void SetSink(IStepInput output) { LayoutPipelineSupport.SetResult(this, output); }
	}

	/// <summary>The graph whose components a ClusterLayoutPass finds.</summary>
	public class GraphWrapper : BlankLabelGraph2, IStepInput
	{
		public GraphWrapper(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}
	}

	/// <summary>
	/// The components a ClusterLayoutPass found: GetComponents() lists them (each a list of nodes)
	/// and GetNodeValue(node) gives the number of the node's component.
	/// </summary>
	public class CollectorStage : ComponentIndex, IStepInput
	{
	}
}
