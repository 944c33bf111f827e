namespace com.soldetro.util
{
	
	[System.Serializable]
	public class TSArrayList:java.util.ArrayList, com.soldetro.common.IObjectList, com.soldetro.common.ICapacityList, com.soldetro.common.IIndexedCollection
	{
		/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
		public static void __n3f1040d18b54b1c2cd1e4b5e() { }

		/// <summary> Inner class. This is for testing only. Omits unnecessary optimizations.<br>
		/// 
		/// </summary>
		/// <seealso cref="TSArrayList.main">
		/// </seealso>
		internal class ArrayGetBenchmark:java.lang.Object, java.lang.Runnable
		{
			protected internal int ItemCount;
			/// <summary> Default constructor for the benchmark.</summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal ArrayGetBenchmark()
			{
				ItemCount = 10000;
			}
			/// <summary> Execute the test and output the results.</summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual void  run()
			{
				// The timing for each run also takes in filling the list, so list setup is part of
				// both d1 and d2.
				long t1 = java.lang.System.currentTimeMillis();
				// tc comes from the direct run; both runs make the same number of gets, so it also
				// stands for the interface run's count.
				long tc = MeasureDirectGets();
				long t2 = java.lang.System.currentTimeMillis();
				long d1 = t2 - t1;
				long t3 = java.lang.System.currentTimeMillis();
				MeasureInterfaceGets();
				long t4 = java.lang.System.currentTimeMillis();
				long d2 = t4 - t3;
				// d3 is the interface run time minus the direct run time, both in milliseconds; it
				// is printed only when positive, so a tie or faster interface run prints nothing.
				long d3 = d2 - d1;
				if (d3 > 0)
				{
					// Cost per call is the extra milliseconds divided by the call count: an extra
					// 50 ms over 50,005,000 calls gives about 1e-6 ms per get.
					double cPI = (double) d3 / tc;
					java.lang.System.@out.println("Total number of Array.get() calls made =" + java.lang.Long.toString(tc));
					java.lang.System.@out.println("Interface usage cost in ms " + java.lang.Long.toString(d3));
					java.lang.System.@out.println("Cost per interface get is " + java.lang.Double.toString(cPI));
				}
			}

			/// <summary> Test speed for usage through the list interface.</summary>
			/// <returns> the number of tests made.</returns>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual long MeasureInterfaceGets()
			{
				com.soldetro.util.TSArrayList.InitializeStatics();
				TSArrayList aList = new TSArrayList(ItemCount);
				
				for (int i = 0; i < ItemCount; i++)
				{
					((java.util.List) aList).add(System.Convert.ToString(i));
				}
				long count = 0;
				for (int y = 0; y < ((java.util.List) aList).size(); y++)
				{
					// The inner loop starts at y, so reads total n(n+1)/2: with ItemCount 10000
					// that is 50,005,000 gets per measurement.
					for (int z = y; z < ((java.util.List) aList).size(); z++)
					{
						System.String line = ((java.util.List) aList).get(z).ToString();
						count++;
					}
				}
				return count;
			}
			/// <summary> Test speed for direct class usage.</summary>
			/// <returns> the number of tests made.</returns>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual long MeasureDirectGets()
			{
				com.soldetro.util.TSArrayList.InitializeStatics();
				TSArrayList aList = new TSArrayList(ItemCount);
				for (int i = 0; i < ItemCount; i++)
				{
					aList.add(System.Convert.ToString(i));
				}
				long count = 0;
				for (int y = 0; y < aList.size(); y++)
				{
					for (int z = y; z < aList.size(); z++)
					{
						System.String line = aList.get(z).ToString();
						count++;
					}
				}
				return count;
			}
		}
		
		protected internal static bool TS_DEBUG;
		
		// static initializer for class TSArrayList

		static TSArrayList()
		{
			// Evaluated once when the type is first used; TS_DEBUG holds that result for the life
			// of the process.
			TS_DEBUG = com.soldetro.util.TSSystem.isDebugLevelOn(3);
		}

		// static initialization section for class TSArrayList

		/// <summary>
		/// The initial size of an instance.
		/// </summary>
	    protected internal const int defaultSize = 10;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}
		
		/// <summary> Constructor that sets the initial capacity of this vector.
		/// 
		/// </summary>
		/// <param name="i">the initial capacity of the vector.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSArrayList(int i):base(i)
		{
		}
		
		/// <summary> Constructor that builds a vector from all of the elements in the
		/// specified collection.
		/// 
		/// </summary>
		/// <param name="c">the collection whose elements should be put into
		/// this vector.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSArrayList(java.util.Collection c):this(c == null?0:c.size())
		{
			// Capacity was already set to the source size by the chained constructor; a null
			// collection starts with capacity 0.
			addAll(c);
		}
		
		/// <summary> Constructor that builds a vector with a default capacity.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSArrayList():this(defaultSize)
		{
		}
		/// <summary> Returns a clone of this vector.
		/// 
		/// </summary>
		/// <returns> a clone of this vector.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.Object clone()
		{
			return base.clone();
		}
		
		/// <summary> Adds all of the elements of the specified Object array to
		/// this vector.
		/// 
		/// </summary>
		/// <param name="objarr">the array from which to select elements
		/// to be added to the vector.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  AddArray(System.Object[] objarr)
		{
			if (objarr != null)
			{
				// Capacity is reserved for the current size plus the whole array before the adds;
				// a null array adds nothing.
				ensureCapacity(objarr.Length + size());
				for (int i = 0; i < objarr.Length; i++)
				{
					@add(objarr[i]);
				}
			}
		}

		/// <summary> Appends all of the elements in the specified Collection to the end of
		/// this vector, in the order they are returned from the specified
		/// Collection's iterator.
		/// 
		/// </summary>
		/// <param name="c">the collection containing elements to be added to this
		/// vector.
		/// </param>
		/// <returns> true if this vector changed as a result of the call.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool  addAll(java.util.Collection c)
		{
			// ArrayList and Vector sources go straight to the base addAll, so the capacity
			// reservation and element loop below are skipped for them.
			if (c is java.util.ArrayList || c is java.util.Vector)
			{
				return base.addAll(c);
			}

			if (c != null)
			{
				int count = c.size();
				if (count > 0)
				{
					// Room for every incoming element is reserved once, so the adds below do not
					// grow the backing array step by step.
					ensureCapacity(size() + count);
					// Indexed reads are used only when the source is both RandomAccess and a List;
					// any other collection is walked with its iterator.
					if (c is java.util.RandomAccess && c is java.util.List)
					{
						java.util.List list = (java.util.List) c;
						for (int i = 0; i < count; i++)
						{
							@add(list.@get(i));
						}
					}
					else
					{
						java.util.Iterator it = c.iterator();
                        while (it.hasNext())
                        {
                            @add(it.next());                            
                        }
					}
					return true;
				}
			}
			// A null or empty collection leaves the list unchanged and returns false.
			return false;
		}
		
		/// <summary> Assigns values from an array.</summary>
		/// <param name="objarr">target array from which new values will be assigned.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  assignFromArray(System.Object[] objarr)
		{
			// When the sizes match, elements are overwritten in place with no reallocation;
			// otherwise the list is cleared and rebuilt, which keeps the array's order.
			if (size() == objarr.Length)
			{
				for (int i = 0; i < objarr.Length; i++)
				{
					@set(i, objarr[i]);
				}
			}
			else
			{ 
				clear();
				AddArray(objarr);
			}
		}
		
		/// <summary> Generates an object that looks like a list but is unmodifiable.
		/// 
		/// </summary>
		/// <returns> An unmodifiable list.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual java.util.List unmodifiableList()
		{
			// The returned view reads through to this list, so later changes here appear in it.
			return java.util.Collections.unmodifiableList(this);
		}
		
		/// <summary> Returns an iterator over the elements in this vector in proper
		/// sequence.
		/// 
		/// </summary>
		/// <returns> an iterator over the elements in this vector in proper
		/// sequence.
		/// 
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override java.util.Iterator iterator()
		{
			// Iteration goes through ListItemIterator rather than the base ArrayList iterator.
			return new com.soldetro.common.ListItemIterator(this);
		}
		
		/// <summary> Main method for testing this class.
		/// 
		/// </summary>
		/// <param name="args">the command line arguments
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  main(System.String[] args)
		{
			ArrayGetBenchmark localIntTest = new ArrayGetBenchmark();
			localIntTest.run();
		}
	}
}
