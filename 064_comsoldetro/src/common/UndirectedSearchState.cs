/*
 * Holds the settings for a search: optional start and finish nodes, an undirected switch and a
 * per-edge flag kept on DirectedEdgeInfo wrappers made for each edge. Every Has method returns
 * true. Both the switch and the edge flag are stored inverted, so the default is directed.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	public class UndirectedSearchState : AbstractGraphObject
	{
		internal override TSNode GetStartNode()
		{
			return this.startNode;
		}

		internal override TSNode GetFinishNode()
		{
			return this.finishNode;
		}

		private void InitializeFields()
		{
			// Because directed starts true, IsUndirected returns false until SetUndirected(true)
			// is called.
			this.directed = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UndirectedSearchState(PrinoVan tsg) : base(tsg)
		{
			this.InitializeFields();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge tse)
		{
			return new DirectedEdgeInfo(tse, this);
		}

		internal override bool HasUndirected()
		{
			return true;
		}

		internal override bool IsUndirected()
		{
			return !this.directed;
		}

		internal override void SetUndirected(bool b)
		{
			this.directed = !b;
		}

		internal override bool HasStartNode()
		{
			return true;
		}

		internal override void SetStartNode(TSNode tsn)
		{
			this.startNode = tsn;
		}

		internal override bool HasFinishNode()
		{
			return true;
		}

		internal override void SetFinishNode(TSNode tsn)
		{
			this.finishNode = tsn;
		}

		internal override bool HasEdgeFlag()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeFlag(TSEdge tse, bool b)
		{
			// The flag is stored inverted: SetEdgeFlag(e, true) sets Directed false, and
			// GetEdgeFlag(e) then returns true; the cast expects the wrapper made by
			// CreateEdgeWrapper.
			GraphOwnedObject wrapper = this.GetWrapper(tse);
			((DirectedEdgeInfo)wrapper).Directed = !b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool GetEdgeFlag(TSEdge tse)
		{
			return !((DirectedEdgeInfo)this.GetWrapper(tse)).Directed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A missing start or finish node prints as empty text.
			string startText;
			if (this.startNode != null)
			{
				startText = this.startNode.getText();
			}
			else
			{
				startText = "";
			}
			string finishText;
			if (this.finishNode != null)
			{
				finishText = this.finishNode.getText();
			}
			else
			{
				finishText = "";
			}
			// Produces three tab-indented lines, e.g. "undirected = false", "start node = A",
			// "finishNode = ", separated by TSSystem.eol.
			return new StringBuilder().append("\tundirected = ").append(!this.directed).append(TSSystem.eol).append("\tstart node = ").append(startText).append(TSSystem.eol).append("\tfinishNode = ").append(finishText).toString();
		}

		private bool directed;

		private TSNode startNode;

		private TSNode finishNode;
	}
}
