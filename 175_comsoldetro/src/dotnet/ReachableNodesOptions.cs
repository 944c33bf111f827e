/*
 * Collects the reachableNodes option keys, matching the strings that ReachableNodes reads and
 * writes. It also holds a nodeList key under the none scope that ReachableNodes itself does not
 * use.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ReachableNodesOptions : java.lang.Object
	{
		public const string Range = "reachableNodes:graph:range";

		/// <summary>
		/// This is the older key; GetRange uses it only when Range is unset, and turns 0 into -1.
		/// </summary>
		public const string Level = "reachableNodes:graph:level";

		public const string GraphUndirected = "reachableNodes:graph:undirected";

		public const string EdgeUndirected = "reachableNodes:edge:undirected";

		public const string StartNode = "reachableNodes:graph:startNode";

		public const string NodeCost = "reachableNodes:node:cost";

		public const string EdgeCost = "reachableNodes:edge:cost";

		public const string NodeList = "reachableNodes:none:nodeList";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReachableNodesOptions()
		{
		}
	}
}
