/*
 * Bundles a LayoutSlot with an OrientedSegment in one object, exposing both as public fields set
 * by the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile]
	public sealed class ReferencePair : java.lang.Object
	{
		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public LayoutSlot First;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public OrientedSegment Second;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReferencePair(LayoutSlot connectorConstraint, OrientedSegment link)
		{
			// Both are stored as given, so either field may be null if null was passed.
			this.First = connectorConstraint;
			this.Second = link;
		}
	}
}
