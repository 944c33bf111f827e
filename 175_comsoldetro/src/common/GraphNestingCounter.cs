/*
 * Counts how many not-yet-seen graphs lie on the nesting paths of edges, counting each graph at
 * most once over the life of the counter. The visited set starts with the collector's owner graph,
 * which ends every upward walk. CountEdgeNesting adds the counts for the source's and target's
 * owner graphs and for each node on the route the collector returns. VisitGraph and VisitGraphs
 * mark graphs and their ancestors as visited, so later counts skip them.
 */
using System.Runtime.CompilerServices;

using TSDEdge = com.soldetro.drawing.TSDEdge;

using TSDGraph = com.soldetro.drawing.TSDGraph;

using TSDNode = com.soldetro.drawing.TSDNode;

using TSNestingManager = com.soldetro.drawing.complexity.TSNestingManager;

namespace com.soldetro.common
{
    public class GraphNestingCounter : java.lang.Object
    {
        private java.util.Set visitedGraphs;

        private EdgeRouteCollector collector;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int CountEdgeNesting(TSDEdge tsde)
        {
            int count = 0;
            count += this.CountNesting((TSDGraph)tsde.getSourceNode().getOwnerGraph());
            count += this.CountNesting((TSDGraph)tsde.getTargetNode().getOwnerGraph());
            java.util.Iterator iterator = this.collector.GetEdgeRoute(tsde).iterator();
            while (iterator.hasNext())
            {
                TSDNode node = (TSDNode)iterator.next();
                // An expanded route node contributes the graph nested inside it; any other node
                // contributes the graph that owns it.
                if (node.isExpanded())
                {
                    count += this.CountNesting(TSNestingManager.getNestedGraph(node));
                    continue;
                }
                count += this.CountNesting((TSDGraph)node.getOwnerGraph());
            }
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void VisitGraph(TSDGraph tsdg)
        {
            this.CountNesting(tsdg);
        }

        /// <summary>
        /// Climbs from the graph to its enclosing graphs until it reaches one already visited,
        /// returning the number of graphs climbed and marking each. For example, with G2 nested in
        /// G1 nested in the visited root graph, the first call gives 2, and a later call for G1
        /// gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CountNesting(TSDGraph tsdg)
        {
            int count = 0;
            if (!this.visitedGraphs.contains(tsdg))
            {
                count = this.CountNesting(TSNestingManager.nestedWithinGraph(tsdg)) + 1;
                this.visitedGraphs.add(tsdg);
            }
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphNestingCounter(EdgeRouteCollector collector)
        {
            this.visitedGraphs = new NodeSet();
            this.collector = collector;
            this.visitedGraphs.add(collector.GetOwnerGraph());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void VisitGraphs(java.util.Collection c)
        {
            java.util.Iterator iterator = c.iterator();
            while (iterator.hasNext())
            {
                this.VisitGraph((TSDGraph)iterator.next());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int CountEdgesNesting(java.util.Collection c)
        {
            int count = 0;
            java.util.Iterator iterator = c.iterator();
            while (iterator.hasNext())
            {
                TSDEdge tsde = (TSDEdge)iterator.next();
                count += this.CountEdgeNesting(tsde);
            }
            return count;
        }

        public virtual java.util.Set GetVisitedGraphs()
        {
            return this.visitedGraphs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsVisited(TSDGraph tsdg)
        {
            return this.visitedGraphs.contains(tsdg);
        }
    }
}
