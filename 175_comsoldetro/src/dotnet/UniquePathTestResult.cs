/*
 * Reads unique path test output with a null owner: whether a unique path exists, and the edge
 * list, using the same strings that UniquePathTestKeys declares.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.service;

	using java.util;

	public class UniquePathTestResult : ServiceResultBase
	{
		public UniquePathTestResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		public virtual bool UniquePathExists()
		{
			return this.GetOutputData().getValueAsBoolean(null, "uniquePathTest:none:uniquePathExists");
		}

		public virtual List GetEdgeList()
		{
			return (List)this.GetOutputData().getValue(null, "uniquePathTest:none:edgeList");
		}
	}
}
