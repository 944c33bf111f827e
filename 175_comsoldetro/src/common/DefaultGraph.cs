/*
 * Supplies a graph whose element factories are fixed: the overrides of newEdge and newNode make
 * every edge created through them a WeightedEdge2 and every node a DetailedNode. The static
 * constructor calls a PrinoVan static routine once before the type is first used, and the
 * serialization constructor hands restored state straight to the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.graph;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	[Serializable]
	[SourceFile(null)]
	internal sealed class DefaultGraph : PrinoVan
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DefaultGraph()
			: base()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Protected)]
		protected internal override TSEdge newEdge()
		{
			return new WeightedEdge2();
		}

		[Modifiers(Modifiers.Protected)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSNode newNode()
		{
			return new DetailedNode();
		}

		[HideFromJava]
		static DefaultGraph()
		{
			PrinoVan.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected DefaultGraph(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
