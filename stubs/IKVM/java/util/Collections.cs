// Stand-in for java.util.Collections and java.util.Arrays: stable sorts, searches, wrappers and empty collections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public static class Collections
    {
        public static readonly List EMPTY_LIST = new Unmodifiable(new ArrayList());
        public static readonly Set EMPTY_SET = new UnmodifiableSet(new HashSet());
        public static readonly Map EMPTY_MAP = new UnmodifiableMap(new HashMap());

        public static List emptyList() => EMPTY_LIST;
        public static Set emptySet() => EMPTY_SET;
        public static Map emptyMap() => EMPTY_MAP;

        internal static object[] StableSort(object[] a, Comparator c)
        {
            var cmp = new J.OrderComparer(c);
            return a.Select((o, i) => (o, i)).OrderBy(p => p.o, cmp).ThenBy(p => p.i).Select(p => p.o).ToArray();
        }

        public static void sort(List list) => sort(list, null);
        public static void sort(List list, Comparator c)
        {
            object[] sorted = StableSort(list.toArray(), c);
            ListIterator it = list.listIterator();
            foreach (object o in sorted) { it.next(); it.set(o); }
        }
        public static void reverse(List list)
        {
            object[] a = list.toArray();
            ListIterator it = list.listIterator();
            for (int i = a.Length - 1; i >= 0; i--) { it.next(); it.set(a[i]); }
        }
        public static void swap(List list, int i, int j) => list.set(i, list.set(j, list.get(i)));
        public static void shuffle(List list) => shuffle(list, new Random());
        public static void shuffle(List list, Random rnd)
        {
            for (int i = list.size(); i > 1; i--) swap(list, i - 1, rnd.nextInt(i));
        }
        public static object max(Collection c) => max(c, null);
        public static object max(Collection c, Comparator cmp)
        {
            var order = new J.OrderComparer(cmp); Iterator i = c.iterator(); object best = i.next();
            while (i.hasNext()) { object o = i.next(); if (order.Compare(o, best) > 0) best = o; }
            return best;
        }
        public static object min(Collection c) => min(c, null);
        public static object min(Collection c, Comparator cmp)
        {
            var order = new J.OrderComparer(cmp); Iterator i = c.iterator(); object best = i.next();
            while (i.hasNext()) { object o = i.next(); if (order.Compare(o, best) < 0) best = o; }
            return best;
        }
        public static int binarySearch(List list, object key, Comparator c) => Arrays.binarySearch(list.toArray(), key, c);
        public static int binarySearch(List list, object key) => Arrays.binarySearch(list.toArray(), key);
        public static List unmodifiableList(List l) => new Unmodifiable(l);
        public static Set unmodifiableSet(Set s) => new UnmodifiableSet(s);
        public static Map unmodifiableMap(Map m) => new UnmodifiableMap(m);
        public static Collection unmodifiableCollection(Collection c) => new UnmodifiableCollection(c);
        /// <summary>
        /// Java's synchronized wrappers serialize every call on a shared mutex. This stub, for
        /// sets, lists and maps alike, returns the argument itself unwrapped, so no locking is
        /// added and the result is the same object that was passed in.
        /// </summary>
        public static Set synchronizedSet(Set s) => s;
        public static List synchronizedList(List l) => l;
        public static Map synchronizedMap(Map m) => m;
        public static List singletonList(object o) { var l = new ArrayList(1); l.add(o); return new Unmodifiable(l); }
        public static Set singleton(object o) { var s = new HashSet(); s.add(o); return new UnmodifiableSet(s); }
        public static List nCopies(int n, object o) { var l = new ArrayList(n); for (int i = 0; i < n; i++) l.add(o); return new Unmodifiable(l); }
        public static ArrayList list(Enumeration e) { var l = new ArrayList(); while (e.hasMoreElements()) l.add(e.nextElement()); return l; }
        public static Enumeration enumeration(Collection c) => new IteratorEnumeration(c.iterator());
        public static bool addAll(Collection c, params object[] items) { bool r = false; foreach (object o in items) r |= c.add(o); return r; }
        public static Comparator reverseOrder() => new Reverse(null);
        public static Comparator reverseOrder(Comparator c) => new Reverse(c);

        private sealed class Reverse : java.lang.Object, Comparator
        {
            private readonly J.OrderComparer order;
            public Reverse(Comparator c) { order = new J.OrderComparer(c); }
            public int compare(object a, object b) => order.Compare(b, a);
        }

        internal sealed class IteratorEnumeration : java.lang.Object, Enumeration
        {
            private readonly Iterator it;
            public IteratorEnumeration(Iterator it) { this.it = it; }
            public bool hasMoreElements() => it.hasNext();
            public object nextElement() => it.next();
        }

        private sealed class ReadOnlyIterator : ListIterator
        {
            private readonly Iterator it;
            public ReadOnlyIterator(Iterator it) { this.it = it; }
            public bool hasNext() => it.hasNext();
            public object next() => it.next();
            public bool hasPrevious() => ((ListIterator)it).hasPrevious();
            public object previous() => ((ListIterator)it).previous();
            public int nextIndex() => ((ListIterator)it).nextIndex();
            public int previousIndex() => ((ListIterator)it).previousIndex();
            public void remove() => throw new java.lang.UnsupportedOperationException();
            public void set(object o) => throw new java.lang.UnsupportedOperationException();
            public void add(object o) => throw new java.lang.UnsupportedOperationException();
        }

        [Serializable]
        private class UnmodifiableCollection : AbstractCollection
        {
            protected readonly Collection c;
            public UnmodifiableCollection(Collection c) { this.c = c ?? throw new java.lang.NullPointerException(); }
            public override int size() => c.size();
            public override bool contains(object o) => c.contains(o);
            public override Iterator iterator() => new ReadOnlyIterator(c.iterator());
            /// <summary>
            /// Java's unmodifiable wrappers throw UnsupportedOperationException from addAll,
            /// removeAll and retainAll on every call. Here those inherit the AbstractCollection
            /// loops, which reach a throwing add or iterator remove only when an element would
            /// actually change. A call that would change nothing, such as one with an empty
            /// argument, returns false instead. The list and set wrappers below behave the same
            /// way.
            /// </summary>
            public override bool add(object o) => throw new java.lang.UnsupportedOperationException();
            public override bool remove(object o) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
            public override string toString() => java.lang.Object.instancehelper_toString(c);
        }

        [Serializable]
        private sealed class Unmodifiable : AbstractList, RandomAccess
        {
            private readonly List l;
            public Unmodifiable(List l) { this.l = l ?? throw new java.lang.NullPointerException(); }
            public override int size() => l.size();
            public override object get(int i) => l.get(i);
            public override bool contains(object o) => l.contains(o);
            public override int indexOf(object o) => l.indexOf(o);
            public override Iterator iterator() => new ReadOnlyIterator(l.iterator());
            public override ListIterator listIterator(int i) => new ReadOnlyIterator(l.listIterator(i));
            public override void clear() => throw new java.lang.UnsupportedOperationException();
            public override bool remove(object o) => throw new java.lang.UnsupportedOperationException();
            public override bool equals(object o) => o == this || l.equals(o);
            public override int hashCode() => l.hashCode();
        }

        [Serializable]
        private sealed class UnmodifiableSet : AbstractSet
        {
            private readonly Set s;
            public UnmodifiableSet(Set s) { this.s = s ?? throw new java.lang.NullPointerException(); }
            public override int size() => s.size();
            public override bool contains(object o) => s.contains(o);
            public override Iterator iterator() => new ReadOnlyIterator(s.iterator());
            public override bool add(object o) => throw new java.lang.UnsupportedOperationException();
            public override bool remove(object o) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
        }

        [Serializable]
        private sealed class UnmodifiableMap : AbstractMap
        {
            private readonly Map m;
            public UnmodifiableMap(Map m) { this.m = m ?? throw new java.lang.NullPointerException(); }
            public override int size() => m.size();
            public override bool containsKey(object k) => m.containsKey(k);
            public override object get(object k) => m.get(k);
            /// <summary>
            /// Java's unmodifiable map wraps each entry so that setValue throws
            /// UnsupportedOperationException. Here the read-only set hands out the wrapped map's
            /// own entry objects, so nothing in this wrapper blocks setValue on them. Likewise,
            /// putAll inherited from AbstractMap throws only when the given map has an entry, where
            /// Java's version always throws.
            /// </summary>
            public override Set entrySet() => new UnmodifiableSet(m.entrySet());
            public override Set keySet() => new UnmodifiableSet(m.keySet());
            public override Collection values() => new UnmodifiableCollection(m.values());
            public override object put(object k, object v) => throw new java.lang.UnsupportedOperationException();
            public override object remove(object k) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
        }
    }

    public static class Arrays
    {
        public static List asList(params object[] a) => new ArrayView(a);
        public static void sort(object[] a) => sort(a, (Comparator)null);
        public static void sort(object[] a, Comparator c) => Collections.StableSort(a, c).CopyTo(a, 0);
        public static void sort(object[] a, int from, int to) => sort(a, from, to, null);
        public static void sort(object[] a, int from, int to, Comparator c)
        {
            object[] part = new object[to - from];
            global::System.Array.Copy(a, from, part, 0, part.Length);
            Collections.StableSort(part, c).CopyTo(a, from);
        }
        public static void sort(int[] a) => global::System.Array.Sort(a);
        public static void sort(int[] a, int from, int to) => global::System.Array.Sort(a, from, to - from);
        public static void sort(long[] a) => global::System.Array.Sort(a);
        public static void sort(double[] a) => global::System.Array.Sort(a, (x, y) => java.lang.Double.compare(x, y));
        public static void sort(double[] a, int from, int to) => global::System.Array.Sort(a, from, to - from, Comparer<double>.Create((x, y) => java.lang.Double.compare(x, y)));
        public static void fill(object[] a, object v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(object[] a, int from, int to, object v) { for (int i = from; i < to; i++) a[i] = v; }
        public static void fill(int[] a, int v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(int[] a, int from, int to, int v) { for (int i = from; i < to; i++) a[i] = v; }
        public static void fill(long[] a, long v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(double[] a, double v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(double[] a, int from, int to, double v) { for (int i = from; i < to; i++) a[i] = v; }
        public static void fill(bool[] a, bool v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(bool[] a, int from, int to, bool v) { for (int i = from; i < to; i++) a[i] = v; }
        public static void fill(char[] a, char v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(byte[] a, byte v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static void fill(float[] a, float v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
        public static int binarySearch(int[] a, int key) => Search(a.Length, i => a[i].CompareTo(key));
        public static int binarySearch(double[] a, double key) => Search(a.Length, i => java.lang.Double.compare(a[i], key));
        public static int binarySearch(long[] a, long key) => Search(a.Length, i => a[i].CompareTo(key));
        public static int binarySearch(object[] a, object key) => binarySearch(a, key, null);
        public static int binarySearch(object[] a, object key, Comparator c)
        {
            var order = new J.OrderComparer(c);
            return Search(a.Length, i => order.Compare(a[i], key));
        }
        private static int Search(int n, Func<int, int> cmp)
        {
            int lo = 0, hi = n - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1, r = cmp(mid);
                if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid;
            }
            return -(lo + 1);
        }
        public static bool equals(int[] a, int[] b) => a == b || a != null && b != null && a.SequenceEqual(b);
        public static bool equals(double[] a, double[] b) => a == b || a != null && b != null && a.Length == b.Length && a.Select((x, i) => java.lang.Double.compare(x, b[i]) == 0).All(x => x);
        public static bool equals(object[] a, object[] b) => a == b || a != null && b != null && a.Length == b.Length && a.Select((x, i) => J.Eq(x, b[i])).All(x => x);
        public static bool equals(byte[] a, byte[] b) => a == b || a != null && b != null && a.SequenceEqual(b);
        public static int hashCode(object[] a) { if (a == null) return 0; int h = 1; foreach (object o in a) h = unchecked(31 * h + J.Hash(o)); return h; }
        public static int hashCode(int[] a) { if (a == null) return 0; int h = 1; foreach (int o in a) h = unchecked(31 * h + o); return h; }
        public static int[] copyOf(int[] a, int n) { var r = new int[n]; global::System.Array.Copy(a, r, System.Math.Min(n, a.Length)); return r; }
        public static double[] copyOf(double[] a, int n) { var r = new double[n]; global::System.Array.Copy(a, r, System.Math.Min(n, a.Length)); return r; }
        public static object[] copyOf(object[] a, int n) { var r = (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), n); global::System.Array.Copy(a, r, System.Math.Min(n, a.Length)); return r; }
        public static string toString(object[] a) => a == null ? "null" : "[" + string.Join(", ", a.Select(J.Str)) + "]";
        public static string toString(int[] a) => a == null ? "null" : "[" + string.Join(", ", a) + "]";

        [Serializable]
        private sealed class ArrayView : AbstractList, RandomAccess
        {
            private readonly object[] a;
            public ArrayView(object[] a) { this.a = a ?? throw new java.lang.NullPointerException(); }
            public override int size() => a.Length;
            public override object get(int i) => a[i];
            public override object set(int i, object o) { object old = a[i]; a[i] = o; return old; }
            public override object[] toArray() => (object[])a.Clone();
        }
    }
}
