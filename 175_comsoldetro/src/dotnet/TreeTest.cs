/*
 * Holds one graph-level directed flag in the service input data for a tree test, and starts the
 * test by passing operation code 15 to SetOperation.
 */
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
    public class TreeTest : GraphServiceBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeTest(TSServiceInputData tssid)
            : base(tssid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsDirected()
        {
            return ((TSOptionHelper)GetHelper()).getOptionAsBoolean((TSOptionData)GetInputData(), GetGraph(), "treeTest:graph:directed");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeTest(TSServiceInputData tssid, PrinoVan tsg)
            : base(tssid, tsg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
        {
            SetOperation(15);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetDirected(bool b)
        {
            // The bool is mapped to 1 or 0 and back, so SetDirected(false) stores false, and
            // IsDirected reads it through the helper's boolean accessor.
            int dg = b ? 1 : 0;
            GetInputData().setOption(GetGraph(), "treeTest:graph:directed", dg != 0);
        }
    }
}
