/*
 * Holds the state of one disjoint-path run: the source and sink, the flow network, the flow state,
 * and two per-node links stored in node wrappers. CreateNodeWrapper makes each wrapper a
 * DisjointPathsInfo, which the casts in the link accessors rely on. The partner link maps a
 * split-graph in-node back to its original node, and the linked link maps an original node to its
 * in-node. Each getter returns only what its setter stored, so flowGraph and flowState are unset
 * until SetFlowGraph and SetFlowState are called.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    internal class FlowContext : com.soldetro.common.DisconnectedGraphData
    {
        internal FlowContext()
        {
        }

        internal virtual void SetFlowGraph(com.soldetro.common.LabelledNetwork network)
        {
            flowGraph = network;
        }

        internal virtual void SetFlowState(com.soldetro.common.FlowState state)
        {
            flowState = state;
        }

        /// <summary>
        /// Stores the partner in the wrapper's Node field. GetPartnerNode reads it back, and nodes
        /// that were never set keep whatever the wrapper started with.
        /// </summary>
        internal virtual void SetPartnerNode(global::com.soldetro.graph.TSNode node, global::com.soldetro.graph.TSNode partner)
        {
            com.soldetro.common.GraphOwnedObject wrapper = ((com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            ((com.soldetro.common.DisjointPathsInfo)wrapper).Node = partner;
        }

        internal virtual global::com.soldetro.graph.TSNode SourceNode()
        {
            return sourceNode;
        }

        internal virtual void SetSourceNode(global::com.soldetro.graph.TSNode node)
        {
            sourceNode = node;
        }

        /// <summary>
        /// Stores the linked node in the wrapper's CopyNode2 field, which GetLinkedNode reads. It
        /// is a separate field from the partner, so both links can be set on wrappers at the same
        /// time.
        /// </summary>
        internal virtual void SetLinkedNode(global::com.soldetro.graph.TSNode node, global::com.soldetro.graph.TSNode linked)
        {
            com.soldetro.common.GraphOwnedObject wrapper = ((com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            ((com.soldetro.common.DisjointPathsInfo)wrapper).CopyNode2 = linked;
        }

        internal virtual void SetSinkNode(global::com.soldetro.graph.TSNode node)
        {
            sinkNode = node;
        }

        internal virtual global::com.soldetro.graph.TSNode SinkNode()
        {
            return sinkNode;
        }

        /// <summary>
        /// In the split graph, an in-node gives its original node. Out-nodes were never given a
        /// partner.
        /// </summary>
        internal virtual global::com.soldetro.graph.TSNode GetPartnerNode(global::com.soldetro.graph.TSNode node)
        {
            com.soldetro.common.GraphOwnedObject wrapper = ((com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            global::com.soldetro.graph.TSNode partner = ((com.soldetro.common.DisjointPathsInfo)wrapper).Node;
            return partner;
        }

        internal virtual com.soldetro.common.LabelledNetwork FlowGraph()
        {
            return flowGraph;
        }

        internal virtual global::com.soldetro.graph.TSNode GetLinkedNode(global::com.soldetro.graph.TSNode node)
        {
            com.soldetro.common.GraphOwnedObject wrapper = ((com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            global::com.soldetro.graph.TSNode linked = ((com.soldetro.common.DisjointPathsInfo)wrapper).CopyNode2;
            return linked;
        }

        internal virtual com.soldetro.common.FlowState FlowState()
        {
            return flowState;
        }

        /// <summary>
        /// Using DisjointPathsInfo wrappers is what lets the partner and linked casts succeed for
        /// any node this context wraps.
        /// </summary>
        internal override NodeBackedObject CreateNodeWrapper(com.soldetro.graph.TSNode node)
        {
            return new com.soldetro.common.DisjointPathsInfo(node, this);
        }

        /// <summary>
        /// The source and sink are the ones Setup resolved through GetNodeReference; in
        /// node-disjoint mode the network gets different endpoints of its own.
        /// </summary>
        private global::com.soldetro.graph.TSNode sourceNode;
        private global::com.soldetro.graph.TSNode sinkNode;
        private com.soldetro.common.LabelledNetwork flowGraph;
        private com.soldetro.common.FlowState flowState;
    }
}
