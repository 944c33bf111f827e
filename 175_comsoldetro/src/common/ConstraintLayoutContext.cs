/*
 * Layout options that also carry ConstraintLayout3's constraint manager to ConstraintNodeBuilder,
 * which reads it back through GetConstraintManager. The manager may be null when none was set.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;

namespace com.soldetro.common
{
	internal class ConstraintLayoutContext : LayoutOptions6
	{
		private TSConstraintManager constraintManager;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintLayoutContext(TSDGraph f)
			: base(f)
		{
			GC.KeepAlive(this);
		}

		public virtual void SetConstraintManager(TSConstraintManager f)
		{
			constraintManager = f;
		}

		public virtual TSConstraintManager GetConstraintManager()
		{
			return constraintManager;
		}
	}
}
