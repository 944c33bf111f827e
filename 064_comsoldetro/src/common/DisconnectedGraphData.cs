/*
 * Keeps working state alongside a graph: a list of disconnected nodes, an integer return code, a
 * separately settable graph reference, and a record per node and per edge. CreateNodeWrapper and
 * CreateEdgeWrapper make those records ReflexiveEdgeState for nodes and MultiEdgeRecord for edges.
 * Each node or edge accessor fetches the record with GetWrapper and casts it to that type. The
 * accessor names differ from the record members they use: marked lives in Directed, selected in
 * Dummy, visited in RemovedAsMultiEdge, reference in CopyEdge or CopyNode, and alternate in
 * OriginalEdge or OriginalNode. Each getter reads back exactly the slot its same-named setter
 * writes.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using com.soldetro.graph;

namespace com.soldetro.common
{
    [global::IKVM.Attributes.SourceFile((string)null)]
    internal class DisconnectedGraphData : GraphAlgorithmData
    {
        /// <summary>
        /// Each edge accessor casts the wrapper to MultiEdgeRecord, the type CreateEdgeWrapper
        /// returns. A wrapper of any other type raises InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeReference(com.soldetro.graph.TSEdge edge, com.soldetro.graph.TSEdge reference)
        {
            ((MultiEdgeRecord)GetWrapper(edge)).CopyEdge = reference;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeMarked(com.soldetro.graph.TSEdge edge, bool marked)
        {
            ((MultiEdgeRecord)GetWrapper(edge)).Directed = marked;
        }
        /// <summary>
        /// Assigns this class's own private graph field, which no constructor sets. Until this is
        /// called, GetGraph2 returns null whatever graph was passed to the base constructor.
        /// </summary>
        internal virtual void SetGraph(com.soldetro.graph.PrinoVan value)
        {
            graph = value;
        }
        /// <summary>
        /// Node accessors cast to ReflexiveEdgeState, the type CreateNodeWrapper returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeReference(com.soldetro.graph.TSNode node, com.soldetro.graph.TSNode reference)
        {
            ((ReflexiveEdgeState)GetWrapper(node)).CopyNode = reference;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeAlternate(com.soldetro.graph.TSEdge edge, com.soldetro.graph.TSEdge alternate)
        {
            ((MultiEdgeRecord)GetWrapper(edge)).OriginalEdge = alternate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeSelected(com.soldetro.graph.TSEdge edge, bool selected)
        {
            ((MultiEdgeRecord)GetWrapper(edge)).Dummy = selected;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeAlternate(com.soldetro.graph.TSNode node, com.soldetro.graph.TSNode alternate)
        {
            ((ReflexiveEdgeState)GetWrapper(node)).OriginalNode = alternate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeVisited(com.soldetro.graph.TSEdge edge, bool visited)
        {
            ((MultiEdgeRecord)GetWrapper(edge)).RemovedAsMultiEdge = visited;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSEdge GetEdgeAlternate(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).OriginalEdge;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsEdgeMarked(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).Directed;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetNodeReference(com.soldetro.graph.TSNode node)
        {
            return ((ReflexiveEdgeState)GetWrapper(node)).CopyNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsEdgeSelected(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).Dummy;
        }
        internal virtual com.soldetro.graph.PrinoVan GetGraph2()
        {
            return graph;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsEdgeVisited(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).RemovedAsMultiEdge;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.util.TSDList GetNodeList(com.soldetro.graph.TSNode node)
        {
            return ((ReflexiveEdgeState)GetWrapper(node)).ReflexiveEdges;
        }
        internal virtual com.soldetro.util.TSDList GetDisconnectedNodes()
        {
            return disconnectedNodes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.util.TSDList GetEdgeList(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).MultiEdgeList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetNodeAlternate(com.soldetro.graph.TSNode node)
        {
            return ((ReflexiveEdgeState)GetWrapper(node)).OriginalNode;
        }
        /// <summary>
        /// Builds data with no graph. InitializeData still runs through the chained constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DisconnectedGraphData() : this((com.soldetro.graph.PrinoVan)null)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetReturnCode(int code)
        {
            // A code of 99 also writes a log line before it is stored. The code is stored in every
            // case.
            if (code == 99)
            {
                TSSystem.println("Internal Error Break pt", 3);
            }
            returnCode = code;
        }
        internal virtual int GetReturnCode()
        {
            return returnCode;
        }
        /// <summary>
        /// InitializeData runs after the base constructor. Once construction ends,
        /// disconnectedNodes is a new empty list and the return code is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal DisconnectedGraphData(com.soldetro.graph.PrinoVan graph) : base(graph)
        {
            this.InitializeData();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeData()
        {
            disconnectedNodes = new TSDList();
            returnCode = 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override NodeBackedObject CreateNodeWrapper(com.soldetro.graph.TSNode node)
        {
            return new ReflexiveEdgeState(node, this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override EdgeHolderBase CreateEdgeWrapper(com.soldetro.graph.TSEdge edge)
        {
            return new MultiEdgeRecord(edge, this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSEdge GetEdgeReference(com.soldetro.graph.TSEdge edge)
        {
            return ((MultiEdgeRecord)GetWrapper(edge)).CopyEdge;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string GetDataName()
        {
            int count;
            // A null list counts as 0 nodes. For 3 nodes and return code 2, the text is a tab,
            // "disconnected node list has 3 nodes", a line end, a tab and "return code = 2".
            if (disconnectedNodes != null)
            {
                count = disconnectedNodes.size();
            }
            else
            {
                count = 0;
            }
            return new java.lang.StringBuilder().append("\tdisconnected node list has ").append(count).append(" nodes").append(TSSystem.eol).append("\treturn code = ").append(returnCode).toString();
        }

        private com.soldetro.util.TSDList disconnectedNodes;
        private com.soldetro.graph.PrinoVan graph;
        private int returnCode;
    }
}
