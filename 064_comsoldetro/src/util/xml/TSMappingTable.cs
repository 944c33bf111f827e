/*
 * Gives a two-way lookup between names and class types. EntriesByName maps each name to a
 * TSMappingTableEntry, in the order the ordered table keeps, and NamesByType maps each type back
 * to a name. Entries also answer enum queries, converting between names and integer values for a
 * key. The table is serialized in both directions through IKVM's serialization helpers.
 */
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.util.xml
{
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	public abstract class TSMappingTable : Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		internal TSOrderedHashtable EntriesByName;

		internal java.util.Map NamesByType;

		private const long serialVersionUID = 1L;

		public virtual java.lang.Class getTypeForName(string str)
		{
			java.lang.Class type = null;
			TSMappingTableEntry entry = getEntry(str);
			if (entry != null)
			{
				type = entry.getType();
			}
			return type;
		}

		private TSMappingTableEntry getEntry(string name)
		{
			return (TSMappingTableEntry)EntriesByName.get(name);
		}

		// Records the type-to-name mapping only when the entry has a type; when two names share a
		// type, getNameForType returns the one added last.
		protected internal virtual void addEntry(string name, TSMappingTableEntry tsmte)
		{
			EntriesByName.put(name, tsmte);
			if (tsmte.getType() != null)
			{
				NamesByType.put(tsmte.getType(), name);
			}
		}

		public TSMappingTable()
			: base()
		{
			EntriesByName = new TSOrderedHashtable();
			NamesByType = new com.soldetro.common.SerializableHashtable(200);
		}

		public virtual void addEntry(string name, java.lang.Class type)
		{
			addEntry(name, new TSMappingTableEntry(type));
		}

		// Unlike addEntry, leaves NamesByType untouched, so the name resolves to its type but the
		// type still maps back to whatever name it had before, or to none.
		public virtual void addExtraEntry(string name, java.lang.Class type)
		{
			EntriesByName.put(name, new TSMappingTableEntry(type));
		}

		public virtual string getNameForType(java.lang.Class type)
		{
			return (string)NamesByType.get(type);
		}

		// Returns -1 when the key has no entry; otherwise it returns the entry's own result.
		public virtual int getValueForName(string key, string name)
		{
			int value = -1;
			TSMappingTableEntry entry = getEntry(key);
			if (entry != null)
			{
				value = entry.getValueForName(name);
			}
			return value;
		}

		public virtual string getNameForValue(string key, int value)
		{
			string name = null;
			TSMappingTableEntry entry = getEntry(key);
			if (entry != null)
			{
				name = entry.getNameForValue(value);
			}
			return name;
		}

		public virtual bool hasEnums(string key)
		{
			return getEntry(key) != null && getEntry(key).HasEnumValues();
		}

		public virtual java.util.List getEnumNames(string key)
		{
			java.util.List names = null;
			if (getEntry(key) != null)
			{
				names = getEntry(key).getEnumNames();
			}
			return names;
		}

		// Copies the keys into a new list, so changing the returned collection does not affect the
		// table.
		public virtual java.util.Collection getAllKeys()
		{
			java.util.List keys = new com.soldetro.common.ObjectLinkedList();
			java.util.Iterator keyIterator = EntriesByName.keyIterator();
			while (keyIterator.hasNext())
			{
				keys.add(keyIterator.next());
			}
			return keys;
		}

		// Both maps are cleared together so that no reverse mapping outlives its entry.
		public virtual void clear()
		{
			EntriesByName.clear();
			NamesByType.clear();
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(TSMappingTable value)
		{
			return java.io.Serializable.Cast(value);
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSMappingTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base()
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
	}
}
