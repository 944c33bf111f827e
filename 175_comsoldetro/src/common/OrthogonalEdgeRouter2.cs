/*
 * Converts a drawing edge's polyline into a chain of axis-parallel segments that start and end on
 * sides of its source and target boxes, feeds constraints for those segments into a
 * ConstraintSystem, and writes the final bend points back onto the edge. A route is first filled
 * by BuildFromEdge, which trims and snaps the edge's points through GetTrimmedPoints and
 * SnapToBoxSide and then picks end ports in AttachEndsToBoxSides, or by CopyRoute or
 * CopyRouteBetween, which clone another route's segments. Apply, AddGuideConstraints,
 * AddNestingConstraints and the connector attach methods then add orderings, margin gaps and
 * partitions between segments and box sides, and ApplyToEdge replaces the edge's path nodes with
 * the route's interior points. The endpointPairs list is shared state:
 * RouteBuilder.AddConnectorEdges and AddEndpointPair fill it, Apply turns each pair into an
 * ordering, and CopyRoute remaps it onto copied segments.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{

	public class OrthogonalEdgeRouter2 : RoutedPath, IStateHolder
	{
		/// <summary>
		/// Pairs of elements that must keep an order in the constraint system;
		/// AddEndpointPairConstraints orders each pair's source before its target, and duplicates
		/// are not filtered because AddEndpointPair only appends.
		/// </summary>
		private List endpointPairs;

		/// <summary>
		/// Binds the first segment to a connector. The segment is kept between the connector's two
		/// sides across its axis, the connector side reached by turning the segment's direction
		/// clockwise becomes the start port, and that port is ordered against the segment after the
		/// first one. The order follows travel: for a positive direction the port comes before the
		/// next segment, otherwise after it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AttachSourceToConnector(ConstraintSystem system, ConnectorBounds2 connector)
		{
			EditableSegment first = GetFirstChild();
			ConstrainBetweenSides(system, connector, first);
			OrientedSegment next = first.GetForwardNeighbor();
			Direction side = first.GetOrientation().Clockwise();
			OrientedSegment port = ((RectangularShape)connector).GetSegmentForEdge(side);
			SetStartPort(port);
			if (first.GetOrientation().IsPositive())
			{
				system.AddOrdering(port, next);
			}
			else
			{
				system.AddOrdering(next, port);
			}
		}

		/// <summary>
		/// Mirror of AttachSourceToConnector for the last segment: the counterclockwise side
		/// becomes the end port, and the segment before the last one is ordered ahead of the port
		/// when the last segment runs in the positive direction, behind it otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AttachTargetToConnector(ConstraintSystem system, ConnectorBounds2 connector)
		{
			EditableSegment last = GetLastChild();
			ConstrainBetweenSides(system, connector, last);
			OrientedSegment previous = last.GetBackwardNeighbor();
			Direction side = last.GetOrientation().CounterClockwise();
			OrientedSegment port = ((RectangularShape)connector).GetSegmentForEdge(side);
			SetEndPort(port);
			if (last.GetOrientation().IsPositive())
			{
				system.AddOrdering(previous, port);
			}
			else
			{
				system.AddOrdering(port, previous);
			}
		}

		/// <summary>
		/// The payload is cast, so a payload of another type throws InvalidCastException, while a
		/// null payload yields null.
		/// </summary>
		public virtual TSDEdge GetEdge()
		{
			return (TSDEdge)Payload;
		}

		public virtual List GetEndpointPairs()
		{
			return endpointPairs;
		}

		/// <summary>
		/// Stores the edge as payload, the owner and the given point list, and starts with status 0
		/// and no endpoint pairs; segments are added later by one of the build or copy methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrthogonalEdgeRouter2(TSDEdge edge, TBox owner, EdgeList points)
		{
			Payload = edge;
			Owner = owner;
			SetPointList((List)points);
			Status = 0;
			endpointPairs = new TSArrayList();
		}

		/// <summary>
		/// Clones other's segments into this route and re-anchors both ends on the given boxes,
		/// which may differ from the boxes other is attached to. It throws when this route is
		/// closed, other is null, or the two routes carry different edges, compared by reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CopyRouteBetween(TBox source, TBox target, OrthogonalEdgeRouter2 other)
		{
			if (Closed || other == null || other.GetEdge() != GetEdge())
			{
				throw new IllegalArgumentException("Edges do not match");
			}
			Iterator segments = other.GetChildren().iterator();
			while (segments.hasNext())
			{
				// A new segment object is built per segment of other, with the same start, end and
				// orientation, and appended in the same order.
				EditableSegment segment = (EditableSegment)segments.next();
				EditableSegment.InitializeType2();
				EditableSegment copy = new EditableSegment(segment.GetConstPoint(), segment.GetEndPoint(), segment.GetOrientation());
				TryAppend(copy);
			}
			// The start keeps the side direction other used, but the side is taken from the new
			// source box and the first segment's start coordinate is moved to that side's cross
			// coordinate so the route begins on it; the end is handled the same way with the
			// target box and the last segment.
			Direction startDirection = other.GetStartPort().GetOrientation();
			OrientedSegment side = ((RectangularShape)source).GetSegmentForEdge(startDirection);
			GetFirstChild().SetStartCoord(side.GetCrossCoord());
			SetStartPort(side);
			Direction endDirection = other.GetEndPort().GetOrientation();
			side = ((RectangularShape)target).GetSegmentForEdge(endDirection);
			GetLastChild().SetEndCoord(side.GetCrossCoord());
			SetEndPort(side);
			RouteBuilder.AddConnectorEdges(this, endpointPairs, false);
			// The result is whatever IsClosedPath reports after the ports are set.
			bool result;
			if (IsClosedPath())
			{
				RouteBuilder.AddConnectorEdges(this, endpointPairs, false);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Builds segments from the edge's current points and returns true when every step could be
		/// made orthogonal. It returns false early when the route is closed, the edge is not
		/// routable, the points contain NaN, no step differs beyond tolerance, the first differing
		/// step is diagonal, or a self-loop has fewer than four points; later steps that break
		/// alternation also return false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool BuildFromEdge(TBox source, TBox target)
		{
			if (Closed)
			{
				return false;
			}
			if (!IsRoutable(GetEdge()))
			{
				return false;
			}
			TSPoint[] points = GetTrimmedPoints(source, target);
			if (points == null)
			{
				return false;
			}
			EditableSegment segment = null;
			Orientation axis = Orientation.Undefined;
			Direction direction = Direction.Undefined;
			int count = points.Length;
			// Tolerance is the total polyline length divided by 10000; for example points (0,0),
			// (100,0), (100,50) have length 150 and give 0.015, so offsets below that count as
			// lying on the axis.
			double tolerance = 0.0;
			int index = 0;
			while (index < count - 1)
			{
				tolerance += points[index].distance(points[index + 1]);
				index++;
			}
			tolerance /= 10000.0;
			index = 0;
			// Finds the first step whose endpoints differ beyond tolerance: differing X makes it
			// horizontal, differing Y vertical, and both at once is a diagonal step that rejects
			// the edge. If every point coincides within tolerance the axis stays undefined and the
			// edge is rejected below.
			while (index < count - 1 && axis == Orientation.Undefined)
			{
				index++;
				if (CompareXWithTolerance(points[index - 1], points[index], tolerance) != 0)
				{
					axis = Orientation.Horizontal;
				}
				if (CompareYWithTolerance(points[index - 1], points[index], tolerance) != 0)
				{
					if (axis.IsDefined())
					{
						return false;
					}
					axis = Orientation.Vertical;
				}
			}
			if (axis == Orientation.Undefined)
			{
				return false;
			}
			// Shifts the axis found at step index by index+1 so it applies to the first step; the
			// main loop then switches it to the perpendicular after every step, expecting strict
			// alternation.
			axis = axis.RotateBy(index + 1);
			TSPoint current = points[0];
			// A route from a box back to itself needs at least four points, that is three
			// segments, to leave the box and come back.
			if (source == target && count < 4)
			{
				return false;
			}
			// Walks each step from previous to current; current may be moved inside a step, and
			// the moved point becomes the next step's previous, which keeps consecutive segments
			// joined.
			index = 1;
			while (index < count)
			{
				TSPoint previous = current;
				current = points[index];
				Direction previousDirection = direction;
				direction = GetDirection(previous, current, axis, tolerance);
				// A step that drifts off its expected axis, or that runs along the same axis as
				// the step before, cannot belong to an alternating orthogonal route and rejects
				// the edge.
				if (direction == Direction.Undefined || previousDirection.GetAxis() == direction.GetAxis())
				{
					return false;
				}
				// The first point is snapped onto the source side where the route exits, and the
				// last point onto the target side it enters, using the reversed direction; with
				// only two points both snaps apply to the same step. SnapToBoxSide changes the
				// array's points in place.
				if (index == 1)
				{
					SnapToBoxSide(previous, current, source, direction);
				}
				if (index == count - 1)
				{
					SnapToBoxSide(current, previous, target, direction.Opposite());
				}
				if (direction.GetAxis() == Orientation.Horizontal)
				{
					// A horizontal step whose Y values differ by less than tolerance is made
					// exactly level. Previous Y is kept and current moved when this is not the
					// last step or previous Y lies within the target's vertical span; otherwise
					// previous is moved to current's Y when this is not the first step or current
					// Y lies within the source's span; otherwise a jog is inserted.
					if (previous.getY() != current.getY())
					{
						if (index < count - 1 || previous.getY() >= target.GetFourthSideValue() && previous.getY() <= target.GetSecondSideValue())
						{
							TSPoint.RunStaticInit();
							current = new TSPoint(current.getX(), previous.getY());
							segment = new EditableSegment(previous, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
						else if (index > 1 || current.getY() >= source.GetFourthSideValue() && current.getY() <= source.GetSecondSideValue())
						{
							// Moving previous also shifts the end of the segment appended before,
							// so SetEndFromPoint and UpdateOrientation keep it joined to the new
							// one.
							TSPoint.RunStaticInit();
							previous = new TSPoint(previous.getX(), current.getY());
							if (segment != null)
							{
								segment.SetEndFromPoint(previous);
								segment.UpdateOrientation();
							}
							segment = new EditableSegment(previous, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
						else
						{
							// Only a two-point route whose ends each lie outside the other box's
							// vertical span reaches here; it becomes three segments joined at the
							// middle X. For example (0,10) to (100,10.005), within tolerance 0.01,
							// bends at (50,10) and (50,10.005) with an Up jog because Y grows.
							TSPoint.RunStaticInit();
							TSPoint bendStart = new TSPoint((previous.getX() + current.getX()) / 2.0, previous.getY());
							TSPoint.RunStaticInit();
							TSPoint bendEnd = new TSPoint((previous.getX() + current.getX()) / 2.0, current.getY());
							segment = new EditableSegment(previous, bendStart, direction);
							segment.CheckValid();
							TryAppend(segment);
							if (bendStart.getY() > bendEnd.getY())
							{
								EditableSegment.InitializeType2();
								segment = new EditableSegment(bendStart, bendEnd, Direction.Down);
							}
							else
							{
								EditableSegment.InitializeType2();
								segment = new EditableSegment(bendStart, bendEnd, Direction.Up);
							}
							segment.CheckValid();
							TryAppend(segment);
							segment = new EditableSegment(bendEnd, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
					}
					else
					{
						segment = new EditableSegment(previous, current, direction);
						segment.CheckValid();
						TryAppend(segment);
					}
				}
				else if (direction.GetAxis() == Orientation.Vertical)
				{
					// Vertical counterpart of the horizontal case, with X and Y swapped and the
					// boxes' first and third side values as the horizontal span.
					if (previous.getX() != current.getX())
					{
						if (index < count - 1 || previous.getX() >= target.GetFirstSideValue() && previous.getX() <= target.GetThirdSideValue())
						{
							TSPoint.RunStaticInit();
							current = new TSPoint(previous.getX(), current.getY());
							segment = new EditableSegment(previous, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
						else if (index > 1 || current.getX() >= source.GetFirstSideValue() && current.getX() <= source.GetThirdSideValue())
						{
							TSPoint.RunStaticInit();
							previous = new TSPoint(current.getX(), previous.getY());
							if (segment != null)
							{
								segment.SetEndFromPoint(previous);
								segment.UpdateOrientation();
							}
							segment = new EditableSegment(previous, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
						else
						{
							// For example (10,0) to (10.005,100) bends at (10,50) and (10.005,50)
							// with a Right jog because X grows.
							TSPoint.RunStaticInit();
							TSPoint bendStart = new TSPoint(previous.getX(), (previous.getY() + current.getY()) / 2.0);
							TSPoint.RunStaticInit();
							TSPoint bendEnd = new TSPoint(current.getX(), (previous.getY() + current.getY()) / 2.0);
							segment = new EditableSegment(previous, bendStart, direction);
							segment.CheckValid();
							TryAppend(segment);
							if (bendStart.getX() > bendEnd.getX())
							{
								EditableSegment.InitializeType2();
								segment = new EditableSegment(bendStart, bendEnd, Direction.Left);
							}
							else
							{
								EditableSegment.InitializeType2();
								segment = new EditableSegment(bendStart, bendEnd, Direction.Right);
							}
							segment.CheckValid();
							TryAppend(segment);
							segment = new EditableSegment(bendEnd, current, direction);
							segment.CheckValid();
							TryAppend(segment);
						}
					}
					else
					{
						segment = new EditableSegment(previous, current, direction);
						segment.CheckValid();
						TryAppend(segment);
					}
				}
				// Steps must alternate, so the expected axis flips for the next step.
				axis = axis.GetPerpendicular();
				index++;
			}
			// Port selection compares end coordinates for exact equality with side values, which
			// SnapToBoxSide has set.
			AttachEndsToBoxSides(source, target);
			IsClosedPath();
			RouteBuilder.AddConnectorEdges(this, endpointPairs, false);
			return true;
		}

		/// <summary>
		/// For each segment, every unlocked margin frame listed next to it in the system's neighbor
		/// map is grouped with the segment through the frame's two guides and partitioned, and the
		/// frame loses its fixed size. Every segment needs an entry in the map, since the list
		/// obtained for it is iterated without a null check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddGuideConstraints(ConstraintSystem system)
		{
			system.EnsureUpdated();
			Map neighbors = system.GetNeighborMap(this);
			Iterator segments = GetChildren().iterator();
			while (segments.hasNext())
			{
				EditableSegment segment = (EditableSegment)segments.next();
				List frames = (List)neighbors.get(segment);
				Iterator frameIterator = frames.iterator();
				while (frameIterator.hasNext())
				{
					MarginFrameNode frame = (MarginFrameNode)frameIterator.next();
					if (!frame.IsLocked2())
					{
						TSArrayList group = new TSArrayList(3);
						((List)group).add(frame.YGuide);
						((List)group).add(frame.XGuide);
						((List)group).add(segment);
						system.PartitionConstraints((List)group);
						frame.HasFixedSize = false;
					}
				}
			}
		}

		/// <summary>
		/// The start port's endpoint pair is the source box; the cast goes through object, so a
		/// shape that is not a TBox throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox GetSourceBox()
		{
			return (TBox)(object)GetStartPort().GetEndpointPair();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox GetTargetBox()
		{
			return (TBox)(object)GetEndPort().GetEndpointPair();
		}

		/// <summary>
		/// Writes the route back onto the edge and returns 0, or -1 when there is no payload or no
		/// segment. Existing path nodes are dropped and one node per interior point is chained in
		/// order; three segments have four points and produce nodes for points 1 and 2, while
		/// points 0 and 3 are handled by clipping the edge ends against the boxes with the first
		/// and last segments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int ApplyToEdge()
		{
			int result;
			if (Payload == null)
			{
				result = -1;
			}
			else
			{
				int pointCount = GetChildCount() + 1;
				if (pointCount >= 2)
				{
					TSDEdge edge = (TSDEdge)Payload;
					TSPEdge pathEdge = edge.getSourceEdge();
					edge.discardAllPathNodes();
					int index = 1;
					while (index < pointCount - 1)
					{
						TSPoint.RunStaticInit();
						TSPNode pathNode = edge.addPathNode(pathEdge, new TSPoint(GetPoint(index)));
						// Each new node is inserted on the out edge of the node just added, so the
						// nodes follow route order.
						pathEdge = pathNode.getOutEdge();
						index++;
					}
					EdgeEndpointClipper.ClipSourceEndpoint((TBox)(object)GetStartPort().GetEndpointPair(), edge, (OrientedSegment)GetChild(0));
					EdgeEndpointClipper.ClipTargetEndpoint((TBox)(object)GetEndPort().GetEndpointPair(), edge, (OrientedSegment)GetChild(pointCount - 2));
					GetEdge().recomputeClippingPoints();
					result = 0;
				}
				else
				{
					result = -1;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PathShape GetSourceShape()
		{
			return GetStartPort().GetEndpointPair();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PathShape GetTargetShape()
		{
			return GetEndPort().GetEndpointPair();
		}

		/// <summary>
		/// Adds the constraints owned by this route: endpoint-pair orderings, margin gaps to the
		/// owning frame, a partition for fixed edges and extra partitions for zero-size end boxes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Apply(ConstraintSystem system)
		{
			AddEndpointPairConstraints(system);
			if (GetOwner() != null)
			{
				// The owner is cast to a frame whose tailor supplies the margins. An X-dominant
				// segment gets left and right gaps to the frame's first and third sides, and its
				// backward neighbor gets a top or bottom gap only when the segment's bounds reach
				// above or below zero on Y; other segments get the same rules with axes swapped.
				// Each gap passes the margin and the margin plus system tolerance widened by the
				// segment's bound on that side.
				MarginFrameNode frame = (MarginFrameNode)(object)GetOwner();
				Iterator segments = GetChildren().iterator();
				PrinoVanTailor tailor = frame.Graph().getTailor();
				while (segments.hasNext())
				{
					EditableSegment segment = (EditableSegment)segments.next();
					double leftMargin = (double)tailor.getOriginalLeftMargin();
					double rightMargin = (double)tailor.getOriginalRightMargin();
					double bottomMargin = (double)tailor.getOriginalBottomMargin();
					double topMargin = (double)tailor.getOriginalTopMargin();
					if (segment.IsXDominant())
					{
						system.AddInequalityChecked(frame.GetFirstSide(), segment, leftMargin, leftMargin + system.Tolerance() - segment.GetBoundMinX(), true);
						system.AddInequalityChecked(segment, frame.GetThirdSide(), rightMargin, rightMargin + system.Tolerance() + segment.GetBoundMaxX(), true);
						if (segment.GetBoundMaxY() > 0.0)
						{
							system.AddInequalityChecked(segment.GetBackwardNeighbor(), frame.GetSecondSide(), topMargin, topMargin + system.Tolerance() + segment.GetBoundMaxY(), true);
						}
						if (segment.GetBoundMinY() < 0.0)
						{
							system.AddInequalityChecked(frame.GetFourthSide(), segment.GetBackwardNeighbor(), bottomMargin, bottomMargin + system.Tolerance() - segment.GetBoundMinY(), true);
						}
					}
					else
					{
						system.AddInequalityChecked(frame.GetFourthSide(), segment, bottomMargin, bottomMargin + system.Tolerance() - segment.GetBoundMinY(), true);
						system.AddInequalityChecked(segment, frame.GetSecondSide(), topMargin, topMargin + system.Tolerance() + segment.GetBoundMaxY(), true);
						if (segment.GetBoundMinX() < 0.0)
						{
							system.AddInequalityChecked(frame.GetFirstSide(), segment.GetBackwardNeighbor(), leftMargin, leftMargin + system.Tolerance() - segment.GetBoundMinX(), true);
						}
						if (segment.GetBoundMaxX() > 0.0)
						{
							system.AddInequalityChecked(segment.GetBackwardNeighbor(), frame.GetThirdSide(), rightMargin, rightMargin + system.Tolerance() + segment.GetBoundMaxX(), true);
						}
					}
				}
			}
			// For an edge marked fixed in the edge settings, all segments are partitioned together
			// and the first segment, plus the second when there is one, are added as constraints.
			if (system.Context().GetEdgeSettings().IsFixed((TSDEdge)Payload))
			{
				system.PartitionConstraints(GetChildren());
				system.AddConstraint(GetFirstChild());
				if (GetChildren().size() > 1)
				{
					system.AddConstraint(GetChild(1));
				}
			}
			AddDegenerateBoxConstraints(system);
		}

		/// <summary>
		/// Places the label at a fraction of the route length, since getDistanceFromSource is
		/// multiplied by the total. A fraction of 0.5 on segments of length 30 and 50 gives a
		/// target of 40; the walk stops on the second segment, and the offset into it is 40 - 30 =
		/// 10, negated for a negative direction. The route needs at least one segment because
		/// current is used after the walk.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PositionLabel(TSEdgeLabel label)
		{
			double distance = (double)label.getDistanceFromSource();
			double length = 0.0;
			Iterator segments = GetChildren().iterator();
			while (segments.hasNext())
			{
				OrientedSegment segment = (OrientedSegment)segments.next();
				length += segment.GetLength();
			}
			double target = distance * length;
			length = 0.0;
			Iterator iterator = GetChildren().iterator();
			OrientedSegment current = null;
			// With <=, a target exactly on a segment boundary lands at offset 0 of the next
			// segment; a target past the total stays on the last segment with an offset beyond its
			// length.
			while (length <= target && iterator.hasNext())
			{
				current = (OrientedSegment)iterator.next();
				length += current.GetLength();
			}
			length -= current.GetLength();
			double offset = target - length;
			if (current.GetOrientation().IsNegative())
			{
				offset = -offset;
			}
			// The offset is added to the label's X offset on horizontal segments and to its Y
			// offset otherwise.
			if (current.GetOrientationNode() == Orientation.Horizontal)
			{
				current.ExpandBounds(label.getOffsetX() + offset, label.getOffsetY(), label.getBounds());
			}
			else
			{
				current.ExpandBounds(label.getOffsetX(), label.getOffsetY() + offset, label.getBounds());
			}
		}

		/// <summary>
		/// Prints points 0 through the child count inclusive, because a route of n segments has n +
		/// 1 points.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PrintPath(int level)
		{
			TSSystem.println((object)"Path:", level);
			int index = 0;
			while (index <= GetChildCount())
			{
				TSSystem.print("P", level);
				TSSystem.print((long)index, level);
				TSSystem.print(":X=", level);
				TSSystem.print(GetPoint(index).getX(), level);
				TSSystem.print(";Y=", level);
				TSSystem.println(GetPoint(index).getY(), level);
				index++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddEndpointPair(EndpointPair pair)
		{
			endpointPairs.add(pair);
		}

		/// <summary>
		/// Copies the edge's points (the first path edge's source, then every path edge's target)
		/// into new point objects, returns null if any coordinate is NaN, trims redundant ends and
		/// clamps the ends into the boxes. Leading points are dropped while a point and its
		/// successor both lie in the source box, so the route starts at the last point before
		/// leaving; with A and B inside and C outside it starts at B. The end is trimmed likewise
		/// against the target, and at least two points remain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint[] GetTrimmedPoints(TBox source, TBox target)
		{
			Iterator pathEdges = GetEdge().pathIterator();
			int count = 0;
			// One slot per path edge target plus one for the source point.
			TSPoint[] allPoints = new TSPoint[GetEdge().numberOfPathNodes() + 2];
			TSPEdge pathEdge = (TSPEdge)pathEdges.next();
			TSPoint.RunStaticInit();
			allPoints[count] = new TSPoint(pathEdge.getSourcePoint());
			count++;
			TSPoint.RunStaticInit();
			allPoints[count] = new TSPoint(pathEdge.getTargetPoint());
			count++;
			while (pathEdges.hasNext())
			{
				pathEdge = (TSPEdge)pathEdges.next();
				TSPoint.RunStaticInit();
				allPoints[count] = new TSPoint(pathEdge.getTargetPoint());
				count++;
			}
			for (int i = 0; i < allPoints.Length; i++)
			{
				if (Double.isNaN(allPoints[i].getX()) || Double.isNaN(allPoints[i].getY()))
				{
					return null;
				}
			}
			int first = 0;
			while (first < allPoints.Length - 2 && ((RectangularShape)source).ContainsConstPoint(allPoints[first]) && ((RectangularShape)source).ContainsConstPoint(allPoints[first + 1]))
			{
				first++;
			}
			int last = allPoints.Length - 1;
			while (last - 1 > first && ((RectangularShape)target).ContainsConstPoint(allPoints[last]) && ((RectangularShape)target).ContainsConstPoint(allPoints[last - 1]))
			{
				last--;
			}
			if (last - first + 1 < 2)
			{
				return null;
			}
			TSPoint[] points = new TSPoint[last - first + 1];
			for (int k = first; k <= last; k++)
			{
				points[k - first] = allPoints[k];
			}
			// The first point is clamped into the source box's X range (first to third side value)
			// and Y range (fourth to second side value), the last into the target's; these points
			// were created in this method, so the edge itself is not changed.
			TSPoint point = points[0];
			point.setX(LayoutMath.Clamp(point.getX(), source.GetFirstSideValue(), source.GetThirdSideValue()));
			point.setY(LayoutMath.Clamp(point.getY(), source.GetFourthSideValue(), source.GetSecondSideValue()));
			int lastIndex = points.Length - 1;
			point = points[lastIndex];
			point.setX(LayoutMath.Clamp(point.getX(), target.GetFirstSideValue(), target.GetThirdSideValue()));
			point.setY(LayoutMath.Clamp(point.getY(), target.GetFourthSideValue(), target.GetSecondSideValue()));
			return points;
		}

		/// <summary>
		/// Ties two consecutive segments to nested shapes. If the previous segment's inner shape
		/// has an owner whose own owner is the current segment's outer shape, that owner's side
		/// found by turning previous's direction clockwise is ordered against current with zero
		/// gap, following the direction of travel; the same is done for current's inner shape with
		/// the counterclockwise side and the previous segment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddNestedAlignment(ConstraintSystem system, OrientedSegment previous, OrientedSegment current, RectangularShape previousInner, RectangularShape currentOuter, RectangularShape currentInner)
		{
			if (previousInner != null)
			{
				RectangularShape owner = previousInner.GetOwner();
				if (owner != null && owner.GetOwner() == currentOuter)
				{
					OrientedSegment side = owner.GetSegmentForEdge(previous.GetOrientation().Clockwise());
					if (previous.GetOrientation().IsPositive())
					{
						system.AddInequalityChecked(side, current, 0.0, 0.0, true);
					}
					else
					{
						system.AddInequalityChecked(current, side, 0.0, 0.0, true);
					}
				}
			}
			if (currentInner != null)
			{
				RectangularShape owner2 = currentInner.GetOwner();
				if (owner2 != null && owner2.GetOwner() == currentOuter)
				{
					OrientedSegment side2 = owner2.GetSegmentForEdge(current.GetOrientation().CounterClockwise());
					if (current.GetOrientation().IsPositive())
					{
						system.AddInequalityChecked(previous, side2, 0.0, 0.0, true);
					}
					else
					{
						system.AddInequalityChecked(side2, previous, 0.0, 0.0, true);
					}
				}
			}
		}

		/// <summary>
		/// Keeps the segment within the connector's span across its axis: an X-dominant segment
		/// lies between the first and third sides, any other between the fourth and second sides,
		/// each bound added both as a pair constraint and as an ordering.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ConstrainBetweenSides(ConstraintSystem system, ConnectorBounds2 connector, OrientedSegment segment)
		{
			EditableSegment lowSide;
			EditableSegment highSide;
			if (segment.IsXDominant())
			{
				lowSide = connector.GetFirstSide();
				highSide = connector.GetThirdSide();
			}
			else
			{
				lowSide = connector.GetFourthSide();
				highSide = connector.GetSecondSide();
			}
			system.AddPairConstraint(lowSide, segment);
			system.AddPairConstraint(segment, highSide);
			system.AddOrdering(lowSide, segment);
			system.AddOrdering(segment, highSide);
		}

		/// <summary>
		/// An edge is routable unless its end rectangles intersect and no bend lies outside both. A
		/// connector whose center falls outside its node's bounds, within 1E-07, replaces those
		/// bounds with a zero-size rectangle at the center, so overlapping ends with no bends make
		/// the edge unroutable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsRoutable(TSDEdge edge)
		{
			TSDNode sourceNode = (TSDNode)edge.getSourceNode();
			TSDNode targetNode = (TSDNode)edge.getTargetNode();
			int routable = 1;
			TSConstRect sourceBounds = sourceNode.getBounds();
			TSConstRect targetBounds = targetNode.getBounds();
			if (edge.getSourceConnector() != null)
			{
				TSConnector sourceConnector = edge.getSourceConnector();
				if (!LayoutMath.IsPointInsideRect(sourceBounds, sourceConnector.getCenter(), 1E-07))
				{
					TSConstPoint center = sourceConnector.getCenter();
					sourceBounds = new TSRect(center, center);
				}
			}
			if (edge.getTargetConnector() != null)
			{
				TSConnector targetConnector = edge.getTargetConnector();
				if (!LayoutMath.IsPointInsideRect(targetBounds, targetConnector.getCenter(), 1E-07))
				{
					TSConstPoint center2 = targetConnector.getCenter();
					targetBounds = new TSRect(center2, center2);
				}
			}
			if (sourceBounds.intersects(targetBounds))
			{
				routable = 0;
				Iterator bends = edge.bendIterator();
				while (bends.hasNext() && routable == 0)
				{
					TSPNode bend = (TSPNode)bends.next();
					int inSource = (LayoutMath.IsPointInsideRect(sourceBounds, bend.getCenter(), 1E-07) ? 1 : 0);
					int inTarget = (LayoutMath.IsPointInsideRect(targetBounds, bend.getCenter(), 1E-07) ? 1 : 0);
					if (inSource == 0 && inTarget == 0)
					{
						routable = 1;
					}
				}
			}
			return routable != 0;
		}

		/// <summary>
		/// Returns 1 when to lies at greater X, -1 at smaller X and 0 when equal, the reverse sign
		/// of a usual comparison; CompareY follows the same rule on Y.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int CompareX(TSConstPoint from, TSConstPoint to)
		{
			int result;
			if (from.getX() < to.getX())
			{
				result = 1;
			}
			else if (from.getX() > to.getX())
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Same sign rule as CompareX, but the X values must differ by more than tolerance to count
		/// as different; CompareYWithTolerance does the same on Y.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CompareXWithTolerance(TSConstPoint from, TSConstPoint to, double tolerance)
		{
			int result;
			if (from.getX() + tolerance < to.getX())
			{
				result = 1;
			}
			else if (from.getX() > to.getX() + tolerance)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Returns the direction of a step expected on axis, or Undefined when the step drifts off
		/// the axis beyond tolerance or the axis is undefined. Along the axis the exact comparison
		/// decides, and equal coordinates give Right or Up, so a zero-length step still gets a
		/// direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Direction GetDirection(TSConstPoint from, TSConstPoint to, Orientation axis, double tolerance)
		{
			Direction result;
			if (axis == Orientation.Horizontal)
			{
				if (CompareYWithTolerance(from, to, tolerance) != 0)
				{
					result = Direction.Undefined;
				}
				else
				{
					int comparison = CompareX(from, to);
					result = ((comparison == -1) ? Direction.Left : ((comparison == 1) ? Direction.Right : Direction.Right));
				}
			}
			else if (axis == Orientation.Vertical)
			{
				if (CompareXWithTolerance(from, to, tolerance) != 0)
				{
					result = Direction.Undefined;
				}
				else
				{
					int comparison2 = CompareY(from, to);
					result = ((comparison2 == -1) ? Direction.Down : ((comparison2 == 1) ? Direction.Up : Direction.Up));
				}
			}
			else
			{
				result = Direction.Undefined;
			}
			return result;
		}

		/// <summary>
		/// Moves point, in place, onto the side of box where a step toward next leaves or enters
		/// it. For Up with the box spanning Y 0 to 10, next at Y 15 puts point at Y 10, next at Y 5
		/// puts it at Y 0, and next below 0 leaves it unchanged; the other directions apply the
		/// same rule on their axis.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SnapToBoxSide(TSPoint point, TSPoint next, TBox box, Direction direction)
		{
			if (direction == Direction.Up)
			{
				if (next.getY() >= box.GetSecondSideValue())
				{
					point.setY(box.GetSecondSideValue());
				}
				else if (next.getY() >= box.GetFourthSideValue())
				{
					point.setY(box.GetFourthSideValue());
				}
			}
			else if (direction == Direction.Right)
			{
				if (next.getX() >= box.GetThirdSideValue())
				{
					point.setX(box.GetThirdSideValue());
				}
				else if (next.getX() >= box.GetFirstSideValue())
				{
					point.setX(box.GetFirstSideValue());
				}
			}
			else if (direction == Direction.Down)
			{
				if (next.getY() <= box.GetFourthSideValue())
				{
					point.setY(box.GetFourthSideValue());
				}
				else if (next.getY() <= box.GetSecondSideValue())
				{
					point.setY(box.GetSecondSideValue());
				}
			}
			else if (direction == Direction.Left)
			{
				if (next.getX() <= box.GetFirstSideValue())
				{
					point.setX(box.GetFirstSideValue());
				}
				else if (next.getX() <= box.GetThirdSideValue())
				{
					point.setX(box.GetThirdSideValue());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int CompareY(TSConstPoint from, TSConstPoint to)
		{
			int result;
			if (from.getY() < to.getY())
			{
				result = 1;
			}
			else if (from.getY() > to.getY())
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CompareYWithTolerance(TSConstPoint from, TSConstPoint to, double tolerance)
		{
			int result;
			if (from.getY() + tolerance < to.getY())
			{
				result = 1;
			}
			else if (from.getY() > to.getY() + tolerance)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Picks start and end ports from where the route touches its boxes and returns 0. A
		/// horizontal first segment takes the first or third side when its start X equals that side
		/// value exactly, a vertical one the fourth or second side; a box of zero width or height
		/// instead takes the side found by turning the direction clockwise. When nothing matches
		/// the port is left as it was. The end uses the last point, the last segment and
		/// counterclockwise turns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int AttachEndsToBoxSides(TBox source, TBox target)
		{
			Direction direction = GetFirstChild().GetOrientation();
			TSConstPoint point = GetPoint(0);
			if (direction.IsHorizontal())
			{
				if (source.GetThirdSideValue() == source.GetFirstSideValue())
				{
					SetStartPort(((RectangularShape)source).GetSegmentForEdge(direction.Clockwise()));
				}
				else if (point.getX() == source.GetFirstSideValue())
				{
					SetStartPort(source.GetFirstSide());
				}
				else if (point.getX() == source.GetThirdSideValue())
				{
					SetStartPort(source.GetThirdSide());
				}
			}
			else if (direction.IsVertical())
			{
				if (source.GetSecondSideValue() == source.GetFourthSideValue())
				{
					SetStartPort(((RectangularShape)source).GetSegmentForEdge(direction.Clockwise()));
				}
				else if (point.getY() == source.GetFourthSideValue())
				{
					SetStartPort(source.GetFourthSide());
				}
				else if (point.getY() == source.GetSecondSideValue())
				{
					SetStartPort(source.GetSecondSide());
				}
			}
			direction = GetLastChild().GetOrientation();
			point = GetPoint(GetChildCount());
			if (direction.IsHorizontal())
			{
				if (target.GetThirdSideValue() == target.GetFirstSideValue())
				{
					SetEndPort(((RectangularShape)target).GetSegmentForEdge(direction.CounterClockwise()));
				}
				else if (point.getX() == target.GetFirstSideValue())
				{
					SetEndPort(target.GetFirstSide());
				}
				else if (point.getX() == target.GetThirdSideValue())
				{
					SetEndPort(target.GetThirdSide());
				}
			}
			else if (direction.IsVertical())
			{
				if (target.GetSecondSideValue() == target.GetFourthSideValue())
				{
					SetEndPort(((RectangularShape)target).GetSegmentForEdge(direction.CounterClockwise()));
				}
				else if (point.getY() == target.GetFourthSideValue())
				{
					SetEndPort(target.GetFourthSide());
				}
				else if (point.getY() == target.GetSecondSideValue())
				{
					SetEndPort(target.GetSecondSide());
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddEndpointPairConstraints(ConstraintSystem system)
		{
			Iterator pairs = endpointPairs.iterator();
			while (pairs.hasNext())
			{
				EndpointPair pair = (EndpointPair)pairs.next();
				system.AddOrdering(pair.GetSource(), pair.GetTarget());
			}
		}

		/// <summary>
		/// For end boxes whose status is 1 or 2, ties a flipped end segment to a box of zero
		/// height, or an X-dominant one to a box of zero width, by partitioning the segment
		/// together with the box's two coinciding sides; the start box uses the first segment, the
		/// end box the last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddDegenerateBoxConstraints(ConstraintSystem system)
		{
			TSArrayList group;
			EditableSegment segment;
			TBox box = (TBox)(object)GetStartPort().GetEndpointPair();
			if (((PathShape)box).Status == 1 || ((PathShape)box).Status == 2)
			{
				segment = GetFirstChild();
				if (segment.IsFlipped() && box.GetFourthSideValue() == box.GetSecondSideValue())
				{
					group = new TSArrayList(3);
					((List)group).add(segment);
					((List)group).add(box.GetSecondSide());
					((List)group).add(box.GetFourthSide());
					system.PartitionConstraints((List)group);
				}
				else if (segment.IsXDominant() && box.GetFirstSideValue() == box.GetThirdSideValue())
				{
					group = new TSArrayList(3);
					((List)group).add(segment);
					((List)group).add(box.GetFirstSide());
					((List)group).add(box.GetThirdSide());
					system.PartitionConstraints((List)group);
				}
			}
			box = (TBox)(object)GetEndPort().GetEndpointPair();
			if (((PathShape)box).Status == 1 || ((PathShape)box).Status == 2)
			{
				segment = GetLastChild();
				if (segment.IsFlipped() && box.GetFourthSideValue() == box.GetSecondSideValue())
				{
					group = new TSArrayList(3);
					((List)group).add(segment);
					((List)group).add(box.GetSecondSide());
					((List)group).add(box.GetFourthSide());
					system.PartitionConstraints((List)group);
				}
				else if (segment.IsXDominant() && box.GetFirstSideValue() == box.GetThirdSideValue())
				{
					group = new TSArrayList(3);
					((List)group).add(segment);
					((List)group).add(box.GetFirstSide());
					((List)group).add(box.GetThirdSide());
					system.PartitionConstraints((List)group);
				}
			}
		}

		/// <summary>
		/// Clones another route: returns false when this route is closed, otherwise copies its
		/// segments, reuses other's port objects and owner, takes a new list of other's points, and
		/// copies its endpoint pairs. Pair members that are segments of other are replaced by their
		/// copies through the copies map, and any other member is kept as it is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CopyRoute(OrthogonalEdgeRouter2 other)
		{
			bool result;
			if (Closed)
			{
				result = false;
			}
			else
			{
				Map copies = new TSHashMap();
				Iterator segments = other.GetChildren().iterator();
				while (segments.hasNext())
				{
					OrientedSegment segment = (OrientedSegment)segments.next();
					EditableSegment.InitializeType2();
					EditableSegment copy = new EditableSegment(segment.GetConstPoint(), segment.GetEndPoint(), segment.GetOrientation());
					TryAppend(copy);
					copies.put(segment, copy);
				}
				SetStartPort(other.GetStartPort());
				SetEndPort(other.GetEndPort());
				SetPointList((List)new NodeList((Collection)other.GetPointList()));
				SetOwner(other.GetOwner());
				IsClosedPath();
				Iterator pairs = other.GetEndpointPairs().iterator();
				while (pairs.hasNext())
				{
					EndpointPair pair = (EndpointPair)pairs.next();
					EditableSegment from = pair.GetSource();
					EditableSegment to = pair.GetTarget();
					if (copies.containsKey(from))
					{
						from = (EditableSegment)copies.get(from);
					}
					if (copies.containsKey(to))
					{
						to = (EditableSegment)copies.get(to);
					}
					AddEndpointPair(new EndpointPair(from, to));
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Checks every point without stopping early; a single point outside rect makes the result
		/// false, and a route with no segments still checks point 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsInside(TSConstRect rect)
		{
			int inside = 1;
			int index = 0;
			while (index <= GetChildCount())
			{
				TSConstPoint point = GetPoint(index);
				inside &= (rect.contains(point) ? 1 : 0);
				index++;
			}
			return inside != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PrintSegment(EditableSegment segment, int level)
		{
			if (segment != null)
			{
				TSSystem.println((object)("order " + segment.GetOrder() + "; "), level);
				segment.Print(true, level);
				((ShapeElement)segment.GetEndpointPair()).Dump(true, level);
			}
		}

		/// <summary>
		/// Reports whether the first point lies in the source box and the last in the target box,
		/// printing the path and box state for each failing end; the target end is checked even
		/// when the source end fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CheckEndpoints()
		{
			int result = 1;
			if (!GetSourceBox().ToRect().contains(GetPoint(0)))
			{
				result = 0;
				TSSystem.println((object)"Error:first segment out of source node bounds", 1);
				TSSystem.println((object)"Edge:", 1);
				PrintPath(1);
				TSSystem.println((object)"Node:", 1);
				GetSourceBox().PrintState(1);
			}
			if (!GetTargetBox().ToRect().contains(GetPoint(GetChildCount())))
			{
				result = 0;
				TSSystem.println((object)"Error:last segment out of target node bounds", 1);
				TSSystem.println((object)"Edge:", 1);
				PrintPath(1);
				TSSystem.println((object)"Node:", 1);
				GetTargetBox().PrintState(1);
			}
			return result != 0;
		}

		/// <summary>
		/// Uses the same clockwise rule as AttachSourceToConnector to choose the start port side on
		/// the new box; SetTargetBox uses the counterclockwise turn of the last segment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSourceBox(TBox box)
		{
			Direction side = GetFirstChild().GetOrientation().Clockwise();
			SetStartPort(((RectangularShape)box).GetSegmentForEdge(side));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetTargetBox(TBox box)
		{
			Direction side = GetLastChild().GetOrientation().CounterClockwise();
			SetEndPort(((RectangularShape)box).GetSegmentForEdge(side));
		}

		/// <summary>
		/// Walks consecutive segment pairs with their neighbor shape lists from the system's map
		/// and lets AddNestedAlignment tie them to nested shapes. Each pair gets the previous
		/// segment's second-to-last shape (null when its list has one entry), the current segment's
		/// first shape and its second shape when present. lastShape only marks that a previous
		/// segment exists, and every segment needs a list in the map because its size is read
		/// unchecked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddNestingConstraints(ConstraintSystem system)
		{
			system.EnsureUpdated();
			Map neighbors = system.GetNeighborMap(this);
			RectangularShape lastShape = null;
			RectangularShape secondLastShape = null;
			EditableSegment previous = null;
			Iterator segments = GetChildren().iterator();
			while (segments.hasNext())
			{
				EditableSegment segment = (EditableSegment)segments.next();
				EdgeList shapes = (EdgeList)neighbors.get(segment);
				if (lastShape != null)
				{
					RectangularShape firstShape = (RectangularShape)shapes.getFirst();
					RectangularShape secondShape = null;
					if (shapes.size() > 1)
					{
						secondShape = (RectangularShape)((List)shapes).get(1);
					}
					AddNestedAlignment(system, previous, segment, secondLastShape, firstShape, secondShape);
				}
				secondLastShape = ((shapes.size() <= 1) ? null : ((RectangularShape)((List)shapes).get(shapes.size() - 2)));
				lastShape = (RectangularShape)shapes.getLast();
				previous = segment;
			}
		}

		/// <summary>
		/// The state-holder queries answer with constants: never locked, active, visible or ready,
		/// always valid, and level 3.
		/// </summary>
		public virtual bool IsLocked()
		{
			return false;
		}

		public virtual bool IsValid2()
		{
			return true;
		}

		public virtual int GetLevel()
		{
			return 3;
		}

		public virtual bool IsActive()
		{
			return false;
		}

		public virtual bool IsVisible()
		{
			return false;
		}

		public virtual bool IsReady()
		{
			return false;
		}
	}
}
