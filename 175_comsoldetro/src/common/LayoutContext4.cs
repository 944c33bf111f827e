/*
 * Layout settings that also carry an owner step and a node. EdgeReverser reads all three: the
 * graph to lay out, the owner whose input supplies settings, and the node used as the preferred
 * traversal root. Owner and node are null until they are set.
 */
namespace com.soldetro.common
{
	public class LayoutContext4 : com.soldetro.common.LayoutSettings2
	{
		private com.soldetro.common.OrthogonalConnectorRouter owner;

		private com.soldetro.drawing.TSDNode node;

		public virtual com.soldetro.common.OrthogonalConnectorRouter GetOwner()
		{
			return owner;
		}

		public virtual com.soldetro.drawing.TSDNode GetNode()
		{
			return node;
		}

		public LayoutContext4() : base()
		{
			System.GC.KeepAlive(this);
		}

		public LayoutContext4(com.soldetro.drawing.TSDGraph graph) : base()
		{
			// The graph is stored through the inherited Graph setter.
			Graph(graph);
			System.GC.KeepAlive(this);
		}

		public virtual void SetOwner(com.soldetro.common.OrthogonalConnectorRouter owner)
		{
			this.owner = owner;
		}

		public virtual void SetNode(com.soldetro.drawing.TSDNode node)
		{
			this.node = node;
		}
	}
}
