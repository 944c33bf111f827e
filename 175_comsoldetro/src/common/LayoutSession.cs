/*
 * Lays out one pass over a graph: the owner graph comes from the settings, and the session keeps
 * sets of included and excluded graphs and collected items. Build has an OrthogonalEdgeRouter turn
 * sourceCollection into the constraint model, writing to resultList and reusing a previous
 * session's model when one is given. Run needs Build first. It moves each active connector box so
 * its centre lies inside its bounds, then gathers the edges whose ends can't follow that move into
 * visitedItems. Those edges are passed to a NodeExpansionOperation, which the model accepts.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class LayoutSession : java.lang.Object
	{
		private TSDGraph ownerGraph;
		private LayoutSettings4 settings;
		/// <summary>
		/// Null until Build runs, so GetConstraintGraph returns null and Accept, SetLabel and Run
		/// throw if they are called before Build.
		/// </summary>
		private ConstraintSystem constraintGraph;
		/// <summary>
		/// Set to null by the constructor and never assigned here, so a caller must set it before
		/// Run, because AdjustEdgeEndpoints calls it for every active box.
		/// </summary>
		public EdgeEndpointClipper connectorRegistry;
		public java.util.List pendingList;
		public java.util.Collection sourceCollection;
		public bool isActive;
		public bool isEnabled;
		public bool isDirty;
		public java.util.List resultList;
		public java.util.Set collectedItems;
		private java.util.Set includedGraphs;
		private java.util.Set excludedGraphs;
		/// <summary>
		/// Filled by CollectItems with edges that must be rerouted, then handed to
		/// NodeExpansionOperation in Run.
		/// </summary>
		private java.util.Set visitedItems;
		private bool flag;

		public LayoutSession(LayoutSettings4 settings, bool flag)
		{
			collectedItems = null;
			pendingList = null;
			this.settings = settings;
			ownerGraph = settings.Graph();
			this.flag = flag;
			this.collectedItems = new NodeSet();
			this.connectorRegistry = null;
			isDirty = false;
			isActive = true;
			includedGraphs = new NodeSet();
			excludedGraphs = new NodeSet();
			isEnabled = true;
			resultList = new com.soldetro.util.TSArrayList();
			visitedItems = new NodeSet();
		}

		public virtual ConstraintSystem GetConstraintGraph()
		{
			return constraintGraph;
		}

		public virtual bool Accept(ILayoutOption option)
		{
			return constraintGraph.Accept(option);
		}

		/// <summary>
		/// sourceCollection and resultList are public fields the caller fills before this call;
		/// when previous is null the router gets no earlier model.
		/// </summary>
		public virtual void Build(LayoutSettings4 layoutSettings, EdgeSpacingCalculator spacing, LayoutSession previous)
		{
			ConstraintSystem previousGraph = null;
			if (previous != null)
				previousGraph = previous.constraintGraph;
			OrthogonalEdgeRouter router = new OrthogonalEdgeRouter(this, layoutSettings, spacing, previousGraph);
			constraintGraph = router.Route(sourceCollection, resultList);
		}

		public virtual void SetLabel(String str)
		{
			constraintGraph.ClearBounds(str);
			constraintGraph.ClearInequalities(str);
		}

		public virtual void AddCollectedItems(java.util.Collection c)
		{
			collectedItems.addAll(c);
		}

		public virtual void IncludeGraph(TSDGraph graph)
		{
			includedGraphs.add(graph);
		}

		public virtual void ExcludeGraph(TSDGraph graph)
		{
			excludedGraphs.add(graph);
		}

		/// <summary>
		/// CollectItems must run first, because it fills visitedItems, which the expansion
		/// operation then reads.
		/// </summary>
		public virtual bool Run()
		{
			CollectItems();
			return constraintGraph.Accept(new NodeExpansionOperation(settings, visitedItems));
		}

		public virtual bool IsIncluded(TSDGraph graph)
		{
			return includedGraphs.contains(graph);
		}

		public virtual TSDGraph GetOwnerGraph()
		{
			return ownerGraph;
		}

		public virtual bool IsExcluded(TSDGraph graph)
		{
			return excludedGraphs.contains(graph);
		}

		public virtual java.util.Set GetVisitedItems()
		{
			return visitedItems;
		}

		/// <summary>
		/// Every vertex must be a TBox, and every active one a ConnectorBounds2, or the cast
		/// throws; the -1/0 result of each adjustment is ignored.
		/// </summary>
		public virtual void CollectItems()
		{
			java.util.Iterator iterator = constraintGraph.Vertices().iterator();
			while (iterator.hasNext())
			{
				TBox box = (TBox)iterator.next();
				if (box.IsActive())
					AdjustEdgeEndpoints((ConnectorBounds2)box, visitedItems);
			}
		}

		/// <summary>
		/// Returns -1 and changes nothing when the registry does not treat the connector as
		/// selectable, otherwise 0, whether or not anything moved.
		/// </summary>
		protected internal virtual int AdjustEdgeEndpoints(ConnectorBounds2 connectorBounds, java.util.Set reroute)
		{
			TSConnector connector = connectorBounds.GetConnector();
			int result;
			if (!connectorRegistry.IsSelectableConnector(connector))
				result = -1;
			else
			{
				TSRect bounds = connectorBounds.GetBounds(constraintGraph);
				constraintGraph.Scale();
				TSPoint center = connectorBounds.GetCenter();
				TSPoint clamped = new TSPoint(center);
				LayoutMath.ClampPointToRect(clamped, bounds);
				// For example, a centre at (10, 5) with bounds spanning x 12..20 clamps to (12,
				// 5), giving dx = 2 and dy = 0.
				double dx = clamped.getX() - center.getX();
				double dy = clamped.getY() - center.getY();
				// A shift under 0.01 is treated as none, so rounding noise doesn't move the box or
				// reroute edges.
				if (java.lang.Math.abs(dx) < 0.01)
					dx = 0;
				if (java.lang.Math.abs(dy) < 0.01)
					dy = 0;
				if (dx != 0 || dy != 0)
				{
					// All four sides shift by the same dx and dy, so the box keeps its size and
					// its centre lands on the clamped point.
					connectorBounds.SetBounds(connectorBounds.GetFirstSideValue() + dx, connectorBounds.GetFourthSideValue() + dy, connectorBounds.GetThirdSideValue() + dx, connectorBounds.GetSecondSideValue() + dy);
					connectorRegistry.SelectConnector(connector);
					((PathShape)connectorBounds).Status = 2;
					connectorBounds.AttachedEdge = null;
					connectorBounds.MarkDirty();
					// Only edges found in the constraint model are adjusted; the others are
					// skipped.
					java.util.Iterator edgeIterator = EdgeEndpointClipper.GetIncidentEdges(connector).iterator();
					while (edgeIterator.hasNext())
					{
						TSDEdge edge = (TSDEdge)edgeIterator.next();
						if (constraintGraph.HasNode(edge))
						{
							OrthogonalEdgeRouter2 edgeRouter = (OrthogonalEdgeRouter2)constraintGraph.FindNode(edge);
							int valid = 1;
							if (edge.getSourceConnector() == connector)
							{
								EditableSegment firstSegment = edgeRouter.GetFirstChild();
								// The end segment can't absorb a shift along the axis it runs in,
								// so the edge is marked for reroute instead of getting a new port.
								if (firstSegment.IsXDominant() && dx != 0 || firstSegment.IsFlipped() && dy != 0)
									valid = 0;
								else
								{
									((RoutedPath)edgeRouter).SetStartPort(((RectangularShape)connectorBounds).GetSegmentForEdge(firstSegment.GetOrientation().Clockwise()));
									edgeRouter.GetFirstChild().SetStartCoord(edgeRouter.GetStartPort().GetCrossCoord());
									edgeRouter.GetFirstChild().UpdateOrientation();
								}
							}
							// The target end is checked only when the source end was still valid,
							// so a self-loop whose source failed is not adjusted at its target.
							if (valid != 0 && edge.getTargetConnector() == connector)
							{
								EditableSegment lastSegment = edgeRouter.GetLastChild();
								if (lastSegment.IsXDominant() && dx != 0 || lastSegment.IsFlipped() && dy != 0)
									valid = 0;
								else
								{
									((RoutedPath)edgeRouter).SetEndPort(((RectangularShape)connectorBounds).GetSegmentForEdge(lastSegment.GetOrientation().CounterClockwise()));
									edgeRouter.GetLastChild().SetEndCoord(edgeRouter.GetEndPort().GetCrossCoord());
									edgeRouter.GetLastChild().UpdateOrientation();
								}
							}
							// The edge object, not its router node, goes into the reroute set.
							if (valid == 0)
								reroute.add(edgeRouter.GetEdge());
						}
					}
				}
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Climbs from connector to owner, graph to its nesting node, node to owning graph until
		/// something is in the constraint model; returns null if the chain runs out or meets any
		/// other object type not in the model.
		/// </summary>
		public virtual PrinoVanObject FindConstrainedAncestor(PrinoVanObject tsgo)
		{
			PrinoVanObject found = null;
			while (tsgo != null && found == null)
			{
				if (constraintGraph.HasNode(tsgo))
					found = tsgo;
				else if (tsgo is TSConnector)
					tsgo = ((TSConnector)tsgo).getOwner();
				else if (tsgo is TSDGraph)
					tsgo = com.soldetro.drawing.complexity.TSNestingManager.nestedWithinNode((TSDGraph)tsgo);
				else if (tsgo is TSDNode)
					tsgo = ((TSDNode)tsgo).getOwnerGraph();
				else
					tsgo = null;
			}
			return found;
		}
	}
}
