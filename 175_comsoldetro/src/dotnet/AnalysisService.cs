/*
 * Runs one graph-analysis operation per call on a graph taken from service input data, and writes
 * the results into service output data under string keys. run stores the input and output objects
 * in fields, and RunOperation then reads the graph and an integer operation code from the input
 * and dispatches to one RunX method. Each RunX method builds an algorithm pipeline, an input
 * holder wrapping the graph and a result holder, copies any option values into the input holder,
 * and calls Run. It then publishes results, clears both holders and passes the status to
 * CheckErrorCode, which throws TSServiceException for any nonzero status. run turns that
 * exception, or any other, into an errorCode entry, and runRemote wraps run with string
 * serialization.
 */
using System;
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using java.util;

namespace com.soldetro.dotnet
{
    /// <summary>
    /// Keeps per-call state in instance fields: run must set inputData and outputData before
    /// RunOperation, and RunOperation must set graph and operation before any RunX method reads
    /// them.
    /// </summary>
    public class AnalysisService
        : java.lang.Object,
          com.soldetro.service.TSService
    {
        /// <summary>
        /// Non-null only while run is executing; the options helpers built in each RunX method read
        /// their values from it, and run sets it back to null before returning.
        /// </summary>
        private TSServiceInputData inputData;
        /// <summary>
        /// Target of every setValue call in this class; run resets it before dispatch and sets the
        /// field back to null after writing errorCode.
        /// </summary>
        private TSServiceOutputData outputData;
        /// <summary>
        /// Read from the "all:none:graph" option on each call; every RunX method wraps it and
        /// iterates its nodes and edges. run does not clear it, so it keeps the last graph after
        /// the call.
        /// </summary>
        private PrinoVan graph;
        /// <summary>
        /// Integer code selecting the analysis; RunOperation stores it and then switches on a local
        /// copy.
        /// </summary>
        private int operation;
        /// <summary>
        /// Fixed at construction; the three description getters delegate to it, while runRemote
        /// builds its own AnalysisServiceName instead.
        /// </summary>
        private TSServiceName serviceName;

        #region Constructors

        /// <summary>
        /// Binds the service to the shared AnalysisServiceName instance; no input or output is
        /// attached until run is called.
        /// </summary>
        public AnalysisService()
        {
            serviceName = AnalysisServiceName.Instance;
        }

        #endregion

        /// <summary>
        /// Reads the graph and operation code from inputData and calls exactly one RunX method. Any
        /// exception thrown here, including one from a RunX method, propagates to run, which
        /// converts it into the published error code.
        /// </summary>
        private void RunOperation()
        {
            AnalysisServiceHelper helper = new AnalysisServiceHelper();
            // An explicit reference cast, so an option value of another type throws
            // InvalidCastException; run catches this as a general exception and publishes 99.
            graph = (PrinoVan)helper.getOption(inputData, null, "all:none:graph");
            operation = helper.getOptionAsInteger(inputData, null, "all:none:operation");

            int opr = operation;

            // Codes 0 to 23 each select one method, for example 11 runs RunAllPairsShortestPaths
            // and 23 runs RunSimplePaths. A code with no case runs nothing, throws nothing, and
            // leaves run to publish only errorCode 0.
            switch (opr)
            {
                case 12:
                    {
                        RunAcyclicTest();
                        break;
                    }

                case 11:
                    {
                        RunAllPairsShortestPaths();
                        break;
                    }

                case 4:
                    {
                        RunBiconnectedComponents();
                        break;
                    }

                case 0:
                    {
                        RunBreadthFirstSearch();
                        break;
                    }

                case 20:
                    {
                        RunClustering();
                        break;
                    }

                case 3:
                    {
                        RunConnectedComponents();
                        break;
                    }

                case 14:
                    {
                        RunCycleBreakingEdgeDetection();
                        break;
                    }

                case 1:
                    {
                        RunDepthFirstSearch();
                        break;
                    }

                case 8:
                    {
                        RunDisjointPaths();
                        break;
                    }

                case 17:
                    {
                        RunMaximumFlow();
                        break;
                    }

                case 18:
                    {
                        RunMinimumCostFlow();
                        break;
                    }

                case 19:
                    {
                        RunMinimumCut();
                        break;
                    }

                case 16:
                    {
                        RunMinimumSpanningTree();
                        break;
                    }

                case 13:
                    {
                        RunNewCycleTest();
                        break;
                    }

                case 6:
                    {
                        RunPathExistsTest();
                        break;
                    }

                case 9:
                    {
                        RunReachableNodes();
                        break;
                    }

                case 10:
                    {
                        RunShortestPaths();
                        break;
                    }

                case 5:
                    {
                        RunStronglyConnectedComponents();
                        break;
                    }

                case 2:
                    {
                        RunTopologicalSort();
                        break;
                    }

                case 15:
                    {
                        RunTreeTest();
                        break;
                    }

                case 7:
                    {
                        RunUniquePathTest();
                        break;
                    }

                case 21:
                    {
                        RunSortedPaths();
                        break;
                    }

                case 22:
                    {
                        RunRootCause();
                        break;
                    }

                case 23:
                    {
                        RunSimplePaths();
                        break;
                    }
            }
        }

        /// <summary>
        /// Passes depth-first search edge types 1 to 4 through unchanged and maps any other value
        /// to 0. For example, 3 stays 3, while 5 or -1 becomes 0, so published types always fall in
        /// the range 0 to 4.
        /// </summary>
        private int MapEdgeType(int i)
        {
            int num = 0;

            switch (i)
            {
                case 3:
                    {
                        num = 3;
                        break;
                    }

                case 4:
                    {
                        num = 4;
                        break;
                    }

                case 2:
                    {
                        num = 2;
                        break;
                    }
                case 1:
                    {
                        num = 1;
                        break;
                    }
            }

            return num;
        }

        /// <summary>
        /// Builds one ConstraintGroup per NodeListConstraint, in iteration order, copying the node
        /// list and the mode. The result has the same length and order as the input list, and
        /// RunClustering relies on this when it pairs groups back to constraints after the run. An
        /// empty list yields an empty group list.
        /// </summary>
        private List ConvertConstraints(List list)
        {
            TSArrayList groups = new TSArrayList();
            Iterator enumerator = list.iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                // An element that is not a NodeListConstraint throws InvalidCastException, which
                // run reports as error 99.
                NodeListConstraint constraint = (NodeListConstraint)enumerator.next();
                ConstraintGroup group = new ConstraintGroup();
                group.SetNodes(constraint.getNodeList());
                // The group is added before its mode is set; the list holds the same object, so
                // the later SetMode call is still seen through the list.
                groups.add(group);
                // Modes 1, 2 and 3 are copied as they are; any other mode leaves the group with
                // whatever mode ConstraintGroup starts with.
                switch (constraint.GetMode())
                {
                    case 2:
                        {
                            group.SetMode(2);
                            break;
                        }

                    case 3:
                        {
                            group.SetMode(3);
                            break;
                        }

                    case 1:
                        {
                            group.SetMode(1);
                            break;
                        }
                }
            }

            return groups;
        }

