/*
 * Reads breadth-first search results from the wrapped service output data by key, either for one
 * node or graph-wide.
 */
using com.soldetro.graph;
using com.soldetro.service;
using java.util;

namespace com.soldetro.dotnet
{
	public class BreadthFirstSearchOutput : ServiceResultBase
	{
		public BreadthFirstSearchOutput(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetOrderNumber(TSNode tsn)
		{
			// The node is the owner the value is keyed on, so each visited node has its own order
			// number.
			return this.GetOutputData().getValueAsInteger((object)tsn, "breadthFirstSearch:node:orderNumber");
		}

		public virtual List GetNodeList()
		{
			// A null owner marks a graph-wide result; the untyped value is cast straight to a
			// List.
			return (List)this.GetOutputData().getValue((object)null, "breadthFirstSearch:none:nodeList");
		}
	}
}
