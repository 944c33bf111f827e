/*
 * Stores layout options for graphs, nodes, edges, labels and connectors, and answers lookups by
 * falling back from a per-object entry to a per-graph entry to a global default. Setters fill
 * HashMaps and sets keyed by the drawing objects, and getters read them back, so a value stored
 * for one graph does not change another. Node selection, locking and side flags, and edge marks
 * each pair a stored collection with a global flag that overrides it or stands in for missing
 * entries. Two constraint graphs can be attached and checked by IsLayeringFeasible, which
 * propagates coordinate bounds through them. CreateLayoutState hands the owner graph, fixed
 * connectors and stored edge routes to a new collector.
 */
namespace com.soldetro.common
{
	using TSDEdge = com.soldetro.drawing.TSDEdge;
	using TSDGraph = com.soldetro.drawing.TSDGraph;
	using TSDNode = com.soldetro.drawing.TSDNode;
	using TSLabel = com.soldetro.drawing.TSLabel;
	using TSGEdge = com.soldetro.drawing.TSGEdge;
	using TSConnector = com.soldetro.drawing.TSConnector;
	using TSBundleConstraint = com.soldetro.service.layout.TSBundleConstraint;
	using Collections = java.util.Collections;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using Map = java.util.Map;
	using Set = java.util.Set;
	using HashMap = com.soldetro.util.TSHashMap;
	using ArrayList = com.soldetro.util.TSArrayList;
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using PrinoVanObject = com.soldetro.graph.PrinoVanObject;
	
	public class LayoutSettings4 : LayoutSettings2
	{
		/// <summary>
		/// Sets the defaults the getters fall back to: graph spacing 10, edge spacing 10, per-graph
		/// node spacing 5, connector spacing 3, label spacing 5 and padding 8, with layout mode 1.
		/// isAutoSized is assigned twice and ends as true. nodePairs, sourceLayers, targetLayers,
		/// layerList and rootRanking are left null.
		/// </summary>
		public LayoutSettings4()
		{
			this.isAutoSized = false;
			this.layoutMode = 1;
			this.defaultGraphVerticalSpacing = 10.0;
			this.graphVerticalSpacings = new HashMap();
			this.nodeHorizontalSpacings = new HashMap();
			this.graphEdgeHorizontalSpacings = new HashMap();
			this.verticalSpacings = new HashMap();
			this.horizontalSpacings = new HashMap();
			this.graphEdgeVerticalSpacings = new HashMap();
			this.nodeVerticalSpacings = new HashMap();
			this.nodeFlags = new HashMap();
			this.graphHorizontalSpacings = new HashMap();
			this.edgeRoutes = new HashMap();
			this.defaultGraphHorizontalSpacing = 10.0;
			this.edgeHorizontalSpacing = 10.0;
			this.defaultVerticalSpacing = 5.0;
			this.defaultHorizontalSpacing = 5.0;
			this.connectorVerticalSpacing = 3.0;
			this.connectorHorizontalSpacing = 3.0;
			this.edgeSet = new NodeSet();
			this.lockedNodes = new NodeSet();
			this.selectedNodes = new NodeSet();
			this.labelSet = new NodeSet();
			this.graphsToRoute = new NodeSet();
			this.extraItems = new ArrayList();
			this.routedGraphs = new ArrayList();
			this.bundleConstraints = new ArrayList();
			this.edgeVerticalSpacing = 10.0;
			this.isAutoSized = true;
			this.labelSpacing = 5.0;
			this.horizontalPadding = 8.0;
			this.verticalPadding = 8.0;
		}
		
