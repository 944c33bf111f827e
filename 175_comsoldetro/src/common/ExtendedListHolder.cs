/*
 * Adds no state or behavior to ListHolder; a new instance starts, like its base, with a null item
 * list.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class ExtendedListHolder : global::com.soldetro.common.ListHolder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public ExtendedListHolder()
		{
			GC.KeepAlive(this);
		}
	}
}
