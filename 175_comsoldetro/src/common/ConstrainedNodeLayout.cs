/*
 * Computes a constrained layered layout and stores each node's rank. Execute first moves the four
 * boundary node groups (A to D) into the pair that lies at the two ends of the level direction. It
 * turns them, plus the constraint manager's constraints, into sequence and separation constraints,
 * then repeats rank assignment (ComputeRanks, BuildLayers) until the layer context is dirty and
 * SolveConstraints returns true. Ranks live in nodeRanks and are computed one component at a time,
 * with all other nodes taken out of the graph. Components are then packed into rows, and sink and
 * source groups are pushed to the first and last rank. PlaceNodes builds a LayeredGraph and runs
 * placement and compaction passes chosen by mode and pass count; in mode 1 it also sets edge side
 * values and runs ConnectorOrderLayout. Most steps read and replace shared fields, so they must
 * run in the order Execute and PlaceNodes call them.
 */
namespace com.soldetro.common {
    [IKVM.Attributes.SourceFileAttribute(null)]
    public class ConstrainedNodeLayout : OrthogonalConnectorRouter {
        /// <summary>
        /// Input settings, cast from GetInput at the start of Execute. Every later step reads
        /// directions, spacing, margins, node lists and modes from it.
        /// </summary>
        private HierarchicalLayoutSettings settings;
        /// <summary>
        /// Working copies of the settings' four node groups, made in Execute. For level directions
        /// 0 to 3, DistributeGroupNodes moves every node of one pair into the other pair, so two of
        /// these lists are empty from then on.
        /// </summary>
        private java.util.List nodeGroupA;
        private java.util.List nodeGroupB;
        private java.util.List nodeGroupC;
        private java.util.List nodeGroupD;
        /// <summary>
        /// All constraints of the run: the group sequences and sink/source separations built by
        /// BuildConstraints, plus the constraint manager's constraints. Later steps clear the
        /// fulfilled flag on entries but never remove them from this list.
        /// </summary>
        private java.util.List constraints;
        /// <summary>
        /// Layers built by BuildLayeredGraph. The field is null until PlaceNodes first calls that
        /// method, and each later call replaces it.
        /// </summary>
        private LayeredGraph layeredGraph;
        /// <summary>
        /// Items produced by SolveConstraints. BuildSeparationGraph and ResolvePaths read them,
        /// RemoveCrossingPaths removes dropped items, and RouteBoundaryEdges filters the list and
        /// appends to it.
        /// </summary>
        private java.util.List constraintItems;
        /// <summary>
        /// Maps each solver item to its TSConstraint. RemoveCrossingPaths uses it to find and clear
        /// the constraint behind a dropped path.
        /// </summary>
        private java.util.Map constraintOptions;
        /// <summary>
        /// Items from ResolvePaths. Each ResolvePaths call replaces the list, and
        /// AddLayerConstraints appends to it during every compaction pass.
        /// </summary>
        private java.util.List pathItems;
        /// <summary>
        /// Maps each path item (a FlaggedList) to the solver item it came from. That item is the
        /// key used in constraintOptions and the entry removed from constraintItems.
        /// </summary>
        private java.util.Map pathConstraints;
        /// <summary>
        /// Rank of every drawing node. ComputeRanks rebuilds it, and the packing, normalizing and
        /// compaction helpers shift it. The layer, side and result steps then read it.
        /// </summary>
        private NodeIndexMap2 nodeRanks;
        /// <summary>
        /// Output of BuildLayers. It supplies the node list and solver to ConfigureSpacing and the
        /// graph variables and chains to RunTreePlacement. Its IsDirty flag controls the rank loop
        /// in Execute.
        /// </summary>
        private LayoutContext5 layoutContext;
        /// <summary>
        /// Axis of the level direction from GetAxis: 0 for directions 1 and 3, 1 for all others. It
        /// decides whether the A/B or the C/D pair feeds the boundary, layer and per-component
        /// separation constraints.
        /// </summary>
        private int orientation;
        /// <summary>
        /// Maps a drawing node to the next unplaced drawing node of its layer. BuildNextNodeMap
        /// fills it, and IsNextInLayer reads it.
        /// </summary>
        private java.util.Map nextNodeInLayer;
        /// <summary>
        /// The sink and source separation constraints that BuildConstraints added. ComputeRanks and
        /// AddConstraintEdges skip these, so they neither join components nor enter any component's
        /// constraint list.
        /// </summary>
        private java.util.Set separationConstraints;
        /// <summary>
        /// Filled by CollectAlignedNodes at the end of RouteBoundaryEdges. Each list that gets
        /// chosen holds every node of the graph.
        /// </summary>
        private java.util.List alignedNodesC;
        private java.util.List alignedNodesD;
        private java.util.List alignedNodesA;
        private java.util.List alignedNodesB;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConstrainedNodeLayout() {
            // separationConstraints must exist before BuildConstraints clears it. layeredGraph
            // stays null until PlaceNodes builds the first one.
            this.separationConstraints = new NodeSet();
            this.layeredGraph = null;
            System.GC.KeepAlive(this);
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        internal static int GetOrientation(ConstrainedNodeLayout layout) {
            // Static access to the orientation axis computed in Execute.
            return layout.orientation;
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        internal static NodeIndexMap2 GetNodeRanks(ConstrainedNodeLayout layout) {
            // Static access to the current rank map. Its contents change with every ComputeRanks
            // call and every rank shift.
            return layout.nodeRanks;
        }

        /// <summary>
        /// Routing step run only in mode 1, after placement. It adds boundary constraints for the
        /// group pair and builds an EdgeRouteCache with a GraphRegistry helper. It then gives every
        /// edge end a side value, runs ConnectorOrderLayout and re-sorts the outer layers. It reads
        /// layeredGraph and nodeRanks, so the placement passes must have run first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RouteBoundaryEdges()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            // First removes every WeightedNodeList item whose nodes all belong to the flow-side
            // groups. The pair's own sequences and slots are appended after that, so the filter
            // never sees them.
            this.RemoveCoveredGroups(this.constraintItems);
            this.AddBoundaryConstraints(this.constraintItems);
            // Label positions and graph bounds are updated on the placed graph before the routing
            // objects are configured from it.
            com.soldetro.service.layout.TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
            graph.updateBounds();
            ConnectorOrderLayout orderLayout = new ConnectorOrderLayout();
            EdgeRouteCache graphResizer = new EdgeRouteCache();
            // ConfigureSpacing is applied to both the cache and the registry. Each call builds its
            // own separation graph from the current constraintItems.
            this.ConfigureSpacing((LayoutSettings4)graphResizer);
            GraphRegistry registry = new GraphRegistry();
            com.soldetro.util.TSDList graphs = new com.soldetro.util.TSDList();
            ((java.util.List)graphs).add(this.GetGraph());
            ((LayoutSettings2)registry).Graph(this.GetGraph());
            this.ConfigureSpacing((LayoutSettings4)registry);
            registry.AddGraphs((java.util.List)graphs);
            ((LayoutSettings2)registry).UseSeed(this.IsEnabled());
            registry.SetDeferred(true);
            registry.SetData(this.GetGraph(), this.settings.Options());
            registry.SetBalanced(true);
            registry.SetReversed(true);
            // The registry is attached as helper before edges are loaded into the cache. Edge side
            // values are written only after both steps.
            graphResizer.SetHelper(registry);
            graphResizer.LoadEdgesFromGraph();
            // The root ranking is an EdgeRouteState over the current layeredGraph, using the level
            // direction as its mode.
            EdgeRouteState routeState = new EdgeRouteState();
            routeState.SetModel(this.layeredGraph);
            routeState.SetMode(this.settings.GetLevelDirection());
            ((LayoutSettings4)graphResizer).SetRootRanking(routeState);
            ((LayoutSettings2)graphResizer).PassCount(this.settings.PassCount());
            graphResizer.SetInnerY(0.0);
            graphResizer.SetInnerX(1E-10);
            graphResizer.SetOuterY(0.0);
            graphResizer.SetOuterX(1E-15);
            // Node and edge properties come from the input settings and are passed to the cache
            // unchanged.
            graphResizer.AddExtraData(((HierarchicalLayoutSettings)(object)this.GetInput()).GetNodeProperties());
            graphResizer.AddAuxData(((HierarchicalLayoutSettings)(object)this.GetInput()).GetEdgeProperties());
            // Must run before the edge loop, because GetSourceSide and GetTargetSide consult this
            // map through IsNextInLayer for same-rank edges.
            this.BuildNextNodeMap();
            java.util.Iterator enumerator = graph.edges().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)enumerator.next();
                // Side values are bit flags 1, 2, 4 and 8, and 15 is their union. A 15 is replaced
                // by a computed side when the edge has no source connector or that connector is in
                // the cache's fixed set. Any other value from the settings is copied unchanged.
                int connection = ((LayoutSettings2)this.settings).GetEdgeWeight(edge);
                if (connection == 15) {
                    if ((object)edge.getSourceConnector() == null || graphResizer.FixedNodes().contains((object)edge.getSourceConnector())) {
                        connection = this.GetSourceSide(edge);
                    }
                }
                ((LayoutSettings2)graphResizer).SetEdgeWeight(edge, connection);
                // The target end follows the same rule, using the cost slot, the target connector
                // and GetTargetSide.
                connection = ((LayoutSettings2)this.settings).GetEdgeCost(edge);
                if (connection == 15) {
                    if ((object)edge.getTargetConnector() == null || graphResizer.FixedNodes().contains((object)edge.getTargetConnector())) {
                        connection = this.GetTargetSide(edge);
                    }
                }
                ((LayoutSettings2)graphResizer).SetEdgeCost(edge, connection);
            }
            // Runs after the loop, so group membership overrides any side chosen above for edges
            // that touch a group node.
            this.AssignEdgeSides(graphResizer);
            // Bit mask of non-empty groups: A=1, B=2, C=4, D=8. For example, with only A and D
            // non-empty the mode is 1|8 = 9.
            int subJobs = 0;
            if (!this.nodeGroupA.isEmpty()) {
                subJobs |= 1;
            }
            if (!this.nodeGroupB.isEmpty()) {
                subJobs |= 2;
            }
            if (!this.nodeGroupC.isEmpty()) {
                subJobs |= 4;
            }
            if (!this.nodeGroupD.isEmpty()) {
                subJobs |= 8;
            }
            graphResizer.SetMode(subJobs);
            ((AlgorithmBase)orderLayout).Initialize((GraphObjectBase)graphResizer);
            // After the run, the first and last layers are re-sorted with AxisComparer. With a
            // single layer, both calls sort that same layer.
            orderLayout.RunStep();
            this.SortLayer(0);
            this.SortLayer(this.layeredGraph.GetLayerCount() - 1);
            this.CollectAlignedNodes();
        }

