namespace com.soldetro.common {

    using com.soldetro.drawing;
    using com.soldetro.drawing.geometry;
    using com.soldetro.util;

    /// <summary>
    /// A simple horizontal edge label placement algorithm.
    /// </summary>
    public class EdgeLabelArranger : java.lang.Object {
        /// <summary>
        /// The constraint system in which the edges reside. </summary>
        private ConstraintSystem constraints;

        /// <summary>
        /// The edge chains to lay out. </summary>
        private java.util.List chains;

        /// <summary>
        /// A map from segments to their chains. </summary>
        private java.util.Map chainBySegment;
        /// <summary>
        /// A map from endpoints to their nodes. </summary>
        private java.util.Map nodeByEndpoint;

        /// <summary>
        /// Every channel group. </summary>
        private java.util.List groups;

        /// <summary>
        /// Labels that need tight bounds. </summary>
        private java.util.List tightLabels;
        /// <summary>
        /// Horizontal space left between two labels stacked on the same slot; subtracted from the
        /// slot's free offset after each label.
        /// </summary>
        private const double LabelGap = 10d;
        private const double Tolerance = 0.001;
        private const double Weight = 0.1;

        /// <summary>
        /// Lays out the labels of all edges in the given graphs.
        /// </summary>
        /// <param name="l"> The constraint system in which the nodes and edges reside. </param>
        /// <param name="s"> The graphs of the edges to lay out. </param>
        /// <returns> All of the labels that need tight label bounds. </returns>
        public virtual java.util.List Arrange(ConstraintSystem l, java.util.Set s) {
            // The steps run in a fixed order: chains must exist before they are oriented, oriented
            // before they are sorted into groups, and grouped before slots are chosen.
            this.Initialize(l, s);
            this.NormalizeDirections();
            this.GroupChains();
            for (java.util.Iterator it = this.groups.iterator(); it.hasNext(); ) {
                this.ArrangeGroup((ChannelGroup) it.next());
            }

            // Labels are placed only after every group has chosen its slots, so placement reads
            // the final primary index and offsets.
            this.ArrangeLabelChains();
            return this.tightLabels;
        }

