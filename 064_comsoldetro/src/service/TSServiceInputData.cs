/*
 * Holds the option values for one service run in a two-level map, where each context object keys
 * an inner map from option name to value. setOption creates a context's inner map on first use,
 * and the typed getters read values back, falling back to false, 0 or 0.0 when nothing is stored.
 * getAllValueList flattens every stored option into TSItemWrapper items, and copyAllOptions
 * replays those items into another instance. clone rebuilds both map levels so the copy can be
 * changed without touching the original. .NET serialization is handed to the IKVM serialization
 * helpers.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.service.xml;
using com.soldetro.util.xml;
using org.w3c.dom;
using System.Collections.Generic;

namespace com.soldetro.service
{
	/// <summary>
	/// The <c>TSServiceInputData</c> is used as the input of any service in the 
	/// service framework. 
	/// </summary>
	[Serializable]
	public class TSServiceInputData : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable, TSOptionDataAccess, TSOptionData
	{
		/// <summary>
		/// Outer map: each key is a context object and each value is a java.util.Map from option
		/// name to option value.
		/// </summary>
		private java.util.Map map;
		public TSServiceName serviceName;
		private const long serialVersionUID = 7356890274396850375L;

		[Obsolete]
		public TSServiceInputData()
		{
			this.map = new TSHashMap(32);
		}

		public TSServiceInputData(TSServiceName tssn)
		{
			this.map = new TSHashMap(32);
			setServiceName(tssn);
		}

		/// <summary>
		/// Builds one TSItemWrapper per option, carrying its context key, option name and value, by
		/// walking every inner map.
		/// </summary>
		virtual public java.util.List getAllValueList()
		{
			java.util.List arrayList = new com.soldetro.common.ObjectLinkedList();
			java.util.Iterator iter1 = this.map.entrySet().iterator();
			while (iter1.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) iter1.next();
				System.Object key = entry.getKey();
				java.util.Map map = (java.util.Map) entry.getValue();
				java.util.Iterator iter2 = map.entrySet().iterator();
				while (iter2.hasNext())
				{
					java.util.Map.Entry entryOption = (java.util.Map.Entry) iter2.next();
					System.String optionName = (System.String) entryOption.getKey();
					System.Object optionValue = entryOption.getValue();
					arrayList.add(new TSItemWrapper(key, optionName, optionValue));
				}
			}
			return arrayList;
		}
		
		public virtual TSServiceName getServiceName()
		{
			return serviceName;
		}

		virtual public System.Object getValue(System.Object obj, System.String str)
		{
			// Returns null both when the context has no inner map and when the context lacks the
			// named option.
			java.util.Map entryMap = (java.util.Map)map.get(obj);
			if (entryMap != null)
			{
				return entryMap.get(str);
			}
			return null;
		}

		virtual public void setOption(System.Object obj1, System.String str, System.Object obj2)
		{
			// The first option set for a context creates that context's inner map, with initial
			// capacity 8.
			java.util.Map localMap = (java.util.Map)map.get(obj1);
			if (localMap == null)
			{
				localMap = new TSHashMap(8);
				map.put(obj1, localMap);
			}
			localMap.put(str, obj2);
		}
		
		public virtual void  setServiceName(TSServiceName tssn)
		{
			serviceName = tssn;
		}

		/// <summary>
		/// Replaces the context's whole inner map with the caller's map object, so later setOption
		/// calls on this context write into that same map.
		/// </summary>
		virtual public void setOption(System.Object obj, java.util.Map m)
		{
			map.put(obj, m);
		}
		
		virtual public void setOption(System.Object obj, System.String str, bool b)
		{
			setOption(obj, str, (System.Object) TSSystem.valueOf(b));
		}
		
		virtual public void setOption(System.Object obj, System.String str, double d)
		{
			setOption(obj, str, (System.Object) new java.lang.Double(d));
		}
		
		virtual public void setOption(System.Object obj, System.String str, int i)
		{
			setOption(obj, str, (System.Object) new java.lang.Integer(i));
		}
		
		virtual public void  remove(System.Object obj, System.String str)
		{
			java.util.Map localmap = (java.util.Map)map.get(obj);
			if (localmap != null)
			{
				localmap.remove(str);
			}
		}

		virtual public void  remove(System.Object obj)
		{
			map.remove(obj);
		}

		virtual public java.util.Map getValues(System.Object obj)
		{
			return (java.util.Map)map.get(obj);
		}
		
		/// <summary>
		/// Merges rather than replaces: options already held here that the source lacks are kept,
		/// and options with the same context and name are overwritten. The service name is also
		/// taken from the source.
		/// </summary>
		virtual public void  copyAllOptions(TSServiceInputData tssid)
		{
			setServiceName(tssid.getServiceName());
			java.util.Iterator iter = tssid.getAllValueList().iterator();
			while (iter.hasNext())
			{
				TSItemWrapper item = (TSItemWrapper) iter.next();
				setOption(item.getContext(), item.getName(), item.getValue());
			}
		}

		virtual public bool getValueAsBoolean(System.Object obj, System.String str)
		{
			java.lang.Boolean val = (java.lang.Boolean)getValue(obj, str);
			// A missing option reads as false.
			return val != null && val.booleanValue();
		}
		
		virtual public int getValueAsInteger(System.Object obj, System.String str)
		{
			java.lang.Integer val = (java.lang.Integer) getValue(obj, str);
			return val != null ? val.intValue() : 0;
		}
		
		/// <summary>
		/// Integer values are widened, so a stored Integer 3 gives 3.0. A missing value, or a value
		/// of any other type, gives 0.0.
		/// </summary>
		virtual public double getValueAsDouble(System.Object obj, System.String str)
		{
			System.Object val = getValue(obj, str);
			if (val is java.lang.Double)
			{
				return ((java.lang.Double) val).doubleValue();
			}
			else if (val is java.lang.Integer)
			{
				java.lang.Integer ival = (java.lang.Integer) val;
				return ival.intValue();
			}
			return 0.0;
		}
		
		virtual public System.String getValueAsString(System.Object obj, System.String str)
		{
			return (string)getValue(obj, str);
		}

		virtual public object getInternalServiceName()
		{
			return getServiceName();
		}

		virtual public void  setInternalServiceName(object obj)
		{
			setServiceName((TSServiceName) obj);
		}

		protected internal virtual java.util.Map getMap()
		{
			return map;
		}

		protected internal virtual void tsFinalize()
		{
			com.soldetro.common.CollectionUtil.ClearMap(map);
		}

		protected internal override void finalize()
		{
			base.finalize();
		}

		public new virtual object clone()
		{
			TSServiceInputData copy = (TSServiceInputData) base.clone();
			// base.clone copies the field reference, so the copy gets a fresh outer map here. Each
			// inner map is rebuilt with putAll, so both instances hold the same value objects. A
			// null inner map stays null in the copy.
			copy.map = new TSHashMap(32);
			java.util.Iterator iter = this.map.entrySet().iterator();
			while (iter.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) iter.next();
				java.util.Map source = (java.util.Map) entry.getValue();
				java.util.Map inner = null;
				if (source != null)
				{
					inner = new TSHashMap(8);
					inner.putAll(source);
				}
				copy.map.put(entry.getKey(), inner);
			}
			return copy;
		}

		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the object's fields through IKVM's Java-style serialization, and the
			// protected constructor below reads them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected TSServiceInputData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
