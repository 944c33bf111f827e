/*
 * Wraps each edge of a graph in a CostEdge and exposes that edge's cost as the graph's integer
 * edge value. Code that works through the base class can then read and set a cost on each edge.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class CostEdgeGraph : AbstractGraphObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CostEdgeGraph(com.soldetro.graph.PrinoVan tsg)
			: base(tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(com.soldetro.graph.TSEdge i)
		{
			return new CostEdge(i, this);
		}

		internal override bool HasEdgeValue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(com.soldetro.graph.TSEdge tse)
		{
			// The cast succeeds only when the wrapper for tse is a CostEdge, which is the type
			// that CreateEdgeWrapper produces; the setter below makes the same cast.
			return ((CostEdge)this.GetWrapper(tse)).cost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(com.soldetro.graph.TSEdge tse, int i)
		{
			GraphOwnedObject z = this.GetWrapper(tse);
			((CostEdge)z).cost = i;
		}
	}
}
