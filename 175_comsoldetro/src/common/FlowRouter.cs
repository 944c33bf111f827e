/*
 * Runs a best-first search over a planar subdivision for a route that starts at the Forward slots,
 * then turns the chain of search states it reaches into a SpacingSolver. Slots are made with
 * AddEdge and sorted into Forward (seeds) and Backward (slots marked settled). Solve first checks
 * the link graph between slots with CheckFeasible and tags the profile's constraint and listener
 * elements. It then seeds the queue from every Forward slot with EmitSegments and repeatedly
 * expands the popped state with ProcessNode and the four Expand methods. Every candidate passes
 * through Enqueue, which prunes it by cost against the best region-less state found so far. Each
 * slot's Index is scratch state for both RelaxAll/Propagate and IsFeasible, so those passes must
 * not interleave.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	public sealed class FlowRouter : java.lang.Object
	{
        /// <summary>
        /// Supplies Size, Index, constraints and listeners. It is null after construction, and
        /// Solve reads it through CheckFeasible and MarkConstraints, so SwapLayout must set it
        /// before any search.
        /// </summary>
        internal RouteProfile Layout;
        /// <summary>
        /// A fresh identity object made by MarkConstraints on each Solve and written to the Tag of
        /// constraint segments. It is compared by reference, so a tag left from an earlier run
        /// never matches, and it is nulled again at the end of Solve.
        /// </summary>
        public object StartMarker;
        /// <summary>
        /// The listener counterpart of StartMarker, created and cleared at the same points.
        /// </summary>
        public object EndMarker;
        /// <summary>
        /// The same object as Context.edgeIndex. Solve resets and pops it, while EmitSegments
        /// acquires new states from it.
        /// </summary>
        internal NodeQueue Queue;
        /// <summary>
        /// The cheapest region-less state found so far in the current search. Enqueue rejects any
        /// state whose total cost is not below Goal.Cost.MinX.
        /// </summary>
        internal SweepSegment2 Goal;
        [Modifiers(Modifiers.Final)]
        internal PlanarSubdivision Context;
        [Modifiers(Modifiers.Final)]
        internal java.util.List Edges;
        [Modifiers(Modifiers.Final)]
        internal java.util.List Forward;
        [Modifiers(Modifiers.Final)]
        internal java.util.List Backward;
        /// <summary>
        /// The stamp source for state Sequence numbers. It is reset to 0 on each Solve, so the
        /// first stamped state gets 1.
        /// </summary>
        internal int Counter;
        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public OrientedPoint Options;
        /// <summary>
        /// Gates the second candidate in ExpandLeft and ExpandRight and the three-way split in
        /// ExpandTop and ExpandBottom.
        /// </summary>
        private bool enabled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddForward(LayoutSlot slot)
        {
            // A slot already in the list is not added again, and the call then returns false.
            bool added = false;

            if (!Forward.contains(slot))
            {
                Forward.add(slot);
                added = true;
            }

            return added;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ConnectEdges(LayoutSlot from, LayoutSlot to)
        {
            // Linking is delegated to the slot. RelaxAll later cuts links whose target does not
            // end up with Index 2.
            return from.SetLinkedSlot(to);
        }

        public RouteProfile SwapLayout(RouteProfile profile)
        {
            // Only the field changes. The new profile takes effect at the next CheckFeasible, and
            // the old one is handed back.
            RouteProfile previous = Layout;
            Layout = profile;
            return previous;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddBackward(LayoutSlot slot)
        {
            bool added = false;

            if (!Backward.contains(slot))
            {
                Backward.add(slot);
                // IsSettled is what lets Propagate give Index 2 to any chain of links reaching
                // this slot. A repeated call changes nothing and returns false.
                slot.IsSettled = true;
                added = true;
            }

            return added;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FlowRouter(PlanarSubdivision subdivision)
        {
            // All three lists start empty. Layout stays null until SwapLayout supplies a profile.
            Options = new OrientedPoint();
            Forward = new com.soldetro.util.TSArrayList();
            Backward = new com.soldetro.util.TSArrayList();
            Edges = new com.soldetro.util.TSArrayList();
            Context = subdivision;
            Layout = null;
            // The queue is shared with the subdivision, which is also the pool that EmitSegments
            // acquires states from.
            Queue = Context.edgeIndex;
            enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SpacingSolver Solve()
        {
            // An infeasible link graph ends the call before any tagging, so no markers are left
            // set. Layout.Factor keeps whatever CheckFeasible assigned.
            if (!CheckFeasible())
            {
                return null;
            }

            // Tags must be in place and the queue empty before seeding. The stamp counter restarts
            // so sequence numbers are unique within this search.
            MarkConstraints();
            Queue.Reset();
            Context.Register(this);
            ResetCounter();
            // Goal is cleared before seeding so a goal left over from an earlier search cannot
            // prune this one in Enqueue.
            Goal = null;

            // Every Forward slot offers seed states, and Enqueue may drop some of them by cost or
            // use count.
            java.util.Iterator forward = Forward.iterator();

            while (forward.hasNext())
            {
                EmitSegments((LayoutSlot)forward.next());
            }

            // The loop ends when the queue is exhausted (segment null, no route) or when the
            // popped state has no region. Enqueue records such a state as a goal, and that first
            // one popped is the one rebuilt.
            SweepSegment2 segment = Queue.PopFirst();

            while (segment != null && segment.GetRegion() != null)
            {
                ProcessNode(segment);
                segment = Queue.PopFirst();
            }

            SpacingSolver result = null;

            if (segment != null)
            {
                result = BuildResult(segment, false);
            }

            // The queue reset and tag clearing run on both outcomes, so the next search starts
            // with an empty queue and untagged elements.
            Queue.Reset();
            UnmarkConstraints();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ApplyWeight(LayoutSlot slot, double weight)
        {
            // Applies one weight to every child segment of the slot's node and returns how many
            // sides were actually set. An infinite weight sets none and returns 0.
            int count = 0;
            java.util.Iterator segments = slot.GetNode().GetChildren().iterator();

            while (segments.hasNext())
            {
                EditableSegment segment = (EditableSegment)segments.next();
                count += ApplyWeight(slot, segment, weight);
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ApplyWeight(LayoutSlot slot, EditableSegment segment, double weight)
        {
            int applied = 0;

            // An infinite weight is ignored rather than stored, so the side keeps its previous
            // cost. A segment the slot has no side for is also skipped and counts 0.
            if (!java.lang.Double.isInfinite(weight))
            {
                ContourSide side = slot.GetSlotForPort(segment);

                if (side != null)
                {
                    side.Cost = weight;
                    applied = 1;
                }
            }

            return applied;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCosts(LayoutSlot slot, DistanceVector costs)
        {
            // The vector's indices are rotated against the shape's sides. For costs (a, b, c, d)
            // at indices 0..3, the first side gets d, the second a, the third b and the fourth c.
            RectangularShape shape = (RectangularShape)(object)slot.Node;
            ApplyWeight(slot, shape.GetThirdSide(), costs.GetAt(1));
            ApplyWeight(slot, shape.GetFourthSide(), costs.GetAt(2));
            ApplyWeight(slot, shape.GetFirstSide(), costs.GetAt(3));
            ApplyWeight(slot, shape.GetSecondSide(), costs.GetAt(0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ProcessNode(SweepSegment2 segment)
        {
            com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
            // The active count is raised for the whole of the processing and lowered before
            // returning, the same bracketing used in Enqueue and the Expand callers.
            segment.AdjustActiveCount(1);
            QuadEdge edge = segment.Current.SecondaryNetwork;
            int layer = segment.Layer;
            // Ports on this layer are visited from the one sought at the negated lower bound,
            // moving through Previous while BaseLevel stays below the upper bound. Each port
            // yields a branch bounded by the edge's rotated neighbours and ending at that port.
            Port port = edge.SeekForward(layer, -segment.LowerBound.Weight);
            Port left = edge.GetRotatedPrevEdge(layer);
            Port right = edge.GetRotatedNextEdge(layer);

            while (port != null && port.BaseLevel < segment.UpperBound.Weight)
            {
                SweepSegment2 branch = segment.Duplicate();
                branch.UpdateBoundaries(left, right);
                branch.ProcessEndpoint(port);
                Enqueue(branch);
                port = port.Previous;
            }

            // Sideways and turning expansions happen only in regions marked enabled. Otherwise the
            // state adds just the port branches above.
            if (segment.GetRegion().IsEnabled)
            {
                ExpandRight(segment, edge);
                ExpandLeft(segment, edge);
                ExpandBottom(segment, edge);
                ExpandTop(segment, edge);
            }

            segment.AdjustActiveCount(-1);
            // The return value is 0 on every path.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ExpandLeft(SweepSegment2 segment, QuadEdge edge)
        {
            // Sweeps the ports of the side after the layer (nextSide) and enqueues states that
            // turn toward each one. It tracks the best bounding port on the opposite side
            // (previousSide) with a pair of cursors. Sides are indexed 0..3, so for layer 0
            // nextSide is 1 and previousSide is 3, and for layer 3 they are 0 and 2. Returns how
            // many states Enqueue accepted.
            int count = 0;
            int layer = segment.Layer;
            int nextSide = (layer + 1) % 4;
            int previousSide = (layer + 3) % 4;
            Port lower = edge.Sides[previousSide].head;
            Port upper = edge.Sides[nextSide].tail;
            Port crossBound = null;
            Port sweepBound = null;

            // Ports at or before the pivot endpoint are skipped on both sides. Lower ports are
            // compared by Sequence, upper ports by negated BaseLevel.
            while (lower != null && lower.Sequence <= segment.PivotEndpoint.Weight)
            {
                lower = lower.Previous;
            }

            while (upper != null && -upper.BaseLevel <= segment.PivotEndpoint.Weight)
            {
                upper = upper.Next;
            }

            Port upperCursor = upper;
            Port lowerCursor = lower;
            Port lowerBest;

            // The starting bounds come from the first remaining port's own network when that port
            // carries no boundary, and otherwise from the edge's rotated neighbours.
            if (lowerCursor != null && !lowerCursor.HasBoundary())
            {
                lowerBest = lowerCursor.SecondaryNetwork.GetRotatedPrevEdge(layer);
            }
            else
            {
                lowerBest = edge.GetRotatedPrevEdge(layer);
            }

            Port upperBest;

            if (upperCursor != null && !upperCursor.HasBoundary())
            {
                upperBest = upperCursor.SecondaryNetwork.GetRotatedNextEdge(layer);
            }
            else
            {
                upperBest = edge.GetRotatedNextEdge(layer);
            }

            // sweepBound folds in every port reached from the lower bound through Previous, and
            // crossBound every port reached through Next in the rotated direction. Both stay fixed
            // for the whole sweep.
            Port scan = edge.SeekForward(layer, -segment.LowerBound.Weight);

            while (scan != null)
            {
                sweepBound = Port.SmallerByWeight(sweepBound, scan.ResolveBoundary());
                scan = scan.Previous;
            }

            scan = edge.SeekBackwardRotated(layer, -segment.LowerBound.Weight);

            while (scan != null)
            {
                crossBound = Port.SmallerByWeight(crossBound, scan.ResolveBoundary());
                scan = scan.Next;
            }

            while (upper != null)
            {
                // The upper cursor runs ahead of the current upper port while its negated
                // BaseLevel stays below the weight of that port's rotated previous edge. Each port
                // it reaches is folded into upperBest.
                while (upperCursor != null && -upperCursor.BaseLevel < upper.SecondaryNetwork.GetRotatedPrevEdge(nextSide).Weight)
                {
                    upperCursor = upperCursor.Next;

                    if (upperCursor != null)
                    {
                        upperBest = Port.SmallerByWeight(upperBest, upperCursor.ResolveBoundary());
                    }
                }

                // The lower cursor then catches up to the upper cursor's level, folding into
                // lowerBest, and drains to the end once upperCursor is null.
                while (lowerCursor != null && (upperCursor == null || lowerCursor.BaseLevel < -upperCursor.BaseLevel))
                {
                    lowerBest = Port.SmallerByWeight(lowerBest, lowerCursor.ResolveBoundary());
                    lowerCursor = lowerCursor.Previous;
                }

                // lowerOpen holds when no lower bound lies within the previous side's distance,
                // and boundaryOpen holds the same test for the state's own left boundary. A null
                // bound counts as open.
                bool lowerOpen = !(lowerBest != null && lowerBest.Weight <= edge.Sides[previousSide].distance);
                bool boundaryOpen = !(segment.LeftBoundary != null && segment.LeftBoundary.Weight <= edge.Sides[previousSide].distance);
                SweepSegment2 step = segment.Duplicate();
                step.UpdateBoundaries(lowerBest, upperBest);
                step.RefreshBounds();
                // The turned state comes from a bounded copy. When the lower side is open, its
                // lower boundary is the layer's first edge or the port after the lower cursor,
                // whichever SmallerByWeight picks; otherwise it is the fixed sweepBound.
                SweepSegment2 next = step.SpawnPositive();

                if (lowerOpen)
                {
                    Port corner = edge.GetFirstEdge(layer);

                    if (lowerCursor != null && lowerCursor.Next != null)
                    {
                        corner = Port.SmallerByWeight(corner, lowerCursor.Next.FindNext());
                    }

                    next.UpdateBoundaries(corner, crossBound);
                }
                else
                {
                    next.UpdateBoundaries(sweepBound, crossBound);
                }

                next.ProcessEndpoint(upper);

                if (Enqueue(next))
                {
                    count++;
                }

                // With enabled set and either side open, a second candidate is tried. Its source
                // copy is bounded by the previous side's first edge when the left boundary is
                // open, and its turned state always takes the fixed sweep and cross bounds.
                if (enabled && (lowerOpen || boundaryOpen))
                {
                    step = segment.Duplicate();

                    if (boundaryOpen)
                    {
                        step.UpdateBoundaries(edge.GetFirstEdge(previousSide), upperBest);
                    }
                    else
                    {
                        step.UpdateBoundaries(lowerBest, upperBest);
                    }

                    step.RefreshBounds();
                    next = step.SpawnPositive();
                    next.UpdateBoundaries(sweepBound, crossBound);
                    next.ProcessEndpoint(upper);

                    if (Enqueue(next))
                    {
                        count++;
                    }
                }

                // If the cursor still sits on the port just handled, it moves past it so the next
                // iteration starts with that port folded in.
                if (upperCursor == upper)
                {
                    upperCursor = upperCursor.Next;

                    if (upperCursor != null)
                    {
                        upperBest = Port.SmallerByWeight(upperBest, upperCursor.ResolveBoundary());
                    }
                }

                upper = upper.Next;
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SpacingSolver BuildResult(SweepSegment2 goal, bool trace)
        {
            // Walks Parent links from the goal back to the root state, prepending a RouteSegment
            // each time a state has a non-zero Direction. The list therefore ends up ordered from
            // root to goal.
            SweepSegment2 current = goal;
            NodeList segments = new NodeList();
            LayoutSlot region = null;
            RouteSegment routeSegment = new RouteSegment(current);
            // Every segment is flipped once when created and once more after the walk. Adjustments
            // and clamps are applied between the two flips.
            routeSegment.Flip();
            ((EdgeList)segments).addFirst(routeSegment);

            while (current != null && current.Parent != null)
            {
                // Crossing into a different region records an adjustment for the parent's region
                // and clamps the current segment to it. region keeps the latest such region for
                // later clamps.
                if (current.Parent.GetRegion() != current.GetRegion())
                {
                    routeSegment.AddAdjustment(current.Parent.GetRegion(), current.Current.GetAttribute());
                    region = current.Parent.GetRegion();
                    routeSegment.ClampToBounds(region);
                }

                // A non-zero Direction starts a new segment at the parent. That segment is clamped
                // to the last region seen, which is still null if no region change has happened
                // yet.
                if (current.Direction != 0)
                {
                    routeSegment = new RouteSegment(current.Parent);
                    routeSegment.Flip();
                    ((EdgeList)segments).addFirst(routeSegment);
                    routeSegment.ClampToBounds(region);
                }

                current = current.Parent;
            }

            // After the walk, current is the root state, and its anchor region and attribute close
            // the front segment of the list.
            routeSegment.AddAdjustment(current.AnchorRegion, current.Anchor.GetAttribute());
            java.util.Iterator iterator = ((EdgeList)segments).iterator();

            while (iterator.hasNext())
            {
                ((RouteSegment)iterator.next()).Flip();
            }

            CheckSegments((java.util.List)segments);
            return new SpacingSolver(segments);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutSlot AddEdge(PathShape shape, int mode)
        {
            // Each new slot is recorded in Edges so the later passes see it. It is not added to
            // Forward or Backward here.
            LayoutSlot slot = new LayoutSlot(shape, this, mode);
            Edges.add(slot);
            return slot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSegments(java.util.List segments)
        {
            RouteSegment previous = null;
            RouteSegment beforePrevious = null;
            java.util.Iterator iterator = segments.iterator();

            while (iterator.hasNext())
            {
                RouteSegment segment = (RouteSegment)iterator.next();

                if (beforePrevious != null)
                {
                    previous.GetDirection().IsPositive();
                }

                beforePrevious = previous;
                previous = segment;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Enqueue(SweepSegment2 segment)
        {
            // The return is true only when the state was inserted; a rejected state goes nowhere
            // else.
            segment.AdjustActiveCount(1);
            bool queued = false;
            double cost = (double)segment.GetTotalCost();

            // A cost at or above 1e200 is treated as unreachable and dropped.
            if (cost < 1e+200)
            {
                // Once a goal exists, only states strictly cheaper than its Cost.MinX go on. With
                // a goal MinX of 50, a state costing 50 is rejected and one costing 49.5 is
                // stamped.
                if (Goal == null || cost < Goal.Cost.MinX)
                {
                    // The stamp is taken before ScanIntersections, so a state dropped for a zero
                    // UseCount still uses up a sequence number.
                    segment.Sequence = NextStamp();
                    segment.ScanIntersections(segment.Current);

                    // A state left with UseCount 0 by the scan is discarded. A surviving state
                    // without a region becomes Goal, having already passed the cost check against
                    // the previous goal.
                    if (segment.UseCount > 0)
                    {
                        if (segment.GetRegion() == null)
                        {
                            Goal = segment;
                        }

                        segment.ComputeCost();
                        Queue.Insert(segment);
                        queued = true;
                    }
                }
            }

            segment.AdjustActiveCount(-1);
            return queued;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ExpandRight(SweepSegment2 segment, QuadEdge edge)
        {
            // Mirrors ExpandLeft. It sweeps the previous side's ports through Previous, spawns
            // negative turns and bounds the new state on its upper side. It also checks the right
            // boundary against the next side's distance. Returns the count of accepted states.
            int count = 0;
            int layer = segment.Layer;
            int nextSide = (layer + 1) % 4;
            int previousSide = (layer + 3) % 4;
            Port lower = edge.Sides[previousSide].head;
            Port upper = edge.Sides[nextSide].tail;
            Port crossBound = null;
            Port sweepBound = null;

            while (lower != null && lower.Sequence <= segment.PivotEndpoint.Weight)
            {
                lower = lower.Previous;
            }

            while (upper != null && -upper.BaseLevel <= segment.PivotEndpoint.Weight)
            {
                upper = upper.Next;
            }

            Port upperCursor = upper;
            Port lowerCursor = lower;
            Port lowerBest;

            if (lowerCursor != null && !lowerCursor.HasBoundary())
            {
                lowerBest = lowerCursor.SecondaryNetwork.GetRotatedPrevEdge(layer);
            }
            else
            {
                lowerBest = edge.GetRotatedPrevEdge(layer);
            }

            Port upperBest;

            if (upperCursor != null && !upperCursor.HasBoundary())
            {
                upperBest = upperCursor.SecondaryNetwork.GetRotatedNextEdge(layer);
            }
            else
            {
                upperBest = edge.GetRotatedNextEdge(layer);
            }

            // The fixed bounds are gathered outward from the upper bound here: sweepBound through
            // Next after SeekBackward, and crossBound through Previous after SeekForwardRotated.
            Port scan = edge.SeekBackward(layer, segment.UpperBound.Weight);

            while (scan != null)
            {
                sweepBound = Port.SmallerByWeight(sweepBound, scan.ResolveBoundary());
                scan = scan.Next;
            }

            scan = edge.SeekForwardRotated(layer, segment.UpperBound.Weight);

            while (scan != null)
            {
                crossBound = Port.SmallerByWeight(crossBound, scan.ResolveBoundary());
                scan = scan.Previous;
            }

            while (lower != null)
            {
                // The lower cursor runs ahead while its Sequence is below the weight of the
                // current lower port's rotated next edge on the previous side.
                while (lowerCursor != null && lowerCursor.Sequence < lower.SecondaryNetwork.GetRotatedNextEdge(previousSide).Weight)
                {
                    lowerCursor = lowerCursor.Previous;

                    if (lowerCursor != null)
                    {
                        lowerBest = Port.SmallerByWeight(lowerBest, lowerCursor.ResolveBoundary());
                    }
                }

                // The upper cursor catches up while its negated Sequence is below the lower
                // cursor's Sequence, and drains entirely once the lower cursor is null.
                while (upperCursor != null && (lowerCursor == null || -upperCursor.Sequence < lowerCursor.Sequence))
                {
                    upperBest = Port.SmallerByWeight(upperBest, upperCursor.ResolveBoundary());
                    upperCursor = upperCursor.Next;
                }

                bool upperOpen = !(upperBest != null && upperBest.Weight <= edge.Sides[nextSide].distance);
                bool boundaryOpen = !(segment.RightBoundary != null && segment.RightBoundary.Weight <= edge.Sides[nextSide].distance);
                SweepSegment2 step = segment.Duplicate();
                step.UpdateBoundaries(lowerBest, upperBest);
                step.RefreshBounds();
                SweepSegment2 next = step.SpawnNegative();

                // When the upper side is open, the upper boundary is the layer's first edge or the
                // port before the upper cursor, whichever SmallerByWeight picks.
                if (upperOpen)
                {
                    Port corner = edge.GetFirstEdge(layer);

                    if (upperCursor != null && upperCursor.Previous != null)
                    {
                        corner = Port.SmallerByWeight(corner, upperCursor.Previous.FindPrevious());
                    }

                    next.UpdateBoundaries(crossBound, corner);
                }
                else
                {
                    next.UpdateBoundaries(crossBound, sweepBound);
                }

                next.ProcessEndpoint(lower);

                if (Enqueue(next))
                {
                    count++;
                }

                // The second candidate mirrors the one in ExpandLeft. When the right boundary is
                // open, it bounds the source copy by the next side's first edge.
                if (enabled && (upperOpen || boundaryOpen))
                {
                    step = segment.Duplicate();

                    if (boundaryOpen)
                    {
                        step.UpdateBoundaries(lowerBest, edge.GetFirstEdge(nextSide));
                    }
                    else
                    {
                        step.UpdateBoundaries(lowerBest, upperBest);
                    }

                    step.RefreshBounds();
                    next = step.SpawnNegative();
                    next.UpdateBoundaries(crossBound, sweepBound);
                    next.ProcessEndpoint(lower);

                    if (Enqueue(next))
                    {
                        count++;
                    }
                }

                // If the cursor still sits on the port just handled, it moves past it before the
                // next lower port.
                if (lowerCursor == lower)
                {
                    lowerCursor = lowerCursor.Previous;

                    if (lowerCursor != null)
                    {
                        lowerBest = Port.SmallerByWeight(lowerBest, lowerCursor.ResolveBoundary());
                    }
                }

                lower = lower.Previous;
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ClearAll()
        {
            // Returns the number of slots cleared. All three lists are then emptied, so none of
            // those slots is seen by a later pass.
            int count = 0;
            java.util.Iterator iterator = Edges.iterator();

            while (iterator.hasNext())
            {
                LayoutSlot slot = (LayoutSlot)iterator.next();
                slot.Clear();
                count++;
            }

            Edges.clear();
            Forward.clear();
            Backward.clear();
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ExpandTop(SweepSegment2 segment, QuadEdge edge)
        {
            // Turns the state in the positive direction at this edge and sweeps left then right
            // from the turned state. On a split, three turned variants are swept instead of one,
            // all from copies of the original: one bounded by the previous side's first edge, one
            // whose turn is bounded by the first previous-side port's primary edge, and one
            // bounded by the rotated previous edge whose turn is bounded by the layer's first
            // port. Accepted states are counted only inside the sweeps, so 0 is returned.
            int count = 0;
            int layer = segment.Layer;
            int previousSide = (layer + 3) % 4;
            // A split needs enabled set, ports on the previous side, and a left boundary whose
            // weight exceeds that side's distance.
            bool split = enabled && edge.Sides[previousSide].head != null && !(segment.LeftBoundary.Weight <= edge.Sides[previousSide].distance);
            SweepSegment2 start = segment;

            if (split)
            {
                start = segment.Duplicate();
                start.UpdateBoundaries(edge.GetFirstEdge(previousSide), (Port)null);
                start.RefreshBounds();
            }

            SweepSegment2 turn = start.SpawnPositive();
            turn.RefreshBounds();
            // The turned state's active count is raised around both sweeps and restored
            // afterwards.
            turn.AdjustActiveCount(1);
            ExpandLeft(turn, edge);
            ExpandRight(turn, edge);
            turn.AdjustActiveCount(-1);

            if (split)
            {
                SweepSegment2 copy = segment.Duplicate();
                Port side = edge.Sides[previousSide].head;
                turn = copy.SpawnPositive();
                turn.UpdateBoundaries(side.SecondaryNetwork.GetPrimaryEdge(layer), (Port)null);
                turn.RefreshBounds();
                turn.AdjustActiveCount(1);
                ExpandLeft(turn, edge);
                ExpandRight(turn, edge);
                turn.AdjustActiveCount(-1);

                copy = segment.Duplicate();
                copy.UpdateBoundaries(edge.GetRotatedPrevEdge(layer), (Port)null);
                copy.RefreshBounds();
                turn = copy.SpawnPositive();
                turn.UpdateBoundaries(edge.Sides[layer].head, (Port)null);
                turn.RefreshBounds();
                turn.AdjustActiveCount(1);
                ExpandLeft(turn, edge);
                ExpandRight(turn, edge);
                turn.AdjustActiveCount(-1);
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ExpandBottom(SweepSegment2 segment, QuadEdge edge)
        {
            // Mirrors ExpandTop on the next side. It turns negatively, sweeps right before left,
            // and splits on the next side's tail and the right boundary. Returns 0.
            int count = 0;
            int layer = segment.Layer;
            int nextSide = (layer + 1) % 4;
            SweepSegment2 start = segment;
            bool split = enabled && edge.Sides[nextSide].tail != null && !(segment.RightBoundary.Weight <= edge.Sides[nextSide].distance);

            if (split)
            {
                start = segment.Duplicate();
                start.UpdateBoundaries((Port)null, edge.GetFirstEdge(nextSide));
                start.RefreshBounds();
            }

            SweepSegment2 turn = start.SpawnNegative();
            turn.RefreshBounds();
            turn.AdjustActiveCount(1);
            ExpandRight(turn, edge);
            ExpandLeft(turn, edge);
            turn.AdjustActiveCount(-1);

            if (split)
            {
                SweepSegment2 copy = segment.Duplicate();
                Port side = edge.Sides[nextSide].tail;
                turn = copy.SpawnNegative();
                turn.UpdateBoundaries((Port)null, side.SecondaryNetwork.GetPrimaryEdge(layer));
                turn.RefreshBounds();
                turn.AdjustActiveCount(1);
                ExpandRight(turn, edge);
                ExpandLeft(turn, edge);
                turn.AdjustActiveCount(-1);

                copy = segment.Duplicate();
                copy.UpdateBoundaries((Port)null, edge.GetRotatedNextEdge(layer));
                copy.RefreshBounds();
                side = edge.Sides[layer].head;
                turn = copy.SpawnNegative();
                turn.UpdateBoundaries((Port)null, side);
                turn.RefreshBounds();
                turn.AdjustActiveCount(1);
                ExpandRight(turn, edge);
                ExpandLeft(turn, edge);
                turn.AdjustActiveCount(-1);
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool RelaxAll()
        {
            // Index is reset to 0 so Propagate treats every slot as unvisited.
            java.util.Iterator iterator = Edges.iterator();

            while (iterator.hasNext())
            {
                LayoutSlot slot = (LayoutSlot)iterator.next();
                slot.Index = 0;
            }

            // Propagation from each Forward slot gives Index 2 to slots whose link chain reaches a
            // settled slot. Slots reached without one keep 1, and unreached slots keep 0.
            iterator = Forward.iterator();

            while (iterator.hasNext())
            {
                Propagate((LayoutSlot)iterator.next());
            }

            iterator = Edges.iterator();

            while (iterator.hasNext())
            {
                LayoutSlot slot = (LayoutSlot)iterator.next();

                // Only links whose target ended with Index 2 are kept for Reroute.
                if (slot.LinkedSlot != null && slot.LinkedSlot.Index != 2)
                {
                    slot.LinkedSlot = null;
                }
            }

            // Reroute appends slots to Edges through AddEdge, so the loop runs over a copy taken
            // first. Slots it creates are not rerouted themselves.
            com.soldetro.util.TSArrayList snapshot = new com.soldetro.util.TSArrayList(Edges.size());
            ((java.util.List)snapshot).addAll(Edges);
            iterator = ((java.util.List)snapshot).iterator();

            while (iterator.hasNext())
            {
                LayoutSlot slot = (LayoutSlot)iterator.next();

                if (slot.LinkedSlot != null)
                {
                    Reroute(slot);
                }
            }

            ((java.util.List)snapshot).clear();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int EmitSegments(LayoutSlot slot)
        {
            // Seeds search states for each port along each contour side of the slot. Ports are
            // walked from the side's head while their attribute is the side's segment by
            // reference, and ports outside the side's span are skipped. Mode 2 seeds from the
            // port, mode 1 from its twin and mode 3 from both; other modes seed nothing. The count
            // includes seeds that Enqueue rejects.
            ContourSide side = slot.FirstSlot;
            int count = 0;

            while (side != null)
            {
                Port port = side.Head;

                while (port != null && (object)port.GetAttribute() == (object)side.Segment)
                {
                    if (side.IsWithinSpan(port))
                    {
                        SweepSegment2 segment;

                        if (slot.Mode == 2 || slot.Mode == 3)
                        {
                            // States are drawn from the subdivision's pool and reset to start at
                            // this port inside the slot.
                            segment = Context.edgeIndex.Acquire();
                            segment.ResetToRegion(port, slot);
                            Enqueue(segment);
                            count++;
                        }

                        if (slot.Mode == 1 || slot.Mode == 3)
                        {
                            segment = Context.edgeIndex.Acquire();
                            segment.ResetToRegion(port.Twin, slot);
                            Enqueue(segment);
                            count++;
                        }
                    }

                    port = port.GetPartnerIfSameAttribute();
                }

                side = side.Next;
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckFeasible()
        {
            // Factor starts at the profile's Size and is replaced only in the Index 1 case below.
            Layout.Factor = (double)Layout.Size;
            bool feasible = true;

            if (!RelaxAll())
            {
                feasible = false;
            }
            else
            {
                // Index -1 marks every slot unvisited for IsFeasible. Each Forward chain is then
                // checked, and any cycle clears feasible.
                java.util.Iterator iterator = Edges.iterator();

                while (iterator.hasNext())
                {
                    LayoutSlot slot = (LayoutSlot)iterator.next();
                    slot.Index = -1;
                }

                iterator = Forward.iterator();

                while (iterator.hasNext())
                {
                    LayoutSlot slot = (LayoutSlot)iterator.next();
                    feasible &= IsFeasible(slot);
                }

                // For a profile with Index 1, capacity is the smallest contour extent over Forward
                // slots plus the largest MaxLength on each side. A minimum extent of 2 with both
                // maxima at 1 gives 4, so Size 10 yields Factor 2.5. A capacity of 1 or less
                // leaves Factor at Size. With no Forward slots, capacity stays infinite and Factor
                // becomes 0.
                if (Layout.Index == 1 && feasible)
                {
                    double capacity = double.PositiveInfinity;
                    double backwardMax = 0.0;
                    double forwardMax = 0.0;
                    iterator = Backward.iterator();

                    while (iterator.hasNext())
                    {
                        LayoutSlot slot = (LayoutSlot)iterator.next();
                        backwardMax = (double)java.lang.Math.max(backwardMax, slot.MaxLength);
                    }

                    iterator = Forward.iterator();

                    while (iterator.hasNext())
                    {
                        LayoutSlot slot = (LayoutSlot)iterator.next();
                        capacity = (double)java.lang.Math.min(capacity, MinCapacity(slot));
                        forwardMax = (double)java.lang.Math.max(forwardMax, slot.MaxLength);
                    }

                    capacity = capacity + (forwardMax + backwardMax);

                    if (capacity > 1.0)
                    {
                        Layout.Factor = (double)(Layout.Size / capacity);
                    }

                    // The feasibility pass is repeated so ComputeMaxLength runs again for every
                    // reached slot after Factor is set.
                    iterator = Edges.iterator();

                    while (iterator.hasNext())
                    {
                        LayoutSlot slot = (LayoutSlot)iterator.next();
                        slot.Index = -1;
                    }

                    iterator = Forward.iterator();

                    while (iterator.hasNext())
                    {
                        LayoutSlot slot = (LayoutSlot)iterator.next();
                        feasible &= IsFeasible(slot);
                    }
                }
            }

            return feasible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsFeasible(LayoutSlot slot)
        {
            // Runs depth-first over LinkedSlot with Index as state: -1 unvisited, -2 on the
            // current path, and 0 or more for finished slots, holding their distance from the
            // chain's end. If A links to B, B to C and C to nothing, C gets 0, B 1 and A 2.
            // Meeting a -2 slot means a cycle and returns false up the chain. A null slot counts
            // as feasible, and every visited slot runs ComputeMaxLength after its link is
            // resolved.
            bool feasible = true;

            if (slot != null)
            {
                if (slot.Index == -2)
                {
                    feasible = false;
                }
                else if (slot.Index >= 0)
                {
                    feasible = true;
                }
                else
                {
                    slot.Index = -2;

                    if (slot.LinkedSlot != null)
                    {
                        feasible = IsFeasible(slot.LinkedSlot);
                        slot.Index = slot.LinkedSlot.Index + 1;
                    }
                    else
                    {
                        slot.Index = 0;
                    }

                    slot.ComputeMaxLength();
                }
            }

            return feasible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Propagate(LayoutSlot slot)
        {
            // Only slots at Index 0 are processed, so an already visited slot stops recursion and
            // a link cycle ends. A slot becomes 2 if it is settled or its linked slot ended at 2,
            // and otherwise stays at 1.
            if (slot.Index == 0)
            {
                slot.Index = 1;

                if (slot.LinkedSlot != null)
                {
                    Propagate(slot.LinkedSlot);

                    if (slot.LinkedSlot.Index == 2)
                    {
                        slot.Index = 2;
                    }
                }

                if (slot.IsSettled)
                {
                    slot.Index = 2;
                }
            }
        }

        internal int ResetCounter()
        {
            Counter = 0;
            return Counter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Reroute(LayoutSlot slot)
        {
            // Replaces a direct link between differing shapes with a chain of intermediate slots
            // that follows the ownership tree. The chain climbs from the source's secondary
            // element to the deepest shared owner, then descends to the target's primary element.
            // Each new slot gets zero weight on its node's children and is linked to the one
            // before it.
            LayoutSlot target = slot.LinkedSlot;

            if (target != null)
            {
                TBox from = slot.GetSecondaryElement();
                TBox to = target.GetPrimaryElement();

                if ((object)from != (object)to)
                {
                    NodeList fromChain = new NodeList();
                    NodeList toChain = new NodeList();
                    RectangularShape shape = from;

                    // Both chains list owners from the root down to the element itself, such as
                    // [R, P, from] and [R, Q, to].
                    while (shape != null)
                    {
                        ((EdgeList)fromChain).addFirst(shape);
                        shape = shape.GetOwner();
                    }

                    PathShape current = to;

                    while ((RectangularShape)(object)current != null)
                    {
                        ((EdgeList)toChain).addFirst((RectangularShape)(object)current);
                        current = ((RectangularShape)(object)current).GetOwner();
                    }

                    PathShape common = (PathShape)((EdgeList)fromChain).getFirst();

                    // The shared prefix is stripped by reference, leaving common as the deepest
                    // shared owner. In the example R is removed from both chains, leaving
                    // fromChain [P, from] and toChain [Q, to].
                    while (((EdgeList)fromChain).size() > 0 && ((EdgeList)toChain).size() > 0 && ((EdgeList)fromChain).getFirst() == ((EdgeList)toChain).getFirst())
                    {
                        common = (PathShape)((EdgeList)fromChain).getFirst();
                        ((EdgeList)fromChain).removeFirst();
                        ((EdgeList)toChain).removeFirst();
                    }

                    ((EdgeList)fromChain).addFirst(common);
                    // common was put back first, so fromChain in the example is again [R, P, from]
                    // and the upward walk ends on R.
                    LayoutSlot last = slot;
                    PathShape previousShape;
                    LayoutSlot previousSlot;

                    // The walk starts with current null, because the owner walk above ran it to
                    // null, so the first step creates no slot. In the example, mode-2 slots are
                    // then made for from and P, and R is reached as current without a slot.
                    while (((EdgeList)fromChain).size() > 0)
                    {
                        previousShape = current;
                        previousSlot = last;
                        current = (PathShape)((EdgeList)fromChain).getLast();
                        ((EdgeList)fromChain).removeLast();

                        if (previousShape != null)
                        {
                            last = AddEdge(previousShape, 2);
                            ApplyWeight(last, 0.0);
                            ConnectEdges(previousSlot, last);
                        }
                    }

                    // Each shape below common gets a mode-1 slot made for the new current, so in
                    // the example Q and then to.
                    while (((EdgeList)toChain).size() > 0)
                    {
                        previousShape = current;
                        previousSlot = last;
                        current = (PathShape)((EdgeList)toChain).getFirst();
                        ((EdgeList)toChain).removeFirst();

                        if (previousShape != null)
                        {
                            last = AddEdge(current, 1);
                            ApplyWeight(last, 0.0);
                            ConnectEdges(previousSlot, last);
                        }
                    }

                    // The last slot created, or the original slot if none were made, takes over
                    // the link to the target.
                    ConnectEdges(last, target);
                    ((java.util.List)fromChain).clear();
                    ((java.util.List)toChain).clear();
                }
            }
        }

        internal int NextStamp()
        {
            // The counter is incremented before it is returned, so after ResetCounter the first
            // stamp is 1 and each call adds one.
            Counter++;
            return Counter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double MinCapacity(LayoutSlot slot)
        {
            // Returns the smallest Extent.MinY across the slot's contour sides. A slot with no
            // sides returns positive infinity.
            double capacity = double.PositiveInfinity;
            ContourSide side = slot.FirstSlot;

            while (side != null)
            {
                capacity = (double)java.lang.Math.min(capacity, side.Extent.MinY);
                side = side.Next;
            }

            return capacity;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkConstraints()
        {
            // New marker objects on every run mean tags match only by identity within this search.
            StartMarker = new java.lang.Object();
            EndMarker = new java.lang.Object();
            RouteProfile profile = Layout;
            java.util.Iterator iterator = profile.GetConstraints().iterator();

            while (iterator.hasNext())
            {
                object constraint = iterator.next();

                // A ShapeElement constraint is cast to PathShape and all its child segments are
                // tagged. Any other constraint is cast to a single EditableSegment.
                if (constraint is ShapeElement)
                {
                    PathShape path = (PathShape)constraint;
                    java.util.Iterator segments = path.GetChildren().iterator();

                    while (segments.hasNext())
                    {
                        EditableSegment segment = (EditableSegment)segments.next();
                        segment.Tag = StartMarker;
                    }
                }
                else
                {
                    EditableSegment segment = (EditableSegment)constraint;
                    segment.Tag = StartMarker;
                }
            }

            // Listener elements get EndMarker, which sets them apart from the constraint segments
            // tagged with StartMarker.
            iterator = profile.GetListeners().iterator();

            while (iterator.hasNext())
            {
                ShapeElement element = (ShapeElement)iterator.next();
                element.Tag = EndMarker;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnmarkConstraints()
        {
            // Walks the same constraints and listeners as MarkConstraints and nulls their tags.
            // Layout must still be the profile that was marked for the same elements to be
            // cleared.
            StartMarker = null;
            EndMarker = null;
            RouteProfile profile = Layout;
            java.util.Iterator iterator = profile.GetConstraints().iterator();

            while (iterator.hasNext())
            {
                object constraint = iterator.next();

                if (constraint is ShapeElement)
                {
                    PathShape path = (PathShape)constraint;
                    java.util.Iterator segments = path.GetChildren().iterator();

                    while (segments.hasNext())
                    {
                        EditableSegment segment = (EditableSegment)segments.next();
                        segment.Tag = null;
                    }
                }
                else
                {
                    EditableSegment segment = (EditableSegment)constraint;
                    segment.Tag = null;
                }
            }

            iterator = profile.GetListeners().iterator();

            while (iterator.hasNext())
            {
                ShapeElement element = (ShapeElement)iterator.next();
                element.Tag = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Release()
        {
            // ClearAll already empties the three lists. Queue is dropped, and only the constructor
            // assigns it, so a released router cannot run Solve.
            ClearAll();
            Queue = null;
            Forward.clear();
            Backward.clear();
            Edges.clear();
        }

        public bool IsEnabled()
        {
            return enabled;
        }

        public void SetEnabled(bool value)
        {
            enabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutSlot AddEdgeWithCosts(PathShape shape, int mode, DistanceVector costs)
        {
            // Equivalent to AddEdge followed by ApplyCosts. The slot's node must be a
            // RectangularShape for the cost mapping's cast.
            LayoutSlot slot = AddEdge(shape, mode);
            ApplyCosts(slot, costs);
            return slot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ResetWeight(LayoutSlot slot, EditableSegment segment)
        {
            // Sets this segment's side to zero cost, returning 1 if the slot has a side for it and
            // 0 otherwise.
            return ApplyWeight(slot, segment, 0.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PathShape GetNode(LayoutSlot slot)
        {
            return slot.GetNode();
        }

        internal int GetKind(LayoutSlot slot)
        {
            return slot.Mode;
        }

        internal int GetLevel()
        {
            return Context.idCounter;
        }
	}
}
