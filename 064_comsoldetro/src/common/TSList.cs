/*
 * A random-access list that chooses its backing storage by capacity: CreateList returns an
 * ArrayList below 16384 and a Vector at or above it, and the rest of the class works on that
 * storage through the base class's Items. clone copies the storage into a new TSList, and
 * AsArrayList hands out the storage itself when it is an ArrayList.
 */
using System;
using global::java.util;
using global::java.lang.reflect;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.Serialization;
using global::com.soldetro.util;
using global::IKVM.Attributes;

namespace com.soldetro.common
{
	[Serializable]
	[Implements(new string[] { "java.util.RandomAccess" })]
	public class TSList : RandomAccessListBase, RandomAccess
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void MarkListType()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSList(int i) : base(i)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSList(java.util.Collection c) : base(c)
		{
		}

		// Capacity 10 is under the Vector threshold, so a default list is backed by an ArrayList.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSList() : this(10)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override List CreateList(int i)
		{
			if (i < 0)
			{
				string text = "initialCapacity can't be negitive";
				throw new java.lang.IllegalArgumentException(text);
			}
			// From 16384 up the storage is a Vector whose growth increment is half the capacity
			// but at least 10, so 20000 gives an increment of 10000.
			if (i >= 16384)
			{
				return new Vector(i, java.lang.Math.max(10, i / 2));
			}
			return new ArrayList(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			// ArrayList and Vector storage is copied directly; any other storage falls through to the
			// reflective clone below.
			if (this.Items is ArrayList)
			{
				// The storage clone is a shallow copy, so the new list shares its element objects
				// with this one.
				return new TSList((java.util.Collection)((ArrayList)this.Items).clone());
			}
			if (this.Items is Vector)
			{
				return new TSList((java.util.Collection)((Vector)this.Items).clone());
			}
			// Reached only for other storage types; any reflection failure is printed and the
			// method returns null.
			try
			{
				Method method = base.getClass().getMethod("clone", null);
				if (method != null)
				{
					return method.invoke(this, null);
				}
			}
			catch (java.lang.SecurityException ex)
			{
				TSSystem.printException(ex);
			}
			catch (java.lang.NoSuchMethodException ex2)
			{
				TSSystem.printException(ex2);
			}
			catch (java.lang.IllegalArgumentException ex3)
			{
				TSSystem.printException(ex3);
			}
			catch (java.lang.IllegalAccessException ex4)
			{
				TSSystem.printException(ex4);
			}
			catch (InvocationTargetException ex5)
			{
				TSSystem.printException(ex5);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList AsArrayList()
		{
			// ArrayList storage is returned live, so changes through it change this list; Vector
			// storage gives a detached copy instead.
			if (this.Items is ArrayList)
			{
				return (ArrayList)this.Items;
			}
			return new ArrayList(this);
		}

		[HideFromJava]
		static TSList()
		{
			RandomAccessListBase.InitializeTypes();
		}

		[HideFromJava]
		protected TSList(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
