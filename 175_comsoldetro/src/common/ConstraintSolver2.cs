/*
 * Turns the layout's constraints into compaction items and reports which ones could be honored.
 * Solve reads a LayoutOptions3 input, resets its state and puts every node in a group of its own.
 * It then passes each constraint still marked fulfilled to AddConstraint, which dispatches by
 * runtime type. Each handler builds an item, feeds it to the shared NodeGroupReducer and keeps it
 * only when ApplyChanges succeeds, recording which constraint the item came from; on failure it
 * marks the constraint unfulfilled and clears allFulfilled. Alignments also run inside a
 * PathFinder change set and merge node groups; the output carries the kept items, the flag and the
 * item-to-constraint map.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
namespace com.soldetro.common
{
    public class ConstraintSolver2 : GraphOwnerBase
    {
        /// <summary>
        /// Direction codes compared with getDirection() and with options.GetDimensions(); in
        /// AddSeparation and AddSequence, up and right keep the constraint's order and down and
        /// left reverse it.
        /// </summary>
        private const int DirectionUp = 0;

        private const int DirectionRight = 1;

        private const int DirectionDown = 2;

        private const int DirectionLeft = 3;

        /// <summary>
        /// Orientation codes compared with getOrientation(); IsAlignmentFeasible measures width for
        /// horizontal and height for vertical.
        /// </summary>
        private const int OrientationHorizontal = 0;

        private const int OrientationVertical = 1;

        /// <summary>
        /// Input of the current Solve call; its GetValue(node) is the rank AddGroup buckets by and
        /// the key NodeRankAdapter returns.
        /// </summary>
        private LayoutOptions3 options;

        /// <summary>
        /// Shared by all handlers: each calls ProcessItem and then ApplyChanges, whose result
        /// decides whether the constraint is kept.
        /// </summary>
        private NodeGroupReducer reducer;

        /// <summary>
        /// Accepted items in the order their constraints were processed; becomes the output's
        /// items.
        /// </summary>
        private java.util.List compactions;

        /// <summary>
        /// Maps each node to the list of nodes aligned with it; element 0 is the group head, and
        /// after MergeGroups all members map to the same list.
        /// </summary>
        private java.util.Map nodeGroups;

        /// <summary>
        /// Set true in Solve and false by any handler that rejects a constraint; output as the
        /// enabled flag.
        /// </summary>
        private bool allFulfilled;

        /// <summary>
        /// Feasibility checker used only for alignments, sized by node count; AddAlignment brackets
        /// its use with BeginChanges and CommitChanges.
        /// </summary>
        private PathFinder pathFinder;

        /// <summary>
        /// Maps each accepted item back to the constraint that produced it.
        /// </summary>
        private java.util.Map constraintByItem;

        /// <summary>
        /// Static accessor through which NodeRankAdapter reads the solver's options.
        /// </summary>
        internal static LayoutOptions3 GetGraphInfo(ConstraintSolver2 solver)
        {
            return solver.options;
        }

        /// <summary>
        /// Acts only when the alignment's orientation matches the layout direction; any other
        /// alignment is left alone and keeps its fulfilled state.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddAlignment(TSAlignmentConstraint l)
        {
            if (IsAlignedWithLayout((TSHasOrientationConstraint)l))
            {
                // Starts a path-finder change set; both rejection branches call RollbackChanges
                // before the CommitChanges that ends every path.
                pathFinder.BeginChanges();
                bool feasible = IsAlignmentFeasible(l);
                if (feasible)
                {
                    // Only one node per existing group goes into the sequence, so nodes aligned by
                    // an earlier constraint reach the reducer once. Example: nodes a, b, c with a
                    // and b already grouped as [a, b] see heads a, a, c, giving representatives
                    // [a, c] and groups [[a, b], [c]].
                    NodeList representatives = new NodeList();
                    NodeSet seenGroups = new NodeSet(l.getNodeList().size());
                    NodeList groups = new NodeList();
                    java.util.Iterator nodeIterator = l.getNodeList().iterator();
                    while (nodeIterator.hasNext())
                    {
                        TSNode node = (TSNode)nodeIterator.next();
                        java.util.List group = (java.util.List)nodeGroups.@get(node);
                        TSNode groupHead = (TSNode)group.@get(0);
                        if (seenGroups.@add(groupHead))
                        {
                            representatives.@add(node);
                            groups.@add(group);
                        }
                    }
                    NodeSequence sequence = new NodeSequence();
                    sequence.SetNodes(representatives);
                    sequence.SetIndex(l.getAlignment());
                    reducer.ProcessItem(sequence);
                    // On success the groups are merged, so later alignments treat all these nodes
                    // as one group.
                    if (reducer.ApplyChanges())
                    {
                        compactions.@add(sequence);
                        constraintByItem.put(sequence, l);
                        MergeGroups(groups);
                    }
                    else
                    {
                        l.setFulfilled(false);
                        pathFinder.RollbackChanges();
                        allFulfilled = false;
                    }
                }
                else
                {
                    l.setFulfilled(false);
                    pathFinder.RollbackChanges();
                    allFulfilled = false;
                }
                pathFinder.CommitChanges();
            }
        }

        /// <summary>
        /// In a horizontal layout, left and right count as aligned with the layout, otherwise up
        /// and down; separations and sequences are processed only when this returns false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsAlignedWithLayout(TSHasDirectionConstraint l)
        {
            if (IsHorizontalLayout())
                return l.getDirection() == DirectionLeft || l.getDirection() == DirectionRight;
            return l.getDirection() == DirectionUp || l.getDirection() == DirectionDown;
        }

        /// <summary>
        /// Horizontal orientation matches a horizontal layout and vertical a vertical one;
        /// alignments and band floating regions act only when this returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsAlignedWithLayout(TSHasOrientationConstraint l)
        {
            if (IsHorizontalLayout())
                return l.getOrientation() == OrientationHorizontal;
            return l.getOrientation() == OrientationVertical;
        }

        /// <summary>
        /// Splits a group constraint into one FlaggedList per rank, each flagged with closed, and
        /// hands them to the reducer; on acceptance the whole group is recorded as one item. Groups
        /// are processed whatever the layout direction.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddGroup(TSNodeListConstraint l, bool closed)
        {
            FlaggedList group = new FlaggedList();
            group.SetEntries(l.getNodeList());
            group.SetFlagged(closed);
            // Buckets nodes by options.GetValue(node) while tracking the rank range. Example: a
            // and b at rank 2 and c at rank 3 give {2: [a, b], 3: [c]}, min 2 and max 3.
            TSHashMap nodesByRank = new TSHashMap();
            int minRank = int.MaxValue;
            int maxRank = int.MinValue;
            java.util.Iterator nodeIterator = group.GetEntries().iterator();
            while (nodeIterator.hasNext())
            {
                TSNode node = (TSNode)nodeIterator.next();
                java.lang.Integer rank = new java.lang.Integer(options.GetValue(node));
                java.util.List rankNodes = (java.util.List)nodesByRank.@get(rank);
                minRank = java.lang.Math.min(minRank, options.GetValue(node));
                maxRank = java.lang.Math.max(maxRank, options.GetValue(node));
                if (rankNodes == null)
                {
                    rankNodes = new NodeList();
                    nodesByRank.put(rank, rankNodes);
                }
                rankNodes.@add(node);
            }
            // With an empty node list minRank stays int.MaxValue and maxRank int.MinValue, so no
            // rank list is processed before ApplyChanges.
            for (int rankIndex = minRank; rankIndex <= maxRank; rankIndex++)
            {
                java.util.List rankNodes = (java.util.List)nodesByRank.@get(new java.lang.Integer(rankIndex));
                FlaggedList rankGroup = new FlaggedList();
                rankGroup.SetEntries(rankNodes);
                rankGroup.SetFlagged(closed);
                reducer.ProcessItem(rankGroup);
            }
            // The reducer saw per-rank lists, but the unsplit group is what gets recorded and
            // mapped to the constraint.
            if (reducer.ApplyChanges())
            {
                compactions.@add(group);
                constraintByItem.put(group, l);
            }
            else
            {
                l.setFulfilled(false);
                allFulfilled = false;
            }
        }

        /// <summary>
        /// Handles separations only across the layout direction. Up or right puts the first node
        /// list on the left side of the slot and the second on the right, down or left swaps them,
        /// and the spacing becomes the slot position.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSeparation(TSSeparationConstraint l)
        {
            if (!IsAlignedWithLayout((TSHasDirectionConstraint)l))
            {
                java.util.List leftNodes;
                java.util.List rightNodes;
                if (l.getDirection() == DirectionUp || l.getDirection() == DirectionRight)
                {
                    leftNodes = l.getFirstNodeList();
                    rightNodes = l.getSecondNodeList();
                }
                else
                {
                    leftNodes = l.getSecondNodeList();
                    rightNodes = l.getFirstNodeList();
                }
                NodeSlot slot = new NodeSlot();
                slot.SetLeftNodes(leftNodes);
                slot.SetRightNodes(rightNodes);
                slot.SetPosition(l.getSpacing());
                reducer.ProcessItem(slot);
                if (reducer.ApplyChanges())
                {
                    compactions.@add(slot);
                    constraintByItem.put(slot, l);
                }
                else
                {
                    l.setFulfilled(false);
                    allFulfilled = false;
                }
            }
        }

        /// <summary>
        /// Handles sequences only across the layout direction. For down or left the list is
        /// reversed, so a down sequence [a, b, c] reaches the reducer as [c, b, a]; the spacing
        /// becomes the weight.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSequence(TSSequenceConstraint l)
        {
            if (!IsAlignedWithLayout((TSHasDirectionConstraint)l))
            {
                WeightedNodeList sequence = new WeightedNodeList();
                NodeList nodes = new NodeList((java.util.Collection)l.getNodeList());
                if (l.getDirection() == DirectionDown || l.getDirection() == DirectionLeft)
                    java.util.Collections.reverse(nodes);
                sequence.SetNodes(nodes);
                sequence.SetWeight(l.getSpacing());
                reducer.ProcessItem(sequence);
                if (reducer.ApplyChanges())
                {
                    compactions.@add(sequence);
                    constraintByItem.put(sequence, l);
                }
                else
                {
                    l.setFulfilled(false);
                    allFulfilled = false;
                }
            }
        }

        /// <summary>
        /// Routes a constraint to its handler by runtime type; a type matching no branch is ignored
        /// and stays fulfilled.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddConstraint(object l)
        {
            if (l is TSAlignmentConstraint)
                AddAlignment((TSAlignmentConstraint)l);
            else if (l is TSClosedGroupConstraint)
                AddGroup((TSNodeListConstraint)l, true);
            else if (l is TSOpenGroupConstraint)
                AddGroup((TSNodeListConstraint)l, false);
            else if (l is TSSequenceConstraint)
                AddSequence((TSSequenceConstraint)l);
            else if (l is TSSeparationConstraint)
            {
                AddSeparation((TSSeparationConstraint)l);
            }
            else if (l is TSBandFloatingRegionConstraint)
            {
                // A band floating region aligned with the layout is only marked unfulfilled: no
                // item is added and allFulfilled is not changed.
                TSBandFloatingRegionConstraint regionConstraint = (TSBandFloatingRegionConstraint)l;
                if (IsAlignedWithLayout((TSHasOrientationConstraint)regionConstraint))
                    regionConstraint.setFulfilled(false);
            }
        }

        /// <summary>
        /// Appends every node of the second and later groups to the first, repoints each node's map
        /// entry to it and empties the source list, so the first group's head stays head. Example:
        /// [[a, b], [c]] yields [a, b, c] with c mapped to it and [c] cleared; an empty list does
        /// nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MergeGroups(java.util.List l)
        {
            if (!l.isEmpty())
            {
                java.util.Iterator groupIterator = l.iterator();
                java.util.List target = (java.util.List)groupIterator.next();
                while (groupIterator.hasNext())
                {
                    java.util.List group = (java.util.List)groupIterator.next();
                    java.util.Iterator nodeIterator = group.iterator();
                    while (nodeIterator.hasNext())
                    {
                        TSNode node = (TSNode)nodeIterator.next();
                        target.@add(node);
                        nodeGroups.put(node, target);
                    }
                    group.clear();
                }
            }
        }

        /// <summary>
        /// Checks every node against one fresh anchor object, asking the path finder about offsets
        /// in both directions between anchor and node, and stops at the first failure; an empty
        /// node list counts as feasible.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsAlignmentFeasible(TSAlignmentConstraint l)
        {
            object anchor = new object();
            bool failed = false;
            java.util.Iterator nodeIterator = l.getNodeList().iterator();
            while (nodeIterator.hasNext() && !failed)
            {
                TSDNode node = (TSDNode)nodeIterator.next();
                double size = node.getLocalWidth();
                if (l.getOrientation() == OrientationVertical)
                    size = node.getLocalHeight();
                // Alignment 0 asks for offset 0 both ways; the second branch asks +size/2 from
                // anchor to node and -size/2 back, and the last branch uses the opposite signs.
                // Example: horizontal, alignment 1, width 40 checks (anchor, node, 20) and (node,
                // anchor, -20).
                if (l.getAlignment() == 0)
                    failed = !(pathFinder.IsFeasible(anchor, node, 0.0) && pathFinder.IsFeasible(node, anchor, 0.0));
                else if ((l.getOrientation() == OrientationVertical && l.getAlignment() == 2) || (l.getOrientation() == OrientationHorizontal && l.getAlignment() == 1))
                    failed = !(pathFinder.IsFeasible(anchor, node, size / 2.0D) && pathFinder.IsFeasible(node, anchor, -(size / 2.0D)));
                else
                    failed = !(pathFinder.IsFeasible(anchor, node, -(size / 2.0D)) && pathFinder.IsFeasible(node, anchor, size / 2.0D));
            }
            return !failed;
        }

        /// <summary>
        /// Gives every node a single-element group, so AddAlignment finds a group for each graph
        /// node and each node starts as its own head.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitNodeGroups()
        {
            nodeGroups = new TSHashMap(GetGraph().numberOfNodes());
            java.util.Iterator nodeIterator = GetGraph().nodes().iterator();
            while (nodeIterator.hasNext())
            {
                TSNode node = (TSNode)nodeIterator.next();
                NodeList group = new NodeList();
                group.@add(node);
                nodeGroups.put(node, group);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsHorizontalLayout()
        {
            // Horizontal when GetDimensions equals the right or left direction code.
            return options.GetDimensions() == DirectionRight || options.GetDimensions() == DirectionLeft;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConstraintSolver2()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Rebuilds all per-run state before the constraint loop, so each call starts with fresh
        /// groups, items and path finder; constraints already marked unfulfilled are skipped.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Solve()
        {
            options = (LayoutOptions3)GetInput();
            allFulfilled = true;
            compactions = new NodeList();
            constraintByItem = new TSHashMap();
            reducer = new NodeRankAdapter(this);
            pathFinder = new PathFinder(options.GetGraph().numberOfNodes());
            InitNodeGroups();
            java.util.Iterator constraintIterator = options.GetLabels().iterator();
            while (constraintIterator.hasNext())
            {
                TSConstraint constraint = (TSConstraint)constraintIterator.next();
                if (constraint.isFulfilled())
                    AddConstraint(constraint);
            }
            ConfigurableOptions result = new ConfigurableOptions();
            result.SetItems(compactions);
            result.SetEnabled(allFulfilled);
            result.SetOptions(constraintByItem);
            SetOutput(result);
        }
    }
}
