/*
 * Settings for a graph traversal: a directed flag (true by default), a start node, a reversed
 * flag, and a DirectedEdgeInfo wrapper built for each edge it is asked to wrap.
 */
using com.soldetro.graph;
namespace com.soldetro.common
{
	public class TraversalGraph : AbstractGraphObject
	{
		
		
		private bool directed;
		
		
		private TSNode startNode;
		
		
		private bool reversed;
		
		public TraversalGraph(PrinoVan tsg) : base(tsg)
		{
			this.reversed = false;
			initialize();
		}
		
		
		private void initialize()
		{
			directed = true;
		}
		
		
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge tse)
		{
			return new DirectedEdgeInfo(tse, this);
		}
		
		
		/// <summary>
		/// The Has overrides all return true, reporting undirected mode, start node and edge flags
		/// as available.
		/// </summary>
		internal override bool HasUndirected()
		{
			return true;
		}
		
		
		internal override bool IsUndirected()
		{
			return !directed;
		}
		
		
		/// <summary>
		/// The flag is stored inverted: SetUndirected(true) sets directed to false, and
		/// IsUndirected then reads back true.
		/// </summary>
		internal override void SetUndirected(bool flag)
		{
			int i = flag?1:0;
			directed = !(i != 0);
		}
		
		
		internal override bool HasStartNode()
		{
			return true;
		}
		
		
		internal override TSNode GetStartNode()
		{
			return startNode;
		}
		
		
		internal override void SetStartNode(TSNode tsn)
		{
			startNode = tsn;
		}
		
		
		internal override bool HasEdgeFlag()
		{
			return true;
		}
		
		
		/// <summary>
		/// The edge's wrapper stores the inverse of flag in Directed, and GetEdgeFlag inverts it
		/// again, so the value round-trips. The edge's wrapper must be a DirectedEdgeInfo for the
		/// cast to succeed.
		/// </summary>
		internal override void SetEdgeFlag(TSEdge tse, bool flag)
		{
			int i = flag?1:0;
			((DirectedEdgeInfo) ((GraphAlgorithmData) this).GetWrapper(tse)).Directed = !(i != 0);
		}
		
		
		internal override bool GetEdgeFlag(TSEdge tse)
		{
			return !((DirectedEdgeInfo) ((GraphAlgorithmData) this).GetWrapper(tse)).Directed;
		}
		
		
		internal virtual bool IsReversed()
		{
			return reversed;
		}
		
		public virtual void SetReversed(bool flag)
		{
			int i = flag?1:0;
			reversed = i != 0;
		}
		
		
		protected internal override string GetDataName()
		{
			string text;
			if (startNode != null)
			{
				text = startNode.getText();
			}
			else
			{
				text = "";
			}
			return "\t undirected = " + (!directed ? "true" : "false") + com.soldetro.util.TSSystem.eol + "\t reversed = " + (reversed ? "true" : "false") + com.soldetro.util.TSSystem.eol + "\tstart node = " + text;
		}
	}
}
