/*
 * Maps string keys to objects and keeps a reverse map from each object to its key. Removed entries
 * can stay reachable through weak references until they are collected. Side maps record an
 * attributed object and a fresh status for each key. Only the forward map and the attributed
 * objects are serialized; reading rebuilds the reverse map through put and marks every attributed
 * entry fresh. Nested contexts stored under the two reserved keys are cleared together with this
 * one.
 */
namespace com.soldetro.util
{
    [global::System.Serializable]
    public class TSContext : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Keyed by string, this map holds the attributed object passed to the three-argument put.
        /// </summary>
        [global::System.NonSerialized]
        public global::java.util.Map attributedObjectMap;

        [global::System.NonSerialized]
        public global::java.util.Map contextEntryStatusMap;

        /// <summary>
        /// The main key-to-object map; size, containsKey and keySet answer from this map alone.
        /// </summary>
        [global::System.NonSerialized]
        public global::java.util.Map contextMap;

        /// <summary>
        /// Holds weak references to objects removed by recycle, keyed by the key they had.
        /// </summary>
        [global::System.NonSerialized]
        public global::java.util.Map contextRecycleMap;

        /// <summary>
        /// The object-to-key map filled by put; removeObject and containsObject look objects up
        /// here.
        /// </summary>
        [global::System.NonSerialized]
        public global::java.util.Map reverseMap;

        public const string FILTER = "filter";

        public const string CONSTANT_CONTEXT = "TS_CONSTANT_CONTEXT";

        public const string REFERENCE_CONTEXT = "TS_REFERENCE_CONTEXT";

        public const string FRESH_ENTRY = "FRESH_ENTRY";

        private const long serialVersionUID = 6540786722903736519L;

        public virtual object get(string str)
        {
            // A key removed by recycle can still return its object until that object is collected.
            // A cleared reference also removes the key's recycle entry.
            object obj = contextMap.get(str);
            if (obj == null)
            {
                global::java.lang.@ref.WeakReference weakReference = (global::java.lang.@ref.WeakReference)contextRecycleMap.get(str);
                if (weakReference != null)
                {
                    obj = weakReference.get();
                    if (obj == null)
                    {
                        contextRecycleMap.remove(str);
                    }
                }
            }
            return obj;
        }

        public TSContext(int i)
        {
            initContext(i);
            global::System.GC.KeepAlive(this);
        }

        public virtual void clear()
        {
            // Contexts stored under the reserved keys are cleared first, while this context can
            // still reach them.
            if (containsKey("TS_REFERENCE_CONTEXT"))
            {
                global::com.soldetro.util.TSContext referenceContext = (global::com.soldetro.util.TSContext)get("TS_REFERENCE_CONTEXT");
                referenceContext.clear();
            }
            if (containsKey("TS_CONSTANT_CONTEXT"))
            {
                global::com.soldetro.util.TSContext constantContext = (global::com.soldetro.util.TSContext)get("TS_CONSTANT_CONTEXT");
                constantContext.clear();
            }
            contextMap.clear();
            reverseMap.clear();
            contextEntryStatusMap.clear();
            attributedObjectMap.clear();
            contextRecycleMap.clear();
        }

        public virtual bool containsKey(string str)
        {
            return contextMap.containsKey(str);
        }

        protected internal virtual void initContext()
        {
            initContext(16);
        }

        protected internal virtual void initContext(int i)
        {
            contextMap = new global::com.soldetro.util.TSHashMap(i);
            reverseMap = new global::com.soldetro.common.WeakCacheMap(i);
            contextRecycleMap = new global::com.soldetro.util.TSHashMap(i);
            contextEntryStatusMap = new global::com.soldetro.common.WeakCacheMap(i);
            attributedObjectMap = new global::com.soldetro.util.TSHashMap(i);
        }

        public virtual void put(string str, object obj)
        {
            contextMap.put(str, obj);
            // Storing one object under a second key overwrites its reverse entry, so removeObject
            // finds only the latest key.
            reverseMap.put(obj, str);
        }

        public virtual object remove(string str)
        {
            object obj = contextMap.remove(str);
            reverseMap.remove(obj);
            // The status map is keyed by key string, as in put and refresh.
            contextEntryStatusMap.remove(str);
            attributedObjectMap.remove(str);
            contextRecycleMap.remove(str);
            return obj;
        }

        public virtual int size()
        {
            return contextMap.size();
        }

        public TSContext()
             : this(16)
        {
            global::System.GC.KeepAlive(this);
        }

