/*
 * Keeps layout labels for one graph in hash maps keyed by the node or edge object, next to a node
 * list and an edge list that callers fill and read directly. Values are written only through the
 * internal setters and read through public getters. An integer label that was never set reads as
 * 0, and a missing parent reads as null. Clear empties every map and the edge list and then runs
 * the base Clear, but it keeps the nodes. Clear2 also empties the node list, but it leaves out the
 * base Clear.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{

    /// <summary>
    /// Per-graph labels: node list, edge list, and node index, order, parent and edge weight maps.
    /// </summary>
    public class GraphLabelMap : DescribedBase
    {
        /// <summary>
        /// Created empty by the constructor. GetNodeList returns this same object, so anything
        /// callers add or remove shows up here.
        /// </summary>
        private global::com.soldetro.util.TSDList nodeList;

        private global::java.util.List edgeList;

        private global::java.util.Map nodeIndexes;

        private global::java.util.Map nodeOrders;

        private global::java.util.Map edgeWeights;

        private global::java.util.Map nodeParents;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeWeight(global::com.soldetro.graph.TSEdge i, int j)
        {
    // A later call for the same edge replaces the earlier weight. The int is boxed as a
    // java.lang.Integer, which the getter unboxes again.
    edgeWeights.put((object)i, new global::java.lang.Integer(j));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeIndex(global::com.soldetro.graph.TSNode i, int j)
        {
    nodeIndexes.put((object)i, new global::java.lang.Integer(j));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeParent(global::com.soldetro.graph.TSNode i, global::com.soldetro.graph.TSNode j)
        {
    nodeParents.put((object)i, (object)j);
        }

        /// <summary>
        /// Unlike Clear, this also empties the node list and does not call the base Clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Clear2()
        {
    nodeList.clear();
    edgeList.clear();
    nodeOrders.clear();
    edgeWeights.clear();
    nodeIndexes.clear();
    nodeParents.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeWeight(global::com.soldetro.graph.TSEdge tse)
        {
    // An edge with no weight set reads as 0, the same as one set to 0.
    global::java.lang.Integer integer = (global::java.lang.Integer)edgeWeights.get(tse);
    if (integer != null)
    {
        return integer.intValue();
    }

    return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex(global::com.soldetro.graph.TSNode tsn)
        {
    // As with edge weights, a node that never got an index reads as 0. A caller can't tell it
    // apart from a node set to index 0.
    global::java.lang.Integer integer = (global::java.lang.Integer)nodeIndexes.get(tsn);
    if (integer != null)
    {
        return integer.intValue();
    }

    return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeOrder(global::com.soldetro.graph.TSNode i, int j)
        {
    nodeOrders.put((object)i, new global::java.lang.Integer(j));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeOrder(global::com.soldetro.graph.TSNode tsn)
        {
    global::java.lang.Integer integer = (global::java.lang.Integer)nodeOrders.get(tsn);
    if (integer != null)
    {
        return integer.intValue();
    }

    return 0;
        }

        public virtual global::java.util.List GetNodeList()
        {
    return nodeList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::com.soldetro.graph.TSNode GetNodeParent(global::com.soldetro.graph.TSNode tsn)
        {
    // Returns null for a node that has no parent set, unlike the integer getters, which fall back
    // to 0.
    return (global::com.soldetro.graph.TSNode)nodeParents.get(tsn);
        }

        public virtual global::java.util.List GetEdgeList()
        {
    return edgeList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphLabelMap(int nodeCount, int edgeCount)
        {
nodeList = new global::com.soldetro.util.TSDList();
edgeList = new global::com.soldetro.util.TSArrayList(nodeCount);
// The node maps are sized from nodeCount, and the edge weight map is sized from edgeCount.
nodeIndexes = new global::com.soldetro.util.TSHashMap(nodeCount);
nodeOrders = new global::com.soldetro.util.TSHashMap(nodeCount);
edgeWeights = new global::com.soldetro.util.TSHashMap(edgeCount);
// Each node has at most one parent, so the parent map is sized like the other node maps.
nodeParents = new global::com.soldetro.util.TSHashMap(nodeCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.Obsolete()]
        public GraphLabelMap()
            : this(16, 16)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            // Leaves the node list in place; use Clear2 to empty it as well.
            edgeList.clear();
    nodeOrders.clear();
    edgeWeights.clear();
    nodeIndexes.clear();
    nodeParents.clear();
    // Runs after this class's own collections are emptied. Whatever state the base Clear resets is
    // left as it was by Clear2.
    base.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string GetDataName()
        {
            int nodeCount;

    // Reports 0 nodes when there is no node list.
    if (nodeList != null)
    {
        nodeCount = nodeList.size();
    }
    else
    {
        nodeCount = 0;
    }

    // The text starts with a tab. For example, a list of 3 nodes gives "\tnode list has 3 nodes".
    return new java.lang.StringBuilder().append("\tnode list has ").append(nodeCount).append(" nodes").toString();
        }
    }
}
