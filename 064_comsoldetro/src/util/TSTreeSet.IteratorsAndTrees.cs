/*
 * Supplies the iterators and orderings that TSTreeSet builds on a TSAVLTree whose elements are
 * linked by Next and Previous. All three iterators share one shape: a Cursor element, a
 * LastElement at which the walk stops, and Current, the last value returned, which remove passes
 * to TSTreeSet.remove and then clears. The forward iterator runs from firstElement to lastElement.
 * The find iterator starts where findLargerOrEqual points, and the reverse iterator walks Previous
 * links down to the first element. Two TSAVLTree subclasses define cmp, one by natural Comparable
 * order and one by a supplied Comparator, both clamped to -1, 0 or 1.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;

namespace com.soldetro.util {
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSTreeSet", "iterator", "()Ljava.util.Iterator;")]
[IKVM.Attributes.InnerClass((string) null, 0)]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "java.util.Iterator"})]
internal class TreeSetForwardIterator : java.lang.Object, java.util.Iterator {
    // Cursor is the element next will return; null means the walk is over. LastElement is fixed at
    // construction and ends the walk by identity. Current is what next last returned.
    internal TSAVLTreeElement Cursor;
    internal TSAVLTreeElement LastElement;
    internal object Current;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal TSTreeSet Tree;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal TreeSetForwardIterator(TSTreeSet treeSet) {
        this.Tree = treeSet;
        this.Cursor = this.Tree.firstElement();
        this.LastElement = this.Tree.lastElement();
        this.Current = null;
    }

    public virtual bool hasNext() {
        // Callers must check this before next, because next reads Cursor.Value without a null
        // check.
        return ((object)this.Cursor == null ? 0 : 1) != 0;
    }

    public virtual object next() {
        this.Current = this.Cursor.Value;
        // Reaching LastElement ends the walk by clearing Cursor rather than by following a null
        // Next link.
        if ((object)this.Cursor == (object) this.LastElement) {
            this.Cursor = null;
        } else {
            this.Cursor = this.Cursor.Next;
        }
        return this.Current;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void remove() {
        // Current is null before the first next and after a remove, so calling remove twice in a
        // row throws IllegalStateException.
        if (this.Current != null) {
            this.Tree.remove(this.Current);
            this.Current = null;
        } else {
            throw new java.lang.IllegalStateException();
        }
    }
}

/// <summary>
/// Orders elements by their own compareTo. The first argument of cmp must be Comparable
/// (IComparable here) or the cast throws.
/// </summary>
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSTreeSet", "<init>", "()V")]
[IKVM.Attributes.InnerClass((string) null, 0)]
[IKVM.Attributes.SourceFile(null)]
internal class NaturalOrderTree : TSAVLTree {
    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal TSTreeSet Owner;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal NaturalOrderTree(TSTreeSet treeSet) {
        this.Owner = treeSet;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override int cmp(object first, object second) {
        int result = 0;
        IComparable comparable = (IComparable) first;
        result = java.lang.Comparable.__Helper.compareTo(comparable, second);
        // Clamps any compareTo result to its sign. For example, a result of 7 becomes 1 and a
        // result of -42 becomes -1.
        if (result < 0) {
            return -1;
        }
        if (result > 0) {
            return 1;
        }
        return 0;
    }
}

/// <summary>
/// Walks backward from the element holding the key, or from the nearest element before it, down to
/// the set's first element.
/// </summary>
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSTreeSet", "reverse_find", "(Ljava.lang.Object;)Ljava.util.Iterator;")]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.InnerClass((string) null, 0)]
[IKVM.Attributes.Implements(new string[] {
    "java.util.Iterator"})]
internal class TreeSetReverseIterator : java.lang.Object, java.util.Iterator {
    internal TSAVLTreeElement Cursor;
    internal TSAVLTreeElement LastElement;
    internal object Current;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal object Key;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal TSTreeSet Tree;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal TreeSetReverseIterator(TSTreeSet treeSet, object key) {
        this.Tree = treeSet;
        this.Key = key;
        // The stop point is the first element, because this walk follows Previous links.
        this.LastElement = this.Tree.firstElement();
        this.Current = null;
        this.Cursor = this.Tree.findLargerOrEqual(this.Key);
        // When findLargerOrEqual returns an element that does not compare equal to the key, the
        // walk starts one element earlier, or not at all if that element is tested as the first.
        // When it returns nothing, the walk starts at the last element. Trace with values 10, 20,
        // 30 and key 25: if the search yields the element holding 30, cmp is nonzero, the cursor
        // moves to 20, and next returns 20 and then 10.
        if ((object)this.Cursor != null && this.Tree.tree.cmp(this.Cursor.Value, this.Key) != 0) {
            if ((object)this.Cursor != this.Tree.first()) {
                this.Cursor = this.Cursor.Previous;
            } else {
                this.Cursor = null;
            }
        } else if ((object)this.Cursor == null) {
            this.Cursor = this.Tree.lastElement();
        }
    }

    public virtual bool hasNext() {
        return ((object)this.Cursor == null ? 0 : 1) != 0;
    }

    // Same test as hasNext, offered under a second name.
    public virtual bool HasCurrent() {
        return ((object)this.Cursor == null ? 0 : 1) != 0;
    }

    public virtual object next() {
        this.Current = this.Cursor.Value;
        if ((object)this.Cursor == (object) this.LastElement) {
            this.Cursor = null;
        } else {
            this.Cursor = this.Cursor.Previous;
        }
        return this.Current;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void remove() {
        if (this.Current != null) {
            this.Tree.remove(this.Current);
            this.Current = null;
        } else {
            throw new java.lang.IllegalStateException();
        }
    }
}

/// <summary>
/// Walks forward from the element that findLargerOrEqual returns for the key up to the set's last
/// element.
/// </summary>
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSTreeSet", "find", "(Ljava.lang.Object;)Ljava.util.Iterator;")]
[IKVM.Attributes.InnerClass((string) null, 0)]
[IKVM.Attributes.Implements(new string[] {
    "java.util.Iterator"})]
[IKVM.Attributes.SourceFile(null)]
internal class TreeSetFindIterator : java.lang.Object, java.util.Iterator {
    internal TSAVLTreeElement Cursor;
    internal TSAVLTreeElement LastElement;
    internal object Current;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal object Key;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal TSTreeSet Tree;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal TreeSetFindIterator(TSTreeSet treeSet, object key) {
        this.Tree = treeSet;
        this.Key = key;
        this.LastElement = this.Tree.lastElement();
        this.Current = null;
        // A null result from findLargerOrEqual leaves the iterator empty from the start.
        this.Cursor = this.Tree.findLargerOrEqual(this.Key);
    }

    public virtual bool hasNext() {
        return ((object)this.Cursor == null ? 0 : 1) != 0;
    }

    public virtual bool HasCurrent() {
        return ((object)this.Cursor == null ? 0 : 1) != 0;
    }

    public virtual object next() {
        this.Current = this.Cursor.Value;
        if ((object)this.Cursor == (object) this.LastElement) {
            this.Cursor = null;
        } else {
            this.Cursor = this.Cursor.Next;
        }
        return this.Current;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void remove() {
        if (this.Current != null) {
            this.Tree.remove(this.Current);
            this.Current = null;
        } else {
            throw new java.lang.IllegalStateException();
        }
    }
}

/// <summary>
/// Orders elements with the supplied Comparator and clamps its result to -1, 0 or 1. The comparator
/// must be non-null, because cmp calls it directly.
/// </summary>
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSTreeSet", "<init>", "(Ljava.util.Comparator;)V")]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.InnerClass((string) null, 0)]
internal class ComparatorTree : TSAVLTree {
    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal java.util.Comparator Comparator;

    [IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
    internal TSTreeSet Owner;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ComparatorTree(TSTreeSet treeSet, java.util.Comparator comparator) {
        this.Owner = treeSet;
        this.Comparator = comparator;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override int cmp(object first, object second) {
        int result = 0;
        result = this.Comparator.compare(first, second);
        if (result < 0) {
            return -1;
        }
        if (result > 0) {
            return 1;
        }
        return 0;
    }
}
}
