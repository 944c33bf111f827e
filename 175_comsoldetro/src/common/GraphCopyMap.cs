using System;
namespace com.soldetro.common
{
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using PrinoVanManager = com.soldetro.graph.PrinoVanManager;
	using TSEdge = com.soldetro.graph.TSEdge;
	using TSNode = com.soldetro.graph.TSNode;
	using TSDNode = com.soldetro.drawing.TSDNode;
	using TSDEdge = com.soldetro.drawing.TSDEdge;
	using TSNodeLabel = com.soldetro.drawing.TSNodeLabel;
	using TSEdgeLabel = com.soldetro.drawing.TSEdgeLabel;
	using TSHashMap = com.soldetro.util.TSHashMap;
	using Map = java.util.Map;
	using Iterator = java.util.Iterator;

	/// <summary>
	/// Records how a drawing and its working copy correspond: node and edge copies, label copies,
	/// drawing nodes, the node that stands for each sub-graph, and per-edge data. Every lookup goes
	/// through a plain map, so an element with no recorded partner yields null.
	/// </summary>
	public class GraphCopyMap : java.lang.Object
	{
		/// <summary>
		/// Returns null when no copy was recorded for the edge.
		/// </summary>
		public virtual TSEdge GetEdgeCopy(TSEdge tse)
		{
			return (TSEdge) edgeCopies.get(tse);
		}
		public virtual TSNode GetNodeCopy(TSNode tsn)
		{
			return (TSNode) nodeCopies.get(tsn);
		}
		internal virtual void SetGraphManager(PrinoVanManager o)
		{
			this.graphManager = o;
		}
		private PrinoVan sourceGraph;
		private PrinoVan targetGraph;
		private PrinoVanManager graphManager;
		private Map graphByNode;
		/// <summary>
		/// All maps start empty. The manager and graphs are stored as given and may be null, as the
		/// parameterless constructor shows.
		/// </summary>
		public GraphCopyMap(PrinoVanManager tsgm, PrinoVan tsg1, PrinoVan tsg2)
		{
			
			this.graphByNode = new TSHashMap();
			this.nodeByGraph = new TSHashMap();
			this.edgeCopies = new TSHashMap();
			this.nodeLabelCopies = new TSHashMap();
			this.edgeLabelCopies = new TSHashMap();
			this.edgeData = new TSHashMap();
			this.edgeExtras = new TSHashMap();
			this.SetGraphManager(tsgm);
			this.SetSourceGraph(tsg1);
			this.SetTargetGraph(tsg2);
			this.drawingNodes = new TSHashMap();
			this.nodeCopies = new TSHashMap();
			this.drawingEdgeCopies = new TSHashMap();
			this.edgeCopies = new TSHashMap();
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Leaves the manager and both graphs null until the setters are called.
		/// </summary>
		[System.Obsolete]
		public GraphCopyMap() : this((PrinoVanManager) null, (PrinoVan) null, (PrinoVan) null)
		{
			System.GC.KeepAlive(this);
		}
		public virtual void  SetSourceGraph(PrinoVan tsg)
		{
			this.sourceGraph = tsg;
		}
		
		internal virtual void  SetTargetGraph(PrinoVan o)
		{
			this.targetGraph = o;
		}
		
		private Map nodeByGraph;
		private Map drawingNodes;
		private Map nodeCopies;
		private Map edgeCopies;
		private Map drawingEdgeCopies;
		private Map nodeLabelCopies;
		private Map edgeLabelCopies;
		private Map edgeData;
		private Map edgeExtras;
		/// <summary>
		/// Returns null when the node has no recorded drawing node.
		/// </summary>
		public virtual TSDNode GetDrawingNode(TSNode tsn)
		{
			return (TSDNode) this.drawingNodes.get(tsn);
		}
		
		public virtual TSNode GetNodeForGraph(PrinoVan tsg)
		{
			return (TSNode) this.nodeByGraph.get(tsg);
		}
		
		public virtual PrinoVan GetTargetGraph()
		{
			return this.targetGraph;
		}
		public virtual PrinoVan GetSourceGraph()
		{
			return this.sourceGraph;
		}
		public virtual PrinoVanManager GetGraphManager()
		{
			return this.graphManager;
		}
		
		/// <summary> Returns the drawing node at an end of an edge incident to the node
		/// associated with the specified graph.
		/// </summary>
		public virtual TSNode FindConnectedNode(PrinoVan tsg)
		{
			// The search stops at the first edge that yields a node. In-edges are searched before
			// out-edges.
			TSDNode tsdn = null;
			// The graph needs a recorded node, and every incident edge of that node needs a
			// recorded copy whose end nodes have drawing nodes.
			TSNode tsn = GetNodeForGraph(tsg);
			Iterator itr = tsn.inEdges().iterator();
			while (itr.hasNext() && (System.Object) tsdn == null)
			{
				TSEdge tse = (TSEdge) itr.next();
				TSEdge tse2 = GetEdgeCopy(tse);
				
				// The copy's source end is kept when it lies in the given graph. Otherwise the
				// target end is taken without checking its owner.
				tsdn = GetDrawingNode(tse2.getSourceNode());
				if (tsdn.getOwnerGraph() != (System.Object) tsg)
				{
					tsdn = GetDrawingNode(tse2.getTargetNode());
				}
			}
			itr = tsn.outEdges().iterator();
			while (itr.hasNext() && (System.Object) tsdn == null)
			{
				TSEdge tse1 = (TSEdge) itr.next();
				TSEdge tse2 = GetEdgeCopy(tse1);
				tsdn = GetDrawingNode(tse2.getSourceNode());
				if (tsdn.getOwnerGraph() != (System.Object) tsg)
				{
					tsdn = GetDrawingNode(tse2.getTargetNode());
				}
			}
			// Null when the node has no incident edges.
			return tsdn;
		}
		
		/// <summary> Returns the graph associated with the specified node.
		/// </summary>
		/// <param name="tsn">	The node.
		/// </param>
		public virtual PrinoVan GetGraphForNode(TSNode tsn)
		{
			return (PrinoVan) this.graphByNode.get(tsn);
		}
		
		/// <summary> Associates a node with a graph.
		/// </summary>
		/// <param name="tsn">	The node.
		/// </param>
		/// <param name="tsg">	The graph.
		/// </param>
		public virtual void  SetGraphForNode(TSNode tsn, PrinoVan tsg)
		{
			// A later call for the same node replaces the earlier graph.
			this.graphByNode.put(tsn, tsg);
		}
		
		/// <summary> Associates a graph with a node.
		/// </summary>
		/// <param name="tsg">	The graph.
		/// </param>
		/// <param name="tsn">	The node.
		/// </param>
		public virtual void  SetNodeForGraph(PrinoVan tsg, TSNode tsn)
		{
			// A later call for the same graph replaces the earlier node.
			this.nodeByGraph.put(tsg, tsn);
		}
		
		/// <summary> Associates a node with its drawing node.
		/// </summary>
		/// <param name="tsn1">	The node.
		/// </param>
		/// <param name="tsn2">	The drawing node.
		/// </param>
		public virtual void  SetDrawingNode(TSNode tsn1, TSNode tsn2)
		{
			this.drawingNodes.put(tsn1, tsn2);
		}
		
		/// <summary> Associates a node with its copy.
		/// </summary>
		/// <param name="tsn1">	The node.
		/// </param>
		/// <param name="tsn2">	The copy of the node.
		/// </param>
		public virtual void  SetNodeCopy(TSNode tsn1, TSNode tsn2)
		{
			this.nodeCopies.put(tsn1, tsn2);
		}
		
		/// <summary> Associates an edge with its copy.
		/// </summary>
		/// <param name="tse1">	The edge.
		/// </param>
		/// <param name="tse2">	The copy of the edge.
		/// </param>
		public virtual void  SetEdgeCopy(TSEdge tse1, TSEdge tse2)
		{
			this.edgeCopies.put(tse1, tse2);
		}
		
		/// <summary> Associates an edge with its drawing edge copy.
		/// </summary>
		/// <param name="tse1">	The edge.
		/// </param>
		/// <param name="tse2">	The drawing edge copy.
		/// </param>
		public virtual void  SetDrawingEdgeCopy(TSEdge tse1, TSEdge tse2)
		{
			this.drawingEdgeCopies.put(tse1, tse2);
		}
		
		/// <summary> Returns the drawing edge copy of the specified drawing edge.
		/// </summary>
		/// <param name="tsde">	The drawing edge.
		/// </param>
		public virtual TSDEdge GetDrawingEdgeCopy(TSDEdge tsde)
		{
			return (TSDEdge) this.drawingEdgeCopies.get(tsde);
		}
		
		/// <summary> Associates an edge with data.
		/// </summary>
		/// <param name="tse">	The edge.
		/// </param>
		/// <param name="obj">	The data.
		/// </param>
		public virtual void  SetEdgeData(TSEdge tse, System.Object obj)
		{
			this.edgeData.put(tse, obj);
		}
		
		/// <summary>
		/// Returns the live map, so changes made by the caller show up here too.
		/// </summary>
		public virtual Map GetEdgeData()
		{
			return this.edgeData;
		}
		
		/// <summary> Associates an edge with additional data.
		/// </summary>
		/// <param name="tse">	The edge.
		/// </param>
		/// <param name="obj">	The additional data.
		/// </param>
		public virtual void  SetEdgeExtra(TSEdge tse, System.Object obj)
		{
			this.edgeExtras.put(tse, obj);
		}
		
		/// <summary>
		/// Returns the live map, so changes made by the caller show up here too.
		/// </summary>
		public virtual Map GetEdgeExtras()
		{
			return this.edgeExtras;
		}
		
		/// <summary> Associates a node label with its copy.
		/// </summary>
		/// <param name="tsnl1">	The node label.
		/// </param>
		/// <param name="tsnl2">	The copy of the node label.
		/// </param>
		public virtual void  SetNodeLabelCopy(TSNodeLabel tsnl1, TSNodeLabel tsnl2)
		{
			this.nodeLabelCopies.put(tsnl1, tsnl2);
		}
		
		/// <summary> Returns the copy of the specified node label.
		/// </summary>
		/// <param name="tsnl">	The node label.
		/// </param>
		public virtual TSNodeLabel GetNodeLabelCopy(TSNodeLabel tsnl)
		{
			return (TSNodeLabel) this.nodeLabelCopies.get(tsnl);
		}
		
		/// <summary> Associates an edge label with its copy.
		/// </summary>
		/// <param name="tsel1">	The edge label.
		/// </param>
		/// <param name="tsel2">	The copy of the edge label.
		/// </param>
		public virtual void  SetEdgeLabelCopy(TSEdgeLabel tsel1, TSEdgeLabel tsel2)
		{
			this.edgeLabelCopies.put(tsel1, tsel2);
		}
		
		/// <summary> Returns the copy of the specified edge label.
		/// </summary>
		/// <param name="tsel">	The edge label.
		/// </param>
		public virtual TSEdgeLabel GetEdgeLabelCopy(TSEdgeLabel tsel)
		{
			return (TSEdgeLabel) this.edgeLabelCopies.get(tsel);
		}
		
		/// <summary> Clears all associations.
		/// </summary>
		protected internal virtual void  Clear()
		{
			this.graphByNode.clear();
			this.nodeByGraph.clear();
			this.drawingNodes.clear();
			this.nodeCopies.clear();
			this.edgeCopies.clear();
			this.drawingEdgeCopies.clear();
			this.nodeLabelCopies.clear();
			this.edgeLabelCopies.clear();
			this.edgeData.clear();
			this.edgeExtras.clear();
		}
	}
}
