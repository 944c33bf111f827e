/*
 * Carries a drawing change whose long type is built from single-bit flags, and dispatches the
 * change to listeners. The static constructor fills supportedListeners with the
 * TSDrawingChangeListener class, and getSupportedDispatchListeners hands that array out.
 * fireNotification calls drawingChanged on the listener it is given. The ANY_ constants are
 * bitwise ORs of the single flags, so one mask can test a group of change kinds at once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using com.soldetro.drawing.events;
using java.util;

namespace com.soldetro.drawing.events
{
	[Implements(new string[] { "com.soldetro.util.events.TSEventNotificationDispatch" })]
	[SourceFile(null)]
	[Serializable]
	public class TSDrawingChangeEvent : com.soldetro.util.events.TSEvent, com.soldetro.util.events.TSEventNotificationDispatch
	{
		[IKVM.Attributes.HideFromJava]
        protected TSDrawingChangeEvent(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TSDrawingChangeEvent(long l, TSDrawingChangeEventData tsdced)
            : base(l, tsdced)
		{
		}

		static TSDrawingChangeEvent()
		{
			// The static constructor runs before any use of the type, so supportedListeners is set
			// before getSupportedDispatchListeners can return it.
			supportedListeners = new java.lang.Class[] { ClassLiteral<TSDrawingChangeListener>.Value };
		}

		// The listener is cast without a check, so passing a listener of any other type throws an
		// InvalidCastException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireNotification(java.util.EventListener listener)
		{
			((TSDrawingChangeListener)listener).drawingChanged(this);
		}

		public virtual java.lang.Class[] getSupportedDispatchListeners()
		{
			// Returns the shared static array itself, not a copy.
			return supportedListeners;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		public const long MAIN_DISPLAY_GRAPH_CHANGED = 1L;

		public const long LABEL_INSERTED = 2L;

		public const long BEND_INSERTED = 4L;

		public const long CONNECTOR_INSERTED = 8L;

		public const long LABEL_REMOVED = 16L;

		public const long BEND_REMOVED = 32L;

		public const long CONNECTOR_REMOVED = 64L;

		public const long LABEL_DISCARDED = 128L;

		public const long BEND_DISCARDED = 256L;

		public const long CONNECTOR_DISCARDED = 512L;

		public const long LABEL_RENAMED = 1024L;

		public const long CONNECTOR_RENAMED = 2048L;

		public const long NODE_MOVED = 4096L;

		public const long LABEL_MOVED = 8192L;

		public const long BEND_MOVED = 16384L;

		public const long CONNECTOR_MOVED = 32768L;

		public const long NODE_RESIZED = 65536L;

		public const long LABEL_RESIZED = 131072L;

		public const long CONNECTOR_RESIZED = 262144L;

		public const long NODE_SHAPE_CHANGED = 524288L;

		public const long CONNECTOR_SHAPE_CHANGED = 1048576L;

		public const long EDGE_ENDCONNECTOR_CHANGED = 2097152L;

		public const long MARGINS_CHANGED = 4194304L;

		public const long GRAPH_BOUNDS_CHANGED = 8388608L;

		public const long GLOBAL_CHANGE = 16777216L;

		public const long LABEL_ATTRIBUTE_CHANGED = 33554432L;

		public const long CONNECTOR_ATTRIBUTE_CHANGED = 67108864L;

		public const long GRAPH_TRANSFORM_CHANGED = 134217728L;

		// 14 = 2 | 4 | 8, which combines the label, bend and connector insert flags.
		public const long ANY_INSERTED = 14L;

		public const long ANY_REMOVED = 112L;

		public const long ANY_DISCARDED = 896L;

		public const long ANY_RENAMED = 3072L;

		public const long ANY_MOVED = 61440L;

		// 8847360 = 65536 | 131072 | 262144 | 8388608, so besides node, label and connector
		// resizes, this mask also includes GRAPH_BOUNDS_CHANGED.
		public const long ANY_RESIZED = 8847360L;

		public const long ANY_ATTRIBUTE_CHANGED = 100663296L;

		public const long ANY_NODE = 593920L;

		// Equals EDGE_ENDCONNECTOR_CHANGED alone, the only edge-specific flag.
		public const long ANY_EDGE = 2097152L;

		public const long ANY_LABEL = 33694866L;

		public const long ANY_BEND = 16676L;

		public const long ANY_CONNECTOR = 68454984L;

		protected internal static java.lang.Class[] supportedListeners;

		private const long SerialVersion = 1L;
	}
}
