/*
 * Routes listener registration for three event kinds (graph changes, service input changes and
 * constraint changes) through the inherited addListener, removeListener and removeAllListeners
 * calls. Each call is tagged with the matching event class held in a static field. The
 * two-argument overloads forward to the three-argument ones with -1, the ANY_CHANGE value of
 * TSEvent, as the mask. A nested DiscardListener, created with each manager, is attached to
 * objects passed to registerDiscardableEventSource and reports their change events back to the
 * owner as discarded sources. Delivery accepts only events that name their own listener types, or
 * vetoable graph listeners receiving graph change events, and throws for anything else.
 */
using com.soldetro.graph.events;
using com.soldetro.service.events;
using com.soldetro.util.events;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace com.soldetro.graph.events
{
	[Serializable]
	public class TSEventManager : com.soldetro.util.events.TSBaseEventManager
	{
		/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
		public static void __n3f1040d18b54b1c2cd1e4b5e() { }

		/// <summary>
		/// Graph change listener that hands the source of each change it receives to its owner's
		/// eventSourceDiscarded; registerDiscardableEventSource attaches it with the mask 448.
		/// </summary>
		[Serializable]
		internal class DiscardListener : com.soldetro.graph.events.PrinoVanChangeAdapter
		{
			/// <summary>
			/// Manager that receives the discarded sources; set once by the constructor.
			/// </summary>
			internal TSEventManager owner;

			private const long SerialVersion = -547386953979828400L;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public DiscardListener(TSEventManager manager) : base()
			{
				this.owner = manager;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void graphChanged(PrinoVanChangeEventData tsgced)
			{
				// Passes only the source: the event type and data are not forwarded, so every
				// change that reaches this listener is reported as a discard.
				TSEventManager.NotifySourceDiscarded(this.owner, tsgced.getSource());
			}

			[HideFromJava]
			protected DiscardListener(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// One instance per manager, shared by every object registered through
		/// registerDiscardableEventSource.
		/// </summary>
		private TSEventManager.DiscardListener discardListener;

		/// <summary>
		/// Event class keys for the three kinds; the static constructor assigns them before any
		/// instance exists, so every add, remove and register call sees them set.
		/// </summary>
		private static java.lang.Class graphChangeEventClass;

		private static java.lang.Class serviceInputChangeEventClass;

		private static java.lang.Class constraintChangeEventClass;

		private const long SerialVersion = -8043864300882203239L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSEventManager() : base()
		{
			// Created here so registerDiscardableEventSource can attach this same instance to each
			// source it is given.
			this.discardListener = new TSEventManager.DiscardListener(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerDiscardableEventSource(com.soldetro.graph.PrinoVanObject tsgo)
		{
			// Passes the fixed mask 448, where the two-argument overloads pass -1.
			this.addGraphChangeListener(tsgo, this.discardListener, 448L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addConstraintChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSConstraintChangeListener tsccl, long l)
		{
			// The event class argument is the only thing that differs among the typed add and
			// remove methods, so the same object can hold listeners of all three kinds side by
			// side.
			this.addListener(tsgo, tsccl, l, TSEventManager.constraintChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addGraphChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.graph.events.TSBaseGraphChangeListener tsbgcl, long l)
		{
			this.addListener(tsgo, tsbgcl, l, TSEventManager.graphChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addServiceInputChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSServiceInputChangeListener tssicl, long l)
		{
			this.addListener(tsgo, tssicl, l, TSEventManager.serviceInputChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllConstraintChangeListeners(com.soldetro.graph.PrinoVanObject tsgo, long l)
		{
			this.removeAllListeners(tsgo, l, TSEventManager.constraintChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllGraphChangeListeners(com.soldetro.graph.PrinoVanObject tsgo, long l)
		{
			this.removeAllListeners(tsgo, l, TSEventManager.graphChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllServiceInputChangeListeners(com.soldetro.graph.PrinoVanObject tsgo, long l)
		{
			this.removeAllListeners(tsgo, l, TSEventManager.serviceInputChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeConstraintChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSConstraintChangeListener tsccl, long l)
		{
			this.removeListener(tsgo, tsccl, l, TSEventManager.constraintChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeGraphChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.graph.events.TSBaseGraphChangeListener tsbgcl, long l)
		{
			this.removeListener(tsgo, tsbgcl, l, TSEventManager.graphChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeServiceInputChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSServiceInputChangeListener tssicl, long l)
		{
			this.removeListener(tsgo, tssicl, l, TSEventManager.serviceInputChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void registerDefaultEventClasses()
		{
			// Registers all three event classes with the base manager; a new event kind would need
			// its own static field, a registration here and matching typed methods.
			this.registerEventClass(TSEventManager.graphChangeEventClass);
			this.registerEventClass(TSEventManager.serviceInputChangeEventClass);
			this.registerEventClass(TSEventManager.constraintChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addGraphChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.graph.events.TSBaseGraphChangeListener tsbgcl)
		{
			// -1 equals TSEvent.ANY_CHANGE, the same mask every two-argument overload here uses.
			this.addGraphChangeListener(tsgo, tsbgcl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeGraphChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.graph.events.TSBaseGraphChangeListener tsbgcl)
		{
			this.removeGraphChangeListener(tsgo, tsbgcl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllGraphChangeListeners(com.soldetro.graph.PrinoVanObject tsgo)
		{
			this.removeAllGraphChangeListeners(tsgo, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addServiceInputChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSServiceInputChangeListener tssicl)
		{
			this.addServiceInputChangeListener(tsgo, tssicl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeServiceInputChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSServiceInputChangeListener tssicl)
		{
			this.removeServiceInputChangeListener(tsgo, tssicl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllServiceInputChangeListeners(com.soldetro.graph.PrinoVanObject tsgo)
		{
			this.removeAllServiceInputChangeListeners(tsgo, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addConstraintChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSConstraintChangeListener tsccl)
		{
			this.addConstraintChangeListener(tsgo, tsccl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeConstraintChangeListener(com.soldetro.graph.PrinoVanObject tsgo, com.soldetro.service.events.TSConstraintChangeListener tsccl)
		{
			this.removeConstraintChangeListener(tsgo, tsccl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllConstraintChangeListeners(com.soldetro.graph.PrinoVanObject tsgo)
		{
			this.removeAllConstraintChangeListeners(tsgo, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void NotifySourceDiscarded(TSEventManager manager, object source)
		{
			// Static bridge used by DiscardListener; manager is dereferenced directly, so it must
			// not be null.
			manager.eventSourceDiscarded(source);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void fireNotification(EventListener el, TSEvent tse)
		{
			// Only events that implement TSEventNotificationDispatch can be delivered; any other
			// event falls through to the exception below.
			if (tse is com.soldetro.util.events.TSEventNotificationDispatch)
			{
				com.soldetro.util.events.TSEventNotificationDispatch dispatch = (com.soldetro.util.events.TSEventNotificationDispatch)tse;
				java.lang.Class[] supportedDispatchListeners = dispatch.getSupportedDispatchListeners();
				int num = 0;
				// Scans the event's supported listener classes in order and dispatches on the
				// first one that the listener's runtime class is assignable to. For example, a
				// TSConstraintChangeEvent lists only TSConstraintChangeListener, so a listener
				// implementing it is notified once and the method returns.
				while (num < supportedDispatchListeners.Length)
				{
					if (!supportedDispatchListeners[num].isAssignableFrom(java.lang.Object.instancehelper_getClass(el)))
					{
						num++;
					}
					else
					{
						dispatch.fireNotification(el);
						return;
					}
				}
			}
			// Reached when the event cannot dispatch itself, when its supported list is empty, or
			// when no listed class matches the listener.
			string str = "Wrong event passed to listener";
			throw new IllegalArgumentException(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool fireVeto(TSVetoableChangeListener tsvcl, TSEvent tse)
		{
			// Vetoes are handled only for a vetoable graph change listener paired with a
			// PrinoVanChangeEvent; every other pairing throws.
			if (!(tsvcl is TSVetoableGraphChangeListener) || !(tse is PrinoVanChangeEvent))
			{
				string str = "Wrong event passed to listener";
				throw new IllegalArgumentException(str);
			}
			// The listener's boolean answer is returned unchanged to the base manager.
			return ((TSVetoableGraphChangeListener)tsvcl).graphChanging((PrinoVanChangeEvent)tse);
		}

		static TSEventManager()
		{
			// ClassLiteral supplies the Java class object for each event type; these objects are
			// the keys for every registration call above.
			TSEventManager.graphChangeEventClass = ClassLiteral<PrinoVanChangeEvent>.Value;
			TSEventManager.serviceInputChangeEventClass = ClassLiteral<com.soldetro.service.events.TSServiceInputChangeEvent>.Value;
			TSEventManager.constraintChangeEventClass = ClassLiteral<com.soldetro.service.events.TSConstraintChangeEvent>.Value;
		}

		[HideFromJava]
		protected TSEventManager(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
