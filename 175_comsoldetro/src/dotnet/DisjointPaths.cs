/*
 * Configures a disjoint paths request between a start node and a finish node, storing every
 * setting as a graph option in the service input data. Setters and getters share the
 * "disjointPaths:graph:..." keys. The start node is exposed through IParentNodeHolder and the
 * finish node through INodeSlot. A boolean option selects node-disjoint paths, and Run only
 * records operation code 8.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class DisjointPaths : GraphServiceBase, IParentNodeHolder, INodeSlot
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisjointPaths(com.soldetro.service.TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsNodeDisjoint()
		{
			// Reads the nodeDisjointPaths option that SetNodeDisjoint writes on the graph.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), this.GetGraph(), "disjointPaths:graph:nodeDisjointPaths");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetParentNode()
		{
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "disjointPaths:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode GetSlotNode()
		{
			// The slot node is the finish node; it pairs with GetParentNode's start node as the
			// two ends of the paths.
			return (com.soldetro.graph.TSNode)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "disjointPaths:graph:finishNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisjointPaths(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Only sets operation code 8; no path computation happens in this method.
			this.SetOperation(8);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeDisjoint(bool nodeDisjoint)
		{
			this.GetInputData().setOption(this.GetGraph(), "disjointPaths:graph:nodeDisjointPaths", nodeDisjoint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "disjointPaths:graph:startNode", tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSlotNode(com.soldetro.graph.TSNode tsn)
		{
			this.GetInputData().setOption(this.GetGraph(), "disjointPaths:graph:finishNode", tsn);
		}
	}
}
