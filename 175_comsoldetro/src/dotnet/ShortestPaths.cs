/*
 * Configures a shortest paths request between a start node and a finish node by storing options in
 * the service input data under "shortestPaths:..." keys. Setters write graph-level flags and
 * nodes, per-edge undirected flags, and integer costs per node and per edge. Getters read the same
 * keys back through the helper, cast to TSOptionHelper. Costs are exposed as GetNodeIndex2 and
 * GetEdgeIndex, the start node as the parent node and the finish node as the slot node. Run only
 * records operation code 10.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ShortestPaths : GraphServiceBase, IEdgeIndexMap, IFlagHolder, IEdgeFlags, INodeIndex, IParentNodeHolder, INodeSlot
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPaths(com.soldetro.service.TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeIndex(com.soldetro.graph.TSEdge tse)
		{
			// Reads the edge cost written by SetEdgeIndex, stored under the cost key.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tse, "shortestPaths:edge:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasEdgeFlag(com.soldetro.graph.TSEdge tse)
		{
			// Per-edge undirected option written by SetEdgeFlag, kept apart from the graph-wide
			// flag that GetFlag reads.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), tse, "shortestPaths:edge:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool GetFlag()
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), this.GetGraph(), "shortestPaths:graph:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeIndex2(com.soldetro.graph.TSNode tsn)
		{
			// Reads the per-node cost written by SetNodeIndex2.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tsn, "shortestPaths:node:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetParentNode()
		{
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "shortestPaths:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetSlotNode()
		{
			// The finish node, the far end of the path that starts at GetParentNode's start node.
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "shortestPaths:graph:finishNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPaths(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Only records operation code 10; no path is computed here.
			this.SetOperation(10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFlag(bool undirected)
		{
			this.GetInputData().setOption(this.GetGraph(), "shortestPaths:graph:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeFlag(com.soldetro.graph.TSEdge tse, bool undirected)
		{
			this.GetInputData().setOption(tse, "shortestPaths:edge:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "shortestPaths:graph:startNode", tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSlotNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "shortestPaths:graph:finishNode", tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeIndex2(com.soldetro.graph.TSNode tsn, int cost)
		{
			this.GetInputData().setOption(tsn, "shortestPaths:node:cost", cost);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeIndex(com.soldetro.graph.TSEdge tse, int cost)
		{
			// The cost is stored on the edge itself rather than on the graph, so each edge carries
			// its own value for GetEdgeIndex.
			this.GetInputData().setOption(tse, "shortestPaths:edge:cost", cost);
		}
	}
}
