/*
 * Computes all-pairs path costs from the owner's edge and node values, and stores each cost with
 * the last edge of its path in the ShortestPathTable parent owner. Prepare clears the table and
 * sets every node index to 0. Begin numbers the graph nodes 0..n-1 so that GetPathEntry can index
 * entries. Compute seeds the table from single edges, then relaxes every pair through each
 * intermediate node. A negative self-loop or negative cycle stops the work early, and Compute then
 * returns 18.
 */
namespace com.soldetro.common
{
    public class FloydWarshallAlgorithm : global::com.soldetro.common.GraphProcessor
    {
        public FloydWarshallAlgorithm()
        {
            global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(global::com.soldetro.util.TSInternalFeatures.BASE);
        }

        /// <summary>
        /// Returns true when a self-loop's cost plus its node's value is negative; Compute treats
        /// that as a negative cycle.
        /// </summary>
        private bool InitializeTable()
        {
            global::com.soldetro.common.GraphDataStore store = (global::com.soldetro.common.GraphDataStore)GetOwner();
            global::com.soldetro.common.ShortestPathTable table = (global::com.soldetro.common.ShortestPathTable)GetParentOwner();
            global::com.soldetro.util.TSArrayList.InitializeStatics();
            global::com.soldetro.util.TSArrayList tSArrayList = new global::com.soldetro.util.TSArrayList(store.GetGraph().nodes());
            global::java.util.Iterator iterator = ((global::java.util.List)tSArrayList).iterator();
            while (iterator.hasNext())
            {
                global::com.soldetro.graph.TSNode tSNode = (global::com.soldetro.graph.TSNode)iterator.next();
                global::java.util.Iterator iterator2 = ((global::java.util.List)tSArrayList).iterator();
                while (iterator2.hasNext())
                {
                    global::com.soldetro.graph.TSNode tSNode2 = (global::com.soldetro.graph.TSNode)iterator2.next();
                    global::com.soldetro.common.EdgeValueInfo entry = table.GetPathEntry(tSNode, tSNode2);
                    // Unreachable pairs hold int.MaxValue and no edge, and each node's entry to
                    // itself is then reset to 0.
                    entry.Value = int.MaxValue;
                    entry.Edge = null;
                }
                table.GetPathEntry(tSNode, tSNode).Value = 0;
            }
            bool flag = false;
            global::java.util.Iterator iterator3 = store.GetGraph().edges().iterator();
            while (iterator3.hasNext() && !flag)
            {
                global::com.soldetro.graph.TSEdge tSEdge = (global::com.soldetro.graph.TSEdge)iterator3.next();
                int num = store.GetEdgeValue(tSEdge);
                global::com.soldetro.graph.TSNode tSNode3 = tSEdge.getSourceNode();
                global::com.soldetro.graph.TSNode tSNode4 = tSEdge.getTargetNode();
                global::com.soldetro.common.EdgeValueInfo entry = table.GetPathEntry(tSNode3, tSNode4);
                // When a pair has parallel edges, only the cheapest one is kept.
                if (num < entry.Value)
                {
                    entry.Value = num;
                    entry.Edge = tSEdge;
                }
                // For example, a loop of cost -3 on a node of value 2 gives -1 < 0, which ends the
                // seeding loop.
                if (tSNode3 == tSNode4 && num + store.GetNodeValue(tSNode3) < 0)
                {
                    flag = true;
                }
                if (tSNode3 != tSNode4)
                {
                    // The reverse direction is also seeded when the whole store is undirected or
                    // this edge's flag allows crossing it both ways. The same edge object is
                    // stored for both directions.
                    if (store.IsUndirected() || store.GetEdgeFlag(tSEdge))
                    {
                        entry = table.GetPathEntry(tSNode4, tSNode3);
                        if (num < entry.Value)
                        {
                            entry.Value = num;
                            entry.Edge = tSEdge;
                        }
                    }
                }
            }
            return flag;
        }

        protected internal override int GetStatus()
        {
            if (GetOwner() == null)
            {
                return 1;
            }
            if (GetParentOwner() == null)
            {
                return 3;
            }
            return 0;
        }

