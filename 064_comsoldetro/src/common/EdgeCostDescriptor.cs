/*
 * Extends an edge record with an integer cost that starts at zero and is added to the record's
 * text description.
 */
using System.Diagnostics.CodeAnalysis;

namespace com.soldetro.common
{
    using TSSystem = com.soldetro.util.TSSystem;
    using TSEdge = com.soldetro.graph.TSEdge;
    using _StringBuilder = java.lang.StringBuilder;

    internal class EdgeCostDescriptor : TraversableEdgeRecord
    {
        internal int Cost;

        private void ResetCost()
        {
            Cost = 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EdgeCostDescriptor(TSEdge edge, DisconnectedGraphData data)
            : base(edge, data)
        {
            ResetCost();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string DescribeOwner()
        {
            string description = base.DescribeOwner();
            // The capacity covers the base text, the line ending, the fixed label and a few
            // digits. It is only a starting size, because the builder grows if the cost needs more
            // room.
            _StringBuilder builder = new _StringBuilder(description.Length + TSSystem.eol.Length + 16);
            builder.append(description);
            builder.append(TSSystem.eol);
            // Example: a cost of 42 gives the base text, a line break, then a tab and "cost = 42".
            builder.append("\tcost = ");
            builder.append(Cost);
            return builder.toString();
        }
    }
}
