/*
 * Reads strongly connected components output: a component number for a given node, plus the
 * ownerless component list and edge component list.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	using java.util;

	public class StronglyConnectedComponentsResult : ServiceResultBase
	{
		public StronglyConnectedComponentsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetComponentNumber(TSNode tsn)
		{
			// These literals repeat the strings declared in StronglyConnectedComponentsKeys; if
			// only one side changes, the lookup misses.
			return this.GetOutputData().getValueAsInteger(tsn, "stronglyConnectedComponents:node:componentNumber");
		}

		public virtual List GetComponentList()
		{
			return (List)this.GetOutputData().getValue(null, "stronglyConnectedComponents:none:componentList");
		}

		public virtual List GetEdgeComponentList()
		{
			return (List)(this.GetOutputData().getValue(null, "stronglyConnectedComponents:none:edgeComponentList"));
		}
	}
}
