/*
 * Java-style Vector subclass that adds bulk appends reserving capacity once, whole-array
 * assignment and a read-only view. The one-argument addAll override is the path bulk appends take,
 * including from the collection constructor. The explicit interface members each forward to the
 * inherited method of the same name. The two implicit operators let a TSVector be passed where
 * IKVM's Serializable and Cloneable forms are expected.
 */
namespace com.soldetro.util
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	using System.Collections;
	
	/// <summary> This class extends the <code>Vector</code> class with additional
	/// utility methods.
	/// </summary>
	[System.Serializable]
	[Implements(new System.String[]{"com.soldetro.common.IIndexedCollection", "com.soldetro.util.TSVectorInterface"})]
	[SourceFile(null)]
	public class TSVector:java.util.Vector, com.soldetro.common.IObjectList, java.util.List, java.util.Collection, com.soldetro.common.ICapacityList, com.soldetro.common.IIndexedCollection, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, java.lang.Iterable, java.util.RandomAccess, System.Collections.IEnumerable, TSVectorInterface
	{
		// Java serialization version id; changing it makes previously serialized instances fail to
		// deserialize.
		private const long serialVersionUID = 1L;
		
		public const int defaultInitialSize = 10;
		
		public const int defaultInitialCapacityIncrement = 10;
		
		/// <summary> Default constructor - same as calling {@link #TSVector(int)} with
		/// the argument 10.
		/// </summary>
		/// <seealso cref="java.util.Vector#Vector()">
		/// </seealso>
		/// <seealso cref="TSVector#TSVector(int)">
		/// </seealso>
		/// <seealso cref="TSVector#TSVector(int, int)">
		/// </seealso>
		/// <seealso cref="TSVector#TSVector(java.util.Collection)">
		/// </seealso>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector():base()
		{
		}
		
		/// <summary> Constructs an empty vector with an initial storage capacity.</summary>
		/// <param name="i">the initial capacity.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector(int i):base(i)
		{
		}
		
		/// <summary> Constructor: creates a vector from the elements of a given collection,
		/// in the order that they are returned by the collections
		/// Iterator.
		/// </summary>
		/// <param name="c">the collection.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector(java.util.Collection c):this((c == null)?0:c.size())
		{
			// A null collection yields an empty vector: the chained capacity is 0, and addAll
			// returns false without adding anything. Otherwise the capacity equals c.size(), so
			// the appends need no regrowth.
			addAll(c);
		}
		
		// Synchronized, so the whole append runs under the instance lock and does not interleave
		// element by element with other synchronized calls on this vector.
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public override bool addAll(java.util.Collection c)
		{
			// ArrayList and Vector inputs, including other TSVector instances, are appended by
			// Vector's own addAll; only other collection types take the path below.
			if ((System.Object) c is java.util.ArrayList || (System.Object) c is java.util.Vector)
				return base.addAll(c);
			
			if (c != null)
			{
				int n = c.size();
				
				// An empty collection leaves the vector unchanged and returns false, as
				// Collection.addAll requires when nothing changes.
				if (n > 0)
				{
					// Reserve room once before the loop. For example, 4 existing elements plus n =
					// 20 reserves 24 slots, so the individual add calls never trigger regrowth.
					ensureCapacity(size() + n);
					
					// Random-access lists are read by index with n as the bound; every other
					// collection is walked with its iterator.
					if ((System.Object) c is java.util.RandomAccess && (System.Object) c is java.util.List)
					{
						java.util.List list = (java.util.List) c;
						
						int i = 0;
						
						while (i < n)
						{
							// Each element goes through add, so any override of add in a subclass
							// sees every element.
							add(list.get(i));
							i++;
						}
					}
					else
					{
						java.util.Iterator iterator = c.iterator();
						
						while (iterator.hasNext())
						{
							add(iterator.next());
						}
					}
					
					// Reached only when n > 0; the result does not depend on what the add calls
					// return.
					return true;
				}
			}
			
			return false;
		}
		/// <summary> Constructs an empty vector with an initial storage capacity and
		/// increment size.
		/// </summary>
		/// <param name="initialCapacity">the initial capacity.
		/// </param>
		/// <param name="capacityIncrement">the capacity increment size.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSVector(int initialCapacity, int capacityIncrement):base(initialCapacity, capacityIncrement)
		{
		}
		
		/// <summary> Appends the specified elements to the end of this Vector, in the order
		/// that they appear	in the array. Nothing is added if the array is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddArray(System.Object[] objarr)
		{
			if (objarr != null)
			{
				// Capacity is reserved once. A size of 3 and a 5-element array reserve 8 slots
				// before the loop appends the elements in array order.
				ensureCapacity(objarr.Length + size());
				
				for (int i = 0; i < objarr.Length; i++)
				{
					add(objarr[i]);
				}
			}
		}
		
		/// <summary> Returns a list that is not modifiable. Attempts to modify an
		/// unmodifiable list causes an UnsupportedOperationException.
		/// </summary>
		/// <returns> A list containing the elements of the original list, but makes the
		/// list unmodifiable.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List unmodifiableList()
		{
			// The returned view is backed by this vector, so later changes here show through it,
			// while write calls on the view throw UnsupportedOperationException.
			return java.util.Collections.unmodifiableList(this);
		}
		
		/// <summary> Initializes the vector from an array.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  assignFromArray(System.Object[] objarr)
		{
			// A null array is not checked and fails at objarr.Length. Size 5 with a 3-element
			// array clears first, then setSize(3) creates three null slots. Size 2 with a
			// 4-element array keeps its elements, and setSize(4) pads two nulls. Either way the
			// loop overwrites every slot.
			if (size() > objarr.Length)
			{
				clear();
			}
			setSize(objarr.Length);
			
			for (int i = 0; i < objarr.Length; i++)
			{
				set(i, objarr[i]);
			}
		}
		
		// Wraps this vector in IKVM's struct form of the Java Serializable interface so C# code
		// can pass it where that type is expected.
		[IKVM.Attributes.HideFromJava]
		public static implicit operator java.io.Serializable(TSVector t)
		{
			java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = t;
			return result;
		}
		// Same wrapping for the Java Cloneable interface.
		[IKVM.Attributes.HideFromJava]
		public static implicit operator java.lang.Cloneable(TSVector t)
		{
			java.lang.Cloneable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = t;
			return result;
		}
		
		#region IEnumerable Members
		
		// Lets C# foreach walk the vector through IKVM's enumerator over the Java iterator.
		[IKVM.Attributes.HideFromJava]
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}
		
		#endregion
		
		#region TSVectorInterface Members
		
		[IKVM.Attributes.HideFromJava]
		void com.soldetro.common.ICapacityList.ensureCapacity(int c)
		{
			ensureCapacity(c);
		}
		
		// Vector.clone copies the element array but not the elements, so the copy shares element
		// objects with this vector.
		[IKVM.Attributes.HideFromJava]
		object com.soldetro.common.IObjectList.clone()
		{
			return clone();
		}

		// The List and Collection members below are explicit, so they are reached only through an
		// interface-typed reference, and each forwards to the matching Vector method.
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.add(object c)
		{
			return add(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.List.size()
		{
			return size();
		}
		
		[IKVM.Attributes.HideFromJava]
		object java.util.List.get(int i)
		{
			return get(i);
		}

		[IKVM.Attributes.HideFromJava]
		java.util.Iterator java.util.List.iterator()
		{
			return iterator();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.isEmpty()
		{
			return isEmpty();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.contains(object c)
		{
			return contains(c);
		}

		[IKVM.Attributes.HideFromJava]
		object[] java.util.List.toArray()
		{
			return toArray();
		}
		
		[IKVM.Attributes.HideFromJava]
		object[] java.util.List.toArray(System.Object[] c)
		{
			return toArray(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.remove(object c)
		{
			return remove(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.containsAll(java.util.Collection c)
		{
			return containsAll(c);
		}
		
		// The index form goes to Vector's own addAll(int, Collection); the capacity-reserving
		// override above handles only appending at the end.
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.addAll(int c, java.util.Collection c1)
		{
			return addAll(c, c1);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.removeAll(java.util.Collection c)
		{
			return removeAll(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.retainAll(java.util.Collection c)
		{
			return retainAll(c);
		}

		[IKVM.Attributes.HideFromJava]
		void java.util.List.clear()
		{
			clear();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.List.equals(System.Object o)
		{
			return equals(o);
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.List.hashCode()
		{
			return hashCode();
		}
		
		[IKVM.Attributes.HideFromJava]
		object java.util.List.set(int c, object c1)
		{
			return set(c, c1);
		}

		[IKVM.Attributes.HideFromJava]
		void java.util.List.add(int c, object c1)
		{
			add(c, c1);
		}

		// Removes by position and returns the removed element, unlike remove(object) above, which
		// removes the first equal element and returns whether one was found.
		[IKVM.Attributes.HideFromJava]
		object java.util.List.remove(int c)
		{
			return remove(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.List.indexOf(object c)
		{
			return indexOf(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.List.lastIndexOf(object c)
		{
			return lastIndexOf(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		java.util.ListIterator java.util.List.listIterator()
		{
			return listIterator();
		}
		
		[IKVM.Attributes.HideFromJava]
		java.util.ListIterator java.util.List.listIterator(int c)
		{
			return listIterator(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		java.util.List java.util.List.subList(int c, int c1)
		{
			return subList(c, c1);
		}
		
		[IKVM.Attributes.HideFromJava]
		java.util.Iterator java.util.Collection.iterator()
		{
			return iterator();
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.Collection.size()
		{
			return size();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.isEmpty()
		{
			return isEmpty();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.contains(object c)
		{
			return contains(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		object[] java.util.Collection.toArray()
		{
			return toArray();
		}
		
		[IKVM.Attributes.HideFromJava]
		object[] java.util.Collection.toArray(System.Object[] c)
		{
			return toArray(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.add(object c)
		{
			return add(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.remove(object c)
		{
			return remove(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.containsAll(java.util.Collection c)
		{
			return containsAll(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.removeAll(java.util.Collection c)
		{
			return removeAll(c);
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.retainAll(java.util.Collection c)
		{
			return retainAll(c);
		}

		[IKVM.Attributes.HideFromJava]
		void java.util.Collection.clear()
		{
			clear();
		}
		
		[IKVM.Attributes.HideFromJava]
		bool java.util.Collection.equals(object o)
		{
			return equals(o);
		}
		
		[IKVM.Attributes.HideFromJava]
		int java.util.Collection.hashCode()
		{
			return hashCode();
		}

		[IKVM.Attributes.HideFromJava]
		java.util.Iterator java.lang.Iterable.iterator()
		{
			return iterator();
		}
		
		#endregion
		
		#region TSVectorInterface Members
		
		// Vector-style members exposed through TSVectorInterface. Each forwards without extra
		// checks, so the base class's bounds and empty-vector exceptions apply unchanged.
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.removeAllElements()
		{
            removeAllElements();
		}

		[IKVM.Attributes.HideFromJava]
		bool TSVectorInterface.removeElement(object obj)
		{
			return this.removeElement(obj);
		}
		
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.removeElementAt(int index)
		{
			removeElementAt(index);
		}
		
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.setElementAt(object obj, int index)
		{
			setElementAt(obj, index);
		}
		
		// setSize pads with null slots when growing and discards elements past the new size when
		// shrinking.
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.setSize(int sz)
		{
			setSize(sz);
		}
		
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.trimToSize()
		{
            trimToSize();
		}
		
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.addElement(object obj)
		{
            addElement(obj);
		}
		
		[IKVM.Attributes.HideFromJava]
		int TSVectorInterface.capacity()
		{
			return capacity();
		}
		
		// The target array must hold at least size() elements, or the copy fails with an index
		// exception.
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.copyInto(object[] aobj)
		{
			copyInto(aobj);
		}
		
		[IKVM.Attributes.HideFromJava]
		object TSVectorInterface.elementAt(int index)
		{
			return elementAt(index);
		}
		
		[IKVM.Attributes.HideFromJava]
		java.util.Enumeration TSVectorInterface.elements()
		{
			return elements();
		}
		
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.ensureCapacity(int i)
		{
			ensureCapacity(i);
		}
		
		// Throws NoSuchElementException on an empty vector; lastElement below behaves the same.
		[IKVM.Attributes.HideFromJava]
		object TSVectorInterface.firstElement()
		{
            return firstElement();
		}

		// Searches forward starting at index; lastIndexOf below searches backward from its index.
		[IKVM.Attributes.HideFromJava]
		int TSVectorInterface.indexOf(object obj, int index)
		{
            return indexOf(obj, index);
		}
		
		// Argument order is element then index, the reverse of List.add(int, object).
		[IKVM.Attributes.HideFromJava]
		void TSVectorInterface.insertElementAt(object obj, int index)
		{
			this.insertElementAt(obj, index);
		}
		
		[IKVM.Attributes.HideFromJava]
		object TSVectorInterface.lastElement()
		{
			return lastElement();
		}

		[IKVM.Attributes.HideFromJava]
		int TSVectorInterface.lastIndexOf(object obj, int index)
		{
            return lastIndexOf(obj, index);
        }
		
		#endregion
		// .NET serialization constructor; it only hands the serialization data to the base.
		[IKVM.Attributes.HideFromJava]
		protected TSVector(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
