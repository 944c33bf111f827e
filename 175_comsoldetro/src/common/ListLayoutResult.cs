/*
 * Carries a java.util.List as a layout result. The list stays null until the package-internal
 * SetItemList stores one, and GetItemList returns that same instance, not a copy.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class ListLayoutResult : GraphObjectBase
	{
		private List itemList;

		public virtual List GetItemList()
		{
			return this.itemList;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public ListLayoutResult()
		{
			this.itemList = null;
			GC.KeepAlive(this);
		}

		internal virtual void SetItemList(List items)
		{
			this.itemList = items;
		}
	}
}
