/*
 * Keeps objects in an array-backed binary heap, ordered by the supplied comparator, with the least
 * element at index 0. The array is sized once from the capacity and never grows. Peek and Dequeue
 * expect a non-empty heap, so callers test IsEmpty first, as LayerOrderer does.
 */
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class PriorityQueue : Object
	{
		private int capacity;

		private Comparator comparator;

		private int count;

		private object[] items;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PriorityQueue(int i, Comparator c)
		{
			capacity = i;
			comparator = c;
			count = 0;
			items = new object[capacity];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object Dequeue()
		{
			object result = items[0];
			count--;
			if (count > 0)
			{
				int index = 0;
				int done = 0;
				while (true)
				{
					if (done != 0)
					{
						break;
					}
					// The left child of slot i is 2i+1: slot 0 has children 1 and 2, and slot 1
					// has 3 and 4. The former last element, at items[count], sinks until no child
					// is smaller.
					int child = (index + 1) * 2 - 1;
					if (child >= count)
					{
						done = 1;
						continue;
					}
					if (child + 1 < count && IsLess(items[child + 1], items[child]))
					{
						child++;
					}
					if (IsLess(items[child], items[count]))
					{
						items[index] = items[child];
						index = child;
					}
					else
					{
						done = 1;
					}
				}
				items[index] = items[count];
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Enqueue(object obj)
		{
			int index = count;
			int done = 0;
			while (true)
			{
				if (index <= 0 || done != 0)
				{
					break;
				}
				// The parent of slot i is (i+1)/2-1, so slots 3 and 4 both lead to 1. The strict
				// test stops on equal values, so ties stay below existing elements.
				int parent = (index + 1) / 2 - 1;
				if (IsLess(obj, items[parent]))
				{
					items[index] = items[parent];
					index = parent;
				}
				else
				{
					done = 1;
				}
			}
			items[index] = obj;
			count++;
		}

		public virtual object Peek()
		{
			return items[0];
		}

		public virtual bool IsEmpty()
		{
			return ((count == 0) ? 1 : 0) != 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsLess(object first, object second)
		{
			return comparator.compare(first, second) < 0;
		}
	}
}
