/*
 * Bundles routed edges and builds their final routes. Execute runs a fixed order of steps.
 * CreateBundles routes every entry, records its path in paths, and builds bundles from the
 * caller's constraints plus constraints derived from runs of entries with equal segments. The
 * bundles are grouped into chains and routed over a planar subdivision of the graph while the root
 * frame is widened by margin. The bundles are then laid out as two block-layout graphs. Finally,
 * one route per entry is built from its recorded path, and the wires of each bundle are gathered
 * into results.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public sealed class EdgeBundler : BundleStage
    {
        /// <summary>
        /// Constraints supplied through AddEdges; CreateBundles passes them to BundleRouter with
        /// the forceSplit setting.
        /// </summary>
        [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private List constraints;
        /// <summary>
        /// Replaced by a new list on each Execute and read through GetResults.
        /// </summary>
        private List results;
        /// <summary>
        /// Maps each entry to the path list EdgeRouter produced for it. BuildRoute reads from it,
        /// so CreateBundles must run before BuildRoutes.
        /// </summary>
        private java.util.Map paths;
        private bool forceSplit;
        private int margin;
        private int iterationLimit;

        /// <summary>
        /// Routes one chain. The chain is visited by a router over the subdivision, and the router
        /// solves it. When that gives no solution, a fresh router over the same subdivision is
        /// filled through RouteChain with false and solved, and that result is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RouteBundleChain(PlanarSubdivision subdivision, BundleChain chain)
        {
            TSServiceInterruptHelper.isInterrupted();
            FlowRouter router = new FlowRouter(subdivision);
            router.SwapLayout(chain.GetOwner());
            chain.Accept(router);
            SpacingSolver solution = router.Solve();
            if (solution == null)
            {
                router = new FlowRouter(subdivision);
                router.SwapLayout(chain.GetOwner());
                chain.RouteChain(router, false);
                solution = router.Solve();
            }
            chain.Apply(solution);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EdgeList GetPath(RoutingEdge edge)
        {
            return (EdgeList)paths.get(edge);
        }

        /// <summary>
        /// Writes the rectangle saved by ExpandBounds back onto the root frame once chain routing
        /// is finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreBounds(TSConstRect bounds)
        {
            MarginFrameNode frame = (MarginFrameNode)graph.Root();
            frame.SetLeftEdge(bounds.getLeft());
            frame.SetTopEdge(bounds.getRight());
            frame.SetRightEdge(bounds.getBottom());
            frame.SetBottomEdge(bounds.getTop());
        }

        /// <summary>
        /// Turns each bundle's wires into groups appended to results. For every bundle it adds each
        /// inner wire and a cloned start wire, and a cloned end wire only when the start and end
        /// ports are in different clusters. Every group uses grouping 1 and the bundle's level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectResults(List list)
        {
            TSServiceInterruptHelper.isInterrupted();
            Iterator iterator = list.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                RouteBundle bundle = (RouteBundle)iterator.next();
                // Level 3 for a normal bundle, 1 for a flipped one.
                int level = 3;
                if (bundle.IsFlipped())
                {
                    level = 1;
                }
                Iterator wireIterator = bundle.Wires().iterator();
                while (true)
                {
                    if (!wireIterator.hasNext())
                    {
                        break;
                    }
                    SpacedRange range = (SpacedRange)wireIterator.next();
                    results.add(new SortedGroup(range.GetLimits(), 1, level));
                }
                results.add(new SortedGroup(bundle.CloneStartWire().GetLimits(), 1, level));
                // The end wire is added only when the start and end ports have different
                // clusters, which stops the same wire group being added twice.
                if (bundle.StartPort().GetCluster() != bundle.EndPort().GetCluster())
                {
                    results.add(new SortedGroup(bundle.CloneEndWire().GetLimits(), 1, level));
                }
            }
        }

        /// <summary>
        /// Sorts the chains, then routes each one. A chain with a cycle is split by Partition, and
        /// the parts go back through this same method, so sorting and cycle checks repeat at each
        /// depth. Only acyclic pieces ever reach RouteBundleChain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RouteChains(List list, PlanarSubdivision subdivision)
        {
            TSServiceInterruptHelper.isInterrupted();
            TSSort.sort(list);
            Iterator iterator = list.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                BundleChain chain = (BundleChain)iterator.next();
                if (chain.HasCycle())
                {
                    List parts = chain.Partition();
                    RouteChains(parts, subdivision);
                }
                else
                {
                    RouteBundleChain(subdivision, chain);
                }
            }
        }

        /// <summary>
        /// Creates the edge's route state, fills it from the path recorded for that edge in paths,
        /// and reverses the route for inverted edges. It needs CreateBundles to have stored the
        /// path first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private OrthogonalEdgeRouter2 BuildRoute(RoutingEdge edge)
        {
            OrthogonalEdgeRouter2 route = (OrthogonalEdgeRouter2)edge.CreateState();
            EdgeList path = GetPath(edge);
            RouteBuilder builder = new RouteBuilder(path);
            builder.BuildRoute((RoutedPath)route, route.GetEndpointPairs());
            if (edge.inverted)
            {
                route.ReversePath();
            }
            return route;
        }

        /// <summary>
        /// Every bundle writes itself into one shared layout graph sized by the bundle count. The
        /// primary and secondary graphs are then laid out separately. Node positions are written
        /// back only after both runs have finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutBundles(List list)
        {
            TSServiceInterruptHelper.isInterrupted();
            LayoutGraph layoutGraph = new LayoutGraph(list.size());
            Iterator iterator = list.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                RouteBundle bundle = (RouteBundle)iterator.next();
                bundle.Emit(layoutGraph);
            }
            // Statics are reset before each of the two runs, not once, so each BlockLayout starts
            // from the same static state.
            BlockLayout.InitializeStatics();
            BlockLayout layout = new BlockLayout(layoutGraph.PrimaryGraph);
            layout.Run();
            BlockLayout.InitializeStatics();
            layout = new BlockLayout(layoutGraph.SecondaryGraph);
            layout.Run();
            layoutGraph.PrimaryGraph.UpdateNodes();
            layoutGraph.SecondaryGraph.UpdateNodes();
        }

        /// <summary>
        /// Saves the root frame's sides and widens the frame by margin. It then routes all chains
        /// on a planar subdivision computed from the graph with 2.0, clears the subdivision, and
        /// restores the saved sides. The widening lasts only for the routing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RouteAll(List list)
        {
            TSServiceInterruptHelper.isInterrupted();
            TSRect bounds = ExpandBounds();
            PlanarLayoutEngine engine = new PlanarLayoutEngine();
            PlanarSubdivision subdivision = engine.ComputeLayout(graph, 2.0);
            RouteChains(list, subdivision);
            subdivision.Clear();
            RestoreBounds(bounds);
        }

        /// <summary>
        /// Returns null for a list of zero or one edge. Otherwise it returns an unfulfilled
        /// constraint with the highest int priority over the underlying edge of every listed entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSBundleConstraint CreateBundleConstraint(List list)
        {
            TSBundleConstraint constraint = null;
            if (list.size() > 1)
            {
                constraint = new TSBundleConstraint();
                constraint.setFulfilled(false);
                constraint.setPriority(int.MaxValue);
                Iterator iterator = list.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    RoutingEdge edge = (RoutingEdge)iterator.next();
                    constraint.addEdge(edge.GetEdge());
                }
            }
            return constraint;
        }

        /// <summary>
        /// Resets the static id and version counters so numbering starts at 0 on each run. It
        /// routes every entry once and keeps each path per entry in paths and per underlying edge
        /// in a local map for BundleRouter. Caller constraints go in with forceSplit; derived
        /// constraints go in with both flags true. Each built bundle then collects its shapes from
        /// the graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List CreateBundles()
        {
            PathChain.NextId = 0;
            RouteBundle.VersionCounter = 0;
            NodeList allPaths = new NodeList();
            EdgeRouter edgeRouter = new EdgeRouter();
            java.util.Map map = new com.soldetro.util.TSHashMap(entries.size());
            if (paths == null || paths.isEmpty() && entries.size() > 32)
            {
                paths = new com.soldetro.util.TSHashMap(entries.size());
            }
            Iterator iterator = entries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                RoutingEdge edge = (RoutingEdge)iterator.next();
                List list = edgeRouter.RouteEdge(edge);
                // allPaths gathers the path pieces of all entries in entry order, for
                // BundleRouter.
                allPaths.addAll(list);
                paths.put(edge, list);
                map.put(edge.GetEdge(), list);
            }
            List bundleConstraints = CreateBundleConstraints();
            BundleRouter bundleRouter = new BundleRouter();
            bundleRouter.AddConstraints(constraints, forceSplit, false);
            bundleRouter.AddConstraints(bundleConstraints, true, true);
            List bundles = bundleRouter.BuildBundles((java.util.List)entries, (java.util.List)allPaths, (java.util.Map)map);
            Iterator listIterator = bundles.iterator();
            while (true)
            {
                if (!listIterator.hasNext())
                {
                    break;
                }
                RouteBundle bundle = (RouteBundle)listIterator.next();
                bundle.CollectShapes(graph);
            }
            return bundles;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List BuildRoutes()
        {
            com.soldetro.util.TSArrayList.__n3f1040d18b54b1c2cd1e4b5e();
            com.soldetro.util.TSArrayList result = new com.soldetro.util.TSArrayList(entries.size());
            Iterator iterator = entries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                RoutingEdge edge = (RoutingEdge)iterator.next();
                result.add(BuildRoute(edge));
            }
            return result;
        }

        /// <summary>
        /// Splits the entries into runs of consecutive edges that compare as equal by segments with
        /// the latest edge of the run. It makes one constraint per run of two or more. For example,
        /// entries comparing as A, A, B, A give runs [A, A], [B] and [A], so only the first run
        /// yields a constraint; equal edges that are not adjacent are never joined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List CreateBundleConstraints()
        {
            TSArrayList result = new TSArrayList();
            TSArrayList run = new TSArrayList();
            RoutingEdge previous = null;
            Iterator iterator = entries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                RoutingEdge current = (RoutingEdge)iterator.next();
                if (previous == null || previous.CompareSegments(current) == 0)
                {
                    run.add(current);
                    previous = current;
                }
                else
                {
                    TSBundleConstraint constraint = CreateBundleConstraint(run);
                    if (constraint != null)
                    {
                        result.add(constraint);
                    }
                    run.clear();
                    run.add(current);
                    previous = current;
                }
            }
            // The last run is never closed inside the loop, so it is handled here. With no entries
            // the run is empty, and nothing is added.
            TSBundleConstraint lastConstraint = CreateBundleConstraint(run);
            if (lastConstraint != null)
            {
                result.add(lastConstraint);
            }
            return result;
        }

        /// <summary>
        /// Copies the frame's four side values into a rectangle before ApplySideFlags applies
        /// margin to the frame. That copy is what RestoreBounds later writes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSRect ExpandBounds()
        {
            MarginFrameNode frame = (MarginFrameNode)graph.Root();
            TSRect.Initialize();
            TSRect result = new TSRect(frame.GetFirstSideValue(), frame.GetFourthSideValue(), frame.GetThirdSideValue(), frame.GetSecondSideValue());
            frame.ApplySideFlags(margin);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdgeBundler(ConstraintSystem constraintSystem)
            : base(constraintSystem)
        {
            constraints = new TSArrayList();
            paths = new TSHashMap();
            forceSplit = false;
            // Default margin of 15, applied to the frame by ExpandBounds during routing.
            margin = 15;
            iterationLimit = 1;
            results = new TSArrayList();
        }

        /// <summary>
        /// The order matters. BuildRoutes reads the paths filled by CreateBundles, and
        /// CollectResults appends to the fresh results list created here, so a rerun never mixes in
        /// old wire groups. The returned list holds one route per entry in entry order; the wire
        /// groups are read through GetResults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override List Execute()
        {
            List list = CreateBundles();
            results = new TSArrayList();
            // Connected bundles are grouped into chains for routing, while layout and result
            // collection use the flat bundle list.
            List groups = ChainGrouper.GroupConnectedNodes((java.util.List)list);
            RouteAll(groups);
            LayoutBundles(list);
            List result = BuildRoutes();
            CollectResults(list);
            return result;
        }

        /// <summary>
        /// Adds to the caller constraints, which are kept and reused on every later Execute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEdges(java.util.Collection c)
        {
            constraints.addAll(c);
        }

        /// <summary>
        /// Passed with the caller constraints to BundleRouter in CreateBundles.
        /// </summary>
        public void SetForceSplit(bool b)
        {
            forceSplit = b;
        }

        public int GetMargin()
        {
            return margin;
        }

        public void SetMargin(int i)
        {
            margin = i;
        }

        public int GetIterationLimit()
        {
            return iterationLimit;
        }

        public void SetIterationLimit(int i)
        {
            iterationLimit = i;
        }

        /// <summary>
        /// Holds the wire groups from the latest Execute. Each run replaces the list instead of
        /// clearing it, so a list obtained earlier keeps its old contents.
        /// </summary>
        public List GetResults()
        {
            return results;
        }
    }
}
