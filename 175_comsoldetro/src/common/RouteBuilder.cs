/*
 * Turns a sequence of path chains into the segments of one routed path. BuildRoute walks each
 * chain's bundle, forwards or backwards by the chain's Reversed flag, and queues PendingSegment
 * objects. It queues a flex line at the start and end ports, one per middle range, and one
 * whenever the route moves to another cluster, attaching point lists to the latest entry.
 * EmitSegments then slides a window of three queued entries to make each oriented segment.
 * BuildRoute finishes by setting the path's ports and adding endpoint pairs to the caller's list.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{ 
[IKVM.Attributes.SourceFileAttribute(null)]
public sealed class RouteBuilder : java.lang.Object
{
    /// <summary>
    /// Band of the most recently queued segment; AddPoints compares clusters against it by
    /// reference.
    /// </summary>
    internal SpacedRange CurrentBand;
    /// <summary>
    /// Queue of PendingSegment objects for the current route, created anew by BeginRoute.
    /// </summary>
    internal EdgeList Segments;
    /// <summary>
    /// Segments of the start and end shapes, found by BeginRoute and EndRoute and set as the path's
    /// ports.
    /// </summary>
    internal OrientedSegment StartNode;
    internal OrientedSegment EndNode;

    [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
    private EdgeList chains;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RouteBuilder(EdgeList linePaths)
    {
        this.chains = linePaths;
    }

    /// <summary>
    /// Needs at least one chain, because BeginRoute, which creates Segments, only runs for the
    /// first chain, and EndRoute uses the last chain's port. The side and Reversed values read
    /// after the loop are the last chain's.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuildRoute(RoutedPath path, java.util.List list)
    {
        RouteGroup lastGroup = null;
        RouteGroup firstGroup = null;
        RouteGroup endGroup = null;
        int isRoutingBased = 0;
        Direction startSide = Direction.Undefined;
        Direction endSide = Direction.Undefined;
        java.util.Iterator iterator = this.chains.iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }

            PathChain chain = (PathChain)iterator.next();
            RouteBundle bundle = chain.GetListener();
            isRoutingBased = (chain.Reversed ? 1 : 0);
            startSide = bundle.StartSide();
            endSide = bundle.EndSide();
            RouteCluster intermediatePath = bundle.StartPort().GetCluster();
            RouteCluster intermediatePath2 = bundle.EndPort().GetCluster();
            // Flags whether the bundle's start or end side differs, by reference, from the
            // direction of the cluster at that port.
            int newPathCreationNeeded = (((object)startSide != (object)intermediatePath.Direction) ? 1 : 0);
            int newPathCreationNeeded2 = (((object)endSide != (object)intermediatePath2.Direction) ? 1 : 0);
            // A reversed chain is added end to start: end limits, middle ranges from last to first
            // with orientation flipped, then start limits. A limit cluster is flipped when its
            // side matches the cluster direction, the inverse of the forward case.
            if (isRoutingBased != 0)
            {
                if (firstGroup == null)
                {
                    firstGroup = bundle.EndPort();
                    // The route begins at the end port, facing opposite to the end side.
                    this.BeginRoute(firstGroup, endSide.Opposite());
                }

                this.AddPoints(bundle.EndLimits, intermediatePath2, (newPathCreationNeeded2 != 0 ? 0 : 1) != 0);
                java.util.ListIterator listIterator = (java.util.ListIterator)((java.util.List)bundle.MiddleRanges).listIterator(bundle.MiddleRanges.size());
                while (true)
                {
                    if (!listIterator.hasPrevious())
                    {
                        break;
                    }

                    this.AddSegment((SpacedRange)listIterator.previous(), true);
                }

                this.AddPoints(bundle.StartLimits, intermediatePath, (newPathCreationNeeded != 0 ? 0 : 1) != 0);
                lastGroup = bundle.StartPort();
            }
            else
            {
                if (firstGroup == null)
                {
                    firstGroup = bundle.StartPort();
                    this.BeginRoute(firstGroup, startSide);
                }

                // Forward chains flip a limit cluster's orientation only when its side differs
                // from the cluster direction.
                this.AddPoints(bundle.StartLimits, intermediatePath, newPathCreationNeeded != 0);
                java.util.Iterator iterator2 = bundle.MiddleRanges.iterator();
                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }

                    this.AddSegment((SpacedRange)iterator2.next(), false);
                }

                this.AddPoints(bundle.EndLimits, intermediatePath2, newPathCreationNeeded2 != 0);
                lastGroup = bundle.EndPort();
            }

            endGroup = lastGroup;
        }

        // The closing flex line faces opposite the start side if the last chain was reversed, and
        // along its end side otherwise.
        if (isRoutingBased != 0)
        {
            this.EndRoute(endGroup, startSide.Opposite());
        }
        else
        {
            this.EndRoute(endGroup, endSide);
        }

        // Segments are emitted first, so AddConnectorEdges can read the new ports and the path's
        // first and last children, with per-child pairs enabled.
        this.EmitSegments(path, list);
        path.SetStartPort(this.StartNode);
        path.SetEndPort(this.EndNode);
        path.IsClosedPath();
        AddConnectorEdges(path, list, true);
    }

    /// <summary>
    /// Queues a segment for range at its original start coordinate, flipping its orientation when
    /// flag is set. Range becomes the current band, so later points on the same cluster join this
    /// segment.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddSegment(SpacedRange range, bool flag)
    {
        int num = (flag ? 1 : 0);
        Direction orientation = range.Direction;
        if (num != 0)
        {
            orientation = orientation.Opposite();
        }

        this.CurrentBand = range;
        PendingSegment obj = new PendingSegment(this);
        obj.Coordinate = (double)range.GetOriginalStart();
        obj.Orientation = orientation;
        obj.Anchor = range;
        obj.Members = new TSArrayList();
        this.Segments.addLast(obj);
    }

    /// <summary>
    /// Only paths with an owner get pairs. Four pairs link each end port's start and end neighbours
    /// around the first or last child. With flag set, each child also gets a pair of its own start
    /// and end neighbours, unless it has both a previous and a next segment whose orientations
    /// differ by reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AddConnectorEdges(RoutedPath path, java.util.List list, bool flag)
    {
        int num = (flag ? 1 : 0);
        if (path.GetOwner() != null)
        {
            EditableSegment firstSegment = path.GetFirstChild();
            OrientedSegment port = path.GetStartPort();
            list.add(new EndpointPair(port.GetStartNeighbor(), firstSegment));
            list.add(new EndpointPair(firstSegment, port.GetEndNeighbor()));
            EditableSegment lastSegment = path.GetLastChild();
            port = path.GetEndPort();
            list.add(new EndpointPair(port.GetStartNeighbor(), lastSegment));
            list.add(new EndpointPair(lastSegment, port.GetEndNeighbor()));
            if (num != 0)
            {
                java.util.Iterator iterator = path.GetChildren().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    OrientedSegment segment = (OrientedSegment)iterator.next();
                    int isUnPerpendicular = 0;
                    if (segment.GetPreviousSegment() != null && segment.GetNextSegment() != null && (object)segment.GetPreviousSegment().GetOrientation() != (object)segment.GetNextSegment().GetOrientation())
                    {
                        isUnPerpendicular = 1;
                    }

                    if (isUnPerpendicular == 0)
                    {
                        list.add(new EndpointPair(segment.GetStartNeighbor(), segment.GetEndNeighbor()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// StartNode is the segment of the group's shape on the edge clockwise of its scale. A flex
    /// line anchored on that segment alone is queued as the first entry, facing startDirection
    /// turned clockwise, with Right or Down replaced by their opposite. Segments is replaced, so
    /// any earlier queue is dropped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BeginRoute(RouteGroup from, Direction startDirection)
    {
        this.StartNode = ((RectangularShape)from.GetElement()).GetSegmentForEdge(from.GetScale().Clockwise());
        Direction direction = startDirection.Clockwise();
        if ((object)direction == (object)Direction.Right || (object)direction == (object)Direction.Down)
        {
            direction = direction.Opposite();
        }

        SpacedRange newFlexLine = new SpacedRange(new LimitRange(direction, this.StartNode, this.StartNode));
        this.Segments = new NodeList();
        this.CurrentBand = null;
        this.AddSegment(newFlexLine, false);
    }

    /// <summary>
    /// Appends the list to the members of the latest queued entry, so it later receives that
    /// entry's emitted segment; Segments must not be empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddToLastSegment(java.util.List quadruplet)
    {
        ((PendingSegment)this.Segments.getLast()).Members.add(quadruplet);
    }

    /// <summary>
    /// A new entry is queued only when the cluster is not, by reference, the current band, so
    /// consecutive point lists on one cluster share an entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddPoints(java.util.List point, RouteCluster newPath, bool needsNewFlexLine)
    {
        int num = (needsNewFlexLine ? 1 : 0);
        if ((object)newPath != (object)this.CurrentBand)
        {
            this.AddSegment((SpacedRange)newPath, num != 0);
        }

        this.AddToLastSegment(point);
    }

    /// <summary>
    /// Every queued entry except the first and last becomes one segment, built from its orientation
    /// and coordinate together with the coordinates before and after it. Example: for entries at
    /// 10, 20, 30, 40, two segments are made, 20 between 10 and 30 and 30 between 20 and 40; the
    /// flex lines only act as neighbours.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EmitSegments(RoutedPath path, java.util.List list)
    {
        java.util.Iterator iterator = Segments.iterator();
        Direction orientation = Direction.Undefined;
        double coordinate = -1.0;
        double previousCoordinate = -1.0;
        SpacedRange band = null;
        java.util.List members = null;
        int index = 0;
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }

            PendingSegment obj = (PendingSegment)iterator.next();
            Direction nextOrientation = obj.Orientation;
            double nextCoordinate = obj.Coordinate;
            SpacedRange nextBand = obj.Anchor;
            java.util.List nextMembers = obj.Members;
            // The segment is appended to the path and registered as a limit of its band. When list
            // is given, it is paired with the band's low and high limits, and it is added to every
            // member list of its entry.
            if (index >= 2)
            {
                EditableSegment segment = LayoutMath.MakeOrientedSegment(orientation, previousCoordinate, coordinate, nextCoordinate);
                ((PathShape)path).TryAppend(segment);
                band.AddLimit(segment);
                if (list != null)
                {
                    if (band.GetLowLimit() != null)
                    {
                        list.add(new EndpointPair(band.GetLowLimit(), segment));
                    }

                    if (band.GetHighLimit() != null)
                    {
                        list.add(new EndpointPair(segment, band.GetHighLimit()));
                    }
                }

                java.util.Iterator iterator2 = members.iterator();
                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }

                    java.util.List p = (java.util.List)iterator2.next();
                    p.add(segment);
                }
            }

            // Shifts the window, so the entry just read becomes the one emitted on the next pass.
            orientation = nextOrientation;
            previousCoordinate = coordinate;
            coordinate = nextCoordinate;
            band = nextBand;
            members = nextMembers;
            index++;
        }
    }

    /// <summary>
    /// Mirrors BeginRoute for the end: sets EndNode and queues a flex line on it, but keeps the
    /// existing queue.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EndRoute(RouteGroup from, Direction startDirection)
    {
        this.EndNode = ((RectangularShape)from.GetElement()).GetSegmentForEdge(from.GetScale().Clockwise());
        Direction direction = startDirection.Clockwise();
        if ((object)direction == (object)Direction.Right || (object)direction == (object)Direction.Down)
        {
            direction = direction.Opposite();
        }

        SpacedRange flexLine = new SpacedRange(new LimitRange(direction, this.EndNode, this.EndNode));
        this.AddSegment(flexLine, false);
    }

    /// <summary>
    /// A queued entry: Coordinate is its band's original start, Orientation the possibly flipped
    /// direction, Anchor the band, Members the point lists that receive the emitted segment, and
    /// Owner the builder that created it.
    /// </summary>
    [IKVM.Attributes.SourceFileAttribute(null)]
    [IKVM.Attributes.InnerClassAttribute(null, IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
    internal sealed class PendingSegment : java.lang.Object
    {
        public double Coordinate;

        public Direction Orientation;

        public java.util.List Members;

        public SpacedRange Anchor;

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Final)]
        internal RouteBuilder Owner;

        public int Index;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PendingSegment(RouteBuilder owner)
        {
            this.Owner = owner;
        }
    }
}
}
