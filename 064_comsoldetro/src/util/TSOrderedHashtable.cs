using System;
using System.Collections;
using System.Collections.Generic;

using com.soldetro.licensing;

using IKVM.Attributes;

namespace com.soldetro.util
{
	/// <summary>
	/// Map that keeps insertion order in a key list next to a hashtable; both must always hold the
	/// same keys.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable", "java.util.Map" })]
	[Serializable]
	public class TSOrderedHashtable : java.lang.Object, java.util.Map, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Constructs a new map with a default capacity of 16.
		/// </summary>
		public TSOrderedHashtable()
			: this(16)
		{
		}

		/// <summary>
		/// Tests if the given key is in this ordered hashtable.
		/// </summary>
		/// <param name="key"> the given key. </param>
		/// <returns> true if the key is in the hashtable, false otherwise. </returns>
		public virtual bool containsKey(object key)
		{
			return table.containsKey(key);
		}

		/// <summary>
		/// Returns the value corresponding to the given key.
		/// </summary>
		/// <param name="key"> the given key. </param>
		/// <returns> the value corresponding to the given key. </returns>
		public virtual object get(object key)
		{
			return table.get(key);
		}

		/// <summary>
		/// Returns an iterator of the keys of the hashtable.
		/// </summary>
		/// <returns> an iterator of the keys of the hashtable. </returns>
		public virtual java.util.Iterator keyIterator()
		{
			// Iteration follows insertion order, unlike keySet and entrySet, which follow
			// hashtable order.
			return new TSOrderedHashtableKeyIterator(this);
		}

		/// <summary>
		/// Places a key and value in the map.
		/// <para>
		/// If the key argument is not present in the mapping, it is simply added
		/// to the mapping. The order of inserted elements is preserved in an
		/// order list. If the key argument is already in the mapping, the
		/// newly inserted object for the given key replaces the old object for
		/// the same key.
		/// </para>
		/// </summary>
		/// <param name="key"> the given key. </param>
		/// <param name="value"> the value. </param>
		/// <returns> the old value corresponding to the given key, or null, if the key was not found. </returns>
		public virtual object put(object key, object value)
		{
			if (!table.containsKey(key))
			{
				// Only new keys are appended, so replacing a value keeps the key's original
				// position.
				keys.add(key);
			}
			return table.put(key, value);
		}

		/// <summary>
		/// Tests if this hashtable contains no elements.
		/// </summary>
		/// <returns> if this hashtable is empty. </returns>
		public virtual bool isEmpty()
		{
			// Uses the key list; this agrees with size() only while the list and the table stay in
			// sync.
			return keys.isEmpty();
		}

		/// <summary>
		/// Returns a clone of this ordered hashtable.
		/// </summary>
		/// <param name="other"> the ordered hashtable to clone from. </param>
		public TSOrderedHashtable(TSOrderedHashtable other)
		{
			CopyFrom(other);
		}

		/// <summary> 
		/// Clears this Hashtable so that it contains no keys.
		/// </summary>
		public virtual void clear()
		{
			table.clear();
			keys.clear();
		}

		/// <summary>
		/// Returns the key-value pairs of this hashtable.
		/// </summary>
		/// <returns> a set of the key-value pairs of this ordered hashtable. </returns>
		public virtual java.util.Set entrySet()
		{
			return table.entrySet();
		}

		/// <summary>
		/// Returns the list of keys.
		/// </summary>
		/// <returns> the list of keys. </returns>
		public virtual java.util.List getKeyList()
		{
			// Returns the live list; changing it directly breaks the sync with the table.
			return keys;
		}

		/// <summary>
		/// Returns a set of the keys contained in this Hashtable.
		/// </summary>
		/// <returns> the key set of this ordered hashtable. </returns>
		public virtual java.util.Set keySet()
		{
			return table.keySet();
		}

		/// <summary>
		/// Removes the key (and its corresponding value) from this Hashtable.
		/// </summary>
		/// <param name="key"> the given key. </param>
		/// <returns> the value of the removed element or null, if not found. </returns>
		public virtual object remove(object key)
		{
			if (table.containsKey(key))
			{
				// Removing from the list is a linear search through the keys.
				keys.remove(key);
				return table.remove(key);
			}
			return null;
		}

		/// <summary>
		/// Returns the number of elements contained in the Hashtable.
		/// </summary>
		/// <returns> the number of key-value pairs. </returns>
		public virtual int size()
		{
			return table.size();
		}

