/*
 * Backs the EdgeConnectorBuilder hooks with per-graph LayoutSettings2 data: each call asks the
 * owner's context for the settings of the graph holding the edge or connector, then reads or
 * changes them there. Source and target sides come from the edge weight and edge cost values. A
 * connector counts as valid when it is in that graph's FixedNodes collection.
 */
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
    internal class RoutingHooks : EdgeConnectorBuilder
    {
        internal NestedGraphLayout2 owner;

        internal RoutingHooks(NestedGraphLayout2 owner)
        {
            this.owner = owner;
        }

        protected internal override int GetSourceSide(TSDEdge edge)
        {
            LayoutSettings2 settings = NestedGraphLayout2.GetContext(owner).GetGraphData((TSDGraph)edge.getTransformGraph());
            return settings.GetEdgeWeight(edge);
        }

        protected internal override int GetTargetSide(TSDEdge edge)
        {
            LayoutSettings2 settings = NestedGraphLayout2.GetContext(owner).GetGraphData((TSDGraph)edge.getTransformGraph());
            return settings.GetEdgeCost(edge);
        }

        protected internal override bool IsConnectorValid(TSConnector connector)
        {
            return NestedGraphLayout2.GetContext(owner).GetGraphData((TSDGraph)connector.getTransformGraph()).FixedNodes().contains(connector);
        }

        /// <summary>
        /// When remove is true the connectors are taken out of FixedNodes, and when it is false
        /// they are added, always on the graph passed in.
        /// </summary>
        protected internal override void ApplyConnectors(bool remove, List connectors, TSDGraph graph)
        {
            if (remove)
            {
                NestedGraphLayout2.GetContext(owner).GetGraphData(graph).FixedNodes().removeAll(connectors);
            }
            else
            {
                NestedGraphLayout2.GetContext(owner).GetGraphData(graph).FixedNodes().addAll(connectors);
            }
        }
    }
}
