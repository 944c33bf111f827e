/*
 * Configures a breadth-first search request by storing its settings as options in the shared
 * service input data, under "breadthFirstSearch:..." keys. Each setter writes an option on the
 * graph or on one edge. Each matching getter reads that key back through the helper, cast to
 * TSOptionHelper. Run only records operation code 0 through SetOperation; no traversal runs in
 * this class.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class BreadthFirstSearch : GraphServiceBase, IFlagHolder, IEdgeFlags, IParentNodeHolder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BreadthFirstSearch(com.soldetro.service.TSServiceInputData tssid)
			: base(tssid)
		{
		}

		/// <summary>
		/// Per-edge counterpart of GetFlag: reads the undirected option that SetEdgeFlag stores on
		/// tse itself, not on the graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasEdgeFlag(com.soldetro.graph.TSEdge tse)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), tse, "breadthFirstSearch:edge:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool GetFlag()
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), this.GetGraph(), "breadthFirstSearch:graph:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetParentNode()
		{
			// The start node is kept as a graph-level option, so the cast assumes that whatever
			// was stored under this key is a TSNode.
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "breadthFirstSearch:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BreadthFirstSearch(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Only sets operation code 0 and returns; the search itself is not performed here.
			this.SetOperation(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFlag(bool undirected)
		{
			this.GetInputData().setOption(this.GetGraph(), "breadthFirstSearch:graph:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeFlag(com.soldetro.graph.TSEdge tse, bool undirected)
		{
			// Stored on the edge rather than on the graph, so each edge can carry its own value
			// for HasEdgeFlag.
			this.GetInputData().setOption(tse, "breadthFirstSearch:edge:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "breadthFirstSearch:graph:startNode", tsn);
		}
	}
}
