/*
 * Collects the inputs of a simple-paths search as options in the service input data. These are
 * per-edge cost, length and undirected flag, per-node cost, and graph-level start and finish
 * nodes, hop limits, a paths-per-hop-category count, a sort criteria value and an undirected flag.
 * Every getter reads its key through the helper's typed accessors, and every setter writes that
 * same key into the input data. Run passes operation code 23 to SetOperation and reads no option
 * itself.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    /// <summary>
    /// GetParentNode and GetSlotNode map to the start and finish node keys, GetEdgeIndex to edge
    /// cost, GetEdgeLength to edge length and GetNodeIndex2 to node cost; cost and length are
    /// separate keys, so setting one never changes the other.
    /// </summary>
    public class SimplePaths : GraphServiceBase, IEdgeIndexMap, IFlagHolder, INodeSlot, IEdgeFlags, INodeIndex, IParentNodeHolder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimplePaths(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeIndex(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "simplePaths:edge:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasEdgeFlag(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), tse, "simplePaths:edge:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool GetFlag()
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeLength(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "simplePaths:edge:length");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex2(TSNode tsn)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tsn, "simplePaths:node:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetParentNode()
        {
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:startNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetSlotNode()
        {
            // The finish node is read from the graph-level option and cast to TSNode; a stored
            // value of another type throws InvalidCastException.
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:finishNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetMinHops()
        {
            // Min and max hops are separate integer keys on the graph, each read back through the
            // same key its setter writes, as with SetMinHops(2) followed by GetMinHops().
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:minNumberOfHops");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetMaxHops()
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:maxNumberOfHops");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetPathCountInHopCategory()
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:numberOfPathsInHopCategory");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetSortCriteria()
        {
            // The sort criteria is kept as a raw integer; this class gives its values no meaning
            // and passes them through unchanged.
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), GetGraph(), "simplePaths:graph:sortCriteria");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimplePaths(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            SetOperation(23);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetFlag(bool b)
        {
            int dg = b ? 1 : 0;
            // The bool goes to 1 or 0 and back before storing, so SetFlag(true) stores true under
            // the graph key.
            GetInputData().setOption(GetGraph(), "simplePaths:graph:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(TSEdge tse, bool b)
        {
            int dg = b ? 1 : 0;
            // The per-edge flag is a separate key from the graph flag, so setting one leaves the
            // other as it was.
            GetInputData().setOption(tse, "simplePaths:edge:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParentNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "simplePaths:graph:startNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetSlotNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "simplePaths:graph:finishNode", tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex2(TSNode tsn, int i)
        {
            // Writes go straight to GetInputData() while reads go through the helper; both use the
            // literal key string, which must stay identical on both sides.
            this.GetInputData().setOption(tsn, "simplePaths:node:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeIndex(TSEdge tse, int i)
        {
            this.GetInputData().setOption(tse, "simplePaths:edge:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeLength(TSEdge tse, int i)
        {
            this.GetInputData().setOption(tse, "simplePaths:edge:length", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetMinHops(int i)
        {
            this.GetInputData().setOption(GetGraph(), "simplePaths:graph:minNumberOfHops", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetMaxHops(int i)
        {
            this.GetInputData().setOption(GetGraph(), "simplePaths:graph:maxNumberOfHops", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetPathCountInHopCategory(int i)
        {
            // The paths-per-hop-category count is one integer for the whole graph, keyed on
            // GetGraph().
            this.GetInputData().setOption(GetGraph(), "simplePaths:graph:numberOfPathsInHopCategory", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetSortCriteria(int i)
        {
            this.GetInputData().setOption(GetGraph(), "simplePaths:graph:sortCriteria", i);
        }
    }
}
