/*
 * Turns layout constraints and graph structure into separation, ordering, gap and bound requests
 * on a ConstraintSolver3, with one variable per node or helper object taken from
 * GetOrCreateVariable. The Has... checks return the solver's result as a conflict flag.
 * EnforceConstraints, CheckConstraints and ResolveConstraintsAcrossGraphs pick a check for each
 * TSConstraint by its type and mark the constraint unfulfilled when that check reports a conflict.
 * Orientation 1 pairs with X and directions 0 and 2; orientation 0 pairs with Y and directions 1
 * and 3. ResolveConstraintsAcrossGraphs drives a horizontal and a vertical solver together and
 * rolls both back after each failed constraint. The remaining methods add edge, path and neighbor
 * constraints or copy solver positions back onto nodes.
 */
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
namespace com.soldetro.common
{
    public class LayoutConstraintHelper : Object
    {
        /// <summary>
        /// Returns true only for orientation 1 with direction 0 or 2, or for orientation 0 with
        /// direction 1 or 3. For example, orientation 1 with direction 3 gives false, and any other
        /// orientation value gives false for every direction.
        /// </summary>
        private static bool IsDirectionInOrientation(int orientation, int direction)
        {
            return orientation == 1 && (direction == 0 || direction == 2)
                || orientation == 0 && (direction == 1 || direction == 3);
        }

        /// <summary>
        /// Requests a separation between the variables of first and second, passed in that order,
        /// and returns TryAddSeparation's result as the conflict flag. Swapping the two objects
        /// swaps which one the solver places before the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasSpacingConflict(ConstraintSolver3 solver, TSGeometricObject first, TSGeometricObject second, double spacing)
        {
            // Widths 40 and 60 with spacing 10 give 0.5 * 100 + 10 = 60, which is half of each
            // object's width plus the spacing.
            double gap = 0.5 * (first.getLocalWidth() + second.getLocalWidth()) + spacing;
            return solver.TryAddSeparation(solver.GetOrCreateVariable(first), solver.GetOrCreateVariable(second), gap);
        }

        /// <summary>
        /// Ties every node to a single helper band variable. Each node is first separated from the
        /// band by half its width. Only when that request reports no conflict is a second
        /// separation, from the node back to the band, requested. Returns true if any node reported
        /// a conflict.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasNodeSpacingConflict(ConstraintSolver3 solver, List nodes, double distance)
        {
            bool conflict = false;
            // The key is a fresh Object, so this band variable belongs to this call's nodes alone,
            // and no other call can look it up.
            ValueWrapper band = solver.GetOrCreateVariable(new Object());
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                // A node of width 20 with distance 100 gives 10 here and -100 + 10 = -90 in the
                // second request.
                bool nodeConflict = solver.TryAddSeparation(band, solver.GetOrCreateVariable(node), node.getLocalWidth() / 2.0);
                if (!nodeConflict)
                    nodeConflict = solver.TryAddSeparation(solver.GetOrCreateVariable(node), band, -distance + node.getLocalWidth() / 2.0);
                // nodeConflict is computed before this ||, so every node still gets its requests
                // after an earlier node has conflicted, unlike the short-circuiting loops further
                // down.
                conflict = conflict || nodeConflict;
            }
            return conflict;
        }

