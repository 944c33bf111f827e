/*
 * Holds the tag and attribute names for clustering constraints: the constraint tag, node
 * references, node list and type.
 */
namespace com.soldetro.dotnet
{
	using System;

	public class ClusteringConstraintKeys : object
	{
		public const string ConstraintTag = "clusteringConstraint";

		public const string NodeRef = "noderef";

		public const string NodeList = "nodeList";

		public const string Type = "type";

		public ClusteringConstraintKeys()
		{
		}
	}
}
