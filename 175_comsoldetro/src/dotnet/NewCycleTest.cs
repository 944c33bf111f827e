/*
 * Stores the source and target nodes of a new-cycle test as graph-level options in the service
 * input data, and starts the test by passing operation code 13 to SetOperation. GetCurrentNode and
 * GetBufferNode read the source and target back through the helper and cast each stored value to
 * TSNode.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    public class NewCycleTest : GraphServiceBase, ICurrentNodeHolder, INodeBuffer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewCycleTest(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetBufferNode()
        {
            // Target and source use different keys under the same graph, so they can be set in
            // either order.
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "newCycleTest:graph:targetNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetCurrentNode()
        {
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "newCycleTest:graph:sourceNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewCycleTest(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            SetOperation(13);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetCurrentNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "newCycleTest:graph:sourceNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetBufferNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "newCycleTest:graph:targetNode", tsn);
        }
    }
}
