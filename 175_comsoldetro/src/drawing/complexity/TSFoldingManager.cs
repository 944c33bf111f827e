/*
 * Moves a chosen set of nodes from one graph into the child graph of a folder node (folding), and
 * moves a folder node's child graph contents back into the folder node's own graph (unfolding).
 * The public fold checks that all nodes share one owner graph and that the target graph is empty,
 * replaces the NodeResults and EdgeResults lists, and hands over to the private fold. The private
 * fold marks the nodes, sorts the edges, temporarily unhides hidden objects, removes the edges,
 * moves the nodes, reinserts the edges, fires one event per object and hides again. unfold
 * repositions the child graph, then moves its nodes and edges out, leaving them in the result
 * lists. foldChildren, foldParents and foldNeighbors gather nodes into NodeResults and pass that
 * list to fold.
 */
using System;
using System.Runtime.Serialization;
using java.util;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity.events;
using com.soldetro.drawing.geometry;
using com.soldetro.graph.events;
using com.soldetro.licensing;
using com.soldetro.util;
namespace com.soldetro.drawing.complexity
{
	/// <summary> Folding manager implements all of the folding functionality.  It folds and unfolds nodes and
	/// assigns them to sibling or child graphs where the original nodes used to be. This manager works
	/// sibling or child graph standalone, as long as you specify a sibling graph handle.
	///
	/// <p>
	/// <center><img src="doc-files/TSFoldingManager-1.gif"> </center> </p>
	///
	/// </summary>
	[Serializable]
	public class TSFoldingManager : TSComplexityManager
	{
		/// <summary>
		/// Event kinds passed in TSComplexityChangeEvent for each node or edge that is moved; each
		/// value is a separate bit.
		/// </summary>
		private const long NODE_FOLDED = 4L;
		private const long EDGE_FOLDED = 8L;
		private const long NODE_UNFOLDED = 16L;
		private const long EDGE_UNFOLDED = 32L;
		/// <summary>
		/// Set in reset from the graph manager; fold and unfold use it to unhide objects before
		/// moving them and to hide them again afterwards, so reset must run before either is used.
		/// </summary>
		protected internal TSHidingManager hidingManager;
		/// <summary> Instantiates the folding manager for the given graph manager.
		///
		/// </summary>
		/// <param name="tsdgm">           graph manager that contains the graph to work on
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSFoldingManager(TSDGraphManager tsdgm) : base(tsdgm)
		{
			// The base constructor has already received tsdgm when this check runs.
			if (tsdgm == null)
			{
				String s = "Cannot create nesting manager, graph manager is null";
				throw new java.lang.NullPointerException(s);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static TSFoldingManager getManager(TSDGraphManager tsdgm)
		{
			return tsdgm.getFoldingManager();
		}
		/// <summary>
		/// Stops scanning at the first folder node; an empty graph gives false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasFolderNodes(TSDGraph tsdg)
		{
			bool flag = false;
			Iterator iterator = tsdg.nodes().iterator();
			while (iterator.hasNext() && !flag)
			{
				flag = isFolderNode((TSDNode) iterator.next());
			}
			return flag;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void fold(TSDGraph tsdg1, TSDNode tsdn, List l, bool b)
		{
			// When true, the hidden nodes and edges unhidden for the move are hidden again at the
			// end.
			var flag = b;
			// tsdlist holds edges with exactly one marked end, tsdlist1 the hidden nodes being
			// folded, and tsdlist2 hidden edges with both ends marked.
			TSDList tsdlist = new TSDList();
			TSDList tsdlist1 = new TSDList();
			TSDList tsdlist2 = new TSDList();
			// The public fold has already made sure this child graph exists and is empty.
			TSDGraph tsdg2 = (TSDGraph)tsdn.getChildGraph();
			TSDGraphManager tsdgm = (TSDGraphManager)tsdg1.getOwner();
			Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				TSDNode tsdn1 = (TSDNode) iterator.next();
				// The mark makes a node that appears twice in l count once, and the edge loops
				// below use it to tell folded ends from others.
				if (!tsdn1.isMarked())
				{
					// Nodes owned by any other graph are ignored; a node may sit in the graph
					// itself or in its hide graph.
					if (tsdn1.getOwner() == tsdg1 || tsdn1.getOwner() == tsdg1.hideGraph())
					{
						NodeResults.add(tsdn1);
						tsdn1.setMarked(true);
						if (TSHidingManager.isHidden(tsdn1))
						{
							tsdlist1.add(tsdn1);
						}
					}
				}
			}
			iterator = tsdg1.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge tsdedge = (TSDEdge) iterator.next();
				// Both ends folded: the edge moves along with them; one end folded: it crosses
				// from the folded set to the rest.
				if (tsdedge.getTargetNode().isMarked() && tsdedge.getSourceNode().isMarked())
				{
					EdgeResults.add(tsdedge);
				}
				else
					if (tsdedge.getTargetNode().isMarked() || tsdedge.getSourceNode().isMarked())
					{
						tsdlist.add(tsdedge);
					}
			}
			// A disconnected edge is taken if either end is folded.
			iterator = tsdg1.disconnectedEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge tsdedge1 = (TSDEdge) iterator.next();
				if (tsdedge1.getTargetNode().isMarked() || tsdedge1.getSourceNode().isMarked())
				{
					EdgeResults.add(tsdedge1);
				}
			}
			// Fills the hiding manager's result edge list that is read on the next line.
			hidingManager.getHiddenObjects(tsdg1);
			TSDList tsdlist3 = (TSDList) hidingManager.getResultEdgeList();
			TSVector tsvector = new TSVector();
			iterator = tsdlist3.iterator();
			while (iterator.hasNext())
			{
				TSDEdge tsdedge2 = (TSDEdge) iterator.next();
				if (tsdedge2.getTargetNode().isMarked() && tsdedge2.getSourceNode().isMarked())
				{
					tsdlist2.add(tsdedge2);
				}
				else
					if (tsdedge2.getTargetNode().isMarked() || tsdedge2.getSourceNode().isMarked())
					{
						// A crossing edge from the hidden set is kept only if the edge or one of
						// its ends is hidden.
						if (TSHidingManager.isHidden(tsdedge2) || TSHidingManager.isHidden((TSDNode) tsdedge2.getTargetNode()) || TSHidingManager.isHidden((TSDNode) tsdedge2.getSourceNode()))
						{
							tsvector.add(tsdedge2);
						}
					}
			}
			EdgeResults.addAll(tsdlist2);
			tsdlist.addAll(tsvector);
			// Unhiding is needed only if the graph has a hide graph; tsdlist1 and tsdlist2 are
			// unhidden together, the crossing edges in tsvector on their own.
			if (tsdg1.hideGraph() != null)
			{
				hidingManager.unhide(tsdlist1, tsdlist2, false);
				hidingManager.unhide(null, tsvector, false);
			}
			// EdgeResults now holds, in order, inner edges, disconnected edges, hidden inner
			// edges, crossing edges and hidden crossing edges.
			EdgeResults.addAll(tsdlist);
			iterator = EdgeResults.iterator();
			TSEventManager tseventmanager = getGraphManager().getEventManager();
			var wasFiringEvents = tseventmanager.isFiringEvents();
			tseventmanager.setFireEvents(false);
			graphManager.setBoundsUpdatingEnabled(false);
			graphManager.setGeometryChangeNotified(false);
			// Every edge is removed before any node moves, so no edge refers to a node while its
			// owner changes.
			while (iterator.hasNext())
			{
				TSDEdge tsdedge3 = (TSDEdge) iterator.next();
				tsdgm.remove((TSDEdge) tsdedge3);
			}
			iterator = NodeResults.iterator();
			while (iterator.hasNext())
			{
				// Events are switched off again each pass because the end of the previous pass
				// turned them back on to fire its event.
				tseventmanager.setFireEvents(false);
				TSDNode tsdn2 = (TSDNode) iterator.next();
				// An expanded node is collapsed for the move and expanded again in its new graph.
				var wasExpanded = TSNestingManager.isExpanded(tsdn2);
				if (wasExpanded)
				{
					TSNestingManager.collapse(tsdn2);
				}
				tsdg1.remove((TSDNode) tsdn2);
				tsdg2.insert((TSDNode) tsdn2);
				if (wasExpanded)
				{
					TSNestingManager.expand(tsdn2);
				}
				tseventmanager.setFireEvents(wasFiringEvents);
				TSEventManager tseventmanager1 = tsdgm.getEventManager();
				tseventmanager1.fireEvent(new TSComplexityChangeEvent(NODE_FOLDED, new TSComplexityChangeEventData((Object) tsdn2, null, null)));
				// Clearing the mark leaves no marked nodes behind for a later fold.
				tsdn2.setMarked(false);
			}
			iterator = EdgeResults.iterator();
			while (iterator.hasNext())
			{
				tseventmanager.setFireEvents(false);
				TSDEdge tsdedge4 = (TSDEdge) iterator.next();
				// Each edge is reinserted between its ends as they now stand, so an edge with one
				// end in the child graph and one outside is joined across the two graphs.
				tsdgm.insert((TSDEdge) tsdedge4, (TSDNode) tsdedge4.getSourceNode(), (TSDNode) tsdedge4.getTargetNode());
				tseventmanager.setFireEvents(wasFiringEvents);
				TSEventManager tseventmanager2 = tsdgm.getEventManager();
				tseventmanager2.fireEvent(new TSComplexityChangeEvent(EDGE_FOLDED, new TSComplexityChangeEventData((Object) tsdedge4, null, null)));
			}
			graphManager.setGeometryChangeNotified(true);
			graphManager.setBoundsUpdatingEnabled(true);
			graphManager.updateBounds();
			// Hides again the same lists that were unhidden above.
			if (flag)
			{
				hidingManager.hide(tsdlist1, tsdlist2);
				hidingManager.hide(null, tsvector);
			}
		}

