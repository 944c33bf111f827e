/*
 * Tracks whether a layout is running by calling the abstract setLayoutRunning with true at
 * pre-layout and with false on post-layout, error or cancel. The applied and calculated stages
 * leave that state unchanged. The class keeps its own graph manager, which the registration in
 * SynoFenEventAdapter reads through getGraphManager.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.soldetro.drawing.events
{
	[SourceFile(null)]
	public abstract class TSAbstractLayoutRunningListener : SynoFenEventAdapter
	{
		/// <summary>
		/// The implicit base() registers before graphManager is assigned, so at that point
		/// getGraphManager returns null and no listener is registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSAbstractLayoutRunningListener(TSDGraphManager tsdgm)
		{
			this.graphManager = tsdgm;
		}

		protected internal abstract void setLayoutRunning(bool b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setGraphManager(TSDGraphManager tsdgm)
		{
			// Unregisters from the old manager before the field changes, because
			// unRegisterLayoutListener finds the manager through this field. The new manager is
			// not registered here.
			if (this.graphManager != null)
			{
				if (this.graphManager != tsdgm)
				{
					this.unRegisterLayoutListener();
				}
			}
			this.graphManager = tsdgm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSAbstractLayoutRunningListener(TSDGraphManager tsdgm, bool b) : base(false)
		{
			this.graphManager = tsdgm;
			if (b)
			{
				this.registerLayoutListener();
			}
		}

		protected internal override void onLayoutApplied(SynoFenEventData tsled)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onLayoutCanceled(SynoFenEventData tsled)
		{
			this.setLayoutRunning(false);
		}

		protected internal override void onLayoutCalculated(SynoFenEventData tsled)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onPreLayout(SynoFenEventData tsled)
		{
			this.setLayoutRunning(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onLayoutError(SynoFenEventData tsled)
		{
			this.setLayoutRunning(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onPostLayout(SynoFenEventData tsled)
		{
			this.setLayoutRunning(false);
		}

		protected internal override TSDGraphManager getGraphManager()
		{
			return this.graphManager;
		}

		protected internal TSDGraphManager graphManager;
	}
}
