/*
 * Builds a planar subdivision for a constraint system by sweeping over the vertices of a flow
 * network. ComputeLayout builds the network from the system's nodes and uses EstimateCost to
 * dry-run the sweep and count entries. When that count exceeds a threshold, it rebuilds the
 * network from the system's vertices. BuildTreeNetwork then runs the real sweep: pending vertices
 * are taken in set order, while a sorted active set of CoordinateEntry objects records the cell on
 * each side of every edge crossing the sweep. Cells are split and merged, and boundary ports are
 * moved, as arcs start and end. The finished subdivision goes through an EdgeOptimizer and then
 * ProcessAllSweeps.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{ 
/// <summary>
/// Has no fields, so each call works only on its arguments and on objects it creates.
/// </summary>
[IKVM.Attributes.SourceFileAttribute(null)]
public sealed class PlanarLayoutEngine : java.lang.Object
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlanarLayoutEngine()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlanarSubdivision ComputeLayout(ConstraintSystem system, double factor)
    {
        TSServiceInterruptHelper.isInterrupted();
        system.EnsureUpdated();
        FlowNetwork network = new FlowNetwork();
        network.Build(system.Nodes());
        // Example: with 50 vertices and factor 1.0 the limit is 50 * 2 * 1.0 + 100 = 200, so a
        // dry-run count of 250 causes the network to be discarded and rebuilt from
        // system.Vertices() instead of system.Nodes(); a larger factor tolerates a higher count.
        double cost = (double)EstimateCost(network.GetVertices());
        if (cost > network.GetVertices().size() * 2 * factor + 100.0)
        {
            // The first network is cleared before it is replaced; whichever network is kept is
            // cleared after the sweep.
            network.Clear();
            network = new FlowNetwork();
            network.Build(system.Vertices());
        }
        // The system root serves as the outer rectangle whose sides become the four boundary
        // ports.
        PlanarSubdivision result = BuildTreeNetwork(system.Root(), network.GetVertices());
        network.Clear();
        // Optimization runs on the finished subdivision, and ProcessAllSweeps runs on the
        // optimized result.
        EdgeOptimizer optimizer = new EdgeOptimizer();
        optimizer.Optimize(result);
        result.ProcessAllSweeps();
        return result;
    }

    /// <summary>
    /// Sweeps the vertices between the lowest and highest order and returns the subdivision built
    /// from bounds and those vertices. Each vertex splits the cells between its lower and upper
    /// active entries, then opens or closes entries for its inner arcs, its forward arc and its
    /// backward arc, updating port pairings, boundary flags and node routes as it goes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlanarSubdivision BuildTreeNetwork(RectangularShape bounds, java.util.List list)
    {
        PlanarSubdivision subdivision = new PlanarSubdivision();
        TSTreeSet pending = new TSTreeSet();
        long minRank = 9223372036854775807L;
        long maxRank = -9223372036854775808L;
        long minOrder = 9223372036854775807L;
        long maxOrder = -9223372036854775808L;
        FlowVertex highest = null;
        FlowVertex lowest = null;
        // Finds the vertices with the smallest and largest order; strict comparisons mean a tie
        // keeps the first one met. The list must hold at least one vertex, since lowest is
        // dereferenced right after this loop.
        java.util.Iterator iterator = list.iterator();
        FlowVertex vertex;
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }

            vertex = (FlowVertex)iterator.next();
            minOrder = java.lang.Math.min(minOrder, (long)vertex.order);
            maxOrder = java.lang.Math.max(maxOrder, (long)vertex.order);
            minRank = java.lang.Math.min(minRank, (long)vertex.forwardArc.rank);
            maxRank = java.lang.Math.max(maxRank, (long)vertex.backwardArc.rank);
            if (highest == null || vertex.order > highest.order)
            {
                highest = vertex;
            }
            if (lowest == null || vertex.order < lowest.order)
            {
                lowest = vertex;
            }

            pending.add(vertex);
        }

        // The root cell comes from the box of the lowest vertex's node, and the four outer
        // boundary ports are set up from bounds.
        QuadEdge root = subdivision.CreateFromBounds((TBox)lowest.node.GetEndpointPair());
        InitializeBoundary(subdivision, bounds);
        TSTreeSet active = new TSTreeSet();
        // Seeds the active set with entries for the lowest vertex's forward and backward arcs,
        // with the root cell after the start entry and before the end entry.
        FlowEdge startEdge = lowest.forwardArc;
        FlowEdge endEdge = lowest.backwardArc;
        CoordinateEntry startEntry = new CoordinateEntry(startEdge);
        CoordinateEntry endEntry = new CoordinateEntry(endEdge);
        startEntry.next = root;
        endEntry.previous = root;
        active.add(startEntry);
        active.add(endEntry);
        // The highest and lowest vertices are not swept; only the vertices between them are taken
        // from pending.
        pending.remove(highest);
        pending.remove(lowest);
        Port firstPort = null;
        while (true)
        {
            if (pending.isEmpty())
            {
                break;
            }

            // Takes the first vertex in pending's ordering, so each remaining vertex is processed
            // once, in that order.
            FlowVertex current = (FlowVertex)pending.first();
            pending.remove(current);
            // Port direction for this vertex: 1 when its forward arc has direction 1, otherwise 2;
            // twins receive LayoutMath.SwapBits of this value.
            int direction = 2;
            if (current.forwardArc.direction == 1)
            {
                direction = 1;
            }

            // Finds the entry below the span. A forward arc with direction 1 gets a fresh entry,
            // and the span starts at the last active entry before it. Otherwise the entry stored
            // in the reverse edge's tag is reused: for direction 0 it is itself the lower bound,
            // and for direction -1 the entry before it is used. Either headSet(...).last() call
            // needs an active entry before the key.
            startEdge = current.forwardArc;
            CoordinateEntry lowerEntry;
            if (startEdge.direction == 1)
            {
                startEntry = new CoordinateEntry(startEdge);
                lowerEntry = (CoordinateEntry)active.headSet(startEntry).last();
            }
            else
            {
                startEntry = startEdge.reverse.tag;
                if (startEdge.direction == 0)
                {
                    lowerEntry = startEntry;
                }
                else
                {
                    lowerEntry = (CoordinateEntry)active.headSet(startEntry).last();
                }
            }

            // Finds the entry above the span in mirror fashion: for direction 1, the first entry
            // of the new entry's tailSet; for direction 0, the tagged entry itself; for direction
            // -1, the entry after the tagged one, reached by one extra next call.
            endEdge = current.backwardArc;
            CoordinateEntry upperEntry;
            java.util.Iterator cursor;
            if (endEdge.direction == 1)
            {
                endEntry = new CoordinateEntry(endEdge);
                upperEntry = (CoordinateEntry)active.tailSet(endEntry).first();
            }
            else
            {
                endEntry = endEdge.reverse.tag;
                if (endEdge.direction == 0)
                {
                    upperEntry = endEntry;
                }
                else
                {
                    cursor = active.tailSet(endEntry).iterator();
                    cursor.next();
                    upperEntry = (CoordinateEntry)cursor.next();
                }
            }

            // Places the cursor just past lowerEntry, so each cursor.next() in the walk yields the
            // entry following the current one.
            cursor = active.tailSet(lowerEntry).iterator();
            cursor.next();
            CoordinateEntry entry = lowerEntry;
            Port previousPort = null;
            CoordinateEntry previousEntry = null;
            // The vertex's arcs are consumed in iteration order alongside the walk; arc holds the
            // next unconsumed arc, or null once all are used.
            java.util.Iterator arcIterator = current.arcs.iterator();
            FlowEdge arc = null;
            if (arcIterator.hasNext())
            {
                arc = (FlowEdge)arcIterator.next();
            }

            CoordinateEntry nextEntry;
            QuadEdge cell;
            Port port;
            QuadEdge newCell;
            CoordinateEntry insertedEntry;
            Port firstEdge;
            Port boundaryPort;
            // Walks each active entry from lowerEntry up to, but not including, upperEntry. The
            // cell after the entry is split along startEdge.sourceNode via GetLeftEdge. The new
            // cell gains current.offset in Length and sits between the entry and the one following
            // it. The created ports are chained with PairWith in walk order, with the first kept
            // in firstPort. lastTwin below needs at least one pass, so lowerEntry must differ from
            // upperEntry.
            while (true)
            {
                if (entry == upperEntry)
                {
                    break;
                }

                CoordinateEntry followingEntry = (CoordinateEntry)cursor.next();
                cell = entry.next;
                port = subdivision.GetLeftEdge(cell, startEdge.sourceNode, true);
                newCell = port.SecondaryNetwork;
                newCell.Length = (double)(newCell.Length + current.offset);
                entry.next = newCell;
                followingEntry.previous = newCell;
                port.Direction = direction;
                port.Twin.Direction = LayoutMath.SwapBits(direction);
                if (previousPort == null)
                {
                    firstPort = port;
                }
                else
                {
                    previousPort.PairWith(port);
                }

                // Consumes every arc whose rank is below followingEntry's order. Example: with
                // following entries of order 3 and 7 and arcs of rank 2, 5 and 8, rank 2 is
                // handled before the walk passes the entry of order 3, rank 5 before passing order
                // 7, and rank 8 only if a later entry has a higher order.
                while (true)
                {
                    if (arc == null || arc.rank >= followingEntry.order)
                    {
                        break;
                    }

                    // A starting arc gets a new entry, tagged on the arc so a later vertex can
                    // find it through reverse.tag. The current cell is split across
                    // arc.targetNode: the old cell stays before the new entry, and the cell from
                    // FindCellAcross goes after it. The walk then continues from the inserted
                    // entry.
                    if (arc.direction == 1)
                    {
                        insertedEntry = new CoordinateEntry(arc);
                        arc.tag = insertedEntry;
                        active.add(insertedEntry);

                        cell = entry.next;
                        newCell = subdivision.FindCellAcross(cell, arc.targetNode, true);
                        port = port.Partner;
                        entry.next = cell;
                        insertedEntry.previous = cell;
                        insertedEntry.next = newCell;
                        followingEntry.previous = newCell;

                        // If the target node's orientation has ordinal 0, its route becomes the
                        // twin of the cell's first edge for argument 1.
                        firstEdge = cell.GetFirstEdge(1);
                        if (arc.targetNode.GetOrientation().HasOrdinal(0))
                        {
                            arc.targetNode.SetRoute(firstEdge.Twin);
                        }

                        previousEntry = entry;
                        entry = insertedEntry;
                    }
                    else if (arc.direction == -1)
                    {
                        // Read before the merge, while entry.previous is still the cell before the
                        // closing entry.
                        boundaryPort = entry.previous.GetFirstEdge(1).Partner;
                        cell = subdivision.FindAdjacentCell(entry.previous, entry.next);
                        previousEntry.next = cell;
                        followingEntry.previous = cell;

                        active.remove(entry);
                        if (arc.targetNode.GetOrientation().HasOrdinal(2))
                        {
                            arc.targetNode.SetRoute(boundaryPort);
                        }

                        entry = previousEntry;
                        previousEntry = null;
                    }

                    if (arcIterator.hasNext())
                    {
                        arc = (FlowEdge)arcIterator.next();
                    }
                    else
                    {
                        arc = null;
                    }

                    // The active set may have changed, so the cursor is rebuilt just past
                    // followingEntry, keeping the next cursor.next() on the entry after it.
                    cursor = active.tailSet(followingEntry).iterator();
                    cursor.next();
                }

                previousPort = port;
                previousEntry = entry;
                entry = followingEntry;
            }

            // Twin of the last port chained in the walk, used by the backward-arc cases.
            Port lastTwin = previousPort.Twin;
            // Forward arc: direction 1 opens a new active entry, direction 0 only may set a route,
            // and direction -1 closes its entry.
            switch (startEdge.direction)
            {
                // The start entry is inserted, and the cell before it is split along
                // startEdge.targetNode via GetRightEdge. The old cell loses current.offset from
                // its Length and stays before the entry, while the new cell goes after it. The
                // boundary then moves: the twin of the old cell's first edge for argument 2 is
                // unpaired and loses the boundary flag along with its twin. The new port pair
                // becomes the boundary, and the new port pairs with the old partner.
                case 1:
                    active.add(startEntry);
                    entry = (CoordinateEntry)active.headSet(startEntry).last();
                    cursor = active.tailSet(startEntry).iterator();
                    cursor.next();
                    nextEntry = (CoordinateEntry)cursor.next();
                    cell = entry.next;
                    port = subdivision.GetRightEdge(cell, startEdge.targetNode, true);
                    newCell = port.SecondaryNetwork;
                    cell.Length = (double)(cell.Length - current.offset);
                    entry.next = cell;
                    nextEntry.previous = newCell;
                    startEntry.previous = cell;
                    startEntry.next = newCell;
                    Port cornerPort = cell.GetFirstEdge(2);
                    boundaryPort = cornerPort.Twin;
                    Port innerPartner = boundaryPort.Partner;
                    boundaryPort.UnpairPartner();
                    boundaryPort.Twin.SetBoundary(false);
                    boundaryPort.SetBoundary(false);
                    port.SetBoundary(true);
                    port.Direction = direction;
                    port.Twin.SetBoundary(true);
                    port.Twin.Direction = LayoutMath.SwapBits(direction);
                    port.PairWith(innerPartner);
                    // At most one route is set here: the target node's if its orientation has
                    // ordinal 0, otherwise the source node's if it has ordinal 1.
                    if (startEdge.targetNode.GetOrientation().HasOrdinal(0))
                    {
                        startEdge.targetNode.SetRoute(port.Twin);
                    }
                    else if (startEdge.sourceNode.GetOrientation().HasOrdinal(1))
                    {
                        startEdge.sourceNode.SetRoute(innerPartner);
                    }

                    break;
                // The start entry stays active; the source node's route may be set to the first
                // port of the walk.
                case 0:
                    if (startEdge.sourceNode.GetOrientation().HasOrdinal(1))
                    {
                        startEdge.sourceNode.SetRoute(firstPort);
                    }

                    break;
                // The start entry closes. The cell before it shrinks by current.offset, its
                // neighbouring cells merge, and the boundary moves from firstPort to the partner
                // of the previous cell's first edge for argument 1, whose twin pairs with
                // firstPort's old partner.
                case -1:
                    entry = (CoordinateEntry)active.headSet(startEntry).last();
                    cursor = active.tailSet(startEntry).iterator();
                    cursor.next();
                    nextEntry = (CoordinateEntry)cursor.next();
                    port = startEntry.previous.GetFirstEdge(1);
                    port = port.Partner;
                    QuadEdge shrinkCell = startEntry.previous;
                    shrinkCell.Length = (double)(shrinkCell.Length - current.offset);
                    cell = subdivision.FindAdjacentCell(startEntry.previous, startEntry.next);
                    entry.next = cell;
                    nextEntry.previous = cell;
                    active.remove(startEntry);
                    boundaryPort = firstPort;
                    Port outerPartner = boundaryPort.Partner;
                    boundaryPort.UnpairPartner();
                    boundaryPort.Twin.SetBoundary(false);
                    boundaryPort.SetBoundary(false);
                    port.SetBoundary(true);
                    port.Direction = LayoutMath.SwapBits(direction);
                    port.Twin.SetBoundary(true);
                    port.Twin.Direction = direction;
                    port.Twin.PairWith(outerPartner);
                    // Unless the source node's endpoint pair is a connector, the box of the
                    // current vertex's node takes outerPartner as its Anchor.
                    if (!startEdge.sourceNode.GetEndpointPair().IsConnector())
                    {
                        ((TBox)current.node.GetEndpointPair()).Anchor = outerPartner;
                    }

                    // Both routes may be set here, each on its own orientation check.
                    if (startEdge.sourceNode.GetOrientation().HasOrdinal(1))
                    {
                        startEdge.sourceNode.SetRoute(outerPartner);
                    }

                    if (startEdge.targetNode.GetOrientation().HasOrdinal(2))
                    {
                        startEdge.targetNode.SetRoute(port);
                    }

                    break;
            }

            // Backward arc, with the same three cases, using lastTwin where the forward arc used
            // firstPort.
            switch (endEdge.direction)
            {
                // Inserts the end entry and splits the cell before it along endEdge.targetNode,
                // taking current.offset off the new cell's Length and linking the old cell before
                // the entry and the new one after it.
                case 1:
                    active.add(endEntry);
                    entry = (CoordinateEntry)active.headSet(endEntry).last();
                    cursor = active.tailSet(endEntry).iterator();
                    cursor.next();
                    nextEntry = (CoordinateEntry)cursor.next();
                    cell = entry.next;
                    port = subdivision.GetRightEdge(cell, endEdge.targetNode, true);
                    newCell = port.SecondaryNetwork;
                    newCell.Length = (double)(newCell.Length - current.offset);
                    entry.next = cell;
                    nextEntry.previous = newCell;
                    endEntry.previous = cell;
                    endEntry.next = newCell;
                    boundaryPort = cell.GetFirstEdge(2);
                    boundaryPort = boundaryPort.Twin;
                    Port sidePartner = boundaryPort.Partner;
                    // The old partner and its twin lose the boundary flag, the new port pair
                    // becomes the boundary, and boundaryPort is paired with the new port's twin.
                    sidePartner.Twin.UnpairPartner();
                    sidePartner.Twin.SetBoundary(false);
                    sidePartner.SetBoundary(false);
                    port.SetBoundary(true);
                    port.Direction = LayoutMath.SwapBits(direction);
                    port.Twin.SetBoundary(true);
                    port.Twin.Direction = direction;
                    boundaryPort.PairWith(port.Twin);
                    if (endEdge.sourceNode.GetOrientation().HasOrdinal(3))
                    {
                        endEdge.sourceNode.SetRoute(boundaryPort.Twin);
                    }

                    if (endEdge.targetNode.GetOrientation().HasOrdinal(0))
                    {
                        endEdge.targetNode.SetRoute(port.Twin);
                    }

                    break;
                // The end entry stays active; if the source node's orientation has ordinal 3, its
                // route becomes the last walk port's twin.
                case 0:
                    if (endEdge.sourceNode.GetOrientation().HasOrdinal(3))
                    {
                        endEdge.sourceNode.SetRoute(lastTwin);
                    }

                    break;
                // Closes the end entry. The cell after it shrinks by current.offset and its
                // neighbouring cells merge. The boundary pairing moves from lastTwin's side onto
                // the partner of the previous cell's first edge for argument 1, which is paired
                // with closingPort.
                case -1:
                    entry = (CoordinateEntry)active.headSet(endEntry).last();
                    cursor = active.tailSet(endEntry).iterator();
                    cursor.next();
                    nextEntry = (CoordinateEntry)cursor.next();
                    port = endEntry.previous.GetFirstEdge(1);
                    port = port.Partner;
                    QuadEdge trailingCell = endEntry.next;
                    trailingCell.Length = (double)(trailingCell.Length - current.offset);
                    cell = subdivision.FindAdjacentCell(endEntry.previous, endEntry.next);
                    entry.next = cell;
                    nextEntry.previous = cell;
                    active.remove(endEntry);
                    boundaryPort = lastTwin.Twin;
                    Port closingPort = boundaryPort.Twin.Partner.Twin;
                    boundaryPort.Twin.UnpairPartner();
                    boundaryPort.Twin.SetBoundary(false);
                    boundaryPort.SetBoundary(false);
                    port.SetBoundary(true);
                    port.Direction = direction;
                    port.Twin.SetBoundary(true);
                    port.Twin.Direction = LayoutMath.SwapBits(direction);
                    closingPort.PairWith(port);
                    if (endEdge.sourceNode.GetOrientation().HasOrdinal(3))
                    {
                        endEdge.sourceNode.SetRoute(closingPort.Twin);
                    }

                    if (endEdge.targetNode.GetOrientation().HasOrdinal(2))
                    {
                        endEdge.targetNode.SetRoute(port);
                    }

                    break;
            }
        }

        return subdivision;
    }


    /// <summary>
    /// Creates four outer boundary ports, one per side of bounds, storing port i in
    /// halfEdgeHeads[i]. Each takes one side as its attribute, the side before it in the cycle
    /// first, second, third, fourth as its left attribute and the side after it as its right
    /// attribute. For example, port 0 takes the second side, with the first on its left and the
    /// third on its right. Each port has no twin, is flagged as boundary with Direction 2, becomes
    /// the route of its side, and then gets CreateReversed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeBoundary(PlanarSubdivision subdivision, RectangularShape bounds)
    {
        Port node = new Port(0);
        node.AssignAttribute(bounds.GetSecondSide());
        node.AssignLeftAttribute(bounds.GetFirstSide());
        node.AssignRightAttribute(bounds.GetThirdSide());
        node.Twin = null;
        node.SetBoundary(true);
        node.Direction = 2;
        bounds.GetSecondSide().SetRoute(node);
        subdivision.halfEdgeHeads[0] = node;
        node.CreateReversed();

        node = new Port(2);
        node.AssignAttribute(bounds.GetFourthSide());
        node.AssignLeftAttribute(bounds.GetThirdSide());
        node.AssignRightAttribute(bounds.GetFirstSide());
        node.Twin = null;
        node.SetBoundary(true);
        node.Direction = 2;
        bounds.GetFourthSide().SetRoute(node);
        subdivision.halfEdgeHeads[2] = node;
        node.CreateReversed();

        node = new Port(3);
        node.AssignAttribute(bounds.GetFirstSide());
        node.AssignLeftAttribute(bounds.GetFourthSide());
        node.AssignRightAttribute(bounds.GetSecondSide());
        node.Twin = null;
        node.SetBoundary(true);
        node.Direction = 2;
        bounds.GetFirstSide().SetRoute(node);
        subdivision.halfEdgeHeads[3] = node;
        node.CreateReversed();

        node = new Port(1);
        node.AssignAttribute(bounds.GetThirdSide());
        node.AssignLeftAttribute(bounds.GetSecondSide());
        node.AssignRightAttribute(bounds.GetFourthSide());
        node.Twin = null;
        node.SetBoundary(true);
        node.Direction = 2;
        bounds.GetThirdSide().SetRoute(node);
        subdivision.halfEdgeHeads[1] = node;
        node.CreateReversed();
    }

    /// <summary>
    /// Replays BuildTreeNetwork's sweep in the same vertex order without building cells or ports,
    /// returning a count of work. The count starts at 1, adds the entries spanned by each vertex,
    /// adds 1 for each entry opened and subtracts 1 for each entry closed by an inner, forward or
    /// backward arc. It has the same preconditions on the list, and it tags opened arcs so later
    /// vertices resolve them through reverse.tag.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private double EstimateCost(java.util.List list)
    {
        int count = 1;
        TSTreeSet pending = new TSTreeSet();
        long minRank = 9223372036854775807L;
        long maxRank = -9223372036854775808L;
        long minOrder = 9223372036854775807L;
        long maxOrder = -9223372036854775808L;
        FlowVertex highest = null;
        FlowVertex lowest = null;
        java.util.Iterator iterator = list.iterator();
        FlowVertex vertex;
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }

            vertex = (FlowVertex)iterator.next();
            minOrder = java.lang.Math.min(minOrder, (long)vertex.order);
            maxOrder = java.lang.Math.max(maxOrder, (long)vertex.order);
            minRank = java.lang.Math.min(minRank, (long)vertex.forwardArc.rank);
            maxRank = java.lang.Math.max(maxRank, (long)vertex.backwardArc.rank);
            if (highest == null || vertex.order > highest.order)
            {
                highest = vertex;
            }
            if (lowest == null || vertex.order < lowest.order)
            {
                lowest = vertex;
            }

            pending.add(vertex);
        }

        TSTreeSet active = new TSTreeSet();
        FlowEdge startEdge = lowest.forwardArc;
        FlowEdge endEdge = lowest.backwardArc;
        CoordinateEntry startEntry = new CoordinateEntry(startEdge);
        CoordinateEntry endEntry = new CoordinateEntry(endEdge);
        active.add(startEntry);
        active.add(endEntry);
        pending.remove(highest);
        pending.remove(lowest);
        while (true)
        {
            if (pending.isEmpty())
            {
                break;
            }

            FlowVertex current = (FlowVertex)pending.first();
            pending.remove(current);
            startEdge = current.forwardArc;
            CoordinateEntry lowerEntry;
            if (startEdge.direction == 1)
            {
                startEntry = new CoordinateEntry(startEdge);
                lowerEntry = (CoordinateEntry)active.headSet(startEntry).last();
            }
            else
            {
                startEntry = startEdge.reverse.tag;
                if (startEdge.direction == 0)
                {
                    lowerEntry = startEntry;
                }
                else
                {
                    lowerEntry = (CoordinateEntry)active.headSet(startEntry).last();
                }
            }

            endEdge = current.backwardArc;
            CoordinateEntry upperEntry;
            java.util.Iterator cursor;
            if (endEdge.direction == 1)
            {
                endEntry = new CoordinateEntry(endEdge);
                upperEntry = (CoordinateEntry)active.tailSet(endEntry).first();
            }
            else
            {
                endEntry = endEdge.reverse.tag;
                if (endEdge.direction == 0)
                {
                    upperEntry = endEntry;
                }
                else
                {
                    cursor = active.tailSet(endEntry).iterator();
                    cursor.next();
                    upperEntry = (CoordinateEntry)cursor.next();
                }
            }

            // Example: from 1, a vertex whose span holds 2 entries, with one starting inner arc, a
            // starting forward arc and a backward arc of direction 0, raises the count to 1 + 2 +
            // 1 + 1 = 5.
            TSTreeSet span = active.subSet(lowerEntry, upperEntry);
            count += span.size();
            java.util.Iterator arcIterator = current.arcs.iterator();
            while (true)
            {
                if (!arcIterator.hasNext())
                {
                    break;
                }

                FlowEdge arc = (FlowEdge)arcIterator.next();
                if (arc.direction == 1)
                {
                    CoordinateEntry insertedEntry = new CoordinateEntry(arc);
                    arc.tag = insertedEntry;
                    active.add(insertedEntry);
                    // Adds 1 through a double round trip, which equals count + 1 for counts in int
                    // range.
                    count = IKVM.Runtime.ByteCodeHelper.d2i((double)count + 1.0);
                }
                else if (arc.direction == -1)
                {
                    // An ending arc removes the entry tagged on its reverse edge.
                    active.remove(arc.reverse.tag);
                    count = IKVM.Runtime.ByteCodeHelper.d2i((double)count - 1.0);
                }
            }

            // Forward and backward arcs open or close their entries and adjust the count by one,
            // as inner arcs do.
            switch (startEdge.direction)
            {
                case 1:
                    count++;
                    active.add(startEntry);
                    break;
                case 0:
                    break;
                case -1:
                    count += -1;
                    active.remove(startEntry);
                    break;
            }

            switch (endEdge.direction)
            {
                case 1:
                    active.add(endEntry);
                    count++;
                    break;
                case 0:
                    break;
                case -1:
                    count += -1;
                    active.remove(endEntry);
                    break;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the dry-run count for a network built from the system's nodes, without
    /// ComputeLayout's threshold check or rebuild; the network is cleared before returning.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double MeasureCost(ConstraintSystem system)
    {
        java.util.List list = system.Nodes();
        system.EnsureUpdated();
        FlowNetwork network = new FlowNetwork();
        network.Build(list);
        double result = (double)EstimateCost(network.GetVertices());
        network.Clear();
        return result;
    }
}
}
