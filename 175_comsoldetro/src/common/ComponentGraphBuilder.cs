/*
 * Splits a drawing graph into connected components and copies each one into a new drawing graph of
 * its own. BuildComponents reads the options and calls SplitComponents. SplitComponents builds a
 * plain mirror graph (BuildGraph) and, for non-orthogonal layout, links nodes through an extra hub
 * node (ConnectIsolatedNodes). It then runs a breadth-first search from each unvisited mirror node
 * (CollectComponent, TraverseEdge) and copies each component's nodes before its edges. copyMap
 * pairs every original with its copy in both directions, and it is output together with the
 * component graphs and the copied fixed connectors.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class ComponentGraphBuilder : GraphBoundElement
    {
		private PrinoVan componentGraph;

		/// <summary>
		/// Maps drawing nodes to mirror nodes and back, and maps mirror edges to drawing edges. The
		/// hub node and hub edges have no entry, so lookups for them return null.
		/// </summary>
		private Map graphToDrawingMap;

		/// <summary>
		/// Pairs each copied node, edge, connector and label with its original, stored in both
		/// directions.
		/// </summary>
		private Map copyMap;

		private bool orthogonal;

		private bool clipped;

		private List componentGraphs;

		private List componentNodes;

		private List componentEdges;

		/// <summary>
		/// Connectors to check in CopyNode; the copy of any connector in this set goes into
		/// copiedFixedConnectors.
		/// </summary>
		private Set fixedConnectors;

		private Set copiedFixedConnectors = new NodeSet();

		/// <summary>
		/// Marks the edge traversed so the search does not record it again from its other end.
		/// Records the drawing edge unless this is a hub edge, and enqueues the far endpoint if it
		/// is unseen. For a self-loop the far end is the current node, which is already visited, so
		/// nothing is enqueued.
		/// </summary>
		private void TraverseEdge(EdgeList queue, TSNode tsnode, TSEdge tsedge)
		{
			tsedge.setTraversed(true);
			TSNode tsnode2 = tsedge.getSourceNode();
			if (tsnode2 == tsnode)
			{
				tsnode2 = tsedge.getTargetNode();
			}
			TSDEdge tsdedge = (TSDEdge)graphToDrawingMap.get(tsedge);
			if (tsdedge != null)
			{
				componentEdges.add(tsdedge);
			}
			if (!IsVisited(tsnode2))
			{
				tsnode2.setVisited(true);
				queue.add(tsnode2);
			}
		}

		private void CopyEdgeGeometry(TSDEdge tsdedge, TSDEdge tsdedge2)
		{
			// Connectors are looked up in copyMap, so CopyNode must already have copied the
			// endpoint nodes.
			tsdedge2.setSourceConnector((TSConnector)copyMap.get(tsdedge.getSourceConnector()));
			tsdedge2.setTargetConnector((TSConnector)copyMap.get(tsdedge.getTargetConnector()));
			tsdedge2.setSourceClipping(tsdedge.getSourceClipping());
			tsdedge2.setTargetClipping(tsdedge.getTargetClipping());
			int i = 0;
			int count = tsdedge.numberOfPathNodes();
			// Bends are read as a chain of nodes, starting at the target of the source edge and
			// following each out edge. Each bend center is inserted before the copy's target edge,
			// so two bends give two path nodes in the same order.
			TSGNode tsgnode = (TSGNode)tsdedge.getSourceEdge().getTargetNode();
			while (i < count)
			{
				i++;
				TSConstPoint point = tsgnode.getLocalCenter();
				tsdedge2.addLocalPathNode(tsdedge2.getTargetEdge(), point);
				tsgnode = (TSGNode)tsgnode.outEdge().getTargetNode();
			}
			Iterator labelIterator = tsdedge.labels().iterator();
			while (labelIterator.hasNext())
			{
				TSEdgeLabel tsedgeLabel = (TSEdgeLabel)labelIterator.next();
				TSEdgeLabel tsedgeLabel2 = tsdedge2.addLabel();
				copyMap.put(tsedgeLabel, tsedgeLabel2);
				copyMap.put(tsedgeLabel2, tsedgeLabel);
				tsedgeLabel2.setLocalSize(tsedgeLabel.getLocalSize());
				tsedgeLabel2.setDistanceFromSource(tsedgeLabel.getDistanceFromSource());
				tsedgeLabel2.setLocalOffset(tsedgeLabel.getLocalOffsetX(), tsedgeLabel.getLocalOffsetY());
			}
		}

		/// <summary>
		/// Node pairs are stored both ways so the search can get from mirror nodes back to drawing
		/// nodes. Edges are stored only mirror to drawing, the one direction TraverseEdge looks up.
		/// </summary>
		protected internal virtual void BuildGraph(TSDGraph tsdg)
		{
			componentGraph = new PrinoVan();
			graphToDrawingMap = new TSHashMap();
			Iterator iterator = tsdg.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode tsdnode = (TSDNode)iterator.next();
				TSNode tsnode = componentGraph.addNode();
				graphToDrawingMap.put(tsdnode, tsnode);
				graphToDrawingMap.put(tsnode, tsdnode);
			}
			iterator = tsdg.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge tsdedge = (TSDEdge)iterator.next();
				TSNode tsnode2 = (TSNode)graphToDrawingMap.get(tsdedge.getSourceNode());
				TSNode tsnode3 = (TSNode)graphToDrawingMap.get(tsdedge.getTargetNode());
				TSEdge tsedge = componentGraph.addEdge(tsnode2, tsnode3);
				graphToDrawingMap.put(tsedge, tsdedge);
			}
			ConnectIsolatedNodes(tsdg);
		}

		private void CopyEdge(PrinoVan tsg, TSDEdge tsdedge)
		{
			TSDEdge tsdedge2 = (TSDEdge)tsg.addEdge((TSNode)copyMap.get(tsdedge.getSourceNode()), (TSNode)copyMap.get(tsdedge.getTargetNode()));
			copyMap.put(tsdedge, tsdedge2);
			copyMap.put(tsdedge2, tsdedge);
			CopyEdgeGeometry(tsdedge, tsdedge2);
		}

		private void CopyNode(PrinoVan tsg, TSDNode tsdnode)
		{
			TSDNode tsdnode2 = (TSDNode)tsg.addNode();
			copyMap.put(tsdnode, tsdnode2);
			copyMap.put(tsdnode2, tsdnode);
			tsdnode2.setShape(tsdnode.getShape());
			Iterator iterator = tsdnode.connectors().iterator();
			while (iterator.hasNext())
			{
				TSConnector tsconnector = (TSConnector)iterator.next();
				TSConnector tsconnector2 = tsdnode2.addConnector();
				copyMap.put(tsconnector, tsconnector2);
				copyMap.put(tsconnector2, tsconnector);
				tsconnector2.setShape(tsconnector.getShape());
				tsconnector2.setLocalSize(tsconnector.getLocalSize());
				tsconnector2.setLocalConstantXOffset(tsconnector.getLocalConstantXOffset());
				tsconnector2.setLocalConstantYOffset(tsconnector.getLocalConstantYOffset());
				tsconnector2.setProportionalXOffset(tsconnector.getProportionalXOffset());
				tsconnector2.setProportionalYOffset(tsconnector.getProportionalYOffset());
				Iterator labelIterator = tsconnector.labels().iterator();
				while (labelIterator.hasNext())
				{
					TSConnectorLabel tsconnectorLabel = (TSConnectorLabel)labelIterator.next();
					TSConnectorLabel tsconnectorLabel2 = tsconnector2.addLabel();
					copyMap.put(tsconnectorLabel, tsconnectorLabel2);
					copyMap.put(tsconnectorLabel2, tsconnectorLabel);
					tsconnectorLabel2.setLocalSize(tsconnectorLabel.getLocalSize());
					tsconnectorLabel2.setLocalOffset(tsconnectorLabel.getProportionalOffsetX(), tsconnectorLabel.getProportionalOffsetY(), tsconnectorLabel.getLocalConstantOffsetX(), tsconnectorLabel.getLocalConstantOffsetY());
				}
				// Copies are recorded only for connectors in the fixed set, so the output names
				// fixed connectors among the copies.
				if (fixedConnectors.contains(tsconnector))
				{
					copiedFixedConnectors.add(tsconnector2);
				}
			}
			tsdnode2.setLocalWidthInternal(tsdnode.getLocalWidth());
			tsdnode2.setLocalHeightInternal(tsdnode.getLocalHeight());
			// Expanded nodes are sized with setSize; other nodes get the internal size and also
			// keep their original size.
			if (tsdnode.isExpanded())
			{
				tsdnode2.setSize(tsdnode.getSize());
			}
			else
			{
				tsdnode2.setSizeInternal(tsdnode.getSize());
				tsdnode2.setOriginalSize(tsdnode.getOriginalSize());
			}
			tsdnode2.setLocalCenterX(tsdnode.getLocalCenterX());
			tsdnode2.setLocalCenterY(tsdnode.getLocalCenterY());
			Iterator iterator3 = tsdnode.labels().iterator();
			while (iterator3.hasNext())
			{
				TSNodeLabel tsnodeLabel = (TSNodeLabel)iterator3.next();
				TSNodeLabel tsnodeLabel2 = tsdnode2.addLabel();
				copyMap.put(tsnodeLabel, tsnodeLabel2);
				copyMap.put(tsnodeLabel2, tsnodeLabel);
				tsnodeLabel2.setLocalSize(tsnodeLabel.getLocalSize());
				tsnodeLabel2.setLocalOffset(tsnodeLabel.getProportionalOffsetX(), tsnodeLabel.getProportionalOffsetY(), tsnodeLabel.getLocalConstantOffsetX(), tsnodeLabel.getLocalConstantOffsetY());
			}
		}

		protected internal virtual bool IsVisited(TSNode tsn)
		{
			return tsn != null && tsn.isVisited();
		}

		/// <summary>
		/// Only for non-orthogonal layout, this adds a hub node. The hub is linked to every node
		/// when not clipped, or only to nodes with edges when clipped, so those nodes fall into one
		/// component. For example, with clipping, A–B joined and C, D isolated give the components
		/// {A,B}, {C} and {D}.
		/// </summary>
		protected internal virtual void ConnectIsolatedNodes(TSDGraph tsdg)
		{
			if (!orthogonal)
			{
				TSNode tsnode = componentGraph.addNode();
				Iterator iterator = componentGraph.nodes().iterator();
				while (iterator.hasNext())
				{
					TSNode tsnode2 = (TSNode)iterator.next();
					if (tsnode2 != tsnode && (((TSDNode)graphToDrawingMap.get(tsnode2)).degree() > 0 || !clipped))
					{
						componentGraph.addEdge(tsnode, tsnode2);
					}
				}
			}
		}

		private void CollectComponent(TSNode tsn)
		{
			// Nodes are marked visited when they are enqueued, so none enters the queue twice.
			NodeList queue = new NodeList();
			// Both lists are rebuilt for each component, with capacity taken from the bound
			// graph's node and edge counts.
			componentNodes = new TSVector(((GraphBoundElement)this).GetGraph().numberOfNodes());
			componentEdges = new TSVector(((GraphBoundElement)this).GetGraph().numberOfEdges());
			queue.add(tsn);
			tsn.setVisited(true);
			while (!queue.isEmpty())
			{
				TSNode tsnode = (TSNode)queue.getFirst();
				queue.removeFirst();
				List list = tsnode.inEdges();
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					TSEdge tsedge = (TSEdge)iterator.next();
					if (!tsedge.isTraversed())
					{
						TraverseEdge(queue, tsnode, tsedge);
					}
				}
				list = tsnode.outEdges();
				iterator = list.iterator();
				while (iterator.hasNext())
				{
					TSEdge tsedge2 = (TSEdge)iterator.next();
					if (!tsedge2.isTraversed())
					{
						TraverseEdge(queue, tsnode, tsedge2);
					}
				}
				// The hub maps to null, so it is left out of the component.
				object obj = graphToDrawingMap.get(tsnode);
				if (obj != null)
				{
					componentNodes.add(obj);
				}
			}
		}

		private void SplitComponents(TSDGraph tsdg)
		{
			componentGraphs = new NodeList();
			// Capacity is doubled because each object is stored twice. For example, 10 nodes, 12
			// edges and 5 labels give 54.
			copyMap = new TSHashMap((tsdg.numberOfNodes() + tsdg.numberOfEdges() + tsdg.numberOfLabels()) * 2);
			BuildGraph(tsdg);
			// The search uses these flags to tell what it has already seen, so they must start
			// cleared.
			componentGraph.setAllNodesVisited(false);
			componentGraph.setAllEdgesTraversed(false);
			TSDGraphManager tsdgraphManager = TSCommonGraphLayoutHelper.newDGraphManager();
			Iterator iterator = componentGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode tsn = (TSNode)iterator.next();
				if (!IsVisited(tsn))
				{
					CollectComponent(tsn);
					// A component that holds only the hub gives no nodes and no graph. This
					// happens, for example, when clipped and no node has edges.
					if (!componentNodes.isEmpty())
					{
						TSDGraph tsdgraph = (TSDGraph)tsdgraphManager.addGraph();
						tsdgraph.setGeometryChangeNotified(false);
						componentGraphs.add(tsdgraph);
						Iterator iterator2 = componentNodes.iterator();
						while (iterator2.hasNext())
						{
							TSDNode tsdnode = (TSDNode)iterator2.next();
							CopyNode(tsdgraph, tsdnode);
						}
						// Edges are copied after all of the component's nodes because CopyEdge
						// looks up both copied endpoints.
						iterator2 = componentEdges.iterator();
						while (iterator2.hasNext())
						{
							TSDEdge tsdedge = (TSDEdge)iterator2.next();
							CopyEdge(tsdgraph, tsdedge);
						}
					}
				}
			}
		}

		protected internal override void BuildComponents()
		{
			LayoutOptions6 options = (LayoutOptions6)GetInput();
			TSDGraph tsdg = options.Graph();
			orthogonal = options.IsOrthogonal();
			clipped = options.IsClipped();
			// This set is checked against connectors, not nodes, in CopyNode.
			fixedConnectors = options.GetFixedNodes();
			SplitComponents(tsdg);
			LayoutCollections results = new LayoutCollections();
			results.SetNodeMap(copyMap);
			results.SetNodeList(componentGraphs);
			results.SetNodeSet(copiedFixedConnectors);
			SetOutput(results);
		}

		public virtual PrinoVan GetGraph3()
		{
			return componentGraph;
		}

		public virtual Map GetGraphToDrawingMap()
		{
			return graphToDrawingMap;
		}

		protected internal override void ResetState()
		{
			if (copyMap != null)
			{
				copyMap.clear();
			}
			base.ResetState();
		}

        public ComponentGraphBuilder()
        {
        }
	}
}
