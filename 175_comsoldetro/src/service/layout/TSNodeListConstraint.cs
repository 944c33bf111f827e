/*
 * Base for layout constraints that apply to an ordered list of nodes. Add, remove and clear
 * operations on the list fire constraint-changed events. Graph notifications (discarded, removed,
 * inserted) keep the list in step with the graph. checkValidity requires a non-empty,
 * duplicate-free list of owned nodes from one graph. copy rebuilds the list, mapping each node
 * through its utility object when that is a TSDNode.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Serializable]
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.service.TSHasNodeListConstraint" })]
	public abstract class TSNodeListConstraint : SynoFenConstraint, TSHasNodeListConstraint
	{
		// Remembers removed nodes so that onNodeInserted can restore them. It is replaced by a new
		// list in copy.
		private TSAddRemoveInsertList nodes;

		private const long serialVersionUID = 1L;

		// Returns an unmodifiable view, so callers must use addNode, removeNode and clear to
		// change the list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List getNodeList()
		{
			return global::com.soldetro.common.CollectionUtil.AsUnmodifiable((global::java.util.List)nodes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNode(TSNode tsn)
		{
			nodes.add(tsn);
			((TSConstraint)this).fireConstraintChangedEvent();
		}

		// Every element is cast to TSDNode, so any other type throws partway through. Each addNode
		// call fires its own event, and one more event fires at the end.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAll(global::java.util.List l)
		{
			global::java.util.Iterator iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDNode tSDNode = (TSDNode)iterator.next();
				((TSNodeListConstraint)this).addNode((TSNode)(object)tSDNode);
			}
			((TSConstraint)this).fireConstraintChangedEvent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsNode(TSNode tsn)
		{
			return nodes.contains(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			nodes.clear();
			((TSConstraint)this).fireConstraintChangedEvent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeListConstraint(int style, int priority)
			: base(style, priority)
		{
			nodes = new TSAddRemoveInsertList();
		}

		[HideFromJava]
		protected TSNodeListConstraint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// Fires an event only if the list reports that it actually discarded the node.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeDiscarded(TSNode tsn)
		{
			if (nodes.discard(tsn))
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeListConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int numberOfConstraintNodes()
		{
			return nodes.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			return nodes.isEmpty();
		}

		// Fails on an empty list, a null entry, a node that is not owned, or a node whose owner
		// graph differs from the first node's. A duplicate also fails, found by comparing the list
		// size with the size of a NodeSet built from it. For example, [a, b, a] gives a set of
		// size 2 against a list of size 3.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			bool valid = nodes.size() != 0;
			if (valid && nodes.contains((object)null))
			{
				valid = false;
			}
			if (valid)
			{
				TSDNode tSDNode = (TSDNode)nodes.get(0);
				global::java.util.Iterator iterator = nodes.iterator();
				while (valid && iterator.hasNext())
				{
					TSDNode tSDNode2 = (TSDNode)iterator.next();
					if (!tSDNode2.isOwned())
					{
						valid = false;
					}
					else if (tSDNode2.getOwnerGraph() != tSDNode.getOwnerGraph())
					{
						valid = false;
					}
				}
			}
			if (valid)
			{
				NodeSet nodeSet = new NodeSet((global::java.util.Collection)nodes);
				valid = ((global::java.util.Set)nodeSet).size() == nodes.size();
			}
			return valid;
		}

		// Inserts at index i using the list's indexed add, then fires an event.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNode(int i, TSNode tsn)
		{
			nodes.add(i, tsn);
			((TSConstraint)this).fireConstraintChangedEvent();
		}

		// Treated the same as a discard notification, so the node is not kept for a later
		// onNodeInserted.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeNode(TSNode tsn)
		{
			((TSNodeListConstraint)this).onNodeDiscarded(tsn);
		}

		// Fires an event only when the list's remove reports success.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeRemoved(TSNode tsn)
		{
			if (nodes.remove(tsn))
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		// Restores a node only if the list recorded it as removed. Any other inserted node is
		// ignored and no event fires.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeInserted(TSNode tsn)
		{
			if (nodes.wasRemoved(tsn))
			{
				nodes.insert(tsn);
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		// Starts from a new, empty list even when the source is another kind of constraint. Source
		// nodes whose utility object is a TSDNode are replaced by that object, while others are
		// added as they are. No events are fired.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tsc)
		{
			base.copy(tsc);
			nodes = new TSAddRemoveInsertList();
			if (!(tsc is TSNodeListConstraint))
			{
				return;
			}
			global::java.util.Iterator iterator = ((TSNodeListConstraint)tsc).getNodeList().iterator();
			while (iterator.hasNext())
			{
				TSDNode tSDNode = (TSDNode)iterator.next();
				if (tSDNode.getUtilityObject() is TSDNode)
				{
					nodes.add(tSDNode.getUtilityObject());
				}
				else
				{
					nodes.add(tSDNode);
				}
			}
		}
	}
}
