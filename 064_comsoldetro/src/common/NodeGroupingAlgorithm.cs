/*
 * Groups graph nodes by which start nodes reach them, then ranks the groups by the summed level of
 * those start nodes. Setup copies node and edge values, edge flags, the level and the spacing from
 * the owning store into search settings. Compute runs one reversed search per start node and
 * records, for each node found, the starts that found it. RankGroups drops unreached and
 * low-scoring nodes and sorts the rest by score, highest first. Finish passes the sorted roots and
 * their start lists to the parent index. Setup must run before Compute.
 */
using System.Diagnostics.CodeAnalysis;

namespace com.soldetro.common
{
    using _Map = java.util.Map;
    using _List = java.util.List;
    using _TSEdge = com.soldetro.graph.TSEdge;
    using _TSNode = com.soldetro.graph.TSNode;
    using _Comparator = java.util.Comparator;
    using _PrinoVan = com.soldetro.graph.PrinoVan;

    public class NodeGroupingAlgorithm : GraphProcessor
    {
        private _List startNodes;

        private double threshold;

        private SearchSettings searchSettings;

        private _List groupRoots;

        /// <summary>
        /// Maps each node to the list of start nodes whose search reached it. A start listed twice
        /// in startNodes is recorded twice.
        /// </summary>
        private _Map reachedBy;

        /// <summary>
        /// Maps each kept group root to its Integer score. DescendingCountComparer reads it through
        /// GetScores.
        /// </summary>
        private _Map scores;

