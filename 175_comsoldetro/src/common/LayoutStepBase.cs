/*
 * Base class for steps whose input is a LayoutSpecification. Each accessor casts GetInput on every
 * call, so the input must be a LayoutSpecification before any accessor is used, or the cast
 * throws.
 */
namespace com.soldetro.common
{
	public abstract class LayoutStepBase : com.soldetro.common.OrthogonalConnectorRouter
	{
		public LayoutStepBase() : base()
		{
			System.GC.KeepAlive(this);
		}

		protected internal virtual java.util.List GetEdgeList()
		{
			return ((com.soldetro.common.LayoutSpecification)(object)GetInput()).GetNodeList();
		}

		protected internal virtual com.soldetro.common.LayeredGraph GetOptions()
		{
			return ((com.soldetro.common.LayoutSpecification)(object)GetInput()).GetLayoutRoot();
		}

		protected internal virtual com.soldetro.common.NodeSpacingModel GetGeometry()
		{
			return ((com.soldetro.common.LayoutSpecification)(object)GetInput()).GetSpacing();
		}
	}
}
