/*
 * Extends LayoutOptions5 with one flag, allowOverlap, which starts true and is only stored and
 * returned here.
 */
using System;

namespace com.soldetro.common
{
	public class ExtendedLayoutOptions : LayoutOptions5
	{
		private bool allowOverlap;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExtendedLayoutOptions()
		{
			this.allowOverlap = true;
			System.GC.KeepAlive(this);
		}

		public virtual void SetAllowOverlap(bool allowOverlap)
		{
			this.allowOverlap = allowOverlap;
		}

		public virtual bool AllowOverlap()
		{
			return this.allowOverlap;
		}
	}
}
