/*
 * A layout option that, before accepting a constraint system, rewires routed edges so their start
 * or end port becomes the edge attached to their active source or target box. It marks the system
 * dirty when any edge changed and always reports support.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class DefaultOperation : global::java.lang.Object, com.soldetro.common.ILayoutOption
	{
		/// <summary>
		/// Returns whether either end was rewired. Source and target are checked independently, so
		/// both can change in one call.
		/// </summary>
		private bool ReplaceAttachedPorts(com.soldetro.common.OrthogonalEdgeRouter2 edge, com.soldetro.common.ConstraintSystem system)
		{
			bool changed = false;
			com.soldetro.common.ConnectorBounds2 connector;
			if (edge.GetSourceBox().IsActive())
			{
				connector = (com.soldetro.common.ConnectorBounds2)edge.GetSourceBox();
				if (connector != null && connector.GetOwner2().Overlaps(connector.GetOwner2()) && connector.GetAttachedEdge() != null)
				{
					((com.soldetro.common.RoutedPath)edge).SetStartPort(connector.GetAttachedEdge());
					changed = true;
				}
			}
			if (edge.GetTargetBox().IsActive())
			{
				connector = (com.soldetro.common.ConnectorBounds2)edge.GetTargetBox();
				if (connector != null && connector.GetOwner2().Overlaps(connector.GetOwner2()) && connector.GetAttachedEdge() != null)
				{
					((com.soldetro.common.RoutedPath)edge).SetEndPort(connector.GetAttachedEdge());
					changed = true;
				}
			}
			return changed;
		}

		public DefaultOperation() : base()
		{
		}

		public virtual string GetName()
		{
			return "Default operation";
		}

		public virtual bool Supports(com.soldetro.common.ConstraintSystem system)
		{
			system.EnsureUpdated();
			bool changed = false;
			for (global::java.util.Iterator it = system.Edges().iterator(); it.hasNext(); )
			{
				com.soldetro.common.OrthogonalEdgeRouter2 edge = (com.soldetro.common.OrthogonalEdgeRouter2)it.next();
				// The non-short-circuit |= makes every edge be processed even after one has
				// changed.
				changed |= this.ReplaceAttachedPorts(edge, system);
			}
			if (changed)
			{
				system.MarkDirty();
			}
			return true;
		}
	}
}
