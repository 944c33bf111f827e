extern alias tsngraph;

namespace com.soldetro.common
{
	/// <summary>
	/// Divides a graph into clusters, component by component and within the group constraints:
	/// the graph library's component packer and partitioner driven as a LayoutPipeline, with
	/// ClusterOptions as input and a ClusterResult as result.
	/// </summary>
	internal class ClusterBuilder : ComponentPacker, LayoutPipeline, ClusterPipeline
	{
		public void SetSource(IStepInput input) { LayoutPipelineSupport.SetInput(this, input); }
		public void SetSink(IStepInput output) { LayoutPipelineSupport.SetResult(this, output); }
	}

	/// <summary>The node and edge weights and the clustering mode of a ClusterOptions.</summary>
	public interface ClusterRecorder
	{
		void SetNodeRank(com.soldetro.graph.TSNode node, int weight);

		void SetEdgeValue(com.soldetro.graph.TSEdge edge, int weight);

		void SetDefaultValue(int mode);
	}

	/// <summary>
	/// What to cluster: the graph, the least (SetLevel2) and most (SetLimit) number of clusters,
	/// whether single nodes are gathered (SetEnabled), the weight and balance scales, the group constraints, the
	/// node and edge weights and the mode.
	/// </summary>
	internal class ClusterOptions : tsngraph::com.soldetro.common.LayoutContext, IStepInput, ClusterRecorder
	{
		public ClusterOptions(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}

		void ClusterRecorder.SetEdgeValue(com.soldetro.graph.TSEdge edge, int weight) { this.SetEdgeValue(edge, weight); }
	}

	/// <summary>The clusters found (GetGroups()) and whether a group constraint was met (IsConstraintFulfilled(group)).</summary>
	internal class ClusterResult : tsngraph::com.soldetro.common.NodeGroupIndex, IStepInput
	{
	}

	/// <summary>A group constraint for the clustering: SetNodes(nodes) sets its nodes, SetMode(mode) its kind.</summary>
	public class ConstraintGroup : NodeGroupConstraint
	{
	}
}
