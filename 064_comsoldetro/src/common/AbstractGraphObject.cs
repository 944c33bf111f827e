/*
 * Provides a base for graph algorithm data objects in which every optional attribute is off by
 * default: directed and undirected flags, start, finish, target, source and sink nodes, level,
 * node-disjoint flag, desired flow, and per-node and per-edge values, capacities and flags. Each
 * Has method returns false. The matching accessors either log a line through TSSystem.println and
 * return 0, false or null, or ignore the call without logging, or, for edge flags, throw
 * TSServiceException. A subclass turns an attribute on by overriding its Has method together with
 * its getter and setter. CopyAttributesFrom then copies, between two objects on the same graph,
 * exactly the attributes that both sides turn on.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.service;

namespace com.soldetro.common
{
    /// <summary>
    /// Abstract with an internal constructor, so only subclasses in this assembly create instances.
    /// Any attribute a subclass does not override answers through the defaults below.
    /// </summary>
    [global::IKVM.Attributes.SourceFile((string)null)]
    public abstract class AbstractGraphObject : GraphAlgorithmData
    {
        /// <summary>
        /// Edge and node values default without a log line. Reads give 0 and writes are discarded.
        /// The capacity accessors, by contrast, log before returning 0.
        /// </summary>
        internal virtual int GetEdgeValue(com.soldetro.graph.TSEdge edge)
        {
            return 0;
        }
        internal virtual void SetEdgeValue(com.soldetro.graph.TSEdge edge, int value)
        {
        }
        internal virtual void SetNodeValue(com.soldetro.graph.TSNode node, int value)
        {
        }
        /// <summary>
        /// Logs instead of throwing, so a caller that sets a start node on an object without one
        /// carries on and the node is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetStartNode(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a start node.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetFinishNode(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a finish node.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsUndirected()
        {
            TSSystem.println("object does not have an undirected field.", 3);
            return false;
        }
        /// <summary>
        /// Unlike the other defaults this throws. CopyAttributesFrom only reaches it when both
        /// objects override HasEdgeFlag to return true, so a subclass doing that must also override
        /// GetEdgeFlag and SetEdgeFlag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool GetEdgeFlag(com.soldetro.graph.TSEdge edge)
        {
            string message = "This method should never be called";
            throw new TSServiceException(message);
        }
        /// <summary>
        /// Returns null after logging, so callers must check for null when the object may not
        /// support a start node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetStartNode()
        {
            TSSystem.println("object does not have a start node.", 3);
            return null;
        }
        internal virtual int GetNodeValue(com.soldetro.graph.TSNode node)
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetFinishNode()
        {
            TSSystem.println("object does not have a finish node.", 3);
            return null;
        }
        /// <summary>
        /// An unsupported capacity reads as 0 for any edge, which looks the same as a real zero
        /// capacity. HasEdgeCapacity tells the two apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int GetEdgeCapacity(com.soldetro.graph.TSEdge edge)
        {
            TSSystem.println("object does not have a capacity field.", 3);
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int GetNodeCapacity(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a capacity field.", 3);
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetSourceNode()
        {
            TSSystem.println("object does not have a source node.", 3);
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetSinkNode()
        {
            TSSystem.println("object does not have a sink node.", 3);
            return null;
        }
        /// <summary>
        /// Reads each attribute from other and writes it to this object, but only where both
        /// objects' Has method returns true. Because of those Has checks, the logging and throwing
        /// defaults are never triggered by this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CopyAttributesFrom(AbstractGraphObject other)
        {
            PrinoVan graph = this.GetGraph();
            // Compares the two graphs with ==. When they differ, nothing is copied at all, so a
            // copy between objects on different graphs silently does nothing.
            if (graph == other.GetGraph())
            {
                if (this.HasDirected() && other.HasDirected())
                {
                    this.SetDirected(other.IsDirected());
                }
                if (this.HasUndirected() && other.HasUndirected())
                {
                    this.SetUndirected(other.IsUndirected());
                }
                // Node attributes are copied as the same node object, which also belongs to this
                // object's graph because both graphs were equal.
                if (this.HasStartNode() && other.HasStartNode())
                {
                    this.SetStartNode(other.GetStartNode());
                }
                if (this.HasFinishNode() && other.HasFinishNode())
                {
                    this.SetFinishNode(other.GetFinishNode());
                }
                if (this.HasTargetNode() && other.HasTargetNode())
                {
                    this.SetTargetNode(other.GetTargetNode());
                }
                if (this.HasSourceNode() && other.HasSourceNode())
                {
                    this.SetSourceNode(other.GetSourceNode());
                }
                if (this.HasSinkNode() && other.HasSinkNode())
                {
                    this.SetSinkNode(other.GetSinkNode());
                }
                if (this.HasLevel() && other.HasLevel())
                {
                    this.SetLevel(other.GetLevel());
                }
                if (this.HasNodeDisjointPaths() && other.HasNodeDisjointPaths())
                {
                    this.SetNodeDisjointPaths(other.IsNodeDisjointPaths());
                }
                if (this.HasDesiredFlow() && other.HasDesiredFlow())
                {
                    this.SetDesiredFlow(other.GetDesiredFlow());
                }
                // Walks every node of the shared graph. For example, with nodes a and b where
                // other holds 5 and 7, this object ends with a = 5 and b = 7.
                if (this.HasNodeValue() && other.HasNodeValue())
                {
                    java.util.Iterator nodeIterator = graph.nodes().iterator();
                    while (nodeIterator.hasNext())
                    {
                        com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
                        this.SetNodeValue(node, other.GetNodeValue(node));
                    }
                }
                // Edge values, capacities and flags follow the same pattern over graph.edges(),
                // each in its own pass after the node passes.
                if (this.HasEdgeValue() && other.HasEdgeValue())
                {
                    java.util.Iterator edgeIterator = graph.edges().iterator();
                    while (edgeIterator.hasNext())
                    {
                        com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
                        this.SetEdgeValue(edge, other.GetEdgeValue(edge));
                    }
                }
                if (this.HasNodeCapacity() && other.HasNodeCapacity())
                {
                    java.util.Iterator nodeIterator = graph.nodes().iterator();
                    while (nodeIterator.hasNext())
                    {
                        com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
                        this.SetNodeCapacity(node, other.GetNodeCapacity(node));
                    }
                }
                if (this.HasEdgeCapacity() && other.HasEdgeCapacity())
                {
                    java.util.Iterator edgeIterator = graph.edges().iterator();
                    while (edgeIterator.hasNext())
                    {
                        com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
                        this.SetEdgeCapacity(edge, other.GetEdgeCapacity(edge));
                    }
                }
                if (this.HasEdgeFlag() && other.HasEdgeFlag())
                {
                    java.util.Iterator edgeIterator = graph.edges().iterator();
                    while (edgeIterator.hasNext())
                    {
                        com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
                        this.SetEdgeFlag(edge, other.GetEdgeFlag(edge));
                    }
                }
            }
        }
        /// <summary>
        /// Throws like GetEdgeFlag, so an edge flag can only be stored by a subclass that overrides
        /// this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeFlag(com.soldetro.graph.TSEdge edge, bool flag)
        {
            string message = "This method should never be called";
            throw new TSServiceException(message);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetUndirected(bool undirected)
        {
            TSSystem.println("object does not have an undirected field.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetLevel(int level)
        {
            TSSystem.println("object does not have a level field.", 3);
        }
        /// <summary>
        /// An unsupported level reads as 0 after a log line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int GetLevel()
        {
            TSSystem.println("object does not have a level field.", 3);
            return 0;
        }
        internal virtual bool HasDesiredFlow()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int GetDesiredFlow()
        {
            TSSystem.println("object does not have a desired flow field.", 3);
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeCapacity(com.soldetro.graph.TSEdge edge, int capacity)
        {
            TSSystem.println("object does not have a capacity field.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetSourceNode(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a source node.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeCapacity(com.soldetro.graph.TSNode node, int capacity)
        {
            TSSystem.println("object does not have a capacity field.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetTargetNode(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a target node.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetDirected(bool directed)
        {
            TSSystem.println("object does not have a directed field.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetDesiredFlow(int flow)
        {
            TSSystem.println("object does not have a desired flow field.", 3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetNodeDisjointPaths(bool nodeDisjoint)
        {
            TSSystem.println("object does not have a node disjoint paths field.", 3);
        }
        internal virtual bool HasEdgeFlag()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetSinkNode(com.soldetro.graph.TSNode node)
        {
            TSSystem.println("object does not have a sink node.", 3);
        }
        internal virtual bool HasUndirected()
        {
            return false;
        }
        internal virtual bool HasStartNode()
        {
            return false;
        }
        internal virtual bool HasFinishNode()
        {
            return false;
        }
        internal virtual bool HasEdgeValue()
        {
            return false;
        }
        internal virtual bool HasTargetNode()
        {
            return false;
        }
        internal virtual bool HasNodeValue()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.soldetro.graph.TSNode GetTargetNode()
        {
            TSSystem.println("object does not have a target node.", 3);
            return null;
        }
        internal virtual bool HasSourceNode()
        {
            return false;
        }
        internal virtual bool HasNodeCapacity()
        {
            return false;
        }
        internal virtual bool HasEdgeCapacity()
        {
            return false;
        }
        internal virtual bool HasSinkNode()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsNodeDisjointPaths()
        {
            TSSystem.println("object does not have a node disjoint paths field.", 3);
            return false;
        }
        internal virtual bool HasLevel()
        {
            return false;
        }
        internal virtual bool HasNodeDisjointPaths()
        {
            return false;
        }
        internal virtual bool HasDirected()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsDirected()
        {
            TSSystem.println("object does not have a directed field.", 3);
            return false;
        }
        /// <summary>
        /// The graph goes straight to the GraphAlgorithmData constructor. This class keeps no graph
        /// field of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AbstractGraphObject(com.soldetro.graph.PrinoVan graph) : base(graph)
        {
        }
        protected internal override string GetDataName()
        {
            return "";
        }
    }
}
