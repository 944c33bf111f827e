/*
 * Extends the base event manager with drawing-change, complexity-change and SynoFenEvent layout
 * events. Their class objects sit in static fields that registerDefaultEventClasses adds to the
 * registry. Every add/remove method funnels into the inherited addListener, removeListener or
 * removeAllListeners with source, listener, a long value and event class. Overloads without the
 * long fix its value. Discardable sources also receive the shared discardAdapter as a
 * drawing-change listener, and fireVeto routes vetoable listeners by type.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.complexity.events;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util.events;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.soldetro.drawing.events
{
	[Serializable]
	[SourceFile(null)]
	public class TSDEventManager : TSEventManager
	{
		/// <summary>
		/// Bound to one manager through Owner. On any drawing change it receives, it asks the owner
		/// to remove the listeners held for that event's source.
		/// </summary>
		[Serializable]
		[SourceFile(null)]
		[InnerClass(null, 0)]
		internal class DiscardAdapter : TSDrawingChangeAdapter
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal TSDEventManager Owner;
			private const long serialVersionUID = 1L;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public DiscardAdapter(TSDEventManager e)
			{
				this.Owner = e;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void drawingChanged(TSDrawingChangeEventData e)
			{
				((TSBaseEventManager)this.Owner).removeAllListeners((object)e.getSource());
			}

			[HideFromJava]
			protected DiscardAdapter(global::System.Runtime.Serialization.SerializationInfo e, global::System.Runtime.Serialization.StreamingContext f)
				: base(e, f)
			{
			}
		}

		/// <summary>
		/// These class fields are set only in the static constructor. registerDefaultEventClasses
		/// and every listener method read them.
		/// </summary>
		private static Class drawingChangeEventClass;

		private static Class complexityChangeEventClass;

		private static Class layoutEventClass;

		/// <summary>
		/// One adapter per manager, created in the constructor and attached to each discardable
		/// source. The discardListener property reads and replaces it.
		/// </summary>
		internal DiscardAdapter discardAdapter;

		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RunClassInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDEventManager()
			: base()
		{
			this.discardAdapter = new DiscardAdapter(this);
		}

		/// <summary>
		/// Layout listeners are keyed by a PrinoVanManager rather than by a PrinoVanObject, unlike
		/// the drawing-change and complexity-change methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addLayoutListener(PrinoVanManager tsgm, SynoFenEventListener tslel, long l)
		{
			((TSBaseEventManager)this).addListener((object)tsgm, (java.util.EventListener)tslel, l, layoutEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeLayoutListener(PrinoVanManager tsgm, SynoFenEventListener tslel, long l)
		{
			((TSBaseEventManager)this).removeListener((object)tsgm, (java.util.EventListener)tslel, l, layoutEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addDrawingChangeListener(PrinoVanObject tsgo, TSBaseDrawingChangeListener tsbdcl, long l)
		{
			((TSBaseEventManager)this).addListener((object)tsgo, (java.util.EventListener)tsbdcl, l, drawingChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addComplexityChangeListener(PrinoVanObject tsgo, TSBaseComplexityChangeListener tsbccl, long l)
		{
			((TSBaseEventManager)this).addListener((object)tsgo, (java.util.EventListener)tsbccl, l, complexityChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllComplexityChangeListeners(PrinoVanObject tsgo, long l)
		{
			((TSBaseEventManager)this).removeAllListeners((object)tsgo, l, complexityChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllDrawingChangeListeners(PrinoVanObject tsgo, long l)
		{
			((TSBaseEventManager)this).removeAllListeners((object)tsgo, l, drawingChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeComplexityChangeListener(PrinoVanObject tsgo, TSBaseComplexityChangeListener tsbccl, long l)
		{
			((TSBaseEventManager)this).removeListener((object)tsgo, (java.util.EventListener)tsbccl, l, complexityChangeEventClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeDrawingChangeListener(PrinoVanObject tsgo, TSBaseDrawingChangeListener tsbdcl, long l)
		{
			((TSBaseEventManager)this).removeListener((object)tsgo, (java.util.EventListener)tsbdcl, l, drawingChangeEventClass);
		}

		/// <summary>
		/// Base event classes register first, then the three added here. The static fields they
		/// read are already filled, because the static constructor runs before any instance exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void registerDefaultEventClasses()
		{
			base.registerDefaultEventClasses();
			((TSBaseEventManager)this).registerEventClass(drawingChangeEventClass);
			((TSBaseEventManager)this).registerEventClass(complexityChangeEventClass);
			((TSBaseEventManager)this).registerEventClass(layoutEventClass);
		}

		/// <summary>
		/// Base registration runs first. Then the discard adapter is added with the long value 896,
		/// not the -1 that the shorter public overloads use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void registerDiscardableEventSource(PrinoVanObject tsgo)
		{
			base.registerDiscardableEventSource(tsgo);
			this.addDrawingChangeListener(tsgo, (TSBaseDrawingChangeListener)(object)this.discardAdapter, 896L);
		}

		/// <summary>
		/// The overloads without the long argument pass -1 on both add and remove, so an add and
		/// its matching remove through these overloads use the same value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addDrawingChangeListener(PrinoVanObject tsgo, TSBaseDrawingChangeListener tsbdcl)
		{
			this.addDrawingChangeListener(tsgo, tsbdcl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeDrawingChangeListener(PrinoVanObject tsgo, TSBaseDrawingChangeListener tsbdcl)
		{
			this.removeDrawingChangeListener(tsgo, tsbdcl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllDrawingChangeListeners(PrinoVanObject tsgo)
		{
			this.removeAllDrawingChangeListeners(tsgo, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addComplexityChangeListener(PrinoVanObject tsgo, TSBaseComplexityChangeListener tsbccl)
		{
			this.addComplexityChangeListener(tsgo, tsbccl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeComplexityChangeListener(PrinoVanObject tsgo, TSBaseComplexityChangeListener tsbccl)
		{
			this.removeComplexityChangeListener(tsgo, tsbccl, -1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllComplexityChangeListeners(PrinoVanObject tsgo)
		{
			this.removeAllComplexityChangeListeners(tsgo, -1L);
		}

		/// <summary>
		/// The listener and the event must match as a pair. For example, a vetoable drawing-change
		/// listener given a complexity event skips both branches and falls through to the base. The
		/// bool returned is whatever the listener's changing method returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool fireVeto(TSVetoableChangeListener tsvcl, TSEvent tse)
		{
			if (tsvcl is TSVetoableDrawingChangeListener && tse is TSDrawingChangeEvent)
			{
				return ((TSVetoableDrawingChangeListener)(object)tsvcl).drawingChanging((TSDrawingChangeEvent)(object)tse);
			}
			if (tsvcl is TSVetoableComplexityChangeListener && tse is TSComplexityChangeEvent)
			{
				return ((TSVetoableComplexityChangeListener)(object)tsvcl).complexityChanging((TSComplexityChangeEvent)(object)tse);
			}
			return base.fireVeto(tsvcl, tse);
		}

		/// <summary>
		/// The layout overloads default the long value to 63, not the -1 used by the drawing-change
		/// and complexity-change overloads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addLayoutListener(PrinoVanManager tsgm, SynoFenEventListener tslel)
		{
			this.addLayoutListener(tsgm, tslel, 63L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeLayoutListener(PrinoVanManager tsgm, SynoFenEventListener tslel)
		{
			this.removeLayoutListener(tsgm, tslel, 63L);
		}

		/// <summary>
		/// Runs the base's static init helper before filling the three class fields.
		/// </summary>
		static TSDEventManager()
		{
			TSEventManager.__n3f1040d18b54b1c2cd1e4b5e();
			drawingChangeEventClass = ClassLiteral<TSDrawingChangeEvent>.Value;
			complexityChangeEventClass = ClassLiteral<TSComplexityChangeEvent>.Value;
			layoutEventClass = ClassLiteral<SynoFenEvent>.Value;
		}

		[HideFromJava]
		protected TSDEventManager(global::System.Runtime.Serialization.SerializationInfo e, global::System.Runtime.Serialization.StreamingContext f)
			: base(e, f)
		{
		}

		/// <summary>
		/// Exposed as TSDrawingChangeAdapter, but the setter casts to DiscardAdapter. Assigning any
		/// other adapter subclass throws InvalidCastException; null passes the cast.
		/// </summary>
		[Modifiers(Modifiers.Protected)]
		[NameSig("discardListener", "Lcom.soldetro.drawing.events.TSDEventManager$DiscardAdapter;")]
		protected internal TSDrawingChangeAdapter discardListener
		{
			[HideFromJava]
			get
			{
				return (TSDrawingChangeAdapter)(object)this.discardAdapter;
			}
			[HideFromJava]
			set
			{
				this.discardAdapter = (DiscardAdapter)(object)value;
			}
		}
	}
}
