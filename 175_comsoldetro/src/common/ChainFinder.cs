namespace com.soldetro.common
{
	/// <summary>
	/// Finds the biconnected components of a graph: the graph library's BiconnectedComponents
	/// driven as a LayoutPipeline, with a GraphAdapter as input and a ResultCollector as result.
	/// </summary>
	public class ChainFinder : BiconnectedComponents, LayoutPipeline
	{
		public void SetSource(IStepInput input) { LayoutPipelineSupport.SetInput(this, input); }
		public void SetSink(IStepInput output) { LayoutPipelineSupport.SetResult(this, output); }
	}

	/// <summary>The graph a ChainFinder works on.</summary>
	public class GraphAdapter : BlankLabelGraph, IStepInput
	{
		public GraphAdapter(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}
	}

	/// <summary>What a ChainFinder found: GetComponents() the components (node lists), BuildFilteredPair() their edge lists with the edge count.</summary>
	public class ResultCollector : ConnectivityResult, IStepInput
	{
	}
}
