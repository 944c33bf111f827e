/*
 * First-in first-out queue that ignores an item already waiting in it; a set mirrors the queue's
 * contents so membership is checked without scanning. Dequeue removes the item from the set as
 * well, so it can be queued again: enqueuing a, b, a gives a, b, and after dequeuing a, enqueuing
 * a gives b, a.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class UniqueQueue
	{
		private EdgeList queue;
		private java.util.Set members;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UniqueQueue()
		{
			queue = new NodeList();
			members = new NodeSet();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UniqueQueue(java.util.Collection c)
		{
			queue = new NodeList();
			NodeSet set;
			// A null collection gives an empty queue; otherwise the set is presized to the
			// collection's size.
			if (c != null)
			{
				set = new NodeSet(c.size());
			}
			else
			{
				set = new NodeSet();
			}
			members = set;
			if (c != null)
			{
				EnqueueAll(c);
			}
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Dequeue()
		{
			object item = queue.removeFirst();
			members.remove(item);
			return item;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  EnqueueAll(java.util.Collection c)
		{
			// Duplicates within c keep only their first position, and a null c adds nothing.
			if (c != null && (object) c != (object) this)
			{
				java.util.Iterator iterator = c.iterator();
				while (iterator.hasNext())
				{
					Enqueue(iterator.next());
				}
			}
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsEmpty()
		{
			return ((java.util.List) queue).isEmpty();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  Enqueue(object obj)
		{
			if (!members.contains(obj))
			{
				members.add(obj);
				queue.addLast(obj);
			}
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  Clear()
		{
			((java.util.List) queue).clear();
			members.clear();
		}
	}
}
