/*
 * Checks whether a route exists between the start and finish nodes of a PathSpec and records the
 * result in a SearchOutcome. GetStatus validates the owner and parent owner. Prepare empties the
 * outcome's matches and marks it unsuccessful. Compute runs a ShortestPathAlgorithm on the working
 * graph to find a route and copies each route element, mapped through the context, into the
 * matches. It then runs ShortestPathAlgorithm2 with route edges valued 1 and all others 0, and
 * marks success only when the computed cost is at least the route's length. Compute casts the
 * owners without null tests, so it relies on the checks in GetStatus.
 */
namespace com.soldetro.common {
public class PathExistsCheck : global::com.soldetro.common.EdgeNormalizer {
    
    private void Initialize() {
    }
    
    public PathExistsCheck() {
        this.Initialize();
    }
    
    /// <summary>
    /// Returns 0 when every check passes. Otherwise it returns the code of the first failing check,
    /// in this order: 1 no owner, 3 no parent owner, 8 no start node, 5 start node not in the
    /// spec's graph, 9 no finish node, 6 finish node not in the spec's graph.
    /// </summary>
    protected internal override int GetStatus() {
        int num = 0;
        global::com.soldetro.common.AlgorithmData owner = this.GetOwner();
        global::com.soldetro.common.AlgorithmData parentOwner = this.GetParentOwner();
        if (((object)owner) == null) {
            num = 1;
        }
        else if (((object)parentOwner) == null) {
            num = 3;
        }
        else if (((object)((global::com.soldetro.common.PathSpec)owner).GetStartNode()) == null) {
            num = 8;
        }
        else if (((object)((global::com.soldetro.common.PathSpec)owner).GetStartNode().getOwnerGraph()) != ((object)((global::com.soldetro.common.PathSpec)owner).GetGraph()) || !((global::com.soldetro.common.PathSpec)owner).GetStartNode().isOwned()) {
            num = 5;
        }
        else if (((object)((global::com.soldetro.common.PathSpec)owner).GetFinishNode()) == null) {
            num = 9;
        }
        else if (((object)((global::com.soldetro.common.PathSpec)owner).GetFinishNode().getOwnerGraph()) != ((object)((global::com.soldetro.common.PathSpec)owner).GetGraph()) || !((global::com.soldetro.common.PathSpec)owner).GetFinishNode().isOwned()) {
            num = 6;
        }
        return num;
    }
    
    protected internal override void Prepare() {
        // The cast assumes the parent owner is a SearchOutcome; GetStatus only checks it for null.
        global::com.soldetro.common.SearchOutcome outcome = (global::com.soldetro.common.SearchOutcome)this.GetParentOwner();
        // Clearing here keeps matches from an earlier run out of this one.
        outcome.GetMatches().clear();
        outcome.SetSuccessful(false);
    }
    
    protected internal override void Setup() {
    }
    
