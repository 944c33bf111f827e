/*
 * Defines the complexity-change event and its type bit flags. fireNotification casts the listener
 * to TSComplexityChangeListener and hands it this event, and the adapter then splits the event
 * into per-item data. The single-bit constants can be OR-ed together, and the ANY_ values are
 * ready-made unions of them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;

namespace com.soldetro.drawing.complexity.events
{
	[Implements(new string[] { "com.soldetro.util.events.TSEventNotificationDispatch" })]
	[SourceFile(null)]
	[Serializable]
	public class TSComplexityChangeEvent : com.soldetro.util.events.TSEvent, com.soldetro.util.events.TSEventNotificationDispatch
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RegisterEventMetadata()
		{
		}

		[HideFromJava]
		protected TSComplexityChangeEvent(SerializationInfo b, StreamingContext c) : base(b, c)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSComplexityChangeEvent(long l, TSComplexityChangeEventData tscced) : base(l, tscced)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireNotification(EventListener el)
		{
			((TSComplexityChangeListener)(object)el).complexityChanged(this);
		}

		// Returns the shared static array itself, not a copy, so a change made through it is seen
		// by every instance.
		public virtual java.lang.Class[] getSupportedDispatchListeners()
		{
			return supportedListeners;
		}

		static TSComplexityChangeEvent()
		{
			supportedListeners = new java.lang.Class[]
			{
				ClassLiteral<TSComplexityChangeListener>.Value
			};
		}

		protected internal static java.lang.Class[] supportedListeners;

		private const long serialVersion = 1L;

		public const long NODE_EXPANDED = 1L;

		public const long NODE_COLLAPSED = 2L;

		public const long NODE_FOLDED = 4L;

		public const long EDGE_FOLDED = 8L;

		public const long NODE_UNFOLDED = 16L;

		public const long EDGE_UNFOLDED = 32L;

		public const long NODE_HIDDEN = 64L;

		public const long EDGE_HIDDEN = 128L;

		public const long NODE_UNHIDDEN = 256L;

		public const long EDGE_UNHIDDEN = 512L;

		// ANY_FOLDED is NODE_FOLDED | EDGE_FOLDED = 4 + 8 = 12; the next three follow the same
		// pattern: 16+32, 64+128 and 256+512.
		public const long ANY_FOLDED = 12L;

		public const long ANY_UNFOLDED = 48L;

		public const long ANY_HIDDEN = 192L;

		public const long ANY_UNHIDDEN = 768L;

		// ANY_NODE = 1+2+4+16+64+256 = 343 and ANY_EDGE = 8+32+128+512 = 680, so the two masks
		// share no bit.
		public const long ANY_NODE = 343L;

		public const long ANY_EDGE = 680L;
	}
}
