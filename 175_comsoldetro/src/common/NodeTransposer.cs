/*
 * Swaps the horizontal and vertical geometry of each node in a list. Each node's bounds are reset
 * from its current edges in a reordered argument order, and each connector's constant and
 * proportional X and Y offsets are exchanged.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class NodeTransposer : java.lang.Object
	{
		private List nodes;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeTransposer(List nodes)
		{
			this.nodes = nodes;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void TransposeAll()
		{
			Iterator iterator = GetNodes().iterator();
			while (iterator.hasNext())
			{
				// The list must hold only TSDNode instances, or the cast fails.
				TSDNode node = (TSDNode)iterator.next();
				TransposeNode(node);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void TransposeNode(TSDNode node)
		{
			node.setLocalBoundsInternal(node.getLocalBottom(), node.getLocalLeft(), node.getLocalTop(), node.getLocalRight());
			Iterator iterator = node.connectors().iterator();
			while (iterator.hasNext())
			{
				TSConnector connector = (TSConnector)iterator.next();
				// X is saved first so the swap does not lose it; running the transposer twice
				// swaps the offsets back.
				double constantXOffset = (double)connector.getConstantXOffset();
				connector.setConstantXOffset(connector.getConstantYOffset());
				connector.setConstantYOffset(constantXOffset);
				double proportionalXOffset = (double)connector.getProportionalXOffset();
				connector.setProportionalXOffset(connector.getProportionalYOffset());
				connector.setProportionalYOffset(proportionalXOffset);
			}
		}
		protected internal virtual List GetNodes()
		{
			return nodes;
		}
	}
}
