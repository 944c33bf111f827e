/*
 * Keeps layout side data for a graph's nodes and edges in two hash maps. Each node maps to a
 * LayoutNodeState holding its parent (TargetNode), partner (SourceNode) and weight, and each edge
 * maps to an EdgeHolder holding its mate edge. Records are created lazily, so any get or set on an
 * unseen node or edge first inserts an empty record. Initialize must run before any accessor,
 * since both maps stay null until then. RemoveGraphEntries drops the records for one graph's
 * elements, while ReleaseResources empties both maps.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    internal class ElementDataMap : DisconnectedGraphData
    {
        /// <summary>
        /// Maps each TSNode to its LayoutNodeState; null until Initialize runs.
        /// </summary>
        private java.util.Map nodeStates;

        /// <summary>
        /// Maps each TSEdge to its EdgeHolder; null until Initialize runs.
        /// </summary>
        private java.util.Map edgeHolders;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ElementDataMap()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetParent(TSNode node, TSNode parent)
        {
            GetNodeState(node).TargetNode = parent;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual TSNode GetParent(TSNode node)
        {
            // Reading also inserts a record, so querying an unknown node returns whatever a new
            // LayoutNodeState holds and leaves an entry behind.
            LayoutNodeState state = this.GetNodeState(node);
            return state.TargetNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetEdgeMate(TSEdge edge, TSEdge mate)
        {
            this.GetEdgeHolder(edge).Edge = mate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetPartner(TSNode node, TSNode partner)
        {
            GetNodeState(node).SourceNode = partner;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual TSEdge GetEdgeMate(TSEdge edge)
        {
            return this.GetEdgeHolder(edge).Edge;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual TSNode GetPartner(TSNode node)
        {
            LayoutNodeState state = this.GetNodeState(node);
            return state.SourceNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetWeight(TSNode node, double weight)
        {
            GetNodeState(node).Weight = weight;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void RemoveGraphEntries(PrinoVan graph)
        {
            // Only entries keyed by this graph's current nodes and edges are removed; entries for
            // elements of other graphs stay.
            java.util.Iterator iterator = graph.nodes().iterator();
            while (iterator.hasNext())
            {
                this.nodeStates.remove((TSNode)iterator.next());
            }
            iterator = graph.edges().iterator();
            while (iterator.hasNext())
            {
                this.edgeHolders.remove((TSEdge)iterator.next());
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual double GetWeight(TSNode node)
        {
            return GetNodeState(node).Weight;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EdgeHolder GetEdgeHolder(TSEdge edge)
        {
            EdgeHolder holder = (EdgeHolder)this.edgeHolders.get(edge);
            // For an unseen edge a new empty holder is stored and returned, so callers never get
            // null here.
            if (holder == null)
            {
                holder = new EdgeHolder();
                this.edgeHolders.put(edge, holder);
            }
            return holder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LayoutNodeState GetNodeState(TSNode node)
        {
            LayoutNodeState state = (LayoutNodeState)this.nodeStates.get(node);
            if (state == null)
            {
                state = new LayoutNodeState();
                this.nodeStates.put(node, state);
            }
            return state;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Initialize(PrinoVan graph)
        {
            // With a graph, both maps are replaced by new ones sized to its node and edge counts,
            // discarding earlier records; with null, existing maps are kept and only missing ones
            // are created.
            if (graph != null)
            {
                this.nodeStates = new TSHashMap(graph.numberOfNodes());
                this.edgeHolders = new TSHashMap(graph.numberOfEdges());
            }
            else
            {
                if (this.nodeStates == null)
                {
                    this.nodeStates = new TSHashMap();
                }
                if (this.edgeHolders == null)
                {
                    this.edgeHolders = new TSHashMap();
                }
            }
            // Runs after the maps are set up, so they already exist when base.Initialize executes.
            base.Initialize(graph);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override java.util.Map CreateMap()
        {
            java.util.Map result;
            if (this.GetGraph() != null)
            {
                // Capacity is two per node plus four per edge: 10 nodes and 5 edges give 10*2 +
                // 5*4 = 40.
                result = new TSHashMap(this.GetGraph().numberOfNodes() * 2 + this.GetGraph().numberOfEdges() * 4);
            }
            else
            {
                result = new TSHashMap();
            }
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void ReleaseResources()
        {
            // The null checks let this run even when Initialize never did.
            if (this.nodeStates != null)
            {
                this.nodeStates.clear();
            }
            if (this.edgeHolders != null)
            {
                this.edgeHolders.clear();
            }
            base.ReleaseResources();
        }
    }
}
