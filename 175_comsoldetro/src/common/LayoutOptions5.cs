/*
 * Holds an item list, an enabled flag that starts true and a verbose flag that starts false. The
 * setters store values and the getters return them unchanged, and the item list stays null until
 * SetItems is called.
 */
using System;

namespace com.soldetro.common
{
	public class LayoutOptions5 : LabelStore
	{
		private java.util.List items;

		private bool enabled;

		private bool verbose;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutOptions5()
		{
			this.enabled = true;
			this.verbose = false;
			System.GC.KeepAlive(this);
		}

		public virtual void SetItems(java.util.List items)
		{
			this.items = items;
		}

		internal virtual java.util.List Items()
		{
			return this.items;
		}

		public virtual bool Enabled()
		{
			return this.enabled;
		}

		public virtual void SetEnabled2(bool enabled)
		{
			this.enabled = enabled;
		}

		public virtual void SetVerbose(bool verbose)
		{
			this.verbose = verbose;
		}

		public virtual bool Verbose()
		{
			return this.verbose;
		}
	}
}
