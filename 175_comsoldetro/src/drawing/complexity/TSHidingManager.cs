/*
 * Hides and restores nodes and edges of drawing graphs by moving them between each graph and its
 * companion hide graph, and answers queries about what is hidden. The public hide and unhide calls
 * first gather candidates into private lists. Each node's visited flag and each edge's traversed
 * flag keep duplicates out of those lists. The lists then go to performHide or performUnhide,
 * which clear the flags and move the objects with event firing and bounds updating switched off,
 * then restore both. Change events are fired per object only after the move, and the inherited
 * NodeResults and EdgeResults lists are then overwritten with what moved, so callers must read
 * results before the next call replaces them.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;

namespace com.soldetro.drawing.complexity
{
	/// <summary>
	/// Declares no instance fields; the shared state it works on (graphManager, NodeResults,
	/// EdgeResults) comes from the base complexity manager, and whether an object is hidden is
	/// recorded only by which graph owns it.
	/// </summary>
	[Serializable]
	public class TSHidingManager : com.soldetro.drawing.complexity.TSComplexityManager
	{
		private const long SerialVersionId = 1L;

		/// <summary>
		/// Reports whether an edge would be drawable by checking the graphs of both endpoints. An
		/// endpoint that sits in a hide graph is judged by the graph it was hidden from, so a
		/// hidden edge between two viewable graphs still counts as viewable. An unowned edge gives
		/// false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isEdgeViewable(com.soldetro.drawing.TSDEdge tsde)
		{
			if (tsde.isOwned())
			{
				com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsde.getSourceNode().getOwnerGraph();
				com.soldetro.drawing.TSDGraph tsdg1 = (com.soldetro.drawing.TSDGraph) tsde.getTargetNode().getOwnerGraph();
				if (tsdg.isHideGraph())
				{
					tsdg = tsdg.hideFromGraph();
				}
				if (tsdg1.isHideGraph())
				{
					tsdg1 = tsdg1.hideFromGraph();
				}
				return tsdg.isViewable() && tsdg1.isViewable();
			}
			return false;
		}

		/// <summary>
		/// Counts both connected and disconnected edges in the hide graph; a graph that has no hide
		/// graph allocated gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasHiddenEdges(com.soldetro.drawing.TSDGraph tsdg)
		{
			com.soldetro.drawing.TSDGraph tsdg1 = tsdg.hideGraph();
			return tsdg1 != null && tsdg1.numberOfEdges() + tsdg1.numberOfDisconnectedEdges() > 0;
		}

		/// <summary>
		/// Only nodes are counted, so a hide graph that holds just edges gives false here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasHiddenNodes(com.soldetro.drawing.TSDGraph tsdg)
		{
			return tsdg.hideGraph() != null && tsdg.hideGraph().numberOfNodes() > 0;
		}

		/// <summary>
		/// The base constructor has already run with tsdgm when this check happens; a null manager
		/// ends construction with a Java NullPointerException carrying the message below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSHidingManager(com.soldetro.drawing.TSDGraphManager tsdgm) : base(tsdgm)
		{
			if (tsdgm == null)
			{
			    string message = "Cannot create hiding manager, graph manager is null";
			    throw new global::java.lang.NullPointerException(message);
			}
		}

		/// <summary>
		/// Replaces the shared result lists with every node, edge and disconnected edge held in the
		/// hide graph of tsdg; if tsdg has no hide graph, the lists are simply left empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void getHiddenObjects(com.soldetro.drawing.TSDGraph tsdg)
		{
			com.soldetro.drawing.TSDGraph tsdg1 = tsdg.hideGraph();
			clearResultLists();
			if (tsdg1 == null)
			{
				return;
			}
			NodeResults.addAll(tsdg1.nodes());
			EdgeResults.addAll(tsdg1.edges());
			EdgeResults.addAll(tsdg1.disconnectedEdges());
		}

		/// <summary>
		/// Looks up the hiding manager already registered with the graph manager; it does not
		/// create one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static com.soldetro.drawing.complexity.TSHidingManager getManager(com.soldetro.drawing.TSDGraphManager tsdgm)
		{
			return tsdgm.getHidingManager();
		}

		/// <summary>
		/// Hides the given nodes (l1) and edges (l2) in four steps: collect, move, notify, then
		/// publish the moved objects as the new NodeResults and EdgeResults. Hiding a node also
		/// hides its owned incident edges and any intergraph edges that touch it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void hide(global::java.util.List l1, global::java.util.List l2)
		{
			// Checks the hiding feature with the license manager before any work or state change.
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			// Nothing to do when there is no graph manager or both lists are null or empty; the
			// result lists then keep their previous contents.
			if (getGraphManager() == null || (l1 == null || l1.size() == 0) && (l2 == null || l2.size() == 0))
			{
				return;
			}
			// Private lists are used because callers such as hideChildren pass NodeResults itself
			// as l1; the shared lists are only overwritten at the end, after the input has been
			// fully read.
			global::com.soldetro.util.TSDList tsDList = new global::com.soldetro.util.TSDList();
			global::com.soldetro.util.TSDList tsDList1 = new global::com.soldetro.util.TSDList();
			// Collection sets visited and traversed flags on everything gathered, and performHide
			// resets them while moving, so performHide must run whenever anything was collected.
			getNodesAndEdges(l1, l2, tsDList, tsDList1);
			if (tsDList.size() > 0 || tsDList1.size() > 0)
			{
				performHide(tsDList, tsDList1);
			}
			// Events fire only after every object has moved, edges before nodes, so listeners see
			// the finished state.
			global::java.util.Iterator edgeIterator = tsDList1.iterator();
			while (edgeIterator.hasNext())
			{
				onEdgeHidden((com.soldetro.drawing.TSDEdge) edgeIterator.next());
			}
			global::java.util.Iterator nodeIterator = tsDList.iterator();
			while (nodeIterator.hasNext())
			{
				onNodeHidden((com.soldetro.drawing.TSDNode) nodeIterator.next());
			}
			NodeResults.clear();
			NodeResults.addAll(tsDList);
			EdgeResults.clear();
			EdgeResults.addAll(tsDList1);
		}

		/// <summary>
		/// Walks upward from the member's owner graph, stepping to the owner graph of each graph's
		/// parent, until it finds a hide graph or reaches a graph with no parent. Example: if graph
		/// G is not a hide graph but G's parent is owned by hide graph H, the loop moves from G to
		/// H and returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isHidden(com.soldetro.graph.PrinoVanMember tsgm)
		{
			int flag = 0;
			// A member with no owner graph ends the loop at once and counts as not hidden.
			com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsgm.getOwnerGraph();
			while (flag == 0 && tsdg != null)
			{
				if (tsdg.isHideGraph())
				{
					flag = 1;
				}
				else if (tsdg.getParent() != null)
				{
					tsdg = (com.soldetro.drawing.TSDGraph) tsdg.getParent().getOwner();
				}
				else
				{
					tsdg = null;
				}
			}
			return flag != 0;
		}

		/// <summary>
		/// Mirrors hide: collects objects currently in hide graphs, moves them back, fires unhidden
		/// events edges first, then publishes them as the results. When b is true, edges incident
		/// to the restored nodes come back too if their other end is visible or also being
		/// restored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unhide(global::java.util.List l1, global::java.util.List l2, bool b)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			if (getGraphManager() == null || (l1 == null || l1.size() == 0) && (l2 == null || l2.size() == 0))
			{
				return;
			}
			global::com.soldetro.util.TSDList tsDList = new global::com.soldetro.util.TSDList();
			global::com.soldetro.util.TSDList tsDList1 = new global::com.soldetro.util.TSDList();
			// Sets flags on everything collected; performUnhide clears each one as it moves the
			// item.
			getNodesAndEdgesToUnhide(l1, l2, tsDList, tsDList1, b);
			if (tsDList.size() > 0 || tsDList1.size() > 0)
			{
				performUnhide(tsDList, tsDList1);
			}
			global::java.util.Iterator edgeIterator = tsDList1.iterator();
			while (edgeIterator.hasNext())
			{
				onEdgeUnhidden((com.soldetro.drawing.TSDEdge) edgeIterator.next());
			}
			global::java.util.Iterator nodeIterator = tsDList.iterator();
			while (nodeIterator.hasNext())
			{
				onNodeUnhidden((com.soldetro.drawing.TSDNode) nodeIterator.next());
			}
			NodeResults.clear();
			NodeResults.addAll(tsDList);
			EdgeResults.clear();
			EdgeResults.addAll(tsDList1);
		}

		/// <summary>
		/// Gathers related nodes into l1 and edges into l2 by running a TSDFindChildParent search
		/// from tsdn, passing i and l through unchanged. Nothing happens for an unowned node or
		/// when both output lists are null. The output is not filtered by hidden state here;
		/// callers that want only hidden objects filter afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CollectHiddenRelatives(com.soldetro.drawing.TSDNode tsdn, int i, global::java.util.List l1, global::java.util.List l2, long l)
		{
			com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph();
			if (tsdg == null || l1 == null && l2 == null)
			{
				return;
			}
			TSDFindChildParent tsdFindChildParent = new TSDFindChildParent(tsdn, l1, l2, l, i, true);
			tsdFindChildParent.run();
		}

		/// <summary>
		/// Fills tsdl1 with nodes and tsdl2 with edges to hide. Anything already flagged, unowned
		/// or already in a hide graph is skipped. Each item added gets its flag set, so an edge
		/// incident to two hidden nodes, or listed in l2 as well, is collected once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void getNodesAndEdges(global::java.util.List l1, global::java.util.List l2, global::java.util.List tsdl1, global::java.util.List tsdl2)
		{
			if (l1 != null)
			{
				global::java.util.Iterator nodeIterator = l1.iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode tsdn = (com.soldetro.drawing.TSDNode) nodeIterator.next();
					if (tsdn.isVisited() || tsdn.getOwnerGraph() == null || tsdn.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					tsdl1.add(tsdn);
					tsdn.setVisited(true);
					// Each node takes its in, out and disconnected edges with it, except edges
					// that are unowned or already hidden.
					com.soldetro.util.TSDList tsDList = new com.soldetro.util.TSDList();
					tsDList.addAll(tsdn.inEdges());
					tsDList.addAll(tsdn.outEdges());
					tsDList.addAll(tsdn.disconnectedEdges());
					global::java.util.Iterator incidentIterator = tsDList.iterator();
					while (incidentIterator.hasNext())
					{
						com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) incidentIterator.next();
						if (tsde.isTraversed() || !tsde.isOwned() || tsde.getOwnerGraph() == null || tsde.getOwnerGraph().isHideGraph())
						{
							continue;
						}
						tsdl2.add(tsde);
						tsde.setTraversed(true);
					}
				}
			}
			// Explicitly listed edges are added whether or not their endpoints are being hidden.
			if (l2 != null)
			{
				global::java.util.Iterator edgeIterator = l2.iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsde1 = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsde1.isTraversed() || tsde1.getOwnerGraph() == null || tsde1.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					tsdl2.add(tsde1);
					tsde1.setTraversed(true);
				}
			}
			// Intergraph edges are collected by scanning the intergraph for edges with at least
			// one endpoint flagged visited, which relies on the node loop above having run first;
			// edges already added are skipped through their traversed flag.
			if (getGraphManager().queryIntergraph() == null)
			{
				return;
			}
			global::java.util.Iterator intergraphIterator = getGraphManager().queryIntergraph().edges().iterator();
			while (intergraphIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
				if (!tsdeRef.getSourceNode().isVisited() && !tsdeRef.getTargetNode().isVisited() || tsdeRef.isTraversed())
				{
					continue;
				}
				tsdl2.add(tsdeRef);
				tsdeRef.setTraversed(true);
			}
			global::java.util.Iterator disconnectedIterator = getGraphManager().queryIntergraph().disconnectedEdges().iterator();
			while (disconnectedIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) disconnectedIterator.next();
				if (!tsdeRef1.getSourceNode().isVisited() && !tsdeRef1.getTargetNode().isVisited() || tsdeRef1.isTraversed())
				{
					continue;
				}
				tsdl2.add(tsdeRef1);
				tsdeRef1.setTraversed(true);
			}
		}

		/// <summary>
		/// Collects only nodes and edges whose owner graph is a hide graph, flagging each so
		/// duplicates are skipped; when b is true it then adds edges incident to the collected
		/// nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void getNodesAndEdgesToUnhide(global::java.util.List l1, global::java.util.List l2, global::java.util.List tsdl1, global::java.util.List tsdl2, bool b)
		{
			int bHiddenOnly = b ? 1 : 0;
			if (l1 != null)
			{
				global::java.util.Iterator nodeIterator = l1.iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode tsdn = (com.soldetro.drawing.TSDNode) nodeIterator.next();
					if (tsdn.getOwnerGraph() == null || !tsdn.getOwnerGraph().isHideGraph() || tsdn.isVisited())
					{
						continue;
					}
					tsdl1.add(tsdn);
					tsdn.setVisited(true);
				}
			}
			if (l2 != null)
			{
				global::java.util.Iterator edgeIterator = l2.iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsde.getOwnerGraph() == null || !tsde.getOwnerGraph().isHideGraph() || tsde.isTraversed())
					{
						continue;
					}
					tsdl2.add(tsde);
					tsde.setTraversed(true);
				}
			}
			// The incident-edge pass relies on every requested node already being flagged visited
			// by the loop above, since that flag marks an endpoint as being restored.
			if (bHiddenOnly != 0)
			{
				global::java.util.Iterator collectedIterator = tsdl1.iterator();
				while (collectedIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode item = (com.soldetro.drawing.TSDNode) collectedIterator.next();
					global::com.soldetro.util.TSDList tsDList = new global::com.soldetro.util.TSDList();
					tsDList.addAll(item.inEdges());
					tsDList.addAll(item.outEdges());
					tsDList.addAll(item.disconnectedEdges());
					global::java.util.Iterator incidentIterator = tsDList.iterator();
					while (incidentIterator.hasNext())
					{
						com.soldetro.drawing.TSDEdge tsde1 = (com.soldetro.drawing.TSDEdge) incidentIterator.next();
						com.soldetro.drawing.TSDNode tsdnRef = (com.soldetro.drawing.TSDNode) tsde1.getSourceNode();
						com.soldetro.drawing.TSDNode tsdnRef1 = (com.soldetro.drawing.TSDNode) tsde1.getTargetNode();
						// An edge is kept only if no endpoint is hidden and left behind, at least
						// one endpoint is being unhidden, the edge is not yet collected, and it is
						// owned. Example: unhiding node A keeps its edge to visible node B, but
						// skips its edge to hidden node C when C is not in the request.
						if (!tsdnRef.isVisited() && isHidden(tsdnRef) || !tsdnRef1.isVisited() && isHidden(tsdnRef1) || !tsdnRef.isVisited() && !tsdnRef1.isVisited() || tsde1.isTraversed() || !tsde1.isOwned())
						{
							continue;
						}
						tsdl2.add(tsde1);
						tsde1.setTraversed(true);
					}
				}
				// Hidden intergraph edges live in the intergraph's hide graph and are checked here
				// with the same endpoint rule, without the ownership test.
				if (getGraphManager().queryIntergraph() != null && hideGraph((com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph()) != null)
				{
					com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph());
					global::java.util.Iterator intergraphIterator = tsdg.edges().iterator();
					while (intergraphIterator.hasNext())
					{
						com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
						com.soldetro.drawing.TSDNode tsdnRef2 = (com.soldetro.drawing.TSDNode) tsdeRef.getSourceNode();
						com.soldetro.drawing.TSDNode tsdnRef3 = (com.soldetro.drawing.TSDNode) tsdeRef.getTargetNode();
						if (!tsdnRef2.isVisited() && isHidden(tsdnRef2) || !tsdnRef3.isVisited() && isHidden(tsdnRef3) || !tsdnRef2.isVisited() && !tsdnRef3.isVisited() || tsdeRef.isTraversed())
						{
							continue;
						}
						tsdl2.add(tsdeRef);
						tsdeRef.setTraversed(true);
					}
					global::java.util.Iterator disconnectedIterator = tsdg.disconnectedEdges().iterator();
					while (disconnectedIterator.hasNext())
					{
						com.soldetro.drawing.TSDEdge item1 = (com.soldetro.drawing.TSDEdge) disconnectedIterator.next();
						com.soldetro.drawing.TSDNode tsdnRef4 = (com.soldetro.drawing.TSDNode) item1.getSourceNode();
						com.soldetro.drawing.TSDNode tsdnRef5 = (com.soldetro.drawing.TSDNode) item1.getTargetNode();
						if (!tsdnRef4.isVisited() && isHidden(tsdnRef4) || !tsdnRef5.isVisited() && isHidden(tsdnRef5) || !tsdnRef4.isVisited() && !tsdnRef5.isVisited() || item1.isTraversed())
						{
							continue;
						}
						tsdl2.add(item1);
						item1.setTraversed(true);
					}
				}
			}
		}

		/// <summary>
		/// Runs the relative search with the node's findType(1) value, then keeps only nodes and
		/// edges whose owner graph is a hide graph, writing them to the shared results; visible
		/// relatives are dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenChildren(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			if (tsdn.getOwnerGraph() == null)
			{
				return;
			}
			com.soldetro.util.TSDList tsDList = new com.soldetro.util.TSDList();
			com.soldetro.util.TSDList tsDList1 = new com.soldetro.util.TSDList();
			CollectHiddenRelatives(tsdn, tsdn.findType(1), tsDList, tsDList1, l);
			NodeResults.clear();
			global::java.util.Iterator nodeIterator = tsDList.iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tsdn1 = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				if (tsdn1.getOwnerGraph().isHideGraph())
				{
					NodeResults.add(tsdn1);
				}
			}
			EdgeResults.clear();
			global::java.util.Iterator edgeIterator = tsDList1.iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
				if (tsde.getOwnerGraph().isHideGraph())
				{
					EdgeResults.add(tsde);
				}
			}
		}

		/// <summary>
		/// Same filtering as findHiddenChildren, but the search uses the node's findType(3) value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenNeighbors(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			if (tsdn.getOwnerGraph() == null)
			{
				return;
			}
			com.soldetro.util.TSDList tsDList = new com.soldetro.util.TSDList();
			com.soldetro.util.TSDList tsDList1 = new com.soldetro.util.TSDList();
			CollectHiddenRelatives(tsdn, tsdn.findType(3), tsDList, tsDList1, l);
			NodeResults.clear();
			global::java.util.Iterator nodeIterator = tsDList.iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tsdn1 = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				if (tsdn1.getOwnerGraph().isHideGraph())
				{
					NodeResults.add(tsdn1);
				}
			}
			EdgeResults.clear();
			global::java.util.Iterator edgeIterator = tsDList1.iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
				if (tsde.getOwnerGraph().isHideGraph())
				{
					EdgeResults.add(tsde);
				}
			}
		}

		/// <summary>
		/// Same filtering as findHiddenChildren, but the search uses the node's findType(2) value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenParents(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			if (tsdn.getOwnerGraph() == null)
			{
				return;
			}
			com.soldetro.util.TSDList tsDList = new com.soldetro.util.TSDList();
			com.soldetro.util.TSDList tsDList1 = new com.soldetro.util.TSDList();
			CollectHiddenRelatives(tsdn, tsdn.findType(2), tsDList, tsDList1, l);
			NodeResults.clear();
			global::java.util.Iterator nodeIterator = tsDList.iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tsdn1 = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				if (tsdn1.getOwnerGraph().isHideGraph())
				{
					NodeResults.add(tsdn1);
				}
			}
			EdgeResults.clear();
			global::java.util.Iterator edgeIterator = tsDList1.iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
				if (tsde.getOwnerGraph().isHideGraph())
				{
					EdgeResults.add(tsde);
				}
			}
		}

		/// <summary>
		/// Answers by running findHiddenNeighbors into the shared result lists. On a true answer
		/// the lists are cleared again; on a false answer they are already empty, because
		/// clearResultLists ran first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenNeighbors(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			int result = 0;
			clearResultLists();
			findHiddenNeighbors(tsdn, l);
			if (!NodeResults.isEmpty() || !EdgeResults.isEmpty())
			{
				result = 1;
				clearResultLists();
			}
			return result != 0;
		}

		/// <summary>
		/// Overridable wrapper around the graph's own hide graph; the incident-edge queries below
		/// go through it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.TSDGraph hideGraph(com.soldetro.drawing.TSDGraph tsdg)
		{
			return tsdg.hideGraph();
		}

		/// <summary>
		/// Runs after performHide, when the edge already belongs to a hide graph, so hideFromGraph
		/// leads back to the graph it was hidden from. The event with code 128 is fired on that
		/// graph, and only if it fires events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeHidden(com.soldetro.drawing.TSDEdge tsde)
		{
			com.soldetro.drawing.TSDGraph tsdg = ((com.soldetro.drawing.TSDGraph) tsde.getOwnerGraph()).hideFromGraph();
			if (tsdg != null && tsdg.isFiringEvents())
			{
				com.soldetro.drawing.TSDGraph tsdg1 = tsdg;
				com.soldetro.drawing.complexity.events.TSComplexityChangeEvent.RegisterEventMetadata();
				com.soldetro.util.events.TSEvent tsEvent = new com.soldetro.drawing.complexity.events.TSComplexityChangeEvent(128L, new com.soldetro.drawing.complexity.events.TSComplexityChangeEventData(tsde, null, null));
				tsdg1.fireEvent(tsEvent);
			}
		}

		/// <summary>
		/// Runs after performUnhide, when the edge is back in its regular graph, so the event with
		/// code 512 goes straight to the edge's current owner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeUnhidden(com.soldetro.drawing.TSDEdge tsde)
		{
			com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsde.getOwnerGraph();
			if (tsdg.isFiringEvents())
			{
				com.soldetro.drawing.TSDGraph tsdg1 = tsdg;
				com.soldetro.drawing.complexity.events.TSComplexityChangeEvent.RegisterEventMetadata();
				com.soldetro.util.events.TSEvent tsEvent = new com.soldetro.drawing.complexity.events.TSComplexityChangeEvent(512L, new com.soldetro.drawing.complexity.events.TSComplexityChangeEventData(tsde, null, null));
				tsdg1.fireEvent(tsEvent);
			}
		}

		/// <summary>
		/// Node counterpart of onEdgeHidden with event code 64, fired on the graph the node was
		/// hidden from.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeHidden(com.soldetro.drawing.TSDNode tsdn)
		{
			com.soldetro.drawing.TSDGraph tsdg = ((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph()).hideFromGraph();
			if (tsdg.isFiringEvents())
			{
				com.soldetro.drawing.TSDGraph tsdg1 = tsdg;
				com.soldetro.drawing.complexity.events.TSComplexityChangeEvent.RegisterEventMetadata();
				com.soldetro.util.events.TSEvent tsEvent = new com.soldetro.drawing.complexity.events.TSComplexityChangeEvent(64L, new com.soldetro.drawing.complexity.events.TSComplexityChangeEventData(tsdn, null, null));
				tsdg1.fireEvent(tsEvent);
			}
		}

		/// <summary>
		/// Node counterpart of onEdgeUnhidden with event code 256; an unowned node fires nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeUnhidden(com.soldetro.drawing.TSDNode tsdn)
		{
			com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph();
			if (tsdg != null && tsdg.isFiringEvents())
			{
				com.soldetro.drawing.TSDGraph tsdg1 = tsdg;
				com.soldetro.drawing.complexity.events.TSComplexityChangeEvent.RegisterEventMetadata();
				com.soldetro.util.events.TSEvent tsEvent = new com.soldetro.drawing.complexity.events.TSComplexityChangeEvent(256L, new com.soldetro.drawing.complexity.events.TSComplexityChangeEventData(tsdn, null, null));
				tsdg1.fireEvent(tsEvent);
			}
		}

		/// <summary>
		/// Moves each edge in l2 and then each node in l1 from its owner graph into that graph's
		/// hide graph, clearing the flags set during collection. Event firing, geometry
		/// notification and bounds updating are off for the move. The finally block restores the
		/// previous firing state and re-enables bounds through updateBounds, even if a move throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void performHide(global::java.util.List l1, global::java.util.List l2)
		{
			com.soldetro.drawing.TSDEdge tsdeRef = null;
			com.soldetro.drawing.TSDGraph prinovanRef = null;
			com.soldetro.drawing.TSDGraph prinovanRef1 = null;
			com.soldetro.graph.events.TSEventManager tseventManager = getGraphManager().getEventManager();
			// Records the prior firing state so that a caller who had already switched events off
			// keeps them off afterwards.
			int bFiringEvents = tseventManager.isFiringEvents() ? 1 : 0;
			tseventManager.setFireEvents(false);
			graphManager.setGeometryChangeNotified(false);
			graphManager.setBoundsUpdatingEnabled(false);
			try
			{
				global::java.util.Iterator edgeIterator = l2.iterator();
				while (edgeIterator.hasNext())
				{
					tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					tsdeRef.setTraversed(false);
					// The owner graph and its hide graph are cached across items, and across both
					// loops. allocateHideGraph is therefore called only when the owner changes,
					// and a run of items from one graph reuses the pair.
					if (tsdeRef.getOwnerGraph() != null && tsdeRef.getOwnerGraph() != prinovanRef)
					{
						prinovanRef = (com.soldetro.drawing.TSDGraph) tsdeRef.getOwnerGraph();
						prinovanRef1 = prinovanRef.allocateHideGraph();
					}
					else if (tsdeRef.getOwnerGraph() == null)
					{
						// An unowned item clears the cache; it is skipped, but its flag has
						// already been reset.
						prinovanRef = null;
					}
					if (prinovanRef != null)
					{
						prinovanRef.remove(tsdeRef);
						prinovanRef1.insert(tsdeRef);
					}
				}
				global::java.util.Iterator nodeIterator = l1.iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode tsdnRef = (com.soldetro.drawing.TSDNode) nodeIterator.next();
					tsdnRef.setVisited(false);
					if (tsdnRef.getOwnerGraph() != null && tsdnRef.getOwnerGraph() != prinovanRef)
					{
						prinovanRef = (com.soldetro.drawing.TSDGraph) tsdnRef.getOwnerGraph();
						prinovanRef1 = prinovanRef.allocateHideGraph();
					}
					else if (tsdnRef.getOwnerGraph() == null)
					{
						prinovanRef = null;
					}
					if (prinovanRef != null)
					{
						prinovanRef.remove(tsdnRef);
						prinovanRef1.insert(tsdnRef);
					}
				}
			}
			catch (Exception exception)
			{
				// A .NET exception is mapped to a Java exception. If mapping yields null, the
				// original is rethrown. Otherwise it is printed and swallowed, and items after the
				// failing one are not moved.
				global::java.lang.Exception exception1 = ByteCodeHelper.MapException<global::java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception1 == null)
				{
					throw;
				}
				com.soldetro.util.TSSystem.printException(exception1);
			}
			finally
			{
				tseventManager.setFireEvents(bFiringEvents != 0);
				updateBounds();
			}
		}

		/// <summary>
		/// Reverses performHide: nodes in l1 go back first, then edges in l2, each into the graph
		/// its hide graph belongs to. Items whose owner is missing or is not a hide graph are
		/// skipped after their flag is reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void performUnhide(global::java.util.List l1, global::java.util.List l2)
		{
			com.soldetro.graph.events.TSEventManager tseventManager = getGraphManager().getEventManager();
			int bFiringEvents = tseventManager.isFiringEvents() ? 1 : 0;
			tseventManager.setFireEvents(false);
			graphManager.setGeometryChangeNotified(false);
			graphManager.setBoundsUpdatingEnabled(false);
			com.soldetro.drawing.TSDGraph tsdg = null;
			com.soldetro.drawing.TSDGraph tsdg1 = null;
			global::java.util.Iterator nodeIterator = l1.iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tsdnRef = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				tsdnRef.setVisited(false);
				// Caches the current hide graph in tsdg1 and the graph it hides from in tsdg,
				// switching only when an item lives in a different hide graph.
				if (tsdnRef.getOwnerGraph() != null && tsdnRef.getOwnerGraph() != tsdg1 && tsdnRef.getOwnerGraph().isHideGraph())
				{
					tsdg1 = (com.soldetro.drawing.TSDGraph) tsdnRef.getOwnerGraph();
					tsdg = tsdg1.hideFromGraph();
				}
				else if (tsdnRef.getOwnerGraph() == null || !tsdnRef.getOwnerGraph().isHideGraph())
				{
					tsdg1 = null;
				}
				if (tsdg1 != null)
				{
					tsdg1.remove(tsdnRef);
					tsdg.insert(tsdnRef);
				}
			}
			global::java.util.Iterator edgeIterator = l2.iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsde = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
				tsde.setTraversed(false);
				if (tsde.getOwnerGraph() != null && tsde.getOwnerGraph() != tsdg1 && tsde.getOwnerGraph().isHideGraph())
				{
					tsdg1 = (com.soldetro.drawing.TSDGraph) tsde.getOwnerGraph();
					tsdg = tsdg1.hideFromGraph();
				}
				else if (tsde.getOwnerGraph() == null || !tsde.getOwnerGraph().isHideGraph())
				{
					tsdg1 = null;
				}
				if (tsdg1 == null)
				{
					continue;
				}
				// Each edge is removed from its hide graph and reinserted through the graph
				// manager with its source and target. By this point the node loop has already
				// returned the requested endpoints.
				tsdg1.remove(tsde);
				com.soldetro.drawing.TSDNode tsdn = (com.soldetro.drawing.TSDNode) tsde.getSourceNode();
				com.soldetro.drawing.TSDNode tsdn1 = (com.soldetro.drawing.TSDNode) tsde.getTargetNode();
				com.soldetro.drawing.TSDGraphManager tsdgraphManager = (com.soldetro.drawing.TSDGraphManager) tsdg.getOwnerGraphManager();
				tsdgraphManager.insert(tsde, tsdn, tsdn1);
			}
			tseventManager.setFireEvents(bFiringEvents != 0);
			updateBounds();
		}

		/// <summary>
		/// Turns geometry notification and bounds updating back on, then recomputes bounds once for
		/// the whole batch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateBounds()
		{
			graphManager.setGeometryChangeNotified(true);
			graphManager.setBoundsUpdatingEnabled(true);
			graphManager.updateBounds();
		}

		/// <summary>
		/// Ignores tsdg and forwards to the list-based hide.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual void hide(com.soldetro.drawing.TSDGraph tsdg, global::java.util.List l1, global::java.util.List l2)
		{
			hide(l1, l2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isHideGraph(com.soldetro.drawing.TSDGraph tsdg)
		{
			return tsdg.isHideGraph();
		}

		/// <summary>
		/// True when tsdg, any graph nested in it, or the intergraph has a hide graph allocated,
		/// even an empty one; the scan stops at the first hit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsHideGraphs(com.soldetro.drawing.TSDGraph tsdg)
		{
			int result = tsdg.hideGraph() != null ? 1 : 0;
			if (result == 0)
			{
				global::java.util.List graphList = new com.soldetro.util.TSDList();
				com.soldetro.drawing.complexity.TSNestingManager.buildAllNestedGraphList(tsdg, graphList, false);
				if (getGraphManager().queryIntergraph() != null)
				{
					graphList.add(getGraphManager().queryIntergraph());
				}
				global::java.util.Iterator graphIterator = graphList.iterator();
				while (graphIterator.hasNext() && result == 0)
				{
					com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) graphIterator.next();
					result = tsdgRef.hideGraph() != null ? 1 : 0;
				}
			}
			return result != 0;
		}

		/// <summary>
		/// Ignores tsdg and forwards to the list-based unhide with the same flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual void unhide(com.soldetro.drawing.TSDGraph tsdg, global::java.util.List l1, global::java.util.List l2, bool b)
		{
			int bHiddenOnly = b ? 1 : 0;
			unhide(l1, l2, bHiddenOnly != 0);
		}

		/// <summary>
		/// Restores what tsdg has hidden. It returns at once if tsdg is itself a hide graph or its
		/// hide graph is missing or empty. Otherwise it unhides the hidden nodes and disconnected
		/// edges with b true, so edges incident to those nodes come back with them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unhideAll(com.soldetro.drawing.TSDGraph tsdg)
		{
			if (tsdg.isHideGraph() || tsdg.hideGraph() == null)
			{
				return;
			}
			if (tsdg.hideGraph().numberOfNodes() == 0 && tsdg.hideGraph().numberOfEdges() == 0 && tsdg.hideGraph().numberOfDisconnectedEdges() == 0)
			{
				return;
			}
			unhide(tsdg.hideGraph().nodes(), tsdg.hideGraph().disconnectedEdges(), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.TSDGraph hideFromGraph(com.soldetro.drawing.TSDGraph tsdg)
		{
			return tsdg.hideFromGraph();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHideGraph(com.soldetro.drawing.TSDGraph tsdg, bool b)
		{
			int b1 = b ? 1 : 0;
			tsdg.setHideGraph(b1 != 0);
		}

		/// <summary>
		/// Unhides one edge of tsdn together with its far endpoint when that endpoint is hidden,
		/// then returns the edge only if it is still in a hide graph afterwards, otherwise null. A
		/// null edge, an edge not incident to tsdn, or an unowned tsdn gives null and changes
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.TSDEdge unhideIncidentEdge(com.soldetro.drawing.TSDNode tsdn, com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			com.soldetro.drawing.TSDEdge tsdeRef = null;
			if (tsde != null && tsdn.getOwnerGraph() != null && (tsde.getSourceNode() == tsdn || tsde.getTargetNode() == tsdn))
			{
				com.soldetro.drawing.TSDNode tsdnRef;
				// For a self-loop the source test matches, so the far endpoint is tsdn itself.
				if (tsde != null && tsde.getSourceNode() == tsdn)
				{
					tsdnRef = (com.soldetro.drawing.TSDNode) tsde.getTargetNode();
				}
				else
				{
					tsdnRef = (com.soldetro.drawing.TSDNode) tsde.getSourceNode();
				}
				com.soldetro.util.TSDList tsDList = new com.soldetro.util.TSDList();
				com.soldetro.util.TSDList tsDList1 = new com.soldetro.util.TSDList();
				if (tsdnRef != null && tsdnRef.getOwnerGraph().isHideGraph())
				{
					tsDList.add(tsdnRef);
				}
				if (tsde != null && tsde.getOwnerGraph().isHideGraph())
				{
					tsDList1.add(tsde);
				}
				// b is false, so no further incident edges are restored along with these.
				unhide(tsDList, tsDList1, false);
				if (tsde.getOwnerGraph().isHideGraph())
				{
					tsdeRef = tsde;
				}
			}
			return tsdeRef;
		}

		/// <summary>
		/// Fills EdgeResults with hidden disconnected edges touching tsdn. It looks first in the
		/// hide graph of tsdn's owner graph, then in the intergraph's hide graph, where an edge
		/// must also pass isEdgeViewable. Only the disconnected-edge lists are scanned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenIncidentEdgeList(com.soldetro.drawing.TSDNode tsdn)
		{
			EdgeResults.clear();
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getSourceNode() != tsdn && tsdeRef.getTargetNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					EdgeResults.add(tsdeRef);
				}
			}
			if (getGraphManager().queryIntergraph() == null)
			{
				return;
			}
			com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
			tsdg = hideGraph(tsdgRef);
			if (tsdg == null)
			{
				return;
			}
			global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
			while (intergraphIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
				if (tsdeRef1.getSourceNode() != tsdn && tsdeRef1.getTargetNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
				{
					continue;
				}
				EdgeResults.add(tsdeRef1);
			}
		}

		/// <summary>
		/// Same as findHiddenIncidentEdgeList, but keeps only edges whose target is tsdn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenIncidentIncomingEdgeList(com.soldetro.drawing.TSDNode tsdn)
		{
			EdgeResults.clear();
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getTargetNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					EdgeResults.add(tsdeRef);
				}
			}
			if (getGraphManager().queryIntergraph() == null)
			{
				return;
			}
			com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
			tsdg = hideGraph(tsdgRef);
			if (tsdg == null)
			{
				return;
			}
			global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
			while (intergraphIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
				if (tsdeRef1.getTargetNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
				{
					continue;
				}
				EdgeResults.add(tsdeRef1);
			}
		}

		/// <summary>
		/// Same as findHiddenIncidentEdgeList, but keeps only edges whose source is tsdn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenIncidentOutgoingEdgeList(com.soldetro.drawing.TSDNode tsdn)
		{
			EdgeResults.clear();
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getSourceNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					EdgeResults.add(tsdeRef);
				}
			}
			if (getGraphManager().queryIntergraph() == null)
			{
				return;
			}
			com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
			tsdg = hideGraph(tsdgRef);
			if (tsdg == null)
			{
				return;
			}
			global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
			while (intergraphIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
				if (tsdeRef1.getSourceNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
				{
					continue;
				}
				EdgeResults.add(tsdeRef1);
			}
		}

		/// <summary>
		/// Boolean form of findHiddenIncidentEdgeList; it stops at the first match and leaves the
		/// result lists untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenIncidentEdges(com.soldetro.drawing.TSDNode tsdn)
		{
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getSourceNode() != tsdn && tsdeRef.getTargetNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					return true;
				}
			}
			if (getGraphManager().queryIntergraph() != null)
			{
				com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
				tsdg = hideGraph(tsdgRef);
				if (tsdg == null)
				{
					// With an intergraph but no intergraph hide graph, the owner-graph scan above
					// has already found nothing, so the answer is false.
					return false;
				}
				global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
				while (intergraphIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
					if (tsdeRef1.getSourceNode() != tsdn && tsdeRef1.getTargetNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
					{
						continue;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Boolean form of findHiddenIncidentOutgoingEdgeList, stopping at the first hidden edge
		/// whose source is tsdn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenIncidentOutgoingEdges(com.soldetro.drawing.TSDNode tsdn)
		{
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getSourceNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					return true;
				}
			}
			if (getGraphManager().queryIntergraph() != null)
			{
				com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
				tsdg = hideGraph(tsdgRef);
				if (tsdg == null)
				{
					return false;
				}
				global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
				while (intergraphIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
					if (tsdeRef1.getSourceNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
					{
						continue;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Boolean form of findHiddenIncidentIncomingEdgeList, stopping at the first hidden edge
		/// whose target is tsdn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenIncidentIncomingEdges(com.soldetro.drawing.TSDNode tsdn)
		{
			com.soldetro.drawing.TSDGraph tsdg = hideGraph((com.soldetro.drawing.TSDGraph) tsdn.getOwnerGraph());
			if (tsdg != null)
			{
				global::java.util.Iterator edgeIterator = tsdg.disconnectedEdges().iterator();
				while (edgeIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
					if (tsdeRef.getTargetNode() != tsdn || !tsdeRef.getOwnerGraph().isHideGraph())
					{
						continue;
					}
					return true;
				}
			}
			if (getGraphManager().queryIntergraph() != null)
			{
				com.soldetro.drawing.TSDGraph tsdgRef = (com.soldetro.drawing.TSDGraph) getGraphManager().queryIntergraph();
				tsdg = hideGraph(tsdgRef);
				if (tsdg == null)
				{
					return false;
				}
				global::java.util.Iterator intergraphIterator = tsdg.disconnectedEdges().iterator();
				while (intergraphIterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge tsdeRef1 = (com.soldetro.drawing.TSDEdge) intergraphIterator.next();
					if (tsdeRef1.getTargetNode() != tsdn || !tsdeRef1.getOwnerGraph().isHideGraph() || !isEdgeViewable(tsdeRef1))
					{
						continue;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears the results, lets the node's findChildren fill NodeResults and EdgeResults with i
		/// passed through, then hides only the found nodes; hide collects their incident edges
		/// itself. On return the results hold what hide moved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void hideChildren(com.soldetro.drawing.TSDNode tsdn, int i)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			clearResultLists();
			tsdn.findChildren(NodeResults, EdgeResults, i, true);
			hide(NodeResults, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unhideChildren(com.soldetro.drawing.TSDNode tsdn, int i)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			// The int i widens to the long that findHiddenChildren takes; unhiding with b true
			// also brings back incident edges whose other end is visible.
			findHiddenChildren(tsdn, i);
			unhide(NodeResults, null, true);
		}

		/// <summary>
		/// Parent counterpart of hideChildren, filling the results through the node's findParents
		/// before hiding the found nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void hideParents(com.soldetro.drawing.TSDNode tsdn, int i)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			tsdn.findParents(NodeResults, EdgeResults, i, true);
			hide(NodeResults, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unhideParents(com.soldetro.drawing.TSDNode tsdn, int i)
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.HIDING);
			// Restores the hidden parents found for i, together with incident edges whose other
			// end is visible.
			findHiddenParents(tsdn, i);
			unhide(NodeResults, null, true);
		}

		/// <summary>
		/// Walks the graph manager's graph set cell by cell, then the intergraph, returning true at
		/// the first hide graph holding any node, edge or disconnected edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenObjects()
		{
			for (com.soldetro.util.TSDListCell tsdListCell = (com.soldetro.util.TSDListCell) graphManager.getGraphSet().firstCell(); tsdListCell != null; tsdListCell = tsdListCell.getNext())
			{
				com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) tsdListCell.getObject();
				com.soldetro.drawing.TSDGraph tsdg1 = tsdg.hideGraph();
				if (tsdg1 != null && (tsdg1.numberOfNodes() != 0 || tsdg1.numberOfEdges() != 0 || tsdg1.numberOfDisconnectedEdges() != 0))
				{
					return true;
				}
			}
			if (graphManager.queryIntergraph() != null)
			{
				com.soldetro.drawing.TSDGraph tsdg2 = ((com.soldetro.drawing.TSDGraph) graphManager.queryIntergraph()).hideGraph();
				if (tsdg2 != null && (tsdg2.numberOfNodes() != 0 || tsdg2.numberOfEdges() != 0 || tsdg2.numberOfDisconnectedEdges() != 0))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Like hasHiddenObjects, but a graph only counts if it is viewable itself. The intergraph
		/// is checked only for hidden edges, and at least one of them must have both endpoints
		/// viewable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenViewableObjects()
		{
			bool bViewableOnly = false;
			global::java.util.Iterator graphIterator = graphManager.graphs(bViewableOnly).iterator();
			while (graphIterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph tsdg = (com.soldetro.drawing.TSDGraph) graphIterator.next();
				if (tsdg.hideGraph() == null || tsdg.hideGraph().numberOfNodes() == 0 && tsdg.hideGraph().numberOfEdges() == 0 && tsdg.hideGraph().numberOfDisconnectedEdges() == 0 || !tsdg.isViewable())
				{
					continue;
				}
				return true;
			}
			if (graphManager.queryIntergraph() != null)
			{
				com.soldetro.drawing.TSDGraph tsdg1 = (com.soldetro.drawing.TSDGraph) graphManager.queryIntergraph();
				if (tsdg1.hideGraph() != null && (tsdg1.hideGraph().numberOfEdges() != 0 || tsdg1.hideGraph().numberOfDisconnectedEdges() != 0))
				{
					com.soldetro.util.TSDList tsDList1 = new com.soldetro.util.TSDList();
					tsDList1.addAll(tsdg1.hideGraph().edges());
					tsDList1.addAll(tsdg1.hideGraph().disconnectedEdges());
					global::java.util.Iterator edgeIterator = tsDList1.iterator();
					while (edgeIterator.hasNext())
					{
						com.soldetro.drawing.TSDEdge tsdeRef = (com.soldetro.drawing.TSDEdge) edgeIterator.next();
						if (!tsdeRef.getSourceNode().isViewable() || !tsdeRef.getTargetNode().isViewable())
						{
							continue;
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Passes -2 down to the relative search. On a true answer only NodeResults is emptied, so
		/// EdgeResults still holds the hidden edges that were found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenChildren(com.soldetro.drawing.TSDNode tsdn)
		{
			clearResultLists();
			findHiddenChildren(tsdn, -2L);
			if (!NodeResults.isEmpty() || !EdgeResults.isEmpty())
			{
				NodeResults.clear();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Parent counterpart of hasHiddenChildren with the same -2 value; on a true answer only
		/// NodeResults is emptied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenParents(com.soldetro.drawing.TSDNode tsdn)
		{
			int result = 0;
			clearResultLists();
			findHiddenParents(tsdn, -2L);
			if (!NodeResults.isEmpty() || !EdgeResults.isEmpty())
			{
				result = 1;
				NodeResults.clear();
			}
			return result != 0;
		}

		/// <summary>
		/// Forwards with the same -2 value used by the other parameterless checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasHiddenNeighbors(com.soldetro.drawing.TSDNode tsdn)
		{
			return hasHiddenNeighbors(tsdn, -2L);
		}

		/// <summary>
		/// Unlike findHiddenChildren, writes the search output straight into the shared results
		/// without filtering, so visible and hidden children both appear.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenAndUnhiddenChildren(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			if (tsdn.getOwnerGraph() != null)
			{
				clearResultLists();
				CollectHiddenRelatives(tsdn, tsdn.findType(1), NodeResults, EdgeResults, l);
			}
		}

		/// <summary>
		/// Parent counterpart of findHiddenAndUnhiddenChildren, using findType(2) and likewise
		/// unfiltered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findHiddenAndUnhiddenParents(com.soldetro.drawing.TSDNode tsdn, long l)
		{
			if (tsdn.getOwnerGraph() != null)
			{
				clearResultLists();
				CollectHiddenRelatives(tsdn, tsdn.findType(2), NodeResults, EdgeResults, l);
			}
		}

		/// <summary>
		/// Deserialization constructor, hidden from the Java side, which only forwards to the base.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected TSHidingManager(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
