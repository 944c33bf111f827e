/*
 * Lets a NodeGroupReducer key each node by the value the owning ConstraintSolver2's options give
 * it, read through GetGraphInfo; AddGroup uses the same value as the node's rank.
 */
using com.soldetro.graph;
namespace com.soldetro.common
{
    internal class NodeRankAdapter : NodeGroupReducer
    {
        internal ConstraintSolver2 solver;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NodeRankAdapter(ConstraintSolver2 solver)
        {
            this.solver = solver;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int ComputeNodeKey(TSNode node)
        {
            return ConstraintSolver2.GetGraphInfo(solver).GetValue(node);
        }
    }
}
