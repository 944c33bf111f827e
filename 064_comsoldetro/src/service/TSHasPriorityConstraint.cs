using com.soldetro.common;

namespace com.soldetro.service
{
	/// <summary>
	/// Priority of a constraint, as an integer.
	/// </summary>
	public interface TSHasPriorityConstraint
	{
		/// <summary>
		/// Gets the priority of this constraint.
		/// </summary>
		/// <returns>The priority.</returns>
		int getPriority();

		/// <summary>
		/// Sets the priority for this constraint.
		/// </summary>
		/// <param name="n">The priority.</param>
		void setPriority(int n);
	} // TSHasPriorityConstraint

} // com.soldetro.service
