/*
 * Holds one java.util.List reference for a graph object. SetItems stores the given list itself,
 * with no copy, and GetItems returns null until SetItems is called.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class ListHolder : global::com.soldetro.common.GraphObjectBase
	{
		public virtual void SetItems(java.util.List l)
		{
            this.items = l;
		}

		public virtual java.util.List GetItems()
		{
			return this.items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public ListHolder()
		{
            this.items = null;
			GC.KeepAlive(this);
		}

		private global::java.util.List items;
	}
}
