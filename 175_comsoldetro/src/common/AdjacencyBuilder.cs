using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;
using com.soldetro.graph;


namespace com.soldetro.common
{
    [SourceFile(null)]
    public class AdjacencyBuilder : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdjacencyBuilder()
        {
        }

        /// <summary>
        /// Builds undirected adjacency lists for nodeCount nodes from edgeCount edges given as pairs
        /// (sources[k], targets[k]). adjacency must have room for nodeCount rows, and every endpoint
        /// must lie in 0..nodeCount-1.
        /// </summary>
        public static void BuildAdjacency(int nodeCount, int edgeCount, int[] sources, int[] targets, int[][] adjacency)
        {
            int[] degree = new int[nodeCount];
            for (int i = 0; i < nodeCount; i++)
            {
                degree[i] = 0;
            }
            // First pass counts the degree of each node; a self loop adds 2 to its node.
            for (int i = 0; i < edgeCount; i++)
            {
                degree[sources[i]]++;
                degree[targets[i]]++;
            }
            for (int i = 0; i < nodeCount; i++)
            {
                // Each row is sized to its degree and the counter is reset so it can act as the
                // write position in the second pass.
                adjacency[i] = new int[degree[i]];
                degree[i] = 0;
            }
            // Each edge is written into both endpoint rows in edge order. Example: edges
            // (0,1),(1,2) give rows [1], [0,2], [1].
            for (int i = 0; i < edgeCount; i++)
            {
                int source = sources[i];
                int target = targets[i];
                adjacency[source][degree[source]] = target;
                degree[source]++;
                adjacency[target][degree[target]] = source;
                degree[target]++;
            }
        }
    }
}
