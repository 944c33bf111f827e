/*
 * Holds the inputs of a depth-first search as options in the service input data: a graph-level
 * undirected flag, a per-edge undirected flag and a start node. Getters read through the helper's
 * typed accessors and setters write the matching keys into the input data, while Run passes an
 * operation code to SetOperation.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    public class DepthFirstSearch : GraphServiceBase, IFlagHolder, IEdgeFlags, IParentNodeHolder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DepthFirstSearch(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasEdgeFlag(TSEdge tse)
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), tse, "depthFirstSearch:edge:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool GetFlag()
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), GetGraph(), "depthFirstSearch:graph:undirected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSNode GetParentNode()
        {
            // The start node is stored as a plain option value and cast back to TSNode on read; a
            // value of another type under this key makes the cast throw InvalidCastException.
            return (TSNode)((TSOptionHelper)GetHelper()).getOption((TSOptionData)GetInputData(), GetGraph(), "depthFirstSearch:graph:startNode");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DepthFirstSearch(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            // Run only passes operation code 1 to SetOperation.
            SetOperation(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetFlag(bool b)
        {
            int dg = b ? 1 : 0;
            GetInputData().setOption(GetGraph(), "depthFirstSearch:graph:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(TSEdge tse, bool b)
        {
            int dg = b ? 1 : 0;
            // The 1 or 0 is turned back into the same bool before storing, so the per-edge flag
            // keeps the caller's value and is separate from the graph-level flag.
            GetInputData().setOption(tse, "depthFirstSearch:edge:undirected", dg != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParentNode(TSNode tsn)
        {
            GetInputData().setOption(GetGraph(), "depthFirstSearch:graph:startNode", tsn);
        }
    }
}
