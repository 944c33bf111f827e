/*
 * Holds an orthogonal path as an ordered list of EditableSegment children, each linked to its
 * previous and next segment and numbered by position, plus optional start and end port segments
 * and a point list. Append and prepend move an end segment onto a new point, or add a
 * perpendicular segment when that segment has no neighbor on the other side. MergeSegments removes
 * two segments and rejoins the chain. IsClosedPath walks the list to rebuild links, numbering and
 * owner, and reports whether consecutive segments form a joined right-angle chain, so it is called
 * after reordering or copying.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class RoutedPath : PathShape
	{
		/// <summary>
		/// Port segment whose span the first segment's cross coordinate must fall within for
		/// IsValid; it is cleared when the start is moved.
		/// </summary>
		private OrientedSegment startPort;

		private OrientedSegment endPort;

		private java.util.List pointList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EditableSegment AppendSegmentAt(TSConstPoint tscp)
		{
			// Moving the end clears the end port. The last segment's end is first extended to the
			// point; a segment with a predecessor is then shifted onto the point, which drags its
			// neighbor's coordinates along.
			EditableSegment segment = this.GetLastChild();
			this.endPort = null;
			this.ExtendSegmentTo(segment, tscp, true);
			if (segment.GetPreviousSegment() != null)
			{
				this.MoveSegmentTo(segment, tscp);
			}
			else
			{
				// A segment with no predecessor gets a perpendicular segment from its end to the
				// point instead, unless the point already lies on its cross line. For example, a
				// non-flipped segment with cross coordinate 5 and a point with x 2 gets a Left
				// segment.
				EditableSegment added = null;
				if (segment.IsFlipped())
				{
					Direction direction;
					if (tscp.getY() != segment.GetCrossCoord())
					{
						direction = Direction.Up;
						if (tscp.getY() < segment.GetCrossCoord())
						{
							direction = Direction.Down;
						}
						added = new EditableSegment(segment.GetEndPoint(), tscp, direction);
					}
				}
				else if (tscp.getX() != segment.GetCrossCoord())
				{
					Direction direction;
					if (tscp.getX() < segment.GetCrossCoord())
					{
						direction = Direction.Left;
					}
					else
					{
						direction = Direction.Right;
					}
					added = new EditableSegment(segment.GetEndPoint(), tscp, direction);
				}
				if (added != null)
				{
					added.Endpoints = this;
					added.PreviousSegment = segment;
					added.NextSegment = null;
					segment.NextSegment = added;
					this.children.add(this.children.size(), added);
					this.RenumberSegments();
					segment = added;
				}
			}
			return segment;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EditableSegment PrependSegmentAt(TSConstPoint tscp)
		{
			EditableSegment segment = this.GetFirstChild();
			this.startPort = null;
			this.ExtendSegmentTo(segment, tscp, false);
			if (segment.GetNextSegment() != null)
			{
				this.MoveSegmentTo(segment, tscp);
			}
			else
			{
				// Mirrors AppendSegmentAt at the start, with the comparisons inverted because the
				// new segment runs from the point toward the old start. A flipped segment and a
				// point with smaller y than the cross coordinate therefore yield Up.
				EditableSegment added = null;
				if (segment.IsFlipped())
				{
					Direction direction;
					if (tscp.getY() != segment.GetCrossCoord())
					{
						direction = Direction.Up;
						if (tscp.getY() > segment.GetCrossCoord())
						{
							direction = Direction.Down;
						}
						added = new EditableSegment(tscp, segment.GetConstPoint(), direction);
					}
				}
				else if (tscp.getX() != segment.GetCrossCoord())
				{
					Direction direction;
					if (tscp.getX() > segment.GetCrossCoord())
					{
						direction = Direction.Left;
					}
					else
					{
						direction = Direction.Right;
					}
					added = new EditableSegment(tscp, segment.GetConstPoint(), direction);
				}
				if (added != null)
				{
					added.Endpoints = this;
					added.PreviousSegment = null;
					segment.PreviousSegment = added;
					added.NextSegment = segment;
					this.children.add(0, added);
					this.RenumberSegments();
					segment = added;
				}
			}
			return segment;
		}

		public OrientedSegment GetStartPort()
		{
			return this.startPort;
		}

		public OrientedSegment GetEndPort()
		{
			return this.endPort;
		}

		public java.util.List GetPointList()
		{
			return this.pointList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoutedPath()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReversePath()
		{
			int count = this.GetChildCount();
			TSArrayList reversed = new TSArrayList(count);
			// Segments are collected back to front and each swaps its coordinates. The ports swap
			// and the point list is rebuilt in reverse, then IsClosedPath relinks and renumbers
			// the new order.
			for (int index = count - 1; index >= 0; index--)
			{
				EditableSegment segment = (EditableSegment)this.children.get(index);
				reversed.add(segment);
				segment.SwapCoords();
			}
			this.children = reversed;
			OrientedSegment formerStart = this.startPort;
			this.startPort = this.endPort;
			this.endPort = formerStart;
			if (this.GetPointList() != null)
			{
				NodeList points = new NodeList();
				java.util.Iterator iterator = this.GetPointList().iterator();
				while (iterator.hasNext())
				{
					points.addFirst(iterator.next());
				}
				this.SetPointList((java.util.List)points);
			}
			this.IsClosedPath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EditableSegment MergeSegments(EditableSegment segment, EditableSegment other)
		{
			EditableSegment dropped;
			EditableSegment neighbor;
			// If other's forward neighbor is segment's backward neighbor, the segment before
			// segment is dropped and segment is joined to the one before other; otherwise the same
			// happens on the forward side. When other has no such segment, its backward or forward
			// neighbor is used, linked only from segment's side.
			if (other.GetForwardNeighbor() == segment.GetBackwardNeighbor() && other.GetEndpointPair() == other.GetForwardNeighbor().GetEndpointPair())
			{
				dropped = (EditableSegment)segment.GetPreviousSegment();
				neighbor = (EditableSegment)other.GetPreviousSegment();
				if (neighbor == null)
				{
					neighbor = (EditableSegment)other.GetBackwardNeighbor();
					segment.SetPreviousSegment((OrientedSegment)neighbor);
					segment.SetStartCoord(neighbor.GetCrossCoord());
				}
				else
				{
					segment.SetPreviousSegment((OrientedSegment)neighbor);
					neighbor.SetNextSegment((OrientedSegment)segment);
					segment.SetStartCoord(neighbor.GetCrossCoord());
					neighbor.SetEndCoord(segment.GetCrossCoord());
				}
			}
			else
			{
				dropped = (EditableSegment)segment.GetNextSegment();
				neighbor = (EditableSegment)other.GetNextSegment();
				if (neighbor == null)
				{
					neighbor = (EditableSegment)other.GetForwardNeighbor();
					segment.SetNextSegment((OrientedSegment)neighbor);
					segment.SetEndCoord(neighbor.GetCrossCoord());
				}
				else
				{
					segment.SetNextSegment((OrientedSegment)neighbor);
					neighbor.SetPreviousSegment((OrientedSegment)segment);
					segment.SetEndCoord(neighbor.GetCrossCoord());
					neighbor.SetStartCoord(segment.GetCrossCoord());
				}
			}

			// Both removed segments are detached, and their listeners, cast to LabelNode, reattach
			// to segment. The dropped neighbor, not other, is returned.
			dropped.SetEndpoints(null);
			dropped.SetPreviousSegment(null);
			dropped.SetNextSegment(null);
			if (dropped.GetListeners() != null)
			{
				java.util.Iterator iterator = dropped.GetListeners().iterator();
				while (iterator.hasNext())
				{
					LabelNode label = (LabelNode)iterator.next();
					label.SetAttached((OrientedSegment)segment);
				}
			}

			other.SetEndpoints(null);
			other.SetPreviousSegment(null);
			other.SetNextSegment(null);
			if (other.GetListeners() != null)
			{
				java.util.Iterator iterator = other.GetListeners().iterator();
				while (iterator.hasNext())
				{
					LabelNode label = (LabelNode)iterator.next();
					label.SetAttached((OrientedSegment)segment);
				}
			}
			this.children.remove(dropped);
			this.children.remove(other);
			this.RenumberSegments();
			return dropped;
		}

		public OrientedSegment SetStartPort(OrientedSegment port)
		{
			this.startPort = port;
			return port;
		}

		public OrientedSegment SetEndPort(OrientedSegment port)
		{
			this.endPort = port;
			return port;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsClosedPath()
		{
			// Walks the list in order, resetting links, level and owner. The chain stays valid
			// only while each orientation is defined, each segment is not parallel to the previous
			// one, and the previous end coordinate equals this cross coordinate. The loop stops at
			// the first failure, leaving later segments with their old links, and an empty list
			// counts as not closed.
			int num = 0;
			if (children.size() > 0)
			{
				java.util.Iterator iterator = children.iterator();
				EditableSegment previous = (EditableSegment)iterator.next();
				int i = 0;
				previous.SetLevel(i++);
				previous.SetEndpoints(this);
				num = previous.GetOrientation().IsDefined() ? 1 : 0;
				previous.SetPreviousSegment(null);
				while (num != 0 && iterator.hasNext())
				{
					EditableSegment segment = (EditableSegment)iterator.next();
					previous.SetNextSegment((OrientedSegment)segment);
					segment.SetPreviousSegment((OrientedSegment)previous);
					segment.SetLevel(i++);
					segment.SetEndpoints(this);
					num = segment.GetOrientation().IsDefined() && !previous.GetOrientation().IsParallelTo(segment.GetOrientation()) && previous.EndCoord == segment.CrossCoord ? 1 : 0;
					previous = segment;
				}
				previous.SetNextSegment(null);
			}
			Closed = (num != 0);
			return Closed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShiftSegment(EditableSegment segment, double coord)
		{
			// Moving the cross coordinate moves the touching end of each neighbor so the corners
			// stay joined, and each neighbor recomputes its orientation.
			segment.SetCrossCoord(coord);
			if (segment.GetPreviousSegment() != null)
			{
				EditableSegment previous = (EditableSegment)segment.GetPreviousSegment();
				previous.SetEndCoord(coord);
				previous.UpdateOrientation();
			}
			if (segment.GetNextSegment() != null)
			{
				EditableSegment next = (EditableSegment)segment.GetNextSegment();
				next.SetStartCoord(coord);
				next.UpdateOrientation();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSegmentEnd(EditableSegment segment, double coord, bool atEnd)
		{
			if (atEnd)
			{
				segment.SetEndCoord(coord);
			}
			else
			{
				segment.SetStartCoord(coord);
			}
			segment.UpdateOrientation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveSegmentTo(EditableSegment segment, TSConstPoint point)
		{
			double coord;
			// For an X-dominant segment, x becomes the cross coordinate here and y the end
			// coordinate in ExtendSegmentTo.
			if (segment.IsXDominant())
			{
				coord = (double)point.getX();
			}
			else
			{
				coord = (double)point.getY();
			}
			this.ShiftSegment(segment, coord);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExtendSegmentTo(EditableSegment segment, TSConstPoint point, bool atEnd)
		{
			double coord;
			if (segment.IsXDominant())
			{
				coord = (double)point.getY();
			}
			else
			{
				coord = (double)point.getX();
			}
			this.SetSegmentEnd(segment, coord, atEnd);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int SetPointList(java.util.List l)
		{
			this.pointList = l;
			// Returns the new list's size, or 0 for null.
			return pointList == null ? 0 : pointList.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RenumberSegments()
		{
			int num = 0;
			java.util.Iterator iterator = this.children.iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				segment.SetLevel(num++);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual RoutedPath CopyPath()
		{
			// Segments are rebuilt from their points and orientation, but the ports, point list
			// and owner are handed over as the same references.
			RoutedPath copy = new RoutedPath();
			java.util.Iterator iterator = this.GetChildren().iterator();
			while (iterator.hasNext())
			{
				OrientedSegment segment = (OrientedSegment)iterator.next();
				EditableSegment copiedSegment = new EditableSegment(segment.GetConstPoint(), segment.GetEndPoint(), segment.GetOrientation());
				copy.TryAppend(copiedSegment);
			}
			copy.SetStartPort(this.GetStartPort());
			copy.SetEndPort(this.GetEndPort());
			copy.SetPointList(this.GetPointList());
			copy.SetOwner(this.GetOwner());
			copy.IsClosedPath();
			return copy;
		}

		public override bool IsConnector()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFirstSegment(OrientedSegment segment)
		{
			return segment == this.GetFirstChild();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsLastSegment(OrientedSegment segment)
		{
			return segment == this.GetLastChild();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid()
		{
			int num = 1;
			OrientedSegment start = GetStartPort();
			OrientedSegment end = GetEndPort();
			java.util.Iterator iterator;
			double limit;
			// Valid only with both ports set, the first and last cross coordinates inside their
			// port spans within a tolerance of 1e-6, every cross coordinate strictly within plus
			// or minus 1e10, and the base check passing. For example, a port spanning 0 to 10
			// accepts -0.0000005 but rejects -0.00001.
			if (start == null || end == null)
			{
				num = 0;
			}
			else
			{
				EditableSegment segment = GetFirstChild();
				if (!(segment.GetCrossCoord() - start.GetLowCoord() > -1E-06) || !(start.GetHighCoord() - segment.GetCrossCoord() > -1E-06))
				{
					num = 0;
				}
				segment = GetLastChild();

				if (!(segment.GetCrossCoord() - end.GetLowCoord() > -1E-06) || !(end.GetHighCoord() - segment.GetCrossCoord() > -1E-06))
				{
					num = 0;
				}
				iterator = GetChildren().iterator();
				limit = 10000000000.0;
				while (num != 0 && iterator.hasNext())
				{
					OrientedSegment current = (OrientedSegment)iterator.next();
					if (current.GetCrossCoord() >= limit || current.GetCrossCoord() <= -limit)
					{
						num = 0;
					}
				}
			}
			num &= (base.IsValid() ? 1 : 0);
			return (num != 0);
		}
	}
}
