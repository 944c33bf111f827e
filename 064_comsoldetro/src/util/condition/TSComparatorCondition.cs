using System;
using com.soldetro.common;

namespace com.soldetro.util.condition
{
	/// <summary>
	/// A condition that decides by means of a replaceable comparator.
	/// </summary>
	public interface TSComparatorCondition : java.io.Serializable.__Interface, TSCondition
	{
		/// <summary>
		/// Gets the comparator used.
		/// </summary>
		/// <returns> the comparator. </returns>
		java.util.Comparator getComparator();

		/// <summary>
		/// Sets the comparator to be used.
		/// </summary>
		/// <param name="c"> the comparator to be used. </param>
		void setComparator(java.util.Comparator c);
	} // TSComparatorCondition

} // com.soldetro.util.condition
