/*
 * Holds the unique path test keys: graph and edge undirected settings, graph-wide start and finish
 * nodes, and ownerless results for whether a unique path exists and its edge list.
 */
namespace com.soldetro.dotnet
{
	public class UniquePathTestKeys : object
	{
		public const string GraphUndirected = "uniquePathTest:graph:undirected";

		public const string EdgeUndirected = "uniquePathTest:edge:undirected";

		public const string GraphStartNode = "uniquePathTest:graph:startNode";

		public const string GraphFinishNode = "uniquePathTest:graph:finishNode";

		public const string UniquePathExists = "uniquePathTest:none:uniquePathExists";

		public const string EdgeList = "uniquePathTest:none:edgeList";

		public UniquePathTestKeys()
		{
		}
	}
}
