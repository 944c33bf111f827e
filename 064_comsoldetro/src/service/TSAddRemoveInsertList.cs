/*
 * Keeps an ordered list of items alongside a membership set and a map from removed objects to the
 * index they last held. remove(object) records that index, and insert(object) later puts the
 * object back at the recorded spot, clamped to the current size, or appends it when no index is
 * recorded. discard removes without keeping a position and forgets any index recorded earlier.
 * Each method that changes items also updates itemSet, so contains can answer from the set instead
 * of scanning the list. Bulk add, remove and retain operations throw rather than change the list.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.common;
namespace com.soldetro.service
{
	
	/// <exclude/>
	[IKVM.Attributes.SourceFileAttribute((string) null)]
	[Serializable]
	public class TSAddRemoveInsertList : java.lang.Object, IObjectList, java.util.List, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  add(int i, object obj)
		{
			{
				// The index is checked by items, so an out-of-range i fails before itemSet
				// changes; a duplicate obj is stored twice in items but only once in itemSet.
				items.add(i, obj);
				itemSet.add(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool add(object obj)
		{
			{
				// The return value comes from items, so it reflects the list insertion and not
				// whether obj was new to the set.
				itemSet.add(obj);
				return items.add(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  AddArray(object[] objarr)
		{
			{
				if (objarr != null)
				{
					// A null array is ignored and leaves the list unchanged; otherwise space for
					// objarr.Length more entries is requested, and each element is then added
					// through add so itemSet stays in step.
					this.ensureCapacity(objarr.Length);
					for (int i = 0; i < objarr.Length; i++)
					{
						this.add(objarr[i]);
					}
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  clear()
		{
			{
				// removedIndexes is left as it is, so insert after clear still uses indexes saved
				// earlier, clamped to the now smaller size.
				items.clear();
				itemSet.clear();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  ensureCapacity(int i)
		{
			{
				// Only lists that are an ICapacityList, a java.util.ArrayList or a
				// java.util.Vector are pre-sized; for any other list type this method does
				// nothing.
				if (items is ICapacityList)
				{
					((ICapacityList)items).ensureCapacity(i);
				}
				else if (items is java.util.ArrayList)
				{
					((java.util.ArrayList) items).ensureCapacity(i);
				}
				else if (items is java.util.Vector)
				{
					((java.util.Vector) items).ensureCapacity(i);
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSAddRemoveInsertList()
		{
			{
				// The three collections start empty; every method assumes they are non-null.
				items = new ObjectLinkedList();
				removedIndexes = new com.soldetro.util.TSHashMap();
				itemSet = new ObjectHashSet();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new int size()
		{
			{
				return items.size();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool isEmpty()
		{
			{
				return items.isEmpty();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool contains(object obj)
		{
			{
				// Answers from itemSet, which holds each object present in items at least once,
				// instead of walking the list.
				return itemSet.contains(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new java.util.Iterator iterator()
		{
			{
				// The iterator works on items alone; removals made through it update neither
				// itemSet nor removedIndexes.
				return items.iterator();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new object[] toArray()
		{
			{
				return items.toArray();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new object[] toArray(object[] objarr)
		{
			{
				return items.toArray(objarr);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool addAll(java.util.Collection c)
		{
			{
				// Bulk add is refused; AddArray or add must be used instead, and these keep
				// itemSet in step.
				throw new java.lang.UnsupportedOperationException();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool addAll(int i, java.util.Collection c)
		{
			{
				throw new java.lang.UnsupportedOperationException();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool remove(object obj)
		{
			{
				// If obj is absent, false is returned before any collection changes, so no index
				// is recorded.
				int i = items.indexOf(obj);
				if (i == - 1)
				{
					return false;
				}
				// The index is saved before the removal, and a later removal of the same object
				// overwrites it. Example: removing b from [a, b, c] saves b as 1.
				removedIndexes.put(obj, (java.lang.Integer) new java.lang.Integer(i));
				bool removed = items.remove(obj);
				// With duplicates only one copy is removed, so obj leaves itemSet only when no
				// copy remains in items.
				if (!items.contains(obj))
				{
					itemSet.remove(obj);
				}
				return removed;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  insert(object obj)
		{
			{
				// The saved index is read but not cleared, so wasRemoved stays true after the
				// object is put back.
				java.lang.Integer wasRemovedInt = (java.lang.Integer) removedIndexes.get(obj);
				if (wasRemovedInt == null)
				{
					this.add(obj);
				}
				else
				{
					// The saved index is clamped to 0..size. Example: b saved at 1 and the list is
					// now [a]: min(1, 1) gives 1, so the result is [a, b]; had the list been
					// emptied, b would go to 0.
					int index = java.lang.Math.max(0, java.lang.Math.min(items.size(), wasRemovedInt.intValue()));
					this.add(index, obj);
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool discard(object obj)
		{
			{
				// Drops the saved index first, so a later insert of obj appends instead of
				// restoring a position.
				removedIndexes.remove(obj);
				bool removed = items.remove(obj);
				if (!items.contains(obj))
				{
					itemSet.remove(obj);
				}
				return removed;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool wasRemoved(object obj)
		{
			{
				// True from the first remove(object) of obj until discard; clear and insert leave
				// it true.
				return removedIndexes.get(obj) != null;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool containsAll(java.util.Collection c)
		{
			{
				// Unlike contains, this checks each element against items, not itemSet.
				return items.containsAll(c);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool removeAll(java.util.Collection c)
		{
			{
				throw new java.lang.UnsupportedOperationException();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new bool retainAll(java.util.Collection c)
		{
			{
				throw new java.lang.UnsupportedOperationException();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			{
				// Equality and hashCode come from items alone; itemSet and removedIndexes play no
				// part.
				return items.equals(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			{
				return items.hashCode();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new object get(int i)
		{
			{
				return items.get(i);
			}
		}
		
		/// <summary>
		/// Replaces an element; the new element joins the membership set, and the old one leaves it
		/// once no copy is left.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new object set(int i, object obj)
		{
			{
				object o = items.set(i, obj);
				itemSet.add(obj);
				if (!items.contains(o))
				{
					itemSet.remove(o);
				}
				return o;
			}
		}
		
		/// <summary>
		/// Removing by index takes the item out of the set once no copy is left, but saves no
		/// index, so insert() will not restore this position.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new object remove(int i)
		{
			{
				object o = items.remove(i);
				if (!items.contains(o))
				{
					itemSet.remove(o);
				}
				return o;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new int indexOf(object obj)
		{
			{
				return items.indexOf(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new int lastIndexOf(object obj)
		{
			{
				return items.lastIndexOf(obj);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new java.util.ListIterator listIterator()
		{
			{
				return items.listIterator();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new java.util.ListIterator listIterator(int i)
		{
			{
				return items.listIterator(i);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new java.util.List subList(int i1, int i2)
		{
			{
				// The returned view is backed by items, so changes made through it bypass itemSet
				// and removedIndexes.
				return items.subList(i1, i2);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new void  assignFromArray(object[] objarr)
		{
			{
				// clear runs first, so the result holds only objarr's elements; with a null objarr
				// the list ends up empty.
				this.clear();
				this.AddArray(objarr);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual new java.util.List unmodifiableList()
		{
			{
				// A read-only wrapper around this list, not a copy, so later changes to the list
				// show through it.
				return java.util.Collections.unmodifiableList(this);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[]{"java.lang.CloneNotSupportedException"})]
		public override object clone()
		{
			{
				// base.clone copies the field references, so each of the three collections is
				// replaced with a new one filled from the original. The copy and the original then
				// change independently, but they share the element objects.
				TSAddRemoveInsertList copy = (TSAddRemoveInsertList) base.clone();
				copy.items = new ObjectLinkedList();
				copy.items.addAll(items);
				copy.removedIndexes = new com.soldetro.util.TSHashMap();
				copy.removedIndexes.putAll(removedIndexes);
				copy.itemSet = new ObjectHashSet();
				copy.itemSet.addAll(itemSet);
				return copy;
			}
		}
		
		[System.Security.SecurityCritical]
		[IKVM.Attributes.HideFromJavaAttribute]
		protected virtual void  GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization is delegated to IKVM's Java-style object writer; the protected
			// constructor below reads the state back with the matching reader.
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[IKVM.Attributes.HideFromJavaAttribute]
		protected TSAddRemoveInsertList(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		
		/// <summary>
		/// The ordered elements; duplicates are allowed.
		/// </summary>
		private java.util.List items;
		
		/// <summary>
		/// Maps an object to the index it held when last removed with remove(object).
		/// </summary>
		private java.util.Map removedIndexes;
		
		/// <summary>
		/// The distinct objects that currently appear in items; kept in step by every method that
		/// changes items.
		/// </summary>
		private java.util.Set itemSet;
		
		private const long serialVersionUID = - 6984301380244366074L;
	}
}
