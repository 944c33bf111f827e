/*
 * Reads maximum flow results from the service output data: the flow on each edge, and a total flow
 * stored with a null owner.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class MaximumFlowOutput : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaximumFlowOutput(com.soldetro.service.TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeFlow(com.soldetro.graph.TSEdge tse)
		{
			return this.GetOutputData().getValueAsInteger(tse, "maximumFlow:edge:flow");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetTotalFlow()
		{
			// The null owner matches the none scope of the totalFlow key.
			return this.GetOutputData().getValueAsInteger(null, "maximumFlow:none:totalFlow");
		}
	}
}