        private void writeObject(global::java.io.ObjectOutputStream output)
        {
            output.writeObject(contextMap);
            output.writeObject(attributedObjectMap);
        }

        private void readObject(global::java.io.ObjectInputStream input)
        {
            // The maps must exist before entries are read back, because the serialized fields are
            // not restored directly.
            initContext();
            global::java.util.Map map = (global::java.util.Map)input.readObject();
            global::java.util.Set set = map.keySet();
            global::java.util.Iterator iterator = set.iterator();
            while (iterator.hasNext())
            {
                global::System.Object obj = iterator.next();
                // Each key is converted to a string and added through put, which rebuilds the
                // reverse map as well.
                put(global::java.lang.Object.instancehelper_toString(obj), map.get(obj));
            }
            map = (global::java.util.Map)input.readObject();
            set = map.keySet();
            iterator = set.iterator();
            while (iterator.hasNext())
            {
                global::System.Object key = iterator.next();
                global::com.soldetro.util.TSAttributedObject value = (global::com.soldetro.util.TSAttributedObject)map.get(key);
                attributedObjectMap.put(key, value);
                // Every attributed entry that is read back is marked fresh.
                contextEntryStatusMap.put(key, "FRESH_ENTRY");
            }
        }

        public virtual void put(string str, object obj, global::com.soldetro.util.TSAttributedObject tsao)
        {
            put(str, obj);
            attributedObjectMap.put(str, tsao);
            contextEntryStatusMap.put(str, "FRESH_ENTRY");
        }

        public virtual void recycle(string str)
        {
            // remove first drops any recycle entry for the key, so the new weak reference replaces
            // an older one.
            object obj = remove(str);
            contextRecycleMap.put(str, new global::java.lang.@ref.WeakReference(obj));
        }

        public virtual void cleanUpRecycleMap()
        {
            global::java.util.Iterator iterator = contextRecycleMap.keySet().iterator();
            while (iterator.hasNext())
            {
                global::System.Object obj = iterator.next();
                global::java.lang.@ref.WeakReference weakReference = (global::java.lang.@ref.WeakReference)contextRecycleMap.get(obj);
                if (weakReference.get() == null)
                {
                    // Removing through the iterator keeps the traversal valid while dead entries
                    // are dropped.
                    iterator.remove();
                }
            }
        }

        /// <summary>
        /// Unlike remove, this method leaves the recycle map unchanged.
        /// </summary>
        public virtual string removeObject(object obj)
        {
            string text = (string)reverseMap.remove(obj);
            contextEntryStatusMap.remove(text);
            contextMap.remove(text);
            attributedObjectMap.remove(text);
            return text;
        }

        public virtual global::java.util.Set keySet()
        {
            // The views are read-only, so changes must go through put and remove, which keep the
            // side maps in step.
            return global::java.util.Collections.unmodifiableSet(contextMap.keySet());
        }

        public virtual global::java.util.Set entrySet()
        {
            return global::java.util.Collections.unmodifiableSet(contextMap.entrySet());
        }

        public virtual global::java.util.Map getReverseMap()
        {
            return global::java.util.Collections.unmodifiableMap(reverseMap);
        }

        public virtual bool isFresh(string str)
        {
            // The comparison is by reference; every method that writes a status stores the same
            // literal, so those entries match.
            return contextEntryStatusMap.get(str) == (object)"FRESH_ENTRY";
        }

        public virtual void refresh(string str)
        {
            contextEntryStatusMap.put(str, "FRESH_ENTRY");
        }

        public virtual void clearStatus()
        {
            contextEntryStatusMap.clear();
        }

        public virtual global::com.soldetro.util.TSAttributedObject getAttributedObject(string str)
        {
            return (global::com.soldetro.util.TSAttributedObject)attributedObjectMap.get(str);
        }

        public virtual bool isEmpty()
        {
            return size() == 0;
        }

        public virtual bool containsObject(object obj)
        {
            return reverseMap.containsKey(obj);
        }

        protected internal virtual void tsFinalize()
        {
            contextMap.clear();
            reverseMap.clear();
            contextEntryStatusMap.clear();
            attributedObjectMap.clear();
            contextRecycleMap.clear();
            // Every map is cleared before finalization continues.
            base.finalize();
        }

        protected internal override void finalize()
        {
            base.finalize();
        }

        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Hands .NET serialization to the runtime's serialization helper.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected TSContext(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
