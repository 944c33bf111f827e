/*
 * Puts a deque adapter behind the list wrapper as Items and forwards each deque operation to it by
 * casting Items to IDeque, or to java.util.Queue for poll. The constructor fills Items through the
 * virtual CreateDelegate, and CreateList asks the same method for a fresh delegate, so a subclass
 * that overrides CreateDelegate changes both.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[Serializable]
	public class DequeList : ListWrapperBase, IObjectList, IDeque
	{
		[Serializable]
		public class DequeListAdapter : com.soldetro.util.TSDList, IObjectList, IDeque
		{
			internal DequeList owner;

			private const long SerialVersion = 1L;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public DequeListAdapter(DequeList owner)
			{
				this.owner = owner;
			}
		}

		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DequeList()
		{
			// CreateDelegate is virtual and runs inside the constructor, so an override executes
			// before any subclass constructor body has set that subclass's own fields.
			Items = CreateDelegate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual IDeque CreateDelegate()
		{
			return new DequeList.DequeListAdapter(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DequeList(java.util.Collection c)
			: this()
		{
			// Chains to the default constructor first so Items exists before addAll copies the
			// elements of c into it.
			addAll(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override java.util.List CreateList(int i)
		{
			// The size argument i is ignored; a new empty delegate is returned each time.
			return CreateDelegate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			return new ObjectLinkedList((java.util.Collection)CollectionUtil.CloneList(Items));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addFirst(object o)
		{
			((IDeque)Items).addFirst(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addLast(object o)
		{
			((IDeque)Items).addLast(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object element()
		{
			return ((IDeque)Items).element();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getFirst()
		{
			return ((IDeque)Items).getFirst();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getLast()
		{
			return ((IDeque)Items).getLast();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool offer(object o)
		{
			return ((IDeque)Items).offer(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object peek()
		{
			return ((IDeque)Items).peek();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object poll()
		{
			// Goes through the Queue interface instead of IDeque, so Items must implement
			// java.util.Queue as well.
			return ((java.util.Queue)Items).poll();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object @remove()
		{
			return ((IDeque)Items).@remove();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object removeFirst()
		{
			return ((IDeque)Items).removeFirst();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object removeLast()
		{
			return ((IDeque)Items).removeLast();
		}
	}
}
