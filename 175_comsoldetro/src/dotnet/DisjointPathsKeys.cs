/*
 * Holds the disjoint paths keys: graph-wide node-disjoint, start and finish node settings, plus
 * ownerless results that give the number of disjoint paths and the path list.
 */
namespace com.soldetro.dotnet
{
	public class DisjointPathsKeys : object
	{
		public const string NodeDisjointPaths = "disjointPaths:graph:nodeDisjointPaths";

		public const string GraphStartNode = "disjointPaths:graph:startNode";

		public const string GraphFinishNode = "disjointPaths:graph:finishNode";

		public const string NumberOfDisjointPaths = "disjointPaths:none:numberOfDisjointPaths";

		public const string PathList = "disjointPaths:none:pathList";

		public DisjointPathsKeys()
		{
		}
	}
}
