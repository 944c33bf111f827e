/*
 * Stores the inputs of a sorted-paths run as options in the service input data: per-edge and
 * per-node cost plus graph-level start and finish nodes. The run is started by passing operation
 * code 21 to SetOperation. Getters read each key through the helper and setters write the same key
 * into the input data.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    /// <summary>
    /// Unlike the simple-paths class, this one has no undirected flags, edge lengths or hop limits;
    /// only the four keys with the sortedPaths prefix are read or written.
    /// </summary>
    public class SortedPaths : GraphServiceBase, IEdgeIndexMap, INodeIndex, IParentNodeHolder, INodeSlot
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortedPaths(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeIndex(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "sortedPaths:edge:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex2(TSNode tsn)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tsn, "sortedPaths:node:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetParentNode()
        {
            // Start and finish nodes are graph-level options cast back to TSNode on read; a stored
            // value of another type throws InvalidCastException.
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "sortedPaths:graph:startNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetSlotNode()
        {
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "sortedPaths:graph:finishNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortedPaths(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            SetOperation(21);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParentNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "sortedPaths:graph:startNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetSlotNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "sortedPaths:graph:finishNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex2(TSNode tsn, int i)
        {
            // Node cost is keyed on the node itself, so each node keeps its own value and setting
            // one node leaves the others unchanged.
            this.GetInputData().setOption(tsn, "sortedPaths:node:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeIndex(TSEdge tse, int i)
        {
            this.GetInputData().setOption(tse, "sortedPaths:edge:cost", i);
        }
    }
}
