/*
 * Extends the base graph manager for drawing graphs. It tracks an anchor graph and a main display
 * graph, rebuilds meta edges that stand in for intergraph edges whose ends sit inside collapsed
 * nodes, and totals or lists nodes, edges, labels and connectors across every graph and, on
 * request, their hide graphs. setAnchorGraph and setMainDisplayGraph can call each other:
 * isAnchorAboveMainDisplay decides whether the other one must move, and each setter then walks the
 * graphs to reset the under-anchor or viewability flags. Meta-edge upkeep has two phases:
 * checkMetaEdges computes the wanted node pairs and the stale meta edges, and updateMetaEdges
 * creates or reuses edges for those pairs and removes the stale ones. Batch processing turns
 * bounds updating off at the start, then turns it back on and recomputes bounds at the end.
 */
using System;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.drawing
{
	[Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSDGraphManager : global::com.soldetro.graph.PrinoVanManager
	{
		/// <summary>
		/// Graph currently on show. The setters try to keep it at or below the anchor in the
		/// nesting chain. getMainDisplayGraph fills it lazily from the anchor without firing any
		/// event.
		/// </summary>
		internal global::com.soldetro.drawing.TSDGraph mainDisplayGraph;

		/// <summary>
		/// Root graph of the region whose graphs carry the under-anchor flag. getAnchorGraph
		/// creates it on demand, and emptyTopology and resetNullifableMembers clear it.
		/// </summary>
		internal global::com.soldetro.drawing.TSDGraph anchorGraph;

		/// <summary>
		/// On by default. checkMetaEdges then drops any node pair that isEqual to a pair already
		/// collected, so several intergraph edges end up sharing one meta edge.
		/// </summary>
		private bool compressMetaEdges;

		/// <summary>
		/// Off by default. When on, checkMetaEdges also treats (A,B) and (B,A) as duplicates, even
		/// if compressMetaEdges is off. updateMetaEdges and getRepresentedEdgeList then also accept
		/// a meta edge that runs in the reverse direction.
		/// </summary>
		private bool compressDirectedMetaEdges;

		/// <summary>
		/// Created on the first call to getFoldingManager and kept for the life of the manager.
		/// </summary>
		protected internal global::com.soldetro.drawing.complexity.TSFoldingManager foldingManager;

		/// <summary>
		/// Off by default. When on, updateMetaEdges first searches the first node's disconnected
		/// edges for an existing meta edge between the pair before it creates a new one.
		/// </summary>
		private bool restoreMetaEdgeStateIfPossible;

		/// <summary>
		/// Off by default. A node pair whose two ends are the same node is then never collected, so
		/// no self-loop meta edge is built.
		/// </summary>
		private bool reflexiveMetaEdgeReplacement;

		/// <summary>
		/// Created on the first call to getHidingManager.
		/// </summary>
		protected internal global::com.soldetro.drawing.complexity.TSHidingManager hidingManager;

		/// <summary>
		/// Created on the first call to getNestingManager.
		/// </summary>
		protected internal global::com.soldetro.drawing.complexity.TSNestingManager nestingManager;

		/// <summary>
		/// On by default. When off, connectors are copied into node pairs, must match by reference
		/// when a pair is paired with an existing meta edge, and are set on new meta edges.
		/// </summary>
		private bool ignoreConnectorsForMetaEdges;

		/// <summary>
		/// Written by setReadingInProgress and read by isFileReadingInProgress. Nothing else here
		/// consults it.
		/// </summary>
		private bool fileReadingInProgress;

		/// <summary>
		/// startBatchProcessing sets it to false, and updateBoundsBatchProcessing and
		/// resetMembersToDefault set it back to true. updateBounds itself does not check it.
		/// </summary>
		private bool boundsUpdatingEnabled;

		/// <summary>
		/// Only stored and reported here. resetMembersToDefault sets it to false.
		/// </summary>
		private bool maintainParentNodeCenterOnMove;

		/// <summary>
		/// Restriction bit flags for the build methods. Each is a distinct power of two, so they
		/// can be combined with OR; for example VIEWABLE | REACHABLE = 16 + 64 = 80. Within this
		/// class only buildGraphs reads VIEWABLE, UNVIEWABLE, REACHABLE and UNREACHABLE. The other
		/// build methods pass the restriction on to each graph unchanged.
		/// </summary>
		public const int META_EDGES = 4;

		public const int NON_META_EDGES = 8;

		public const int VIEWABLE = 16;

		public const int UNVIEWABLE = 32;

		public const int REACHABLE = 64;

		public const int UNREACHABLE = 128;

		public const int EXPANDED_NODES = 256;

		public const int NON_EXPANDED_NODES = 512;

		public const int COLLAPSED_NODES = 1024;

		public const int NON_COLLAPSED_NODES = 2048;

		public const int UNDER_ANCHOR_GRAPH = 4096;

		public const int NOT_UNDER_ANCHOR_GRAPH = 8192;

		/// <summary>
		/// 66 is REACHABLE (64) ORed with the bit 2.
		/// </summary>
		public const int REACHABLE_INTERGRAPH_EDGES = 66;

		/// <summary>
		/// 18 is VIEWABLE (16) ORed with the bit 2.
		/// </summary>
		public const int VIEWABLE_INTERGRAPH_EDGES = 18;

		/// <summary>
		/// 4098 is UNDER_ANCHOR_GRAPH (4096) ORed with the bit 2.
		/// </summary>
		public const int UNDER_ANCHOR_GRAPH_INTERGRAPH_EDGES = 4098;

		private const long serialVersionUID = 1L;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Resolves the anchor lazily. If graphs exist, the first entry of graphs() is passed
		/// through setAnchorGraph, which also updates the under-anchor flags and may move the main
		/// display. If there are no graphs, a new graph is added and assigned straight to the
		/// field, bypassing setAnchorGraph and its side effects.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDGraph getAnchorGraph()
		{
			if (anchorGraph == null)
			{
				if (numberOfGraphs() > 0)
				{
					setAnchorGraph((global::com.soldetro.drawing.TSDGraph)graphs().get(0));
				}
				else
				{
					// Event firing is switched off around addGraph so that creating the default
					// graph raises no events. The finally block restores the previous firing state
					// even if addGraph throws.
					bool firing = ((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).isFiringEvents();
					((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).setFireEvents(false);
					try
					{
						anchorGraph = (global::com.soldetro.drawing.TSDGraph)addGraph();
					}
					finally
					{
						((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).setFireEvents(firing);
					}
				}
			}
			return anchorGraph;
		}

		/// <summary>
		/// Changes the anchor and recomputes the under-anchor flag on every graph. If the current
		/// main display no longer lies at or below the new anchor, the main display is moved onto
		/// the anchor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setAnchorGraph(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			// Setting the same graph again returns at once, so neither the flags nor the main
			// display are touched.
			if ((object)tsdg == (object)anchorGraph)
			{
				return;
			}
			// The field changes only for null or for a graph owned by this manager that is not the
			// intergraph. Other graphs leave the field as it was, but they still reach the flag
			// reset below.
			if (tsdg == null || ((object)tsdg.getOwner() == (object)this && !tsdg.isIntergraph()))
			{
				anchorGraph = tsdg;
				// Example: the anchor is set to null while the main display is G. The upward walk
				// from G never meets a null anchor, so the result is false and the main display is
				// cleared as well. A null main display counts as below any anchor and is left
				// alone.
				bool flag = isAnchorAboveMainDisplay(mainDisplayGraph);
				if (!flag)
				{
					setMainDisplayGraph(anchorGraph);
				}
			}
			// A null argument skips this whole reset, so the flags are left as they were.
			if (tsdg != null)
			{
				global::java.util.List nestedGraphsWithin = global::com.soldetro.drawing.complexity.TSNestingManager.getNestedGraphsWithin(tsdg);
				// Every graph first loses the under-anchor flag, and only afterwards do the graphs
				// returned by getNestedGraphsWithin for the new anchor get it back. If the order
				// were swapped, the clearing pass would wipe out the new flags.
				for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setUnderAnchorGraph(false))
				{
				}
				for (global::java.util.Iterator iterator = nestedGraphsWithin.iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setUnderAnchorGraph(true))
				{
				}
			}
		}

		/// <summary>
		/// Meta-edge defaults: compression on, directed compression off, state restore off,
		/// reflexive pairs off and connectors ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSDGraphManager()
		{
			compressMetaEdges = true;
			compressDirectedMetaEdges = false;
			restoreMetaEdgeStateIfPossible = false;
			reflexiveMetaEdgeReplacement = false;
			ignoreConnectorsForMetaEdges = true;
		}

		public virtual void setBoundsUpdatingEnabled(bool b)
		{
			int num = (b ? 1 : 0);
			boundsUpdatingEnabled = (byte)((num != 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Hands the graph to the base only when it is non-null, owned by this manager and not the
		/// intergraph. Anything else is dropped silently, so the intergraph cannot be discarded
		/// this way. An argument that is not a TSDGraph fails the cast with an
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void discard(global::com.soldetro.graph.PrinoVan tsg)
		{
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)tsg;
			if (graph != null && (object)graph.getOwner() == (object)this && !graph.isIntergraph())
			{
				base.discard(graph);
			}
		}

		/// <summary>
		/// Defaults to the anchor, which getAnchorGraph may create. The field is assigned directly,
		/// so on this path no viewability reset runs and no change event fires.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDGraph getMainDisplayGraph()
		{
			if (mainDisplayGraph == null)
			{
				mainDisplayGraph = getAnchorGraph();
			}
			return mainDisplayGraph;
		}

		public virtual bool isMaintainParentNodeCenterOnMove()
		{
			return maintainParentNodeCenterOnMove;
		}

		/// <summary>
		/// Sums each graph's own count over graphs(false). Hide graphs are not visited here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfConnectorLabels()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext(); count += ((global::com.soldetro.drawing.TSDGraph)iterator.next()).numberOfConnectorLabels())
			{
			}
			return count;
		}

		/// <summary>
		/// Passes true to the overload, so it counts over graphs(true), whereas the node and
		/// connector label counts use graphs(false).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfEdgeLabels()
		{
			return numberOfEdgeLabels(true);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfNodeLabels()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext(); count += ((global::com.soldetro.drawing.TSDGraph)iterator.next()).numberOfNodeLabels())
			{
			}
			return count;
		}

		/// <summary>
		/// Applies the flag to each graph in graphs(false) and also to that graph's hide graph when
		/// it has one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setGeometryChangeNotified(bool b)
		{
			int num = (b ? 1 : 0);
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				graph.setGeometryChangeNotified(num != 0);
				if (graph.hideGraph() != null)
				{
					graph.hideGraph().setGeometryChangeNotified(num != 0);
				}
			}
		}

		public virtual void setMaintainParentNodeCenterOnMove(bool b)
		{
			int num = (b ? 1 : 0);
			maintainParentNodeCenterOnMove = (byte)((num != 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Returns a new list of the intergraph edges that report isUnderAnchorGraph. The list is
		/// empty when there are none.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildIntergraphEdgesUnderAnchorGraph()
		{
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = intergraphEdges().iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.isUnderAnchorGraph())
				{
					list.add(edge);
				}
			}
			return list;
		}

		/// <summary>
		/// After the base clears the topology, the main display is cleared first, which fires a
		/// change event with a null new graph. The anchor is then cleared; because a null main
		/// display counts as below any anchor, the main display is not touched a second time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void emptyTopology()
		{
			base.emptyTopology();
			setMainDisplayGraph(null);
			setAnchorGraph(null);
		}

		/// <summary>
		/// Finds the graph that contains both endpoints by taking the least common ancestor of
		/// their owner graphs. Returns the owner graph itself when both endpoints share it, and
		/// null when no common ancestor exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual global::com.soldetro.drawing.TSDGraph GetEdgeCommonGraph(global::com.soldetro.drawing.TSDEdge edge)
		{
			global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)edge.getSourceNode();
			global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)edge.getTargetNode();
			return GetLeastCommonAncestorGraph((global::com.soldetro.drawing.TSDGraph)sourceNode.getOwnerGraph(), (global::com.soldetro.drawing.TSDGraph)targetNode.getOwnerGraph());
		}

		public virtual bool getCompressDirectedMetaEdges()
		{
			return compressDirectedMetaEdges;
		}

		public virtual bool isBoundsUpdatingEnabled()
		{
			return boundsUpdatingEnabled;
		}

		public virtual bool isFileReadingInProgress()
		{
			return fileReadingInProgress;
		}

		/// <summary>
		/// Every edge built by this manager is a TSDEdge.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.TSEdge newEdge()
		{
			return new global::com.soldetro.drawing.TSDEdge();
		}

		/// <summary>
		/// The edge type is ignored, so the result is the same plain TSDEdge as from the
		/// parameterless overload.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.TSEdge newEdge(int edgeType)
		{
			return new global::com.soldetro.drawing.TSDEdge();
		}

		/// <summary>
		/// Recomputes bounds for each graph in graphs(false), always passing true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void updateBounds()
		{
			global::java.util.Iterator iterator = graphs(false).iterator();
			bool flag = true;
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				graph.updateBounds(flag);
				// Hide graphs are updated with event firing off, so their bounds changes raise no
				// events. The finally block restores the earlier firing state.
				if (graph.hideGraph() != null)
				{
					bool firing = ((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).isFiringEvents();
					((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).setFireEvents(false);
					try
					{
						graph.hideGraph().updateBounds(flag);
					}
					finally
					{
						((global::com.soldetro.util.events.TSBaseEventManager)getEventManager()).setFireEvents(firing);
					}
				}
			}
		}

		/// <summary>
		/// Picks a replacement anchor, typically just before the current one is removed. The
		/// preference order is: the current anchor's nesting graph; then the first graph from its
		/// nested graph list other than itself; then the first owned graph that is not nested; and
		/// as a last resort the last eligible graph seen. Hide graphs and the intergraph are never
		/// chosen. The result is null when there is no anchor or only one graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual global::com.soldetro.drawing.TSDGraph ChooseNewAnchorGraph()
		{
			global::com.soldetro.drawing.TSDGraph current = anchorGraph;
			global::com.soldetro.drawing.TSDGraph result = null;
			// With one graph or fewer nothing can replace the anchor, so the result stays null;
			// the main display check below still runs.
			if (current != null && numberOfGraphs() > 1)
			{
				if (current.GetNestingGraph() != null)
				{
					global::com.soldetro.drawing.TSDGraph candidate = current.GetNestingGraph();
					if (!candidate.isHideGraph() && !candidate.isIntergraph())
					{
						result = candidate;
					}
				}
				if (result == null && global::com.soldetro.drawing.complexity.TSNestingManager.hasExpandedNodes(current))
				{
					global::com.soldetro.util.TSDLList nestedGraphs = new global::com.soldetro.util.TSDLList();
					global::com.soldetro.drawing.complexity.TSNestingManager.buildNestedGraphList(current, nestedGraphs, false);
					for (global::java.util.Iterator iterator = ((global::java.util.List)nestedGraphs).iterator(); iterator.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph candidate = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						if ((object)candidate == (object)current || candidate.isHideGraph() || candidate.isIntergraph())
						{
							continue;
						}
						result = candidate;
						break;
					}
				}
				// The loop keeps overwriting fallback until it finds an unnested graph. Example:
				// graphs [A (current), B nested, C unnested] gives fallback = B, then fallback =
				// C, and C is returned. With [A, B nested] the loop ends with B taken as the
				// fallback.
				global::com.soldetro.drawing.TSDGraph fallback = null;
				if (result == null)
				{
					for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph candidate = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						if ((object)candidate != (object)current && !candidate.isHideGraph() && !candidate.isIntergraph())
						{
							fallback = candidate;
							if (!global::com.soldetro.drawing.complexity.TSNestingManager.isNested(candidate))
							{
								result = candidate;
								break;
							}
						}
					}
				}
				if (result == null)
				{
					result = fallback;
				}
			}
			// This check still uses the old anchor field. If the main display is not below it, the
			// main display moves to the chosen graph, and setMainDisplayGraph may in turn move the
			// anchor.
			bool flag = isAnchorAboveMainDisplay(mainDisplayGraph);
			if (!flag)
			{
				setMainDisplayGraph(result);
			}
			return result;
		}

		/// <summary>
		/// Moves one level up the containment chain. A hide graph maps to the graph it hides from.
		/// A graph whose parent is owned maps to that parent's transform graph. Anything else is
		/// treated as top level and gives null, which ends the walks in GetDepth and
		/// getCommonOwnerGraph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::com.soldetro.drawing.TSDGraph GetParentTransformGraph(global::com.soldetro.drawing.TSDGraph graph)
		{
			global::com.soldetro.drawing.TSDGraph result = graph;
			if (result.isHideGraph())
			{
				result = result.hideFromGraph();
			}
			else if (result.getParent() != null && ((global::com.soldetro.graph.PrinoVanObject)result.getParent()).isOwned())
			{
				result = (global::com.soldetro.drawing.TSDGraph)result.getParent().getTransformGraph();
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Uses the child graph forest's least common nested ancestor. A null input, or no common
		/// forest node, gives null. Identical graphs are returned without consulting the forest.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual global::com.soldetro.drawing.TSDGraph GetLeastCommonAncestorGraph(global::com.soldetro.drawing.TSDGraph firstGraph, global::com.soldetro.drawing.TSDGraph secondGraph)
		{
			global::com.soldetro.drawing.TSDGraph result = null;
			if (firstGraph != null && secondGraph != null)
			{
				if ((object)firstGraph == (object)secondGraph)
				{
					result = firstGraph;
				}
				else
				{
					global::com.soldetro.graph.TSChildGraphForestNode forestNode = ((global::com.soldetro.drawing.complexity.TSDChildGraphForest)getChildGraphForest()).leastCommonNestedAncestor(firstGraph.getChildGraphForestNode(), secondGraph.getChildGraphForestNode());
					if (forestNode != null)
					{
						result = (global::com.soldetro.drawing.TSDGraph)forestNode.getGraph();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sets the marked flag on every element of the list. Elements must be TSDGraph; anything
		/// else fails the cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetMarked(global::java.util.List list, bool marked)
		{
			int num = (marked ? 1 : 0);
			for (global::java.util.Iterator iterator = list.iterator(); iterator.hasNext(); ((global::com.soldetro.graph.PrinoVanObject)(global::com.soldetro.drawing.TSDGraph)iterator.next()).setMarked(num != 0))
			{
			}
		}

		/// <summary>
		/// Creates an edge through newEdge, places it through this class's insert (which may route
		/// it into a hide graph's owner), and then flags it as a meta edge. Returns null when
		/// either node is null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.drawing.TSDEdge addMetaEdge(global::com.soldetro.drawing.TSDNode tsdn1, global::com.soldetro.drawing.TSDNode tsdn2)
		{
			if (tsdn1 != null && tsdn2 != null)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)newEdge();
				insert(edge, tsdn1, tsdn2);
				edge.setMetaEdge(true);
				return edge;
			}
			return null;
		}

		/// <summary>
		/// The edge type is not used and the call defers to the two-node overload.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.drawing.TSDEdge addMetaEdge(global::com.soldetro.drawing.TSDNode tsdn1, global::com.soldetro.drawing.TSDNode tsdn2, int edgeType)
		{
			return addMetaEdge(tsdn1, tsdn2);
		}

		/// <summary>
		/// Counts the graph itself and every step GetParentTransformGraph can take upward. Example:
		/// a top graph G has depth 1, a graph inside a node of G has depth 2, and G's hide graph
		/// also has depth 2, because the hide graph maps to G and G maps to null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetDepth(global::com.soldetro.drawing.TSDGraph graph)
		{
			int depth = 0;
			global::com.soldetro.drawing.TSDGraph current = graph;
			while (current != null)
			{
				depth++;
				current = GetParentTransformGraph(current);
			}
			return depth;
		}

		/// <summary>
		/// Appends the meta edges of each graph in graphs(true) to the given list without clearing
		/// it first. A null list makes the call do nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void buildAllMetaEdges(global::java.util.List metaEdges, bool refreshGraphHierarchy, bool refreshChildGraphForest)
		{
			int num = (refreshGraphHierarchy ? 1 : 0);
			int num2 = (refreshChildGraphForest ? 1 : 0);
			if (metaEdges != null)
			{
				for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).buildMetaEdges(metaEdges, num != 0, num2 != 0))
				{
				}
			}
		}

		/// <summary>
		/// Restriction-only overloads like this one pass false for setNotNull, so hide graphs are
		/// left out.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectorLabels(int restriction)
		{
			return buildConnectorLabels(restriction, false);
		}

		/// <summary>
		/// Gathers each graph's connector labels for the restriction. When setNotNull is true, each
		/// graph that is not itself a hide graph also adds the labels of its hide graph, so hidden
		/// items are included.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectorLabels(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildConnectorLabels(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildConnectorLabels(restriction));
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectors(int restriction)
		{
			return buildConnectors(restriction, false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectors(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildConnectors(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildConnectors(restriction));
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildEdgeLabels(int restriction)
		{
			return buildEdgeLabels(restriction, false);
		}

		/// <summary>
		/// Unlike the node and connector builders, this walks graphs(true). With setNotNull it adds
		/// the hide graph's edge labels and also the labels of every disconnected edge held in that
		/// hide graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildEdgeLabels(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildEdgeLabels(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildEdgeLabels(restriction));
					for (global::java.util.Iterator iterator2 = graph.hideGraph().disconnectedEdges().iterator(); iterator2.hasNext(); list.addAll(((global::com.soldetro.drawing.TSDEdge)iterator2.next()).labels()))
					{
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Walks graphs(true) and passes the restriction to each graph. setNotNull adds each
		/// non-hide graph's hidden edges from its hide graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildEdges(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildEdges(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildEdges(restriction));
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodeLabels(int restriction)
		{
			return buildNodeLabels(restriction, false);
		}

		/// <summary>
		/// Walks graphs(false). setNotNull adds the node labels of each non-hide graph's hide
		/// graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodeLabels(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildNodeLabels(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildNodeLabels(restriction));
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodes(int restriction)
		{
			return buildNodes(restriction, false);
		}

		/// <summary>
		/// Walks graphs(false). setNotNull adds the nodes held in each non-hide graph's hide graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodes(int restriction, bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				list.addAll(graph.buildNodes(restriction));
				if (num != 0 && !graph.isHideGraph() && graph.hideGraph() != null)
				{
					list.addAll(graph.hideGraph().buildNodes(restriction));
				}
			}
			return list;
		}

		/// <summary>
		/// Works out the pair of visible nodes that an intergraph edge should be drawn between,
		/// writing the result into tsdnp. A null first or second node means no meta edge is needed.
		/// Edges that are not intergraph edges return without touching tsdnp.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void checkMetaEdge(global::com.soldetro.drawing.TSDEdge tsde, global::com.soldetro.drawing.TSDNodePair tsdnp)
		{
			if (!tsde.isIntergraphEdge())
			{
				return;
			}
			global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)tsde.getSourceNode();
			global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)tsde.getTargetNode();
			global::com.soldetro.drawing.TSDGraph commonGraph = GetEdgeCommonGraph(tsde);
			// When the endpoints have a common ancestor graph, the pair is cleared and no meta
			// edge is wanted for this edge.
			if (commonGraph != null)
			{
				tsdnp.setFirstNode(null);
				tsdnp.setSecondNode(null);
				return;
			}
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)((global::com.soldetro.drawing.TSGEdge)tsde).getTransformGraph();
			if (transformGraph != null)
			{
				// Each endpoint is replaced by its outermost collapsed ancestor below the
				// transform graph, or kept as it is if none is collapsed. Either end becomes null
				// if the walk passes through a hide graph or leaves the node chain.
				global::com.soldetro.drawing.TSDNode firstNode = nearestCollapsedNode(transformGraph, sourceNode);
				global::com.soldetro.drawing.TSDNode secondNode = nearestCollapsedNode(transformGraph, targetNode);
				tsdnp.setFirstNode(firstNode);
				tsdnp.setSecondNode(secondNode);
				// A connector is carried over only when that end was not replaced, because a
				// connector on the original node has no meaning on a collapsed ancestor.
				if (!getIgnoreConnectorsForMetaEdges())
				{
					global::com.soldetro.drawing.TSConnector connector = tsde.getSourceConnector();
					if (connector != null && (object)firstNode == (object)tsde.getSourceNode())
					{
						tsdnp.setFirstConnector(connector);
					}
					connector = tsde.getTargetConnector();
					if (connector != null && (object)secondNode == (object)tsde.getTargetNode())
					{
						tsdnp.setSecondConnector(connector);
					}
				}
			}
			else
			{
				tsdnp.setFirstNode(null);
				tsdnp.setSecondNode(null);
			}
		}

		/// <summary>
		/// Compares the meta edges the intergraph edges require with those that already exist. On
		/// return, indicatedMetaEdges holds the node pairs that still need an edge and
		/// indicatedChangedEdges holds the existing meta edges that matched no pair. Without an
		/// intergraph the method returns before touching either output list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void checkMetaEdges(global::java.util.List indicatedMetaEdges, global::java.util.List indicatedChangedEdges)
		{
			global::com.soldetro.common.NodeList existingMetaEdges = new global::com.soldetro.common.NodeList();
			buildAllMetaEdges(existingMetaEdges, true, true);
			if (queryIntergraph() == null)
			{
				return;
			}
			global::java.util.List nodePairs = new global::com.soldetro.util.TSVector(2);
			global::com.soldetro.drawing.TSDGraph intergraph = (global::com.soldetro.drawing.TSDGraph)queryIntergraph();
			// Pass one collects node pairs from every non-meta disconnected edge of the
			// intergraph. Example: edges mapping to (A,B), (A,B) and (C,C), with compression on
			// and reflexive replacement off, leave only [(A,B)].
			for (global::java.util.Iterator iterator = intergraph.disconnectedEdges().iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.isMetaEdge())
				{
					continue;
				}
				global::com.soldetro.drawing.TSDNodePair nodePair = new global::com.soldetro.drawing.TSDNodePair();
				checkMetaEdge(edge, nodePair);
				if (nodePair.getFirstNode() == null || nodePair.getSecondNode() == null)
				{
					continue;
				}
				bool flag = true;
				if (!getReflexiveMetaEdgeReplacement() && (object)nodePair.getFirstNode() == (object)nodePair.getSecondNode())
				{
					flag = false;
				}
				if (getCompressMetaEdges() || getCompressDirectedMetaEdges())
				{
					// The scan stops at the first match. Plain compression compares pairs with
					// isEqual; directed compression also matches a pair against the reverse of an
					// earlier pair.
					for (global::java.util.Iterator iterator2 = nodePairs.iterator(); iterator2.hasNext() && flag;)
					{
						global::com.soldetro.drawing.TSDNodePair existingPair = (global::com.soldetro.drawing.TSDNodePair)iterator2.next();
						if (!getCompressDirectedMetaEdges())
						{
							flag = !existingPair.isEqual(nodePair);
						}
						else
						{
							flag = !(existingPair.isEqual(nodePair) || ((object)existingPair.getFirstNode() == (object)nodePair.getSecondNode() && (object)existingPair.getSecondNode() == (object)nodePair.getFirstNode()));
						}
					}
				}
				if (flag)
				{
					nodePairs.add(nodePair);
				}
			}
			// Pass two cancels out pairs that already have an identical meta edge, in the same
			// direction and, unless connectors are ignored, with the same connectors. Example:
			// pairs [(A,B)] against existing [A→B, D→E] leaves no pairs and D→E as changed.
			for (global::java.util.Iterator iterator = nodePairs.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDNodePair nodePair = (global::com.soldetro.drawing.TSDNodePair)iterator.next();
				bool found = false;
				for (global::java.util.Iterator iterator2 = ((global::java.util.List)existingMetaEdges).iterator(); iterator2.hasNext() && !found;)
				{
					global::com.soldetro.drawing.TSDEdge metaEdge = (global::com.soldetro.drawing.TSDEdge)iterator2.next();
					if ((object)nodePair.getFirstNode() == (object)metaEdge.getSourceNode() && (object)nodePair.getSecondNode() == (object)metaEdge.getTargetNode() && (getIgnoreConnectorsForMetaEdges() || ((object)nodePair.getFirstConnector() == (object)metaEdge.getSourceConnector() && (object)nodePair.getSecondConnector() == (object)metaEdge.getTargetConnector())))
					{
						// Removing through both iterators keeps both loops valid. Setting found
						// stops the inner scan, so each pair consumes at most one existing edge.
						iterator2.remove();
						iterator.remove();
						found = true;
					}
				}
			}
			// The outputs are cleared before being filled, so callers can pass in reused lists.
			indicatedMetaEdges.clear();
			indicatedChangedEdges.clear();
			indicatedMetaEdges.addAll(nodePairs);
			indicatedChangedEdges.addAll((global::java.util.Collection)existingMetaEdges);
		}

		/// <summary>
		/// Called for each copied node whose original was expanded, so that the copy's nesting
		/// state matches the original.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void expandNodeOnCopy(global::com.soldetro.graph.PrinoVanMember graphMember)
		{
			global::com.soldetro.drawing.complexity.TSNestingManager.expand((global::com.soldetro.drawing.TSDNode)graphMember);
		}

		/// <summary>
		/// Packs the old and new graphs into a notifier and hands it to invokeLater. In this class
		/// invokeLater runs it straight away; overriding invokeLater changes when listeners are
		/// told.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void fireMainDisplayGraphChangedEvent(global::com.soldetro.drawing.TSDGraph oldGraph, global::com.soldetro.drawing.TSDGraph newGraph)
		{
			global::com.soldetro.drawing.GraphChangeNotifier notifier = new global::com.soldetro.drawing.GraphChangeNotifier(this);
			notifier.oldGraph = oldGraph;
			notifier.newGraph = newGraph;
			invokeLater(notifier);
		}

		public virtual bool getCompressMetaEdges()
		{
			return compressMetaEdges;
		}

		/// <summary>
		/// Climbs from tsdg through its parents and stops at the first graph whose parent is an
		/// edge or a collapsed node. Example: G2 inside collapsed node N of G1 gives G2. If N were
		/// expanded and G1 had no parent, the result would be null. A null input also gives null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDGraph getGraphInsideCollapsed(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.drawing.TSDGraph result = null;
			if (tsdg != null)
			{
				global::com.soldetro.drawing.TSDGraph graph = tsdg;
				for (global::com.soldetro.graph.PrinoVanMember parent = graph.getParent(); parent != null; parent = graph.getParent())
				{
					if (parent is global::com.soldetro.drawing.TSDEdge)
					{
						result = graph;
						break;
					}
					if (parent is global::com.soldetro.drawing.TSDNode && ((global::com.soldetro.drawing.TSDNode)parent).isCollapsed())
					{
						result = graph;
						break;
					}
					graph = (global::com.soldetro.drawing.TSDGraph)((global::com.soldetro.graph.PrinoVanObject)parent).getOwner();
				}
			}
			return result;
		}

		public virtual bool getIgnoreConnectorsForMetaEdges()
		{
			return ignoreConnectorsForMetaEdges;
		}

		/// <summary>
		/// When both nodes share an owner graph, that graph is asked for the meta edge. Otherwise
		/// the intergraph is asked. The result is null for a null node or when no intergraph
		/// exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDEdge getMetaEdge(global::com.soldetro.drawing.TSDNode begin, global::com.soldetro.drawing.TSDNode end)
		{
			if (begin != null && end != null)
			{
				if (begin.getOwnerGraph() == end.getOwnerGraph() && begin.getOwnerGraph() != null)
				{
					global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)begin.getOwnerGraph();
					return graph.getMetaEdge(begin, end);
				}
				if (queryIntergraph() != null)
				{
					return ((global::com.soldetro.drawing.TSDGraph)queryIntergraph()).getMetaEdge(begin, end);
				}
			}
			return null;
		}

		public virtual bool getReflexiveMetaEdgeReplacement()
		{
			return reflexiveMetaEdgeReplacement;
		}

		public virtual bool getRestoreMetaEdgeStateIfPossible()
		{
			return restoreMetaEdgeStateIfPossible;
		}

		/// <summary>
		/// Refuses silently when any argument is null, the edge is already owned, or either node
		/// lacks an owner graph in this manager. An edge joining a graph to that graph's own hide
		/// graph is put into the non-hide graph. All other edges go to the base placement.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void insert(global::com.soldetro.graph.TSEdge edge, global::com.soldetro.graph.TSNode node1, global::com.soldetro.graph.TSNode node2)
		{
			if (edge == null || node1 == null || node2 == null || ((global::com.soldetro.graph.PrinoVanObject)edge).isOwned())
			{
				return;
			}
			global::com.soldetro.drawing.TSDGraph sourceGraph = (global::com.soldetro.drawing.TSDGraph)node1.getOwnerGraph();
			global::com.soldetro.drawing.TSDGraph targetGraph = (global::com.soldetro.drawing.TSDGraph)node2.getOwnerGraph();
			if (sourceGraph == null || targetGraph == null || (object)sourceGraph.getOwnerGraphManager() != (object)this || (object)targetGraph.getOwnerGraphManager() != (object)this)
			{
				return;
			}
			if ((object)sourceGraph.hideGraph() == (object)targetGraph)
			{
				sourceGraph.insert(edge);
			}
			else if ((object)targetGraph.hideGraph() == (object)sourceGraph)
			{
				targetGraph.insert(edge);
			}
			else
			{
				base.insert(edge, node1, node2);
			}
		}

		/// <summary>
		/// Runs the task immediately on the calling thread and ignores null. Subclasses can
		/// override this to defer it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void invokeLater(global::java.lang.Runnable runnable)
		{
			if (runnable != null)
			{
				runnable.run();
			}
		}

		/// <summary>
		/// True for a null main display. Otherwise it walks upward through nestedWithinGraph from
		/// main, and returns true once it reaches the anchor, including when main is the anchor.
		/// Example: main G2 nested in G1, anchor G1 gives true. If the anchor is null, any non-null
		/// main gives false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isAnchorAboveMainDisplay(global::com.soldetro.drawing.TSDGraph main)
		{
			bool flag = true;
			if (main != null)
			{
				flag = false;
				global::com.soldetro.drawing.TSDGraph graph = main;
				while (graph != null)
				{
					if ((object)graph == (object)anchorGraph)
					{
						flag = true;
						break;
					}
					graph = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinGraph(graph);
				}
			}
			return flag;
		}

		/// <summary>
		/// Starts with the node itself and, while climbing toward subgraph, lets each collapsed
		/// ancestor override the result, so the outermost collapsed one wins. Example: n in g1,
		/// whose parent p1 is collapsed in subgraph, gives p1; if p1 is expanded the result is n.
		/// The result is null if a hide graph is met or the parent chain ends before subgraph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDNode nearestCollapsedNode(global::com.soldetro.drawing.TSDGraph subgraph, global::com.soldetro.drawing.TSDNode tnode)
		{
			global::com.soldetro.drawing.TSDNode result = null;
			global::com.soldetro.drawing.TSDNode node = tnode;
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)node.getOwnerGraph();
			bool flag = graph.isHideGraph();
			if (!flag)
			{
				result = tnode;
				while (!flag && (object)graph != (object)subgraph)
				{
					if (!(graph.getParent() is global::com.soldetro.drawing.TSDNode))
					{
						result = null;
						break;
					}
					node = (global::com.soldetro.drawing.TSDNode)graph.getParent();
					graph = (global::com.soldetro.drawing.TSDGraph)node.getOwnerGraph();
					if (graph.isHideGraph())
					{
						flag = true;
						result = null;
					}
					else if (node.isCollapsed())
					{
						result = node;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The flag is passed straight to graphs() to select which graphs are summed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfEdgeLabels(bool setNotNull)
		{
			int num = (setNotNull ? 1 : 0);
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(num != 0).iterator(); iterator.hasNext(); count += ((global::com.soldetro.drawing.TSDGraph)iterator.next()).numberOfEdgeLabels())
			{
			}
			return count;
		}

		/// <summary>
		/// Empty hook that endBatchProcessing calls last, after the base finishes.
		/// </summary>
		protected internal virtual void postBatchProcessing()
		{
		}

		/// <summary>
		/// Empty hook that endBatchProcessing calls just before bounds are recomputed.
		/// </summary>
		protected internal virtual void preUpdateBoundsPostBatchProcessing()
		{
		}

		/// <summary>
		/// Changes the shown graph, moves the anchor when needed, resets viewability so that only
		/// the graphs nested within the new graph are viewable, and fires a change event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setMainDisplayGraph(global::com.soldetro.drawing.TSDGraph main)
		{
			if ((object)main == (object)mainDisplayGraph)
			{
				return;
			}
			global::com.soldetro.drawing.TSDGraph oldGraph = mainDisplayGraph;
			// A hide graph is replaced by the graph it hides from.
			if (main != null && main.isHideGraph())
			{
				main = main.hideFromGraph();
			}
			// Graphs from another manager and the intergraph are ignored, with no event.
			if (main != null && ((object)main.getOwnerGraphManager() != (object)this || main.isIntergraph()))
			{
				return;
			}
			// A graph inside a collapsed node or an edge makes that graph the anchor. Otherwise
			// the anchor moves to main only when main is not already at or below it. The
			// setAnchorGraph call may itself call back into this method, which then updates the
			// field and fires its own event before this call goes on.
			global::com.soldetro.drawing.TSDGraph collapsedGraph = getGraphInsideCollapsed(main);
			if (collapsedGraph != null)
			{
				setAnchorGraph(collapsedGraph);
			}
			else
			{
				bool flag = isAnchorAboveMainDisplay(main);
				if (!flag)
				{
					setAnchorGraph(main);
				}
			}
			mainDisplayGraph = main;
			if (main != null)
			{
				global::java.util.List nestedGraphsWithin = global::com.soldetro.drawing.complexity.TSNestingManager.getNestedGraphsWithin(main);
				// All graphs are first made unviewable, and then the graphs nested within main are
				// made viewable. A null main skips this, so viewability is left as it was.
				for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setViewability(false))
				{
				}
				for (global::java.util.Iterator iterator = nestedGraphsWithin.iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setViewability(true))
				{
				}
			}
			// Fires even when the new graph is null, for example during emptyTopology.
			fireMainDisplayGraphChangedEvent(oldGraph, mainDisplayGraph);
		}

		/// <summary>
		/// Turns bounds updating back on, then recomputes the bounds of every graph and hide graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void updateBoundsBatchProcessing()
		{
			setBoundsUpdatingEnabled(true);
			updateBounds();
		}

		/// <summary>
		/// Turns node pairs into meta edges and removes stale ones. Pairs with a null end are
		/// skipped. New edges are collected in a separate list and copied into metaEdgesForGEM only
		/// at the end, so the same list may be passed as both metaEdges and metaEdgesForGEM.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void updateMetaEdges(global::java.util.List metaEdges, global::java.util.List changedEdges, global::java.util.List metaEdgesForGEM)
		{
			global::java.util.List newMetaEdges = new global::com.soldetro.util.TSVector(metaEdges.size());
			for (global::java.util.Iterator iterator = metaEdges.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDNodePair nodePair = (global::com.soldetro.drawing.TSDNodePair)iterator.next();
				if (nodePair.getFirstNode() == null || nodePair.getSecondNode() == null)
				{
					continue;
				}
				global::com.soldetro.drawing.TSDEdge edge = null;
				// Searches the first node's disconnected edges for a meta edge between the pair in
				// either direction; reverse matches count only under directed compression. insert
				// does nothing for an edge that is still owned, so this only re-attaches meta
				// edges that were removed earlier.
				if (getRestoreMetaEdgeStateIfPossible())
				{
					global::java.util.Iterator iterator2 = nodePair.getFirstNode().disconnectedEdges().iterator();
					while (iterator2.hasNext() && edge == null)
					{
						global::com.soldetro.drawing.TSDEdge candidate = (global::com.soldetro.drawing.TSDEdge)iterator2.next();
						if (candidate.isMetaEdge() && (((object)candidate.getSourceNode() == (object)nodePair.getFirstNode() && (object)candidate.getTargetNode() == (object)nodePair.getSecondNode()) || (getCompressDirectedMetaEdges() && (object)candidate.getSourceNode() == (object)nodePair.getSecondNode() && (object)candidate.getTargetNode() == (object)nodePair.getFirstNode())))
						{
							edge = candidate;
							if ((object)candidate.getSourceNode() == (object)nodePair.getFirstNode())
							{
								insert(edge, nodePair.getFirstNode(), nodePair.getSecondNode());
							}
							else
							{
								insert(edge, nodePair.getSecondNode(), nodePair.getFirstNode());
							}
						}
					}
				}
				// With no edge to reuse, a new one is made. The pair's connectors are applied only
				// when connectors are not being ignored.
				if (edge == null)
				{
					edge = addMetaEdge(nodePair.getFirstNode(), nodePair.getSecondNode());
					if (!getIgnoreConnectorsForMetaEdges())
					{
						if (nodePair.getFirstConnector() != null)
						{
							edge.setSourceConnector(nodePair.getFirstConnector());
						}
						if (nodePair.getSecondConnector() != null)
						{
							edge.setTargetConnector(nodePair.getSecondConnector());
						}
					}
				}
				newMetaEdges.add(edge);
			}
			// Each changed edge still owned by a graph is removed from that graph. Edges that are
			// no longer owned are skipped.
			for (global::java.util.Iterator iterator = changedEdges.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (((global::com.soldetro.graph.PrinoVanObject)edge).isOwned())
				{
					edge.getOwnerGraph().remove(edge);
				}
			}
			metaEdgesForGEM.clear();
			metaEdgesForGEM.addAll(newMetaEdges);
		}

		/// <summary>
		/// Event managers made here are TSDEventManager instances.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override com.soldetro.graph.events.TSEventManager newEventManager()
		{
			return new com.soldetro.drawing.events.TSDEventManager();
		}

		/// <summary>
		/// Drops both references without firing events or touching any graph flags.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void resetNullifableMembers()
		{
			base.resetNullifableMembers();
			anchorGraph = null;
			mainDisplayGraph = null;
		}

		/// <summary>
		/// Restores bounds updating to on and parent-centre tracking to off.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void resetMembersToDefault()
		{
			base.resetMembersToDefault();
			setBoundsUpdatingEnabled(true);
			setMaintainParentNodeCenterOnMove(false);
		}

		/// <summary>
		/// Copies the source manager through the base, then re-points the anchor and main display
		/// to the matching graphs in this manager.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void copy(object obj, bool deepCopy, global::java.util.Map map0, global::java.util.Map map1)
		{
			int num = (deepCopy ? 1 : 0);
			base.copy(obj, num != 0, map0, map1);
			checkInvariants();
			if (obj is global::com.soldetro.drawing.TSDGraphManager)
			{
				global::com.soldetro.drawing.TSDGraphManager source = (global::com.soldetro.drawing.TSDGraphManager)obj;
				setAnchorGraph(null);
				setMainDisplayGraph(null);
				if (source.getAnchorGraph() != null)
				{
					global::com.soldetro.drawing.TSDGraph sourceAnchor = source.getAnchorGraph();
					global::com.soldetro.drawing.TSDGraph sourceMainDisplay = source.getMainDisplayGraph();
					// Graphs are matched by position: the k-th graph in the source's graphs(false)
					// maps to the k-th graph here. Example: a source anchor that is the second
					// graph makes this manager's second graph the anchor. The walk stops at the
					// end of the shorter list.
					global::java.util.Iterator iterator = source.graphs(false).iterator();
					for (global::java.util.Iterator iterator2 = graphs(false).iterator(); iterator.hasNext() && iterator2.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph sourceGraph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						global::com.soldetro.drawing.TSDGraph newGraph = (global::com.soldetro.drawing.TSDGraph)iterator2.next();
						if ((object)sourceGraph == (object)sourceAnchor)
						{
							setAnchorGraph(newGraph);
							break;
						}
					}
					iterator = source.graphs(false).iterator();
					for (global::java.util.Iterator iterator2 = graphs(false).iterator(); iterator.hasNext() && iterator2.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph sourceGraph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						global::com.soldetro.drawing.TSDGraph newGraph2 = (global::com.soldetro.drawing.TSDGraph)iterator2.next();
						if ((object)sourceGraph == (object)sourceMainDisplay)
						{
							setMainDisplayGraph(newGraph2);
							break;
						}
					}
				}
				// The bounds-updating flag is copied from the source.
				setBoundsUpdatingEnabled(source.isBoundsUpdatingEnabled());
			}
			// The lazy getters already fill in defaults. These checks set firstGraph only if the
			// getters still report null.
			if (getAnchorGraph() == null && numberOfGraphs() > 0)
			{
				setAnchorGraph((global::com.soldetro.drawing.TSDGraph)firstGraph());
			}
			if (getMainDisplayGraph() == null && numberOfGraphs() > 0)
			{
				setMainDisplayGraph((global::com.soldetro.drawing.TSDGraph)firstGraph());
			}
		}

		/// <summary>
		/// Reads the member's utility object as its copy. If the original member is expanded, the
		/// copy is expanded too.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void duplicateChildGraphForestEdge(global::com.soldetro.graph.TSChildGraphForestEdge tscgfe)
		{
			base.duplicateChildGraphForestEdge(tscgfe);
			if (!(tscgfe is global::com.soldetro.drawing.complexity.TSDChildGraphForestEdge))
			{
				return;
			}
			global::com.soldetro.graph.PrinoVanMember graphMember = tscgfe.getGraphMember();
			global::com.soldetro.graph.PrinoVanMember copiedMember = (global::com.soldetro.graph.PrinoVanMember)((global::com.soldetro.graph.PrinoVanObject)graphMember).getUtilityObject();
			if (global::com.soldetro.drawing.complexity.TSNestingManager.isExpanded(graphMember))
			{
				expandNodeOnCopy(copiedMember);
			}
		}

		/// <summary>
		/// After the base inserts the graph, the first graph in the manager becomes both main
		/// display and anchor. numberOfGraphs is read after the insert, so an empty manager gives
		/// 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::com.soldetro.graph.PrinoVan insert(global::com.soldetro.graph.PrinoVan tsg)
		{
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)base.insert(tsg);
			if (graph != null)
			{
				if (numberOfGraphs() == 1)
				{
					setMainDisplayGraph(graph);
					setAnchorGraph(graph);
				}
				graph.checkInvariants();
				checkInvariants();
			}
			return graph;
		}

		/// <summary>
		/// Removes only non-intergraph graphs owned by this manager and returns null for anything
		/// else.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::com.soldetro.graph.PrinoVan remove(global::com.soldetro.graph.PrinoVan tsg)
		{
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)tsg;
			if (graph != null && (object)graph.getOwner() == (object)this && !graph.isIntergraph())
			{
				// The replacement anchor is chosen while the graph is still present, so the
				// nesting links and graph count that ChooseNewAnchorGraph reads still include it.
				if ((object)graph == (object)getAnchorGraph())
				{
					setAnchorGraph(ChooseNewAnchorGraph());
				}
				graph = (global::com.soldetro.drawing.TSDGraph)base.remove(graph);
				if (graph != null)
				{
					graph.checkInvariants();
					this.checkInvariants();
				}
			}
			else
			{
				graph = null;
			}
			return graph;
		}

		/// <summary>
		/// Walks graphs(true).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setAllPathNodesVisited(bool b)
		{
			int num = (b ? 1 : 0);
			for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setAllPathNodesVisited(num != 0))
			{
			}
		}

		/// <summary>
		/// Walks graphs(false).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setAllConnectorsVisited(bool b)
		{
			int num = (b ? 1 : 0);
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext(); ((global::com.soldetro.drawing.TSDGraph)iterator.next()).setAllConnectorsVisited(num != 0))
			{
			}
		}

		/// <summary>
		/// Takes the common owner graph of the edge's endpoints, lifts each endpoint to its
		/// viewable parent in that graph, and looks up the meta edge between the two. Returns null
		/// when either endpoint is null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDEdge getMetaEdge(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)tsde.getSourceNode();
			global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)tsde.getTargetNode();
			if (sourceNode != null && targetNode != null)
			{
				global::com.soldetro.graph.PrinoVan commonOwnerGraph = getCommonOwnerGraph((global::com.soldetro.graph.PrinoVanMember)sourceNode, (global::com.soldetro.graph.PrinoVanMember)targetNode);
				global::com.soldetro.drawing.TSDNode begin = (global::com.soldetro.drawing.TSDNode)sourceNode.getViewableParentIn(commonOwnerGraph);
				global::com.soldetro.drawing.TSDNode end = (global::com.soldetro.drawing.TSDNode)targetNode.getViewableParentIn(commonOwnerGraph);
				return getMetaEdge(begin, end);
			}
			return null;
		}

		/// <summary>
		/// The edge argument is ignored; only the two nodes are used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual global::com.soldetro.drawing.TSDEdge getMetaEdge(global::com.soldetro.drawing.TSDEdge tsde, global::com.soldetro.drawing.TSDNode tsdn1, global::com.soldetro.drawing.TSDNode tsdn2)
		{
			return getMetaEdge(tsdn1, tsdn2);
		}

		/// <summary>
		/// Same steps as the three-list overload, except that new edges are made through the
		/// addMetaEdge overload that takes edgeType.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void updateMetaEdges(global::java.util.List metaEdges, global::java.util.List changedEdges, global::java.util.List metaEdgesForGEM, int edgeType)
		{
			global::java.util.List newMetaEdges = new global::com.soldetro.util.TSVector(metaEdges.size());
			for (global::java.util.Iterator iterator = metaEdges.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDNodePair nodePair = (global::com.soldetro.drawing.TSDNodePair)iterator.next();
				if (nodePair.getFirstNode() == null || nodePair.getSecondNode() == null)
				{
					continue;
				}
				global::com.soldetro.drawing.TSDEdge edge = null;
				if (getRestoreMetaEdgeStateIfPossible())
				{
					global::java.util.Iterator iterator2 = nodePair.getFirstNode().disconnectedEdges().iterator();
					while (iterator2.hasNext() && edge == null)
					{
						global::com.soldetro.drawing.TSDEdge candidate = (global::com.soldetro.drawing.TSDEdge)iterator2.next();
						if (candidate.isMetaEdge() && (((object)candidate.getSourceNode() == (object)nodePair.getFirstNode() && (object)candidate.getTargetNode() == (object)nodePair.getSecondNode()) || (getCompressDirectedMetaEdges() && (object)candidate.getSourceNode() == (object)nodePair.getSecondNode() && (object)candidate.getTargetNode() == (object)nodePair.getFirstNode())))
						{
							edge = candidate;
							if ((object)candidate.getSourceNode() == (object)nodePair.getFirstNode())
							{
								insert(edge, nodePair.getFirstNode(), nodePair.getSecondNode());
							}
							else
							{
								insert(edge, nodePair.getSecondNode(), nodePair.getFirstNode());
							}
						}
					}
				}
				if (edge == null)
				{
					edge = addMetaEdge(nodePair.getFirstNode(), nodePair.getSecondNode(), edgeType);
					if (!getIgnoreConnectorsForMetaEdges())
					{
						if (nodePair.getFirstConnector() != null)
						{
							edge.setSourceConnector(nodePair.getFirstConnector());
						}
						if (nodePair.getSecondConnector() != null)
						{
							edge.setTargetConnector(nodePair.getSecondConnector());
						}
					}
				}
				newMetaEdges.add(edge);
			}
			for (global::java.util.Iterator iterator = changedEdges.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (((global::com.soldetro.graph.PrinoVanObject)edge).isOwned())
				{
					edge.getOwnerGraph().remove(edge);
				}
			}
			metaEdgesForGEM.clear();
			metaEdgesForGEM.addAll(newMetaEdges);
		}

		/// <summary>
		/// Runs both phases. metaEdges is passed as both input and output of updateMetaEdges, which
		/// works because that method fills its output only after it has read every pair.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void updateAllMetaEdges()
		{
			global::com.soldetro.common.NodeList metaEdges = new global::com.soldetro.common.NodeList();
			global::com.soldetro.common.NodeList changedEdges = new global::com.soldetro.common.NodeList();
			checkMetaEdges(metaEdges, changedEdges);
			updateMetaEdges((global::java.util.List)metaEdges, (global::java.util.List)changedEdges, (global::java.util.List)metaEdges);
		}

		public virtual void setReflexiveMetaEdgeReplacement(bool reflexiveMetaEdgeReplacement)
		{
			int num = (reflexiveMetaEdgeReplacement ? 1 : 0);
			this.reflexiveMetaEdgeReplacement = (byte)((num != 0) ? 1 : 0) != 0;
		}

		public virtual void setIgnoreConnectorsForMetaEdges(bool ignoreConnectorsForMetaEdges)
		{
			int num = (ignoreConnectorsForMetaEdges ? 1 : 0);
			this.ignoreConnectorsForMetaEdges = (byte)((num != 0) ? 1 : 0) != 0;
		}

		public virtual void setCompressMetaEdges(bool compressMetaEdges)
		{
			int num = (compressMetaEdges ? 1 : 0);
			this.compressMetaEdges = (byte)((num != 0) ? 1 : 0) != 0;
		}

		public virtual void setCompressDirectedMetaEdges(bool compressDirectedMetaEdges)
		{
			int num = (compressDirectedMetaEdges ? 1 : 0);
			this.compressDirectedMetaEdges = (byte)((num != 0) ? 1 : 0) != 0;
		}

		public virtual void setRestoreMetaEdgeStateIfPossible(bool restoreMetaEdgeStateIfPossible)
		{
			int num = (restoreMetaEdgeStateIfPossible ? 1 : 0);
			this.restoreMetaEdgeStateIfPossible = (byte)((num != 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Collects the intergraph edges that map onto the given meta edge, rebuilding each one's
		/// node pair just as checkMetaEdges does. Connectors are always compared by reference.
		/// Under directed compression a reversed pair, with its connectors swapped, also counts.
		/// Returns null for an edge that is not a meta edge and an empty list when there is no
		/// intergraph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List getRepresentedEdgeList(global::com.soldetro.drawing.TSDEdge tsde)
		{
			if (!tsde.isMetaEdge())
			{
				return null;
			}
			global::java.util.List list = new global::com.soldetro.util.TSArrayList();
			if (queryIntergraph() != null)
			{
				global::com.soldetro.drawing.TSDGraph intergraph = (global::com.soldetro.drawing.TSDGraph)queryIntergraph();
				for (global::java.util.Iterator iterator = intergraph.disconnectedEdges().iterator(); iterator.hasNext();)
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
					if (edge.isMetaEdge())
					{
						continue;
					}
					global::com.soldetro.drawing.TSDNodePair nodePair = new global::com.soldetro.drawing.TSDNodePair();
					checkMetaEdge(edge, nodePair);
					if (nodePair.getFirstNode() == null || nodePair.getSecondNode() == null)
					{
						continue;
					}
					bool flag = true;
					if (!getReflexiveMetaEdgeReplacement() && (object)nodePair.getFirstNode() == (object)nodePair.getSecondNode())
					{
						flag = false;
					}
					// compressMetaEdges itself is not consulted here. Only the directed flag
					// decides whether reversed pairs are accepted.
					if (!getCompressDirectedMetaEdges())
					{
						if (flag && (object)nodePair.getFirstNode() == (object)tsde.getSourceNode() && (object)nodePair.getSecondNode() == (object)tsde.getTargetNode() && (object)nodePair.getSecondConnector() == (object)tsde.getTargetConnector() && (object)nodePair.getFirstConnector() == (object)tsde.getSourceConnector())
						{
							list.add(edge);
						}
					}
					else if (flag && (((object)nodePair.getFirstNode() == (object)tsde.getSourceNode() && (object)nodePair.getSecondNode() == (object)tsde.getTargetNode() && (object)nodePair.getSecondConnector() == (object)tsde.getTargetConnector() && (object)nodePair.getFirstConnector() == (object)tsde.getSourceConnector()) || ((object)nodePair.getFirstNode() == (object)tsde.getTargetNode() && (object)nodePair.getSecondNode() == (object)tsde.getSourceNode() && (object)nodePair.getSecondConnector() == (object)tsde.getSourceConnector() && (object)nodePair.getFirstConnector() == (object)tsde.getTargetConnector())))
					{
						list.add(edge);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Reads the field without the lazy creation done by getAnchorGraph, so the result may be
		/// null.
		/// </summary>
		public virtual global::com.soldetro.drawing.TSDGraph queryAnchorGraph()
		{
			return anchorGraph;
		}

		/// <summary>
		/// Keeps the intergraph edges whose two endpoint graphs, with hide graphs mapped to the
		/// graph they hide from, share the main display graph's greatest ancestor.
		/// getMainDisplayGraph may create the anchor on the way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::java.util.List reachableIntergraphEdgeList()
		{
			global::java.util.List list = new global::com.soldetro.util.TSDList();
			global::java.util.Iterator iterator = intergraphEdges().iterator();
			global::com.soldetro.drawing.TSDGraph topGraph = (global::com.soldetro.drawing.TSDGraph)getMainDisplayGraph().getGreatestAncestor();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				global::com.soldetro.drawing.TSDGraph sourceGraph = (global::com.soldetro.drawing.TSDGraph)edge.getSourceNode().getOwnerGraph();
				if (sourceGraph.isHideGraph())
				{
					sourceGraph = sourceGraph.hideFromGraph();
				}
				global::com.soldetro.drawing.TSDGraph targetGraph = (global::com.soldetro.drawing.TSDGraph)edge.getTargetNode().getOwnerGraph();
				if (targetGraph.isHideGraph())
				{
					targetGraph = targetGraph.hideFromGraph();
				}
				if ((object)sourceGraph.getGreatestAncestor() == (object)topGraph && (object)targetGraph.getGreatestAncestor() == (object)topGraph)
				{
					list.add(edge);
				}
			}
			return list;
		}

		/// <summary>
		/// Uses the same search as ChooseNewAnchorGraph, starting from the main display, but
		/// changes no state. If the chosen graph is not at or below the anchor, the anchor is
		/// returned instead. A null result is kept, because isAnchorAboveMainDisplay treats null as
		/// true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual global::com.soldetro.drawing.TSDGraph ChooseNewMainDisplayGraph()
		{
			global::com.soldetro.drawing.TSDGraph current = mainDisplayGraph;
			global::com.soldetro.drawing.TSDGraph result = null;
			if (current != null && numberOfGraphs() > 1)
			{
				if (current.GetNestingGraph() != null)
				{
					global::com.soldetro.drawing.TSDGraph candidate = current.GetNestingGraph();
					if (!candidate.isHideGraph() && !candidate.isIntergraph())
					{
						result = candidate;
					}
				}
				if (result == null && global::com.soldetro.drawing.complexity.TSNestingManager.hasExpandedNodes(current))
				{
					global::com.soldetro.util.TSDLList nestedGraphs = new global::com.soldetro.util.TSDLList();
					global::com.soldetro.drawing.complexity.TSNestingManager.buildNestedGraphList(current, nestedGraphs, false);
					for (global::java.util.Iterator iterator = ((global::java.util.List)nestedGraphs).iterator(); iterator.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph candidate = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						if ((object)candidate == (object)current || candidate.isHideGraph() || candidate.isIntergraph())
						{
							continue;
						}
						result = candidate;
						break;
					}
				}
				global::com.soldetro.drawing.TSDGraph fallback = null;
				if (result == null)
				{
					for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
					{
						global::com.soldetro.drawing.TSDGraph candidate = (global::com.soldetro.drawing.TSDGraph)iterator.next();
						if ((object)candidate != (object)current && !candidate.isHideGraph() && !candidate.isIntergraph())
						{
							fallback = candidate;
							if (!global::com.soldetro.drawing.complexity.TSNestingManager.isNested(candidate))
							{
								result = candidate;
								break;
							}
						}
					}
				}
				if (result == null)
				{
					result = fallback;
				}
			}
			bool flag = isAnchorAboveMainDisplay(result);
			if (!flag)
			{
				result = anchorGraph;
			}
			return result;
		}

		/// <summary>
		/// Brings both graphs to the same depth, then steps both upward together until they meet.
		/// Example: tsg1 = G2 in G1 in G0 (depth 3) and tsg2 = H1 in G0 (depth 2) lifts G2 to G1;
		/// G1 and H1 differ, so both step to G0, which is returned. Graphs with separate roots
		/// reach null together. A hide-graph result is mapped to the graph it hides from.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::com.soldetro.graph.PrinoVan getCommonOwnerGraph(global::com.soldetro.graph.PrinoVan tsg1, global::com.soldetro.graph.PrinoVan tsg2)
		{
			if (tsg1 == null || tsg2 == null)
			{
				return null;
			}
			if ((object)tsg1 == (object)tsg2)
			{
				return tsg1;
			}
			int depth1 = GetDepth((global::com.soldetro.drawing.TSDGraph)tsg1);
			int depth2 = GetDepth((global::com.soldetro.drawing.TSDGraph)tsg2);
			int minDepth = global::java.lang.Math.min(depth1, depth2);
			global::com.soldetro.drawing.TSDGraph graph1 = (global::com.soldetro.drawing.TSDGraph)tsg1;
			global::com.soldetro.drawing.TSDGraph graph2 = (global::com.soldetro.drawing.TSDGraph)tsg2;
			for (int i = 0; i < depth1 - minDepth; i++)
			{
				graph1 = GetParentTransformGraph(graph1);
			}
			for (int i = 0; i < depth2 - minDepth; i++)
			{
				graph2 = GetParentTransformGraph(graph2);
			}
			while ((object)graph1 != (object)graph2)
			{
				graph1 = GetParentTransformGraph(graph1);
				graph2 = GetParentTransformGraph(graph2);
			}
			if (graph1 != null && graph1.isHideGraph())
			{
				graph1 = graph1.hideFromGraph();
			}
			return graph1;
		}

		/// <summary>
		/// Filters intergraphEdges by isReachable into a new list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildReachableIntergraphEdges()
		{
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = intergraphEdges().iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.isReachable())
				{
					list.add(edge);
				}
			}
			return list;
		}

		/// <summary>
		/// Filters intergraphEdges by isViewable into a new list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildViewableIntergraphEdges()
		{
			global::java.util.List list = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = intergraphEdges().iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.isViewable())
				{
					list.add(edge);
				}
			}
			return list;
		}

		/// <summary>
		/// Leaves hide graphs out, because setNotNull is false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::java.util.List buildEdges(int restriction)
		{
			return buildEdges(restriction, false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodes()
		{
			return buildNodes(0);
		}

		/// <summary>
		/// Keeps a graph when every set bit among VIEWABLE, UNVIEWABLE, REACHABLE and UNREACHABLE
		/// holds for it; other bits are ignored. Example: 80 keeps graphs that are both viewable
		/// and reachable, and 0 keeps every graph. -1 sets both opposing bits, so it would match
		/// nothing; the explicit check returns all graphs for it instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildGraphs(int restriction)
		{
			global::java.util.List list = graphs(true);
			global::java.util.List list2 = new global::com.soldetro.util.TSDLList();
			for (global::java.util.Iterator iterator = list.iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				bool matches = (((restriction & VIEWABLE) != 0 && graph.isViewable()) || (restriction & VIEWABLE) == 0)
					&& (((restriction & UNVIEWABLE) != 0 && !graph.isViewable()) || (restriction & UNVIEWABLE) == 0)
					&& (((restriction & REACHABLE) != 0 && graph.isReachable()) || (restriction & REACHABLE) == 0)
					&& (((restriction & UNREACHABLE) != 0 && !graph.isReachable()) || (restriction & UNREACHABLE) == 0);
				if (matches || restriction == -1)
				{
					list2.add(graph);
				}
			}
			return list2;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildNodeLabels()
		{
			return buildNodeLabels(0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildEdgeLabels()
		{
			return buildEdgeLabels(0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectorLabels()
		{
			return buildConnectorLabels(0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildConnectors()
		{
			return buildConnectors(0);
		}

		/// <summary>
		/// Lists each graph followed by its objects, then, for a graph that is not a hide graph,
		/// its hide graph followed by that graph's objects. The list starts with room for
		/// numberOfObjects entries.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List buildAllObjects()
		{
			com.soldetro.util.TSArrayList.__n3f1040d18b54b1c2cd1e4b5e();
			global::com.soldetro.util.TSArrayList allObjects = new com.soldetro.util.TSArrayList(numberOfObjects());
			for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				((global::java.util.List)allObjects).add(graph);
				graph.buildAllObjects(allObjects);
				if (!graph.isHideGraph() && graph.hideGraph() != null)
				{
					((global::java.util.List)allObjects).add(graph.hideGraph());
					graph.hideGraph().buildAllObjects(allObjects);
				}
			}
			return allObjects;
		}

		public virtual void setReadingInProgress(bool isReadingInProgress)
		{
			int num = (isReadingInProgress ? 1 : 0);
			fileReadingInProgress = (byte)((num != 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Adds up the node counts of the viewable graphs in graphs(false).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableNodes()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				if (graph.isViewable())
				{
					count += graph.numberOfNodes();
				}
			}
			return count;
		}

		/// <summary>
		/// Counts the edges of viewable graphs, then adds each viewable intergraph edge one by one
		/// when an intergraph exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableEdges()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				if (((global::com.soldetro.graph.PrinoVanObject)graph).isViewable())
				{
					count += graph.numberOfEdges();
				}
			}
			if (queryIntergraph() != null)
			{
				for (global::java.util.Iterator iterator = intergraphEdges().iterator(); iterator.hasNext();)
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
					if (edge.isViewable())
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Zero when there is no intergraph; otherwise the number of viewable intergraph edges.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableIntergraphEdges()
		{
			int count = 0;
			if (queryIntergraph() != null)
			{
				global::java.util.List list = intergraphEdges();
				if (!list.isEmpty())
				{
					for (global::java.util.Iterator iterator = list.iterator(); iterator.hasNext();)
					{
						global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
						if (edge.isViewable())
						{
							count++;
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// For the intergraph, labels are counted per edge and only on viewable edges. Any other
		/// graph contributes all its edge labels, but only if the graph itself is viewable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableEdgeLabels()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(true).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				if (graph.isIntergraph())
				{
					for (global::java.util.Iterator iterator2 = graph.disconnectedEdges().iterator(); iterator2.hasNext();)
					{
						global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator2.next();
						if (edge.isViewable())
						{
							count += edge.numberOfLabels();
						}
					}
				}
				else if (graph.isViewable())
				{
					count += graph.numberOfEdgeLabels();
				}
			}
			return count;
		}

		/// <summary>
		/// Adds up the node label counts of viewable graphs in graphs(false).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableNodeLabels()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				if (graph.isViewable())
				{
					count += graph.numberOfNodeLabels();
				}
			}
			return count;
		}

		/// <summary>
		/// Adds up the connector label counts of viewable graphs in graphs(false).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int numberOfViewableConnectorLabels()
		{
			int count = 0;
			for (global::java.util.Iterator iterator = graphs(false).iterator(); iterator.hasNext();)
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				if (graph.isViewable())
				{
					count += graph.numberOfConnectorLabels();
				}
			}
			return count;
		}

		/// <summary>
		/// Does a breadth-first search from the main display graph through the nested graph lists
		/// and stops at the first graph where the folding manager reports folder nodes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasViewableFolderNodes()
		{
			bool found = false;
			global::java.util.List pending = new global::com.soldetro.util.TSDLList();
			pending.add(getMainDisplayGraph());
			while (!found && !pending.isEmpty())
			{
				global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)pending.remove(0);
				global::com.soldetro.drawing.complexity.TSFoldingManager manager = global::com.soldetro.drawing.complexity.TSFoldingManager.getManager(this);
				found = manager.hasFolderNodes(graph);
				if (!found)
				{
					global::com.soldetro.util.TSDLList nestedGraphs = new global::com.soldetro.util.TSDLList();
					global::com.soldetro.drawing.complexity.TSNestingManager.buildNestedGraphList(graph, nestedGraphs, false);
					pending.addAll((global::java.util.Collection)nestedGraphs);
				}
			}
			return found;
		}

		/// <summary>
		/// Passes includeAll to graphs() and marks or unmarks every graph returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetGraphsMarked(global::com.soldetro.drawing.TSDGraphManager graphManager, bool marked, bool includeAll)
		{
			int num = (includeAll ? 1 : 0);
			int num2 = (marked ? 1 : 0);
			SetMarked(graphManager.graphs(num != 0), num2 != 0);
		}

		public virtual bool deep()
		{
			return true;
		}

		public override int levelNumber()
		{
			return 1;
		}

		/// <summary>
		/// The graph type is not used; every graph made here is a TSDGraph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.PrinoVan newGraph()
		{
			return new global::com.soldetro.drawing.TSDGraph();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.PrinoVan newGraph(int graphType)
		{
			return new global::com.soldetro.drawing.TSDGraph();
		}

		/// <summary>
		/// The intergraph is also a TSDGraph, so the casts to TSDGraph applied to queryIntergraph
		/// hold.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.PrinoVan newIntergraph()
		{
			return new global::com.soldetro.drawing.TSDGraph();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.PrinoVan newIntergraph(int graphType)
		{
			return new global::com.soldetro.drawing.TSDGraph();
		}

		/// <summary>
		/// GetLeastCommonAncestorGraph casts the forest to TSDChildGraphForest, so the forest must
		/// be of that type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::com.soldetro.graph.TSChildGraphForest newChildGraphForest()
		{
			return new global::com.soldetro.drawing.complexity.TSDChildGraphForest();
		}

		/// <summary>
		/// Bounds updating is turned off only after the base has started the batch.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void startBatchProcessing(bool postUpdate)
		{
			int num = (postUpdate ? 1 : 0);
			base.startBatchProcessing(num != 0);
			setBoundsUpdatingEnabled(false);
		}

		/// <summary>
		/// Order of steps: clear the batch flag, run the pre hook, turn bounds updating back on and
		/// recompute bounds, let the base finish, then run the post hook.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void endBatchProcessing()
		{
			setBatchProcessingInternal(false);
			preUpdateBoundsPostBatchProcessing();
			updateBoundsBatchProcessing();
			base.endBatchProcessing();
			postBatchProcessing();
		}

		/// <summary>
		/// Created on the first call and bound to this manager; later calls return the same
		/// instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.complexity.TSNestingManager getNestingManager()
		{
			if (nestingManager == null)
			{
				nestingManager = new com.soldetro.drawing.complexity.TSNestingManager(this);
			}
			return nestingManager;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.complexity.TSFoldingManager getFoldingManager()
		{
			if (foldingManager == null)
			{
				foldingManager = new com.soldetro.drawing.complexity.TSFoldingManager(this);
			}
			return foldingManager;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.complexity.TSHidingManager getHidingManager()
		{
			if (hidingManager == null)
			{
				hidingManager = new com.soldetro.drawing.complexity.TSHidingManager(this);
			}
			return hidingManager;
		}

		[global::IKVM.Attributes.HideFromJava]
		static TSDGraphManager()
		{
			global::com.soldetro.graph.PrinoVanManager.__n3f1040d18b54b1c2cd1e4b5e();
		}

		/// <summary>
		/// Deserialization constructor; the body sets none of this class's fields.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected TSDGraphManager(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			: base(p0, p1)
		{
		}
	}
}
