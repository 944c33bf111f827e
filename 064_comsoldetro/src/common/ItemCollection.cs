/*
 * Keeps an ordered list of PathSearchState items along with a dirty flag. AddItem sets the flag,
 * ClearItems resets it, and SetDirty sets it directly. GetItemsWithCount returns a new list
 * holding only the items with a given number of entries.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ItemCollection : DescribedBase
	{
		private java.util.List items;

		private bool dirty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddItem(PathSearchState state)
		{
			// Items are appended in order, and every addition marks the collection dirty.
			this.items.add(state);
			this.dirty = true;
		}

		public virtual void SetDirty(bool flag)
		{
			int num;
			if (flag)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			this.dirty = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ClearItems()
		{
			this.items.clear();
			// Clearing resets the flag as well, so an empty collection starts out clean.
			this.dirty = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemCollection()
		{
			this.items = new ObjectLinkedList();
			this.dirty = false;
		}

		public virtual bool IsDirty()
		{
			return this.dirty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetItemsWithCount(int num)
		{
			TSArrayList.InitializeStatics();
			// Sized for the case where every item matches. For example, items with 2, 3 and 2
			// entries and num 2 give the first and third items, in insertion order.
			TSArrayList tsarrayList = new TSArrayList(this.items.size());
			java.util.Iterator iterator = this.items.iterator();
			while (iterator.hasNext())
			{
				PathSearchState state = (PathSearchState)iterator.next();
				if (state.Entries().size() == num)
				{
					tsarrayList.add(state);
				}
			}
			return tsarrayList;
		}

		public virtual java.util.List GetItems()
		{
			// Returns the live list itself. Changes made through it do not set the dirty flag.
			return this.items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetCount()
		{
			return this.items.size();
		}
	}
}
