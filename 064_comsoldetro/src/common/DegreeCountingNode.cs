/*
 * Per-node state that adds in-degree and out-degree counters, both zeroed on creation, to the base
 * node state and to its description text.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    internal class DegreeCountingNode : ReflexiveEdgeState
    {
        internal int inDegree;

        internal int outDegree;

        internal DegreeCountingNode(TSNode node, DisconnectedGraphData data) : base(node, data)
        {
            ResetDegrees();
        }

        private void ResetDegrees()
        {
            inDegree = 0;
            outDegree = 0;
        }

        internal override string DescribeOwner()
        {
            return base.DescribeOwner() + TSSystem.eol + "\tindegree = " + inDegree + TSSystem.eol + "\toutdegree = " + outDegree;
        }
    }
}