        /// <summary>
        /// Walks the list in consecutive pairs. With alignment 0 it requests an ordering for each
        /// pair; otherwise it requests a bounded gap whose offset depends on the two widths. Lists
        /// with fewer than two nodes add nothing and return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasDirectionalConflict(ConstraintSolver3 solver, List nodes, int alignment, int orientation)
        {
            bool conflict = false;
            TSGNode current = null;
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode previous = current;
                current = (TSGNode)iterator.next();
                if ((object)previous != null)
                {
                    if (alignment == 0)
                    {
                        // The || short-circuits, so once any pair has conflicted, no more
                        // orderings or gaps are requested for the rest of the list.
                        conflict = conflict || solver.TryAddOrdering(solver.GetOrCreateVariable(previous), solver.GetOrCreateVariable(current));
                    }
                    else
                    {
                        // A previous node of width 20 and a current node of width 40 give an
                        // offset of 10, half the difference in widths.
                        double offset = 0.5 * (current.getLocalWidth() - previous.getLocalWidth());
                        // For orientation 1 with alignment 1, or orientation 0 with alignment 2,
                        // the sign flips, so the 10 above becomes -10; every other combination
                        // keeps the sign.
                        if (orientation == 1 && alignment == 1 || orientation == 0 && alignment == 2)
                            offset = -offset;
                        conflict = conflict || solver.TryAddBoundedGap(solver.GetOrCreateVariable(previous), solver.GetOrCreateVariable(current), offset);
                    }
                }
            }
            return conflict;
        }

        /// <summary>
        /// Puts each node of firstNodes on one side of a fresh divider variable and each node of
        /// secondNodes on the other side. Setting reversed swaps the argument order of every
        /// request and so swaps the sides. The short-circuiting || stops all further requests after
        /// the first conflict, including the whole second loop when the first loop has already
        /// conflicted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasSeparationConflict(ConstraintSolver3 solver, List firstNodes, List secondNodes, double spacing, bool reversed)
        {
            // The key is a new Object, so the divider is private to this call and is shared only
            // by the two lists.
            ValueWrapper divider = solver.GetOrCreateVariable(new Object());
            bool conflict = false;
            Iterator iterator = firstNodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                // Each side takes half the spacing, so both sides together keep the full spacing.
                // Width 20 with spacing 10 gives 15 here and in the second loop.
                double gap = 0.5 * (node.getLocalWidth() + spacing);
                if (!reversed)
                    conflict = conflict || solver.TryAddSeparation(solver.GetOrCreateVariable(node), divider, gap);
                else
                    conflict = conflict || solver.TryAddSeparation(divider, solver.GetOrCreateVariable(node), gap);
            }
            // In the unreversed case the divider comes first here, mirroring the first loop, where
            // each node comes first.
            iterator = secondNodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                double gap = 0.5 * (node.getLocalWidth() + spacing);
                if (!reversed)
                    conflict = conflict || solver.TryAddSeparation(divider, solver.GetOrCreateVariable(node), gap);
                else
                    conflict = conflict || solver.TryAddSeparation(solver.GetOrCreateVariable(node), divider, gap);
            }
            return conflict;
        }

        /// <summary>
        /// Separates each consecutive pair through HasSpacingConflict, passing the earlier node
        /// first, or the later node first when reversed. After the first conflict, no further pairs
        /// are requested. A list with fewer than two nodes returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasSequenceConflict(ConstraintSolver3 solver, List nodes, double spacing, bool reversed)
        {
            bool conflict = false;
            TSGNode current = null;
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode previous = current;
                current = (TSGNode)iterator.next();
                if ((object)previous != null)
                {
                    // Nodes [a, b, c] unreversed give requests (a, b) and (b, c); reversed gives
                    // (b, a) and (c, b).
                    if (!reversed)
                        conflict = conflict || HasSpacingConflict(solver, previous, current, spacing);
                    else
                        conflict = conflict || HasSpacingConflict(solver, current, previous, spacing);
                }
            }
            return conflict;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutConstraintHelper()
        {
        }

        /// <summary>
        /// Copies the solver's position for each node's variable into that node's local center X. A
        /// node met for the first time gets its variable from GetOrCreateVariable just before its
        /// position is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AlignNodeCentersX(ConstraintSolver3 solver, List nodes)
        {
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                node.setLocalCenterX(solver.GetPosition(solver.GetOrCreateVariable(node)));
            }
        }

        /// <summary>
        /// For each node, calls ComputeMaxShiftRight with the node's variable and its current local
        /// center X. Only when that result is negative does it call ComputeMaxShiftLeft with the
        /// same two arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClampNodeCenters(ConstraintSolver3 solver, List nodes)
        {
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                double shift = solver.ComputeMaxShiftRight(solver.GetOrCreateVariable(node), node.getLocalCenterX());
                if (shift < 0.0)
                {
                    solver.ComputeMaxShiftLeft(solver.GetOrCreateVariable(node), node.getLocalCenterX());
                }
            }
        }

        /// <summary>
        /// Requests an upper bound of 0.0 on the variable of each node in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ZeroNodeOffsets(ConstraintSolver3 solver, List nodes)
        {
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                TSGNode node = (TSGNode)iterator.next();
                solver.TryAddUpperBound(solver.GetOrCreateVariable(node), 0.0);
            }
        }

        /// <summary>
        /// Hands the whole pass to a BandSweepLine built from the solver, the nodes and both
        /// spacings; the sweep runs right after construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyLayoutPass(ConstraintSolver3 solver, List nodes, double firstSpacing, double secondSpacing)
        {
            BandSweepLine sweepLine = new BandSweepLine(solver, nodes, firstSpacing, secondSpacing);
            sweepLine.Sweep();
        }

        /// <summary>
        /// Visits nodes from highest to lowest degree. For each node it gathers the neighbors
        /// across incoming and outgoing edges and splits them into those at or above the node's
        /// center Y and those below it. For each non-empty group, it passes the first and last
        /// neighbor in CenterXComparer order, together with the node, to ComputeMaxGap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ArrangeNeighborsAroundNodes(ConstraintSolver3 solver, List nodes)
        {
            // Sorting ascending by degree and then reversing leaves the caller's own list in
            // descending degree order; degrees 2, 5, 3 end up as 5, 3, 2.
            NodeDegreeComparer degreeComparer = new NodeDegreeComparer();
            TSSort.sort(nodes, degreeComparer);
            Collections.reverse(nodes);
            CenterXComparer centerComparer = new CenterXComparer();
            Iterator nodeIterator = nodes.iterator();
            while (nodeIterator.hasNext())
            {
                TSGNode node = (TSGNode)nodeIterator.next();
                NodeList above = new NodeList();
                NodeList below = new NodeList();
                Iterator edgeIterator = node.inEdges().iterator();
                TSEdge edge;
                TSGNode neighbor;
                while (edgeIterator.hasNext())
                {
                    edge = (TSEdge)edgeIterator.next();
                    neighbor = (TSGNode)edge.getSourceNode();
                    // Self-loops are skipped, so a node never counts as its own neighbor. A
                    // neighbor joined by several edges is added once for each edge.
                    if ((object)neighbor != (object)node)
                    {
                        // An equal center Y counts as above, so a neighbor level with the node
                        // joins the above group.
                        if (neighbor.getCenterY() <= node.getCenterY())
                            ((List)above).add(neighbor);
                        else
                            ((List)below).add(neighbor);
                    }
                }
                edgeIterator = node.outEdges().iterator();
                while (edgeIterator.hasNext())
                {
                    edge = (TSEdge)edgeIterator.next();
                    neighbor = (TSGNode)edge.getTargetNode();
                    if ((object)neighbor != (object)node)
                    {
                        if (neighbor.getCenterY() <= node.getCenterY())
                            ((List)above).add(neighbor);
                        else
                            ((List)below).add(neighbor);
                    }
                }
                TSGNode first;
                TSGNode last;
                // A group holding one neighbor passes that neighbor as both first and last.
                if (((List)above).size() > 0)
                {
                    TSSort.sort((List)above, centerComparer);
                    first = (TSGNode)((List)above).get(0);
                    last = (TSGNode)((List)above).get(((List)above).size() - 1);
                    solver.ComputeMaxGap(solver.GetOrCreateVariable(first), solver.GetOrCreateVariable(node), solver.GetOrCreateVariable(last));
                }
                if (((List)below).size() > 0)
                {
                    TSSort.sort((List)below, centerComparer);
                    first = (TSGNode)((List)below).get(0);
                    last = (TSGNode)((List)below).get(((List)below).size() - 1);
                    solver.ComputeMaxGap(solver.GetOrCreateVariable(first), solver.GetOrCreateVariable(node), solver.GetOrCreateVariable(last));
                }
            }
        }

        /// <summary>
        /// When sortByDegree is set, sorts the caller's edge list in place with EdgeDegreeComparer,
        /// so edges with the smallest lower-endpoint degree come first. It then calls ComputeMinGap
        /// with each edge's source variable first and its target variable second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyEdgeConstraints(ConstraintSolver3 solver, List edges, bool sortByDegree)
        {
            if (sortByDegree)
            {
                EdgeDegreeComparer comparer = new EdgeDegreeComparer();
                TSSort.sort(edges, comparer);
            }
            Iterator iterator = edges.iterator();
            while (iterator.hasNext())
            {
                TSGEdge edge = (TSGEdge)iterator.next();
                TSGNode source = (TSGNode)edge.getSourceNode();
                TSGNode target = (TSGNode)edge.getTargetNode();
                ValueWrapper sourceVariable = solver.GetOrCreateVariable(source);
                ValueWrapper targetVariable = solver.GetOrCreateVariable(target);
                solver.ComputeMinGap(sourceVariable, targetVariable);
            }
        }

        /// <summary>
        /// Chains each edge's path nodes, passing the node further along the path first in every
        /// call. That covers the first path node back to the source, each consecutive pair of path
        /// nodes, and the target back to the last path node. An edge with an empty path list gets
        /// no call at all, not even one between its source and target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ConnectEdgePathNodes(ConstraintSolver3 solver, List edges)
        {
            Iterator edgeIterator = edges.iterator();
            while (edgeIterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)edgeIterator.next();
                List pathNodes = edge.pathNodes();
                TSGNode current = null;
                Iterator pathIterator = pathNodes.iterator();
                TSGNode previous;
                ValueWrapper previousVariable, currentVariable;
                while (pathIterator.hasNext())
                {
                    previous = current;
                    current = (TSGNode)pathIterator.next();
                    if ((object)previous != null)
                    {
                        previousVariable = solver.GetOrCreateVariable(previous);
                        currentVariable = solver.GetOrCreateVariable(current);
                        solver.ComputeMinGap(currentVariable, previousVariable);
                    }
                }
                ValueWrapper endVariable;
                // A path [a, b] gives the calls (b, a), then (a, source), then (target, b).
                if (pathNodes.size() > 0)
                {
                    previous = (TSGNode)edge.getSourceNode();
                    current = (TSGNode)pathNodes.get(0);
                    endVariable = solver.GetOrCreateVariable(previous);
                    previousVariable = solver.GetOrCreateVariable(current);
                    solver.ComputeMinGap(previousVariable, endVariable);
                }
                if (pathNodes.size() > 0)
                {
                    previous = (TSGNode)pathNodes.get(pathNodes.size() - 1);
                    current = (TSGNode)edge.getTargetNode();
                    endVariable = solver.GetOrCreateVariable(previous);
                    previousVariable = solver.GetOrCreateVariable(current);
                    solver.ComputeMinGap(previousVariable, endVariable);
                }
            }
        }

        /// <summary>
        /// Requests spacing between each edge's source and target through HasSpacingConflict,
        /// passing the target first when reversed is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyEdgeSpacing(ConstraintSolver3 solver, List edges, double spacing, bool reversed)
        {
            Iterator iterator = edges.iterator();
            while (iterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)iterator.next();
                TSGNode source = (TSGNode)edge.getSourceNode();
                TSGNode target = (TSGNode)edge.getTargetNode();
                if (reversed)
                    HasSpacingConflict(solver, target, source, spacing);
                else
                    HasSpacingConflict(solver, source, target, spacing);
            }
        }

        /// <summary>
        /// Applies every constraint held by the manager to one solver for the given orientation,
        /// and marks unfulfilled each constraint whose check reports a conflict. It never marks a
        /// constraint fulfilled, and a null manager does nothing. Any constraint type not listed
        /// here, group constraints included, counts as violated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnforceConstraints(ConstraintSolver3 solver, TSConstraintManager constraintManager, int orientation)
        {
            if (constraintManager != null)
            {
                Iterator iterator = constraintManager.getConstraints().iterator();
                while (iterator.hasNext())
                {
                    TSConstraint constraint = (TSConstraint)iterator.next();
                    bool violated = false;
                    if (constraint is TSPointFixedRegionConstraint)
                    {
                        TSPointFixedRegionConstraint pointConstraint = (TSPointFixedRegionConstraint)constraint;
                        TSDNode node = (TSDNode)pointConstraint.getNode();
                        // With orientation 1 the node's variable is fixed at the constraint's X;
                        // with any other orientation it is fixed at the constraint's Y.
                        if (orientation == 1)
                            violated = solver.TryAddFixedBound(solver.GetOrCreateVariable(node), pointConstraint.getX());
                        else
                            violated = solver.TryAddFixedBound(solver.GetOrCreateVariable(node), pointConstraint.getY());
                    }
                    else if (constraint is TSAlignmentConstraint)
                    {
                        TSAlignmentConstraint alignmentConstraint = (TSAlignmentConstraint)constraint;
                        // An alignment constraint is checked only when its own orientation differs
                        // from the solver's. When the two orientations match, the constraint's
                        // flag is left as it was.
                        if (alignmentConstraint.getOrientation() != orientation)
                            violated = HasDirectionalConflict(solver, alignmentConstraint.getNodeList(), alignmentConstraint.getAlignment(), alignmentConstraint.getOrientation());
                    }
                    else if (constraint is TSBandFloatingRegionConstraint)
                    {
                        TSBandFloatingRegionConstraint bandConstraint = (TSBandFloatingRegionConstraint)constraint;
                        if (bandConstraint.getOrientation() != orientation)
                            violated = HasNodeSpacingConflict(solver, bandConstraint.getNodeList(), bandConstraint.getDistance());
                    }
                    else if (constraint is TSSeparationConstraint)
                    {
                        TSSeparationConstraint separationConstraint = (TSSeparationConstraint)constraint;
                        int direction = separationConstraint.getDirection();
                        // A separation is handled only for directions that belong to this
                        // orientation. Direction 2 or 3 swaps the sides, so orientation 1 with
                        // direction 2 runs reversed and with direction 0 does not.
                        if (IsDirectionInOrientation(orientation, direction))
                        {
                            bool reversed = !(direction == 0 || direction == 1);
                            violated = HasSeparationConflict(solver, separationConstraint.getFirstNodeList(), separationConstraint.getSecondNodeList(), separationConstraint.getSpacing(), reversed);
                        }
                    }
                    else if (constraint is TSSequenceConstraint)
                    {
                        TSSequenceConstraint sequenceConstraint = (TSSequenceConstraint)constraint;
                        int direction = sequenceConstraint.getDirection();
                        if (IsDirectionInOrientation(orientation, direction))
                        {
                            bool reversed = !(direction == 0 || direction == 1);
                            violated = HasSequenceConflict(solver, sequenceConstraint.getNodeList(), sequenceConstraint.getSpacing(), reversed);
                        }
                    }
                    else
                        violated = true;
                    // Only a conflict changes the flag, and it can only be cleared here.
                    if (violated)
                        constraint.setFulfilled(false);
                }
            }
        }

        /// <summary>
        /// Rechecks only the constraints still marked fulfilled, in the same way as
        /// EnforceConstraints, but it also handles closed and open group constraints. Returns true
        /// if any of them now conflicts. groupBounds must hold a BoundingBox for every such group
        /// constraint, because its entry is dereferenced directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckConstraints(ConstraintSolver3 solver, TSConstraintManager constraintManager, int orientation, Map groupBounds)
        {
            bool anyViolated = false;
            if (constraintManager != null)
            {
                Iterator iterator = constraintManager.getConstraints().iterator();
                while (iterator.hasNext())
                {
                    TSConstraint constraint = (TSConstraint)iterator.next();
                    bool violated = false;
                    // Constraints already marked unfulfilled are skipped and do not count toward
                    // the result.
                    if (constraint.isFulfilled())
                    {
                        if (constraint is TSPointFixedRegionConstraint)
                        {
                            TSPointFixedRegionConstraint pointConstraint = (TSPointFixedRegionConstraint)constraint;
                            TSDNode node = (TSDNode)pointConstraint.getNode();
                            if (orientation == 1)
                                violated = solver.TryAddFixedBound(solver.GetOrCreateVariable(node), pointConstraint.getX());
                            else
                                violated = solver.TryAddFixedBound(solver.GetOrCreateVariable(node), pointConstraint.getY());
                        }
                        else if (constraint is TSAlignmentConstraint)
                        {
                            TSAlignmentConstraint alignmentConstraint = (TSAlignmentConstraint)constraint;
                            if (alignmentConstraint.getOrientation() != orientation)
                                violated = HasDirectionalConflict(solver, alignmentConstraint.getNodeList(), alignmentConstraint.getAlignment(), alignmentConstraint.getOrientation());
                        }
                        else if (constraint is TSBandFloatingRegionConstraint)
                        {
                            TSBandFloatingRegionConstraint bandConstraint = (TSBandFloatingRegionConstraint)constraint;
                            if (bandConstraint.getOrientation() != orientation)
                                violated = HasNodeSpacingConflict(solver, bandConstraint.getNodeList(), bandConstraint.getDistance());
                        }
                        else if (constraint is TSClosedGroupConstraint || constraint is TSOpenGroupConstraint)
                        {
                            TSNodeListConstraint groupConstraint = (TSNodeListConstraint)constraint;
                            BoundingBox bounds = (BoundingBox)groupBounds.get(constraint);
                            // The band distance is twice the group's top value, so a top of 30
                            // gives 60.
                            violated = HasNodeSpacingConflict(solver, groupConstraint.getNodeList(), 2.0 * bounds.GetTop());
                        }
                        else if (constraint is TSSeparationConstraint)
                        {
                            TSSeparationConstraint separationConstraint = (TSSeparationConstraint)constraint;
                            int direction = separationConstraint.getDirection();
                            if (IsDirectionInOrientation(orientation, direction))
                            {
                                bool reversed = !(direction == 0 || direction == 1);
                                violated = HasSeparationConflict(solver, separationConstraint.getFirstNodeList(), separationConstraint.getSecondNodeList(), separationConstraint.getSpacing(), reversed);
                            }
                        }
                        else if (constraint is TSSequenceConstraint)
                        {
                            TSSequenceConstraint sequenceConstraint = (TSSequenceConstraint)constraint;
                            int direction = sequenceConstraint.getDirection();
                            if (IsDirectionInOrientation(orientation, direction))
                            {
                                bool reversed = !(direction == 0 || direction == 1);
                                violated = HasSequenceConflict(solver, sequenceConstraint.getNodeList(), sequenceConstraint.getSpacing(), reversed);
                            }
                        }
                        else
                            violated = true;
                        if (violated)
                            constraint.setFulfilled(false);
                        // Unknown constraint types also set violated, so a single one still marked
                        // fulfilled makes the method return true.
                        anyViolated = anyViolated || violated;
                    }
                }
            }
            return anyViolated;
        }

        /// <summary>
        /// Applies each constraint, whatever its fulfilled flag, to both a horizontal and a
        /// vertical solver. Horizontal checks use the orientation-1 rules directly. Each check
        /// against the vertical solver runs between two TransposeAll calls on a NodeTransposer
        /// built over the nodes involved. Point and group constraints go to both solvers, the other
        /// types go to one solver chosen by orientation or direction, and unknown types count as
        /// violated in both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResolveConstraintsAcrossGraphs(ConstraintSolver3 horizontalSolver, ConstraintSolver3 verticalSolver, TSConstraintManager constraintManager, Map groupBounds)
        {
            if (constraintManager != null)
            {
                Iterator iterator = constraintManager.getConstraints().iterator();
                while (iterator.hasNext())
                {
                    TSConstraint constraint = (TSConstraint)iterator.next();
                    bool horizontalViolated = false;
                    bool verticalViolated = false;
                    // A checkpoint is begun before each constraint; when that constraint fails, the
                    // graph is rolled back, the checkpoint ended and the copied node maps are
                    // restored, so the constraint's additions are undone.
                    horizontalSolver.GetGraph().BeginCheckpoint();
                    verticalSolver.GetGraph().BeginCheckpoint();
                    // The maps are copied into new TSHashMap instances before anything is added,
                    // so later additions leave these snapshots as they were.
                    TSHashMap horizontalNodeMap = new TSHashMap(horizontalSolver.GetNodeMap());
                    TSHashMap verticalNodeMap = new TSHashMap(verticalSolver.GetNodeMap());
                    NodeTransposer transposer;
                    if (constraint is TSPointFixedRegionConstraint)
                    {
                        TSPointFixedRegionConstraint pointConstraint = (TSPointFixedRegionConstraint)constraint;
                        TSDNode node = (TSDNode)pointConstraint.getNode();
                        horizontalViolated = horizontalSolver.TryAddFixedBound(horizontalSolver.GetOrCreateVariable(node), pointConstraint.getX());
                        // The point is fixed in both solvers: X in the horizontal one and Y in the
                        // vertical one.
                        verticalViolated = verticalSolver.TryAddFixedBound(verticalSolver.GetOrCreateVariable(node), pointConstraint.getY());
                    }
                    else if (constraint is TSAlignmentConstraint)
                    {
                        TSAlignmentConstraint alignmentConstraint = (TSAlignmentConstraint)constraint;
                        // An alignment constraint with orientation 1 goes to the vertical solver,
                        // and any other orientation goes to the horizontal one. Band constraints
                        // below split the same way.
                        if (alignmentConstraint.getOrientation() != 1)
                        {
                            horizontalViolated = HasDirectionalConflict(horizontalSolver, alignmentConstraint.getNodeList(), alignmentConstraint.getAlignment(), alignmentConstraint.getOrientation());
                        }
                        else
                        {
                            // The same transposer calls TransposeAll once before and once after
                            // the vertical check on the same node list.
                            transposer = new NodeTransposer(alignmentConstraint.getNodeList());
                            transposer.TransposeAll();
                            verticalViolated = HasDirectionalConflict(verticalSolver, alignmentConstraint.getNodeList(), alignmentConstraint.getAlignment(), alignmentConstraint.getOrientation());
                            transposer.TransposeAll();
                        }
                    }
                    else if (constraint is TSBandFloatingRegionConstraint)
                    {
                        TSBandFloatingRegionConstraint bandConstraint = (TSBandFloatingRegionConstraint)constraint;
                        if (bandConstraint.getOrientation() != 1)
                        {
                            horizontalViolated = HasNodeSpacingConflict(horizontalSolver, bandConstraint.getNodeList(), bandConstraint.getDistance());
                        }
                        else
                        {
                            transposer = new NodeTransposer(bandConstraint.getNodeList());
                            transposer.TransposeAll();
                            verticalViolated = HasNodeSpacingConflict(verticalSolver, bandConstraint.getNodeList(), bandConstraint.getDistance());
                            transposer.TransposeAll();
                        }
                    }
                    else if (constraint is TSClosedGroupConstraint || constraint is TSOpenGroupConstraint)
                    {
                        TSNodeListConstraint groupConstraint = (TSNodeListConstraint)constraint;
                        BoundingBox bounds = (BoundingBox)groupBounds.get(constraint);
                        horizontalViolated = HasNodeSpacingConflict(horizontalSolver, groupConstraint.getNodeList(), 2.0 * bounds.GetTop());
                        transposer = new NodeTransposer(groupConstraint.getNodeList());
                        transposer.TransposeAll();
                        verticalViolated = HasNodeSpacingConflict(verticalSolver, groupConstraint.getNodeList(), 2.0 * bounds.GetTop());
                        transposer.TransposeAll();
                    }
                    else if (constraint is TSSeparationConstraint)
                    {
                        TSSeparationConstraint separationConstraint = (TSSeparationConstraint)constraint;
                        // Both node lists are combined so that the single transposer covers every
                        // node the separation touches.
                        TSArrayList allNodes = new TSArrayList();
                        ((List)allNodes).addAll(separationConstraint.getFirstNodeList());
                        ((List)allNodes).addAll(separationConstraint.getSecondNodeList());
                        int direction = separationConstraint.getDirection();
                        // Directions 0 and 2 go to the horizontal solver, reversed unless the
                        // direction is 0. Every other direction goes to the vertical solver,
                        // reversed unless it is 1, so direction 3 runs reversed and direction 1
                        // does not.
                        if (IsDirectionInOrientation(1, direction))
                        {
                            bool reversed = direction != 0;
                            horizontalViolated = HasSeparationConflict(horizontalSolver, separationConstraint.getFirstNodeList(), separationConstraint.getSecondNodeList(), separationConstraint.getSpacing(), reversed);
                        }
                        else
                        {
                            transposer = new NodeTransposer(allNodes);
                            transposer.TransposeAll();
                            bool reversed = direction != 1;
                            verticalViolated = HasSeparationConflict(verticalSolver, separationConstraint.getFirstNodeList(), separationConstraint.getSecondNodeList(), separationConstraint.getSpacing(), reversed);
                            transposer.TransposeAll();
                        }
                    }
                    else if (constraint is TSSequenceConstraint)
                    {
                        TSSequenceConstraint sequenceConstraint = (TSSequenceConstraint)constraint;
                        int direction = sequenceConstraint.getDirection();
                        // Directions 0 and 2 go to the horizontal solver and all others to the
                        // vertical one. In both cases any direction other than 0 or 1 reverses the
                        // order.
                        if (IsDirectionInOrientation(1, direction))
                        {
                            bool reversed = !(direction == 0 || direction == 1);
                            horizontalViolated = HasSequenceConflict(horizontalSolver, sequenceConstraint.getNodeList(), sequenceConstraint.getSpacing(), reversed);
                        }
                        else
                        {
                            transposer = new NodeTransposer(sequenceConstraint.getNodeList());
                            transposer.TransposeAll();
                            bool reversed = !(direction == 0 || direction == 1);
                            verticalViolated = HasSequenceConflict(verticalSolver, sequenceConstraint.getNodeList(), sequenceConstraint.getSpacing(), reversed);
                            transposer.TransposeAll();
                        }
                    }
                    else
                    {
                        // An unknown constraint type fails in both solvers, so both roll back to
                        // their checkpoints.
                        verticalViolated = true;
                        horizontalViolated = true;
                    }
                    // A conflict in either solver undoes both. The vertical solver is restored
                    // first and then the horizontal one, each through rollback, checkpoint end and
                    // node-map restore.
                    if (verticalViolated || horizontalViolated)
                    {
                        constraint.setFulfilled(false);
                        verticalSolver.GetGraph().Rollback();
                        verticalSolver.GetGraph().EndCheckpoint();
                        verticalSolver.SetNodeMap(verticalNodeMap);
                        horizontalSolver.GetGraph().Rollback();
                        horizontalSolver.GetGraph().EndCheckpoint();
                        horizontalSolver.SetNodeMap(horizontalNodeMap);
                    }
                }
            }
        }
    }
}
