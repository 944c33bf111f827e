/*
 * Builds a ConstraintSystem from a drawing graph for orthogonal edge routing, and offers static
 * helpers that test whether single edges can be routed. Supports stores the system, asks the
 * DrawingFilter for a GraphNestingCounter and calls AddGraph on the context's owner graph;
 * AddGraph recurses through AddNodes into expanded nodes' nested graphs. In each graph whose
 * contents are added, edges are collected first, nodes and connectors added next and routes last,
 * because GetPathBoxes finds boxes through FindBox, which only sees objects already in the system.
 * The static ComputeRoute builds a throwaway frame and router per edge.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class GraphRouteBuilder : global::java.lang.Object, ILayoutOption
	{
		private DrawingFilter filter;

		private ConstraintSystem constraints;

		private GraphNestingCounter nestingCounter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RoutedPath ComputeRoute(TSDEdge edge)
		{
			// Uses a newly created EdgeRouteCollector rather than one shared with a filter.
			EdgeRouteCollector collector = new EdgeRouteCollector();
			return ComputeRoute(edge, collector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateLabelBounds(ConstraintSystem system, TSLabel label)
		{
			// Node and connector labels grow the bounds of the node they belong to (for a
			// connector label, the connector's owning node); edge labels are handed to the edge's
			// router for placement. When FindNode returns null for the owner, nothing changes.
			TSConstRect bounds = label.getBounds();
			if (label is TSNodeLabel)
			{
				TSNodeLabel nodeLabel = (TSNodeLabel)label;
				TSDNode node = (TSDNode)nodeLabel.getOwner();
				ExpandableNodeBounds nodeBounds = (ExpandableNodeBounds)system.FindNode((object)node);
				if (nodeBounds != null)
				{
					nodeBounds.ExpandToInclude(bounds, false);
				}
			}
			else if (label is TSConnectorLabel)
			{
				TSConnectorLabel connectorLabel = (TSConnectorLabel)label;
				TSConnector connector = (TSConnector)connectorLabel.getOwner();
				TSDNode node = (TSDNode)connector.getOwner();
				ExpandableNodeBounds nodeBounds = (ExpandableNodeBounds)system.FindNode((object)node);
				if (nodeBounds != null)
				{
					nodeBounds.ExpandToInclude(bounds, false);
				}
			}
			else if (label is TSEdgeLabel)
			{
				TSEdgeLabel edgeLabel = (TSEdgeLabel)label;
				TSDEdge edge = (TSDEdge)edgeLabel.getOwner();
				OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)system.FindNode((object)edge);
				if (router != null)
				{
					router.PositionLabel(edgeLabel);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List FilterRoutableEdges(global::java.util.List edges, EdgeRouteCollector collector)
		{
			// Keeps the input order; an edge is kept only when ComputeRoute with the given
			// collector returns a route.
			NodeList routable = new NodeList();
			global::java.util.Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (ComputeRoute(edge, collector) != null)
				{
					((EdgeList)routable).add(edge);
				}
			}
			return routable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CollectUnroutableEdges(global::java.util.List edges, global::java.util.Set excluded, global::java.util.Collection unroutable)
		{
			// Uses the same clipper-derived table as the excluded-set FilterRoutableEdges, but
			// appends edges whose trial route fails to unroutable, keeping whatever it already
			// holds.
			EdgeEndpointClipper clipper = new EdgeEndpointClipper(excluded);
			global::java.util.Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (ComputeRoute(edge, clipper.GetEdgeConnectorTable()) == null)
				{
					unroutable.add(edge);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddEdgeRoutes(MarginFrameNode frame, global::java.util.List edges)
		{
			if (frame != null)
			{
				global::java.util.Iterator iterator = edges.iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)iterator.next();
					// Intergraph edges are taken only when under the anchor graph; of those taken,
					// an edge must be intergraph or connected to get a route. A null frame adds
					// nothing.
					if (edge.isUnderAnchorGraph() || !edge.isIntergraphEdge())
					{
						if (edge.isIntergraphEdge() || edge.isConnected())
						{
							this.AddEdgeRoute(edge, (TBox)frame);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TBox GetOrCreateEndpointBox(TSConnector connector, TSDNode node, TBox parent, EdgeEndpointClipper clipper, global::java.util.Map boxes)
		{
			// Node boxes are cached in boxes so the source and target ends on one node share a
			// box. A connector gets its own zero-size box at its center, parented by the node box,
			// only when the clipper flags it; otherwise the node box is returned.
			TBox nodeBox = (TBox)boxes.@get((object)node);
			if (nodeBox == null)
			{
				nodeBox = new ExpandableNodeBounds(node, parent, node.getBounds());
				boxes.put(node, nodeBox);
			}
			TBox box = nodeBox;
			if (clipper.IsExcludedConnectorWithFlag(connector, true))
			{
				box = (TBox)boxes.@get((object)connector);
				if (box == null)
				{
					TSRect center = new TSRect(connector.getCenter(), connector.getCenter());
					box = new ConnectorBounds2(connector, nodeBox, center);
					boxes.put(connector, box);
				}
			}
			return box;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeList GetPathBoxes(TSDEdge edge)
		{
			NodeList boxes = new NodeList();
			// A missing connector falls back to the node, and FindBox then walks up owners to the
			// nearest object in the system. A visible box is replaced by a BendNode at the edge's
			// end point inside it, registered as a vertex.
			PrinoVanObject endpoint = edge.getSourceConnector();
			if (endpoint == null)
			{
				endpoint = edge.getSourceNode();
			}
			TBox box = this.FindBox(endpoint);
			if (box.IsVisible())
			{
				TSConstPoint sourcePoint = edge.getSourcePoint();
				box = new BendNode(sourcePoint.getX(), sourcePoint.getY(), (MarginFrameNode)box);
				this.constraints.TryAddVertex((RectangularShape)(BendNode)box, false);
			}
			((EdgeList)boxes).add(box);
			// Intermediate boxes come from the context's stored route, and a node with a nested
			// graph is represented by that graph's box. The list ends up as source, route boxes,
			// target, which AddEdgeRoute splits apart.
			global::java.util.List pathNodes = this.filter.GetContext().GetEdgeRoute(edge);
			if (pathNodes != null)
			{
				global::java.util.Iterator iterator = pathNodes.iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					TSDGraph nested = TSNestingManager.getNestedGraph(node);
					PrinoVanObject pathObject = node;
					if (nested != null)
					{
						pathObject = nested;
					}
					box = this.FindBox(pathObject);
					((EdgeList)boxes).add(box);
				}
			}
			endpoint = edge.getTargetConnector();
			if (endpoint == null)
			{
				endpoint = edge.getTargetNode();
			}
			box = this.FindBox(endpoint);
			if (box.IsVisible())
			{
				TSConstPoint targetPoint = edge.getTargetPoint();
				box = new BendNode(targetPoint.getX(), targetPoint.getY(), (MarginFrameNode)box);
				this.constraints.TryAddVertex((RectangularShape)(BendNode)box, false);
			}
			((EdgeList)boxes).add(box);
			return boxes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private OrthogonalEdgeRouter2 AddEdgeRoute(TSDEdge edge, TBox frame)
		{
			EdgeList boxes = this.GetPathBoxes(edge);
			// The remaining middle boxes become the router's path; only a router that builds
			// successfully is added to the system, and null is returned otherwise.
			TBox source = (TBox)boxes.removeFirst();
			TBox target = (TBox)boxes.removeLast();
			OrthogonalEdgeRouter2 router = new OrthogonalEdgeRouter2(edge, frame, boxes);
			OrthogonalEdgeRouter2 result;
			if (!router.BuildFromEdge(source, target))
			{
				result = null;
			}
			else
			{
				this.constraints.TryAddEdge((RoutedPath)router);
				result = router;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RoutedPath ComputeRoute(TSDEdge edge, EdgeRouteCollector collector)
		{
			EdgeEndpointClipper clipper = new EdgeEndpointClipper(collector);
			// Each call makes its own clipper, frame and box map, so repeated trial routes share
			// no boxes.
			MarginFrameNode frame = new MarginFrameNode((TSDGraph)edge.getOwnerGraph());
			TSHashMap boxes = new TSHashMap();
			TBox source = GetOrCreateEndpointBox(edge.getSourceConnector(), (TSDNode)edge.getSourceNode(), (TBox)frame, clipper, (global::java.util.Map)boxes);
			TBox target = GetOrCreateEndpointBox(edge.getTargetConnector(), (TSDNode)edge.getTargetNode(), (TBox)frame, clipper, (global::java.util.Map)boxes);
			OrthogonalEdgeRouter2 router = new OrthogonalEdgeRouter2(edge, (TBox)frame, (EdgeList)new NodeList());
			if (!router.BuildFromEdge(source, target))
			{
				router = null;
			}
			return router;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List CollectEdges(TSDGraph graph)
		{
			// The seen set drops an edge found both in graph.edges() and among the owned
			// intergraph edges; graph edges come first in the result.
			NodeSet seen = new NodeSet();
			TSArrayList edges = new TSArrayList();
			this.AddAcceptedEdges((global::java.util.List)edges, (global::java.util.Set)seen, graph.edges());
			this.AddAcceptedEdges((global::java.util.List)edges, (global::java.util.Set)seen, com.soldetro.service.layout.TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph));
			return edges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddNodes(TSDGraph graph, MarginFrameNode frame)
		{
			global::java.util.Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				// Each accepted node gets a bounds box plus a box per connector; an expanded
				// node's nested graph is added inside the node's box by recursing through
				// AddGraph.
				if (this.filter.Accepts(node))
				{
					ExpandableNodeBounds nodeBounds = new ExpandableNodeBounds(node, frame, node.getBounds());
					this.constraints.TryAddNode((RectangularShape)nodeBounds, false, false);
					this.AddConnectors(node, (TBox)nodeBounds);
					if (node.isExpanded())
					{
						TSDGraph nested = TSNestingManager.getNestedGraph(node);
						this.AddGraph(nested, nodeBounds);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TBox AddGraph(TSDGraph graph, ExpandableNodeBounds parentBounds)
		{
			graph.updateBounds();
			// Queried before the frame is built: a graph the nesting counter did not mark still
			// gets a frame in the system, but its nodes and edges are left out.
			bool visited = this.nestingCounter.IsVisited(graph);
			MarginFrameNode frame;
			if (parentBounds == null)
			{
				frame = new MarginFrameNode(this.constraints, graph, graph.getFrameBounds(), false);
				this.constraints.SetRoot((RectangularShape)frame);
			}
			else
			{
				frame = new MarginFrameNode(this.constraints, graph, parentBounds, graph.getFrameBounds(), false);
				// A nested frame falling outside its parent node's bounds only prints both states;
				// the frame is still added.
				if (!parentBounds.Contains(frame))
				{
					TSSystem.print("Bounds:", 1);
					parentBounds.PrintState(1);
					TSSystem.print("Graph frame:", 1);
					frame.PrintState(1);
				}
				this.constraints.TryAddNode((RectangularShape)frame, true, false);
			}
			if (visited)
			{
				frame.Locked = true;
				// Edges are gathered before nodes are added, but routes are added after, so
				// FindBox can resolve each endpoint to a node or connector box.
				global::java.util.List edges = this.CollectEdges(graph);
				this.AddNodes(graph, frame);
				this.AddEdgeRoutes(frame, edges);
			}
			return frame;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddConnectors(TSDNode node, TBox nodeBox)
		{
			global::java.util.Iterator iterator = node.connectors().iterator();
			while (iterator.hasNext())
			{
				TSConnector connector = (TSConnector)iterator.next();
				TSRect center = new TSRect(connector.getCenter(), connector.getCenter());
				ConnectorBounds2 connectorBounds = new ConnectorBounds2(connector, nodeBox, center);
				this.constraints.TryAddNode((RectangularShape)connectorBounds, false, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox FindBox(PrinoVanObject graphObject)
		{
			TBox box = null;
			// Climbs from a connector to its owning node, from a graph to the node it is nested
			// within and from a node to its owner graph, until an object in the system is found;
			// returns null when the chain ends first.
			while (graphObject != null && box == null)
			{
				if (this.constraints.HasNode((object)graphObject))
				{
					box = (TBox)this.constraints.FindNode((object)graphObject);
				}
				else if (graphObject is TSConnector)
				{
					graphObject = ((TSConnector)graphObject).getOwner();
				}
				else if (graphObject is TSDGraph)
				{
					graphObject = TSNestingManager.nestedWithinNode((TSDGraph)graphObject);
				}
				else if (graphObject is TSDNode)
				{
					graphObject = ((TSDNode)graphObject).getOwnerGraph();
				}
				else
				{
					graphObject = null;
				}
			}
			return box;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddAcceptedEdges(global::java.util.List target, global::java.util.Set seen, global::java.util.List edges)
		{
			global::java.util.Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				object edge = iterator.next();
				// The filter is checked first; seen.add returns false for an edge already present,
				// so duplicates are skipped.
				if (this.filter.Accepts((TSDEdge)edge) && seen.add(edge))
				{
					target.add(edge);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphRouteBuilder(DrawingFilter filter)
		{
			this.filter = filter;
		}

		public virtual string GetName()
		{
			return "DGraph (obselete)";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem system)
		{
			// Order matters: constraints and nestingCounter must be set before AddGraph, which
			// reads both. Always returns true.
			this.constraints = system;
			this.nestingCounter = this.filter.BuildSubgraph();
			this.AddGraph(this.filter.GetContext().GetOwnerGraph(), (ExpandableNodeBounds)null);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List FilterRoutableEdges(global::java.util.List edges, global::java.util.Set excluded)
		{
			// The clipper built from the excluded set supplies the collector for each trial route;
			// routable edges keep their input order.
			EdgeEndpointClipper clipper = new EdgeEndpointClipper(excluded);
			NodeList routable = new NodeList();
			global::java.util.Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (ComputeRoute(edge, clipper.GetEdgeConnectorTable()) != null)
				{
					((global::java.util.List)routable).add(edge);
				}
			}
			return routable;
		}
	}
}
