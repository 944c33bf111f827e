using System;
using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface for a list whose capacity can be ensured.
	/// </summary>
	public interface ICapacityList : IObjectList, java.util.List, java.util.Collection, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, java.lang.Iterable
	{
		/// <summary>
		/// Grows the storage so at least i items fit without reallocation.
		/// </summary>
		void ensureCapacity(int i);
	} // ICapacityList

} // com.soldetro.common
