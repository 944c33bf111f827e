using java.util;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
    /// <summary>
    /// Collects the edges of a graph and its nested graphs together with
    /// their routes and the connectors taking part in routing.
    /// </summary>
    public class EdgeRouteCollector
    {
        /// <summary>
        /// Null until an owner graph is set. CollectEdges walks this graph, so it must be set
        /// before that call.
        /// </summary>
        public TSDGraph OwnerGraph;

        private Set connectorSet;

        private Map connectorMap;

        private GraphNestingCounter nestingCounter;

        private Set pendingEdges;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EdgeRouteCollector()
        {
            this.connectorSet = new NodeSet();
            this.connectorMap = new TSHashMap();
            this.OwnerGraph = null;
            this.pendingEdges = new NodeSet();
            // The counter receives this collector, and its visited graphs decide which nested
            // graphs count as tracked.
            this.nestingCounter = new GraphNestingCounter(this);
        }

        /// <summary>
        /// Adds the given connector to this collector.
        /// 
        /// @param tsc the connector to add
        /// </summary>
        public virtual void AddConnector(TSConnector tsc)
        {
            connectorSet.add(tsc);
        }

        /// <summary>
        /// Records the route of the given edge.
        /// 
        /// @param tsde the edge whose route is recorded
        /// @param dummyPath the route of the edge
        /// </summary>
        public virtual void SetEdgeRoute(TSDEdge tsde, List dummyPath)
        {
            // Setting a route again for the same edge replaces the earlier one.
            this.connectorMap.put(tsde, dummyPath);
        }

        /// <summary>
        /// Sets the graph whose edges are collected.
        /// 
        /// @param tsdg the graph
        /// </summary>
        public virtual void SetOwnerGraph(TSDGraph tsdg)
        {
            OwnerGraph = tsdg;
        }

        /// <summary>
        /// Gets the recorded route of the given edge.
        /// 
        /// @param tsde the edge to retrieve the route for
        /// @return the route of the edge, or an empty list if none was recorded
        /// </summary>
        public virtual List GetEdgeRoute(TSDEdge tsde)
        {
            List list = (List)this.connectorMap.get(tsde);
            if (list == null)
            {
                // The shared empty list is immutable, so callers must not add to the returned
                // list.
                list = java.util.Collections.EMPTY_LIST;
            }
            return list;
        }

        /// <summary>
        /// Adds the given connectors to this collector.
        /// 
        /// @param c the connectors to add
        /// </summary>
        public virtual void AddConnectors(Collection c)
        {
            Iterator iterator = c.iterator();
            while (iterator.hasNext())
            {
                this.AddConnector((TSConnector)iterator.next());
            }
        }

        /// <summary>
        /// Gets the connectors added to this collector.
        /// 
        /// @return the set of connectors
        /// </summary>
        public virtual Set GetConnectors()
        {
            // The live set is returned, so changes made by callers affect this collector.
            return connectorSet;
        }

        /// <summary>
        /// Indicates whether the given connector was added to this collector.
        /// 
        /// @param tsc the connector to check
        /// @return true if the connector was added; false otherwise
        /// </summary>
        public virtual bool ContainsConnector(TSConnector tsc)
        {
            return connectorSet.contains(tsc);
        }

        /// <summary>
        /// Gets the graph whose edges are collected.
        /// 
        /// @return the graph
        /// </summary>
        public virtual TSDGraph GetOwnerGraph()
        {
            return OwnerGraph;
        }

        /// <summary>
        /// Returns whether the specified graph object is tracked by this
        /// collector. Connectors and drawing nodes always count as tracked.
        /// </summary>
        /// <param name="tsgo">            the graph object to check
        /// </param>
        /// <returns> true if the graph object is tracked; false otherwise
        /// </returns>
        public virtual bool IsTrackedObject(PrinoVanObject tsgo)
        {
            // Visited graphs and pending edges count as tracked. Connectors and drawing nodes
            // count as tracked even when neither set holds them.
            bool tracked = this.nestingCounter.GetVisitedGraphs().contains(tsgo) || this.pendingEdges.contains(tsgo);
            if (!tracked)
            {
                if (tsgo is TSConnector || tsgo is TSDNode)
                {
                    tracked = true;
                }
            }
            return tracked;
        }

        /// <summary>
        /// Collects the routed edges owned by the given graph and by the
        /// tracked graphs nested within it.
        /// 
        /// @param edgeList the list to collect the edges into
        /// @param graph the graph to collect the edges from
        /// </summary>
        private void CollectEdgesInto(List edgeList, TSDGraph graph)
        {
            Iterator iterator = graph.edges().iterator();
            while (iterator.hasNext())
            {
                TSDEdge tsde = (TSDEdge)iterator.next();
                if (this.IsRoutedEdge(tsde))
                {
                    edgeList.add(tsde);
                }
            }
            // Intergraph edges owned by the graph are collected in addition to its ordinary edges.
            iterator = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph).iterator();
            while (iterator.hasNext())
            {
                TSDEdge tsde2 = (TSDEdge)iterator.next();
                if (this.IsRoutedEdge(tsde2))
                {
                    edgeList.add(tsde2);
                }
            }
            iterator = TSNestingManager.getNestedGraphsWithin(graph).iterator();
            while (iterator.hasNext())
            {
                TSDGraph tsDGraph = (TSDGraph)iterator.next();
                // Only tracked nested graphs are entered, so an untracked graph hides every graph
                // nested within it.
                if (this.IsTrackedObject(tsDGraph))
                {
                    this.CollectEdgesInto(edgeList, tsDGraph);
                }
            }
        }

        /// <summary>
        /// Returns whether a route can be built for the specified edge.
        /// </summary>
        /// <param name="tsde">            the edge to check
        /// </param>
        /// <returns> true if the edge has a route
        /// </returns>
        public virtual bool IsRoutedEdge(TSDEdge tsde)
        {
            // Building a route just to test for one repeats that work on every call.
            return GraphRouteBuilder.ComputeRoute(tsde, this) != null;
        }

        /// <summary>
        /// Adds the given edge to the set of pending edges.
        /// </summary>
        /// <param name="tsde">            the edge to add
        /// </param>
        public virtual void AddPendingEdge(TSDEdge tsde)
        {
            this.pendingEdges.add(tsde);
        }

        /// <summary>
        /// Tracks the given graph.
        /// 
        /// @param tsdg the graph to track
        /// </summary>
        public virtual void TrackGraph(TSDGraph tsdg)
        {
            nestingCounter.VisitGraph(tsdg);
        }

        /// <summary>
        /// Tracks the graphs the given edge passes through.
        /// 
        /// @param tsde the edge to track
        /// </summary>
        public virtual void TrackEdge(TSDEdge tsde)
        {
            nestingCounter.CountEdgeNesting(tsde);
        }

        /// <summary>
        /// Clears the pending edges and collects the routed edges of the owner
        /// graph and its tracked nested graphs.
        /// 
        /// @return the collected edges
        /// </summary>
        public virtual List CollectEdges()
        {
            TSArrayList tsArrayList = new TSArrayList();
            // The pending edges are emptied before collecting, so during collection they no longer
            // count as tracked objects.
            this.pendingEdges.clear();
            this.CollectEdgesInto(tsArrayList, this.OwnerGraph);
            return tsArrayList;
        }

        /// <summary>
        /// Collects the routed edges of the given graph and its tracked nested
        /// graphs.
        /// 
        /// @param tsdg the graph to collect the edges from
        /// @return the collected edges
        /// </summary> 
        public virtual List CollectEdgesOf(TSDGraph tsdg)
        {
            TSArrayList tsArrayList = new TSArrayList();
            this.CollectEdgesInto(tsArrayList, tsdg);
            return tsArrayList;
        }
    }
}
