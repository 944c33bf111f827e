/*
 * Splits the undirected view of a graph into biconnected components and finds its articulation
 * nodes in one depth-first search. GetStatus checks that both the input graph holder and the
 * ConnectivityResult are set, and Prepare empties the result lists. Compute then runs
 * BiconnectedVisitor, whose callbacks push nodes onto a stack, track each node's lowest reachable
 * preorder number and pop a component whenever a subtree cannot climb above its parent.
 * Articulation nodes gather in a hash set during the search and are copied into the result
 * afterwards, in the graph's own node order.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
    
    public class BiconnectedComponents : GraphProcessor
    {
        public BiconnectedComponents()
        {
        }

        /// <summary>
        /// Returns 1 when no input graph holder is set, 3 when the ConnectivityResult target is
        /// missing, and 0 when both are present.
        /// </summary>
        protected internal override int GetStatus()
        {
            AlgorithmData tSDataSource = GetOwner();
            AlgorithmData tSResult = GetParentOwner();
            if (null == tSDataSource)
            {
                return 1;
            }
            if (null == tSResult)
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Clears both result lists so that a rerun does not append to the components and
        /// articulation nodes of an earlier run.
        /// </summary>
        protected internal override void Prepare()
        {
            ConnectivityResult connectivityResult = (ConnectivityResult)GetParentOwner();
            connectivityResult.GetComponents().clear();
            connectivityResult.GetArticulationNodes().clear();
        }

        protected internal override int Compute()
        {
            BlankLabelGraph graphData = (BlankLabelGraph)GetOwner();
            ConnectivityResult connectivityResult = (ConnectivityResult)GetParentOwner();
            PrinoVan prinoVan = graphData.GetGraph();
            // Collects articulation nodes as a set, so a node that closes several components is
            // recorded once.
            ObjectHashSet articulationSet = new ObjectHashSet(prinoVan.numberOfNodes());
            BiconnectedVisitor visitor = new BiconnectedVisitor(this, connectivityResult, articulationSet);
            SearchContext searchContext = new SearchContext(prinoVan);
            GraphLabelMap labelMap = new GraphLabelMap(prinoVan.numberOfNodes(), prinoVan.numberOfEdges());
            // The search must follow edges in both directions, because biconnectivity is defined
            // on the undirected graph.
            searchContext.SetUndirected(true);
            visitor.SetOwner(searchContext);
            visitor.SetParentOwner(labelMap);
            visitor.Run();
            java.util.List articulationNodes = connectivityResult.GetArticulationNodes();
            // Walking the graph's nodes rather than the set gives the output the graph's node
            // order instead of hash order.
            java.util.Iterator iterator = prinoVan.nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSNode tSNode = (TSNode)iterator.next();
                if (((java.util.Set)articulationSet).contains((object)tSNode))
                {
                    articulationNodes.add((object)tSNode);
                }
            }
            return 0;
        }

        protected internal override void Finish()
        {
        }

        /// <summary>
        /// Depth-first search callbacks using the low-point method. The stack holds nodes of the
        /// current tree that are not yet placed in a closed component. minheights maps each visited
        /// node to the lowest preorder number seen from its subtree. iscutvertex is false at the
        /// start of each tree and becomes true once a component containing that tree's root has
        /// been emitted.
        /// </summary>
        internal class BiconnectedVisitor : DepthFirstSearch
        {
            protected internal ConnectivityResult result;

            protected internal java.util.Set articulationNodes;

            internal BiconnectedComponents owner;

            private IDeque stack;

            private java.util.Map minheights;

            private bool iscutvertex;

            public BiconnectedVisitor(BiconnectedComponents owner, ConnectivityResult result, java.util.Set set) : base()
            {
                this.owner = owner;
                this.stack = new ObjectLinkedList();
                this.iscutvertex = false;
                this.result = result;
                this.articulationNodes = set;
                this.minheights = new com.soldetro.util.TSHashMap(set.size());
            }

            /// <summary>
            /// Pops nodes from the top of the stack down to and including tsn and returns them in
            /// pop order, so tsn is the last element; tsn must be on the stack.
            /// </summary>
            private java.util.List shrinkArraySince(TSNode tsn)
            {
                com.soldetro.util.TSArrayList component = new com.soldetro.util.TSArrayList(stack.size());
                TSNode s;
                do
                {
                    s = (TSNode)stack.removeLast();
                    ((java.util.List)component).add((object)s);
                }
                while ((object)s != (object)tsn);
                return component;
            }

            protected internal override void OnPreVisit(TSNode tsn)
            {
                base.OnPreVisit(tsn);
                // An empty stack means tsn is the root of a new depth-first tree, so the root flag
                // starts over.
                if (((java.util.List)stack).isEmpty())
                {
                    iscutvertex = false;
                }
                stack.addLast((object)tsn);
                // A node's low value starts at its own preorder number and can only fall.
                minheights.put((object)tsn, (object)java.lang.Integer.valueOf(GetPreorderNumber(tsn)));
            }

            protected internal override void OnEdge(TSEdge tse, TSNode tsn)
            {
                base.OnEdge(tse, tsn);
                TSNode otherNode = tse.getOtherNode(tsn);
                // Lowers tsn's low value to the preorder number of any neighbour numbered earlier.
                // The tree edge back to the parent counts too, which is why the test below uses >=
                // against the parent's number.
                int height = GetPreorderNumber(otherNode);
                int low = ((java.lang.Integer)minheights.get((object)tsn)).intValue();
                if (height < low)
                {
                    minheights.put((object)tsn, (object)java.lang.Integer.valueOf(height));
                }
            }

            protected internal override void OnPostVisit(TSNode tsn)
            {
                base.OnPostVisit(tsn);
                // Only the root is left; if no component has included it, it had no children and
                // becomes a one-node component. For a path a-b-c searched from a (preorder 0,1,2),
                // [c,b] and then [b,a] are emitted earlier, so no singleton is added here.
                if (stack.size() == 1)
                {
                    if (!iscutvertex)
                    {
                        result.GetComponents().add((object)CollectionUtil.CreateSingletonList((object)tsn));
                        iscutvertex = true;
                    }
                    stack.removeLast();
                }
                else if ((object)tsn == ((java.util.List)stack).get(1))
                {
                    // tsn sits just above the root, so it is a child of the root and its subtree
                    // always closes a component with the root. The root is an articulation node
                    // only from its second such child on, when the flag is already true.
                    if (iscutvertex)
                    {
                        articulationNodes.add(stack.getFirst());
                    }
                    java.util.List l = shrinkArraySince(tsn);
                    l.add(stack.getFirst());
                    result.GetComponents().add((object)l);
                    iscutvertex = true;
                }
                else
                {
                    // A subtree whose low value does not reach above the parent's preorder number
                    // cannot bypass the parent. The parent is then an articulation node, and the
                    // subtree's remaining stack nodes plus the parent form one component; in the
                    // a-b-c path, c's low of 1 equals b's number, giving [c,b].
                    TSNode parent = GetParentNode(tsn);
                    int subtreeLow = ((java.lang.Integer)minheights.get((object)tsn)).intValue();
                    if (subtreeLow >= GetPreorderNumber(parent))
                    {
                        articulationNodes.add((object)parent);
                        java.util.List l = shrinkArraySince(tsn);
                        l.add((object)parent);
                        result.GetComponents().add((object)l);
                    }
                    else
                    {
                        // Otherwise the subtree climbs past the parent, so its low value is passed
                        // up to the parent.
                        int parentLow = ((java.lang.Integer)minheights.get((object)parent)).intValue();
                        if (subtreeLow < parentLow)
                        {
                            minheights.put((object)parent, (object)java.lang.Integer.valueOf(subtreeLow));
                        }
                    }
                }
            }
        }
    }
}
