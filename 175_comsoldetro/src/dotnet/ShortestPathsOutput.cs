/*
 * Reads shortest path results from the service output data: whether a path exists, its edge list
 * and its total cost. All three are stored with a null owner under none-scope keys.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ShortestPathsOutput : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPathsOutput(com.soldetro.service.TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool PathExists()
		{
			return this.GetOutputData().getValueAsBoolean(null, "shortestPaths:none:pathExists");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetEdgeList()
		{
			// The cast assumes the value stored under edgeList is a java.util.List.
			return (java.util.List)this.GetOutputData().getValue(null, "shortestPaths:none:edgeList");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetTotalCost()
		{
			return this.GetOutputData().getValueAsInteger(null, "shortestPaths:none:totalCost");
		}
	}
}
