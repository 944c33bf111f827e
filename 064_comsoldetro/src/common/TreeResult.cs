/*
 * Holds the result of a spanning-tree run: the total cost, the list of tree edges, and a
 * TreeEdgeInfo flag for each edge that marks whether it is in the tree. SpanningTreeSolver resets
 * this object in Prepare and fills it in Finish.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile((string)null)]
	public class TreeResult : DescribedBase
	{
		private int cost;

		private TSDList edges;

		internal virtual void SetCost(int i)
		{
			cost = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetSelected(TSEdge i, bool j)
		{
			int num = (j ? 1 : 0);
			GraphOwnedObject val = ((GraphAlgorithmData)this).GetWrapper(i);
			((TreeEdgeInfo)val).IsTreeEdge = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetState()
		{
			edges = new TSDList();
			cost = 0;
		}

		public virtual List GetEdges()
		{
			return edges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeResult()
			: base()
		{
			ResetState();
		}

		/// <summary>
		/// Creates TreeEdgeInfo wrappers, which is why SetSelected and IsSelected can cast the
		/// result of GetWrapper to that type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge i)
		{
			return new TreeEdgeInfo(i, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsSelected(TSEdge tse)
		{
			return ((TreeEdgeInfo)((GraphAlgorithmData)this).GetWrapper(tse)).IsTreeEdge;
		}

		public virtual int GetCost()
		{
			return cost;
		}

		/// <summary>
		/// Produces the cost and the edge count on two tab-indented lines, reporting 0 edges when
		/// the list is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			int num;
			if (edges != null)
			{
				num = edges.size();
			}
			else
			{
				num = 0;
			}
			return new java.lang.StringBuilder().append("\tcost = ").append(cost).append(TSSystem.eol)
				.append("\tedge list has ")
				.append(num)
				.append(" edges")
				.toString();
		}
	}
}
