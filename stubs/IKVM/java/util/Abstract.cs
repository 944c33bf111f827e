// Stand-in for java.util.AbstractCollection, AbstractList, AbstractSequentialList, AbstractSet, AbstractMap and
// AbstractQueue: the Java skeleton implementations, written after their Java contracts.
using System;
using System.Collections;
using System.Collections.Generic;
using Obj = java.lang.Object;

namespace java.util
{
    internal static class J
    {
        public static bool Eq(object a, object b) => a == null ? b == null : b != null && Obj.instancehelper_equals(a, b);
        public static int Hash(object o) => o == null ? 0 : Obj.instancehelper_hashCode(o);
        public static string Str(object o) => java.lang.String.valueOf(o);

        public sealed class EqComparer : IEqualityComparer<object>
        {
            public static readonly EqComparer Instance = new EqComparer();
            bool IEqualityComparer<object>.Equals(object a, object b) => Eq(a, b);
            public int GetHashCode(object o) => Hash(o);
        }

        public sealed class OrderComparer : IComparer<object>
        {
            private readonly Comparator comparator;
            public OrderComparer(Comparator c) { comparator = c; }
            public int Compare(object a, object b)
            {
                if (comparator != null) return comparator.compare(a, b);
                if (a == null || b == null) throw new java.lang.NullPointerException();
                return java.lang.Comparable.__Helper.compareTo((IComparable)a, b);
            }
        }
    }

