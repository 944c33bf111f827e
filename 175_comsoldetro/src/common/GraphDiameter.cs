/*
 * Measures how long shortest paths in a graph get, using breadth-first search that follows edges
 * in both directions. FindFarthest runs one search and leaves its last visited node in
 * farthestNode. EstimateDiameter restarts searches from that node, while ComputeDiameter searches
 * from every node and keeps the maximum. Both results count nodes along a path rather than edges.
 */
using System;
using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common
{
    public class GraphDiameter : java.lang.Object
    {
        private PrinoVan graph;

        /// <summary>
        /// Overwritten by each FindFarthest call, so after ComputeDiameter it refers only to the
        /// last search.
        /// </summary>
        private TSNode farthestNode;

        /// <summary>
        /// Breadth-first search whose distances start at 1 for start, so the result is edge count
        /// plus one; the last node dequeued lies at the greatest depth within start's component.
        /// Example: path a-b-c from a gives a=1, b=2, c=3, farthest c, result 3; an isolated node
        /// gives 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int FindFarthest(TSNode start)
        {
            NodeList queue = new NodeList();
            TSHashMap distances = new TSHashMap(start.getOwnerGraph().numberOfNodes() / 3);
            distances.put(start, new java.lang.Integer(1));
            queue.@add(start);
            TSNode current = null;
            while (!queue.isEmpty())
            {
                current = (TSNode)queue.removeFirst();
                // All neighbors found from current share this one Integer value.
                int nextDistance = ((java.lang.Integer)distances.@get(current)).intValue() + 1;
                java.lang.Integer nextValue = new java.lang.Integer(nextDistance);
                java.util.Iterator edgeIterator = current.outAndInEdgeIterator();
                while (edgeIterator.hasNext())
                {
                    TSEdge edge = (TSEdge)edgeIterator.next();
                    TSNode neighbor = edge.getOtherNode(current);
                    if (!distances.containsKey(neighbor))
                    {
                        distances.put(neighbor, nextValue);
                        queue.@add(neighbor);
                    }
                }
            }
            this.farthestNode = current;
            return ((java.lang.Integer)distances.@get(current)).intValue();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GraphDiameter()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GraphDiameter(PrinoVan tsg)
        {
            graph = tsg;
        }

        /// <summary>
        /// Up to five searches, each starting at the previous farthest node while the distance
        /// keeps growing; an empty graph gives 0. Every value is a distance actually found, so the
        /// estimate never exceeds ComputeDiameter's result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int EstimateDiameter()
        {
            int diameter = 0;
            if (!graph.nodes().isEmpty())
            {
                TSNode start = (TSNode)graph.nodes().@get(0);
                bool done = false;
                for (int pass = 0; pass < 5 && !done; pass++)
                {
                    int distance = FindFarthest(start);
                    if (distance > diameter)
                    {
                        diameter = distance;
                        start = this.farthestNode;
                        continue;
                    }
                    done = true;
                }
            }
            return diameter;
        }

        /// <summary>
        /// One full search per node; an empty graph gives 0.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int ComputeDiameter()
        {
            int diameter = 0;
            java.util.Iterator nodeIterator = graph.nodes().iterator();
            while (nodeIterator.hasNext())
            {
                TSNode node = (TSNode)nodeIterator.next();
                int distance = FindFarthest(node);
                diameter = java.lang.Math.max(diameter, distance);
            }
            return diameter;
        }

        public virtual TSNode GetFarthestNode()
        {
            return farthestNode;
        }
    }
}
