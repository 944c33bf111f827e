/*
 * Exposes the biconnected components output as two graph-wide lists, both read with a null owner:
 * the component list and the articulation node list.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.service;

	using java.util;

	public class BiconnectedComponentsResult : ServiceResultBase
	{
		public BiconnectedComponentsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual List GetComponentList()
		{
			return (List)this.GetOutputData().getValue(null, "biconnectedComponents:none:componentList");
		}

		public virtual List GetArticulationNodeList()
		{
			return (List)this.GetOutputData().getValue(null, "biconnectedComponents:none:articulationNodeList");
		}
	}
}