        /// <summary>
        /// Places the labels of every group.
        /// </summary>
        public virtual void ArrangeLabelChains() {
            if (this.groups != null) {
                for (java.util.Iterator it = this.groups.iterator(); it.hasNext(); ) {
                    ChannelGroup group = (ChannelGroup) it.next();
                    // A group with one slot that is not marked takes the single-slot path;
                    // ArrangeGroup skipped such groups, so they have no primary index.
                    if (group.GetFirstItemCount() == 1 && !group.IsSetAt(0)) {
                        this.PlaceSingleSlotLabels(group);
                    } else {
                        this.PlaceStackedLabels(group);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns each label of the given chain to a slot and reserves its width there.
        /// </summary>
        /// <param name="l"> The chain whose labels to assign. </param>
        /// <param name="set"> The group that holds the chain. </param>
        private void PlaceLabelsOnChain(ChainWalker l, ChannelGroup set) {
            this.ResetOffsets(l, set);
            bool isFirst = true;
            // isFirst is true only for the first label, so only that label is forced onto the
            // primary slot.
            for (java.util.Iterator it = l.GetLabels().iterator(); it.hasNext(); isFirst = false) {
                TSEdgeLabel el = (TSEdgeLabel) it.next();
                int slot = -1;
                if (isFirst && set.GetPrimaryIndex() != -1) {
                    slot = set.GetPrimaryIndex();
                } else {
                    // Later labels go to the interior marked slot with the most free offset left;
                    // the first and last slots are tried only when no interior slot is marked.
                    double maxOffset = double.NegativeInfinity;
                    for (int j = 1; j < l.GetLength() - 1; j++) {
                        if (l.IsEndpointMarked(j) && l.GetOffset(j) > maxOffset) {
                            maxOffset = (double) l.GetOffset(j);
                            slot = j;
                        }
                    }

                    if (slot == -1) {
                        if (l.IsEndpointMarked(0)) {
                            maxOffset = (double) l.GetOffset(0);
                            slot = 0;
                        }
                        // The last slot replaces the first only when its offset is strictly
                        // larger, so on a tie the first slot wins.
                        if (l.GetLength() > 1 && l.IsEndpointMarked(l.GetLength() - 1) && l.GetOffset(l.GetLength() - 1) > maxOffset) {
                            slot = l.GetLength() - 1;
                        }
                    }
                }
                // If no slot is marked, slot stays -1 and is passed on as it is.
                l.AddLabel(slot, el);
                // Reserves the label's width plus the gap. For example, an offset of 100 and a
                // 30-wide label leave 100 - 30 - 10 = 60.
                l.SetOffset(slot, l.GetOffset(slot) - el.getWidth() - LabelGap);
            }
        }

        /// <summary>
        /// Assigns the labels of every chain in the given group to slots.
        /// </summary>
        /// <param name="set"> The group whose chains to lay out. </param>
        private void ArrangeGroup(ChannelGroup set) {
            if (set.GetFirstItemCount() == 1 && !set.IsSetAt(0)) {
                return;
            }
            this.SelectPrimaryIndex(set);

            for (java.util.Iterator it = set.GetItems().iterator(); it.hasNext(); ) {
                this.PlaceLabelsOnChain((ChainWalker) it.next(), set);
            }
        }

        /// <summary>
        /// Bounds the given label by the given segment. </summary>
        /// <param name="box"> The bounding segment, if any. </param>
        /// <param name="s"> The last label of a stack. </param>
        private void ConstrainLastLabel(OrientedSegment box, LabelNode s) {
            if (box != null) {
                this.constraints.AddLowerBound((OrientedSegment) s.GetThirdSide(), box, 0.0);
            }
        }

        private int CompareAnchors(OrientedSegment first, OrientedSegment second, Direction direction) {
            int result = 0;
            if (first.GetCrossCoord() < second.GetCrossCoord()) {
                result = -1;
            } else if (first.GetCrossCoord() > second.GetCrossCoord()) result = 1;
            // For Left and Up the order is reversed, so that -1 always means "earlier along the
            // direction of travel".
            if (direction == Direction.Left || direction == Direction.Up) result = -result;
            return result;
        }

        /// <summary>
        /// Creates channel groups out of the given chains.
        /// </summary>
        /// <param name="ess"> The chains that share the same route key. </param>
        private void BuildGroups(java.util.List ess) {
            NodeList tsarraylist = new NodeList(ess);
            // Sorting by the first endpoint lets the greedy pass below chain chains in order.
            TSSort.sort(tsarraylist, new ChainOrderComparer(this));

            while (!tsarraylist.isEmpty()) {
                ChainWalker edge = (ChainWalker) tsarraylist.@remove(0);

                ChannelGroup set = new ChannelGroup();
                set.Add(edge);
                for (java.util.Iterator it = tsarraylist.iterator(); it.hasNext(); ) {
                    ChainWalker edge2 = (ChainWalker) it.next();

                    bool allAfter = true;
                    for (int i = 0; i < edge2.GetLength() && allAfter; i++) {
                        // A candidate joins only if every endpoint lies strictly after the
                        // matching endpoint of the last chain added; any tie or reversal rejects
                        // it. The loop is bounded by the candidate's length, so both chains are
                        // assumed to have at least that many endpoints.
                        if (this.CompareAnchors(edge.GetEndpoint(i), edge2.GetEndpoint(i), edge2.GetDirection(i)) >= 0) {
                            allAfter = false;
                        }

                    }

                    if (allAfter) {
                        set.Add(edge2);
                        // Later candidates are compared with the newest member, not the first one,
                        // so each group forms a strictly ordered run.
                        edge = edge2;
                        it.@remove();
                    }
                }

                // A group with a single chain is dropped and its labels are not placed here.
                if (set.GetItems().size() > 1) {
                    this.groups.@add(set);
                }
            }
        }

        /// <summary>
        /// Orients every chain in a canonical direction.
        /// </summary>
        private void NormalizeDirections() {
            for (java.util.Iterator it = this.chains.iterator(); it.hasNext(); ) {
                ChainWalker edge = (ChainWalker) it.next();
                OrientedSegment start = edge.GetStartEndpoint();
                OrientedSegment end = edge.GetEndEndpoint();
                // For chains between different endpoints, the smaller id always comes first, so
                // two chains over the same endpoints end up facing the same way.
                if (start != end) {
                    if (start.GetId() > end.GetId()) {
                        edge.Reverse();
                    }

                } else {
                    Direction first = edge.GetEndpoint(0).GetOrientation();
                    Direction last = edge.GetEndpoint(edge.GetLength() - 1).GetOrientation();
                    Direction opposite = last.Opposite();
                    // When both ends are the same, orientation ordinals decide the direction, and
                    // the direction balance breaks a tie.
                    if (opposite.GetOrdinal() < first.GetOrdinal()) {
                        edge.Reverse();
                    } else if (opposite == first && edge.GetDirectionBalance() < 0) {
                        edge.Reverse();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the free offsets of the given chain.
        /// </summary>
        private void ResetOffsets(ChainWalker l, ChannelGroup m) {
            for (int i = 0; i < l.GetLength(); i++) {
                if (l.IsEndpointMarked(i)) {
                    OrientedSegment box = l.GetEndpoint(i);
                    if (m.GetPrimaryIndex() == i) {
                        // On the primary slot the free space is measured from the group's max
                        // value; on other slots it is the full segment length.
                        l.SetOffset(i, box.GetHighCoord() - m.GetMaxValue());
                    } else {
                        l.SetOffset(i, box.GetHighCoord() - box.GetLowCoord());
                    }
                }

            }

        }

        /// <summary>
        /// Sets up the data structure.
        /// </summary>
        private void Initialize(ConstraintSystem aclayout, java.util.Set set) {
            this.constraints = aclayout;
            this.tightLabels = new NodeList();
            this.chains = new NodeList();
            this.chainBySegment = new com.soldetro.util.TSHashMap();
            this.nodeByEndpoint = new com.soldetro.util.TSHashMap();
            // The system is updated before its edges are read, so the chains are built from
            // current geometry.
            this.constraints.EnsureUpdated();

            for (java.util.Iterator it = aclayout.Edges().iterator(); it.hasNext(); ) {
                OrthogonalEdgeRouter2 ke = (OrthogonalEdgeRouter2) it.next();
                // Only edges whose owner graph is in the requested set are turned into chains.
                if (set.contains(ke.GetEdge().getOwnerGraph())) {
                    ChainWalker edge = new ChainWalker(ke);
                    this.chains.@add(edge);

                    for (int i = 0; i < edge.GetLength(); i++) {
                        this.chainBySegment.put(edge.GetEndpoint(i), edge);
                    }

                    this.nodeByEndpoint.put(ke.GetSourceShape(), ke.GetEdge().getSourceNode());
                    this.nodeByEndpoint.put(ke.GetTargetShape(), ke.GetEdge().getTargetNode());
                }
            }

        }

        /// <summary>
        /// Chooses the slot whose segments overlap most as the group's primary slot.
        /// </summary>
        /// <param name="set"> The group whose primary slot to choose. </param>
        private void SelectPrimaryIndex(ChannelGroup set) {
            double best = -1d;
            // Interior slots come first; the first and last slots are considered only when no
            // interior slot was marked.
            for (int i = 1; i < set.GetFirstItemCount() - 1; i++) {
                if (set.IsSetAt(i)) {
                    double overlap = this.ComputeOverlap(set.CollectValues(i));
                    if (overlap > best) {
                        set.SetPrimaryIndex(i);
                        best = overlap;
                    }
                }
            }

            // A best value of -1 also remains when marked interior slots share no common range,
            // because ComputeOverlap returns -1 for those.
            if (best == -1d) {
                if (set.IsSetAt(0)) {
                    double overlap = this.ComputeOverlap(set.CollectValues(0));
                    if (overlap > best) {
                        set.SetPrimaryIndex(0);
                        best = overlap;
                    }
                }
                int last = set.GetFirstItemCount() - 1;
                if (set.IsSetAt(last)) {
                    double overlap = this.ComputeOverlap(set.CollectValues(last));
                    if (overlap > best) {
                        set.SetPrimaryIndex(last);
                    }
                }
            }
            set.UpdateBounds();
        }

        /// <summary>
        /// Constrains the first label of a stack by the given segment.
        /// </summary>
        /// <param name="box"> The bounding segment, if any. </param>
        /// <param name="s"> The first label of a stack. </param>
        private void ConstrainFirstLabel(OrientedSegment box, LabelNode s) {
            if (box != null) {
                this.constraints.AddLowerBound(box, (OrientedSegment) s.GetFirstSide(), 0.0);
            }
        }

        /// <summary>
        /// Determines the common extent of the given segments.
        /// </summary>
        /// <param name="l"> The segments. </param>
        /// <returns> The length of the shared range, or -1 if there is none. </returns>
        private double ComputeOverlap(java.util.List l) {
            double low = double.NegativeInfinity;
            double high = double.PositiveInfinity;
            for (java.util.Iterator it = l.iterator(); it.hasNext(); ) {
                OrientedSegment segment = (OrientedSegment) it.next();
                low = java.lang.Math.max(low, segment.GetLowCoord());
                high = java.lang.Math.min(high, segment.GetHighCoord());
            }

            double overlap = -1d;
            // Equal bounds give an overlap of 0, which still counts as shared. For example, ranges
            // [0,5] and [5,9] give 0, while [0,4] and [5,9] give -1. An empty list gives infinity.
            if (low <= high) {
                overlap = high - low;
            }
            return overlap;
        }

        /// <summary>
        /// Sorts the chains and builds the channel groups.
        /// </summary>
        private void GroupChains() {
            RouteKeyComparator comp2 = new RouteKeyComparator(this);
            TSSort.sort(this.chains, comp2);
            this.groups = new NodeList();
            com.soldetro.util.TSArrayList tsarraylist = new com.soldetro.util.TSArrayList(this.chains.size());

            ChainWalker edge = null;

            for (java.util.Iterator it = this.chains.iterator(); it.hasNext(); ) {
                ChainWalker tObj = (ChainWalker) it.next();

                // The chains are sorted by route key, so equal keys are adjacent; each run of
                // equal keys is grouped separately.
                if (edge != null && ((java.util.Comparator) comp2).compare(edge, tObj) != 0) {
                    this.BuildGroups(tsarraylist);
                    tsarraylist.clear();
                }

                tsarraylist.@add(tObj);
                edge = tObj;
            }

            // Flushes the final run, which the loop never reaches.
            this.BuildGroups(tsarraylist);
        }

        /// <summary>
        /// Places the labels of a group that has a single slot.
        /// </summary>
        /// <param name="set"> The group with the labels to place. </param>
        private void PlaceSingleSlotLabels(ChannelGroup set) {
            java.util.List edge2 = set.Flatten();
            NodeList tsarraylist = new NodeList();
            NodeList tsarraylist2 = new NodeList();
            NodeList tsarraylist3 = new NodeList();
            if (!edge2.isEmpty()) {
                set.SortItems();
                LabelNode cbox2 = null;

                for (java.util.Iterator it = set.GetItems().iterator(); it.hasNext(); ) {
                    ChainWalker edge = (ChainWalker) it.next();

                    OrientedSegment pos = edge.GetEndpoint(0);
                    tsarraylist.@add(pos);
                    for (java.util.Iterator it2 = edge.GetLabels().iterator(); it2.hasNext(); ) {
                        TSEdgeLabel el = (TSEdgeLabel) it2.next();

                        MarginFrameNode l = (MarginFrameNode) this.constraints.FindNode(el.getTransformGraph());
                        LabelNode box2 = cbox2;
                        double cross = pos.GetCrossCoord();

                        // Each label starts just below the high end of its segment, or just below
                        // the previous label, so it stacks downward.
                        double along = LayoutMath.NextDown(pos.GetHighCoord());
                        if (box2 != null) {
                            along = LayoutMath.NextDown(box2.GetSecondSideValue());
                        }
                        MarginFrameNode eS = LabelPlacer3.FindContainingGraph(el, new TSPoint(cross, along), (OrthogonalEdgeRouter2) (object) pos.GetEndpointPair(), pos, this.constraints);

                        cbox2 = (LabelNode) this.constraints.FindNode(el);
                        // A label that already has a node is reused rather than added again.
                        if (cbox2 == null) {
                            cbox2 = new LabelNode(el, cross, along, eS,
                                           l, pos,
                                           Weight, 1, 1,
                                           Tolerance, true, true);
                            pos.AddListener(cbox2);
                            this.constraints.TryAddNode(cbox2, false, false);
                        }
                        cbox2.Apply(this.constraints);
                        if (box2 != null) {
                            // Keeps each label below the previous one, which stops stacked labels
                            // in the group from overlapping.
                            this.constraints.AddInequalityChecked((OrientedSegment) cbox2.GetSecondSide(), (OrientedSegment) box2.GetFourthSide(), 0.0, Weight, true);
                        }

                        tsarraylist2.@add(cbox2.GetThirdSide());
                        this.tightLabels.@add(el);

                        tsarraylist3.@add(cbox2.GetFirstSide());
                    }
                }
            }

            this.constraints.RegisterLinks(tsarraylist, tsarraylist2, tsarraylist3);
        }

        /// <summary>
        /// Determines the total width of the given labels.
        /// </summary>
        /// <param name="l"> The labels whose width to get. </param>
        /// <returns> The sum of the widths. </returns>
        private double TotalWidth(java.util.List l) {
            double scalar = 0.0;
            for (java.util.Iterator it = l.iterator(); it.hasNext(); ) {
                TSEdgeLabel el = (TSEdgeLabel) it.next();
                scalar += el.getWidth();
            }

            return scalar;
        }

        /// <summary>
        /// Stacks the labels of a group with several slots.
        /// </summary>
        /// <param name="set"> The group with the labels to place. </param>
        private void PlaceStackedLabels(ChannelGroup set) {
            int size = set.GetFirst().GetLength();
            OrientedSegment[] box = new OrientedSegment[size];
            OrientedSegment[] box2 = new OrientedSegment[size];
            for (java.util.Iterator it = set.GetItems().iterator(); it.hasNext(); ) {
                ChainWalker edge = (ChainWalker) it.next();
                for (int i = 0; i < edge.GetLength(); i++) {
                    if (edge.IsEndpointMarked(i)) {
                        OrientedSegment pos = edge.GetEndpoint(i);
                        // Finds, for each slot, the nearest start-side and end-side neighbours
                        // over all chains; the first and last labels of a stack are later bounded
                        // by them.
                        if (box[i] == null || box[i].GetCrossCoord() < pos.GetLowCoord()) {
                            box[i] = pos.GetStartNeighbor();
                        }

                        if (box2[i] == null || box2[i].GetCrossCoord() > pos.GetHighCoord()) {
                            box2[i] = pos.GetEndNeighbor();
                        }

                    }
                }

            }

            double maxValue = set.GetMaxValue();
            for (java.util.Iterator it = set.GetItems().iterator(); it.hasNext(); ) {
                ChainWalker edge = (ChainWalker) it.next();
                for (int i = 0; i < edge.GetLength(); i++) {
                    if (edge.IsEndpointMarked(i)) {
                        OrientedSegment pos = edge.GetEndpoint(i);
                        java.util.List list = edge.GetLabelsAt(i);
                        if (!list.isEmpty()) {
                            double totalWidth = this.TotalWidth(list);

                            double luft = pos.GetLowCoord();
                            if (i == set.GetPrimaryIndex()) {
                                luft = maxValue;
                                // The primary slot starts at the group's max value, unless the
                                // labels' total width no longer fits, in which case it falls back
                                // to the segment's low end.
                                if (pos.GetHighCoord() - luft < totalWidth) {
                                    luft = pos.GetLowCoord();
                                }
                            }

                            LabelNode cbox2 = null;
                            for (java.util.Iterator it2 = list.iterator(); it2.hasNext(); ) {
                                TSEdgeLabel el = (TSEdgeLabel) it2.next();
                                MarginFrameNode l = (MarginFrameNode) this.constraints.FindNode(el.getTransformGraph());
                                LabelNode previous = cbox2;

                                double cross = pos.GetCrossCoord();
                                double along = LayoutMath.NextUp(luft);
                                if (previous != null) {
                                    along = LayoutMath.NextUp(previous.GetThirdSideValue());
                                }

                                int placementMode = 2;
                                // Negative orientations pass 3 instead of 2 to the label node.
                                if (pos.GetOrientation().IsNegative()) {
                                    placementMode = 3;
                                }
                                // Note that the coordinates are (along, cross) here, the reverse
                                // of the single-slot case.
                                MarginFrameNode eS = LabelPlacer3.FindContainingGraph(el, new TSPoint(along, cross), (OrthogonalEdgeRouter2) (object) pos.GetEndpointPair(), pos, this.constraints);

                                cbox2 = (LabelNode) this.constraints.FindNode(el);
                                if (cbox2 == null) {
                                    cbox2 = new LabelNode(el, along, cross, eS,
                                                   l, pos,
                                                   Weight, 1, placementMode,
                                                   Tolerance, true, true);
                                    pos.AddListener(cbox2);
                                    this.constraints.TryAddNode(cbox2, false, false);
                                }
                                cbox2.Apply(this.constraints);
                                if (previous != null) {
                                    // Orders consecutive labels along the slot, so that each one
                                    // starts after the previous one ends.
                                    this.constraints.AddInequality((OrientedSegment) previous.GetThirdSide(), (OrientedSegment) cbox2.GetFirstSide(), 0.0, Weight);
                                } else {
                                    this.ConstrainFirstLabel(box[i], cbox2);
                                }
                                this.tightLabels.@add(el);
                            }

                            if (cbox2 != null) {
                                // Only the last label of a stack is bounded by the end-side
                                // neighbour.
                                this.ConstrainLastLabel(box2[i], cbox2);
                            }
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Gives the comparer below access to the private CompareAnchors.
        /// </summary>
        internal static int CompareAnchorsOn(EdgeLabelArranger owner, OrientedSegment first, OrientedSegment second, Direction direction) {
            return owner.CompareAnchors(first, second, direction);
        }
    }

    internal class ChainOrderComparer : java.lang.Object, java.util.Comparator {
        internal EdgeLabelArranger owner;

        internal ChainOrderComparer(EdgeLabelArranger owner) {
            this.owner = owner;
        }

        public virtual int compare(object first, object second) {
            ChainWalker edge = (ChainWalker) first;
            ChainWalker edge2 = (ChainWalker) second;
            return EdgeLabelArranger.CompareAnchorsOn(this.owner, edge.GetEndpoint(0), edge2.GetEndpoint(0), edge.GetDirection(0));
        }

        bool java.util.Comparator.equals(object other)
        {
            return java.lang.Object.instancehelper_equals((object)this, other);
        }
    }

    internal sealed class BoundsOrderComparer : java.lang.Object, java.util.Comparator {
        internal BoundsOrderComparer() {
        }

        public int compare(object first, object second) {
            EditableSegment ptb1 = ((EndpointPair3)first).GetSource();
            EditableSegment ptb2 = ((EndpointPair3)second).GetSource();
            // X-dominant sources sort before the others; within each kind they sort by ascending
            // cross coordinate.
            if (ptb1.IsXDominant() != ptb2.IsXDominant())
            {
                if (ptb1.IsXDominant())
                {
                    return -1;
                }
                return 1;
            }
            if (ptb1.GetCrossCoord() != ptb2.GetCrossCoord())
            {
                if (ptb1.GetCrossCoord() < ptb2.GetCrossCoord())
                {
                    return -1;
                }
                return 1;
            }
            return 0;
        }

        bool java.util.Comparator.equals(object other)
        {
            return java.lang.Object.instancehelper_equals((object)this, other);
        }
    }
}