        protected internal override void Prepare()
        {
            global::com.soldetro.common.ShortestPathTable table = (global::com.soldetro.common.ShortestPathTable)GetParentOwner();
            global::com.soldetro.graph.PrinoVan prinoVan = table.GetGraph();
            table.Clear();
            if (prinoVan != null)
            {
                global::java.util.Iterator iterator = prinoVan.nodes().iterator();
                while (iterator.hasNext())
                {
                    global::com.soldetro.graph.TSNode tSNode = (global::com.soldetro.graph.TSNode)iterator.next();
                    // Every node gets index 0 here, and Begin assigns the real numbers before
                    // Compute runs.
                    table.SetNodeIndex(tSNode, 0);
                }
            }
        }

        protected internal override void Begin()
        {
            base.Begin();
            global::com.soldetro.common.GraphDataStore store = (global::com.soldetro.common.GraphDataStore)GetOwner();
            global::com.soldetro.common.ShortestPathTable table = (global::com.soldetro.common.ShortestPathTable)GetParentOwner();
            global::com.soldetro.graph.PrinoVan prinoVan = store.GetGraph();
            global::java.util.Iterator iterator = prinoVan.nodes().iterator();
            // Indices follow the graph's node iteration order. GetPathEntry uses them to select a
            // source's entry, so they must not change until the table has been read.
            int num = 0;
            while (iterator.hasNext())
            {
                global::com.soldetro.graph.TSNode tSNode = (global::com.soldetro.graph.TSNode)iterator.next();
                table.SetNodeIndex(tSNode, num);
                num++;
            }
        }

        protected internal override int Compute()
        {
            bool negativeCycle = InitializeTable();
            global::com.soldetro.common.GraphDataStore store = (global::com.soldetro.common.GraphDataStore)GetOwner();
            global::com.soldetro.common.ShortestPathTable table = (global::com.soldetro.common.ShortestPathTable)GetParentOwner();
            global::com.soldetro.graph.PrinoVan prinoVan = store.GetGraph();
            global::java.util.Iterator iterator = prinoVan.nodes().iterator();
            while (iterator.hasNext() && !negativeCycle)
            {
                global::com.soldetro.graph.TSNode tSNode = (global::com.soldetro.graph.TSNode)iterator.next();
                // Routing through an intermediate node adds that node's value once; the values of
                // the two endpoints are not added.
                int num2 = store.GetNodeValue(tSNode);
                global::java.util.Iterator iterator2 = prinoVan.nodes().iterator();
                while (iterator2.hasNext() && !negativeCycle)
                {
                    global::com.soldetro.graph.TSNode tSNode2 = (global::com.soldetro.graph.TSNode)iterator2.next();
                    // Pairs that use the intermediate node as an endpoint are skipped, because
                    // routing through it adds no new path.
                    if (tSNode2 != tSNode)
                    {
                        global::java.util.Iterator iterator3 = prinoVan.nodes().iterator();
                        while (iterator3.hasNext() && !negativeCycle)
                        {
                            global::com.soldetro.graph.TSNode tSNode3 = (global::com.soldetro.graph.TSNode)iterator3.next();
                            if (tSNode3 != tSNode)
                            {
                                global::com.soldetro.common.EdgeValueInfo entry = table.GetPathEntry(tSNode2, tSNode3);
                                global::com.soldetro.common.EdgeValueInfo entry2 = table.GetPathEntry(tSNode2, tSNode);
                                global::com.soldetro.common.EdgeValueInfo entry3 = table.GetPathEntry(tSNode, tSNode3);
                                // Both legs must already be reachable, which also keeps
                                // int.MaxValue out of the sum.
                                if (entry2.Value < int.MaxValue && entry3.Value < int.MaxValue)
                                {
                                    // When a route starts and ends at the same node, the cycle
                                    // counts both nodes' values. For example, legs of 1 and -4
                                    // with node values 1 and 0 total -2, so a negative cycle is
                                    // flagged.
                                    if (tSNode2 == tSNode3 && entry2.Value + entry3.Value + num2 + store.GetNodeValue(tSNode2) < 0)
                                    {
                                        negativeCycle = true;
                                    }
                                    else if (entry.Value > entry2.Value + entry3.Value + num2)
                                    {
                                        entry.Value = entry2.Value + entry3.Value + num2;
                                        // The stored edge is the last edge of the second leg, so
                                        // every entry keeps the final edge into its target;
                                        // GetPath rebuilds routes backwards from it.
                                        entry.Edge = entry3.Edge;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            table.Initialize(store.GetGraph());
            // Returns 0 on success or 18 when a negative cycle was found; the table is initialized
            // in both cases.
            return (!negativeCycle) ? 0 : 18;
        }

        protected internal override void Finish()
        {
        }
    }
}
