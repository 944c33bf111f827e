/*
 * Typed lookup over a PrinoVanObjectTable. Every getter passes a long key and the class literal of
 * the wanted type to the inherited get, then casts the result to that type. The class adds no
 * state, so all storage and key handling stay in the base table. Each getter is virtual, so a
 * subclass can override any one of them.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.soldetro.drawing
{
	[SourceFile(null)]
	public class TSDGraphObjectTable : PrinoVanObjectTable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDGraphObjectTable()
			: base()
		{
		}

		/// <summary>
		/// All twelve getters follow this pattern. The result is cast through object, so a null
		/// from get comes back as null. A non-null entry of another type raises
		/// InvalidCastException at this cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraphManager getDGraphManager(long l)
		{
			return (TSDGraphManager)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSDGraphManager>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph getDGraph(long l)
		{
			return (TSDGraph)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSDGraph>.Value);
		}

		/// <summary>
		/// This asks for graph-level TSGEdge, while getDEdge below asks for TSDEdge. The class
		/// literal is passed separately from the key, so the same key can be tried against either
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSGEdge getGEdge(long l)
		{
			return (TSGEdge)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSGEdge>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSGNode getGNode(long l)
		{
			return (TSGNode)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSGNode>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDNode getDNode(long l)
		{
			return (TSDNode)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSDNode>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDEdge getDEdge(long l)
		{
			return (TSDEdge)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSDEdge>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPNode getPNode(long l)
		{
			return (TSPNode)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSPNode>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPEdge getPEdge(long l)
		{
			return (TSPEdge)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSPEdge>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNodeLabel getNodeLabel(long l)
		{
			return (TSNodeLabel)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSNodeLabel>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConnectorLabel getConnectorLabel(long l)
		{
			return (TSConnectorLabel)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSConnectorLabel>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdgeLabel getEdgeLabel(long l)
		{
			return (TSEdgeLabel)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSEdgeLabel>.Value);
		}

		/// <summary>
		/// This fetches connectors themselves; labels on connectors go through getConnectorLabel
		/// with TSConnectorLabel instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConnector getConnector(long l)
		{
			return (TSConnector)(object)((PrinoVanObjectTable)this).get(l, ClassLiteral<TSConnector>.Value);
		}
	}
}
