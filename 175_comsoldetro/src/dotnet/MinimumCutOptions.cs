/*
 * Holds the minimum cut option keys: graph-level source and sink nodes, a per-edge cost, and a
 * total cost and edge list under the none scope.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class MinimumCutOptions : java.lang.Object
	{
		public const string SourceNode = "minimumCut:graph:sourceNode";

		public const string SinkNode = "minimumCut:graph:sinkNode";

		public const string EdgeCost = "minimumCut:edge:cost";

		public const string TotalCost = "minimumCut:none:totalCost";

		public const string EdgeList = "minimumCut:none:edgeList";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinimumCutOptions()
		{
		}
	}
}
