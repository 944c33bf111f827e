/*
 * An event for a change in a graph, carrying a long type code and a PrinoVanChangeEventData
 * payload that are passed to TSEvent. Each type code is a single bit, so codes can be combined and
 * tested by mask, and the ANY_ constants are ORs of related bits. fireNotification calls
 * graphChanged on the given listener, and getSupportedDispatchListeners names
 * PrinoVanChangeListener as the one listener type.
 */
using com.soldetro.graph.events;
using com.soldetro.util.events;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace com.soldetro.graph.events
{
	[Implements(new string[]
	{
		"com.soldetro.util.events.TSEventNotificationDispatch"
	})]
	[SourceFile(null)]
	[Serializable]
	public class PrinoVanChangeEvent : TSEvent, TSEventNotificationDispatch
	{
		// Filled in by the static constructor with one entry; getSupportedDispatchListeners
		// returns this array itself.
		protected internal static Class[] supportedListeners;

		private const long serialVersionUID = 5115543324278028667L;

		public const long GRAPH_INSERTED = 1L;

		public const long NODE_INSERTED = 2L;

		public const long EDGE_INSERTED = 4L;

		public const long GRAPH_REMOVED = 8L;

		public const long NODE_REMOVED = 16L;

		public const long EDGE_REMOVED = 32L;

		public const long GRAPH_DISCARDED = 64L;

		public const long NODE_DISCARDED = 128L;

		public const long EDGE_DISCARDED = 256L;

		public const long GRAPH_RENAMED = 512L;

		public const long NODE_RENAMED = 1024L;

		public const long EDGE_RENAMED = 2048L;

		public const long EDGE_ENDNODE_CHANGED = 4096L;

		public const long CHILD_GRAPH_ASSIGNED_TO_NODE = 8192L;

		public const long CHILD_GRAPH_ASSIGNED_TO_EDGE = 16384L;

		public const long CHILD_GRAPH_UNASSIGNED_FROM_NODE = 32768L;

		public const long CHILD_GRAPH_UNASSIGNED_FROM_EDGE = 65536L;

		public const long GRAPH_ATTRIBUTE_CHANGED = 131072L;

		public const long NODE_ATTRIBUTE_CHANGED = 262144L;

		public const long EDGE_ATTRIBUTE_CHANGED = 524288L;

		// The two batch flags are not part of any ANY_ mask.
		public const long BATCH_PROCESSING_STARTED = 1048576L;

		public const long BATCH_PROCESSING_ENDED = 2097152L;

		// GRAPH_INSERTED | NODE_INSERTED | EDGE_INSERTED = 1 + 2 + 4 = 7; the other ANY_ action
		// groups are built the same way.
		public const long ANY_INSERTED = 7L;

		public const long ANY_REMOVED = 56L;

		public const long ANY_DISCARDED = 448L;

		public const long ANY_RENAMED = 3584L;

		public const long ANY_CHILD_GRAPH_ASSIGNED = 24576L;

		public const long ANY_CHILD_GRAPH_UNASSIGNED = 98304L;

		public const long ANY_ATTRIBUTE_CHANGED = 917504L;

		// 1 + 8 + 64 + 512 + 131072 = 131657, the sum of every GRAPH_ bit. ANY_NODE and ANY_EDGE
		// likewise add up the NODE_ and EDGE_ bits, including the matching child-graph bits, and
		// ANY_EDGE also includes EDGE_ENDNODE_CHANGED.
		public const long ANY_GRAPH = 131657L;

		public const long ANY_NODE = 304274L;

		public const long ANY_EDGE = 612644L;

		public static void EnsureInitialized()
		{
		}

		public PrinoVanChangeEvent(long l, PrinoVanChangeEventData tsgced) : base(l, tsgced)
		{
		}

		// The listener must be a PrinoVanChangeListener, or the cast fails.
		public virtual void fireNotification(EventListener el)
		{
			((PrinoVanChangeListener)el).graphChanged(this);
		}

		public virtual Class[] getSupportedDispatchListeners()
		{
			return supportedListeners;
		}

		static PrinoVanChangeEvent()
		{
			supportedListeners = new Class[] { ClassLiteral<PrinoVanChangeListener>.Value };
		}

		[HideFromJava]
		protected PrinoVanChangeEvent(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
