using System;
using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.util
{
	/// <summary>
	/// Interface exposing methods for attaching and managing data
	/// on this object.
	/// </summary>
	/// <remarks>
	/// Attributes are accessed by their name.
	/// </remarks>
	/// <seealso cref="java.lang.Cloneable"/>
	public interface TSAttributedObject : java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{

		/// <summary>
		/// Gets the value which is associated with the given attribute name.
		/// </summary>
		/// <param name="str">The name of the attribute.</param>
		/// <returns>the attribute value, if any;
		/// <c>null</c> otherwise.</returns>
		object getAttributeValue(string str);

		/// <summary>
		/// Sets an attribute to the given object.
		/// </summary>
		/// <param name="str">The name of the attribute.</param>
		/// <param name="obj">The value of the attribute.</param>
		void setAttribute(string str, object obj);

		/// <summary>
		/// Removes the attribute from the set of currently existing attributes.
		/// </summary>
		/// <param name="str">The name of the attribute.</param>
		/// <returns>The prior value of the attribute.</returns>
		object removeAttribute(string str);

		/// <summary>
		/// Determines whether the attribute with the given name is present.
		/// </summary>
		/// <param name="str">The name of the attribute.</param>
		/// <returns><c>true</c> if the attribute is present; <c>false</c> otherwise.</returns>
		bool hasAttribute(string str);

		/// <summary>
		/// Clears all existing attributes from this object.
		/// </summary>
		void clear();

		/// <summary>
		/// Gets a list of the attribute values.
		/// </summary>
		/// <returns>A list of the attribute values.</returns>
		java.util.List getAttributeValues();

		/// <summary>
		/// Get a a list of the names of current attributes.
		/// </summary>
		/// <returns>A list containing the names of current attributes.</returns>
		java.util.List getAttributeNames();

		/// <summary>
		/// Gets the number of attributes for this object.
		/// </summary>
		/// <returns>The number of attributes for this object.</returns>
		int getNumberOfAttributes();
	} // TSAttributedObject
} // com.soldetro.util
