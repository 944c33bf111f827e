using System;
using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface for a Collection that provides programmatic list access.
	/// </summary>
	public interface IObjectList : java.util.List, java.util.Collection, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, java.lang.Iterable
	{
		/// <summary>
		/// Returns a copy of this Collection.
		/// </summary>
		/// <returns>A copy of this collection</returns>
		/// <exception cref="java.lang.CloneNotSupportedException"></exception>
		object clone();

		/// <summary>
		/// Appends the items of the array in array order.
		/// </summary>
		void AddArray(object[] objarr);

		/// <param name="objarr"> an array of items. </param>
		void assignFromArray(object[] objarr);

		/// <summary>
		/// Returns a read-only view of this list.
		/// </summary>
		java.util.List unmodifiableList();
	} // IObjectList

} // com.soldetro.common
