/*
 * Defines the layout event, which wraps a SynoFenEventData and delivers itself to
 * SynoFenEventListener.onLayout, together with a bit flag for each layout stage.
 * SynoFenEventAdapter maps each flag to a dedicated handler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;

namespace com.soldetro.drawing.events
{
	[Implements(new string[] { "com.soldetro.util.events.TSEventNotificationDispatch" })]
	[SourceFile(null)]
	[Serializable]
	public class SynoFenEvent : com.soldetro.util.events.TSEvent, com.soldetro.util.events.TSEventNotificationDispatch
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RegisterLayoutEventMetadata()
		{
		}

		[HideFromJava]
		protected SynoFenEvent(SerializationInfo b, StreamingContext c) : base(b, c)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenEvent(long l, SynoFenEventData tsled) : base(l, tsled)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SynoFenEventData getLayoutEventData()
		{
			// Only valid when getData holds a SynoFenEventData; otherwise the cast throws.
			return (SynoFenEventData)(object)this.getData();
		}

		// Assumes the listener implements SynoFenEventListener; otherwise the cast throws.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireNotification(EventListener el)
		{
			((SynoFenEventListener)(object)el).onLayout(this);
		}

		public virtual java.lang.Class[] getSupportedDispatchListeners()
		{
			// Returns the shared static array itself, so a change made through it affects every
			// instance.
			return supportedListeners;
		}

		static SynoFenEvent()
		{
			supportedListeners = new java.lang.Class[]
			{
				ClassLiteral<SynoFenEventListener>.Value
			};
		}

		protected internal static java.lang.Class[] supportedListeners;

		private const long serialVersion = 1L;

		// Each stage uses a distinct bit, so stages can be OR-ed into one registration mask.
		public const long PRE_LAYOUT = 1L;

		public const long LAYOUT_CALCULATED = 2L;

		public const long LAYOUT_APPLIED = 4L;

		public const long POST_LAYOUT = 8L;

		public const long LAYOUT_ERROR = 16L;

		public const long LAYOUT_CANCELED = 32L;

		public const long LAYOUT_PROGRESS_CHANGE = 64L;

		// ANY_LAYOUT = 1+2+4+8+16+32 = 63, which covers every stage except LAYOUT_PROGRESS_CHANGE
		// (64).
		public const long ANY_LAYOUT = 63L;
	}
}
