/*
 * Per-edge record that adds an integer capacity to the base MultiEdgeRecord state and reports that
 * capacity in the owner description.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    internal class CapacitatedEdgeState : MultiEdgeRecord
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CapacitatedEdgeState(global::com.soldetro.graph.TSEdge g, GraphAlgorithmData n)
            : base(g, n)
        {
InitializeState();
        }

        /// <summary>
        /// Never set in this class, so it stays 0 until code elsewhere assigns it.
        /// </summary>
        internal int capacity;

        private void InitializeState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string DescribeOwner()
        {
            // Appends the capacity on its own tab-indented line after the base description,
            // separated by the platform end-of-line string.
            return new java.lang.StringBuilder().append(base.DescribeOwner()).append(global::com.soldetro.util.TSSystem.eol).append("\tcapacity = ").append(capacity).toString();
        }
    }
}
