/*
 * Ties a single edge to a node list and keeps that link through edge removal and reinsertion.
 * Removing the edge remembers it, so a later insert of that same edge restores it; discarding it
 * clears both references. Each change of the edge fires a constraint-changed event.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using java.util;

namespace com.soldetro.service.layout
{
	[Serializable]
	public class TSRouteConstraint : TSNodeListConstraint, TSHasSingleEdgeConstraint
	{
		private TSDEdge edge;

		private TSEdge removedEdge;

		public virtual TSEdge getEdge()
		{
			return edge;
		}

		public TSRouteConstraint(int style, int priority)
			: base(style, priority)
		{
			removedEdge = null;
		}

		/// <summary>
		/// The event fires only when the reference changes, so setting the same edge again is
		/// silent; a non-TSDEdge argument makes the cast throw.
		/// </summary>
		public virtual void setEdge(TSEdge tse)
		{
			TSDEdge previous = edge;
			edge = (TSDEdge)tse;
			if (previous != tse)
			{
				fireConstraintChangedEvent();
			}
		}

		public TSRouteConstraint()
			: this(-1, 0)
		{
		}

		/// <summary>
		/// Copies only the style and priority; the edge and the node list are not carried over.
		/// </summary>
		public override TSConstraint cloneWithAttributes()
		{
			TSRouteConstraint tSRouteConstraint = new TSRouteConstraint(getStyle(), getPriority());
			return tSRouteConstraint;
		}

		/// <summary>
		/// Valid requires a non-empty node list with no nulls, every node owned, and an owned edge
		/// under an anchor graph. Every node also needs an expanded parent in the edge's transform
		/// graph. Failing any edge check makes the constraint invalid outright.
		/// </summary>
		public override bool checkValidity()
		{
			int valid = ((getNodeList().size() == 0) ? 0 : 1);
			if (valid != 0 && getNodeList().contains(null))
			{
				valid = 0;
			}
			Iterator iterator = getNodeList().iterator();
			while (true)
			{
				if (!iterator.hasNext() || valid == 0)
				{
					break;
				}
				TSDNode node = (TSDNode)iterator.next();
				if (!((PrinoVanObject)node).isOwned())
				{
					valid = 0;
				}
			}
			if (valid != 0 && edge != null && ((PrinoVanObject)edge).isOwned() && edge.isUnderAnchorGraph())
			{
				TSDGraph graph = (TSDGraph)((TSGEdge)edge).getTransformGraph();
				Iterator iterator2 = getNodeList().iterator();
				while (true)
				{
					if (!iterator2.hasNext() || valid == 0)
					{
						break;
					}
					TSDNode node = (TSDNode)iterator2.next();
					if (TSNestingManager.getExpandedParentOf(graph, node) == null)
					{
						valid = 0;
					}
				}
			}
			else
			{
				valid = 0;
			}
			return valid != 0;
		}

		public virtual void onEdgeRemoved(TSEdge tse)
		{
			if (edge == tse)
			{
				removedEdge = tse;
				edge = null;
				fireConstraintChangedEvent();
			}
		}

		public virtual void onEdgeInserted(TSEdge tse)
		{
			if (removedEdge == tse)
			{
				edge = (TSDEdge)tse;
				removedEdge = null;
				fireConstraintChangedEvent();
			}
		}

		public virtual void onEdgeDiscarded(TSEdge tse)
		{
			if (edge == tse)
			{
				edge = null;
				removedEdge = null;
				fireConstraintChangedEvent();
			}
		}

		protected TSRouteConstraint(SerializationInfo serializationinfo, StreamingContext streamingcontext)
			: base(serializationinfo, streamingcontext)
		{
		}
	}
}
