/*
 * Holds a two-way mapping between enumeration names and integer values, together with the class of
 * the enumeration. Names are the keys of EnumValues, so a lookup by name is direct, while a lookup
 * by value scans every entry.
 */
using com.soldetro.common;
using System.Collections.Generic;
using com.soldetro.util.evaluator;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.util.xml
{
	public class TSMappingTableEntry : object
	{

		/// <summary>
		/// This constructor sets the enumeration type and creates an empty value map.
		/// </summary>
		public TSMappingTableEntry(java.lang.Class c) : this()
		{
			EnumType = c;
		}


		/// <param name="enumName"> </param>
		/// <param name="value_Renamed"> </param>
		public virtual void setEnum(string enumName, int value_Renamed)
		{
			if (getEnums() != null)
			{
				// Setting a name that is already present replaces its value.
				getEnums().put(enumName, java.lang.Integer.valueOf(value_Renamed));
			}
		}

		/// <returns> Returns whether any enums are set. </returns>
		internal virtual bool HasEnumValues()
		{
			return (EnumValues != null && !EnumValues.isEmpty());
		}

		public virtual java.util.List getEnumNames()
		{
			// Stays null rather than becoming an empty list when no values are set, so callers
			// must check for null.
			java.util.List enumNames = null;

			if (HasEnumValues())
			{
				enumNames = new ObjectLinkedList();
				java.util.Iterator it = getEnums().entrySet().iterator();
				while (it.hasNext())
				{
					java.util.Map.Entry e = (java.util.Map.Entry) it.next();
					enumNames.add(e.getKey());
				}
			}

			return enumNames;
		}

		public virtual string getNameForValue(int i)
		{
			string name = null;
    
			if (HasEnumValues())
			{
				// Returns the first name with that value in the map's iteration order, so if two
				// names share a value either one may come back; returns null when none matches.
				java.util.Iterator it = getEnums().entrySet().iterator();
				while (it.hasNext())
				{
					java.util.Map.Entry e = (java.util.Map.Entry) it.next();
					java.lang.Integer value = (java.lang.Integer) e.getValue();
					if (i == value.intValue())
					{
						name = e.getKey().ToString();
						break;
					}
				}
			}
    
			return name;
		}

		public virtual int getValueForName(string str)
		{
			// An unknown name gives -1, so a name stored with -1 cannot be told apart from a
			// missing one; after setEnum("LEFT", 2), "LEFT" gives 2 and "RIGHT" gives -1.
			int value_Renamed = - 1;
    
			if (HasEnumValues())
			{
				java.lang.Integer i = (java.lang.Integer) getEnums().get(str);
				if (i != null)
				{
					value_Renamed = i.intValue();
				}
			}
    
			return value_Renamed;
		}

		public virtual java.lang.Class getType()
		{
			return EnumType;
		}

		private java.util.Map getEnums()
		{
			return EnumValues;
		}

		/// Default constructor.
		public TSMappingTableEntry()
		{
			EnumValues = new SerializableHashtable(7);
		}
		internal java.util.Map EnumValues;
		internal java.lang.Class EnumType;
	} // TSMappingTableEntry
} // com.soldetro.util.xml
