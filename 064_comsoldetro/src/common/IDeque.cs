using System;
using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface for a simple double-ended queue.
	/// </summary>
	/// <remarks>
	/// <para>
	/// A double-ended queue can be expanded or contracted on both ends.
	/// </para>
	/// </remarks>
	public interface IDeque : IObjectList, java.util.List, java.util.Collection, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, java.lang.Iterable, java.util.Queue
	{
		/// <summary>
		/// Adds the specified item to the beginning of this collection.
		/// </summary>
		/// <param name="obj">The item to add.</param>
		void addFirst(object obj);

		/// <summary>
		/// Adds the specified item to the end of this collection.
		/// </summary>
		/// <param name="obj">The item to add.</param>
		void addLast(object obj);

		/// <summary>
		/// Removes the first item from this collection.
		/// </summary>
		/// <returns>The first item in this collection.</returns>
		object removeFirst();

		/// <summary>
		/// Removes the last item from this collection.
		/// </summary>
		/// <returns>The last item in this collection.</returns>
		object removeLast();

		/// <summary>
		/// Gets the first item in this collection without removing it.
		/// </summary>
		/// <returns>The first item in this collection.</returns>
		object getFirst();

		/// <summary>
		/// Gets the last item in this collection without removing it.
		/// </summary>
		/// <returns>The last item in this collection.</returns>
		object getLast();

		/// 
		/// <returns> <code>true</code> (as specified by <seealso cref="java.util.Collection#add"/>)
		/// </returns>
		bool @add(object obj);

		/// 
		/// <returns> <code>true</code> (as specified by <seealso cref="java.util.Queue#offer"/>)
		/// </returns>
		bool offer(object obj);

		/// <summary>
		/// Removes and returns the head. The java.util.Queue contract makes this throw when the
		/// deque is empty.
		/// </summary>
		object remove();

		/// <summary>
		/// Returns the head without removing it, and throws when the deque is empty.
		/// </summary>
		object element();

		/// <summary>
		/// Returns the head without removing it, or null when the deque is empty.
		/// </summary>
		object peek();

		/// <summary>
		/// Removes the first occurrence of obj and reports whether anything was removed.
		/// </summary>
		bool @remove(object obj);

		/// <summary>
		/// Determines whether the given item is contained in this collection.
		/// </summary>
		/// <param name="obj"> The object for which to check. </param>
		/// <returns> {@code true} if this collection contains the given
		/// element. </returns>
		bool contains(object obj);

		/// <summary>
		/// Gets the number of items in this collection.
		/// </summary>
		/// <returns>The number of items in this collection.</returns>
		int size();

		/// <summary>
		/// Iterates from the first item to the last.
		/// </summary>
		java.util.Iterator iterator();
	} // IDeque

} // com.soldetro.common
