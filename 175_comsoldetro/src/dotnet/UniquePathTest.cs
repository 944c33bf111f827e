/*
 * Holds the inputs of a unique-path test as options in the service input data. It is laid out like
 * the path-exists service but uses the "uniquePathTest" key prefix, so values set here never share
 * keys with that service. Start and finish nodes and an undirected flag are keyed to the graph,
 * and a second undirected flag is keyed to each edge. The parent node is the start and the slot
 * node the finish. Run only hands operation code 7 to the base.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;
using IKVM.Attributes;

namespace com.soldetro.dotnet
{
	[SourceFile(null), Implements(new string[] {
	"com.soldetro.dotnet.IParentNodeHolder",
	"com.soldetro.dotnet.IFlagHolder",
	"com.soldetro.dotnet.INodeSlot",
	"com.soldetro.dotnet.IEdgeFlags"})]
	public class UniquePathTest : GraphServiceBase, IFlagHolder, IEdgeFlags, IParentNodeHolder, INodeSlot
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UniquePathTest(TSServiceInputData tsserviceinputdata)
			: base(tsserviceinputdata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasEdgeFlag(TSEdge tsedge)
		{
			// Reads the edge's own undirected flag, written by SetEdgeFlag; GetFlag holds the
			// graph-wide one.
			return GetHelper().getOptionAsBoolean(GetInputData(), tsedge, "uniquePathTest:edge:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool GetFlag()
		{
			return GetHelper().getOptionAsBoolean(GetInputData(), GetGraph(), "uniquePathTest:graph:undirected");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetParentNode()
		{
			// The parent node is the start node; the cast throws if the stored value is not a
			// TSNode.
			return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "uniquePathTest:graph:startNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetSlotNode()
		{
			// The slot node is the finish node, paired with SetSlotNode.
			return (TSNode)GetHelper().getOption(GetInputData(), GetGraph(), "uniquePathTest:graph:finishNode");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UniquePathTest(TSServiceInputData tsserviceinputdata, PrinoVan prinovan)
			: base(tsserviceinputdata, prinovan)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			base.SetOperation(7);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFlag(bool b)
		{
            int flag = b ? 1 : 0;
            GetInputData().setOption(GetGraph(), "uniquePathTest:graph:undirected", (flag > 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(TSEdge tsedge, bool b)
		{
            int flag = b ? 1 : 0;
			// The bool passes through an int and back, so the stored value equals b.
			GetInputData().setOption(tsedge, "uniquePathTest:edge:undirected", (flag > 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetParentNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "uniquePathTest:graph:startNode", tsnode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSlotNode(TSNode tsnode)
		{
			GetInputData().setOption(GetGraph(), "uniquePathTest:graph:finishNode", tsnode);
		}
	}
}
