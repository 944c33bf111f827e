/*
 * Ordered list that rejects duplicate elements. Elements are kept in a doubly linked TSDList, and
 * cellMap maps each element to its cell, so contains and remove use a hash lookup instead of a
 * scan. Every change must update both structures together; add, remove, removeFirst and removeLast
 * do so directly, and NoDuplicateListIterator does so for edits made through listIterator. The Set
 * and Collection interface members forward to the list implementations, so equality and hashing
 * follow java.util.AbstractList rules.
 */
using System.Collections;
using System.Runtime.CompilerServices;

namespace com.soldetro.util
{
    public class TSNoDuplicateList : java.util.AbstractSequentialList, java.util.Collection, java.util.Set, java.lang.Iterable, IEnumerable
    {
        /// <summary>
        /// Lets the nested iterator reach the owning list's cellMap and keep it in step with its
        /// edits.
        /// </summary>
        internal static java.util.Map GetCellByObject(TSNoDuplicateList list)
        {
            return list.cellMap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSNoDuplicateList(int capacity)
        {
            this.cells = new TSDList();
            // The capacity only sizes the hash map; the linked list has no fixed size.
            this.cellMap = new TSHashMap(capacity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSNoDuplicateList()
            : this(16)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveCell(TSDListCell cell)
        {
            // A null cell means the element was absent or the list was empty, and the method
            // reports false.
            if (cell == null)
            {
                return false;
            }
            this.cellMap.remove(cell.getObject());
            this.cells.removeCell(cell);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool addAll(java.util.Collection collection)
        {
            if (collection == null)
            {
                // A null collection adds nothing and returns false.
                return false;
            }
            // The inherited addAll calls add for each element, so duplicates are skipped: adding
            // [x, y, x] to an empty list stores x, y and returns true.
            return base.addAll(collection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSNoDuplicateList(java.util.Collection collection)
        {
            this.cells = new TSDList();
            if (collection == null)
            {
                this.cellMap = new TSHashMap();
            }
            else
            {
                // The map is sized to the incoming collection, which may hold duplicates that
                // addAll then drops.
                this.cellMap = new TSHashMap(collection.size());
            }
            if (collection != null)
            {
                this.addAll(collection);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isEmpty()
        {
            return this.cells.isEmpty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void clear()
        {
            this.cells.clear();
            this.cellMap.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int size()
        {
            return this.cells.size();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool contains(object obj)
        {
            // Membership is decided by the map's key equality, not by walking the cells.
            return this.cellMap.containsKey(obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.util.ListIterator listIterator(int i)
        {
            // Touching the nested type runs its static constructor, which calls
            // TSDListIterator.ResetStatics, before the first iterator is created.
            NoDuplicateListIterator.EnsureInitialized();
            return new NoDuplicateListIterator(this, this.cells, i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool add(object obj)
        {
            // A duplicate leaves the list unchanged and returns false, so the element keeps its
            // first position.
            if (this.cellMap.containsKey(obj))
            {
                return false;
            }
            this.cells.add(obj);
            // Records the last cell as the element's cell, relying on cells.add having appended it
            // there.
            this.cellMap.put(obj, this.cells.lastCell());
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool remove(object obj)
        {
            // An absent element gives a null cell from the map, so this returns false.
            return this.RemoveCell((TSDListCell)this.cellMap.get(obj));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getFirst()
        {
            return this.cells.getFirst();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getLast()
        {
            return this.cells.getLast();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object removeFirst()
        {
            TSDListCell cell = this.cells.firstCell();
            // When the list has no first cell, nothing is removed and null is returned.
            if (this.RemoveCell(cell))
            {
                return cell.getObject();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object removeLast()
        {
            TSDListCell cell = this.cells.lastCell();
            if (this.RemoveCell(cell))
            {
                return cell.getObject();
            }
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ikvm.lang.IterableEnumerator((java.lang.Iterable)this);
        }

        java.util.Iterator java.util.Set.iterator()
        {
            return this.iterator();
        }

        object[] java.util.Set.toArray(object[] array)
        {
            return this.toArray(array);
        }

        object[] java.util.Set.toArray()
        {
            return this.toArray();
        }

        bool java.util.Set.containsAll(java.util.Collection collection)
        {
            return this.containsAll(collection);
        }

        bool java.util.Set.retainAll(java.util.Collection collection)
        {
            return this.retainAll(collection);
        }

        bool java.util.Set.removeAll(java.util.Collection collection)
        {
            return this.removeAll(collection);
        }

        /// <summary>
        /// Equality and hashing use AbstractList's list rules even when reached through Set, so
        /// order matters and the other object must be a java.util.List to compare equal.
        /// </summary>
        bool java.util.Set.equals(object other)
        {
            return ((java.util.AbstractList)this).equals(other);
        }

        int java.util.Set.hashCode()
        {
            return ((java.util.AbstractList)this).hashCode();
        }

        java.util.Iterator java.util.Collection.iterator()
        {
            return this.iterator();
        }

        object[] java.util.Collection.toArray()
        {
            return this.toArray();
        }

        object[] java.util.Collection.toArray(object[] array)
        {
            return this.toArray(array);
        }

        bool java.util.Collection.containsAll(java.util.Collection collection)
        {
            return this.containsAll(collection);
        }

        bool java.util.Collection.removeAll(java.util.Collection collection)
        {
            return this.removeAll(collection);
        }

        bool java.util.Collection.retainAll(java.util.Collection collection)
        {
            return this.retainAll(collection);
        }

        bool java.util.Collection.equals(object other)
        {
            return ((java.util.AbstractList)this).equals(other);
        }

        int java.util.Collection.hashCode()
        {
            return ((java.util.AbstractList)this).hashCode();
        }

        java.util.Iterator java.lang.Iterable.iterator()
        {
            return this.iterator();
        }

        /// <summary>
        /// Holds the elements in order and must contain exactly the keys of cellMap.
        /// </summary>
        private TSDList cells;

        private java.util.Map cellMap;

        private const long SerialVersion = 1L;

        internal class NoDuplicateListIterator : TSDListIterator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public NoDuplicateListIterator(TSNoDuplicateList ownerList, TSDList list, int index)
                : base(list, index)
            {
                this.ownerList = ownerList;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void EnsureInitialized()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void add(object obj)
            {
                // Insertion through the iterator silently skips an element that is already
                // present, unlike set, which throws.
                if (!TSNoDuplicateList.GetCellByObject(this.ownerList).containsKey(obj))
                {
                    base.add(obj);
                    TSNoDuplicateList.GetCellByObject(this.ownerList).put(obj, this.nextCell);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void remove()
            {
                // Drops the map entry for the last returned element before the base removes its
                // cell.
                TSNoDuplicateList.GetCellByObject(this.ownerList).remove(this.lastReturnedCell.Payload);
                base.remove();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void set(object obj)
            {
                // This is a reference comparison. Putting back the very same object does nothing,
                // but an equal yet distinct object reaches the duplicate check below and throws,
                // since the map already holds an equal key.
                if (obj != this.lastReturnedCell.Payload)
                {
                    if (TSNoDuplicateList.GetCellByObject(this.ownerList).containsKey(obj))
                    {
                        string text = "attempt to set an element which already exists in the list";
                        throw new java.lang.IllegalArgumentException(text);
                    }
                    // The old element's key is removed, the cell's payload is replaced, and then
                    // the new element is mapped to the same cell.
                    TSNoDuplicateList.GetCellByObject(this.ownerList).remove(this.lastReturnedCell.Payload);
                    base.set(obj);
                    TSNoDuplicateList.GetCellByObject(this.ownerList).put(obj, this.lastReturnedCell);
                }
            }

            static NoDuplicateListIterator()
            {
                TSDListIterator.ResetStatics();
            }

            /// <summary>
            /// The list whose cellMap this iterator updates; the TSDList passed to the base is that
            /// list's cells.
            /// </summary>
            internal TSNoDuplicateList ownerList;
        }
    }
}
