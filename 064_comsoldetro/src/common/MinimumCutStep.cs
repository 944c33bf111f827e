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
    /// <summary>
    /// Finds the tree edge whose cut gives the smallest ratio of cut weight to the product of the
    /// two sides' node weights, and splits the nodes at it.
    /// </summary>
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
            // Only default values 0, 1 or 2 are accepted; anything else gives 22.
            if (prinoVan1.GetDefaultValue() != 0 && prinoVan1.GetDefaultValue() != 1 && prinoVan1.GetDefaultValue() != 2)
            {
                return 22;
            }
            var iterator1 = prinoVan2.nodes().iterator();
            while (iterator1.hasNext())
            {
                var tsNode = (TSNode) iterator1.next();
                if (prinoVan1.GetNodeRank(tsNode) < 0)
                {
                    return 23;
                }
            }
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
            // The weight starts at 0 so it has a defined value before Compute runs.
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
            var prinoVan1 = ((GraphAlgorithm) GetOwner());
            var prinoVan2 = prinoVan1.GetGraph();
            // Sentinel larger than any real ratio; it stays as the reported weight when no cut
            // edge exists.
            var num1 = 1E+100;
            var prinoVan3 = new PrinoVan();
            // Holds both directions, original to copy and copy to original, hence twice the node
            // count.
            var tsHashMap1 = new TSHashMap(prinoVan2.numberOfNodes()*2);
            var tsHashMap2 = new TSHashMap(prinoVan2.numberOfEdges());
            var tsHashMap3 = new TSHashMap(prinoVan2.numberOfNodes());
            var tsHashMap4 = new TSHashMap(prinoVan2.numberOfEdges());
            ObjectHashSet.InitializeClass();
            var eoVar = new ObjectHashSet(prinoVan2.numberOfEdges());
            var num2 = 0;
            for (var iterator1 = prinoVan2.nodes().iterator(); iterator1.hasNext();)
            {
                var tsNode1 = (TSNode) iterator1.next();
                // Counts nodes with a noticeable value; below two such nodes every node is given
                // weight 1 so the ratios are not degenerate.
                if (((AbstractGraphObject) prinoVan1).GetNodeValue(tsNode1) > 1.0/10000)
                {
                    ++num2;
                }
            }
            for (var iterator2 = prinoVan2.nodes().iterator(); iterator2.hasNext();)
            {
                var tsNode1 = (TSNode) iterator2.next();
                var tsNode2 = prinoVan3.addNode();
                tsHashMap1.put(tsNode1, tsNode2);
                tsHashMap1.put(tsNode2, tsNode1);
                if (num2 < 2)
                {
                    tsHashMap3.put(tsNode2, new Integer(1));
                }
                else
                {
                    var tsHashMap5 = tsHashMap3;
                    var tsNode3 = tsNode2;
                    // The node value is truncated to an integer weight.
                    var integer = new Integer(((AbstractGraphObject) prinoVan1).GetNodeValue(tsNode1));
                    tsHashMap5.put(tsNode3, integer);
                }
            }
            var num3 = 0;
            for (var iterator1 = tsHashMap3.keySet().iterator(); iterator1.hasNext();)
            {
                var tsNode1 = (TSNode) iterator1.next();
                // Total node weight; each cut's side weights are num4 and num3 minus num4.
                num3 += ((Integer) tsHashMap3.get(tsNode1)).intValue();
            }
            for (var iterator1 = prinoVan2.edges().iterator(); iterator1.hasNext();)
            {
                var tsEdge1 = (TSEdge) iterator1.next();
                var sourceNode = tsEdge1.getSourceNode();
                var targetNode = tsEdge1.getTargetNode();
                // Parallel and antiparallel edges are merged into one copy edge whose weight is
                // the sum of theirs, so the copy is a simple undirected graph.
                var tsPair1 = new TSPair(tsHashMap1.get(sourceNode), tsHashMap1.get(targetNode));
                var tsPair2 = new TSPair(tsHashMap1.get(targetNode), tsHashMap1.get(sourceNode));
                if (tsHashMap2.containsKey(tsPair1))
                {
                    var tsEdge2 = (TSEdge) tsHashMap2.get(tsPair1);
                    var tsHashMap5 = tsHashMap4;
                    var key = tsEdge2;
                    var integer = new Integer(((Integer) tsHashMap4.get(tsEdge2)).intValue() + ((GraphAttributeMap) prinoVan1).GetEdgeValue(tsEdge1));
                    tsHashMap5.put(key, integer);
                }
                else if (tsHashMap2.containsKey(tsPair2))
                {
                    var tsEdge2 = (TSEdge) tsHashMap2.get(tsPair2);
                    var tsHashMap5 = tsHashMap4;
                    var key = tsEdge2;
                    var integer = new Integer(((Integer) tsHashMap4.get(tsEdge2)).intValue() + ((GraphAttributeMap) prinoVan1).GetEdgeValue(tsEdge1));
                    tsHashMap5.put(key, integer);
                }
                else
                {
                    var tsEdge2 = prinoVan3.addEdge((TSNode) tsHashMap1.get(sourceNode), (TSNode) tsHashMap1.get(targetNode));
                    eoVar.add(tsEdge2);
                    tsHashMap2.put(tsPair1, tsEdge2);
                    var tsHashMap5 = tsHashMap4;
                    var key = tsEdge2;
                    var num4 = new Integer(((GraphAttributeMap) prinoVan1).GetEdgeValue(tsEdge1));
                    tsHashMap5.put(key, num4);
                }
            }
            var tsListGraph = new BiconnectedComponents();
            var dpVar = new BlankLabelGraph(prinoVan3);
            var fpVar = new ConnectivityResult();
            tsListGraph.SetOwner(dpVar);
            tsListGraph.SetParentOwner(fpVar);
            tsListGraph.Run();
            // Edges in a component with more than one edge lie on a cycle, so cutting one of them
            // does not separate the graph; only bridges stay candidates.
            var list1 = fpVar.GetFilteredComponents();
            for (var iterator1 = list1.iterator(); iterator1.hasNext();)
            {
                var list2 = (List) iterator1.next();
                if (list2.size() > 1)
                {
                    for (var iterator2 = list2.iterator(); iterator2.hasNext();)
                    {
                        eoVar.remove(iterator2.next());
                    }
                }
            }
            var irVar = new BreadthFirstTraversal();
            var adVar = new TraversalGraph(prinoVan3);
            var byVar = new NodeLabelTable(prinoVan3.numberOfNodes());
            adVar.SetUndirected(true);
            irVar.SetOwner(adVar);
            irVar.SetParentOwner(byVar);
            irVar.Run();
            // Nodes are sorted by descending traversal index, so children come before their
            // parents in the next loop.
            TSSort.sort(prinoVan3.nodes(), new NodeWeightComparer(this, byVar));
            var tsHashMap6 = new TSHashMap(prinoVan3.numberOfNodes());
            for (var iterator1 = prinoVan3.nodes().iterator(); iterator1.hasNext();)
            {
                var tsNode1 = (TSNode) iterator1.next();
                var num4 = 0;
                if (tsHashMap6.containsKey(tsNode1))
                {
                    num4 = ((Integer) tsHashMap6.get(tsNode1)).intValue();
                }
                var tsHashMap5 = tsHashMap6;
                var tsNode2 = tsNode1;
                // Subtree weight accumulates bottom up: each node adds its own weight and then
                // pushes it to its parent.
                var integer1 = new Integer(num4 + ((Integer) tsHashMap3.get(tsNode1)).intValue());
                tsHashMap5.put(tsNode2, integer1);
                // The parent receives the child's subtree sum.
                if (byVar.GetParentEdge(tsNode1) != null)
                {
                    var otherNode = byVar.GetParentEdge(tsNode1).getOtherNode(tsNode1);
                    var num5 = 0;
                    if (tsHashMap6.containsKey(otherNode))
                    {
                        num5 = ((Integer) tsHashMap6.get(otherNode)).intValue();
                    }
                    var tsHashMap7 = tsHashMap6;
                    var key = otherNode;
                    var integer2 = new Integer(num5 + integer1.intValue());
                    tsHashMap7.put(key, integer2);
                }
            }
            TSNode tsNode4 = null;
            for (var iterator1 = prinoVan3.nodes().iterator(); iterator1.hasNext();)
            {
                var tsNode1 = (TSNode) iterator1.next();
                var tsEdge = byVar.GetParentEdge(tsNode1);
                var num4 = ((Integer) tsHashMap6.get(tsNode1)).intValue();
                // A root has a null parent edge, which the set never contains, so it is skipped.
                if (eoVar.contains(tsEdge))
                {
                    // Ratio example: bridge weight 4 with side weights 2 and 6 gives 4/(2*6),
                    // about 0.33. If num4 equals num3 the divisor is 0 and the result is infinite
                    // or NaN, so it never wins.
                    var num5 = ((Integer) tsHashMap4.get(tsEdge)).doubleValue()/(num4*(num3 - num4));
                    if (num1 > num5)
                    {
                        tsNode4 = tsNode1;
                        num1 = num5;
                    }
                }
            }
            var list3 = new TSArrayList(2);
            TSArrayList.InitializeStatics();
            var list4 = new TSArrayList(prinoVan2.numberOfNodes());
            var list5 = new ObjectLinkedList();
            list3.add(list4);
            list3.add(list5);
            // With no bridge, every node goes to the first group and the second stays empty.
            if (tsNode4 == null)
            {
                list4.addAll(prinoVan2.nodes());
            }
            else
            {
                ObjectHashSet.InitializeClass();
                var eoVar1 = new ObjectHashSet(prinoVan3.numberOfNodes());
                eoVar1.add(tsNode4);
                // Walks the sorted order backwards, parents before children, so membership spreads
                // from the chosen node down its subtree.
                for (var listIterator = prinoVan3.nodes().listIterator(prinoVan3.numberOfNodes());
                     listIterator.hasPrevious();
                    )
                {
                    var tsNode1 = (TSNode) listIterator.previous();
                    if (byVar.GetParentEdge(tsNode1) != null && eoVar1.contains(byVar.GetParentEdge(tsNode1).getOtherNode(tsNode1)))
                    {
                        eoVar1.add(tsNode1);
                    }
                }
                for (var iterator1 = prinoVan2.nodes().iterator(); iterator1.hasNext();)
                {
                    var tsNode1 = (TSNode) iterator1.next();
                    var tsNode2 = (TSNode) tsHashMap1.get(tsNode1);
                    if (eoVar1.contains(tsNode2))
                    {
                        list4.add(tsNode1);
                    }
                    else
                    {
                        list5.add(tsNode1);
                    }
                }
            }
            // The minimum ratio and the two node groups are stored on the parent owner.
            var abstractNode = (NodeDataStore) GetParentOwner();
            abstractNode.SetWeight(num1);
            ((NodeGroupIndex) abstractNode).SetGroups(list3);
            return 0;
        }
    }
}