		/// <summary>
		/// Graph to boxed Double, read by GetHorizontalSpacing when its vertical argument is false;
		/// a missing graph falls back to defaultHorizontalSpacing.
		/// </summary>
		protected internal Map horizontalSpacings;
		protected internal double defaultHorizontalSpacing;
		protected internal double connectorHorizontalSpacing;
		protected internal double connectorVerticalSpacing;
		protected internal bool allEdgesMarked;
		protected internal bool isCompacted;
		protected internal bool isAutoSized;
		/// <summary>
		/// Graphs added by SetGraphRouted; IsGraphRouted also reports true for Graph() even when it
		/// is not in this set.
		/// </summary>
		protected internal Set graphsToRoute;
		protected internal List bundleConstraints;
		protected internal bool hasBundles;
		protected internal Set labelSet;
		/// <summary>
		/// Edge to route list, stored as passed to SetEdgeRoute; its keys drive the route transfer
		/// in CreateLayoutState.
		/// </summary>
		private Map edgeRoutes;
		private List extraItems;
		private List routedGraphs;
		private double labelSpacing;
		private double horizontalPadding;
		private double verticalPadding;
		private EdgeRouteState rootRanking;
		private int layoutMode;
		protected internal bool isSnapped;
		protected internal bool isReversed;
		protected internal bool isBalanced;
		protected internal bool allSidesFlagged;
		protected internal bool fullyLocked;
		protected internal Set edgeSet;
		protected internal Set selectedNodes;
		protected internal Set lockedNodes;
		/// <summary>
		/// Node to boxed Integer bitmask over the four low bits, so 15 means every bit is set;
		/// GetNodeFlags prefers an entry here over allSidesFlagged.
		/// </summary>
		protected internal Map nodeFlags;
		internal double edgeHorizontalSpacing;
		internal double edgeVerticalSpacing;
		internal double defaultGraphHorizontalSpacing;
		internal double defaultGraphVerticalSpacing;
		protected internal Map graphVerticalSpacings;
		protected internal Map graphHorizontalSpacings;
		protected internal Map graphEdgeVerticalSpacings;
		protected internal Map graphEdgeHorizontalSpacings;
		/// <summary>
		/// Constraint graphs checked by IsLayeringFeasible; a null graph is skipped and does not
		/// make the result false.
		/// </summary>
		protected internal ConstraintGraph sourceLayers;
		protected internal ConstraintGraph targetLayers;
		protected internal List layerList;
		/// <summary>
		/// Flat list of nodes where indices 0 and 1 form the first pair, 2 and 3 the next, and so
		/// on; null until AddNodePair first runs.
		/// </summary>
		protected internal List nodePairs;
		/// <summary>
		/// Per-object overrides read first by GetSpacing, ahead of any per-graph or type default.
		/// </summary>
		protected internal Map nodeVerticalSpacings;
		protected internal Map nodeHorizontalSpacings;
		protected internal Map verticalSpacings;
		protected internal double defaultVerticalSpacing;
		
		/// <summary>
		/// Maps a constraint node's type to the matching side of its drawing node: 1 left, 2 right,
		/// 3 top, 4 bottom. Type 0 and any other type give negative infinity, which IsFeasible
		/// reads as a node with no fixed coordinate.
		/// </summary>
		private double GetBoundCoordinate(ConstraintNode constraintNode)
		{
			TSDNode node = constraintNode.GetDrawingNode();
			double coordinate;
			switch (constraintNode.getType())
			{
				case 1: 
					coordinate = node.getLeft();
					break;
				
				case 2: 
					coordinate = node.getRight();
					break;
				
				case 4: 
					coordinate = node.getBottom();
					break;
				
				case 3: 
					coordinate = node.getTop();
					break;
				
				case 0: 
					coordinate = double.NegativeInfinity;
					break;
				
				default: 
					coordinate = double.NegativeInfinity;
					break;
				
			}
			return coordinate;
		}
		
		/// <summary>
		/// Despite the name, a true argument reads the vertical map and defaultVerticalSpacing;
		/// false reads the horizontal ones. GetNodeSpacing routes node lookups here through the
		/// node's owner graph.
		/// </summary>
		public virtual double GetHorizontalSpacing(TSDGraph graph, bool vertical)
		{
			double spacing;
			if (vertical)
			{
				java.lang.Double stored = (java.lang.Double) this.verticalSpacings.get(graph);
				if (stored != null)
					spacing = stored.doubleValue();
				else
					spacing = this.defaultVerticalSpacing;
			}
			else
			{
				java.lang.Double stored = (java.lang.Double) this.horizontalSpacings.get(graph);
				if (stored != null)
					spacing = stored.doubleValue();
				else
					spacing = this.defaultHorizontalSpacing;
			}
			return spacing;
		}
		
