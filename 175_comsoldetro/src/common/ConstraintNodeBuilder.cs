/*
 * Builds component graphs in which each node-list or two-list constraint becomes an extra node
 * linked to every node it constrains, so nodes under one constraint end up connected. The
 * constraint manager is taken from the ConstraintLayoutContext input in BuildComponents, before
 * the base class does its work. Single-node and other constraint kinds add nothing.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using java.util;

namespace com.soldetro.common
{
	internal class ConstraintNodeBuilder : ComponentGraphBuilder
	{
		private TSConstraintManager constraintManager;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConstraintNodeBuilder()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void BuildComponents()
		{
			// The input must be a ConstraintLayoutContext, or this cast throws.
			ConstraintLayoutContext context = (ConstraintLayoutContext)(object)GetInput();
			constraintManager = context.GetConstraintManager();
			base.BuildComponents();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void BuildGraph(TSDGraph l)
		{
			base.BuildGraph(l);
			// Without a manager, the graph is built exactly as the base class builds it.
			if (constraintManager == null)
			{
				return;
			}
			Iterator iterator = constraintManager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				List secondNodes = null;
				List firstNodes;
				if (constraint is TSHasNodeListConstraint)
				{
					firstNodes = ((TSHasNodeListConstraint)(object)constraint).getNodeList();
				}
				else if (constraint is TSHasTwoNodeListsConstraint)
				{
					TSHasTwoNodeListsConstraint twoListConstraint = (TSHasTwoNodeListsConstraint)(object)constraint;
					firstNodes = twoListConstraint.getFirstNodeList();
					secondNodes = twoListConstraint.getSecondNodeList();
				}
				else
				{
					firstNodes = null;
				}
				if (firstNodes != null || secondNodes != null)
				{
					// Example: a constraint on nodes A, B and C adds one node with three edges,
					// which joins A, B and C through it. The node is added even when none of the
					// listed nodes has a mapping.
					TSNode constraintNode = GetGraph3().addNode();
					Iterator nodeIterator;
					if (firstNodes != null)
					{
						nodeIterator = firstNodes.iterator();
						while (nodeIterator.hasNext())
						{
							TSDNode drawingNode = (TSDNode)nodeIterator.next();
							TSNode graphNode = (TSNode)GetGraphToDrawingMap().@get((object)drawingNode);
							// Drawing nodes with no counterpart in the map are skipped.
							if (graphNode != null)
							{
								GetGraph3().addEdge(constraintNode, graphNode);
							}
						}
					}
					if (secondNodes != null)
					{
						nodeIterator = secondNodes.iterator();
						while (nodeIterator.hasNext())
						{
							TSDNode drawingNode2 = (TSDNode)nodeIterator.next();
							TSNode graphNode2 = (TSNode)GetGraphToDrawingMap().@get((object)drawingNode2);
							if (graphNode2 != null)
							{
								GetGraph3().addEdge(constraintNode, graphNode2);
							}
						}
					}
				}
			}
		}
	}
}
