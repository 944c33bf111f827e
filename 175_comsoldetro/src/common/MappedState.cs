/*
 * Holds StateCopier's result: the inherited item list holds the copies, and the Map links each
 * copy back to the entry it was made from.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class MappedState : ObjectListHolder
	{
		private Map map;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MappedState()
		{
			GC.KeepAlive(this);
		}

		public virtual void SetMap(Map value)
		{
			map = value;
		}

		public virtual Map GetMap()
		{
			return map;
		}
	}
}