		/// <summary> Folds the nodes in the specified list into the specified tsdn node. The list
		/// of complexity level nodes contains some or all of the nodes to be folded. The folded
		/// nodes are assigned to the specified sibling/child graph, which must be empty.
		///
		/// </summary>
		/// <param name="tsdn">    folder node
		/// </param>
		/// <param name="tsdg">    sibling/child graph
		/// </param>
		/// <param name="l">       nodes to be folded
		/// </param>
		/// <param name="b">       whether to hide the complexity nodes and the hidden inter-graph edges
		/// </param>
		/// <returns> whether the call has succeeded
		/// 
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool fold(TSDNode tsdn, TSDGraph tsdg, List l, bool b)
		{
			var flag = b;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
			graphManager.setBoundsUpdatingEnabled(false);
			TSDGraph tsdg1 = null;
			// With a null or empty list tsdg1 stays null, so the check at the inner condition
			// fails and the call returns false without moving anything.
			if (l != null && l.size() != 0)
			{
				Iterator iterator = l.iterator();
				tsdg1 = (TSDGraph) ((TSDNode) iterator.next()).getOwnerGraph();
				var sameGraph = true;
				if (tsdg1 == null)
				{
					sameGraph = false;
				} else if (tsdg1.isHideGraph())
				{
					// Owner graphs that are hide graphs are mapped to the graph they hide from, so
					// visible and hidden nodes of one graph count as the same graph.
					tsdg1 = tsdg1.hideFromGraph();
				}
				while (sameGraph && iterator.hasNext())
				{
					TSDNode tsdn1 = (TSDNode) iterator.next();
					TSDGraph tsdg2 = (TSDGraph) tsdn1.getOwnerGraph();
					if (tsdg2.isHideGraph())
					{
						tsdg2 = tsdg2.hideFromGraph();
					}
					if (tsdg2 != tsdg1)
					{
						sameGraph = false;
					}
				}
				if (!sameGraph)
				{
					// Bounds updating was disabled at the start, so it is enabled again before
					// this early exit.
					graphManager.setBoundsUpdatingEnabled(true);
					return false;
				}
			}
			// Bounds updating stays disabled from the start and is enabled again on every path
			// that reaches the end. The early return above enables it again before returning.
			var folded = 0;
			// The folder node must belong to the same graph as the nodes being folded.
			if (tsdn != null && tsdn.getOwner() == tsdg1)
			{
				// The folder node must have no child graph yet, or already have tsdg as its child
				// graph.
				if (tsdn.getChildGraph() == tsdg || tsdn.getChildGraph() == null)
				{
					if (tsdg != null && tsdg.numberOfNodes() == 0 && tsdg.numberOfEdges() == 0 && tsdg1 != null && tsdg1.getOwnerGraphManager() != null && !tsdg1.isHideGraph() && !tsdg1.isIntergraph())
					{
						TSDList tsdlist = new TSDList();
						TSDList tsdlist1 = new TSDList();
						if (!tsdn.hasChildGraph())
						{
							tsdn.setChildGraph(tsdg);
						}
						// Fresh lists are assigned before the private fold fills them; when l was
						// the old NodeResults, as in foldChildren, the loop still reads the
						// caller's list.
						NodeResults = tsdlist;
						EdgeResults = tsdlist1;
						fold(tsdg1, tsdn, l, flag);
						folded = 1;
						tsdn.setFolderNode(true);
						tsdg.updateBounds();
						tsdg1.updateBounds();
						TSConstRect tsconstrecttsdg = tsdg.getLocalBounds();
						TSRect tsrect1 = new TSRect(tsconstrecttsdg);
						// The folder node is moved to the center of the child graph's bounds only
						// when nodes were moved; with an empty child graph it keeps its place.
						if (tsdg.nodes().size() != 0)
						{
							tsdn.setLocalCenter(tsrect1.getCenter());
						}
					}
				}
			}
			graphManager.setBoundsUpdatingEnabled(true);
			graphManager.updateBounds();
			// True only when all the checks above passed and the fold ran.
			return folded != 0;
		}
		/// <summary> returns whether the given node is a folder/complexity node </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isFolderNode(TSDNode tsdn)
		{
			return tsdn.isFolderNode();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool unfold(TSDNode tsdn, bool b)
		{
			var flag = b;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
			TSDGraph tsdg = (TSDGraph) tsdn.getOwner();
			TSDList tsdlist = new TSDList();
			TSDList tsdlist1 = new TSDList();
			var unfolded = 0;
			if (isFolderNode(tsdn))
			{
				// A folder node that sits in a hide graph is first unhidden, and the recursive
				// call does the unfolding.
				if (tsdg != null && tsdg.isHideGraph())
				{
					TSDList tsdlist2 = new TSDList();
					tsdlist2.add(tsdn);
					hidingManager.unhide(tsdlist2, null, true);
					unfold(tsdn, flag);
				}
				else
				{
					tsdlist.clear();
					tsdlist1.clear();
					TSDGraph tsdg1 = (TSDGraph) tsdn.getChildGraph();
					// Restored on the child graph's manager once unfolding ends; stays true unless
					// the expanded branch reads it.
					var wasBoundsUpdating = true;
					if (tsdg1 != null)
					{
						TSPoint tspoint = new TSPoint(tsdg1.getLocalCenter());
						TSExpTransform tsexptransform;
						// An expanded node keeps its child graph's own transform; otherwise the
						// offset centers the contents on the folder node, e.g. node center
						// (100,50) and bounds center (10,10) give offset (90,40), so (10,10) maps
						// to (100,50).
						if (TSNestingManager.isExpanded(tsdn))
						{
							tsexptransform = new TSExpTransform();
							tsexptransform.copy(tsdg1.getTransform());
							wasBoundsUpdating = tsdg1.isBoundsUpdatingEnabled();
							((TSDGraphManager) tsdg1.getOwnerGraphManager()).setBoundsUpdatingEnabled(false);
						}
						else
						{
							tsexptransform = new TSExpTransform();
							TSConstRect tsconstrect = tsdg1.getLocalBounds();
							TSRect tsrect = new TSRect(tsdn.getLocalBounds());
							tsexptransform.setOffsetX(tsrect.getCenterX() - tsconstrect.getCenterX());
							tsexptransform.setOffsetY(tsrect.getCenterY() - tsconstrect.getCenterY());
						}
						tsexptransform.transformPoint(tspoint, tspoint);
						TSEventManager tseventmanager = getGraphManager().getEventManager();
						var wasFiringEvents = tseventmanager.isFiringEvents();
						graphManager.setGeometryChangeNotified(false);
						graphManager.setBoundsUpdatingEnabled(false);
						tsdg1.setLocalCenter(tspoint);
						/*
						* If the graph to unfold overlaps hidden objects, we need to transform the hidden object
						* to the new local center.
						*/
						if (tsdg1.hideGraph() != null)
						{
							// Hidden objects are shifted by the same transform so they stay in
							// place next to the visible contents.
							if (tsdg1.hideGraph().numberOfNodes() != 0 || tsdg1.hideGraph().numberOfEdges() != 0 || tsdg1.numberOfDisconnectedEdges() != 0)
							{
								tspoint = new TSPoint(tsdg1.hideGraph().getLocalCenter());
								tsexptransform.transformPoint(tspoint, tspoint);
								tsdg1.hideGraph().setLocalCenter(tspoint);
							}
						}

						TSDList tsdlist3 = new TSDList();
						TSDList tsdlist4 = new TSDList();
						// All hidden content of the child graph is unhidden before moving;
						// tsdlist3 and tsdlist4 are kept so the same objects can be hidden again.
						TSDGraph tsdg2 = tsdg1.hideGraph();
						if (tsdg2 != null)
						{
							tsdlist3.addAll(tsdg2.nodes());
							tsdlist4.addAll(tsdg2.edges());
							tsdlist4.addAll(tsdg2.disconnectedEdges());
							hidingManager.unhide(tsdlist3, tsdlist4, false);
						}

						tsdlist1.addAll(tsdg1.nodes());
						tsdlist.addAll(tsdg1.edges());
						tsdlist.addAll(tsdg1.disconnectedEdges());
						TSDGraphManager tsdgm = (TSDGraphManager) tsdg.getOwner();
						// Inter-graph edges touching a child graph node move too; those with a
						// hidden end are also queued to be hidden again.
						List list = tsdgm.intergraphEdges();
						Iterator iterator = list.iterator();
						while (iterator.hasNext())
						{
							TSDEdge tsdedge = (TSDEdge) iterator.next();
							TSDNode tsdnode = (TSDNode) tsdedge.getSourceNode();
							TSDNode tsdnode1 = (TSDNode) tsdedge.getTargetNode();
							if (tsdnode.getOwner() == tsdg1 || tsdnode1.getOwner() == tsdg1)
							{
								if (TSHidingManager.isHidden(tsdnode) || TSHidingManager.isHidden(tsdnode1))
								{
									tsdlist4.add(tsdedge);
								}
								tsdlist.add(tsdedge);
							}
						}
						Iterator iterator1 = tsdlist.iterator();
						// Edges are removed with events off, before any node leaves the child
						// graph.
						tseventmanager.setFireEvents(false);
						while (iterator1.hasNext())
						{
							TSDEdge tsdedge1 = (TSDEdge) iterator1.next();
							tsdgm.remove((TSDEdge) tsdedge1);
						}
						tseventmanager.setFireEvents(wasFiringEvents);
						iterator1 = tsdlist1.iterator();
						while (iterator1.hasNext())
						{
							TSDNode tsdnode2 = (TSDNode) iterator1.next();
								var wasExpanded = TSNestingManager.isExpanded(tsdnode2);
							tseventmanager.setFireEvents(false);
							if (wasExpanded)
							{
								TSNestingManager.collapse(tsdnode2);
							}
							tsdg1.remove((TSDNode) tsdnode2);
							tsdg.insert((TSDNode) tsdnode2);
							if (wasExpanded)
							{
								TSNestingManager.expand(tsdnode2);
							}
							tseventmanager.setFireEvents(wasFiringEvents);
							TSEventManager tseventmanager1 = tsdgm.getEventManager();
							tseventmanager1.fireEvent(new TSComplexityChangeEvent(NODE_UNFOLDED, new TSComplexityChangeEventData((Object) tsdnode2, null, null)));
						}
						iterator1 = tsdlist.iterator();
						while (iterator1.hasNext())
						{
							TSDEdge tsdedge2 = (TSDEdge) iterator1.next();
							tseventmanager.setFireEvents(false);
							// An edge whose ends are not both owned is not reinserted and is
							// dropped from tsdlist, so it is left out of EdgeResults.
							if (tsdedge2.getSourceNode() != null && tsdedge2.getSourceNode().isOwned() && tsdedge2.getTargetNode() != null && tsdedge2.getTargetNode().isOwned())
							{
								tsdgm.insert((TSDEdge) tsdedge2, (TSDNode) tsdedge2.getSourceNode(), (TSDNode) tsdedge2.getTargetNode());
							}
							else
							{
								iterator1.remove();
							}
							tseventmanager.setFireEvents(wasFiringEvents);
							TSEventManager tseventmanager2 = tsdgm.getEventManager();
							tseventmanager2.fireEvent(new TSComplexityChangeEvent(EDGE_UNFOLDED, new TSComplexityChangeEventData((Object) tsdedge2, null, null)));
						}
						if (flag)
						{
							hidingManager.hide(tsdlist3, tsdlist4);
						}
						tseventmanager.setFireEvents(wasFiringEvents);
						graphManager.setGeometryChangeNotified(true);
						graphManager.setBoundsUpdatingEnabled(true);
						graphManager.updateBounds();
					}
					((TSDGraphManager) tsdg1.getOwnerGraphManager()).setBoundsUpdatingEnabled(wasBoundsUpdating);
				}
				unfolded = 1;
			}
			// After unfolding, NodeResults and EdgeResults hold the moved nodes and edges; for a
			// node that is not a folder node both lists are empty.
			NodeResults = tsdlist1;
			EdgeResults = tsdlist;
			// True for any folder node, including one that was first unhidden.
			return unfolded != 0;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void reset()
		{
			// The hiding manager is fetched again each time the base state is reset.
			base.reset();
			hidingManager = TSHidingManager.getManager(graphManager);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool unfold(TSDNode tsdn)
		{
			// Hides the unhidden objects again by default.
			return unfold(tsdn, true);
		}
		/// <summary>
		/// Clears both result lists, lets the node collect its children with depth argument i into
		/// them and, if b is true, adds the node itself; the folded nodes are always hidden again
		/// afterwards. Returns false when the node has no owner graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool foldChildren(TSDNode tsdn1, TSDGraph tsdg, TSDNode tsdn2, int i, bool b)
		{
			var flag = b;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
			NodeResults.clear();
			EdgeResults.clear();
			TSDGraph tsdg1 = (TSDGraph) tsdn2.getOwner();
			if (tsdg1 != null)
			{
				tsdn2.findChildren(NodeResults, EdgeResults, i);
				if (flag)
				{
					NodeResults.add(tsdn2);
				}
				return fold(tsdn1, tsdg, NodeResults, true);
			}
			return false;
		}
		/// <summary>
		/// Same as foldChildren, but gathers the node's parents.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool foldParents(TSDNode tsdn1, TSDGraph tsdg, TSDNode tsdn2, int i, bool b)
		{
			var flag = b;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
			NodeResults.clear();
			EdgeResults.clear();
			TSDGraph tsdg1 = (TSDGraph) tsdn2.getOwner();
			if (tsdg1 != null)
			{
				tsdn2.findParents(NodeResults, EdgeResults, i);
				if (flag)
				{
					NodeResults.add(tsdn2);
				}
				return fold(tsdn1, tsdg, NodeResults, true);
			}
			return false;
		}
		/// <summary>
		/// Same as foldChildren, but gathers the node's neighbors.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool foldNeighbors(TSDNode tsdn1, TSDGraph tsdg, TSDNode tsdn2, int i, bool b)
		{
			var flag = b;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
			NodeResults.clear();
			EdgeResults.clear();
			TSDGraph tsdg1 = (TSDGraph) tsdn2.getOwner();
			if (tsdg1 != null)
			{
				tsdn2.findNeighbors(NodeResults, EdgeResults, i);
				if (flag)
				{
					NodeResults.add(tsdn2);
				}
				return fold(tsdn1, tsdg, NodeResults, true);
			}
			return false;
		}
		/// <summary>
		/// Used when the manager is restored from serialized data; all state is handled by the base
		/// class.
		/// </summary>
		protected TSFoldingManager(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
