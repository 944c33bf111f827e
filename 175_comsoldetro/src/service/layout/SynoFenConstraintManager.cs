/*
 * Keeps the base constraint manager's constraints in step with a graph manager's graph. It listens
 * for graph-change and complexity-change events and forwards each affected node or edge to the
 * constraints. setGraphManager moves both listener registrations from the old manager to the new
 * one. Events are dispatched by type code. Single-edge events go straight to insertEdge,
 * removeEdge or discardEdge. Whole-graph events walk the graph recursively through
 * UpdateGraphMembers. Complexity events insert or remove one node or edge. The edge methods notify
 * only constraints that hold an edge list or a single edge.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity.events;
using com.soldetro.drawing.events;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util.events;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Implements(new string[] { "com.soldetro.drawing.complexity.events.TSComplexityChangeListener", "com.soldetro.util.events.TSChildEventSource" })]
	[SourceFile(null)]
	[Serializable]
	public class SynoFenConstraintManager : TSConstraintManager, TSBaseComplexityChangeListener, TSComplexityChangeListener, java.util.EventListener, TSChildEventSource
	{
		// The manager whose event manager this object is registered with. It stays null until
		// setGraphManager is called, and getEventManager and getParentEventSource return that null
		// as well.
		private TSDGraphManager graphManager;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenConstraintManager()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setGraphManager(TSDGraphManager tsdgm)
		{
			// Unregistering from the previous manager first means that switching managers never
			// leaves this object receiving events from two graphs at once.
			if (graphManager != null)
			{
				graphManager.getEventManager().removeGraphChangeListener(graphManager, this);
				((TSDEventManager)graphManager.getEventManager()).removeComplexityChangeListener(graphManager, this);
			}
			graphManager = tsdgm;
			if (graphManager != null)
			{
				graphManager.getEventManager().addGraphChangeListener(graphManager, this, 511L);
				((TSDEventManager)graphManager.getEventManager()).addComplexityChangeListener(graphManager, this, 960L);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateGraphMembers(PrinoVan tsg, PrinoVanChangeEventData tsgced)
		{
			// Type 1 inserts every member. Types 8 and 64 remove or discard them. Other types only
			// refresh the intergraph edges, which the caller does once per event.
			long type = ((TSEventData)tsgced).getType();
			if (type == 1)
			{
				java.util.Iterator iterator = tsg.nodes().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					// Each node is inserted before the members of its child graph, so nested
					// graphs are handled top-down.
					TSNode tSNode = (TSNode)iterator.next();
					insertNode(tSNode);
					if (tSNode.hasChildGraph())
					{
						UpdateGraphMembers(tSNode.getChildGraph(), tsgced);
					}
				}
				// Edges are handled only after every node of this graph and of the nodes' child
				// graphs, and each edge's child graph follows right after that edge.
				java.util.Iterator iterator2 = tsg.edges().iterator();
				while (true)
				{
					if (!iterator2.hasNext())
					{
						break;
					}
					TSEdge tSEdge = (TSEdge)iterator2.next();
					insertEdge(tSEdge);
					if (tSEdge.hasChildGraph())
					{
						UpdateGraphMembers(tSEdge.getChildGraph(), tsgced);
					}
				}
			}
			else if (type == 8 || type == 64)
			{
				// Removal and discard walk the node list backward, starting the list iterator at
				// size(), so the last node is handled first, each before its child graph.
				java.util.ListIterator listIterator = tsg.nodes().listIterator(tsg.nodes().size());
				while (true)
				{
					if (!listIterator.hasPrevious())
					{
						break;
					}
					TSNode tSNode = (TSNode)listIterator.previous();
					if (type == 8)
					{
						removeNode(tSNode);
					}
					else if (type == 64)
					{
						discardNode(tSNode);
					}
					if (tSNode.hasChildGraph())
					{
						UpdateGraphMembers(tSNode.getChildGraph(), tsgced);
					}
				}
				// Edges are again walked from last to first, after all nodes.
				java.util.ListIterator listIterator2 = tsg.edges().listIterator(tsg.edges().size());
				while (true)
				{
					if (!listIterator2.hasPrevious())
					{
						break;
					}
					TSEdge tSEdge = (TSEdge)listIterator2.previous();
					if (type == 8)
					{
						removeEdge(tSEdge);
					}
					else if (type == 64)
					{
						discardEdge(tSEdge);
					}
					if (tSEdge.hasChildGraph())
					{
						UpdateGraphMembers(tSEdge.getChildGraph(), tsgced);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateGraphMembers(PrinoVanChangeEventData tsgced)
		{
			// The event source is taken to be the changed graph itself. A source of any other type
			// makes this cast throw.
			PrinoVan tsg = (PrinoVan)((TSSingleEventData)tsgced).getSource();
			UpdateGraphMembers(tsg, tsgced);
			// Runs once per event, not in the nested calls, so an intergraph edge's child graph
			// never rescans the intergraph edges. Viewable edges are inserted and hidden ones removed.
			if (tsg.getOwnerGraphManager().queryIntergraph() != null)
			{
				java.util.Iterator iterator3 = tsg.getOwnerGraphManager().intergraphEdges().iterator();
				while (iterator3.hasNext())
				{
					TSEdge tSEdge = (TSEdge)iterator3.next();
					if (tSEdge.isViewable())
					{
						insertEdge(tSEdge);
					}
					else
					{
						removeEdge(tSEdge);
					}
					if (tSEdge.hasChildGraph())
					{
						UpdateGraphMembers(tSEdge.getChildGraph(), tsgced);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void complexityChanged(TSComplexityChangeEventData tscced)
		{
			// Types 128 and 64 remove an edge or a node, and types 512 and 256 insert one. The
			// source is cast to TSEdge or TSNode to match, and any other type is ignored.
			if (((TSEventData)tscced).getType() == 128)
			{
				removeEdge((TSEdge)tscced.getSource());
			}
			else if (((TSEventData)tscced).getType() == 64)
			{
				removeNode((TSNode)tscced.getSource());
			}
			else if (((TSEventData)tscced).getType() == 512)
			{
				insertEdge((TSEdge)tscced.getSource());
			}
			else if (((TSEventData)tscced).getType() == 256)
			{
				insertNode((TSNode)tscced.getSource());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void discardEdge(TSEdge tse)
		{
			java.util.Iterator iterator = getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint tSConstraint = (TSConstraint)iterator.next();
				// A constraint that implements both interfaces gets only the edge-list callback,
				// because that check comes first. Constraints of neither kind are skipped.
				if (tSConstraint is TSHasEdgeListConstraint)
				{
					TSHasEdgeListConstraint tSHasEdgeListConstraint = (TSHasEdgeListConstraint)tSConstraint;
					tSHasEdgeListConstraint.onEdgeDiscarded(tse);
				}
				else if (tSConstraint is TSHasSingleEdgeConstraint)
				{
					TSHasSingleEdgeConstraint tSHasSingleEdgeConstraint = (TSHasSingleEdgeConstraint)tSConstraint;
					tSHasSingleEdgeConstraint.onEdgeDiscarded(tse);
				}
			}
		}

		public virtual TSDGraphManager getGraphManager()
		{
			return graphManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertEdge(TSEdge tse)
		{
			java.util.Iterator iterator = getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint tSConstraint = (TSConstraint)iterator.next();
				// Uses the same dispatch order as discardEdge, but calls onEdgeInserted.
				if (tSConstraint is TSHasEdgeListConstraint)
				{
					TSHasEdgeListConstraint tSHasEdgeListConstraint = (TSHasEdgeListConstraint)tSConstraint;
					tSHasEdgeListConstraint.onEdgeInserted(tse);
				}
				else if (tSConstraint is TSHasSingleEdgeConstraint)
				{
					TSHasSingleEdgeConstraint tSHasSingleEdgeConstraint = (TSHasSingleEdgeConstraint)tSConstraint;
					tSHasSingleEdgeConstraint.onEdgeInserted(tse);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeEdge(TSEdge tse)
		{
			java.util.Iterator iterator = getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint tSConstraint = (TSConstraint)iterator.next();
				// Uses the same dispatch order as discardEdge, but calls onEdgeRemoved.
				if (tSConstraint is TSHasEdgeListConstraint)
				{
					TSHasEdgeListConstraint tSHasEdgeListConstraint = (TSHasEdgeListConstraint)tSConstraint;
					tSHasEdgeListConstraint.onEdgeRemoved(tse);
				}
				else if (tSConstraint is TSHasSingleEdgeConstraint)
				{
					TSHasSingleEdgeConstraint tSHasSingleEdgeConstraint = (TSHasSingleEdgeConstraint)tSConstraint;
					tSHasSingleEdgeConstraint.onEdgeRemoved(tse);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSEventManager getEventManager()
		{
			TSEventManager result = null;
			// With no graph manager set, this returns null instead of failing.
			if (getGraphManager() != null)
			{
				result = getGraphManager().getEventManager();
			}
			return result;
		}

		public virtual object getParentEventSource()
		{
			return graphManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void graphChanged(PrinoVanChangeEventData tsgced)
		{
			// Types 4, 32 and 256 act on the single edge that is the event source. Types 1, 8 and
			// 64 walk the whole source graph. Every other type is passed to the base class.
			if (((TSEventData)tsgced).getType() == 4)
			{
				insertEdge((TSEdge)((TSSingleEventData)tsgced).getSource());
			}
			else if (((TSEventData)tsgced).getType() == 32)
			{
				removeEdge((TSEdge)((TSSingleEventData)tsgced).getSource());
			}
			else if (((TSEventData)tsgced).getType() == 256)
			{
				discardEdge((TSEdge)((TSSingleEventData)tsgced).getSource());
			}
			else if (((TSEventData)tsgced).getType() == 1 || ((TSEventData)tsgced).getType() == 8 || ((TSEventData)tsgced).getType() == 64)
			{
				UpdateGraphMembers(tsgced);
			}
			else
			{
				base.graphChanged(tsgced);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void complexityChanged(TSComplexityChangeEvent tscce)
		{
			// A group event carries a list of complexity data items, and each one is dispatched in
			// list order through the single-item overload.
			if (tscce.isGroupEvent())
			{
				java.util.Iterator iterator = ((TSGroupEventData)tscce.getData()).getDataList().iterator();
				while (iterator.hasNext())
				{
					complexityChanged((TSComplexityChangeEventData)iterator.next());
				}
			}
			else
			{
				complexityChanged((TSComplexityChangeEventData)tscce.getData());
			}
		}

		// Only passes info and context to the base constructor; graphManager is not read here.
		[HideFromJava]
		protected SynoFenConstraintManager(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
