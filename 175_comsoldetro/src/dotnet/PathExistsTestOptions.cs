/*
 * Holds the option and result key strings for the path-exists test. Each key has the form
 * name:owner:item, where the owner part is graph, edge or none.
 */
namespace com.soldetro.dotnet
{
	public class PathExistsTestOptions : object
	{
		public const string UndirectedGraphOption = "pathExistsTest:graph:undirected";

		public const string UndirectedEdgeOption = "pathExistsTest:edge:undirected";

		public const string StartNodeOption = "pathExistsTest:graph:startNode";

		public const string FinishNodeOption = "pathExistsTest:graph:finishNode";

		/// <summary>
		/// Result keys use the none owner, which suggests they are read with a null owner like the
		/// other result wrappers.
		/// </summary>
		public const string PathExistsResult = "pathExistsTest:none:pathExists";

		public const string EdgeListResult = "pathExistsTest:none:edgeList";

		public PathExistsTestOptions()
		{
		}
	}
}
