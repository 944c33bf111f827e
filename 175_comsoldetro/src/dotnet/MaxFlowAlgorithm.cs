/*
 * Service wrapper whose constructors pass input data, and optionally a graph, to the base class.
 */
using com.soldetro.graph;
using com.soldetro.service;

namespace com.soldetro.dotnet
{
	public class MaxFlowAlgorithm : GraphServiceBase
	{
		public MaxFlowAlgorithm(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		public MaxFlowAlgorithm(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		public override void Run()
		{
			// Run only records operation code 5 on the base and computes nothing here.
			this.SetOperation(5);
		}
	}
}
