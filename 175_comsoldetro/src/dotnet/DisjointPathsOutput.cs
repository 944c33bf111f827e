/*
 * Exposes disjoint-path results from the wrapped output data, reading both the count and the path
 * list as graph-wide values with a null owner.
 */
using com.soldetro.service;
using java.util;

namespace com.soldetro.dotnet
{
	public class DisjointPathsOutput : ServiceResultBase
	{
		public DisjointPathsOutput(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual int GetNumberOfDisjointPaths()
		{
			return this.GetOutputData().getValueAsInteger((object)null, "disjointPaths:none:numberOfDisjointPaths");
		}

		public virtual List GetPathList()
		{
			// The stored object is cast directly to List, so any other stored type throws at this
			// cast.
			return (List)this.GetOutputData().getValue((object)null, "disjointPaths:none:pathList");
		}
	}
}
