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
		void c(com.soldetro.graph.TSNode node, int weight);

		void a(com.soldetro.graph.TSEdge edge, int weight);

		void c(int mode);
	}

	/// <summary>
	/// What to cluster: the graph, the least (b) and most (a) number of clusters, whether single
	/// nodes are gathered (b(bool)), the weight and balance scales, the group constraints, the
	/// node and edge weights and the mode.
	/// </summary>
	internal class ClusterOptions : tsngraph::com.soldetro.common.LayoutContext, IStepInput, ClusterRecorder
	{
		public ClusterOptions(com.soldetro.graph.PrinoVan graph) : base(graph)
		{
		}

		public void a(int maximum) { this.SetLimit(maximum); }
		public void b(int minimum) { this.SetLevel2(minimum); }
		public void b(bool gatherSingles) { this.SetEnabled(gatherSingles); }
		public void b(double weightScale) { this.SetWeight(weightScale); }
		public void a(double balanceScale) { this.SetScale(balanceScale); }
		public void a(java.util.List constraints) { this.SetItems(constraints); }
		public void c(com.soldetro.graph.TSNode node, int weight) { this.SetNodeRank(node, weight); }
		public void a(com.soldetro.graph.TSEdge edge, int weight) { this.SetEdgeValue(edge, weight); }
		public void c(int mode) { this.SetDefaultValue(mode); }
	}

	/// <summary>The clusters found (d()) and whether a group constraint was met (a(group)).</summary>
	internal class ClusterResult : tsngraph::com.soldetro.common.NodeGroupIndex, IStepInput
	{
		public bool a(ConstraintGroup group) { return this.IsConstraintFulfilled(group); }
		public java.util.List d() { return this.GetGroups(); }
	}

	/// <summary>A group constraint for the clustering: a(nodes) sets its nodes, a(mode) its kind.</summary>
	public class ConstraintGroup : NodeGroupConstraint
	{
		public void a(java.util.List nodes) { this.SetNodes(nodes); }
		public void a(int mode) { this.SetMode(mode); }
	}
}
