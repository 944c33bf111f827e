/*
 * Holds edge-routing settings for a layout: a working list of edges, one shared EdgeRoutingParams
 * template with spacing costs, optional per-edge rectangles, and two per-edge data maps.
 * CreateEdgeSettings copies the template and overlays edge-specific spacing, weight, cost and
 * rectangle values, giving each edge its own parameters. GetVisibleEdges filters the edge list by
 * walking graph nesting chains up to the layout's graph. The setters write into the shared
 * template and rectangle map, so they affect every later CreateEdgeSettings call.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class EdgeRouteCache : LayoutSettings4
	{
		/// <summary>
		/// Maps an edge to its TSConstRect; an edge found here gets Enabled set and its Weights
		/// filled in CreateEdgeSettings.
		/// </summary>
		protected internal java.util.Map EdgeRects;

		internal bool ActiveFlag;

		internal bool HiddenFlag;

		private java.util.List edges;

		/// <summary>
		/// Template copied by CreateEdgeSettings; the outer, inner, spacing and length setters
		/// write into it directly.
		/// </summary>
		private EdgeRoutingParams settings;

		private int mode;

		private GraphRegistry helper;

		private java.util.Map extraData;

		private java.util.Map auxData;

		private java.util.List items;

		public EdgeRouteCache()
		{
			ActiveFlag = false;
			HiddenFlag = false;
			items = new TSArrayList();
			edges = new TSArrayList();
			settings = new EdgeRoutingParams();
			settings.ApplyDefaults();
			extraData = new TSHashMap();
			auxData = new TSHashMap();
			EdgeRects = new TSHashMap();
			mode = 0;
			helper = null;
		}

		/// <summary>
		/// Appends every entry of list and keeps duplicates; if the list is null, it is re-created
		/// first.
		/// </summary>
		public virtual void AddEdges(java.util.List list)
		{
			if (edges == null)
			{
				edges = new TSDLList();
			}
			edges.addAll(list);
		}

		/// <summary>
		/// Walks up the nesting chain from graph until it meets a graph already in hierarchy. If
		/// the chain ends at null first, it returns false and leaves the set unchanged. Otherwise a
		/// second walk adds each graph passed on the way, so later calls stop sooner. Example: with
		/// hierarchy {G} and C nested in B nested in G, the first walk reaches G, then C and B are
		/// added and true is returned.
		/// </summary>
		private bool AddNestingChain(java.util.Set hierarchy, TSDGraph graph)
		{
			TSDGraph current = graph;
			while (current != null && !hierarchy.contains(current))
			{
				current = TSNestingManager.nestedWithinGraph(current);
			}
			if (current == null)
			{
				return false;
			}
			current = graph;
			while (!hierarchy.contains(current))
			{
				hierarchy.add(current);
				current = TSNestingManager.nestedWithinGraph(current);
			}
			return true;
		}

		/// <summary>
		/// Starts from the base result and turns it false if any listed edge has zero weight or
		/// zero cost; every edge is checked even after one fails.
		/// </summary>
		public override bool IsLayeringFeasible()
		{
			bool feasible = base.IsLayeringFeasible();
			java.util.Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (GetEdgeWeight(edge) == 0)
				{
					feasible = false;
				}
				if (GetEdgeCost(edge) == 0)
				{
					feasible = false;
				}
			}
			return feasible;
		}

		internal virtual void ResetDefaults()
		{
			// Only when allSidesFlagged is set, this restores the template's primary horizontal
			// and vertical costs from a freshly defaulted instance; the secondary costs are left
			// unchanged.
			if (allSidesFlagged)
			{
				EdgeRoutingParams defaults = new EdgeRoutingParams();
				defaults.ApplyDefaults();
				settings.primaryCost.SetCost(defaults.primaryCost.GetCost(Orientation.Horizontal), Orientation.Horizontal);
				settings.primaryCost.SetCost(defaults.primaryCost.GetCost(Orientation.Vertical), Orientation.Vertical);
			}
		}

		internal virtual EdgeRoutingParams CreateEdgeSettings(TSDEdge edge)
		{
			// The per-edge overrides below go on a copy, so the shared template stays unchanged.
			EdgeRoutingParams result = new EdgeRoutingParams();
			result.CopyFrom(settings);
			result.edge = edge;
			result.primaryCost.SetCost(GetSpacing(edge, true), Orientation.Horizontal);
			result.primaryCost.SetCost(GetSpacing(edge, false), Orientation.Vertical);
			TSDGraph transformGraph = (TSDGraph)edge.getTransformGraph();
			result.secondaryCost.SetCost(GetHorizontalSpacing(transformGraph, true), Orientation.Horizontal);
			result.secondaryCost.SetCost(GetHorizontalSpacing(transformGraph, false), Orientation.Vertical);
			result.SetHorizontalFlags(GetEdgeWeight(edge));
			result.SetVerticalFlags(GetEdgeCost(edge));
			if (EdgeRects.containsKey(edge))
			{
				result.Enabled = true;
				TSConstRect rect = (TSConstRect)EdgeRects.get(edge);
				// Weights indices are top 0, right 1, bottom 2, left 3.
				result.Weights[1] = rect.getRight();
				result.Weights[3] = rect.getLeft();
				result.Weights[0] = rect.getTop();
				result.Weights[2] = rect.getBottom();
			}
			else
			{
				result.Enabled = false;
			}
			return result;
		}

		public virtual void ClearEdgeRects()
		{
			EdgeRects.clear();
		}

		public virtual void SetEdgeRect(TSDEdge tsde, TSConstRect tscr)
		{
			EdgeRects.put(tsde, tscr);
		}

		/// <summary>
		/// Returns null when no rectangle is stored for the edge.
		/// </summary>
		public virtual TSConstRect GetEdgeRect(TSDEdge tsde)
		{
			TSConstRect rect = null;
			if (EdgeRects.containsKey(tsde))
			{
				rect = (TSConstRect)EdgeRects.get(tsde);
			}
			return rect;
		}

		public virtual void RemoveEdgeRect(TSDEdge tsde)
		{
			if (EdgeRects != null)
			{
				EdgeRects.remove(tsde);
			}
		}

		public virtual void ResetEdges()
		{
			edges = new TSArrayList();
		}

		public virtual void AddEdge(TSDEdge tsde)
		{
			if (edges == null)
			{
				edges = new TSDLList();
			}
			edges.add(tsde);
		}

		public virtual void SetEdges(java.util.List list)
		{
			// Builds a new list holding list's entries, so later changes to the caller's list are
			// not seen here.
			edges = new TSArrayList();
			edges.addAll(list);
		}

		public virtual void LoadEdgesFromGraph()
		{
			AddEdges(Graph().edges());
		}

		public virtual void LoadIntergraphEdges()
		{
			AddEdges(TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(Graph()));
		}

		public virtual java.util.List GetEdges()
		{
			return edges;
		}

		public virtual java.util.List GetVisibleEdges()
		{
			TSArrayList result = new TSArrayList();
			// Returns an empty list when there is no graph or no edge list.
			if (Graph() != null && edges != null)
			{
				java.util.Iterator iterator = edges.iterator();
				// The set starts with the layout's graph; AddNestingChain grows it, so graphs
				// already shown to reach the root are not walked again.
				java.util.Set hierarchy = new NodeSet();
				hierarchy.add(Graph());
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)iterator.next();
					// Intergraph edges are skipped unless they lie under an anchor graph.
					if (edge.isUnderAnchorGraph() || !edge.isIntergraphEdge())
					{
						bool visible = AddNestingChain(hierarchy, (TSDGraph)edge.getSourceNode().getOwnerGraph());
						// &= on bool does not short-circuit, so each owner graph is still walked
						// and added even after visible turns false.
						visible &= AddNestingChain(hierarchy, (TSDGraph)edge.getTargetNode().getOwnerGraph());
						java.util.List route = GetEdgeRoute(edge);
						if (route != null)
						{
							java.util.Iterator nodes = route.iterator();
							while (nodes.hasNext())
							{
								TSDNode node = (TSDNode)nodes.next();
								visible &= AddNestingChain(hierarchy, (TSDGraph)node.getOwnerGraph());
							}
						}
						if (visible)
						{
							result.add(edge);
						}
					}
				}
			}
			return result;
		}

		public virtual void SetOuterY(double space)
		{
			settings.primaryCost.SetCost(space, Orientation.Vertical);
		}

		public virtual void SetOuterX(double space)
		{
			settings.primaryCost.SetCost(space, Orientation.Horizontal);
		}

		public virtual void SetInnerY(double space)
		{
			settings.secondaryCost.SetCost(space, Orientation.Vertical);
		}

		public virtual void SetInnerX(double space)
		{
			settings.secondaryCost.SetCost(space, Orientation.Horizontal);
		}

		public virtual void SetActiveFlag(bool b)
		{
			ActiveFlag = b;
		}

		public virtual bool GetActiveFlag()
		{
			return ActiveFlag;
		}

		public virtual void SetHiddenFlag(bool b)
		{
			HiddenFlag = b;
		}

		public virtual bool GetHiddenFlag()
		{
			return HiddenFlag;
		}

		public virtual void SetMode(int value)
		{
			mode = value;
		}

		public virtual int GetMode()
		{
			return mode;
		}

		public virtual void SetLowerSpacing(double value)
		{
			// Both cells of row 1 get the same value; GetLowerSpacing reads only the first, and
			// row 0 works the same way for the upper spacing.
			settings.Table[1][0] = value;
			settings.Table[1][1] = value;
		}

		public virtual double GetLowerSpacing()
		{
			return settings.Table[1][0];
		}

		public virtual void SetUpperSpacing(double value)
		{
			settings.Table[0][0] = value;
			settings.Table[0][1] = value;
		}

		public virtual double GetUpperSpacing()
		{
			return settings.Table[0][0];
		}

		public virtual void SetLength(double size)
		{
			settings.Length = size;
		}

		public virtual double GetLength()
		{
			return settings.Length;
		}

		public virtual void AddItem(IIndexedLayoutOption item)
		{
			items.add(item);
		}

		public virtual java.util.List GetItems()
		{
			return CollectionUtil.AsUnmodifiable(items);
		}

		public virtual EdgeRoutingParams GetSettings()
		{
			return settings;
		}

		public virtual GraphRegistry GetHelper()
		{
			return helper;
		}

		/// <summary>
		/// Copies every entry into extraData and overwrites the values of keys already present;
		/// AddAuxData does the same for auxData.
		/// </summary>
		public virtual void AddExtraData(java.util.Map map)
		{
			java.util.Iterator iterator = map.keySet().iterator();
			while (iterator.hasNext())
			{
				object key = iterator.next();
				object value = map.get(key);
				extraData.put(key, value);
			}
		}

		public virtual object GetExtraData(TSDEdge tsde)
		{
			return extraData.get(tsde);
		}

		public virtual void AddAuxData(java.util.Map map)
		{
			java.util.Iterator iterator = map.keySet().iterator();
			while (iterator.hasNext())
			{
				object key = iterator.next();
				object value = map.get(key);
				auxData.put(key, value);
			}
		}

		public virtual object GetAuxData(TSDEdge tsde)
		{
			return auxData.get(tsde);
		}

		public virtual void SetHelper(GraphRegistry registry)
		{
			helper = registry;
		}

		/// <summary>
		/// True when the edge has an entry in either extraData or auxData.
		/// </summary>
		public virtual bool HasExtraData(TSDEdge tsde)
		{
			bool found = false;
			if (extraData.containsKey(tsde))
			{
				found = true;
			}
			if (auxData.containsKey(tsde))
			{
				found = true;
			}
			return found;
		}
	}
}
