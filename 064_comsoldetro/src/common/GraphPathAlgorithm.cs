/*
 * Finds a cheapest path between the start and finish of a PathSearchSettings owner and writes it
 * into a PathResult parent owner. It works on a separate graph, with the DisconnectedGraphData
 * context mapping nodes and edges to and from the settings. Compute adds reverse edges and copies
 * costs, then runs ShortestPathAlgorithm2 directly when no cost is negative. Otherwise it prunes
 * nodes off every start-to-finish route, turns node costs into edges, and uses an acyclic search
 * or an all-pairs table. Found edges are mapped back to settings edges, and the all-pairs answer
 * is read only in Finish.
 */
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common{
public class GraphPathAlgorithm : EdgeNormalizer {
    /// <summary>
    /// Set only by a successful all-pairs run and null otherwise, which is how Finish knows it has
    /// a table to read.
    /// </summary>
    private ShortestPathTable pathTable;
    /// <summary>
    /// Cost per working-graph edge, filled by AssignEdgeCosts and SplitWeightedNodes and emptied in
    /// Validate.
    /// </summary>
    private Map edgeCosts;
    private TSNode startNode;
    /// <summary>
    /// May be moved by SplitWeightedNodes to the node added in front of a weighted finish, so the
    /// finish's own cost lies on the path.
    /// </summary>
    private TSNode finishNode;
    /// <summary>
    /// Set only in SplitWeightedNodes; Finish uses it to turn an all-pairs answer into an empty
    /// zero-cost path.
    /// </summary>
    private bool sameEndpoints;

    /// <summary>
    /// Moves each nonzero node cost onto a new edge so edge-only algorithms count it. Example: for
    /// node v with cost 4 and in-edge u→v of cost 2, a node v' is added, u→v' keeps cost 2, v'→v
    /// gets cost 4, and any path entering v now pays 6 while v's out-edges stay on v.
    /// </summary>
    private void SplitWeightedNodes() {
        PrinoVan prinoVan = GetGraph();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        DisconnectedGraphData context = GetContext();
        TSArrayList.InitializeStatics();
        // A copy is iterated because addNode grows the graph; added nodes are not in it, so they
        // are never split again.
        TSArrayList nodes = new TSArrayList(prinoVan.nodes());
        // On this route start and finish are first looked up here, after pruning, so an endpoint
        // whose context entry pruning cleared comes back as null.
        this.startNode = context.GetNodeReference(settings.GetStartNode());
        this.finishNode = context.GetNodeReference(settings.GetFinishNode());
        this.sameEndpoints = this.startNode == this.finishNode;
        Iterator it = ((List) nodes).iterator();
        while (it.hasNext()) {
            TSNode node = (TSNode) it.next();
            int nodeCost = settings.GetNodeValue(context.GetNodeAlternate(node));
            if (nodeCost != 0) {
                TSArrayList.InitializeStatics();
                // The in-edges are copied before retargeting, because setTargetNode removes each
                // edge from node.inEdges().
                TSArrayList inEdges = new TSArrayList(node.inEdges());
                TSNode addNode = prinoVan.addNode();
                TSEdge addEdge = prinoVan.addEdge(addNode, node);
                SetEdgeCost(addEdge, nodeCost);
                // A null alternate marks the edge as added here, so the loops that map result
                // edges back drop it.
                context.SetEdgeAlternate(addEdge, (TSEdge) null);
                Iterator it2 = ((List) inEdges).iterator();
                while (it2.hasNext()) {
                    ((TSEdge) it2.next()).setTargetNode(addNode);
                }
                // Only the finish field moves; startNode keeps pointing at the original node.
                if (node == this.finishNode) {
                    this.finishNode = addNode;
                }
            }
        }
    }

    /// <summary>
    /// Runs DijkstraSearch over the node list of a cycle-free topological sort with the working
    /// edge costs, which may be negative here. Cost and found flag are copied into the result and
    /// edges are mapped back, skipping split edges. A nonzero return code sets context code 99 and
    /// leaves the result as Prepare set it.
    /// </summary>
    internal virtual void ComputeAcyclicPaths(AcyclicCheck acyclicCheck) {
        PrinoVan prinoVan = GetGraph();
        DisconnectedGraphData context = GetContext();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        PathResult result = (PathResult) GetParentOwner();
        // Compares the settings' nodes; equal endpoints give a found, zero-cost empty path without
        // a search.
        if (settings.GetStartNode() != settings.GetFinishNode()) {
            DijkstraSearch search = new DijkstraSearch();
            CandidateSearchSettings searchSettings = new CandidateSearchSettings(prinoVan);
            PathResult searchResult = new PathResult();
            search.SetOwner(searchSettings);
            search.SetParentOwner(searchResult);
            searchSettings.GetCandidateNodes().addAll(acyclicCheck.GetNodeList());
            searchSettings.SetStartNode(this.startNode);
            searchSettings.SetFinishNode(this.finishNode);
            Iterator it = prinoVan.edges().iterator();
            while (it.hasNext()) {
                TSEdge edge = (TSEdge) it.next();
                searchSettings.SetEdgeValue(edge, GetEdgeCost(edge));
            }
            int returnCode = search.Run();
            searchSettings.Clear();
            if (returnCode != 0) {
                context.SetReturnCode(99);
                TSSystem.println(new StringBuilder().append("Error in Acyclic Alg. Return code = ").append(returnCode).toString(), 1);
            } else {
                result.SetCost(searchResult.GetCost());
                result.SetFound(searchResult.IsFound());
                List edges = result.GetEdges();
                Iterator it2 = searchResult.GetEdges().iterator();
                while (it2.hasNext()) {
                    TSEdge originalEdge = context.GetEdgeAlternate((TSEdge) it2.next());
                    if (originalEdge != null) {
                        edges.add(originalEdge);
                    }
                }
            }
            searchResult.Clear();
            return;
        }
        result.SetFound(true);
        result.SetCost(0);
    }

    private void SetEdgeCost(TSEdge edge, int cost) {
        this.edgeCosts.put(edge, new Integer(cost));
    }

    private bool HasNonNegativeEdgeCosts(PrinoVan prinoVan) {
        Iterator it = prinoVan.edges().iterator();
        while (it.hasNext()) {
            if (GetEdgeCost((TSEdge) it.next()) < 0) {
                return false;
            }
        }
        return true;
    }

    private bool HasNonNegativeNodeCosts(PrinoVan prinoVan) {
        DisconnectedGraphData context = GetContext();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        Iterator it = prinoVan.nodes().iterator();
        while (it.hasNext()) {
            if (settings.GetNodeValue(context.GetNodeAlternate((TSNode) it.next())) < 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same flow as ComputeAcyclicPaths but with ShortestPathAlgorithm2. Node costs are passed only
    /// when z is false; with z true, SplitWeightedNodes has already put them on edges.
    /// </summary>
    internal virtual void ComputeDijkstraPaths(bool z) {
        int i = z ? 1 : 0;
        PrinoVan graph = GetGraph();
        DisconnectedGraphData context = GetContext();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        PathResult result = (PathResult) GetParentOwner();
        if (settings.GetStartNode() != settings.GetFinishNode()) {
            ShortestPathAlgorithm2 algorithm = new ShortestPathAlgorithm2();
            PointToPointSettings pointSettings = new PointToPointSettings(graph);
            pointSettings.SetStartNode(this.startNode);
            pointSettings.SetFinishNode(this.finishNode);
            Iterator it = graph.edges().iterator();
            while (it.hasNext()) {
                TSEdge edge = (TSEdge) it.next();
                pointSettings.SetEdgeValue(edge, GetEdgeCost(edge));
            }
            if (i == 0) {
                Iterator it2 = graph.nodes().iterator();
                while (it2.hasNext()) {
                    TSNode node = (TSNode) it2.next();
                    pointSettings.SetNodeValue(node, settings.GetNodeValue(context.GetNodeAlternate(node)));
                }
            }
            NodeValueStore nodeStore = new NodeValueStore();
            algorithm.SetOwner(pointSettings);
            algorithm.SetParentOwner(nodeStore);
            int returnCode = algorithm.Run();
            pointSettings.Clear();
            if (returnCode != 0) {
                context.SetReturnCode(99);
                TSSystem.println(new StringBuilder().append("Error in Dijkstra. Return code = ").append(returnCode).toString(), 1);
            } else {
                result.SetCost(nodeStore.GetCost());
                result.SetFound(nodeStore.IsFound());
                List edges = result.GetEdges();
                Iterator it3 = nodeStore.GetEdges().iterator();
                while (it3.hasNext()) {
                    TSEdge originalEdge = context.GetEdgeAlternate((TSEdge) it3.next());
                    if (originalEdge != null) {
                        edges.add(originalEdge);
                    }
                }
            }
            nodeStore.Clear();
            return;
        }
        result.SetFound(true);
        result.SetCost(0);
    }

    /// <summary>
    /// Unboxes the stored cost, so every edge read must already have one: AssignEdgeCosts covers
    /// all edges after AddReverseEdges, and SplitWeightedNodes sets each edge it adds.
    /// </summary>
    private int GetEdgeCost(TSEdge edge) {
        return ((Integer) this.edgeCosts.get(edge)).intValue();
    }

    /// <summary>
    /// When backward is false, removes the nodes the start cannot reach. When backward is true,
    /// it searches backward from the finish and removes the nodes that cannot reach it. If the
    /// other endpoint is not reached at all, the whole graph is cleared, because no path exists.
    /// </summary>
    private void PruneUnreachable(bool backward) {
        int i = backward ? 1 : 0;
        PrinoVan graph = GetGraph();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        DisconnectedGraphData context = GetContext();
        // This search gets no edge or node values, so it runs on the SearchSettings defaults
        // rather than the real costs, which may be negative here.
        ShortestPathRunner runner = new ShortestPathRunner();
        SearchSettings searchSettings = new SearchSettings(graph);
        NodeListResult reachable = new NodeListResult();
        runner.SetOwner(searchSettings);
        runner.SetParentOwner(reachable);
        if (i == 0) {
            searchSettings.SetStartNode(context.GetNodeReference(settings.GetStartNode()));
        } else {
            searchSettings.SetStartNode(context.GetNodeReference(settings.GetFinishNode()));
            searchSettings.SetReversed(true);
        }
        int returnCode = runner.Run();
        searchSettings.Clear();
        if (returnCode != 0) {
            context.SetReturnCode(99);
            TSSystem.println(new StringBuilder().append("Error in Reachable Nodes. Return code = ").append(returnCode).toString(), 1);
        }
        bool otherEndReached = true;
        if (i == 0 && !reachable.GetNodeList().contains(context.GetNodeReference(settings.GetFinishNode()))) {
            otherEndReached = false;
        }
        if (i != 0 && !reachable.GetNodeList().contains(context.GetNodeReference(settings.GetStartNode()))) {
            otherEndReached = false;
        }
        // Copies are iterated because discard changes the graph; clearing each context entry makes
        // later endpoint lookups return null and leaves Compute an empty graph.
        if (!otherEndReached) {
            TSArrayList.InitializeStatics();
            TSArrayList edgesCopy = new TSArrayList(graph.edges());
            TSArrayList.InitializeStatics();
            TSArrayList nodesCopy = new TSArrayList(graph.nodes());
            Iterator it = ((List) edgesCopy).iterator();
            while (it.hasNext()) {
                TSEdge edge = (TSEdge) it.next();
                context.SetEdgeReference(context.GetEdgeAlternate(edge), (TSEdge) null);
                graph.discard(edge);
            }
            Iterator it2 = ((List) nodesCopy).iterator();
            while (it2.hasNext()) {
                TSNode node = (TSNode) it2.next();
                context.SetNodeReference(context.GetNodeAlternate(node), (TSNode) null);
                graph.discard(node);
            }
        } else {
            ObjectHashSet.InitializeClass();
            ObjectHashSet unreachableNodes = new ObjectHashSet(graph.nodes());
            List reachableNodes = reachable.GetNodeList();
            ObjectHashSet reachableSet = new ObjectHashSet(reachableNodes);
            unreachableNodes.removeAll(reachableSet);
            Iterator it3 = unreachableNodes.iterator();
            while (it3.hasNext()) {
                TSNode unreachableNode = (TSNode) it3.next();
                ObjectHashSet.InitializeClass();
                // In- and out-edges go into one set so a self-loop, listed in both, is discarded
                // once.
                ObjectHashSet incidentEdges = new ObjectHashSet(unreachableNode.outEdges());
                incidentEdges.addAll(unreachableNode.inEdges());
                Iterator it4 = incidentEdges.iterator();
                while (it4.hasNext()) {
                    TSEdge incidentEdge = (TSEdge) it4.next();
                    context.SetEdgeReference(context.GetEdgeAlternate(incidentEdge), (TSEdge) null);
                    graph.discard(incidentEdge);
                }
                context.SetNodeReference(context.GetNodeAlternate(unreachableNode), (TSNode) null);
                graph.discard(unreachableNode);
            }
        }
        reachable.Clear();
    }

    /// <summary>
    /// Runs FloydWarshallAlgorithm over the whole working graph when negative costs remain and
    /// there is a cycle. Return code 18 is passed on as the context code without a message, any
    /// other nonzero code becomes 99, and only success keeps the table for Finish.
    /// </summary>
    internal virtual void ComputeAllPairsPaths() {
        PrinoVan graph = GetGraph();
        DisconnectedGraphData context = GetContext();
        FloydWarshallAlgorithm algorithm = new FloydWarshallAlgorithm();
        GraphDataStore dataStore = new GraphDataStore(graph);
        ShortestPathTable table = new ShortestPathTable();
        algorithm.SetOwner(dataStore);
        algorithm.SetParentOwner(table);
        Iterator it = graph.edges().iterator();
        while (it.hasNext()) {
            TSEdge tSEdge = (TSEdge) it.next();
            dataStore.SetEdgeValue(tSEdge, GetEdgeCost(tSEdge));
        }
        int returnCode = algorithm.Run();
        dataStore.Clear();
        if (returnCode == 18) {
            context.SetReturnCode(18);
        } else if (returnCode != 0) {
            context.SetReturnCode(99);
            TSSystem.println(new StringBuilder().append("Error in All Pairs. Return code = ").append(returnCode).toString(), 1);
        } else {
            this.pathTable = table;
        }
    }

    /// <summary>
    /// Adds a reverse twin of each edge when the search is undirected or the settings' edge flag is
    /// true. The twin maps to the same settings edge, so it gets the same cost and is reported as
    /// that edge.
    /// </summary>
    private void AddReverseEdges() {
        PrinoVan prinoVan = GetGraph();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        DisconnectedGraphData context = GetContext();
        TSArrayList.InitializeStatics();
        // Iterating a copy keeps the new twins out of the loop, so twins get no twins.
        TSArrayList edgesCopy = new TSArrayList(prinoVan.edges());
        Iterator it = ((List) edgesCopy).iterator();
        while (it.hasNext()) {
            TSEdge edge = (TSEdge) it.next();
            TSEdge original = context.GetEdgeAlternate(edge);
            if (settings.IsUndirected() || settings.GetEdgeFlag(original)) {
                TSEdge reverseEdge = prinoVan.addEdge(edge.getTargetNode(), edge.getSourceNode());
                context.SetEdgeAlternate(reverseEdge, original);
            }
        }
    }

    /// <summary>
    /// Gives every working edge, twins included, the cost of its settings edge; it must run after
    /// AddReverseEdges and before any GetEdgeCost.
    /// </summary>
    private void AssignEdgeCosts() {
        PrinoVan prinoVan = GetGraph();
        PathSearchSettings settings = (PathSearchSettings) GetOwner();
        DisconnectedGraphData context = GetContext();
        Iterator it = prinoVan.edges().iterator();
        while (it.hasNext()) {
            TSEdge edge = (TSEdge) it.next();
            SetEdgeCost(edge, settings.GetEdgeValue(context.GetEdgeAlternate(edge)));
        }
    }

    public GraphPathAlgorithm() {
        this.edgeCosts = new TSHashMap();
    }

    /// <summary>
    /// Returns 0, or the first problem in this order: 1 no owner, 3 no parent owner, 8 no start, 5
    /// start not an owned node of the settings graph, 9 no finish, 6 finish not an owned node of
    /// it.
    /// </summary>
    protected internal override int GetStatus() {
        int i = 0;
        AlgorithmData owner = GetOwner();
        AlgorithmData parentOwner = GetParentOwner();
        if (owner == null) {
            i = 1;
        } else if (parentOwner == null) {
            i = 3;
        } else if (((PathSearchSettings) owner).GetStartNode() == null) {
            i = 8;
        } else if (((PathSearchSettings) owner).GetStartNode().getOwnerGraph() != ((PathSearchSettings) owner).GetGraph() || !((PathSearchSettings) owner).GetStartNode().isOwned()) {
            i = 5;
        } else if (((PathSearchSettings) owner).GetFinishNode() == null) {
            i = 9;
        } else if (((PathSearchSettings) owner).GetFinishNode().getOwnerGraph() != ((PathSearchSettings) owner).GetGraph() || !((PathSearchSettings) owner).GetFinishNode().isOwned()) {
            i = 6;
        }
        return i;
    }

    /// <summary>
    /// The empty, not-found, zero-cost result is what remains if a later search returns an error.
    /// </summary>
    protected internal override void Prepare() {
        PathResult result = (PathResult) GetParentOwner();
        result.GetEdges().clear();
        result.SetFound(false);
        result.SetCost(0);
    }

    /// <summary>
    /// Example: with all costs at least 0 it goes straight to ComputeDijkstraPaths(false); a single
    /// edge of cost -2 leads to pruning, splitting and a topological sort instead. The return value
    /// is the context's code, which failing steps set to 99 or 18.
    /// </summary>
    protected internal override int Compute() {
        PrinoVan graph = GetGraph();
        DisconnectedGraphData context = GetContext();
        PathResult result = (PathResult) GetParentOwner();
        AddReverseEdges();
        AssignEdgeCosts();
        if (!HasNonNegativeEdgeCosts(graph) || !HasNonNegativeNodeCosts(graph)) {
            PruneUnreachable(false);
            // Skipped when the forward pass has emptied the graph.
            if (graph.numberOfNodes() > 0) {
                PruneUnreachable(true);
            }
            SplitWeightedNodes();
            if (graph.numberOfNodes() > 0) {
                // After splitting, negative node costs are edge costs, so this passes only when
                // pruning removed every negative cost.
                if (!HasNonNegativeEdgeCosts(graph)) {
                    TopologicalSortAlgorithm sortAlgorithm = new TopologicalSortAlgorithm();
                    TopologicalOrderSettings sortSettings = new TopologicalOrderSettings(graph);
                    AcyclicCheck acyclicCheck = new AcyclicCheck(graph.numberOfGraphs());
                    sortAlgorithm.SetOwner(sortSettings);
                    sortAlgorithm.SetParentOwner(acyclicCheck);
                    int returnCode = sortAlgorithm.Run();
                    sortSettings.Clear();
                    if (returnCode != 0) {
                        context.SetReturnCode(99);
                        TSSystem.println(new StringBuilder().append("Error in Top Sort. Return code = ").append(returnCode).toString(), 1);
                    }
                    // A cycle-free graph searches along the topological order; otherwise the
                    // all-pairs table answers in Finish.
                    bool acyclic = acyclicCheck.IsAcyclic();
                    if (acyclic) {
                        ComputeAcyclicPaths(acyclicCheck);
                    } else {
                        ComputeAllPairsPaths();
                    }
                    acyclicCheck.Clear();
                } else {
                    ComputeDijkstraPaths(true);
                }
            } else {
                // No node is left, so no path exists; found stays false from Prepare.
                result.SetCost(int.MaxValue);
            }
        } else {
            // Nothing is pruned or split on this route, so sameEndpoints keeps its earlier value.
            PathSearchSettings settings = (PathSearchSettings) GetOwner();
            this.startNode = context.GetNodeReference(settings.GetStartNode());
            this.finishNode = context.GetNodeReference(settings.GetFinishNode());
            ComputeDijkstraPaths(false);
        }
        return context.GetReturnCode();
    }

    /// <summary>
    /// Only the all-pairs route leaves work here: the table's start-to-finish weight becomes the
    /// result, with int.MaxValue meaning no path. With equal endpoints a non-negative weight such
    /// as 5 becomes 0 with an empty path, while -3 is kept with its path.
    /// </summary>
    protected internal override void Finish() {
        DisconnectedGraphData context = GetContext();
        PathResult result = (PathResult) GetParentOwner();
        result.Initialize(context.GetGraph2());
        if (this.pathTable != null) {
            int weight = this.pathTable.GetPathWeight(this.startNode, this.finishNode);
            List path = this.pathTable.GetPath(this.startNode, this.finishNode);
            if (this.sameEndpoints && weight >= 0) {
                weight = 0;
                path = Collections.EMPTY_LIST;
            }
            if (weight < int.MaxValue) {
                result.SetCost(weight);
                result.SetFound(true);
                TSDList resultEdges = (TSDList) result.GetEdges();
                Iterator it = path.iterator();
                while (it.hasNext()) {
                    TSEdge originalEdge = context.GetEdgeAlternate((TSEdge) it.next());
                    if (originalEdge != null) {
                        resultEdges.add(originalEdge);
                    }
                }
                return;
            }
            result.SetCost(int.MaxValue);
            result.SetFound(false);
        }
    }

    protected internal override void ApplyProcessing() {
    }

    protected internal override void ApplyResult() {
    }

    internal override bool IsFlagSet() {
        return false;
    }

    /// <summary>
    /// Drops the all-pairs table so a later run does not read it.
    /// </summary>
    protected internal override void Cleanup() {
        base.Cleanup();
        if (this.pathTable != null) {
            this.pathTable.Clear();
            this.pathTable = null;
        }
    }

    internal override DisconnectedGraphData CreateContext() {
        return new DisconnectedGraphData();
    }

    /// <summary>
    /// Clears old edge costs before the base validation so no edge from an earlier run keeps one.
    /// </summary>
    protected internal override void Validate() {
        if (this.edgeCosts != null) {
            this.edgeCosts.clear();
        }
        base.Validate();
    }
}
}