    [Serializable]
    public abstract class AbstractCollection : Obj, Collection, IEnumerable
    {
        protected AbstractCollection() { }
        public abstract Iterator iterator();
        public abstract int size();
        public virtual bool isEmpty() => size() == 0;
        public virtual bool contains(object o)
        {
            for (Iterator i = iterator(); i.hasNext();) if (J.Eq(o, i.next())) return true;
            return false;
        }
        public virtual object[] toArray()
        {
            var r = new object[size()]; int k = 0;
            for (Iterator i = iterator(); i.hasNext();) r[k++] = i.next();
            return r;
        }
        public virtual object[] toArray(object[] a)
        {
            int n = size();
            if (a.Length < n) a = (object[])Array.CreateInstance(a.GetType().GetElementType(), n);
            int k = 0;
            for (Iterator i = iterator(); i.hasNext();) a[k++] = i.next();
            if (a.Length > n) a[n] = null;
            return a;
        }
        public virtual bool add(object o) => throw new java.lang.UnsupportedOperationException();
        public virtual bool remove(object o)
        {
            for (Iterator i = iterator(); i.hasNext();)
                if (J.Eq(o, i.next())) { i.remove(); return true; }
            return false;
        }
        public virtual bool containsAll(Collection c)
        {
            for (Iterator i = c.iterator(); i.hasNext();) if (!contains(i.next())) return false;
            return true;
        }
        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            for (Iterator i = c.iterator(); i.hasNext();) if (add(i.next())) changed = true;
            return changed;
        }
        public virtual bool removeAll(Collection c)
        {
            bool changed = false;
            for (Iterator i = iterator(); i.hasNext();) if (c.contains(i.next())) { i.remove(); changed = true; }
            return changed;
        }
        public virtual bool retainAll(Collection c)
        {
            bool changed = false;
            for (Iterator i = iterator(); i.hasNext();) if (!c.contains(i.next())) { i.remove(); changed = true; }
            return changed;
        }
        public virtual void clear()
        {
            for (Iterator i = iterator(); i.hasNext();) { i.next(); i.remove(); }
        }
        public override string toString()
        {
            var sb = new System.Text.StringBuilder("[");
            for (Iterator i = iterator(); i.hasNext();)
            {
                object o = i.next();
                sb.Append(o == this ? "(this Collection)" : J.Str(o));
                if (i.hasNext()) sb.Append(", ");
            }
            return sb.Append(']').ToString();
        }
        public IEnumerator GetEnumerator() => new ikvm.lang.IterableEnumerator(this);
        java.util.Iterator java.lang.Iterable.iterator() => iterator();
    }

    [Serializable]
    public abstract class AbstractList : AbstractCollection, List
    {
        [NonSerialized] protected internal int modCount;
        protected AbstractList() { }
        protected AbstractList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public abstract object get(int index);
        public override bool add(object o) { add(size(), o); return true; }
        public virtual object set(int index, object o) => throw new java.lang.UnsupportedOperationException();
        public virtual void add(int index, object o) => throw new java.lang.UnsupportedOperationException();
        public virtual object remove(int index) => throw new java.lang.UnsupportedOperationException();
        public virtual int indexOf(object o)
        {
            for (ListIterator i = listIterator(); i.hasNext();) if (J.Eq(o, i.next())) return i.previousIndex();
            return -1;
        }
        public virtual int lastIndexOf(object o)
        {
            for (ListIterator i = listIterator(size()); i.hasPrevious();) if (J.Eq(o, i.previous())) return i.nextIndex();
            return -1;
        }
        public override void clear() => removeRange(0, size());
        public virtual bool addAll(int index, Collection c)
        {
            bool changed = false;
            for (Iterator i = c.iterator(); i.hasNext();) { add(index++, i.next()); changed = true; }
            return changed;
        }
        public override Iterator iterator() => new ListItr(this, 0);
        public virtual ListIterator listIterator() => listIterator(0);
        public virtual ListIterator listIterator(int index)
        {
            if (index < 0 || index > size()) throw new java.lang.IndexOutOfBoundsException("Index: " + index);
            return new ListItr(this, index);
        }
        public virtual List subList(int from, int to) => new SubList(this, from, to);
        protected internal virtual void removeRange(int from, int to)
        {
            ListIterator it = listIterator(from);
            for (int i = 0, n = to - from; i < n; i++) { it.next(); it.remove(); }
        }
        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is List other)) return false;
            Iterator a = iterator(), b = other.iterator();
            while (a.hasNext() && b.hasNext()) if (!J.Eq(a.next(), b.next())) return false;
            return !(a.hasNext() || b.hasNext());
        }
        public override int hashCode()
        {
            int h = 1;
            for (Iterator i = iterator(); i.hasNext();) h = unchecked(31 * h + J.Hash(i.next()));
            return h;
        }

        private sealed class ListItr : ListIterator
        {
            private readonly AbstractList list;
            private int cursor, lastRet = -1, expected;
            public ListItr(AbstractList l, int index) { list = l; cursor = index; expected = l.modCount; }
            private void Check() { if (list.modCount != expected) throw new ConcurrentModificationException(); }
            public bool hasNext() => cursor != list.size();
            public object next()
            {
                Check();
                if (cursor >= list.size()) throw new NoSuchElementException();
                object o = list.get(cursor); lastRet = cursor++; return o;
            }
            public bool hasPrevious() => cursor != 0;
            public object previous()
            {
                Check();
                if (cursor <= 0) throw new NoSuchElementException();
                object o = list.get(cursor - 1); lastRet = --cursor; return o;
            }
            public int nextIndex() => cursor;
            public int previousIndex() => cursor - 1;
            public void remove()
            {
                if (lastRet < 0) throw new java.lang.IllegalStateException();
                Check();
                list.remove(lastRet);
                if (lastRet < cursor) cursor--;
                lastRet = -1; expected = list.modCount;
            }
            public void set(object o)
            {
                if (lastRet < 0) throw new java.lang.IllegalStateException();
                Check();
                list.set(lastRet, o); expected = list.modCount;
            }
            public void add(object o)
            {
                Check();
                list.add(cursor++, o); lastRet = -1; expected = list.modCount;
            }
        }

        private sealed class SubList : AbstractList
        {
            private readonly AbstractList parent;
            private readonly int offset;
            private int count;
            public SubList(AbstractList p, int from, int to)
            {
                // When from is greater than to, this stub throws IndexOutOfBoundsException, unlike
                // Java's AbstractList.subList, which throws IllegalArgumentException for that case
                // and IndexOutOfBoundsException only for a from below zero or a to beyond the
                // size.
                if (from < 0 || to > p.size() || from > to) throw new java.lang.IndexOutOfBoundsException("fromIndex: " + from + ", toIndex: " + to);
                // The parent's modCount is copied here but never compared again. In Java, a
                // sublist throws ConcurrentModificationException once its backing list is
                // structurally changed other than through the sublist. This stub's SubList keeps
                // using its original offset and count after such a change.
                parent = p; offset = from; count = to - from; modCount = p.modCount;
            }
            private void Range(int i, int max) { if (i < 0 || i >= max) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + count); }
            public override int size() => count;
            public override object get(int i) { Range(i, count); return parent.get(offset + i); }
            public override object set(int i, object o) { Range(i, count); return parent.set(offset + i, o); }
            public override void add(int i, object o) { Range(i, count + 1); parent.add(offset + i, o); count++; modCount++; }
            public override object remove(int i) { Range(i, count); object o = parent.remove(offset + i); count--; modCount++; return o; }
        }
    }

    [Serializable]
    public abstract class AbstractSequentialList : AbstractList
    {
        protected AbstractSequentialList() { }
        protected AbstractSequentialList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public abstract override ListIterator listIterator(int index);
        /// <summary>
        /// In java.util.AbstractSequentialList, size() is left abstract for subclasses to supply.
        /// This stub defines it by walking the whole iterator and counting, so each call costs one
        /// full pass, and get, set and add through AbstractList paths that call size() pay that
        /// pass again.
        /// </summary>
        public override int size()
        {
            int n = 0;
            for (Iterator i = iterator(); i.hasNext(); i.next()) n++;
            return n;
        }
        public override object get(int index)
        {
            ListIterator it = listIterator(index);
            if (!it.hasNext()) throw new java.lang.IndexOutOfBoundsException("Index: " + index);
            return it.next();
        }
        public override object set(int index, object o)
        {
            ListIterator it = listIterator(index);
            // In Java, AbstractSequentialList.set and remove catch the NoSuchElementException from
            // next() and throw IndexOutOfBoundsException("Index: " + index) instead. Here, when
            // the iterator at index has no next element, the NoSuchElementException escapes
            // unchanged, for remove below as well.
            object old = it.next(); it.set(o); return old;
        }
        public override void add(int index, object o) => listIterator(index).add(o);
        public override object remove(int index)
        {
            ListIterator it = listIterator(index);
            object old = it.next(); it.remove(); return old;
        }
        public override Iterator iterator() => listIterator();
    }

    [Serializable]
    public abstract class AbstractSet : AbstractCollection, Set
    {
        protected AbstractSet() { }
        protected AbstractSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is Set s) || s.size() != size()) return false;
            return containsAll(s);
        }
        public override int hashCode()
        {
            int h = 0;
            for (Iterator i = iterator(); i.hasNext();) h = unchecked(h + J.Hash(i.next()));
            return h;
        }
        public override bool removeAll(Collection c)
        {
            bool changed = false;
            // Java's AbstractSet.removeAll picks a side by size: when this set is larger than c it
            // walks c and calls remove; otherwise it walks this set and removes each element that
            // c.contains reports. This stub always walks c and calls remove, so this set's own
            // equality decides membership even when c is the larger collection.
            for (Iterator i = c.iterator(); i.hasNext();) if (remove(i.next())) changed = true;
            return changed;
        }
    }

    [Serializable]
    public abstract class AbstractQueue : AbstractCollection, Queue
    {
        protected AbstractQueue() { }
        public abstract bool offer(object o);
        public abstract object poll();
        public abstract object peek();
        public override bool add(object o)
        {
            if (offer(o)) return true;
            throw new java.lang.IllegalStateException("Queue full");
        }
        public virtual object remove()
        {
            object o = poll();
            if (o == null) throw new NoSuchElementException();
            return o;
        }
        public virtual object element()
        {
            object o = peek();
            if (o == null) throw new NoSuchElementException();
            return o;
        }
        public override void clear() { while (poll() != null) { } }
    }

    [Serializable]
    public abstract class AbstractMap : Obj, Map
    {
        protected AbstractMap() { }
        protected AbstractMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public abstract Set entrySet();
        public virtual int size() => entrySet().size();
        public virtual bool isEmpty() => size() == 0;
        public virtual bool containsKey(object key) => FindEntry(key) != null;
        public virtual bool containsValue(object value)
        {
            for (Iterator i = entrySet().iterator(); i.hasNext();) if (J.Eq(value, ((Map.Entry)i.next()).getValue())) return true;
            return false;
        }
        private Map.Entry FindEntry(object key)
        {
            for (Iterator i = entrySet().iterator(); i.hasNext();)
            {
                var e = (Map.Entry)i.next();
                if (J.Eq(key, e.getKey())) return e;
            }
            return null;
        }
        public virtual object get(object key) => FindEntry(key)?.getValue();
        public virtual object put(object key, object value) => throw new java.lang.UnsupportedOperationException();
        public virtual object remove(object key)
        {
            for (Iterator i = entrySet().iterator(); i.hasNext();)
            {
                var e = (Map.Entry)i.next();
                if (J.Eq(key, e.getKey())) { i.remove(); return e.getValue(); }
            }
            return null;
        }
        public virtual void putAll(Map m)
        {
            for (Iterator i = m.entrySet().iterator(); i.hasNext();) { var e = (Map.Entry)i.next(); put(e.getKey(), e.getValue()); }
        }
        public virtual void clear() => entrySet().clear();
        /// <summary>
        /// Java's AbstractMap keeps the first key view it creates in a field and returns that same
        /// instance afterwards. This stub builds a new KeyView on every call, and values() below
        /// likewise builds a new ValueView each time.
        /// </summary>
        public virtual Set keySet() => new KeyView(this);
        public virtual Collection values() => new ValueView(this);
        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is Map m) || m.size() != size()) return false;
            for (Iterator i = entrySet().iterator(); i.hasNext();)
            {
                var e = (Map.Entry)i.next();
                if (e.getValue() == null ? !(m.get(e.getKey()) == null && m.containsKey(e.getKey())) : !J.Eq(e.getValue(), m.get(e.getKey()))) return false;
            }
            return true;
        }
        public override int hashCode()
        {
            int h = 0;
            for (Iterator i = entrySet().iterator(); i.hasNext();) h = unchecked(h + J.Hash(i.next()));
            return h;
        }
        public override string toString()
        {
            var sb = new System.Text.StringBuilder("{");
            for (Iterator i = entrySet().iterator(); i.hasNext();)
            {
                var e = (Map.Entry)i.next();
                sb.Append(e.getKey() == this ? "(this Map)" : J.Str(e.getKey())).Append('=').Append(e.getValue() == this ? "(this Map)" : J.Str(e.getValue()));
                if (i.hasNext()) sb.Append(", ");
            }
            return sb.Append('}').ToString();
        }

        private sealed class KeyView : AbstractSet
        {
            private readonly Map map;
            public KeyView(Map m) { map = m; }
            public override Iterator iterator() => new Projection(map.entrySet().iterator(), true);
            public override int size() => map.size();
            public override bool contains(object o) => map.containsKey(o);
            public override bool remove(object o)
            {
                if (!map.containsKey(o)) return false;
                map.remove(o); return true;
            }
            public override void clear() => map.clear();
        }

        private sealed class ValueView : AbstractCollection
        {
            private readonly Map map;
            public ValueView(Map m) { map = m; }
            public override Iterator iterator() => new Projection(map.entrySet().iterator(), false);
            public override int size() => map.size();
            public override bool contains(object o) => map.containsValue(o);
            public override void clear() => map.clear();
        }

        private sealed class Projection : Iterator
        {
            private readonly Iterator entries;
            private readonly bool keys;
            public Projection(Iterator e, bool k) { entries = e; keys = k; }
            public bool hasNext() => entries.hasNext();
            public object next() { var e = (Map.Entry)entries.next(); return keys ? e.getKey() : e.getValue(); }
            public void remove() => entries.remove();
        }

        [Serializable]
        public class SimpleEntry : Obj, Map.Entry
        {
            private readonly object key;
            private object value;
            public SimpleEntry(object key, object value) { this.key = key; this.value = value; }
            public virtual object getKey() => key;
            public virtual object getValue() => value;
            public virtual object setValue(object v) { object old = value; value = v; return old; }
            public override bool equals(object o) => o is Map.Entry e && J.Eq(key, e.getKey()) && J.Eq(value, e.getValue());
            public override int hashCode() => J.Hash(key) ^ J.Hash(value);
            public override string toString() => J.Str(key) + "=" + J.Str(value);
        }
    }
}
