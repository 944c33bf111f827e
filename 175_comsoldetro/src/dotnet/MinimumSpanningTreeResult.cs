/*
 * Reads minimum spanning tree output: the total cost and tree edge list with a null owner, and,
 * for a given edge, whether it belongs to the tree.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	using java.util;

	public class MinimumSpanningTreeResult : ServiceResultBase
	{
		public MinimumSpanningTreeResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetTotalCost()
		{
			return this.GetOutputData().getValueAsInteger(null, "minimumSpanningTree:none:totalCost");
		}

		public virtual List GetTreeEdgeList()
		{
			return (List)this.GetOutputData().getValue(null, "minimumSpanningTree:none:treeEdgeList");
		}

		/// <summary>
		/// Reads a separate per-edge boolean rather than searching the list that GetTreeEdgeList
		/// returns.
		/// </summary>
		public virtual bool IsTreeEdge(TSEdge tse)
		{
			return this.GetOutputData().getValueAsBoolean(tse, "minimumSpanningTree:edge:treeEdge");
		}
	}
}
