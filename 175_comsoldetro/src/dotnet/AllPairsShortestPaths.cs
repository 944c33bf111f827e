/*
 * Exposes the settings of an all-pairs shortest paths run as per-node, per-edge and graph-level
 * options stored in the service input data. Each getter reads its key through the helper's typed
 * accessors, and each setter writes the same key straight into the input data, so a value written
 * by SetEdgeIndex is what GetEdgeIndex returns.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    /// <summary>
    /// Each interface member maps to one key with the allPairsShortestPaths prefix, and a getter
    /// and its setter share the exact key string, so renaming one side alone breaks the round trip.
    /// </summary>
    public class AllPairsShortestPaths : GraphServiceBase, IEdgeIndexMap, IFlagHolder, IEdgeFlags, INodeIndex
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AllPairsShortestPaths(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeIndex(TSEdge tse)
        {
            // Edge cost is read as an integer; GetHelper and GetInputData are cast to
            // TSOptionHelper and TSOptionData, so any other helper or data type throws
            // InvalidCastException here.
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tse, "allPairsShortestPaths:edge:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasEdgeFlag(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), tse, "allPairsShortestPaths:edge:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool GetFlag()
        {
            // The graph-level undirected flag is keyed on the object GetGraph() returns at call
            // time.
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), GetGraph(), "allPairsShortestPaths:graph:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex2(TSNode tsn)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsInteger((TSOptionData)GetInputData(), tsn, "allPairsShortestPaths:node:cost");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AllPairsShortestPaths(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            // Run only passes operation code 11 to SetOperation and reads no option itself.
            SetOperation(11);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetFlag(bool b)
        {
            // The bool becomes 1 or 0 and back again, so true is stored as true and false as
            // false.
            int dg = b ? 1 : 0;
            GetInputData().setOption(GetGraph(), "allPairsShortestPaths:graph:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(TSEdge tse, bool b)
        {
            int dg = b ? 1 : 0;
            GetInputData().setOption(tse, "allPairsShortestPaths:edge:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex2(TSNode tsn, int i)
        {
            this.GetInputData().setOption(tsn, "allPairsShortestPaths:node:cost", i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeIndex(TSEdge tse, int i)
        {
            this.GetInputData().setOption(tse, "allPairsShortestPaths:edge:cost", i);
        }
    }
}
