// Stand-in for java.util.HashSet, LinkedHashSet, TreeSet and PriorityQueue.
using System;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    [Serializable]
    public class HashSet : AbstractSet, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private HashMap map;
        public HashSet() { map = new HashMap(); }
        public HashSet(int capacity) { map = new HashMap(capacity); }
        public HashSet(int capacity, float loadFactor) { map = new HashMap(capacity, loadFactor); }
        public HashSet(Collection c) { map = new HashMap(System.Math.Max(16, c.size())); addAll(c); }
        protected HashSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public override Iterator iterator() => map.keySet().iterator();
        public override int size() => map.size();
        public override bool isEmpty() => map.isEmpty();
        public override bool contains(object o) => map.containsKey(o);
        public override bool add(object o)
        {
            if (map.containsKey(o)) return false;
            map.put(o, java.lang.Boolean.TRUE); return true;
        }
        public override bool remove(object o)
        {
            if (!map.containsKey(o)) return false;
            map.remove(o); return true;
        }
        public override void clear() => map.clear();
        public override object clone()
        {
            var c = (HashSet)MemberwiseClone();
            c.map = (HashMap)map.clone();
            return c;
        }
    }

    [Serializable]
    public class LinkedHashSet : HashSet
    {
        /// <summary>
        /// Java's LinkedHashSet iterates in insertion order; this stub adds nothing to HashSet, so
        /// its order is whatever HashSet's backing map gives.
        /// </summary>
        public LinkedHashSet() { }
        public LinkedHashSet(int capacity) : base(capacity) { }
        public LinkedHashSet(Collection c) : base(c) { }
        protected LinkedHashSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class TreeSet : AbstractSet, SortedSet, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private TreeMap map;
        public TreeSet() { map = new TreeMap(); }
        public TreeSet(Comparator c) { map = new TreeMap(c); }
        public TreeSet(Collection c) : this() { addAll(c); }
        protected TreeSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public override Iterator iterator() => map.keySet().iterator();
        public override int size() => map.size();
        public override bool contains(object o) => map.containsKey(o);
        public override bool add(object o)
        {
            if (map.containsKey(o)) return false;
            map.put(o, java.lang.Boolean.TRUE); return true;
        }
        public override bool remove(object o)
        {
            if (!map.containsKey(o)) return false;
            map.remove(o); return true;
        }
        public override void clear() => map.clear();
        public Comparator comparator() => map.comparator();
        public object first() => map.firstKey();
        public object last() => map.lastKey();
        private TreeSet From(SortedMap m) { var t = new TreeSet(map.comparator()); t.addAll(m.keySet()); return t; }
        /// <summary>
        /// Java's headSet, tailSet and subSet return live views backed by this set; here each
        /// returns a new TreeSet holding a copy of the keys, so later changes to either set do not
        /// show in the other.
        /// </summary>
        public SortedSet headSet(object to) => From(map.headMap(to));
        public SortedSet tailSet(object from) => From(map.tailMap(from));
        public SortedSet subSet(object from, object to) => From(map.subMap(from, to));
        public override object clone()
        {
            var c = (TreeSet)MemberwiseClone();
            c.map = (TreeMap)map.clone();
            return c;
        }
    }

    /// <summary>java.util.PriorityQueue: a binary heap ordered by its comparator or natural order.</summary>
    [Serializable]
    public class PriorityQueue : AbstractQueue, java.io.Serializable.__Interface
    {
        private readonly List<object> heap;
        private readonly IComparer<object> order;
        private readonly Comparator comparator0;
        private int modCount;
        public PriorityQueue() : this(11, null) { }
        public PriorityQueue(int capacity) : this(capacity, null) { }
        public PriorityQueue(int capacity, Comparator c)
        {
            if (capacity < 1) throw new java.lang.IllegalArgumentException();
            heap = new List<object>(capacity); comparator0 = c; order = new J.OrderComparer(c);
        }
        public Comparator comparator() => comparator0;
        public override int size() => heap.Count;
        public override bool offer(object o)
        {
            if (o == null) throw new java.lang.NullPointerException();
            modCount++;
            heap.Add(o); Up(heap.Count - 1);
            return true;
        }
        public override object peek() => heap.Count == 0 ? null : heap[0];
        public override object poll()
        {
            if (heap.Count == 0) return null;
            return RemoveAt(0);
        }
        private object RemoveAt(int i)
        {
            modCount++;
            object r = heap[i];
            int last = heap.Count - 1;
            heap[i] = heap[last]; heap.RemoveAt(last);
            if (i < heap.Count) { Down(i); Up(i); }
            return r;
        }
        public override bool remove(object o)
        {
            for (int i = 0; i < heap.Count; i++)
                if (J.Eq(o, heap[i])) { RemoveAt(i); return true; }
            return false;
        }
        public override bool contains(object o) => heap.Any(x => J.Eq(o, x));
        public override void clear() { modCount++; heap.Clear(); }
        public override object[] toArray() => heap.ToArray();
        /// <summary>
        /// The iterator walks a copy of the heap, so it does not see changes made during iteration
        /// and never raises ConcurrentModificationException, unlike Java's fail-fast PriorityQueue
        /// iterator.
        /// </summary>
        public override Iterator iterator() => new SnapshotIterator(heap.ToList(), o => remove(o));
        private void Up(int i)
        {
            while (i > 0)
            {
                int p = (i - 1) / 2;
                if (order.Compare(heap[i], heap[p]) >= 0) break;
                (heap[i], heap[p]) = (heap[p], heap[i]); i = p;
            }
        }
        private void Down(int i)
        {
            for (;;)
            {
                int l = 2 * i + 1, r = l + 1, m = i;
                if (l < heap.Count && order.Compare(heap[l], heap[m]) < 0) m = l;
                if (r < heap.Count && order.Compare(heap[r], heap[m]) < 0) m = r;
                if (m == i) return;
                (heap[i], heap[m]) = (heap[m], heap[i]); i = m;
            }
        }
    }
}
