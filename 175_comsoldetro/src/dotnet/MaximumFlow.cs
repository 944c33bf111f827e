/*
 * Holds the inputs of a maximum-flow run as options in the service input data. The source and sink
 * nodes are keyed to the graph, and capacities are keyed to each node and edge. Each interface
 * member maps onto one of these options, so every getter returns what its paired setter stored.
 * Run only hands operation code 17 to the base.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.option;
using IKVM.Attributes;

namespace com.soldetro.dotnet
{
	[SourceFile(null), Implements(new string[] {
	"com.soldetro.dotnet.ICurrentNodeHolder",
	"com.soldetro.dotnet.INodeIndexMap",
	"com.soldetro.dotnet.IEdgeValueMap",
	"com.soldetro.dotnet.INodeSlotHolder"
	})]
	public class MaximumFlow : GraphServiceBase, ICurrentNodeHolder, INodeSlotHolder, INodeIndexMap, IEdgeValueMap
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaximumFlow(TSServiceInputData tsserviceinputdata)
			: base(tsserviceinputdata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetHeldNode()
		{
			// The held node is the sink, stored as the graph's "maximumFlow:graph:sinkNode"
			// option; the cast throws if a non-node value was stored there.
			return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "maximumFlow:graph:sinkNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeValue(TSEdge tsedge)
		{
			// The edge value served to IEdgeValueMap is the edge's capacity, written by
			// SetEdgeValue.
			return GetHelper().getOptionAsInteger(GetInputData(), tsedge, "maximumFlow:edge:capacity");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetCurrentNode()
		{
			// The current node is the source, paired with SetCurrentNode.
			return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "maximumFlow:graph:sourceNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeIndex(TSNode tsnode)
		{
			// The node index served to INodeIndexMap is the node's capacity option, not a position
			// in any list.
			return GetHelper().getOptionAsInteger(GetInputData(), tsnode, "maximumFlow:node:capacity");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaximumFlow(TSServiceInputData tsserviceinputdata, PrinoVan prinovan)
			: base(tsserviceinputdata, prinovan)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			base.SetOperation(17);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetCurrentNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "maximumFlow:graph:sourceNode", tsnode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetHeldNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "maximumFlow:graph:sinkNode", tsnode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeValue(TSEdge tsedge, int i)
		{
			GetInputData().setOption(tsedge, "maximumFlow:edge:capacity", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeIndex(TSNode tsnode, int i)
		{
			GetInputData().setOption(tsnode, "maximumFlow:node:capacity", i);
		}
	}
}
