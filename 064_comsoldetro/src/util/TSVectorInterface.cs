using System;
using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.util
{
	/// <summary>
	/// Interface exposing the methods of the underlying Collection to allow an object to act as a Vector.
	/// </summary>
	/// <seealso cref="java.util.List"/>
	public interface TSVectorInterface : com.soldetro.common.IObjectList, java.util.List, java.util.Collection, com.soldetro.common.ICapacityList, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, java.lang.Iterable
	{

		/// <summary>
		/// Removes all the items from this collection.
		/// </summary>
		void removeAllElements();

		/// <summary>
		/// Removes the first occurrence of the specified item from this collection.
		/// </summary>
		/// <param name="obj">The item to remove.</param>
		bool removeElement(object obj);

		/// <summary>
		/// Removes the item at the specified index from this collection.
		/// </summary>
		/// <param name="i">The index of the item in this collection to remove.</param>
		void removeElementAt(int i);

		/// <summary>
		/// Sets the item at the specified index to be the specified item.
		/// </summary>
		/// <param name="obj">The item.</param>
		/// <param name="i">The index.</param>
		void setElementAt(object obj, int i);

		/// <summary>
		/// Sets the size of this collection.
		/// </summary>
		/// <param name="i">The new size of the collection.</param>
		void setSize(int i);

		/// <summary>
		/// Trims the collection to the minimum required to fit the items in collection.
		/// </summary>
		void trimToSize();

		/// <summary>
		/// Adds the specified item to the end of this collection.
		/// </summary>
		/// <param name="obj">The item to add.</param>
		void addElement(object obj);


		/// <summary>
		/// Gets the capacity of this collection.
		/// </summary>
		/// <returns>The current capacity of this collection.</returns>
		int capacity();

		/// <summary>
		/// Copies the contents of this collection into the given array.
		/// </summary>
		/// <param name="objarr">The array.</param>
		void copyInto(object[] objarr);

		/// <summary>
		/// Gets the index-th item in the collection.
		/// </summary>
		/// <param name="i">The index of the item.</param>
		/// <returns>The indexed item. </returns>
		object elementAt(int i);

		/// <summary>
		/// Gets an enumeration over the items in this collection.
		/// </summary>
		/// <returns>An enumeration over the items in this collection.</returns>
		java.util.Enumeration elements();

		/// <summary>
		/// Ensures capacity for this collection to hold the specified number of items.
		/// </summary>
		/// <param name="i">The desired capacity.</param>
		void ensureCapacity(int i);

		/// <summary>
		/// Gets the first item in this collection.
		/// </summary>
		/// <returns>The first item.</returns>
		object firstElement();

		/// <summary>
		/// Searches for the given item, starting at the given index.
		/// </summary>
		/// <param name="obj">The item to check.</param>
		/// <param name="i">The index to start the search at.</param>
		/// <returns>The index of the first occurrence of the such an item, or -1 if no such item
		/// exists in the collection.</returns>
		int indexOf(object obj, int i);

		/// <summary>
		/// Inserts the specified item at the specified index in this collection.
		/// </summary>
		/// <param name="obj">The item to insert.</param>
		/// <param name="i">The index to insert the item at.</param>
		void insertElementAt(object obj, int i);

		/// <summary>
		/// Gets the last item in this collection.
		/// </summary>
		/// <returns>The last item in this collection.</returns>
		object lastElement();

		/// <summary>
		/// Searches backwards for the given item, starting at the given index.
		/// </summary>
		/// <param name="obj">The item to check.</param>
		/// <param name="i">The index to search with.</param>
		/// <returns>The last occurance of the item in the collection.</returns>
		int lastIndexOf(object obj, int i);
	} // TSVectorInterface

} // com.soldetro.util
