/*
 * Configures a reachable nodes request as options in the service input data. The options are a
 * start node, a range, undirected flags for the graph and per edge, and integer costs per node and
 * per edge. Getters read the options back through the helper, cast to TSOptionHelper, and the
 * costs are exposed through GetNodeIndex2 and GetEdgeIndex. GetRange merges the range option with
 * the obsolete level option, checking the raw stored values first. Run only records operation code
 * 9.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ReachableNodes : GraphServiceBase, IEdgeIndexMap, IFlagHolder, IEdgeFlags, INodeIndex, IParentNodeHolder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReachableNodes(com.soldetro.service.TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeIndex(com.soldetro.graph.TSEdge tse)
		{
			// The value read is the edge cost that SetEdgeIndex stores, under the cost key.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tse, "reachableNodes:edge:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasEdgeFlag(com.soldetro.graph.TSEdge tse)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), tse, "reachableNodes:edge:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool GetFlag()
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), this.GetGraph(), "reachableNodes:graph:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeIndex2(com.soldetro.graph.TSNode tsn)
		{
			// Reads the per-node cost that SetNodeIndex2 writes.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tsn, "reachableNodes:node:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetParentNode()
		{
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "reachableNodes:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetRange()
		{
			// Both raw values are read straight from the input data and checked for null, so
			// whichever key was actually stored decides the result.
			java.lang.Integer rangeValue = (java.lang.Integer)this.GetInputData().getValue(this.GetGraph(), "reachableNodes:graph:range");
			java.lang.Integer levelValue = (java.lang.Integer)this.GetInputData().getValue(this.GetGraph(), "reachableNodes:graph:level");
			int range;
			// Range wins whenever it is stored: range 3 together with level 5 gives 3.
			if (rangeValue != null)
			{
				range = rangeValue.intValue();
			}
			else if (levelValue != null)
			{
				range = levelValue.intValue();
				// A level of 0 becomes -1, so SetLevel(0) alone makes GetRange return -1; any
				// other level passes through unchanged, so level 2 gives 2.
				if (range == 0)
				{
					range = -1;
				}
			}
			else
			{
				// With neither key stored, the range comes from the helper's lookup of the range
				// key rather than from the raw input data.
				range = ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), this.GetGraph(), "reachableNodes:graph:range");
			}
			return range;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReachableNodes(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Only sets operation code 9; no reachability is computed here.
			this.SetOperation(9);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetRange(int range)
		{
			this.GetInputData().setOption(this.GetGraph(), "reachableNodes:graph:range", range);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual void SetLevel(int level)
		{
			// GetRange reads this level only when no range option is stored.
			this.GetInputData().setOption(this.GetGraph(), "reachableNodes:graph:level", level);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual int GetLevel()
		{
			// Reads the level key alone, without the range precedence or the change from 0 to -1
			// that GetRange applies.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), this.GetGraph(), "reachableNodes:graph:level");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFlag(bool undirected)
		{
			this.GetInputData().setOption(this.GetGraph(), "reachableNodes:graph:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeFlag(com.soldetro.graph.TSEdge tse, bool undirected)
		{
			this.GetInputData().setOption(tse, "reachableNodes:edge:undirected", undirected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "reachableNodes:graph:startNode", tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeIndex2(com.soldetro.graph.TSNode tsn, int cost)
		{
			this.GetInputData().setOption(tsn, "reachableNodes:node:cost", cost);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeIndex(com.soldetro.graph.TSEdge tse, int cost)
		{
			this.GetInputData().setOption(tse, "reachableNodes:edge:cost", cost);
		}
	}
}