		/// <summary>
		/// Reads the current mask (0 if absent), then sets or clears the given bits and writes a
		/// new entry. Clearing uses 15 - flag as the mask, so with flags 15 and flag 4 the result
		/// is 15 &amp; 11 = 11. Storing an entry, even 0, means allSidesFlagged no longer applies
		/// to that node.
		/// </summary>
		public virtual void SetNodeFlag(TSDNode node, int flag, bool enabled)
		{
			int flags = 0;
			if (this.nodeFlags.containsKey(node))
				flags = ((java.lang.Integer) this.nodeFlags.get(node)).intValue();
			if (enabled)
				flags |= flag;
			else
				flags &= 15 - flag;
			this.nodeFlags.put(node, new java.lang.Integer(flags));
		}
		
		/// <summary>
		/// Checks whether the constraint graph's fixed coordinates and edge weights can all hold,
		/// where an edge of weight w requires target &gt;= source + w.
		/// </summary>
		private bool IsFeasible(ConstraintGraph graph)
		{
			// Fixed nodes start with lower = upper = their side coordinate; free nodes start with
			// the range from negative to positive infinity.
			Map lowerBounds = new HashMap(graph.numberOfNodes() + graph.numberOfEdges());
			Map upperBounds = new HashMap(graph.numberOfNodes() + graph.numberOfEdges());
			Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				ConstraintNode node = (ConstraintNode) iterator.next();
				double coordinate = this.GetBoundCoordinate(node);
				if (coordinate == double.NegativeInfinity)
				{
					lowerBounds.put(node, new java.lang.Double(double.NegativeInfinity));
					upperBounds.put(node, new java.lang.Double(double.PositiveInfinity));
				}
				else
				{
					lowerBounds.put(node, new java.lang.Double(coordinate));
					upperBounds.put(node, new java.lang.Double(coordinate));
				}
			}
			// The pipeline fills NodeOrdering from the graph's nodes; both passes below walk the
			// node list it produces, forward and then reversed.
			LayoutPipeline2 pipeline = new LayoutPipeline2();
			GraphNodeSource nodeSource = new GraphNodeSource(graph);
			NodeOrdering ordering = new NodeOrdering(graph.numberOfNodes());
			pipeline.SetSource(nodeSource);
			pipeline.SetSink(ordering);
			pipeline.Run();
			// Forward pass raises each target's lower bound to source lower + weight when that is
			// larger, so bounds carry along chains of edges.
			Iterator orderIterator = ordering.GetNodeList().iterator();
			while (orderIterator.hasNext())
			{
				ConstraintNode node = (ConstraintNode) orderIterator.next();
				Iterator edgeIterator = node.outEdges().iterator();
				while (edgeIterator.hasNext())
				{
					ConstraintEdge edge = (ConstraintEdge) edgeIterator.next();
					ConstraintNode sourceNode = (ConstraintNode) edge.getSourceNode();
					ConstraintNode targetNode = (ConstraintNode) edge.getTargetNode();
					double sourceValue = ((java.lang.Double) lowerBounds.get(sourceNode)).doubleValue();
					double targetValue = ((java.lang.Double) lowerBounds.get(targetNode)).doubleValue();
					if (sourceValue + edge.GetWeight() > targetValue)
					{
						targetValue = sourceValue + edge.GetWeight();
						lowerBounds.put(targetNode, new java.lang.Double(targetValue));
					}
				}
			}
			// Backward pass lowers each source's upper bound to target upper - weight when that is
			// smaller; reversing the order lets bounds flow back from targets.
			ArrayList reversedOrder = new ArrayList(ordering.GetNodeList());
			Collections.reverse(reversedOrder);
			Iterator reverseIterator = reversedOrder.iterator();
			while (reverseIterator.hasNext())
			{
				ConstraintNode node = (ConstraintNode) reverseIterator.next();
				Iterator edgeIterator = node.inEdges().iterator();
				while (edgeIterator.hasNext())
				{
					ConstraintEdge edge = (ConstraintEdge) edgeIterator.next();
					ConstraintNode sourceNode = (ConstraintNode) edge.getSourceNode();
					ConstraintNode targetNode = (ConstraintNode) edge.getTargetNode();
					double sourceValue = ((java.lang.Double) upperBounds.get(sourceNode)).doubleValue();
					double targetValue = ((java.lang.Double) upperBounds.get(targetNode)).doubleValue();
					if (targetValue - edge.GetWeight() < sourceValue)
					{
						sourceValue = targetValue - edge.GetWeight();
						upperBounds.put(sourceNode, new java.lang.Double(sourceValue));
					}
				}
			}
			// A node is infeasible when its lower bound exceeds its upper bound by more than the
			// 0.05 tolerance. Example: A fixed at 0, B fixed at 10, edge A to B of weight 15; B's
			// lower becomes 15 while its upper stays 10, and 15 > 10.05 gives false. The loop
			// stops at the first such node.
			bool feasible = true;
			Iterator checkIterator = graph.nodes().iterator();
			while (feasible && checkIterator.hasNext())
			{
				ConstraintNode node = (ConstraintNode) checkIterator.next();
				double lower = ((java.lang.Double) lowerBounds.get(node)).doubleValue();
				double upper = ((java.lang.Double) upperBounds.get(node)).doubleValue();
				feasible = (lower <= upper + 0.05);
			}
			return feasible;
		}
		
