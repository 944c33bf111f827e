using System;
using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Description of a serializable entity that has a display name.
	/// </summary>
	public interface INamedSerializable : java.io.Serializable.__Interface, IEvaluable
	{
		/// <summary>
		/// Returns the display name of this instance.
		/// </summary>
		/// <returns> The display name of this instance. </returns>
		string GetDisplayName();
	} // INamedSerializable
} // com.soldetro.common
