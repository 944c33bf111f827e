/*
 * Keeps the geometry of one graph in a nested drawing: its local bounds rectangle, the frame
 * margins around it, and the transform that maps its coordinates into the graph it is nested in.
 * Node, edge, move and resize hooks grow or shrink the bounds incrementally by testing which sides
 * of the bounds the changed rectangle touches. When that is not enough they fall back to a scan
 * over nodes, own edges and the intergraph edges whose common graph is this one, and any change
 * that moves the bounds is passed to the parent node through the nesting manager. Coordinate
 * helpers walk the chain of nesting graphs to convert points, rectangles, sizes and single values
 * between local and anchor-graph space, and hit tests and area queries convert their input into
 * local space before testing. A graph may be linked to a hide graph; the shared
 * hideOrHideFromGraph field together with bit 1 of stateFlags tells which side of that link a
 * graph is on.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;
namespace com.soldetro.drawing
{

	[IKVM.Attributes.SourceFile(null)]
	[ImplementsAttribute(new string[] { "com.soldetro.drawing.TSGeometricObject" })]
	[Serializable()]
	public class TSDGraph : PrinoVan, TSGeometricObject, global::com.soldetro.graph.TSAbstractGraphObject
	{
		// The counters for connector labels, edge labels, node labels and connectors are kept in
		// step by AddNodeCounts, RemoveNodeCounts and the edge connect and disconnect hooks.
		// numberOfLabels, numberOfObjects and the label builders read them instead of walking the
		// graph, so the build methods can size lists or return early from these values alone.
		internal int connectorLabelCount;
		internal int edgeLabelCount;
		// Maps this graph's local coordinates outward into its nesting graph. The
		// expanded-transform walks apply it once per nesting level. updateTransform copies new
		// values into this same object rather than assigning a new one, while copy() replaces it
		// with a clone of the source's transform.
		internal global::com.soldetro.drawing.geometry.TSExpTransform transform;
		// When true, updateMargins resets the tailor's current margins to its original margins
		// before each incremental bounds update; the constructor starts it as true.
		private bool updateOriginalMargins;
		private bool aspectRatioCall;
		// Supplies the frame margins used by addFrameMargin and updateMargins and the nested view
		// spacings used by GetNestedViewBounds; InitializeMembers creates a fresh one for this
		// graph.
		internal PrinoVanTailor tailor;
		// Bounds of the content in this graph's own coordinates, with y growing upward: the
		// Recalculate methods take top as a maximum and bottom as a minimum. setLocalBounds copies
		// new geometry into this object instead of replacing it, so the field keeps pointing at
		// the same rectangle.
		internal global::com.soldetro.drawing.geometry.TSRect localBounds;
		// Holds either end of the hide link: in a normal graph it points at that graph's hide
		// graph, in a hide graph it points back at the graph it hides from. hideGraph and
		// hideFromGraph choose the meaning from bit 1 of stateFlags, and LinkHideGraph and
		// transfer keep both ends pointing at each other.
		public TSDGraph hideOrHideFromGraph;
		// Set when bounds work was deferred; getLocalBounds runs a full recompute first whenever
		// areBoundsStale reports true.
		internal bool boundsStale;
		internal int nodeLabelCount;
		internal int connectorCount;
		// Gates the bounds shrinking done by the node and edge remove overrides; duplicateTopology
		// turns it off while copying and restores it afterwards.
		internal bool geometryChangeNotified;
		// Bit 1 marks a hide graph, bit 2 viewability and bit 4 being under the anchor graph. Each
		// setter sets or clears only its own bit, so the three states are independent.
		internal int stateFlags;
		// Filter bits shared by buildNodes and buildEdges: 16 and 32 keep viewable or non-viewable
		// objects, 64 and 128 reachable or unreachable ones.
		internal const int ViewableOnlyFlag = 16;
		internal const int NotViewableOnlyFlag = 32;
		internal const int ReachableOnlyFlag = 64;
		internal const int UnreachableOnlyFlag = 128;
		// Selectors for what an object's bounds include. Their sum 7 is the value passed to
		// getLocalBounds(7), getLocalRight(7) and the merge calls in this class, so every bounds
		// calculation here counts bends, labels and connectors.
		public const int WITH_BENDS = 1;
		public const int WITH_LABELS = 2;
		public const int WITH_CONNECTORS = 4;
		public const int WITH_EVERYTHING = 7;
		internal const int BendsFlag = 1;
		internal const int LabelsFlag = 2;
		internal const int ConnectorsFlag = 4;
		private const long serialVersionUID = 1L;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}
		// Reads the center of localBounds directly, without the stale check that getLocalBounds
		// performs, so it can report a center from bounds that have not been recomputed yet.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstPoint getLocalCenter()
		{
			return this.localBounds.getCenter();
		}
		// Recomputes the bounds from scratch through calculateGraphBounds. When the result equals
		// the current geometry, setLocalBounds would not run, so the stale flag is cleared
		// explicitly; in both branches the flag ends cleared. The parent node is notified even
		// when nothing changed, which lets a nesting parent refit after a forced refresh.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateBounds()
		{
			global::com.soldetro.drawing.geometry.TSConstRect bounds = this.calculateGraphBounds();
			if (!this.localBounds.equalGeometry(bounds))
			{
				this.setLocalBounds(bounds);
			}
			else
			{
				this.setBoundsStale(false);
			}
			this.notifyParentOnBoundsUpdate();
		}
		public virtual PrinoVanTailor getTailor()
		{
			return this.tailor;
		}
		// Converts a local x value into anchor-graph space. With no anchor graph, or when this
		// graph is the anchor, the value comes back unchanged; otherwise the two-argument overload
		// applies each nesting level's transform on the way out. expandedTransformY below mirrors
		// this for y.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double expandedTransformX(double d)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			double result;
			if (anchorGraph != null && anchorGraph != this)
			{
				result = this.expandedTransformX(anchorGraph, d);
			}
			else
			{
				result = d;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double expandedTransformY(double d)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			double result;
			if (anchorGraph != null && anchorGraph != this)
			{
				result = this.expandedTransformY(anchorGraph, d);
			}
			else
			{
				result = d;
			}
			return result;
		}
		// Returns a new rectangle built from getLocalBounds, so stale bounds are refreshed first
		// and the result never aliases localBounds. Outside the anchor graph the copy is then
		// mapped into anchor space.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect getBounds()
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect.Initialize();
				TSRect rect = new TSRect(this.getLocalBounds());
				this.expandedTransformRect(rect);
				return rect;
			}
			TSRect.Initialize();
			return new TSRect(this.getLocalBounds());
		}
		// Frame bounds are the local bounds grown by the tailor margins. Outside the anchor graph
		// the frame rectangle is copied and mapped into anchor space; inside it the rectangle from
		// getLocalFrameBounds is returned as built. Both read localBounds without the stale
		// refresh that getBounds performs.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect getFrameBounds()
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			global::com.soldetro.drawing.geometry.TSConstRect result;
			if (anchorGraph != null && anchorGraph != this)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect(this.getLocalFrameBounds());
				this.expandedTransformRect(anchorGraph, rect);
				result = rect;
			}
			else
			{
				result = this.getLocalFrameBounds();
			}
			return result;
		}
		// Returns true only when an anchor graph exists, differs from this graph, and the walk up
		// the nesting chain reaches it. When this graph is the anchor the point is left untouched
		// and false is returned, even though no conversion was needed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformPoint(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return (anchorGraph != this && anchorGraph != null && this.expandedTransformPoint(anchorGraph, tsp)) ? true : false;
		}
		// Unlike the forward version, this runs when this graph is the anchor as well; the
		// two-argument overload then returns true without touching the point.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformPoint(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return (anchorGraph != null && this.inverseExpandedTransformPoint(anchorGraph, tsp)) ? true : false;
		}
		// A hide graph is owned by the graph it hides (allocateHideGraph sets that graph as
		// owner), so its manager is looked up through that graph's owner rather than through its
		// own owner.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::com.soldetro.graph.PrinoVanManager getOwnerGraphManager()
		{
			if (this.isHideGraph())
			{
				return (global::com.soldetro.graph.PrinoVanManager)this.hideFromGraph().getOwner();
			}
			return (global::com.soldetro.graph.PrinoVanManager)base.getOwner();
		}
		// The edge must come from the graph manager; this class's own newEdge overrides throw.
		// Both ends are set before insert, because insert(TSEdge) recomputes clipping points and
		// then hands the edge to the base insert.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSEdge addEdge(TSNode tsn1, TSNode tsn2)
		{
			TSEdge edge = ((TSDGraphManager)this.getOwnerGraphManager()).newEdge();
			edge.setSourceNode(tsn1);
			edge.setTargetNode(tsn2);
			this.insert(edge);
			return edge;
		}
		// Inserts the node and then brings the surrounding state in line with it. For an expanded
		// node, each graph nested inside its child graph takes this graph's viewability and
		// under-anchor flags, except when this is a hide graph. When the manager allows bounds
		// updates, each reachable intergraph edge at the node grows the bounds of its common
		// graph. This graph's bounds then grow by the node's full bounds, and an expanded node's
		// child graph is given the transform fitted by the nesting manager.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void insert(TSNode tsn)
		{
			base.insert(tsn);
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (((TSDNode)tsn).isExpanded() && !this.isHideGraph())
			{
				List nestedGraphs = TSNestingManager.getNestedGraphsWithin((TSDGraph)tsn.getChildGraph());
				Iterator enumerator = nestedGraphs.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDGraph nestedGraph = (TSDGraph)enumerator.next();
					nestedGraph.setViewability(this.isViewable());
					nestedGraph.setUnderAnchorGraph(this.isUnderAnchorGraph());
				}
			}
			if (graphManager != null && graphManager.isBoundsUpdatingEnabled())
			{
				// Intergraph edges touching the node are collected first, so each common graph can
				// absorb its edge's rectangle; edges whose common graph cannot be found are
				// skipped.
				List intergraphEdges = tsn.buildIncidentIntergraphEdgeList(true, true, true, false, true);
				Iterator enumerator2 = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)enumerator2.next();
					if (edge.isReachable())
					{
						TSDGraph commonGraph = graphManager.GetEdgeCommonGraph(edge);
						if (commonGraph != null)
						{
							commonGraph.updateGraphBoundsOnInsert(edge.getLocalBounds(7));
						}
					}
				}
			}
			// updateGraphBoundsOnInsert does nothing while a file is being read and only marks
			// bounds stale when bounds updating is off, so this call is safe during bulk loads.
			this.updateGraphBoundsOnInsert(((TSDNode)tsn).getLocalBounds(7));
			if (((TSDNode)tsn).isExpanded())
			{
				// The fitted transform is applied through updateTransform, which does nothing when
				// it equals the child graph's current transform.
				global::com.soldetro.drawing.geometry.TSExpTransform childTransform = TSNestingManager.fitToNestedGraph((TSDNode)tsn);
				TSDGraph childGraph = (TSDGraph)tsn.getChildGraph();
				childGraph.updateTransform(childTransform);
			}
		}
		// Common graphs of the node's reachable intergraph edges are collected before the base
		// removal runs, and only when bounds updating is on. After the removal each collected
		// graph that still allows bounds updates is recomputed in full. A graph shared by several
		// such edges is stored once per edge and recomputed that many times.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void remove(TSNode tsn)
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			TSVector commonGraphs = null;
			if (graphManager.isBoundsUpdatingEnabled())
			{
				commonGraphs = new TSVector();
				List intergraphEdges = tsn.buildIncidentIntergraphEdgeList(true, true, true, false, true);
				Iterator enumerator = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)enumerator.next();
					if (edge.isReachable())
					{
						TSDGraph commonGraph = graphManager.GetEdgeCommonGraph(edge);
						if (commonGraph != null)
						{
							((List)commonGraphs).add(commonGraph);
						}
					}
				}
			}
			// The child graph and every graph nested below it are marked non-viewable and not
			// under the anchor graph, since the node that opens them is leaving this graph.
			if (((TSDNode)tsn).hasChildGraph())
			{
				TSDLList childGraphs = new TSDLList();
				((TSDNode)tsn).getChildGraph().buildAllChildGraphList((List)childGraphs);
				((TSDList)childGraphs).add(((TSDNode)tsn).getChildGraph());
				Iterator enumerator2 = ((TSDList)childGraphs).iterator();
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					TSDGraph childGraph = (TSDGraph)enumerator2.next();
					childGraph.setViewability(false);
					childGraph.setUnderAnchorGraph(false);
				}
			}
			base.remove(tsn);
			// The node's rectangle is taken out of the bounds only when geometry change
			// notification is on; otherwise the bounds keep the node's old extent until a later
			// update.
			if (this.isGeometryChangeNotified())
			{
				this.updateGraphBoundsOnRemove(((TSDNode)tsn).getLocalBounds(7));
			}
			if (commonGraphs != null)
			{
				Iterator enumerator3 = ((List)commonGraphs).iterator();
				while (true)
				{
					if (!enumerator3.hasNext())
					{
						break;
					}
					TSDGraph collectedGraph = (TSDGraph)enumerator3.next();
					if (collectedGraph.isBoundsUpdatingEnabled())
					{
						collectedGraph.updateBounds(true);
					}
				}
			}
		}
		public virtual void setGeometryChangeNotified(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			this.geometryChangeNotified = (num != 0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildEdgeLabels()
		{
			return this.buildEdgeLabels(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildNodeLabels()
		{
			return this.buildNodeLabels(0);
		}
		// Sums the three label counters; no labels are walked.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int numberOfLabels()
		{
			return this.numberOfNodeLabels() + this.numberOfEdgeLabels() + this.numberOfConnectorLabels();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildConnectorLabels()
		{
			return this.buildConnectorLabels(0);
		}
		// Bounds updating is switched off on the manager while the base class empties the graph,
		// so no per-object bounds work runs, and afterwards it is set to true whatever it was
		// before. InitializeGraphObject(true) skips the base initialization and only rebuilds the
		// tailor, the local bounds, the transform and the hide link, leaving the bounds marked
		// stale.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void emptyTopology()
		{
			((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(false);
			base.emptyTopology();
			((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(true);
			this.InitializeGraphObject(true);
		}
		// Maps only the bottom value through the expanded y transform; getLeft, getRight and
		// getTop do the same for their edges.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getBottom()
		{
			return this.expandedTransformY(this.getLocalBottom());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLeft()
		{
			return this.expandedTransformX(this.getLocalLeft());
		}
		// Refreshes stale bounds first and then returns a new constant copy, so callers cannot
		// change localBounds through the result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect getLocalBounds()
		{
			if (this.areBoundsStale())
			{
				this.updateBounds();
			}
			TSConstRect.RunStaticInit();
			return new TSConstRect((TSConstRect)this.localBounds);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstSize getLocalSize()
		{
			return this.localBounds.getSize();
		}
		// A hide graph has no parent of its own here; it reports the parent of the graph it hides
		// from.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PrinoVanMember getParent()
		{
			if (this.isHideGraph())
			{
				return this.hideFromGraph().getParent();
			}
			return base.getParent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getRight()
		{
			return this.expandedTransformX(this.getLocalRight());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getTop()
		{
			return this.expandedTransformY(this.getLocalTop());
		}
		// Clipping points are recomputed before the base insert runs.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void insert(TSEdge tse)
		{
			((TSDEdge)tse).recomputeClippingPoints();
			base.insert(tse);
		}
		// Reads bit 4 of stateFlags, the bit set and cleared by setUnderAnchorGraph.
		public override bool isUnderAnchorGraph()
		{
			return ((this.stateFlags & 4) != 0) ? true : false;
		}
		// The edge's transform graph is read before base.remove runs. That graph's bounds shrink
		// only for a reachable intergraph edge, when the graph exists and is not a hide graph, and
		// when this graph has geometry change notification on; other edges leave every graph's
		// bounds alone.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void remove(TSEdge tse)
		{
			TSDGraph transformGraph = (TSDGraph)tse.getTransformGraph();
			base.remove(tse);
			if (tse.isIntergraphEdge() && ((TSDEdge)tse).isReachable() && transformGraph != null && !transformGraph.isHideGraph() && this.isGeometryChangeNotified())
			{
				transformGraph.updateGraphBoundsOnRemove(((TSDEdge)tse).getLocalBounds(7));
			}
		}
		// Moves all content by the difference between the requested and the current local center.
		// Example: moving a center of (10, 20) to (15, 20) shifts every node center and bend by
		// (5, 0). Nodes move through setLocalCenter, bends through assignCenter, covering this
		// graph's edges, the reachable intergraph edges whose common graph is this one, and this
		// graph's disconnected edges. Labels are refreshed after all shifts, and the bounds are
		// then recomputed in full.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalCenter(double d1, double d2)
		{
			// The shift is measured from localBounds as it stands, without refreshing stale bounds
			// first.
			double shiftX = (double)(d1 - this.getLocalCenterX());
			double shiftY = (double)(d2 - this.getLocalCenterY());
			Iterator enumerator = this.nodes().iterator();
			TSDNode node;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				node = (TSDNode)enumerator.next();
				node.setLocalCenter(node.getLocalCenterX() + shiftX, node.getLocalCenterY() + shiftY);
			}
			enumerator = this.edges().iterator();
			TSDEdge edge;
			Iterator innerEnumerator;
			TSPNode bend;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				innerEnumerator = edge.bendIterator();
				while (true)
				{
					if (!innerEnumerator.hasNext())
					{
						break;
					}
					bend = (TSPNode)innerEnumerator.next();
					bend.assignCenter(bend.getLocalCenterX() + shiftX, bend.getLocalCenterY() + shiftY);
				}
			}
			PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
			List intergraphEdges = null;
			// Intergraph edges are handled only when the manager has an intergraph; the list is
			// kept in intergraphEdges so the label pass further down can reuse it without asking
			// the manager again.
			if (ownerGraphManager.queryIntergraph() != null)
			{
				intergraphEdges = ownerGraphManager.intergraphEdges();
				if (intergraphEdges.size() > 0)
				{
					enumerator = intergraphEdges.iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						edge = (TSDEdge)enumerator.next();
						if (edge.isReachable())
						{
							TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(edge);
							if (commonGraph == this)
							{
								innerEnumerator = edge.bendIterator();
								while (true)
								{
									if (!innerEnumerator.hasNext())
									{
										break;
									}
									bend = (TSPNode)innerEnumerator.next();
									bend.assignCenter(bend.getLocalCenterX() + shiftX, bend.getLocalCenterY() + shiftY);
								}
							}
						}
					}
				}
			}
			enumerator = this.disconnectedEdges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				innerEnumerator = edge.bendIterator();
				while (true)
				{
					if (!innerEnumerator.hasNext())
					{
						break;
					}
					bend = (TSPNode)innerEnumerator.next();
					bend.assignCenter(bend.getLocalCenterX() + shiftX, bend.getLocalCenterY() + shiftY);
				}
			}
			// Label bounds are refreshed only after every node and bend has moved, over the same
			// three edge groups in the same order, and then for each node's labels and each of its
			// connectors' labels.
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				edge.ltUpdateBoundsOfLabels();
			}
			if (intergraphEdges != null && intergraphEdges.size() > 0)
			{
				enumerator = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					edge = (TSDEdge)enumerator.next();
					if (edge.isReachable())
					{
						TSDGraph labelCommonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(edge);
						if (labelCommonGraph == this)
						{
							edge.ltUpdateBoundsOfLabels();
						}
					}
				}
			}
			enumerator = this.disconnectedEdges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				edge.ltUpdateBoundsOfLabels();
			}
			enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode labeledNode = (TSDNode)enumerator.next();
				labeledNode.ltUpdateBoundsOfLabels();
				innerEnumerator = labeledNode.connectors().iterator();
				while (true)
				{
					if (!innerEnumerator.hasNext())
					{
						break;
					}
					TSConnector connector = (TSConnector)innerEnumerator.next();
					connector.ltUpdateBoundsOfLabels();
				}
			}
			// calculateGraphBounds keeps the previous center when the graph has no nodes, so an
			// empty bounds rectangle is centered on the target here first and that center survives
			// the final recompute.
			if (this.localBounds != null && this.localBounds.isEmpty())
			{
				this.localBounds.setCenter((double)d1, (double)d2);
			}
			this.updateBounds(true);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalCenter(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			this.setLocalCenter(tscp.getX(), tscp.getY());
		}
		public virtual void setUpdateOriginalMargins(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			this.updateOriginalMargins = (num != 0);
		}
		// Passing true marks the bounds stale before the full recompute; updateBounds() clears the
		// flag again in both of its branches, so afterwards the flag is false either way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateBounds(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if (num != 0)
			{
				this.setBoundsStale(true);
			}
			this.updateBounds();
		}
		// Returns an empty list without walking any node when the connector label counter is zero
		// or less. Otherwise i filters nodes exactly as in buildNodes, and the labels of each
		// connector of each kept node are appended in node order, then connector order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildConnectorLabels(int i)
		{
			if (this.numberOfConnectorLabels() <= 0)
			{
				return new TSArrayList(0);
			}
			List nodes = this.buildNodes(i);
			List labels = new TSDLList();
			Iterator enumerator = nodes.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				Iterator connectorEnumerator = node.connectors().iterator();
				while (true)
				{
					if (!connectorEnumerator.hasNext())
					{
						break;
					}
					TSConnector connector = (TSConnector)connectorEnumerator.next();
					labels.addAll((Collection)connector.labels());
				}
			}
			return labels;
		}
		// Returns an empty list early when the edge label counter is zero or less, and otherwise
		// uses the counter as the initial capacity. Edges are filtered by i as in buildEdges;
		// array-backed lists are read by index and others by iterator, which gives the same order
		// either way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildEdgeLabels(int i)
		{
			if (this.numberOfEdgeLabels() <= 0)
			{
				return new TSArrayList(0);
			}
			List edges = this.buildEdges(i);
			TSArrayList labels = new TSArrayList(this.numberOfEdgeLabels());
			if (edges is RandomAccess)
			{
				int size = edges.size();
				int index = 0;
				while (index < size)
				{
					((List)labels).addAll((Collection)((TSDEdge)edges.get(index)).labels());
					index++;
				}
			}
			else
			{
				Iterator enumerator = edges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					((List)labels).addAll((Collection)((TSDEdge)enumerator.next()).labels());
				}
			}
			return labels;
		}
		// Has no early exit, unlike the edge and connector label builders; a zero node label
		// counter just sizes the list at zero. Nodes are filtered by i as in buildNodes and their
		// labels appended in node order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildNodeLabels(int i)
		{
			List nodes = this.buildNodes(i);
			TSArrayList labels = new TSArrayList(this.numberOfNodeLabels());
			if (nodes is RandomAccess)
			{
				int size = nodes.size();
				int index = 0;
				while (index < size)
				{
					((List)labels).addAll((Collection)((TSDNode)nodes.get(index)).labels());
					index++;
				}
			}
			else
			{
				Iterator enumerator = nodes.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					((List)labels).addAll((Collection)((TSDNode)enumerator.next()).labels());
				}
			}
			return labels;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getHeight()
		{
			return this.getLocalHeight();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getWidth()
		{
			return this.getLocalWidth();
		}
		// Reads bit 2 of stateFlags, the bit set and cleared by setViewability.
		public override bool isViewable()
		{
			return ((this.stateFlags & 2) != 0) ? true : false;
		}
		// Does nothing when tset equals the current transform. When the manager keeps parent node
		// centers on move, the old values are cloned, the new values copied in and a drawing
		// change event fired with the old transform and a clone of tset. Otherwise the values are
		// copied in without any event. In both cases the transform field keeps the same object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateTransform(global::com.soldetro.drawing.geometry.TSExpTransform tset)
		{
			if (!tset.equals(this.transform))
			{
				if (this.getOwnerGraphManager() != null && ((TSDGraphManager)this.getOwnerGraphManager()).isMaintainParentNodeCenterOnMove())
				{
					// The caller's event-firing setting is saved and firing is forced on for this
					// one event; the finally block switches it off again only if it was off
					// before, even when fireEvent throws.
					bool wasFiringEvents = this.isFiringEvents();
					try
					{
						global::com.soldetro.drawing.geometry.TSExpTransform tSExpTransform = (global::com.soldetro.drawing.geometry.TSExpTransform)this.transform.clone();
						this.transform.copy(tset);
						if (!wasFiringEvents)
						{
							this.setFireEvents(true);
						}
						global::com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
						global::com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
						this.fireEvent(new global::com.soldetro.drawing.events.TSDrawingChangeEvent(134217728L, new global::com.soldetro.drawing.events.TSDrawingChangeEventData(this, tSExpTransform, tset.clone())));
					}
					finally
					{
						if (!wasFiringEvents)
						{
							this.setFireEvents(false);
						}
					}
				}
				else
				{
					this.transform.copy(tset);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalHeight()
		{
			return this.localBounds.getHeight();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalWidth()
		{
			return this.localBounds.getWidth();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getCenterX()
		{
			return this.expandedTransformX(this.getLocalCenterX());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getCenterY()
		{
			return this.expandedTransformY(this.getLocalCenterY());
		}
		// Builds a new transform object and loads it through copy, so callers get an object
		// separate from the field returned by getTransform.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSExpTransform getClonedTransform()
		{
			global::com.soldetro.drawing.geometry.TSExpTransform clone = new global::com.soldetro.drawing.geometry.TSExpTransform();
			clone.copy(this.getTransform());
			return clone;
		}
		// Copies the local center into a new point and maps it through the expanded transform;
		// when this graph is the anchor the local center is returned unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstPoint getCenter()
		{
			TSPoint.RunStaticInit();
			TSPoint center = new TSPoint(this.getLocalCenter());
			this.expandedTransformPoint(center);
			return center;
		}
		public virtual void setBoundsStale(bool b)
		{
			if (this.boundsStale != b)
			{
				this.boundsStale = b;
			}
		}
		// Takes a center in anchor-graph space: the point is mapped back into local coordinates
		// and setLocalCenter then shifts the content by the local difference. The overload below
		// does the same from a point object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(double d1, double d2)
		{
			TSPoint center = new TSPoint(d1, d2);
			this.inverseExpandedTransformPoint(center);
			this.setLocalCenter(center.getX(), center.getY());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			this.setLocalCenter((TSConstPoint)point);
		}
		// The flag bits work in opposing pairs: 4 keeps meta edges and 8 non-meta edges, 16 and 32
		// viewable or not, 64 and 128 reachable or not, 4096 and 8192 under the anchor graph or
		// not. An edge is kept only when it passes every set bit, so setting both bits of a pair
		// keeps nothing. Example: i = 4 | 16 = 20 keeps only viewable meta edges.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List buildEdges(int i)
		{
			List edges = base.buildEdges(i);
			// Zero or negative flags return the base edges unfiltered; positive flags keep only
			// edges matching every selected bit.
			if (i <= 0)
			{
				return edges;
			}
			TSDLList result = new TSDLList();
			Iterator enumerator = edges.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				if ((((i & 4) != 0) && edge.isMetaEdge()) || (i & 4) == 0)
				{
					if ((((i & 8) != 0) && !edge.isMetaEdge()) || (i & 8) == 0)
					{
						if ((((i & 16) != 0) && edge.isViewable()) || (i & 16) == 0)
						{
							if ((((i & 32) != 0) && !edge.isViewable()) || (i & 32) == 0)
							{
								if ((((i & 64) != 0) && edge.isReachable()) || (i & 64) == 0)
								{
									if ((((i & 128) != 0) && !edge.isReachable()) || (i & 128) == 0)
									{
										if ((((i & 4096) != 0) && edge.isUnderAnchorGraph()) || (i & 4096) == 0)
										{
											if ((((i & 8192) != 0) && !edge.isUnderAnchorGraph()) || (i & 8192) == 0)
											{
												((List)result).add(edge);
												continue;
											}
										}
									}
								}
							}
						}
					}
				}
				if (i == -1)
				{
					((List)result).add(edge);
				}
			}
			return result;
		}
		// Uses the same pairing as buildEdges, adding 256 and 512 for expanded or not expanded
		// nodes and 1024 and 2048 for nodes the nesting manager reports collapsed or not. Example:
		// i = 256 | 64 = 320 keeps only expanded reachable nodes. The result is always a new list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildNodes(int i)
		{
			List nodes = this.nodes();
			// Zero or negative flags return a copy of the node nodes, so the caller may modify it.
			if (i <= 0)
			{
				return new TSArrayList((Collection)nodes);
			}
			TSDLList result = new TSDLList();
			Iterator enumerator = nodes.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				if ((((i & 256) != 0) && node.isExpanded()) || (i & 256) == 0)
				{
					if ((((i & 512) != 0) && !node.isExpanded()) || (i & 512) == 0)
					{
						if ((((i & 1024) != 0) && TSNestingManager.isCollapsed(node)) || (i & 1024) == 0)
						{
							if ((((i & 2048) != 0) && !TSNestingManager.isCollapsed(node)) || (i & 2048) == 0)
							{
								if ((((i & 16) != 0) && node.isViewable()) || (i & 16) == 0)
								{
									if ((((i & 32) != 0) && !node.isViewable()) || (i & 32) == 0)
									{
										if ((((i & 64) != 0) && node.isReachable()) || (i & 64) == 0)
										{
											if ((((i & 128) != 0) && !node.isReachable()) || (i & 128) == 0)
											{
												if ((((i & 4096) != 0) && node.isUnderAnchorGraph()) || (i & 4096) == 0)
												{
													if ((((i & 8192) != 0) && !node.isUnderAnchorGraph()) || (i & 8192) == 0)
													{
														((List)result).add(node);
														continue;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				if (i == -1)
				{
					((List)result).add(node);
				}
			}
			return result;
		}
		// Clearing masks with -5, which keeps every bit except 4. Example: stateFlags 7 becomes 3,
		// leaving the hide and viewable bits as they were.
		public virtual void setUnderAnchorGraph(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if (num != 0)
			{
				this.stateFlags |= 4;
			}
			else
			{
				this.stateFlags &= -5;
			}
		}
		// Clearing masks with -3, which keeps every bit except 2. Example: stateFlags 7 becomes 5.
		public virtual void setViewability(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if (num != 0)
			{
				this.stateFlags |= 2;
			}
			else
			{
				this.stateFlags &= -3;
			}
		}
		// Maps the rectangle in place into anchor space; it is left unchanged and false returned
		// when there is no anchor or this graph is the anchor.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformRect(global::com.soldetro.drawing.geometry.TSRect tsr)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return (anchorGraph != null && anchorGraph != this && this.expandedTransformRect(anchorGraph, tsr)) ? true : false;
		}
		// Passes the anchor graph even when it is null; the two-argument overload then returns
		// false without touching the rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformRect(global::com.soldetro.drawing.geometry.TSRect tsr)
		{
			return this.inverseExpandedTransformRect(this.getAnchorGraph(), tsr);
		}
		// False when the graph has no manager, because getAnchorGraph then returns null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isAnchorGraph()
		{
			return (this == this.getAnchorGraph()) ? true : false;
		}
		// True when this graph's coordinates differ from anchor space, that is, an anchor exists
		// and is another graph; the callers use it to skip copying and mapping when nothing would
		// change.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isExpandedTransformRequired()
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return (anchorGraph != null && anchorGraph != this) ? true : false;
		}
		public virtual bool isGeometryChangeNotified()
		{
			return this.geometryChangeNotified;
		}
		// Adjusts the bounds after an object moves from rectangle tscr1 to tscr2. Nothing happens
		// without a manager or while a file is being read. Margins are refreshed first; then, with
		// bounds updating on, the side flags of the old rectangle choose how much must be
		// recalculated, and with it off the bounds are only marked stale.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateGraphBoundsOnMove(global::com.soldetro.drawing.geometry.TSConstRect tscr1, global::com.soldetro.drawing.geometry.TSConstRect tscr2)
		{
			if (this.getOwnerGraphManager() != null && !((TSDGraphManager)this.getOwnerGraphManager()).isFileReadingInProgress())
			{
				this.updateMargins();
				if (this.isBoundsUpdatingEnabled())
				{
					int sideFlags = this.ComputeBoundsSideFlags(tscr1);
					TSRect rect;
					bool merged;
					// The old rectangle touched no side, so removing it cannot shrink the bounds;
					// merging the new rectangle is enough, and the parent is told only when the
					// merge reports a change.
					if (sideFlags == 0)
					{
						TSRect.Initialize();
						rect = new TSRect((TSConstRect)this.localBounds);
						merged = rect.merge(tscr2);
						this.setLocalBounds(rect);
						if (merged)
						{
							this.notifyParentOnBoundsUpdate();
						}
					}
					else if ((sideFlags & 15) == 3)
					{
						// Three sides were touched: those three sides are refitted to the content,
						// and then the new rectangle is merged in.
						this.FitBoundsToContents(sideFlags);
						TSRect.Initialize();
						rect = new TSRect((TSConstRect)this.localBounds);
						merged = rect.merge(tscr2);
						this.setLocalBounds(rect);
						if (merged)
						{
							this.notifyParentOnBoundsUpdate();
						}
					}
					else if ((sideFlags & 15) == 4)
					{
						// All four sides were touched. With at most one node the bounds are
						// recomputed in full; otherwise all four sides are refitted and the new
						// rectangle merged.
						if (this.numberOfNodes() <= 1)
						{
							this.updateBounds();
						}
						else
						{
							this.FitBoundsToContents(sideFlags);
							TSRect.Initialize();
							rect = new TSRect((TSConstRect)this.localBounds);
							merged = rect.merge(tscr2);
							this.setLocalBounds(rect);
							if (merged)
							{
								this.notifyParentOnBoundsUpdate();
							}
						}
					}
					else
					{
						// One or two sides were touched. If on any touched side the rectangle
						// moved inward (left or bottom increased, right or top decreased), that
						// side may no longer reach the content's extent and is refitted. Example:
						// the old left was 0 on the bounds' left side and the new left is 5, so
						// outwardOnly drops to 0. A purely outward move only merges.
						int outwardOnly = 1;
						if ((sideFlags & 128) != 0 && tscr1.getLeft() < tscr2.getLeft())
						{
							outwardOnly = 0;
						}
						if ((sideFlags & 32) != 0 && tscr1.getRight() > tscr2.getRight())
						{
							outwardOnly = 0;
						}
						if ((sideFlags & 64) != 0 && tscr1.getBottom() < tscr2.getBottom())
						{
							outwardOnly = 0;
						}
						if ((sideFlags & 16) != 0 && tscr1.getTop() > tscr2.getTop())
						{
							outwardOnly = 0;
						}
						if (outwardOnly != 0)
						{
							TSRect.Initialize();
							rect = new TSRect((TSConstRect)this.localBounds);
							merged = rect.merge(tscr2);
							this.setLocalBounds(rect);
							if (merged)
							{
								this.notifyParentOnBoundsUpdate();
							}
						}
						else
						{
							this.FitBoundsToContents(sideFlags);
							TSRect.Initialize();
							rect = new TSRect((TSConstRect)this.localBounds);
							merged = rect.merge(tscr2);
							this.setLocalBounds(rect);
							if (merged)
							{
								this.notifyParentOnBoundsUpdate();
							}
						}
					}
					// Both branches leave the bounds current, so the stale flag is cleared here.
					this.setBoundsStale(false);
				}
				else
				{
					this.setBoundsStale(true);
				}
			}
		}
		// Adjusts the bounds after an object is resized from tscr1 to tscr2. Nothing happens
		// without a manager or while a file is being read; with bounds updating off the bounds are
		// only marked stale.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateGraphBoundsOnResize(global::com.soldetro.drawing.geometry.TSConstRect tscr1, global::com.soldetro.drawing.geometry.TSConstRect tscr2)
		{
			if (this.getOwnerGraphManager() != null && !((TSDGraphManager)this.getOwnerGraphManager()).isFileReadingInProgress())
			{
				if (this.isBoundsUpdatingEnabled())
				{
					// When the old rectangle is not inside the bounds, margins are refreshed and
					// the bounds recomputed in full instead of using the incremental paths below.
					if (!this.localBounds.contains(tscr1))
					{
						this.updateMargins();
						this.updateBounds();
						return;
					}
					// Growth or no change in both width and height cannot shrink the bounds, so
					// the new rectangle is merged; margins are refreshed and the parent told only
					// when merge returns true. Any shrink goes through a remove and an insert
					// instead. Example: 40 by 20 becoming 30 by 20 takes the second path.
					if (tscr1.getWidth() <= tscr2.getWidth() && tscr1.getHeight() <= tscr2.getHeight())
					{
						TSRect.Initialize();
						TSRect rect = new TSRect((TSConstRect)this.localBounds);
						bool merged = rect.merge(tscr2);
						this.setLocalBounds(rect);
						if (merged)
						{
							this.updateMargins();
							this.notifyParentOnBoundsUpdate();
						}
					}
					else
					{
						this.updateGraphBoundsOnRemove(tscr1);
						this.updateGraphBoundsOnInsert(tscr2);
					}
					this.setBoundsStale(false);
				}
				else
				{
					this.setBoundsStale(true);
				}
			}
		}
		// Same checks as expandedTransformRect, for sizes: untouched and false when there is no
		// anchor or this graph is the anchor.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformSize(global::com.soldetro.drawing.geometry.TSSize tss)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return (anchorGraph != null && anchorGraph != this && this.expandedTransformSize(anchorGraph, tss)) ? true : false;
		}
		// Applies each graph's own transform on the way out, starting with this graph's, and stops
		// at tsdg or at a graph with no nesting graph. Example: with this nested in A nested in
		// tsdg, this graph's transform is applied, then A's. The result tells whether tsdg was
		// reached; when it was not, tsp still holds every transform applied before the chain
		// ended.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformPoint(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDGraph graph = this;
			while (true)
			{
				if (graph == tsdg)
				{
					break;
				}
				TSDGraph nestingGraph = graph.GetNestingGraph();
				if (nestingGraph == null)
				{
					break;
				}
				graph.getTransform().transformPoint(tsp, tsp);
				graph = nestingGraph;
			}
			return (graph == tsdg) ? true : false;
		}
		// Starts from a newly constructed transform; the overload below resets it and composes the
		// nesting chain into it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSExpTransform getLocalToAnchorGraphTransform()
		{
			global::com.soldetro.drawing.geometry.TSExpTransform transform = new global::com.soldetro.drawing.geometry.TSExpTransform();
			return this.getLocalToAnchorGraphTransform(transform);
		}
		// A hide graph uses the chain of the graph it hides from, since it is not itself nested
		// anywhere.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSExpTransform getLocalToAnchorGraphTransform(global::com.soldetro.drawing.geometry.TSExpTransform tset)
		{
			if (this.isHideGraph())
			{
				return TSDGraph.getLocalToAnchorGraphTransform(this.hideFromGraph(), tset);
			}
			return TSDGraph.getLocalToAnchorGraphTransform(this, tset);
		}
		// Recurses outward first, so the outermost level's inverse is applied first and this
		// graph's inverse last, the reverse of the forward order. The recursion stops at tsdg with
		// true or at a graph with no nesting graph with false. Every level below that stop still
		// applies its inverse, so the point is changed even when false is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformPoint(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDGraph nestingGraph = this.GetNestingGraph();
			bool result;
			if (this == tsdg)
			{
				result = true;
			}
			else if (nestingGraph != null)
			{
				bool reached = nestingGraph.inverseExpandedTransformPoint(tsdg, tsp);
				this.getTransform().inverseTransformPoint(tsp, tsp);
				result = reached;
			}
			else
			{
				result = false;
			}
			return result;
		}
		// Reads bit 1 of stateFlags, set by setHideGraph and by LinkHideGraph on the linked graph.
		public override bool isHideGraph()
		{
			return ((this.stateFlags & 1) != 0) ? true : false;
		}
		// Grows the bounds by the rectangle of an inserted object. Nothing happens without a
		// manager or while a file is being read. Margins are refreshed, and with bounds updating
		// off the bounds are only marked stale.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateGraphBoundsOnInsert(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			if (this.getOwnerGraphManager() != null && !((TSDGraphManager)this.getOwnerGraphManager()).isFileReadingInProgress())
			{
				this.updateMargins();
				if (this.isBoundsUpdatingEnabled())
				{
					// An empty bounds rectangle is replaced by the inserted rectangle instead of
					// being merged with it, so the first object alone defines the bounds.
					if (this.localBounds.isEmpty())
					{
						this.setLocalBounds(tscr);
					}
					else
					{
						TSRect.Initialize();
						TSRect rect = new TSRect((TSConstRect)this.localBounds);
						rect.merge(tscr);
						this.setLocalBounds(rect);
					}
					this.notifyParentOnBoundsUpdate();
					this.setBoundsStale(false);
				}
				else
				{
					this.setBoundsStale(true);
				}
			}
		}
		// Shrinks the bounds after an object with rectangle tscr is removed. Unlike the insert,
		// move and resize hooks, this body also runs when there is no manager;
		// isBoundsUpdatingEnabled is then false, so only the stale flag is set. While a file is
		// being read nothing happens.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateGraphBoundsOnRemove(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			if (this.getOwnerGraphManager() == null || !((TSDGraphManager)this.getOwnerGraphManager()).isFileReadingInProgress())
			{
				this.updateMargins();
				if (this.isBoundsUpdatingEnabled())
				{
					// When the removed rectangle is not inside the bounds, the bounds are
					// recomputed in full.
					if (!this.localBounds.contains(tscr))
					{
						this.updateBounds(true);
					}
					else
					{
						int sideFlags = this.ComputeBoundsSideFlags(tscr);
						// Exactly one side was touched, so only that side is recalculated from the
						// remaining content. Example: a rectangle that reaches only the left side
						// gives flags 129; 129 & 15 is 1 and bit 128 is set, so RecalculateLeft
						// runs.
						if ((sideFlags & 15) == 1)
						{
							if ((sideFlags & 128) != 0)
							{
								this.RecalculateLeft();
							}
							else if ((sideFlags & 32) != 0)
							{
								this.RecalculateRight();
							}
							else if ((sideFlags & 16) != 0)
							{
								this.RecalculateTop();
							}
							else if ((sideFlags & 64) != 0)
							{
								this.RecalculateBottom();
							}
						}
						else if ((sideFlags & 15) == 4 && this.numberOfNodes() <= 0)
						{
							// All four sides were touched and no nodes remain, so the bounds are
							// collapsed to zero width and height instead of scanning content.
							TSRect.Initialize();
							TSRect rect = new TSRect((TSConstRect)this.localBounds);
							rect.setWidth(0f);
							rect.setHeight(0f);
							this.setLocalBounds(rect);
							this.notifyParentOnBoundsUpdate();
						}
						else if (sideFlags > 0)
						{
							// Any other touching case, two or three sides, or four sides while
							// nodes remain, refits just the flagged sides.
							this.FitBoundsToContents(sideFlags);
						}
						this.setBoundsStale(false);
					}
				}
				else
				{
					this.setBoundsStale(true);
				}
			}
		}
		// Defaults are set before initGraphObject runs. That virtual call goes through
		// InitializeGraphObject(false) to the base setup and InitializeMembers, which replaces
		// localBounds with a new empty rectangle and marks the bounds stale again. Because the
		// call is virtual and made from the constructor, a subclass override runs before the
		// subclass constructor body does.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSDGraph()
		{
			this.localBounds = new global::com.soldetro.drawing.geometry.TSRect();
			this.boundsStale = true;
			this.updateOriginalMargins = true;
			this.aspectRatioCall = true;
			this.initGraphObject();
			GC.KeepAlive(this);
		}
		// Starts from the current left edge, so a graph with no content ends with right equal to
		// left and zero width. Takes the largest right edge over nodes, over reachable intergraph
		// edges whose common graph is this one (skipped for hide graphs) and over own edges.
		// Example: left 0, nodes reaching 40 and 70, an edge reaching 55 gives right 70. The
		// bounds are set and the parent notified only when the value changed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RecalculateRight()
		{
			double newRight = (double)this.localBounds.getLeft();
			Iterator enumerator = this.nodes().iterator();
			TSDNode node;
			double extent;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				node = (TSDNode)enumerator.next();
				extent = (double)node.getLocalRight(7);
				if (extent > newRight)
				{
					newRight = extent;
				}
			}
			if (!this.isHideGraph())
			{
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				List intergraphEdges = ownerGraphManager.intergraphEdges();
				if (intergraphEdges.size() > 0)
				{
					enumerator = intergraphEdges.iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
						if (intergraphEdge.isReachable())
						{
							TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
							if (commonGraph == this)
							{
								double edgeExtent = (double)intergraphEdge.getLocalRight(7);
								if (edgeExtent > newRight)
								{
									newRight = edgeExtent;
								}
							}
						}
					}
				}
			}
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				extent = (double)edge.getLocalRight(7);
				if (extent > newRight)
				{
					newRight = extent;
				}
			}
			if (this.localBounds.getRight() != newRight)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect((TSConstRect)this.localBounds);
				rect.setRight(newRight);
				this.setLocalBounds(rect);
				this.notifyParentOnBoundsUpdate();
			}
		}
		// Refits only the sides whose bits are set in sideFlags: 128 left, 32 right, 16 top, 64
		// bottom. The content rectangle is the union of node bounds, reachable intergraph edges
		// whose common graph is this one (not for hide graphs) and own edges, each with bends,
		// labels and connectors. Coalescing is switched on for the duration and restored at the
		// end.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void FitBoundsToContents(int sideFlags)
		{
			int wasCoalesce = this.isCoalesce() ? 1 : 0;
			this.setCoalesce(true);
			global::com.soldetro.drawing.geometry.TSRect contentBounds = null;
			int fitLeft = ((sideFlags & 128) != 0) ? 1 : 0;
			int fitRight = ((sideFlags & 32) != 0) ? 1 : 0;
			int fitTop = ((sideFlags & 16) != 0) ? 1 : 0;
			int fitBottom = ((sideFlags & 64) != 0) ? 1 : 0;
			Iterator enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				if (contentBounds == null)
				{
					global::com.soldetro.drawing.geometry.TSRect.Initialize();
					contentBounds = new global::com.soldetro.drawing.geometry.TSRect(node.getLocalBounds(7));
				}
				else
				{
					node.mergeLocalBounds(contentBounds, 7);
				}
			}
			if (!this.isHideGraph())
			{
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				if (ownerGraphManager.queryIntergraph() != null)
				{
					List intergraphEdges = ownerGraphManager.intergraphEdges();
					if (intergraphEdges.size() > 0)
					{
						enumerator = intergraphEdges.iterator();
						while (true)
						{
							if (!enumerator.hasNext())
							{
								break;
							}
							TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
							if (intergraphEdge.isReachable())
							{
								TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
								if (commonGraph == this)
								{
									if (contentBounds == null)
									{
										global::com.soldetro.drawing.geometry.TSRect.Initialize();
										contentBounds = new global::com.soldetro.drawing.geometry.TSRect(intergraphEdge.getLocalBounds(7));
									}
									else
									{
										intergraphEdge.mergeLocalBounds(contentBounds, 7);
									}
								}
							}
						}
					}
				}
			}
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				if (contentBounds == null)
				{
					global::com.soldetro.drawing.geometry.TSRect.Initialize();
					contentBounds = new global::com.soldetro.drawing.geometry.TSRect(edge.getLocalBounds(7));
				}
				else
				{
					edge.mergeLocalBounds(contentBounds, 7);
				}
			}
			// With no content the bounds stay as they are; coalescing is still restored below.
			if (contentBounds != null)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect((TSConstRect)this.localBounds);
				int changed = 0;
				// Only flagged sides take the content's value. Example: flags 146 (top and left)
				// copy the content's left and top, while right and bottom keep their current
				// values.
				if (fitLeft != 0 && rect.getLeft() != contentBounds.getLeft())
				{
					rect.setLeft(contentBounds.getLeft());
					changed = 1;
				}
				if (fitRight != 0 && rect.getRight() != contentBounds.getRight())
				{
					rect.setRight(contentBounds.getRight());
					changed = 1;
				}
				if (fitTop != 0 && rect.getTop() != contentBounds.getTop())
				{
					rect.setTop(contentBounds.getTop());
					changed = 1;
				}
				if (fitBottom != 0 && rect.getBottom() != contentBounds.getBottom())
				{
					rect.setBottom(contentBounds.getBottom());
					changed = 1;
				}
				if (changed != 0)
				{
					this.setLocalBounds(rect);
					this.notifyParentOnBoundsUpdate();
				}
			}
			this.setCoalesce(wasCoalesce != 0);
		}
		// Links both directions and marks h as a hide graph; does nothing when this graph is
		// itself a hide graph, so a hide graph never gets a hide graph of its own.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void LinkHideGraph(TSDGraph h)
		{
			if (!this.isHideGraph())
			{
				h.setHideGraph(true);
				this.hideOrHideFromGraph = h;
				h.hideOrHideFromGraph = this;
			}
		}
		// The constructor path runs the base initialization first; emptyTopology passes true to
		// rebuild only this class's members.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeGraphObject(bool skipBaseInitialization)
		{
			if (!skipBaseInitialization)
			{
				base.initGraphObject();
			}
			this.InitializeMembers();
		}
		// Grows the rectangle by the tailor's four margins. Example: left 0, bottom 0, right 100,
		// top 50 with every margin 10 gives left -10, bottom -10, right 110, top 60. The result is
		// a new rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect addFrameMargin(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			PrinoVanTailor tailor = this.getTailor();
			TSRect.Initialize();
			return new TSRect(tscr.getLeft() - tailor.getLeftMargin(), tscr.getBottom() - tailor.getBottomMargin(), tscr.getRight() + tailor.getRightMargin(), tscr.getTop() + tailor.getTopMargin());
		}
		// Returns the existing hide graph when one is linked. Otherwise it creates one through
		// newHideGraph, makes it non-viewable and not under the anchor graph, sets this graph as
		// its owner and links both ends. Returns null for a hide graph.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph allocateHideGraph()
		{
			TSDGraph result;
			if (!this.isHideGraph())
			{
				if (this.hideOrHideFromGraph == null)
				{
					TSDGraph allocated = this.newHideGraph();
					allocated.setViewability(false);
					allocated.setUnderAnchorGraph(false);
					allocated.setOwner(this);
					allocated.setOwned(true);
					this.LinkHideGraph(allocated);
					result = allocated;
				}
				else
				{
					result = this.hideOrHideFromGraph;
				}
			}
			else
			{
				result = null;
			}
			return result;
		}
		// Stale when the flag is set, when there is no bounds rectangle, or when the rectangle is
		// empty although the graph has nodes. Example: flag false, one node and empty bounds
		// report stale, while the same state with no nodes does not.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool areBoundsStale()
		{
			return ((!this.boundsStale && this.localBounds != null && (!this.localBounds.isEmpty() || this.numberOfNodes() == 0)) ? false : true) ? true : false;
		}
		// Mirror of RecalculateRight: starts from the current right edge and takes the smallest
		// left edge over the same three groups, so an empty graph ends with left equal to right.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RecalculateLeft()
		{
			double newLeft = (double)this.localBounds.getRight();
			Iterator enumerator = this.nodes().iterator();
			TSDNode node;
			double extent;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				node = (TSDNode)enumerator.next();
				extent = (double)node.getLocalLeft(7);
				if (extent < newLeft)
				{
					newLeft = extent;
				}
			}
			if (!this.isHideGraph())
			{
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				List intergraphEdges = ownerGraphManager.intergraphEdges();
				if (intergraphEdges.size() > 0)
				{
					enumerator = intergraphEdges.iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
						if (intergraphEdge.isReachable())
						{
							TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
							if (commonGraph == this)
							{
								double edgeExtent = (double)intergraphEdge.getLocalLeft(7);
								if (edgeExtent < newLeft)
								{
									newLeft = edgeExtent;
								}
							}
						}
					}
				}
			}
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				extent = (double)edge.getLocalLeft(7);
				if (extent < newLeft)
				{
					newLeft = extent;
				}
			}
			if (this.localBounds.getLeft() != newLeft)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect((TSConstRect)this.localBounds);
				rect.setLeft(newLeft);
				this.setLocalBounds(rect);
				this.notifyParentOnBoundsUpdate();
			}
		}
		// Accumulates the offset and scale from this graph out to graph, resetting both outputs to
		// identity first. Example: this (offset 10, scale 2) in A (offset 5, scale 3) in graph
		// gives offset -10 * 2 - 5 * 2 * 3 = -50 and scale 6. Returns false when graph is null,
		// this graph is not nested, or graph is not on the chain; the outputs are then left at
		// identity.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool ComputeTransformToGraph(TSDGraph graph, global::com.soldetro.drawing.geometry.TSPoint offset, global::com.soldetro.drawing.geometry.TSPoint scale)
		{
			offset.setLocation(0.0, 0.0);
			scale.setLocation(1.0, 1.0);
			if (this == graph)
			{
				return true;
			}
			if (graph != null && this.GetNestingGraph() != null)
			{
				TSDGraph current = this;
				TSDGraph nesting = current.GetNestingGraph();
				global::com.soldetro.drawing.geometry.TSExpTransform transform = current.getTransform();
				double totalOffsetX = 0.0;
				double offsetX = transform.getOffsetX();
				// Scale factors are accumulated as stored, so the accumulated pair maps in the
				// direction the caller composes. Example: scale 2 at one level gives 2.
				double totalScaleX = transform.getScaleX();
				double totalOffsetY = 0.0;
				double offsetY = transform.getOffsetY();
				double totalScaleY = transform.getScaleY();
				while (nesting != null && nesting != graph)
				{
					current = nesting;
					nesting = current.GetNestingGraph();
					transform = current.getTransform();
					totalOffsetX -= offsetX * totalScaleX;
					totalOffsetY -= offsetY * totalScaleY;
					offsetX = transform.getOffsetX();
					offsetY = transform.getOffsetY();
					totalScaleX *= transform.getScaleX();
					totalScaleY *= transform.getScaleY();
				}
				if (nesting == graph)
				{
					offset.setLocation(totalOffsetX - offsetX * totalScaleX, totalOffsetY - offsetY * totalScaleY);
					scale.setLocation(totalScaleX, totalScaleY);
					return true;
				}
			}
			return false;
		}
		// Counts how many sides of the bounds the rectangle reaches and records which ones. Each
		// side adds 1 to the low four bits plus its own bit: 16 top, 64 bottom, 128 left, 32
		// right, so flags & 15 is the count from 0 to 4. Coordinates are rounded toward the
		// bounds' side, so near misses count. Example: a rectangle top of 49.6 against a bounds
		// top of 50 gives ceil 50 >= floor 50, so 17 is added.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int ComputeBoundsSideFlags(global::com.soldetro.drawing.geometry.TSConstRect rect)
		{
			int flags = 0;
			if (java.lang.Math.ceil(rect.getTop()) >= java.lang.Math.floor(this.localBounds.getTop()))
			{
				flags += 17;
			}
			if (java.lang.Math.floor(rect.getBottom()) <= java.lang.Math.ceil(this.localBounds.getBottom()))
			{
				flags += 65;
			}
			if (java.lang.Math.floor(rect.getLeft()) <= java.lang.Math.ceil(this.localBounds.getLeft()))
			{
				flags += 129;
			}
			if (java.lang.Math.ceil(rect.getRight()) >= java.lang.Math.floor(this.localBounds.getRight()))
			{
				flags += 33;
			}
			return flags;
		}
		// Filters nodes by i as in buildNodes and appends each kept node's connectors in node
		// order; array-backed node lists are read by index.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildConnectors(int i)
		{
			List nodes = this.buildNodes(i);
			List connectors = new TSDLList();
			if (nodes is RandomAccess)
			{
				int size = nodes.size();
				int index = 0;
				while (index < size)
				{
					connectors.addAll((Collection)((TSDNode)nodes.get(index)).connectors());
					index++;
				}
			}
			else
			{
				Iterator enumerator = nodes.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					connectors.addAll((Collection)((TSDNode)enumerator.next()).connectors());
				}
			}
			return connectors;
		}
		// Starts from the current bottom edge and takes the largest top edge over nodes, reachable
		// intergraph edges whose common graph is this one (skipped for hide graphs) and own edges;
		// an empty graph ends with top equal to bottom.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RecalculateTop()
		{
			double newTop = (double)this.localBounds.getBottom();
			Iterator enumerator = this.nodes().iterator();
			TSDNode node;
			double extent;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				node = (TSDNode)enumerator.next();
				extent = (double)node.getLocalTop(7);
				if (extent > newTop)
				{
					newTop = extent;
				}
			}
			if (!this.isHideGraph())
			{
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				List intergraphEdges = ownerGraphManager.intergraphEdges();
				if (intergraphEdges.size() > 0)
				{
					enumerator = intergraphEdges.iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
						if (intergraphEdge.isReachable())
						{
							TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
							if (commonGraph == this)
							{
								double edgeExtent = (double)intergraphEdge.getLocalTop(7);
								if (edgeExtent > newTop)
								{
									newTop = edgeExtent;
								}
							}
						}
					}
				}
			}
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				extent = (double)edge.getLocalTop(7);
				if (extent > newTop)
				{
					newTop = extent;
				}
			}
			if (this.localBounds.getTop() != newTop)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect((TSConstRect)this.localBounds);
				rect.setTop(newTop);
				this.setLocalBounds(rect);
				this.notifyParentOnBoundsUpdate();
			}
		}
		// Accumulates the inverse mapping from graph back into this graph, resetting both outputs
		// to identity first. Example: this (offset 10, scale 2) in A (offset 5, scale 5) in graph
		// gives scale 1 / 10 and offset 5 + 10 / 5 = 7. Returns false when graph is null, this
		// graph is not nested, or graph is not on the chain.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool ComputeInverseTransformToGraph(TSDGraph graph, global::com.soldetro.drawing.geometry.TSPoint offset, global::com.soldetro.drawing.geometry.TSPoint scale)
		{
			offset.setLocation(0.0, 0.0);
			scale.setLocation(1.0, 1.0);
			if (this == graph)
			{
				return true;
			}
			if (graph != null && this.GetNestingGraph() != null)
			{
				TSDGraph current = this;
				global::com.soldetro.drawing.geometry.TSExpTransform transform = current.getTransform();
				double inverseScaleX = 1f / transform.getScaleX();
				double totalScaleX = inverseScaleX;
				double totalOffsetX = 0.0;
				double offsetX = transform.getOffsetX();
				double inverseScaleY = 1f / transform.getScaleY();
				double totalScaleY = inverseScaleY;
				double totalOffsetY = 0.0;
				double offsetY = transform.getOffsetY();
				current = current.GetNestingGraph();
				while (current != null && current != graph)
				{
					transform = current.getTransform();
					inverseScaleX = 1f / transform.getScaleX();
					inverseScaleY = 1f / transform.getScaleY();
					totalScaleX *= inverseScaleX;
					totalScaleY *= inverseScaleY;
					totalOffsetX = (totalOffsetX + offsetX) * inverseScaleX;
					totalOffsetY = (totalOffsetY + offsetY) * inverseScaleY;
					offsetX = transform.getOffsetX();
					offsetY = transform.getOffsetY();
					current = current.GetNestingGraph();
				}
				if (current == graph)
				{
					offset.setLocation(offsetX + totalOffsetX, offsetY + totalOffsetY);
					scale.setLocation(totalScaleX, totalScaleY);
					return true;
				}
			}
			return false;
		}
		// Builds the bounds from the first node's full bounds, read from the first cell of
		// nodeSet, and merges the remaining nodes. Reachable intergraph edges whose common graph
		// is this one and own edges follow, each after its clipping points and label bounds are
		// recomputed, so the merge uses their current geometry. With no nodes, edges are not
		// considered and the result is an empty rectangle placed on the current center.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.drawing.geometry.TSConstRect calculateGraphBounds()
		{
			global::com.soldetro.drawing.geometry.TSRect bounds = new global::com.soldetro.drawing.geometry.TSRect();
			if (this.numberOfNodes() > 0)
			{
				TSDListCell cell = ((TSDLList)this.nodeSet).firstCell();
				TSDNode firstNode = (TSDNode)cell.getObject();
				bounds.setBounds(firstNode.getLocalBounds(7));
				cell = cell.getNext();
				while (true)
				{
					if (cell == null)
					{
						break;
					}
					((TSDNode)cell.getObject()).mergeLocalBounds(bounds, 7);
					cell = cell.getNext();
				}
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				if (ownerGraphManager != null && ownerGraphManager.queryIntergraph() != null)
				{
					List intergraphEdges = ownerGraphManager.intergraphEdges();
					if (ownerGraphManager != null && intergraphEdges.size() > 0)
					{
						Iterator enumerator = intergraphEdges.iterator();
						while (true)
						{
							if (!enumerator.hasNext())
							{
								break;
							}
							TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
							if (intergraphEdge.isReachable())
							{
								TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
								if (commonGraph == this)
								{
									intergraphEdge.recomputeClippingPoints();
									intergraphEdge.ltUpdateBoundsOfLabels();
									intergraphEdge.mergeLocalBounds(bounds, 7);
								}
							}
						}
					}
				}
				Iterator edgeEnumerator = this.edges().iterator();
				while (true)
				{
					if (!edgeEnumerator.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)edgeEnumerator.next();
					edge.recomputeClippingPoints();
					edge.ltUpdateBoundsOfLabels();
					edge.mergeLocalBounds(bounds, 7);
				}
			}
			else if (this.localBounds != null)
			{
				bounds.setCenter(this.localBounds.getCenter());
			}
			return bounds;
		}
		// Extends the base mapping to the hide graph, so copying maps hidden objects too.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void createMapping(Map m1, Map m2)
		{
			base.createMapping(m1, m2);
			if (this.hideGraph() != null)
			{
				this.hideGraph().createMapping(m1, m2);
			}
		}
		// Starts from the current top edge and takes the smallest bottom edge over the same three
		// groups as the other Recalculate methods.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RecalculateBottom()
		{
			double newBottom = (double)this.localBounds.getTop();
			Iterator enumerator = this.nodes().iterator();
			TSDNode node;
			double extent;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				node = (TSDNode)enumerator.next();
				extent = (double)node.getLocalBottom(7);
				if (extent < newBottom)
				{
					newBottom = extent;
				}
			}
			if (!this.isHideGraph())
			{
				PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
				List intergraphEdges = ownerGraphManager.intergraphEdges();
				if (intergraphEdges.size() > 0)
				{
					enumerator = intergraphEdges.iterator();
					while (true)
					{
						if (!enumerator.hasNext())
						{
							break;
						}
						TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
						if (intergraphEdge.isReachable())
						{
							TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
							if (commonGraph == this)
							{
								double edgeExtent = (double)intergraphEdge.getLocalBottom(7);
								if (edgeExtent < newBottom)
								{
									newBottom = edgeExtent;
								}
							}
						}
					}
				}
			}
			enumerator = this.edges().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)enumerator.next();
				extent = (double)edge.getLocalBottom(7);
				if (extent < newBottom)
				{
					newBottom = extent;
				}
			}
			if (this.localBounds.getBottom() != newBottom)
			{
				TSRect.Initialize();
				TSRect rect = new TSRect((TSConstRect)this.localBounds);
				rect.setBottom(newBottom);
				this.setLocalBounds(rect);
				this.notifyParentOnBoundsUpdate();
			}
		}
		// Insets the bounds of the node this graph is nested in by the tailor's nested view
		// spacings. Example: node bounds left 0, bottom 0, right 100, top 50 with every spacing 5
		// gives 5, 5, 95, 45. The result is in the coordinates of the graph holding the node.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::com.soldetro.drawing.geometry.TSConstRect GetNestedViewBounds()
		{
			TSRect.Initialize();
			TSRect rect = new TSRect(TSNestingManager.nestedWithinNode(this).getLocalBounds());
			PrinoVanTailor tailor = this.getTailor();
			double leftNestedViewSpacing = (double)tailor.getLeftNestedViewSpacing();
			double rightNestedViewSpacing = (double)tailor.getRightNestedViewSpacing();
			double bottomNestedViewSpacing = (double)tailor.getBottomNestedViewSpacing();
			double topNestedViewSpacing = (double)tailor.getTopNestedViewSpacing();
			rect.setBounds(rect.getLeft() + leftNestedViewSpacing, rect.getBottom() + bottomNestedViewSpacing, rect.getRight() - rightNestedViewSpacing, rect.getTop() - topNestedViewSpacing);
			return rect;
		}
		// Same walk as the point version, but each level is looked up through the nesting manager
		// directly rather than GetNestingGraph, which calls the same method.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformRect(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSRect tsr)
		{
			TSDGraph graph = this;
			while (true)
			{
				if (graph == tsdg)
				{
					break;
				}
				TSDGraph nesting = TSNestingManager.nestedWithinGraph(graph);
				if (nesting == null)
				{
					break;
				}
				graph.getTransform().transformRect(tsr, tsr);
				graph = nesting;
			}
			return (graph == tsdg) ? true : false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool expandedTransformSize(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSSize tss)
		{
			TSDGraph graph = this;
			while (true)
			{
				if (graph == tsdg)
				{
					break;
				}
				TSDGraph nesting = graph.GetNestingGraph();
				if (nesting == null)
				{
					break;
				}
				graph.getTransform().transformSize(tss, tss);
				graph = nesting;
			}
			return (graph == tsdg) ? true : false;
		}
		// Applies each level's x transform on the way out and returns the value even when tsdg was
		// not reached, so callers cannot tell a completed walk from a broken chain; the Y version
		// behaves the same.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double expandedTransformX(TSDGraph tsdg, double d)
		{
			TSDGraph graph = this;
			while (true)
			{
				if (graph == tsdg)
				{
					break;
				}
				TSDGraph nesting = graph.GetNestingGraph();
				if (nesting == null)
				{
					break;
				}
				d = graph.getTransform().transformX((double)d);
				graph = nesting;
			}
			return d;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double expandedTransformY(TSDGraph tsdg, double d)
		{
			TSDGraph graph = this;
			while (true)
			{
				if (graph == tsdg)
				{
					break;
				}
				TSDGraph nesting = graph.GetNestingGraph();
				if (nesting == null)
				{
					break;
				}
				d = graph.getTransform().transformY((double)d);
				graph = nesting;
			}
			return d;
		}
		// Asks the nesting manager which graph holds this one; null ends every nesting walk in
		// this class.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSDGraph GetNestingGraph()
		{
			return TSNestingManager.nestedWithinGraph(this);
		}
		// Resets per-graph state: a new tailor, an empty local bounds rectangle marked stale, the
		// notification setting from isGeometryChangeNotifiedByDefault, a newly constructed
		// transform, and no hide link. Runs at construction, from emptyTopology and from
		// resetMembersToDefault.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeMembers()
		{
			global::com.soldetro.licensing.TSILicenseManager.checkLicenseException(global::com.soldetro.util.TSInternalFeatures.TSLN_BASE);
			this.tailor = new PrinoVanTailor(this);
			this.localBounds = new global::com.soldetro.drawing.geometry.TSRect();
			this.setBoundsStale(true);
			this.setGeometryChangeNotified(this.isGeometryChangeNotifiedByDefault());
			this.transform = new global::com.soldetro.drawing.geometry.TSExpTransform();
			this.hideOrHideFromGraph = null;
		}
		// The anchor graph is held by the manager; a graph with no manager has none, which makes
		// every expanded transform return its input unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph getAnchorGraph()
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			TSDGraph result;
			if (graphManager != null)
			{
				result = graphManager.getAnchorGraph();
			}
			else
			{
				result = null;
			}
			return result;
		}
		// Climbs from this graph through owned parent members. A hide graph owner is replaced by
		// the graph it hides from; otherwise the member's transform graph is taken, and when that
		// is null the member's child graph is returned and the climb stops. The climb also ends at
		// a missing or unowned parent.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PrinoVan getGreatestAncestor()
		{
			TSDGraph ancestor = this;
			PrinoVanMember prinoVanMember = this.getParent();
			while (true)
			{
				if (prinoVanMember == null || !prinoVanMember.isOwned())
				{
					break;
				}
				TSDGraph ownerGraph = (TSDGraph)prinoVanMember.getOwner();
				if (ownerGraph.isHideGraph())
				{
					ancestor = ownerGraph.hideFromGraph();
				}
				else
				{
					ancestor = (TSDGraph)prinoVanMember.getTransformGraph();
					if (ancestor == null)
					{
						ancestor = (TSDGraph)prinoVanMember.getChildGraph();
						break;
					}
				}
				prinoVanMember = ancestor.getParent();
			}
			return ancestor;
		}
		// Collects labels of every visible, viewable intergraph edge in the manager into l, or
		// into a new list when l is null; unlike the other intergraph queries it does not check
		// which graph is the edge's common graph.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getIntergraphEdgeLabelsInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.getOwnerGraphManager().intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge intergraphEdge = (TSDEdge)iterator.next();
				if (intergraphEdge.isVisible() && intergraphEdge.isViewable())
				{
					result = intergraphEdge.getLabelsInsideBounds(tscr, result);
				}
			}
			return result;
		}
		// Adds each visible, viewable intergraph edge whose common graph is this one and that lies
		// inside tscr at index 0, so the result holds them in reverse iteration order after
		// anything already in l.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getIntergraphEdgesInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			Iterator iterator = graphManager.intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge intergraphEdge = (TSDEdge)iterator.next();
				if (intergraphEdge.isVisible() && intergraphEdge.isViewable() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.inside(tscr))
				{
					result.add(0, intergraphEdge);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalBottom()
		{
			return this.localBounds.getBottom();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalCenterX()
		{
			return this.localBounds.getCenterX();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalCenterY()
		{
			return this.localBounds.getCenterY();
		}
		// Visits the connectors of visible nodes only and skips invisible connectors; each
		// connector appends its own labels inside tscr. The touching version below follows the
		// same walk.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalConnectorLabelsInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					Iterator connectorIterator = node.connectors().iterator();
					while (connectorIterator.hasNext())
					{
						TSConnector connector = (TSConnector)connectorIterator.next();
						if (connector.isVisible())
						{
							result = connector.getLocalLabelsInsideBounds(tscr, result);
						}
					}
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalConnectorLabelsTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					Iterator connectorIterator = node.connectors().iterator();
					while (connectorIterator.hasNext())
					{
						TSConnector connector = (TSConnector)connectorIterator.next();
						if (connector.isVisible())
						{
							result = connector.getLocalLabelsTouchingBounds(tscr, result);
						}
					}
				}
			}
			return result;
		}
		// Visible nodes append their own connectors inside tscr to the list; the touching version
		// below does the same with an intersection test.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalConnectorsInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					result = node.getLocalConnectorsInsideBounds(tscr, result);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalConnectorsTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					result = node.getLocalConnectorsTouchingBounds(tscr, result);
				}
			}
			return result;
		}
		// Own visible edges add their labels inside tscr, and then the intergraph label query adds
		// labels of intergraph edges.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalEdgeLabelsInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge tSDEdge = (TSDEdge)iterator.next();
				if (tSDEdge.isVisible())
				{
					result = tSDEdge.getLocalLabelsInsideBounds(tscr, result);
				}
			}
			return this.getIntergraphEdgeLabelsInsideBounds(tscr, result);
		}
		// Intergraph edges whose common graph is this one and that are viewable and visible come
		// first, then own visible edges; each appends labels touching tscr.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalEdgeLabelsTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable() && intergraphEdge.isVisible())
					{
						result = intergraphEdge.getLocalLabelsTouchingBounds(tscr, result);
					}
				}
			}
			Iterator edgeIterator = this.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (edge.isVisible())
				{
					result = edge.getLocalLabelsTouchingBounds(tscr, result);
				}
			}
			return result;
		}
		// Own visible edges lying inside tscr are inserted at index 0 in reverse iteration order,
		// and the intergraph query then adds its edges the same way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalEdgesInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.edgeSet.iterator();
			while (iterator.hasNext())
			{
				TSDEdge tSDEdge = (TSDEdge)iterator.next();
				if (tSDEdge.isVisible() && tSDEdge.locallyInside(tscr))
				{
					result.add(0, tSDEdge);
				}
			}
			return this.getIntergraphEdgesInsideBounds(tscr, result);
		}
		// Own visible edges intersecting tscr are inserted at index 0, then intergraph edges are
		// added by the touching intergraph query.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalEdgesTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			if (!this.edgeSet.isEmpty())
			{
				Iterator iterator = this.edgeSet.iterator();
				while (iterator.hasNext())
				{
					TSDEdge tSDEdge = (TSDEdge)iterator.next();
					if (tSDEdge.isVisible() && tSDEdge.locallyIntersects(tscr))
					{
						result.add(0, tSDEdge);
					}
				}
			}
			return this.getLocalIntergraphEdgesTouchingBounds(tscr, result);
		}
		// Returns the first label found over visible nodes and their visible connectors in forward
		// order; tsgo is passed on so each connector can continue the search after that object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnectorLabel getLocalFirstConnectorLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				if (node.isVisible())
				{
					Iterator enumerator2 = node.connectors().iterator();
					while (true)
					{
						if (!enumerator2.hasNext())
						{
							break;
						}
						TSConnector connector = (TSConnector)enumerator2.next();
						if (connector.isVisible())
						{
							TSConnectorLabel label = connector.FindLabelTouchingBounds(tscr, (object)tsgo);
							if (label != null)
							{
								return label;
							}
						}
					}
				}
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnector getLocalFirstConnectorTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				if (node.isVisible())
				{
					TSConnector connector = node.FindFirstConnectorAfter(tscr, (object)tsgo);
					if (connector != null)
					{
						return connector;
					}
				}
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSEdgeLabel getLocalFirstEdgeLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.edges().iterator();
			TSDEdge edge;
			TSEdgeLabel label;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				if (edge.isVisible())
				{
					label = edge.getLocalFirstLabelTouchingBounds(tscr, tsgo);
					if (label != null)
					{
						return label;
					}
				}
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				enumerator = graphManager.intergraphEdges().iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						label = intergraphEdge.getLocalFirstLabelTouchingBounds(tscr, tsgo);
						if (label != null)
						{
							return label;
						}
					}
				}
			}
			return null;
		}
		// Returns the first visible intersecting edge after tsgo in iteration order, or the first
		// one at all when tsgo is null. tsgo is recognized only when it passes the same test
		// itself. Example: edges A, B and C all intersect and tsgo is B, so A leaves the flag at
		// 0, B sets it to 1, and C is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLocalFirstEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			int passedStart = (tsgo != null) ? 0 : 1;
			Iterator enumerator = this.edges().iterator();
			while (enumerator.hasNext())
			{
				TSDEdge edge = (TSDEdge)enumerator.next();
				if (edge.isVisible() && edge.locallyIntersects(tscr))
				{
					if (passedStart != 0)
					{
						return edge;
					}
					passedStart = (java.lang.Object.instancehelper_equals(edge, tsgo) ? 1 : 0);
				}
			}
			return null;
		}
		// Skips the intergraph's disconnected edges up to and including tsgo, then returns the
		// next edge whose transform graph is this one and that is visible, viewable and intersects
		// tscr. When tsgo is never found the iterator is exhausted and null is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLocalFirstIntergraphEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDGraph intergraph = (TSDGraph)this.getOwnerGraphManager().queryIntergraph();
			if (intergraph == null)
			{
				return null;
			}
			Iterator enumerator = intergraph.disconnectedEdges().iterator();
			while (true)
			{
				if (tsgo == null || !enumerator.hasNext())
				{
					break;
				}
				TSDEdge startEdge = (TSDEdge)enumerator.next();
				if ((object)startEdge == (object)tsgo)
				{
					tsgo = null;
				}
			}
			TSDEdge found = null;
			while (true)
			{
				if (!enumerator.hasNext() || found != null)
				{
					break;
				}
				found = (TSDEdge)enumerator.next();
				if ((object)found.getTransformGraph() == (object)this && found.isVisible() && found.isViewable())
				{
					if (!found.locallyIntersects(tscr))
					{
						found = null;
					}
				}
				else
				{
					found = null;
				}
			}
			return found;
		}
		// Visible nodes are searched in forward order, each continuing after tsgo through
		// FindFirstLabelAfter; the first label found is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSNodeLabel getLocalFirstNodeLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)enumerator.next();
				if (node.isVisible())
				{
					TSNodeLabel label = node.FindFirstLabelAfter(tscr, (object)tsgo);
					if (label != null)
					{
						return label;
					}
				}
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDNode getLocalFirstNodeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			int passedStart = (tsgo != null) ? 0 : 1;
			Iterator enumerator = this.nodes().iterator();
			while (enumerator.hasNext())
			{
				TSDNode node = (TSDNode)enumerator.next();
				if (node.isVisible() && node.locallyIntersects(tscr))
				{
					if (passedStart != 0)
					{
						return node;
					}
					passedStart = (java.lang.Object.instancehelper_equals(node, tsgo) ? 1 : 0);
				}
			}
			return null;
		}
		// Own visible edges are searched first, then intergraph edges whose common graph is this
		// one and that are visible and viewable; the path-node version below follows the same
		// order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPEdge getLocalFirstPathEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.edges().iterator();
			TSDEdge edge;
			TSPEdge pathEdge;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				if (edge.isVisible())
				{
					pathEdge = edge.getLocalFirstPathEdgeTouchingBounds(tscr, tsgo);
					if (pathEdge != null)
					{
						return pathEdge;
					}
				}
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				enumerator = graphManager.intergraphEdges().iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						pathEdge = intergraphEdge.getLocalFirstPathEdgeTouchingBounds(tscr, tsgo);
						if (pathEdge != null)
						{
							return pathEdge;
						}
					}
				}
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPNode getLocalFirstPathNodeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			Iterator enumerator = this.edges().iterator();
			TSDEdge edge;
			TSPNode pathNode;
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				edge = (TSDEdge)enumerator.next();
				if (edge.isVisible())
				{
					pathNode = edge.getLocalFirstPathNodeTouchingBounds(tscr, tsgo);
					if (pathNode != null)
					{
						return pathNode;
					}
				}
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				enumerator = graphManager.intergraphEdges().iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						pathNode = intergraphEdge.getLocalFirstPathNodeTouchingBounds(tscr, tsgo);
						if (pathNode != null)
						{
							return pathNode;
						}
					}
				}
			}
			return null;
		}
		// Reads localBounds directly, without refreshing stale bounds, and grows it by the tailor
		// margins into a new rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect getLocalFrameBounds()
		{
			return this.addFrameMargin(this.localBounds);
		}
		// Inserts at index 0 each visible, viewable intergraph edge whose common graph is this one
		// and that intersects tscr. The manager is used without a null check.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalIntergraphEdgesTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			Iterator iterator = graphManager.intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge intergraphEdge = (TSDEdge)iterator.next();
				if (intergraphEdge.isVisible() && intergraphEdge.isViewable() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.locallyIntersects(tscr))
				{
					result.add(0, intergraphEdge);
				}
			}
			return result;
		}
		// Walks nodes and their connectors from the last cell backward, the reverse of the First
		// version, and returns the first label a visible connector reports.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnectorLabel getLocalLastConnectorLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDListCell nodeCell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (nodeCell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)nodeCell.getObject();
				if (node.isVisible())
				{
					TSDListCell connectorCell = ((TSDLList)node.connectors()).lastCell();
					while (true)
					{
						if (connectorCell == null)
						{
							break;
						}
						TSConnector connector = (TSConnector)connectorCell.getObject();
						if (connector.isVisible())
						{
							TSConnectorLabel label = connector.getLocalLastLabelTouchingBounds(tscr, tsgo);
							if (label != null)
							{
								return label;
							}
						}
						connectorCell = connectorCell.getPrevious();
					}
				}
				nodeCell = nodeCell.getPrevious();
			}
			return null;
		}
		// Walks nodes from the last cell backward; each visible node looks for a connector before
		// tsgo.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnector getLocalLastConnectorTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (cell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)cell.getObject();
				if (node.isVisible())
				{
					TSConnector connector = node.FindLastConnectorBefore(tscr, (object)tsgo);
					if (connector != null)
					{
						return connector;
					}
				}
				cell = cell.getPrevious();
			}
			return null;
		}
		// Searches the reverse of getLocalFirstEdgeLabelTouchingBounds: intergraph edges from the
		// intergraph's free set come first, then own edges, both from the last cell backward.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSEdgeLabel getLocalLastEdgeLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			PrinoVan prinoVan = null;
			if (graphManager != null)
			{
				prinoVan = graphManager.queryIntergraph();
			}
			if (prinoVan != null)
			{
				TSDListCell intergraphCell = ((TSDLList)prinoVan.freeSet).lastCell();
				while (true)
				{
					if (intergraphCell == null)
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)intergraphCell.getObject();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						TSEdgeLabel intergraphLabel = intergraphEdge.getLocalLastLabelTouchingBounds(tscr, tsgo);
						if (intergraphLabel != null)
						{
							return intergraphLabel;
						}
					}
					intergraphCell = intergraphCell.getPrevious();
				}
			}
			TSDListCell edgeCell = ((TSDLList)this.edgeSet).lastCell();
			while (true)
			{
				if (edgeCell == null)
				{
					break;
				}
				TSDEdge edge = (TSDEdge)edgeCell.getObject();
				if (edge.isVisible())
				{
					TSEdgeLabel label = edge.getLocalLastLabelTouchingBounds(tscr, tsgo);
					if (label != null)
					{
						return label;
					}
				}
				edgeCell = edgeCell.getPrevious();
			}
			return null;
		}
		// Backward version of getLocalFirstEdgeTouchingBounds: returns the first visible
		// intersecting edge met after tsgo when walking from the last cell, or the last such edge
		// when tsgo is null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLocalLastEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			int passedStart = (tsgo != null) ? 0 : 1;
			TSDListCell cell = ((TSDLList)this.edgeSet).lastCell();
			while (true)
			{
				if (cell == null)
				{
					break;
				}
				TSDEdge edge = (TSDEdge)cell.getObject();
				if (edge.isVisible() && edge.locallyIntersects(tscr))
				{
					if (passedStart != 0)
					{
						return edge;
					}
					passedStart = (java.lang.Object.instancehelper_equals(edge, tsgo) ? 1 : 0);
				}
				cell = cell.getPrevious();
			}
			return null;
		}
		// Walks the intergraph's free set backward. The first loop moves cell one step past tsgo
		// before stopping, so the search starts at the edge before it. The second loop returns the
		// first edge whose transform graph is this one and that is visible, viewable and
		// intersects tscr.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLocalLastIntergraphEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDGraph intergraph = (TSDGraph)this.getOwnerGraphManager().queryIntergraph();
			if (intergraph == null)
			{
				return null;
			}
			TSDListCell cell = ((TSDLList)intergraph.freeSet).lastCell();
			while (true)
			{
				if (tsgo == null || cell == null)
				{
					break;
				}
				TSDEdge startEdge = (TSDEdge)cell.getObject();
				if ((object)startEdge == (object)tsgo)
				{
					tsgo = null;
				}
				cell = cell.getPrevious();
			}
			TSDEdge found = null;
			while (true)
			{
				if (cell == null || found != null)
				{
					break;
				}
				found = (TSDEdge)cell.getObject();
				if ((object)found.getTransformGraph() != (object)this || !found.isVisible() || !found.isViewable() || !found.locallyIntersects(tscr))
				{
					found = null;
				}
				cell = cell.getPrevious();
			}
			return found;
		}
		// Walks nodes backward and returns the first label a visible node reports as touching
		// tscr.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSNodeLabel getLocalLastNodeLabelTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (cell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)cell.getObject();
				if (node.isVisible())
				{
					TSNodeLabel label = node.getLocalLastLabelTouchingBounds(tscr, tsgo);
					if (label != null)
					{
						return label;
					}
				}
				cell = cell.getPrevious();
			}
			return null;
		}
		// Backward version of the node search with the same tsgo handling as
		// getLocalLastEdgeTouchingBounds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDNode getLocalLastNodeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			int passedStart = (tsgo != null) ? 0 : 1;
			TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (cell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)cell.getObject();
				if (node.isVisible() && node.locallyIntersects(tscr))
				{
					if (passedStart != 0)
					{
						return node;
					}
					passedStart = (java.lang.Object.instancehelper_equals(node, tsgo) ? 1 : 0);
				}
				cell = cell.getPrevious();
			}
			return null;
		}
		// Intergraph edges from the free set are searched backward first, then own edges backward;
		// the path-node version below follows the same order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPEdge getLocalLastPathEdgeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			PrinoVan prinoVan = null;
			if (graphManager != null)
			{
				prinoVan = graphManager.queryIntergraph();
			}
			if (prinoVan != null)
			{
				TSDListCell intergraphCell = ((TSDLList)prinoVan.freeSet).lastCell();
				while (true)
				{
					if (intergraphCell == null)
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)intergraphCell.getObject();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						TSPEdge intergraphPathEdge = intergraphEdge.getLocalLastPathEdgeTouchingBounds(tscr, tsgo);
						if (intergraphPathEdge != null)
						{
							return intergraphPathEdge;
						}
					}
					intergraphCell = intergraphCell.getPrevious();
				}
			}
			TSDListCell edgeCell = ((TSDLList)this.edgeSet).lastCell();
			while (true)
			{
				if (edgeCell == null)
				{
					break;
				}
				TSDEdge edge = (TSDEdge)edgeCell.getObject();
				if (edge.isVisible())
				{
					TSPEdge pathEdge = edge.getLocalLastPathEdgeTouchingBounds(tscr, tsgo);
					if (pathEdge != null)
					{
						return pathEdge;
					}
				}
				edgeCell = edgeCell.getPrevious();
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPNode getLocalLastPathNodeTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			PrinoVan prinoVan = null;
			if (graphManager != null)
			{
				prinoVan = graphManager.queryIntergraph();
			}
			if (prinoVan != null)
			{
				TSDListCell intergraphCell = ((TSDLList)prinoVan.freeSet).lastCell();
				while (true)
				{
					if (intergraphCell == null)
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)intergraphCell.getObject();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						TSPNode intergraphPathNode = intergraphEdge.getLocalLastPathNodeTouchingBounds(tscr, tsgo);
						if (intergraphPathNode != null)
						{
							return intergraphPathNode;
						}
					}
					intergraphCell = intergraphCell.getPrevious();
				}
			}
			TSDListCell edgeCell = ((TSDLList)this.edgeSet).lastCell();
			while (true)
			{
				if (edgeCell == null)
				{
					break;
				}
				TSDEdge edge = (TSDEdge)edgeCell.getObject();
				if (edge.isVisible())
				{
					TSPNode pathNode = edge.getLocalLastPathNodeTouchingBounds(tscr, tsgo);
					if (pathNode != null)
					{
						return pathNode;
					}
				}
				edgeCell = edgeCell.getPrevious();
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalLeft()
		{
			return this.localBounds.getLeft();
		}
		// Visible nodes append their labels inside tscr; the touching version below uses the same
		// walk.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalNodeLabelsInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					result = node.getLocalLabelsInsideBounds(tscr, result);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalNodeLabelsTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible())
				{
					result = node.getLocalLabelsTouchingBounds(tscr, result);
				}
			}
			return result;
		}
		// Inserts each visible node lying inside tscr at index 0, so the result lists them in
		// reverse order after anything already in l.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalNodesInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodeSet.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible() && node.locallyInside(tscr))
				{
					result.add(0, node);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalNodesTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.nodeSet.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isVisible() && node.locallyIntersects(tscr))
				{
					result.add(0, node);
				}
			}
			return result;
		}
		// Intergraph edges whose common graph is this one come first, then own visible edges; each
		// appends its path edges inside tscr.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalPathEdgesInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						result = intergraphEdge.getLocalPathEdgesInsideBounds(tscr, result);
					}
				}
			}
			Iterator edgeIterator = this.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (edge.isVisible())
				{
					result = edge.getLocalPathEdgesInsideBounds(tscr, result);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalPathEdgesTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable() && intergraphEdge.isVisible())
					{
						result = intergraphEdge.getLocalPathEdgesTouchingBounds(tscr, result);
					}
				}
			}
			Iterator edgeIterator = this.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (edge.isVisible())
				{
					result = edge.getLocalPathEdgesTouchingBounds(tscr, result);
				}
			}
			return result;
		}
		// Own visible edges come first here and intergraph edges second, the opposite of the
		// path-edge queries.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalPathNodesInsideBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			Iterator iterator = this.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (edge.isVisible())
				{
					result = edge.getLocalPathNodesInsideBounds(tscr, result);
				}
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (intergraphEdge.isVisible() && this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable())
					{
						result = intergraphEdge.getLocalPathNodesInsideBounds(tscr, result);
					}
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getLocalPathNodesTouchingBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr, List l)
		{
			List result = l;
			if (result == null)
			{
				result = new global::com.soldetro.common.NodeList();
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			if (graphManager != null && graphManager.queryIntergraph() != null)
			{
				Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)iterator.next();
					if (this == graphManager.GetEdgeCommonGraph(intergraphEdge) && intergraphEdge.isViewable() && intergraphEdge.isVisible())
					{
						result = intergraphEdge.getLocalPathNodesTouchingBounds(tscr, result);
					}
				}
			}
			Iterator edgeIterator = this.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (edge.isVisible())
				{
					result = edge.getLocalPathNodesTouchingBounds(tscr, result);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalRight()
		{
			return this.localBounds.getRight();
		}
		// Climbs from tsdg until the anchor graph is reached or the chain ends, returning null
		// when no anchor lies on it. tset is reset to identity values, then each level's transform
		// from tsdg outward is composed into it until the anchor is reached.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static global::com.soldetro.drawing.geometry.TSExpTransform getLocalToAnchorGraphTransform(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSExpTransform tset)
		{
			TSDGraph graph = tsdg;
			while (true)
			{
				if (!graph.isAnchorGraph())
				{
					TSDGraph nesting = graph.GetNestingGraph();
					if (nesting != null)
					{
						graph = nesting;
						continue;
					}
				}
				break;
			}
			if (!graph.isAnchorGraph())
			{
				return null;
			}
			if (!tset.isDefaultTransform())
			{
				tset.setScaleX(1f);
				tset.setScaleY(1f);
				tset.setOffsetX(0f);
				tset.setOffsetY(0f);
			}
			while (true)
			{
				if (graph != tsdg)
				{
					if (tsdg.GetNestingGraph() != null)
					{
						tset.compose(tsdg.getTransform());
						tsdg = tsdg.GetNestingGraph();
						continue;
					}
				}
				break;
			}
			return tset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalTop()
		{
			return this.localBounds.getTop();
		}
		// For a nested graph, the parent node's interior inset by the view spacings, mapped back
		// into this graph's coordinates; otherwise the local frame bounds. Either way the result
		// is a new rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstRect getLocalViewBounds()
		{
			global::com.soldetro.drawing.geometry.TSConstRect viewBounds;
			if (TSNestingManager.isNested(this))
			{
				viewBounds = this.GetNestedViewBounds();
				this.inverseExpandedTransformRect(this.GetNestingGraph(), (global::com.soldetro.drawing.geometry.TSRect)viewBounds);
			}
			else
			{
				viewBounds = this.getLocalFrameBounds();
			}
			return viewBounds;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph getMainDisplayGraph()
		{
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			TSDGraph result;
			if (graphManager != null)
			{
				result = graphManager.getMainDisplayGraph();
			}
			else
			{
				result = null;
			}
			return result;
		}
		// Returns the meta edge from tsdn1 to tsdn2, or the one from tsdn2 to tsdn1 when the
		// manager compresses directed meta edges; null when either node is null or none matches.
		// An intergraph searches only its disconnected edges, while other graphs search their
		// edges and then their disconnected edges.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDEdge getMetaEdge(TSDNode tsdn1, TSDNode tsdn2)
		{
			TSDEdge result;
			if (tsdn1 != null && tsdn2 != null)
			{
				Iterator enumerator;
				if (this.isIntergraph())
				{
					enumerator = this.disconnectedEdges().iterator();
				}
				else
				{
					TSVector candidates = new TSVector(this.numberOfEdges() + this.numberOfDisconnectedEdges());
					((List)candidates).addAll(this.edges());
					((List)candidates).addAll(this.disconnectedEdges());
					enumerator = ((List)candidates).iterator();
				}
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)enumerator.next();
					if (edge.isMetaEdge())
					{
						if (edge.getSourceNode() == tsdn1 && edge.getTargetNode() == tsdn2 || ((TSDGraphManager)this.getOwnerGraphManager()).getCompressDirectedMetaEdges() && edge.getSourceNode() == tsdn2 && edge.getTargetNode() == tsdn1)
						{
							return edge;
						}
					}
				}
				result = null;
			}
			else
			{
				result = null;
			}
			return result;
		}
		// Returns the field itself, so changes a caller makes to the result change this graph's
		// transform.
		public global::com.soldetro.drawing.geometry.TSExpTransform getTransform()
		{
			return this.transform;
		}
		// Non-null only for a hide graph, where the link points back at the hidden-from graph;
		// hideGraph below gives the opposite reading of the same field.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph hideFromGraph()
		{
			TSDGraph result;
			if (this.isHideGraph())
			{
				result = this.hideOrHideFromGraph;
			}
			else
			{
				result = null;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph hideGraph()
		{
			TSDGraph result;
			if (this.isHideGraph())
			{
				result = null;
			}
			else
			{
				result = this.hideOrHideFromGraph;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void initGraphObject()
		{
			this.InitializeGraphObject(false);
		}
		// Same recursive order as the point version; a null tsdg returns false without touching
		// the rectangle, and a graph not on the chain still gets every inverse below the chain's
		// end applied.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformRect(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSRect tsr)
		{
			bool result;
			if (this == tsdg)
			{
				result = true;
			}
			else if (tsdg == null)
			{
				result = false;
			}
			else
			{
				TSDGraph nestingGraph = this.GetNestingGraph();
				if (nestingGraph != null)
				{
					bool reached = nestingGraph.inverseExpandedTransformRect(tsdg, tsr);
					this.getTransform().inverseTransformRect(tsr, tsr);
					result = reached;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
		// Same recursion as inverseExpandedTransformPoint, applied to a size.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformSize(TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSSize tss)
		{
			TSDGraph nestingGraph = this.GetNestingGraph();
			bool result;
			if (this == tsdg)
			{
				result = true;
			}
			else if (nestingGraph != null)
			{
				bool reached = nestingGraph.inverseExpandedTransformSize(tsdg, tss);
				this.getTransform().inverseTransformSize(tss, tss);
				result = reached;
			}
			else
			{
				result = false;
			}
			return result;
		}
		// Undoes the outer levels first through recursion and this graph's level last; when tsdg
		// is not on the chain, every level below the chain's end is still inverted. The Y version
		// below mirrors it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseExpandedTransformX(TSDGraph tsdg, double d)
		{
			TSDGraph nestingGraph = this.GetNestingGraph();
			double result;
			if (tsdg != this && nestingGraph != null)
			{
				result = this.getTransform().inverseTransformX(nestingGraph.inverseExpandedTransformX(tsdg, d));
			}
			else
			{
				result = d;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseExpandedTransformY(TSDGraph tsdg, double d)
		{
			TSDGraph nestingGraph = this.GetNestingGraph();
			double result;
			if (tsdg != this && nestingGraph != null)
			{
				result = this.getTransform().inverseTransformY(nestingGraph.inverseExpandedTransformY(tsdg, d));
			}
			else
			{
				result = d;
			}
			return result;
		}
		// Bounds updating is a manager-wide switch; without a manager it counts as off, which
		// makes the incremental hooks mark bounds stale.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isBoundsUpdatingEnabled()
		{
			return this.getOwnerGraphManager() != null && ((TSDGraphManager)this.getOwnerGraphManager()).isBoundsUpdatingEnabled();
		}
		// Overridable default read by InitializeMembers when it sets geometry change notification.
		public virtual bool isGeometryChangeNotifiedByDefault()
		{
			return true;
		}
		// Checks the topmost node at the point first, the last one in node order touching it. If
		// that node is expanded, its own connectors are tested and tsp itself is converted in
		// place into the child graph's coordinates for a recursive check. Otherwise, or when that
		// fails, nodes are scanned backward with tsp as it now stands.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverConnector(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(new global::com.soldetro.drawing.geometry.TSConstRect(tsp, tsp), null);
			bool result;
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				bool overConnector = topNode.isOverConnector(tsp);
				childGraph.inverseExpandedTransformPoint(this, tsp);
				result = overConnector || childGraph.isLocallyOverConnector(tsp);
			}
			else
			{
				result = false;
			}
			if (!result)
			{
				TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
				while (cell != null)
				{
					TSDNode node = (TSDNode)cell.getObject();
					if (node.isVisible() && node.isLocallyOverConnector(tsp))
					{
						return true;
					}
					cell = cell.getPrevious();
				}
			}
			return result;
		}
		// Unlike isLocallyOverConnector, this converts a copy of the point for the child graph, so
		// the backward scan uses the caller's coordinates. That scan visits every node's
		// connectors and checks only connector visibility.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverConnectorLabel(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(new global::com.soldetro.drawing.geometry.TSConstRect(tsp, tsp), null);
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				TSPoint childPoint = new TSPoint(tsp);
				childGraph.inverseExpandedTransformPoint(this, childPoint);
				if (childGraph.isLocallyOverConnectorLabel(childPoint))
				{
					return true;
				}
			}
			TSDListCell nodeCell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (nodeCell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)nodeCell.getObject();
				TSDListCell connectorCell = ((TSDLList)node.connectors()).lastCell();
				while (true)
				{
					if (connectorCell == null)
					{
						break;
					}
					TSConnector connector = (TSConnector)connectorCell.getObject();
					if (connector.isVisible() && connector.isLocallyOverLabel(tsp))
					{
						return true;
					}
					connectorCell = connectorCell.getPrevious();
				}
				nodeCell = nodeCell.getPrevious();
			}
			return false;
		}
		// Intergraph edges whose transform graph is this one are tested first. Then the topmost
		// expanded node's child graph is searched after tsp is converted in place, and finally own
		// visible edges are scanned backward.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverEdgeLabel(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
			List intergraphEdges = ownerGraphManager.intergraphEdges();
			if (intergraphEdges.size() > 0)
			{
				Iterator enumerator = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					TSDGraph transformGraph = (TSDGraph)intergraphEdge.getTransformGraph();
					if (transformGraph == this && intergraphEdge.isViewable() && intergraphEdge.isVisible() && intergraphEdge.isLocallyOverLabel(tsp))
					{
						return true;
					}
				}
			}
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(new global::com.soldetro.drawing.geometry.TSConstRect(tsp, tsp), null);
			bool result;
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				childGraph.inverseExpandedTransformPoint(this, tsp);
				result = childGraph.isLocallyOverEdgeLabel(tsp);
			}
			else
			{
				result = false;
			}
			if (!result)
			{
				TSDListCell cell = ((TSDLList)this.edgeSet).lastCell();
				while (cell != null)
				{
					TSDEdge edge = (TSDEdge)cell.getObject();
					if (edge.isVisible() && edge.isLocallyOverLabel(tsp))
					{
						return true;
					}
					cell = cell.getPrevious();
				}
			}
			return result;
		}
		// Scans nodes backward and decides on the first visible node containing the point: a
		// collapsed node counts as a hit, while for an expanded node a hit on its frame counts,
		// and otherwise tsp is converted in place and the child graph decides.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverNode(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
			while (true)
			{
				if (cell == null)
				{
					break;
				}
				TSDNode node = (TSDNode)cell.getObject();
				if (node.isVisible() && node.locallyContains(tsp))
				{
					if (node.isExpanded())
					{
						if (node.locallyIntersectsNodeFrame(tsp))
						{
							return true;
						}
						TSDGraph childGraph = (TSDGraph)node.getChildGraph();
						childGraph.inverseExpandedTransformPoint(this, tsp);
						return childGraph.isLocallyOverNode(tsp);
					}
					else
					{
						return true;
					}
				}
				cell = cell.getPrevious();
			}
			return false;
		}
		// Tries the topmost expanded node's child graph with tsp converted in place, then scans
		// nodes backward for a visible node whose label is under the point.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverNodeLabel(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(new global::com.soldetro.drawing.geometry.TSConstRect(tsp, tsp), null);
			bool result;
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				childGraph.inverseExpandedTransformPoint(this, tsp);
				result = childGraph.isLocallyOverNodeLabel(tsp);
			}
			else
			{
				result = false;
			}
			if (!result)
			{
				TSDListCell cell = ((TSDLList)this.nodeSet).lastCell();
				while (cell != null)
				{
					TSDNode node = (TSDNode)cell.getObject();
					if (node.isVisible() && node.isLocallyOverLabel(tsp))
					{
						return true;
					}
					cell = cell.getPrevious();
				}
			}
			return result;
		}
		// Intergraph edges whose transform graph is this one come first; then the topmost expanded
		// node's child graph is searched with a converted copy of the rectangle; own visible edges
		// are scanned only when that search fails.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverPathEdge(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
			List intergraphEdges = ownerGraphManager.intergraphEdges();
			if (intergraphEdges.size() > 0)
			{
				Iterator enumerator = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					TSDGraph transformGraph = (TSDGraph)intergraphEdge.getTransformGraph();
					if (transformGraph == this && intergraphEdge.isViewable() && intergraphEdge.isVisible() && intergraphEdge.isLocallyOverPathEdge(tscr))
					{
						return true;
					}
				}
			}
			int overPathEdge = 0;
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(tscr, null);
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				TSRect childRect = new TSRect(tscr);
				childGraph.inverseExpandedTransformRect(this, childRect);
				overPathEdge = ((childGraph.isLocallyOverPathEdge(childRect)) ? 1 : 0);
			}
			Iterator enumerator2 = this.edges().iterator();
			if (overPathEdge == 0)
			{
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)enumerator2.next();
					if (edge.isVisible() && edge.isLocallyOverPathEdge(tscr))
					{
						return true;
					}
				}
			}
			return overPathEdge != 0;
		}
		// Same order as isLocallyOverEdgeLabel: intergraph edges, then the topmost expanded node's
		// child graph with tsp converted in place, then own edges backward.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverPathNode(global::com.soldetro.drawing.geometry.TSPoint tsp)
		{
			PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
			List intergraphEdges = ownerGraphManager.intergraphEdges();
			if (intergraphEdges.size() > 0)
			{
				Iterator enumerator = intergraphEdges.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					TSDEdge intergraphEdge = (TSDEdge)enumerator.next();
					TSDGraph transformGraph = (TSDGraph)intergraphEdge.getTransformGraph();
					if (transformGraph == this && intergraphEdge.isViewable() && intergraphEdge.isVisible() && intergraphEdge.isLocallyOverPathNode(tsp))
					{
						return true;
					}
				}
			}
			TSDNode topNode = this.getLocalLastNodeTouchingBounds(new global::com.soldetro.drawing.geometry.TSConstRect(tsp, tsp), null);
			bool result;
			if (topNode != null && topNode.isExpanded())
			{
				TSDGraph childGraph = (TSDGraph)topNode.getChildGraph();
				childGraph.inverseExpandedTransformPoint(this, tsp);
				result = childGraph.isLocallyOverPathNode(tsp);
			}
			else
			{
				result = false;
			}
			if (!result)
			{
				TSDListCell cell = ((TSDLList)this.edgeSet).lastCell();
				while (cell != null)
				{
					TSDEdge edge = (TSDEdge)cell.getObject();
					if (edge.isVisible() && edge.isLocallyOverPathNode(tsp))
					{
						return true;
					}
					cell = cell.getPrevious();
				}
			}
			return result;
		}
		// Each isOver method copies the anchor-space point, maps it into local coordinates and
		// runs the matching local test, leaving the caller's point untouched.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverConnector(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverConnector(point);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverConnectorLabel(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverConnectorLabel(point);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverEdgeLabel(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverEdgeLabel(point);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverNode(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverNode(point);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverNodeLabel(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverNodeLabel(point);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverPathNode(global::com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			TSPoint point = new TSPoint(tscp);
			this.inverseExpandedTransformPoint(point);
			return this.isLocallyOverPathNode(point);
		}
		public virtual bool isUpdateOriginalMargins()
		{
			return this.updateOriginalMargins;
		}
		// Parameters are left, bottom, right and top in local coordinates, the order used by
		// intersects and distanceTo when they pass a converted rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double localDistanceTo(double d1, double d2, double d3, double d4)
		{
			return this.localBounds.distanceToRect(d1, d2, d3, d4);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool locallyIntersects(double d1, double d2, double d3, double d4)
		{
			return this.localBounds.intersects(d1, d2, d3, d4);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool locallyIntersects(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			return this.localBounds.intersects(tscr);
		}
		// Factory used by allocateHideGraph; a subclass can override it to give hide graphs its
		// own type.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph newHideGraph()
		{
			return new TSDGraph();
		}
		// Does nothing unless the parent member exists and is expanded; the nesting manager then
		// refits that parent node to this graph's new bounds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void notifyParentOnBoundsUpdate()
		{
			PrinoVanMember prinoVanMember = this.getParent();
			if (prinoVanMember != null && prinoVanMember.isExpanded())
			{
				TSNestingManager nestingManager = TSNestingManager.getManager((TSDGraphManager)this.getOwnerGraphManager());
				nestingManager.updateOnNestedGraphBoundsChange((TSDNode)prinoVanMember);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void nullifyUtilityObject()
		{
			base.nullifyUtilityObject();
			if (this.hideGraph() != null)
			{
				this.hideGraph().nullifyUtilityObject();
			}
		}
		public virtual int numberOfConnectorLabels()
		{
			return this.connectorLabelCount;
		}
		public virtual int numberOfConnectors()
		{
			return this.connectorCount;
		}
		public virtual int numberOfEdgeLabels()
		{
			return this.edgeLabelCount;
		}
		public virtual int numberOfNodeLabels()
		{
			return this.nodeLabelCount;
		}
		// Adds labels and connectors from the counters to the base count, without walking the
		// graph.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int numberOfObjects()
		{
			return base.numberOfObjects() + this.numberOfLabels() + this.numberOfConnectors();
		}
		public virtual void setHideGraph(bool b)
		{
			int num;
			if (b)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if (num != 0)
			{
				this.stateFlags |= 1;
			}
			else
			{
				this.stateFlags &= -2;
			}
		}
		// Does nothing when the geometry is unchanged. The old bounds are copied only when events
		// are firing, because only the event needs them. The stale flag is cleared, the new
		// geometry copied into localBounds, and a drawing change event fired with the old and new
		// rectangles.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			if (!tscr.equalGeometry(this.localBounds))
			{
				int firingEvents = this.isFiringEvents() ? 1 : 0;
				global::com.soldetro.drawing.geometry.TSConstRect oldBounds;
				if (firingEvents != 0)
				{
					TSConstRect.RunStaticInit();
					oldBounds = new TSConstRect((TSConstRect)this.localBounds);
				}
				else
				{
					oldBounds = null;
				}
				global::com.soldetro.drawing.geometry.TSConstRect tscr2 = oldBounds;
				this.setBoundsStale(false);
				this.localBounds.setBounds(tscr);
				if (firingEvents != 0)
				{
					global::com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
					this.fireEvent(new global::com.soldetro.drawing.events.TSDrawingChangeEvent(8388608L, new global::com.soldetro.drawing.events.TSDrawingChangeEventData(this, tscr2, tscr)));
				}
			}
		}
		// When updateOriginalMargins is set, the four margins are reset to their original values
		// with coalescing switched on, and the previous coalescing state is restored. The parent
		// is told only when the frame rectangle changed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void updateMargins()
		{
			if (this.isUpdateOriginalMargins())
			{
				TSRect.Initialize();
				TSRect previousFrame = new TSRect(this.getLocalFrameBounds());
				PrinoVanTailor tailor = this.getTailor();
				int wasCoalesce = this.isCoalesce() ? 1 : 0;
				this.setCoalesce(true);
				tailor.setTopMargin(tailor.getOriginalTopMargin());
				tailor.setBottomMargin(tailor.getOriginalBottomMargin());
				tailor.setLeftMargin(tailor.getOriginalLeftMargin());
				tailor.setRightMargin(tailor.getOriginalRightMargin());
				this.setCoalesce(wasCoalesce != 0);
				if (!this.getLocalFrameBounds().equalGeometry(previousFrame))
				{
					this.notifyParentOnBoundsUpdate();
				}
			}
		}
		// The hide graph is asked only when the base object reports its utility object not in use.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool utilityObjectInUse()
		{
			bool inUse = base.utilityObjectInUse() ? true : false;
			if (!inUse && this.hideGraph() != null)
			{
				inUse = (this.hideGraph().utilityObjectInUse() ? true : false);
			}
			return inUse ? true : false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void resetNullifableMembers()
		{
			base.resetNullifableMembers();
		}
		// Resets base members and then this graph's own members through InitializeMembers.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void resetMembersToDefault()
		{
			base.resetMembersToDefault();
			this.InitializeMembers();
		}
		// tsde is not used; the search runs on the two nodes alone.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getMetaEdge(TSDEdge tsde, TSDNode tsdn1, TSDNode tsdn2)
		{
			return this.getMetaEdge(tsdn1, tsdn2);
		}
		// Appends meta edges of this graph to l: own edges always, disconnected edges when b1 is
		// true, and the hide graph's edges and disconnected edges when b2 is true and a hide graph
		// exists. A null list is ignored.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void buildMetaEdges(List l, bool b1, bool b2)
		{
			if (l != null)
			{
				Iterator iterator = this.edges().iterator();
				TSDEdge edge;
				while (iterator.hasNext())
				{
					edge = (TSDEdge)iterator.next();
					if (edge.isMetaEdge())
					{
						l.add(edge);
					}
				}
				if (b1)
				{
					iterator = this.disconnectedEdges().iterator();
					while (iterator.hasNext())
					{
						edge = (TSDEdge)iterator.next();
						if (edge.isMetaEdge())
						{
							l.add(edge);
						}
					}
				}
				if (b2 && this.hideGraph() != null)
				{
					if (this.hideGraph().numberOfEdges() != 0 || this.hideGraph().numberOfDisconnectedEdges() != 0)
					{
						iterator = this.hideGraph().edges().iterator();
						while (iterator.hasNext())
						{
							edge = (TSDEdge)iterator.next();
							if (edge.isMetaEdge())
							{
								l.add(edge);
							}
						}
						iterator = this.hideGraph().disconnectedEdges().iterator();
						while (iterator.hasNext())
						{
							edge = (TSDEdge)iterator.next();
							if (edge.isMetaEdge())
							{
								l.add(edge);
							}
						}
					}
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstSize getSize()
		{
			return this.getLocalSize();
		}
		// Each node is reassigned its original width and height, and the bounds are then
		// recomputed once for the whole graph.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void restoreOriginalNodeSizes()
		{
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				node.assignSize(node.getOriginalWidth(), node.getOriginalHeight());
			}
			this.updateBounds(true);
		}
		// The query rectangle is mapped into local coordinates instead of mapping the bounds
		// outward; the double overload and distanceTo work the same way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool intersects(TSConstRect tscr)
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect rect = new TSRect(tscr);
				this.inverseExpandedTransformRect(rect);
				return this.locallyIntersects((TSConstRect)rect);
			}
			return this.locallyIntersects(tscr);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool intersects(double d1, double d2, double d3, double d4)
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect rect = new TSRect(d1, d2, d3, d4);
				this.inverseExpandedTransformRect(rect);
				return this.locallyIntersects(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
			}
			return this.locallyIntersects(d1, d2, d3, d4);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distanceTo(double d1, double d2, double d3, double d4)
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect rect = new TSRect(d1, d2, d3, d4);
				this.inverseExpandedTransformRect(rect);
				return this.localDistanceTo(rect.getLeft(), rect.getBottom(), rect.getRight(), rect.getTop());
			}
			return this.localDistanceTo(d1, d2, d3, d4);
		}
		// Covers own edges and intergraph edges whose common graph is this one; the manager is
		// used without a null check.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAllPathNodesVisited(bool b)
		{
			Iterator iterator = this.edges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				edge.setAllPathNodesVisited(b);
			}
			PrinoVanManager ownerGraphManager = this.getOwnerGraphManager();
			List intergraphEdges = ownerGraphManager.intergraphEdges();
			if (intergraphEdges.size() > 0)
			{
				Iterator intergraphIterator = intergraphEdges.iterator();
				while (intergraphIterator.hasNext())
				{
					TSDEdge intergraphEdge = (TSDEdge)intergraphIterator.next();
					TSDGraph commonGraph = ((TSDGraphManager)this.getOwnerGraphManager()).GetEdgeCommonGraph(intergraphEdge);
					if (commonGraph == this)
					{
						intergraphEdge.setAllPathNodesVisited(b);
					}
				}
			}
		}
		// Only connectors of nodes in this graph are changed; hidden nodes are not visited.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAllConnectorsVisited(bool b)
		{
			Iterator iterator = this.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				Iterator connectorIterator = node.connectors().iterator();
				while (connectorIterator.hasNext())
				{
					TSConnector connector = (TSConnector)connectorIterator.next();
					connector.setVisited(b);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverPathEdge(TSConstRect tscr)
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect rect = new TSRect(tscr);
				this.inverseExpandedTransformRect(rect);
				return this.isLocallyOverPathEdge(rect);
			}
			return this.isLocallyOverPathEdge(tscr);
		}
		// Tests run in a fixed order and stop at the first hit: node, edge label, path node, node
		// label, connector label, connector.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverSolidGeometricGraphObject(TSConstPoint tscp)
		{
			return this.isOverNode(tscp) || this.isOverEdgeLabel(tscp) || this.isOverPathNode(tscp) || this.isOverNodeLabel(tscp) || this.isOverConnectorLabel(tscp) || this.isOverConnector(tscp);
		}
		// The obsolete anchor-space queries from here on each copy the rectangle, map it into
		// local coordinates and call the matching local query, so the caller's rectangle is never
		// changed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getNodesTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalNodesTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDNode getFirstNodeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstNodeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDNode getLastNodeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastNodeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getEdgesTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalEdgesTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getFirstEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLastEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getIntergraphEdgesTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalIntergraphEdgesTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getFirstIntergraphEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstIntergraphEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSDEdge getLastIntergraphEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastIntergraphEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getConnectorsTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalConnectorsTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnector getFirstConnectorTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstConnectorTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnector getLastConnectorTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastConnectorTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getPathEdgesTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalPathEdgesTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPEdge getFirstPathEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstPathEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPEdge getLastPathEdgeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastPathEdgeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getPathNodesTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalPathNodesTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPNode getFirstPathNodeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstPathNodeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSPNode getLastPathNodeTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastPathNodeTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getNodeLabelsTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalNodeLabelsTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSNodeLabel getFirstNodeLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstNodeLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSNodeLabel getLastNodeLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastNodeLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getEdgeLabelsTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalEdgeLabelsTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSEdgeLabel getFirstEdgeLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstEdgeLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSEdgeLabel getLastEdgeLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastEdgeLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getConnectorLabelsTouchingBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalConnectorLabelsTouchingBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnectorLabel getFirstConnectorLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalFirstConnectorLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual TSConnectorLabel getLastConnectorLabelTouchingBounds(TSConstRect tscr, TSGeometricObject tsgo)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalLastConnectorLabelTouchingBounds(rect, tsgo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getNodesInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalNodesInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getEdgesInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalEdgesInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getConnectorsInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalConnectorsInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getPathEdgesInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalPathEdgesInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getPathNodesInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalPathNodesInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getNodeLabelsInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalNodeLabelsInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getEdgeLabelsInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalEdgeLabelsInsideBounds(rect, l);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List getConnectorLabelsInsideBounds(TSConstRect tscr, List l)
		{
			TSRect rect = new TSRect(tscr);
			this.inverseExpandedTransformRect(rect);
			return this.getLocalConnectorLabelsInsideBounds(rect, l);
		}
		// Edge labels count toward this graph only while the edge is connected; the disconnect
		// hook below removes them again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onEdgeBecomesConnected(TSEdge tse)
		{
			base.onEdgeBecomesConnected(tse);
			this.edgeLabelCount += ((TSDEdge)tse).numberOfLabels();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onEdgeBecomesDisconnected(TSEdge tse)
		{
			base.onEdgeBecomesDisconnected(tse);
			this.edgeLabelCount -= ((TSDEdge)tse).numberOfLabels();
		}
		// Called with the node's current label, connector label and connector counts;
		// RemoveNodeCounts must see the same counts for the counters to return to their earlier
		// values.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddNodeCounts(TSNode node)
		{
			this.nodeLabelCount += ((TSDNode)node).numberOfLabels();
			this.connectorLabelCount += ((TSDNode)node).numberOfConnectorLabels();
			this.connectorCount += ((TSDNode)node).numberOfConnectors();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RemoveNodeCounts(TSNode node)
		{
			this.nodeLabelCount -= ((TSDNode)node).numberOfLabels();
			this.connectorLabelCount -= ((TSDNode)node).numberOfConnectorLabels();
			this.connectorCount -= ((TSDNode)node).numberOfConnectors();
		}
		// Converts anchor-space bounds into local coordinates when this graph is not the anchor,
		// then stores them through setLocalBounds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetBoundsInAnchorSpace(TSConstRect bounds)
		{
			if (this.isExpandedTransformRequired())
			{
				TSRect rect = new TSRect(bounds);
				this.inverseExpandedTransformRect(rect);
				this.setLocalBounds(rect);
			}
			else
			{
				this.setLocalBounds(bounds);
			}
		}
		// Forwards to the manager, so the setting applies to every graph that manager owns.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual void setBoundsUpdatingEnabled(bool b)
		{
			if (this.getOwnerGraphManager() != null)
			{
				((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(b);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual bool getUpdateOriginalMargins()
		{
			return this.isUpdateOriginalMargins();
		}
		// Bounds updating is off on the manager during the base transfer and switched on
		// afterwards. This graph then takes over the source's hide state and link, points the
		// linked graph back at this one, clears the source's link, and has the manager recompute
		// bounds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void transfer(PrinoVan tsg)
		{
			((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(false);
			base.transfer(tsg);
			TSDGraph source = (TSDGraph)tsg;
			this.setHideGraph(source.isHideGraph());
			this.hideOrHideFromGraph = source.hideOrHideFromGraph;
			if (this.hideOrHideFromGraph != null)
			{
				this.hideOrHideFromGraph.hideOrHideFromGraph = this;
			}
			source.hideOrHideFromGraph = null;
			((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(true);
			((TSDGraphManager)this.getOwnerGraphManager()).updateBounds();
		}
		// Copies tailor settings, bounds, the stale flag, notification and the three state bits
		// from another graph; the transform becomes a clone rather than a shared object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(object obj, bool b)
		{
			base.copy(obj, b);
			if (obj is TSDGraph)
			{
				TSDGraph source = (TSDGraph)obj;
				this.tailor.copy(source.tailor);
				this.localBounds.setBounds((TSConstRect)source.localBounds);
				this.boundsStale = source.boundsStale;
				this.setGeometryChangeNotified(source.isGeometryChangeNotified());
				this.setHideGraph(source.isHideGraph());
				this.setViewability(source.isViewable());
				this.setUnderAnchorGraph(source.isUnderAnchorGraph());
				this.transform = source.getClonedTransform();
			}
		}
		// Saves geometry notification and the manager's bounds-updating switch, turns both off for
		// the base duplication, then restores them and recomputes bounds. When b3 is true and the
		// source has a hide graph, a hide graph is allocated here, recorded as the source's
		// utility object, and filled from the source's.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void duplicateTopology(PrinoVan tsg, bool b1, bool b2, bool b3)
		{
			bool wasGeometryChangeNotified = this.isGeometryChangeNotified();
			bool wasBoundsUpdatingEnabled = this.isBoundsUpdatingEnabled();
			this.setGeometryChangeNotified(false);
			if (this.getOwnerGraphManager() != null)
			{
				((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(false);
			}
			base.duplicateTopology(tsg, b1, b2, b3);
			if (tsg is TSDGraph && b3)
			{
				TSDGraph source = (TSDGraph)tsg;
				TSDGraph sourceHideGraph = source.hideGraph();
				if (sourceHideGraph != null)
				{
					TSDGraph targetHideGraph = this.allocateHideGraph();
					sourceHideGraph.setUtilityObject(targetHideGraph);
					targetHideGraph.copy(sourceHideGraph, b1, (Map)null, (Map)null, true, true);
				}
			}
			this.setGeometryChangeNotified(wasGeometryChangeNotified);
			if (this.getOwnerGraphManager() != null)
			{
				((TSDGraphManager)this.getOwnerGraphManager()).setBoundsUpdatingEnabled(wasBoundsUpdatingEnabled);
			}
			this.updateBounds(true);
		}
		// A graph under a parent member is detached from it and discarded by the manager before
		// the base dispose runs.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void dispose()
		{
			if (this.getParent() != null)
			{
				this.getParent().setChildGraph((PrinoVan)null);
				this.getOwnerGraphManager().discard((PrinoVan)this);
			}
			base.dispose();
		}
		// Continues the numbering from the base objects into hidden nodes, then hidden edges and
		// hidden disconnected edges, and returns the next free number. Example: if the base
		// assigns up to 10 and there are two hidden nodes, they get the next two numbers in order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long assignIDs(PrinoVanObjectTable tsgot, long l)
		{
			l = base.assignIDs(tsgot, l);
			Iterator iterator;
			if (TSHidingManager.hasHiddenNodes(this))
			{
				iterator = this.hideGraph().nodes().iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					l = node.assignIDs(tsgot, l);
				}
			}
			if (TSHidingManager.hasHiddenEdges(this))
			{
				iterator = this.hideGraph().edges().iterator();
				TSDEdge edge;
				while (iterator.hasNext())
				{
					edge = (TSDEdge)iterator.next();
					l = edge.assignIDs(tsgot, l);
				}
				iterator = this.hideGraph().disconnectedEdges().iterator();
				while (iterator.hasNext())
				{
					edge = (TSDEdge)iterator.next();
					l = edge.assignIDs(tsgot, l);
				}
			}
			return l;
		}
		// Both factories return a plain drawing node; the int argument is not used.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSNode newNode()
		{
			return new TSDNode();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSNode newNode(int i)
		{
			return new TSDNode();
		}
		// Edges come from the graph manager; these overrides throw so that addEdge must go through
		// the manager.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSEdge newEdge()
		{
			throw new UnsupportedOperationException("This cannot be used at this level. Use the graph manager's newEdge method instead.");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSEdge newEdge(int i)
		{
			throw new UnsupportedOperationException("This cannot be used at this level. Use the graph manager's newEdge method instead.");
		}
		// Same as addEdge(TSNode, TSNode), passing i to the manager's factory.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSEdge addEdge(int i, TSNode tsn1, TSNode tsn2)
		{
			TSEdge edge = ((TSDGraphManager)this.getOwnerGraphManager()).newEdge(i);
			edge.setSourceNode(tsn1);
			edge.setTargetNode(tsn2);
			this.insert(edge);
			return edge;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isMainDisplayGraph()
		{
			return this == this.getMainDisplayGraph();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildConnectors()
		{
			return this.buildConnectors(0);
		}
		// Reserves room for numberOfObjects when the list type allows it. The order is each node
		// followed by its labels, its connectors and their labels, then each edge with its labels,
		// then each disconnected edge with its labels. Objects in the hide graph are not included.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void buildAllObjects(List l)
		{
			if (l is global::com.soldetro.common.ICapacityList)
			{
				((global::com.soldetro.common.ICapacityList)l).ensureCapacity(this.numberOfObjects());
			}
			else if (l is ArrayList)
			{
				((ArrayList)l).ensureCapacity(this.numberOfObjects());
			}
			else if (l is Vector)
			{
				((Vector)l).ensureCapacity(this.numberOfObjects());
			}
			Iterator nodeIterator = this.nodes().iterator();
			Iterator edgeIterator = this.edges().iterator();
			Iterator disconnectedEdgeIterator = this.disconnectedEdges().iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				l.add(node);
				l.addAll((Collection)node.labels());
				l.addAll((Collection)node.connectors());
				Iterator connectorIterator = node.connectors().iterator();
				while (connectorIterator.hasNext())
				{
					l.addAll((Collection)((TSConnector)connectorIterator.next()).labels());
				}
			}
			TSDEdge edge;
			while (edgeIterator.hasNext())
			{
				edge = (TSDEdge)edgeIterator.next();
				l.add(edge);
				l.addAll((Collection)edge.labels());
			}
			while (disconnectedEdgeIterator.hasNext())
			{
				edge = (TSDEdge)disconnectedEdgeIterator.next();
				l.add(edge);
				l.addAll((Collection)edge.labels());
			}
		}
		// b true keeps the result in local coordinates; false maps it into anchor space. A TSRect
		// result is transformed in place, which is safe because getLocalViewBounds always builds a
		// new rectangle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect getViewBounds(bool b)
		{
			TSConstRect viewBounds = this.getLocalViewBounds();
			if (!b)
			{
				TSRect rect = (viewBounds is TSRect) ? (TSRect)viewBounds : new TSRect(viewBounds);
				this.expandedTransformRect(rect);
				return rect;
			}
			return viewBounds;
		}
		// Runs the inverse whenever an anchor exists, including when it is this graph, which
		// leaves the size unchanged and returns true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inverseExpandedTransformSize(TSSize tss)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			return anchorGraph != null && this.inverseExpandedTransformSize(anchorGraph, tss);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseExpandedTransformX(double d)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			if (anchorGraph != null)
			{
				return this.inverseExpandedTransformX(anchorGraph, d);
			}
			return d;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseExpandedTransformY(double d)
		{
			TSDGraph anchorGraph = this.getAnchorGraph();
			if (anchorGraph != null)
			{
				return this.inverseExpandedTransformY(anchorGraph, d);
			}
			return d;
		}
		// Combines this graph's path out to the common nested owner with the inverse of other's
		// path from it. Example: this graph's offset 2 and scale 3 with other's inverse offset 4
		// and scale 0.5 give offset 2 + 4 * 3 = 14 and scale 1.5. When other is this graph,
		// identity values stay in place and false is returned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool ComputeTransformBetween(TSDGraph other, TSPoint offset, TSPoint scale)
		{
			offset.setLocation(0.0, 0.0);
			scale.setLocation(1.0, 1.0);
			if (other != this)
			{
				TSPoint otherOffset = new TSPoint();
				TSPoint otherScale = new TSPoint(1.0, 1.0);
				TSDGraphManager manager = (TSDGraphManager)base.getOwner();
				TSNestingManager nestingManager = TSNestingManager.getManager(manager);
				TSDGraph commonGraph = nestingManager.getCommonNestedGraphOwner(this, other);
				if (other.ComputeInverseTransformToGraph(commonGraph, otherOffset, otherScale) && this.ComputeTransformToGraph(commonGraph, offset, scale))
				{
					offset.setLocation(offset.getX() + otherOffset.getX() * scale.getX(), offset.getY() + otherOffset.getY() * scale.getY());
					scale.setLocation(scale.getX() * otherScale.getX(), scale.getY() * otherScale.getY());
					return true;
				}
			}
			return false;
		}
		public override int levelNumber()
		{
			return 1;
		}
		// A hide graph or an unowned graph is unreachable. Otherwise the climb goes from this
		// graph through each owned parent's transform graph until it reaches the greatest ancestor
		// of the main display graph; a missing or unowned parent on the way makes it unreachable.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isReachable()
		{
			TSDGraph graph = this;
			if (graph.isHideGraph() || !graph.isOwned())
			{
				return false;
			}
			TSDGraphManager graphManager = (TSDGraphManager)this.getOwnerGraphManager();
			TSDGraph greatestAncestor = (TSDGraph)graphManager.getMainDisplayGraph().getGreatestAncestor();
			while (graph != null && graph != greatestAncestor && !graph.isHideGraph())
			{
				PrinoVanMember parent = graph.getParent();
				if (parent != null && parent.isOwned())
				{
					graph = (TSDGraph)parent.getTransformGraph();
				}
				else
				{
					return false;
				}
			}
			return graph != null && !graph.isHideGraph();
		}
		// Only stored and returned here; the constructor sets it to true.
		public virtual void setAspectRatioCall(bool b)
		{
			this.aspectRatioCall = b;
		}
		public virtual bool getAspectRatioCall()
		{
			return this.aspectRatioCall;
		}
		// Appends the bounds and the stale state to the base description; the builder is sized at
		// the base length plus 64 characters.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getAttributeString()
		{
			string baseString = base.getAttributeString();
			java.lang.StringBuilder builder = new java.lang.StringBuilder((baseString == null) ? 64 : (java.lang.String.instancehelper_length(baseString) + 64));
			builder.append(baseString);
			builder.append(TSSystem.eol);
			builder.append("\tbounds = ");
			builder.append((object)this.localBounds);
			builder.append(TSSystem.eol);
			builder.append("\tstaleBounds = ");
			builder.append(this.areBoundsStale());
			return builder.toString();
		}
		// A hide graph reports the graph it hides from, so geometry for hidden content is handled
		// in that graph's space.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PrinoVan getTransformGraph()
		{
			if (this.isHideGraph())
			{
				return this.hideFromGraph();
			}
			return this;
		}
		// The explicit interface members from here on forward to the public methods of the same
		// names.
		[HideFromJava]
		long global::com.soldetro.graph.TSAbstractGraphObject.getID()
		{
			return this.getID();
		}
		[HideFromJava]
		bool global::com.soldetro.graph.TSAbstractGraphObject.isOwned()
		{
			return this.isOwned();
		}
		[HideFromJava]
		PrinoVan global::com.soldetro.graph.TSAbstractGraphObject.getOwnerGraph()
		{
			return this.getOwnerGraph();
		}
		[HideFromJava]
		global::com.soldetro.graph.PrinoVanObject global::com.soldetro.graph.TSAbstractGraphObject.getOwner()
		{
			return this.getOwner();
		}
		[HideFromJava]
		object global::com.soldetro.graph.TSAbstractGraphObject.getName()
		{
			return this.getName();
		}
		[HideFromJava]
		object global::com.soldetro.graph.TSAbstractGraphObject.getTag()
		{
			return this.getTag();
		}
		[HideFromJava]
		void global::com.soldetro.graph.TSAbstractGraphObject.setName(object o)
		{
			this.setName(o);
		}
		[HideFromJava]
		void global::com.soldetro.graph.TSAbstractGraphObject.setTag(object o)
		{
			this.setTag(o);
		}
		[HideFromJava]
		string global::com.soldetro.graph.TSAbstractGraphObject.getText()
		{
			return this.getText();
		}
		[HideFromJava]
		object global::com.soldetro.graph.TSAbstractGraphObject.getUserObject()
		{
			return this.getUserObject();
		}
		[HideFromJava]
		void global::com.soldetro.graph.TSAbstractGraphObject.setUserObject(object o)
		{
			this.setUserObject(o);
		}
		[HideFromJava]
		bool global::com.soldetro.graph.TSAbstractGraphObject.isVisible()
		{
			return this.isVisible();
		}
		[HideFromJava]
		void global::com.soldetro.graph.TSAbstractGraphObject.setVisible(bool b)
		{
			this.setVisible(b);
		}
		[HideFromJava]
		protected TSDGraph(System.Runtime.Serialization.SerializationInfo A_1, System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
		{
		}
	}
}
