/*
 * Ties algorithm data to an edge, stored as the owner and returned as TSEdge by GetEdge.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
	/// <exclude/>
	internal abstract class EdgeHolderBase : GraphOwnedObject
	{
		internal EdgeHolderBase(TSEdge edge, AlgorithmData data)
			: base(data)
		{
			owner = edge;
		}

		internal virtual TSEdge GetEdge()
		{
			return (TSEdge)owner;
		}
	}
}
