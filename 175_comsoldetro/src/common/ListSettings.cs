/*
 * Holds a list of items plus a limit and an offset. Callers set all three through public setters,
 * but the getters are internal, so only code in the same assembly reads them back.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ListSettings : GraphObjectBase
	{
		private java.util.List items;

		private int limit;

		private int offset;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListSettings()
		{
			// Until the setters are called, the limit is 3 and the offset is 0.
			limit = 3;
			offset = 0;
			GC.KeepAlive(this);
		}

		public virtual void SetItems(java.util.List l)
		{
			items = l;
		}

		internal virtual java.util.List GetItems()
		{
			return items;
		}

		public virtual void SetLimit(int i)
		{
			limit = i;
		}

		internal virtual int GetLimit()
		{
			return limit;
		}

		public virtual void SetOffset(int i)
		{
			offset = i;
		}

		internal virtual int GetOffset()
		{
			return offset;
		}
	}
}
