/*
 * Holds the simple paths keys: graph-wide start and finish nodes, sort criteria, hop limits, hop
 * category size and undirected setting; cost, length and undirected values kept per node or per
 * edge; and ownerless results for whether a path exists, the path count, and the lists of paths,
 * costs and lengths.
 */
namespace com.soldetro.dotnet
{
	public class SimplePathsKeys : object
	{
		public const string GraphStartNode = "simplePaths:graph:startNode";

		public const string GraphFinishNode = "simplePaths:graph:finishNode";

		public const string NodeCost = "simplePaths:node:cost";

		public const string EdgeCost = "simplePaths:edge:cost";

		public const string EdgeLength = "simplePaths:edge:length";

		public const string SortCriteria = "simplePaths:graph:sortCriteria";

		public const string MinNumberOfHops = "simplePaths:graph:minNumberOfHops";

		public const string MaxNumberOfHops = "simplePaths:graph:maxNumberOfHops";

		public const string NumberOfPathsInHopCategory = "simplePaths:graph:numberOfPathsInHopCategory";

		public const string GraphUndirected = "simplePaths:graph:undirected";

		public const string EdgeUndirected = "simplePaths:edge:undirected";

		public const string PathExists = "simplePaths:none:pathExists";

		public const string NumberOfPaths = "simplePaths:none:numberOfPaths";

		public const string PathList = "simplePaths:none:pathList";

		public const string CostList = "simplePaths:none:costList";

		public const string LengthList = "simplePaths:none:lengthList";

		/// <summary>
		/// The three mode codes are 0, 1 and 2, declared here out of numeric order.
		/// </summary>
		public const int ModeOne = 1;

		public const int ModeTwo = 2;

		public const int ModeZero = 0;

		public SimplePathsKeys()
		{
		}
	}
}
