/*
 * Decides whether a graph is a forest and whether it is a tree, and writes the answers into a
 * ForestTreeFlags. Compute rules out graphs with too many edges and otherwise calls CheckForest.
 * CheckForest counts components with ComponentFinder and compares edges with nodes minus
 * components; for directed graphs it also checks that no component has two roots or a node with
 * two incoming edges. Finish copies the forest result into the flags and calls the graph a tree
 * only when it is a forest with n - 1 edges.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    public class ForestTreeTester : GraphProcessor
    {
        /// <summary>
        /// Result of the latest Compute, which sets it in every branch, so a value from an earlier
        /// run does not carry over.
        /// </summary>
        private bool forest;

        /// <summary>
        /// Returns 0, or 99 when the component search fails; the edge and root checks still run on
        /// whatever components were found.
        /// </summary>
        private int CheckForest()
        {
            DirectedGraph graphData = (DirectedGraph)GetOwner();
            PrinoVan graph = graphData.GetGraph();
            int edgeCount = graph.numberOfEdges();
            int nodeCount = graph.numberOfNodes();
            bool directed = graphData.IsDirected();
            ComponentFinder finder = new ComponentFinder();
            BlankLabelGraph2 finderInput = new BlankLabelGraph2(graph);
            ComponentIndex componentIndex = new ComponentIndex();
            finder.SetOwner(finderInput);
            finder.SetParentOwner(componentIndex);
            int returnCode = finder.Run();
            finderInput.Clear();
            if (returnCode != 0)
            {
                returnCode = 99;
                TSSystem.println((object)("Error in cc alg. Return code is " + returnCode), 1);
            }
            int componentCount = componentIndex.GetComponents().size();
            // A forest of k trees on n nodes has exactly n - k edges; for example, 5 nodes in 2
            // components need 3 edges, and a fourth edge would close a cycle.
            if (edgeCount != nodeCount - componentCount)
            {
                forest = false;
            }
            // A directed forest also needs each tree rooted: at most one node with in-degree 0 per
            // component and none above 1. With m nodes and m - 1 edges, in-degrees of at most one
            // leave exactly one zero, so a missing root needs no check.
            if (directed && forest)
            {
                java.util.Iterator componentIterator = componentIndex.GetComponents().iterator();
                // Stops at the first failing component, though the node scan inside a component
                // runs to its end.
                while (forest && componentIterator.hasNext())
                {
                    java.util.List component = (java.util.List)componentIterator.next();
                    java.util.Iterator nodeIterator = component.iterator();
                    bool rootFound = false;
                    while (nodeIterator.hasNext())
                    {
                        TSNode node = (TSNode)nodeIterator.next();
                        int nodeInDegree = node.inDegree();
                        if (nodeInDegree == 0)
                        {
                            if (rootFound)
                            {
                                forest = false;
                            }
                            else
                            {
                                rootFound = true;
                            }
                        }
                        else if (nodeInDegree > 1)
                        {
                            forest = false;
                        }
                    }
                }
            }
            componentIndex.Clear();
            return returnCode;
        }

        public ForestTreeTester()
        {
            forest = true;
        }

        /// <summary>
        /// Returns 1 without a graph holder, 3 without a flags target, and 0 otherwise.
        /// </summary>
        protected internal override int GetStatus()
        {
            int status = 0;
            AlgorithmData owner = GetOwner();
            AlgorithmData parentOwner = GetParentOwner();
            if (owner == null)
            {
                status = 1;
            }
            else if (parentOwner == null)
            {
                status = 3;
            }
            return status;
        }

        protected internal override void Prepare()
        {
            ForestTreeFlags flags = (ForestTreeFlags)GetParentOwner();
            flags.SetForest(true);
            flags.SetTree(true);
        }

        protected internal override int Compute()
        {
            int returnCode = 0;
            DirectedGraph graphData = (DirectedGraph)GetOwner();
            PrinoVan graph = graphData.GetGraph();
            int edgeCount = graph.numberOfEdges();
            int nodeCount = graph.numberOfNodes();
            // An empty graph counts as a forest. A graph with at least as many edges as nodes
            // cannot be one, since a forest has at most n - 1 edges, so only the remaining case
            // needs the component search.
            if (nodeCount == 0)
            {
                forest = true;
            }
            else if (edgeCount >= nodeCount)
            {
                forest = false;
            }
            else
            {
                forest = true;
                returnCode = CheckForest();
            }
            return returnCode;
        }

        protected internal override void Finish()
        {
            ForestTreeFlags flags = (ForestTreeFlags)GetParentOwner();
            DirectedGraph graphData = (DirectedGraph)GetOwner();
            PrinoVan graph = graphData.GetGraph();
            ((GraphAlgorithmData)flags).Initialize(graph);
            int nodeCount = graph.numberOfNodes();
            int edgeCount = graph.numberOfEdges();
            flags.SetForest(forest);
            if (nodeCount == 0)
            {
                flags.SetTree(true);
            }
            else
            {
                // A forest with n - 1 edges has one component, since a forest has n - k edges;
                // that makes it a tree. An empty graph is treated as a tree.
                flags.SetTree(forest && edgeCount == nodeCount - 1);
            }
        }
    }
}
