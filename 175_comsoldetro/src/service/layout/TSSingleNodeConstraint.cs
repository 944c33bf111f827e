/*
 * Base for constraints on exactly one node. It tracks the current node and, after a graph removal,
 * the removed node so that a later reinsertion can restore it. A discard or removeNode clears both
 * fields for good. Every real state change fires a constraint-changed event. copy maps the source
 * node through its utility object when that is a TSNode.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Serializable]
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.service.TSHasSingleNodeConstraint" })]
	public abstract class TSSingleNodeConstraint : SynoFenConstraint, TSHasSingleNodeConstraint
	{
		// Null when no node is set or after a removal or discard. isEmpty and checkValidity test
		// this field.
		private TSNode currentNode;

		// Set only by onNodeRemoved and cleared on reinsertion or discard. copy leaves it
		// unchanged.
		private TSNode removedNode;

		public virtual TSNode getNode()
		{
			return currentNode;
		}

		// Compares by reference, so setting the same node again fires no event.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setNode(TSNode node)
		{
			TSNode result = currentNode;
			currentNode = node;
			if (result != node)
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSingleNodeConstraint(int style, int priority)
			: base(style, priority)
		{
			currentNode = null;
			removedNode = null;
		}

		[HideFromJava]
		protected TSSingleNodeConstraint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// Clears both the current node and the removed node, so a later onNodeInserted for the
		// same node has no effect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeDiscarded(TSNode tsn)
		{
			if (currentNode == tsn)
			{
				currentNode = null;
				removedNode = null;
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSingleNodeConstraint()
			: this(-1, 0)
		{
		}

		// Valid only when a node is set and that node is owned.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			return currentNode != null && currentNode.isOwned();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeNode(TSNode tsn)
		{
			onNodeDiscarded(tsn);
		}

		public virtual bool isEmpty()
		{
			return currentNode == null;
		}

		// Keeps the node in removedNode so that onNodeInserted can bring it back. Notifications
		// for other nodes are ignored.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeRemoved(TSNode tsn)
		{
			if (currentNode == tsn)
			{
				removedNode = tsn;
				currentNode = null;
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		// Restores the node only when it is the one recorded by onNodeRemoved.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeInserted(TSNode tsn)
		{
			if (removedNode == tsn)
			{
				currentNode = tsn;
				removedNode = null;
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		// Clears the current node first, so copying from a different constraint type leaves this
		// one empty. Otherwise it takes the source node's utility object when that is a TSNode,
		// and the source node itself when it is not.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tsc)
		{
			base.copy(tsc);
			currentNode = null;
			if (!(tsc is TSSingleNodeConstraint))
			{
				return;
			}
			TSNode node = ((TSSingleNodeConstraint)tsc).getNode();
			if (node != null && node.getUtilityObject() is TSNode)
			{
				currentNode = (TSNode)node.getUtilityObject();
			}
			else
			{
				currentNode = node;
			}
		}
	}
}
