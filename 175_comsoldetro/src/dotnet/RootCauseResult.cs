/*
 * Reads root cause output: the ownerless list of cause nodes and, for a given node, the list
 * stored under that node's reached-node key.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	using java.util;

	public class RootCauseResult : ServiceResultBase
	{
		public RootCauseResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual List GetCauseNodeList()
		{
			return (List)this.GetOutputData().getValue(null, "rootCause:none:causeNodeList");
		}

		public virtual List GetReachedNodeList(TSNode tsn)
		{
			return (List)this.GetOutputData().getValue(tsn, "rootCause:node:reachedNodeList");
		}
	}
}
