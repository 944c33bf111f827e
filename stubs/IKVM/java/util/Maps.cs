// Stand-in for java.util.HashMap, LinkedHashMap, Hashtable, Properties, WeakHashMap, TreeMap and Dictionary.
// Hash maps keep insertion order (a valid HashMap order, and the same on every run).
using System;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    [Serializable]
    public class HashMap : AbstractMap, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private static readonly object NullKey = new object();
        [Serializable]
        internal sealed class Node : AbstractMap.SimpleEntry
        {
            public Node(object k, object v) : base(k, v) { }
        }

        private Dictionary<object, LinkedListNode<Node>> index;
        private LinkedList<Node> order;
        private readonly bool accessOrder;

        public HashMap() : this(16) { }
        public HashMap(int capacity) : this(capacity, 0.75f) { }
        public HashMap(int capacity, float loadFactor) : this(capacity, loadFactor, false) { }
        internal HashMap(int capacity, float loadFactor, bool accessOrder)
        {
            if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + capacity);
            if (loadFactor <= 0 || float.IsNaN(loadFactor)) throw new java.lang.IllegalArgumentException("Illegal load factor: " + loadFactor);
            index = new Dictionary<object, LinkedListNode<Node>>(System.Math.Min(capacity, 1 << 16), J.EqComparer.Instance);
            order = new LinkedList<Node>();
            this.accessOrder = accessOrder;
        }
        public HashMap(Map m) : this(System.Math.Max(16, m.size())) { putAll(m); }
        protected HashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }

        private static object K(object key) => key ?? NullKey;

        public override int size() => index.Count;
        public override bool isEmpty() => index.Count == 0;
        public override bool containsKey(object key) => index.ContainsKey(K(key));
        public override bool containsValue(object value) => order.Any(n => J.Eq(value, n.getValue()));
        public override object get(object key)
        {
            if (!index.TryGetValue(K(key), out var n)) return null;
            if (accessOrder) { order.Remove(n); order.AddLast(n); }
            return n.Value.getValue();
        }
        public override object put(object key, object value)
        {
            if (index.TryGetValue(K(key), out var n))
            {
                if (accessOrder) { order.Remove(n); order.AddLast(n); }
                return n.Value.setValue(value);
            }
            index[K(key)] = order.AddLast(new Node(key, value));
            if (order.First != null && removeEldestEntry(order.First.Value)) remove(order.First.Value.getKey());
            return null;
        }
        protected internal virtual bool removeEldestEntry(Map.Entry eldest) => false;
        public override object remove(object key)
        {
            if (!index.TryGetValue(K(key), out var n)) return null;
            index.Remove(K(key)); order.Remove(n);
            return n.Value.getValue();
        }
        public override void clear() { index.Clear(); order.Clear(); }
        public override Set entrySet() => new EntryView(this);
        public override Set keySet() => new KeyView(this);
        public override object clone()
        {
            var c = (HashMap)MemberwiseClone();
            c.index = new Dictionary<object, LinkedListNode<Node>>(J.EqComparer.Instance);
            c.order = new LinkedList<Node>();
            foreach (Node n in order) c.index[K(n.getKey())] = c.order.AddLast(new Node(n.getKey(), n.getValue()));
            return c;
        }

        /// <summary>
        /// Unlike java.util.HashMap iterators, this one never checks for changes made to the map
        /// outside it and never throws ConcurrentModificationException.
        /// </summary>
        private sealed class Itr : Iterator
        {
            private readonly HashMap map;
            private LinkedListNode<Node> next0, last;
            private readonly int kind;
            public Itr(HashMap m, int kind) { map = m; next0 = m.order.First; this.kind = kind; }
            public bool hasNext() => next0 != null;
            public object next()
            {
                if (next0 == null) throw new NoSuchElementException();
                last = next0; next0 = next0.Next;
                return kind == 0 ? (object)last.Value : last.Value.getKey();
            }
            public void remove()
            {
                if (last == null) throw new java.lang.IllegalStateException();
                map.index.Remove(K(last.Value.getKey())); map.order.Remove(last); last = null;
            }
        }

        private sealed class EntryView : AbstractSet
        {
            private readonly HashMap map;
            public EntryView(HashMap m) { map = m; }
            public override Iterator iterator() => new Itr(map, 0);
            public override int size() => map.size();
            public override bool contains(object o) => o is Map.Entry e && map.containsKey(e.getKey()) && J.Eq(map.get(e.getKey()), e.getValue());
            public override bool remove(object o)
            {
                if (!contains(o)) return false;
                map.remove(((Map.Entry)o).getKey()); return true;
            }
            public override void clear() => map.clear();
        }

        private sealed class KeyView : AbstractSet
        {
            private readonly HashMap map;
            public KeyView(HashMap m) { map = m; }
            public override Iterator iterator() => new Itr(map, 1);
            public override int size() => map.size();
            public override bool contains(object o) => map.containsKey(o);
            public override bool remove(object o)
            {
                if (!map.containsKey(o)) return false;
                map.remove(o); return true;
            }
            public override void clear() => map.clear();
        }
    }

    [Serializable]
    public class LinkedHashMap : HashMap
    {
        public LinkedHashMap() { }
        public LinkedHashMap(int capacity) : base(capacity) { }
        public LinkedHashMap(int capacity, float loadFactor) : base(capacity, loadFactor) { }
        public LinkedHashMap(int capacity, float loadFactor, bool accessOrder) : base(capacity, loadFactor, accessOrder) { }
        public LinkedHashMap(Map m) : base(m) { }
        protected LinkedHashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public abstract class Dictionary : java.lang.Object
    {
        public abstract int size();
        public abstract bool isEmpty();
        public abstract Enumeration keys();
        public abstract Enumeration elements();
        public abstract object get(object key);
        public abstract object put(object key, object value);
        public abstract object remove(object key);
    }

    /// <summary>java.util.Hashtable: synchronized, no null keys or values.</summary>
    [Serializable]
    public class Hashtable : Dictionary, Map, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private HashMap map;
        public Hashtable() { map = new HashMap(); }
        public Hashtable(int capacity) { map = new HashMap(capacity); }
        public Hashtable(int capacity, float loadFactor) { map = new HashMap(capacity, loadFactor); }
        public Hashtable(Map m) : this() { putAll(m); }
        protected Hashtable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public override int size() { lock (this) return map.size(); }
        public override bool isEmpty() { lock (this) return map.isEmpty(); }
        /// <summary>
        /// keys and elements enumerate a copy taken at call time, while java.util.Hashtable
        /// enumerates its live table, so later puts and removes are not seen.
        /// </summary>
        public override Enumeration keys() { lock (this) return new Collections.IteratorEnumeration(new ArrayList(map.keySet()).iterator()); }
        public override Enumeration elements() { lock (this) return new Collections.IteratorEnumeration(new ArrayList(map.values()).iterator()); }
        public virtual bool contains(object value) { if (value == null) throw new java.lang.NullPointerException(); lock (this) return map.containsValue(value); }
        public virtual bool containsKey(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return map.containsKey(key); }
        public virtual bool containsValue(object value) => contains(value);
        public override object get(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return map.get(key); }
        public override object put(object key, object value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            lock (this) return map.put(key, value);
        }
        public override object remove(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return map.remove(key); }
        public virtual void putAll(Map m) { for (Iterator i = m.entrySet().iterator(); i.hasNext();) { var e = (Map.Entry)i.next(); put(e.getKey(), e.getValue()); } }
        public virtual void clear() { lock (this) map.clear(); }
        /// <summary>
        /// These views come straight from the inner HashMap and take no lock, whereas
        /// java.util.Hashtable wraps its views so that each call synchronizes on the table.
        /// </summary>
        public virtual Set keySet() => map.keySet();
        public virtual Collection values() => map.values();
        public virtual Set entrySet() => map.entrySet();
        public override bool equals(object o) => o == this || map.equals(o);
        public override int hashCode() => map.hashCode();
        public override string toString() { lock (this) return map.toString(); }
        public override object clone()
        {
            var c = (Hashtable)MemberwiseClone();
            lock (this) c.map = (HashMap)map.clone();
            return c;
        }
    }

    [Serializable]
    public class Properties : Hashtable
    {
        protected internal Properties defaults;
        public Properties() { }
        public Properties(Properties defaults) { this.defaults = defaults; }
        protected Properties(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual string getProperty(string key)
        {
            object v = base.get(key);
            return v is string s ? s : defaults?.getProperty(key);
        }
        public virtual string getProperty(string key, string def) => getProperty(key) ?? def;
        public virtual object setProperty(string key, string value) => put(key, value);
        public virtual Enumeration propertyNames()
        {
            var names = new HashSet();
            if (defaults != null) for (Enumeration e = defaults.propertyNames(); e.hasMoreElements();) names.add(e.nextElement());
            for (Iterator i = keySet().iterator(); i.hasNext();) names.add(i.next());
            return new Collections.IteratorEnumeration(names.iterator());
        }
        /// <summary>
        /// java.util.Properties.stringPropertyNames keeps only names whose key and value are both
        /// strings and returns an unmodifiable set. This one returns every name, in a set the
        /// caller can change.
        /// </summary>
        public virtual Set stringPropertyNames()
        {
            var names = new HashSet();
            for (Enumeration e = propertyNames(); e.hasMoreElements();) names.add(e.nextElement());
            return names;
        }

        /// <summary>Reads key=value / key: value lines; # and ! start comments; backslash continues a line.</summary>
        public virtual void load(java.io.InputStream input) => load(new java.io.InputStreamReader(input, "ISO-8859-1"));
        public virtual void load(java.io.Reader reader)
        {
            var br = new java.io.BufferedReader(reader);
            string line, pending = null;
            while ((line = br.readLine()) != null)
            {
                line = line.TrimStart();
                if (pending == null && (line.Length == 0 || line[0] == '#' || line[0] == '!')) continue;
                if (pending != null) line = pending + line;
                // Java treats a line as continued when it ends with an odd number of backslashes,
                // but this check looks only at the last two characters, so a line ending in three
                // backslashes is not continued. A continued line still pending at end of input is
                // dropped here, while java.util.Properties stores it.
                if (line.EndsWith("\\") && !line.EndsWith("\\\\")) { pending = line.Substring(0, line.Length - 1); continue; }
                pending = null;
                int sep = -1;
                for (int i = 0; i < line.Length; i++)
                {
                    if (line[i] == '\\') { i++; continue; }
                    if (line[i] == '=' || line[i] == ':' || char.IsWhiteSpace(line[i])) { sep = i; break; }
                }
                string key = sep < 0 ? line : line.Substring(0, sep);
                string value = sep < 0 ? "" : line.Substring(sep + 1).TrimStart();
                if (sep >= 0 && char.IsWhiteSpace(line[sep]) && value.Length > 0 && (value[0] == '=' || value[0] == ':')) value = value.Substring(1).TrimStart();
                put(Unescape(key), Unescape(value));
            }
        }
        private static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                c = s[++i];
                switch (c)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    // Where fewer than four characters follow backslash-u, this stub keeps the
                    // letter u, and bad hex throws FormatException. java.util.Properties throws
                    // IllegalArgumentException for a malformed escape.
                    case 'u' when i + 4 < s.Length: sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16)); i += 4; break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
        public virtual void store(java.io.OutputStream output, string comments) => store(new java.io.OutputStreamWriter(output, "ISO-8859-1"), comments);
        /// <summary>
        /// java.util.Properties escapes line breaks in comments and ends lines with the platform
        /// line separator. This stub writes comments raw and ends lines with a bare newline.
        /// </summary>
        public virtual void store(java.io.Writer writer, string comments)
        {
            if (comments != null) writer.write("#" + comments + "\n");
            writer.write("#" + new Date().toString() + "\n");
            for (Iterator i = entrySet().iterator(); i.hasNext();)
            {
                var e = (Map.Entry)i.next();
                writer.write(Escape((string)e.getKey(), true) + "=" + Escape((string)e.getValue(), false) + "\n");
            }
            writer.flush();
        }
        private static string Escape(string s, bool key)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '=': case ':': case '#': case '!': sb.Append('\\').Append(c); break;
                    case ' ' when key || i == 0: sb.Append("\\ "); break;
                    default:
                        // Non-ASCII characters become backslash-u escapes even through a Writer,
                        // while java.util.Properties escapes them only in store(OutputStream). A
                        // form feed also becomes a backslash-u escape here rather than
                        // backslash-f.
                        if (c < 0x20 || c > 0x7e) sb.Append("\\u").Append(((int)c).ToString("X4")); else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>java.util.WeakHashMap: keys are held weakly and their entries go once the key is collected.</summary>
    public class WeakHashMap : AbstractMap
    {
        private sealed class Slot { public WeakReference key; public bool isNull; public object value; public int hash; }
        private readonly List<Slot> slots = new List<Slot>();
        public WeakHashMap() { }
        public WeakHashMap(int capacity) { }
        public WeakHashMap(int capacity, float loadFactor) { }
        protected WeakHashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        private void Purge() => slots.RemoveAll(s => !s.isNull && !s.key.IsAlive);
        private Slot Find(object key)
        {
            int h = J.Hash(key);
            foreach (Slot s in slots)
            {
                if (s.hash != h) continue;
                if (key == null ? s.isNull : !s.isNull && J.Eq(key, s.key.Target)) return s;
            }
            return null;
        }
        public override int size() { lock (slots) { Purge(); return slots.Count; } }
        public override bool containsKey(object key) { lock (slots) return Find(key) != null; }
        public override object get(object key) { lock (slots) return Find(key)?.value; }
        public override object put(object key, object value)
        {
            lock (slots)
            {
                Purge();
                Slot s = Find(key);
                if (s != null) { object old = s.value; s.value = value; return old; }
                slots.Add(new Slot { key = new WeakReference(key), isNull = key == null, value = value, hash = J.Hash(key) });
                return null;
            }
        }
        public override object remove(object key)
        {
            lock (slots)
            {
                Slot s = Find(key);
                if (s == null) return null;
                slots.Remove(s); return s.value;
            }
        }
        public override void clear() { lock (slots) slots.Clear(); }
        /// <summary>
        /// The set is a snapshot, unlike the live view of java.util.WeakHashMap. Later map changes
        /// are not seen, and setValue on an entry does not reach the map. Only the iterator's
        /// remove goes back to the map.
        /// </summary>
        public override Set entrySet()
        {
            var set = new Entries(this);
            lock (slots)
            {
                Purge();
                foreach (Slot s in slots)
                {
                    object k = s.isNull ? null : s.key.Target;
                    if (s.isNull || k != null) set.items.Add(new AbstractMap.SimpleEntry(k, s.value));
                }
            }
            return set;
        }
        private sealed class Entries : AbstractSet
        {
            internal readonly List<object> items = new List<object>();
            private readonly WeakHashMap map;
            public Entries(WeakHashMap m) { map = m; }
            public override int size() => items.Count;
            public override Iterator iterator() => new SnapshotIterator(items, o => map.remove(((Map.Entry)o).getKey()));
        }
    }

    internal sealed class SnapshotIterator : Iterator
    {
        private readonly IList<object> items;
        private readonly Action<object> onRemove;
        private int pos;
        private bool canRemove;
        public SnapshotIterator(IList<object> items, Action<object> onRemove) { this.items = items; this.onRemove = onRemove; }
        public bool hasNext() => pos < items.Count;
        public object next()
        {
            if (pos >= items.Count) throw new NoSuchElementException();
            canRemove = true; return items[pos++];
        }
        public void remove()
        {
            if (!canRemove) throw new java.lang.IllegalStateException();
            canRemove = false; onRemove(items[pos - 1]);
        }
    }

    /// <summary>java.util.TreeMap: a map sorted by its comparator or the keys' natural order.</summary>
    [Serializable]
    public class TreeMap : AbstractMap, SortedMap, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly Comparator comparator0;
        private SortedDictionary<object, object> map;
        public TreeMap() : this((Comparator)null) { }
        public TreeMap(Comparator c) { comparator0 = c; map = new SortedDictionary<object, object>(new J.OrderComparer(c)); }
        public TreeMap(Map m) : this((Comparator)null) { putAll(m); }
        protected TreeMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this((Comparator)null) { }
        public Comparator comparator() => comparator0;
        public override int size() => map.Count;
        /// <summary>
        /// SortedDictionary rejects null keys with ArgumentNullException even when a comparator is
        /// given, so a null key fails here where java.util.TreeMap would pass it to the comparator.
        /// remove(null) also throws ArgumentNullException.
        /// </summary>
        public override bool containsKey(object key) => key != null || comparator0 != null ? map.ContainsKey(key) : throw new java.lang.NullPointerException();
        public override object get(object key) => key == null && comparator0 == null ? throw new java.lang.NullPointerException() : map.TryGetValue(key, out object v) ? v : null;
        public override object put(object key, object value)
        {
            if (key == null && comparator0 == null) throw new java.lang.NullPointerException();
            map.TryGetValue(key, out object old);
            map[key] = value;
            return old;
        }
        public override object remove(object key)
        {
            if (!map.TryGetValue(key, out object old)) return null;
            map.Remove(key); return old;
        }
        public override void clear() => map.Clear();
        public object firstKey() { if (map.Count == 0) throw new NoSuchElementException(); return map.Keys.First(); }
        public object lastKey() { if (map.Count == 0) throw new NoSuchElementException(); return map.Keys.Last(); }
        private TreeMap Copy(Func<object, bool> keep)
        {
            var t = new TreeMap(comparator0);
            foreach (var kv in map) if (keep(kv.Key)) t.map[kv.Key] = kv.Value;
            return t;
        }
        private int Cmp(object a, object b) => map.Comparer.Compare(a, b);
        /// <summary>
        /// headMap, tailMap and subMap return independent copies rather than views backed by this
        /// map. subMap with from above to gives an empty map, where java.util.TreeMap throws
        /// IllegalArgumentException.
        /// </summary>
        public SortedMap headMap(object to) => Copy(k => Cmp(k, to) < 0);
        public SortedMap tailMap(object from) => Copy(k => Cmp(k, from) >= 0);
        public SortedMap subMap(object from, object to) => Copy(k => Cmp(k, from) >= 0 && Cmp(k, to) < 0);
        public override Set entrySet()
        {
            var set = new View(this, map.Select(kv => (object)new Entry(this, kv.Key, kv.Value)).ToList(), o => remove(((Map.Entry)o).getKey()));
            return set;
        }
        public override Set keySet() => new View(this, map.Keys.ToList(), o => remove(o));
        /// <summary>
        /// Views are snapshots taken at call time. Removing through the values iterator throws
        /// UnsupportedOperationException, while java.util.TreeMap supports it.
        /// </summary>
        public override Collection values() => new View(this, map.Values.ToList(), null);
        public override object clone()
        {
            var c = (TreeMap)MemberwiseClone();
            c.map = new SortedDictionary<object, object>(map, map.Comparer);
            return c;
        }

        private sealed class Entry : AbstractMap.SimpleEntry
        {
            private readonly TreeMap owner;
            public Entry(TreeMap owner, object k, object v) : base(k, v) { this.owner = owner; }
            public override object setValue(object v) { owner.map[getKey()] = v; return base.setValue(v); }
        }

        private sealed class View : AbstractSet
        {
            private readonly TreeMap owner;
            private readonly List<object> items;
            private readonly Action<object> onRemove;
            public View(TreeMap owner, List<object> items, Action<object> onRemove) { this.owner = owner; this.items = items; this.onRemove = onRemove; }
            public override int size() => items.Count;
            public override Iterator iterator() => new SnapshotIterator(items, onRemove ?? (o => throw new java.lang.UnsupportedOperationException()));
        }
    }
}