        /// <summary>
        /// Takes no options, only the graph. The acyclic flag is written before CheckErrorCode, so
        /// it is published even when the pipeline reports a nonzero status.
        /// </summary>
        private void RunAcyclicTest()
        {
            TopologicalSortAlgorithm2 pipeline = new TopologicalSortAlgorithm2();
            GraphNetwork input = new GraphNetwork(graph);
            AcyclicityResult output = new AcyclicityResult();
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "acyclicTest:none:acyclic", output.IsAcyclic());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Keeps sorted-path edge types 1 and 2 and maps every other value to 0; for example, 2
        /// stays 2 and 3 becomes 0.
        /// </summary>
        private int MapSortedPathEdgeType(int i)
        {
            int num = 0;

            if (i == 1)
            {
                num = 1;
            }
            else if (i == 2)
            {
                num = 2;
            }

            return num;
        }

        /// <summary>
        /// Loads node and edge values, the undirected flag and per-edge flags into the input
        /// holder, runs the pipeline once, and then reads a cost and a last edge for every ordered
        /// node pair from the result table.
        /// </summary>
        private void RunAllPairsShortestPaths()
        {
            FloydWarshallAlgorithm pipeline = new FloydWarshallAlgorithm();
            GraphDataStore input = new GraphDataStore(graph);
            ShortestPathTable output = new ShortestPathTable();
            AllPairsShortestPaths options = new AllPairsShortestPaths(inputData);
            // The undirected choice is applied before any per-element value is set, and, like
            // those values, it takes effect only when Run executes.
            input.SetUndirected(options.GetFlag());
            Iterator enumerator = graph.nodes().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                // Each node gets the value the options return for it; nodes are visited in the
                // graph's own iteration order, which is the same order the output loops use.
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));

                // Both the index and the flag are set per edge before the pipeline runs, because
                // the input is read only when Run() executes.
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            // The status is kept in num and checked only at the end, so the pair results below are
            // still written when the pipeline reports a failure.
            var num = pipeline.Run();
            enumerator = graph.nodes().iterator();

            // Visits every ordered pair, including a node paired with itself and both (a,b) and
            // (b,a). For a 3-node graph this writes 9 pairs, each with two entries, giving 18
            // setValue calls; the count grows as the square of the node count.
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode source = (TSNode)enumerator.next();
                Iterator enumerator1 = graph.nodes().iterator();

                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    TSNode target = (TSNode)enumerator1.next();
                    // A fresh two-element list is built per pair, with the source first and the
                    // target second; this order is what distinguishes (a,b) from (b,a) as an
                    // output key.
                    TSArrayList pair = new TSArrayList(2);
                    pair.add(source);
                    pair.add(target);
                    outputData.setValue(pair, "allPairsShortestPaths:(TSNode,TSNode):totalCost", output.GetPathWeight(source, target));
                    outputData.setValue(pair, "allPairsShortestPaths:(TSNode,TSNode):lastEdge", (object)output.GetEdgeBetween(source, target));
                }
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Each listed case assigns i the value it already holds, so i leaves the switch unchanged.
        /// The only effect is that 0 returns normally and any nonzero value, whether listed or not
        /// (for example 4 or 30), becomes a TSServiceException carrying that code.
        /// </summary>
        private void CheckErrorCode(int i)
        {
            switch (i)
            {
                case 0:
                    {
                        i = 0;
                        break;
                    }

                case 1:
                    {
                        i = 1;
                        break;
                    }

                case 3:
                    {
                        i = 3;
                        break;
                    }

                case 5:
                    {
                        i = 5;
                        break;
                    }

                case 6:
                    {
                        i = 6;
                        break;
                    }

                case 7:
                    {
                        i = 7;
                        break;
                    }

                case 8:
                    {
                        i = 8;
                        break;
                    }

                case 9:
                    {
                        i = 9;
                        break;
                    }

                case 10:
                    {
                        i = 10;
                        break;
                    }

                case 11:
                    {
                        i = 11;
                        break;
                    }

                case 12:
                    {
                        i = 12;
                        break;
                    }

                case 13:
                    {
                        i = 13;
                        break;
                    }

                case 14:
                    {
                        i = 14;
                        break;
                    }

                case 15:
                    {
                        i = 15;
                        break;
                    }

                case 16:
                    {
                        i = 16;
                        break;
                    }

                case 17:
                    {
                        i = 17;
                        break;
                    }

                case 18:
                    {
                        i = 18;
                        break;
                    }

                case 19:
                    {
                        i = 19;
                        break;
                    }

                case 20:
                    {
                        i = 20;
                        break;
                    }

                case 21:
                    {
                        i = 21;
                        break;
                    }

                case 22:
                    {
                        i = 22;
                        break;
                    }

                case 23:
                    {
                        i = 23;
                        break;
                    }

                case 26:
                    {
                        i = 26;
                        break;
                    }

                case 27:
                    {
                        i = 27;
                        break;
                    }

                case 28:
                    {
                        i = 28;
                        break;
                    }

                case 99:
                    {
                        i = 99;
                        break;
                    }
            }

            // Throwing here is how RunX methods report failure; run catches the exception and
            // publishes its code as errorCode.
            if (i != 0)
            {
                int num = i;

                throw new TSServiceException(num);
            }
        }

        /// <summary>
        /// Connects the source and sink through the LayoutPipeline view, not through SetOwner, and
        /// publishes the component list and the articulation node list.
        /// </summary>
        private void RunBiconnectedComponents()
        {
            ChainFinder pipeline = new ChainFinder();
            GraphAdapter input = new GraphAdapter(graph);
            ResultCollector output = new ResultCollector();
            ((LayoutPipeline)pipeline).SetSource((IStepInput)input);
            ((LayoutPipeline)pipeline).SetSink((IStepInput)output);
            // The cast means the Run implementation reached through LayoutPipeline is the one that
            // executes for ChainFinder.
            var num = ((LayoutPipeline)pipeline).Run();
            outputData.setValue(null, "biconnectedComponents:none:componentList", (object)output.GetComponents());

            outputData.setValue(null, "biconnectedComponents:none:articulationNodeList", (object)output.GetArticulationNodes());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes a start node, an undirected flag and a per-edge flag, and publishes both the visit
        /// order as a list and each node's order number.
        /// </summary>
        private void RunBreadthFirstSearch()
        {
            BreadthFirstTraversal pipeline = new BreadthFirstTraversal();
            TraversalGraph input = new TraversalGraph(graph);
            // The label table is sized from the node count before the run; the graph must not
            // change between sizing and Run.
            NodeLabelTable output = new NodeLabelTable(graph.numberOfNodes());
            BreadthFirstSearch options = new BreadthFirstSearch(inputData);
            input.SetUndirected(options.GetFlag());
            // The start node comes from the options and is set before the edge flags; all of these
            // are read only during Run.
            input.SetStartNode(options.GetParentNode());
            Iterator enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            // The node list is published first; the later loop adds one order-number entry per
            // graph node, including any the search may not have reached.
            outputData.setValue(null, "breadthFirstSearch:none:nodeList", (object)output.NodeList());
            enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                outputData.setValue(node, "breadthFirstSearch:node:orderNumber", output.GetNodeIndex(node));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Copies optional constraints, cluster-count bounds, balance, size factor, a quality
        /// level, node ranks and edge values into the input, runs the pipeline, and publishes the
        /// clusters, each node's cluster number and, when constraints exist, whether each was
        /// fulfilled.
        /// </summary>
        private void RunClustering()
        {
            ClusterBuilder pipeline = new ClusterBuilder();
            ClusterOptions input = new ClusterOptions(graph);
            ClusterResult output = new ClusterResult();
            Clustering options = new Clustering(inputData);
            TSConstraintManager constraintManager = options.GetConstraintManager();
            List constraints = null;
            // Without a constraint manager no constraints are set, constraints stays null, and the
            // fulfilled-constraint loop after the run is skipped.
            if (constraintManager != null)
            {
                constraints = ConvertConstraints(constraintManager.getConstraints());
                input.SetItems(constraints);
            }
            // A maximum of 0 leaves the limit at the input holder's own setting; any other value,
            // for example 5, is passed through.
            if (options.GetMaxNumberOfClusters() != 0)
            {
                input.SetLimit(options.GetMaxNumberOfClusters());
            }

            // The minimum, balance and size factor are always set, with no check on their values.
            input.SetLevel2(options.GetMinNumberOfClusters());
            input.SetScale(options.GetBalance());
            input.SetWeight(options.GetClusterSizeFactor());

            // Quality 0, 1 and 2 are passed through; any other value throws before the graph is
            // touched or the pipeline runs.
            switch (options.GetQuality())
            {
                case 0:
                    {
                        ((ClusterRecorder)input).SetDefaultValue(0);
                        break;
                    }

                case 1:
                    {
                        ((ClusterRecorder)input).SetDefaultValue(1);
                        break;
                    }

                case 2:
                    {
                        ((ClusterRecorder)input).SetDefaultValue(2);
                        break;
                    }

                default:
                    {
                        // Code 22 reaches run as a TSServiceException and is published as
                        // errorCode 22 with no clustering results, because nothing has been
                        // written yet.
                        int num = 22;
                        throw new TSServiceException(num);
                    }
            }

            // Node ranks and edge values are set through the ClusterRecorder view of the same
            // input object that was configured above.
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                ((ClusterRecorder)input).SetNodeRank(node, options.GetNodeRank(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                ((ClusterRecorder)input).SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }

            ((ClusterPipeline)pipeline).SetSource((IStepInput)input);
            ((ClusterPipeline)pipeline).SetSink((IStepInput)output);
            // Source and sink are attached through the ClusterPipeline view, but Run is invoked
            // through the LayoutPipeline view.
            var num1 = ((LayoutPipeline)pipeline).Run();
            outputData.setValue(null, "clustering:none:clusterList", (object)output.GetGroups());
            enumerator = graph.nodes().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node1 = (TSNode)enumerator.next();
                outputData.setValue(node1, "clustering:node:clusterNumber", output.GetGroupIndex(node1));
            }

            // Walks the original constraints and the converted groups side by side; the pairing is
            // correct only because ConvertConstraints produced one group per constraint in the
            // same order that getConstraints returns them.
            if (constraintManager != null)
            {
                enumerator = constraints.iterator();
                Iterator enumerator1 = constraintManager.getConstraints().iterator();

                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    NodeListConstraint constraint = (NodeListConstraint)enumerator1.next();
                    // Advances the group iterator once per constraint, so both iterators move in
                    // step.
                    ConstraintGroup group = (ConstraintGroup)enumerator.next();
                    outputData.setValue(constraint, "clustering:constraint:fulfilled", output.IsConstraintFulfilled(group));
                }

            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num1);
        }

        /// <summary>
        /// Publishes the component list and each node's component number from the result stage; no
        /// options are read.
        /// </summary>
        private void RunConnectedComponents()
        {
            ClusterLayoutPass pipeline = new ClusterLayoutPass();
            GraphWrapper input = new GraphWrapper(graph);
            CollectorStage output = new CollectorStage();
            ((LayoutPipeline)pipeline).SetSource((IStepInput)input);
            ((LayoutPipeline)pipeline).SetSink((IStepInput)output);
            var num = ((LayoutPipeline)pipeline).Run();
            outputData.setValue(null, "connectedComponents:none:componentList", (object)output.GetComponents());
            Iterator enumerator = graph.nodes().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                outputData.setValue(node, "connectedComponents:node:componentNumber", output.GetNodeValue(node));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Publishes the list of edges to reverse, the list of reflexive edges, and a backward flag
        /// for every graph edge; no options are read.
        /// </summary>
        private void RunCycleBreakingEdgeDetection()
        {
            CycleReductionSolver pipeline = new CycleReductionSolver();
            ProcessingOptions input = new ProcessingOptions(graph);
            EdgeLists output = new EdgeLists();
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "cycleBreakingEdgeDetection:none:edgeList", (object)output.GetEdges());
            outputData.setValue(null, "cycleBreakingEdgeDetection:none:reflexiveEdgeList", (object)output.GetReflexiveEdges());
            Iterator enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                outputData.setValue(edge, "cycleBreakingEdgeDetection:edge:backward", output.IsBackwardEdge(edge));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Sets up like RunBreadthFirstSearch and publishes the visit list and three values per
        /// node: order number, completion number and parent. It also publishes a mapped type for
        /// every edge.
        /// </summary>
        private void RunDepthFirstSearch()
        {
            com.soldetro.common.DepthFirstSearch pipeline = new com.soldetro.common.DepthFirstSearch();
            SearchContext input = new SearchContext(graph);
            // The label map is sized from both the node and edge counts, since it stores per-node
            // and per-edge results.
            GraphLabelMap output = new GraphLabelMap(graph.numberOfNodes(), graph.numberOfEdges());
            DepthFirstSearch options = new DepthFirstSearch(inputData);
            input.SetUndirected(options.GetFlag());
            input.SetStartNode(options.GetParentNode());
            Iterator enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "depthFirstSearch:none:nodeList", (object)output.GetNodeList());
            enumerator = graph.nodes().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                outputData.setValue(node, "depthFirstSearch:node:orderNumber", output.GetNodeIndex(node));
                outputData.setValue(node, "depthFirstSearch:node:completionNumber", output.GetNodeOrder(node));
                outputData.setValue(node, "depthFirstSearch:node:parent", (object)output.GetNodeParent(node));
            }

            enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                // The raw edge result passes through MapEdgeType, so only values 1 to 4 are
                // published as they are and anything else appears as 0.
                outputData.setValue(edge, "depthFirstSearch:edge:type", MapEdgeType(output.GetEdgeWeight(edge)));
            }
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes start and finish nodes and a node-disjoint switch; when it is false, only edge
        /// disjointness is requested. Publishes the number of paths and the path list.
        /// </summary>
        private void RunDisjointPaths()
        {
            AugmentingPathAlgorithm pipeline = new AugmentingPathAlgorithm();
            DisjointPathQuery input = new DisjointPathQuery(graph);
            DisjointPathResult output = new DisjointPathResult();
            DisjointPaths options = new DisjointPaths(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            input.SetNodeDisjointPaths(options.IsNodeDisjoint());
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "disjointPaths:none:numberOfDisjointPaths", output.GetDisjointPathCount());
            outputData.setValue(null, "disjointPaths:none:pathList", (object)output.GetPathList());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Sets source and sink, node capacities and edge capacities, runs the solver, and
        /// publishes the total flow plus the flow on each edge.
        /// </summary>
        private void RunMaximumFlow()
        {
            MaxFlowSolver pipeline = new MaxFlowSolver();
            LabelledNetwork input = new LabelledNetwork(graph);
            FlowState output = new FlowState();
            MaximumFlow options = new MaximumFlow(inputData);
            input.SetSourceNode(options.GetCurrentNode());
            input.SetSinkNode(options.GetHeldNode());
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeCapacity(node, options.GetNodeIndex(node));

            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeCapacity(edge, options.GetEdgeValue(edge));

            }
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "maximumFlow:none:totalFlow", output.GetFlowValue());
            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge1 = (TSEdge)enumerator.next();
                outputData.setValue(edge1, "maximumFlow:edge:flow", output.GetEdgeFlow(edge1));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Like RunMaximumFlow but also passes a desired flow, and a second value for each node and
        /// edge. It publishes the total flow, the total cost and the per-edge flow.
        /// </summary>
        private void RunMinimumCostFlow()
        {
            // The solver is sized with the edge count at construction, before any capacity is set.
            MinCostFlowSolver pipeline = new MinCostFlowSolver(graph.numberOfEdges());
            FlowAugmentation input = new FlowAugmentation(graph);
            FlowCostResult output = new FlowCostResult();
            MinimumCostFlow options = new MinimumCostFlow(inputData);
            input.SetSourceNode(options.GetCurrentNode());
            input.SetSinkNode(options.GetHeldNode());
            input.SetDesiredFlow(options.GetDesiredFlow());
            var enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeCapacity(node, options.GetNodeIndex(node));
                // Each node is given two separate per-node values from the options, and each edge
                // below is given two per-edge values. Both must be set before Run().
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeCapacity(edge, options.GetEdgeValue(edge));
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "minimumCostFlow:none:totalFlow", output.FlowValue());
            outputData.setValue(null, "minimumCostFlow:none:totalCost", output.Cost());
            enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge1 = (TSEdge)enumerator.next();
                outputData.setValue(edge1, "minimumCostFlow:edge:flow", output.GetEdgeFlow(edge1));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes source, sink and one value per edge, and publishes the cut edge list and its total
        /// cost; no per-node values are used.
        /// </summary>
        private void RunMinimumCut()
        {
            MinCutAlgorithm pipeline = new MinCutAlgorithm();
            FlowNodeRange input = new FlowNodeRange(graph);
            CutResult output = new CutResult();
            MinimumCut options = new MinimumCut(inputData);
            input.SetSourceNode(options.GetCurrentNode());
            input.SetSinkNode(options.GetHeldNode());
            Iterator enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "minimumCut:none:edgeList", (object)output.GetEdgeList());
            outputData.setValue(null, "minimumCut:none:totalCost", output.GetCost());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Sets one value per edge, and publishes the total cost, the tree edge list and a selected
        /// flag for every graph edge, including edges not in the tree.
        /// </summary>
        private void RunMinimumSpanningTree()
        {
            SpanningTreeSolver pipeline = new SpanningTreeSolver();
            CostEdgeGraph input = new CostEdgeGraph(graph);
            TreeResult output = new TreeResult();
            MinimumSpanningTree options = new MinimumSpanningTree(inputData);
            Iterator enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "minimumSpanningTree:none:totalCost", output.GetCost());
            outputData.setValue(null, "minimumSpanningTree:none:treeEdgeList", (object)output.GetEdges());
            enumerator = graph.edges().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                outputData.setValue(edge, "minimumSpanningTree:edge:treeEdge", output.IsSelected(edge));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Tests whether adding an edge from the source node to the target node taken from the
        /// options would create a cycle, and publishes a single boolean.
        /// </summary>
        private void RunNewCycleTest()
        {
            NewCycleDriver pipeline = new NewCycleDriver();
            EdgeEndpoints input = new EdgeEndpoints(graph);
            CreatesCycleFlag output = new CreatesCycleFlag();
            NewCycleTest options = new NewCycleTest(inputData);
            input.SetSourceNode(options.GetCurrentNode());
            input.SetTargetNode(options.GetBufferNode());
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "newCycleTest:none:willCreateCycle", output.IsCreatesCycle());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes start and finish nodes, an undirected flag and per-edge flags, and publishes
        /// whether a path was found. The list written under the edgeList key comes from the
        /// result's GetNodeList.
        /// </summary>
        private void RunPathExistsTest()
        {
            ShortestPathAlgorithm pipeline = new ShortestPathAlgorithm();
            UndirectedSearchState input = new UndirectedSearchState(graph);
            SearchResult output = new SearchResult();
            PathExistsTest options = new PathExistsTest(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            input.SetUndirected(options.GetFlag());
            Iterator enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));

            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "pathExistsTest:none:pathExists", output.IsFound());
            outputData.setValue(null, "pathExistsTest:none:edgeList", (object)output.GetNodeList());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes a start node, an undirected flag, a range, per-node values and per-edge flags and
        /// values, and publishes only the reached node list.
        /// </summary>
        private void RunReachableNodes()
        {
            ShortestPathRunner pipeline = new ShortestPathRunner();
            SearchSettings input = new SearchSettings(graph);
            NodeListResult output = new NodeListResult();
            ReachableNodes options = new ReachableNodes(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetUndirected(options.GetFlag());
            // Both branches pass the same value, so a range of -1 reaches SetLevel as -1 and any
            // other range, for example 3, passes through as 3.
            if (options.GetRange() == -1)
            {
                input.SetLevel(-1);
            }
            else
            {
                input.SetLevel(options.GetRange());
            }

            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "reachableNodes:none:nodeList", (object)output.GetNodeList());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Loads effect nodes, a threshold, an undirected flag, a range and per-element values,
        /// runs the grouping, and publishes the cause node list plus, for each cause node, the list
        /// of nodes it reaches.
        /// </summary>
        private void RunRootCause()
        {
            NodeGroupingAlgorithm pipeline = new NodeGroupingAlgorithm();
            GraphAttributeStore input = new GraphAttributeStore(graph);
            NodeListIndex output = new NodeListIndex();
            RootCauseService options = new RootCauseService(inputData);
            // The effect nodes, the threshold and the flag are all set before the per-node and
            // per-edge values, and the pipeline reads them only when Run() runs.
            input.SetOrderedNodes(options.GetEffectNodeList());
            input.SetSpacing(options.GetThreshold());
            input.SetUndirected(options.GetFlag());
            // As in RunReachableNodes, both branches hand SetLevel the value from GetRange.
            if (options.GetRange() == -1)
            {
                input.SetLevel(-1);
            }
            else
            {
                input.SetLevel(options.GetRange());
            }
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeValue(node, options.GetNodeIndex2(node));
                input.SetNodeLevel(node, options.GetNodeRank(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "rootCause:none:causeNodeList", (object)output.GetEntries2());
            // Per-node entries are written only for nodes in the cause list, not for every graph
            // node, so a node that is not a cause has no reachedNodeList entry.
            Iterator enumerator1 = output.GetEntries2().iterator();

            while (true)
            {
                if (!enumerator1.hasNext())
                {
                    break;
                }

                TSNode node1 = (TSNode)enumerator1.next();
                outputData.setValue(node1, "rootCause:node:reachedNodeList", (object)output.GetListsFor(node1));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Entry point of the service. It attaches the caller's input and output, clears the
        /// output, runs the selected operation, and records an error code: 0 on success, the
        /// exception's code for a TSServiceException, or 99 for any other exception. Results
        /// written before a failure remain in the output beside the nonzero code.
        /// </summary>
        public virtual void run(TSServiceInputData tssid, TSServiceOutputData tssod)
        {
            // Called outside the try block, so an exception from the license check is not caught
            // here. In that case no fields are set and no errorCode is written.
            TSILicenseManager.checkLicenseException(TSInternalFeatures.TSLN_BASE);
            inputData = tssid;
            outputData = tssod;
            // Reset happens before dispatch, so the output holds only this call's values plus the
            // errorCode written below.
            outputData.reset();
            int num = 0;

            try
            {
                RunOperation();
            }
            catch (TSServiceException serviceException)
            {
                // Only code 99 is printed; other service codes, such as 22 from an invalid
                // clustering quality, are returned silently through errorCode.
                if (serviceException.getErrorCode() == 99)
                {
                    TSSystem.printException(serviceException);
                }

                num = serviceException.getErrorCode();

            }
            catch (Exception exception)
            {
                // Any other exception, such as an invalid cast or a null reference, is printed and
                // reported as 99.
                TSSystem.printException(exception);
                num = 99;
            }

            // Written after the try block, so it is the last entry on every path that gets past
            // the license check, including successful runs.
            outputData.setValue(null, "errorCode", num);
            // Both fields are released so the instance holds no reference to the caller's data
            // after return; graph and operation are left as they are.
            inputData = null;
            outputData = null;
        }

        /// <summary>
        /// Takes start and finish nodes, an undirected flag, per-node values and per-edge values
        /// and flags, and publishes whether a path exists, its total cost and its edge list.
        /// </summary>
        private void RunShortestPaths()
        {
            GraphPathAlgorithm pipeline = new GraphPathAlgorithm();
            PathSearchSettings input = new PathSearchSettings(graph);
            com.soldetro.common.PathResult output = new com.soldetro.common.PathResult();
            ShortestPaths options = new ShortestPaths(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            input.SetUndirected(options.GetFlag());
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "shortestPaths:none:pathExists", output.IsFound());
            outputData.setValue(null, "shortestPaths:none:totalCost", output.GetCost());
            outputData.setValue(null, "shortestPaths:none:edgeList", (object)output.GetEdges());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Publishes node components, edge components and each node's component number; no options
        /// are read.
        /// </summary>
        private void RunStronglyConnectedComponents()
        {
            ComponentSearchTask pipeline = new ComponentSearchTask();
            DefaultGraphState input = new DefaultGraphState(graph);
            ComponentGroups output = new ComponentGroups();
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "stronglyConnectedComponents:none:componentList", (object)output.GetComponents());
            outputData.setValue(null, "stronglyConnectedComponents:none:edgeComponentList", (object)output.GetEdgeComponents());
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                outputData.setValue(node, "stronglyConnectedComponents:node:componentNumber", output.GetComponentIndex(node));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Attaches source and sink through the LayoutPipeline view and publishes an acyclic flag,
        /// the ordered node list and each node's order number. The node list and numbers are
        /// written whatever value the acyclic flag has.
        /// </summary>
        private void RunTopologicalSort()
        {
            LayoutPipeline2 pipeline = new LayoutPipeline2();
            GraphNodeSource input = new GraphNodeSource(graph);
            // Sized from the node count up front, like the other order-keeping result holders.
            NodeOrdering output = new NodeOrdering(graph.numberOfNodes());
            ((LayoutPipeline)pipeline).SetSource((IStepInput)input);
            ((LayoutPipeline)pipeline).SetSink((IStepInput)output);
            var num = ((LayoutPipeline)pipeline).Run();
            outputData.setValue(null, "topologicalSort:none:acyclic", output.IsAcyclic());
            outputData.setValue(null, "topologicalSort:none:nodeList", (object)output.GetNodeList());
            Iterator enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                outputData.setValue(node, "topologicalSort:node:orderNumber", output.GetNodeNumber(node));
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Only the directed switch comes from the options. Tree and forest flags are published as
        /// two separate booleans.
        /// </summary>
        private void RunTreeTest()
        {
            ForestTreeTester pipeline = new ForestTreeTester();
            DirectedGraph input = new DirectedGraph(graph);
            ForestTreeFlags output = new ForestTreeFlags();
            TreeTest options = new TreeTest(inputData);
            input.SetDirected(options.IsDirected());
            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "treeTest:none:tree", output.IsTree());
            outputData.setValue(null, "treeTest:none:forest", output.IsForest());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes start and finish nodes, an undirected flag and per-edge flags, and publishes
        /// whether a unique path exists along with the edge list the result reports.
        /// </summary>
        private void RunUniquePathTest()
        {
            PathExistsCheck pipeline = new PathExistsCheck();
            PathSpec input = new PathSpec(graph);
            SearchOutcome output = new SearchOutcome();
            UniquePathTest options = new UniquePathTest(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            input.SetUndirected(options.GetFlag());
            var enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "uniquePathTest:none:uniquePathExists", output.IsSuccessful());
            outputData.setValue(null, "uniquePathTest:none:edgeList", (object)output.GetMatches());
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Runs a search between start and finish nodes with per-node and per-edge values. The
        /// three summary values are always published; everything about the path graph is published
        /// only when the result is marked.
        /// </summary>
        private void RunSortedPaths()
        {
            // Both the pipeline and the result are sized from the node and edge counts of the
            // input graph, not of the path graph produced later.
            ShortestPathTree pipeline = new ShortestPathTree(graph.numberOfNodes(), graph.numberOfEdges());
            PathCostTracker input = new PathCostTracker(graph);
            TraversalState output = new TraversalState(graph.numberOfNodes(), graph.numberOfEdges());
            SortedPaths options = new SortedPaths(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            Iterator enumerator = graph.nodes().iterator();

            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "sortedPaths:none:pathExists", output.IsMarked());
            outputData.setValue(null, "sortedPaths:none:numberOfPaths", output.GetPhase());
            outputData.setValue(null, "sortedPaths:none:acyclic", output.IsFixed());
            // When the result is not marked, the path graph, root, lengths, endpoints and all
            // per-element entries are skipped, and only the summary keys above appear in the
            // output.
            if (output.IsMarked())
            {
                outputData.setValue(null, "sortedPaths:none:pathGraph", (object)output.GetGraph4());
                outputData.setValue(null, "sortedPaths:none:rootNode", (object)output.GetNode());
                outputData.setValue(null, "sortedPaths:none:shortestPathLength", output.GetDepth());
                outputData.setValue(null, "sortedPaths:none:startNode", (object)output.GetStartNode());
                outputData.setValue(null, "sortedPaths:none:finishNode", (object)output.GetEndNode());
                outputData.setValue(null, "sortedPaths:none:finishNodeCost", output.GetCounter());
                // Sidetrack edges are keyed by nodes of the produced path graph, which is read
                // from GetGraph4, not by nodes of the input graph.
                Iterator enumerator1 = output.GetGraph4().nodes().iterator();

                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    TSNode node1 = (TSNode)enumerator1.next();
                    outputData.setValue(node1, "sortedPaths:node:sidetrackEdge", (object)output.GetEdgeByNode(node1));
                }

                enumerator1 = output.GetGraph4().edges().iterator();
                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    TSEdge edge1 = (TSEdge)enumerator1.next();
                    outputData.setValue(edge1, "sortedPaths:edge:cost", output.GetEdgeIndex(edge1));
                    // Edge types go through MapSortedPathEdgeType, TraversalState any value other than 1 or 2
                    // is published as 0.
                    outputData.setValue(edge1, "sortedPaths:edge:type", MapSortedPathEdgeType(output.GetEdgeValue(edge1)));
                }

                // Tree edges, unlike the entries above, are keyed by nodes of the original graph,
                // one entry per node.
                enumerator1 = graph.nodes().iterator();
                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    TSNode node2 = (TSNode)enumerator1.next();
                    outputData.setValue(node2, "sortedPaths:node:treeEdge", (object)output.GetNodeEdge(node2));
                }

            }
            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        /// <summary>
        /// Takes endpoints, hop bounds, a per-hop-count path limit, an undirected flag, sort
        /// criteria and per-element values. It publishes found and count always, and three parallel
        /// lists only when paths were found.
        /// </summary>
        private void RunSimplePaths()
        {
            SimplePathSearch pipeline = new SimplePathSearch();
            SimplePathSettings input = new SimplePathSettings(graph);
            SimplePathResult output = new SimplePathResult();
            SimplePaths options = new SimplePaths(inputData);
            input.SetStartNode(options.GetParentNode());
            input.SetFinishNode(options.GetSlotNode());
            // The hop bounds, the per-category path count, the flag and the sort criteria are all
            // fixed before the per-element values, and the pipeline reads them only when Run() runs.
            input.SetMinHops(options.GetMinHops());
            input.SetMaxHops(options.GetMaxHops());
            input.SetPathsPerHopCount(options.GetPathCountInHopCategory());
            input.SetUndirected(options.GetFlag());
            input.SetSortCriteria(options.GetSortCriteria());
            var enumerator = graph.nodes().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)enumerator.next();
                input.SetNodeValue(node, options.GetNodeIndex2(node));
            }

            enumerator = graph.edges().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }

                TSEdge edge = (TSEdge)enumerator.next();
                input.SetEdgeValue(edge, options.GetEdgeIndex(edge));
                input.SetEdgeLength(edge, options.GetEdgeLength(edge));
                input.SetEdgeFlag(edge, options.HasEdgeFlag(edge));
            }

            pipeline.SetOwner(input);
            pipeline.SetParentOwner(output);
            var num = pipeline.Run();
            outputData.setValue(null, "simplePaths:none:pathExists", output.IsFound());
            outputData.setValue(null, "simplePaths:none:numberOfPaths", output.GetPathCount());
            // No lists are written when nothing is found, so a reader must check pathExists before
            // looking up pathList, costList or lengthList.
            if (output.IsFound())
            {
                // The three lists stay aligned: entry i of each describes the same path. With two
                // paths, for example, each list ends with two entries in the order GetPaths
                // returns them.
                TSArrayList pathList = new TSArrayList(output.GetPathCount());
                TSArrayList costList = new TSArrayList(output.GetPathCount());
                TSArrayList lengthList = new TSArrayList(output.GetPathCount());
                Iterator enumerator1 = output.GetPaths().iterator();

                while (true)
                {
                    if (!enumerator1.hasNext())
                    {
                        break;
                    }

                    SimplePath path = (SimplePath)enumerator1.next();
                    pathList.add(path.GetEdges());
                    // Cost and length are stored as java.lang.Integer objects, so the lists
                    // contain boxed Java integers rather than raw ints.
                    costList.add(new java.lang.Integer(path.GetCost()));
                    lengthList.add(new java.lang.Integer(path.GetLength()));
                }

                outputData.setValue(null, "simplePaths:none:pathList", (object)pathList);
                outputData.setValue(null, "simplePaths:none:costList", (object)costList);
                outputData.setValue(null, "simplePaths:none:lengthList", (object)lengthList);
            }

            input.Clear();
            output.Clear();
            CheckErrorCode(num);
        }

        #region Public Methods and Operators

        /// <summary>
        /// Delegates to the service description of the name fixed in the constructor; it needs no
        /// prior call to run.
        /// </summary>
        public virtual string getTextDescription()
        {
            return serviceName.getServiceDescription().getTextDescription();
        }

        /// <summary>
        /// Returns the description of the options run reads, taken from the same service
        /// description.
        /// </summary>
        public virtual TSOptionItemDescriptionManager getInputDescription()
        {
            return serviceName.getServiceDescription().getInputDescription();
        }

        /// <summary>
        /// Returns the description of the values run writes, from the same source.
        /// </summary>
        public virtual TSOptionItemDescriptionManager getOutputDescription()
        {
            return serviceName.getServiceDescription().getOutputDescription();
        }

        /// <summary>
        /// Deserializes a request string into fresh input and output objects, calls run on them,
        /// and serializes the output back into a string using the object table returned by
        /// deserialization.
        /// </summary>
        public virtual string runRemote(string str)
        {
            if (TSSystem.isDebugLevelOn(3))
            {
                TSSystem.println("TSAnalysisService.runRemote debug: Called with input string\n" + str, 3);
            }

            TSServiceInputData input = new TSServiceInputData();
            TSServiceOutputData output = new TSServiceOutputData();
            // A new name object is used for both the input and the output and for its serializer;
            // the serviceName field is not involved.
            AnalysisServiceName name = new AnalysisServiceName();
            input.setServiceName(name);
            output.setServiceName(name);
            // The returned object table is kept so that output serialization can refer to the same
            // objects the input string described.
            TSObjectTable objectTable = name.getSerializer().inputDataFromString(str, input, name);
            // run fills the local output object; its own field references are cleared on return,
            // but this method still holds the output.
            run(input, output);
            // The string is built from whatever run left in the output, including the errorCode
            // entry, so failures are reported in the string rather than thrown.
            string result = name.getSerializer().outputDataToString(objectTable, output, name);
            TSSystem.println("TSAnalysisService.runRemote debug: Returning output string\n" + result, 3);
            return result;
        }

        #endregion
    }
}
