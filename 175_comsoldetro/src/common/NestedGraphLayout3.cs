/*
 * Lays out a tree of nested graphs under one anchor graph, then routes the intergraph edges that
 * cross nesting frames. Run gathers every graph, saves margins and node counts, and splits the
 * graphs into fixed and movable sets. It then calls ExecuteLayout, and calls it a second time when
 * the drawing's aspect ratio misses the requested fitting. ExecuteLayout hands constraints to
 * per-graph managers and dispatches on the bridge's operation code to LabelOnly, RouteOnly or
 * LayoutAll. LayoutAll moves edge ends that lie in fixed graphs onto proxy connectors and runs
 * LayoutGroup per group, inner groups first, where an EdgeRoutingPreprocessor supplies per-graph
 * pieces of each intergraph edge that are merged back afterwards. Many fields are filled by one
 * step and read by a later one, so the call order inside Run, LayoutAll and LayoutGroup matters.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Run receives a LayoutServiceBridge as input and publishes nodeValueCache as output. Per-run
	/// state lives in fields: ResetState clears several maps, and the other collections are cleared
	/// or replaced at the start of the method that fills them.
	/// </summary>
	[SourceFile(null)]
	public class NestedGraphLayout3 : AlgorithmBase
	{
		/// <summary>
		/// Connectors that AddReplacementConnectors creates on expanded holder nodes for
		/// replacement edges. RestoreReplacedEdges discards a replacement's end connector only when
		/// it is in this set, so connectors the original edge already used stay on their nodes.
		/// ReplaceIntergraphEdges clears it at the start of each layout.
		/// </summary>
		private Set addedConnectors;

		/// <summary>
		/// Nodes that AddSeparationConstraints adds to a parent graph, one per intergraph edge of
		/// the holding node, so that a separation constraint can act on them.
		/// RemoveSeparationHelpers removes them after the combined layout.
		/// </summary>
		private List dummyNodes;

		/// <summary>
		/// Intergraph edges taken out of the manager while a dummy node and two new edges stand in
		/// for each one. RemoveSeparationHelpers reinserts an edge only when both of its end nodes
		/// are still owned.
		/// </summary>
		private List removedEdges;

		/// <summary>
		/// Separation constraints made by AddSeparationConstraints. RemoveSeparationHelpers takes
		/// them out of whatever manager holds them, so they act only during the combined layout.
		/// </summary>
		private List separationConstraints;

		/// <summary>
		/// Intergraph edges whose two ends lie under the same expanded holder.
		/// PrepareHierarchicalIntergraphEdges removes each one and routes it through a split node,
		/// and RestoreHierarchicalIntergraphEdges inserts it back.
		/// </summary>
		private List splitEdges;

		/// <summary>
		/// Split nodes added to style-1 graphs, one for each entry of splitEdges;
		/// RestoreHierarchicalIntergraphEdges discards them.
		/// </summary>
		private List splitNodes;

		/// <summary>
		/// Separation constraints that tie a split node to the edge end sitting directly in the
		/// style-1 graph; RestoreHierarchicalIntergraphEdges removes them.
		/// </summary>
		private List splitConstraints;

		/// <summary>
		/// Stays false in this class, so in Run only movable graphs whose bridge style is 2 switch
		/// on the aspect-ratio fitting passes.
		/// </summary>
		private bool useHierarchicalFitting = false;

		/// <summary>
		/// Together with the three maps below, this is a snapshot of each graph's original margins,
		/// taken by SaveOriginalMargins at the start of Run. RestoreOriginalMargins writes the
		/// snapshot back into the tailors before the second pass.
		/// </summary>
		private Map originalLeftMargins = new TSHashMap(1);

		private Map originalRightMargins = new TSHashMap(1);

		private Map originalTopMargins = new TSHashMap(1);

		private Map originalBottomMargins = new TSHashMap(1);

		/// <summary>
		/// For each graph, the node count of the graph plus all graphs nested below it, as
		/// CountNodes sums it. LayoutGroup keeps a graph's size when this total is at most 70
		/// percent of its parent's total.
		/// </summary>
		private Map nodeCounts = new TSHashMap();

		/// <summary>
		/// Zero during the first pass of Run and set only when a second pass is needed. It reaches
		/// the layout inputs through Scale whenever a graph's size is not kept.
		/// </summary>
		private double targetWidth = 0.0;

		/// <summary>
		/// Companion of targetWidth, passed through Offset; it is zero outside the second pass.
		/// </summary>
		private double targetHeight = 0.0;

		/// <summary>
		/// Input of Run. It supplies the graph manager, the input data every tailor is built from,
		/// the operation code, and the incremental and labeling switches.
		/// </summary>
		private LayoutServiceBridge bridge;

		/// <summary>
		/// Output of the layout. Its primary map collects the node results of style-1 graphs, which
		/// BuildLevelPositions and UpdateConstraintFulfillment read as levels. Its secondary map
		/// collects the edge results of style-4 graphs.
		/// </summary>
		private NodeValueCache nodeValueCache;

		/// <summary>
		/// Connectors in movable graphs that the general tailor marks movable, rebuilt by
		/// CollectMovableConnectors on each ExecuteLayout. ResetConnector zeroes offsets only for
		/// members. A connector leaves the set once an edge using it has been laid out, so layouts
		/// of enclosing graphs no longer count it as movable.
		/// </summary>
		private Set movableConnectors;

		/// <summary>
		/// Connectors that DetachFixedEndpoints adds to proxy nodes; the layout inputs receive them
		/// through ExtraNodes.
		/// </summary>
		private Set proxyConnectors = new NodeSet();

		/// <summary>
		/// Labels of edges that touch fixed graphs. ReattachFixedEndpoints takes them off their
		/// edges while the endpoints are restored, then inserts them back and lays them out.
		/// </summary>
		private List frozenEdgeLabels = new TSArrayList();

		/// <summary>
		/// The part of frozenEdgeLabels that DetachFixedEndpoints switched to fixed.
		/// ReattachFixedEndpoints switches only these back to not fixed, so labels that were
		/// already fixed keep that state.
		/// </summary>
		private List temporarilyFixedLabels = new TSArrayList();

		private SynoFenInputTailor layoutTailor;

		private TSLabelingInputTailor labelingTailor;

		private TSRoutingInputTailor routingTailor;

		/// <summary>
		/// A new instance is made for every LayoutGroup call. It holds the pieces, dummy nodes,
		/// boundary connectors and label copies made for that group's intergraph edges.
		/// </summary>
		private EdgeRoutingPreprocessor preprocessor;

		private TSDGraphManager graphManager;

		/// <summary>
		/// The anchor graph followed by its nested graphs, in the order buildAllNestedGraphList
		/// returns them. CountNodes and ClassifyFixedGraphs need each graph to come after the graph
		/// that holds it: the first sums counts backward into parents, the second passes fixedness
		/// forward from parents.
		/// </summary>
		private List allGraphs = new NodeList();

		/// <summary>
		/// Graphs the layout tailor marks fixed, plus every graph nested in such a graph.
		/// </summary>
		private Set fixedGraphs = new NodeSet();

		/// <summary>
		/// All graphs not in fixedGraphs, in allGraphs order.
		/// </summary>
		private List movableGraphs;

		/// <summary>
		/// The six maps below are keyed by edges whose source or target DetachFixedEndpoints moved
		/// onto a proxy node. They keep the original end node, connector and attachment sides so
		/// that ReattachFixedEndpoints can put them back. The key sets of the two node maps also
		/// mark proxied edges for MarkProxyEdgeSides and LayoutSingleGraph.
		/// </summary>
		private Map originalSourceNodes = new TSHashMap();

		private Map originalSourceConnectors = new TSHashMap();

		private Map originalTargetNodes = new TSHashMap();

		private Map originalTargetConnectors = new TSHashMap();

		private Map originalSourceSides = new TSHashMap();

		private Map originalTargetSides = new TSHashMap();

		/// <summary>
		/// Distance below which a new bend counts as equal to an existing one.
		/// RouteAroundFixedGraphs sets it to 0.001, and ClipEdgeAtBounds and MergeRerouteIntoEdge
		/// compare it squared.
		/// </summary>
		private double tolerance;

		/// <summary>
		/// Manager holding every constraint given to the run, or a new empty manager when the
		/// bridge has none. DistributeConstraints removes unusable constraints from it and adds the
		/// rest to per-graph managers.
		/// </summary>
		private TSConstraintManager constraintManager;

		/// <summary>
		/// Intergraph edges under the anchor graph, grouped by transform graph.
		/// GroupIntergraphEdges fills it. ReplaceIntergraphEdges swaps each list for one without
		/// the replaced edges before InitializePreprocessor and MarkProxyEdgeSides read it.
		/// </summary>
		private Map intergraphEdgesByGraph = new TSHashMap();

		/// <summary>
		/// Labels whose edges lost points in RemoveBacktracking. Each LayoutGroup starts a fresh
		/// list, and RestoreEdgeLabels lays these labels out again.
		/// </summary>
		private List displacedLabels;

		/// <summary>
		/// Per-graph constraint managers, filled lazily by GetConstraintManager and cleared by
		/// DistributeConstraints.
		/// </summary>
		private Map constraintManagersByGraph = new TSHashMap();

		/// <summary>
		/// Two-way map between intergraph edges and the replacement edges that
		/// ReplaceIntergraphEdges draws between expanded holders. Each replacement maps to its
		/// original, and each original maps to its replacement.
		/// </summary>
		private Map replacementEdges = new TSHashMap();

		/// <summary>
		/// Static accessor that returns the private routing tailor of the given layout.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static TSRoutingInputTailor GetRoutingTailor(NestedGraphLayout3 layout)
		{
			return layout.routingTailor;
		}

		/// <summary>
		/// For each fixed graph other than the anchor, repairs the intergraph edges that cross its
		/// frame after the endpoints are reattached. A fixed graph of style 1 or 2 has its edges
		/// rerouted around the frame, unless its parent graph is also fixed with style 1 or 2. A
		/// fixed graph of another style has its crossing edges clipped at the frame when its parent
		/// graph has style 1 or 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RouteAroundFixedGraphs()
		{
			tolerance = 0.001;
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph fixedGraph = (TSDGraph)iterator.next();
				if (fixedGraph != graphManager.getAnchorGraph() && IsFixedGraph(fixedGraph))
				{
					int layoutStyle = layoutTailor.getLayoutStyle(fixedGraph);
					// The parent graph is the owner of the node that holds this graph.
					TSDGraph parentGraph = (TSDGraph)((PrinoVanObject)fixedGraph.getParent()).getOwnerGraph();
					int parentLayoutStyle = layoutTailor.getLayoutStyle(parentGraph);
					if (layoutStyle == 2 || layoutStyle == 1)
					{
						if (!IsFixedGraph(parentGraph) || (parentLayoutStyle != 2 && parentLayoutStyle != 1))
						{
							RerouteAroundFixedGraph(fixedGraph);
						}
					}
					else if (parentLayoutStyle == 2 || parentLayoutStyle == 1)
					{
						ClipEdgesAtFixedGraph(fixedGraph);
					}
				}
			}
		}

		/// <summary>
		/// Straightens each intergraph edge under the anchor that touches a fixed graph, connects
		/// different expanded holders of its transform graph, and passes CanRerouteEdge. Bends and
		/// calculated clippings are dropped first, so routeStraightEdges starts from bare ends.
		/// routeStraightEdges runs with spacing 5.0 even when the list is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RouteStraightIntergraphEdges()
		{
			TSArrayList straightEdges = new TSArrayList(graphManager.numberOfIntergraphEdges());
			if (graphManager.queryIntergraph() != null)
			{
				Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (intergraphEdge.isUnderAnchorGraph() && TouchesFixedGraph(intergraphEdge))
					{
						TSDGraph transformGraph = (TSDGraph)((TSGEdge)intergraphEdge).getTransformGraph();
						// getExpandedParentOf finds the node inside the transform graph that holds
						// each end. Equal results mean both ends sit in the same child, and such
						// an edge is left alone.
						TSDNode sourceParent = TSNestingManager.getExpandedParentOf(transformGraph, (TSDNode)intergraphEdge.getSourceNode());
						TSDNode targetParent = TSNestingManager.getExpandedParentOf(transformGraph, (TSDNode)intergraphEdge.getTargetNode());
						if (sourceParent != targetParent && CanRerouteEdge(intergraphEdge, (TSDGraph)((TSGEdge)intergraphEdge).getTransformGraph()))
						{
							((List)straightEdges).add((object)intergraphEdge);
							intergraphEdge.discardAllPathNodes();
							intergraphEdge.discardCalculatedClippings();
						}
					}
				}
			}
			TSCommonGraphLayoutHelper.routeStraightEdges(straightEdges, 5.0, movableConnectors);
		}

		/// <summary>
		/// True when both directions are equal, or when the second equals getDirection of the first
		/// with the flag set, the value the rest of this class uses as the reverse of a level
		/// direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AreAlignedDirections(int first, int second)
		{
			return first == second || TSCommonGraphLayoutHelper.getDirection(first, true) == second;
		}

		/// <summary>
		/// Returns the side of the owning node nearest to the connector centre, in local
		/// coordinates: 1 left, 2 right, 4 bottom, 8 top. Strict comparisons give ties to the
		/// earlier side. Example: a node from x -10 to 10 and y -5 to 5 with the connector at (9,
		/// 0) gives distances left 19, right 1, bottom 5, top 5, so the result is 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetNearestSide(TSConnector connector)
		{
			TSDNode node = (TSDNode)connector.getOwner();
			double leftDistance = Math.abs(node.getLocalLeft() - connector.getLocalCenterX());
			double rightDistance = Math.abs(node.getLocalRight() - connector.getLocalCenterX());
			double bottomDistance = Math.abs(node.getLocalBottom() - connector.getLocalCenterY());
			double topDistance = Math.abs(node.getLocalTop() - connector.getLocalCenterY());
			double nearest = leftDistance;
			int result = 1;
			if (rightDistance < nearest)
			{
				nearest = rightDistance;
				result = 2;
			}
			if (bottomDistance < nearest)
			{
				nearest = bottomDistance;
				result = 4;
			}
			if (topDistance < nearest)
			{
				result = 8;
			}
			return result;
		}

		/// <summary>
		/// Pins the connector at a point as a constant offset from the node centre, with no
		/// proportional part. Example: centre (100, 50) and point (110, 40) give offsets 10 and
		/// -10.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MoveConnectorTo(TSConnector connector, TSConstPoint point)
		{
			TSDNode node = (TSDNode)connector.getOwner();
			connector.setConstantXOffset(point.getX() - node.getCenterX());
			connector.setConstantYOffset(point.getY() - node.getCenterY());
			connector.setProportionalXOffset(0f);
			connector.setProportionalYOffset(0f);
		}

		/// <summary>
		/// Builds the bend list for an original intergraph edge from the pieces the preprocessor
		/// routed inside each graph. Each piece's bends go through that piece graph's
		/// expandedTransformPoint. At each join, the connector centre is added when the nested
		/// graph needs boundary routing and is not orthogonal together with its parent. These
		/// centres are also sorted into the side sets of their node, so that RemoveBacktracking can
		/// cut a path that leaves across one side and then turns back in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List BuildMergedPath(TSDEdge edge)
		{
			List result = new NodeList();
			List pieces = preprocessor.GetEdgePaths(edge);
			NodeSet sourceLeft = new NodeSet(8);
			NodeSet sourceRight = new NodeSet(8);
			NodeSet sourceBottom = new NodeSet(8);
			NodeSet sourceTop = new NodeSet(8);
			NodeSet targetLeft = new NodeSet(8);
			NodeSet targetRight = new NodeSet(8);
			NodeSet targetBottom = new NodeSet(8);
			NodeSet targetTop = new NodeSet(8);
			TSConstPoint firstSourceCenter = null;
			TSConstPoint lastTargetCenter = null;
			TSConstPoint pathStart = null;
			TSConstPoint pathEnd = null;
			int first = 1;
			Iterator iterator = pieces.iterator();
			while (iterator.hasNext())
			{
				TSDEdge piece = (TSDEdge)iterator.next();
				// first is 1 only for the first piece. Its source point is remembered instead of
				// adding a connector centre there.
				if (first == 0)
				{
					if (piece.getSourceConnector() != null)
					{
						// For pieces after the first, the nested graph of the join node decides
						// whether the join point is kept.
						TSDGraph sourceNestedGraph = TSNestingManager.getNestedGraph((TSDNode)piece.getSourceNode());
						if (NeedsBoundaryRouting(sourceNestedGraph) && !IsOrthogonalWithParent(sourceNestedGraph))
						{
							TSConstPoint sourceCenter = piece.getSourceConnector().getCenter();
							result.add((object)sourceCenter);
							AssignToSide(sourceCenter, (TSDNode)piece.getSourceNode(), (Set)sourceLeft, (Set)sourceRight, (Set)sourceBottom, (Set)sourceTop);
							// Remembers the earliest source-side join that was kept, so the check
							// after trimming can tell whether backtracking removed it.
							if (firstSourceCenter == null)
							{
								firstSourceCenter = sourceCenter;
							}
						}
					}
				}
				else
				{
					pathStart = piece.getSourcePoint();
				}
				// localBendPoints are in the piece's own graph, which is why each bend is
				// transformed before it is added.
				List bends = piece.localBendPoints();
				TSDGraph edgeGraph = preprocessor.GetEdgeGraph(piece);
				Iterator bendIterator = bends.iterator();
				while (bendIterator.hasNext())
				{
					TSConstPoint bend = (TSConstPoint)bendIterator.next();
					TSPoint bendPoint = new TSPoint(bend);
					edgeGraph.expandedTransformPoint(bendPoint);
					result.add((object)bendPoint);
				}
				// Every piece but the last ends at a join. The last piece's target point becomes
				// pathEnd, the sentinel for the source-side RemoveBacktracking pass.
				if (iterator.hasNext())
				{
					if (piece.getTargetConnector() != null)
					{
						TSDGraph targetNestedGraph = TSNestingManager.getNestedGraph((TSDNode)piece.getTargetNode());
						if (NeedsBoundaryRouting(targetNestedGraph) && !IsOrthogonalWithParent(targetNestedGraph))
						{
							TSConstPoint targetCenter = piece.getTargetConnector().getCenter();
							result.add((object)targetCenter);
							AssignToSide(targetCenter, (TSDNode)piece.getTargetNode(), (Set)targetLeft, (Set)targetRight, (Set)targetBottom, (Set)targetTop);
							// Overwritten at every join, so after the loop it holds the last
							// target-side join.
							lastTargetCenter = targetCenter;
						}
					}
				}
				else
				{
					pathEnd = piece.getTargetPoint();
				}
				first = 0;
			}
			// Backtracking is removed from both ends. The pieces is reversed so the same routine
			// handles the target end, and then reversed back. A change at either end marks the
			// edge's labels for relayout.
			if (RemoveBacktracking(result, (Set)sourceLeft, (Set)sourceRight, (Set)sourceBottom, (Set)sourceTop, pathEnd))
			{
				displacedLabels.addAll((Collection)edge.labels());
			}
			Collections.reverse(result);
			if (RemoveBacktracking(result, (Set)targetLeft, (Set)targetRight, (Set)targetBottom, (Set)targetTop, pathStart))
			{
				displacedLabels.addAll((Collection)edge.labels());
			}
			Collections.reverse(result);
			// If trimming dropped the earliest join, the first piece's source clipping is
			// discarded. RerouteOriginalEdges then finds it not calculated and discards the
			// original edge's source clipping as well.
			if (firstSourceCenter != null && !result.contains(firstSourceCenter))
			{
				TSDEdge firstPiece = (TSDEdge)pieces.get(0);
				firstPiece.discardCalculatedSourceClipping();
			}
			// Same check for the target end, using the last join and the last piece.
			if (lastTargetCenter != null && !result.contains(lastTargetCenter))
			{
				TSDEdge lastPiece = (TSDEdge)pieces.get(pieces.size() - 1);
				lastPiece.discardCalculatedTargetClipping();
			}
			return result;
		}

		/// <summary>
		/// Copies the route of a helper edge from CreateSideNodes back into its original edge. The
		/// helper covers the end of the original that lies inside the fixed frame: the source end
		/// when both share a source node, the target end otherwise. The original's bends at that
		/// end are dropped while they lie within bounds. The helper's frame connector centre is
		/// added unless the next remaining bend is within tolerance of it. Then the helper's bends
		/// are added and its clipping copied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MergeRerouteIntoEdge(TSDEdge edge, TSDEdge reroutedEdge, TSConstRect bounds)
		{
			double toleranceSquared = tolerance * tolerance;
			if (edge.getSourceNode() == reroutedEdge.getSourceNode())
			{
				TSGNode sourceSideNode = (TSGNode)edge.getSourceEdge().getTargetNode();
				// Stops at the first bend outside the frame, or at the far end node when every
				// bend was inside.
				while (sourceSideNode.isPathNode() && bounds.contains(sourceSideNode.getCenter()))
				{
					TSPNode pathNode = (TSPNode)sourceSideNode;
					sourceSideNode = (TSGNode)sourceSideNode.outEdge().getTargetNode();
					edge.discard(pathNode);
				}
				TSConstPoint targetConnectorCenter = reroutedEdge.getTargetConnector().getCenter();
				// If the walk reached the far end node, the frame point is always added; otherwise
				// it is skipped only when the remaining bend lies within tolerance of it.
				if (!sourceSideNode.isPathNode() || sourceSideNode.getCenter().distanceSquared(targetConnectorCenter) > toleranceSquared)
				{
					edge.addPathNode(edge.getSourceEdge(), targetConnectorCenter);
				}
				// The helper's bends are read backward from its target end, and each is added on
				// the original's current source segment.
				sourceSideNode = (TSGNode)reroutedEdge.getTargetEdge().getSourceNode();
				while (sourceSideNode.isPathNode())
				{
					edge.addPathNode(edge.getSourceEdge(), sourceSideNode.getCenter());
					sourceSideNode = (TSGNode)sourceSideNode.inEdge().getSourceNode();
				}
				edge.setSourceClipping(reroutedEdge.getSourceClipping());
			}
			else
			{
				// Mirror case for a helper that covers the target end. It walks backward from the
				// target, adds the frame point on the target segment, then adds the helper's bends
				// reading forward from its source end.
				TSGNode targetSideNode = (TSGNode)edge.getTargetEdge().getSourceNode();
				while (targetSideNode.isPathNode() && bounds.contains(targetSideNode.getCenter()))
				{
					TSPNode targetPathNode = (TSPNode)targetSideNode;
					targetSideNode = (TSGNode)targetSideNode.inEdge().getSourceNode();
					edge.discard(targetPathNode);
				}
				TSConstPoint sourceConnectorCenter = reroutedEdge.getSourceConnector().getCenter();
				if (!targetSideNode.isPathNode() || targetSideNode.getCenter().distanceSquared(sourceConnectorCenter) > toleranceSquared)
				{
					edge.addPathNode(edge.getTargetEdge(), sourceConnectorCenter);
				}
				targetSideNode = (TSGNode)reroutedEdge.getSourceEdge().getTargetNode();
				while (targetSideNode.isPathNode())
				{
					edge.addPathNode(edge.getTargetEdge(), targetSideNode.getCenter());
					targetSideNode = (TSGNode)targetSideNode.outEdge().getTargetNode();
				}
				edge.setTargetClipping(reroutedEdge.getTargetClipping());
			}
		}

		/// <summary>
		/// An edge may be rerouted only when NeedsOwnRouting finds that neither end needs its own
		/// routing inside the graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanRerouteEdge(TSDEdge edge, TSDGraph graph)
		{
			int result = 1;
			if (NeedsOwnRouting((TSDNode)edge.getSourceNode(), graph))
			{
				result = 0;
			}
			else if (NeedsOwnRouting((TSDNode)edge.getTargetNode(), graph))
			{
				result = 0;
			}
			return result != 0;
		}

		/// <summary>
		/// Cuts an edge where it first crosses the border of bounds, counting from the source when
		/// fromSource is true and from the target otherwise. Bends passed before the crossing
		/// segment are discarded, and the crossing point becomes the bend next to that end unless
		/// an existing bend is within tolerance of it. If no segment crosses, every bend is
		/// discarded and the edge runs straight. In both cases the calculated clipping at that end
		/// is dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClipEdgeAtBounds(TSDEdge edge, TSConstRect bounds, bool fromSource)
		{
			int fromSourceFlag = (fromSource ? 1 : 0);
			TSPEdge segment = edge.getTargetEdge();
			if (fromSourceFlag != 0)
			{
				segment = edge.getSourceEdge();
			}
			TSConstPoint crossing = null;
			TSArrayList passedNodes = new TSArrayList(edge.numberOfPathNodes());
			while (crossing == null && segment != null)
			{
				// intersection gives null when the segment does not cross the border. Once it
				// gives a point, the continue ends the loop through the loop condition.
				crossing = bounds.intersection(segment.getSourcePoint(), segment.getTargetPoint());
				if (crossing != null)
				{
					continue;
				}
				if (fromSourceFlag != 0)
				{
					// The segment that reaches the far end node adds nothing, so only path nodes
					// end up in passedNodes.
					if (segment != edge.getTargetEdge())
					{
						((List)passedNodes).add((object)segment.getTargetNode());
						segment = (TSPEdge)segment.getTargetNode().outEdge();
					}
					else
					{
						segment = null;
					}
				}
				else if (segment != edge.getSourceEdge())
				{
					((List)passedNodes).add((object)segment.getSourceNode());
					segment = (TSPEdge)segment.getSourceNode().inEdge();
				}
				else
				{
					segment = null;
				}
			}
			// Discarding waits until the walk is over, so the segments being followed do not
			// change during the walk.
			Iterator iterator = ((List)passedNodes).iterator();
			while (iterator.hasNext())
			{
				TSPNode passedNode = (TSPNode)iterator.next();
				edge.discard(passedNode);
			}
			double toleranceSquared = tolerance * tolerance;
			if (fromSourceFlag != 0)
			{
				if (crossing != null)
				{
					TSGNode firstBend = (TSGNode)edge.getSourceEdge().getTargetNode();
					if (!firstBend.isPathNode() || firstBend.getCenter().distanceSquared(crossing) > toleranceSquared)
					{
						edge.addPathNode(edge.getSourceEdge(), crossing);
					}
				}
				edge.discardCalculatedSourceClipping();
				return;
			}
			if (crossing != null)
			{
				TSGNode lastBend = (TSGNode)edge.getTargetEdge().getSourceNode();
				if (!lastBend.isPathNode() || lastBend.getCenter().distanceSquared(crossing) > toleranceSquared)
				{
					edge.addPathNode(edge.getTargetEdge(), crossing);
				}
			}
			edge.discardCalculatedTargetClipping();
		}

		/// <summary>
		/// Read-only counterpart of ClipEdgeAtBounds, used by CreateSideNodes. It walks segments
		/// from the chosen end and fills points with each bend it steps over, including the bend
		/// that ends the crossing segment. For the target side the list is reversed, so it always
		/// runs from source to target. With no crossing, it returns the point at the opposite end
		/// of the edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint FindBoundaryCrossing(TSDEdge edge, TSConstRect bounds, bool fromSource, List points)
		{
			int fromSourceFlag = (fromSource ? 1 : 0);
			TSPEdge segment = ((fromSourceFlag != 0) ? edge.getSourceEdge() : edge.getTargetEdge());
			TSConstPoint crossing = null;
			// The caller reuses one list across edges, so the list is cleared first.
			points.clear();
			while (crossing == null && segment != null)
			{
				TSConstPoint sourcePoint = segment.getSourcePoint();
				TSConstPoint targetPoint = segment.getTargetPoint();
				crossing = bounds.intersection(sourcePoint, targetPoint);
				if (fromSourceFlag != 0)
				{
					if (segment != edge.getTargetEdge())
					{
						points.add((object)targetPoint);
						segment = (TSPEdge)segment.getTargetNode().outEdge();
					}
					else
					{
						segment = null;
					}
				}
				else if (segment != edge.getSourceEdge())
				{
					points.add((object)sourcePoint);
					segment = (TSPEdge)segment.getSourceNode().inEdge();
				}
				else
				{
					segment = null;
				}
			}
			if (fromSourceFlag == 0)
			{
				Collections.reverse(points);
			}
			if (crossing == null)
			{
				if (fromSourceFlag != 0)
				{
					crossing = edge.getTargetPoint();
				}
				else
				{
					crossing = edge.getSourcePoint();
				}
			}
			return crossing;
		}

		/// <summary>
		/// Moves the original labels of preprocessed edges to where the preprocessor's label copies
		/// ended up, then lays out the affected labels again. A fixed label, or every label when
		/// the tailor performs no labeling, is only shifted with ltShiftBounds. Originals,
		/// displaced labels and the preprocessor's spare items are merged in first-seen order
		/// without duplicates. LayoutEdgeLabels runs only if the merged list is not empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreEdgeLabels(TSDGraph graph)
		{
			List newLabels = preprocessor.GetNewLabels();
			Map labelMap = preprocessor.GetLabelMap();
			NodeSet seenLabels = new NodeSet();
			NodeList labels = new NodeList();
			Iterator iterator = newLabels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel labelCopy = (TSEdgeLabel)iterator.next();
				TSEdgeLabel originalLabel = (TSEdgeLabel)labelMap.get(labelCopy);
				TSDGraph edgeGraph = preprocessor.GetEdgeGraph((TSDEdge)labelCopy.getOwner());
				// The copy's centre is local to the graph of the piece that owns it, so it is
				// transformed before being applied to the original label.
				TSPoint center = new TSPoint(labelCopy.getLocalCenter());
				edgeGraph.expandedTransformPoint(center);
				if (labelingTailor.getFixed(originalLabel) || !layoutTailor.getPerformLabeling())
				{
					originalLabel.ltShiftBounds();
				}
				else
				{
					originalLabel.setCenter((TSConstPoint)center);
				}
				if (((Set)seenLabels).add((object)originalLabel))
				{
					((List)labels).add((object)originalLabel);
				}
			}
			iterator = displacedLabels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel displacedLabel = (TSEdgeLabel)iterator.next();
				if (((Set)seenLabels).add((object)displacedLabel))
				{
					((List)labels).add((object)displacedLabel);
				}
			}
			// GetSpareEdges yields labels here; each element is cast to TSEdgeLabel.
			iterator = preprocessor.GetSpareEdges().iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel spareLabel = (TSEdgeLabel)iterator.next();
				if (((Set)seenLabels).add((object)spareLabel))
				{
					((List)labels).add((object)spareLabel);
				}
			}
			if (!((List)labels).isEmpty())
			{
				LayoutEdgeLabels(graph, (List)labels);
			}
		}

		/// <summary>
		/// Gives every edge of the graph, and every intergraph edge grouped under it, weight 15
		/// when its source was moved to a proxy and cost 15 when its target was. Elsewhere these
		/// settings carry source and target attachment sides, and 15 is 1|2|4|8, the four side
		/// values GetNearestSide returns. It matches the side DetachFixedEndpoints puts on proxied
		/// ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkProxyEdgeSides(TSDGraph graph, LayoutSettings2 settings)
		{
			TSArrayList edges = new TSArrayList((Collection)graph.edges());
			List intergraphEdges = (List)intergraphEdgesByGraph.get(graph);
			if (intergraphEdges != null)
			{
				((List)edges).addAll((Collection)intergraphEdges);
			}
			Iterator iterator = ((List)edges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (originalSourceNodes.containsKey(edge))
				{
					settings.SetEdgeWeight(edge, 15);
				}
				if (originalTargetNodes.containsKey(edge))
				{
					settings.SetEdgeCost(edge, 15);
				}
			}
		}

		/// <summary>
		/// Enlarges the graph's margins so its frame covers what the nested layout left outside the
		/// laid-out nodes. When the graph needs boundary routing, the frame limits start from
		/// previousBounds, taken before the dummy nodes were removed, and are pushed outward by the
		/// bounds of the four side-node lists of the layout result. Bends and labels of the
		/// preprocessor's incoming and outgoing edges widen the content box as well. Each margin
		/// becomes its original value plus the distance the content reaches past the local bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdjustGraphMargins(TSDGraph graph, TSConstRect previousBounds, ListContainer sideNodes)
		{
			TSConstRect localBounds = graph.getLocalBounds();
			PrinoVanTailor tailor = graph.getTailor();
			TSRect contentBounds = new TSRect(localBounds);
			if (NeedsBoundaryRouting(graph))
			{
				double left = previousBounds.getLeft();
				double right = previousBounds.getRight();
				double top = previousBounds.getTop();
				double bottom = previousBounds.getBottom();
				// The clearance is half the parent's edge spacing, but never less than 5. Example:
				// spacing 20 gives 10, and spacing 6 gives 5.
				double horizontalClearance = Math.max(5.0, GetParentEdgeSpacing(graph, true) / 2.0);
				double verticalClearance = Math.max(5.0, GetParentEdgeSpacing(graph, false) / 2.0);
				TSRect primaryBounds = MergeNodeBounds(sideNodes.GetPrimaryList());
				TSRect secondaryBounds = MergeNodeBounds(sideNodes.GetSecondaryList());
				TSRect quaternaryBounds = MergeNodeBounds(sideNodes.GetQuaternaryList());
				TSRect tertiaryBounds = MergeNodeBounds(sideNodes.GetTertiaryList());
				// Each test moves one limit from a group's bounds only when a specific other group
				// is null, which MergeNodeBounds returns for an empty list. Limits only move
				// outward: top through max and bottom through min, because y grows upward here,
				// and likewise left through min and right through max.
				if (primaryBounds != null && quaternaryBounds == null)
				{
					top = Math.max(top, primaryBounds.getTop() + verticalClearance);
				}
				if (primaryBounds != null && tertiaryBounds == null)
				{
					bottom = Math.min(bottom, primaryBounds.getBottom() - verticalClearance);
				}
				if (secondaryBounds != null && quaternaryBounds == null)
				{
					top = Math.max(top, secondaryBounds.getTop() + verticalClearance);
				}
				if (secondaryBounds != null && tertiaryBounds == null)
				{
					bottom = Math.min(bottom, secondaryBounds.getBottom() - verticalClearance);
				}
				if (quaternaryBounds != null && primaryBounds == null)
				{
					left = Math.min(left, quaternaryBounds.getLeft() - horizontalClearance);
				}
				if (quaternaryBounds != null && secondaryBounds == null)
				{
					right = Math.max(right, quaternaryBounds.getRight() + horizontalClearance);
				}
				if (tertiaryBounds != null && primaryBounds == null)
				{
					left = Math.min(left, tertiaryBounds.getLeft() - horizontalClearance);
				}
				if (tertiaryBounds != null && secondaryBounds == null)
				{
					right = Math.max(right, tertiaryBounds.getRight() + horizontalClearance);
				}
				// The margins and nested spacings are taken off the outer limits, so the box
				// describes content. Left and bottom move inward by adding, right and top by
				// subtracting.
				left += tailor.getLeftMargin() + tailor.getLeftNestedViewSpacing();
				right -= tailor.getRightMargin() + tailor.getRightNestedViewSpacing();
				top -= tailor.getTopMargin() + tailor.getTopNestedViewSpacing();
				bottom += tailor.getBottomMargin() + tailor.getBottomNestedViewSpacing();
				// contentBounds only grows: it starts as the local bounds and takes any limit that
				// lies outside them.
				if (left < contentBounds.getLeft())
				{
					contentBounds.setLeft(left);
				}
				if (right > contentBounds.getRight())
				{
					contentBounds.setRight(right);
				}
				if (bottom < contentBounds.getBottom())
				{
					contentBounds.setBottom(bottom);
				}
				if (top > contentBounds.getTop())
				{
					contentBounds.setTop(top);
				}
			}
			// Bends and labels of edges that the preprocessor lists as entering or leaving this
			// graph must also fit inside the frame.
			TSDList crossingBends = new TSDList();
			TSDList crossingLabels = new TSDList();
			Iterator iterator = preprocessor.GetIncomingEdges(graph).iterator();
			while (iterator.hasNext())
			{
				TSDEdge incomingEdge = (TSDEdge)iterator.next();
				((List)crossingBends).addAll((Collection)incomingEdge.localBendPoints());
				((List)crossingLabels).addAll((Collection)incomingEdge.labels());
			}
			iterator = preprocessor.GetOutgoingEdges(graph).iterator();
			while (iterator.hasNext())
			{
				TSDEdge outgoingEdge = (TSDEdge)iterator.next();
				((List)crossingBends).addAll((Collection)outgoingEdge.localBendPoints());
				((List)crossingLabels).addAll((Collection)outgoingEdge.labels());
			}
			iterator = ((List)crossingBends).iterator();
			while (iterator.hasNext())
			{
				TSConstPoint bend = (TSConstPoint)iterator.next();
				if (bend.getX() < contentBounds.getLeft())
				{
					contentBounds.setLeft(bend.getX());
				}
				if (bend.getX() > contentBounds.getRight())
				{
					contentBounds.setRight(bend.getX());
				}
				if (bend.getY() < contentBounds.getBottom())
				{
					contentBounds.setBottom(bend.getY());
				}
				if (bend.getY() > contentBounds.getTop())
				{
					contentBounds.setTop(bend.getY());
				}
			}
			iterator = ((List)crossingLabels).iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				TSConstRect labelBounds = label.getLocalBounds();
				if (labelBounds.getLeft() < contentBounds.getLeft())
				{
					contentBounds.setLeft(labelBounds.getLeft());
				}
				if (labelBounds.getRight() > contentBounds.getRight())
				{
					contentBounds.setRight(labelBounds.getRight());
				}
				if (labelBounds.getBottom() < contentBounds.getBottom())
				{
					contentBounds.setBottom(labelBounds.getBottom());
				}
				if (labelBounds.getTop() > contentBounds.getTop())
				{
					contentBounds.setTop(labelBounds.getTop());
				}
			}
			// Margins are rebuilt from the original values, so repeated calls do not stack growth.
			// Example: local left 0, content left -12 and an original left margin of 10 give a
			// left margin of 22.
			if (contentBounds.getLeft() < localBounds.getLeft())
			{
				tailor.setLeftMargin(tailor.getOriginalLeftMargin() + localBounds.getLeft() - contentBounds.getLeft());
			}
			if (contentBounds.getRight() > localBounds.getRight())
			{
				tailor.setRightMargin(tailor.getOriginalRightMargin() + contentBounds.getRight() - localBounds.getRight());
			}
			if (contentBounds.getBottom() < localBounds.getBottom())
			{
				tailor.setBottomMargin(tailor.getOriginalBottomMargin() + localBounds.getBottom() - contentBounds.getBottom());
			}
			if (contentBounds.getTop() > localBounds.getTop())
			{
				tailor.setTopMargin(tailor.getOriginalTopMargin() + contentBounds.getTop() - localBounds.getTop());
			}
			// Tells the nesting manager that the nested graph's bounds changed, so the holding
			// node is updated.
			TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
			if (parentNode != null)
			{
				TSNestingManager.getManager(graphManager).updateOnNestedGraphBoundsChange(parentNode);
			}
		}

		/// <summary>
		/// Runs the label layout task on a graph for the given edge labels. Kind and side from the
		/// labeling tailor are set for every label, but fixed labels are then dropped from the work
		/// list. A fixed label from another graph is first moved inside its own bounds. Free labels
		/// from another graph are limited to that graph's maximum nested bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutEdgeLabels(TSDGraph graph, List labelList)
		{
			// Works on a copy, because fixed labels are removed through the iterator and the
			// caller's list must stay intact.
			NodeList labels = new NodeList((Collection)labelList);
			LabelLayoutTask task = new LabelLayoutTask();
			LayoutOptions5 options = new LayoutOptions5();
			((GraphReference)options).SetGraph(graph);
			Iterator iterator = ((List)labels).iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				options.SetEdgeLabelKind(label, labelingTailor.getAssociation(label));
				options.SetEdgeLabelSide(label, labelingTailor.getRegion(label));
				if (labelingTailor.getFixed(label))
				{
					if (label.getTransformGraph() != graph)
					{
						TSCommonGraphLayoutHelper.moveLabelInsideBounds(label);
					}
					iterator.remove();
				}
			}
			iterator = ((List)labels).iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel freeLabel = (TSEdgeLabel)iterator.next();
				if (freeLabel.getTransformGraph() != graph)
				{
					options.SetLabelBounds((TSLabel)freeLabel, (TSConstRect)TSCommonGraphLayoutHelper.getNestedGraphMaximumBounds((TSDGraph)freeLabel.getTransformGraph()));
				}
			}
			options.SetItems(labels);
			task.Initialize((GraphObjectBase)options);
			task.RunStep();
		}

		/// <summary>
		/// Routes the helper edges of the four side nodes around a fixed subtree with
		/// ConnectorOrderLayout. Style-2 graphs, and style-1 graphs with orthogonal routing, take
		/// half of their tailor's spacings; other graphs take the parent graph's value wherever it
		/// is smaller. Helper edges whose original lies in a movable graph are routed, and every
		/// other edge of the subtree is marked. A routed edge keeps its original's attachment sides
		/// at an end that stays on the original node in a style-2 or orthogonal style-1 graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RouteSideNodeEdges(TSDGraph graph, List sideNodes, List graphs)
		{
			EdgeRouteCache routeCache = new EdgeRouteCache();
			((LayoutSettings2)routeCache).Graph(graph);
			((LayoutSettings4)routeCache).SetAllSidesFlagged(true);
			((LayoutSettings4)routeCache).SetFullyLocked(true);
			((LayoutSettings2)routeCache).FixedNodes(movableConnectors);
			TSArrayList fixedEdges = new TSArrayList();
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph groupGraph = (TSDGraph)iterator.next();
				((List)fixedEdges).addAll((Collection)groupGraph.edges());
				((List)fixedEdges).addAll((Collection)TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(groupGraph));
				int inheritSpacing = 1;
				int layoutStyle = layoutTailor.getLayoutStyle(groupGraph);
				if (layoutStyle == 2)
				{
					TSOrthogonalLayoutInputTailor orthogonalTailor = new TSOrthogonalLayoutInputTailor(bridge.GetInputData(), groupGraph);
					((LayoutSettings4)routeCache).SetGraphVerticalSpacing(orthogonalTailor.getHorizontalSpacingBetweenNodes() / 2.0, groupGraph);
					routeCache.SetGraphHorizontalSpacing(orthogonalTailor.getVerticalSpacingBetweenNodes() / 2.0, groupGraph);
					routeCache.SetGraphEdgeVerticalSpacing(orthogonalTailor.getHorizontalSpacingBetweenEdges() / 2.0, groupGraph);
					routeCache.SetGraphEdgeHorizontalSpacing(orthogonalTailor.getVerticalSpacingBetweenEdges() / 2.0, groupGraph);
					routeCache.SetHorizontalSpacingOnly(groupGraph, orthogonalTailor.getHorizontalSpacingBetweenEdges() / 2.0);
					routeCache.SetVerticalSpacingOnly(groupGraph, orthogonalTailor.getVerticalSpacingBetweenEdges() / 2.0);
					inheritSpacing = 0;
				}
				else if (layoutStyle == 1)
				{
					TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData(), groupGraph);
					if (hierarchicalTailor.getOrthogonalRouting())
					{
						((LayoutSettings4)routeCache).SetGraphVerticalSpacing(hierarchicalTailor.getConstantHorizontalSpacingBetweenNodes() / 2.0, groupGraph);
						routeCache.SetGraphHorizontalSpacing(hierarchicalTailor.getConstantVerticalSpacingBetweenNodes() / 2.0, groupGraph);
						routeCache.SetGraphEdgeVerticalSpacing(hierarchicalTailor.getHorizontalSpacingBetweenEdges() / 2.0, groupGraph);
						routeCache.SetGraphEdgeHorizontalSpacing(hierarchicalTailor.getVerticalSpacingBetweenEdges() / 2.0, groupGraph);
						routeCache.SetHorizontalSpacingOnly(groupGraph, hierarchicalTailor.getHorizontalSpacingBetweenEdges() / 2.0);
						routeCache.SetVerticalSpacingOnly(groupGraph, hierarchicalTailor.getVerticalSpacingBetweenEdges() / 2.0);
						inheritSpacing = 0;
					}
				}
				// Inheritance only lowers values: a parent's spacing replaces the graph's own only
				// when it is smaller.
				if (inheritSpacing != 0)
				{
					TSDGraph parentGraph = (TSDGraph)((PrinoVanObject)groupGraph.getParent()).getOwnerGraph();
					if (((LayoutSettings4)routeCache).GetGraphVerticalSpacing(parentGraph) < ((LayoutSettings4)routeCache).GetGraphVerticalSpacing(groupGraph))
					{
						((LayoutSettings4)routeCache).SetGraphVerticalSpacing(((LayoutSettings4)routeCache).GetGraphVerticalSpacing(parentGraph), groupGraph);
					}
					if (((LayoutSettings4)routeCache).GetGraphHorizontalSpacing(parentGraph) < ((LayoutSettings4)routeCache).GetGraphHorizontalSpacing(groupGraph))
					{
						routeCache.SetGraphHorizontalSpacing(((LayoutSettings4)routeCache).GetGraphHorizontalSpacing(parentGraph), groupGraph);
					}
					if (((LayoutSettings4)routeCache).GetGraphEdgeVerticalSpacing(parentGraph) < ((LayoutSettings4)routeCache).GetGraphEdgeVerticalSpacing(groupGraph))
					{
						routeCache.SetGraphEdgeVerticalSpacing(((LayoutSettings4)routeCache).GetGraphEdgeVerticalSpacing(parentGraph), groupGraph);
					}
					if (((LayoutSettings4)routeCache).GetGraphEdgeHorizontalSpacing(parentGraph) < ((LayoutSettings4)routeCache).GetGraphEdgeHorizontalSpacing(groupGraph))
					{
						routeCache.SetGraphEdgeHorizontalSpacing(((LayoutSettings4)routeCache).GetGraphEdgeHorizontalSpacing(parentGraph), groupGraph);
					}
					if (((LayoutSettings4)routeCache).GetHorizontalSpacing(parentGraph, false) < ((LayoutSettings4)routeCache).GetHorizontalSpacing(groupGraph, false))
					{
						routeCache.SetHorizontalSpacingOnly(groupGraph, ((LayoutSettings4)routeCache).GetHorizontalSpacing(parentGraph, false));
					}
					if (((LayoutSettings4)routeCache).GetHorizontalSpacing(parentGraph, true) < ((LayoutSettings4)routeCache).GetHorizontalSpacing(groupGraph, true))
					{
						routeCache.SetVerticalSpacingOnly(groupGraph, ((LayoutSettings4)routeCache).GetHorizontalSpacing(parentGraph, true));
					}
				}
			}
			TSArrayList sideEdges = new TSArrayList();
			Iterator sideIterator = sideNodes.iterator();
			while (sideIterator.hasNext())
			{
				TSDNode sideNode = (TSDNode)sideIterator.next();
				((List)sideEdges).addAll((Collection)sideNode.inEdges());
				((List)sideEdges).addAll((Collection)sideNode.outEdges());
				((List)sideEdges).addAll((Collection)sideNode.disconnectedEdges());
			}
			sideIterator = ((List)sideEdges).iterator();
			while (sideIterator.hasNext())
			{
				TSDEdge sideEdge = (TSDEdge)sideIterator.next();
				TSDEdge originalEdge = (TSDEdge)((PrinoVanObject)sideEdge).getUserObject();
				if (!IsInFixedGraph(originalEdge))
				{
					routeCache.AddEdge(sideEdge);
				}
			}
			((List)fixedEdges).removeAll((Collection)new NodeSet((Collection)routeCache.GetEdges()));
			// Edges still in fixedEdges after the routed helpers are removed get SetEdgeMarked, so
			// only the helper edges are left for the router to route.
			sideIterator = ((List)fixedEdges).iterator();
			while (sideIterator.hasNext())
			{
				TSDEdge fixedEdge = (TSDEdge)sideIterator.next();
				((LayoutSettings4)routeCache).SetEdgeMarked(fixedEdge, true);
			}
			TSHierarchicalLayoutInputTailor tailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData());
			Iterator routedIterator = routeCache.GetEdges().iterator();
			while (routedIterator.hasNext())
			{
				TSDEdge routedEdge = (TSDEdge)routedIterator.next();
				TSDEdge routedOriginal = (TSDEdge)((PrinoVanObject)routedEdge).getUserObject();
				// A helper shares a node with its original only at the inner end. The frame end
				// sits on a side node and gets no attachment sides here.
				if (routedEdge.getSourceNode() == routedOriginal.getSourceNode())
				{
					TSDGraph sourceOwnerGraph = (TSDGraph)((PrinoVanObject)routedEdge.getSourceNode()).getOwner();
					int sourceOwnerStyle = layoutTailor.getLayoutStyle(sourceOwnerGraph);
					tailor.setGraph(sourceOwnerGraph);
					if (sourceOwnerStyle == 2 || (sourceOwnerStyle == 1 && tailor.getOrthogonalRouting()))
					{
						((LayoutSettings2)routeCache).SetEdgeWeight(routedEdge, TSCommonGraphLayoutHelper.getSourceAttachmentSides(bridge.GetInputData(), routedOriginal));
					}
				}
				if (routedEdge.getTargetNode() == routedOriginal.getTargetNode())
				{
					TSDGraph targetOwnerGraph = (TSDGraph)((PrinoVanObject)routedEdge.getTargetNode()).getOwner();
					int targetOwnerStyle = layoutTailor.getLayoutStyle(targetOwnerGraph);
					tailor.setGraph(targetOwnerGraph);
					if (targetOwnerStyle == 2 || (targetOwnerStyle == 1 && tailor.getOrthogonalRouting()))
					{
						((LayoutSettings2)routeCache).SetEdgeCost(routedEdge, TSCommonGraphLayoutHelper.getTargetAttachmentSides(bridge.GetInputData(), routedOriginal));
					}
				}
			}
			ConnectorOrderLayout connectorLayout = new ConnectorOrderLayout();
			((AlgorithmBase)connectorLayout).Initialize((GraphObjectBase)routeCache);
			connectorLayout.RunStep();
		}

		/// <summary>
		/// Sorts the preprocessor's dummy nodes of a nested graph by which side of the holding
		/// node's bounds lies nearest to their centre. Ties go to left, then right, then bottom,
		/// then top. The left and right lists are then ordered by y, the bottom and top lists by x.
		/// For a graph not nested in a node, all four lists are left untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClassifyDummyNodesBySide(TSDGraph graph, List left, List right, List bottom, List top)
		{
			TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
			if (parentNode != null)
			{
				TSConstRect bounds = parentNode.getBounds();
				Iterator iterator = preprocessor.GetDummyNodes(graph).iterator();
				while (iterator.hasNext())
				{
					TSDNode dummyNode = (TSDNode)iterator.next();
					TSConstPoint center = dummyNode.getCenter();
					double leftDistance = Math.abs(center.getX() - bounds.getLeft());
					double rightDistance = Math.abs(center.getX() - bounds.getRight());
					double bottomDistance = Math.abs(center.getY() - bounds.getBottom());
					double topDistance = Math.abs(center.getY() - bounds.getTop());
					double nearest = leftDistance;
					if (rightDistance < nearest)
					{
						nearest = rightDistance;
					}
					if (bottomDistance < nearest)
					{
						nearest = bottomDistance;
					}
					if (topDistance < nearest)
					{
						nearest = topDistance;
					}
					if (leftDistance == nearest)
					{
						left.add((object)dummyNode);
					}
					else if (rightDistance == nearest)
					{
						right.add((object)dummyNode);
					}
					else if (bottomDistance == nearest)
					{
						bottom.add((object)dummyNode);
					}
					else
					{
						top.add((object)dummyNode);
					}
				}
				NodeCenterXComparer xComparer = new NodeCenterXComparer(this);
				CenterYComparator yComparer = new CenterYComparator(this);
				TSSort.sort(left, (Comparator)yComparer);
				TSSort.sort(right, (Comparator)yComparer);
				TSSort.sort(bottom, (Comparator)xComparer);
				TSSort.sort(top, (Comparator)xComparer);
			}
		}

		/// <summary>
		/// Splits the graph tree into layout groups breadth-first. A nested graph joins the current
		/// group unless it is a root or fixed. A root that is not fixed starts its own group
		/// through recursion, and a fixed graph is skipped together with everything under it.
		/// Recursive groups are added before the current one, so inner groups come ahead of the
		/// groups that contain them, and LayoutAll runs them in that order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectLayoutGroups(TSDGraph graph, List groups, Set roots)
		{
			NodeList group = new NodeList();
			((List)group).add((object)graph);
			int index = 0;
			// The list grows while it is scanned, so index walks it as a queue and the nested
			// graphs of each member are visited once.
			while (index < ((List)group).size())
			{
				TSDGraph member = (TSDGraph)((List)group).get(index);
				index++;
				NodeList nestedGraphs = new NodeList();
				TSNestingManager.buildNestedGraphList(member, nestedGraphs, false);
				Iterator iterator = ((List)nestedGraphs).iterator();
				while (iterator.hasNext())
				{
					TSDGraph nestedGraph = (TSDGraph)iterator.next();
					if (!roots.contains((object)nestedGraph) && !IsFixedGraph(nestedGraph))
					{
						((List)group).add((object)nestedGraph);
					}
					else if (!IsFixedGraph(nestedGraph))
					{
						CollectLayoutGroups(nestedGraph, groups, roots);
					}
				}
			}
			groups.add((object)group);
		}

		/// <summary>
		/// Gathers the graph and, breadth-first, every nested graph that is in the given set, has
		/// style 2, and hangs from a member already gathered. A nested graph of another style ends
		/// the walk below it. The first entry is always the starting graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectOrthogonalGroup(TSDGraph graph, Set graphs)
		{
			NodeList group = new NodeList();
			NodeList nestedGraphs = new NodeList();
			((List)group).add((object)graph);
			int index = 0;
			while (index < ((List)group).size())
			{
				TSDGraph member = (TSDGraph)((List)group).get(index);
				((List)nestedGraphs).clear();
				TSNestingManager.buildNestedGraphList(member, nestedGraphs, false);
				Iterator iterator = ((List)nestedGraphs).iterator();
				while (iterator.hasNext())
				{
					TSDGraph nestedGraph = (TSDGraph)iterator.next();
					if (graphs.contains((object)nestedGraph) && layoutTailor.getLayoutStyle(nestedGraph) == 2)
					{
						((List)group).add((object)nestedGraph);
					}
				}
				index++;
			}
			return group;
		}

		/// <summary>
		/// Edge spacing of the parent graph along one axis, read from the orthogonal tailor for
		/// style 2 and from the hierarchical tailor for style 1. Returns 0 for a graph with no
		/// parent and for any other parent style.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetParentEdgeSpacing(TSDGraph graph, bool horizontal)
		{
			int isHorizontal = (horizontal ? 1 : 0);
			double result = 0.0;
			TSDGraph parentGraph = TSNestingManager.nestedWithinGraph(graph);
			if (parentGraph != null)
			{
				int layoutStyle = layoutTailor.getLayoutStyle(parentGraph);
				double horizontalSpacing = 0.0;
				double verticalSpacing = 0.0;
				if (layoutStyle == 2)
				{
					TSOrthogonalLayoutInputTailor orthogonalTailor = new TSOrthogonalLayoutInputTailor(bridge.GetInputData(), parentGraph);
					horizontalSpacing = orthogonalTailor.getHorizontalSpacingBetweenEdges();
					verticalSpacing = orthogonalTailor.getVerticalSpacingBetweenEdges();
				}
				else if (layoutStyle == 1)
				{
					TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData(), parentGraph);
					horizontalSpacing = hierarchicalTailor.getHorizontalSpacingBetweenEdges();
					verticalSpacing = hierarchicalTailor.getVerticalSpacingBetweenEdges();
				}
				if (isHorizontal != 0)
				{
					result = horizontalSpacing;
				}
				else
				{
					result = verticalSpacing;
				}
			}
			return result;
		}

		/// <summary>
		/// Lays out one graph that is not handled as part of an orthogonal group. The input carries
		/// the graph's constraint manager, the proxy connectors, the key sets of proxied edges, the
		/// side-sorted dummy nodes, margin weights, parent edge spacings, and the preprocessor as
		/// router. Styles 3 and 4 get connectors for replacement edges before the layout, and the
		/// replaced edges are restored after it. The holding node's centre is captured first and
		/// put back at the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutSingleGraph(TSDGraph graph, bool combined, bool keepSize)
		{
			int combinedFlag = (combined ? 1 : 0);
			int keepSizeFlag = (keepSize ? 1 : 0);
			TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
			TSConstPoint parentCenter = null;
			if (parentNode != null)
			{
				parentCenter = parentNode.getLocalCenter();
			}
			ServiceLayoutInput layoutInput = new ServiceLayoutInput(graph, bridge.GetInputData());
			layoutInput.UseSeed(bridge.IsIncrementalLayout());
			((LayoutSettings2)layoutInput).ConstraintManager(GetConstraintManager(graph));
			layoutInput.Converged(combinedFlag != 0);
			layoutInput.ExtraNodes(proxyConnectors);
			layoutInput.SetHighlightedEdges(originalSourceNodes.keySet());
			layoutInput.SetSelectedEdges(originalTargetNodes.keySet());
			// With keepSize the graph's size stays as it is; otherwise the target box and the
			// tailor's drawing fitting apply.
			if (keepSizeFlag == 0)
			{
				layoutInput.Scale(targetWidth);
				layoutInput.Offset(targetHeight);
				layoutInput.Padding(layoutTailor.getDrawingFitting());
			}
			NodeList leftNodes = new NodeList();
			NodeList rightNodes = new NodeList();
			NodeList bottomNodes = new NodeList();
			NodeList topNodes = new NodeList();
			ClassifyDummyNodesBySide(graph, (List)leftNodes, (List)rightNodes, (List)bottomNodes, (List)topNodes);
			layoutInput.NodeGroupA((List)leftNodes);
			layoutInput.NodeGroupB((List)rightNodes);
			layoutInput.NodeGroupC((List)bottomNodes);
			layoutInput.NodeGroupD((List)topNodes);
			PrinoVanTailor tailor = graph.getTailor();
			layoutInput.LeftWeight(tailor.getLeftMargin() + tailor.getLeftNestedViewSpacing());
			layoutInput.RightWeight(tailor.getRightMargin() + tailor.getRightNestedViewSpacing());
			layoutInput.TopWeight(tailor.getTopMargin() + tailor.getTopNestedViewSpacing());
			layoutInput.BottomWeight(tailor.getBottomMargin() + tailor.getBottomNestedViewSpacing());
			layoutInput.BottomMargin(GetParentEdgeSpacing(graph, true));
			layoutInput.TopMargin(GetParentEdgeSpacing(graph, false));
			layoutInput.ExcludedNodes(GetBoundaryConnectors(graph));
			((LayoutSettings2)layoutInput).Router(preprocessor);
			int layoutStyle = layoutTailor.getLayoutStyle(graph);
			if (layoutStyle == 4 || layoutStyle == 3)
			{
				AddReplacementConnectors(graph);
			}
			GeneralLayoutTask task = new GeneralLayoutTask();
			((AlgorithmBase)task).Initialize((GraphObjectBase)layoutInput);
			task.RunStep();
			// Connectors used by the graph's own edges leave the movable set, so later layouts of
			// enclosing graphs do not move them.
			Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge laidOutEdge = (TSDEdge)iterator.next();
				movableConnectors.remove(laidOutEdge.getSourceConnector());
				movableConnectors.remove(laidOutEdge.getTargetConnector());
			}
			if (layoutStyle == 4 || layoutStyle == 3)
			{
				RestoreReplacedEdges(graph);
			}
			// FinishGraphLabels receives the result's auxiliary list as the labels to exclude.
			LayoutResult result = (LayoutResult)task.GetOutput();
			FinishGraphLabels(graph, result.GetAuxiliaryList());
			// UpdateConstraintFulfillment, which LayoutGroup calls right after this method, reads
			// the node map stored here as levels.
			if (layoutTailor.getLayoutStyle(graph) == 1)
			{
				nodeValueCache.GetPrimaryMap().putAll(result.GetNodeMap());
			}
			if (layoutTailor.getLayoutStyle(graph) == 4)
			{
				nodeValueCache.GetSecondaryMap().putAll(result.GetEdgeMap());
			}
			// Bounds are read before the dummy nodes are removed and the bounds update, and
			// AdjustGraphMargins uses them as the earlier frame.
			TSConstRect localBounds = graph.getLocalBounds();
			preprocessor.RemoveDummyNodes(graph);
			graph.updateBounds();
			AdjustGraphMargins(graph, localBounds, (ListContainer)result);
			PlaceBoundaryConnectors(graph);
			if (parentNode != null)
			{
				parentNode.setLocalCenter(parentCenter);
			}
		}

		/// <summary>
		/// Returns a node to its original size at the origin for a full relayout. An expanded node
		/// also gets its original size set to zero and its nested graph's transform reset, and the
		/// nesting manager is told about the change. The connectors and labels on the node are
		/// reset as well.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetNode(TSDNode node)
		{
			node.assignBounds(0f, 0f, node.getOriginalWidth(), node.getOriginalHeight());
			if (node.isExpanded())
			{
				node.setOriginalSize(0.0, 0.0);
				TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
				nestedGraph.updateTransform(new TSExpTransform());
				TSNestingManager nestingManager = TSNestingManager.getManager((TSDGraphManager)((PrinoVanObject)node).getOwner().getOwnerGraphManager());
				nestingManager.updateOnNestedGraphBoundsChange(node);
			}
			if (!node.connectors().isEmpty())
			{
				Iterator iterator = node.connectors().iterator();
				while (iterator.hasNext())
				{
					TSConnector connector = (TSConnector)iterator.next();
					ResetConnector(connector);
				}
			}
			if (!node.labels().isEmpty())
			{
				Iterator labelIterator = node.labels().iterator();
				while (labelIterator.hasNext())
				{
					TSLabel label = (TSLabel)labelIterator.next();
					ResetLabel(label);
				}
			}
		}

		/// <summary>
		/// Decides whether an edge end must be routed inside graph rather than replaced. The walk
		/// climbs from the node through the graphs holding it until it reaches graph or a graph
		/// with no parent. An expanded holder whose graph is movable and not style 3 or 4 sets the
		/// result, and a collapsed holder clears it. Finally, graph itself sets the result when it
		/// is movable and not style 3 or 4, whatever the walk found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool NeedsOwnRouting(TSDNode node, TSDGraph graph)
		{
			int needsRouting = 0;
			while (node.getOwnerGraph() != graph && node.getOwnerGraph().getParent() != null)
			{
				TSDGraph ownerGraph = (TSDGraph)node.getOwnerGraph();
				node = TSNestingManager.nestedWithinNode(ownerGraph);
				if (node.isExpanded())
				{
					int layoutStyle = layoutTailor.getLayoutStyle(ownerGraph);
					if (!IsFixedGraph(ownerGraph) && layoutStyle != 3 && layoutStyle != 4)
					{
						needsRouting = 1;
					}
				}
				else
				{
					needsRouting = 0;
				}
			}
			int graphLayoutStyle = layoutTailor.getLayoutStyle(graph);
			if (!IsFixedGraph(graph) && graphLayoutStyle != 3 && graphLayoutStyle != 4)
			{
				needsRouting = 1;
			}
			return needsRouting != 0;
		}

		/// <summary>
		/// Spreads the given bends along one side of a node. The box and the points rotate until
		/// the side value becomes 2, SpreadPointsAlongBottom lines the points up on the box's
		/// bottom edge, and each point's y is reduced by 1. The points then keep rotating in the
		/// same sense until the side value returns to its start. The new positions go to the path
		/// nodes in list order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DistributeBendsOnSide(TSDNode node, List pathNodes, int side)
		{
			TSRect box = new TSRect(node.getBounds());
			TSArrayList points = new TSArrayList(pathNodes.size());
			Iterator iterator = pathNodes.iterator();
			while (iterator.hasNext())
			{
				TSPNode pathNode = (TSPNode)iterator.next();
				((List)points).add((object)new TSPoint(pathNode.getCenter()));
			}
			int startSide = side;
			while (side != 2)
			{
				side = TSCommonGraphLayoutHelper.rotateSide(side);
				box.rotate();
				Iterator rotateIterator = ((List)points).iterator();
				while (rotateIterator.hasNext())
				{
					TSPoint rotated = (TSPoint)rotateIterator.next();
					rotated.rotate();
				}
			}
			SpreadPointsAlongBottom((TSConstRect)box, (List)points);
			Iterator lowerIterator = ((List)points).iterator();
			while (lowerIterator.hasNext())
			{
				TSPoint lowered = (TSPoint)lowerIterator.next();
				lowered.setY(lowered.getY() - 1f);
			}
			// The box is not rotated back, because only the points are used after spreading.
			while (side != startSide)
			{
				side = TSCommonGraphLayoutHelper.rotateSide(side);
				Iterator rotateBackIterator = ((List)points).iterator();
				while (rotateBackIterator.hasNext())
				{
					TSPoint rotatedBack = (TSPoint)rotateBackIterator.next();
					rotatedBack.rotate();
				}
			}
			Iterator nodeIterator = pathNodes.iterator();
			Iterator pointIterator = ((List)points).iterator();
			while (pointIterator.hasNext())
			{
				TSPoint placedPoint = (TSPoint)pointIterator.next();
				TSPNode placedNode = (TSPNode)nodeIterator.next();
				placedNode.setCenter((TSConstPoint)placedPoint);
			}
		}

		/// <summary>
		/// A null list stands for no bends. The level direction picks the sides for forward and
		/// backward bends: direction 0 uses sides 1 and 0, 2 uses 0 and 1, 1 uses 3 and 2, and 3
		/// uses 2 and 3. Any other value leaves the bends alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DistributeBends(TSDNode node, List forwardNodes, List backwardNodes, int levelDirection)
		{
			if (forwardNodes == null)
			{
				forwardNodes = Collections.EMPTY_LIST;
			}
			if (backwardNodes == null)
			{
				backwardNodes = Collections.EMPTY_LIST;
			}
			if (levelDirection == 0)
			{
				DistributeBendsOnSide(node, forwardNodes, 1);
				DistributeBendsOnSide(node, backwardNodes, 0);
			}
			else if (levelDirection == 2)
			{
				DistributeBendsOnSide(node, forwardNodes, 0);
				DistributeBendsOnSide(node, backwardNodes, 1);
			}
			else if (levelDirection == 1)
			{
				DistributeBendsOnSide(node, forwardNodes, 3);
				DistributeBendsOnSide(node, backwardNodes, 2);
			}
			else if (levelDirection == 3)
			{
				DistributeBendsOnSide(node, forwardNodes, 2);
				DistributeBendsOnSide(node, backwardNodes, 3);
			}
		}

		/// <summary>
		/// Raises each margin that is below its original value back to that value; larger margins
		/// stay.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClampMargins(PrinoVanTailor tailor)
		{
			if (tailor.getTopMargin() < tailor.getOriginalTopMargin())
			{
				tailor.setTopMargin(tailor.getOriginalTopMargin());
			}
			if (tailor.getBottomMargin() < tailor.getOriginalBottomMargin())
			{
				tailor.setBottomMargin(tailor.getOriginalBottomMargin());
			}
			if (tailor.getLeftMargin() < tailor.getOriginalLeftMargin())
			{
				tailor.setLeftMargin(tailor.getOriginalLeftMargin());
			}
			if (tailor.getRightMargin() < tailor.getOriginalRightMargin())
			{
				tailor.setRightMargin(tailor.getOriginalRightMargin());
			}
		}

		/// <summary>
		/// Prepares a label for layout. A label that is not fixed, when labeling is on, moves to
		/// the origin with its size kept. An edge label also loses its distance from source and its
		/// offset, and an object label returns to its default offset. All other labels are only
		/// shifted with ltShiftBounds, and any of them that is not an edge label is cast to
		/// TSRectangularObjectLabel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetLabel(TSLabel label)
		{
			if (!labelingTailor.getFixed(label) && labelingTailor.getPerformLabeling())
			{
				label.assignBounds(0f, 0f, label.getLocalWidth(), label.getLocalHeight());
				if (label is TSEdgeLabel)
				{
					TSEdgeLabel edgeLabel = (TSEdgeLabel)label;
					edgeLabel.setDistanceFromSource(0f);
					edgeLabel.setLocalOffset(0.0, 0.0);
				}
				else if (label is TSRectangularObjectLabel)
				{
					TSRectangularObjectLabel objectLabel = (TSRectangularObjectLabel)label;
					objectLabel.setDefaultOffset();
				}
			}
			else if (label is TSEdgeLabel)
			{
				TSEdgeLabel shiftedEdgeLabel = (TSEdgeLabel)label;
				shiftedEdgeLabel.ltShiftBounds();
			}
			else
			{
				TSRectangularObjectLabel shiftedObjectLabel = (TSRectangularObjectLabel)label;
				shiftedObjectLabel.ltShiftBounds();
			}
		}

		/// <summary>
		/// Picks the side node for a frame crossing point, based on the nearest side of the node's
		/// bounds. The left node is the default, and right, bottom and top are tested in that
		/// order, so a tie between left and right goes to right. Example: bounds x 0 to 100 and y 0
		/// to 50 with the point (100, 20) give right distance 0, the nearest, so the result is
		/// rightNode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDNode SelectSideNode(TSConstPoint point, TSDNode node, TSDNode leftNode, TSDNode rightNode, TSDNode bottomNode, TSDNode topNode)
		{
			TSConstRect bounds = node.getBounds();
			double leftDistance = Math.abs(bounds.getLeft() - point.getX());
			double rightDistance = Math.abs(bounds.getRight() - point.getX());
			double bottomDistance = Math.abs(bounds.getBottom() - point.getY());
			double topDistance = Math.abs(bounds.getTop() - point.getY());
			double nearest = Math.min(Math.min(leftDistance, rightDistance), Math.min(bottomDistance, topDistance));
			TSDNode result = leftNode;
			if (rightDistance == nearest)
			{
				result = rightNode;
			}
			else if (bottomDistance == nearest)
			{
				result = bottomNode;
			}
			else if (topDistance == nearest)
			{
				result = topNode;
			}
			return result;
		}

		/// <summary>
		/// Adds the point to the set for the side of the node's bounds it lies nearest to. Ties go
		/// to left, then right, then bottom, then top, as in GetNearestSide.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssignToSide(TSConstPoint point, TSDNode node, Set left, Set right, Set bottom, Set top)
		{
			double leftDistance = Math.abs(node.getLeft() - point.getX());
			double rightDistance = Math.abs(node.getRight() - point.getX());
			double bottomDistance = Math.abs(node.getBottom() - point.getY());
			double topDistance = Math.abs(node.getTop() - point.getY());
			double nearest = leftDistance;
			Set sideSet = left;
			if (rightDistance < nearest)
			{
				nearest = rightDistance;
				sideSet = right;
			}
			if (bottomDistance < nearest)
			{
				nearest = bottomDistance;
				sideSet = bottom;
			}
			if (topDistance < nearest)
			{
				sideSet = top;
			}
			sideSet.add((object)point);
		}

		/// <summary>
		/// True when the next point lies on the inner side of the side the point was assigned to.
		/// That means a greater x than a left-side point, a smaller x than a right-side point, a
		/// greater y than a bottom-side point, or a smaller y than a top-side point. A point in no
		/// set never counts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsBacktracking(TSConstPoint sidePoint, TSConstPoint nextPoint, Set left, Set right, Set bottom, Set top)
		{
			int result = 0;
			if (left.contains(sidePoint))
			{
				result = ((nextPoint.getX() > sidePoint.getX()) ? 1 : 0);
			}
			else if (right.contains(sidePoint))
			{
				result = ((nextPoint.getX() < sidePoint.getX()) ? 1 : 0);
			}
			else if (bottom.contains(sidePoint))
			{
				result = ((nextPoint.getY() > sidePoint.getY()) ? 1 : 0);
			}
			else if (top.contains(sidePoint))
			{
				result = ((nextPoint.getY() < sidePoint.getY()) ? 1 : 0);
			}
			return result != 0;
		}

		/// <summary>
		/// Places the points evenly along the bottom edge of rect. First each point gets a sort
		/// key. A point with y above the centre moves to the nearer vertical edge, which adds that
		/// distance. Every point then adds its height above the bottom, and then its distance to
		/// the centre line, with the key negated for points left of that line. PlacementComparer
		/// orders the keys. Example: width 100 and three points give spacing 25, so the points land
		/// at x = left+25, left+50 and left+75.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SpreadPointsAlongBottom(TSConstRect rect, List points)
		{
			TSArrayList offsets = new TSArrayList(points.size());
			Iterator iterator = points.iterator();
			while (iterator.hasNext())
			{
				TSPoint bendPoint = (TSPoint)iterator.next();
				((List)offsets).add((object)new PointOffset(bendPoint));
			}
			iterator = ((List)offsets).iterator();
			while (iterator.hasNext())
			{
				PointOffset pointOffset = (PointOffset)iterator.next();
				// The x set here changes which half the later step sees, so a moved point is
				// measured from the edge it was put on.
				if (PointOffset.GetPoint(pointOffset).getY() > rect.getCenterY())
				{
					if (PointOffset.GetPoint(pointOffset).getX() < rect.getCenterX())
					{
						PointOffset.AddToOffset(pointOffset, PointOffset.GetPoint(pointOffset).getX() - rect.getLeft());
						PointOffset.GetPoint(pointOffset).setX(rect.getLeft());
					}
					else
					{
						PointOffset.AddToOffset(pointOffset, rect.getRight() - PointOffset.GetPoint(pointOffset).getX());
						PointOffset.GetPoint(pointOffset).setX(rect.getRight());
					}
				}
			}
			iterator = ((List)offsets).iterator();
			while (iterator.hasNext())
			{
				PointOffset offsetToBottom = (PointOffset)iterator.next();
				PointOffset.AddToOffset(offsetToBottom, PointOffset.GetPoint(offsetToBottom).getY() - rect.getBottom());
			}
			iterator = ((List)offsets).iterator();
			while (iterator.hasNext())
			{
				PointOffset offsetFromCentre = (PointOffset)iterator.next();
				if (PointOffset.GetPoint(offsetFromCentre).getX() < rect.getCenterX())
				{
					PointOffset.AddToOffset(offsetFromCentre, rect.getCenterX() - PointOffset.GetPoint(offsetFromCentre).getX());
					PointOffset.SetOffset(offsetFromCentre, -PointOffset.GetOffset(offsetFromCentre));
				}
				else
				{
					PointOffset.AddToOffset(offsetFromCentre, PointOffset.GetPoint(offsetFromCentre).getX() - rect.getCenterX());
				}
			}
			TSSort.sort((List)offsets, (Comparator)new PlacementComparer(this));
			double spacing = rect.getWidth() / (points.size() + 1);
			double x = rect.getLeft() + spacing;
			Iterator placeIterator = ((List)offsets).iterator();
			while (placeIterator.hasNext())
			{
				PointOffset placedOffset = (PointOffset)placeIterator.next();
				PointOffset.GetPoint(placedOffset).setLocation(x, rect.getBottom());
				x += spacing;
			}
		}

		/// <summary>
		/// A bundle is kept only when every edge lies in a style-2 graph and every graph between
		/// each end node and that graph is also style 2. The walk stops at the first failure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsBundleSupported(TSBundleConstraint constraint)
		{
			int supported = 1;
			Iterator iterator = constraint.getEdgeList().iterator();
			while (iterator.hasNext() && supported != 0)
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				TSDGraph edgeGraph = (TSDGraph)((TSGEdge)edge).getTransformGraph();
				if (layoutTailor.getLayoutStyle(edgeGraph) != 2)
				{
					supported = 0;
					continue;
				}
				TSArrayList endpoints = new TSArrayList(2);
				((List)endpoints).add((object)edge.getSourceNode());
				((List)endpoints).add((object)edge.getTargetNode());
				Iterator endpointIterator = ((List)endpoints).iterator();
				while (endpointIterator.hasNext() && supported != 0)
				{
					TSDNode node = (TSDNode)endpointIterator.next();
					while (((PrinoVanObject)node).getOwner() != edgeGraph && supported != 0)
					{
						TSDGraph ownerGraph = (TSDGraph)((PrinoVanObject)node).getOwner();
						if (layoutTailor.getLayoutStyle(ownerGraph) != 2)
						{
							supported = 0;
						}
						node = (TSDNode)ownerGraph.getParent();
					}
				}
			}
			return supported != 0;
		}

		/// <summary>
		/// Returns the graph whose manager receives the constraint in DistributeConstraints. A
		/// route constraint uses its edge's transform graph. A bundle constraint uses the deepest
		/// graph that holds the transform graphs of all its edges. Node-based constraints use the
		/// owner of the first node, and edge-list constraints use the transform graph of the first
		/// edge. Any other kind returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDGraph GetConstraintGraph(SynoFenConstraint constraint)
		{
			TSDGraph result = null;
			if (constraint is TSRouteConstraint)
			{
				result = (TSDGraph)((PrinoVanMember)((TSRouteConstraint)constraint).getEdge()).getTransformGraph();
			}
			else if (constraint is TSBundleConstraint)
			{
				Iterator iterator = ((TSBundleConstraint)constraint).getEdgeList().iterator();
				result = (TSDGraph)((TSGEdge)(TSDEdge)iterator.next()).getTransformGraph();
				// ancestors runs from the first edge's graph up to the top. Each later edge climbs
				// until it meets this chain, and chain entries below the meeting graph are
				// dropped. Example: the chain G3, G2, G1, A and an edge in G4 under G2 leave G2,
				// G1, A, so the result is G2.
				NodeList ancestors = new NodeList();
				while (result != null)
				{
					((LinkedList)ancestors).add((object)result);
					result = TSNestingManager.nestedWithinGraph(result);
				}
				NodeSet ancestorSet = new NodeSet((Collection)ancestors);
				while (iterator.hasNext())
				{
					result = (TSDGraph)((TSGEdge)(TSDEdge)iterator.next()).getTransformGraph();
					while (!((Set)ancestorSet).contains(result))
					{
						result = TSNestingManager.nestedWithinGraph(result);
					}
					while (((LinkedList)ancestors).getFirst() != (object)result)
					{
						((Set)ancestorSet).remove(((LinkedList)ancestors).removeFirst());
					}
				}
				result = (TSDGraph)((LinkedList)ancestors).getFirst();
			}
			else if (constraint is TSHasSingleNodeConstraint)
			{
				TSHasSingleNodeConstraint singleNodeConstraint = (TSHasSingleNodeConstraint)constraint;
				result = (TSDGraph)singleNodeConstraint.getNode().getOwnerGraph();
			}
			else if (constraint is TSHasNodeListConstraint)
			{
				List nodeList = ((TSHasNodeListConstraint)constraint).getNodeList();
				TSDNode firstNode = (TSDNode)nodeList.get(0);
				result = (TSDGraph)firstNode.getOwnerGraph();
			}
			else if (constraint is TSHasTwoNodeListsConstraint)
			{
				TSHasTwoNodeListsConstraint twoListConstraint = (TSHasTwoNodeListsConstraint)constraint;
				TSDNode firstListNode = (TSDNode)twoListConstraint.getFirstNodeList().get(0);
				result = (TSDGraph)firstListNode.getOwnerGraph();
			}
			else if (constraint is TSHasEdgeListConstraint)
			{
				TSHasEdgeListConstraint edgeListConstraint = (TSHasEdgeListConstraint)constraint;
				List edgeList = edgeListConstraint.getEdgeList();
				TSDEdge firstEdge = (TSDEdge)edgeList.get(0);
				result = (TSDGraph)((TSGEdge)firstEdge).getTransformGraph();
			}
			return result;
		}

		/// <summary>
		/// A route constraint is kept only when its edge lies in a style-2 graph and every graph
		/// between that graph and the route nodes or edge ends is style 2. Every expanded route
		/// node must also hold a style-2 graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsRouteSupported(TSRouteConstraint constraint)
		{
			TSDGraph edgeGraph = (TSDGraph)((PrinoVanMember)constraint.getEdge()).getTransformGraph();
			if (layoutTailor.getLayoutStyle(edgeGraph) != 2)
			{
				return false;
			}
			List nodeList = constraint.getNodeList();
			TSArrayList routeNodes = new TSArrayList(nodeList.size() + 2);
			((List)routeNodes).addAll((Collection)nodeList);
			((List)routeNodes).add((object)constraint.getEdge().getSourceNode());
			((List)routeNodes).add((object)constraint.getEdge().getTargetNode());
			Iterator iterator = ((List)routeNodes).iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				while (node.getOwnerGraph() != edgeGraph)
				{
					if (layoutTailor.getLayoutStyle((TSDGraph)node.getOwnerGraph()) != 2)
					{
						return false;
					}
					node = TSNestingManager.nestedWithinNode((TSDGraph)node.getOwnerGraph());
				}
			}
			iterator = nodeList.iterator();
			while (iterator.hasNext())
			{
				TSDNode routeNode = (TSDNode)iterator.next();
				if (routeNode.isExpanded() && layoutTailor.getLayoutStyle(TSNestingManager.getNestedGraph(routeNode)) != 2)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Appends value to the list stored under key, creating the list on first use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddToListMap(object key, Map map, object value)
		{
			List values = (List)map.get(key);
			if (values == null)
			{
				values = new NodeList();
				map.put(key, (object)values);
			}
			values.add(value);
		}

		/// <summary>
		/// Returns the intergraph edges under the anchor that join a node in the set to a node
		/// outside it. Edges with both ends in the set are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetCrossingEdges(LinkedHashSet nodes)
		{
			TSArrayList crossingEdges = new TSArrayList();
			Iterator iterator = ((HashSet)nodes).iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				Iterator edgeIterator = node.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					if (edge.isIntergraphEdge() && edge.isUnderAnchorGraph() && !((HashSet)nodes).contains(edge.getOtherNode((TSNode)node)))
					{
						((List)crossingEdges).add((object)edge);
					}
				}
			}
			return (List)crossingEdges;
		}

		/// <summary>
		/// Lays out one group of graphs. A group of several graphs is first laid out together, or
		/// in an incremental layout only has its node bounds updated. A new preprocessor takes the
		/// group's intergraph edges, and those edges stay out of the graph manager while each graph
		/// is laid out, innermost first. Afterwards the margins freeze, the edges return with
		/// merged paths and restored labels, and the preprocessor's routed edges are removed with
		/// frame bounds kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutGroup(List graphs)
		{
			int combined = 0;
			displacedLabels = new NodeList();
			if (bridge.IsIncrementalLayout())
			{
				if (graphs.size() > 1)
				{
					UpdateNodeBounds(graphs);
				}
			}
			else if (graphs.size() > 1)
			{
				LayoutGraphsTogether(graphs);
				combined = 1;
			}
			preprocessor = new EdgeRoutingPreprocessor();
			InitializePreprocessor(graphs);
			Iterator iterator = preprocessor.GetEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge originalEdge = (TSDEdge)iterator.next();
				// The original edges are out of the manager during the per-graph layouts, so those
				// layouts do not see them.
				graphManager.remove((TSEdge)originalEdge);
			}
			NodeSet graphSet = new NodeSet((Collection)graphs);
			ListIterator listIterator = graphs.listIterator(graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph member = (TSDGraph)listIterator.previous();
				// An invisible graph keeps its size, and so does a nested graph whose subtree
				// holds at most 70 percent of its parent's nodes. Example: 7 nodes under a parent
				// totalling 10 gives 7 <= 7, so the size is kept.
				int keepSize = (member.isViewable() ? 0 : 1);
				if (member != graphManager.getAnchorGraph())
				{
					int nodeCount = ((Integer)nodeCounts.get(member)).intValue();
					int parentNodeCount = ((Integer)nodeCounts.get(((PrinoVanObject)member.getParent()).getOwner())).intValue();
					if ((double)nodeCount <= parentNodeCount * 0.7)
					{
						keepSize = 1;
					}
				}
				UpdateAttachmentSides(member);
				// A style-2 graph is laid out together with its style-2 descendants in the group
				// only when its parent is outside the group or not style 2; otherwise the parent's
				// group call covers it. UpdateConstraintFulfillment then runs for each graph laid
				// out.
				if (layoutTailor.getLayoutStyle(member) == 2)
				{
					TSDGraph parentGraph = TSNestingManager.nestedWithinGraph(member);
					if (!((Set)graphSet).contains(parentGraph) || layoutTailor.getLayoutStyle(parentGraph) != 2)
					{
						List orthogonalGroup = CollectOrthogonalGroup(member, (Set)graphSet);
						LayoutOrthogonalGroup(orthogonalGroup, combined != 0, keepSize != 0);
						Iterator groupIterator = orthogonalGroup.iterator();
						while (groupIterator.hasNext())
						{
							TSDGraph groupMember = (TSDGraph)groupIterator.next();
							UpdateConstraintFulfillment(groupMember);
						}
					}
				}
				else
				{
					LayoutSingleGraph(member, combined != 0, keepSize != 0);
					UpdateConstraintFulfillment(member);
				}
			}
			Iterator graphIterator = graphs.iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph frozenGraph = (TSDGraph)graphIterator.next();
				// Original margins stop updating while the edges return and the frames change; the
				// last loop turns updating back on.
				frozenGraph.setUpdateOriginalMargins(false);
			}
			graphIterator = preprocessor.GetEdges().iterator();
			while (graphIterator.hasNext())
			{
				TSDEdge reinsertedEdge = (TSDEdge)graphIterator.next();
				graphManager.insert((TSEdge)reinsertedEdge);
			}
			// The merged paths can be built only after the originals are back in the manager.
			RerouteOriginalEdges();
			RestoreEdgeLabels((TSDGraph)graphs.get(0));
			// Frames are captured before RemoveRoutedEdges, and RestoreFrameBounds writes them
			// back afterwards, so the frames end up as they were before the routed edges went.
			TSConstRect[] frameBounds = CaptureFrameBounds(graphs);
			preprocessor.RemoveRoutedEdges();
			RestoreFrameBounds(graphs, frameBounds);
			Iterator thawIterator = graphs.iterator();
			while (thawIterator.hasNext())
			{
				TSDGraph thawedGraph = (TSDGraph)thawIterator.next();
				thawedGraph.setUpdateOriginalMargins(true);
			}
		}

		/// <summary>
		/// For each graph in the group whose holding node sits in another graph of the group, when
		/// either of the two graphs is style 1, adds separation constraints between the holding
		/// node and the far ends of its intergraph edges. Each incident edge that is not excluded
		/// is replaced by two edges through a dummy node in the parent graph. One constraint per
		/// direction, at priority 10000, has the holding node in its second list and the dummy
		/// nodes in its first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSeparationConstraints(List graphs, DrawingSettings settings, List excludedEdges)
		{
			TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData());
			removedEdges = new NodeList();
			dummyNodes = new NodeList();
			separationConstraints = new NodeList();
			NodeSet excluded = new NodeSet((Collection)excludedEdges);
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				TSDNode parentNode = TSNestingManager.nestedWithinNode(member);
				if (parentNode == null || !graphs.contains((object)parentNode.getOwnerGraph()))
				{
					continue;
				}
				TSDGraph parentGraph = (TSDGraph)parentNode.getOwnerGraph();
				if (layoutTailor.getLayoutStyle(member) == 1 || layoutTailor.getLayoutStyle(parentGraph) == 1)
				{
					TSSeparationConstraint[] constraintsByDirection = new TSSeparationConstraint[4];
					List intergraphEdges = parentNode.buildIncidentIntergraphEdgeList(false, true, false, false, false);
					// Both directions start at -1. If only the child is style 1, both take the
					// child's level direction. If only the parent is, both take the parent's. If
					// both are, each takes its own.
					int childFirstDirection = -1;
					int parentFirstDirection = -1;
					if (layoutTailor.getLayoutStyle(member) == 1)
					{
						hierarchicalTailor.setGraph(member);
						parentFirstDirection = hierarchicalTailor.getLevelDirection();
						childFirstDirection = parentFirstDirection;
					}
					if (layoutTailor.getLayoutStyle(parentGraph) == 1)
					{
						hierarchicalTailor.setGraph(parentGraph);
						parentFirstDirection = hierarchicalTailor.getLevelDirection();
						if (childFirstDirection == -1)
						{
							childFirstDirection = parentFirstDirection;
						}
					}
					LayoutConstraintSettings graphSettings = settings.GetStyle(parentGraph);
					TSConstraintManager manager = graphSettings.ConstraintManager();
					Iterator edgeIterator = intergraphEdges.iterator();
					while (edgeIterator.hasNext())
					{
						TSDEdge edge = (TSDEdge)edgeIterator.next();
						if (!((Set)excluded).contains(edge))
						{
							TSDNode dummyNode = (TSDNode)parentGraph.addNode();
							dummyNodes.add((object)dummyNode);
							graphManager.addEdge(edge.getSourceNode(), (TSNode)dummyNode);
							graphManager.addEdge((TSNode)dummyNode, edge.getTargetNode());
							graphManager.remove((TSEdge)edge);
							removedEdges.add((object)edge);
							int sourceInside = 0;
							if (TSNestingManager.getExpandedParentOf(member, (TSDNode)edge.getSourceNode()) != null)
							{
								sourceInside = 1;
							}
							// When the two directions are equal or reversed, the parent's
							// direction decides; otherwise the child's does. The second argument
							// of getDirection tells whether the source lies inside the child
							// graph.
							int direction;
							if (AreAlignedDirections(childFirstDirection, parentFirstDirection))
							{
								direction = TSCommonGraphLayoutHelper.getDirection(parentFirstDirection, sourceInside != 0);
							}
							else
							{
								direction = TSCommonGraphLayoutHelper.getDirection(childFirstDirection, sourceInside != 0);
							}
							// The array has four slots, so getDirection has to return 0 to 3 here.
							// Each slot's constraint is created on first use and shared by later
							// dummy nodes with the same direction.
							TSSeparationConstraint constraint = constraintsByDirection[direction];
							if (constraint == null)
							{
								constraint = new TSSeparationConstraint();
								constraint.setDirection(direction);
								constraintsByDirection[direction] = constraint;
								constraint.addNodeToSecondList((TSNode)parentNode);
								constraint.setPriority(10000);
								manager.addConstraint((TSConstraint)constraint);
								separationConstraints.add((object)constraint);
							}
							constraint.addNodeToFirstList((TSNode)dummyNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// For every helper edge on the side nodes, disconnected ones included, merges its route
		/// into the original edge unless the original lies in a fixed graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplySideNodeRoutes(List sideNodes, TSConstRect bounds)
		{
			Iterator iterator = sideNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode sideNode = (TSDNode)iterator.next();
				Iterator edgeIterator = sideNode.inAndOutEdgeIterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge routedEdge = (TSDEdge)edgeIterator.next();
					TSDEdge originalEdge = (TSDEdge)((PrinoVanObject)routedEdge).getUserObject();
					if (!IsInFixedGraph(originalEdge))
					{
						MergeRerouteIntoEdge(originalEdge, routedEdge, bounds);
					}
				}
				Iterator disconnectedIterator = sideNode.disconnectedEdges().iterator();
				while (disconnectedIterator.hasNext())
				{
					TSDEdge disconnectedEdge = (TSDEdge)disconnectedIterator.next();
					TSDEdge disconnectedOriginal = (TSDEdge)((PrinoVanObject)disconnectedEdge).getUserObject();
					if (!IsInFixedGraph(disconnectedOriginal))
					{
						MergeRerouteIntoEdge(disconnectedOriginal, disconnectedEdge, bounds);
					}
				}
			}
		}

		/// <summary>
		/// Undoes PrepareHierarchicalIntergraphEdges after the combined layout: the split nodes go,
		/// the split edges return and the split constraints are removed. Then, in each style-1
		/// graph, every owned intergraph edge gets a bend where it leaves the expanded node holding
		/// its source and another where it enters the node holding its target. DistributeBends then
		/// spreads the bends of each expanded node over its sides.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreHierarchicalIntergraphEdges(List graphs, List forwardEdges)
		{
			Iterator iterator = splitNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode splitNode = (TSDNode)iterator.next();
				TSDGraph ownerGraph = (TSDGraph)splitNode.getOwnerGraph();
				ownerGraph.discard((TSNode)splitNode);
			}
			iterator = splitEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				graphManager.insert((TSEdge)edge);
			}
			iterator = splitConstraints.iterator();
			while (iterator.hasNext())
			{
				TSSeparationConstraint constraint = (TSSeparationConstraint)iterator.next();
				constraint.getConstraintManager().removeConstraint((TSConstraint)constraint);
			}
			NodeSet forwardSet = new NodeSet((Collection)forwardEdges);
			Iterator graphIterator = graphs.iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph hierarchicalGraph = (TSDGraph)graphIterator.next();
				if (layoutTailor.getLayoutStyle(hierarchicalGraph) != 1)
				{
					continue;
				}
				TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData(), hierarchicalGraph);
				List ownedEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(hierarchicalGraph);
				TSHashMap forwardBends = new TSHashMap();
				TSHashMap backwardBends = new TSHashMap();
				Iterator edgeIterator = ownedEdges.iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge ownedEdge = (TSDEdge)edgeIterator.next();
					TSDNode sourceParent = TSNestingManager.getExpandedParentOf(hierarchicalGraph, (TSDNode)ownedEdge.getSourceNode());
					TSDNode targetParent = TSNestingManager.getExpandedParentOf(hierarchicalGraph, (TSDNode)ownedEdge.getTargetNode());
					if (ownedEdge.getSourceNode() != sourceParent)
					{
						TSConstPoint sourceBorderPoint = null;
						// Between different holders, the bend goes where the holder's bounds meet
						// the ray between the edge ends. Within one holder, it goes on the side
						// the level direction selects (0 right, 2 left, 1 top, 3 bottom), at the
						// end's own coordinate.
						if (sourceParent != targetParent)
						{
							sourceBorderPoint = sourceParent.getBounds().intersectionWithRay(ownedEdge.getSourcePoint(), ownedEdge.getTargetPoint());
						}
						else
						{
							switch (hierarchicalTailor.getLevelDirection())
							{
							case 0:
								sourceBorderPoint = new TSConstPoint(sourceParent.getRight(), ownedEdge.getSourceY());
								break;
							case 2:
								sourceBorderPoint = new TSConstPoint(sourceParent.getLeft(), ownedEdge.getSourceY());
								break;
							case 1:
								sourceBorderPoint = new TSConstPoint(ownedEdge.getSourceX(), sourceParent.getTop());
								break;
							case 3:
								sourceBorderPoint = new TSConstPoint(ownedEdge.getSourceX(), sourceParent.getBottom());
								break;
							}
						}
						TSPNode sourceBend = ownedEdge.addPathNode(ownedEdge.getTargetEdge(), sourceBorderPoint);
						// A source bend counts as forward when the edge is in the forward set or
						// stays within one holder. A target bend counts as forward when the edge
						// is not in the forward set or stays within one holder.
						if (((Set)forwardSet).contains(ownedEdge) || sourceParent == targetParent)
						{
							AddToListMap(sourceParent, (Map)forwardBends, (object)sourceBend);
						}
						else
						{
							AddToListMap(sourceParent, (Map)backwardBends, (object)sourceBend);
						}
					}
					if (ownedEdge.getTargetNode() != targetParent)
					{
						TSConstPoint targetBorderPoint = null;
						if (sourceParent != targetParent)
						{
							targetBorderPoint = targetParent.getBounds().intersectionWithRay(ownedEdge.getTargetPoint(), ownedEdge.getSourcePoint());
						}
						else
						{
							switch (hierarchicalTailor.getLevelDirection())
							{
							case 0:
								targetBorderPoint = new TSConstPoint(sourceParent.getRight(), ownedEdge.getTargetY());
								break;
							case 2:
								targetBorderPoint = new TSConstPoint(sourceParent.getLeft(), ownedEdge.getTargetY());
								break;
							case 1:
								targetBorderPoint = new TSConstPoint(ownedEdge.getTargetX(), sourceParent.getTop());
								break;
							case 3:
								targetBorderPoint = new TSConstPoint(ownedEdge.getTargetX(), sourceParent.getBottom());
								break;
							}
						}
						TSPNode targetBend = ownedEdge.addPathNode(ownedEdge.getTargetEdge(), targetBorderPoint);
						if (!((Set)forwardSet).contains(ownedEdge) || sourceParent == targetParent)
						{
							AddToListMap(targetParent, (Map)forwardBends, (object)targetBend);
						}
						else
						{
							AddToListMap(targetParent, (Map)backwardBends, (object)targetBend);
						}
					}
				}
				Iterator nodeIterator = hierarchicalGraph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode parentNode = (TSDNode)nodeIterator.next();
					if (parentNode.isExpanded())
					{
						DistributeBends(parentNode, (List)((Map)forwardBends).get(parentNode), (List)((Map)backwardBends).get(parentNode), hierarchicalTailor.getLevelDirection());
					}
				}
			}
		}

		/// <summary>
		/// Prepares style-1 graphs for the combined layout. An intergraph edge between different
		/// expanded holders gets a temporary proxy edge between the holders.
		/// AcyclicOrderingAlgorithm selects which proxies count as forward. Each proxy becomes a
		/// top-priority, zero-spacing separation constraint from the source holder to the target
		/// holder, in the level direction or its reverse, and the proxies are then discarded. An
		/// edge within one holder is instead split through a new node, tied by a constraint in the
		/// level direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareHierarchicalIntergraphEdges(List graphs, List forwardEdges, List proxiedEdges)
		{
			TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData());
			splitEdges.clear();
			splitNodes.clear();
			splitConstraints.clear();
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph hierarchicalGraph = (TSDGraph)iterator.next();
				if (layoutTailor.getLayoutStyle(hierarchicalGraph) != 1)
				{
					continue;
				}
				List ownedEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(hierarchicalGraph);
				NodeList proxyEdges = new NodeList();
				TSHashMap proxyToOriginal = new TSHashMap();
				NodeList sameParentEdges = new NodeList();
				Iterator edgeIterator = ownedEdges.iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge ownedEdge = (TSDEdge)edgeIterator.next();
					TSDNode sourceParent = TSNestingManager.getExpandedParentOf(hierarchicalGraph, (TSDNode)ownedEdge.getSourceNode());
					TSDNode targetParent = TSNestingManager.getExpandedParentOf(hierarchicalGraph, (TSDNode)ownedEdge.getTargetNode());
					if (sourceParent != targetParent)
					{
						TSEdge proxyEdge = hierarchicalGraph.addEdge((TSNode)sourceParent, (TSNode)targetParent);
						((List)proxyEdges).add((object)proxyEdge);
						((Map)proxyToOriginal).put((object)proxyEdge, (object)ownedEdge);
						// proxiedEdges later tells AddSeparationConstraints to skip these edges.
						proxiedEdges.add((object)ownedEdge);
					}
					else
					{
						((List)sameParentEdges).add((object)ownedEdge);
					}
				}
				AcyclicOrderingAlgorithm ordering = new AcyclicOrderingAlgorithm();
				EdgeListContext context = new EdgeListContext();
				((GraphHolder2)context).SetGraph(hierarchicalGraph);
				((AlgorithmBase)ordering).Initialize((GraphObjectBase)context);
				ordering.RunStep();
				ListLayoutResult orderingResult = (ListLayoutResult)ordering.GetOutput();
				// The ordering's item list is taken as the set of forward edges. Only the
				// originals of forward proxies go into forwardEdges.
				NodeSet forwardSet = new NodeSet((Collection)orderingResult.GetItemList());
				hierarchicalTailor.setGraph(hierarchicalGraph);
				int levelDirection = hierarchicalTailor.getLevelDirection();
				int reverseDirection = TSCommonGraphLayoutHelper.getDirection(levelDirection, true);
				TSConstraintManager manager = GetConstraintManager(hierarchicalGraph);
				Iterator proxyIterator = ((List)proxyEdges).iterator();
				while (proxyIterator.hasNext())
				{
					TSDEdge proxy = (TSDEdge)proxyIterator.next();
					TSSeparationConstraint constraint = new TSSeparationConstraint();
					constraint.setPriority(int.MaxValue);
					constraint.setSpacing(0f);
					constraint.addNodeToFirstList(proxy.getSourceNode());
					constraint.addNodeToSecondList(proxy.getTargetNode());
					if (((Set)forwardSet).contains(proxy))
					{
						constraint.setDirection(levelDirection);
						forwardEdges.add(((Map)proxyToOriginal).get(proxy));
					}
					else
					{
						constraint.setDirection(reverseDirection);
					}
					manager.addConstraint((TSConstraint)constraint);
				}
				proxyIterator = ((List)proxyEdges).iterator();
				while (proxyIterator.hasNext())
				{
					TSDEdge discardedProxy = (TSDEdge)proxyIterator.next();
					hierarchicalGraph.discard((TSEdge)discardedProxy);
				}
				proxyIterator = ((List)sameParentEdges).iterator();
				while (proxyIterator.hasNext())
				{
					TSDEdge sameParentEdge = (TSDEdge)proxyIterator.next();
					TSDNode splitNode = (TSDNode)hierarchicalGraph.addNode();
					graphManager.remove((TSEdge)sameParentEdge);
					graphManager.addEdge(sameParentEdge.getSourceNode(), (TSNode)splitNode);
					graphManager.addEdge((TSNode)splitNode, sameParentEdge.getTargetNode());
					splitEdges.add((object)sameParentEdge);
					splitNodes.add((object)splitNode);
					TSSeparationConstraint splitConstraint = new TSSeparationConstraint();
					splitConstraint.setPriority(int.MaxValue);
					splitConstraint.setSpacing(0f);
					splitConstraint.setDirection(levelDirection);
					// The first list takes whichever end sits directly in the style-1 graph: the
					// source if it does, the target otherwise.
					if (sameParentEdge.getSourceNode().getOwnerGraph() == hierarchicalGraph)
					{
						splitConstraint.addNodeToFirstList(sameParentEdge.getSourceNode());
					}
					else
					{
						splitConstraint.addNodeToFirstList(sameParentEdge.getTargetNode());
					}
					splitConstraint.addNodeToSecondList((TSNode)splitNode);
					manager.addConstraint((TSConstraint)splitConstraint);
					splitConstraints.add((object)splitConstraint);
				}
				// Constraints were appended, so the manager is sorted by priority again.
				manager.sortByPriority();
			}
		}

		/// <summary>
		/// Trims points where a path leaves a node across one side and then turns back inside.
		/// endPoint is appended so the last side point is also tested, but endPoint itself is never
		/// kept. Whenever the newest kept point is a side point and the next point backtracks
		/// across it, that side point is dropped together with the plain points before it, back to
		/// the previous side point. Example: P followed by a left-side S at x 0, then a next point
		/// at x 3, drops both S and P. Returns whether anything was dropped; points is rewritten in
		/// place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool RemoveBacktracking(List points, Set left, Set right, Set bottom, Set top, TSConstPoint endPoint)
		{
			int result = 0;
			NodeSet sidePoints = new NodeSet((Collection)left);
			((Set)sidePoints).addAll((Collection)right);
			((Set)sidePoints).addAll((Collection)bottom);
			((Set)sidePoints).addAll((Collection)top);
			NodeList keptPoints = new NodeList();
			points.add((object)endPoint);
			Iterator iterator = points.iterator();
			while (iterator.hasNext())
			{
				TSConstPoint point = (TSConstPoint)iterator.next();
				while (!((List)keptPoints).isEmpty() && ((Set)sidePoints).contains(((EdgeList)keptPoints).getLast()) && IsBacktracking((TSConstPoint)((EdgeList)keptPoints).getLast(), point, left, right, bottom, top))
				{
					((EdgeList)keptPoints).removeLast();
					result = 1;
					while (!((List)keptPoints).isEmpty() && !((Set)sidePoints).contains(((EdgeList)keptPoints).getLast()))
					{
						((EdgeList)keptPoints).removeLast();
					}
				}
				if (point != endPoint)
				{
					((EdgeList)keptPoints).add((object)point);
				}
			}
			points.clear();
			points.addAll((Collection)keptPoints);
			return result != 0;
		}

		/// <summary>
		/// Lays out a style-2 graph and its style-2 descendants in one NestedGraphLayout2 run. The
		/// global options carry the seed, convergence, bundling, labeling, proxy connectors, target
		/// box and routing spacings. Each member gets orthogonal settings built from its own
		/// constraint manager, with proxied edge sides and label data; padding applies only to the
		/// main display graph. After the run, the connectors of all members' edges leave the
		/// movable set, and the outer graph's margins and boundary connectors are adjusted as in
		/// LayoutSingleGraph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutOrthogonalGroup(List graphs, bool combined, bool keepSize)
		{
			int combinedFlag = (combined ? 1 : 0);
			int keepSizeFlag = (keepSize ? 1 : 0);
			TSDGraph outerGraph = (TSDGraph)graphs.get(0);
			TSDNode parentNode = TSNestingManager.nestedWithinNode(outerGraph);
			TSConstPoint parentCenter = null;
			if (parentNode != null)
			{
				parentCenter = parentNode.getLocalCenter();
			}
			LayoutOptions options = new LayoutOptions();
			((LayoutSettings2)options).Graph(outerGraph);
			options.SetElements(graphs);
			options.UseSeed(bridge.IsIncrementalLayout());
			options.Converged(combinedFlag != 0);
			options.SetVisible(layoutTailor.getBundleOppositeMultiEdges());
			options.SetActive(bridge.IsPerformLabeling());
			options.ExtraNodes(proxyConnectors);
			if (keepSizeFlag == 0)
			{
				options.Offset(targetHeight);
				options.Scale(targetWidth);
			}
			options.SetMargin(routingTailor.getHorizontalSpacingBetweenEdges());
			options.SetSpacing(routingTailor.getVerticalSpacingBetweenEdges());
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				TSConstraintManager manager = GetConstraintManager(member);
				if (manager == null)
				{
					manager = new SynoFenConstraintManager();
				}
				LayoutSettings2 graphSettings = OrthogonalLayoutFactory.CreateOrthogonalLayoutSettings(bridge.GetInputData(), member, manager);
				MarkProxyEdgeSides(member, graphSettings);
				graphSettings.ExtraNodes(proxyConnectors);
				graphSettings.Options(LabelPlacementHelper.BuildLayoutData(bridge.GetInputData(), member, false));
				if (member == graphManager.getMainDisplayGraph())
				{
					graphSettings.Padding(layoutTailor.getDrawingFitting());
				}
				options.SetGraphData(member, (SpacingSettings)(object)graphSettings);
				graphSettings.UseSeed(bridge.IsIncrementalLayout());
			}
			NodeList leftNodes = new NodeList();
			NodeList rightNodes = new NodeList();
			NodeList bottomNodes = new NodeList();
			NodeList topNodes = new NodeList();
			ClassifyDummyNodesBySide(outerGraph, (List)leftNodes, (List)rightNodes, (List)bottomNodes, (List)topNodes);
			options.NodeGroupA((List)leftNodes);
			options.NodeGroupB((List)rightNodes);
			options.NodeGroupC((List)bottomNodes);
			options.NodeGroupD((List)topNodes);
			PrinoVanTailor tailor = outerGraph.getTailor();
			options.LeftWeight(tailor.getLeftMargin() + tailor.getLeftNestedViewSpacing());
			options.RightWeight(tailor.getRightMargin() + tailor.getRightNestedViewSpacing());
			options.TopWeight(tailor.getTopMargin() + tailor.getTopNestedViewSpacing());
			options.BottomWeight(tailor.getBottomMargin() + tailor.getBottomNestedViewSpacing());
			options.BottomMargin(GetParentEdgeSpacing(outerGraph, true));
			options.TopMargin(GetParentEdgeSpacing(outerGraph, false));
			NestedGraphLayout2 nestedLayout = new NestedGraphLayout2(options);
			nestedLayout.RunStep();
			Iterator laidOutIterator = graphs.iterator();
			while (laidOutIterator.hasNext())
			{
				TSDGraph laidOutGraph = (TSDGraph)laidOutIterator.next();
				List laidOutEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(laidOutGraph);
				laidOutEdges.addAll((Collection)laidOutGraph.edges());
				Iterator edgeIterator = laidOutEdges.iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					movableConnectors.remove(edge.getSourceConnector());
					movableConnectors.remove(edge.getTargetConnector());
				}
			}
			ListContainer sideNodes = (ListContainer)nestedLayout.GetOutput();
			TSConstRect localBounds = outerGraph.getLocalBounds();
			preprocessor.RemoveDummyNodes(outerGraph);
			outerGraph.updateBounds();
			AdjustGraphMargins(outerGraph, localBounds, sideNodes);
			PlaceBoundaryConnectors(outerGraph);
			if (parentNode != null)
			{
				parentNode.setLocalCenter(parentCenter);
			}
		}

		/// <summary>
		/// Updates each graph's bounds and writes the captured frame bounds back. It walks the list
		/// backward, as CaptureFrameBounds does, so the same unchanged list must go to both for
		/// each slot to match its graph. Null slots are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreFrameBounds(List graphs, TSConstRect[] frameBounds)
		{
			int index = 0;
			ListIterator listIterator = graphs.listIterator(graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph member = (TSDGraph)listIterator.previous();
				member.updateBounds();
				if (frameBounds[index] != null)
				{
					TSCommonGraphLayoutHelper.setGraphFrameBounds(member, frameBounds[index]);
				}
				index++;
			}
		}

		/// <summary>
		/// Removes from graphs every graph from the node's owner up to, but not including, graph,
		/// so those graphs join graph's layout group instead of starting their own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveAncestorGraphs(Set graphs, TSDGraph graph, TSDNode node)
		{
			while (node.getOwnerGraph() != graph)
			{
				graphs.remove((object)node.getOwnerGraph());
				node = TSNestingManager.nestedWithinNode((TSDGraph)node.getOwnerGraph());
			}
		}

		/// <summary>
		/// Clears the offsets of a movable connector so the layout places it anew, and prepares the
		/// connector's labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetConnector(TSConnector connector)
		{
			if (movableConnectors.contains(connector))
			{
				connector.setConstantXOffset(0f);
				connector.setConstantYOffset(0f);
				connector.setProportionalXOffset(0f);
				connector.setProportionalYOffset(0f);
			}
			if (!connector.labels().isEmpty())
			{
				Iterator iterator = connector.labels().iterator();
				while (iterator.hasNext())
				{
					TSLabel label = (TSLabel)iterator.next();
					ResetLabel(label);
				}
			}
		}

		/// <summary>
		/// Drops all bends and calculated clippings of the edge and prepares its labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetEdge(TSDEdge edge)
		{
			edge.discardAllPathNodes();
			edge.discardCalculatedClippings();
			if (!edge.labels().isEmpty())
			{
				Iterator iterator = edge.labels().iterator();
				while (iterator.hasNext())
				{
					TSLabel label = (TSLabel)iterator.next();
					ResetLabel(label);
				}
			}
		}

		/// <summary>
		/// True for a nested graph unless both it and its parent graph have style 3 or 4; false for
		/// a graph with no parent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool NeedsBoundaryRouting(TSDGraph graph)
		{
			int needsRouting = 0;
			TSDGraph parentGraph = TSNestingManager.nestedWithinGraph(graph);
			if (parentGraph != null)
			{
				int layoutStyle = layoutTailor.getLayoutStyle(graph);
				int parentLayoutStyle = layoutTailor.getLayoutStyle(parentGraph);
				if (layoutStyle != 4 && layoutStyle != 3)
				{
					needsRouting = 1;
				}
				else if (parentLayoutStyle != 4 && parentLayoutStyle != 3)
				{
					needsRouting = 1;
				}
			}
			return needsRouting != 0;
		}

		/// <summary>
		/// Shifts every label of the graph with ltShiftBounds and updates the bounds when there are
		/// any labels. With labeling on, LabelCollector then runs on the graph with resizing,
		/// moving and selecting enabled, excluding the labels the layout reported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FinishGraphLabels(TSDGraph graph, List excludedLabels)
		{
			List labels = CollectLabels(CollectionUtil.CreateSingletonList((object)graph));
			ShiftLabels(labels);
			if (!labels.isEmpty())
			{
				graph.updateBounds();
			}
			if (bridge.IsPerformLabeling())
			{
				LabelCollector collector = new LabelCollector();
				LabelOptions options = LabelPlacementHelper.BuildLayoutData(bridge.GetInputData(), graph, false);
				options.SetCollapsed(false);
				((LabelStore)options).SetEnabled(bridge.IsIncrementalLayout());
				options.SetExcluded(excludedLabels);
				options.SetResizable(true);
				options.SetMovable(true);
				options.SetSelectable(true);
				collector.Initialize((GraphObjectBase)options);
				collector.RunStep();
			}
		}

		/// <summary>
		/// Surrounds the frame of the node holding a fixed graph with four band nodes, each 40
		/// units thick and overlapping at the corners. Each crossing edge gets a helper edge from
		/// its inner end to the band it crosses. Example: a frame from x 0 to 100 and y 0 to 50
		/// gives a left band from x -40 to 0 and y -40 to 90. The helper takes the bends up to the
		/// crossing and the inner end's connector and clipping, and keeps the original edge as its
		/// user object for ApplySideNodeRoutes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateSideNodes(TSDGraph graph, List edges, Set innerNodes)
		{
			TSDNode parentNode = (TSDNode)graph.getParent();
			TSConstRect bounds = parentNode.getBounds();
			TSDNode leftNode = (TSDNode)graph.addNode();
			TSDNode rightNode = (TSDNode)graph.addNode();
			TSDNode bottomNode = (TSDNode)graph.addNode();
			TSDNode topNode = (TSDNode)graph.addNode();
			double bandWidth = 40.0;
			leftNode.setBounds(bounds.getLeft() - bandWidth, bounds.getBottom() - bandWidth, bounds.getLeft(), bounds.getTop() + bandWidth);
			rightNode.setBounds(bounds.getRight(), bounds.getBottom() - bandWidth, bounds.getRight() + bandWidth, bounds.getTop() + bandWidth);
			bottomNode.setBounds(bounds.getLeft() - bandWidth, bounds.getBottom() - bandWidth, bounds.getRight() + bandWidth, bounds.getBottom());
			topNode.setBounds(bounds.getLeft() - bandWidth, bounds.getTop(), bounds.getRight() + bandWidth, bounds.getTop() + bandWidth);
			TSArrayList crossingPoints = new TSArrayList();
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				int fromSource = (innerNodes.contains((object)edge.getSourceNode()) ? 1 : 0);
				TSConstPoint point = FindBoundaryCrossing(edge, bounds, fromSource != 0, (List)crossingPoints);
				// The crossing point picks the band and becomes the centre of a new connector on
				// that band.
				TSDNode sideNode = SelectSideNode(point, parentNode, leftNode, rightNode, bottomNode, topNode);
				TSConnector connector = sideNode.addConnector();
				connector.setCenter(point);
				TSDEdge helperEdge;
				if (fromSource != 0)
				{
					helperEdge = (TSDEdge)graphManager.addEdge(edge.getSourceNode(), (TSNode)sideNode);
					helperEdge.setTargetConnector(connector);
					helperEdge.reroute((List)crossingPoints);
					helperEdge.setSourceConnector(edge.getSourceConnector());
					helperEdge.setSourceClipping(edge.getSourceClipping());
				}
				else
				{
					helperEdge = (TSDEdge)graphManager.addEdge((TSNode)sideNode, edge.getTargetNode());
					helperEdge.setSourceConnector(connector);
					helperEdge.reroute((List)crossingPoints);
					helperEdge.setTargetConnector(edge.getTargetConnector());
					helperEdge.setTargetClipping(edge.getTargetClipping());
				}
				((PrinoVanObject)helperEdge).setUserObject((object)edge);
			}
			TSArrayList sideNodes = new TSArrayList(4);
			((List)sideNodes).add((object)leftNode);
			((List)sideNodes).add((object)rightNode);
			((List)sideNodes).add((object)bottomNode);
			((List)sideNodes).add((object)topNode);
			return (List)sideNodes;
		}

		/// <summary>
		/// Captures each graph's nested frame bounds, walking the list backward to match
		/// RestoreFrameBounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstRect[] CaptureFrameBounds(List graphs)
		{
			TSConstRect[] frameBounds = new TSConstRect[graphs.size()];
			int index = 0;
			ListIterator listIterator = graphs.listIterator(graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				frameBounds[index] = TSCommonGraphLayoutHelper.getNestedGraphFrameBounds(graph);
				index++;
			}
			return frameBounds;
		}

		/// <summary>
		/// An edge counts as being in a fixed graph when its transform graph is fixed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInFixedGraph(TSDEdge edge)
		{
			return IsFixedGraph((TSDGraph)((TSGEdge)edge).getTransformGraph());
		}

		/// <summary>
		/// True only when both the graph and its parent route orthogonally, meaning style 2, or
		/// style 1 with orthogonal routing on in the hierarchical tailor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsOrthogonalWithParent(TSDGraph graph)
		{
			int orthogonalWithParent = 0;
			TSDGraph parentGraph = TSNestingManager.nestedWithinGraph(graph);
			if (parentGraph != null)
			{
				int layoutStyle = layoutTailor.getLayoutStyle(graph);
				int parentLayoutStyle = layoutTailor.getLayoutStyle(parentGraph);
				TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData());
				int graphOrthogonal = 0;
				int parentOrthogonal = 0;
				if (layoutStyle == 2)
				{
					graphOrthogonal = 1;
				}
				else if (layoutStyle == 1)
				{
					hierarchicalTailor.setGraph(graph);
					graphOrthogonal = (hierarchicalTailor.getOrthogonalRouting() ? 1 : 0);
				}
				if (parentLayoutStyle == 2)
				{
					parentOrthogonal = 1;
				}
				else if (parentLayoutStyle == 1)
				{
					hierarchicalTailor.setGraph(parentGraph);
					parentOrthogonal = (hierarchicalTailor.getOrthogonalRouting() ? 1 : 0);
				}
				if (graphOrthogonal != 0 && parentOrthogonal != 0)
				{
					orthogonalWithParent = 1;
				}
			}
			return orthogonalWithParent != 0;
		}

		/// <summary>
		/// For an incremental layout of several graphs, runs NodeBoundsUpdater on each graph that
		/// is not style 1, innermost first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateNodeBounds(List graphs)
		{
			ListIterator listIterator = graphs.listIterator(graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph member = (TSDGraph)listIterator.previous();
				if (layoutTailor.getLayoutStyle(member) != 1)
				{
					NodeBoundsUpdater updater = new NodeBoundsUpdater();
					LayoutSettings5 settings = new LayoutSettings5();
					((GraphReference)settings).SetGraph(member);
					updater.Initialize((GraphObjectBase)settings);
					updater.RunStep();
				}
			}
		}

		/// <summary>
		/// True when the edge's own graph is movable but at least one end node lies in a fixed
		/// graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool TouchesFixedGraph(TSDEdge edge)
		{
			TSDGraph edgeGraph = (TSDGraph)((TSGEdge)edge).getTransformGraph();
			TSDGraph sourceGraph = (TSDGraph)((PrinoVanObject)edge.getSourceNode()).getOwner();
			TSDGraph targetGraph = (TSDGraph)((PrinoVanObject)edge.getTargetNode()).getOwner();
			return !IsFixedGraph(edgeGraph) && (IsFixedGraph(sourceGraph) || IsFixedGraph(targetGraph));
		}

		/// <summary>
		/// Puts back the intergraph edges that ReplaceIntergraphEdges swapped for replacement edges
		/// in this graph. Each replacement is discarded together with the connectors this class
		/// added for it, its original returns to the manager, and all originals are straightened
		/// with spacing 5.0. Frames of all nested graphs are captured first and restored last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreReplacedEdges(TSDGraph graph)
		{
			NodeList nestedGraphs = new NodeList();
			TSNestingManager.buildAllNestedGraphList(graph, nestedGraphs, false);
			TSConstRect[] frameBounds = CaptureFrameBounds((List)nestedGraphs);
			NodeList restoredEdges = new NodeList();
			// Iterates over a copy, because replacements are discarded from the graph inside the
			// loop.
			TSArrayList edges = new TSArrayList((Collection)graph.edges());
			Iterator iterator = ((List)edges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge replacement = (TSDEdge)iterator.next();
				TSDEdge originalEdge = (TSDEdge)replacementEdges.get(replacement);
				if (originalEdge != null)
				{
					TSDNode sourceNode = (TSDNode)replacement.getSourceNode();
					TSDNode targetNode = (TSDNode)replacement.getTargetNode();
					TSConnector sourceConnector = replacement.getSourceConnector();
					TSConnector targetConnector = replacement.getTargetConnector();
					graph.discard((TSEdge)replacement);
					if (addedConnectors.contains(sourceConnector))
					{
						sourceNode.discard(sourceConnector);
					}
					if (addedConnectors.contains(targetConnector))
					{
						targetNode.discard(targetConnector);
					}
					graphManager.insert((TSEdge)originalEdge);
					((List)restoredEdges).add((object)originalEdge);
				}
			}
			iterator = ((List)restoredEdges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge restoredEdge = (TSDEdge)iterator.next();
				restoredEdge.discardAllPathNodes();
				restoredEdge.discardCalculatedClippings();
			}
			TSCommonGraphLayoutHelper.routeStraightEdges(restoredEdges, 5.0, movableConnectors);
			RestoreFrameBounds((List)nestedGraphs, frameBounds);
		}

		/// <summary>
		/// Lays out several graphs in one NestedGraphLayout4 run. Each graph gets constraint
		/// settings without a seed. Style-1 edges are prepared with proxies and split nodes,
		/// separation constraints tie holding nodes to their intergraph edges, and style-2 graphs
		/// have their edges set up through RoutingOptionsAdapter. Afterwards the connectors of
		/// style-2 graphs are refreshed and the intergraph edges among the graphs straightened.
		/// Then the separation helpers are removed, and after them the hierarchical helpers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutGraphsTogether(List graphs)
		{
			NestedGraphLayout4 nestedLayout = new NestedGraphLayout4();
			DrawingSettings settings = new DrawingSettings();
			settings.SetEntries(graphs);
			settings.SetIsActive(false);
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				LayoutConstraintSettings graphSettings = new LayoutConstraintSettings(member, GetConstraintManager(member));
				graphSettings.UseSeed(false);
				((LayoutSettings2)graphSettings).FixedNodes(movableConnectors);
				graphSettings.SetContactAlignment(true);
				settings.SetStyle(member, graphSettings);
			}
			NodeList forwardEdges = new NodeList();
			NodeList proxiedEdges = new NodeList();
			PrepareHierarchicalIntergraphEdges(graphs, (List)forwardEdges, (List)proxiedEdges);
			AddSeparationConstraints(graphs, settings, (List)proxiedEdges);
			RoutingOptionsAdapter router = new RoutingOptionsAdapter(this);
			Iterator routeIterator = graphs.iterator();
			while (routeIterator.hasNext())
			{
				TSDGraph orthogonalGraph = (TSDGraph)routeIterator.next();
				if (layoutTailor.getLayoutStyle(orthogonalGraph) == 2)
				{
					router.RouteEdges(orthogonalGraph);
				}
			}
			((AlgorithmBase)nestedLayout).Initialize((GraphObjectBase)settings);
			nestedLayout.RunStep();
			routeIterator = graphs.iterator();
			while (routeIterator.hasNext())
			{
				TSDGraph routedGraph = (TSDGraph)routeIterator.next();
				if (layoutTailor.getLayoutStyle(routedGraph) == 2)
				{
					((EdgeConnectorBuilder)router).RefreshConnectors(routedGraph);
				}
			}
			TSCommonGraphLayoutHelper.routeStraightEdges(TSCommonGraphLayoutHelper.getIntergraphEdgeList(new NodeSet((Collection)graphs)), 5.0, movableConnectors);
			RemoveSeparationHelpers();
			RestoreHierarchicalIntergraphEdges(graphs, (List)forwardEdges);
		}

		/// <summary>
		/// Maps each node of a style-1 graph to its position within its level. Nodes are sorted by
		/// level and then by coordinate across the level, and the index restarts at each new level.
		/// Example: a and b at level 0 with a before b, and c at level 1, give a 0, b 1, c 0. Other
		/// styles return an empty map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Map BuildLevelPositions(TSDGraph graph)
		{
			Map levels = nodeValueCache.GetPrimaryMap();
			TSHashMap positions;
			if (layoutTailor.getLayoutStyle(graph) == 1)
			{
				TSArrayList nodes = new TSArrayList((Collection)graph.nodes());
				positions = new TSHashMap(((List)nodes).size());
				TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData());
				hierarchicalTailor.setGraph(graph);
				// The sort reads the shared level map, so it runs while holding that map's lock.
				lock (levels)
				{
					TSSort.sort((List)nodes, (Comparator)new LevelComparator(levels, hierarchicalTailor.getLevelDirection()));
				}
				int index = 0;
				int currentLevel = -1;
				Iterator iterator = ((List)nodes).iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					int level = ((Integer)levels.get(node)).intValue();
					if (level == currentLevel)
					{
						index++;
					}
					else
					{
						index = 0;
						currentLevel = level;
					}
					((Map)positions).put((object)node, (object)new Integer(index));
				}
			}
			else
			{
				positions = new TSHashMap();
			}
			return positions;
		}

		/// <summary>
		/// Gives the new preprocessor the stored intergraph edges of every graph in the group, in
		/// group order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializePreprocessor(List graphs)
		{
			NodeList edges = new NodeList();
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				List graphEdges = (List)intergraphEdgesByGraph.get(iterator.next());
				if (graphEdges != null)
				{
					((List)edges).addAll((Collection)graphEdges);
				}
			}
			preprocessor.Initialize((List)edges, bridge.GetInputData());
		}

		/// <summary>
		/// Runs one layout pass. Constraints are sorted, marked unfulfilled and spread over
		/// per-graph managers, and movable connectors are gathered. Change notification and bounds
		/// updating are switched off for the manager and the intergraph during the work. A full
		/// reset happens only for operation code 1000 without incremental layout; otherwise the
		/// margins are only clamped. Code 1002 then runs LabelOnly, 1001 runs RouteOnly, and any
		/// other code runs LayoutAll.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void ExecuteLayout()
		{
			constraintManager.sortByPriority();
			Iterator iterator = constraintManager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				constraint.setFulfilled(false);
			}
			DistributeConstraints();
			CollectMovableConnectors();
			graphManager.setGeometryChangeNotified(false);
			graphManager.setBoundsUpdatingEnabled(false);
			TSDGraph intergraph = (TSDGraph)graphManager.queryIntergraph();
			if (intergraph != null)
			{
				intergraph.setGeometryChangeNotified(false);
			}
			if (bridge.GetOperationCode() == 1000 && !bridge.IsIncrementalLayout())
			{
				ResetAllGraphs();
			}
			else
			{
				ClampAllMargins();
			}
			if (bridge.GetOperationCode() == 1002)
			{
				LabelOnly();
			}
			else if (bridge.GetOperationCode() == 1001)
			{
				RouteOnly();
			}
			else
			{
				LayoutAll();
			}
			graphManager.setGeometryChangeNotified(true);
			graphManager.setBoundsUpdatingEnabled(true);
			if (intergraph != null)
			{
				intergraph.setGeometryChangeNotified(true);
			}
		}

		/// <summary>
		/// Marks constraints in the graph's manager as fulfilled when the finished layout meets
		/// them. Constraints already fulfilled are skipped, and nothing is marked unfulfilled here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateConstraintFulfillment(TSDGraph graph)
		{
			TSConstraintManager manager = GetConstraintManager(graph);
			Map positions = BuildLevelPositions(graph);
			Map levels = nodeValueCache.GetPrimaryMap();
			Iterator iterator = manager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				SynoFenConstraint constraint = (SynoFenConstraint)iterator.next();
				if (constraint.isFulfilled())
				{
					continue;
				}
				// A band is met when the nodes' extent is smaller than its distance, measured top
				// to bottom for orientation 1 and right to left otherwise. Example: highest top
				// 30, lowest bottom 0 and distance 40 give 30 < 40, so the band is fulfilled.
				if (constraint is TSBandFloatingRegionConstraint)
				{
					TSBandFloatingRegionConstraint bandConstraint = (TSBandFloatingRegionConstraint)constraint;
					int orientation = bandConstraint.getOrientation();
					double distance = bandConstraint.getDistance();
					double maxValue = double.NegativeInfinity;
					double minValue = double.PositiveInfinity;
					Iterator bandIterator = bandConstraint.getNodeList().iterator();
					while (bandIterator.hasNext())
					{
						TSDNode bandNode = (TSDNode)bandIterator.next();
						if (orientation == 1)
						{
							maxValue = Math.max(maxValue, bandNode.getLocalTop());
							minValue = Math.min(minValue, bandNode.getLocalBottom());
						}
						else
						{
							maxValue = Math.max(maxValue, bandNode.getLocalRight());
							minValue = Math.min(minValue, bandNode.getLocalLeft());
						}
					}
					if (maxValue - minValue < distance)
					{
						constraint.setFulfilled(true);
					}
				}
				else if (constraint is TSSeparationConstraint)
				{
					TSSeparationConstraint separationConstraint = (TSSeparationConstraint)constraint;
					double spacing = separationConstraint.getSpacing();
					int direction = separationConstraint.getDirection();
					double firstExtent;
					double secondExtent;
					// For directions 1 and 0, the first list's highest top or rightmost right is
					// compared with the second list's lowest bottom or leftmost left. For
					// directions 2 and 3, the first list's leftmost left or lowest bottom is
					// compared with the second list's rightmost right or highest top. The gap must
					// exceed the spacing. Example: direction 0 with first right 50, second left 70
					// and spacing 10 gives a gap of 20, so the constraint is fulfilled.
					if (direction == 1 || direction == 0)
					{
						firstExtent = double.NegativeInfinity;
						secondExtent = double.PositiveInfinity;
					}
					else
					{
						firstExtent = double.PositiveInfinity;
						secondExtent = double.NegativeInfinity;
					}
					Iterator firstIterator = separationConstraint.getFirstNodeList().iterator();
					while (firstIterator.hasNext())
					{
						TSDNode firstNode = (TSDNode)firstIterator.next();
						switch (direction)
						{
						case 1:
							firstExtent = Math.max(firstExtent, firstNode.getLocalTop());
							break;
						case 0:
							firstExtent = Math.max(firstExtent, firstNode.getLocalRight());
							break;
						case 2:
							firstExtent = Math.min(firstExtent, firstNode.getLocalLeft());
							break;
						case 3:
							firstExtent = Math.min(firstExtent, firstNode.getLocalBottom());
							break;
						}
					}
					Iterator secondIterator = separationConstraint.getSecondNodeList().iterator();
					while (secondIterator.hasNext())
					{
						TSDNode secondNode = (TSDNode)secondIterator.next();
						switch (direction)
						{
						case 1:
							secondExtent = Math.min(secondExtent, secondNode.getLocalBottom());
							break;
						case 0:
							secondExtent = Math.min(secondExtent, secondNode.getLocalLeft());
							break;
						case 2:
							secondExtent = Math.max(secondExtent, secondNode.getLocalRight());
							break;
						case 3:
							secondExtent = Math.max(secondExtent, secondNode.getLocalTop());
							break;
						}
					}
					if (direction == 1 || direction == 0)
					{
						if (secondExtent - firstExtent > spacing)
						{
							constraint.setFulfilled(true);
						}
					}
					else if (firstExtent - secondExtent > spacing)
					{
						constraint.setFulfilled(true);
					}
				}
				else if (constraint is TSSequenceConstraint)
				{
					TSSequenceConstraint sequenceConstraint = (TSSequenceConstraint)constraint;
					int satisfied = 1;
					int sequenceDirection = sequenceConstraint.getDirection();
					double sequenceSpacing = sequenceConstraint.getSpacing();
					TSDNode current = null;
					Iterator sequenceIterator = sequenceConstraint.getNodeList().iterator();
					while (sequenceIterator.hasNext() && satisfied != 0)
					{
						TSDNode previous = current;
						current = (TSDNode)sequenceIterator.next();
						if (previous == null)
						{
							continue;
						}
						// Directions 1 and 3 are checked vertically and the others horizontally.
						// The gap between the boxes of each neighbouring pair must be at least the
						// spacing. Centres must not decrease along the list for directions 1 and
						// 0, and must not increase for 3 or for any other horizontal direction.
						if (sequenceDirection == 1 || sequenceDirection == 3)
						{
							if (sequenceSpacing > Math.abs(previous.getCenterY() - current.getCenterY()) - previous.getLocalHeight() / 2.0 - current.getLocalHeight() / 2.0)
							{
								satisfied = 0;
							}
							if (sequenceDirection == 1)
							{
								if (previous.getCenterY() > current.getCenterY())
								{
									satisfied = 0;
								}
							}
							else if (previous.getCenterY() < current.getCenterY())
							{
								satisfied = 0;
							}
						}
						else
						{
							if (sequenceSpacing > Math.abs(previous.getCenterX() - current.getCenterX()) - previous.getLocalWidth() / 2.0 - current.getLocalWidth() / 2.0)
							{
								satisfied = 0;
							}
							if (sequenceDirection == 0)
							{
								if (previous.getCenterX() > current.getCenterX())
								{
									satisfied = 0;
								}
							}
							else if (previous.getCenterX() < current.getCenterX())
							{
								satisfied = 0;
							}
						}
					}
					if (satisfied != 0)
					{
						constraint.setFulfilled(true);
					}
				}
				else if (constraint is TSClosedGroupConstraint && layoutTailor.getLayoutStyle(graph) == 1)
				{
					// Checked only in style-1 graphs: all nodes must share one level and hold
					// contiguous positions in it. Example: positions 2, 3 and 4 for three nodes
					// give 4 - 2 = 3 - 1. The loop stops at the first node on another level.
					TSClosedGroupConstraint groupConstraint = (TSClosedGroupConstraint)constraint;
					int satisfied = 1;
					int minPosition = int.MaxValue;
					int maxPosition = int.MinValue;
					int groupLevel = -1;
					int done = 0;
					Iterator groupIterator = groupConstraint.getNodeList().iterator();
					while (groupIterator.hasNext() && done == 0)
					{
						TSDNode groupNode = (TSDNode)groupIterator.next();
						int level = ((Integer)levels.get(groupNode)).intValue();
						if (level != groupLevel && groupLevel != -1)
						{
							satisfied = 0;
							done = 1;
						}
						else
						{
							groupLevel = level;
							int position = ((Integer)positions.get(groupNode)).intValue();
							maxPosition = Math.max(maxPosition, position);
							minPosition = Math.min(minPosition, position);
						}
					}
					if (maxPosition - minPosition != groupConstraint.getNodeList().size() - 1)
					{
						satisfied = 0;
					}
					if (satisfied != 0)
					{
						constraint.setFulfilled(true);
					}
				}
			}
		}

		/// <summary>
		/// Union of the nodes' local bounds, or null for an empty list, which AdjustGraphMargins
		/// reads as no nodes on that side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSRect MergeNodeBounds(List nodes)
		{
			TSRect result = null;
			if (!nodes.isEmpty())
			{
				Iterator iterator = nodes.iterator();
				TSDNode firstNode = (TSDNode)iterator.next();
				result = new TSRect(firstNode.getLocalBounds());
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					result.merge(node.getLocalBounds());
				}
			}
			return result;
		}

		/// <summary>
		/// Clamps the margins of the anchor graph and of every nested graph; ExecuteLayout uses
		/// this in place of a full reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClampAllMargins()
		{
			TSDGraph anchorGraph = graphManager.getAnchorGraph();
			NodeList nestedGraphs = new NodeList();
			TSNestingManager.buildAllNestedGraphList(anchorGraph, nestedGraphs, false);
			ClampMargins(anchorGraph.getTailor());
			Iterator iterator = ((List)nestedGraphs).iterator();
			while (iterator.hasNext())
			{
				TSDGraph nestedGraph = (TSDGraph)iterator.next();
				ClampMargins(nestedGraph.getTailor());
			}
		}

		/// <summary>
		/// Sets attachment sides for the graph's edges and owned intergraph edges whose connectors
		/// the preprocessor knows, choosing the side of the owning node nearest to the connector.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateAttachmentSides(TSDGraph graph)
		{
			TSArrayList edges = new TSArrayList((Collection)graph.edges());
			((List)edges).addAll((Collection)TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph));
			Iterator iterator = ((List)edges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (edge.getSourceConnector() != null && preprocessor.ContainsConnector(edge.getSourceConnector()))
				{
					routingTailor.setSourceAttachmentSide(edge, GetNearestSide(edge.getSourceConnector()));
				}
				if (edge.getTargetConnector() != null && preprocessor.ContainsConnector(edge.getTargetConnector()))
				{
					routingTailor.setTargetAttachmentSide(edge, GetNearestSide(edge.getTargetConnector()));
				}
			}
		}

		/// <summary>
		/// Calls ltShiftBounds on each label. Any label that is not an edge label is cast to
		/// TSRectangularObjectLabel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShiftLabels(List labels)
		{
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				if (label is TSEdgeLabel)
				{
					TSEdgeLabel edgeLabel = (TSEdgeLabel)label;
					edgeLabel.ltShiftBounds();
				}
				else
				{
					TSRectangularObjectLabel objectLabel = (TSRectangularObjectLabel)label;
					objectLabel.ltShiftBounds();
				}
			}
		}

		/// <summary>
		/// Gives each original edge handled by the preprocessor the merged path of its pieces.
		/// Clippings come from the first and last piece when calculated and are discarded
		/// otherwise. Edges left with no bends and no calculated clippings are straightened with
		/// spacing 5.0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RerouteOriginalEdges()
		{
			NodeList straightEdges = new NodeList();
			Iterator iterator = preprocessor.GetEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge originalEdge = (TSDEdge)iterator.next();
				originalEdge.reroute(BuildMergedPath(originalEdge));
				List pieces = preprocessor.GetEdgePaths(originalEdge);
				TSDEdge firstEdge = (TSDEdge)pieces.get(0);
				TSDEdge lastEdge = (TSDEdge)pieces.get(pieces.size() - 1);
				if (firstEdge.getSourceClipping().isCalculated())
				{
					originalEdge.setSourceClipping(firstEdge.getSourceClipping());
				}
				else
				{
					originalEdge.discardCalculatedSourceClipping();
				}
				if (lastEdge.getTargetClipping().isCalculated())
				{
					originalEdge.setTargetClipping(lastEdge.getTargetClipping());
				}
				else
				{
					originalEdge.discardCalculatedTargetClipping();
				}
				if (originalEdge.numberOfPathNodes() == 0 && !originalEdge.getSourceClipping().isCalculated() && !originalEdge.getTargetClipping().isCalculated())
				{
					((List)straightEdges).add((object)originalEdge);
				}
			}
			TSCommonGraphLayoutHelper.routeStraightEdges(straightEdges, 5.0, movableConnectors);
		}

		/// <summary>
		/// Moves the preprocessor's connector on the end node of each outgoing and incoming edge of
		/// the graph. By default the connector goes to the centre of the edge's other end. When the
		/// graph needs boundary routing, it goes where the holding node's bounds meet the ray
		/// through the end node's centre and the transformed far end of the edge's first segment
		/// (outgoing) or last segment (incoming). A graph not nested in a node is left alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceBoundaryConnectors(TSDGraph graph)
		{
			TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
			if (parentNode == null)
			{
				return;
			}
			TSConstRect bounds = parentNode.getBounds();
			Iterator iterator = preprocessor.GetOutgoingEdges(graph).iterator();
			while (iterator.hasNext())
			{
				TSDEdge outgoingEdge = (TSDEdge)iterator.next();
				TSDNode sourceNode = (TSDNode)outgoingEdge.getSourceNode();
				TSConnector connector = preprocessor.GetConnectorOf(sourceNode);
				TSConstPoint point = outgoingEdge.getTargetCenter();
				if (NeedsBoundaryRouting(graph))
				{
					TSPoint innerPoint = new TSPoint(outgoingEdge.getSourceEdge().getLocalTargetPoint());
					graph.expandedTransformPoint(innerPoint);
					point = bounds.intersectionWithRay(innerPoint, sourceNode.getCenter());
				}
				MoveConnectorTo(connector, point);
			}
			iterator = preprocessor.GetIncomingEdges(graph).iterator();
			while (iterator.hasNext())
			{
				TSDEdge incomingEdge = (TSDEdge)iterator.next();
				TSDNode targetNode = (TSDNode)incomingEdge.getTargetNode();
				TSConnector targetConnector = preprocessor.GetConnectorOf(targetNode);
				TSConstPoint targetPoint = incomingEdge.getSourceCenter();
				if (NeedsBoundaryRouting(graph))
				{
					TSPoint innerTargetPoint = new TSPoint(incomingEdge.getTargetEdge().getLocalSourcePoint());
					graph.expandedTransformPoint(innerTargetPoint);
					targetPoint = bounds.intersectionWithRay(innerTargetPoint, targetNode.getCenter());
				}
				MoveConnectorTo(targetConnector, targetPoint);
			}
		}

		/// <summary>
		/// Gathers the connector, edge and node labels of each graph, built with the same flag,
		/// plus the labels of owned intergraph edges that lie under the anchor graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectLabels(List graphs)
		{
			NodeList labels = new NodeList();
			Iterator iterator = graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				((List)labels).addAll((Collection)member.buildConnectorLabels(4096));
				((List)labels).addAll((Collection)member.buildEdgeLabels(4096));
				((List)labels).addAll((Collection)member.buildNodeLabels(4096));
				Iterator edgeIterator = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(member).iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					if (edge.isUnderAnchorGraph())
					{
						((List)labels).addAll((Collection)edge.labels());
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Full layout. Edge ends in fixed graphs move onto proxies first and return last. Between
		/// those steps the intergraph edges are grouped and some replaced, and each layout group
		/// runs in the order BuildLayoutGroups returns, inner groups before outer ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutAll()
		{
			if (HasFixedGraphs())
			{
				DetachFixedEndpoints();
			}
			GroupIntergraphEdges();
			ReplaceIntergraphEdges();
			List groups = BuildLayoutGroups();
			Iterator iterator = groups.iterator();
			while (iterator.hasNext())
			{
				List group = (List)iterator.next();
				LayoutGroup(group);
			}
			if (HasFixedGraphs())
			{
				ReattachFixedEndpoints();
			}
		}

		/// <summary>
		/// Returns the graph's manager, creating and storing an empty SynoFenConstraintManager on
		/// first request, so the result is never null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstraintManager GetConstraintManager(TSDGraph graph)
		{
			TSConstraintManager manager = (TSConstraintManager)constraintManagersByGraph.get(graph);
			if (manager == null)
			{
				manager = new SynoFenConstraintManager();
				constraintManagersByGraph.put(graph, (object)manager);
			}
			return manager;
		}

		/// <summary>
		/// True when any edge lies outside a fixed graph; false for an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasMovableEdge(List edges)
		{
			int found = 0;
			Iterator iterator = edges.iterator();
			while (iterator.hasNext() && found == 0)
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				found = (IsInFixedGraph(edge) ? 0 : 1);
			}
			return found != 0;
		}

		/// <summary>
		/// Rebuilds intergraphEdgesByGraph from the intergraph edges under the anchor graph,
		/// grouped by transform graph. With no intergraph, the map stays empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GroupIntergraphEdges()
		{
			intergraphEdgesByGraph.clear();
			if (graphManager.queryIntergraph() == null)
			{
				return;
			}
			Iterator iterator = graphManager.intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (edge.isUnderAnchorGraph())
				{
					TSDGraph transformGraph = (TSDGraph)((TSGEdge)edge).getTransformGraph();
					List graphEdges = (List)intergraphEdgesByGraph.get(transformGraph);
					if (graphEdges == null)
					{
						graphEdges = new NodeList();
						intergraphEdgesByGraph.put(transformGraph, (object)graphEdges);
					}
					graphEdges.add((object)edge);
				}
			}
		}

		/// <summary>
		/// For each replacement edge in the graph, adds a connector at each end that was moved to
		/// an expanded holder, centred where the original edge's end was, so the replacement
		/// attaches at that position. The connectors are recorded so that RestoreReplacedEdges can
		/// remove them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddReplacementConnectors(TSDGraph graph)
		{
			Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge replacement = (TSDEdge)iterator.next();
				TSDEdge originalEdge = (TSDEdge)replacementEdges.get(replacement);
				if (originalEdge == null)
				{
					continue;
				}
				TSDNode sourceNode = (TSDNode)replacement.getSourceNode();
				TSDNode targetNode = (TSDNode)replacement.getTargetNode();
				if (replacement.getSourceNode() != originalEdge.getSourceNode())
				{
					TSConnector sourceConnector = sourceNode.addConnector();
					sourceConnector.setCenter(originalEdge.getSourceCenter());
					replacement.setSourceConnector(sourceConnector);
					addedConnectors.add((object)sourceConnector);
				}
				if (replacement.getTargetNode() != originalEdge.getTargetNode())
				{
					TSConnector targetConnector = targetNode.addConnector();
					targetConnector.setCenter(originalEdge.getTargetCenter());
					replacement.setTargetConnector(targetConnector);
					addedConnectors.add((object)targetConnector);
				}
			}
		}

		/// <summary>
		/// In every graph of style 3 or 4, replaces each reroutable intergraph edge whose ends lie
		/// under different expanded holders with an edge between those holders. The replacement
		/// keeps the original's connector at any end where the holder is the end node itself, and
		/// copies the symmetric desired length and the circular cost. The original leaves the
		/// manager and the stored list, and replacementEdges records both directions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReplaceIntergraphEdges()
		{
			TSSymmetricLayoutInputTailor symmetricTailor = new TSSymmetricLayoutInputTailor(bridge.GetInputData());
			TSCircularLayoutInputTailor circularTailor = new TSCircularLayoutInputTailor(bridge.GetInputData());
			replacementEdges.clear();
			addedConnectors.clear();
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				int layoutStyle = layoutTailor.getLayoutStyle(member);
				if (layoutStyle != 3 && layoutStyle != 4)
				{
					continue;
				}
				List storedEdges = (List)intergraphEdgesByGraph.get(member);
				if (storedEdges == null)
				{
					continue;
				}
				NodeList edges = new NodeList((Collection)storedEdges);
				// A copy replaces the stored storedEdges, and replaced edges are removed from it, so the
				// preprocessor only receives edges that stayed.
				intergraphEdgesByGraph.put(member, (object)edges);
				Iterator edgeIterator = ((List)edges).iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					if (!CanRerouteEdge(edge, member))
					{
						continue;
					}
					TSDNode sourceParent = TSNestingManager.getExpandedParentOf(member, (TSDNode)edge.getSourceNode());
					TSDNode targetParent = TSNestingManager.getExpandedParentOf(member, (TSDNode)edge.getTargetNode());
					if (sourceParent != targetParent)
					{
						TSDEdge replacement = (TSDEdge)member.addEdge((TSNode)sourceParent, (TSNode)targetParent);
						if (sourceParent == edge.getSourceNode())
						{
							replacement.setSourceConnector(edge.getSourceConnector());
						}
						if (targetParent == edge.getTargetNode())
						{
							replacement.setTargetConnector(edge.getTargetConnector());
						}
						graphManager.remove((TSEdge)edge);
						edgeIterator.remove();
						symmetricTailor.setDesiredLength(replacement, symmetricTailor.getDesiredLength(edge));
						circularTailor.setCost(replacement, circularTailor.getCost(edge));
						replacementEdges.put(replacement, edge);
						replacementEdges.put(edge, replacement);
					}
				}
			}
		}

		/// <summary>
		/// Lists the connectors on the graph's nodes that the preprocessor knows and whose owner's
		/// nested graph needs boundary routing. LayoutSingleGraph passes them as excluded nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetBoundaryConnectors(TSDGraph graph)
		{
			NodeList connectors = new NodeList();
			Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				Iterator connectorIterator = node.connectors().iterator();
				while (connectorIterator.hasNext())
				{
					TSConnector connector = (TSConnector)connectorIterator.next();
					if (preprocessor.ContainsConnector(connector) && NeedsBoundaryRouting(TSNestingManager.getNestedGraph((TSDNode)connector.getOwner())))
					{
						((List)connectors).add((object)connector);
					}
				}
			}
			return connectors;
		}

		/// <summary>
		/// Removes the dummy nodes of AddSeparationConstraints. Each edge they replaced is
		/// reinserted with its bends dropped when both of its end nodes are still owned. The
		/// separation constraints are taken out of their managers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveSeparationHelpers()
		{
			Iterator iterator = dummyNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode dummyNode = (TSDNode)iterator.next();
				dummyNode.getOwnerGraph().remove((TSNode)dummyNode);
			}
			iterator = removedEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge removedEdge = (TSDEdge)iterator.next();
				if (((PrinoVanObject)removedEdge.getSourceNode()).isOwned() && ((PrinoVanObject)removedEdge.getTargetNode()).isOwned())
				{
					graphManager.insert((TSEdge)removedEdge);
					removedEdge.discardAllPathNodes();
				}
			}
			iterator = separationConstraints.iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				constraint.getConstraintManager().removeConstraint(constraint);
			}
		}

		/// <summary>
		/// Resets a graph tree for a fresh layout. A movable graph has its nested graphs reset
		/// first, then its nodes, edges and owned intergraph edges. A fixed graph keeps its
		/// geometry and its nested graphs are not visited. Every graph reached, fixed or not, gets
		/// its original margins back and its bounds updated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetGraph(TSDGraph graph)
		{
			if (!fixedGraphs.contains(graph))
			{
				NodeList nestedGraphs = new NodeList();
				TSNestingManager.buildNestedGraphList(graph, nestedGraphs, false);
				Iterator iterator = ((List)nestedGraphs).iterator();
				while (iterator.hasNext())
				{
					TSDGraph nestedGraph = (TSDGraph)iterator.next();
					ResetGraph(nestedGraph);
				}
				if (!graph.nodes().isEmpty())
				{
					iterator = graph.nodes().iterator();
					while (iterator.hasNext())
					{
						TSDNode node = (TSDNode)iterator.next();
						ResetNode(node);
					}
				}
				if (!graph.edges().isEmpty())
				{
					iterator = graph.edges().iterator();
					while (iterator.hasNext())
					{
						TSDEdge edge = (TSDEdge)iterator.next();
						ResetEdge(edge);
					}
				}
				List intergraphEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
				Iterator intergraphIterator = intergraphEdges.iterator();
				while (intergraphIterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)intergraphIterator.next();
					ResetEdge(intergraphEdge);
				}
			}
			PrinoVanTailor tailor = graph.getTailor();
			tailor.setTopMargin(tailor.getOriginalTopMargin());
			tailor.setBottomMargin(tailor.getOriginalBottomMargin());
			tailor.setLeftMargin(tailor.getOriginalLeftMargin());
			tailor.setRightMargin(tailor.getOriginalRightMargin());
			graph.updateBounds();
		}

		/// <summary>
		/// Routes edges without moving nodes. Labels are refreshed innermost first and fixed labels
		/// are gathered. The routing input's edges in these graphs are routed with
		/// ConnectorOrderLayout using half of the tailor's spacings. Every other edge is frozen,
		/// and is marked when all positions are fixed or both its ends are. Node sides and locks
		/// follow the tailor's fixed positions and sizes. With labels present and labeling on,
		/// DirectLabelLayout then runs with the same settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RouteOnly()
		{
			NodeList graphs = new NodeList();
			((List)graphs).add((object)graphManager.getAnchorGraph());
			TSNestingManager.buildAllNestedGraphList(graphManager.getAnchorGraph(), graphs, false);
			TSRoutingInputTailor routingInput = new TSRoutingInputTailor(bridge.GetInputData());
			int allFixedPositions = (routingInput.getFixedPositions() ? 1 : 0);
			int allFixedSizes = (routingInput.getFixedSizes() ? 1 : 0);
			NodeList fixedLabels = new NodeList();
			ListIterator listIterator = ((List)graphs).listIterator(((List)graphs).size());
			while (listIterator.hasPrevious())
			{
				TSDGraph member = (TSDGraph)listIterator.previous();
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(member);
				member.updateBounds();
				((List)fixedLabels).addAll((Collection)TSCommonGraphLayoutHelper.getFixedLabels(bridge.GetInputData(), member));
			}
			NodeSet graphSet = new NodeSet((Collection)graphs);
			NodeList routedEdges = new NodeList();
			Iterator iterator = routingInput.getEdgeList().iterator();
			while (iterator.hasNext())
			{
				TSDEdge inputEdge = (TSDEdge)iterator.next();
				if (((Set)graphSet).contains((object)((TSGEdge)inputEdge).getTransformGraph()))
				{
					((List)routedEdges).add((object)inputEdge);
				}
			}
			NodeList frozenEdges = new NodeList();
			Iterator graphIterator = ((List)graphs).iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph frozenGraph = (TSDGraph)graphIterator.next();
				((List)frozenEdges).addAll((Collection)frozenGraph.edges());
			}
			((List)frozenEdges).addAll((Collection)TSCommonGraphLayoutHelper.getIntergraphEdgeList(graphSet));
			((List)frozenEdges).removeAll((Collection)new NodeSet((Collection)routedEdges));
			ConnectorOrderLayout connectorLayout = new ConnectorOrderLayout();
			EdgeRouteCache routeCache = new EdgeRouteCache();
			((LayoutSettings2)routeCache).Graph((TSDGraph)((List)graphs).get(0));
			((LayoutSettings2)routeCache).FixedNodes(movableConnectors);
			routeCache.SetLabelsFromList((List)fixedLabels);
			Iterator routeIterator = ((List)routedEdges).iterator();
			while (routeIterator.hasNext())
			{
				TSDEdge routedEdge = (TSDEdge)routeIterator.next();
				((LayoutSettings2)routeCache).SetEdgeWeight(routedEdge, TSCommonGraphLayoutHelper.getSourceAttachmentSides(bridge.GetInputData(), routedEdge));
				((LayoutSettings2)routeCache).SetEdgeCost(routedEdge, TSCommonGraphLayoutHelper.getTargetAttachmentSides(bridge.GetInputData(), routedEdge));
			}
			routeIterator = ((List)graphs).iterator();
			while (routeIterator.hasNext())
			{
				TSDGraph nodeGraph = (TSDGraph)routeIterator.next();
				Iterator nodeIterator = nodeGraph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					routeCache.SetNodeAllSides(node, allFixedPositions != 0 || routingInput.getFixedPosition(node));
					routeCache.SetNodeSelectedAndLocked(node, allFixedSizes != 0 || routingInput.getFixedSize(node));
				}
			}
			routeIterator = ((List)graphs).iterator();
			while (routeIterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)routeIterator.next();
				routeCache.SetGraphRouted(graph, true);
			}
			routeIterator = ((List)frozenEdges).iterator();
			while (routeIterator.hasNext())
			{
				TSDEdge frozenEdge = (TSDEdge)routeIterator.next();
				if (allFixedPositions != 0 || (routingInput.getFixedPosition((TSDNode)frozenEdge.getSourceNode()) && routingInput.getFixedPosition((TSDNode)frozenEdge.getTargetNode())))
				{
					((LayoutSettings4)routeCache).SetEdgeMarked(frozenEdge, true);
				}
			}
			routeCache.SetEdgeVerticalSpacing(routingInput.getHorizontalSpacingBetweenEdges() / 2.0);
			routeCache.SetEdgeHorizontalSpacing(routingInput.getVerticalSpacingBetweenEdges() / 2.0);
			((LayoutSettings4)routeCache).SetDefaultGraphVerticalSpacing(routingInput.getHorizontalSpacingBetweenNodes() / 2.0);
			((LayoutSettings4)routeCache).SetDefaultGraphHorizontalSpacing(routingInput.getVerticalSpacingBetweenNodes() / 2.0);
			routeCache.SetDefaultHorizontalSpacing(routingInput.getHorizontalSpacingBetweenEdges() / 2.0);
			routeCache.SetDefaultVerticalSpacing(routingInput.getVerticalSpacingBetweenEdges() / 2.0);
			routeCache.AddEdges((List)routedEdges);
			((AlgorithmBase)connectorLayout).Initialize((GraphObjectBase)routeCache);
			connectorLayout.RunStep();
			// Labels are counted over the whole manager; with none, the label pass is skipped.
			int labelCount = graphManager.numberOfConnectorLabels() + graphManager.numberOfEdgeLabels() + graphManager.numberOfNodeLabels();
			if (labelCount > 0 && bridge.IsPerformLabeling())
			{
				DirectLabelLayout labelLayout = new DirectLabelLayout();
				GraphRegistry registry = new GraphRegistry();
				((LayoutSettings2)registry).Graph((TSDGraph)((List)graphs).get(0));
				((LayoutSettings2)registry).FixedNodes(movableConnectors);
				registry.SetLabelsFromList((List)fixedLabels);
				Iterator labelIterator = ((List)graphs).iterator();
				while (labelIterator.hasNext())
				{
					TSDGraph labelGraph = (TSDGraph)labelIterator.next();
					registry.AddGraph(labelGraph);
					registry.SetData(labelGraph, LabelPlacementHelper.BuildLayoutData(bridge.GetInputData(), labelGraph, false));
					Iterator labelNodeIterator = labelGraph.nodes().iterator();
					while (labelNodeIterator.hasNext())
					{
						TSDNode labelNode = (TSDNode)labelNodeIterator.next();
						registry.SetNodeAllSides(labelNode, allFixedPositions != 0 || routingInput.getFixedPosition(labelNode));
						registry.SetNodeSelectedAndLocked(labelNode, allFixedSizes != 0 || routingInput.getFixedSize(labelNode));
					}
				}
				labelIterator = ((List)graphs).iterator();
				while (labelIterator.hasNext())
				{
					TSDGraph routedGraph = (TSDGraph)labelIterator.next();
					registry.SetGraphRouted(routedGraph, true);
				}
				labelIterator = ((List)frozenEdges).iterator();
				while (labelIterator.hasNext())
				{
					TSDEdge labelFrozenEdge = (TSDEdge)labelIterator.next();
					if (allFixedPositions != 0 || (routingInput.getFixedPosition((TSDNode)labelFrozenEdge.getSourceNode()) && routingInput.getFixedPosition((TSDNode)labelFrozenEdge.getTargetNode())))
					{
						((LayoutSettings4)registry).SetEdgeMarked(labelFrozenEdge, true);
					}
				}
				registry.SetEdgeVerticalSpacing(routingInput.getHorizontalSpacingBetweenEdges() / 2.0);
				registry.SetEdgeHorizontalSpacing(routingInput.getVerticalSpacingBetweenEdges() / 2.0);
				registry.SetDefaultGraphVerticalSpacing(routingInput.getHorizontalSpacingBetweenNodes() / 2.0);
				((LayoutSettings4)registry).SetDefaultGraphHorizontalSpacing(routingInput.getVerticalSpacingBetweenNodes() / 2.0);
				registry.SetDefaultHorizontalSpacing(routingInput.getHorizontalSpacingBetweenEdges() / 2.0);
				registry.SetDefaultVerticalSpacing(routingInput.getVerticalSpacingBetweenEdges() / 2.0);
				((AlgorithmBase)labelLayout).Initialize((GraphObjectBase)registry);
				labelLayout.RunStep();
			}
		}

		/// <summary>
		/// Clips each movable edge that crosses the frame of the node holding the fixed graph at
		/// that frame, starting from whichever end lies inside the graph or its nested graphs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClipEdgesAtFixedGraph(TSDGraph graph)
		{
			TSArrayList graphs = new TSArrayList();
			((List)graphs).add((object)graph);
			TSNestingManager.buildAllNestedGraphList(graph, graphs, false);
			TSDNode parentNode = (TSDNode)graph.getParent();
			TSConstRect bounds = parentNode.getBounds();
			LinkedHashSet innerNodes = new LinkedHashSet();
			Iterator iterator = ((List)graphs).iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				((AbstractCollection)innerNodes).addAll((Collection)member.nodes());
			}
			List crossingEdges = GetCrossingEdges(innerNodes);
			Iterator edgeIterator = crossingEdges.iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (!IsInFixedGraph(edge))
				{
					ClipEdgeAtBounds(edge, bounds, ((HashSet)innerNodes).contains(edge.getSourceNode()));
				}
			}
		}

		/// <summary>
		/// Labeling only: shifts every label in the anchor graph and all nested graphs, then runs
		/// LabelCollector over the anchor graph with collapsed set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LabelOnly()
		{
			NodeList graphs = new NodeList();
			((List)graphs).add((object)graphManager.getAnchorGraph());
			TSNestingManager.buildAllNestedGraphList(graphManager.getAnchorGraph(), graphs, false);
			List labels = CollectLabels((List)graphs);
			ShiftLabels(labels);
			LabelCollector collector = new LabelCollector();
			LabelOptions options = LabelPlacementHelper.BuildLayoutData(bridge.GetInputData(), graphManager.getAnchorGraph(), true);
			options.SetCollapsed(true);
			collector.Initialize((GraphObjectBase)options);
			collector.RunStep();
		}

		/// <summary>
		/// Reroutes crossing edges around the frame of the node holding a fixed graph, but only
		/// when at least one crossing edge is movable. Band side nodes and helper edges are
		/// created, routed and merged into the originals. The side nodes are then discarded and the
		/// bounds updated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RerouteAroundFixedGraph(TSDGraph graph)
		{
			TSArrayList graphs = new TSArrayList();
			((List)graphs).add((object)graph);
			TSNestingManager.buildAllNestedGraphList(graph, graphs, false);
			TSDNode parentNode = (TSDNode)graph.getParent();
			TSConstRect bounds = parentNode.getBounds();
			LinkedHashSet innerNodes = new LinkedHashSet();
			Iterator iterator = ((List)graphs).iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				((AbstractCollection)innerNodes).addAll((Collection)member.nodes());
			}
			List crossingEdges = GetCrossingEdges(innerNodes);
			if (HasMovableEdge(crossingEdges))
			{
				List sideNodes = CreateSideNodes(graph, crossingEdges, (Set)innerNodes);
				RouteSideNodeEdges(graph, sideNodes, (List)graphs);
				ApplySideNodeRoutes(sideNodes, bounds);
				Iterator sideIterator = sideNodes.iterator();
				while (sideIterator.hasNext())
				{
					TSDNode sideNode = (TSDNode)sideIterator.next();
					graph.discard((TSNode)sideNode);
				}
				graph.updateBounds();
			}
		}

		/// <summary>
		/// Builds the layout groups starting from the anchor graph, or returns no groups when the
		/// anchor graph is fixed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List BuildLayoutGroups()
		{
			Set roots = GetGroupRoots();
			NodeList groups = new NodeList();
			if (!IsFixedGraph(graphManager.getAnchorGraph()))
			{
				CollectLayoutGroups(graphManager.getAnchorGraph(), (List)groups, roots);
			}
			return groups;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsFixedGraph(TSDGraph graph)
		{
			return fixedGraphs.contains(graph);
		}

		/// <summary>
		/// Starts with every movable graph as a group root and removes the ones that must join an
		/// enclosing group. Except for code 1002, the graphs between the ends of an intergraph edge
		/// and its transform graph are removed. For code 1000, the graphs between each route node
		/// and its edge's graph are removed too, as is the graph nested in any expanded route node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Set GetGroupRoots()
		{
			NodeSet roots = new NodeSet((Collection)movableGraphs);
			Iterator iterator;
			if (bridge.GetOperationCode() != 1002)
			{
				iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)iterator.next();
					if (edge.isUnderAnchorGraph())
					{
						TSDGraph transformGraph = (TSDGraph)((TSGEdge)edge).getTransformGraph();
						RemoveAncestorGraphs((Set)roots, transformGraph, (TSDNode)edge.getSourceNode());
						RemoveAncestorGraphs((Set)roots, transformGraph, (TSDNode)edge.getTargetNode());
					}
				}
			}
			if (bridge.GetOperationCode() == 1000)
			{
				iterator = constraintManager.getConstraints().iterator();
				while (iterator.hasNext())
				{
					TSConstraint constraint = (TSConstraint)iterator.next();
					if (!(constraint is TSRouteConstraint))
					{
						continue;
					}
					TSRouteConstraint routeConstraint = (TSRouteConstraint)constraint;
					TSDGraph edgeGraph = (TSDGraph)((PrinoVanMember)routeConstraint.getEdge()).getTransformGraph();
					Iterator nodeIterator = routeConstraint.getNodeList().iterator();
					while (nodeIterator.hasNext())
					{
						TSDNode routeNode = (TSDNode)nodeIterator.next();
						RemoveAncestorGraphs((Set)roots, edgeGraph, routeNode);
						if (routeNode.isExpanded())
						{
							((Set)roots).remove(TSNestingManager.getNestedGraph(routeNode));
						}
					}
				}
			}
			return (Set)roots;
		}

		/// <summary>
		/// Sends each constraint of the global manager to the manager of its graph, or drops it
		/// from the global manager. Constraints that fail checkValidity, are unsupported for the
		/// graph's style, or lack that style's flag are dropped. The loop iterates a copy because
		/// removal changes the manager's list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DistributeConstraints()
		{
			constraintManagersByGraph.clear();
			NodeSet routedEdges = new NodeSet();
			TSArrayList constraints = new TSArrayList((Collection)constraintManager.getConstraints());
			Iterator iterator = ((List)constraints).iterator();
			while (iterator.hasNext())
			{
				SynoFenConstraint constraint = (SynoFenConstraint)iterator.next();
				if (!constraint.checkValidity())
				{
					constraintManager.removeConstraint((TSConstraint)constraint);
					continue;
				}
				TSDGraph constraintGraph = GetConstraintGraph(constraint);
				int layoutStyle = layoutTailor.getLayoutStyle(constraintGraph);
				if (!SynoFenConstraints.isSupported((TSConstraint)constraint, layoutStyle) || (constraint.getStyle() & SynoFenConstraints.getStyleFlag(layoutStyle)) == 0)
				{
					constraintManager.removeConstraint((TSConstraint)constraint);
					continue;
				}
				if (constraint is TSRouteConstraint)
				{
					TSRouteConstraint routeConstraint = (TSRouteConstraint)constraint;
					// Only one route bundleConstraint per edge is kept. The first one that passes is
					// accepted and marked fulfilled at once, and later ones for the same edge are
					// dropped.
					if (((Set)routedEdges).contains(routeConstraint.getEdge()) || !IsRouteSupported(routeConstraint))
					{
						constraintManager.removeConstraint((TSConstraint)constraint);
						continue;
					}
					GetConstraintManager(constraintGraph).addConstraint((TSConstraint)constraint);
					((Set)routedEdges).add(routeConstraint.getEdge());
					constraint.setFulfilled(true);
				}
				else if (constraint is TSBundleConstraint)
				{
					TSBundleConstraint bundleConstraint = (TSBundleConstraint)constraint;
					if (!IsBundleSupported(bundleConstraint))
					{
						constraintManager.removeConstraint((TSConstraint)constraint);
					}
					else
					{
						GetConstraintManager(constraintGraph).addConstraint((TSConstraint)constraint);
					}
				}
				else if (constraint is TSBandFloatingRegionConstraint)
				{
					// For a style-1 graph, level direction 3 or 1 maps to 0 and any other
					// direction to 1. A band is kept only when its orientation differs from that
					// value. Graphs of other styles keep all bands.
					if (layoutStyle == 1)
					{
						TSHierarchicalLayoutInputTailor hierarchicalTailor = new TSHierarchicalLayoutInputTailor(bridge.GetInputData(), constraintGraph);
						int levelDirection = hierarchicalTailor.getLevelDirection();
						int orientation = ((TSBandFloatingRegionConstraint)constraint).getOrientation();
						if (levelDirection == 3 || levelDirection == 1)
						{
							levelDirection = 0;
						}
						else
						{
							levelDirection = 1;
						}
						if (levelDirection != orientation)
						{
							GetConstraintManager(constraintGraph).addConstraint((TSConstraint)constraint);
							continue;
						}
						constraintManager.removeConstraint((TSConstraint)constraint);
					}
					else
					{
						GetConstraintManager(constraintGraph).addConstraint((TSConstraint)constraint);
					}
				}
				else
				{
					GetConstraintManager(constraintGraph).addConstraint((TSConstraint)constraint);
				}
			}
		}

		/// <summary>
		/// Rebuilds movableConnectors from the connectors of nodes in movable graphs that the
		/// general tailor, built without a graph, marks movable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectMovableConnectors()
		{
			movableConnectors = new NodeSet();
			TSGeneralLayoutInputTailor generalTailor = new TSGeneralLayoutInputTailor(bridge.GetInputData(), (TSDGraph)null);
			Iterator iterator = movableGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph movableGraph = (TSDGraph)iterator.next();
				Iterator nodeIterator = movableGraph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					Iterator connectorIterator = node.connectors().iterator();
					while (connectorIterator.hasNext())
					{
						TSConnector connector = (TSConnector)connectorIterator.next();
						if (generalTailor.getMovable(connector))
						{
							movableConnectors.add(connector);
						}
					}
				}
			}
		}

		/// <summary>
		/// Full reset, starting from the anchor graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetAllGraphs()
		{
			ResetGraph(graphManager.getAnchorGraph());
		}

		/// <summary>
		/// Fills nodeCounts with each graph's own node count, then walks allGraphs backward adding
		/// each graph's total to its parent's. Example: anchor 3 nodes, child 2 and grandchild 4
		/// give grandchild 4, child 6 and anchor 9.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountNodes()
		{
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				nodeCounts.put(member, (object)new Integer(member.numberOfNodes()));
			}
			ListIterator listIterator = allGraphs.listIterator(allGraphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph child = (TSDGraph)listIterator.previous();
				int childCount = ((Integer)nodeCounts.get(child)).intValue();
				if (child != graphManager.getAnchorGraph())
				{
					TSDGraph parentGraph = (TSDGraph)((PrinoVanObject)child.getParent()).getOwner();
					int parentCount = ((Integer)nodeCounts.get(parentGraph)).intValue();
					nodeCounts.put(parentGraph, (object)new Integer(parentCount + childCount));
				}
			}
		}

		/// <summary>
		/// Stores each graph's original margins in the four maps, after clearing them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveOriginalMargins()
		{
			originalLeftMargins.clear();
			originalRightMargins.clear();
			originalBottomMargins.clear();
			originalTopMargins.clear();
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				PrinoVanTailor tailor = member.getTailor();
				originalLeftMargins.put(member, (object)new Double(tailor.getOriginalLeftMargin()));
				originalRightMargins.put(member, (object)new Double(tailor.getOriginalRightMargin()));
				originalBottomMargins.put(member, (object)new Double(tailor.getOriginalBottomMargin()));
				originalTopMargins.put(member, (object)new Double(tailor.getOriginalTopMargin()));
			}
		}

		/// <summary>
		/// Writes the stored original margins back into each graph's tailor. Every graph in
		/// allGraphs needs an entry, which SaveOriginalMargins provides.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreOriginalMargins()
		{
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				PrinoVanTailor tailor = member.getTailor();
				tailor.setOriginalLeftMargin(((Double)originalLeftMargins.get(member)).doubleValue());
				tailor.setOriginalRightMargin(((Double)originalRightMargins.get(member)).doubleValue());
				tailor.setOriginalBottomMargin(((Double)originalBottomMargins.get(member)).doubleValue());
				tailor.setOriginalTopMargin(((Double)originalTopMargins.get(member)).doubleValue());
			}
		}

		/// <summary>
		/// Splits allGraphs into fixed and movable graphs. A graph is fixed when the tailor says so
		/// or when its parent graph is already fixed, which needs parents to be listed before
		/// children. The anchor graph has no parent lookup and depends on the tailor alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClassifyFixedGraphs()
		{
			fixedGraphs.clear();
			movableGraphs = new TSArrayList(allGraphs.size());
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				TSDGraph parentGraph = null;
				if (member != graphManager.getAnchorGraph())
				{
					parentGraph = TSNestingManager.nestedWithinGraph(member);
				}
				if (layoutTailor.isFixed(member) || fixedGraphs.contains(parentGraph))
				{
					fixedGraphs.add(member);
				}
				else
				{
					movableGraphs.add(member);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasFixedGraphs()
		{
			return !fixedGraphs.isEmpty();
		}

		/// <summary>
		/// Moves every end of an intergraph edge under the anchor that lies in a fixed graph onto a
		/// new connector of the outermost node holding a fixed graph on that side. The original end
		/// node, connector and attachment sides are stored. The new connector sits at the old end
		/// node's centre, and the proxied end gets side 15. The labels of such edges are recorded
		/// and made fixed until reattachment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DetachFixedEndpoints()
		{
			originalSourceNodes.clear();
			originalSourceConnectors.clear();
			originalTargetNodes.clear();
			originalTargetConnectors.clear();
			originalSourceSides.clear();
			originalTargetSides.clear();
			proxyConnectors.clear();
			frozenEdgeLabels.clear();
			temporarilyFixedLabels.clear();
			if (graphManager.queryIntergraph() == null)
			{
				return;
			}
			TSArrayList intergraphEdges = new TSArrayList((Collection)graphManager.intergraphEdges());
			Iterator iterator = ((List)intergraphEdges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (!edge.isUnderAnchorGraph() || !TouchesFixedGraph(edge))
				{
					continue;
				}
				TSDNode sourceNode = (TSDNode)edge.getSourceNode();
				TSDNode targetNode = (TSDNode)edge.getTargetNode();
				TSDGraph sourceGraph = (TSDGraph)((PrinoVanObject)sourceNode).getOwner();
				TSDGraph targetGraph = (TSDGraph)((PrinoVanObject)targetNode).getOwner();
				frozenEdgeLabels.addAll((Collection)edge.labels());
				Iterator labelIterator = edge.labels().iterator();
				while (labelIterator.hasNext())
				{
					TSEdgeLabel label = (TSEdgeLabel)labelIterator.next();
					if (!labelingTailor.getFixed(label))
					{
						labelingTailor.setFixed(label, true);
						temporarilyFixedLabels.add((object)label);
					}
				}
				if (IsFixedGraph(sourceGraph))
				{
					TSDNode sourceProxy = (TSDNode)sourceGraph.getParent();
					// The climb stops at the first node whose owner graph is movable, which is the
					// node holding the topmost fixed graph above this end.
					while (IsFixedGraph((TSDGraph)((PrinoVanObject)sourceProxy).getOwner()))
					{
						sourceProxy = (TSDNode)((TSDGraph)((PrinoVanObject)sourceProxy).getOwner()).getParent();
					}
					originalSourceNodes.put(edge, edge.getSourceNode());
					originalSourceConnectors.put(edge, edge.getSourceConnector());
					originalSourceSides.put(edge, (object)new Integer(TSCommonGraphLayoutHelper.getSourceAttachmentSides(bridge.GetInputData(), edge)));
					// The edge leaves the manager while its end changes and is inserted again
					// afterwards.
					graphManager.remove((TSEdge)edge);
					TSConnector sourceConnector = sourceProxy.addConnector();
					sourceConnector.setCenter(sourceNode.getCenter());
					edge.setSourceNode((TSNode)sourceProxy);
					edge.setSourceConnector(sourceConnector);
					routingTailor.setSourceAttachmentSide(edge, 15);
					graphManager.insert((TSEdge)edge);
					proxyConnectors.add(sourceConnector);
				}
				if (IsFixedGraph(targetGraph))
				{
					TSDNode targetProxy = (TSDNode)targetGraph.getParent();
					while (IsFixedGraph((TSDGraph)((PrinoVanObject)targetProxy).getOwner()))
					{
						targetProxy = (TSDNode)((TSDGraph)((PrinoVanObject)targetProxy).getOwner()).getParent();
					}
					originalTargetNodes.put(edge, edge.getTargetNode());
					originalTargetConnectors.put(edge, edge.getTargetConnector());
					originalTargetSides.put(edge, (object)new Integer(TSCommonGraphLayoutHelper.getTargetAttachmentSides(bridge.GetInputData(), edge)));
					graphManager.remove((TSEdge)edge);
					TSConnector targetConnector = targetProxy.addConnector();
					targetConnector.setCenter(targetNode.getCenter());
					edge.setTargetNode((TSNode)targetProxy);
					edge.setTargetConnector(targetConnector);
					routingTailor.setTargetAttachmentSide(edge, 15);
					graphManager.insert((TSEdge)edge);
					proxyConnectors.add(targetConnector);
				}
			}
		}

		/// <summary>
		/// Undoes DetachFixedEndpoints. Margins freeze and frames are captured first. Frozen labels
		/// come off their edges, each proxied end returns to its original node, connector and side,
		/// and the proxy connector is discarded. Then edges touching fixed graphs are straightened
		/// or routed around frames, frames are restored, labels are reinserted and shifted,
		/// temporarily fixed labels are released and the frozen labels are laid out. Frames are
		/// restored once more before the margins thaw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReattachFixedEndpoints()
		{
			Iterator iterator = allGraphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				member.setUpdateOriginalMargins(false);
			}
			TSConstRect[] frameBounds = CaptureFrameBounds(allGraphs);
			Iterator frozenIterator = frozenEdgeLabels.iterator();
			while (frozenIterator.hasNext())
			{
				TSEdgeLabel frozenLabel = (TSEdgeLabel)frozenIterator.next();
				((TSDEdge)frozenLabel.getOwner()).remove(frozenLabel);
			}
			List edges = graphManager.buildEdges();
			Iterator edgeIterator = edges.iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (originalSourceNodes.containsKey(edge))
				{
					int sourceLayoutStyle = layoutTailor.getLayoutStyle((TSDGraph)((PrinoVanObject)edge.getSourceNode()).getOwner());
					// The clipping point on the proxy is read before the edge detaches. When the
					// proxy's owner graph has style 1 or 2, that point becomes a bend, so the path
					// still passes where it met the proxy.
					TSConstPoint sourceClippingPoint = edge.getSourceClippingPoint();
					graphManager.remove((TSEdge)edge);
					((TSDNode)edge.getSourceNode()).discard(edge.getSourceConnector());
					edge.setSourceNode((TSNode)originalSourceNodes.get(edge));
					edge.setSourceConnector((TSConnector)originalSourceConnectors.get(edge));
					routingTailor.setSourceAttachmentSide(edge, ((Integer)originalSourceSides.get(edge)).intValue());
					graphManager.insert((TSEdge)edge);
					if (sourceLayoutStyle == 1 || sourceLayoutStyle == 2)
					{
						edge.addPathNode(edge.getSourceEdge(), sourceClippingPoint);
					}
				}
				if (originalTargetNodes.containsKey(edge))
				{
					int targetLayoutStyle = layoutTailor.getLayoutStyle((TSDGraph)((PrinoVanObject)edge.getTargetNode()).getOwner());
					TSConstPoint targetClippingPoint = edge.getTargetClippingPoint();
					graphManager.remove((TSEdge)edge);
					((TSDNode)edge.getTargetNode()).discard(edge.getTargetConnector());
					edge.setTargetNode((TSNode)originalTargetNodes.get(edge));
					edge.setTargetConnector((TSConnector)originalTargetConnectors.get(edge));
					routingTailor.setTargetAttachmentSide(edge, ((Integer)originalTargetSides.get(edge)).intValue());
					graphManager.insert((TSEdge)edge);
					if (targetLayoutStyle == 1 || targetLayoutStyle == 2)
					{
						edge.addPathNode(edge.getTargetEdge(), targetClippingPoint);
					}
				}
			}
			RouteStraightIntergraphEdges();
			RouteAroundFixedGraphs();
			RestoreFrameBounds(allGraphs, frameBounds);
			Iterator labelIterator = frozenEdgeLabels.iterator();
			while (labelIterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)labelIterator.next();
				((TSDEdge)label.getOwner()).insert(label);
				label.ltShiftBounds();
			}
			labelIterator = temporarilyFixedLabels.iterator();
			while (labelIterator.hasNext())
			{
				TSEdgeLabel releasedLabel = (TSEdgeLabel)labelIterator.next();
				labelingTailor.setFixed(releasedLabel, false);
			}
			if (!frozenEdgeLabels.isEmpty())
			{
				LayoutEdgeLabels(graphManager.getAnchorGraph(), frozenEdgeLabels);
			}
			RestoreFrameBounds(allGraphs, frameBounds);
			Iterator thawIterator = allGraphs.iterator();
			while (thawIterator.hasNext())
			{
				TSDGraph thawedGraph = (TSDGraph)thawIterator.next();
				thawedGraph.setUpdateOriginalMargins(true);
			}
		}

		/// <summary>
		/// Creates the collections that are not set up in their declarations.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NestedGraphLayout3()
		{
			addedConnectors = new NodeSet();
			splitEdges = new NodeList();
			splitNodes = new NodeList();
			splitConstraints = new NodeList();
		}

		/// <summary>
		/// Entry point. It collects every graph, sizes and publishes the value cache, saves
		/// margins, counts nodes, builds the tailors, classifies fixed graphs and runs
		/// ExecuteLayout. When a movable style-2 graph is present and the layout is not
		/// incremental, a second pass with a target box may follow. Keeping parent node centres on
		/// move is switched off throughout and restored in finally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			bridge = (LayoutServiceBridge)GetInput();
			graphManager = bridge.GetGraphManager();
			bool maintainedParentCenter = graphManager.isMaintainParentNodeCenterOnMove();
			graphManager.setMaintainParentNodeCenterOnMove(false);
			try
			{
				allGraphs.clear();
				allGraphs.add(graphManager.getAnchorGraph());
				TSNestingManager.buildAllNestedGraphList(graphManager.getAnchorGraph(), allGraphs, false);
				int totalNodes = 0;
				Iterator iterator = allGraphs.iterator();
				while (iterator.hasNext())
				{
					TSDGraph member = (TSDGraph)iterator.next();
					totalNodes += member.numberOfNodes();
				}
				// The cache is sized for the total node count of all graphs.
				nodeValueCache = new NodeValueCache(totalNodes);
				((AlgorithmBase)this).SetOutput((GraphObjectBase)nodeValueCache);
				SaveOriginalMargins();
				CountNodes();
				layoutTailor = new SynoFenInputTailor(bridge.GetInputData());
				routingTailor = new TSRoutingInputTailor(bridge.GetInputData());
				labelingTailor = new TSLabelingInputTailor(bridge.GetInputData());
				ClassifyFixedGraphs();
				constraintManager = bridge.GetConstraintManager();
				if (constraintManager == null)
				{
					constraintManager = new SynoFenConstraintManager();
				}
				// The caller's drawing-fitting value is kept in requestedFitting and put back after the first
				// pass. The first pass may run with fitting forced to zero.
				double requestedFitting = layoutTailor.getDrawingFitting();
				int needsFitting = 0;
				Iterator movableIterator = movableGraphs.iterator();
				while (movableIterator.hasNext())
				{
					TSDGraph movableGraph = (TSDGraph)movableIterator.next();
					if ((useHierarchicalFitting && bridge.GetLayoutStyle(movableGraph) == 1) || bridge.GetLayoutStyle(movableGraph) == 2)
					{
						needsFitting = 1;
						break;
					}
				}
				if (needsFitting != 0 && !bridge.IsIncrementalLayout())
				{
					layoutTailor.setDrawingFitting(0.0);
				}
				targetWidth = 0.0;
				targetHeight = 0.0;
				ExecuteLayout();
				layoutTailor.setDrawingFitting(requestedFitting);
				// The drawing is measured on the main display graph after the first pass.
				double height = bridge.GetGraphManager().getMainDisplayGraph().getHeight();
				double width = bridge.GetGraphManager().getMainDisplayGraph().getWidth();
				double drawingArea = width * height;
				double nodeArea = 0.0;
				Iterator nodeIterator = bridge.GetGraphManager().getMainDisplayGraph().nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					nodeArea += node.getArea();
				}
				int nodeCount = bridge.GetGraphManager().getMainDisplayGraph().numberOfNodes();
				// A refit is considered when the average node area is at most a quarter of the
				// drawing area. Example: a 200 by 200 drawing with four nodes totalling 1600 gives
				// 400 <= 10000.
				bool refit = nodeArea / (double)nodeCount <= drawingArea / 4.0;
				if (bridge.IsIncrementalLayout() || needsFitting == 0)
				{
					refit = false;
				}
				if (bridge.GetOperationCode() == 1000 && requestedFitting != 0.0 && refit)
				{
					// This derives a target box with aspect ratio requestedFitting and the same area as the
					// drawing, then enlarges both sides by 1.4. Example: area 40000 and requestedFitting 1 give
					// height 200 and width 200, which become 280 by 280.
					targetHeight = Math.sqrt(drawingArea / requestedFitting);
					targetWidth = targetHeight * requestedFitting;
					targetHeight *= 1.4;
					targetWidth *= 1.4;
					// The second pass runs only when width/height falls outside 0.8 to 1.2 times
					// requestedFitting. Example: 400/100 = 4 is well above 1.2 for requestedFitting 1, so the layout is
					// redone with targetWidth and targetHeight set.
					if (width / height > requestedFitting * 1.2 || width / height < requestedFitting * 0.8)
					{
						// Original margins return to their saved values before the second pass.
						RestoreOriginalMargins();
						ExecuteLayout();
					}
				}
			}
			finally
			{
				graphManager.setMaintainParentNodeCenterOnMove(maintainedParentCenter);
			}
		}

		/// <summary>
		/// Clears the per-run maps, then runs the base reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void ResetState()
		{
			originalLeftMargins.clear();
			originalRightMargins.clear();
			originalBottomMargins.clear();
			originalTopMargins.clear();
			intergraphEdgesByGraph.clear();
			constraintManagersByGraph.clear();
			replacementEdges.clear();
			nodeCounts.clear();
			base.ResetState();
		}

		/// <summary>
		/// Pairs a point with a sort key that SpreadPointsAlongBottom builds up. The static members
		/// read and change the private fields from the outer class.
		/// </summary>
		[SourceFile(null)]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class PointOffset : Object
		{
			private TSPoint point;

			/// <summary>
			/// Starts at 0 and grows by each distance added.
			/// </summary>
			private double offset;

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static double GetOffset(PointOffset pointOffset)
			{
				return pointOffset.offset;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PointOffset(TSPoint point)
			{
				this.point = point;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static TSPoint GetPoint(PointOffset pointOffset)
			{
				return pointOffset.point;
			}

			/// <summary>
			/// Adds amount to the key and returns the new key.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static double AddToOffset(PointOffset pointOffset, double amount)
			{
				double sum = pointOffset.offset + amount;
				pointOffset.offset = sum;
				return sum;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static double SetOffset(PointOffset pointOffset, double value)
			{
				pointOffset.offset = value;
				return value;
			}
		}

		/// <summary>
		/// Orders nodes by level from the shared map, counting a missing entry as level 0. Within a
		/// level it orders by centre x for directions 1 and 3 and by centre y otherwise.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[Implements(new string[] { "java.util.Comparator" })]
		[SourceFile(null)]
		internal class LevelComparator : Object, Comparator
		{
			private Map levels;

			private int direction;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LevelComparator(Map levels, int direction)
			{
				this.levels = levels;
				this.direction = direction;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object first, object second)
			{
				TSDNode firstNode = (TSDNode)first;
				TSDNode secondNode = (TSDNode)second;
				Integer firstEntry = (Integer)levels.get(first);
				Integer secondEntry = (Integer)levels.get(second);
				int firstLevel = ((firstEntry == null) ? 0 : firstEntry.intValue());
				int secondLevel = ((secondEntry == null) ? 0 : secondEntry.intValue());
				double firstPosition;
				double secondPosition;
				if (direction == 1 || direction == 3)
				{
					firstPosition = firstNode.getCenterX();
					secondPosition = secondNode.getCenterX();
				}
				else
				{
					firstPosition = firstNode.getCenterY();
					secondPosition = secondNode.getCenterY();
				}
				if (firstLevel < secondLevel)
				{
					return -1;
				}
				if (firstLevel == secondLevel)
				{
					if (firstPosition < secondPosition)
					{
						return -1;
					}
					if (firstPosition == secondPosition)
					{
						return 0;
					}
					if (firstPosition > secondPosition)
					{
						return 1;
					}
					return 0;
				}
				if (firstLevel > secondLevel)
				{
					return 1;
				}
				return 0;
			}

			// Comparator equality defers to Object's equals for this instance.
			[HideFromJava]
			bool Comparator.equals(object obj)
			{
				return Object.instancehelper_equals(this, obj);
			}
		}
	}
}
