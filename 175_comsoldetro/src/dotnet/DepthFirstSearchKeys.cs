/*
 * Holds the depth-first search keys: graph and edge undirected settings, a graph start node, an
 * order number, completion number and parent kept per node, a type kept per edge, and an ownerless
 * node list.
 */
namespace com.soldetro.dotnet
{
	public class DepthFirstSearchKeys : object
	{
		public const string GraphUndirected = "depthFirstSearch:graph:undirected";

		public const string EdgeUndirected = "depthFirstSearch:edge:undirected";

		public const string GraphStartNode = "depthFirstSearch:graph:startNode";

		public const string NodeOrderNumber = "depthFirstSearch:node:orderNumber";

		public const string NodeList = "depthFirstSearch:none:nodeList";

		public const string NodeCompletionNumber = "depthFirstSearch:node:completionNumber";

		public const string NodeParent = "depthFirstSearch:node:parent";

		public const string EdgeType = "depthFirstSearch:edge:type";

		public DepthFirstSearchKeys()
		{
		}
	}
}
