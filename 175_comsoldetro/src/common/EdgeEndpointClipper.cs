/*
 * Chooses and adjusts where edges attach to their end nodes or connectors during routing.
 * AdjustEdgeList and AdjustEdgeClipping turn each connector's offset from its owner node into a
 * four-entry per-side cost vector, where infinity bars a side. They narrow those vectors further
 * for self-loops between excluded connectors and subtract them from the edge's horizontal and
 * vertical limits. Once a routed segment exists, ClipSourceEndpoint and ClipTargetEndpoint cast a
 * ray along it into the end shape to place the clipping point, clamped to that shape's bounds.
 * Which connectors count as excluded depends on the route collector's contents and on the
 * selectedConnectors set, so calls to SelectConnector or ClearSelection change later results.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	public class EdgeEndpointClipper : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsSelectableConnector(TSConnector connector)
		{
			// True for a null connector, or for one that is registered in the route collector and
			// not yet selected. A connector that is unregistered or selected returns false.
			return !(connector != null && (!this.routeCollector.ContainsConnector(connector) || this.selectedConnectors.contains(connector)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsExcludedConnector(TSConnector connector)
		{
			// Same as IsExcludedConnectorWithFlag without forcing, so exclusion here depends only
			// on selection, registration and the incident-edge count.
			return this.IsExcludedConnectorWithFlag(connector, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ComputeSideCost(double halfWidth, double halfHeight, double offsetX, double offsetY, double spacing, int side)
		{
			// nodeAlong and nodeDepth are the node's half extents rotated into the frame of the
			// given side. Abs keeps them non-negative, so only the offset terms carry a sign.
			double nodeAlong = (double)Math.abs(LayoutMath.GetRotatedSideValue(side, halfWidth, halfHeight));
			double nodeDepth = (double)Math.abs(LayoutMath.GetRotatedOppositeSideValue(side, halfWidth, halfHeight));
			double offsetAlong = (double)LayoutMath.GetRotatedSideValue(side, offsetX, offsetY);
			double offsetDepth = (double)LayoutMath.GetRotatedOppositeSideValue(side, offsetX, offsetY);
			double cost = 0.0;
			// A connector set deeper inside the node than the node's half depth is penalised in
			// proportion to how far inside it is, measured in units of spacing. With zero or
			// negative spacing, any inset makes the side unusable.
			if (offsetDepth < nodeDepth)
			{
				if (spacing > 0.0)
				{
					cost = cost + (nodeDepth - offsetDepth) / spacing * SpacingWeight;
				}
				else if (offsetDepth != nodeDepth)
				{
					cost += double.PositiveInfinity;
				}
			}
			// Each clearance term is spacing divided by the distance to one end of the side,
			// capped at ClearanceFactor. With spacing 10 and distance 2, 60 > 10, so 10/2 = 5 is
			// added. With distance 0.2, 6 <= 10, so 30 is added, which also avoids dividing by
			// zero.
			if (Math.abs(offsetAlong + nodeAlong) * ClearanceFactor <= spacing)
			{
				cost += ClearanceFactor;
			}
			else
			{
				cost += spacing / Math.abs(nodeAlong + offsetAlong);
			}
			// Same capped clearance term, measured against the other end of the side.
			if (Math.abs(offsetAlong - nodeAlong) * ClearanceFactor <= spacing)
			{
				cost += ClearanceFactor;
			}
			else
			{
				cost += spacing / Math.abs(offsetAlong - nodeAlong);
			}
			return cost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DistanceVector CreateSideBounds(int side)
		{
			// The result leaves only the given side at cost 0 and bars the other three with
			// infinity, which forces an endpoint onto that one side.
			DistanceVector bounds = new DistanceVector(4);
			bounds.FillAll(double.PositiveInfinity);
			bounds.SetAt(side, 0.0);
			return bounds;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AdjustEdgeClipping(EdgeRoutingParams edgeParams)
		{
			TSDEdge edge = edgeParams.edge;
			TSConnector sourceConnector = edge.getSourceConnector();
			TSConnector targetConnector = edge.getTargetConnector();
			DistanceVector sourceSides = this.ComputeConnectorSides(sourceConnector, edgeParams);
			DistanceVector targetSides = this.ComputeConnectorSides(targetConnector, edgeParams);
			// The masks start from the sides that the limits do not already report as infinite (15
			// is all four bits). Each mask is later passed to SetInfiniteSides, so a bit cleared
			// below keeps that side out of the forced-infinite set.
			int sourceMask = 15 - edgeParams.horizontalLimits.GetInfiniteSides();
			int targetMask = 15 - edgeParams.verticalLimits.GetInfiniteSides();
			// The special handling below applies only to a self-loop whose two connectors are both
			// excluded.
			if (this.IsExcludedConnector(sourceConnector) && this.IsExcludedConnector(targetConnector) && edge.getSourceNode() == edge.getTargetNode())
			{
				TSConstRect sourceBounds = edge.getSourceConnector().getBounds();
				TSConstRect targetBounds = edge.getTargetConnector().getBounds();
				// Both connectors' left edges are within the regular cost and their bottoms within
				// the special cost of each other, so they nearly coincide. The nearest node side
				// is used for the loop.
				if (Math.abs(sourceBounds.getLeft() - targetBounds.getLeft()) < edgeParams.primaryCost.GetRegularCost())
				{
					if (Math.abs(sourceBounds.getBottom() - targetBounds.getBottom()) < edgeParams.primaryCost.GetSpecialCost())
					{
						TSConstRect nodeBounds = ((TSDNode)edge.getSourceNode()).getBounds();
						double minLeft = (double)global::System.Math.Min(sourceBounds.getLeft(), targetBounds.getLeft());
						double minBottom = (double)global::System.Math.Min(sourceBounds.getBottom(), targetBounds.getBottom());
						double maxRight = (double)global::System.Math.Max(sourceBounds.getRight(), targetBounds.getRight());
						double maxTop = (double)global::System.Math.Max(sourceBounds.getTop(), targetBounds.getTop());
						// The gaps from the connectors' combined bounds to each node border are
						// compared. The smallest gap wins, and ties keep the earlier choice in the
						// order 3, 2, 1, 0.
						int side = 3;
						double gap = (double)nodeBounds.getTop() - maxTop;
						if ((double)nodeBounds.getRight() - maxRight < gap)
						{
							gap = (double)nodeBounds.getRight() - maxRight;
							side = 2;
						}
						if (minBottom - (double)nodeBounds.getBottom() < gap)
						{
							gap = minBottom - (double)nodeBounds.getBottom();
							side = 1;
						}
						if (minLeft - (double)nodeBounds.getLeft() < gap)
						{
							side = 0;
						}
						// sourceLeads is true when the source connector sits further toward the
						// chosen side than the target connector.
						bool sourceLeads = false;
						switch (side)
						{
						case 3:
							sourceLeads = sourceBounds.getTop() > targetBounds.getTop();
							break;
						case 2:
							sourceLeads = sourceBounds.getRight() > targetBounds.getRight();
							break;
						case 1:
							sourceLeads = sourceBounds.getBottom() < targetBounds.getBottom();
							break;
						case 0:
							sourceLeads = sourceBounds.getLeft() < targetBounds.getLeft();
							break;
						}
						// The leading endpoint is restricted to the chosen side alone, while the
						// other endpoint is barred from it, so the two ends do not share the side.
						if (sourceLeads)
						{
							sourceSides = EdgeEndpointClipper.CreateSideBounds(side);
							targetSides.SetAt(side, double.PositiveInfinity);
						}
						else
						{
							targetSides = EdgeEndpointClipper.CreateSideBounds(side);
							sourceSides.SetAt(side, double.PositiveInfinity);
						}
					}
					else if (sourceBounds.getBottom() < targetBounds.getBottom())
					{
						sourceMask &= 7;
						// If clearing the bit empties the mask (for example 8 & 7 = 0), the mask
						// becomes 7, so it is never left at zero. The same restore step follows
						// each narrowing below.
						if (sourceMask == 0)
						{
							sourceMask |= 7;
						}
						targetMask &= 11;
						if (targetMask == 0)
						{
							targetMask |= 11;
						}
					}
					else
					{
						sourceMask &= 11;
						if (sourceMask == 0)
						{
							sourceMask |= 11;
						}
						targetMask &= 7;
						if (targetMask == 0)
						{
							targetMask |= 7;
						}
					}
				}
				else if (Math.abs(sourceBounds.getBottom() - targetBounds.getBottom()) < edgeParams.primaryCost.GetSpecialCost())
				{
					if (sourceBounds.getLeft() < targetBounds.getLeft())
					{
						sourceMask &= 13;
						if (sourceMask == 0)
						{
							sourceMask |= 13;
						}
						targetMask &= 14;
						if (targetMask == 0)
						{
							targetMask |= 14;
						}
					}
					else
					{
						sourceMask &= 14;
						if (sourceMask == 0)
						{
							sourceMask |= 14;
						}
						targetMask &= 13;
						if (targetMask == 0)
						{
							targetMask |= 13;
						}
					}
				}
			}
			// Source sides are paired with the horizontal limits and target sides with the
			// vertical limits throughout this method.
			sourceSides.SetInfiniteSides(sourceMask);
			targetSides.SetInfiniteSides(targetMask);
			edgeParams.RemoveHorizontal(sourceSides);
			edgeParams.RemoveVertical(targetSides);
			// Self-loops get extra room on three entries of each limit. With an excluded connector
			// the factor is 0.3, giving 25 * 0.3 = 7.5, and the vertical entry at index 3 gets
			// half of that, 3.75.
			if (edgeParams.edge.getSourceNode() == edgeParams.edge.getTargetNode())
			{
				double factor = 1.0;
				if (this.IsExcludedConnector(edgeParams.edge.getSourceConnector()))
				{
					factor = 0.3;
				}
				edgeParams.horizontalLimits.AddAt(1, LoopOffset * factor);
				edgeParams.horizontalLimits.AddAt(2, LoopOffset * factor);
				edgeParams.horizontalLimits.AddAt(3, LoopOffset * factor);
				factor = 1.0;
				if (this.IsExcludedConnector(edgeParams.edge.getTargetConnector()))
				{
					factor = 0.3;
				}
				edgeParams.verticalLimits.AddAt(0, LoopOffset * factor);
				edgeParams.verticalLimits.AddAt(2, LoopOffset * factor);
				edgeParams.verticalLimits.AddAt(3, LoopOffset * factor / 2.0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List GetIncidentEdges(TSConnector connector)
		{
			// A null connector yields null rather than an empty list.
			global::java.util.List result = null;
			if (connector != null)
			{
				result = connector.buildIncidentEdges(4096);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DistanceVector ComputeConnectorSides(TSConnector connector, EdgeRoutingParams edgeParams)
		{
			DistanceVector sides = new DistanceVector(4);
			// Selectable connectors, including null, get the vector exactly as constructed, with
			// no side costs added.
			if (!this.IsSelectableConnector(connector))
			{
				TSDNode owner = (TSDNode)connector.getOwner();
				double offsetX = connector.getCenterX() - owner.getCenterX();
				double offsetY = connector.getCenterY() - owner.getCenterY();
				double halfWidth = owner.getWidth() / 2.0;
				double halfHeight = owner.getHeight() / 2.0;
				// The connector lies outside the node's half size plus tolerance. Each direction
				// it sticks out in adds a mask that leaves out one bit. Being both right of and
				// above the node gives 14 | 11 = 15, so every side is barred.
				if (Math.abs(offsetX) > halfWidth + edgeParams.primaryCost.GetRegularCost() || Math.abs(offsetY) > halfHeight + edgeParams.primaryCost.GetSpecialCost())
				{
					int mask = 0;
					if (offsetX > halfWidth)
					{
						mask |= 14;
					}
					if (-offsetX > halfWidth)
					{
						mask |= 13;
					}
					if (offsetY > halfHeight)
					{
						mask |= 11;
					}
					if (-offsetY > halfHeight)
					{
						mask |= 7;
					}
					// The mask can stay 0 when the offset passes the tolerance test but no single
					// branch fires, for example with a negative cost. In that case no side is
					// barred.
					if (mask > 0)
					{
						sides.SetInfiniteSides(mask);
					}
				}
				else
				{
					// A connector within the tolerance gets a graded cost for every side, from
					// ComputeSideCost with that side's spacing.
					for (int side = 0; side < 4; side++)
					{
						double spacing = (double)this.GetSideSpacing(owner, side);
						sides.AddAt(side, this.ComputeSideCost(halfWidth, halfHeight, offsetX, offsetY, spacing, side));
					}
				}
			}
			return sides;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsExcludedConnectorWithFlag(TSConnector connector, bool force)
		{
			// A non-null connector is excluded when forced, when it is unregistered or selected,
			// or when it has other than exactly one incident edge.
			return connector != null && (force || !this.IsSelectableConnector(connector) || EdgeEndpointClipper.GetIncidentEdges(connector).size() != 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSPoint ComputeSourceClippingPoint(TSDEdge edge, OrientedSegment segment)
		{
			// The connector is preferred over the node both as the shape to intersect and as the
			// rectangle to clamp into.
			TSSolidGeometricObject clipObject = (TSDNode)edge.getSourceNode();
			PrinoVanObject endObject = edge.getSourceNode();
			TSConnector sourceConnector = edge.getSourceConnector();
			if (sourceConnector != null)
			{
				endObject = sourceConnector;
				clipObject = sourceConnector;
			}
			// The ray runs backward from the segment's end toward the source shape.
			Direction direction = segment.GetOrientation().Opposite();
			TSPoint endPoint = new TSPoint();
			segment.SetEndPoint(endPoint);
			TSPoint result = EdgeEndpointClipper.IntersectShape(endObject, endPoint, direction);
			// When no intersection is found, a fresh point is handed to the segment's
			// SetStartPoint instead. The clamp below then keeps the result inside the end object's
			// bounds in either case.
			if (result == null)
			{
				result = new TSPoint();
				segment.SetStartPoint(result);
			}
			LayoutMath.ClampPointToRect(result, clipObject.getBounds());
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetSideSpacing(TSDNode node, int side)
		{
			double halfWidth = node.getWidth() / 2.0;
			double halfHeight = node.getHeight() / 2.0;
			// Spacing starts at the smaller half dimension. For a 40x20 node it is min(20, 10) =
			// 10.
			double spacing = (double)global::System.Math.Min(halfWidth, halfHeight);
			// An expanded node also caps each side by its nested view spacing for that border: 0
			// is top, 1 right, 2 bottom, 3 left. With a top nested spacing of 6, side 0 gets
			// min(10, 6) = 6.
			if (node.isExpanded())
			{
				TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
				PrinoVanTailor tailor = nestedGraph.getTailor();
				switch (side)
				{
				case 0:
					spacing = (double)global::System.Math.Min(spacing, (double)tailor.getTopNestedViewSpacing());
					break;
				case 1:
					spacing = (double)global::System.Math.Min(spacing, (double)tailor.getRightNestedViewSpacing());
					break;
				case 2:
					spacing = (double)global::System.Math.Min(spacing, (double)tailor.getBottomNestedViewSpacing());
					break;
				case 3:
					spacing = (double)global::System.Math.Min(spacing, (double)tailor.getLeftNestedViewSpacing());
					break;
				}
			}
			return spacing;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSPoint ProjectToSide(TSConstPoint point, Direction direction, TSSolidGeometricObject shapeObject)
		{
			// The point is copied, and one coordinate is moved onto the object's border in the
			// given direction. Any other direction value returns an unchanged copy.
			TSPoint result = new TSPoint(point);
			if (direction == Direction.Up)
			{
				result.setY(shapeObject.getTop());
			}
			else if (direction == Direction.Right)
			{
				result.setX(shapeObject.getRight());
			}
			else if (direction == Direction.Down)
			{
				result.setY(shapeObject.getBottom());
			}
			else if (direction == Direction.Left)
			{
				result.setX(shapeObject.getLeft());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSPoint IntersectShape(PrinoVanObject graphObject, TSConstPoint point, Direction direction)
		{
			// innerPoint is a copy, so the transforms below do not alter the caller's point.
			TSPoint innerPoint = new TSPoint(point);
			if (graphObject == null)
			{
				return null;
			}
			TSDNode node;
			TSShape shape;
			TSConstRect localBounds;
			TSPoint outerPoint;
			// Only nodes and connectors have shapes to intersect. Any other object, like a null
			// one, yields null.
			if (graphObject is TSDNode)
			{
				node = (TSDNode)graphObject;
				shape = node.getShape();
				localBounds = node.getLocalBounds();
				outerPoint = EdgeEndpointClipper.ProjectToSide(innerPoint, direction, node);
			}
			else if (graphObject is TSConnector)
			{
				TSConnector connector = (TSConnector)graphObject;
				node = (TSDNode)connector.getOwner();
				shape = connector.getShape();
				localBounds = connector.getLocalBounds();
				outerPoint = EdgeEndpointClipper.ProjectToSide(innerPoint, direction, connector);
			}
			else
			{
				return null;
			}
			// Both ray points are taken out of the graph's expanded coordinates before the
			// intersection, and the result is put back into them afterwards. For a connector, the
			// graph is the owner node's graph.
			TSDGraph graph = (TSDGraph)node.getOwner();
			if (graph != null)
			{
				graph.inverseExpandedTransformPoint(outerPoint);
				graph.inverseExpandedTransformPoint(innerPoint);
			}
			// The shape is intersected along the line from the border point back to the inner
			// point, within the object's local bounds.
			TSConstPoint intersection = shape.intersection(outerPoint.getX(), outerPoint.getY(), innerPoint.getX(), innerPoint.getY(), localBounds.getCenterX(), localBounds.getCenterY(), localBounds.getWidth(), localBounds.getHeight());
			TSPoint result = null;
			if (intersection != null)
			{
				result = new TSPoint(intersection);
			}
			if (graph != null && result != null)
			{
				graph.expandedTransformPoint(result);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSConstPoint ComputeTargetClippingPoint(TSDEdge edge, OrientedSegment segment)
		{
			TSSolidGeometricObject clipObject = (TSDNode)edge.getTargetNode();
			PrinoVanObject endObject = edge.getTargetNode();
			TSConnector targetConnector = edge.getTargetConnector();
			if (targetConnector != null)
			{
				clipObject = targetConnector;
				endObject = targetConnector;
			}
			// The mirror of the source case: the ray runs forward from the segment's start, and
			// the fallback uses the segment's end.
			Direction direction = segment.GetOrientation();
			TSPoint startPoint = new TSPoint();
			segment.SetStartPoint(startPoint);
			TSPoint result = EdgeEndpointClipper.IntersectShape(endObject, startPoint, direction);
			if (result == null)
			{
				result = new TSPoint();
				segment.SetEndPoint(result);
			}
			LayoutMath.ClampPointToRect(result, clipObject.getBounds());
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeEndpointClipper(EdgeRouteCollector collector)
		{
			this.routeCollector = collector;
			this.selectedConnectors = new NodeSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeEndpointClipper(global::java.util.Set connectors)
		{
			// A private collector is built and filled from the given connector set.
			this.routeCollector = new EdgeRouteCollector();
			this.routeCollector.AddConnectors(connectors);
			this.selectedConnectors = new NodeSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List GetEdgeConnectors(TSDEdge edge)
		{
			// Edges with no recorded route get a new empty list on each call.
			object route = this.routeCollector.GetEdgeRoute(edge);
			if (route == null)
			{
				route = new TSArrayList(0);
			}
			return (global::java.util.List)route;
		}

		public virtual EdgeRouteCollector GetEdgeConnectorTable()
		{
			return this.routeCollector;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SelectConnector(TSConnector connector)
		{
			// A selected connector stops being selectable and so becomes excluded.
			this.selectedConnectors.add(connector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SelectAllConnectors()
		{
			// Every connector registered in the collector is selected, which makes all of them
			// excluded.
			this.selectedConnectors.addAll(this.routeCollector.GetConnectors());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ClearSelection()
		{
			this.selectedConnectors.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DistanceVector CreateSideBounds(Direction direction)
		{
			// The Direction overload indexes by the enum ordinal.
			return EdgeEndpointClipper.CreateSideBounds(direction.GetOrdinal());
		}

		public static int SideMaskToIndex(int sideMask)
		{
			// Only single-bit masks map to an index: top 8 gives 0, right 2 gives 1, bottom 4
			// gives 2, left 1 gives 3. Combined masks such as 10 (top and right), and also 0, give
			// -1.
			int result = -1;
			if (sideMask == 8)
			{
				result = 0;
			}
			else if (sideMask == 2)
			{
				result = 1;
			}
			else if (sideMask == 4)
			{
				result = 2;
			}
			else if (sideMask == 1)
			{
				result = 3;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int AdjustEdgeList(global::java.util.List edgeParamsList)
		{
			// Edges are adjusted in list order. The return value is 0 no matter what the list
			// holds.
			global::java.util.Iterator iterator = edgeParamsList.iterator();
			while (iterator.hasNext())
			{
				EdgeRoutingParams edgeParams = (EdgeRoutingParams)iterator.next();
				this.AdjustEdgeClipping(edgeParams);
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CenterConnectorInRect(TSConstRect rect, TSConnector connector, OrientedSegment segment, bool reversed)
		{
			TSDNode owner = (TSDNode)connector.getOwner();
			Direction direction = segment.GetOrientation();
			TSPoint point = new TSPoint();
			// reversed casts the ray from the segment's end in the opposite direction instead of
			// from its start. When there is no hit, the other endpoint is used.
			if (reversed)
			{
				direction = direction.Opposite();
				segment.SetEndPoint(point);
			}
			else
			{
				segment.SetStartPoint(point);
			}
			TSPoint center = EdgeEndpointClipper.IntersectShape(owner, point, direction);
			if (center == null)
			{
				center = new TSPoint();
				if (reversed)
				{
					segment.SetStartPoint(center);
				}
				else
				{
					segment.SetEndPoint(center);
				}
			}
			double halfWidth = connector.getWidth() / 2.0;
			double halfHeight = connector.getHeight() / 2.0;
			TSRect.Initialize();
			// The rectangle is shrunk by the connector's half size so the whole connector stays
			// inside. With a rect spanning x 0..100 and a connector 10 wide, the center is kept
			// within 5..95.
			TSRect innerRect = new TSRect(rect.getLeft() + halfWidth, rect.getBottom() + halfHeight, rect.getRight() - halfWidth, rect.getTop() - halfHeight);
			LayoutMath.ClampPointToRect(center, innerRect);
			connector.setCenter(center);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ClipSourceEndpoint(TBox box, TSDEdge edge, OrientedSegment segment)
		{
			int result = 0;
			// Returns -1 when any argument is null, when the box level is 4, or when the box
			// payload is neither the source connector nor the source node. A node payload is
			// accepted even when a connector exists.
			if (segment == null || edge == null || box == null || box.GetLevel() == 4)
			{
				result = -1;
			}
			else
			{
				TSConnector sourceConnector = edge.getSourceConnector();
				TSDNode sourceNode = (TSDNode)edge.getSourceNode();
				if (sourceConnector != null)
				{
					bool matches = box.Payload == sourceConnector || box.Payload == sourceNode;
					if (!matches)
					{
						result = -1;
					}
				}
				else if (box.Payload != sourceNode)
				{
					result = -1;
				}
			}
			if (result == 0)
			{
				edge.setSourceClipping(EdgeEndpointClipper.ComputeSourceClippingPoint(edge, segment), true);
			}
			else
			{
				// On rejection, the edge's current source clipping point is applied again with the
				// same flag.
				edge.setSourceClipping(edge.getSourceClippingPoint(), true);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ClipTargetEndpoint(TBox box, TSDEdge edge, OrientedSegment segment)
		{
			int result = 0;
			// Uses the same acceptance rules as ClipSourceEndpoint, applied to the target end.
			if (segment == null || edge == null || box == null || box.GetLevel() == 4)
			{
				result = -1;
			}
			else
			{
				TSConnector targetConnector = edge.getTargetConnector();
				TSDNode targetNode = (TSDNode)edge.getTargetNode();
				if (targetConnector != null)
				{
					bool matches = box.Payload == targetConnector || box.Payload == targetNode;
					if (!matches)
					{
						result = -1;
					}
				}
				else if (box.Payload != targetNode)
				{
					result = -1;
				}
			}
			if (result == 0)
			{
				edge.setTargetClipping(EdgeEndpointClipper.ComputeTargetClippingPoint(edge, segment), true);
			}
			else
			{
				edge.setTargetClipping(edge.getTargetClippingPoint(), true);
			}
			return result;
		}

		private EdgeRouteCollector routeCollector;

		private global::java.util.Set selectedConnectors;

		/// <summary>
		/// The side bit masks are top 8, bottom 4, right 2 and left 1, and AllSides is their union.
		/// </summary>
		public const int AllSides = 15;

		public const int TopSide = 8;

		public const int BottomSide = 4;

		public const int LeftSide = 1;

		public const int RightSide = 2;

		public const double LoopOffset = 25.0;

		/// <summary>
		/// ClearanceFactor serves both as the distance multiplier in the clearance test and as the
		/// cap on each clearance term.
		/// </summary>
		public const double ClearanceFactor = 30.0;

		public const double SpacingWeight = 15.0;
	}
}
