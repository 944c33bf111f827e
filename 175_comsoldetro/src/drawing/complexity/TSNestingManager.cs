/*
 * Tracks which graph nodes are expanded, meaning their child graph is shown nested inside them,
 * and moves nodes between the expanded and collapsed states. Expansion state is read from the
 * child graph forest: a member counts as expanded when its forest edge exists, is connected and
 * carries an expanded node extension. Graph-level queries walk that forest's out-edges. expandNode
 * and collapseNode turn off event firing on a graph, update the forest, push the viewability and
 * anchor flags to the nested subtree and notify intergraph edges, then restore firing and fire one
 * complexity change event. Geometry helpers size a node to its nested graph's bounds plus margins
 * and compute the transform that centers the graph inside it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.lang;
using IKVM.Attributes;

using com.soldetro.common;
using com.soldetro.drawing.complexity.events;
using com.soldetro.util;
using com.soldetro.util.events;
using com.soldetro.licensing;
using com.soldetro.graph;
using com.soldetro.drawing.geometry;

namespace com.soldetro.drawing.complexity
{

	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	[SourceFile(null)]
	public class TSNestingManager : java.lang.Object, System.Runtime.Serialization.ISerializable, java.io.Serializable.__Interface
	{
		// Returns the graph that owns the expanded node holding tsdg, or null when tsdg is not
		// nested. isNested also returns false for a null graph or a hide graph, so those give null
		// too.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSDGraph nestedWithinGraph(TSDGraph tsdg)
		{
			TSDNode tsdn = nestedWithinNode(tsdg);
			if (!ReferenceEquals(tsdn, null))
				return (TSDGraph)tsdn.getOwnerGraph();
			else
				return null;
		}
		// Only an expanded member yields a graph, found by following its forest edge to the target
		// forest node. A collapsed or null member gives null even when it has a child graph.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSDGraph getNestedGraph(PrinoVanMember tsgm)
		{
			if (isExpanded(tsgm))
				return (TSDGraph)((TSChildGraphForestNode)((TSEdge)tsgm.getChildGraphForestEdge()).getTargetNode()).getGraph();
			else
				return null;
		}
		// The public constructor rejects null and setGraphManager skips null, so neither of them
		// can clear this field.
		protected internal TSDGraphManager graphManager;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSNestingManager getManager(TSDGraphManager tsdgm)
		{
			return tsdgm.getNestingManager();
		}
		// Recomputes the bounds an expanded node needs after its nested graph changed: the graph's
		// local bounds are mapped through its transform, then grown by margins and spacing. tsdn
		// must be expanded, because getNestedGraph returns null otherwise and the result is
		// dereferenced right away. Nothing changes when the node already has exactly that
		// geometry.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateOnNestedGraphBoundsChange(TSDNode tsdn)
		{
			TSRect.Initialize();
			// These pre-change bounds are kept so that notifyGraphOnResize gets the node's old
			// rectangle.
			TSRect tsr1 = new TSRect(tsdn.getLocalBounds(4));
			TSDGraph nestedGraph = getNestedGraph(tsdn);
			TSExpTransform tsexp1 = nestedGraph.getTransform();
			TSRect tsr2 = new TSRect();
			tsexp1.transformRect(nestedGraph.getLocalBounds(), tsr2);
			TSRect tsr3 = expandRectWithMargins(tsdn, tsr2);
			if (!tsr1.equalGeometry(tsr3))
			{
				// Recenters when the maintain-center flag is on and either the owner graph is not
				// viewable or the nested graph is empty. It also recenters when the flag is off,
				// the owner graph is viewable and the nested graph is empty. Otherwise the node
				// takes tsr3 as computed, so its center follows the nested graph.
				if (getGraphManager().isMaintainParentNodeCenterOnMove() && (!((PrinoVanObject)tsdn.getOwnerGraph()).isViewable() || nestedGraph.numberOfNodes() == 0) || !getGraphManager().isMaintainParentNodeCenterOnMove() && ((PrinoVanObject)tsdn.getOwnerGraph()).isViewable() && nestedGraph.numberOfNodes() == 0)
				{
					// The transform is cloned before editing, so updateTransform receives a
					// separate object rather than the one getTransform returned.
					tsexp1 = (TSExpTransform)tsexp1.clone();
					// Keeps the node's center and shifts the nested graph so its bounds center
					// lands on it. Example: node center (100, 50) and graph bounds center (10, 5)
					// give offsets 90 and 45.
					tsr3.setCenter(tsdn.getLocalCenterX(), tsdn.getLocalCenterY());
					tsexp1.setOffsetX(tsr3.getCenterX() - nestedGraph.getLocalBounds().getCenterX());
					tsexp1.setOffsetY(tsr3.getCenterY() - nestedGraph.getLocalBounds().getCenterY());
					nestedGraph.updateTransform(tsexp1);
				}
				tsdn.setLocalBoundsInternal((TSConstRect)tsr3);
				tsdn.notifyGraphOnResize(tsr1);
			}
		}
		// Goes from the graph's forest node to its incoming forest edge and returns the member
		// that owns that edge.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSDNode nestedWithinNode(TSDGraph tsdg)
		{
			if (isNested(tsdg))
				return (TSDNode)((TSChildGraphForestEdge)((TSNode)tsdg.getChildGraphForestNode()).inEdge()).getGraphMember();
			else
				return null;
		}
		// Appends nested graphs of every depth below tsdg, but not tsdg itself. For each level,
		// the directly nested graphs come first, then each child's own descendants in turn,
		// gathered recursively in the second list. A null graph or null list does nothing. b is
		// passed down to every level.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void buildAllNestedGraphList(TSDGraph tsdg, java.util.List l, bool b)
		{
			int d = b ? 1 : 0;
			if (!ReferenceEquals(tsdg, null) && !ReferenceEquals(l, null))
			{
				TSDLList tsdllist1 = new TSDLList();
				TSDLList tsdllist2 = new TSDLList();
				buildNestedGraphList(tsdg, tsdllist1, d != 0);
				java.util.Iterator iterator1 = ((TSDList)tsdllist1).iterator();
				do
				{
					if (!iterator1.hasNext())
						break;
					buildAllNestedGraphList((TSDGraph)iterator1.next(), tsdllist2, d != 0);
				} while(true);
				l.addAll((java.util.Collection)tsdllist1);
				l.addAll((java.util.Collection)tsdllist2);
			}
		}
		// Goes through the nesting manager of the node's own graph manager, so an override of
		// expandNode takes effect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool expand(TSDNode tsdn)
		{
			return ((TSDGraphManager)tsdn.getOwnerGraph().getOwnerGraphManager()).getNestingManager().expandNode(tsdn);
		}
		// Climbs from tsdn through the nodes its graphs are nested within until it reaches a node
		// owned directly by tsdg. Example: a node in C, inside a node in B, inside node n in A,
		// returns n when tsdg is A. Returns null if the chain ends first.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSDNode getExpandedParentOf(TSDGraph tsdg, TSDNode tsdn)
		{
			while ((!ReferenceEquals(tsdn, null)) && !ReferenceEquals(tsdn.getOwnerGraph(), null) && !ReferenceEquals(tsdn.getOwnerGraph(), tsdg))
			{
				tsdn = nestedWithinNode((TSDGraph)tsdn.getOwnerGraph());
			}
			return tsdn;
		}
		// Appends only the graphs directly nested in tsdg: one per forest out-edge that carries an
		// expanded extension. When b is set and the hide graph holds any node, edge or
		// disconnected edge, the hide graph's direct nested graphs are appended as well, with b
		// false so no further hide graphs are visited.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void buildNestedGraphList(TSDGraph tsdg, java.util.List l, bool b)
		{
			int i = b ? 1 : 0;
			if (!ReferenceEquals(tsdg, null) && !ReferenceEquals(l, null))
			{
				TSChildGraphForestNode tschildgraphforestnode = tsdg.getChildGraphForestNode();
				if (!ReferenceEquals(tschildgraphforestnode, null))
				{
					java.util.Iterator iterator1 = ((TSNode)tschildgraphforestnode).outEdges().iterator();
					do
					{
						if (!iterator1.hasNext())
							break;
						TSDChildGraphForestEdge tsdchildgraphforestedge = (TSDChildGraphForestEdge)iterator1.next();
						if (tsdchildgraphforestedge.hasExpandedNodeExtension())
						{
							// Reusing this local inside the loop is harmless, because the iterator
							// was taken from the original forest node before the loop began.
							tschildgraphforestnode = (TSChildGraphForestNode)((TSEdge)tsdchildgraphforestedge).getTargetNode();
							l.add((object)tschildgraphforestnode.getGraph());
						}
					} while(true);
				}
				if (i != 0 && !ReferenceEquals(tsdg.hideGraph(), null))
				{
					if (tsdg.hideGraph().numberOfNodes() != 0 || tsdg.hideGraph().numberOfEdges() != 0 || tsdg.hideGraph().numberOfDisconnectedEdges() != 0)
					{
						buildNestedGraphList(tsdg.hideGraph(), l, false);	
					}
				}
			}
		}
		// Breadth-first walk of the forest from tsdg's forest node that follows only expanded
		// edges; removing index 0 makes tsdllist2 a queue. The result starts with tsdg itself,
		// then the nested graphs level by level. A graph with no forest node gives a one-element
		// list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List getNestedGraphsWithin(TSDGraph tsdg)
		{
			TSDLList tsdllist1 = new TSDLList();
			TSDLList tsdllist2 = new TSDLList();
			TSChildGraphForestNode tschildgraphforestnode = tsdg.getChildGraphForestNode();
			if (ReferenceEquals(tschildgraphforestnode, null))
			{
				((TSDList)tsdllist1).add((object)tsdg);
				return (java.util.List)tsdllist1;
			}
			((TSDList)tsdllist2).add((object)tschildgraphforestnode);
			do
			{
				if (!((TSDList)tsdllist2).isEmpty())
				{
					tschildgraphforestnode = (TSChildGraphForestNode)((TSDList)tsdllist2).remove(0);
					((TSDList)tsdllist1).add((object)tschildgraphforestnode.getGraph());
					if (((TSNode)tschildgraphforestnode).outDegree() != 0)
					{
						java.util.Iterator iterator1 = ((TSNode)tschildgraphforestnode).outEdges().iterator();
						do
						{
							if (!iterator1.hasNext())
								break;
							TSDChildGraphForestEdge tsdchildgraphforestedge = (TSDChildGraphForestEdge)iterator1.next();
							if (tsdchildgraphforestedge.hasExpandedNodeExtension())
								((TSDList)tsdllist2).add(((TSEdge)tsdchildgraphforestedge).getTargetNode());
						} while(true);
					}
				}
				else
				{
					return (java.util.List)tsdllist1;
				}
			} while(true);
		}
		// Resizes the node to the nested graph's bounds grown by margins and spacing. It returns a
		// new transform with only offsets set, which puts the graph's center at the center of the
		// node's inner area. Example: bounds from 0 to 100 with 10 added on each side give width
		// 120. If the node then spans 200 to 320, the inner area spans 210 to 310, and offset X is
		// 260 - 50 = 210.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSExpTransform fitToNestedGraph(TSDNode tsdn)
		{
			TSExpTransform tsexp = new TSExpTransform();
			TSConstRect tscr = getNestedGraph(tsdn).getLocalBounds();
			TSRect tsr1 = expandRectWithMargins(tsdn, tscr);
			// d1 to d4 are the insets on each side; top lies above bottom here, which is why the
			// signs differ.
			double d1 = tscr.getLeft() - tsr1.getLeft();
			double d2 = tsr1.getRight() - tscr.getRight();
			double d3 = tscr.getBottom() - tsr1.getBottom();
			double d4 = tsr1.getTop() - tscr.getTop();
			tsdn.setLocalSizeInternal(tsr1.getWidth(), tsr1.getHeight());
			TSConstRect tscr1 = tsdn.getLocalBounds();
			TSRect.Initialize();
			TSRect tsr2 = new TSRect(tscr1.getLeft() + d1, tscr1.getBottom() + d3, tscr1.getRight() - d2, tscr1.getTop() - d4);
			tsexp.setOffsetX(tsr2.getCenterX() - tscr.getCenterX());
			tsexp.setOffsetY(tsr2.getCenterY() - tscr.getCenterY());
			return tsexp;
		}
		// The same graph twice returns that graph. Otherwise the forest's least common nested
		// ancestor of their forest nodes is returned. A null argument or no common ancestor gives
		// null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph getCommonNestedGraphOwner(TSDGraph tsdg1, TSDGraph tsdg2)
		{
			TSDGraph tsdg = null;
			if (!ReferenceEquals(tsdg1, null) && !ReferenceEquals(tsdg2, null))
			{
				if (!ReferenceEquals(tsdg1, tsdg2))
				{
					TSChildGraphForestNode tschildgraphforestnode = ((TSDChildGraphForest)graphManager.getChildGraphForest()).leastCommonNestedAncestor(tsdg1.getChildGraphForestNode(), tsdg2.getChildGraphForestNode());
					if (!ReferenceEquals(tschildgraphforestnode, null))
						tsdg = (TSDGraph)tschildgraphforestnode.getGraph();
				}
				else
				{
					tsdg = tsdg1;
				}
			}
			return tsdg;
		}
		// True only for a node that has a child graph and is not expanded; a node without a child
		// graph is neither collapsed nor expanded.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isCollapsed(TSDNode tsdn)
		{
			return (!((PrinoVanMember)tsdn).hasChildGraph() || tsdn.isExpanded() ? 0 : 1) != 0;
		}
		// A hide graph is never nested. Any other graph is nested exactly when its parent member
		// is expanded, and a null parent counts as not expanded.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isNested(TSDGraph tsdg)
		{
			return !ReferenceEquals(tsdg, null) && !tsdg.isHideGraph() && isExpanded(tsdg.getParent());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNestingManager(TSDGraphManager tsdgm)
		{
			if (!ReferenceEquals(tsdgm, null))
				graphManager = tsdgm;
			else
				throw new NullPointerException("Cannot create nesting manager, graph manager is null");
		}
		// Looks at the graph's direct forest out-edges only and stops at the first expanded one. A
		// graph without a forest node gives false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasExpandedNodes(TSDGraph tsdg)
		{
			int i = 0;
			TSChildGraphForestNode tschildgraphforestnode = tsdg.getChildGraphForestNode();
			if (!ReferenceEquals(tschildgraphforestnode, null))
			{
				java.util.Iterator iterator1 = ((TSNode)tschildgraphforestnode).outEdges().iterator();
				while (iterator1.hasNext() && i == 0)
				{
					TSDChildGraphForestEdge tsdchildgraphforestedge = (TSDChildGraphForestEdge)iterator1.next();
					i = tsdchildgraphforestedge.hasExpandedNodeExtension() ? 1 : 0;
				}
			}
			return i != 0;
		}
		// A forest edge that exists but is not connected counts as not expanded, whatever
		// extension it has.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isExpanded(PrinoVanMember tsgm)
		{
			if (!ReferenceEquals(tsgm, null))
			{
				TSChildGraphForestEdge tschildgraphforestedge = tsgm.getChildGraphForestEdge();
				return (ReferenceEquals(tschildgraphforestedge, null) || !((TSEdge)tschildgraphforestedge).isConnected() || !tschildgraphforestedge.hasExpandedNodeExtension() ? 0 : 1) != 0;
			}
			else
			{
				return false;
			}
		}
		// Goes through the nesting manager of the node's own graph manager, so an override of
		// collapseNode takes effect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool collapse(TSDNode tsdn)
		{
			return ((TSDGraphManager)tsdn.getOwnerGraph().getOwnerGraphManager()).getNestingManager().collapseNode(tsdn);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSExpandedNodeExtension newExpandedNodeExtension(TSDNode tsdn)
		{
			return new TSExpandedNodeExtension(tsdn, graphManager);
		}
		// Runs the licensing check first. It returns false and fires no event when the node is not
		// expanded. Events on the nested graph are off while the forest is updated and each graph
		// of the nested subtree is marked not viewable and not under anchor. The type 2 event is
		// fired on the nested graph only after firing has been restored.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool collapseNode(TSDNode tsdn)
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
			TSDGraph tsdg = getNestedGraph(tsdn);
			bool flag;
			if (!ReferenceEquals(tsdg, null))
			{
				bool wasFiringEvents = tsdg.isFiringEvents();
				tsdg.setFireEvents(false);
				TSDGraph tsdg1 = (TSDGraph)((PrinoVanObject)tsdn).getOwner();
				TSDGraphManager tsdgraphmanager = (TSDGraphManager)tsdg1.getOwnerGraphManager();
				TSDChildGraphForest tsdchildgraphforest = (TSDChildGraphForest)tsdgraphmanager.getChildGraphForest();
				tsdchildgraphforest.actOnCollapse(tsdn);
				java.util.List list = getNestedGraphsWithin(tsdg);
				java.util.Iterator iterator1 = list.iterator();
				while (iterator1.hasNext()) 
				{
					TSDGraph tsdg2 = (TSDGraph)iterator1.next();
					tsdg2.setViewability(false);
					tsdg2.setUnderAnchorGraph(false);
				}
				// The node's incident intergraph edges are gathered so that their lowest common
				// graphs can react to the collapse.
				java.util.List intergraphEdges = tsdn.buildIncidentIntergraphEdgeList(true, true, true, false, true);
				tsdn.notifyAffectedLowestCommonGraphsOnCollapse(intergraphEdges);
				tsdg.setFireEvents(wasFiringEvents);
				flag = true;
			}
			else
			{
				flag = false;
			}
			if (flag)
			{
				TSDGraph tsdgraph = tsdg;
				TSComplexityChangeEvent.RegisterEventMetadata();
				tsdgraph.fireEvent(new TSComplexityChangeEvent(2L, new TSComplexityChangeEventData(tsdn, null, null)));
			}
			return flag;
		}
		// Creates and attaches a child graph through the graph manager when the node has none. A
		// graph created here stays attached even if the method then returns false. Events are
		// turned off on the node's owner graph, not the nested one. An already expanded node
		// returns false without firing an event.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandNode(TSDNode tsdn)
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
			TSDGraph tsdgraph = (TSDGraph)((PrinoVanObject)tsdn).getOwner();
			TSDGraph tsdg = (TSDGraph)(object)(TSDGraph)((PrinoVanMember)tsdn).getChildGraph();
			bool flag = tsdgraph.isFiringEvents();
			tsdgraph.setFireEvents(false);
			TSDGraphManager tsdgraphmanager;
			if (ReferenceEquals(tsdg, null) && !ReferenceEquals(tsdgraph, null))
			{
				tsdgraphmanager = (TSDGraphManager)tsdgraph.getOwnerGraphManager();
				if (!ReferenceEquals(tsdgraphmanager, null))
				{
					tsdg = (TSDGraph)tsdgraphmanager.addGraph();
					tsdn.setChildGraph((PrinoVan)tsdg);
				}
			}
			bool expanded;
			if (!ReferenceEquals(tsdg, null) && !isExpanded(tsdn))
			{
				tsdgraphmanager = (TSDGraphManager)((PrinoVanObject)tsdg).getOwner();
				TSDChildGraphForest tsdchildgraphforest = (TSDChildGraphForest)tsdgraphmanager.getChildGraphForest();
				tsdchildgraphforest.actOnExpand(tsdn, tsdg);
				// The flags are only set to true here, and only when the owner graph has them, so
				// the nested subtree follows its new parent.
				if (((PrinoVanObject)tsdn.getOwnerGraph()).isViewable())
				{
					java.util.List nestedGraphs = getNestedGraphsWithin(tsdg);
					java.util.Iterator iterator1 = nestedGraphs.iterator();
					while (iterator1.hasNext()) 
					{
						TSDGraph tsdg1 = (TSDGraph)iterator1.next();
						tsdg1.setViewability(true);
					}
				}
				if (((PrinoVanObject)tsdn.getOwnerGraph()).isUnderAnchorGraph())
				{
					java.util.List nestedGraphs = getNestedGraphsWithin(tsdg);
					java.util.Iterator iterator2 = nestedGraphs.iterator();
					while (iterator2.hasNext()) 
					{
						TSDGraph tsdg2 = (TSDGraph)iterator2.next();
						tsdg2.setUnderAnchorGraph(true);
					}
				}
				// fitToNestedGraph resizes the node; that size is then stored as the node's
				// original width and height.
				TSExpTransform tsexp = fitToNestedGraph(tsdn);
				tsdg.updateTransform(tsexp);
				tsdn.setLocalOriginalWidth(tsdn.getLocalWidth());
				tsdn.setLocalOriginalHeight(tsdn.getLocalHeight());
				java.util.List list = tsdn.buildIncidentIntergraphEdgeList(true, true, true, false, true);
				tsdn.notifyAffectedLowestCommonGraphsOnExpand(list);
				expanded = true;
			}
			else
			{
				expanded = false;
			}
			// Firing is restored before the type 1 event goes out on the owner graph, so the event
			// is not suppressed.
			tsdgraph.setFireEvents(flag);
			if (expanded)
			{
				TSDGraph tsdgraph1 = tsdgraph;
				TSComplexityChangeEvent.RegisterEventMetadata();
				tsdgraph1.fireEvent(new TSComplexityChangeEvent(1L, new TSComplexityChangeEventData(tsdn, null, null)));
			}
			return expanded;
		}
		// Margins come from the child graph's tailor, whether or not the member is expanded. Each
		// spacing value is raised to at least 0.000001, so every side grows by more than its
		// margin alone. Example: left 0, margin 5, spacing 0 gives left -5.000001.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSRect expandRectWithMargins(PrinoVanMember tsgm, TSConstRect tscr)
		{
			TSDGraph nestedGraph = (TSDGraph)(object)tsgm.getChildGraph();
			PrinoVanTailor graphTailor = nestedGraph.getTailor();
			double e1 = (double)graphTailor.getLeftMargin();
			double e2 = (double)graphTailor.getRightMargin();
			double e3 = (double)graphTailor.getBottomMargin();
			double e4 = (double)graphTailor.getTopMargin();
			double doubleValue = 0.000001D;
			double e5 = (double)System.Math.Max(doubleValue, graphTailor.getLeftNestedViewSpacing());
			double e6 = (double)System.Math.Max(doubleValue, graphTailor.getRightNestedViewSpacing());
			double e7 = (double)System.Math.Max(doubleValue, graphTailor.getBottomNestedViewSpacing());
			double e8 = (double)System.Math.Max(doubleValue, graphTailor.getTopNestedViewSpacing());
			TSRect.Initialize();
			TSRect tsr = new TSRect((double)(tscr.getLeft() - e1 - e5), (double)(tscr.getTop() + e4 + e8), (double)(tscr.getRight() + e2 + e6), (double)(tscr.getBottom() - e3 - e7));
			return tsr;
		}
		public virtual TSDGraphManager getGraphManager()
		{
			return graphManager;
		}
		// Checks only the nodes directly in tsdg and stops at the first collapsed one.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasCollapsedNodes(TSDGraph tsdg)
		{
			int i = 0;
			java.util.Iterator iterator1 = tsdg.nodes().iterator();
			while (iterator1.hasNext() && i == 0)
			{
				TSDNode tsdn = (TSDNode)iterator1.next();
				i = isCollapsed(tsdn) ? 1 : 0;
			}
			return i != 0;
		}
		// Null for a node that is not expanded; otherwise the extension held on its forest edge.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSExpandedNodeExtension expandedNodeExtension(TSDNode tsdn)
		{
			TSExpandedNodeExtension tsexpandednodeextension = null;
			if (isExpanded(tsdn))
			{
				tsexpandednodeextension = ((TSDChildGraphForestEdge)((PrinoVanMember)tsdn).getChildGraphForestEdge()).getExpandedNodeExtension();
			}
			return tsexpandednodeextension;
		}
		// Scans every edge of the whole forest and stops at the first one that carries an expanded
		// extension.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsNestedGraphs()
		{
			int i = 0;
			java.util.Iterator iterator1 = ((PrinoVan)graphManager.getChildGraphForest()).edges().iterator();
			while (iterator1.hasNext() && i == 0)
			{
				TSDChildGraphForestEdge tsdchildgraphforestedge = (TSDChildGraphForestEdge)iterator1.next();
				i = tsdchildgraphforestedge.hasExpandedNodeExtension() ? 1 : 0;
			}
			return i != 0;
		}
		// Uses the owner graphs of the edge's source and target nodes.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph getCommonNestedGraphOwner(TSDEdge tsde)
		{
			TSDNode tsdn = (TSDNode)tsde.getSourceNode();
			TSDNode tsdn1 = (TSDNode)tsde.getTargetNode();
			TSDGraph tsdg = getCommonNestedGraphOwner((TSDGraph)tsdn.getOwnerGraph(), (TSDGraph)tsdn1.getOwnerGraph());
			return tsdg;
		}
		// Hands the whole job to the forest. No per-node collapseNode call and no complexity event
		// happen here.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void collapseAll()
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
			TSDChildGraphForest tsdchildgraphforest = (TSDChildGraphForest)graphManager.getChildGraphForest();
			tsdchildgraphforest.actOnCollapseAll();
		}
		// Collapses the node that holds tsdg if it is expanded. The static collapse resolves the
		// manager from that node, not from this instance.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void collapse(TSDGraph tsdg)
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
			PrinoVanMember prinovanmember = tsdg.getParent();
			if (!ReferenceEquals(prinovanmember, null) && isExpanded(prinovanmember))
				collapse((TSDNode)prinovanmember);
		}
		// Breadth-first search from the main display graph through directly nested graphs,
		// skipping hide graphs, that stops as soon as any graph has a collapsed node.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasViewableCollapsedNodes()
		{
			int i = 0;
			TSDLList tsdllist = new TSDLList();
			((java.util.List)tsdllist).add(graphManager.getMainDisplayGraph());
			while (i == 0 && !((java.util.List)tsdllist).isEmpty())
			{
				TSDGraph tsdg = (TSDGraph)((java.util.List)tsdllist).remove(0);
				i = hasCollapsedNodes(tsdg) ? 1 : 0;
				if (i == 0)
				{
					NodeList nodeList = new NodeList();
					buildNestedGraphList(tsdg, nodeList, false);
					((java.util.List)tsdllist).addAll((java.util.Collection)nodeList);
				}
			}
			return i != 0;
		}
		// A null argument is ignored, so the current manager stays.
		public virtual void setGraphManager(TSDGraphManager tsdgm)
		{
			if (!ReferenceEquals(tsdgm, null))
				graphManager = tsdgm;
		}
		
		
		private const long serialVersion = 1L;
		
		// Lets the manager be passed wherever a java.io.Serializable is expected.
		[HideFromJava]
		public static implicit operator java.io.Serializable(TSNestingManager manager)
		{
			return java.io.Serializable.Cast(manager);
		}
		
		// .NET serialization is handed to the IKVM Java-style writeObject; the protected
		// constructor below restores the state with readObject.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo param1, StreamingContext param2)
		{
			ikvm.@internal.Serialization.writeObject((object)this, param1);
		}
		
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo arg0, StreamingContext arg1)
		{
			GetObjectData(arg0, arg1);
		}
		
		[HideFromJava]
		protected TSNestingManager(SerializationInfo param1, StreamingContext param2)
		{
			ikvm.@internal.Serialization.readObject((object)this, param1);
		}
        
	}
}
