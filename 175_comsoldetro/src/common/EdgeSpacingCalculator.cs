namespace com.soldetro.common
{
	/// <summary>
	/// Tells the constraint system how far apart two parallel route segments must stay: the larger
	/// of the spacings the layout settings give the objects that own them, across the segments'
	/// direction. Segments registered as excluded (a connector's own segments) need no spacing, and
	/// while enabled, neither do the end segments of edges whose end connector can't move
	/// (registered as forward or reverse edges).
	/// </summary>
	public class EdgeSpacingCalculator : java.lang.Object, IRouteFilter
	{
		private readonly LayoutSettings4 layout;

		private readonly java.util.Set excluded = new NodeSet();

		private readonly java.util.Set forwardEdges = new NodeSet();

		private readonly java.util.Set reverseEdges = new NodeSet();

		private bool enabled = true;

		public EdgeSpacingCalculator(LayoutSettings4 layout)
		{
			this.layout = layout;
		}

		public virtual LayoutSettings4 GetLayout()
		{
			return this.layout;
		}

		public virtual EdgeSpacingCalculator GetEdgeSettings()
		{
			return this;
		}

		/// <summary>An edge the layout keeps as it is (marked in the settings).</summary>
		public virtual bool IsFixed(com.soldetro.drawing.TSDEdge edge)
		{
			return this.layout.IsEdgeMarked(edge);
		}

		public virtual void SetEnabled(bool b)
		{
			this.enabled = b;
		}

		public virtual bool IsEnabled()
		{
			return this.enabled;
		}

		public virtual void AddExcluded(java.util.Collection segments)
		{
			this.excluded.addAll(segments);
		}

		/// <summary>An edge whose source connector can't move.</summary>
		public virtual void AddForwardEdge(com.soldetro.drawing.TSDEdge edge)
		{
			this.forwardEdges.add(edge);
		}

		/// <summary>An edge whose target connector can't move.</summary>
		public virtual void AddReverseEdge(com.soldetro.drawing.TSDEdge edge)
		{
			this.reverseEdges.add(edge);
		}

		/// <summary>The least distance between the two parallel segments.</summary>
		public virtual double Measure(ConstraintSystem system, OrientedSegment first, OrientedSegment second)
		{
			if (this.IsFree(first) || this.IsFree(second))
			{
				return 0.0;
			}
			// Segments running along x are kept apart in y, and the other way round.
			bool horizontal = !first.IsXDominant();
			object firstOwner = Owner(first);
			object secondOwner = Owner(second);
			double spacing = 0.0;
			if (firstOwner != null)
			{
				spacing = this.layout.GetSpacing(firstOwner, horizontal);
			}
			if (secondOwner != null)
			{
				spacing = java.lang.Math.max(spacing, this.layout.GetSpacing(secondOwner, horizontal));
			}
			return spacing;
		}

		/// <summary>Whether the segment needs spacing at all.</summary>
		public virtual bool Accepts(ConstraintSystem system, OrientedSegment segment)
		{
			return !this.IsFree(segment);
		}

		private bool IsFree(OrientedSegment segment)
		{
			if (this.excluded.contains(segment))
			{
				return true;
			}
			if (!this.enabled)
			{
				return false;
			}
			object owner = Owner(segment);
			return (this.forwardEdges.contains(owner) && segment.GetPreviousSegment() == null) || (this.reverseEdges.contains(owner) && segment.GetNextSegment() == null);
		}

		private static object Owner(OrientedSegment segment)
		{
			PathShape shape = segment.GetEndpointPair();
			return shape == null ? null : shape.Payload;
		}
	}
}
