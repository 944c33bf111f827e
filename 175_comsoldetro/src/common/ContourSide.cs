/*
 * Holds one side of a contour: its segment, a head port, its own ExtentAccumulator and a link to
 * the next side. ComputeCost measures how far a query point lies from this side's oriented box and
 * how many bends it needs, then lowers a shared accumulator with that score. Visit passes the
 * side's own accumulator to a layout slot. TotalWidth and IsWithinSpan read the chain of ports
 * from Head and the optional left and right bounding ports.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
	public sealed class ContourSide : java.lang.Object
	{
		internal EditableSegment Segment;

		internal double Cost;

		internal ExtentAccumulator Extent;

		/// <summary>
		/// Next is the following side in a singly linked list; the constructor and ClearNext leave
		/// it null.
		/// </summary>
		internal ContourSide Next;

		internal int Index;

		internal Port Head;

		internal Port LeftEdge;

		internal Port RightEdge;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ContourSide(EditableSegment segment, Port head, int index)
		{
			this.Segment = segment;
			this.Next = null;
			this.Head = head;
			this.Index = index;
			this.Extent = new ExtentAccumulator();
			this.Cost = 0.0;
			this.LeftEdge = null;
			this.RightEdge = null;
		}

		internal void ClearNext()
		{
			this.Next = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Visit(LayoutSlot slot, RouteProfile profile)
		{
			OrientedPoint point = new OrientedPoint(this);
			slot.Draw(point, this.Extent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ComputeCost(OrientedPoint point, ExtentAccumulator accumulator, RouteProfile profile, double weight)
		{
			// Both corners of this side's box are rotated into the query point's frame, then
			// sorted again into min and max, because rotation can swap them.
			OrientedPoint own = new OrientedPoint(this);
			double distance = 0.0;
			int bends = 0;
			TSPoint minPoint = new TSPoint();
			TSPoint maxPoint = new TSPoint();
			int direction = LayoutMath.SubtractDirection(point.Orientation, own.Orientation);
			own.ToRotatedMin(minPoint);
			own.ToRotatedMax(maxPoint);
			point.ApplyOrientation(minPoint);
			point.ApplyOrientation(maxPoint);
			double minX = Math.Min(minPoint.getX(), maxPoint.getX());
			double maxX = Math.Max(minPoint.getX(), maxPoint.getX());
			double minY = Math.Min(minPoint.getY(), maxPoint.getY());
			double maxY = Math.Max(minPoint.getY(), maxPoint.getY());
			// Bends start from the turn between the two orientations: a quarter turn (1 or 3)
			// needs one bend and a half turn (2) needs two.
			switch (direction)
			{
			case 1:
			case 3:
				bends = Math.Max(bends, 1);
				break;
			case 2:
				bends = Math.Max(bends, 2);
				break;
			}

			// A point wholly beyond either end along X adds its gap to distance. With no turn
			// (direction 0) the route must go around, so it needs two bends.
			if (point.EndX > maxX && point.StartX > maxX)
			{
				if (direction == 0)
				{
					bends = Math.Max(bends, 2);
				}

				distance += point.StartX - maxX;
			}

			if (point.StartX < minX && point.EndX < minX)
			{
				if (direction == 0)
				{
					bends = Math.Max(bends, 2);
				}

				distance += minX - point.EndX;
			}

			if (point.Y < minY)
			{
				distance += minY - point.Y;
			}

			// A point above the box adds its gap and forces at least two bends, or three when the
			// turn is along the vertical axis.
			if (point.Y > maxY)
			{
				bends = Math.Max(bends, 2);
				if (LayoutMath.IsVerticalAxis(direction))
				{
					bends = Math.Max(bends, 3);
				}

				distance += point.Y - maxY;
			}

			// Example: weight 1, bends 1, Length 10, distance 5, Factor 2 and Extent.MinX 3 give x
			// = 1*(10 + 10) + 3 = 23, and y = 5 + Extent.MinY. Lower keeps each value only if it
			// is smaller.
			accumulator.Lower(weight * (bends * profile.Length + distance * profile.Factor) + this.Extent.MinX, distance + this.Extent.MinY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal double TotalWidth()
		{
			// Walks from Head through FindPeer for as long as each peer shares its orientation.
			// Width is the largest span from the previous port's y2 (negated) to the next port's
			// y2; for example, 3 and 4 give 7. A null Head yields 0.
			Port edge = this.Head;
			double width = 0.0;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				double low = -edge.FindPrevious().y2;
				double high = edge.FindNext().y2;
				width = Math.Max(width, high - low);
				edge = this.FindPeer(edge);
			}

			return width;
		}

		public bool IsWithinSpan(Port edge)
		{
			bool result;
			// With neither bound set, every port fits. Otherwise each bound that is set must hold:
			// the negated left weight is checked against Sequence and the right weight against
			// BaseLevel.
			if (this.LeftEdge != null || this.RightEdge != null)
			{
				result = (this.LeftEdge == null || -this.LeftEdge.Weight < edge.Sequence) && (this.RightEdge == null || this.RightEdge.Weight > edge.BaseLevel);
			}
			else
			{
				result = true;
			}

			return result;
		}

		public Port FindPeer(Port edge)
		{
			Port peer = edge.Partner;
			// A partner with a different orientation does not count as a peer, and this also ends
			// the TotalWidth walk.
			if (peer != null && peer.orientation != edge.orientation)
			{
				peer = null;
			}

			return peer;
		}

		public Port GetLeft()
		{
			return this.LeftEdge;
		}

		public void SetLeft(Port edge)
		{
			this.LeftEdge = edge;
		}

		public Port GetRight()
		{
			return this.RightEdge;
		}

		public void SetRight(Port edge)
		{
			this.RightEdge = edge;
		}
	}
}