    protected internal override int Compute() {
        global::com.soldetro.graph.PrinoVan prinoVan = this.GetGraph();
        global::com.soldetro.common.DisconnectedGraphData context = this.GetContext();
        global::com.soldetro.common.PathSpec spec = (global::com.soldetro.common.PathSpec)this.GetOwner();
        global::com.soldetro.common.SearchOutcome outcome = (global::com.soldetro.common.SearchOutcome)this.GetParentOwner();
        // First pass: a new ShortestPathAlgorithm reads its inputs from searchState and writes
        // into searchResult, wired through the same owner and parent-owner pairing as this class.
        global::com.soldetro.common.ShortestPathAlgorithm pathExists = new global::com.soldetro.common.ShortestPathAlgorithm();
        global::com.soldetro.common.UndirectedSearchState searchState = new global::com.soldetro.common.UndirectedSearchState(prinoVan);
        global::com.soldetro.common.SearchResult searchResult = new global::com.soldetro.common.SearchResult();
        pathExists.SetOwner(searchState);
        pathExists.SetParentOwner(searchResult);
        searchState.SetUndirected(spec.IsUndirected());
        // The spec's nodes are translated into the working graph with GetNodeReference. Each
        // working-graph edge is mapped back with GetEdgeAlternate so the spec's flag for it can be
        // looked up.
        searchState.SetStartNode(context.GetNodeReference(spec.GetStartNode()));
        searchState.SetFinishNode(context.GetNodeReference(spec.GetFinishNode()));
        global::java.util.Iterator edgeIterator = prinoVan.edges().iterator();
        while (edgeIterator.hasNext())
        {
            global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator.next();
            // Every edge of the working graph gets its flag copied, so the search uses the spec's
            // per-edge setting.
            searchState.SetEdgeFlag(edge, spec.GetEdgeFlag(context.GetEdgeAlternate(edge)));
        }
        int returnCode = pathExists.Run();
        // The search state is cleared right after the run, but searchResult stays alive because
        // its list is read below.
        searchState.Clear();
        // A nonzero code is recorded as 99 in the context and logged, but Compute still goes on to
        // read the result.
        if (returnCode != 0)
        {
            context.SetReturnCode(99);
            global::com.soldetro.util.TSSystem.println("Error in path exists. return code is " + returnCode, 1);
        }
        if (searchResult.IsFound())
        {
            // Second pass, run only when a route was found: ShortestPathAlgorithm2 with
            // PointToPointSettings writes a cost into a NodeValueStore, using the same endpoints
            // and edge flags.
            global::com.soldetro.common.ShortestPathAlgorithm2 shortestPaths = new global::com.soldetro.common.ShortestPathAlgorithm2();
            global::com.soldetro.common.PointToPointSettings settings = new global::com.soldetro.common.PointToPointSettings(prinoVan);
            ((global::com.soldetro.common.GraphProcessor)shortestPaths).SetOwner(settings);
            global::com.soldetro.common.NodeValueStore distances = new global::com.soldetro.common.NodeValueStore();
            ((global::com.soldetro.common.GraphProcessor)shortestPaths).SetParentOwner(distances);
            ((global::com.soldetro.common.SearchSettings)settings).SetUndirected(spec.IsUndirected());
            ((global::com.soldetro.common.SearchSettings)settings).SetStartNode(context.GetNodeReference(spec.GetStartNode()));
            settings.SetFinishNode(context.GetNodeReference(spec.GetFinishNode()));
            global::java.util.Iterator edgeIterator2 = prinoVan.edges().iterator();
            while (edgeIterator2.hasNext())
            {
                global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator2.next();
                ((global::com.soldetro.common.SearchSettings)settings).SetEdgeFlag(edge, spec.GetEdgeFlag(context.GetEdgeAlternate(edge)));
                ((global::com.soldetro.common.SearchSettings)settings).SetEdgeValue(edge, 0);
            }
            global::com.soldetro.util.TSDList route = (global::com.soldetro.util.TSDList)searchResult.GetNodeList();
            global::java.util.Iterator pathIterator = route.iterator();
            global::com.soldetro.util.TSDList matches = (global::com.soldetro.util.TSDList)outcome.GetMatches();
            while (pathIterator.hasNext())
            {
                // Route elements are cast to TSEdge, and each is added to the outcome's matches
                // through its alternate, in route order.
                global::com.soldetro.graph.TSEdge routeEdge = (global::com.soldetro.graph.TSEdge)pathIterator.next();
                ((global::com.soldetro.common.SearchSettings)settings).SetEdgeValue(routeEdge, 1);
                matches.add(context.GetEdgeAlternate(routeEdge));
            }
            returnCode = shortestPaths.Run();
            settings.Clear();
            if (returnCode != 0)
            {
                context.SetReturnCode(99);
                global::com.soldetro.util.TSSystem.println("Error in shortest paths. return code is " + returnCode, 1);
            }
            // Success requires the cost to be at least the route's element count. For example,
            // with a 4-element route, a cost of 3 fails and a cost of 4 or more succeeds.
            int routeLength = route.size();
            if (distances.GetCost() < routeLength)
            {
                outcome.SetSuccessful(false);
            }
            else
            {
                outcome.SetSuccessful(true);
            }
            distances.Clear();
        }
        else
        {
            outcome.SetSuccessful(false);
        }
        // searchResult is cleared on both branches, after its list has been used.
        searchResult.Clear();
        // The context's code is set to 99 by this method if either run fails; otherwise it is left
        // unchanged.
        return context.GetReturnCode();
    }
    
    protected internal override void ApplyProcessing() {
    }
    
    protected internal override void ApplyResult() {
    }
    
    /// <summary>
    /// Supplies the DisconnectedGraphData whose node and edge mappings and return code Compute
    /// uses.
    /// </summary>
    internal override global::com.soldetro.common.DisconnectedGraphData CreateContext() {
        return new global::com.soldetro.common.DisconnectedGraphData();
    }

}

}
