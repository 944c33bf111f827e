/*
 * Looks for a lowest-cost path between a start node and a finish node, and writes the result into
 * the parent owner. It relaxes the edges of nodes in the order of a caller-supplied candidate
 * list. GetStatus checks the settings (owner) and the result holder (parent owner) and returns a
 * nonzero code for the first problem it finds. Prepare resets the result to not found at maximum
 * cost. Compute consumes the candidate list, records a cost and a back edge for each reached node,
 * and rebuilds the edge list backwards from the finish node.
 */
namespace com.soldetro.common
{
    public class DijkstraSearch : global::com.soldetro.common.GraphProcessor
    {
        protected internal override int GetStatus()
        {
            // The checks run in a fixed order, so only the first failure is reported: 1 means no
            // settings, 3 no result holder, 8 or 9 a missing start or finish node, and 5 or 6 a
            // start or finish node not owned by the settings graph.
            int result = 0;
            global::com.soldetro.common.AlgorithmData owner = GetOwner();
            global::com.soldetro.common.AlgorithmData parentOwner = GetParentOwner();
            if (owner == null)
            {
                result = 1;
            }
            else if (parentOwner == null)
            {
                result = 3;
            }
            else if (((global::com.soldetro.common.PathSearchSettings)owner).GetStartNode() == null)
            {
                result = 8;
            }
            else if (((global::com.soldetro.common.PathSearchSettings)owner).GetStartNode().getOwnerGraph() != ((global::com.soldetro.common.CandidateSearchSettings)owner).GetGraph() || !((global::com.soldetro.common.PathSearchSettings)owner).GetStartNode().isOwned())
            {
                result = 5;
            }
            else if ((global::com.soldetro.graph.TSNode)((global::com.soldetro.common.PathSearchSettings)owner).GetFinishNode() == null)
            {
                result = 9;
            }
            else if (((global::com.soldetro.common.PathSearchSettings)owner).GetFinishNode().getOwnerGraph() != ((global::com.soldetro.common.CandidateSearchSettings)owner).GetGraph() || !((global::com.soldetro.common.PathSearchSettings)owner).GetFinishNode().isOwned())
            {
                result = 6;
            }
            // The candidate list is checked only after the node checks pass. The code 99 means the
            // list is missing or holds a node from another graph, and the loop keeps scanning
            // after a mismatch without changing that outcome.
            if (result == 0)
            {
                global::com.soldetro.util.TSDList tSDList = ((global::com.soldetro.common.CandidateSearchSettings)owner).GetCandidateNodes();
                if (tSDList == null)
                {
                    result = 99;
                }
                else
                {
                    global::java.util.Iterator iterator = tSDList.iterator();
                    global::com.soldetro.graph.PrinoVan prinoVan = ((global::com.soldetro.common.CandidateSearchSettings)owner).GetGraph();
                    while (iterator.hasNext())
                    {
                        global::com.soldetro.graph.TSNode tSNode = (global::com.soldetro.graph.TSNode)iterator.next();
                        if (tSNode.getOwnerGraph() != prinoVan)
                        {
                            result = 99;
                        }
                    }
                }
            }
            return result;
        }

        protected internal override void Prepare()
        {
            // Resetting first means a result left by an earlier run cannot pass for a path when
            // Compute finds none; 2147483647 is int.MaxValue.
            global::com.soldetro.common.PathResult pathResult = (global::com.soldetro.common.PathResult)GetParentOwner();
            pathResult.GetEdges().clear();
            pathResult.SetFound(false);
            pathResult.SetCost(2147483647);
        }

        protected internal override int Compute()
        {
            global::com.soldetro.common.CandidateSearchSettings settings = (global::com.soldetro.common.CandidateSearchSettings)GetOwner();
            global::com.soldetro.util.TSDList candidates = settings.GetCandidateNodes();
            global::com.soldetro.graph.TSNode startNode = ((global::com.soldetro.common.PathSearchSettings)settings).GetStartNode();
            global::com.soldetro.graph.TSNode finishNode = ((global::com.soldetro.common.PathSearchSettings)settings).GetFinishNode();
            // Candidates ahead of the start node are discarded, so list order decides which nodes
            // get expanded. If the start node is not in the list, the list empties and no path is
            // found.
            while (!candidates.isEmpty() && candidates.get(0) != startNode)
            {
                candidates.remove(0);
            }
            global::com.soldetro.util.TSHashMap costs = new global::com.soldetro.util.TSHashMap();
            global::com.soldetro.util.TSHashMap bestEdges = new global::com.soldetro.util.TSHashMap();
            // A node with no entry in costs is unreached. Only the start node is reached at first,
            // so a candidate taken before any edge reaches it is skipped without expansion.
            costs.put(startNode, new global::java.lang.Integer(0));
            // Expansion stops as soon as the finish node is at the head of the list, so candidates
            // after it are never expanded.
            while (!candidates.isEmpty() && candidates.get(0) != finishNode)
            {
                global::com.soldetro.graph.TSNode current = (global::com.soldetro.graph.TSNode)candidates.get(0);
                candidates.remove(0);
                if (costs.get(current) != null)
                {
                    int nodeCost = ((global::java.lang.Integer)costs.get(current)).intValue();
                    global::java.util.Iterator iterator = current.outEdges().iterator();
                    while (iterator.hasNext())
                    {
                        global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)iterator.next();
                        global::com.soldetro.graph.TSNode target = edge.getTargetNode();
                        // A path costs the sum of its edge values plus the node value of every
                        // node entered except the finish. For example, edges of 2 and 3 through a
                        // middle node of value 1 give 2+1+3 = 6. The start node's value is never
                        // counted.
                        int cost = nodeCost + ((global::com.soldetro.common.PathSearchSettings)settings).GetEdgeValue(edge);
                        if (finishNode != target)
                        {
                            cost += ((global::com.soldetro.common.PathSearchSettings)settings).GetNodeValue(target);
                        }
                        // A first arrival, or a strictly lower cost, replaces the stored entry; on
                        // a tie the earlier edge stays.
                        bool improves = false;
                        if (costs.get(target) == null)
                        {
                            improves = true;
                        }
                        else
                        {
                            int knownCost = ((global::java.lang.Integer)costs.get(target)).intValue();
                            if (cost < knownCost)
                            {
                                improves = true;
                            }
                        }
                        if (improves)
                        {
                            costs.put(target, new global::java.lang.Integer(cost));
                            // bestEdges keeps the last edge on the best known path into each node,
                            // and the walk back from the finish node follows these edges.
                            bestEdges.put(target, edge);
                        }
                    }
                }
            }
            global::com.soldetro.common.PathResult pathResult = (global::com.soldetro.common.PathResult)GetParentOwner();
            if (costs.get(finishNode) == null)
            {
                pathResult.SetFound(false);
            }
            else
            {
                pathResult.SetFound(true);
                int finishCost = ((global::java.lang.Integer)costs.get(finishNode)).intValue();
                pathResult.SetCost(finishCost);
                global::java.util.List list = pathResult.GetEdges();
                global::com.soldetro.graph.TSNode node = finishNode;
                // Each edge is inserted at the front, so the finished list runs from the start
                // node to the finish node.
                while (node != startNode)
                {
                    global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)bestEdges.get(node);
                    list.add(0, edge);
                    node = edge.getSourceNode();
                }
            }
            // Returns 0 whether or not a path was found; the found flag carries the outcome.
            return 0;
        }

        protected internal override void Finish()
        {
        }
    }
}
