/*
 * Counts and lists the edge-disjoint or node-disjoint paths between a query's start and finish
 * nodes by solving a max flow on a network where every edge has capacity 1. GetStatus validates
 * the query (owner) and result (parent owner), Prepare empties the result, and Setup copies the
 * start and finish into the FlowContext as source and sink; Compute then runs. For node-disjoint
 * paths Compute first builds a split graph in which each node becomes an in-node and an out-node
 * joined by one capacity-1 edge, so at most one path can pass through it. After MaxFlowSolver
 * runs, the flow value is the path count, and ExtractPath is called that many times. Each call
 * walks from source to sink through FindNextPathEdge, which zeroes the flow on every edge it uses,
 * so each call follows a different path. All shared state lives in the FlowContext: source, sink,
 * node links, flow graph and flow state.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    public class AugmentingPathAlgorithm : global::com.soldetro.common.EdgeNormalizer
    {
        /// <summary>
        /// Gives every edge of the original graph capacity 1, so the max flow equals the number of
        /// edge-disjoint paths. It reads source and sink from the context, so Setup must already
        /// have run.
        /// </summary>
        private void AssignUnitCapacities(global::com.soldetro.common.LabelledNetwork network, global::com.soldetro.graph.PrinoVan graph)
        {
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            var edgeIterator = graph.edges().iterator();
            network.SetSourceNode(context.SourceNode());
            network.SetSinkNode(context.SinkNode());
            while (true)
            {
                if (edgeIterator.hasNext() == false)
                {
                    break;
                }
                global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator.next();
                network.SetEdgeCapacity(edge, 1);
            }
        }

        /// <summary>
        /// Returns the first out-edge of node that carries one unit of flow, or null if there is
        /// none, and sets that edge's flow to 0 so that later path walks skip it.
        /// </summary>
        private global::com.soldetro.graph.TSEdge FindNextPathEdge(global::com.soldetro.graph.TSNode node)
        {
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            global::com.soldetro.common.DisjointPathQuery query = (global::com.soldetro.common.DisjointPathQuery)GetOwner();
            global::com.soldetro.common.FlowState flowState = context.FlowState();
            global::com.soldetro.graph.TSEdge pathEdge = null;
            java.util.Iterator edgeIterator;
            // In node-disjoint mode node is an original node: the code goes to its in-node,
            // crosses the in-to-out split edge, and scans the out-node's edges, because flow only
            // leaves a node from its out-node.
            if (query.IsNodeDisjointPaths())
            {
                edgeIterator = context.GetLinkedNode(node).outEdge().getTargetNode().outEdges().iterator();
            }
            else
            {
                edgeIterator = node.outEdges().iterator();
            }
            while (true)
            {
                // The scan stops at the first flow-carrying edge, so each call uses up exactly one
                // unit of flow at this node.
                if (edgeIterator.hasNext() == false || pathEdge != null)
                {
                    break;
                }
                global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator.next();
                if (flowState.GetEdgeFlow(edge) == 1)
                {
                    flowState.SetEdgeFlow(edge, 0);
                    if (query.IsNodeDisjointPaths())
                    {
                        // The flow edge found ends at the in-node of the next original node, and
                        // its partner is that original node; the matching original edge from node
                        // is returned so that ExtractPath keeps walking original nodes. Flow on
                        // the split edge itself is left unchanged.
                        pathEdge = com.soldetro.common.EdgeNormalizer.FindEdge(node, context.GetPartnerNode(edge.getTargetNode()));
                    }
                    else
                    {
                        pathEdge = edge;
                    }
                }
            }
            return pathEdge;
        }

        /// <summary>
        /// Builds the split network in two passes. Original nodes A and B with an edge A→B become
        /// A_in→A_out and B_in→B_out, each with capacity 1, plus A_out→B_in with capacity 1.
        /// </summary>
        private global::com.soldetro.graph.PrinoVan BuildSplitGraph()
        {
            global::com.soldetro.graph.PrinoVan graph = GetGraph();
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            global::com.soldetro.graph.PrinoVan splitGraph = new global::com.soldetro.graph.PrinoVan();
            context.GetEntries().add(splitGraph);
            var nodeIterator = graph.nodes().iterator();
            global::com.soldetro.common.LabelledNetwork network = new global::com.soldetro.common.LabelledNetwork(splitGraph);
            // The network is kept in the context so that Compute can fetch it through FlowGraph
            // after this method returns.
            context.SetFlowGraph(network);
            global::com.soldetro.graph.TSNode node = null;
            global::com.soldetro.graph.TSNode inNode = null;
            global::com.soldetro.graph.TSNode outNode = null;
            global::com.soldetro.graph.TSEdge edge = null;
            while (true)
            {
                if (nodeIterator.hasNext() == false)
                {
                    break;
                }
                node = (global::com.soldetro.graph.TSNode)nodeIterator.next();
                inNode = splitGraph.addNode();
                // Only in-nodes get a partner. The in-node's link back to its original node and
                // the original node's link to its in-node are both needed later when paths are
                // walked.
                context.SetPartnerNode(inNode, node);
                context.SetLinkedNode(node, inNode);
                outNode = splitGraph.addNode();
                edge = splitGraph.addEdge(inNode, outNode);
                network.SetEdgeCapacity(edge, 1);
            }
            nodeIterator = splitGraph.nodes().iterator();
            while (nodeIterator.hasNext())
            {
                node = (global::com.soldetro.graph.TSNode)nodeIterator.next();
                global::com.soldetro.graph.TSNode originalNode = context.GetPartnerNode(node);
                // Out-nodes were given no partner, so this check limits the second pass to
                // in-nodes, one for each original node.
                if (originalNode == null)
                {
                    continue;
                }
                var outEdgeIterator = originalNode.outEdges().iterator();
                while (outEdgeIterator.hasNext())
                {
                    global::com.soldetro.graph.TSEdge originalEdge = (global::com.soldetro.graph.TSEdge)outEdgeIterator.next();
                    // The in-node's single out-edge at this point is its split edge, so its target
                    // is the out-node. Each original edge u→v becomes u_out→v_in.
                    edge = splitGraph.addEdge(node.outEdge().getTargetNode(), context.GetLinkedNode(originalEdge.getTargetNode()));
                    network.SetEdgeCapacity(edge, 1);
                }
            }
            return splitGraph;
        }

        /// <summary>
        /// Builds one path as a list of GetEdgeAlternate values and appends it to the result. Each
        /// call uses up one unit of flow, and Compute calls it exactly as many times as the flow
        /// value.
        /// </summary>
        private void ExtractPath()
        {
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            global::com.soldetro.common.DisjointPathResult result = (global::com.soldetro.common.DisjointPathResult)GetParentOwner();
            global::com.soldetro.graph.TSNode source = context.SourceNode();
            global::com.soldetro.graph.TSNode sink = context.SinkNode();
            global::com.soldetro.graph.TSNode current = source;
            global::com.soldetro.util.TSDList path = new global::com.soldetro.util.TSDList();
            int firstStep = 1;
            global::com.soldetro.graph.TSEdge edge = null;
            while (true)
            {
                // firstStep makes the loop take at least one step, so a source that equals the
                // sink still walks one edge before the sink test can end the loop.
                if (current == sink && firstStep == 0)
                {
                    break;
                }
                firstStep = 0;
                edge = FindNextPathEdge(current);
                path.add(context.GetEdgeAlternate(edge));
                current = edge.getTargetNode();
            }
            global::com.soldetro.util.TSDList paths = (global::com.soldetro.util.TSDList)result.GetPathList();
            paths.add(path);
        }

        public AugmentingPathAlgorithm()
        {
        }

        /// <summary>
        /// Returns 0 when the input is usable, otherwise the code of the first failed check, in
        /// this order: 1 no query, 3 no result, 8 no start node, 5 start node not in the query's
        /// graph or not owned, 9 no finish node, 6 finish node not in the graph or not owned.
        /// </summary>
        protected internal override int GetStatus()
        {
            int status = 0;
            global::com.soldetro.common.AlgorithmData owner = GetOwner();
            global::com.soldetro.common.AlgorithmData parentOwner = GetParentOwner();
            if (owner == null)
            {
                status = 1;
            }
            else if (parentOwner == null)
            {
                status = 3;
            }
            else if (((global::com.soldetro.common.DisjointPathQuery)owner).GetStartNode() == null)
            {
                status = 8;
            }
            else if (((global::com.soldetro.common.DisjointPathQuery)owner).GetStartNode().getOwnerGraph() != ((global::com.soldetro.common.DisjointPathQuery)owner).GetGraph() || ((global::com.soldetro.common.DisjointPathQuery)owner).GetStartNode().isOwned() == false)
            {
                status = 5;
            }
            else if (((global::com.soldetro.common.DisjointPathQuery)owner).GetFinishNode() == null)
            {
                status = 9;
            }
            else if (((global::com.soldetro.common.DisjointPathQuery)owner).GetFinishNode().getOwnerGraph() != ((global::com.soldetro.common.DisjointPathQuery)owner).GetGraph() || ((global::com.soldetro.common.DisjointPathQuery)owner).GetFinishNode().isOwned() == false)
            {
                status = 6;
            }
            return status;
        }

        /// <summary>
        /// Resets the result so that paths from an earlier run are not mixed into this run's list
        /// or count.
        /// </summary>
        protected internal override void Prepare()
        {
            global::com.soldetro.common.DisjointPathResult result = (global::com.soldetro.common.DisjointPathResult)GetParentOwner();
            result.GetPathList().clear();
            result.SetDisjointPathCount(0);
        }

        /// <summary>
        /// Maps the query's start and finish through GetNodeReference into the context's source and
        /// sink, which every later step reads.
        /// </summary>
        protected internal override void Setup()
        {
            global::com.soldetro.common.DisjointPathQuery query = (global::com.soldetro.common.DisjointPathQuery)GetOwner();
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            context.SetSourceNode(context.GetNodeReference(query.GetStartNode()));
            context.SetSinkNode(context.GetNodeReference(query.GetFinishNode()));
        }

        protected internal override int Compute()
        {
            global::com.soldetro.common.DisjointPathQuery query = (global::com.soldetro.common.DisjointPathQuery)GetOwner();
            global::com.soldetro.common.DisjointPathResult result = (global::com.soldetro.common.DisjointPathResult)GetParentOwner();
            int nodeDisjoint = query.IsNodeDisjointPaths() ? 1 : 0;
            global::com.soldetro.common.FlowContext context = (global::com.soldetro.common.FlowContext)GetContext();
            global::com.soldetro.graph.TSNode source = context.SourceNode();
            global::com.soldetro.graph.TSNode sink = context.SinkNode();
            global::com.soldetro.util.TSDList disconnectedNodes = context.GetDisconnectedNodes();
            // If source or sink is in the disconnected list, no flow is computed. Only when they
            // are the same node does each edge in its node list become a one-edge path, and the
            // count is the list size. Otherwise the count stays at 0 from Prepare.
            if (disconnectedNodes.contains(source) || disconnectedNodes.contains(sink))
            {
                if (source == sink)
                {
                    global::com.soldetro.util.TSDList nodeEdges = context.GetNodeList(source);
                    var edgeIterator = nodeEdges.iterator();
                    global::com.soldetro.util.TSDList paths = (global::com.soldetro.util.TSDList)result.GetPathList();
                    result.SetDisjointPathCount(nodeEdges.size());
                    while (true)
                    {
                        if (edgeIterator.hasNext() == false)
                        {
                            break;
                        }
                        global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator.next();
                        global::com.soldetro.util.TSDList path = new global::com.soldetro.util.TSDList();
                        path.add(context.GetEdgeAlternate(edge));
                        paths.add(path);
                    }
                }
            }
            else
            {
                global::com.soldetro.common.LabelledNetwork network = null;
                global::com.soldetro.graph.PrinoVan graph = null;
                if (nodeDisjoint != 0)
                {
                    BuildSplitGraph();
                    network = context.FlowGraph();
                    // The flow starts at the source's out-node and ends at the sink's in-node, so
                    // the source's and sink's own capacity-1 split edges do not limit the count.
                    // Starting at S_in would cap three routes out of S at 1.
                    network.SetSourceNode(context.GetLinkedNode(source).outEdge().getTargetNode());
                    network.SetSinkNode(context.GetLinkedNode(sink));
                }
                else
                {
                    graph = GetGraph();
                    network = new global::com.soldetro.common.LabelledNetwork(graph);
                    AssignUnitCapacities(network, graph);
                    network.SetSourceNode(source);
                    network.SetSinkNode(sink);
                }
                global::com.soldetro.common.MaxFlowSolver solver = new global::com.soldetro.common.MaxFlowSolver();
                ((global::com.soldetro.common.GraphProcessor)solver).SetOwner(network);
                global::com.soldetro.common.FlowState flowState = new global::com.soldetro.common.FlowState();
                ((global::com.soldetro.common.GraphProcessor)solver).SetParentOwner(flowState);
                context.SetFlowState(flowState);
                int returnCode = solver.Run();
                // Only the network is cleared here; flowState still holds the per-edge flows that
                // ExtractPath consumes below.
                network.Clear();
                // A nonzero solver code sets the context return code to 99, but paths are still
                // extracted from whatever flow value was reached.
                if (returnCode != 0)
                {
                    ((global::com.soldetro.common.DisconnectedGraphData)context).SetReturnCode(99);
                    if (global::com.soldetro.util.TSSystem.isDebugLevelOn(1))
                    {
                        global::com.soldetro.util.TSSystem.println("Error in max flow.", 1);
                        global::com.soldetro.util.TSSystem.println("Return code: " + returnCode, 1);
                    }
                }
                // With unit capacities, every unit of flow is one disjoint path, so the flow value
                // is also the number of ExtractPath calls.
                int pathCount = flowState.GetFlowValue();
                result.SetDisjointPathCount(pathCount);
                int index = 0;
                while (true)
                {
                    if (index >= pathCount)
                    {
                        break;
                    }
                    index++;
                    ExtractPath();
                }
                flowState.Clear();
            }
            return context.GetReturnCode();
        }

        internal override void ProcessEdges()
        {
        }

        /// <summary>
        /// Every GetContext cast to FlowContext in this class depends on this factory.
        /// </summary>
        internal override com.soldetro.common.DisconnectedGraphData CreateContext()
        {
            return new com.soldetro.common.FlowContext();
        }
    }
}
