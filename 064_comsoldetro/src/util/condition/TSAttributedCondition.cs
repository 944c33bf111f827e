using System;
using com.soldetro.common;

namespace com.soldetro.util.condition
{
	/// <summary>
	/// Interface defining a condition that is based on the value of an attribute.
	/// </summary>
	public interface TSAttributedCondition : java.io.Serializable.__Interface,TSCondition
	{

		/// <summary>
		/// Gets the name of the attribute whose value is used to determine if the instance is satisfied.
		/// </summary>
		/// <returns> the name of the attribute whose value is used to determine if the instance is satisfied.</returns>
		string getAttributeName();
	} // TSAttributedCondition

} // com.soldetro.util.condition