        internal static _Map GetScores(NodeGroupingAlgorithm algorithm)
        {
            return algorithm.scores;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddReach(_TSNode node, _TSNode start)
        {
            // Lists are created only on first use, so a node with no entry was never reached by
            // any start.
            _List starts = (_List)reachedBy.@get((object)node);
            if ((object)starts == null)
            {
                starts = new ObjectLinkedList();
                reachedBy.put((object)node, (object)starts);
            }
            starts.@add(start);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AllOwnedBy(_List nodes, _PrinoVan graph)
        {
            // Stops at the first node that is unowned or owned by another graph. An empty list
            // yields true.
            int allOwned = 1;
            global::java.util.Iterator iterator = nodes.iterator();
            while (iterator.hasNext() && allOwned != 0)
            {
                _TSNode node = (_TSNode)iterator.next();
                if (!node.isOwned() || (object)node.getOwnerGraph() != (object)graph)
                {
                    allOwned = 0;
                }
            }
            return allOwned != 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RankGroups()
        {
            GraphAttributeStore store = (GraphAttributeStore)GetOwner();
            // The total is the sum of the levels of all start nodes. It is the reference for the
            // threshold test below.
            int total = 0;
            global::java.util.Iterator iterator = startNodes.iterator();
            _TSNode node;
            while (iterator.hasNext())
            {
                node = (_TSNode)iterator.next();
                total += store.GetNodeLevel(node);
            }
            // Starts from every node of the graph and removes the ones that do not qualify, so
            // removal has to go through the iterator.
            groupRoots = new ObjectLinkedList((java.util.Collection)store.GetGraph().nodes());
            iterator = groupRoots.iterator();
            while (iterator.hasNext())
            {
                node = (_TSNode)iterator.next();
                _List starts = (_List)reachedBy.@get((object)node);
                if ((object)starts == null)
                {
                    iterator.@remove();
                    continue;
                }
                int sum = 0;
                global::java.util.Iterator startIterator = starts.iterator();
                while (startIterator.hasNext())
                {
                    _TSNode start = (_TSNode)startIterator.next();
                    sum += store.GetNodeLevel(start);
                }
                // Example: start levels 2, 3 and 5 give a total of 10. With a threshold of 0.5, a
                // node reached by the level-2 and level-3 starts scores 5 and stays, while a node
                // reached only by the level-2 start scores 2 and is dropped. A threshold of 0
                // keeps every reached node.
                if (threshold > 0f && sum < threshold * total)
                {
                    starts.clear();
                    iterator.@remove();
                    continue;
                }
                scores.put((object)node, (object)new java.lang.Integer(sum));
            }
            _Comparator comparator = new DescendingCountComparer(this);
            // Sorting happens only after every remaining root has a score, because the comparator
            // reads the score of each element.
            com.soldetro.util.TSSort.sort(groupRoots, comparator);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NodeGroupingAlgorithm()
        {
            reachedBy = new com.soldetro.util.TSHashMap();
            scores = new com.soldetro.util.TSHashMap();
            // Runs a license check for the base feature on every construction.
            com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.BASE);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override int GetStatus()
        {
            // Returns 0 when the input is usable; otherwise returns the code of the first failing
            // check. The codes are: no owner 1, no parent owner 3, empty ordered nodes 27, nodes
            // not all owned by the graph 28, a negative level other than -1 11, spacing outside 0
            // to 1 26, and any negative edge or node value 17.
            int status = 0;
            if ((object)GetOwner() == null)
            {
                status = 1;
            }
            else if ((object)GetParentOwner() == null)
            {
                status = 3;
            }
            else
            {
                GraphAttributeStore store = (GraphAttributeStore)GetOwner();
                if (store.GetOrderedNodes().isEmpty())
                {
                    status = 27;
                }
                else if (!AllOwnedBy(store.GetOrderedNodes(), store.GetGraph()))
                {
                    status = 28;
                }
                else if (store.GetLevel() < 0 && store.GetLevel() != -1)
                {
                    status = 11;
                }
                else if (store.GetSpacing() < 0f || store.GetSpacing() > 1f)
                {
                    status = 26;
                }
                else
                {
                    global::java.util.Iterator iterator = store.GetGraph().edges().iterator();
                    // The edge scan and the node scan both stop as soon as one negative value sets
                    // the status.
                    while (iterator.hasNext() && status == 0)
                    {
                        _TSEdge edge = (_TSEdge)iterator.next();
                        if (store.GetEdgeValue(edge) < 0)
                        {
                            status = 17;
                        }
                    }
                    iterator = store.GetGraph().nodes().iterator();
                    while (iterator.hasNext() && status == 0)
                    {
                        _TSNode node = (_TSNode)iterator.next();
                        if (store.GetNodeValue(node) < 0)
                        {
                            status = 17;
                        }
                    }
                }
            }
            return status;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Prepare()
        {
            // The parent owner must be a NodeListIndex, and it is reset before each run.
            NodeListIndex index = (NodeListIndex)GetParentOwner();
            index.Reset();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Cleanup()
        {
            searchSettings.Clear();
            // Clearing the map removes only its entries. The start lists already handed to the
            // index in Finish are not emptied.
            reachedBy.clear();
            base.Cleanup();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Setup()
        {
            GraphAttributeStore store = (GraphAttributeStore)GetOwner();
            com.soldetro.util.TSArrayList.InitializeStatics();
            // Copies the ordered nodes, so later changes to the store's list do not change the
            // starts of this run.
            startNodes = new com.soldetro.util.TSArrayList((java.util.Collection)store.GetOrderedNodes());
            // The spacing becomes the grouping threshold, a fraction of the total start level that
            // GetStatus keeps between 0 and 1.
            threshold = store.GetSpacing();
            searchSettings = new SearchSettings(store.GetGraph());
            // Searches are set to run reversed. The store's undirected flag and level are copied
            // alongside.
            searchSettings.SetReversed(true);
            searchSettings.SetUndirected(store.IsUndirected());
            searchSettings.SetLevel(store.GetLevel());
            global::java.util.Iterator iterator = store.GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                _TSNode node = (_TSNode)iterator.next();
                searchSettings.SetNodeValue(node, store.GetNodeValue(node));
            }
            iterator = store.GetGraph().edges().iterator();
            while (iterator.hasNext())
            {
                _TSEdge edge = (_TSEdge)iterator.next();
                searchSettings.SetEdgeValue(edge, store.GetEdgeValue(edge));
                searchSettings.SetEdgeFlag(edge, store.GetEdgeFlag(edge));
            }
        }

        protected internal override void Apply()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override int Compute()
        {
            // One runner and one result object are reused for all starts. Each Run refreshes the
            // node list that is read right after it, and the method always returns 0.
            ShortestPathRunner runner = new ShortestPathRunner();
            NodeListResult result = new NodeListResult();
            runner.SetOwner((AlgorithmData)searchSettings);
            runner.SetParentOwner((AlgorithmData)result);
            global::java.util.Iterator iterator = startNodes.iterator();
            while (iterator.hasNext())
            {
                _TSNode start = (_TSNode)iterator.next();
                searchSettings.SetStartNode(start);
                runner.Run();
                global::java.util.Iterator reached = result.GetNodeList().iterator();
                while (reached.hasNext())
                {
                    AddReach((_TSNode)reached.next(), start);
                }
            }
            RankGroups();
            return 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Finish()
        {
            NodeListIndex index = (NodeListIndex)GetParentOwner();
            // The roots go in already sorted by descending score, each paired with the list of
            // starts that reached it.
            index.SetEntries(groupRoots);
            global::java.util.Iterator iterator = groupRoots.iterator();
            while (iterator.hasNext())
            {
                _TSNode node = (_TSNode)iterator.next();
                index.SetListFor(node, (_List)reachedBy.@get((object)node));
            }
        }

        protected internal override void Commit()
        {
        }
    }
}
