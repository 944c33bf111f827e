/*
 * Exposes the reachable nodes output as the ownerless node list, cast to List.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.service;

	using java.util;

	public class ReachableNodesResult : ServiceResultBase
	{
		public ReachableNodesResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual List GetNodeList()
		{
			return (List)this.GetOutputData().getValue(null, "reachableNodes:none:nodeList");
		}
	}
}