		public virtual void SetNodeSelected(TSDNode node, bool selected)
		{
			if (selected)
				this.selectedNodes.add(node);
			else
				this.selectedNodes.remove(node);
		}
		
		public virtual List GetEdgeRoute(TSDEdge edge)
		{
			return (List) this.edgeRoutes.get(edge);
		}
		
		public virtual void SetNodeLocked(TSDNode node, bool locked)
		{
			if (locked)
				this.lockedNodes.add(node);
			else
				this.lockedNodes.remove(node);
		}
		
		public virtual void SetDefaultGraphHorizontalSpacing(double spacing)
		{
			this.defaultGraphHorizontalSpacing = spacing;
		}
		
		public virtual double GetGraphHorizontalSpacing(TSDGraph graph)
		{
			if (this.graphHorizontalSpacings.containsKey(graph))
				return ((java.lang.Double) this.graphHorizontalSpacings.get(graph)).doubleValue();
			return this.defaultGraphHorizontalSpacing;
		}
		
		public virtual void SetDefaultGraphVerticalSpacing(double spacing)
		{
			this.defaultGraphVerticalSpacing = spacing;
		}
		
		public virtual double GetGraphVerticalSpacing(TSDGraph graph)
		{
			if (this.graphVerticalSpacings.containsKey(graph))
				return ((java.lang.Double) this.graphVerticalSpacings.get(graph)).doubleValue();
			return this.defaultGraphVerticalSpacing;
		}
		
		public virtual void SetEdgeHorizontalSpacing(double spacing)
		{
			this.edgeHorizontalSpacing = spacing;
		}
		
		public virtual void SetEdgeVerticalSpacing(double spacing)
		{
			this.edgeVerticalSpacing = spacing;
		}
		
