/*
 * A list-backed collection, built on TSNoDuplicateList, that can also be used as a java.util.Set,
 * Collection and Iterable, and as a .NET IEnumerable. add refuses null and returns false for it,
 * and otherwise defers to the base list's add. Every explicit interface member forwards to the
 * inherited list method of the same name, so behavior is the same whichever interface the caller
 * holds.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    public class NoDuplicateSet : com.soldetro.util.TSNoDuplicateList, global::java.util.Collection, global::java.util.Set, global::java.lang.Iterable, global::System.Collections.IEnumerable
    {
        public NoDuplicateSet()
        {
        }

        public NoDuplicateSet(global::java.util.Collection collection) : base(collection)
        {
        }

        public NoDuplicateSet(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// The &amp;&amp; stops at a null argument, so a null is never passed to the base add, and
        /// the call returns false.
        /// </summary>
        public override bool add(object obj)
        {
            return (((object)obj) != null) && (base.add(obj));
        }

        /// <summary>
        /// Lets C# foreach walk the collection through the Java iterator.
        /// </summary>
        [HideFromJava]
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return new global::ikvm.lang.IterableEnumerator(this);
        }

        /// <summary>
        /// The HideFromJava members are visible only from .NET and add no behavior; each one
        /// forwards to the public member with the same signature.
        /// </summary>
        [HideFromJava]
        global::java.util.Iterator global::java.util.Set.iterator()
        {
            return iterator();
        }

        [HideFromJava]
        object[] global::java.util.Set.toArray(object[] d)
        {
            return toArray(d);
        }

        [HideFromJava]
        object[] global::java.util.Set.toArray()
        {
            return toArray();
        }

        [HideFromJava]
        bool global::java.util.Set.containsAll(global::java.util.Collection d)
        {
            return containsAll(d);
        }

        [HideFromJava]
        bool global::java.util.Set.retainAll(global::java.util.Collection d)
        {
            return retainAll(d);
        }

        [HideFromJava]
        bool global::java.util.Set.removeAll(global::java.util.Collection d)
        {
            return removeAll(d);
        }

        /// <summary>
        /// Equality comes from AbstractList, which compares element by element in order and needs
        /// the other object to be a List, so the set is not equal to a non-list set with the same
        /// elements.
        /// </summary>
        [HideFromJava]
        bool global::java.util.Set.equals(object d)
        {
            return ((global::java.util.AbstractList)this).equals(d);
        }

        /// <summary>
        /// The hash also comes from AbstractList, so it depends on element order, which matches the
        /// list-based equals above.
        /// </summary>
        [HideFromJava]
        int global::java.util.Set.hashCode()
        {
            return ((global::java.util.AbstractList)this).hashCode();
        }

        [HideFromJava]
        global::java.util.Iterator global::java.util.Collection.iterator()
        {
            return iterator();
        }

        [HideFromJava]
        object[] global::java.util.Collection.toArray()
        {
            return toArray();
        }

        [HideFromJava]
        object[] global::java.util.Collection.toArray(object[] d)
        {
            return toArray(d);
        }

        [HideFromJava]
        bool global::java.util.Collection.containsAll(global::java.util.Collection d)
        {
            return containsAll(d);
        }

        [HideFromJava]
        bool global::java.util.Collection.removeAll(global::java.util.Collection d)
        {
            return removeAll(d);
        }

        [HideFromJava]
        bool global::java.util.Collection.retainAll(global::java.util.Collection d)
        {
            return retainAll(d);
        }

        /// <summary>
        /// Uses the same list equality as the Set view, so both interfaces give the same answer.
        /// </summary>
        [HideFromJava]
        bool global::java.util.Collection.equals(object d)
        {
            return ((global::java.util.AbstractList)this).equals(d);
        }

        [HideFromJava]
        int global::java.util.Collection.hashCode()
        {
            return ((global::java.util.AbstractList)this).hashCode();
        }

        [HideFromJava]
        global::java.util.Iterator global::java.lang.Iterable.iterator()
        {
            return iterator();
        }
    }
}
