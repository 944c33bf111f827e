using System;
using ikvm.runtime;

namespace com.soldetro.common
{
	
	// The implementation of <tt>Enumeration</tt> interface.
	// Use this class to wrap the results of methods that return an <tt>Iterator</tt> object.
	public class IteratorEnumeration:java.lang.Object, java.util.Enumeration
	{
		// Collects the given input and enables Enumeration interface.
		// @param c The collection to convert from.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IteratorEnumeration(java.util.Collection c)
		{
			// A null collection gives an enumeration with no elements instead of throwing.
			Source = (System.Object) c == null?java.util.Collections.EMPTY_LIST.iterator():c.iterator();
		}

		// @return Test if there are more elements.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasMoreElements()
		{
			// Calls go straight to the iterator, so changes to the collection after construction
			// follow the iterator's own rules.
			return Source.hasNext();
		}

		// @return Get the next item as an object.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual System.Object  nextElement()
		{
			return Source.next();
		}
		
		// Default constructor.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal IteratorEnumeration()
		{
		}
		
		// Iterator to iterate by.
		protected internal java.util.Iterator Source;
	}
}
