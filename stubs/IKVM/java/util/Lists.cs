// Stand-in for java.util.ArrayList, Vector, Stack and LinkedList (a doubly linked list that is also a Queue).
using System;
using System.Collections.Generic;

namespace java.util
{
    [Serializable]
    public class ArrayList : AbstractList, RandomAccess, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private List<object> items;
        public ArrayList() { items = new List<object>(); }
        public ArrayList(int capacity)
        {
            if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + capacity);
            items = new List<object>(capacity);
        }
        public ArrayList(Collection c) { items = new List<object>(c.toArray()); }
        /// <summary>
        /// The serialization data is ignored, so a deserialized list is empty, unlike the real
        /// class, which restores its elements. The Vector and LinkedList constructors below do the
        /// same.
        /// </summary>
        protected ArrayList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        protected void Range(int i) { if (i < 0 || i >= items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + items.Count); }
        public override int size() => items.Count;
        public override bool isEmpty() => items.Count == 0;
        public override object get(int index) { Range(index); return items[index]; }
        public override object set(int index, object o) { Range(index); object old = items[index]; items[index] = o; return old; }
        public override bool add(object o) { modCount++; items.Add(o); return true; }
        public override void add(int index, object o)
        {
            if (index < 0 || index > items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            modCount++; items.Insert(index, o);
        }
        public override object remove(int index) { Range(index); modCount++; object old = items[index]; items.RemoveAt(index); return old; }
        public override bool remove(object o)
        {
            int i = indexOf(o);
            if (i < 0) return false;
            modCount++; items.RemoveAt(i); return true;
        }
        public override int indexOf(object o) { for (int i = 0; i < items.Count; i++) if (J.Eq(o, items[i])) return i; return -1; }
        public override int lastIndexOf(object o) { for (int i = items.Count - 1; i >= 0; i--) if (J.Eq(o, items[i])) return i; return -1; }
        public override bool contains(object o) => indexOf(o) >= 0;
        public override void clear() { modCount++; items.Clear(); }
        public override bool addAll(Collection c)
        {
            object[] a = c.toArray(); modCount++; items.AddRange(a); return a.Length != 0;
        }
        public override bool addAll(int index, Collection c)
        {
            if (index < 0 || index > items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            object[] a = c.toArray(); modCount++; items.InsertRange(index, a); return a.Length != 0;
        }
        protected internal override void removeRange(int from, int to) { modCount++; items.RemoveRange(from, to - from); }
        public override object[] toArray() => items.ToArray();
        public virtual void ensureCapacity(int n) { if (items.Capacity < n) items.Capacity = n; }
        /// <summary>
        /// java.util.ArrayList.trimToSize also increments modCount; this stub leaves modCount
        /// unchanged.
        /// </summary>
        public virtual void trimToSize() { items.TrimExcess(); }
        public override object clone()
        {
            var c = (ArrayList)MemberwiseClone();
            c.items = new List<object>(items); c.modCount = 0;
            return c;
        }
    }

    [Serializable]
    public class Vector : AbstractList, RandomAccess, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        protected internal object[] elementData;
        protected internal int elementCount;
        protected internal int capacityIncrement;
        public Vector() : this(10) { }
        public Vector(int capacity) : this(capacity, 0) { }
        public Vector(int capacity, int increment)
        {
            if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + capacity);
            elementData = new object[capacity]; capacityIncrement = increment;
        }
        public Vector(Collection c) { elementData = c.toArray(); elementCount = elementData.Length; }
        protected Vector(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        private void Grow(int min)
        {
            if (min <= elementData.Length) return;
            int n = capacityIncrement > 0 ? elementData.Length + capacityIncrement : elementData.Length * 2;
            Array.Resize(ref elementData, Math.Max(n, min));
        }
        private void Range(int i, int max) { if (i < 0 || i >= max) throw new java.lang.ArrayIndexOutOfBoundsException(i); }
        public virtual void ensureCapacity(int n) { lock (this) Grow(n); }
        public virtual int capacity() => elementData.Length;
        /// <summary>
        /// Unlike java.util.Vector.trimToSize, this does not increment modCount.
        /// </summary>
        public virtual void trimToSize() { lock (this) Array.Resize(ref elementData, elementCount); }
        public virtual void setSize(int n) { lock (this) { Grow(n); for (int i = n; i < elementCount; i++) elementData[i] = null; elementCount = n; modCount++; } }
        /// <summary>
        /// In java.util.Vector, size, get, set, elementAt, setElementAt, indexOf, lastIndexOf,
        /// firstElement, lastElement and copyInto are synchronized. Here they take no lock, and
        /// neither do Stack.peek, pop and search below.
        /// </summary>
        public override int size() => elementCount;
        public override bool isEmpty() => elementCount == 0;
        public override object get(int index) { Range(index, elementCount); return elementData[index]; }
        public override object set(int index, object o) { Range(index, elementCount); object old = elementData[index]; elementData[index] = o; return old; }
        public override bool add(object o) { lock (this) { modCount++; Grow(elementCount + 1); elementData[elementCount++] = o; } return true; }
        public override void add(int index, object o) => insertElementAt(o, index);
        public override object remove(int index)
        {
            lock (this)
            {
                Range(index, elementCount); object old = elementData[index];
                removeElementAt(index); return old;
            }
        }
        public override bool remove(object o) => removeElement(o);
        public override int indexOf(object o) => indexOf(o, 0);
        public virtual int indexOf(object o, int from) { for (int i = from; i < elementCount; i++) if (J.Eq(o, elementData[i])) return i; return -1; }
        public override int lastIndexOf(object o) => lastIndexOf(o, elementCount - 1);
        /// <summary>
        /// java.util.Vector throws IndexOutOfBoundsException when from is at or past elementCount.
        /// This stub has no such check. It scans the slots past the last element, which hold null,
        /// so lastIndexOf(null, 5) on a three-element Vector of capacity 10 returns 5. When from is
        /// past the array's end, it fails with a .NET IndexOutOfRangeException.
        /// </summary>
        public virtual int lastIndexOf(object o, int from) { for (int i = from; i >= 0; i--) if (J.Eq(o, elementData[i])) return i; return -1; }
        public override bool contains(object o) => indexOf(o, 0) >= 0;
        public override void clear() => removeAllElements();
        public virtual object elementAt(int index) { Range(index, elementCount); return elementData[index]; }
        public virtual object firstElement() { if (elementCount == 0) throw new NoSuchElementException(); return elementData[0]; }
        public virtual object lastElement() { if (elementCount == 0) throw new NoSuchElementException(); return elementData[elementCount - 1]; }
        public virtual void setElementAt(object o, int index) { Range(index, elementCount); elementData[index] = o; }
        public virtual void addElement(object o) => add(o);
        public virtual void insertElementAt(object o, int index)
        {
            lock (this)
            {
                if (index < 0 || index > elementCount) throw new java.lang.ArrayIndexOutOfBoundsException(index);
                modCount++; Grow(elementCount + 1);
                Array.Copy(elementData, index, elementData, index + 1, elementCount - index);
                elementData[index] = o; elementCount++;
            }
        }
        public virtual void removeElementAt(int index)
        {
            lock (this)
            {
                Range(index, elementCount); modCount++;
                Array.Copy(elementData, index + 1, elementData, index, elementCount - index - 1);
                elementData[--elementCount] = null;
            }
        }
        public virtual bool removeElement(object o)
        {
            int i = indexOf(o, 0);
            if (i < 0) return false;
            removeElementAt(i); return true;
        }
        public virtual void removeAllElements() { lock (this) { modCount++; Array.Clear(elementData, 0, elementCount); elementCount = 0; } }
        public virtual void copyInto(object[] a) => Array.Copy(elementData, a, elementCount);
        public virtual Enumeration elements() => new Collections.IteratorEnumeration(iterator());
        public override object[] toArray() { var r = new object[elementCount]; Array.Copy(elementData, r, elementCount); return r; }
        /// <summary>
        /// The copy keeps the full backing array, so its capacity() matches the source.
        /// java.util.Vector.clone trims the copy's array to elementCount.
        /// </summary>
        public override object clone()
        {
            var c = (Vector)MemberwiseClone();
            c.elementData = (object[])elementData.Clone(); c.modCount = 0;
            return c;
        }
    }

    [Serializable]
    public class Stack : Vector
    {
        public Stack() { }
        public virtual object push(object o) { addElement(o); return o; }
        public virtual object pop() { object o = peek(); removeElementAt(size() - 1); return o; }
        public virtual object peek() { if (size() == 0) throw new EmptyStackException(); return elementAt(size() - 1); }
        public virtual bool empty() => size() == 0;
        public virtual int search(object o) { int i = lastIndexOf(o); return i >= 0 ? size() - i : -1; }
    }

    /// <summary>
    /// This class is declared as a Queue but not as a Deque, unlike java.util.LinkedList. So it is
    /// not a Deque, even though it has the Deque methods below.
    /// </summary>
    [Serializable]
    public class LinkedList : AbstractSequentialList, List, Queue, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        [Serializable]
        private sealed class Node { public object item; public Node prev, next; }
        [NonSerialized] private Node head, tail;
        [NonSerialized] private int count;

        public LinkedList() { }
        public LinkedList(Collection c) : this() { addAll(c); }
        protected LinkedList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }

        private Node NodeAt(int index)
        {
            if (index < 0 || index >= count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + count);
            Node n;
            if (index < count / 2) { n = head; for (int i = 0; i < index; i++) n = n.next; }
            else { n = tail; for (int i = count - 1; i > index; i--) n = n.prev; }
            return n;
        }
        private void LinkBefore(object o, Node succ)
        {
            var n = new Node { item = o, next = succ, prev = succ == null ? tail : succ.prev };
            if (n.prev == null) head = n; else n.prev.next = n;
            if (succ == null) tail = n; else succ.prev = n;
            count++; modCount++;
        }
        private object Unlink(Node n)
        {
            if (n.prev == null) head = n.next; else n.prev.next = n.next;
            if (n.next == null) tail = n.prev; else n.next.prev = n.prev;
            count--; modCount++;
            return n.item;
        }

        public override int size() => count;
        public override bool isEmpty() => count == 0;
        public override bool add(object o) { LinkBefore(o, null); return true; }
        public override void add(int index, object o) { if (index == count) LinkBefore(o, null); else LinkBefore(o, NodeAt(index)); }
        public override object get(int index) => NodeAt(index).item;
        public override object set(int index, object o) { Node n = NodeAt(index); object old = n.item; n.item = o; return old; }
        public override object remove(int index) => Unlink(NodeAt(index));
        public override bool remove(object o)
        {
            for (Node n = head; n != null; n = n.next) if (J.Eq(o, n.item)) { Unlink(n); return true; }
            return false;
        }
        public override int indexOf(object o) { int i = 0; for (Node n = head; n != null; n = n.next, i++) if (J.Eq(o, n.item)) return i; return -1; }
        public override int lastIndexOf(object o) { int i = count - 1; for (Node n = tail; n != null; n = n.prev, i--) if (J.Eq(o, n.item)) return i; return -1; }
        public override bool contains(object o) => indexOf(o) >= 0;
        public override void clear() { head = tail = null; count = 0; modCount++; }
        public override object[] toArray() { var r = new object[count]; int i = 0; for (Node n = head; n != null; n = n.next) r[i++] = n.item; return r; }

        public virtual void addFirst(object o) => LinkBefore(o, head);
        public virtual void addLast(object o) => LinkBefore(o, null);
        public virtual object getFirst() { if (head == null) throw new NoSuchElementException(); return head.item; }
        public virtual object getLast() { if (tail == null) throw new NoSuchElementException(); return tail.item; }
        public virtual object removeFirst() { if (head == null) throw new NoSuchElementException(); return Unlink(head); }
        public virtual object removeLast() { if (tail == null) throw new NoSuchElementException(); return Unlink(tail); }
        public virtual bool offer(object o) => add(o);
        public virtual bool offerFirst(object o) { addFirst(o); return true; }
        public virtual bool offerLast(object o) { addLast(o); return true; }
        public virtual object poll() => head == null ? null : Unlink(head);
        public virtual object pollFirst() => poll();
        public virtual object pollLast() => tail == null ? null : Unlink(tail);
        public virtual object peek() => head?.item;
        public virtual object peekFirst() => head?.item;
        public virtual object peekLast() => tail?.item;
        public virtual object element() => getFirst();
        public virtual object remove() => removeFirst();
        public virtual void push(object o) => addFirst(o);
        public virtual object pop() => removeFirst();

        public override ListIterator listIterator(int index)
        {
            if (index < 0 || index > count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + count);
            return new Itr(this, index);
        }

        public override object clone()
        {
            var c = (LinkedList)MemberwiseClone();
            c.head = c.tail = null; c.count = 0; c.modCount = 0;
            for (Node n = head; n != null; n = n.next) c.add(n.item);
            return c;
        }

        private sealed class Itr : ListIterator
        {
            private readonly LinkedList list;
            private Node nextNode, lastReturned;
            private int nextIndex0, expected;
            public Itr(LinkedList l, int index)
            {
                list = l; nextNode = index == l.count ? null : l.NodeAt(index); nextIndex0 = index; expected = l.modCount;
            }
            private void Check() { if (list.modCount != expected) throw new ConcurrentModificationException(); }
            public bool hasNext() => nextIndex0 < list.count;
            public object next()
            {
                Check();
                if (!hasNext()) throw new NoSuchElementException();
                lastReturned = nextNode; nextNode = nextNode.next; nextIndex0++;
                return lastReturned.item;
            }
            public bool hasPrevious() => nextIndex0 > 0;
            public object previous()
            {
                Check();
                if (!hasPrevious()) throw new NoSuchElementException();
                lastReturned = nextNode = nextNode == null ? list.tail : nextNode.prev; nextIndex0--;
                return lastReturned.item;
            }
            public int nextIndex() => nextIndex0;
            public int previousIndex() => nextIndex0 - 1;
            public void remove()
            {
                Check();
                if (lastReturned == null) throw new java.lang.IllegalStateException();
                Node lastNext = lastReturned.next;
                list.Unlink(lastReturned);
                if (nextNode == lastReturned) nextNode = lastNext; else nextIndex0--;
                lastReturned = null; expected++;
            }
            public void set(object o)
            {
                if (lastReturned == null) throw new java.lang.IllegalStateException();
                Check(); lastReturned.item = o;
            }
            public void add(object o)
            {
                Check(); lastReturned = null;
                list.LinkBefore(o, nextNode); nextIndex0++; expected++;
            }
        }
    }
}
