/*
 * Reads depth-first search results from the service output data. Per node it gives an order
 * number, a completion number and a parent; per edge it gives a type. It also gives one node list.
 * Node and edge values are keyed by the element, while the node list is stored with a null owner.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class DepthFirstSearchOutput : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DepthFirstSearchOutput(com.soldetro.service.TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetOrderNumber(com.soldetro.graph.TSNode tsn)
		{
			return this.GetOutputData().getValueAsInteger(tsn, "depthFirstSearch:node:orderNumber");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetNodeList()
		{
			// The null owner matches the none scope in the key; the cast assumes the stored value
			// is a java.util.List.
			return (java.util.List)this.GetOutputData().getValue(null, "depthFirstSearch:none:nodeList");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetCompletionNumber(com.soldetro.graph.TSNode tsn)
		{
			return this.GetOutputData().getValueAsInteger(tsn, "depthFirstSearch:node:completionNumber");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetParent(com.soldetro.graph.TSNode tsn)
		{
			return (com.soldetro.graph.TSNode)this.GetOutputData().getValue(tsn, "depthFirstSearch:node:parent");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeType(com.soldetro.graph.TSEdge tse)
		{
			// Returns the edge type as a raw integer; its codes are not interpreted here.
			return this.GetOutputData().getValueAsInteger(tse, "depthFirstSearch:edge:type");
		}
	}
}
