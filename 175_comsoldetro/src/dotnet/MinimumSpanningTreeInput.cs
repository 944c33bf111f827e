/*
 * Prepares a minimum spanning tree run from service input data, with or without a graph.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;

	public class MinimumSpanningTreeInput : GraphServiceBase
	{
		public MinimumSpanningTreeInput(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		public MinimumSpanningTreeInput(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		public override void Run()
		{
			// Run does nothing here except select operation 14 through SetOperation.
			this.SetOperation(14);
		}
	}
}
