/*
 * Base for constraints that act on two lists of nodes, each kept in a TSAddRemoveInsertList and
 * exposed only through unmodifiable views. Changes go through methods that fire a
 * constraint-changed event. The onNodeRemoved, onNodeInserted and onNodeDiscarded handlers apply
 * one change to both lists and raise at most one event. checkValidity requires two non-empty lists
 * of owned nodes from one graph with no node repeated, and copy rebuilds both lists from another
 * constraint.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.graph;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.service.layout
{
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.service.TSHasTwoNodeListsConstraint" })]
	[Serializable]
	public abstract class TSTwoNodeListsConstraint : SynoFenConstraint, TSHasTwoNodeListsConstraint
	{
		private TSAddRemoveInsertList firstNodeList;

		private TSAddRemoveInsertList secondNodeList;

		private new const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getFirstNodeList()
		{
			// Callers receive a view built by CollectionUtil.AsUnmodifiable rather than the field itself; edits go
			// through the add and remove methods so events fire.
			return CollectionUtil.AsUnmodifiable(firstNodeList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getSecondNodeList()
		{
			return CollectionUtil.AsUnmodifiable(secondNodeList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNodeToFirstList(TSNode node)
		{
			// No event fires when add returns false.
			if (firstNodeList.add(node))
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNodeToSecondList(TSNode node)
		{
			if (secondNodeList.add(node))
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			// Step 1: either list being empty makes the constraint invalid.
			int num = (firstNodeList.size() <= 0 || secondNodeList.size() <= 0) ? 0 : 1;
			if (num != 0)
			{
				// Step 2: a null entry in either list fails the check before any node is
				// dereferenced below.
				if (firstNodeList.contains(null) || secondNodeList.contains(null))
				{
					num = 0;
				}
			}
			if (num != 0)
			{
				// Step 3: every node in both lists must be a TSDNode that is owned and shares the
				// owner graph of the first node in the first list; each loop stops at the first
				// failure.
				TSDNode firstNode = (TSDNode)firstNodeList.get(0);
				Iterator iterator = firstNodeList.iterator();
				while (iterator.hasNext() && num != 0)
				{
					TSDNode node = (TSDNode)iterator.next();
					if (!node.isOwned() || node.getOwnerGraph() != firstNode.getOwnerGraph())
					{
						num = 0;
					}
				}
				iterator = secondNodeList.iterator();
				while (iterator.hasNext() && num != 0)
				{
					TSDNode node = (TSDNode)iterator.next();
					if (!node.isOwned() || node.getOwnerGraph() != firstNode.getOwnerGraph())
					{
						num = 0;
					}
				}
			}
			if (num != 0)
			{
				NodeSet nodeSet = new NodeSet(firstNodeList);
				((Set)nodeSet).addAll(secondNodeList);
				// Step 4: repeats are found by size; first [a, b] and second [b] give the set {a,
				// b} of size 2 against 3 entries, so the result is false.
				num = (((Set)nodeSet).size() == firstNodeList.size() + secondNodeList.size()) ? 1 : 0;
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAllNodesToFirstList(List nodes)
		{
			// Each element must be a TSDNode; one event can fire per node that is added.
			Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				addNodeToFirstList(node);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAllNodesToSecondList(List nodes)
		{
			Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				addNodeToSecondList(node);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTwoNodeListsConstraint(int style, int priority)
			: base(style, priority)
		{
			firstNodeList = new TSAddRemoveInsertList();
			secondNodeList = new TSAddRemoveInsertList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTwoNodeListsConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsNodeInFirstList(TSNode node)
		{
			return firstNodeList.contains(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsNodeInSecondList(TSNode node)
		{
			return secondNodeList.contains(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isFirstListEmpty()
		{
			return firstNodeList.isEmpty();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSecondListEmpty()
		{
			return secondNodeList.isEmpty();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNodeToFirstList(int index, TSNode node)
		{
			// Fires the event every time, since the indexed add gives no result to test.
			firstNodeList.add(index, node);
			fireConstraintChangedEvent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNodeToSecondList(int index, TSNode node)
		{
			secondNodeList.add(index, node);
			fireConstraintChangedEvent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeNodeFromFirstList(TSNode node)
		{
			// Uses discard, the same call onNodeDiscarded makes, not remove; the event depends on
			// its result.
			int num = firstNodeList.discard(node) ? 1 : 0;
			if (num != 0)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeNodeFromSecondList(TSNode node)
		{
			int num = secondNodeList.discard(node) ? 1 : 0;
			if (num != 0)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeRemoved(TSNode node)
		{
			int num = firstNodeList.remove(node) ? 1 : 0;
			// Both removals run, since each is a separate statement, so a node in both lists
			// leaves both and only one event fires.
			num |= secondNodeList.remove(node) ? 1 : 0;
			if (num != 0)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeInserted(TSNode node)
		{
			int num = 0;
			// Only lists whose wasRemoved reports the node get it back through insert.
			if (firstNodeList.wasRemoved(node))
			{
				firstNodeList.insert(node);
				num = 1;
			}
			if (secondNodeList.wasRemoved(node))
			{
				secondNodeList.insert(node);
				num = 1;
			}
			if (num != 0)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeDiscarded(TSNode node)
		{
			int num = firstNodeList.discard(node) ? 1 : 0;
			num |= secondNodeList.discard(node) ? 1 : 0;
			if (num != 0)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint constraint)
		{
			base.copy(constraint);
			// Both lists are replaced first, so the receiver ends up with empty lists when the
			// source is not a two-list constraint; no event fires in either case.
			firstNodeList = new TSAddRemoveInsertList();
			secondNodeList = new TSAddRemoveInsertList();
			if (constraint is TSTwoNodeListsConstraint)
			{
				Iterator iterator = ((TSTwoNodeListsConstraint)constraint).getFirstNodeList().iterator();
				while (iterator.hasNext())
				{
					TSDNode tSDNode = (TSDNode)iterator.next();
					// When the source node's utility object is itself a TSDNode, that node is
					// added instead; otherwise the source's own node is added, so both constraints
					// then list the same node object.
					if (tSDNode.getUtilityObject() is TSDNode)
					{
						firstNodeList.add(tSDNode.getUtilityObject());
					}
					else
					{
						firstNodeList.add(tSDNode);
					}
				}
				iterator = ((TSTwoNodeListsConstraint)constraint).getSecondNodeList().iterator();
				while (iterator.hasNext())
				{
					TSDNode tSDNode = (TSDNode)iterator.next();
					if (tSDNode.getUtilityObject() is TSDNode)
					{
						secondNodeList.add(tSDNode.getUtilityObject());
					}
					else
					{
						secondNodeList.add(tSDNode);
					}
				}
			}
		}

		[HideFromJava]
		protected TSTwoNodeListsConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