		public virtual void SetGraphVerticalSpacing(double spacing, TSDGraph graph)
		{
			if (graph != null)
				this.graphVerticalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetGraphHorizontalSpacing(double spacing, TSDGraph graph)
		{
			if (graph != null)
				this.graphHorizontalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetGraphEdgeVerticalSpacing(double spacing, TSDGraph graph)
		{
			if (graph != null)
				this.graphEdgeVerticalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetGraphEdgeHorizontalSpacing(double spacing, TSDGraph graph)
		{
			if (graph != null)
				this.graphEdgeHorizontalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetSpacing(TSDGraph graph, double spacing)
		{
			this.horizontalSpacings.put(graph, new java.lang.Double(spacing));
			this.verticalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetHorizontalSpacingOnly(TSDGraph graph, double spacing)
		{
			this.horizontalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetVerticalSpacingOnly(TSDGraph graph, double spacing)
		{
			this.verticalSpacings.put(graph, new java.lang.Double(spacing));
		}
		
		public virtual void SetDefaultHorizontalSpacing(double spacing)
		{
			this.defaultHorizontalSpacing = spacing;
		}
		
		public virtual void SetDefaultVerticalSpacing(double spacing)
		{
			this.defaultVerticalSpacing = spacing;
		}
		
		public virtual double GetNodeSpacing(TSDNode node, bool vertical)
		{
			return this.GetHorizontalSpacing((TSDGraph) node.getOwnerGraph(), vertical);
		}
		
		public virtual void SetConnectorHorizontalSpacing(double spacing)
		{
			this.connectorHorizontalSpacing = spacing;
		}
		
		public virtual void SetConnectorVerticalSpacing(double spacing)
		{
			this.connectorVerticalSpacing = spacing;
		}
		
		public virtual double GetConnectorHorizontalSpacing()
		{
			return this.connectorHorizontalSpacing;
		}
		
		public virtual double GetConnectorVerticalSpacing()
		{
			return this.connectorVerticalSpacing;
		}
		
		public virtual double GetGraphEdgeVerticalSpacing(TSDGraph graph)
		{
			double spacing = this.edgeVerticalSpacing;
			if (this.graphEdgeVerticalSpacings.containsKey(graph))
				spacing = ((java.lang.Double) this.graphEdgeVerticalSpacings.get(graph)).doubleValue();
			return spacing;
		}
		
		public virtual double GetGraphEdgeHorizontalSpacing(TSDGraph graph)
		{
			double spacing = this.edgeHorizontalSpacing;
			if (this.graphEdgeHorizontalSpacings.containsKey(graph))
				spacing = ((java.lang.Double) this.graphEdgeHorizontalSpacings.get(graph)).doubleValue();
			return spacing;
		}
		
		public virtual void SetLabelSpacing(double spacing)
		{
			this.labelSpacing = spacing;
		}
		
		public virtual double GetHorizontalPadding()
		{
			return this.horizontalPadding;
		}
		
		public virtual void SetHorizontalPadding(double padding)
		{
			this.horizontalPadding = padding;
		}
		
		public virtual double GetVerticalPadding()
		{
			return this.verticalPadding;
		}
		
		public virtual void SetVerticalPadding(double padding)
		{
			this.verticalPadding = padding;
		}
		
		public virtual double GetPadding(Orientation orientation)
		{
			return orientation == Orientation.Horizontal ? this.horizontalPadding : this.verticalPadding;
		}
		
		/// <summary>
		/// Resolves spacing in three steps: a per-object entry in nodeHorizontalSpacings or
		/// nodeVerticalSpacings, then a per-graph entry, then a type default.
		/// </summary>
		public virtual double GetSpacing(object graphObject, bool horizontal)
		{
			java.lang.Double stored;
			if (horizontal)
				stored = (java.lang.Double) this.nodeHorizontalSpacings.get(graphObject);
			else
				stored = (java.lang.Double) this.nodeVerticalSpacings.get(graphObject);
			double spacing;
			if (stored != null)
			{
				spacing = stored.doubleValue();
			}
			else
			{
				// Nodes use the owner graph's graph spacing maps and edges use their transform
				// graph's edge spacing maps; other objects skip this step.
				PrinoVan ownerGraph;
				if (graphObject is TSDNode)
				{
					ownerGraph = ((TSDNode) graphObject).getOwnerGraph();
					if (horizontal)
						stored = (java.lang.Double) this.graphHorizontalSpacings.get(ownerGraph);
					else
						stored = (java.lang.Double) this.graphVerticalSpacings.get(ownerGraph);
				}
				else if (graphObject is TSDEdge)
				{
					ownerGraph = ((TSGEdge) (TSDEdge) graphObject).getTransformGraph();
					if (horizontal)
						stored = (java.lang.Double) this.graphEdgeHorizontalSpacings.get(ownerGraph);
					else
						stored = (java.lang.Double) this.graphEdgeVerticalSpacings.get(ownerGraph);
				}
				// Defaults by type: edges get edge spacing, connectors connector spacing, labels
				// the single labelSpacing for both directions, and anything else the default graph
				// spacing. Example: an edge with no entries and horizontal true returns
				// edgeHorizontalSpacing, 10 by default.
				if (stored != null)
					spacing = stored.doubleValue();
				else if (graphObject is TSDEdge)
				{
					if (horizontal)
						spacing = this.edgeHorizontalSpacing;
					else
						spacing = this.edgeVerticalSpacing;
				}
				else if (graphObject is TSConnector)
				{
					if (horizontal)
						spacing = this.connectorHorizontalSpacing;
					else
						spacing = this.connectorVerticalSpacing;
				}
				else if (graphObject is TSLabel)
					spacing = this.labelSpacing;
				else if (horizontal)
					spacing = this.defaultGraphHorizontalSpacing;
				else
					spacing = this.defaultGraphVerticalSpacing;
			}
			return spacing;
		}
		
		public virtual void SetGraphRouted(TSDGraph graph, bool routed)
		{
			if (routed)
				this.graphsToRoute.add(graph);
			else
				this.graphsToRoute.remove(graph);
		}
		
		/// <summary>
		/// Graph() always counts as routed, so SetGraphRouted(Graph(), false) does not make this
		/// return false.
		/// </summary>
		public virtual bool IsGraphRouted(TSDGraph graph)
		{
			return this.graphsToRoute.contains(graph) || this.Graph() == graph;
		}
		
		/// <summary>
		/// An explicit entry wins, so a node stored as 0 stays 0 even when allSidesFlagged is true;
		/// only nodes with no entry get 15.
		/// </summary>
		public virtual int GetNodeFlags(TSDNode node)
		{
			int flags = 0;
			if (this.nodeFlags.containsKey(node))
				flags = ((java.lang.Integer) this.nodeFlags.get(node)).intValue();
			else if (this.allSidesFlagged)
				flags = 15;
			return flags;
		}
		
		public virtual void SetAllSidesFlagged(bool flagged)
		{
			this.allSidesFlagged = flagged;
		}
		
		public virtual void SetAllEdgesMarked(bool marked)
		{
			this.allEdgesMarked = marked;
		}
		
		public virtual void SetFullyLocked(bool locked)
		{
			this.fullyLocked = locked;
		}
		
		/// <summary>
		/// 15 covers all four flag bits, so enabling sets every side and disabling clears them all.
		/// </summary>
		public virtual void SetNodeAllSides(TSDNode node, bool enabled)
		{
			this.SetNodeFlag(node, 15, enabled);
		}
		
		public virtual void SetEdgeMarked(TSDEdge edge, bool marked)
		{
			if (marked)
				this.edgeSet.add(edge);
			else
				this.edgeSet.remove(edge);
		}
		
		/// <summary>
		/// allEdgesMarked overrides the set, so unmarking a single edge has no visible effect while
		/// it is true.
		/// </summary>
		public virtual bool IsEdgeMarked(TSDEdge edge)
		{
			return this.allEdgesMarked || this.edgeSet.contains(edge);
		}
		
		public virtual void SetNodeSelectedAndLocked(TSDNode node, bool enabled)
		{
			this.SetNodeSelected(node, enabled);
			this.SetNodeLocked(node, enabled);
		}
		
		/// <summary>
		/// fullyLocked makes every node count as both selected and locked, whatever the sets hold.
		/// </summary>
		public virtual bool IsNodeSelected(TSDNode node)
		{
			return this.fullyLocked || this.selectedNodes.contains(node);
		}
		
		public virtual bool IsNodeLocked(TSDNode node)
		{
			return this.fullyLocked || this.lockedNodes.contains(node);
		}
		
		/// <summary>
		/// Replaces the whole marked-label set with the list's contents; duplicates in the list
		/// collapse in the set.
		/// </summary>
		public virtual void SetLabelsFromList(List labels)
		{
			this.labelSet.clear();
			this.labelSet.addAll(labels);
		}
		
		public virtual void SetLabelMarked(TSLabel label, bool marked)
		{
			if (marked)
				this.labelSet.add(label);
			else
				this.labelSet.remove(label);
		}
		
		public virtual bool IsLabelMarked(TSLabel label)
		{
			return this.labelSet.contains(label);
		}
		
		/// <summary>
		/// The boolean picks the map; vertical is used when it is false. A null object removes the
		/// null key instead of storing a value.
		/// </summary>
		public virtual void SetObjectSpacing(PrinoVanObject graphObject, double spacing, bool horizontal)
		{
			Map spacings = this.nodeVerticalSpacings;
			if (horizontal)
				spacings = this.nodeHorizontalSpacings;
			if (graphObject != null)
				spacings.put(graphObject, new java.lang.Double(spacing));
			else
				spacings.remove(graphObject);
		}
		
		public virtual ConstraintGraph GetSourceLayers()
		{
			return this.sourceLayers;
		}
		
		public virtual ConstraintGraph GetTargetLayers()
		{
			return this.targetLayers;
		}
		
		public virtual List GetLayerList()
		{
			return this.layerList;
		}
		
		public virtual void SetSourceLayers(ConstraintGraph graph)
		{
			this.sourceLayers = graph;
		}
		
		public virtual void SetTargetLayers(ConstraintGraph graph)
		{
			this.targetLayers = graph;
		}
		
		public virtual void SetLayerList(List list)
		{
			this.layerList = list;
		}
		
		public virtual void AddNodePair(TSDNode firstNode, TSDNode secondNode)
		{
			if (this.nodePairs == null)
				this.nodePairs = new ArrayList();
			this.nodePairs.add(firstNode);
			this.nodePairs.add(secondNode);
		}
		
		public virtual List GetNodePairs()
		{
			return this.nodePairs;
		}
		
		public virtual void SetEdgeRoute(TSDEdge edge, List route)
		{
			this.edgeRoutes.put(edge, route);
		}
		
		public virtual void AddBundleConstraint(TSBundleConstraint constraint)
		{
			this.bundleConstraints.add(constraint);
		}
		
		public virtual List GetBundleConstraints()
		{
			return this.bundleConstraints;
		}
		
		public virtual void SetHasBundles(bool hasBundles)
		{
			this.hasBundles = hasBundles;
		}
		
		public virtual bool HasBundles()
		{
			return this.hasBundles;
		}
		
		/// <summary>
		/// Builds a new collector from the current settings; entries of FixedNodes() are cast to
		/// TSConnector, so another type there throws at the cast.
		/// </summary>
		public virtual EdgeRouteCollector CreateLayoutState()
		{
			EdgeRouteCollector collector = new EdgeRouteCollector();
			collector.SetOwnerGraph(this.Graph());
			Iterator iterator = this.FixedNodes().iterator();
			while (iterator.hasNext())
			{
				collector.AddConnector((TSConnector) iterator.next());
			}
			// Passes each stored route list as held in edgeRoutes, keyed by its edge.
			iterator = this.edgeRoutes.keySet().iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge) iterator.next();
				collector.SetEdgeRoute(edge, this.GetEdgeRoute(edge));
			}
			return collector;
		}
		
		public virtual bool IsSnapped()
		{
			return this.isSnapped;
		}
		
		public virtual void SetSnapped(bool snapped)
		{
			this.isSnapped = snapped;
		}
		
		public virtual void SetReversed(bool reversed)
		{
			this.isReversed = reversed;
		}
		
		public virtual bool IsReversed()
		{
			return this.isReversed;
		}
		
		public virtual void SetBalanced(bool balanced)
		{
			this.isBalanced = balanced;
		}
		
		public virtual bool IsBalanced()
		{
			return this.isBalanced;
		}
		
		public virtual void AddExtraItems(List items)
		{
			this.extraItems.addAll(items);
		}
		
		public virtual List GetExtraItems()
		{
			return this.extraItems;
		}
		
		/// <summary>
		/// Shares isAutoSized, so SetFixedWidth and IsFixedWidth read and write the same flag that
		/// the constructor leaves true.
		/// </summary>
		public virtual void SetFixedWidth(bool fixedWidth)
		{
			this.isAutoSized = fixedWidth;
		}
		
		public virtual bool IsFixedWidth()
		{
			return this.isAutoSized;
		}
		
		public virtual bool IsPacked()
		{
			return this.isCompacted;
		}
		
		public virtual void AddRoutedGraph(TSDGraph graph)
		{
			this.routedGraphs.add(graph);
		}
		
		public virtual List GetRoutedGraphs()
		{
			return this.routedGraphs;
		}
		
		public virtual void SetPacked(bool packed)
		{
			this.isCompacted = packed;
		}
		
		public virtual int GetLayoutMode()
		{
			return this.layoutMode;
		}
		
		public virtual void SetLayoutMode(int mode)
		{
			this.layoutMode = mode;
		}
		
		/// <summary>
		/// Combines both checks with AND; with neither graph set the result is true, and both
		/// graphs are checked even when the first already fails.
		/// </summary>
		public virtual bool IsLayeringFeasible()
		{
			bool feasible = true;
			if (this.sourceLayers != null)
				feasible &= this.IsFeasible(this.sourceLayers);
			if (this.targetLayers != null)
				feasible &= this.IsFeasible(this.targetLayers);
			return feasible;
		}
		
		public virtual void SetRootRanking(EdgeRouteState ranking)
		{
			this.rootRanking = ranking;
		}
		
		public virtual EdgeRouteState GetRootRanking()
		{
			return this.rootRanking;
		}
	}
}
