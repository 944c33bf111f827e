/*
 * Splits a graph in two across one bridge edge, picking the bridge whose summed weight divided by
 * the product of the node weights on its two sides is smallest. Compute copies the owner's graph
 * with at most one edge per unordered node pair, summing merged edge weights. It then runs
 * BiconnectedComponents to find bridges and a breadth-first traversal for a spanning tree. Sorting
 * nodes by descending tree index lets subtree weights sum bottom-up, and walking that order
 * backwards collects the chosen side. GetStatus checks the input; the ratio and two node groups go
 * to the parent owner.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using Integer=java.lang.Integer;
using Double=java.lang.Double;
using List=java.util.List;
using Iterator=java.util.Iterator;
using Comparator=java.util.Comparator;
using Set=java.util.Set;
using Map=java.util.Map;

namespace com.soldetro.common
{
    [SourceFile((string) null)]
    public class MinimumCutStep : EdgeNormalizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumCutStep()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int GetStatus()
        {
            var abstractNode = GetOwner();
            var abstractGraph = GetParentOwner();
            // Status 1 means no owner and 3 means no parent owner; the validation codes below take
            // precedence over the latter.
            var num = abstractNode == null ? 1 : (abstractGraph == null ? 3 : 0);
            // Without an owner there is nothing to validate, so the num status is returned at once.
            if (abstractNode == null)
            {
                return num;
            }
            var prinoVan1 = (GraphAlgorithm) abstractNode;
            var prinoVan2 = prinoVan1.GetGraph();
            // The default value must be 0, 1 or 2; anything else returns 22 before any node or
            // edge is examined.
            if (prinoVan1.GetDefaultValue() != 0 && prinoVan1.GetDefaultValue() != 1 && prinoVan1.GetDefaultValue() != 2)
            {
                return 22;
            }
            // Every node of the owner's graph needs a non-negative rank; the first negative one
            // returns 23.
            var iterator1 = prinoVan2.nodes().iterator();
            while (iterator1.hasNext())
            {
                var tsNode = (TSNode) iterator1.next();
                if (prinoVan1.GetNodeRank(tsNode) < 0)
                {
                    return 23;
                }
            }
            // Every edge then needs a non-negative value, else 17; only if all checks pass is the
            // no-parent-owner status 3 or success 0 returned.
            var iterator2 = prinoVan2.edges().iterator();
            while (iterator2.hasNext())
            {
                var tsEdge = (TSEdge) iterator2.next();
                if (((GraphAttributeMap) prinoVan1).GetEdgeValue(tsEdge) < 0)
                {
                    return 17;
                }
            }
            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Prepare()
        {
            // Prepare only clears the result weight on the parent owner; Setup, ApplyProcessing
            // and ApplyResult do nothing in this step.
            var abstractGraph = (NodeDataStore) GetParentOwner();
            abstractGraph.SetWeight(0.0f);
        }

        protected internal override void Setup()
        {
        }

        protected internal override void ApplyProcessing()
        {
        }

        protected internal override void ApplyResult()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override DisconnectedGraphData CreateContext()
        {
            return new DisconnectedGraphData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int Compute()
        {
            var model = ((GraphAlgorithm) GetOwner());
            var graph = model.GetGraph();
            // Stays as the reported weight when no bridge gives a smaller ratio, for example when
            // the graph has no bridge at all.
            var bestRatio = 1E+100;
            var copy = new PrinoVan();
            // counterpart maps both ways, original node to copy and copy to original, hence twice
            // the node count as capacity.
            var counterpart = new TSHashMap(graph.numberOfNodes()*2);
            // copyEdgeOfPair keys each ordered pair of copy nodes to its single copy edge;
            // nodeWeight and edgeWeight are keyed by copy nodes and copy edges.
            var copyEdgeOfPair = new TSHashMap(graph.numberOfEdges());
            var nodeWeight = new TSHashMap(graph.numberOfNodes());
            var edgeWeight = new TSHashMap(graph.numberOfEdges());
            ObjectHashSet.InitializeClass();
            // Every new copy edge starts as a bridge candidate; members of larger biconnected
            // components are removed after the component run.
            var bridges = new ObjectHashSet(graph.numberOfEdges());
            // Counts nodes with a positive value; with fewer than two, every node weighs 1
            // instead, which keeps both side weights of any cut above zero.
            var weightedNodes = 0;
            for (var iterator1 = graph.nodes().iterator(); iterator1.hasNext();)
            {
                var node = (TSNode) iterator1.next();
                if (((AbstractGraphObject) model).GetNodeValue(node) > 1.0/10000)
                {
                    ++weightedNodes;
                }
            }
            for (var iterator2 = graph.nodes().iterator(); iterator2.hasNext();)
            {
                var node = (TSNode) iterator2.next();
                var copyNode = copy.addNode();
                counterpart.put(node, copyNode);
                counterpart.put(copyNode, node);
                if (weightedNodes < 2)
                {
                    nodeWeight.put(copyNode, new Integer(1));
                }
                else
                {
                    var integer = new Integer(((AbstractGraphObject) model).GetNodeValue(node));
                    nodeWeight.put(copyNode, integer);
                }
            }
            var totalWeight = 0;
            for (var iterator1 = nodeWeight.keySet().iterator(); iterator1.hasNext();)
            {
                var node = (TSNode) iterator1.next();
                // Total node weight; each cut's side weights are a subtree weight and totalWeight minus it.
                totalWeight += ((Integer) nodeWeight.get(node)).intValue();
            }
            for (var iterator1 = graph.edges().iterator(); iterator1.hasNext();)
            {
                var edge = (TSEdge) iterator1.next();
                var sourceNode = edge.getSourceNode();
                var targetNode = edge.getTargetNode();
                // A pair stored in either direction marks a parallel or reversed edge, whose value
                // is added to the existing copy edge: a→b weighing 2 and b→a weighing 3 give one
                // copy edge of weight 5.
                var pair = new TSPair(counterpart.get(sourceNode), counterpart.get(targetNode));
                var reversePair = new TSPair(counterpart.get(targetNode), counterpart.get(sourceNode));
                if (copyEdgeOfPair.containsKey(pair))
                {
                    var copyEdge = (TSEdge) copyEdgeOfPair.get(pair);
                    var integer = new Integer(((Integer) edgeWeight.get(copyEdge)).intValue() + ((GraphAttributeMap) model).GetEdgeValue(edge));
                    edgeWeight.put(copyEdge, integer);
                }
                else if (copyEdgeOfPair.containsKey(reversePair))
                {
                    var copyEdge = (TSEdge) copyEdgeOfPair.get(reversePair);
                    var integer = new Integer(((Integer) edgeWeight.get(copyEdge)).intValue() + ((GraphAttributeMap) model).GetEdgeValue(edge));
                    edgeWeight.put(copyEdge, integer);
                }
                else
                {
                    // Only the first edge seen for a node pair creates a copy edge, a bridge
                    // candidate and a pair entry.
                    var copyEdge = copy.addEdge((TSNode) counterpart.get(sourceNode), (TSNode) counterpart.get(targetNode));
                    bridges.add(copyEdge);
                    copyEdgeOfPair.put(pair, copyEdge);
                    var integer = new Integer(((GraphAttributeMap) model).GetEdgeValue(edge));
                    edgeWeight.put(copyEdge, integer);
                }
            }
            // The component run reads a BlankLabelGraph view of the copy as its owner and writes
            // into components through its parent owner.
            var biconnected = new BiconnectedComponents();
            var biconnectedInput = new BlankLabelGraph(copy);
            var components = new ConnectivityResult();
            biconnected.SetOwner(biconnectedInput);
            biconnected.SetParentOwner(components);
            biconnected.Run();
            var componentList = components.GetFilteredComponents();
            // Every element of a component with more than one member leaves the candidates, so the
            // edges left are those that form a component on their own.
            for (var iterator1 = componentList.iterator(); iterator1.hasNext();)
            {
                var component = (List) iterator1.next();
                if (component.size() > 1)
                {
                    for (var iterator2 = component.iterator(); iterator2.hasNext();)
                    {
                        bridges.remove(iterator2.next());
                    }
                }
            }
            // An undirected breadth-first traversal of the copy records each node's parent edge
            // and index in tree; a root node has no parent edge.
            var traversal = new BreadthFirstTraversal();
            var traversalInput = new TraversalGraph(copy);
            var tree = new NodeLabelTable(copy.numberOfNodes());
            traversalInput.SetUndirected(true);
            traversal.SetOwner(traversalInput);
            traversal.SetParentOwner(tree);
            traversal.Run();
            // Orders copy.nodes() with larger tree indices first; the subtree sums, the cut search
            // and the backward walk all read the nodes in this order.
            TSSort.sort(copy.nodes(), new NodeWeightComparer(this, tree));
            var subtreeWeight = new TSHashMap(copy.numberOfNodes());
            // Bottom-up sum, which needs each child before its parent in the sorted order: a
            // node's entry already holds its children's totals, gains its own weight and is added
            // to its parent. Leaves weighing 1 and 2 under a root weighing 3 give the root 6.
            for (var iterator1 = copy.nodes().iterator(); iterator1.hasNext();)
            {
                var node = (TSNode) iterator1.next();
                var childSum = 0;
                if (subtreeWeight.containsKey(node))
                {
                    childSum = ((Integer) subtreeWeight.get(node)).intValue();
                }
                var subtreeSum = new Integer(childSum + ((Integer) nodeWeight.get(node)).intValue());
                subtreeWeight.put(node, subtreeSum);
                // The parent receives the child's subtree sum.
                if (tree.GetParentEdge(node) != null)
                {
                    var otherNode = tree.GetParentEdge(node).getOtherNode(node);
                    var parentWeight = 0;
                    if (subtreeWeight.containsKey(otherNode))
                    {
                        parentWeight = ((Integer) subtreeWeight.get(otherNode)).intValue();
                    }
                    var parentSum = new Integer(parentWeight + subtreeSum.intValue());
                    subtreeWeight.put(otherNode, parentSum);
                }
            }
            TSNode cutNode = null;
            // Only nodes whose parent edge is a bridge are cut candidates; cutting that edge
            // separates the node's subtree, of weight below, from the rest.
            for (var iterator1 = copy.nodes().iterator(); iterator1.hasNext();)
            {
                var node = (TSNode) iterator1.next();
                var parentEdge = tree.GetParentEdge(node);
                var below = ((Integer) subtreeWeight.get(node)).intValue();
                if (bridges.contains(parentEdge))
                {
                    // Ratio example: bridge weight 4 with side weights 2 and 6 gives 4/(2*6),
                    // about 0.33. If below equals totalWeight the divisor is 0 and the result is infinite
                    // or NaN, so it never wins.
                    var ratio = ((Integer) edgeWeight.get(parentEdge)).doubleValue()/(below*(totalWeight - below));
                    // The strict comparison keeps the earliest node in sorted order when two
                    // ratios tie.
                    if (bestRatio > ratio)
                    {
                        cutNode = node;
                        bestRatio = ratio;
                    }
                }
            }
            // groups holds exactly two lists, firstGroup then secondGroup.
            var groups = new TSArrayList(2);
            TSArrayList.InitializeStatics();
            var firstGroup = new TSArrayList(graph.numberOfNodes());
            var secondGroup = new ObjectLinkedList();
            groups.add(firstGroup);
            groups.add(secondGroup);
            // With no cut, every original node goes to firstGroup and secondGroup stays empty.
            if (cutNode == null)
            {
                firstGroup.addAll(graph.nodes());
            }
            else
            {
                ObjectHashSet.InitializeClass();
                // Walking the sorted nodes backwards reaches parents before children, so a node
                // joins cutSide when its parent already has, collecting cutNode's whole subtree.
                var cutSide = new ObjectHashSet(copy.numberOfNodes());
                cutSide.add(cutNode);
                for (var listIterator = copy.nodes().listIterator(copy.numberOfNodes());
                     listIterator.hasPrevious();
                    )
                {
                    var node = (TSNode) listIterator.previous();
                    if (tree.GetParentEdge(node) != null && cutSide.contains(tree.GetParentEdge(node).getOtherNode(node)))
                    {
                        cutSide.add(node);
                    }
                }
                // The groups receive original nodes, mapped through counterpart: the cut subtree
                // first, everything else second.
                for (var iterator1 = graph.nodes().iterator(); iterator1.hasNext();)
                {
                    var node = (TSNode) iterator1.next();
                    var copyNode = (TSNode) counterpart.get(node);
                    if (cutSide.contains(copyNode))
                    {
                        firstGroup.add(node);
                    }
                    else
                    {
                        secondGroup.add(node);
                    }
                }
            }
            // The parent owner receives the best ratio as its weight and the two groups; Compute
            // returns 0 whenever it reaches this point.
            var result = (NodeDataStore) GetParentOwner();
            result.SetWeight(bestRatio);
            ((NodeGroupIndex) result).SetGroups(groups);
            return 0;
        }
    }
}
