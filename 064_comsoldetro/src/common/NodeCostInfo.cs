/*
 * Adds a per-node integer cost to the graph node counter info. The cost starts at zero and appears
 * in the node's text description.
 */
using com.soldetro.graph;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    internal class NodeCostInfo : CounterNodeInfo
    {
        internal int CurrentCost;

        private void Reset()
        {
            CurrentCost = 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NodeCostInfo(global::com.soldetro.graph.TSNode node, DisconnectedGraphData data) : base(node, data)
        {
            // Makes sure a new instance reports a cost of zero.
            Reset();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string DescribeOwner()
        {
            // Appends the cost after the base description, on its own tab-indented line separated
            // by TSSystem.eol.
            return new java.lang.StringBuilder().append(base.DescribeOwner()).append(com.soldetro.util.TSSystem.eol).append("\tcurrentCost = ").append(CurrentCost).toString();
        }
    }
}