		/// <summary>
		/// Returns a collection of the values in this Hashtable.
		/// </summary>
		/// <returns> collection of values of this ordered hashtable. </returns>
		public virtual java.util.Collection values()
		{
			return table.values();
		}

		/// <summary>
		/// Constructs a new, empty Hashtable with the specified initial capacity.
		/// </summary>
		/// <param name="capacity"> the initial capacity of the Hashtable </param>
		public TSOrderedHashtable(int capacity)
		{
			table = new com.soldetro.common.SerializableHashtable(capacity);
			keys = new com.soldetro.common.ObjectLinkedList();
		}

		/// <summary>
		/// Makes this ordered map a clone of the given ordered map.
		/// </summary>
		/// <param name="other"> the ordered map to clone from. </param>
		private void CopyFrom(TSOrderedHashtable other)
		{
			if (other == this)
			{
				return;
			}
			if (other != null)
			{
				// Copies the key order first and then fills the table in that order from the other
				// map's values.
				keys = new TSDList(other.keys);
				table = new com.soldetro.common.SerializableHashtable(other.size());
				java.util.Iterator iterator = keys.iterator();
				while (iterator.hasNext())
				{
					object obj = iterator.next();
					table.put(obj, other.table.get(obj));
				}
			}
			else
			{
				table = new com.soldetro.common.SerializableHashtable(16);
				keys = new com.soldetro.common.ObjectLinkedList();
			}
		}

		/// <summary>
		/// Puts all key to value mappings from a map onto this map. Any
		/// existing mappings are overridden.
		/// </summary>
		/// <param name="map"> the mappings to add to the map. </param>
		public virtual void putAll(java.util.Map map)
		{
			if (map != null)
			{
				// Resizes only an empty table and only when the incoming map is larger than the
				// default 16 entries.
				if (table == null || (table.isEmpty() && map.size() > 16))
				{
					table = new com.soldetro.common.SerializableHashtable(map.size());
				}
				java.util.Set set = map.entrySet();
				java.util.Iterator iterator = set.iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					put(entry.getKey(), entry.getValue());
				}
			}
		}

		/// <summary>
		/// Constructs a new ordered map and adds all the mappings in the given map.
		/// </summary>
		/// <param name="map"> the given map for adding mappings to the new ordered map. </param>
		public TSOrderedHashtable(java.util.Map map)
		{
			// Keys are created before putAll, which calls put and needs the list.
			keys = new com.soldetro.common.ObjectLinkedList();
			if (map != null)
			{
				putAll(map);
			}
			else
			{
				table = new com.soldetro.common.SerializableHashtable();
			}
		}

		/// <summary>
		/// Tests if the given object is a value of this hashtable.
		/// </summary>
		/// <param name="value"> the tested object.
		/// </param>
		/// <returns> if the given object is a value of this hashtable. </returns>
		public virtual bool containsValue(object value)
		{
			return table.containsValue(value);
		}

		/// <summary>
		/// Removes the element at the given ordered index.
		/// </summary>
		/// <param name="index"> the given index. </param>
		/// <returns> the element at the given index before it is removed. </returns>
		public virtual object remove(int index)
		{
			// An index out of range throws from the list before the table is touched.
			return table.remove(keys.remove(index));
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(TSOrderedHashtable value)
		{
			return java.io.Serializable.Cast(value);
		}

		[HideFromJava]
		bool java.util.Map.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}

		[HideFromJava]
		int java.util.Map.hashCode()
		{
			return java.lang.Object.instancehelper_hashCode(this);
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected TSOrderedHashtable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		/// <summary>
		/// The list of keys for the ordered hashtable.
		/// </summary>
		protected internal java.util.List keys;

		/// <summary>
		/// The table holding the actual keys and values.
		/// </summary>
		protected internal java.util.Map table;

		private const long SerialVersion = 5700981745336578333L;
	}

}

namespace com.soldetro.common
{
	internal class FeatureSetComparer : java.lang.Object, java.util.Comparator
	{
		internal HostSlots Owner;

		internal FeatureSetComparer(HostSlots owner)
		{
			Owner = owner;
		}

		public virtual int compare(object first, object second)
		{
			TSFeatureSet tSFeatureSet = (TSFeatureSet) first;
			TSFeatureSet tSFeatureSet2 = (TSFeatureSet) second;
			// Orders feature sets by their IDs; Owner is not used in the comparison.
			return tSFeatureSet.getID().compareTo(tSFeatureSet2.getID());
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
