/*
 * Settings that GraphLayoutBase reads. The input layout arranges each copied graph, and the output
 * layout arranges the component nodes unless reflow is pending and the node counts match, in which
 * case the input layout arranges them too. The layout algorithm splits the graph into components
 * when Rotated is set. Incremental mode makes component nodes square and runs an EdgeReverser per
 * graph, and compact mode is passed to the graph copy. All three flags start false, and the
 * setters store values without checks.
 */
using com.soldetro.drawing;
using com.soldetro.service;

namespace com.soldetro.common
{
	public class LayoutSettings : LayoutSettings2
	{
		private OrthogonalConnectorRouter inputGraph;
		private OrthogonalConnectorRouter outputGraph;
		private GraphBinding layoutAlgorithm;
		private bool incremental;
		private bool reflowPending;
		private bool compactMode;

		public LayoutSettings(TSDGraph graph, TSConstraintManager constraintManager) : base(graph, constraintManager)
		{
			this.incremental = false;
			this.reflowPending = false;
			this.compactMode = false;
		}

		public virtual void SetLayoutAlgorithm(GraphBinding algorithm)
		{
			this.layoutAlgorithm = algorithm;
		}

		public virtual void SetInputGraph(OrthogonalConnectorRouter graph)
		{
			this.inputGraph = graph;
		}

		public virtual void SetIncremental(bool incremental)
		{
			this.incremental = incremental;
		}

		public virtual void SetOutputGraph(OrthogonalConnectorRouter graph)
		{
			this.outputGraph = graph;
		}

		public virtual void SetCompactMode(bool compactMode)
		{
			this.compactMode = compactMode;
		}

		public virtual OrthogonalConnectorRouter GetInputGraph()
		{
			return this.inputGraph;
		}

		public virtual OrthogonalConnectorRouter GetOutputGraph()
		{
			return this.outputGraph;
		}

		public virtual GraphBinding GetLayoutAlgorithm()
		{
			return this.layoutAlgorithm;
		}

		public virtual bool IsIncremental()
		{
			return this.incremental;
		}

		public virtual bool IsReflowPending()
		{
			return this.reflowPending;
		}

		public virtual bool IsCompactMode()
		{
			return this.compactMode;
		}

		public virtual void SetReflowPending(bool reflowPending)
		{
			this.reflowPending = reflowPending;
		}
	}
}
