/*
 * Gathers the inputs of a minimum-cost flow run as options in the service input data: per-edge
 * cost and capacity, per-node cost and capacity, source and sink nodes, and a desired flow total
 * on the graph. Each getter reads its key through the helper's typed accessors, and each setter
 * writes that key into the input data. Run passes operation code 18 to SetOperation and reads no
 * option itself.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;
using com.soldetro.util;

namespace com.soldetro.dotnet
{
    /// <summary>
    /// Interface names do not follow the option names: GetEdgeIndex and GetEdgeValue read edge cost
    /// and capacity, GetNodeIndex2 and GetNodeIndex read node cost and capacity, GetCurrentNode is
    /// the source and GetHeldNode the sink. Swapping two keys here swaps the values they hand back.
    /// </summary>
    public class MinimumCostFlow : GraphServiceBase, ICurrentNodeHolder, IEdgeIndexMap, INodeIndex, INodeSlotHolder, INodeIndexMap, IEdgeValueMap
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumCostFlow(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeIndex(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "minimumCostFlow:edge:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetHeldNode()
        {
            // The sink node is stored against the graph that GetGraph() returns and cast back to
            // TSNode; a non-node value under this key makes the cast throw InvalidCastException.
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "minimumCostFlow:graph:sinkNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeValue(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "minimumCostFlow:edge:capacity");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex2(TSNode tsn)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tsn, "minimumCostFlow:node:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetCurrentNode()
        {
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "minimumCostFlow:graph:sourceNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetDesiredFlow()
        {
            // The desired flow is one integer for the whole graph, so it is keyed on GetGraph()
            // rather than on a node or edge.
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), GetGraph(), "minimumCostFlow:graph:desiredFlow");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex(TSNode tsn)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tsn, "minimumCostFlow:node:capacity");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumCostFlow(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            SetOperation(18);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetDesiredFlow(int i)
        {
            GetInputData().setOption(GetGraph(), "minimumCostFlow:graph:desiredFlow", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetCurrentNode(TSNode tsn)
        {
            // Source and sink use separate keys, so setting one never overwrites the other, even
            // when both are given the same node.
            GetInputData().setOption(GetGraph(), "minimumCostFlow:graph:sourceNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetHeldNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "minimumCostFlow:graph:sinkNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex2(TSNode tsn, int i)
        {
            GetInputData().setOption(tsn, "minimumCostFlow:node:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeIndex(TSEdge tse, int i)
        {
            GetInputData().setOption(tse, "minimumCostFlow:edge:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex(TSNode tsn, int i)
        {
            GetInputData().setOption(tsn, "minimumCostFlow:node:capacity", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeValue(TSEdge tse, int i)
        {
            GetInputData().setOption(tse, "minimumCostFlow:edge:capacity", i);
        }
    }
}