        /// <summary>
        /// Chooses which of the four aligned lists to fill from the level alignment and whether the
        /// level direction is 0 or 2, then copies every graph node into each chosen list. Lists not
        /// chosen keep whatever value they had, which is null on a fresh instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollectAlignedNodes()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            int alignment = this.settings.GetLevelAlignment();
            int direction = this.settings.GetLevelDirection();
            int horizontal = 0;
            // horizontal is 1 for level directions 0 and 2, otherwise 0.
            if (direction == 0 || direction == 2)
            {
                horizontal = 1;
            }
            java.util.Iterator enumerator;
            // Alignment 1 fills A and D, and alignment 2 fills B and C. Alignment 0 fills A and B
            // when horizontal is 0, and C and D when it is 1. Any other alignment value fills
            // none.
            if (alignment == 1 || (alignment == 0 && horizontal == 0))
            {
                this.alignedNodesA = new NodeList();
                enumerator = graph.nodes().iterator();
                while (enumerator.hasNext()) {
                    this.alignedNodesA.add(enumerator.next());
                }
            }
            if (alignment == 2 || (alignment == 0 && horizontal == 0))
            {
                this.alignedNodesB = new NodeList();
                enumerator = graph.nodes().iterator();
                while (enumerator.hasNext()) {
                    this.alignedNodesB.add(enumerator.next());
                }
            }
            if (alignment == 2 || (alignment == 0 && horizontal == 1))
            {
                this.alignedNodesC = new NodeList();
                enumerator = graph.nodes().iterator();
                while (enumerator.hasNext()) {
                    this.alignedNodesC.add(enumerator.next());
                }
            }
            if (alignment == 1 || (alignment == 0 && horizontal == 1))
            {
                this.alignedNodesD = new NodeList();
                enumerator = graph.nodes().iterator();
                while (enumerator.hasNext()) {
                    this.alignedNodesD.add(enumerator.next());
                }
            }
        }

        /// <summary>
        /// Links each unplaced node to the next unplaced node in its layer. Layers are walked in
        /// reverse for level directions 1 and 2. Placed nodes are skipped, so the nodes on either
        /// side of them get linked: for layer x, y (placed), z it records x to z. The last unplaced
        /// node of each layer gets no entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildNextNodeMap()
        {
            this.nextNodeInLayer = new com.soldetro.util.TSHashMap();
            // direction is only a flag here: 1 means the layer is reversed, which happens for
            // level directions 1 and 2.
            int direction = this.settings.GetLevelDirection() != 1 && this.settings.GetLevelDirection() != 2 ? 0 : 1;
            int i = 0;
            while (i < this.layeredGraph.GetLayerCount())
            {
                com.soldetro.util.TSArrayList layer;
                if (direction != 0)
                {
                    // The reversal works on a copy, so the layered graph's own layer order is left
                    // unchanged.
                    layer = new com.soldetro.util.TSArrayList((java.util.Collection)this.layeredGraph.GetLayer(i));
                    java.util.Collections.reverse((java.util.List)layer);
                } else
                {
                    layer = this.layeredGraph.GetLayer(i);
                }
                com.soldetro.drawing.TSDNode previousNode = null;
                java.util.Iterator enumerator = ((java.util.List)layer).iterator();
                while (enumerator.hasNext()) {
                    LayoutNode curNli = (LayoutNode)enumerator.next();
                    if (!curNli.IsPlaced())
                    {
                        if ((object)previousNode != null)
                        {
                            // Keys and values are drawing nodes, not layout nodes, so
                            // IsNextInLayer can be called directly with an edge's endpoints.
                            this.nextNodeInLayer.put(previousNode, curNli.GetDrawingNode());
                        }
                        previousNode = curNli.GetDrawingNode();
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Runs ConstraintGenerator on the current constraintItems, the layered graph, spacing,
        /// level direction, the four groups and both margins, then returns the ConstraintGraph held
        /// in its output. ConfigureSpacing calls it for either the source or the target layers,
        /// depending on orientation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ConstraintGraph BuildSeparationGraph()
        {
            ConstraintGenerator generator = new ConstraintGenerator();
            SpacingSettings2 precedenceConstraintLayout = new SpacingSettings2();
            ((LayoutSettings2)precedenceConstraintLayout).Graph(this.GetGraph());
            ((LayoutSpecification)precedenceConstraintLayout).SetNodeList(this.constraintItems);
            ((LayoutSpecification)precedenceConstraintLayout).SetLayoutRoot(this.layeredGraph);
            ((LayoutSpecification)precedenceConstraintLayout).SetSpacing(this.settings.GetSpacing());
            // This second SetSpacing overload takes the level direction. It is separate from the
            // spacing model passed just above.
            precedenceConstraintLayout.SetSpacing(this.settings.GetLevelDirection());
            ((LayoutSettings2)precedenceConstraintLayout).NodeGroupA(this.nodeGroupA);
            ((LayoutSettings2)precedenceConstraintLayout).NodeGroupB(this.nodeGroupB);
            precedenceConstraintLayout.NodeGroupC(this.nodeGroupC);
            precedenceConstraintLayout.NodeGroupD(this.nodeGroupD);
            precedenceConstraintLayout.BottomMargin(this.settings.BottomMargin());
            precedenceConstraintLayout.TopMargin(this.settings.TopMargin());
            ((AlgorithmBase)generator).Initialize((GraphObjectBase)precedenceConstraintLayout);
            generator.RunStep();
            ConstraintGraphHolder holder = (ConstraintGraphHolder)(object)generator.GetOutput();
            return holder.GetGraph();
        }

        /// <summary>
        /// Empties one group pair into the other so that only one pair is used from here on.
        /// Direction 0 moves C and D into A and B. Direction 2 reverses C and D, then moves them
        /// into B and A. Direction 1 moves A and B into C and D. Direction 3 reverses A and B, then
        /// moves them into D and C. Any other direction changes nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DistributeGroupNodes()
        {
            if (this.settings.GetLevelDirection() == 0)
            {
                this.DistributeNodes(this.nodeGroupC, this.nodeGroupA, this.nodeGroupB, true);
                this.DistributeNodes(this.nodeGroupD, this.nodeGroupA, this.nodeGroupB, false);
            } else if (this.settings.GetLevelDirection() == 2)
            {
                java.util.Collections.reverse(this.nodeGroupC);
                java.util.Collections.reverse(this.nodeGroupD);
                this.DistributeNodes(this.nodeGroupC, this.nodeGroupB, this.nodeGroupA, true);
                this.DistributeNodes(this.nodeGroupD, this.nodeGroupB, this.nodeGroupA, false);
            } else if (this.settings.GetLevelDirection() == 1)
            {
                this.DistributeNodes(this.nodeGroupA, this.nodeGroupC, this.nodeGroupD, true);
                this.DistributeNodes(this.nodeGroupB, this.nodeGroupC, this.nodeGroupD, false);
            } else if (this.settings.GetLevelDirection() == 3)
            {
                java.util.Collections.reverse(this.nodeGroupA);
                java.util.Collections.reverse(this.nodeGroupB);
                this.DistributeNodes(this.nodeGroupA, this.nodeGroupD, this.nodeGroupC, true);
                this.DistributeNodes(this.nodeGroupB, this.nodeGroupD, this.nodeGroupC, false);
            }
        }

        /// <summary>
        /// Rebuilds constraints from scratch. It adds one zero-spacing sequence per group of two or
        /// more nodes, then a sink and a source separation constraint when each passes
        /// checkValidity, then every constraint from the constraint manager, if one exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildConstraints()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            this.constraints = new NodeList();
            com.soldetro.service.layout.TSSequenceConstraint sequenceConstraint;
            // A and B get sequence direction 1, and C and D get direction 0. Groups with fewer
            // than two nodes get no sequence.
            if (this.nodeGroupA.size() >= 2)
            {
                sequenceConstraint = new com.soldetro.service.layout.TSSequenceConstraint();
                sequenceConstraint.setDirection(1);
                sequenceConstraint.setSpacing(0.0);
                sequenceConstraint.addAll(this.nodeGroupA);
                this.constraints.add(sequenceConstraint);
            }
            if (this.nodeGroupB.size() >= 2)
            {
                sequenceConstraint = new com.soldetro.service.layout.TSSequenceConstraint();
                sequenceConstraint.setDirection(1);
                sequenceConstraint.setSpacing(0.0);
                sequenceConstraint.addAll(this.nodeGroupB);
                this.constraints.add(sequenceConstraint);
            }
            if (this.nodeGroupC.size() >= 2)
            {
                sequenceConstraint = new com.soldetro.service.layout.TSSequenceConstraint();
                sequenceConstraint.setDirection(0);
                sequenceConstraint.setSpacing(0.0);
                sequenceConstraint.addAll(this.nodeGroupC);
                this.constraints.add(sequenceConstraint);
            }
            if (this.nodeGroupD.size() >= 2)
            {
                sequenceConstraint = new com.soldetro.service.layout.TSSequenceConstraint();
                sequenceConstraint.setDirection(0);
                sequenceConstraint.setSpacing(0.0);
                sequenceConstraint.addAll(this.nodeGroupD);
                this.constraints.add(sequenceConstraint);
            }
            // Which groups act as sinks and sources depends on the level direction; see
            // GetSinkGroup and GetSourceGroup.
            NodeSet sinks = new NodeSet((java.util.Collection)this.GetSinkGroup());
            NodeSet sources = new NodeSet((java.util.Collection)this.GetSourceGroup());
            // The Top/Bottom defaults apply to direction 3 and any unlisted direction. For
            // directions 0 to 3, group A always pairs with LeftWeight, B with RightWeight, C with
            // BottomWeight and D with TopWeight.
            double sinkSeparation = (double)this.settings.TopWeight();
            double sourceSeparation = (double)this.settings.BottomWeight();
            if (this.settings.GetLevelDirection() == 0)
            {
                sinkSeparation = (double)this.settings.LeftWeight();
                sourceSeparation = (double)this.settings.RightWeight();
            } else if (this.settings.GetLevelDirection() == 2)
            {
                sinkSeparation = (double)this.settings.RightWeight();
                sourceSeparation = (double)this.settings.LeftWeight();
            } else if (this.settings.GetLevelDirection() == 1)
            {
                sinkSeparation = (double)this.settings.BottomWeight();
                sourceSeparation = (double)this.settings.TopWeight();
            }
            com.soldetro.service.layout.TSSeparationConstraint sinkConstraint = new com.soldetro.service.layout.TSSeparationConstraint();
            com.soldetro.service.layout.TSSeparationConstraint sourceConstraint = new com.soldetro.service.layout.TSSeparationConstraint();
            sinkConstraint.setDirection(this.settings.GetLevelDirection());
            sinkConstraint.setSpacing(sinkSeparation);
            sourceConstraint.setDirection(this.settings.GetLevelDirection());
            sourceConstraint.setSpacing(sourceSeparation);
            // Sinks form the first list of the sink constraint, and sources the second list of the
            // source constraint. Every other node is on the opposite side of both. A node in both
            // groups counts only as a sink.
            java.util.Iterator enumerator = graph.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode u = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (((java.util.Set)sinks).contains((object)u))
                {
                    sinkConstraint.addNodeToFirstList((com.soldetro.graph.TSNode)u);
                } else if (((java.util.Set)sources).contains((object)u))
                {
                    sourceConstraint.addNodeToSecondList((com.soldetro.graph.TSNode)u);
                } else
                {
                    sinkConstraint.addNodeToSecondList((com.soldetro.graph.TSNode)u);
                    sourceConstraint.addNodeToFirstList((com.soldetro.graph.TSNode)u);
                }
            }
            // Cleared here so that ComputeRanks and AddConstraintEdges exclude only this run's
            // separations.
            this.separationConstraints.clear();
            if (((com.soldetro.service.layout.TSTwoNodeListsConstraint)sinkConstraint).checkValidity())
            {
                this.separationConstraints.add(sinkConstraint);
                this.constraints.add(sinkConstraint);
            }
            if (((com.soldetro.service.layout.TSTwoNodeListsConstraint)sourceConstraint).checkValidity())
            {
                this.separationConstraints.add(sourceConstraint);
                this.constraints.add(sourceConstraint);
            }
            if ((object)this.GetConstraintManager() != null)
            {
                this.constraints.addAll((java.util.Collection)this.GetConstraintManager().getConstraints());
            }
        }

        /// <summary>
        /// After placement, sorts A and B with CenterYComparer2 and C and D with CenterXComparer3.
        /// The lists stored by StoreResult keep these orders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SortGroups()
        {
            CenterXComparer3 dimensionComparator = new CenterXComparer3(this);
            CenterYComparer2 aspectComparator = new CenterYComparer2(this);
            com.soldetro.util.TSSort.sort(this.nodeGroupA, (java.util.Comparator)aspectComparator);
            com.soldetro.util.TSSort.sort(this.nodeGroupB, (java.util.Comparator)aspectComparator);
            com.soldetro.util.TSSort.sort(this.nodeGroupC, (java.util.Comparator)dimensionComparator);
            com.soldetro.util.TSSort.sort(this.nodeGroupD, (java.util.Comparator)dimensionComparator);
        }

        /// <summary>
        /// Checks band floating regions whose orientation differs from the layout's. Such a region
        /// is marked unfulfilled when some node is larger than its distance, measured by local
        /// height on axis 0 and local width on axis 1. For example, distance 50 and a node height
        /// of 60 clear the flag. The scan stops at the first failing node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckFloatingRegions()
        {
            java.util.Iterator enumerator = this.constraints.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator.next();
                if (!((object)constraint is com.soldetro.service.layout.TSBandFloatingRegionConstraint))
                {
                    continue;
                }
                com.soldetro.service.layout.TSBandFloatingRegionConstraint r = (com.soldetro.service.layout.TSBandFloatingRegionConstraint)(object)constraint;
                if (r.getOrientation() == this.orientation)
                {
                    continue;
                }
                java.util.Iterator enumerator2 = r.getNodeList().iterator();
                while (enumerator2.hasNext() && r.isFulfilled()) {
                    com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)enumerator2.next();
                    double distance = (double)node.getLocalHeight();
                    if (this.orientation == 1)
                    {
                        distance = (double)node.getLocalWidth();
                    }
                    if (distance > r.getDistance())
                    {
                        r.setFulfilled(false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds loose neighbours to open groups. A node that is in no fulfilled node-list
        /// constraint and in no boundary group joins an open group when more than 60 percent of its
        /// adjacent nodes belong to that group. A join happens only while the group's area budget
        /// allows it. Runs once, before the rank loop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExtendOpenGroups()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            NodeSet awareNodes = new NodeSet();
            com.soldetro.util.TSHashMap nodeToOpenGroup = new com.soldetro.util.TSHashMap();
            com.soldetro.util.TSHashMap openGroupToRelatedNodes = new com.soldetro.util.TSHashMap();
            com.soldetro.util.TSHashMap totalGroupArea = new com.soldetro.util.TSHashMap();
            java.util.Iterator enumerator = this.constraints.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator.next();
                // awareNodes collects the nodes of every fulfilled node-list constraint. Open
                // groups also record which nodes belong to them and their total area.
                if (constraint.isFulfilled() && (object)constraint is com.soldetro.service.layout.TSNodeListConstraint)
                {
                    java.util.List nodeList = ((com.soldetro.service.layout.TSNodeListConstraint)(object)constraint).getNodeList();
                    ((java.util.Set)awareNodes).addAll((java.util.Collection)nodeList);
                    if ((object)constraint is com.soldetro.service.layout.TSOpenGroupConstraint)
                    {
                        double area = 0.0;
                        java.util.Iterator enumerator2 = nodeList.iterator();
                        while (enumerator2.hasNext()) {
                            com.soldetro.drawing.TSDNode n = (com.soldetro.drawing.TSDNode)enumerator2.next();
                            ((java.util.Map)nodeToOpenGroup).put(n, constraint);
                            area = area + n.getWidth() * n.getHeight();
                        }
                        ((java.util.Map)openGroupToRelatedNodes).put(constraint, new NodeList());
                        ((java.util.Map)totalGroupArea).put(constraint, new java.lang.Double(area));
                    }
                }
            }
            // Nodes of the four boundary groups are also kept out of open groups.
            NodeSet floatingRegionNodes = new NodeSet(this.nodeGroupD.size() + this.nodeGroupC.size() + this.nodeGroupA.size() + this.nodeGroupB.size());
            ((java.util.Set)floatingRegionNodes).addAll((java.util.Collection)this.nodeGroupD);
            ((java.util.Set)floatingRegionNodes).addAll((java.util.Collection)this.nodeGroupC);
            ((java.util.Set)floatingRegionNodes).addAll((java.util.Collection)this.nodeGroupA);
            ((java.util.Set)floatingRegionNodes).addAll((java.util.Collection)this.nodeGroupB);
            java.util.Iterator vertexIter = graph.nodes().iterator();
            while (vertexIter.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)vertexIter.next();
                if (!((java.util.Set)awareNodes).contains((object)vertex) && !((java.util.Set)floatingRegionNodes).contains((object)vertex))
                {
                    double degree = vertex.degree();
                    com.soldetro.util.TSHashMap constraintToCount = new com.soldetro.util.TSHashMap();
                    java.util.Iterator enumerator3 = vertex.adjacentNodeIterator();
                    while (enumerator3.hasNext()) {
                        com.soldetro.drawing.TSDNode adjacentNode = (com.soldetro.drawing.TSDNode)enumerator3.next();
                        object group = ((java.util.Map)nodeToOpenGroup).get((object)adjacentNode);
                        if (group is com.soldetro.service.layout.TSOpenGroupConstraint)
                        {
                            if (((java.util.Map)constraintToCount).get(group) != null)
                            {
                                ((java.util.Map)constraintToCount).put(group, new java.lang.Integer(((java.lang.Integer)(object)((java.util.Map)constraintToCount).get(group)).intValue() + 1));
                            } else
                            {
                                ((java.util.Map)constraintToCount).put(group, new java.lang.Integer(1));
                            }
                        }
                    }
                    enumerator3 = ((java.util.Map)constraintToCount).keySet().iterator();
                    while (enumerator3.hasNext()) {
                        com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator3.next();
                        // The +0.001 keeps the share just below count/degree. With degree 3 and
                        // two group neighbours, 2/3.001 ≈ 0.666 passes. With degree 2 and one
                        // group neighbour, 1/2.001 ≈ 0.4998 does not.
                        double percentage = ((java.lang.Integer)(object)((java.util.Map)constraintToCount).get((object)constraint)).intValue() / (degree + 0.001);
                        if (percentage > 0.6)
                        {
                            java.util.List list = (java.util.List)(object)((java.util.Map)openGroupToRelatedNodes).get((object)constraint);
                            list.add(new com.soldetro.util.TSPair((object)new java.lang.Double(percentage), (object)vertex));
                        }
                    }
                }
            }
            vertexIter = ((java.util.Map)openGroupToRelatedNodes).keySet().iterator();
            while (vertexIter.hasNext()) {
                com.soldetro.service.layout.TSOpenGroupConstraint constraint = (com.soldetro.service.layout.TSOpenGroupConstraint)vertexIter.next();
                java.util.List k = (java.util.List)(object)((java.util.Map)openGroupToRelatedNodes).get((object)constraint);
                // Candidates are ordered with PairValueComparer and then taken greedily in that
                // order.
                com.soldetro.util.TSSort.sort(k, (java.util.Comparator)new PairValueComparer(this));
                // The budget is one fifth of the members' total area. Example: members of area 200
                // give a budget of 40. Candidates of area 30, 16 and 9, in that order, take 30,
                // skip 16 (only 10 remains) and take 9.
                double totalArea = ((java.lang.Double)(object)((java.util.Map)totalGroupArea).get((object)constraint)).doubleValue() / 5d;
                java.util.Iterator iter = k.iterator();
                while (iter.hasNext()) {
                    com.soldetro.drawing.TSDNode n = (com.soldetro.drawing.TSDNode)(object)((com.soldetro.util.TSConstPair)(com.soldetro.util.TSPair)iter.next()).getSecondObject();
                    double area = n.getWidth() * n.getHeight();
                    if (area <= totalArea)
                    {
                        constraint.addNode((com.soldetro.graph.TSNode)n);
                        totalArea = totalArea - area;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the output NodeIndexMap, sized by the layered graph's node count. Node indices
        /// come from nodeRanks, and the four group lists are stored as they stand after
        /// distribution and SortGroups.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StoreResult()
        {
            NodeIndexMap result = new NodeIndexMap(this.layeredGraph.numberOfNodes());
            result.SetNodeIndices(this.nodeRanks.GetMap());
            ((ListContainer)result).SetPrimaryList(this.nodeGroupA);
            result.SetSecondaryList(this.nodeGroupB);
            result.SetTertiaryList(this.nodeGroupC);
            result.SetQuaternaryList(this.nodeGroupD);
            ((AlgorithmBase)this).SetOutput((GraphObjectBase)result);
        }

        /// <summary>
        /// One placement pass. Duplicate-edge chain nodes are taken out of the layers, paths are
        /// resolved, and SugiyamaLayout runs with the given iteration count. The removed nodes are
        /// then put back with their mirrors' weights, and paths that cross earlier ones are
        /// dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunPlacement(int iterations)
        {
            // Runs first, so the removed chain nodes are absent during ResolvePaths and placement.
            // RestoreReversedNodes reinserts exactly this list.
            java.util.List originalEdges = this.RemoveParallelEdges();
            this.ResolvePaths();
            SugiyamaLayout placement = new SugiyamaLayout();
            LayoutOptions4 orthogonalRouter = new LayoutOptions4();
            ((LayoutSettings2)orthogonalRouter).Graph(this.GetGraph());
            orthogonalRouter.SetLayoutRoot(this.layeredGraph);
            ((LayoutSpecification)orthogonalRouter).SetNodeList(this.pathItems);
            orthogonalRouter.SetIterations(iterations);
            orthogonalRouter.SetLevelDirection(this.settings.GetLevelDirection());
            ((LayoutSpecification)orthogonalRouter).SetSpacing(this.settings.GetSpacing());
            orthogonalRouter.BottomMargin(this.settings.BottomMargin());
            orthogonalRouter.TopMargin(this.settings.TopMargin());
            ((AlgorithmBase)placement).Initialize((GraphObjectBase)orthogonalRouter);
            placement.RunStep();
            this.RestoreReversedNodes(originalEdges);
            this.RemoveCrossingPaths();
        }

        /// <summary>
        /// Turns a side value by whole quarter turns along the cycle 4, 1, 8, 2, 4. Each 90 degrees
        /// moves one place, and an angle that is not a multiple of 90 rounds up to the next step.
        /// Example: 4 turned 180 goes 4 to 1 to 8. Values outside the cycle, such as 15, come back
        /// unchanged.
        /// </summary>
        private int RotateSide(int sourceConnection, int angle)
        {
            for (int i = 0; i < angle; i += 90)
            {
                switch (sourceConnection)
                {
                    case 4: sourceConnection = 1;
                        break;
                    case 1: sourceConnection = 8;
                        break;
                    case 8: sourceConnection = 2;
                        break;
                    case 2: sourceConnection = 4;
                        break;
                }
            }
            return sourceConnection;
        }

        /// <summary>
        /// For edges touching a boundary group, overwrites the side values the caller set. A source
        /// in A, B, D or C gets source side 2, 1, 4 or 8, and the target end gets the same mapping
        /// in the cost slot. Groups are tested in the order A, B, D, C, so a node in several groups
        /// takes the first match. Ends outside every group, and all edges when every group is
        /// empty, keep their values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void AssignEdgeSides(EdgeRouteCache resizer)
        {
            if (this.nodeGroupA.isEmpty() && this.nodeGroupB.isEmpty() && this.nodeGroupD.isEmpty() && this.nodeGroupC.isEmpty())
            {
                return;
            }
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            NodeSet groupA = new NodeSet((java.util.Collection)this.nodeGroupA);
            NodeSet groupB = new NodeSet((java.util.Collection)this.nodeGroupB);
            NodeSet groupD = new NodeSet((java.util.Collection)this.nodeGroupD);
            NodeSet groupC = new NodeSet((java.util.Collection)this.nodeGroupC);
            java.util.Iterator enumerator = graph.edges().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)enumerator.next();
                com.soldetro.drawing.TSDNode srcNode = (com.soldetro.drawing.TSDNode)(object)edge.getSourceNode();
                com.soldetro.drawing.TSDNode tgtNode = (com.soldetro.drawing.TSDNode)(object)edge.getTargetNode();
                if (((java.util.Set)groupA).contains((object)srcNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeWeight(edge, 2);
                } else if (((java.util.Set)groupB).contains((object)srcNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeWeight(edge, 1);
                } else if (((java.util.Set)groupD).contains((object)srcNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeWeight(edge, 4);
                } else if (((java.util.Set)groupC).contains((object)srcNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeWeight(edge, 8);
                }
                if (((java.util.Set)groupA).contains((object)tgtNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeCost(edge, 2);
                } else if (((java.util.Set)groupB).contains((object)tgtNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeCost(edge, 1);
                } else if (((java.util.Set)groupD).contains((object)tgtNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeCost(edge, 4);
                } else if (((java.util.Set)groupC).contains((object)tgtNode))
                {
                    ((LayoutSettings2)resizer).SetEdgeCost(edge, 8);
                }
            }
        }

        /// <summary>
        /// Shared setup for any LayoutSettings4 resizer. It sets the fixed nodes, default and edge
        /// spacings and layer list, and uses the separation graph and solver as source or target
        /// layers by orientation. It then applies alignment locks, optional per-node level flags
        /// and per-node spacing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureSpacing(LayoutSettings4 resizer)
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            ((LayoutSettings2)resizer).Graph(graph);
            // Fixed nodes are the obstacles plus the settings' extra nodes.
            NodeSet fixedNodes = new NodeSet((java.util.Collection)this.GetObstacles());
            ((java.util.Set)fixedNodes).addAll((java.util.Collection)this.settings.ExtraNodes());
            ((LayoutSettings2)resizer).FixedNodes((java.util.Set)fixedNodes);
            resizer.SetDefaultHorizontalSpacing(this.settings.GetSpacing().GetHorizontalOffset());
            resizer.SetDefaultVerticalSpacing(this.settings.GetSpacing().GetVerticalOffset());
            resizer.SetLayerList(this.layoutContext.GetNodeList());
            // On axis 0 the separation graph supplies the source layers and the solver the target
            // layers; axis 1 swaps them. Each branch builds a new separation graph.
            if (this.orientation == 0)
            {
                resizer.SetSourceLayers(this.BuildSeparationGraph());
                resizer.SetTargetLayers(this.layoutContext.GetSolver());
                resizer.SetBalanced(true);
            } else
            {
                resizer.SetSourceLayers(this.layoutContext.GetSolver());
                resizer.SetTargetLayers(this.BuildSeparationGraph());
                resizer.SetReversed(true);
            }
            resizer.SetSnapped(true);
            // Edge spacings take the opposite offsets: vertical edge spacing uses the horizontal
            // offset, and horizontal edge spacing uses the vertical offset.
            resizer.SetEdgeVerticalSpacing(this.settings.GetSpacing().GetHorizontalOffset());
            resizer.SetEdgeHorizontalSpacing(this.settings.GetSpacing().GetVerticalOffset());
            resizer.SetDefaultGraphVerticalSpacing(this.settings.GetSpacing().GetHorizontalBase());
            resizer.SetDefaultGraphHorizontalSpacing(this.settings.GetSpacing().GetVerticalBase());
            this.ApplyAlignmentLocks(resizer);
            // Without variable level spacing, the layer slot that held the solver is cleared.
            // Every node then gets flag 12 on axis 0 or flag 3 on axis 1.
            if (!this.settings.IsVariableLevelSpacing())
            {
                int fRType;
                if (this.orientation == 0)
                {
                    fRType = 12;
                    resizer.SetTargetLayers((ConstraintGraph)null);
                } else
                {
                    fRType = 3;
                    resizer.SetSourceLayers((ConstraintGraph)null);
                }
                java.util.Iterator nodeIter = graph.nodes().iterator();
                while (nodeIter.hasNext()) {
                    com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIter.next();
                    resizer.SetNodeFlag(node, fRType, true);
                }
            }
            NodeSet groupA = new NodeSet((java.util.Collection)this.nodeGroupA);
            NodeSet groupB = new NodeSet((java.util.Collection)this.nodeGroupB);
            NodeSet groupD = new NodeSet((java.util.Collection)this.nodeGroupD);
            NodeSet groupC = new NodeSet((java.util.Collection)this.nodeGroupC);
            // Group separation is the larger of the spacing offset and half a margin. With
            // vertical offset 10 and top margin 30, A and B nodes get 15.
            double horizontalSeparation = (double)java.lang.Math.max(this.settings.GetSpacing().GetHorizontalOffset(), this.settings.BottomMargin() / 2d);
            double verticalSeparation = (double)java.lang.Math.max(this.settings.GetSpacing().GetVerticalOffset(), this.settings.TopMargin() / 2d);
            NodeSpacingModel layout = this.settings.GetSpacing();
            double horizontalBase = (double)layout.GetHorizontalBase();
            double horizontalFactor = (double)layout.GetHorizontalFactor();
            double verticalBase = (double)layout.GetVerticalBase();
            double verticalFactor = (double)layout.GetVerticalFactor();
            java.util.Iterator enumerator = graph.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode u = (com.soldetro.drawing.TSDNode)enumerator.next();
                // A and B nodes get only the spacing with flag true, using the vertical
                // separation. C and D nodes get only the one with flag false, using the horizontal
                // separation. Other nodes get both, each from the original size times factor plus
                // base: height 40, factor 0.5 and base 10 give 30.
                if (((java.util.Set)groupA).contains((object)u) || ((java.util.Set)groupB).contains((object)u))
                {
                    resizer.SetObjectSpacing((com.soldetro.graph.PrinoVanObject)u, verticalSeparation, true);
                } else if (((java.util.Set)groupC).contains((object)u) || ((java.util.Set)groupD).contains((object)u))
                {
                    resizer.SetObjectSpacing((com.soldetro.graph.PrinoVanObject)u, horizontalSeparation, false);
                } else
                {
                    resizer.SetObjectSpacing((com.soldetro.graph.PrinoVanObject)u, u.getOriginalHeight() * verticalFactor + verticalBase, true);
                    resizer.SetObjectSpacing((com.soldetro.graph.PrinoVanObject)u, u.getOriginalWidth() * horizontalFactor + horizontalBase, false);
                }
            }
        }

        /// <summary>
        /// Picks the side for an edge's source end in an unrotated frame, then turns it for the
        /// level direction: 90 for direction 2, 180 for direction 1, 270 for direction 0, and none
        /// for direction 3. Needs nodeRanks and the next-node map built by RouteBoundaryEdges.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetSourceSide(com.soldetro.drawing.TSDEdge edge)
        {
            int thePort;
            // For edges across ranks: 4 when the graph is directed; otherwise 4 if the source rank
            // is lower and 8 if not. For edges within a rank: 2 if the target directly follows the
            // source, 1 if the source directly follows the target, otherwise 4.
            if (this.nodeRanks.GetValue(edge.getSourceNode()) != this.nodeRanks.GetValue(edge.getTargetNode()))
            {
                if (this.settings.IsDirected())
                {
                    thePort = 4;
                } else
                {
                    thePort = this.nodeRanks.GetValue(edge.getSourceNode()) < this.nodeRanks.GetValue(edge.getTargetNode()) ? 4 : 8;
                }
            } else
            {
                if (this.IsNextInLayer(edge.getSourceNode(), edge.getTargetNode()))
                {
                    thePort = 2;
                } else
                {
                    thePort = this.IsNextInLayer(edge.getTargetNode(), edge.getSourceNode()) ? 1 : 4;
                }
            }
            // Example: a directed cross-rank edge in direction 1 starts at 4 and turned 180
            // becomes 8.
            switch (this.settings.GetLevelDirection())
            {
                case 2: thePort = this.RotateSide(thePort, 90);
                    break;
                case 1: thePort = this.RotateSide(thePort, 180);
                    break;
                case 0: thePort = this.RotateSide(thePort, 270);
                    break;
            }
            return thePort;
        }

        /// <summary>
        /// Return true if <code>node2</code> should be immediately after <code>node1</code>
        /// in the same layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsNextInLayer(com.soldetro.graph.TSNode node1, com.soldetro.graph.TSNode node2)
        {
            // Reads the map from BuildNextNodeMap. A node with no entry yields null, which matches
            // only a null node2.
            return (object)this.nextNodeInLayer.get((object)node1) == (object)node2;
        }

        /// <summary>
        /// Decides which constraints shape ranks. Group and alignment constraints always do. Band
        /// floating regions do when their orientation differs from the layout's. Separation and
        /// sequence constraints do when their direction lies on the same axis as the level
        /// direction. Any other type gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsLayerConstraint(com.soldetro.service.TSConstraint constraint)
        {
            int ret = 0;
            if ((object)constraint is com.soldetro.service.layout.TSClosedGroupConstraint || (object)constraint is com.soldetro.service.layout.TSOpenGroupConstraint || (object)constraint is com.soldetro.service.layout.TSAlignmentConstraint)
            {
                ret = 1;
            } else if ((object)constraint is com.soldetro.service.layout.TSBandFloatingRegionConstraint)
            {
                com.soldetro.service.layout.TSBandFloatingRegionConstraint r = (com.soldetro.service.layout.TSBandFloatingRegionConstraint)(object)constraint;
                ret = r.getOrientation() != this.orientation ? 1 : 0;
            } else if ((object)constraint is com.soldetro.service.layout.TSSeparationConstraint || (object)constraint is com.soldetro.service.layout.TSSequenceConstraint)
            {
                int direction = ((com.soldetro.service.layout.TSHasDirectionConstraint)(object)constraint).getDirection();
                int s = this.settings.GetLevelDirection();
                // Example: level direction 0 (axis 1) accepts a direction-2 sequence (axis 1) but
                // rejects a direction-1 sequence (axis 0).
                ret = this.GetAxis(direction) == this.GetAxis(s) ? 1 : 0;
            }
            return ret != 0;
        }

        /// <summary>
        /// Packs the ranks of several components. It orders them, groups them into rows, and stacks
        /// the components of each row in a common rank range. It then shifts every row to start one
        /// rank after the previous row ends.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ArrangeComponents(java.util.List vertexArrangements)
        {
            NodeSet sinks = new NodeSet((java.util.Collection)this.GetSinkGroup());
            NodeSet sources = new NodeSet((java.util.Collection)this.GetSourceGroup());
            vertexArrangements = this.OrderArrangements(vertexArrangements);
            java.util.List rows = this.GroupIntoRows(vertexArrangements, (java.util.Set)sinks, (java.util.Set)sources);
            java.util.Iterator enumerator = rows.iterator();
            java.util.List previousNodeList;
            while (enumerator.hasNext()) {
                previousNodeList = (java.util.List)enumerator.next();
                this.StackArrangements(previousNodeList, (java.util.Set)sinks, (java.util.Set)sources);
            }
            // GroupIntoRows always returns at least one row, so the first row can be taken without
            // a check.
            enumerator = rows.iterator();
            previousNodeList = (java.util.List)enumerator.next();
            while (enumerator.hasNext()) {
                java.util.List nodeList = (java.util.List)enumerator.next();
                this.PlaceAfter(previousNodeList, nodeList, (java.util.Set)sinks, (java.util.Set)sources);
                previousNodeList = nodeList;
            }
        }

        /// <summary>
        /// Adds amount to the rank of each listed node; a negative amount moves nodes to lower
        /// ranks. Nodes listed twice are shifted twice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShiftRanks(java.util.List nodeList, int amount)
        {
            java.util.Iterator enumerator = nodeList.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)enumerator.next();
                this.nodeRanks.SetValue((com.soldetro.graph.TSNode)node, this.nodeRanks.GetValue((com.soldetro.graph.TSNode)node) + amount);
            }
        }

        /// <summary>
        /// Empties nodes into two targets. Nodes with out-degree above zero go to connectedTarget
        /// and the rest go to otherTarget, at the front when atFront is set and at the end
        /// otherwise. The source list is always empty afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DistributeNodes(java.util.List nodes, java.util.List connectedTarget, java.util.List otherTarget, bool atFront)
        {
            // With atFront set, connected nodes are inserted one by one at index 0, so they end up
            // in reverse order.
            java.util.Iterator enumerator = nodes.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (node.outDegree() > 0)
                {
                    if (atFront)
                    {
                        connectedTarget.add(0, (object)node);
                    } else
                    {
                        connectedTarget.add(node);
                    }
                    enumerator.remove();
                }
            }
            // Remaining nodes are taken from the end. With atFront, [p, r] end up as p, r at the
            // front of otherTarget; without it, they are appended as r, p.
            while (!nodes.isEmpty())
            {
                object node = nodes.remove(nodes.size() - 1);
                if (atFront)
                {
                    otherTarget.add(0, node);
                } else
                {
                    otherTarget.add(node);
                }
            }
        }

        /// <summary>
        /// Shifts one row so its lowest rank is one past the highest rank of the previous row,
        /// ignoring sink and source nodes on both sides. Sinks and sources in the row are not
        /// moved. Example: previous maximum 4 and row minimum 0 give a shift of +5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PlaceAfter(java.util.List previousArrangements, java.util.List arrangements, java.util.Set sinks, java.util.Set sources)
        {
            NodeList previousNodes = new NodeList();
            java.util.Iterator enumerator = previousArrangements.iterator();
            while (enumerator.hasNext()) {
                java.util.List arrangement = (java.util.List)enumerator.next();
                ((java.util.List)previousNodes).addAll((java.util.Collection)arrangement);
            }
            ((java.util.List)previousNodes).removeAll((java.util.Collection)sinks);
            ((java.util.List)previousNodes).removeAll((java.util.Collection)sources);
            NodeList nodes = new NodeList();
            enumerator = arrangements.iterator();
            while (enumerator.hasNext()) {
                java.util.List arrangement = (java.util.List)enumerator.next();
                ((java.util.List)nodes).addAll((java.util.Collection)arrangement);
            }
            ((java.util.List)nodes).removeAll((java.util.Collection)sinks);
            ((java.util.List)nodes).removeAll((java.util.Collection)sources);
            this.ShiftRanks((java.util.List)nodes, this.GetMaxRank((java.util.List)previousNodes) + 1 - this.GetMinRank((java.util.List)nodes));
        }

        /// <summary>
        /// Ranks one component on its own. Its nodes are inserted back into the emptied graph, and
        /// ConstraintLayout4 runs over them with the component's constraints plus two separation
        /// constraints. The nodes are removed again before the algorithm's output is returned as
        /// the component's rank map.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private NodeIndexMap2 LayoutComponent(java.util.List component, java.util.List componentConstraints, java.util.Set freeNodes, java.util.Set groupA, java.util.Set groupB, java.util.Set groupC, java.util.Set groupD)
        {
            // componentConstraints is null for a component with no layer constraints, and the
            // separations below are then its only entries. A non-null list is extended in place.
            java.util.List vertexArrangement = componentConstraints;
            com.soldetro.drawing.TSDGraph g = this.GetGraph();
            if (vertexArrangement == null)
            {
                vertexArrangement = new NodeList();
            }
            NodeList blocks = new NodeList();
            java.util.Iterator enumerator = component.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)enumerator.next();
                g.insert((com.soldetro.graph.TSNode)subgraph);
                // blocks holds nodes in the settings' SourceNodes (those absent from freeNodes)
                // and nodes in any group. It is passed to the algorithm as SourceNodes.
                if (!freeNodes.contains((object)subgraph) || groupA.contains((object)subgraph) || groupB.contains((object)subgraph) || groupC.contains((object)subgraph) || groupD.contains((object)subgraph))
                {
                    ((java.util.List)blocks).add(subgraph);
                }
            }
            // On axis 0 the C and D groups bound the component, with direction 1. On axis 1 the A
            // and B groups bound it, with direction 0.
            java.util.Set firstSet = groupA;
            java.util.Set secondSet = groupB;
            int direction = 0;
            if (this.orientation == 0)
            {
                firstSet = groupC;
                secondSet = groupD;
                direction = 1;
            }
            com.soldetro.service.layout.TSSeparationConstraint topRightSequence = new com.soldetro.service.layout.TSSeparationConstraint();
            com.soldetro.service.layout.TSSeparationConstraint leftBottomSequence = new com.soldetro.service.layout.TSSeparationConstraint();
            topRightSequence.setDirection(direction);
            topRightSequence.setSpacing(0.0);
            leftBottomSequence.setDirection(direction);
            leftBottomSequence.setSpacing(0.0);
            enumerator = component.iterator();
            // As in BuildConstraints, firstSet nodes come before the rest and secondSet nodes
            // after it. A node in both sets counts only for firstSet.
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (firstSet.contains((object)subgraph))
                {
                    topRightSequence.addNodeToFirstList((com.soldetro.graph.TSNode)subgraph);
                } else if (secondSet.contains((object)subgraph))
                {
                    leftBottomSequence.addNodeToSecondList((com.soldetro.graph.TSNode)subgraph);
                } else
                {
                    topRightSequence.addNodeToSecondList((com.soldetro.graph.TSNode)subgraph);
                    leftBottomSequence.addNodeToFirstList((com.soldetro.graph.TSNode)subgraph);
                }
            }
            if (((com.soldetro.service.layout.TSTwoNodeListsConstraint)topRightSequence).checkValidity())
            {
                vertexArrangement.add(topRightSequence);
            }
            if (((com.soldetro.service.layout.TSTwoNodeListsConstraint)leftBottomSequence).checkValidity())
            {
                vertexArrangement.add(leftBottomSequence);
            }
            ConstraintLayout4 blockLayout = new ConstraintLayout4();
            IntegerHolder constrainedNodeLayoutAlgorithm = new IntegerHolder();
            ((LayoutSettings2)constrainedNodeLayoutAlgorithm).Graph(g);
            ((LayoutSpecification)constrainedNodeLayoutAlgorithm).SetNodeList(vertexArrangement);
            ((LayoutSettings2)constrainedNodeLayoutAlgorithm).SourceNodes((java.util.List)blocks);
            constrainedNodeLayoutAlgorithm.SetPrimaryValue(this.settings.GetLevelDirection());
            constrainedNodeLayoutAlgorithm.SetLevelAlignment(this.settings.GetLevelAlignment());
            ((LayoutSpecification)constrainedNodeLayoutAlgorithm).SetSpacing(this.settings.GetSpacing());
            constrainedNodeLayoutAlgorithm.SetBackwardEdgeMode(this.settings.GetBackwardEdgeMode());
            ((LayoutSettings2)constrainedNodeLayoutAlgorithm).Padding((double)0.0);
            ((AlgorithmBase)blockLayout).Initialize((GraphObjectBase)constrainedNodeLayoutAlgorithm);
            blockLayout.RunStep();
            // Removes the component again, so ComputeRanks can insert the next one into an empty
            // graph.
            enumerator = component.iterator();
            while (enumerator.hasNext()) {
                g.remove((com.soldetro.graph.TSNode)(com.soldetro.drawing.TSDNode)enumerator.next());
            }
            return (NodeIndexMap2)(object)blockLayout.GetOutput();
        }

        /// <summary>
        /// Places the components of one row in a shared rank range from 0 to maxSpan-1. Components
        /// with sinks but no sources start at rank 0, and those with sources but no sinks end at
        /// maxSpan-1. The rest go where they raise the per-rank node count least. Sink and source
        /// nodes are left out of spans, shifts and counts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StackArrangements(java.util.List rotatedList, java.util.Set sinks, java.util.Set sources)
        {
            NodeList oddLayers = new NodeList();
            NodeList evenLayers = new NodeList();
            NodeList eots = new NodeList();
            // maxSpan is the largest rank span in the row. geometricSequence counts placed nodes
            // per rank within that range.
            int maxSpan = int.MinValue;
            java.util.Iterator enumerator = rotatedList.iterator();
            while (enumerator.hasNext()) {
                java.util.List vertexArrangement = (java.util.List)enumerator.next();
                NodeList arr = new NodeList((java.util.Collection)vertexArrangement);
                bool hasSinks = ((java.util.List)arr).removeAll((java.util.Collection)sinks);
                bool hasSources = ((java.util.List)arr).removeAll((java.util.Collection)sources);
                if (hasSinks && !hasSources)
                {
                    ((java.util.List)oddLayers).add(arr);
                } else if (hasSources && !hasSinks)
                {
                    ((java.util.List)evenLayers).add(arr);
                } else
                {
                    ((java.util.List)eots).add(arr);
                }
                maxSpan = java.lang.Math.max(maxSpan, this.GetRankSpan((java.util.List)arr));
            }
            int[] geometricSequence = new int[maxSpan];
            enumerator = ((java.util.List)oddLayers).iterator();
            while (enumerator.hasNext()) {
                java.util.List vertexArrangement = (java.util.List)enumerator.next();
                this.ShiftRanks(vertexArrangement, -this.GetMinRank(vertexArrangement));
                this.CountNodesPerRank(vertexArrangement, geometricSequence);
            }
            enumerator = ((java.util.List)evenLayers).iterator();
            while (enumerator.hasNext()) {
                java.util.List vertexArrangement = (java.util.List)enumerator.next();
                this.ShiftRanks(vertexArrangement, maxSpan - 1 - this.GetMaxRank(vertexArrangement));
                this.CountNodesPerRank(vertexArrangement, geometricSequence);
            }
            // Mixed components are placed after the fixed ones, so their offsets take those counts
            // into account.
            enumerator = ((java.util.List)eots).iterator();
            while (enumerator.hasNext()) {
                java.util.List vertexArrangement = (java.util.List)enumerator.next();
                this.PlaceAtBestOffset(vertexArrangement, geometricSequence);
            }
        }

        /// <summary>
        /// Tries every start rank for the component and keeps the one with the lowest resulting
        /// peak of nodes per rank, choosing the earliest on ties. It then shifts the component
        /// there and adds its nodes to the counts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PlaceAtBestOffset(java.util.List vertexArrangement, int[] geometry)
        {
            int maxNodesPerLayer = int.MinValue;
            int i = 0;
            while (i < geometry.Length)
            {
                maxNodesPerLayer = java.lang.Math.max(maxNodesPerLayer, geometry[i]);
                i++;
            }
            java.util.List orderPreservedGraphSets = this.SplitByRank(vertexArrangement);
            int verticesPerCompSet = this.GetRankSpan(vertexArrangement);
            int start = 0;
            int min = int.MaxValue;
            int j = 0;
            // Example: counts [3,1,1,2], rank slices of sizes 1 and 2, and a current peak of 3.
            // Start 0 gives 4 and start 1 gives 3. Start 2 cannot go below 3, so start 1 is kept.
            while (j <= geometry.Length - verticesPerCompSet)
            {
                int max = maxNodesPerLayer;
                int index = 0;
                java.util.Iterator iter = orderPreservedGraphSets.iterator();
                // The inner loop stops once max reaches the best value so far, because that start
                // can no longer win.
                while (iter.hasNext() && max < min)
                {
                    java.util.List compset = (java.util.List)iter.next();
                    max = java.lang.Math.max(max, compset.size() + geometry[index + j]);
                    index++;
                }
                if (max < min)
                {
                    start = j;
                    min = max;
                }
                j++;
            }
            this.ShiftRanks(vertexArrangement, start - this.GetMinRank(vertexArrangement));
            this.CountNodesPerRank(vertexArrangement, geometry);
        }

        /// <summary>
        /// True when every list element is in the set; an empty list gives true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ContainsAll(java.util.Set set, java.util.List list)
        {
            java.util.Iterator enumerator = list.iterator();
            while (enumerator.hasNext()) {
                if (set.contains((object)enumerator.next()))
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compaction pass. It appends layer constraints to pathItems, then runs CompactionLayout
        /// over tree settings built from the layout context's graph variables and chains,
        /// obstacles, margins, spacing, level options, mode and padding.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunTreePlacement(bool balanced)
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            // Appends to pathItems, so each call must follow a ResolvePaths that resets the list.
            // Every sequence in PlaceNodes does this, either directly or through RunPlacement.
            this.AddLayerConstraints(this.pathItems);
            // The graph variables are prepared before compaction and finished after it. The
            // begin, rollback and commit calls are kept in that order around the run.
            this.layoutContext.GetGraphVars().BeginChanges();
            CompactionLayout compaction = new CompactionLayout();
            TreeLayoutSpecification planarLayout = new TreeLayoutSpecification();
            ((LayoutSettings2)planarLayout).Graph(graph);
            ((LayoutSettings2)planarLayout).FixedNodes(this.GetObstacles());
            ((LayoutSettings2)planarLayout).ExtraNodes(this.settings.ExtraNodes());
            planarLayout.SetTree(this.layoutContext.GetGraphVars());
            planarLayout.SetChildNodes(this.layoutContext.GetChains());
            ((LayoutSpecification)planarLayout).SetSpacing(this.settings.GetSpacing());
            ((LayoutSettings2)planarLayout).BottomMargin(this.settings.BottomMargin());
            ((LayoutSettings2)planarLayout).TopMargin(this.settings.TopMargin());
            planarLayout.SetVariableLevelSpacing(this.settings.IsVariableLevelSpacing());
            planarLayout.SetLevelAlignment(this.settings.GetLevelAlignment());
            planarLayout.SetLevelDirection(this.settings.GetLevelDirection());
            planarLayout.SetMode(this.settings.GetMode());
            ((LayoutSpecification)planarLayout).SetLayoutRoot(this.layeredGraph);
            ((LayoutSpecification)planarLayout).SetNodeList(this.pathItems);
            planarLayout.SetBalanced(balanced);
            ((LayoutSettings2)planarLayout).Padding(this.settings.Padding());
            ((AlgorithmBase)compaction).Initialize((GraphObjectBase)planarLayout);
            compaction.RunStep();
            this.layoutContext.GetGraphVars().RollbackChanges();
            this.layoutContext.GetGraphVars().CommitChanges();
        }

        /// <summary>
        /// Builds a new LayeredGraph from the current ranks. With allNodes it takes every node of
        /// the working graph; otherwise it takes nodes of the settings' graph that are not in
        /// SourceNodes. withoutEdges passes an empty edge list; otherwise the edges of the
        /// settings' graph not in TargetNodes are used. A BendPositionAdjuster step then runs over
        /// the new graph.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayeredGraph(bool keepRanks, bool allNodes, bool withoutEdges)
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            java.util.List nodes;
            NodeSet excluded;
            java.util.Iterator iter;
            if (allNodes)
            {
                nodes = graph.nodes();
            } else
            {
                excluded = new NodeSet((java.util.Collection)this.settings.SourceNodes());
                nodes = new java.util.LinkedList();
                iter = this.settings.Graph().nodes().iterator();
                while (iter.hasNext()) {
                    com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iter.next();
                    if (!((java.util.Set)excluded).contains((object)node))
                    {
                        nodes.add(node);
                    }
                }
            }
            java.util.List edges;
            if (withoutEdges)
            {
                edges = new NodeList();
            } else
            {
                excluded = new NodeSet((java.util.Collection)this.settings.TargetNodes());
                edges = new java.util.LinkedList();
                iter = this.settings.Graph().edges().iterator();
                while (iter.hasNext()) {
                    com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)iter.next();
                    if (!((java.util.Set)excluded).contains((object)edge))
                    {
                        edges.add(edge);
                    }
                }
            }
            LayeredGraph.ResetStatics();
            // keepRanks is passed on with the rank map, level direction and the four groups. The
            // previous layered graph is dropped, so constraint items mapped through it must be
            // resolved again.
            this.layeredGraph = new LayeredGraph(graph, this.nodeRanks.GetMap(), keepRanks, nodes, edges, this.settings.GetLevelDirection(), this.nodeGroupA, this.nodeGroupB, this.nodeGroupC, this.nodeGroupD);
            BendPositionAdjuster adjuster = new BendPositionAdjuster();
            LayoutContext2 context = new LayoutContext2();
            ((GraphReference)context).SetGraph(graph);
            context.SetSettings(this.layeredGraph);
            context.SetMode(this.settings.GetLevelDirection());
            ((AlgorithmBase)adjuster).Initialize((GraphObjectBase)context);
            adjuster.RunStep();
        }

        /// <summary>
        /// Sorts one layer in place with AxisComparer. index must name an existing layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SortLayer(int index)
        {
            com.soldetro.util.TSSort.sort((java.util.List)this.layeredGraph.GetLayer(index), (java.util.Comparator)new AxisComparer(this));
        }

        /// <summary>
        /// With keep node sizes set, locks the resizer fully and does nothing else. Otherwise,
        /// nodes of fulfilled alignment constraints with alignment 0 are selected when the
        /// constraint's orientation is 0 and locked for any other orientation. Every node of the
        /// four groups is then both selected and locked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyAlignmentLocks(LayoutSettings4 resizer)
        {
            if (this.settings.IsKeepNodeSizes())
            {
                resizer.SetFullyLocked(true);
            } else
            {
                java.util.Iterator enumerator = this.constraints.iterator();
                while (enumerator.hasNext()) {
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator.next();
                    if (constraint.isFulfilled() && (object)constraint is com.soldetro.service.layout.TSAlignmentConstraint)
                    {
                        com.soldetro.service.layout.TSAlignmentConstraint alignConstraint = (com.soldetro.service.layout.TSAlignmentConstraint)(object)constraint;
                        if (alignConstraint.getAlignment() == 0)
                        {
                            java.util.Iterator iter = alignConstraint.getNodeList().iterator();
                            while (iter.hasNext()) {
                                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iter.next();
                                if (alignConstraint.getOrientation() == 0)
                                {
                                    resizer.SetNodeSelected(node, true);
                                } else
                                {
                                    resizer.SetNodeLocked(node, true);
                                }
                            }
                        }
                    }
                }
                com.soldetro.util.TSArrayList allGroupNodes = new com.soldetro.util.TSArrayList((java.util.Collection)this.nodeGroupA);
                ((java.util.List)allGroupNodes).addAll((java.util.Collection)this.nodeGroupB);
                ((java.util.List)allGroupNodes).addAll((java.util.Collection)this.nodeGroupC);
                ((java.util.List)allGroupNodes).addAll((java.util.Collection)this.nodeGroupD);
                enumerator = ((java.util.List)allGroupNodes).iterator();
                while (enumerator.hasNext()) {
                    com.soldetro.drawing.TSDNode n = (com.soldetro.drawing.TSDNode)enumerator.next();
                    resizer.SetNodeSelectedAndLocked(n, true);
                }
            }
        }

        /// <summary>
        /// Mirror of GetSourceSide for the target end, with the same rotation by level direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetTargetSide(com.soldetro.drawing.TSDEdge edge)
        {
            int thePort;
            // For edges across ranks: 8 when the graph is directed; otherwise 8 if the source rank
            // is lower and 4 if not. For edges within a rank: 1 if the target directly follows the
            // source, 2 if the source directly follows the target, otherwise 4.
            if (this.nodeRanks.GetValue(edge.getSourceNode()) != this.nodeRanks.GetValue(edge.getTargetNode()))
            {
                if (this.settings.IsDirected())
                {
                    thePort = 8;
                } else
                {
                    thePort = this.nodeRanks.GetValue(edge.getSourceNode()) < this.nodeRanks.GetValue(edge.getTargetNode()) ? 8 : 4;
                }
            } else
            {
                if (this.IsNextInLayer(edge.getSourceNode(), edge.getTargetNode()))
                {
                    thePort = 1;
                } else
                {
                    thePort = this.IsNextInLayer(edge.getTargetNode(), edge.getSourceNode()) ? 2 : 4;
                }
            }
            // Example: a directed cross-rank edge in direction 0 starts at 8 and turned 270 goes 8
            // to 2 to 4 to 1.
            switch (this.settings.GetLevelDirection())
            {
                case 2: thePort = this.RotateSide(thePort, 90);
                    break;
                case 1: thePort = this.RotateSide(thePort, 180);
                    break;
                case 0: thePort = this.RotateSide(thePort, 270);
                    break;
            }
            return thePort;
        }

        /// <summary>
        /// Peak number of nodes on a single rank of the list. Example: ranks 2, 2 and 3 give counts
        /// [2,1] and return 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetMaxNodesPerRank(java.util.List compSet)
        {
            int min = this.GetMinRank(compSet);
            int[] maxNodesPerLayer = new int[this.GetRankSpan(compSet)];
            java.util.Iterator iter = compSet.iterator();
            while (iter.hasNext()) {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iter.next();
                int x = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)node) - min;
                maxNodesPerLayer[x] = maxNodesPerLayer[x] + 1;
            }
            int maximumMaxNodesPerLayer = int.MinValue;
            int j = 0;
            while (j < maxNodesPerLayer.Length)
            {
                maximumMaxNodesPerLayer = java.lang.Math.max(maximumMaxNodesPerLayer, maxNodesPerLayer[j]);
                j++;
            }
            return maximumMaxNodesPerLayer;
        }

        /// <summary>
        /// Splits components into rows. When any component holds both sink and source nodes, all
        /// components form a single row. Otherwise a row count is chosen from the components' peaks
        /// and spans, and components are filled greedily into rows of about equal peak total. The
        /// result always has at least one row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List GroupIntoRows(java.util.List graphSets, java.util.Set leftSources, java.util.Set rightSources)
        {
            // The scan stops at the first component that contains nodes of both sets.
            int found = 0;
            java.util.Iterator enumerator = graphSets.iterator();
            while (enumerator.hasNext() && found == 0)
            {
                java.util.List vertexArr = (java.util.List)enumerator.next();
                NodeList arr = new NodeList((java.util.Collection)vertexArr);
                bool hasLeftElements = ((java.util.List)arr).removeAll((java.util.Collection)leftSources);
                bool hasRightElements = ((java.util.List)arr).removeAll((java.util.Collection)rightSources);
                if (hasLeftElements && hasRightElements)
                {
                    found = 1;
                }
            }
            NodeList arrangements1 = new NodeList();
            if (found != 0)
            {
                ((java.util.List)arrangements1).add(graphSets);
            } else
            {
                // max is the sum of the component peaks, maxNodesPerLayer is the largest peak, and
                // averageLength is the mean rank span.
                int max = 0;
                int maxNodesPerLayer = int.MinValue;
                double averageLength = 0.0;
                enumerator = graphSets.iterator();
                while (enumerator.hasNext()) {
                    java.util.List vertexArrangement = (java.util.List)enumerator.next();
                    int size = this.GetMaxNodesPerRank(vertexArrangement);
                    max += size;
                    maxNodesPerLayer = java.lang.Math.max(maxNodesPerLayer, size);
                    averageLength = averageLength + this.GetRankSpan(vertexArrangement);
                }
                averageLength = averageLength / graphSets.size();
                int id = 1;
                bool keepGoing = false;
                double goalSolutionPrevious;
                double goalSolutionCurrent;
                // Increases the row count id while the ratio of max/id to id*averageLength, folded
                // to at most 1, keeps rising, then steps back one. Example: max 12 and average 3
                // give 0.25 for id 1, 1 for id 2 and 0.444 for id 3, so id ends at 2.
                while (!keepGoing)
                {
                    goalSolutionPrevious = (double)max / (double)id / (id * averageLength);
                    if (goalSolutionPrevious > 1)
                    {
                        goalSolutionPrevious = 1 / goalSolutionPrevious;
                    }
                    id++;
                    goalSolutionCurrent = (double)max / (double)id / (id * averageLength);
                    if (goalSolutionCurrent > 1)
                    {
                        goalSolutionCurrent = 1 / goalSolutionCurrent;
                    }
                    if (goalSolutionCurrent <= goalSolutionPrevious)
                    {
                        --id;
                        keepGoing = true;
                    }
                }
                // Row capacity is max/id, but never below the largest peak, so every single
                // component fits within it.
                int nodesPerLayer = max / id;
                int localmaxNodesPerLayer = java.lang.Math.max(nodesPerLayer, maxNodesPerLayer);
                NodeList tempVertexArrangement = new NodeList();
                int currentMax = 0;
                ((java.util.List)arrangements1).add(tempVertexArrangement);
                enumerator = graphSets.iterator();
                while (enumerator.hasNext()) {
                    java.util.List vertexArrangement = (java.util.List)enumerator.next();
                    int size = this.GetMaxNodesPerRank(vertexArrangement);
                    // A new row starts when the current one is full, or when adding the component
                    // would overshoot by more than the room left. Example: capacity 6 and peaks 4,
                    // 3, 5. The 4 fits; the 3 overshoots by 1 with room 2, so it stays (total 7);
                    // the 5 starts a second row. The first component never opens an empty row.
                    if (currentMax >= localmaxNodesPerLayer || localmaxNodesPerLayer - currentMax < currentMax + size - localmaxNodesPerLayer)
                    {
                        tempVertexArrangement = new NodeList();
                        ((java.util.List)arrangements1).add(tempVertexArrangement);
                        currentMax = 0;
                    }
                    ((java.util.List)tempVertexArrangement).add(vertexArrangement);
                    currentMax += size;
                }
            }
            return arrangements1;
        }

        /// <summary>
        /// Adds one per node at its rank. Every rank must already lie within the array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CountNodesPerRank(java.util.List nodeList, int[] geometry)
        {
            java.util.Iterator enumerator = nodeList.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)enumerator.next();
                int rank = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)node);
                geometry[rank] = geometry[rank] + 1;
            }
        }

        /// <summary>
        /// Maps level directions 1 and 3 to axis 0, and every other value to axis 1.
        /// </summary>
        private int GetAxis(int dir)
        {
            int other = 1;
            if (dir == 1 || dir == 3)
            {
                other = 0;
            }
            return other;
        }

        /// <summary>
        /// Number of ranks covered: ranks 3 to 6 give 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetRankSpan(java.util.List vertexArrangement)
        {
            return this.GetMaxRank(vertexArrangement) - this.GetMinRank(vertexArrangement) + 1;
        }

        /// <summary>
        /// Orders components for packing. Mixed components come first in the middle, sorted by rank
        /// span. All sink-only components are merged into one arrangement placed first, and all
        /// source-only components into one placed last. The sink-only and source-only components
        /// have their ranks shifted here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List OrderArrangements(java.util.List rList)
        {
            NodeSet sinks = new NodeSet((java.util.Collection)this.GetSinkGroup());
            NodeSet sources = new NodeSet((java.util.Collection)this.GetSourceGroup());
            NodeList sinkVAs = new NodeList();
            NodeList sourceVAs = new NodeList();
            NodeList mixedVAs = new NodeList();
            java.util.Iterator rListIter = rList.iterator();
            while (rListIter.hasNext()) {
                java.util.List va = (java.util.List)rListIter.next();
                NodeList temp = new NodeList((java.util.Collection)va);
                bool hasSinks = ((java.util.List)temp).removeAll((java.util.Collection)sinks);
                bool hasSources = ((java.util.List)temp).removeAll((java.util.Collection)sources);
                // Components with both kinds of node, or with neither, count as mixed.
                if (hasSinks && !hasSources)
                {
                    ((java.util.List)sinkVAs).add(va);
                } else if (hasSources && !hasSinks)
                {
                    ((java.util.List)sourceVAs).add(va);
                } else
                {
                    ((java.util.List)mixedVAs).add(va);
                }
            }
            com.soldetro.util.TSArrayList pairs = new com.soldetro.util.TSArrayList(((java.util.List)mixedVAs).size());
            java.util.Iterator enumerator = ((java.util.List)mixedVAs).iterator();
            while (enumerator.hasNext()) {
                java.util.List va = (java.util.List)enumerator.next();
                // Each mixed component is paired with its rank span, and the pairs are sorted with
                // DescendingSecondComparer.
                int length = this.GetMaxRank(va) - this.GetMinRank(va) + 1;
                com.soldetro.util.TSArrayList pair = new com.soldetro.util.TSArrayList(2);
                ((java.util.List)pair).add(va);
                ((java.util.List)pair).add(new java.lang.Integer(length));
                ((java.util.List)pairs).add(pair);
            }
            com.soldetro.util.TSSort.sort((java.util.List)pairs, (java.util.Comparator)new DescendingSecondComparer(this));
            ((java.util.List)mixedVAs).clear();
            enumerator = ((java.util.List)pairs).iterator();
            while (enumerator.hasNext()) {
                java.util.List pair = (java.util.List)enumerator.next();
                ((java.util.List)mixedVAs).add(pair.get(0));
            }
            // Each sink-only component is shifted to start at rank 0 before merging, so the merged
            // arrangement begins at 0.
            if (!((java.util.List)sinkVAs).isEmpty())
            {
                NodeList top = new NodeList();
                enumerator = ((java.util.List)sinkVAs).iterator();
                while (enumerator.hasNext()) {
                    java.util.List vertexArrangement = (java.util.List)enumerator.next();
                    this.ShiftRanks(vertexArrangement, -this.GetMinRank(vertexArrangement));
                    ((java.util.List)top).addAll((java.util.Collection)vertexArrangement);
                }
                ((java.util.List)mixedVAs).add(0, (object)top);
            }
            // Each source-only component is shifted to end at rank 0 before merging, so the merged
            // arrangement ends at 0.
            if (!((java.util.List)sourceVAs).isEmpty())
            {
                com.soldetro.util.TSArrayList bottom = new com.soldetro.util.TSArrayList();
                enumerator = ((java.util.List)sourceVAs).iterator();
                while (enumerator.hasNext()) {
                    java.util.List vertexArrangement = (java.util.List)enumerator.next();
                    this.ShiftRanks(vertexArrangement, -this.GetMaxRank(vertexArrangement));
                    ((java.util.List)bottom).addAll((java.util.Collection)vertexArrangement);
                }
                ((java.util.List)mixedVAs).add(bottom);
            }
            return mixedVAs;
        }

        /// <summary>
        /// Returns one list per rank from lowest to highest, including empty lists for ranks with
        /// no node. Example: nodes a, b on rank 2 and c on rank 4 give [[a, b], [], [c]].
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List SplitByRank(java.util.List compset)
        {
            int min = this.GetMinRank(compset);
            int max = this.GetMaxRank(compset);
            java.util.List[] organized = new java.util.List[max - min + 1];
            int j = 0;
            while (j < organized.Length)
            {
                organized[j] = new NodeList();
                j++;
            }
            java.util.Iterator enumerator = compset.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)enumerator.next();
                int rankOrder = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)subgraph);
                organized[rankOrder - min].add(subgraph);
            }
            NodeList result = new NodeList();
            int i = 0;
            while (i < organized.Length)
            {
                ((java.util.List)result).add(organized[i]);
                i++;
            }
            return result;
        }

        /// <summary>
        /// Assigns all ranks from scratch. Layer constraints are split by component. Each component
        /// is ranked alone in an otherwise empty graph, with node sizes taken from the settings'
        /// GetConstraints map. Components are packed when there are several, and finally sinks and
        /// sources go to the outer ranks and ranks are made dense.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ComputeRanks()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            java.util.List originalCompSets = this.BuildComponents();
            // minRank maps each node to the index of its component, not to a rank. index is then
            // reused as the key into compConstraints.
            java.lang.Integer index = new java.lang.Integer(0);
            com.soldetro.util.TSHashMap minRank = new com.soldetro.util.TSHashMap(CollectionUtil.CountElements(originalCompSets));
            java.util.Iterator enumerator = originalCompSets.iterator();
            while (enumerator.hasNext()) {
                java.util.List compset = (java.util.List)enumerator.next();
                java.util.Iterator enumerator2 = compset.iterator();
                while (enumerator2.hasNext()) {
                    ((java.util.Map)minRank).put(enumerator2.next(), index);
                }
                index = new java.lang.Integer(index.intValue() + 1);
            }
            com.soldetro.util.TSHashMap compConstraints = new com.soldetro.util.TSHashMap();
            enumerator = this.constraints.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator.next();
                // Each qualifying constraint goes to the component of the first node of its first
                // node list. Constraints whose first list is empty are not used for ranking.
                if (constraint.isFulfilled() && this.IsLayerConstraint(constraint) && !this.separationConstraints.contains((object)constraint))
                {
                    java.util.List vListList = com.soldetro.service.layout.SynoFenConstraints.buildFirstNodeList(constraint);
                    if (!vListList.isEmpty())
                    {
                        com.soldetro.drawing.TSDNode v = (com.soldetro.drawing.TSDNode)vListList.get(0);
                        index = (java.lang.Integer)(object)((java.util.Map)minRank).get((object)v);
                        java.util.List compList = (java.util.List)(object)((java.util.Map)compConstraints).get((object)index);
                        if (compList == null)
                        {
                            compList = new NodeList();
                            ((java.util.Map)compConstraints).put(index, compList);
                        }
                        compList.add(constraint);
                    }
                }
            }
            // Every node leaves the graph, so LayoutComponent sees only one component at a time.
            // All of them are reinserted after the loop.
            com.soldetro.util.TSArrayList originalVertices = new com.soldetro.util.TSArrayList((java.util.Collection)graph.nodes());
            enumerator = ((java.util.List)originalVertices).iterator();
            while (enumerator.hasNext()) {
                graph.remove((com.soldetro.graph.TSNode)(com.soldetro.drawing.TSDNode)enumerator.next());
            }
            // The rank map is replaced, so ranks from an earlier round of the Execute loop are not
            // kept.
            this.nodeRanks = new NodeIndexMap2(((java.util.List)originalVertices).size());
            NodeSet awareVertices = new NodeSet((java.util.Collection)originalVertices);
            // Nodes in the settings' SourceNodes are removed from the free set, which makes
            // LayoutComponent treat them as blocks.
            enumerator = this.settings.SourceNodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                ((java.util.Set)awareVertices).remove((object)vertex);
            }
            NodeSet groupA = new NodeSet((java.util.Collection)this.nodeGroupA);
            NodeSet groupB = new NodeSet((java.util.Collection)this.nodeGroupB);
            NodeSet groupC = new NodeSet((java.util.Collection)this.nodeGroupC);
            NodeSet groupD = new NodeSet((java.util.Collection)this.nodeGroupD);
            enumerator = originalCompSets.iterator();
            while (enumerator.hasNext()) {
                java.util.List compset = (java.util.List)enumerator.next();
                index = (java.lang.Integer)(object)((java.util.Map)minRank).get(compset.get(0));
                // During each component's ranking, every node's original size is swapped for the
                // size the settings' map holds for it. It is restored once the component's ranks
                // are copied.
                java.util.Map sizes = this.settings.GetConstraints();
                com.soldetro.util.TSHashMap oldSizes = new com.soldetro.util.TSHashMap(compset.size());
                java.util.Iterator sizeIter = compset.iterator();
                while (sizeIter.hasNext()) {
                    com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)sizeIter.next();
                    ((java.util.Map)oldSizes).put(subgraph, subgraph.getOriginalSize());
                    subgraph.setOriginalSize((com.soldetro.drawing.geometry.TSConstSize)sizes.get((object)subgraph));
                }
                NodeIndexMap2 rankOrders = this.LayoutComponent(compset, (java.util.List)(object)((java.util.Map)compConstraints).get((object)index), (java.util.Set)awareVertices, (java.util.Set)groupA, (java.util.Set)groupB, (java.util.Set)groupC, (java.util.Set)groupD);
                sizeIter = compset.iterator();
                while (sizeIter.hasNext()) {
                    com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)sizeIter.next();
                    subgraph.setOriginalSize((com.soldetro.drawing.geometry.TSConstSize)(object)((java.util.Map)oldSizes).get((object)subgraph));
                    this.nodeRanks.SetValue((com.soldetro.graph.TSNode)subgraph, rankOrders.GetValue((com.soldetro.graph.TSNode)subgraph));
                }
            }
            enumerator = ((java.util.List)originalVertices).iterator();
            while (enumerator.hasNext()) {
                graph.insert((com.soldetro.graph.TSNode)(com.soldetro.drawing.TSDNode)enumerator.next());
            }
            // Packing applies only with more than one component. Sink and source placement and
            // compaction always run.
            if (originalCompSets.size() > 1)
            {
                this.ArrangeComponents(originalCompSets);
            }
            this.PlaceSinksAndSources();
            this.CompactRanks();
        }

        /// <summary>
        /// Lowest rank in the list; int.MaxValue for an empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetMinRank(java.util.List compSet)
        {
            int minRankOrder = int.MaxValue;
            java.util.Iterator enumerator = compSet.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (this.nodeRanks.GetValue((com.soldetro.graph.TSNode)subgraph) < minRankOrder)
                {
                    minRankOrder = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)subgraph);
                }
            }
            return minRankOrder;
        }

        /// <summary>
        /// When Rotated is set and IsEnabled is not, temporary edges from the layer constraints are
        /// added. LayoutStep then runs over the graph, its ResultItemList items become the
        /// components, and the temporary edges are discarded. Otherwise the whole graph forms a
        /// single component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List BuildComponents()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            com.soldetro.util.TSArrayList components;
            if (this.settings.Rotated() && !this.IsEnabled())
            {
                java.util.List addedEdges = this.AddConstraintEdges();
                LayoutStep folder = new LayoutStep();
                DrawingGraphContainer inserter = new DrawingGraphContainer();
                ResultItemList collector = new ResultItemList();
                inserter.SetGraph(graph);
                ((AlgorithmBase)folder).Initialize((GraphObjectBase)inserter);
                folder.SetOutput((GraphObjectBase)collector);
                folder.RunStep();
                java.util.Iterator enumerator = addedEdges.iterator();
                while (enumerator.hasNext()) {
                    graph.discard((com.soldetro.graph.TSEdge)(com.soldetro.drawing.TSDEdge)enumerator.next());
                }
                components = new com.soldetro.util.TSArrayList((java.util.Collection)collector.GetItems());
            } else
            {
                components = new com.soldetro.util.TSArrayList(1);
                ((java.util.List)components).add(new com.soldetro.util.TSArrayList((java.util.Collection)graph.nodes()));
            }
            return components;
        }

        /// <summary>
        /// Highest rank in the list; int.MinValue for an empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetMaxRank(java.util.List compSet)
        {
            int maxRankOrder = int.MinValue;
            java.util.Iterator enumerator = compSet.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode subgraph = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (this.nodeRanks.GetValue((com.soldetro.graph.TSNode)subgraph) > maxRankOrder)
                {
                    maxRankOrder = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)subgraph);
                }
            }
            return maxRankOrder;
        }

        /// <summary>
        /// For each fulfilled layer constraint that is not a sink/source separation, adds an edge
        /// from the first node of its combined node list to every later node. The new edges are
        /// returned so BuildComponents can discard them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List AddConstraintEdges()
        {
            NodeList addedEdges = new NodeList();
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            java.util.Iterator enumerator = this.constraints.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumerator.next();
                if (constraint.isFulfilled() && this.IsLayerConstraint(constraint) && !this.separationConstraints.contains((object)constraint))
                {
                    java.util.List segments = com.soldetro.service.layout.SynoFenConstraints.buildAllNodeLists(constraint);
                    if (segments.size() > 1)
                    {
                        java.util.Iterator iter = segments.iterator();
                        com.soldetro.drawing.TSDNode pred = (com.soldetro.drawing.TSDNode)iter.next();
                        while (iter.hasNext())
                        {
                            com.soldetro.drawing.TSDNode succ = (com.soldetro.drawing.TSDNode)iter.next();
                            ((java.util.List)addedEdges).add(graph.addEdge((com.soldetro.graph.TSNode)pred, (com.soldetro.graph.TSNode)succ));
                        }
                    }
                }
            }
            return addedEdges;
        }

        /// <summary>
        /// Sets each layout node's weight to its position in its layer. It then re-adds each
        /// removed chain node with the weight of the node held in its user object, and re-sorts
        /// every layer with ValueComparer2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestoreReversedNodes(java.util.List reversedNodes)
        {
            int i = 0;
            while (i < this.layeredGraph.GetLayerCount())
            {
                com.soldetro.util.TSArrayList rankList = this.layeredGraph.GetLayer(i);
                int j = 0;
                while (j < ((java.util.List)rankList).size())
                {
                    LayoutNode node = (LayoutNode)(object)((java.util.List)rankList).get(j);
                    node.SetWeight((double)j);
                    j++;
                }
                i++;
            }
            // Reinsertion has to follow the weight pass, because a re-added node copies its
            // mirror's position from that pass.
            java.util.Iterator enumerator = reversedNodes.iterator();
            while (enumerator.hasNext()) {
                LayoutNode cs = (LayoutNode)enumerator.next();
                com.soldetro.util.TSArrayList rankList = this.layeredGraph.GetLayer(cs.GetRank());
                cs.SetWeight(((LayoutNode)(object)((com.soldetro.graph.PrinoVanObject)cs).getUserObject()).GetWeight());
                ((java.util.List)rankList).add(cs);
                this.layeredGraph.insert((com.soldetro.graph.TSNode)cs);
            }
            i = 0;
            while (i < this.layeredGraph.GetLayerCount())
            {
                com.soldetro.util.TSSort.sort((java.util.List)this.layeredGraph.GetLayer(i), (java.util.Comparator)new ValueComparer2(this));
                i++;
            }
        }

        /// <summary>
        /// Drops every WeightedNodeList whose nodes all lie in the flow-side groups: C and D for
        /// directions 1 and 3, A and B otherwise. Other items keep their order. The passed list is
        /// cleared and refilled from the filtered copy, and an item with no nodes is dropped as
        /// well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveCoveredGroups(java.util.List constraintList)
        {
            NodeSet flowSensitives;
            if (this.settings.GetLevelDirection() == 1 || this.settings.GetLevelDirection() == 3)
            {
                flowSensitives = new NodeSet(this.nodeGroupD.size() + this.nodeGroupC.size());
                ((java.util.Set)flowSensitives).addAll((java.util.Collection)this.nodeGroupD);
                ((java.util.Set)flowSensitives).addAll((java.util.Collection)this.nodeGroupC);
            } else
            {
                flowSensitives = new NodeSet(this.nodeGroupA.size() + this.nodeGroupB.size());
                ((java.util.Set)flowSensitives).addAll((java.util.Collection)this.nodeGroupA);
                ((java.util.Set)flowSensitives).addAll((java.util.Collection)this.nodeGroupB);
            }
            NodeList constraintsCopy = new NodeList((java.util.Collection)constraintList);
            java.util.Iterator iter = ((java.util.List)constraintsCopy).iterator();
            while (iter.hasNext()) {
                object o = iter.next();
                if (o is WeightedNodeList)
                {
                    WeightedNodeList t = (WeightedNodeList)o;
                    if (this.ContainsAll((java.util.Set)flowSensitives, t.GetNodes()))
                    {
                        iter.remove();
                    }
                }
            }
            constraintList.clear();
            constraintList.addAll((java.util.Collection)constraintsCopy);
        }

        /// <summary>
        /// Appends boundary items for the group pair of the layer axis: A/B with index 0 on axis 0,
        /// or C/D with index 1 otherwise. It adds a NodeSequence for each group of at least two
        /// nodes and a NodeSlot for each non-empty group, all over drawing nodes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBoundaryConstraints(java.util.List optimizedConstraints)
        {
            com.soldetro.drawing.TSDGraph g = this.GetGraph();
            java.util.List aList;
            java.util.List bList;
            int index;
            if (this.orientation == 0)
            {
                aList = this.nodeGroupA;
                bList = this.nodeGroupB;
                index = 0;
            } else
            {
                aList = this.nodeGroupC;
                bList = this.nodeGroupD;
                index = 1;
            }
            NodeSequence precedence;
            NodeList list;
            java.util.Iterator enumerator;
            if (aList.size() >= 2)
            {
                precedence = new NodeSequence();
                list = new NodeList();
                enumerator = aList.iterator();
                while (enumerator.hasNext()) {
                    ((java.util.List)list).add(enumerator.next());
                }
                precedence.SetNodes((java.util.List)list);
                precedence.SetIndex(index);
                optimizedConstraints.add(precedence);
            }
            if (bList.size() >= 2)
            {
                precedence = new NodeSequence();
                list = new NodeList();
                enumerator = bList.iterator();
                while (enumerator.hasNext()) {
                    ((java.util.List)list).add(enumerator.next());
                }
                precedence.SetNodes((java.util.List)list);
                precedence.SetIndex(index);
                optimizedConstraints.add(precedence);
            }
            NodeSlot inSubgraph = new NodeSlot();
            NodeSlot outSubgraph = new NodeSlot();
            inSubgraph.SetPosition((double)0.0);
            outSubgraph.SetPosition((double)0.0);
            NodeSet forwardNodes = new NodeSet((java.util.Collection)aList);
            NodeSet backwardNodes = new NodeSet((java.util.Collection)bList);
            // The in slot puts the first group on its left and all other nodes on its right. The
            // out slot puts all other nodes on its left and the second group on its right.
            enumerator = g.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (((java.util.Set)forwardNodes).contains((object)vertex))
                {
                    inSubgraph.AddLeftNode((com.soldetro.graph.TSNode)vertex);
                } else if (((java.util.Set)backwardNodes).contains((object)vertex))
                {
                    outSubgraph.AddRightNode((com.soldetro.graph.TSNode)vertex);
                } else
                {
                    inSubgraph.AddRightNode((com.soldetro.graph.TSNode)vertex);
                    outSubgraph.AddLeftNode((com.soldetro.graph.TSNode)vertex);
                }
            }
            if (!aList.isEmpty())
            {
                optimizedConstraints.add(inSubgraph);
            }
            if (!bList.isEmpty())
            {
                optimizedConstraints.add(outSubgraph);
            }
        }

        /// <summary>
        /// Same shape as AddBoundaryConstraints, but over the layered graph's layout nodes and
        /// without index. Every sequence and slot is added even when a group is empty or has a
        /// single node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLayerConstraints(java.util.List optimizedConstraints)
        {
            java.util.List aList;
            java.util.List bList;
            if (this.orientation == 0)
            {
                aList = this.nodeGroupA;
                bList = this.nodeGroupB;
            } else
            {
                aList = this.nodeGroupC;
                bList = this.nodeGroupD;
            }
            NodeSequence precedence = new NodeSequence();
            NodeSequence backwardSequence = new NodeSequence();
            NodeList layoutTop = new NodeList();
            java.util.Iterator enumerator = aList.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode v = (com.soldetro.drawing.TSDNode)enumerator.next();
                ((java.util.List)layoutTop).add(this.layeredGraph.GetNode(v));
            }
            precedence.SetNodes((java.util.List)layoutTop);
            optimizedConstraints.add(precedence);
            NodeList layoutBottom = new NodeList();
            java.util.Iterator enumerator2 = bList.iterator();
            while (enumerator2.hasNext()) {
                com.soldetro.drawing.TSDNode v = (com.soldetro.drawing.TSDNode)enumerator2.next();
                ((java.util.List)layoutBottom).add(this.layeredGraph.GetNode(v));
            }
            backwardSequence.SetNodes((java.util.List)layoutBottom);
            optimizedConstraints.add(backwardSequence);
            NodeSlot topSlot = new NodeSlot();
            NodeSlot bottomSlot = new NodeSlot();
            topSlot.SetPosition((double)0.0);
            bottomSlot.SetPosition((double)0.0);
            NodeSet topNodes = new NodeSet((java.util.Collection)aList);
            NodeSet bottomNodes = new NodeSet((java.util.Collection)bList);
            // Iterates every layered-graph node. A node whose drawing node is in neither group
            // lands on the inner side of both slots.
            java.util.Iterator iter = this.layeredGraph.nodes().iterator();
            while (iter.hasNext()) {
                LayoutNode vs = (LayoutNode)iter.next();
                com.soldetro.drawing.TSDNode org = vs.GetDrawingNode();
                if (((java.util.Set)topNodes).contains((object)org))
                {
                    topSlot.AddLeftNode((com.soldetro.graph.TSNode)vs);
                } else if (((java.util.Set)bottomNodes).contains((object)org))
                {
                    bottomSlot.AddRightNode((com.soldetro.graph.TSNode)vs);
                } else
                {
                    topSlot.AddRightNode((com.soldetro.graph.TSNode)vs);
                    bottomSlot.AddLeftNode((com.soldetro.graph.TSNode)vs);
                }
            }
            optimizedConstraints.add(topSlot);
            optimizedConstraints.add(bottomSlot);
        }

        /// <summary>
        /// Direction 2 gives B, 1 gives C and 3 gives D; direction 0 and any other value give A.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List GetSinkGroup()
        {
            java.util.List sinks = this.nodeGroupA;
            if (this.settings.GetLevelDirection() == 2)
            {
                sinks = this.nodeGroupB;
            } else if (this.settings.GetLevelDirection() == 1)
            {
                sinks = this.nodeGroupC;
            } else if (this.settings.GetLevelDirection() == 3)
            {
                sinks = this.nodeGroupD;
            }
            return sinks;
        }

        /// <summary>
        /// Direction 0 gives B, 3 gives C and 1 gives D; direction 2 and any other value give A.
        /// For each of directions 0 to 3, sink and source are therefore opposite groups of the same
        /// pair.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List GetSourceGroup()
        {
            java.util.List sources = this.nodeGroupA;
            if (this.settings.GetLevelDirection() == 0)
            {
                sources = this.nodeGroupB;
            } else if (this.settings.GetLevelDirection() == 3)
            {
                sources = this.nodeGroupC;
            } else if (this.settings.GetLevelDirection() == 1)
            {
                sources = this.nodeGroupD;
            }
            return sources;
        }

        /// <summary>
        /// Shifts all ranks so the lowest becomes 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NormalizeRanks()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            int layerOffset = this.GetMinRank(graph.nodes());
            java.util.Iterator enumerator = graph.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                this.nodeRanks.SetValue((com.soldetro.graph.TSNode)vertex, this.nodeRanks.GetValue((com.soldetro.graph.TSNode)vertex) - layerOffset);
            }
        }

        /// <summary>
        /// Puts every sink one rank before, and every source one rank after, the range of the other
        /// nodes, then normalizes. Example: other nodes on ranks 2 to 5 put sinks on 1 and sources
        /// on 6. These normalize to 0, to 1 through 4, and to 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PlaceSinksAndSources()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            java.util.List sinks = this.GetSinkGroup();
            java.util.List sources = this.GetSourceGroup();
            NodeList outVertices = new NodeList((java.util.Collection)graph.nodes());
            ((java.util.List)outVertices).removeAll((java.util.Collection)new NodeSet((java.util.Collection)sinks));
            ((java.util.List)outVertices).removeAll((java.util.Collection)new NodeSet((java.util.Collection)sources));
            int minRank = this.GetMinRank((java.util.List)outVertices);
            int maxRank = this.GetMaxRank((java.util.List)outVertices);
            java.util.Iterator enumerator = sinks.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                this.nodeRanks.SetValue((com.soldetro.graph.TSNode)vertex, minRank - 1);
            }
            enumerator = sources.iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                this.nodeRanks.SetValue((com.soldetro.graph.TSNode)vertex, maxRank + 1);
            }
            this.NormalizeRanks();
        }

        /// <summary>
        /// Renumbers ranks densely in the order NodeRankComparer gives. It starts at 0 and advances
        /// only where the next node's rank differs. With ranks sorted ascending, 0, 0, 3, 7, 7
        /// become 0, 0, 1, 2, 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CompactRanks()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            com.soldetro.util.TSArrayList sortedByRank = new com.soldetro.util.TSArrayList((java.util.Collection)graph.nodes());
            com.soldetro.util.TSSort.sort((java.util.List)sortedByRank, (java.util.Comparator)new NodeRankComparer(this));
            int rankOrder = 0;
            int i = 0;
            while (i < ((java.util.List)sortedByRank).size())
            {
                com.soldetro.graph.TSNode vertex = (com.soldetro.graph.TSNode)(object)((java.util.List)sortedByRank).get(i);
                bool ifLast = true;
                if (i < ((java.util.List)sortedByRank).size() - 1 && this.nodeRanks.GetValue(vertex) == this.nodeRanks.GetValue((com.soldetro.graph.TSNode)(object)((java.util.List)sortedByRank).get(i + 1)))
                {
                    ifLast = false;
                }
                this.nodeRanks.SetValue(vertex, rankOrder);
                if (ifLast)
                {
                    rankOrder++;
                }
                i++;
            }
        }

        /// <summary>
        /// Runs ConstraintSolver2 over the constraints, level direction and rank map. It stores the
        /// solver's items and item-to-constraint map, and returns the solver's IsEnabled flag,
        /// which ends the rank loop in Execute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SolveConstraints()
        {
            ConstraintSolver2 solver = new ConstraintSolver2();
            LayoutOptions3 solverOptions = new LayoutOptions3();
            ((GraphHolder2)solverOptions).SetGraph(this.GetGraph());
            solverOptions.SetLabels(this.constraints);
            solverOptions.SetDimensions(this.settings.GetLevelDirection());
            solverOptions.SetValueMap(this.nodeRanks.GetMap());
            ((AlgorithmBase)solver).Initialize((GraphObjectBase)solverOptions);
            solver.RunStep();
            ConfigurableOptions result = (ConfigurableOptions)(object)solver.GetOutput();
            this.constraintItems = result.GetItems();
            this.constraintOptions = result.GetOptions();
            return result.IsEnabled();
        }

        /// <summary>
        /// Runs StateCopier over constraintItems, mapped through the current layered graph, and
        /// replaces both pathItems and pathConstraints with its output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResolvePaths()
        {
            StateCopier maximumAlignmentPaths = new StateCopier();
            LayoutContext plresolver = new LayoutContext();
            plresolver.SetNodeMapper(this.layeredGraph);
            ((ObjectListHolder)plresolver).SetItems(this.constraintItems);
            ((AlgorithmBase)maximumAlignmentPaths).Initialize((GraphObjectBase)plresolver);
            maximumAlignmentPaths.RunStep();
            MappedState result = (MappedState)(object)maximumAlignmentPaths.GetOutput();
            this.pathItems = result.GetItems();
            this.pathConstraints = result.GetMap();
        }

        /// <summary>
        /// Finds edges that repeat another edge's endpoints and connectors. Each chain node of a
        /// repeat is linked to the chain node at the same index of the first such edge, then taken
        /// out of its layer and of the layered graph. Returns the removed chain nodes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List RemoveParallelEdges()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            NodeSet seenPairs = new NodeSet(graph.numberOfNodes());
            com.soldetro.util.TSHashMap edgeByPair = new com.soldetro.util.TSHashMap(graph.numberOfEdges());
            NodeList reversedEdges = new NodeList();
            java.util.Iterator enumerator = graph.edges().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)enumerator.next();
                com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode)(object)edge.getSourceNode();
                com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode)(object)edge.getTargetNode();
                // The key joins node ID and connector ID (or null) for both ends, lower node ID
                // first, so parallel edges in either direction share it. Example: 7 to 3 with
                // target connector 12 gives 3.12.7.null, and so does 3 with source connector 12 to
                // 7.
                string st = new java.lang.StringBuilder().append("").append(((com.soldetro.graph.PrinoVanObject)source).getID()).toString();
                string tt = new java.lang.StringBuilder().append("").append(((com.soldetro.graph.PrinoVanObject)target).getID()).toString();
                string sp = ".null";
                string tp = ".null";
                if ((object)edge.getSourceConnector() != null)
                {
                    sp = new java.lang.StringBuilder().append(".").append(edge.getSourceConnector().getID()).toString();
                }
                if ((object)edge.getTargetConnector() != null)
                {
                    tp = new java.lang.StringBuilder().append(".").append(edge.getTargetConnector().getID()).toString();
                }
                string st_tt = new java.lang.StringBuilder().append(st).append(sp).append(".").append(tt).append(tp).toString();
                string tt_st = new java.lang.StringBuilder().append(tt).append(tp).append(".").append(st).append(sp).toString();
                string pair = null;
                if (((com.soldetro.graph.PrinoVanObject)source).getID() < ((com.soldetro.graph.PrinoVanObject)target).getID())
                {
                    pair = st_tt;
                } else if (((com.soldetro.graph.PrinoVanObject)source).getID() > ((com.soldetro.graph.PrinoVanObject)target).getID())
                {
                    pair = tt_st;
                }
                if (((java.util.Set)seenPairs).add(pair))
                {
                    ((java.util.Map)edgeByPair).put(pair, edge);
                } else
                {
                    // For a repeated key, each chain node of this edge stores the first edge's
                    // chain node at the same index as its user object.
                    com.soldetro.util.TSArrayList subEds = new com.soldetro.util.TSArrayList((java.util.Collection)this.layeredGraph.GetChainNodes(edge));
                    com.soldetro.util.TSArrayList targetSubEds = null;
                    if (((com.soldetro.graph.PrinoVanObject)source).getID() < ((com.soldetro.graph.PrinoVanObject)target).getID())
                    {
                        targetSubEds = new com.soldetro.util.TSArrayList((java.util.Collection)this.layeredGraph.GetChainNodes((com.soldetro.drawing.TSDEdge)(object)((java.util.Map)edgeByPair).get((object)st_tt)));
                    } else if (((com.soldetro.graph.PrinoVanObject)source).getID() > ((com.soldetro.graph.PrinoVanObject)target).getID())
                    {
                        targetSubEds = new com.soldetro.util.TSArrayList((java.util.Collection)this.layeredGraph.GetChainNodes((com.soldetro.drawing.TSDEdge)(object)((java.util.Map)edgeByPair).get((object)tt_st)));
                    }
                    for (int i = 0; i < ((java.util.List)subEds).size(); i++)
                    {
                        LayoutNode subEd = (LayoutNode)(object)((java.util.List)subEds).get(i);
                        LayoutNode targetSubEd = (LayoutNode)(object)((java.util.List)targetSubEds).get(i);
                        ((com.soldetro.graph.PrinoVanObject)subEd).setUserObject((object)targetSubEd);
                    }
                    ((java.util.List)reversedEdges).addAll((java.util.Collection)subEds);
                }
            }
            // Set-aside nodes leave both their layer list and the layered graph. The returned list
            // is what RestoreReversedNodes reinserts.
            enumerator = ((java.util.List)reversedEdges).iterator();
            while (enumerator.hasNext()) {
                LayoutNode reversed = (LayoutNode)enumerator.next();
                com.soldetro.util.TSArrayList layer = this.layeredGraph.GetLayer(reversed.GetRank());
                ((java.util.List)layer).remove((object)reversed);
                this.layeredGraph.remove((com.soldetro.graph.TSNode)reversed);
            }
            return reversedEdges;
        }

        /// <summary>
        /// Goes through paths in list order and drops any path that crosses one already kept. A
        /// dropped path is removed from pathItems, its constraint is marked unfulfilled, and its
        /// item is removed from constraintItems.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveCrossingPaths()
        {
            com.soldetro.util.TSHashMap keptPaths = new com.soldetro.util.TSHashMap();
            NodeSet removedItems = new NodeSet();
            java.util.Iterator iter = this.pathItems.iterator();
            while (iter.hasNext()) {
                object item = iter.next();
                if (!(item is FlaggedList))
                {
                    continue;
                }
                FlaggedList path = (FlaggedList)item;
                // Per path, holds the weight of its first entry on each rank, keyed by rank in
                // ascending order.
                java.util.TreeMap graphListToLayers = new java.util.TreeMap();
                java.util.Iterator enumerator = path.GetEntries().iterator();
                while (enumerator.hasNext()) {
                    LayoutNode sequenceEd = (LayoutNode)enumerator.next();
                    java.lang.Integer r = new java.lang.Integer(sequenceEd.GetRank());
                    if (!graphListToLayers.containsKey((object)r))
                    {
                        graphListToLayers.put(r, new java.lang.Double(sequenceEd.GetWeight()));
                    }
                }
                int lowestRank = ((java.lang.Integer)(object)graphListToLayers.firstKey()).intValue();
                int highestRank = ((java.lang.Integer)(object)graphListToLayers.lastKey()).intValue();
                bool topBottom = false;
                java.util.Iterator iter2 = ((java.util.Map)keptPaths).keySet().iterator();
                while (!topBottom && iter2.hasNext())
                {
                    object o = iter2.next();
                    java.util.TreeMap otherLayers = (java.util.TreeMap)(object)((java.util.Map)keptPaths).get(o);
                    // Two paths cross when, over their shared ranks, this path is before the other
                    // on one rank and not before it on another. Example: weights 1 and 4 on ranks
                    // 2 and 3, against 3 and 2, cross. Equal weights count as not before, and
                    // paths with no shared rank never cross.
                    int startRank = java.lang.Math.max(lowestRank, ((java.lang.Integer)(object)otherLayers.firstKey()).intValue());
                    int endRank = java.lang.Math.min(highestRank, ((java.lang.Integer)(object)otherLayers.lastKey()).intValue());
                    bool top = false;
                    bool bottom = false;
                    for (int j = startRank; j <= endRank; j++)
                    {
                        java.lang.Integer meAtLayer = new java.lang.Integer(j);
                        double sourceOffset = ((java.lang.Double)graphListToLayers.get((object)meAtLayer)).doubleValue();
                        double targetOffset = ((java.lang.Double)otherLayers.get((object)meAtLayer)).doubleValue();
                        if (sourceOffset < targetOffset)
                        {
                            top = true;
                        } else
                        {
                            bottom = true;
                        }
                    }
                    if (top && bottom)
                    {
                        topBottom = true;
                    }
                }
                if (topBottom)
                {
                    iter.remove();
                    object me = this.pathConstraints.get((object)path);
                    ((java.util.Set)removedItems).add(me);
                    ((com.soldetro.service.TSConstraint)this.constraintOptions.get(me)).setFulfilled(false);
                } else
                {
                    ((java.util.Map)keptPaths).put(path, graphListToLayers);
                }
            }
            this.constraintItems.removeAll((java.util.Collection)removedItems);
        }

        /// <summary>
        /// Chooses the sequence of layered-graph builds, placement passes and compaction passes
        /// from mode and pass count. In mode 1 it ends with RouteBoundaryEdges. CheckGroupConvexity
        /// runs last in every case. BuildLayeredGraph arguments are keepRanks, allNodes and
        /// withoutEdges.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PlaceNodes()
        {
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            int placementStrategy = this.settings.PassCount();
            int mode = this.settings.GetMode();
            // In mode 2, pass count 1 becomes 2 when nodes times (edges minus nodes) is under
            // 100000; 100 nodes and 150 edges give 5000. With fewer edges than nodes the product
            // is negative, so the switch always happens.
            if (mode == 2)
            {
                double numberOfNodes = graph.numberOfNodes();
                double numberOfEdges = graph.numberOfEdges();
                if (placementStrategy == 1 && numberOfNodes * (numberOfEdges - numberOfNodes) < 100000d)
                {
                    placementStrategy = 2;
                }
                if (placementStrategy == 2)
                {
                    this.BuildLayeredGraph(true, false, false);
                    this.RunPlacement(1);
                    this.RunTreePlacement(false);
                } else if (placementStrategy == 1)
                {
                    this.BuildLayeredGraph(false, false, false);
                    this.RunPlacement(1);
                    this.RunTreePlacement(false);
                    this.BuildLayeredGraph(true, true, false);
                    this.RunPlacement(3);
                    this.RunTreePlacement(false);
                } else
                {
                    // Here the first pass runs without edges and with five iterations. The rebuild
                    // with all nodes and edges only re-resolves paths before a balanced
                    // compaction.
                    this.BuildLayeredGraph(false, false, true);
                    this.RunPlacement(5);
                    this.RunTreePlacement(false);
                    this.BuildLayeredGraph(true, true, false);
                    this.ResolvePaths();
                    this.RunTreePlacement(true);
                }
            } else if (mode == 1)
            {
                if (placementStrategy == 2)
                {
                    this.BuildLayeredGraph(true, false, true);
                    this.RunPlacement(1);
                    this.RunTreePlacement(false);
                } else if (placementStrategy == 1)
                {
                    this.BuildLayeredGraph(false, false, true);
                    this.RunPlacement(1);
                    this.RunTreePlacement(false);
                    this.BuildLayeredGraph(true, true, true);
                    this.RunPlacement(4);
                    this.RunTreePlacement(false);
                } else
                {
                    this.BuildLayeredGraph(false, false, true);
                    this.RunPlacement(1);
                    this.RunTreePlacement(false);
                    this.BuildLayeredGraph(true, true, false);
                    this.ResolvePaths();
                    this.RunTreePlacement(true);
                }
                // Mode 1 adds the routing step after every placement variant above.
                this.RouteBoundaryEdges();
            } else if (placementStrategy == 2)
            {
                this.BuildLayeredGraph(false, false, true);
                this.RunPlacement(1);
                this.RunTreePlacement(false);
                this.BuildLayeredGraph(true, true, true);
                this.RunPlacement(4);
                this.RunTreePlacement(false);
            } else if (placementStrategy == 1)
            {
                this.BuildLayeredGraph(false, false, true);
                this.RunPlacement(1);
                this.RunTreePlacement(false);
            } else
            {
                this.BuildLayeredGraph(false, false, true);
                this.RunPlacement(0);
                this.RunTreePlacement(false);
            }
            this.CheckGroupConvexity();
        }

        /// <summary>
        /// Groups nodes into rank lists and runs ConstraintLayoutEngine with level direction,
        /// alignment, constraints and spacing. Its LayoutContext5 output replaces layoutContext.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayers()
        {
            ConstraintLayoutEngine constrainedNodeLayoutFactory = new ConstraintLayoutEngine();
            LayoutSettings3 constrainedNodeLayout = new LayoutSettings3();
            java.util.List rankLists = this.GetRankLists();
            ((GraphReference)constrainedNodeLayout).SetGraph(this.GetGraph());
            constrainedNodeLayout.SetNodeLists(rankLists);
            constrainedNodeLayout.SetOrientation(this.settings.GetLevelDirection());
            constrainedNodeLayout.SetMode(this.settings.GetLevelAlignment());
            constrainedNodeLayout.SetConstraints(this.constraints);
            constrainedNodeLayout.SetGraph(this.settings.GetSpacing());
            ((AlgorithmBase)constrainedNodeLayoutFactory).Initialize((GraphObjectBase)constrainedNodeLayout);
            constrainedNodeLayoutFactory.RunStep();
            this.layoutContext = (LayoutContext5)(object)constrainedNodeLayoutFactory.GetOutput();
        }

        /// <summary>
        /// Returns one list per rank from 0 to the highest rank, with each node in the list of its
        /// rank. Ranks must be non-negative, which CompactRanks ensures when ComputeRanks runs just
        /// before.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.List GetRankLists()
        {
            com.soldetro.drawing.TSDGraph g = this.GetGraph();
            int size = 0;
            java.util.Iterator enumerator = g.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode level = (com.soldetro.drawing.TSDNode)enumerator.next();
                if (this.nodeRanks.GetValue((com.soldetro.graph.TSNode)level) >= size)
                {
                    size = this.nodeRanks.GetValue((com.soldetro.graph.TSNode)level) + 1;
                }
            }
            NodeList levels = new NodeList();
            int i = 0;
            while (i < size)
            {
                ((java.util.List)levels).add(new NodeList());
                i++;
            }
            enumerator = g.nodes().iterator();
            while (enumerator.hasNext()) {
                com.soldetro.drawing.TSDNode vertex = (com.soldetro.drawing.TSDNode)enumerator.next();
                java.util.List levelList = (java.util.List)(object)((java.util.List)levels).get(this.nodeRanks.GetValue((com.soldetro.graph.TSNode)vertex));
                levelList.add(vertex);
            }
            return levels;
        }

        /// <summary>
        /// Marks a fulfilled closed or open group unfulfilled when
        /// NodeConvexityChecker.AreNodesOutsideHull returns false for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckGroupConvexity()
        {
            java.util.Iterator enumerator = this.constraints.iterator();
            while (enumerator.hasNext()) {
                object o = enumerator.next();
                if (o is com.soldetro.service.layout.TSClosedGroupConstraint || o is com.soldetro.service.layout.TSOpenGroupConstraint)
                {
                    com.soldetro.service.layout.TSNodeListConstraint groupConstraint = (com.soldetro.service.layout.TSNodeListConstraint)o;
                    if (groupConstraint.isFulfilled() && !NodeConvexityChecker.AreNodesOutsideHull(groupConstraint))
                    {
                        groupConstraint.setFulfilled(false);
                    }
                }
            }
        }

        /// <summary>
        /// Entry point. It handles empty and single-node graphs directly. Otherwise it prepares
        /// groups and constraints, loops rank assignment until the solver accepts, then places,
        /// sorts and stores the result. Labeling and a bounds update follow for every branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Execute()
        {
            this.settings = (HierarchicalLayoutSettings)(object)this.GetInput();
            com.soldetro.drawing.TSDGraph graph = this.GetGraph();
            // An empty graph gets an empty map. A single node with no edges, outside mode 1, gets
            // index 0 and skips every other step.
            if (graph.numberOfNodes() == 0)
            {
                ((AlgorithmBase)this).SetOutput((GraphObjectBase)new NodeIndexMap(0));
            } else if (graph.numberOfNodes() == 1 && graph.numberOfEdges() == 0 && this.settings.GetMode() != 1)
            {
                NodeIndexMap result = new NodeIndexMap(this.GetGraph().numberOfNodes());
                com.soldetro.drawing.TSDNode theNode = (com.soldetro.drawing.TSDNode)(object)graph.nodes().get(0);
                result.SetNodeIndex((com.soldetro.graph.TSNode)theNode, 0);
                ((AlgorithmBase)this).SetOutput((GraphObjectBase)result);
            } else
            {
                this.orientation = this.GetAxis(this.settings.GetLevelDirection());
                // Missing groups are set to empty lists in the settings, so the copies below never
                // start from null.
                if ((object)this.settings.NodeGroupA() == null)
                {
                    ((LayoutSettings2)this.settings).NodeGroupA(java.util.Collections.EMPTY_LIST);
                }
                if ((object)this.settings.NodeGroupB() == null)
                {
                    ((LayoutSettings2)this.settings).NodeGroupB(java.util.Collections.EMPTY_LIST);
                }
                if ((object)this.settings.NodeGroupC() == null)
                {
                    this.settings.NodeGroupC(java.util.Collections.EMPTY_LIST);
                }
                if ((object)this.settings.NodeGroupD() == null)
                {
                    this.settings.NodeGroupD(java.util.Collections.EMPTY_LIST);
                }
                this.nodeGroupA = new NodeList((java.util.Collection)this.settings.NodeGroupA());
                this.nodeGroupB = new NodeList((java.util.Collection)this.settings.NodeGroupB());
                this.nodeGroupC = new NodeList((java.util.Collection)this.settings.NodeGroupC());
                this.nodeGroupD = new NodeList((java.util.Collection)this.settings.NodeGroupD());
                // Distribution must precede BuildConstraints, which reads the redistributed groups
                // and the sink and source choice.
                this.DistributeGroupNodes();
                this.BuildConstraints();
                // All constraints start fulfilled, and every later check only ever clears the
                // flag.
                java.util.Iterator iter = this.constraints.iterator();
                while (iter.hasNext()) {
                    ((com.soldetro.service.TSConstraint)iter.next()).setFulfilled(true);
                }
                this.CheckFloatingRegions();
                this.ExtendOpenGroups();
                // The loop ends only when the layer context reports dirty and the solver returns
                // true. Otherwise ranks and layers are computed again.
                while (true)
                {
                    this.ComputeRanks();
                    this.BuildLayers();
                    if (this.layoutContext.IsDirty())
                    {
                        int reversedBackwardEdges = this.SolveConstraints() ? 1 : 0;
                        if (reversedBackwardEdges != 0)
                        {
                            break;
                        }
                    }
                }
                // Placement reads the ranks, constraint items and layout context left by the last
                // round of the loop.
                this.PlaceNodes();
                if (this.settings.GetMode() != 1)
                {
                    com.soldetro.service.layout.TSCommonGraphLayoutHelper.updateGraphLabelsPosition(this.GetGraph());
                }
                this.SortGroups();
                this.StoreResult();
            }
            // Labeling can run after any branch above, including the empty and single-node cases.
            // The label options point at this graph for the run and are set back afterwards.
            if (this.settings.GetMode() != 1 && this.settings.IsPerformLabeling() && (object)this.settings.Options() != null)
            {
                LabelCollector labelLayout = new LabelCollector();
                LabelOptions labelOptions = this.settings.Options();
                com.soldetro.drawing.TSDGraph origprocessed = labelOptions.Graph();
                ((GraphReference)labelOptions).SetGraph(this.GetGraph());
                labelLayout.Initialize((GraphObjectBase)labelOptions);
                labelLayout.RunStep();
                ((GraphReference)labelOptions).SetGraph(origprocessed);
            }
            graph.updateBounds();
        }
    }
}
