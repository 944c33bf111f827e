/*
 * Reads topological sort output: each node's order number, looked up with that node as owner, plus
 * the ownerless node list and acyclic flag. Every getter reads the output data again on each call.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	using java.util;

	public class TopologicalSortResult : ServiceResultBase
	{
		public TopologicalSortResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetOrderNumber(TSNode tsn)
		{
			return this.GetOutputData().getValueAsInteger(tsn, "topologicalSort:node:orderNumber");
		}

		public virtual List GetNodeList()
		{
			return (List)this.GetOutputData().getValue(null, "topologicalSort:none:nodeList");
		}

		public virtual bool IsAcyclic()
		{
			return this.GetOutputData().getValueAsBoolean(null, "topologicalSort:none:acyclic");
		}
	}
}
