/*
 * Holds the outcome of a shortest-path run for each node: its distance and the edge it was last
 * reached through. ShortestPathAlgorithm3 clears it in Prepare and fills it in Finish. Callers can
 * then follow predecessor edges back toward the start node.
 */
using ikvm.@internal;
using IKVM.Attributes;

using System.Runtime.CompilerServices;

using com.soldetro.graph;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class PathLabels : DescribedBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetDistance(TSNode tsn, int i)
		{
			this.distances.put(tsn, new java.lang.Integer(i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetPredecessorEdge(TSNode tsn, TSEdge tse)
		{
			this.predecessorEdges.put(tsn, tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ClearLabels()
		{
			// Both maps are cleared together, so no node keeps a predecessor from an earlier run
			// without a matching distance.
			this.distances.clear();
			this.predecessorEdges.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathLabels()
		{
			this.predecessorEdges = new util.TSHashMap();
			this.distances = new util.TSHashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetDistance(TSNode tsn)
		{
			java.lang.Integer integer = (java.lang.Integer)this.distances.get(tsn);
			if (integer != null)
			{
				return integer.intValue();
			} 
			// A node that was never given a distance reports int.MaxValue, the same value the
			// algorithm uses for a node it has not reached.
			return 2147483647;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge GetPredecessorEdge(TSNode tsn)
		{
			// Yields null for any node that has no recorded predecessor, because Finish stores one
			// only when an edge exists.
			return (TSEdge)this.predecessorEdges.get(tsn);
		}

		private java.util.Map predecessorEdges;

		private java.util.Map distances;
	}
}
