/*
 * Holds the edge list that AcyclicOrderingAlgorithm reads as its selected edges. It starts as the
 * shared empty list from java.util.Collections, so GetEdges returns an empty list until SetEdges
 * is called.
 */
using System;

namespace com.soldetro.common
{
	public class EdgeListContext : GraphHolder2
	{
		private java.util.List edges;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EdgeListContext()
		{
			this.edges = java.util.Collections.EMPTY_LIST;
			System.GC.KeepAlive(this);
		}

		public virtual void SetEdges(java.util.List edges)
		{
			this.edges = edges;
		}

		internal virtual java.util.List GetEdges()
		{
			return this.edges;
		}
	}
}
