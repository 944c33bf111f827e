/*
 * Keeps objects in a doubly linked chain of cells, tracked by head, tail and count, and exposes
 * that chain as a Java List, Queue and deque. Insertions all go through insertObject and
 * insertCell, and single-cell removals go through removeCell. These keep head, tail and count in
 * step with the links and bump modCount, which changeCount reports. Index-based calls validate the
 * index first and then find the cell with cellInPosition, which walks from the nearer end. Queue
 * and deque calls are thin wrappers over add, add(int, object), getFirst, removeFirst and
 * removeLast.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.common;
using IKVM.Attributes;
using java.lang;
using java.util;
using Math = java.lang.Math;
using Object = java.lang.Object;

namespace com.soldetro.util
{
	[Implements(new string[]
	{
		"com.soldetro.common.IDeque"
	})]
	[Serializable]
	[SourceFile(null)]
	public class TSDList : Object, IObjectList, IDeque, List, Collection, Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable, Iterable, Queue, System.Collections.IEnumerable
	{
		[HideFromJava]
		[SpecialName]
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Lets a .NET foreach walk the list through the Java iterator() below.
			return new ikvm.lang.IterableEnumerator(this);
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization in both directions is handed to the IKVM runtime helpers, which write
			// and read this object's fields.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSDList(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDList()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool add(object obj)
		{
			// Appends after the current tail. insertCell returns a non-null cell on every path, so
			// this always reports true.
			return (insertCell(this.tail, new TSDList.OwnedCell(this, obj)) == null) ? false : true;
		}

		public virtual bool isEmpty()
		{
			return this.count <= 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator iterator()
		{
			return new TSDList.CellIterator(this);
		}

		public virtual int size()
		{
			return this.count;
		}

		public virtual void clear()
		{
			// Drops the chain by forgetting both ends rather than unlinking each cell. modCount
			// still advances even when the list was already empty.
			this.head = null;
			this.tail = null;
			this.count = 0;
			this.modCount += 1L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool addAll(Collection c)
		{
			bool result;
			if (c == null)
			{
				result = false;
			}
			else
			{
				// Random-access lists are read by index; any other collection goes through its
				// iterator.
				if (c is RandomAccess && c is List)
				{
					List list = (List)c;
					int size = c.size();
					for (int i = 0; i < size; i++)
					{
						// The tail is re-read on every pass, so each element goes after the one
						// appended just before it.
						insertObject(lastCell(), list.get(i));
					}
				}
				else
				{
					// When appending the list to itself, a snapshot array is iterated instead.
					// Walking the live chain would keep reaching the cells just appended and never
					// finish.
					Iterator iterator = (c == this) ? Arrays.asList(toArray()).iterator() : c.iterator();
					while (iterator.hasNext())
					{
						insertObject(lastCell(), iterator.next());
					}
				}
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void add(int i, object obj)
		{
			// An index equal to size() is allowed and means append.
			if (i < 0 || i > size())
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			if (i == 0)
			{
				// A null previous cell tells insertCell to insert at the head.
				this.insertObject(null, obj);
			}
			else
			{
				if (i == size())
				{
					insertObject(lastCell(), obj);
				}
				else
				{
					// Inserting after the cell at i - 1 puts the new element at i. For example,
					// with [a, b, c] and i = 2, it goes after b, giving [a, b, x, c].
					insertObject(cellInPosition(i - 1), obj);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IndexOutOfBoundsException"
		})]
		public virtual object get(int i)
		{
			if (i < 0 || i >= this.count)
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			// The index was checked above, so cellInPosition cannot return null here.
			return cellInPosition(i).getObject();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IndexOutOfBoundsException"
		})]
		public virtual object remove(int i)
		{
			if (i < 0 || i >= size())
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			TSDListCell cell = cellInPosition(i);
			object result = cell.getObject();
			// The value is read before unlinking, although removeCell leaves the cell's object in
			// place.
			removeCell(cell);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool remove(object obj)
		{
			// Only the first matching cell is removed.
			TSDListCell cell = searchObject(obj);
			bool result;
			if (cell == null)
			{
				result = false;
			}
			else
			{
				removeCell(cell);
				result = true;
			}
			return result;
		}

		protected internal virtual TSDListCell firstCell()
		{
			return this.head;
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		protected internal virtual TSDListCell removeCell(TSDListCell tsdlc)
		{
			// A null cell is returned unchanged, and count and modCount are left alone.
			if (tsdlc != null)
			{
				TSDListCell previous = tsdlc.getPrevious();
				TSDListCell next = tsdlc.getNext();
				// A missing neighbour means the cell was at that end, so head or tail moves to the
				// remaining neighbour.
				if (previous != null)
				{
					previous.setNext(next);
				}
				else
				{
					firstCell(next);
				}
				if (next != null)
				{
					next.setPrevious(previous);
				}
				else
				{
					lastCell(previous);
				}
				// The removed cell's links are cleared so it no longer points into the chain.
				tsdlc.setPrevious(null);
				tsdlc.setNext(null);
				this.count--;
				this.modCount += 1L;
			}
			return tsdlc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(object obj)
		{
			return (searchObject(obj) == null) ? false : true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddArray(object[] objarr)
		{
			if (objarr != null)
			{
				for (int i = 0; i < objarr.Length; i++)
				{
					add(objarr[i]);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSDListCell cellInPosition(int i)
		{
			TSDListCell result;
			if (0 <= i && i < size())
			{
				// Walks from the tail when i lies in the back half. With size 5 and i = 3, 2*3+1 =
				// 7 > 5, so it steps back once from index 4. With i = 2, 5 > 5 is false, so it
				// steps forward twice from the head.
				if (2 * i + 1 > size())
				{
					TSDListCell previous = lastCell();
					for (int j = size() - 1; j > i; j--)
					{
						previous = previous.getPrevious();
					}
					result = previous;
				}
				else
				{
					TSDListCell previous = firstCell();
					for (int j = 0; j < i; j++)
					{
						previous = previous.getNext();
					}
					result = previous;
				}
			}
			else
			{
				// An out-of-range index gives null, not an exception.
				result = null;
			}
			return result;
		}

		protected internal virtual TSDListCell firstCell(TSDListCell tsdlc)
		{
			TSDListCell value;
			return value = (this.head = tsdlc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getFirst()
		{
			if (count <= 0)
			{
				throw new NoSuchElementException();
			}
			return this.head.getObject();
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		protected internal virtual TSDListCell insertCell(TSDListCell tsdlc1, TSDListCell tsdlc2)
		{
			TSDListCell cell;
			// A cell whose owner is not this list is wrapped in a new OwnedCell built from it, so
			// the cell that ends up linked, and is returned, may differ from the argument.
			if (tsdlc2.getOwnerList() != this)
			{
				cell = new TSDList.OwnedCell(this, tsdlc2);
			}
			else
			{
				cell = tsdlc2;
			}
			// A non-null first argument means insert just after that cell, which is expected to be
			// in this list.
			if (tsdlc1 != null)
			{
				cell.setPrevious(tsdlc1);
				cell.setNext(tsdlc1.getNext());
				if (lastCell() == tsdlc1)
				{
					// lastCell(cell) both moves the tail to the new cell and returns it for the
					// link.
					tsdlc1.setNext(lastCell(cell));
				}
				else
				{
					tsdlc1.getNext().setPrevious(cell);
					tsdlc1.setNext(cell);
				}
				this.count++;
			}
			else
			{
				cell.setPrevious(null);
				TSDListCell tsdlc3 = firstCell();
				if (tsdlc3 == null)
				{
					// On an empty list the new cell becomes both head and tail, and count restarts
					// at 1.
					firstCell(lastCell(cell)).setNext(null);
					this.count = 1;
				}
				else
				{
					tsdlc3.setPrevious(cell);
					cell.setNext(tsdlc3);
					firstCell(cell);
					this.count++;
				}
			}
			this.modCount += 1L;
			return cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSDListCell insertObject(TSDListCell tsdlc, object obj)
		{
			TSDListCell tsdlc2 = new TSDList.OwnedCell(this, obj);
			return insertCell(tsdlc, tsdlc2);
		}

		protected internal virtual TSDListCell lastCell()
		{
			return this.tail;
		}

		protected internal virtual TSDListCell lastCell(TSDListCell tsdlc)
		{
			TSDListCell value;
			return value = (this.tail = tsdlc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object removeFirst()
		{
			object result;
			// On an empty list this returns null instead of throwing, unlike getFirst.
			if (this.isEmpty())
			{
				result = null;
			}
			else
			{
				result = removeCell(this.head).getObject();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSDListCell searchObject(object obj)
		{
			if (obj != null)
			{
				for (TSDListCell cell = this.head; cell != null; cell = cell.getNext())
				{
					// The reference test comes first, then equals. A null argument instead
					// searches for a cell holding null.
					if (obj == cell.getObject() || Object.instancehelper_equals(obj, cell.getObject()))
					{
						return cell;
					}
				}
			}
			else
			{
				for (TSDListCell cell = this.head; cell != null; cell = cell.getNext())
				{
					if (cell.getObject() == null)
					{
						return cell;
					}
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDList(Collection c) : this()
		{
			addAll(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getLast()
		{
			if (count <= 0)
			{
				throw new NoSuchElementException();
			}
			return this.tail.getObject();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool addAll(int i, Collection c)
		{
			bool result;
			if (i < 0 || i > size())
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			if (c == null)
			{
				result = false;
			}
			else
			{
				// Each inserted cell becomes the anchor for the next one, so the collection's
				// order is kept. For example, inserting [x, y] at 1 into [a, b] gives [a, x, y,
				// b].
				TSDListCell prevCell = (i <= 0) ? null : cellInPosition(i - 1);
				if (c is RandomAccess && c is List)
				{
					List list = (List)c;
					int size = c.size();
					for (int j = 0; j < size; j++)
					{
						prevCell = insertObject(prevCell, list.get(j));
					}
				}
				else
				{
					Iterator iterator = c.iterator();
					while (iterator.hasNext())
					{
						prevCell = insertObject(prevCell, iterator.next());
					}
				}
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsAll(Collection c)
		{
			bool result;
			// A null collection counts as contained.
			if (c == this)
			{
				result = true;
			}
			else
			{
				if (c == null)
				{
					result = true;
				}
				else
				{
					Iterator iterator = c.iterator();
					while (iterator.hasNext())
					{
						object obj = iterator.next();
						if (searchObject(obj) == null)
						{
							return false;
						}
					}
					result = true;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			bool result;
			if (obj == this)
			{
				result = true;
			}
			else
			{
				// Any List of the same size is compared element by element with TSSystem.equals,
				// and the first mismatch returns false.
				if (obj == null || !(obj is List))
				{
					result = false;
				}
				else
				{
					List list = (List)obj;
					if (list.size() != size())
					{
						result = false;
					}
					else
					{
						Iterator iterator = this.iterator();
						Iterator iterator2 = list.iterator();
						while (iterator.hasNext())
						{
							object element = iterator.next();
							object otherElement = iterator2.next();
							if (!TSSystem.equals(element, otherElement))
							{
								return false;
							}
						}
						result = true;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int num = 1;
			TSDListCell cell = firstCell();
			while (cell != null)
			{
				// This is the List hash formula. Arithmetic is done in long and cast back, so it
				// wraps like int overflow. For elements with hashes 2 and 3: (31*1+2)*31+3 = 1026.
				// A null element adds 0.
				num = (int)((long)num * (long)31 + (long)((cell.getObject() == null) ? 0 : Object.instancehelper_hashCode(cell.getObject())));
				cell = cell.getNext();
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// The capacity of 32 characters per element is only an initial size. Null elements are
			// skipped and no separators are written, so ["a", null, "b"] gives "ab".
			StringBuilder stringBuilder = new StringBuilder(size() * 32);
			for (TSDListCell cell = firstCell(); cell != null; cell = cell.getNext())
			{
				if (cell.getObject() != null)
				{
					stringBuilder.append(Object.instancehelper_toString(cell.getObject()));
				}
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int indexOf(object obj)
		{
			int num = 0;
			if (obj != null)
			{
				TSDListCell cell = this.head;
				while (cell != null)
				{
					// Unlike searchObject, there is no reference shortcut; only equals decides.
					if (Object.instancehelper_equals(obj, cell.getObject()))
					{
						return num;
					}
					num++;
					cell = cell.getNext();
				}
			}
			else
			{
				TSDListCell cell = this.head;
				while (cell != null)
				{
					if (cell.getObject() == null)
					{
						return num;
					}
					num++;
					cell = cell.getNext();
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int lastIndexOf(object obj)
		{
			// The position starts at the last index and falls as the walk moves back from the
			// tail.
			int num = this.count - 1;
			if (obj != null)
			{
				TSDListCell cell = this.tail;
				while (cell != null)
				{
					if (Object.instancehelper_equals(obj, cell.getObject()))
					{
						return num;
					}
					num--;
					cell = cell.getPrevious();
				}
			}
			else
			{
				TSDListCell cell = this.tail;
				while (cell != null)
				{
					if (cell.getObject() == null)
					{
						return num;
					}
					num--;
					cell = cell.getPrevious();
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ListIterator listIterator()
		{
			return new TSDListIterator(this, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ListIterator listIterator(int i)
		{
			// An index equal to count is accepted and places the iterator after the last element.
			if (i < 0 || i > this.count)
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			return new TSDListIterator(this, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool removeAll(Collection c)
		{
			bool result;
			if (c == null)
			{
				result = false;
			}
			else
			{
				// Removing the list from itself clears it and reports true only if it held
				// anything.
				if (c == this)
				{
					int num = size();
					clear();
					result = (num != size());
				}
				else
				{
					int num = 0;
					Iterator iterator = c.iterator();
					while (iterator.hasNext())
					{
						object obj = iterator.next();
						// Each call removes only the first matching cell, so it repeats until no
						// matching cell is left.
						while (remove(obj))
						{
							// Any successful removal marks the result as changed.
							num = 1;
						}
					}
					result = (num != 0);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool retainAll(Collection c)
		{
			int num = 0;
			// A null collection retains nothing: the list is cleared, and the result is true only
			// if it had elements.
			if (c == null)
			{
				if (count > 0)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				clear();
			}
			else
			{
				TSDListCell cell = firstCell();
				while (cell != null)
				{
					// The next cell is read before removal because removeCell clears the removed
					// cell's links.
					TSDListCell next = cell.getNext();
					if (!c.contains(cell.getObject()))
					{
						removeCell(cell);
						num = 1;
					}
					cell = next;
				}
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object set(int i, object obj)
		{
			if (i < 0 || i >= size())
			{
				string message = Integer.toString(i);
				throw new IndexOutOfBoundsException(message);
			}
			TSDListCell cell = cellInPosition(i);
			object @object = cell.getObject();
			cell.setObject(obj);
			return @object;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List subList(int fromIndex, int toIndex)
		{
			// The range is inclusive of fromIndex and exclusive of toIndex, and an empty range is
			// allowed.
			if (fromIndex < 0 || fromIndex > toIndex || toIndex > size())
			{
				string message = new StringBuilder().append("[").append(fromIndex).append(", ").append(toIndex).append("]").toString();
				throw new IndexOutOfBoundsException(message);
			}
			ListIterator listIterator = new TSDListIterator(this, fromIndex);
			int remaining = toIndex - fromIndex;
			// The result is a new TSArrayList copy filled from the range, not a view of this list.
			// Capacity is at least 1 even for an empty range.
			TSArrayList result = new TSArrayList((remaining != 0) ? remaining : 1);
			while (listIterator.hasNext() && remaining > 0)
			{
				result.add(listIterator.next());
				remaining--;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object[] toArray()
		{
			object[] array = new object[Math.max(0, size())];
			int num = 0;
			TSDListCell cell = firstCell();
			while (cell != null)
			{
				array[num++] = cell.getObject();
				cell = cell.getNext();
			}
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object[] toArray(object[] objarr)
		{
			int count = size();
			if (objarr.Length < count)
			{
				// A too-small array is replaced by a new one of the same component type and
				// exactly count length.
				objarr = (object[])(object)java.lang.reflect.Array.newInstance(Object.instancehelper_getClass(objarr).getComponentType(), count);
			}
			TSDListCell cell = firstCell();
			int next = 0;
			while (cell != null)
			{
				objarr[next++] = cell.getObject();
				cell = cell.getNext();
			}
			// When the array is longer, the slot right after the last element is set to null as an
			// end marker.
			if (objarr.Length > count)
			{
				objarr[count] = null;
			}
			return objarr;
		}

		public virtual long changeCount()
		{
			return this.modCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool contains(TSDListCell tsdlc)
		{
			for (TSDListCell cell = this.head; cell != null; cell = cell.getNext())
			{
				if (cell == tsdlc)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addFirst(object obj)
		{
			add(0, obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addLast(object obj)
		{
			add(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object element()
		{
			return getFirst();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool offer(object obj)
		{
			add(obj);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object peek()
		{
			object result;
			if (isEmpty())
			{
				result = null;
			}
			else
			{
				result = getFirst();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object remove()
		{
			return removeFirst();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object removeLast()
		{
			object result;
			if (isEmpty())
			{
				result = null;
			}
			else
			{
				result = removeCell(this.tail).getObject();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assignFromArray(object[] objarr)
		{
			// With matching lengths, values are overwritten in place and the cells are kept.
			// Otherwise the list is rebuilt from the array.
			if (size() == objarr.Length)
			{
				int num = 0;
				TSDListCell cell = firstCell();
				while (cell != null)
				{
					cell.setObject(objarr[num]);
					cell = cell.getNext();
					num++;
				}
			}
			else
			{
				clear();
				AddArray(objarr);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object poll()
		{
			return removeFirst();
		}

		[Throws(new string[]
		{
			"java.lang.CloneNotSupportedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			// Starts from the base clone and relinks the elements into new cells owned by the
			// copy, so the two lists do not share cells.
			TSDList copy = (TSDList)base.clone();
			copy.clear();
			for (TSDListCell cell = firstCell(); cell != null; cell = cell.getNext())
			{
				copy.insertObject(copy.lastCell(), cell.getObject());
			}
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List unmodifiableList()
		{
			return Collections.unmodifiableList(this);
		}

		// Number of linked cells, kept in step by insertCell, removeCell and clear.
		internal int count;

		// First cell of the chain, or null when empty.
		internal TSDListCell head;

		// Last cell of the chain, or null when empty.
		internal TSDListCell tail;

		// Incremented on every insertion, removal and clear, but not by set or assignFromArray's
		// in-place path.
		internal long modCount;

		private const long serialVersion = -7200162307550586172L;

		[SourceFile(null)]
		[Implements(new string[]
		{
			"java.util.Iterator"
		})]
		[InnerClass(null, Modifiers.Protected)]
		public class CellIterator : Object, Iterator
		{
			// Walks forward from the head. nextCell is the cell the next call to next() returns,
			// and lastReturned is the cell remove() will unlink.
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CellIterator(TSDList tsdl)
			{
				this.owner = tsdl;
				this.nextCell = tsdl.head;
			}

			public virtual bool hasNext()
			{
				return (this.nextCell == null) ? false : true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object next()
			{
				if (this.nextCell != null)
				{
					this.lastReturned = this.nextCell;
					this.nextCell = this.nextCell.getNext();
					return this.lastReturned.getObject();
				}
				throw new NoSuchElementException();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void remove()
			{
				// remove() needs a preceding next() and works only once per next().
				if (this.lastReturned == null)
				{
					throw new NoSuchElementException();
				}
				if (this.lastReturned == this.nextCell)
				{
					this.nextCell = this.nextCell.getNext();
				}
				this.owner.removeCell(this.lastReturned);
				// Clearing it stops a second remove() from unlinking again.
				this.lastReturned = null;
			}

			protected internal TSDListCell nextCell;

			protected internal TSDListCell lastReturned;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TSDList owner;
		}

		[Serializable]
		[InnerClass(null, Modifiers.Protected)]
		[SourceFile(null)]
		public class OwnedCell : TSDListCell
		{
			/// <summary>
			/// Records the list that created this cell, which insertCell compares with the list it
			/// is inserting into.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public OwnedCell(TSDList tsdl, TSDListCell tsdlc) : base(tsdlc)
			{
				this.owner = tsdl;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public OwnedCell(TSDList tsdl, object obj) : base(obj)
			{
				this.owner = tsdl;
			}

			public override TSDList getOwnerList()
			{
				return this.owner;
			}

			[HideFromJava]
			protected OwnedCell(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TSDList owner;

			private const long serialVersion = 1L;
		}
	}
}
