/*
 * Base for layout listeners that turns each layout event into a call to one of seven stage hooks,
 * all empty by default. onLayout(SynoFenEvent) splits a group event into single items, and
 * onLayout(SynoFenEventData) picks the hook from the item's type. Registration with the graph
 * manager's TSDEventManager uses the abstract getGraphManager and the mask from
 * getLayoutRegistrationEventType, and a subclass can shape both.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;

namespace com.soldetro.drawing.events
{
	[Implements(new string[] { "com.soldetro.drawing.events.SynoFenEventListener" })]
	[SourceFile(null)]
	public abstract class SynoFenEventAdapter : java.lang.Object, EventListener, SynoFenEventListener
	{
		protected internal abstract TSDGraphManager getGraphManager();

		// Passing false lets a subclass delay registration until the state that getGraphManager
		// reads has been set.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal SynoFenEventAdapter(bool b)
		{
			if (b)
			{
				this.registerLayoutListener();
			}
		}

		public virtual long getLayoutRegistrationEventType()
		{
			// 63 is ANY_LAYOUT, which leaves out LAYOUT_PROGRESS_CHANGE (64); an override must
			// include 64 to register for progress events.
			return 63L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onLayout(SynoFenEventData tsled)
		{
			// Types are compared for exact equality, so a value with several bits set, or any
			// other value, calls no hook.
			if (tsled.getType() == 1L)
			{
				this.onPreLayout(tsled);
			}
			else if (tsled.getType() == 2L)
			{
				this.onLayoutCalculated(tsled);
			}
			else if (tsled.getType() == 64L)
			{
				this.onLayoutProgressChange(tsled);
			}
			else if (tsled.getType() == 4L)
			{
				this.onLayoutApplied(tsled);
			}
			else if (tsled.getType() == 32L)
			{
				this.onLayoutCanceled(tsled);
			}
			else if (tsled.getType() == 16L)
			{
				this.onLayoutError(tsled);
			}
			else if (tsled.getType() == 8L)
			{
				this.onPostLayout(tsled);
			}
		}

		protected internal virtual void onLayoutApplied(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onLayoutCalculated(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onLayoutCanceled(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onLayoutError(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onLayoutProgressChange(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onPostLayout(SynoFenEventData tsled)
		{
		}

		protected internal virtual void onPreLayout(SynoFenEventData tsled)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerLayoutListener()
		{
			TSDGraphManager tsdgraphManager = this.getGraphManager();
			// Does nothing when there is no graph manager or when its event manager is not a
			// TSDEventManager.
			if (tsdgraphManager != null)
			{
				if (tsdgraphManager.getEventManager() is TSDEventManager)
				{
					((TSDEventManager)tsdgraphManager.getEventManager()).addLayoutListener(tsdgraphManager, this, this.getLayoutRegistrationEventType());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal SynoFenEventAdapter() : this(true)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unRegisterLayoutListener()
		{
			// Looks the manager up again, so the listener is removed from whichever manager
			// getGraphManager returns at this moment.
			TSDGraphManager tsdgraphManager = this.getGraphManager();
			if (tsdgraphManager != null)
			{
				if (tsdgraphManager.getEventManager() is TSDEventManager)
				{
					((TSDEventManager)tsdgraphManager.getEventManager()).removeLayoutListener(tsdgraphManager, this, this.getLayoutRegistrationEventType());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onLayout(SynoFenEvent tsle)
		{
			if (tsle.isGroupEvent())
			{
				Iterator iterator = ((com.soldetro.util.events.TSGroupEventData)(object)tsle.getData()).getDataList().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					SynoFenEventData tsled = (SynoFenEventData)iterator.next();
					this.onLayout(tsled);
				}
			}
			else
			{
				this.onLayout((SynoFenEventData)(object)tsle.getData());
			}
		}
	}
}
