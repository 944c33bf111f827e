/*
 * Holds an allowed coordinate range for a route segment, a chosen Position kept inside it, and a
 * Path of ReferencePair adjustments. The constructor takes its limits from a SweepSegment2's
 * bounds and starts Position at the low value. ClampToBounds and MergeRange change the limits and
 * then clamp Position again, with offset narrowing the range at both ends.
 */
using com.soldetro.drawing.geometry;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class RouteSegment : LimitRange
	{
		/// <summary>
		/// Ordered adjustments appended by AddAdjustment; Flip reverses this order.
		/// </summary>
		public EdgeList Path;

		public double Position;

		/// <summary>
		/// Gap kept from each limit by ClampPosition. A negative value means only stepping to the
		/// next representable doubles inside the limits.
		/// </summary>
		private double offset;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteSegment(SweepSegment2 segment)
			: base(Direction.FromOrdinal(segment.Layer), null, null)
		{
			// For an inverted direction, the sweep segment's upper and lower bounds are swapped
			// into the limits.
			if (this.IsInverted())
			{
				this.LowLimit = segment.UpperBound.GetAttribute();
				this.HighLimit = segment.LowerBound.GetAttribute();
			}
			else
			{
				this.LowLimit = segment.LowerBound.GetAttribute();
				this.HighLimit = segment.UpperBound.GetAttribute();
			}
			this.Path = new NodeList();
			this.Position = (double)this.GetLowValue();
			this.offset = 0.0;
		}

		/// <summary>
		/// A null slot, or one without Bounds, changes nothing. A limit lying past the slot's
		/// bounds is replaced by an EditableSegment on that bound, ordered like the matching side
		/// of the slot's style. Vertical directions use left and right; others use bottom and top.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClampToBounds(LayoutSlot slot)
		{
			if (slot != null)
			{
				if (slot.Bounds != null)
				{
					TSConstRect bounds = slot.Bounds;
					RectangularShape style = slot.Style;
					if (this.Direction.IsVertical())
					{
						if (this.GetLowValue() < bounds.getLeft())
						{
							EditableSegment limit = new EditableSegment();
							limit.SetCrossCoord(bounds.getLeft());
							limit.SetOrientation(Direction.Up);
							limit.SetOrder(style.GetFirstSide().GetOrder());
							this.LowLimit = limit;
						}
						if (this.GetHighValue() > bounds.getRight())
						{
							EditableSegment limit = new EditableSegment();
							limit.SetCrossCoord(bounds.getRight());
							limit.SetOrientation(Direction.Down);
							limit.SetOrder(style.GetThirdSide().GetOrder());
							this.HighLimit = limit;
						}
					}
					else
					{
						if (this.GetLowValue() < bounds.getBottom())
						{
							EditableSegment limit = new EditableSegment();
							limit.SetCrossCoord(bounds.getBottom());
							limit.SetOrientation(Direction.Left);
							limit.SetOrder(style.GetFourthSide().GetOrder());
							this.LowLimit = limit;
						}
						if (this.GetHighValue() > bounds.getTop())
						{
							EditableSegment limit = new EditableSegment();
							limit.SetCrossCoord(bounds.getTop());
							limit.SetOrientation(Direction.Right);
							limit.SetOrder(style.GetSecondSide().GetOrder());
							this.HighLimit = limit;
						}
					}
					this.ClampPosition();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddAdjustment(LayoutSlot slot, OrientedSegment segment)
		{
			this.Path.addLast(new ReferencePair(slot, segment));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Flip()
		{
			// Reverses both the direction and the Path order, moving items one by one to the front
			// of a new list.
			this.Direction = this.Direction.Opposite();
			NodeList reversed = new NodeList();
			while (true)
			{
				if (((java.util.List)this.Path).isEmpty())
				{
					break;
				}
				((EdgeList)reversed).addFirst(this.Path.removeFirst());
			}
			this.Path = reversed;
		}

		public void SetPosition(double position)
		{
			this.Position = position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void MergeRange(LimitRange other)
		{
			// Position is clamped again, since the merged limits may no longer contain it.
			base.MergeRange(other);
			this.ClampPosition();
		}

		public void SetOffset(double offset)
		{
			this.offset = offset;
		}

		public double GetPosition()
		{
			return this.Position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClampPosition()
		{
			double low = (double)this.GetLowValue();
			double high = (double)this.GetHighValue();
			if (this.offset < 0.0)
			{
				low = LayoutMath.NextUp(low);
				high = LayoutMath.NextDown(high);
			}
			else
			{
				low += this.offset;
				high -= this.offset;
			}
			// Example: limits 0 and 10 with offset 2 allow [2, 8]. Limits 0 and 3 with offset 2
			// give low 2 > high 1, so both collapse to 1.5.
			if (low > high)
			{
				high = (low + high) / 2.0;
				low = high;
			}
			this.Position = LayoutMath.Clamp(this.Position, low, high);
		}

		/// <summary>
		/// Adds one EndpointPair per non-null limit: the segment before the high limit, and the low
		/// limit before the segment. Returns how many were added, 0 to 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int AddConstraints(OrientedSegment segment, java.util.Collection c)
		{
			int count = 0;
			if (this.HighLimit != null)
			{
				c.@add(new EndpointPair(segment, this.HighLimit));
				count++;
			}
			if (this.LowLimit != null)
			{
				c.@add(new EndpointPair(this.LowLimit, segment));
				count++;
			}
			return count;
		}

		public double GetOffset()
		{
			return this.offset;
		}
	}
}
