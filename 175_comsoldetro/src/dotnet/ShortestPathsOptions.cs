/*
 * Lists the shortestPaths option keys. The graph, edge and node keys are the ones ShortestPaths
 * writes, and the none-scope pathExists, edgeList and totalCost keys are the ones
 * ShortestPathsOutput reads.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ShortestPathsOptions : java.lang.Object
	{
		public const string GraphUndirected = "shortestPaths:graph:undirected";

		public const string EdgeUndirected = "shortestPaths:edge:undirected";

		public const string StartNode = "shortestPaths:graph:startNode";

		public const string FinishNode = "shortestPaths:graph:finishNode";

		public const string NodeCost = "shortestPaths:node:cost";

		public const string EdgeCost = "shortestPaths:edge:cost";

		/// <summary>
		/// None-scope keys are stored with a null owner, which is how ShortestPathsOutput reads
		/// them.
		/// </summary>
		public const string PathExists = "shortestPaths:none:pathExists";

		public const string EdgeList = "shortestPaths:none:edgeList";

		public const string TotalCost = "shortestPaths:none:totalCost";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPathsOptions()
		{
		}
	}
}
