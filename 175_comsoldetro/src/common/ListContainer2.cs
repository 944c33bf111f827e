/*
 * Holder of a list and a separate count that starts at the shared empty list and 0; the count is
 * set on its own and is not derived from the list.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common{

public class ListContainer2 : java.lang.Object
{
	private java.util.List items;
	private int count;

	public virtual java.util.List GetItems()
	{
		return this.items;
	}

	public virtual int GetCount()
	{
		return this.count;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ListContainer2() : base()
	{
		this.items = java.util.Collections.EMPTY_LIST;
		this.count = 0;
	}

	public virtual void SetItems(java.util.List list)
	{
		this.items = list;
	}

	public virtual void SetCount(int i)
	{
		this.count = i;
	}
}
}
