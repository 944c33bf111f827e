/*
 * Reads minimum cost flow output: the flow on one edge, looked up with that edge as owner, and the
 * total flow and total cost, looked up with a null owner.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	public class MinimumCostFlowResult : ServiceResultBase
	{
		public MinimumCostFlowResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetFlow(TSEdge tse)
		{
			return this.GetOutputData().getValueAsInteger(tse, "minimumCostFlow:edge:flow");
		}

		public virtual int GetTotalFlow()
		{
			return this.GetOutputData().getValueAsInteger(null, "minimumCostFlow:none:totalFlow");
		}

		public virtual int GetTotalCost()
		{
			return this.GetOutputData().getValueAsInteger(null, "minimumCostFlow:none:totalCost");
		}
	}
}
