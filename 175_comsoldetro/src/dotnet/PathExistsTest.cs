/*
 * Holds the inputs of a path-existence test as options in the service input data. The start and
 * finish nodes and an undirected flag are keyed to the graph, and a further undirected flag is
 * keyed to each edge. The interface members map onto these options, with the parent node as the
 * start and the slot node as the finish, so each getter returns what its paired setter stored. Run
 * only hands operation code 6 to the base.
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
	"com.soldetro.dotnet.IParentNodeHolder",
	"com.soldetro.dotnet.IFlagHolder",
	"com.soldetro.dotnet.INodeSlot",
	"com.soldetro.dotnet.IEdgeFlags"})]
	public class PathExistsTest : GraphServiceBase, IFlagHolder, IEdgeFlags, IParentNodeHolder, INodeSlot
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathExistsTest(TSServiceInputData tsserviceinputdata)
			: base(tsserviceinputdata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasEdgeFlag(TSEdge tsedge)
		{
            // Reads the per-edge flag "pathExistsTest:edge:undirected", which is separate from the
            // graph-wide flag read by GetFlag.
            return GetHelper().getOptionAsBoolean(GetInputData(), tsedge, "pathExistsTest:edge:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool GetFlag()
		{
            return GetHelper().getOptionAsBoolean(GetInputData(), GetGraph(), "pathExistsTest:graph:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetParentNode()
		{
            // The parent node is the start node; the cast throws if the stored value is not a
            // TSNode.
            return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "pathExistsTest:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetSlotNode()
		{
            // The slot node is the finish node, paired with SetSlotNode.
            return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "pathExistsTest:graph:finishNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathExistsTest(TSServiceInputData tsserviceinputdata, PrinoVan prinovan)
			: base(tsserviceinputdata, prinovan)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			base.SetOperation(6);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFlag(bool b)
		{
            int inumber = b ? 1 : 0;
            // The int round trip stores exactly b.
            GetInputData().setOption(GetGraph(), "pathExistsTest:graph:undirected", (inumber > 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(TSEdge tsedge, bool b)
		{
            int flag = b ? 1 : 0;
            GetInputData().setOption(tsedge, "pathExistsTest:edge:undirected", (flag > 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "pathExistsTest:graph:startNode", tsnode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSlotNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "pathExistsTest:graph:finishNode", tsnode);
		}
	}
}
