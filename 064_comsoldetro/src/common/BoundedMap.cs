/*
 * Wraps a Map that the subclass builds through CreateMap and forwards the Map operations to it,
 * while keeping a remembered capacity, a largest-size figure and a per-instance sequence number.
 * All constructors except the deserializing one lead into the (capacity, loadFactor) constructor.
 * That constructor draws the next number from one static counter shared by all instances, then
 * asks the subclass for the backing map, so CreateMap runs before the subclass constructor's own
 * body. Copy construction sizes itself from the source map and then copies the source's entries.
 * .NET serialization goes through the Java serialization helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.io.Serializable",
		"java.lang.Cloneable",
		"java.util.Map"
	})]
	[SourceFile(null)]
	[System.Serializable]
	public abstract class BoundedMap : Object, Map, Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable
	{
		protected internal static bool DebugEnabled = TSSystem.isDebugLevelOn(3);

		// Remembered size hint, set at construction and raised in clear to the size held just
		// before clearing.
		private int capacity;

		// Largest size seen, updated only in putAll.
		private int maxSize;

		private long sequenceId;

		private static SequenceCounter SequenceSource = new SequenceCounter(null);

		private Map map;

		private const long SerialVersionUID = 1L;

		protected internal const int DefaultCapacity = 16;

		protected internal const int MaximumCapacity = 1073741824;

		protected internal const float DefaultLoadFactor = 0.75f;

		protected internal BoundedMap(int capacity) : this(capacity, 0.75f)
		{
		}

		protected internal BoundedMap(int capacity, float loadFactor)
		{
			sequenceId = SequenceSource.Next();
			map = CreateMap(capacity, loadFactor);
			this.capacity = capacity;
		}

		// Adds the truncated product i*(1-f) to i; for example, i=16 and f=0.75 give 16*0.25=4, so
		// the result is 20.
		public static int ComputeThreshold(int i, float f)
		{
			return ByteCodeHelper.f2i(i * (1f - f)) + i;
		}

		protected internal abstract Map CreateMap(int i, float f);

		// Uses the source map's current size first; an empty BoundedMap falls back to its
		// remembered capacity, and any other empty map or a null map gives 0.
		private static int GetCapacityFor(Map l)
		{
			if (l != null)
			{
				int num = l.size();
				if (num > 0)
				{
					return num;
				}
				if (l is BoundedMap boundedMap)
				{
					return boundedMap.capacity;
				}
			}
			return 0;
		}

		public virtual Set keySet()
		{
			return map.keySet();
		}

		public virtual void putAll(Map other)
		{
			map.putAll(other);
			maxSize = Math.max(size(), maxSize);
		}

		public virtual int size()
		{
			return map.size();
		}

		protected internal BoundedMap() : this(16, 0.75f)
		{
		}

		protected internal BoundedMap(Map other) : this(GetCapacityFor(other))
		{
			putAll(other);
		}

		public virtual void clear()
		{
			// Records the size before clearing, so a map that started at 16 and held 40 entries
			// keeps capacity 40 for later copies made through GetCapacityFor.
			capacity = Math.max(capacity, size());
			map.clear();
		}

		public virtual bool containsKey(object obj)
		{
			return map.containsKey(obj);
		}

		public virtual bool containsValue(object obj)
		{
			return map.containsValue(obj);
		}

		public virtual Set entrySet()
		{
			return map.entrySet();
		}

		public override bool equals(object obj)
		{
			// Returns true at once for the same instance; otherwise the wrapped map's equality
			// decides, so the contents are compared.
			if (obj == this)
			{
				return true;
			}
			return map.equals(obj);
		}

		public virtual object get(object obj)
		{
			return map.get(obj);
		}

		public override int hashCode()
		{
			return map.hashCode();
		}

		public virtual bool isEmpty()
		{
			return map.isEmpty();
		}

		public virtual object put(object obj1, object obj2)
		{
			return map.put(obj1, obj2);
		}

		public virtual object remove(object obj)
		{
			return map.remove(obj);
		}

		public virtual Collection values()
		{
			return map.values();
		}

		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void finalize()
		{
			base.finalize();
		}

		// Adapts the live key set to the older Enumeration style.
		public virtual Enumeration GetKeyEnumeration()
		{
			return new IteratorEnumeration(keySet());
		}

		public static void ClearMap(Map other)
		{
			CollectionUtil.ClearMap(other);
		}

		static BoundedMap()
		{
		}

		private long GetSequenceId()
		{
			return sequenceId;
		}

		[HideFromJava]
		public static implicit operator Cloneable(BoundedMap boundedMap)
		{
			Cloneable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = boundedMap;
			return result;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(BoundedMap boundedMap)
		{
			java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = boundedMap;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the fields through the Java serialization helper, and the protected
			// constructor below reads them back the same way.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected BoundedMap(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		[SourceFile(null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Synchronized)]
		[EnclosingMethod("com.soldetro.common.BoundedMap", null, null)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		internal class AccessTag : Object
		{
			internal AccessTag()
			{
				throw null;
			}
		}

		[SourceFile(null)]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class SequenceCounter : Object
		{
			private long nextValue;

			[Modifiers(Modifiers.Synthetic)]
			internal SequenceCounter(AccessTag tag) : this()
			{
			}

			/// <summary>
			/// Returns the current value and then advances it, so the first instance gets 1 and the
			/// next gets 2.
			/// </summary>
			internal virtual long Next()
			{
				long num = nextValue;
				nextValue = num + 1L;
				return num;
			}

			private SequenceCounter()
			{
				nextValue = 1L;
			}
		}
	}
}
