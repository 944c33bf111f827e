/*
 * A Vector-style list whose storage is a VectorStorage, a java.util.Vector subclass that keeps a
 * reference to the TSVector2 owning it. Constructors assign Items through the virtual
 * CreateStorage, and the CreateList override also goes through it with an increment of 10, so
 * negative capacities are rejected on both routes. The legacy Vector methods cast Items to
 * TSVectorInterface and forward to it, while clone copies the storage into a fresh TSVector2
 * through the collection constructor.
 */
using System;
using global::java.util;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.Serialization;
using global::com.soldetro.util;
using global::IKVM.Attributes;

namespace com.soldetro.common
{
	[Serializable]
	[Implements(new string[] { "com.soldetro.common.IIndexedCollection", "com.soldetro.util.TSVectorInterface" })]
	public partial class TSVector2 : RandomAccessListBase, IObjectList, IIndexedCollection, TSVectorInterface
	{
		[Serializable]
		[InnerClass(null, Modifiers.Protected)]
		[Implements(new string[] { "com.soldetro.util.TSVectorInterface" })]
		public partial class VectorStorage : Vector, IObjectList, TSVectorInterface
		{
			// The vector that owns this storage.
			internal TSVector2 a;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public VectorStorage(TSVector2 owner, int initialCapacity, int capacityIncrement) : base(initialCapacity, capacityIncrement)
			{
				this.a = owner;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void AddArray(object[] objarr)
			{
				// A null array is ignored; otherwise capacity for at least the array's length is
				// reserved and its elements are appended in order after the current contents.
				if (objarr != null)
				{
					ensureCapacity(objarr.Length);
					for (int i = 0; i < objarr.Length; i++)
					{
						add(objarr[i]);
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual List unmodifiableList()
			{
				return Collections.unmodifiableList(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void assignFromArray(object[] objarr)
			{
				// When the vector is longer than the array it is cleared first, then existing
				// slots are overwritten and the rest appended. Size 3 with a 5-element array sets
				// indexes 0 to 2 and adds 3 and 4; size 5 with a 2-element array clears and adds
				// both, leaving size 2.
				if (size() > objarr.Length)
				{
					clear();
				}
				ensureCapacity(objarr.Length);
				for (int i = 0; i < objarr.Length; i++)
				{
					if (i < size())
					{
						set(i, objarr[i]);
					}
					else
					{
						add(objarr[i]);
					}
				}
			}

			[HideFromJava]
			protected VectorStorage(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void MarkVectorType()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector2(int initialCapacity, int capacityIncrement)
		{
			// Items is assigned here rather than through a base constructor taking a capacity, so
			// the virtual CreateStorage picks the storage, and a subclass override of it runs
			// before the subclass's own constructor body.
			this.Items = CreateStorage(initialCapacity, capacityIncrement);
		}

		// A null collection gives capacity 0 and increment 10; otherwise capacity equals the size
		// and the increment is half of it, at least 10, so 40 elements give 40 and 20.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector2(java.util.Collection c) : this((c == null) ? 0 : c.size(), (c == null) ? 10 : java.lang.Math.max(c.size() / 2, 10))
		{
			addAll(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSVectorInterface CreateStorage(int i1, int i2)
		{
			if (i1 < 0)
			{
				string text = "initialCapacity can't be negitive";
				throw new java.lang.IllegalArgumentException(text);
			}
			return new VectorStorage(this, i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector2() : this(10, 10)
		{
		}

		// The increment equals the initial capacity, so 50 gives an increment of 50, except that 0
		// uses 10.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector2(int initialCapacity) : this(initialCapacity, (initialCapacity != 0) ? initialCapacity : 10)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override List CreateList(int i)
		{
			return CreateStorage(i, 10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		public override object clone()
		{
			// The clone is passed to the collection constructor, whose new storage starts at the
			// element count with increment max(size/2, 10), so the copy does not keep this
			// vector's capacity or increment.
			return new TSVector2((java.util.Collection)((IObjectList)this.Items).clone());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllElements()
		{
			((TSVectorInterface)this.Items).removeAllElements();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool removeElement(object obj)
		{
			return ((TSVectorInterface)this.Items).removeElement(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeElementAt(int i)
		{
			((TSVectorInterface)this.Items).removeElementAt(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setElementAt(object obj, int i)
		{
			((TSVectorInterface)this.Items).setElementAt(obj, i);
		}

		// With Vector storage, growing pads the end with nulls and shrinking drops trailing
		// elements.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSize(int i)
		{
			((TSVectorInterface)this.Items).setSize(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void trimToSize()
		{
			((TSVectorInterface)this.Items).trimToSize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addElement(object obj)
		{
			((TSVectorInterface)this.Items).addElement(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int capacity()
		{
			return ((TSVectorInterface)this.Items).capacity();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void copyInto(object[] objarr)
		{
			((TSVectorInterface)this.Items).copyInto(objarr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object elementAt(int i)
		{
			return ((TSVectorInterface)this.Items).elementAt(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Enumeration elements()
		{
			return ((TSVectorInterface)this.Items).elements();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ensureCapacity(int i)
		{
			((TSVectorInterface)this.Items).ensureCapacity(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object firstElement()
		{
			return ((TSVectorInterface)this.Items).firstElement();
		}

		// With Vector storage the search starts at index i and moves forward; lastIndexOf below
		// searches backward from i.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int indexOf(object obj, int i)
		{
			return ((TSVectorInterface)this.Items).indexOf(obj, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertElementAt(object obj, int i)
		{
			((TSVectorInterface)this.Items).insertElementAt(obj, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object lastElement()
		{
			return ((TSVectorInterface)this.Items).lastElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int lastIndexOf(object obj, int i)
		{
			return ((TSVectorInterface)this.Items).lastIndexOf(obj, i);
		}

		[HideFromJava]
		static TSVector2()
		{
			RandomAccessListBase.InitializeTypes();
		}

		[HideFromJava]
		protected TSVector2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
