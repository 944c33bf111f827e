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
        /// Builds undirected adjacency lists for i1 nodes from i2 edges given as pairs (iarr1[k],
        /// iarr2[k]). iarr3 must have room for i1 rows, and every endpoint must lie in 0..i1-1.
        /// </summary>
        public static void BuildAdjacency(int i1, int i2, int[] iarr1, int[] iarr2, int[][] iarr3)
        {
            int[] array = new int[i1];
            for (int i = 0; i < i1; i++)
            {
                array[i] = 0;
            }
            // First pass counts the degree of each node; a self loop adds 2 to its node.
            for (int i = 0; i < i2; i++)
            {
                int[] array2 = array;
                int num = iarr1[i];
                array2[num]++;
                array2 = array;
                num = iarr2[i];
                array2[num]++;
            }
            for (int i = 0; i < i1; i++)
            {
                // Each row is sized to its degree and the counter is reset so it can act as the
                // write position in the second pass.
                iarr3[i] = new int[array[i]];
                array[i] = 0;
            }
            // Each edge is written into both endpoint rows in edge order. Example: edges
            // (0,1),(1,2) give rows [1], [0,2], [1].
            for (int i = 0; i < i2; i++)
            {
                int num2 = iarr1[i];
                int num4 = iarr2[i];
                iarr3[num2][array[num2]] = num4;
                int[] array3 = array;
                int num5 = num2;
                array3[num5]++;
                iarr3[num4][array[num4]] = num2;
                array3 = array;
                num5 = num4;
                array3[num5]++;
            }
        }
    }
}
