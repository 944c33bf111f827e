/*
 * Temporarily detaches unused connectors from the nodes of the routed graphs and later puts them
 * back. CollectDanglingConnectors picks connectors that have no edges, no labels and no selectable
 * role, but keeps any used by an intergraph edge. It removes the rest through RemoveConnector,
 * which records each owner. ReinsertConnectors then inserts each one back into its recorded owner,
 * so it must follow a collect call.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	
	public class DanglingConnectorTracker : global::java.lang.Object
	{
		/// <summary>Initializes a new instance of the <see cref="DanglingConnectorTracker"/> class.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DanglingConnectorTracker()
		{
			// Removed connectors are kept in removal order, and the map links each one to its
			// former owner.
			this.removedConnectors = new global::com.soldetro.common.NodeList();
			this.originalOwners = new global::java.util.HashMap();
		}
		
		/// <summary>Inserts the removed connectors back into their owner nodes.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ReinsertConnectors()
		{
			global::java.util.Iterator iterator = this.removedConnectors.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)iterator.next();
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)this.originalOwners.get(connector);
				// The owner comes from the map, which was filled before the connector was removed.
				node.insert(connector);
			}
		}
		
		/// <summary>Collects and removes the unused connectors of the routed graphs.</summary>
		/// <param name="tsbu">The endpoint clipper.</param>
		/// <param name="tsblo">The route cache.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CollectDanglingConnectors(global::com.soldetro.common.EdgeEndpointClipper tsbu, global::com.soldetro.common.EdgeRouteCache tsblo)
		{
			global::java.util.List list = tsblo.GetRoutedGraphs();
			// A linked set keeps candidates unique and in discovery order. Removal waits until
			// every node's connector list has been walked.
			global::java.util.LinkedHashSet linkedHashSet = new global::java.util.LinkedHashSet();
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				global::java.util.List nodes = graph.nodes();
				global::java.util.Iterator nodeIterator = nodes.iterator();
				while (nodeIterator.hasNext())
				{
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
					global::com.soldetro.drawing.geometry.TSConstRect localBounds = node.getLocalBounds();
					global::java.util.List connectors = node.connectors();
					global::java.util.Iterator connectorIterator = connectors.iterator();
					while (connectorIterator.hasNext())
					{
						global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)connectorIterator.next();
						// Connectors that have edges, have labels, or are selectable according to
						// the clipper are kept.
						if (connector.degree() != 0 || tsbu.IsSelectableConnector(connector) || connector.getLabels().size() != 0)
						{
							continue;
						}
						// A candidate must lie within its node's local bounds. The exception is a
						// node in the cache's main graph when that graph is routed; there,
						// position does not matter.
						if (!localBounds.contains(connector.getLocalBounds()) && (!object.ReferenceEquals(graph, tsblo.Graph()) || !((global::com.soldetro.common.LayoutSettings4)tsblo).IsGraphRouted(graph)))
						{
							continue;
						}
						linkedHashSet.add(connector);
					}
				}
			}
			// Connectors that serve as an endpoint of any intergraph edge are dropped from the
			// candidates and stay on their nodes.
			iterator = tsblo.Graph().getOwnerGraphManager().intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.getSourceConnector() != null)
				{
					linkedHashSet.remove(edge.getSourceConnector());
				}
				if (edge.getTargetConnector() == null)
				{
					continue;
				}
				linkedHashSet.remove(edge.getTargetConnector());
			}
			global::java.util.Iterator removeIterator = linkedHashSet.iterator();
			while (removeIterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)removeIterator.next();
				this.RemoveConnector(connector);
			}
		}
		
		/// <summary>Removes the connector from its owner and remembers the owner.</summary>
		/// <param name="tsconnector">The connector.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveConnector(global::com.soldetro.drawing.TSConnector tsconnector)
		{
			this.removedConnectors.add(tsconnector);
			// The owner is recorded before the connector is removed from it on the next line.
			this.originalOwners.put(tsconnector, tsconnector.getOwner());
			((global::com.soldetro.drawing.TSDNode)tsconnector.getOwner()).remove(tsconnector);
		}
		/// <summary>The removed connectors.</summary>
		private global::java.util.List removedConnectors;

		/// <summary>The owner node of each removed connector.</summary>
		private global::java.util.Map originalOwners;

	}
}
