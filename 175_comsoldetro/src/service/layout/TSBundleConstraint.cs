/*
 * Keeps an ordered list of edges bound into one bundle and raises a constraint-changed event when
 * the list changes. Edges enter through addEdge and leave through removeEdge or the onEdge
 * callbacks, which map to the list's discard, remove and insert operations. checkValidity accepts
 * the bundle only when it is non-empty, has no nulls or duplicates, and every edge is an owned
 * TSDEdge.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.service.layout
{
	[Serializable]
	[SourceFile("com/soldetro/service/layout/TSBundleConstraint.java")]
	[Implements(new string[] { "com.soldetro.service.TSHasEdgeListConstraint" })]
	public class TSBundleConstraint : SynoFenConstraint, TSHasEdgeListConstraint
	{
		private TSAddRemoveInsertList edges;

		private const long serialVersion = 1L;

		// Delegates with style -1 and priority 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public TSBundleConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addEdge(TSEdge tsEdge)
		{
			// The event fires only when add reports that the list changed.
			if (edges.add((object)tsEdge))
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getEdgeList()
		{
			// Callers get a view produced by CollectionUtil.AsUnmodifiable rather than the internal list itself.
			return CollectionUtil.AsUnmodifiable((List)edges);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public TSBundleConstraint(int style, int priority)
			: base(style, priority)
		{
			edges = new TSAddRemoveInsertList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeDiscarded(TSEdge tsEdge)
		{
			if (edges.discard((object)tsEdge))
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// The clone keeps style and priority but starts with no edges.
			TSBundleConstraint tSBundleConstraint = new TSBundleConstraint(getStyle(), getPriority());
			return tSBundleConstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			// An empty list fails at once. Otherwise a null, an edge whose isOwned is false, or a
			// repeated edge makes the bundle invalid.
			int valid = ((edges.size() == 0) ? 0 : 1);
			if (valid != 0 && edges.contains(null))
			{
				valid = 0;
			}
			Iterator iterator = edges.iterator();
			while (iterator.hasNext() && valid != 0)
			{
				TSDEdge tSDEdge = (TSDEdge)iterator.next();
				if (!tSDEdge.isOwned())
				{
					valid = 0;
				}
			}
			if (valid != 0)
			{
				// Duplicates show up as a size difference: three edges with one repeated give a
				// set of two, so the check fails.
				Set uniqueEdges = new NodeSet(edges);
				valid = ((uniqueEdges.size() == edges.size()) ? 1 : 0);
			}
			return valid != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addEdge(int n, TSEdge tsEdge)
		{
			// Unlike addEdge(TSEdge), this positional overload fires the event without checking a
			// result.
			edges.add(n, (object)tsEdge);
			fireConstraintChangedEvent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeEdge(TSEdge tsEdge)
		{
			// Removal goes through discard, by way of onEdgeDiscarded, not through remove as
			// onEdgeRemoved does.
			onEdgeDiscarded(tsEdge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsEdge(TSEdge tsEdge)
		{
			return edges.contains((object)tsEdge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			return edges.isEmpty();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeRemoved(TSEdge tsEdge)
		{
			if (edges.remove((object)tsEdge))
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeInserted(TSEdge tsEdge)
		{
			// Only an edge the list recorded as removed is put back, so inserting any other edge
			// changes nothing and fires no event.
			if (edges.wasRemoved((object)tsEdge))
			{
				edges.insert((object)tsEdge);
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tsConstraint)
		{
			base.copy(tsConstraint);
			// The list is replaced, not appended to, before the other constraint's edges are
			// copied in.
			edges = new TSAddRemoveInsertList();
			if (tsConstraint is TSBundleConstraint)
			{
				Iterator iterator = ((TSBundleConstraint)tsConstraint).getEdgeList().iterator();
				while (iterator.hasNext())
				{
					TSDEdge tSDEdge = (TSDEdge)iterator.next();
					// When an edge's utility object is itself a TSDEdge, that object is added in
					// place of the edge.
					if (((PrinoVanObject)tSDEdge).getUtilityObject() is TSDEdge)
					{
						edges.add((object)((PrinoVanObject)tSDEdge).getUtilityObject());
					}
					else
					{
						edges.add((object)tSDEdge);
					}
				}
			}
		}

		[HideFromJava]
		protected TSBundleConstraint(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
