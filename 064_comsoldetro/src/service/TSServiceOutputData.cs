/*
 * Stores service results as values keyed by a target object and a name, with typed setters that
 * box doubles, ints and booleans, and typed getters that return a default when the stored value
 * has a different type. ValueKey pairs the target with the name; setValue stores a new key for
 * each entry, while getValue reuses one shared key under a lock, filling it in for each lookup.
 * getAllValueList turns every entry into a TSItemWrapper. toString shows the service name when one
 * is set.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.util;
using com.soldetro.util.option;
namespace com.soldetro.service
{
	
	/// <exclude/>
	[IKVM.Attributes.SourceFileAttribute((string) null)]
	[Serializable]
	public class TSServiceOutputData : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		public virtual void  setServiceName(TSServiceName tssn)
		{
			{
				serviceName = tssn;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSServiceOutputData(int capacity)
		{
			// The shared lookup key starts with null fields; getValue overwrites both before each
			// lookup, and it is never stored in the table.
			lookupKey = new TSServiceOutputData.ValueKey((object) null, (string) null);
			// capacity sizes the table to begin with; the no-argument constructor passes 32.
			outputValueTable = new TSHashMap(capacity);
			{
				System.GC.KeepAlive((TSServiceOutputData) this);
			}
		}
		
		public virtual TSServiceName getServiceName()
		{
			{
				return serviceName;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object getValue(object obj, string str)
		{
			{
				// The lock guards the shared key: without it, two concurrent calls could overwrite
				// each other's target or name between the two setters and the get.
				lock (lookupKey)
				{
					lookupKey.SetTarget(obj);
					lookupKey.SetName(str);
					return outputValueTable.get(lookupKey);
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setValue(object obj1, string str, object obj2)
		{
			{
				// A new key is made for each put because a key stored in a hash map must not
				// change afterwards; a second put with an equal target and name replaces the
				// earlier value.
				outputValueTable.put(new TSServiceOutputData.ValueKey(obj1, str), obj2);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSServiceOutputData():this(32)
		{
			{
				System.GC.KeepAlive((TSServiceOutputData) this);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool getValueAsBoolean(object obj, string str)
		{
			{
				object v = getValue(obj, str);
				// A missing entry or a value that is not a Boolean both give false.
				return v is java.lang.Boolean && ((java.lang.Boolean) v).booleanValue();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getValueAsInteger(object obj, string str)
		{
			{
				object v = getValue(obj, str);
				// Only an Integer counts: a missing entry or a value of another type gives 0.
				// Example: after setValue(o, "n", 2.5), getValueAsInteger(o, "n") is 0.
				if (v is java.lang.Integer)
				{
					return ((java.lang.Integer) v).intValue();
				}
				return 0;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getValueAsDouble(object obj, string str)
		{
			{
				object v = getValue(obj, str);
				// Only a Double counts, so an int stored with setValue reads back here as 0.
				if (v is java.lang.Double)
				{
					return ((java.lang.Double) v).doubleValue();
				}
				return 0;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual java.util.List getAllValueList()
		{
			{
				TSArrayList.InitializeStatics();
				// Sized to the entry count; the list order follows the map's iteration order.
				TSArrayList list = new TSArrayList(outputValueTable.size());
				java.util.Iterator i = outputValueTable.entrySet().iterator();
				
				while (i.hasNext())
				{
					java.util.Map.Entry e = (java.util.Map.Entry) i.next();
					TSServiceOutputData.ValueKey key = (TSServiceOutputData.ValueKey) e.getKey();
					// The static accessors read the key's private fields for each wrapper.
					list.add(new TSItemWrapper(TSServiceOutputData.ValueKey.GetTarget(key), TSServiceOutputData.ValueKey.GetName(key), e.getValue()));
				}
				return list;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setValue(object obj, string str, double d)
		{
			{
				setValue(obj, str, new java.lang.Double(d));
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setValue(object obj, string str, int i)
		{
			{
				setValue(obj, str, new java.lang.Integer(i));
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setValue(object obj, string str, bool b)
		{
			{
				// TSSystem.valueOf boxes the bool, so getValueAsBoolean can read it back.
				setValue(obj, str, TSSystem.valueOf(b));
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  reset()
		{
			{
				// A null table is rebuilt with capacity 64; a non-empty one is cleared in place
				// and an empty one is left alone.
				if (outputValueTable == null)
				{
					outputValueTable = new TSHashMap(64);
				}
				else if (!outputValueTable.isEmpty())
				{
					outputValueTable.clear();
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string toString()
		{
			{
				// Falls back to the base toString when no service name has been set.
				TSServiceName serviceName = this.getServiceName();
				if (serviceName != null)
				{
					return serviceName.toString();
				}
				return base.toString();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[]{"java.lang.Throwable"})]
		protected internal virtual void  tsFinalize()
		{
			{
				// Empties the value table through CollectionUtil.ClearMap.
				com.soldetro.common.CollectionUtil.ClearMap(outputValueTable);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[]{"java.lang.Throwable"})]
		protected internal override void  finalize()
		{
			{
				base.finalize();
			}
		}
		
		[System.Security.SecurityCritical]
		[IKVM.Attributes.HideFromJavaAttribute]
		protected virtual void  GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[IKVM.Attributes.HideFromJavaAttribute]
		protected TSServiceOutputData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		
		/// <summary>
		/// Set through setServiceName; TSSerializer.outputDataFromString sets it before reading
		/// data in.
		/// </summary>
		internal TSServiceName serviceName;
		
		/// <summary>
		/// The one mutable key that all getValue calls share; they use it only while holding its
		/// lock.
		/// </summary>
		internal TSServiceOutputData.ValueKey lookupKey;
		
		/// <summary>
		/// Maps ValueKey to a value, which may be boxed.
		/// </summary>
		private java.util.Map outputValueTable;
		
		private const long serialVersionUID = - 3075644546441841891L;

		/// <summary>
		/// Pairs a target object with a name for use as a hash-map key; equality and hash come from
		/// both fields.
		/// </summary>
		[IKVM.Attributes.InnerClassAttribute((string) null, IKVM.Attributes.Modifiers.Protected | IKVM.Attributes.Modifiers.Static)]
		[IKVM.Attributes.SourceFileAttribute((string) null)]
		[Serializable]
		public class ValueKey : java.lang.Object, java.io.Serializable.__Interface, ISerializable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal ValueKey(object target, string name)
			{
				{
					this.target = target;
					this.name = name;
				}
			}
			
			/// <summary>
			/// Static accessor used by getAllValueList to read the private target field.
			/// </summary>
			internal static object GetTarget(TSServiceOutputData.ValueKey key)
			{
				return key.target;
			}
			
			public virtual void  SetTarget(object obj)
			{
				{
					target = obj;
				}
			}
			
			public virtual void  SetName(string str)
			{
				{
					name = str;
				}
			}
			
			internal static string GetName(TSServiceOutputData.ValueKey key)
			{
				{
					return key.name;
				}
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override int hashCode()
			{
				{
					// A null target adds nothing, so the hash is the name's hash alone; otherwise
					// the two hashes are combined with XOR.
					if (target == null)
						return java.lang.String.instancehelper_hashCode(name);
					return java.lang.Object.instancehelper_hashCode(target) ^ java.lang.String.instancehelper_hashCode(name);
				}
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public sealed override bool equals(object obj)
			{
				{
					if (obj == this)
						return true;
					if (obj is TSServiceOutputData.ValueKey)
					{
						TSServiceOutputData.ValueKey key = (TSServiceOutputData.ValueKey) obj;
						// The target is compared through TSSystem.equals and the name by string
						// content; the method is sealed, so subclasses keep this equality.
						return TSSystem.equals(target, key.target) && java.lang.String.instancehelper_equals(name, key.name);
					}
					return false;
				}
			}
			
			[System.Security.SecurityCritical]
			[IKVM.Attributes.HideFromJavaAttribute]
			protected virtual void  GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}
			
			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				this.GetObjectData(info, context);
			}
			
			[IKVM.Attributes.HideFromJavaAttribute]
			protected ValueKey(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
			
			private object target;
			
			private string name;
			
			private const long serialVersionUID = - 6885405880479743106L;
		}
	}
}
