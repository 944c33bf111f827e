/*
 * Lists option keys for the maximum-flow service. The middle part of each key names the scope the
 * option attaches to: graph for source and sink, node or edge for capacities and flow, none for
 * the total flow.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class MaximumFlowKeys : java.lang.Object
	{
		public const string SourceNode = "maximumFlow:graph:sourceNode";

		public const string SinkNode = "maximumFlow:graph:sinkNode";

		public const string NodeCapacity = "maximumFlow:node:capacity";

		public const string EdgeCapacity = "maximumFlow:edge:capacity";

		public const string EdgeFlow = "maximumFlow:edge:flow";

		public const string TotalFlow = "maximumFlow:none:totalFlow";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaximumFlowKeys()
		{
		}
	}
}
