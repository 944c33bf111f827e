/*
 * A java.util.Set that forwards every collection operation to a private java.util.HashSet, so
 * insertion order is not kept. The capacity and load-factor constructor gives each instance an
 * objectId from a shared, synchronized IdCounter, and the other public constructors all chain to
 * it. Subclasses can change the backing storage by overriding CreateBackingSet. Java serialization
 * through the IKVM helpers and .NET ISerializable are both supported.
 */
namespace com.soldetro.common {
[global::System.Serializable]
[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable", "java.util.Set" })]
public class SequencedSet : global::java.lang.Object, global::java.util.Collection, global::java.util.Set, global::java.lang.Cloneable.__Interface, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable, global::java.lang.Iterable, global::System.Collections.IEnumerable {
    
    // Set once in the static constructor from TSSystem.isDebugLevelOn(3).
    protected internal static bool DebugEnabled;
    
    // Records the capacity requested at construction, not the current size.
    private int initialCapacity;
    
    // Taken from idCounter in the main constructor; the counter starts at 1 and only moves
    // forward.
    private long objectId;
    
    private static global::com.soldetro.common.SequencedSet.IdCounter idCounter;
    
    // Every public collection operation delegates to this set, which CreateBackingSet builds.
    private global::java.util.HashSet backingSet;
    
    private const long serialVersionUID = 1L;
    
    protected internal const int DefaultCapacity = 16;
    
    protected internal const int MaxCapacity = 1073741824;
    
    protected internal const float LoadFactor = 0.75F;
    
    private int reserved;
    
    public SequencedSet(int i, float f) {
        // The id is drawn before the backing set exists, so an override of CreateBackingSet runs
        // while objectId is set but backingSet is still null.
        this.objectId = global::com.soldetro.common.SequencedSet.idCounter.NextId();
        this.backingSet = this.CreateBackingSet(i, f);
        this.initialCapacity = i;
    }
    
    // A null collection gets the default capacity of 16, and addAll(null) then reaches
    // HashSet.addAll, which throws NullPointerException. With 16 elements, capacity 16 and load
    // factor 0.75 give a threshold of 12, so the set may resize during addAll.
    public SequencedSet(global::java.util.Collection c) : this(((object)c) == null ? 16 : c.size(), 0.75F) {
        this.addAll(c);
    }
    
    protected internal virtual global::java.util.HashSet CreateBackingSet(int i, float f) {
        return new global::java.util.HashSet(i, f);
    }
    
    public virtual bool addAll(global::java.util.Collection c) {
        return this.backingSet.addAll(c);
    }
    
    public SequencedSet() : this(16, 0.75F) {
    }
    
    public SequencedSet(int i) : this(i, 0.75F) {
    }
    
    public virtual void clear() {
        this.backingSet.clear();
    }
    
    public override bool equals(object obj) {
        // The identity check is a shortcut. Otherwise the backing HashSet compares contents with
        // any Set, so a SequencedSet equals a plain HashSet that holds the same elements.
        if (obj == (object)this) {
            return true;
        }
        return this.backingSet.equals(obj);
    }
    
    public override int hashCode() {
        return this.backingSet.hashCode();
    }
    
    public virtual bool isEmpty() {
        return this.backingSet.isEmpty();
    }
    
    public virtual int size() {
        return this.backingSet.size();
    }
    
    public virtual object[] toArray() {
        return this.backingSet.toArray();
    }
    
    public virtual object[] toArray(object[] objarr) {
        return this.backingSet.toArray(objarr);
    }
    
    public virtual global::java.util.Iterator iterator() {
        return this.backingSet.iterator();
    }
    
    public virtual bool remove(object obj) {
        return this.backingSet.remove(obj);
    }
    
    public virtual bool removeAll(global::java.util.Collection c) {
        return this.backingSet.removeAll(c);
    }
    
    public virtual bool retainAll(global::java.util.Collection c) {
        return this.backingSet.retainAll(c);
    }
    
    public override string toString() {
        return this.backingSet.toString();
    }
    
    public virtual bool contains(object obj) {
        return this.backingSet.contains(obj);
    }
    
    public virtual bool containsAll(global::java.util.Collection c) {
        return this.backingSet.containsAll(c);
    }
    
    public virtual bool add(object obj) {
        return this.backingSet.add(obj);
    }
    
    public override object clone() {
        // The clone is a new SequencedSet over a shallow copy of the backing set, so it shares
        // element objects, gets a new objectId, and starts with a capacity equal to the current
        // size.
        return new global::com.soldetro.common.SequencedSet((global::java.util.Collection)this.backingSet.clone());
    }
    
    static SequencedSet() {
        // Both static fields are set before any instance exists, so the first instance gets id 1.
        global::com.soldetro.common.SequencedSet.DebugEnabled = global::com.soldetro.util.TSSystem.isDebugLevelOn(3);
        global::com.soldetro.common.SequencedSet.idCounter = new global::com.soldetro.common.SequencedSet.IdCounter();
    }
    
    [global::IKVM.Attributes.HideFromJava]
    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
    {
        // Lets .NET foreach walk the set through the Java iterator.
        return new global::ikvm.lang.IterableEnumerator((global::java.lang.Iterable)this);
    }
    
    [global::IKVM.Attributes.HideFromJava]
    [global::System.Security.SecurityCritical]
    protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
        global::ikvm.@internal.Serialization.writeObject(this, info);
    }
    
    void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
        this.GetObjectData(info, context);
    }
    
    [global::IKVM.Attributes.HideFromJava]
    protected SequencedSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
        // Deserialization skips the main constructor, so no new objectId is drawn; the IKVM helper
        // fills the fields from info.
        global::ikvm.@internal.Serialization.readObject(this, info);
    }
    
    internal class IdCounter : global::java.lang.Object {
        
        private long nextId;
        
        internal IdCounter() {
            this.nextId = 1L;
        }
        
        /// <summary>
        /// Synchronized so that concurrent constructions never get the same id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal virtual long NextId() {
            // Returns the current value and then advances it, so the first call yields 1 and the
            // second yields 2.
            long id = this.nextId;
            this.nextId = id + 1L;
            return id;
        }
    }

}

}
