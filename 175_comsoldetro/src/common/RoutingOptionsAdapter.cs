/*
 * Connector builder whose side and connector queries are answered from routing options: each call
 * fetches the owning NestedGraphLayout3's routing tailor through GetRoutingTailor and reads the
 * attachment sides per edge or the movable flag per connector. ApplyConnectors writes the movable
 * flag back for a whole list.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing;
using com.soldetro.service.layout;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.NestedGraphLayout3", "d", "(Ljava.util.List;)V")]
	[InnerClass(null, 0)]
	internal class RoutingOptionsAdapter : EdgeConnectorBuilder
	{
		[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
		internal NestedGraphLayout3 Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RoutingOptionsAdapter(NestedGraphLayout3 owner)
		{
			this.Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetSourceSide(TSDEdge edge)
		{
			return NestedGraphLayout3.GetRoutingTailor(this.Owner).getSourceAttachmentSide(edge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetTargetSide(TSDEdge edge)
		{
			return NestedGraphLayout3.GetRoutingTailor(this.Owner).getTargetAttachmentSide(edge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool IsConnectorValid(TSConnector connector)
		{
			// A connector counts as valid exactly when its movable option is true.
			return NestedGraphLayout3.GetRoutingTailor(this.Owner).getMovable(connector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyConnectors(bool isFixed, java.util.List connectors, TSDGraph graph)
		{
			java.util.Iterator iterator = connectors.iterator();
			while (iterator.hasNext())
			{
				TSConnector connector = (TSConnector)iterator.next();
				// isFixed true stores movable false and false stores true, the same option
				// IsConnectorValid reads.
				NestedGraphLayout3.GetRoutingTailor(this.Owner).setMovable(connector, !isFixed);
			}
		}
	}
}
