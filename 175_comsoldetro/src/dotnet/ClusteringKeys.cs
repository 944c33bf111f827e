/*
 * Holds the attribute keys of the clustering service. Each key has three colon-separated parts:
 * the service, what the value is attached to (graph, node, edge, constraint or none) and the
 * value's name. For example, "clustering:node:weight" is a weight kept per node, while
 * "clustering:none:clusterList" belongs to no element.
 */
namespace com.soldetro.dotnet
{
	public class ClusteringKeys : object
	{
		public const string Quality = "clustering:graph:quality";

		public const string NodeWeight = "clustering:node:weight";

		public const string Balance = "clustering:graph:balance";

		public const string ClusterSizeFactor = "clustering:graph:clusterSizeFactor";

		public const string MinNumberOfClusters = "clustering:graph:minNumberOfClusters";

		public const string MaxNumberOfClusters = "clustering:graph:maxNumberOfClusters";

		public const string GroupDisconnectedNodes = "clustering:graph:groupDisconnectedNodes";

		public const string ConstraintManager = "clustering:graph:constraintManager";

		public const string EdgeCost = "clustering:edge:cost";

		public const string NodeClusterNumber = "clustering:node:clusterNumber";

		public const string ClusterList = "clustering:none:clusterList";

		public const string ConstraintFulfilled = "clustering:constraint:fulfilled";

		public ClusteringKeys()
		{
		}
	}
}
