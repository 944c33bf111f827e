/*
 * Keeps a two-way index between long IDs and PrinoVanObject instances, so callers can find an
 * object by its ID or an ID by its object. put and both remove overloads update the two maps
 * together. The typed getters all go through get(long, Class), which returns null when nothing is
 * stored under the ID or the stored object is of another class.
 */
using com.soldetro.common;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using IDeserializationCallback = System.Runtime.Serialization.IDeserializationCallback;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;
using System;

namespace com.soldetro.graph
{
	[SourceFile(null)]
	public class PrinoVanObjectTable : java.lang.Object
	{
		/// <summary>
		/// Object-to-ID half of the index; its values are the same boxed Long keys used in
		/// idToObject.
		/// </summary>
		private Map objectToId;

		private Map idToObject;

		public virtual void put(long l, PrinoVanObject tsgo)
		{
			// Negative IDs and null objects are ignored without error, which is why getID can use
			// -1 to mean "not found".
			if (l < 0L || tsgo == null)
			{
				return;
			}
			// Putting an ID or an object that is already stored overwrites only the matching entry
			// in each map; an old partner entry in the other map stays where it was.
			idToObject.put(new Long(l), tsgo);
			objectToId.put(tsgo, new Long(l));
		}

		public PrinoVanObjectTable(int i)
		{
			objectToId = new SerializableHashtable(i);
			idToObject = new SerializableHashtable(i);
		}

		public virtual PrinoVanObject get(long l, Class c)
		{
			if (c == null)
			{
				return null;
			}
			object obj = idToObject.get(new Long(l));
			// isInstance is false for null, so an unknown ID also ends in null here.
			if (c.isInstance(obj))
			{
				return (PrinoVanObject)obj;
			}
			return null;
		}

		public PrinoVanObjectTable() : this(256)
		{
		}

		public virtual bool contains(long l)
		{
			return idToObject.containsKey(new Long(l));
		}

		public virtual bool contains(PrinoVanObject tsgo)
		{
			return objectToId.containsKey(tsgo);
		}

		public virtual void remove(PrinoVanObject tsgo)
		{
			if (tsgo == null)
			{
				return;
			}
			// The stored ID is looked up first so the matching idToObject entry goes too and the
			// two maps stay in step.
			object obj = objectToId.get(tsgo);
			if (obj != null)
			{
				idToObject.remove(obj);
			}
			objectToId.remove(tsgo);
		}

		public virtual void remove(long l)
		{
			if (l < 0L)
			{
				return;
			}
			Long key = new Long(l);
			object obj = idToObject.get(key);
			if (obj != null)
			{
				objectToId.remove(obj);
			}
			idToObject.remove(key);
		}

		public virtual long getID(PrinoVanObject tsgo)
		{
			object obj = objectToId.get(tsgo);
			if (obj is Long)
			{
				return ((Long)obj).longValue();
			}
			// -1 marks an object with no ID; put never stores a negative ID, so -1 cannot clash
			// with a real one.
			return -1L;
		}

		public virtual PrinoVanObject get(long l)
		{
			object obj = idToObject.get(new Long(l));
			if (obj is PrinoVanObject)
			{
				return (PrinoVanObject)obj;
			}
			return null;
		}

		public virtual PrinoVanManager getGraphManager(long l)
		{
			return (PrinoVanManager)get(l, ClassLiteral<PrinoVanManager>.Value);
		}

		public virtual PrinoVan getGraph(long l)
		{
			return (PrinoVan)get(l, ClassLiteral<PrinoVan>.Value);
		}

		public virtual TSNode getNode(long l)
		{
			return (TSNode)get(l, ClassLiteral<TSNode>.Value);
		}

		public virtual TSEdge getEdge(long l)
		{
			return (TSEdge)get(l, ClassLiteral<TSEdge>.Value);
		}
	}
}
