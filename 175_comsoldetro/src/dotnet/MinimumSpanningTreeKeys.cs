/*
 * Lists option keys for the minimum spanning tree service: per-edge cost and tree-edge keys, plus
 * global total cost and tree edge list keys.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class MinimumSpanningTreeKeys : java.lang.Object
	{
		public const string EdgeCost = "minimumSpanningTree:edge:cost";

		public const string TotalCost = "minimumSpanningTree:none:totalCost";

		public const string TreeEdgeList = "minimumSpanningTree:none:treeEdgeList";

		public const string TreeEdge = "minimumSpanningTree:edge:treeEdge";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumSpanningTreeKeys()
		{
		}
	}
}
