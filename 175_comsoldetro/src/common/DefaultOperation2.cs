/*
 * Places each active connector box on its owner's bounds, at the side and position its incident
 * edges point to, then routes the edges attached to it. Supports keeps the system and a fresh
 * layout state in fields only for the length of the pass. It visits every active vertex whose
 * connector IsHandled accepts, and passes the box to PlaceConnector, whose return code goes to
 * RouteAttachedEdges. PlaceConnector gathers weighted target points and side distances from two
 * sources: edges that have a routing entry, and edges routed by the system. From these it decides
 * whether the box is blocked, unplaced, snapped to a side or slid, and moves it through PlaceNode.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using com.soldetro.drawing;
    using com.soldetro.drawing.geometry;
    using com.soldetro.util;
    using java.lang;
    using java.util;

    public class DefaultOperation2 : Object, ILayoutOption
    {
        private LayoutSettings4 settings;
        private ConstraintSystem system = null;
        /// <summary>
        /// Maps each TSDEdge to its RoutingEdge; when null, GetRoutingEdge always returns null.
        /// </summary>
        private Map routingEdges;
        /// <summary>
        /// Created at the start of Supports and cleared at its end; IsHandled relies on it when no
        /// clipper is set.
        /// </summary>
        private EdgeRouteCollector collector = null;
        /// <summary>
        /// When non-null, it alone decides which connectors IsHandled accepts.
        /// </summary>
        private EdgeEndpointClipper clipper;
        /// <summary>
        /// Lets a box slide along a free axis, producing code 3 or the OR-ed 1/2 codes instead of a
        /// snapped side.
        /// </summary>
        private bool flexiblePlacement;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultOperation2(LayoutSettings4 d, Map m, EdgeEndpointClipper e, bool b)
        {
            this.clipper = e;
            this.settings = d;
            this.routingEdges = m;
            this.flexiblePlacement = b;
        }

        /// <summary>
        /// Moves the box on the axes selected by alignX and alignY. Then, for each router that
        /// starts or ends at this box, it resets the first child's start or the last child's end to
        /// the port's cross coordinate and recomputes that segment's orientation, so the adjoining
        /// segment follows the box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void PlaceNode(TBox box, TSPoint point, List routers, bool alignX, bool alignY)
        {
            if (alignX)
            {
                ((RectangularShape) box).SetLeftEdge(point.getX());
                ((RectangularShape) box).SetTopEdge(point.getX());
            }
            if (alignY)
            {
                ((RectangularShape) box).SetRightEdge(point.getY());
                ((RectangularShape) box).SetBottomEdge(point.getY());
            }
            if (routers != null)
            {
                for (Iterator iterator = routers.iterator(); iterator.hasNext(); )
                {
                    OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)iterator.next();
                    if ((object) router.GetSourceBox() == box)
                    {
                        router.GetFirstChild().SetStartCoord(router.GetStartPort().GetCrossCoord());
                        router.GetFirstChild().UpdateOrientation();
                    }
                    if ((object) router.GetTargetBox() == box)
                    {
                        router.GetLastChild().SetEndCoord(router.GetEndPort().GetCrossCoord());
                        router.GetLastChild().UpdateOrientation();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the code that Supports passes to RouteAttachedEdges. It is 0 when nothing is
        /// placed, 1 or 2 when the box snaps to a horizontal or vertical side, and 3 when it may
        /// slide. In the flexible fallback it is an OR of 1 for x and 2 for y.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int PlaceConnector(ConnectorBounds2 box)
        {
            TSConnector connector = (TSConnector)((PathShape) box).Payload;
            TSDNode owner = (TSDNode)connector.getOwner();
            ExpandableNodeBounds ownerBounds = (ExpandableNodeBounds)this.system.FindNode(owner);
            // Four side distances accumulated over all incident edges; IndexOfOnlyFinite on the
            // sum later selects the side.
            DistanceVector distances = new DistanceVector(4);
            // Both axes start free. A system-routed end leaving horizontally fixes y, and one
            // leaving vertically fixes x.
            int freeX = 1;
            int freeY = 1;
            // Set by a marked edge or by an edge the system has no router for; this overrides all
            // other outcomes.
            int blocked = 0;
            int result = 0;
            double sumX = 0.0;
            double sumY = 0.0;
            // Sum of Priority over routing-edge ends, plus one for each system-routed end; it
            // divides sumX and sumY.
            int weight = 0;
            List edges = EdgeEndpointClipper.GetIncidentEdges(connector);
            Iterator iterator = edges.iterator();
            TSArrayList routers = null;
            while (iterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)iterator.next();
                // An edge with a routing entry contributes its far endpoint, clamped into the
                // owner bounds and clipped by its port's side distances, weighted by Priority.
                if (this.GetRoutingEdge(edge) != null)
                {
                    RoutingEdge routingEdge = this.GetRoutingEdge(edge);
                    // Both branches are checked, so an edge whose two ends are on this connector
                    // contributes twice.
                    if (edge.getSourceConnector() == connector)
                    {
                        DistanceVector sideDistances = routingEdge.GetStartPort2();
                        distances.AddVector(sideDistances);
                        TSPoint point = new TSPoint(edge.getTargetPoint());
                        ((RectangularShape) ownerBounds).ClampPoint(point);
                        ((TBox) ownerBounds).ClipPoint(point, sideDistances);
                        sumX += point.getX() * routingEdge.Priority;
                        sumY += point.getY() * routingEdge.Priority;
                        weight += routingEdge.Priority;
                    }
                    if (edge.getTargetConnector() == connector)
                    {
                        DistanceVector sideDistances = routingEdge.GetEndPort2();
                        distances.AddVector(sideDistances);
                        TSPoint point = new TSPoint(edge.getSourcePoint());
                        ((RectangularShape) ownerBounds).ClampPoint(point);
                        ((TBox) ownerBounds).ClipPoint(point, sideDistances);
                        sumX += point.getX() * routingEdge.Priority;
                        sumY += point.getY() * routingEdge.Priority;
                        weight += routingEdge.Priority;
                    }
                }
                else
                {
                    // Extra items are skipped entirely: they neither block nor add weight.
                    if (this.settings.GetExtraItems().contains(edge))
                    {
                        continue;
                    }
                    if (this.settings.IsEdgeMarked(edge))
                    {
                        blocked = 1;
                    }
                    else
                    {
                        OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)this.system.FindNode(edge);
                        if (router != null)
                        {
                            if (routers == null)
                            {
                                routers = new TSArrayList(2);
                            }
                            routers.add(router);
                            if (edge.getSourceConnector() == connector)
                            {
                                // For a system-routed edge, the first segment's direction fixes an
                                // axis and contributes the box's current corner, clipped to that
                                // side, with weight 1.
                                Direction direction = router.GetFirstChild().GetOrientation();
                                if (direction.IsHorizontal())
                                {
                                    freeY = 0;
                                }
                                else
                                {
                                    freeX = 0;
                                }
                                DistanceVector sideBounds = EdgeEndpointClipper.CreateSideBounds(direction);
                                distances.AddVector(sideBounds);
                                TSPoint point = new TSPoint(box.GetFirstSideValue(), box.GetFourthSideValue());
                                box.GetOwner2().ClipPoint(point, sideBounds);
                                sumX += point.getX();
                                sumY += point.getY();
                                weight++;
                            }
                            if (edge.getTargetConnector() == connector)
                            {
                                // The last segment points into the connector, so its opposite is
                                // the direction leaving the box, matching the source case.
                                Direction direction = router.GetLastChild().GetOrientation().Opposite();
                                if (direction.IsHorizontal())
                                {
                                    freeY = 0;
                                }
                                else
                                {
                                    freeX = 0;
                                }
                                DistanceVector sideBounds = EdgeEndpointClipper.CreateSideBounds(direction);
                                distances.AddVector(sideBounds);
                                TSPoint point = new TSPoint(box.GetFirstSideValue(), box.GetFourthSideValue());
                                box.GetOwner2().ClipPoint(point, sideBounds);
                                sumX += point.getX();
                                sumY += point.getY();
                                weight++;
                            }
                        }
                        else
                        {
                            blocked = 1;
                        }
                    }
                }
            }
            // Blocked boxes get Status 2 and are not moved. With no weight, the box gets Status 1
            // and is marked dirty; in both cases the result stays 0.
            if (blocked != 0)
            {
                ((PathShape) box).Status = 2;
            }
            else if (weight == 0)
            {
                ((PathShape) box).Status = 1;
                box.MarkDirty();
            }
            else
            {
                // A value of -1 leads to the fallback branch below; -2 lets the weighted average
                // pick the side via ClipPoint; any other value is used directly as the side.
                if (distances.IndexOfOnlyFinite() != -1)
                {
                    TSPoint position = new TSPoint(box.GetFirstSideValue(), box.GetFourthSideValue());
                    int side = distances.IndexOfOnlyFinite();
                    if (side == -2)
                    {
                        // Weighted average of the gathered points. For example, priorities 1 and 3
                        // at x = 0 and x = 40 give sumX 120 and weight 4, so x = 30.
                        position.setX(sumX / weight);
                        position.setY(sumY / weight);
                        side = box.GetOwner2().ClipPoint(position, distances);
                        // Sides 0 and 2 clamp x into the owner's first to third side values; the
                        // other sides clamp y into its fourth to second side values.
                        if (side == 0 || side == 2)
                        {
                            position.setX(LayoutMath.ClampToRange(position.getX(), box.GetOwner2().GetFirstSideValue(), box.GetOwner2().GetThirdSideValue()));
                        }
                        else
                        {
                            position.setY(LayoutMath.ClampToRange(position.getY(), box.GetOwner2().GetFourthSideValue(), box.GetOwner2().GetSecondSideValue()));
                        }
                    }
                    else
                    {
                        // Only free axes take the average; a fixed axis keeps the box's current
                        // coordinate before clipping.
                        if (freeX != 0)
                        {
                            position.setX(sumX / weight);
                        }
                        if (freeY != 0)
                        {
                            position.setY(sumY / weight);
                        }
                        box.GetOwner2().ClipPoint(position, EdgeEndpointClipper.CreateSideBounds(side));
                    }
                    int aligned = 1;
                    // If clipping would move a fixed axis, aligned becomes 0 and the box is
                    // neither placed nor attached, so the result stays 0.
                    if (freeX == 0 && position.getX() != box.GetFirstSideValue())
                    {
                        aligned = 0;
                    }
                    if (freeY == 0 && position.getY() != box.GetFourthSideValue())
                    {
                        aligned = 0;
                    }
                    if (aligned != 0)
                    {
                        // The side index is read as a Direction ordinal to decide between the
                        // vertical and horizontal handling.
                        Direction direction = Direction.FromOrdinal(side);
                        if (direction.IsVertical())
                        {
                            // With flexible placement and a free x, the code is 3. Otherwise it is
                            // 2, and a free x is clamped into the inset rectangle the owner's
                            // owner gives for this box.
                            if (this.flexiblePlacement && freeX != 0)
                            {
                                result = 3;
                            }
                            else
                            {
                                result = 2;
                                if (freeX != 0)
                                {
                                    TSConstRect inset = ((MarginFrameNode) box.GetOwner2().GetOwner2()).GetRectInset(box);
                                    position.setX(LayoutMath.Clamp(position.getX(), inset.getLeft(), inset.getRight()));
                                }
                            }
                        }
                        else if (this.flexiblePlacement && freeY != 0)
                        {
                            result = 3;
                        }
                        else
                        {
                            result = 1;
                            if (freeY != 0)
                            {
                                TSConstRect inset = ((MarginFrameNode) box.GetOwner2().GetOwner2()).GetRectInset(box);
                                position.setY(LayoutMath.Clamp(position.getY(), inset.getBottom(), inset.getTop()));
                            }
                        }
                        this.PlaceNode(box, position, routers, freeX != 0, freeY != 0);
                        this.AttachConnector(box, direction, routers);
                        // After placement, every routing edge of this connector is attached at the
                        // chosen side, at its end or start according to which end meets the
                        // connector.
                        iterator = edges.iterator();
                        while (iterator.hasNext())
                        {
                            TSDEdge incidentEdge = (TSDEdge)iterator.next();
                            RoutingEdge routingEdge = this.GetRoutingEdge(incidentEdge);
                            if (routingEdge != null)
                            {
                                if (incidentEdge.getTargetConnector() == connector)
                                {
                                    routingEdge.AttachEnd(EdgeEndpointClipper.CreateSideBounds(side));
                                }
                                if (incidentEdge.getSourceConnector() == connector)
                                {
                                    routingEdge.AttachStart(EdgeEndpointClipper.CreateSideBounds(side));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When no single side is selected, only flexible placement moves the box, and
                    // only on free axes. After that, Status is 1 in both cases.
                    if (this.flexiblePlacement)
                    {
                        TSPoint position = new TSPoint(box.GetFirstSideValue(), box.GetFourthSideValue());
                        if (freeX != 0)
                        {
                            double margin = this.settings.GetSpacing(connector, false);
                            // The margin from settings is capped just under half the owner's
                            // extent, so the clamp range stays non-empty; an owner 10 wide with
                            // spacing 8 gets a margin just under 5.
                            margin = Math.min(margin, (box.GetOwner2().GetThirdSideValue() - box.GetOwner2().GetFirstSideValue()) / 2.00000001);
                            position.setX(LayoutMath.Clamp(sumX / weight, box.GetOwner2().GetFirstSideValue() + margin, box.GetOwner2().GetThirdSideValue() - margin));
                            result |= 1;
                        }
                        if (freeY != 0)
                        {
                            double margin = this.settings.GetSpacing(connector, true);
                            margin = Math.min(margin, (box.GetOwner2().GetSecondSideValue() - box.GetOwner2().GetFourthSideValue()) / 2.00000001);
                            position.setY(LayoutMath.Clamp(sumY / weight, box.GetOwner2().GetFourthSideValue() + margin, box.GetOwner2().GetSecondSideValue() - margin));
                            result |= 2;
                        }
                        this.PlaceNode(box, position, routers, freeX != 0, freeY != 0);
                    }
                    ((PathShape) box).Status = 1;
                }
            }
            // The system is marked dirty on every path, including blocked and unplaced boxes.
            this.system.MarkDirty();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AttachConnector(ConnectorBounds2 box, Direction direction, Collection routers)
        {
            box.AttachToDirection(direction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHandled(TSConnector connector)
        {
            // A set clipper takes precedence; otherwise the per-pass collector decides, which
            // exists only during Supports.
            if (this.clipper != null)
            {
                return this.clipper.IsSelectableConnector(connector);
            }
            return this.collector.ContainsConnector(connector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private RoutingEdge GetRoutingEdge(TSDEdge edge)
        {
            RoutingEdge result = null;
            if (this.routingEdges != null)
            {
                result = (RoutingEdge)this.routingEdges.get(edge);
            }
            return result;
        }

        public virtual string GetName()
        {
            return "Default operation";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system)
        {
            this.system = system;
            // A new layout state per pass; both fields are reset to null before returning.
            this.collector = this.settings.CreateLayoutState();
            Iterator iterator = system.Vertices().iterator();
            while (iterator.hasNext())
            {
                TBox box = (TBox)iterator.next();
                // Inactive vertices are skipped; active ones are treated as connector boxes.
                if (box.IsActive())
                {
                    ConnectorBounds2 connectorBox = (ConnectorBounds2)box;
                    if (this.IsHandled(connectorBox.GetConnector()))
                    {
                        ((MarginFrameNode) connectorBox.GetOwner2().GetOwner2()).GetContentRect();
                        // Placement runs before routing, because the code it returns tells
                        // RouteAttachedEdges how the box was placed.
                        int placement = this.PlaceConnector(connectorBox);
                        connectorBox.RouteAttachedEdges(this.system, placement);
                    }
                }
            }
            this.system = null;
            this.collector = null;
            return true;
        }

    }

}
